using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Lte
{
    /// <summary> Number of CSI-RS antenna ports </summary>
    public enum LteCsiRsAntennaPortNumber
    {
        /// <summary> 1 port </summary>
        [ScpiName("PORT1")]
        [GuiName("1 Port")]
        One = 1,
        /// <summary> 2 ports </summary>
        [ScpiName("PORT2")]
        [GuiName("2 Ports")]
        Two = 2,
        /// <summary> 4 ports </summary>
        [ScpiName("PORT4")]
        [GuiName("4 Ports")]
        Four = 4,
        /// <summary> 8 ports </summary>
        [ScpiName("PORT8")]
        [GuiName("8 Ports")]
        Eight = 8
    }
}
