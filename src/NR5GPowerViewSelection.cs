using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// NRPowerViewSelection
    /// </summary>
    public enum NR5GPowerViewSelection
    {
        /// <summary>
        /// PowerResults
        /// </summary>
        [ScpiName("PRESult")]
        [GuiName("Power Results")]
        PowerResults = 1,

        /// <summary>
        /// CarrierInfo
        /// </summary>
        [ScpiName("CINFormation")]
        [GuiName("Carrier Info")]
        CarrierInfo
    }

    /// <summary>
    /// ChannelPower measurement module has different doemodule of NR5G and LTE
    /// </summary>
    public enum NRDemodType
    {
        /// <summary>
        /// NR5G
        /// </summary>
        NR5G = 0,
        /// <summary>
        /// LTE
        /// </summary>
        LTE
    }
}
