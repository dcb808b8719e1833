using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Carrier Power Calculation Method
    /// </summary>
    public enum CarrierMethod
    {
        /// <summary>
        /// Carrier power calculation method IBW
        /// </summary>
        [ScpiName("IBW")]
        [GuiName("IBW")]
        IBW,

        /// <summary>
        /// Carrier power calculation method RRC
        /// </summary>
        [ScpiName("RRC")]
        [GuiName("RRC Weighted")]
        RRC
    }
}
