using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Lte
{
    /// <summary>
    /// This indicates the duplex mode type for downlink or uplink signal generation and analaysis. 
    /// </summary>
    public enum LteDuplexMode
    {
        /// <summary>
        /// Frequency Division Duplex mode type.
        /// </summary>
        [ScpiName("FDD")]FDD=1,
        
        /// <summary>
        /// Time Division Duplex mode type.
        /// </summary>
        [ScpiName("TDD")]TDD=2
    }
}
