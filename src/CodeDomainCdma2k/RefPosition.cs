using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// collection of possible X refs within a ref range group
    /// </summary>
    public enum XRefPosition
    {
        /// <summary>Left</summary>
        [ScpiName("LEFT")]
        Left = 0,
        /// <summary>Center</summary>
        [ScpiName("CENTer")]
        Center = 5,
        /// <summary>Right</summary>
        [ScpiName("RIGHt")]
        Right = 10
    }

    /// <summary>
    /// Collection of possible Y refs with a ref range group
    /// </summary>
    public enum YRefPosition
    {
        /// <summary>Top</summary>
        [ScpiName("TOP")]
        Top = 0,
        /// <summary>Center</summary>
        [ScpiName("CENTer")]
        Center = 5,
        /// <summary>Bottom</summary>
        [ScpiName("BOTTom")]
        Bottom = 10
    }
}
