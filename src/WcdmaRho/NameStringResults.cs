/*
 * Defines string constants whose values are the display names of WCDMA Rho measurement results,
 * all in one class with no methods or instance state. Callers use the constant names, so the
 * literal text is set in one place. Because C# copies const values into referencing assemblies at
 * compile time, an edited value only reaches other assemblies after they are rebuilt. The class
 * declares no constructor, so the compiler supplies a public parameterless one. Creating an
 * instance gives nothing, since every member is a static constant.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace BriroDor.Measurements.WcdmaRho
{
	/// <summary>
	/// Access to Name string of WCDMA Rho Measurement results
	/// </summary>
	[DesignerCategory("")]
	public class NameStringResults
	{
		/// <summary>
		/// The "Scalar Results n=..." entries carry a number in their text (1, 14, 15, 17, 18, 19,
		/// 20). Each is declared just ahead of a run of related constants, but no code here links a
		/// header to the names after it.
		/// </summary>
		public const string ScalarResults1 = "Scalar Results n=1";
		public const string DpcchSlotFormatDetected = "Dpcch Slot Format Detected";
		public const string PrachPreambleSignatureDetected = "Prach Preamble Signature Detected";
		public const string EvmVector = "EVM Vector";
		public const string MagErrorVector = "Mag Error Vector";
		public const string PhaseErrorVector = "Phase Error Vector";
		public const string IqTraceVector = "IQ Trace Vector";
		public const string PassFailList = "Pass/Fail List";
		public const string RmsEvmPassFail = "RMS EVM Pass/Fail Result";
		public const string PeakEvmPassFail = "Peak EVM Pass/Fail Result";
		public const string RhoPassFail = "Rho Pass Fail";
		public const string PeakCdePassFail = "Peak CDE Pass/Fail";
		public const string FreqErrorPassFail = "Frequency Error Pass/Fail";
		public const string CpichPowerPassFail = "CPICH Power over a Frame Pass/Fail";
		public const string OvsfResultsVector = "OVSF Results Vector";
		public const string SingleSlotCdpVector = "CDP Vector of Single Slot";
		public const string SingleSlotSymbolWidthVector = "Symbol Width of Single Slot";
		public const string SingleSlotActiveStateVector = "Active State of Single Slot";
		public const string RmsEvmVectorPerSlot = "RMS EVM Vector per Slot";
		public const string PeakCdeAllInfoVectorPerSlot = "Peak CDE All Info Trace Vector";
		public const string FreqErrorVectorPerSlot = "Frequency Error per Slot";
		public const string SlotCpichPowerVector = "Slot CPICH Power Vector";
		public const string SlotAverageTotalPowerVector = "Slot Average Total Power Vector";
		/// <summary>
		/// The constants from here to FirstSlotNumber mostly end in "Avg" in their identifiers.
		/// Their text does not always match the identifier, so read the literal rather than the
		/// name when you need the exact string.
		/// </summary>
		public const string ScalarResults14 = "Scalar Results n=14";
		public const string RmsEvmAvg = "RMS EVM Avg";
		public const string PeakEvmAvg = "Peak EVM Avg";
		public const string MagErrorAvg = "Mag Error Avg";
		public const string PhaseErrorAvg = "Phase Error Avg";
		/// <summary>
		/// The identifier says Avg, but the text is only "I/Q Offset". Its maximum counterpart,
		/// IqOffsetMax, adds " Max", so the two strings differ only by that suffix.
		/// </summary>
		public const string IqOffsetAvg = "I/Q Offset";
		public const string FreqErrorAvg = "Frequency Error Avg";
		public const string RhoResultAvg = "Rho Result Avg";
		/// <summary>
		/// These use "Cde" in mixed case, while later constants such as SlotPeakCdeValue use "CDE".
		/// An ordinal string comparison treats the two spellings as different, so leave the casing
		/// unchanged when matching or editing.
		/// </summary>
		public const string PeakCdeAvg = "Peak Cde Result Avg";
		public const string PeakCdeChNum = "Peak Cde Channel Number";
		public const string NumOfActiveChannelsAvg = "Number of Active Channels Averaged";
		public const string TimeOffsetAvg = "Time Offset Result";
		public const string CpichPowerSlotAvg = "CPICH Power over a Slot";
		public const string TotalPowerSlotAvg = "Total Power over a Slot";
		public const string FirstSlotNumber = "First Slot Number";
		/// <summary>
		/// The run under this header mirrors the Avg run above with "Max" names. It pairs RmsEvmAvg
		/// with RmsEvmMax, FreqErrorAvg with FreqErrorMax, and so on.
		/// </summary>
		public const string ScalarResults15 = "Scalar Results n=15";
		public const string RmsEvmMax = "RMS EVM Max";
		/// <summary>
		/// Unlike its neighbours, the text here includes "PeakHold" between the metric and "Max".
		/// Code that builds the name as metric plus " Max" would therefore not produce this value.
		/// </summary>
		public const string PeakEvmMax = "Peak EVM PeakHold Max";
		public const string MagErrorMax = "Mag Error Max";
		public const string PhaseErrorMax = "Phase Error Max";
		public const string IqOffsetMax = "I/Q Offset Max";
		public const string FreqErrorMax = "Frequency Error Max";
		public const string RhoResultMax = "Rho Result Max";
		public const string PeakCdeMax = "Peak Cde Result Max";
		public const string TimeOffsetMax = "Time Offset Result Max";
		public const string CpichPowerSlotMax = "CPICH Power over a Slot Max";
		public const string TotalPowerSlotMax = "Total Power over a Slot Max";
		public const string ActiveRCdeChannelListVector = "Active RCDE Channel List Trace Vector";
		/// <summary>
		/// The 64QAM RCDE names are split across two headers. Averages come after n=17, and maxima
		/// with the symbol rate, code index and I/Q part of the peak come after n=18.
		/// </summary>
		public const string ScalarResults17 = "Scalar Results n=17";
		public const string Avg64QamRCdeAvg = "Avg 64QAM RCDE Avg";
		public const string PeakRCdeAvg = "Peak RCDE Avg";
		public const string ScalarResults18 = "Scalar Results n=18";
		public const string Avg64QamRCdeMax = "Avg 64QAM RCDE Max";
		public const string PeakRCdeMax = "Peak RCDE Max";
		public const string PeakRCdeMaxSymbolRate = "Peak RCDE Max Symbol Rate";
		public const string PeakRCdeMaxCodeIndex = "Peak RCDE Max Code Index";
		public const string PeakRCdeMaxIqPart = "Peak RCDE Max IQ Part";
		/// <summary>
		/// The names after this header cover the detected scrambling code and the I/Q gain
		/// imbalance and quadrature error, each as Avg and Max. The text is used as written,
		/// including its spelling.
		/// </summary>
		public const string ScalarResults19 = "Scalar Results n=19";
		public const string DetectedPScrambleCode = "Detected Primary Scrmable Code";
		public const string IQGainImbalanceAvg = "IQ Gain Imbalance Avg";
		public const string IQGainImbalanceMax = "IQ Gain Imbalance Max";
		public const string IQQuadErrorAvg = "IQ Quad Error Avg";
		public const string IQQuadErrorMax = "IQ Quad Error Max";
		public const string ScalarResults20 = "Scalar Results n=20";
		public const string IOffsetAvg = "I Offset Avg";
		public const string IOffsetMax = "I Offset Max";
		public const string QOffsetAvg = "Q Offset Avg";
		public const string QOffsetMax = "Q Offset Max";
		public const string IqCompensatedVector = "IQ Compensated Vector";
		public const string SlotPeakCdeCodeLevel = "Slot Peak CDE Code Level";
		public const string SlotPeakCdeCodeIndex = "Slot Peak CDE Code Index";
		public const string SlotPeakCdeIqPart = "Slot Peak CDE I/Q Part";
		public const string SlotPeakCdeValue = "Slot Peak CDE Value";
		public const string PeakCdeCodeLevel = "Peak CDE Code Level";
		public const string PeakCdeCodeIqPart = "Peak CDE Code I/Q Type";
		public const string PeakActiveCdeAvg = "Peak Active CDE Averaged";
		public const string PeakActiveCdeMax = "Peak Active CDE Max";
		public const string PeakActiveCdeCodeLevel = "Peak Active CDE Code Level";
		public const string PeakActiveCdeCodeIndex = "Peak Active CDE Code Index";
		public const string PeakActiveCdeIqPart = "Peak Active CDE I/Q Type";
		public const string NumOfActiveChannelsMax = "Number of Active Channels Peak";
		public const string ActiveSlotFlagVector = "Active Slot Flag Vector";
		public const string FirstPcgIndexVectorSlot = "First PCG Index Vector per Slot";
		public const string MagErrorPerSlot = "RMS Magnitude Error per Slot";
		public const string PhaseErrorPerSlot = "RMS Phase Error per slot";
		/// <summary>
		/// Each "Meas Offset" constant here matches a scalar result named earlier, such as Rho, RMS
		/// EVM or Peak CDE. Only the text ties them together; no mapping between the pairs is
		/// declared.
		/// </summary>
		public const string RhoMeasOffset = "RHO Meas Offset";
		public const string RmsEvmMeasOffset = "RMS EVM Meas Offset";
		public const string PeakEvmMeasOffset = "Peak EVM Meas Offset";
		public const string FreqErrorMeasOffset = "Frequency Error Meas Offset";
		public const string CpichPowerMeasOffset = "CPICH Power Meas Offset";
		public const string TotalPowerMeasOffset = "Total Power Meas Offset";
		public const string MagErrorMeasOffset = "Mag Error Meas Offset";
		public const string PhaseErrorMeasOffset = "Phase Error Meas Offset";
		public const string IqOffsetMeasOffset = "I/Q Offset Meas Offset";
		public const string TimeOffsetMeasOffset = "Time Offset Meas Offset";
		public const string PeakCdeMeasOffset = "Peak CDE Meas Offset";
		public const string PeakCdeCodeLevelMeasOffset = "Peak CDE Code Level Meas Offset";
		public const string PeakCdeCodeIndexMeasOffset = "Peak CDE Code Index Meas Offset";
		public const string PeakCdeIqPartMeasOffset = "Peak CDE I/Q Part Meas Offset";
		/// <summary>
		/// These four write "PeakActive" with no space, while the related PeakActiveCdeAvg and
		/// PeakActiveCdeMax texts use "Peak Active". The two forms are not equal strings.
		/// </summary>
		public const string PeakActiveCdeMeasOffset = "PeakActive CDE Meas Offset";
		public const string PeakActiveCdeCodeLevelMeasOffset = "PeakActive CDE Code Level Meas Offset";
		public const string PeakActiveCdeCodeIndexMeasOffset = "PeakActive CDE Code Index Meas Offset";
		public const string PeakActiveCdeIqPartMeasOffset = "PeakActive CDE I/Q Part Meas Offset";
		public const string NumOfActiveChannelsMeasOffset = "Number of Active Channels Meas Offset";
		/// <summary>
		/// The constants from here on are declared after the offset run and are not grouped under
		/// any "Scalar Results" header.
		/// </summary>
		public const string UnnormalizedPsch = "Unnormalized PSCH";
		public const string UnnormalizedSsch = "Unnormalized SSCH";
		public const string PreambleSignatureResult = "Wcdma Preamble Signature Result";
		public const string IPolarVector = "I Polar Vector";
		public const string QPolarVector = "Q Polar Vector";
		public const string IFullPolarVector = "I Full Polar Vector";
		public const string QFullPolarVector = "Q Full Polar Vector";
		public const string SingleSlotSymbolRateVector = "Symbol Rate of Single Slot";
		/// <summary>
		/// The four pass/fail constants that end the class differ in suffix only. "Pass/Fail"
		/// stands alone, while the others add " List MeasOffset", " List Average" and " List Peak".
		/// The list form PassFailList appears earlier, and its text has no suffix.
		/// </summary>
		public const string PassFail = "Pass/Fail";
		public const string PassFailListMeasOffset = "Pass/Fail List MeasOffset";
		public const string PassFailListAverage = "Pass/Fail List Average";
		public const string PassFailListPeak = "Pass/Fail List Peak";
	}
}
