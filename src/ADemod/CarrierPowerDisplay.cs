using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Carrier power units
    /// </summary>
    public enum CarrierPowerDisplay
    {
        /// <summary>
        /// Watt
        /// </summary>
        [ScpiName("W")]
        Watt,

        /// <summary>
        /// dBm
        /// </summary>
        [ScpiName("DBM")]
        dBm
    }
}
