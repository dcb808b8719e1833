/*
 * Groups fixed label strings as public constants in one class. Because they are const, each value
 * is compiled into every assembly that uses it, so an edit needs those callers rebuilt.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.TdEvm
{
    [DesignerCategory("")] //hide from properties page
    public class NameStringEvmTdscdma
    {
        public const string ResultInterval = "Result Length";
        public const string AnalysisSubframe = "Analysis Subframe";
        public const string RmsEvm = "EMS EVM";
        public const string PeakEvm = "Peak EVM";
        public const string Rho = "Rho";
        public const string PeakCDE = "Peak CDE";
        public const string FreqError = "Freq Error";
        public const string InfoBw = "InfoBw";
        public const string AdcDitherState = "TD Evm AdcDitherState";
    }
}
