/*
 * Names the three CCDF traces a marker can be placed on, numbered 1 to 3. Each has a command
 * keyword and a GUI name key.
 */
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Ccdf
{
    public enum MarkerTrace
    {
        [ScpiName("MEASured")]
        [EnumGuiName("MarkerTraceMeasured", null, null, null)]
        Measured = 1,

        [ScpiName("GAUSsian")]
        [EnumGuiName("MarkerTraceGaussian", null, null, null)]
        Gaussian = 2,

        [ScpiName("REFerence")]
        [EnumGuiName("MarkerTraceReference", null, null, null)]
        Reference = 3
    }
}
