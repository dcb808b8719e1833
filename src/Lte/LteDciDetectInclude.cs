using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Lte
{
    /// <summary>
    /// Specifies various DCI formats to be included in the detection
    /// </summary>
    public enum LteDciDetectInclude
    {
        /// <summary>
        /// Specifies that DCI formats 1 and 1B should be detected.
        /// </summary>
        [ScpiName("F1F1B")]
        [GuiName("Formats1 and 1B")]
        Fmt1And1B = 1,

        /// <summary>
        /// Specifies that DCI formats 1 and 1D should be detected.
        /// </summary>
        [ScpiName("F1F1D")]
        [GuiName("Formats1 and 1D")]
        Fmt1And1D = 2,

        /// <summary>
        /// Specifies that only DCI format 1 should be detected.
        /// </summary>
        [ScpiName("F1")]
        [GuiName("Format1 only")]
        Fmt1Only = 3,

        /// <summary>
        /// Specifies that only DCI format 1B should be detected.
        /// </summary>
        [ScpiName("F1B")]
        [GuiName("Format1B only")]
        Fmt1BOnly = 4,

        /// <summary>
        /// Specifies that only DCI format 1D should be detected.
        /// </summary>
        [ScpiName("F1D")]
        [GuiName("Format1D only")]
        Fmt1DOnly = 5
    }
}
