/*
 * Defines the key strings for the QPSK EVM result parameters, which ResultStateFactory assigns as
 * parameter Key values. The scalar names cover RMS, peak, magnitude, phase and frequency error
 * statistics plus I/Q offset. The vector names label the fetched trace slots.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.QpskEvm {
	#region NameStringResults
	/// <summary>
	/// This class defines default string names for the QpskEvm measurement
	/// </summary>
	[DesignerCategory("")]
	public class NameStringResults {
		// First define the string constants to be used within the measurements module
		
		public const string RmsEvmAvg = "RMS EVM Avg";
		public const string RmsEvmMax = "RMS EVM Max";
		public const string PeakEvmAvg = "Peak EVM Avg";
		public const string PeakEvmMax = "Peak EVM Max";
		public const string MagErrorAvg = "Mag Error Avg";
		public const string MagErrorMax = "Mag Error Max";
		public const string PhaseErrorAvg = "Phase Error Avg";
		public const string PhaseErrorMax = "Phase Error Max";
		public const string FreqErrorAvg = "Frequency Error Avg";
		public const string FreqErrorMax = "Frequency Error Max";
		public const string IqOffset = "I/Q Offset";
		public const string IqTraceVector = "QPSK EVM IQ Trace Vector";
		public const string IqCompensatedVector = "QPSK EVM IQ Compensated Vector";
		public const string MagErrorVector = "QPSK EVM Mag Error Vector";
		public const string PhaseErrorVector = "QPSK EVM Phase Error Vector";
		public const string EvmVector = "QPSK EVM EVM Vector";
		public const string ScalarResults = "QPSK EVM Scalar Results";
		public const string IPolarVector = "I Polar Trace";
		public const string QPolarVector = "Q Polar Trace";
		public const string IFullPolarVector = "I Full Polar Vector";
		public const string QFullPolarVector = "Q Polar Vector";
		public const string PassFail = "QPSK EVM Pass/Fail Result";
        /// <summary>
        /// These two keys contain no spaces, unlike the result names above. They label pass flags
        /// that are neither saved nor recalled.
        /// </summary>
        public const string IsRmsEvmAvgPass = "IsRmsEvmAvgPass";
        public const string IsFreqErrorAvgPass = "IsFreqErrorAvgPass";
    }
	#endregion
}
