using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// collection of possible X refs within a ref range group
    /// </summary>
    public enum XRefPosition
    {
        /// <summary>
        /// Left
        /// </summary>
        [ScpiName("LEFT")]
        Left = 0,

        /// <summary>
        /// Center
        /// </summary>
        [ScpiName("CENTer")]
        Center = 5,

        /// <summary>
        /// Right
        /// </summary>
        [ScpiName("RIGHt")]
        Right = 10
    }
}
