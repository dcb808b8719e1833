using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Lte
{
    /// <summary>
    /// Specifies DCI format1 and format1A that always need to be detected.
    /// </summary>
    public enum LteDciFmt1Fmt1ADetect
    {
		/// <summary>
		/// Specifies that detection not attempt to detect format 1A  and therefore it will have no impact on how many format1A are detected.
		/// </summary>
		[ScpiName("F1")]
		[GuiName("Format 1")]
		Fmt1 = 1,

        /// <summary>
        /// Specifies that detection always need to attempt to detect format 1A  even if number of format1As are 0.
        /// </summary>
        [ScpiName("F1A")]
        [GuiName("Format 1A")]
        Fmt1A = 2
    }
}
