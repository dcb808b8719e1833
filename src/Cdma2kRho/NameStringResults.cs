/*
 * Defines the string keys that name each rho measurement result, and ResultStateFactory assigns
 * them to its parameters' Key properties, so a result is identified by this text. The constants
 * form groups: the MEAS/READ/FETC list array and its elements, averaged and maximum scalars, trace
 * vectors, per-test pass/fail outcomes, polar vectors and the overall verdict. Because they are
 * const, their values are compiled into every caller, so changing one requires those callers to be
 * rebuilt before they see the new text.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.Cdma2kRho
{
    /// <summary>
    /// An empty designer category stops Visual Studio from opening the class in its component
    /// designer.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringResults
    {
        /// <summary>
        /// Name string of the rho result associated with the MEAS/READ/FETC command
        /// </summary>
        public const string MeasReadFetchResults = "MEAS/READ/FETC Results";

        /// <summary>
        /// Key given to element 1 of the MEAS/READ/FETC array; elements 2 to 7 take the vector,
        /// pass/fail list and power-timing-phase names further down.
        /// </summary>
        public const string ScalarResults1 = "Scalar Results n=1";

        public const string RmsEvmAvg = "RMS EVM Avg";
        public const string PeakEvmAvg = "Peak EVM Avg";
        public const string MagErrorAvg = "Mag Error Avg";
        public const string PhaseErrorAvg = "Phase Error Avg";
        /// <summary>
        /// The text has no Avg suffix, unlike the other averaged keys, so lookups must use this
        /// constant rather than a name built by pattern.
        /// </summary>
        public const string IqOffsetAvg = "I/Q Offset";
        public const string FreqErrorAvg = "Frequency Error Avg";
        public const string RhoResultAvg = "Rho Result Avg";
        public const string PeakCdeAvg = "Peak Cde Result Avg";
        public const string PeakCdeChNum = "Peak Cde Channel Number";
        public const string NumOfActiveChannelsAvg = "Number of Active Channels Averaged";
        public const string TimeOffsetAvg = "Time Offset Result";
        public const string RmsEvmMax = "RMS EVM Max";
        public const string PeakEvmMax = "Peak EVM PeakHold Max";
        public const string MagErrorMax = "Mag Error Max";
        public const string PhaseErrorMax = "Phase Error Max";
        public const string IqOffsetMax = "I/Q Offset Max";
        public const string FreqErrorMax = "Frequency Error Max";
        public const string RhoResultMax = "Rho Result Max";
        public const string PeakCdeMax = "Peak Cde Result Max";
        public const string TimeOffsetMax = "Time Offset Result Max";


        public const string EvmVector = "EVM Vector";
        public const string MagErrorVector = "Mag Error Vector";
        public const string PhaseErrorVector = "Phase Error Vector";
        public const string IqTraceVector = "IQ Trace Vector"; 
        public const string PassFailList = "Pass/Fail List";

        /// <summary>
        /// Keys for the six per-test pass/fail results, which the factory holds as integers rather
        /// than booleans.
        /// </summary>
        public const string RmsEvmPassFail = "RMS EVM Pass/Fail Result";
        public const string PeakEvmPassFail = "Peak EVM Pass/Fail Result";
        public const string RhoPassFail = "Rho Pass Fail";
        public const string PeakCdePassFail = "Peak CDE Pass/Fail";
        public const string TimingErrorPassFail = "Timing Error Pass/Fail";
        public const string PhaseErrorPassFail = "Phase Error Pass/Fail";

        public const string PowerTimingPhaseResultsVector = "Power Timing Phase Results Vector";

        public const string PeakCdeCodeLevel = "Peak CDE Code Level";
        public const string PeakCdeCodeIqPart = "Peak CDE Code I/Q Type";
        public const string NumOfActiveChannelsMax = "Number of Active Channels Peak";

        public const string IPolarVector = "I Polar Vector";
        public const string QPolarVector = "Q Polar Vector";
        public const string IFullPolarVector = "I Full Polar Vector";
        public const string QFullPolarVector = "Q Full Polar Vector";

        /// <summary>
        /// Key of the overall verdict flag, which the factory creates with a default of true.
        /// </summary>
        public const string PassFail = "Pass/Fail";
        public const string PassFailListAverage = "Pass/Fail List Average";
        /// <summary>
        /// These three keys equal their own identifiers, with no spaces.
        /// </summary>
        public const string MaxAbsValueOnMagErrorVr = "MaxAbsValueOnMagErrorVr";
        public const string MaxAbsValueOnPhaseErrorVr = "MaxAbsValueOnPhaseErrorVr";
        public const string MaxAbsValueOnEvmVr = "MaxAbsValueOnEvmVr";
    }
}
