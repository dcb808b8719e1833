/*
 * Include or exclude choice, each value tagged with its SCPI token and GUI label key.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte
{
    /// <summary>Include / Exclude type </summary>
    public enum LteInclude
    {
        [ScpiName("INCLude")]
		[EnumGuiName("Include")]
        Include=1,
        /// <summary>
        /// Exclude is zero, so a default-initialized LteInclude is Exclude.
        /// </summary>
        [ScpiName("EXCLude")]
		[EnumGuiName("Exclude")]
        Exclude=0
    }

}
