using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Modes of the MsrView View
    /// defines only used for user interaction in the GUI 
    /// </summary>
    internal enum MsrView
    {
        /// <summary>
        /// Each carrier's channel power, bandwidth, low and high end frequencies will be shown in this mode
        /// </summary>
        [ScpiName("PRESult")]
        [GuiName("Power Results")]
        PowerResults = 1,

        /// <summary>
        /// Energy per channel, noise, pilots, number of active codes will be shown in this mode
        /// </summary>
        [ScpiName("CINFormation")]
        [GuiName("Carrier Info")]
        CarrierInfo = 2
    }
}
