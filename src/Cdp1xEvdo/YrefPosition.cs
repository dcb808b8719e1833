using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Collection of possible Y refs with a ref range group
    /// </summary>
    public enum YRefPosition
    {
        /// <summary>
        /// Top
        /// </summary>
        [ScpiName("TOP")]
        Top = 0,

        /// <summary>
        /// Center
        /// </summary>
        [ScpiName("CENTer")]
        Center = 5,

        /// <summary>
        /// Bottom
        /// </summary>
        [ScpiName("BOTTom")]
        Bottom = 10
    }
}
