using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Integration method of Adjacent Channel power calculation, Overall 
    /// and Each individual.
    /// </summary>
    public enum OffsetMethod
    {
        /// <summary>
        /// Integration method is IBW
        /// </summary>
        [ScpiName("OFF")]
        [GuiName("IBW")]
        IBW,

        /// <summary>
        /// Integration method is RRC
        /// </summary>
        [ScpiName("ON")]
        [GuiName("RRC Weighted")]
        RRC
    }
}
