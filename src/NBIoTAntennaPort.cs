using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Enum of Antenna Ports for NB-IoT Demodulation
    /// </summary>
    public enum NBIoTAntennaPort
    {
        /// <summary>
        /// Each value is the port number plus one: Zero = 1 is port 0. A value of 0 is not defined.
        /// </summary>
        [ScpiName("P0")]
        [EnumGuiName("Port0")]
        Zero = 1,
        [ScpiName("P1")]
        [EnumGuiName("Port1")]
        One = 2
    }
}
