using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// The radio format assumed for the adjacent channel
    /// </summary>
    public enum AssumedAdjChan
    {
        /// <summary>
        /// UI text for LTE / SCPI command text for LTE
        /// </summary>
        [ScpiName("LTE"), GuiName("LTE")]
        LTE = 0,

        /// <summary>
        /// UI text for W-CDMA / SCPI command text for WCDMa
        /// </summary>
        [ScpiName("WCDMa"), GuiName("W-CDMA")]
        WCDMA = 1
    }
}
