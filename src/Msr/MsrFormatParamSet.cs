using BriroDor.Common;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// The parameter that indicate which parameter set of the format are activated.
    /// This will effect all the carriers with the selected format.
    /// </summary>
    public enum MsrFormatParamSet
    {
        /// <summary>
        /// SCPI command text for ParamSet1
        /// </summary>
        [ScpiName("PSET1"), GuiName("Parameter Set 1")]
        Set1 = 0,

        /// <summary>
        /// SCPI command text for ParamSet2
        /// </summary>
        [ScpiName("PSET2"), GuiName("Parameter Set 2")]
        Set2 = 1,

        /// <summary>
        /// SCPI command text for ParamSet3
        /// </summary>
        [ScpiName("PSET3"), GuiName("Parameter Set 3")]
        Set3 = 2
    }
}
