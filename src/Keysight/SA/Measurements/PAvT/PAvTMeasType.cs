namespace Keysight.SA.Measurements.PAvT
{
    using Keysight.Ccl.Api.UI;
    using BriroDor.Types;
    using Keysight.SA.Data;

    /// <summary>
    /// Selects how PAvT results are computed. Normal is 0 and uses the captured IQ data. Trigger
    /// instead looks for the auxiliary power output burst.
    /// </summary>
    public enum PAvTMeasType
    {
        /// <summary>
        /// When measurement type is set to Normal, the measurement will compute PAvT results using the captured IQ data.
        /// </summary>
        [ScpiName("NORMal")]
        [GuiName("Normal")]
        [EnumGuiName("Normal")]
        Normal = 0,
        /// <summary>
        /// When measurement type is set to Trigger, the measurement will look for the Auxiliary power output burst to compute PAvT results
        /// </summary>
        [ScpiName("TRIGger")]
        [GuiName("Trigger")]
        [EnumGuiName("Trigger")]
        Trigger,     
    }
}
