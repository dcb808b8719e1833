using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Modes of the McView View
    /// </summary>
    public enum McView
    {
        /// <summary>
        /// Power results of each carrier
        /// </summary>
        [ScpiName("PRESult")]
        [GuiName("Power Results")]
        PowerResults = 1,

        /// <summary>
        /// Carrier information
        /// </summary>
        [ScpiName("CINFormation")]
        [GuiName("Carrier Info")]
        CarrierInfo = 2
    }
}
