using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Measurement Types
    /// </summary>
    public enum MeasurementType
    {
        /// <summary>
        /// Reference is in total power
        /// </summary>
        [ScpiName("TPRef")]
        [GuiName("Total Pwr Ref")]
        TPRef,

        /// <summary>
        /// Reference is in psd 
        /// </summary>
        [ScpiName("PSDRef")]
        [GuiName("PSD Ref")]
        PSDRef,

        WLAN
    }
}
