/*
 * Holds string constants used as keys for the complex spectrum trace parameters. StateFactoryTrace
 * sets each constant as the Key of one parameter it builds, so changing a value here changes the
 * key that any lookup of that parameter must use.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.ComplexSpectrum
{
    //                   ----------
    //                  NameStringTrace
    //                   ----------
    // Purpose: Keys of the trace parameters.

    [DesignerCategory("")]
    public class NameStringTrace
    {
        public const string SpectrumTrace = "SPEC_SpectrumTrace";
        public const string AvgSpectrumTrace = "SPEC_AvgSpectrumTrace";
        public const string ITrace = "SPEC_ITrace";
        public const string QTrace = "SPEC_QTrace";
        public const string IQDeltaDbTrace = "SPEC_IQDeltaDbTrace";
        public const string PhaseDifferenceTrace = "SPEC_PhaseDifferenceTrace";
        public const string AvgIQDeltaDbTrace = "SPEC_AvgIQDeltaDbTrace";
        public const string AvgPhaseDifferenceTrace = "SPEC_AvgPhaseDifferenceTrace";
        public const string SpectrumTraceLength = "SPEC_SpectrumTraceLength";
        public const string AvgSpectrumTraceLength = "SPEC_AvgSpectrumTraceLength";
        public const string ITraceLength = "SPEC_ITraceLength";
        public const string QTraceLength = "SPEC_QTraceLength";
        public const string SpectrumTraceOnOff = "SPEC_SpectrumTraceOnOff";

        public NameStringTrace()
        {

        }
    }
}
