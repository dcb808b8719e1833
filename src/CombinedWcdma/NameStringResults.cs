/*
 * Defines a set of public string constants that name WCDMA measurement results; the class has no
 * methods and no instance state. The #region labels all end in ".Vsa" and sort the constants into
 * groups, but they have no effect on compiled code. Every member is a const, so C# copies each
 * value into any assembly that references it at compile time. A changed value therefore only
 * reaches other assemblies once they are rebuilt. Several region labels appear more than once, and
 * some groups continue further down the class, so a search by label must cover every occurrence.
 */
namespace BriroDor.Measurements.CombinedWcdma
{
    using System.ComponentModel;

    /// <summary>
    /// The attribute takes an empty category string. It only attaches metadata and does not change
    /// the constant values or how they are read.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringResults
    {
        #region WcdmaScalarTrace1.Vsa
        /// <summary>
        /// The value embeds "n=1", matching the number in this region's label; ScalarResults14 and
        /// ScalarResults15 follow the same pattern with their own numbers.
        /// </summary>
        public const string ScalarResults1 = "Scalar Results n=1";
        public const string DpcchSlotFormatDetected = "Dpcch Slot Format Detected";
        public const string PrachPreambleSignatureDetected = "Prach Preamble Signature Detected";
        #endregion

        #region WcdmaEvmVector1.Vsa
        public const string EvmVector = "EVM Vector";
        public const string MagErrorVector = "Mag Error Vector";
        public const string PhaseErrorVector = "Phase Error Vector";
        #endregion

        #region WcdmaIqTraceVector1.Vsa
        public const string IqTraceVector = "IQ Trace Vector";
        #endregion

        #region WcdmaPassFailList1.Vsa
        /// <summary>
        /// The next region repeats this label. Together the two blocks hold the whole-list name and
        /// the per-metric pass/fail names.
        /// </summary>
        public const string PassFailList = "Pass/Fail List";
        #endregion

        #region WcdmaPassFailList1.Vsa
        public const string RmsEvmPassFail = "RMS EVM Pass/Fail Result";
        public const string PeakEvmPassFail = "Peak EVM Pass/Fail Result";
        /// <summary>
        /// This value is written as "Pass Fail" without the slash that the neighboring values use,
        /// so text built by following that pattern would differ from it.
        /// </summary>
        public const string RhoPassFail = "Rho Pass Fail";
        public const string PeakCdePassFail = "Peak CDE Pass/Fail";
        public const string FreqErrorPassFail = "Frequency Error Pass/Fail";
        public const string CpichPowerPassFail = "CPICH Power over a Frame Pass/Fail";
        #endregion

        #region WcdmaOvsfResultsVector1.Vsa
        public const string OvsfResultsVector = "OVSF Results Vector";
        public const string SingleSlotCdpVector = "CDP Vector of Single Slot";
        public const string SingleSlotSymbolWidthVector = "Symbol Width of Single Slot";
        public const string SingleSlotActiveStateVector = "Active State of Single Slot";
        #endregion

        #region WcdmaAverageSlotMeasurement1.Vsa
        public const string RmsEvmVectorPerSlot = "RMS EVM Vector per Slot";
        /// <summary>
        /// The value says "Trace Vector" where the identifier says PerSlot; anything comparing
        /// strings sees only the value.
        /// </summary>
        public const string PeakCdeAllInfoVectorPerSlot = "Peak CDE All Info Trace Vector";
        public const string FreqErrorVectorPerSlot = "Frequency Error per Slot";
        public const string SlotCpichPowerVector = "Slot CPICH Power Vector";
        public const string SlotAverageTotalPowerVector = "Slot Average Total Power Vector";
        #endregion

        #region WcdmaScalarTrace14.Vsa
        /// <summary>
        /// This group names averaged results. The matching maximum results are in the ScalarTrace15
        /// group below, mostly with the same stem plus "Max" in the value.
        /// </summary>
        public const string ScalarResults14 = "Scalar Results n=14";
        public const string RmsEvmAvg = "RMS EVM Avg";
        public const string PeakEvmAvg = "Peak EVM Avg";
        public const string MagErrorAvg = "Mag Error Avg";
        public const string PhaseErrorAvg = "Phase Error Avg";
        /// <summary>
        /// The identifier ends in Avg, but the value is just "I/Q Offset", without the "Avg" that
        /// most neighbors carry. IOffsetAvg and QOffsetAvg further down use the same shorter form.
        /// </summary>
        public const string IqOffsetAvg = "I/Q Offset";
        public const string FreqErrorAvg = "Frequency Error Avg";
        public const string RhoResultAvg = "Rho Result Avg";
        public const string PeakCdeAvg = "Peak Cde Result Avg";
        public const string PeakCdeChNum = "Peak Cde Channel Number";
        public const string NumOfActiveChannelsAvg = "Number of Active Channels Averaged";
        public const string TimeOffsetAvg = "Time Offset Result";
        /// <summary>
        /// As with the offset names, the value drops the Avg that the identifier carries, while
        /// CpichPowerSlotMax below keeps "Max" in its value.
        /// </summary>
        public const string CpichPowerSlotAvg = "CPICH Power over a Slot";
        public const string TotalPowerSlotAvg = "Total Power over a Slot";
        public const string FirstSlotNumber = "First Slot Number";
        #endregion

        #region WcdmaScalarTrace15.Vsa
        public const string ScalarResults15 = "Scalar Results n=15";
        public const string RmsEvmMax = "RMS EVM Max";
        /// <summary>
        /// The value includes "PeakHold" before "Max", which the other maximum names in this group
        /// lack.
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
        #endregion

        #region WcdmaSlotPeakCdeResultsAverage1.Vsa
        public const string IqCompensatedVector = "IQ Compensated Vector";
        public const string SlotPeakCdeCodeLevel = "Slot Peak CDE Code Level";
        public const string SlotPeakCdeCodeIndex = "Slot Peak CDE Code Index";
        public const string SlotPeakCdeIqPart = "Slot Peak CDE I/Q Part";
        public const string SlotPeakCdeValue = "Slot Peak CDE Value";
        public const string PeakCdeCodeLevel = "Peak CDE Code Level";
        /// <summary>
        /// The identifier says IqPart, but the value says "I/Q Type"; SlotPeakCdeIqPart above uses
        /// "I/Q Part" instead.
        /// </summary>
        public const string PeakCdeCodeIqPart = "Peak CDE Code I/Q Type";
        #endregion

        #region WcdmaSlotPeakCdeResultsPeakHold1.Vsa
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
        #endregion

        #region WcdmaScalarTrace16.Vsa
        /// <summary>
        /// Each name here pairs a metric from the averaged and maximum groups with a "Meas Offset"
        /// suffix. The values are written out as separate literals and are not built from those
        /// constants.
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
        /// From here on, the values write "PeakActive" as one word, while the PeakActiveCde
        /// constants above use "Peak Active" with a space.
        /// </summary>
        public const string PeakActiveCdeMeasOffset = "PeakActive CDE Meas Offset";
        public const string PeakActiveCdeCodeLevelMeasOffset = "PeakActive CDE Code Level Meas Offset";
        public const string PeakActiveCdeCodeIndexMeasOffset = "PeakActive CDE Code Index Meas Offset";
        public const string PeakActiveCdeIqPartMeasOffset = "PeakActive CDE I/Q Part Meas Offset";
        public const string NumOfActiveChannelsMeasOffset = "Number of Active Channels Meas Offset";
        #endregion

        #region WcdmaMeasOffsetVector1.Vsa
        public const string UnnormalizedPsch = "Unnormalized PSCH";
        public const string UnnormalizedSsch = "Unnormalized SSCH";
        /// <summary>
        /// Unlike the values around it, this one starts with "Wcdma".
        /// </summary>
        public const string PreambleSignatureResult = "Wcdma Preamble Signature Result";
        #endregion

        #region WcdmaHsdpaResultsVectors1.Vsa
        public const string IPolarVector = "I Polar Vector";
        public const string QPolarVector = "Q Polar Vector";
        public const string IFullPolarVector = "I Full Polar Vector";
        public const string QFullPolarVector = "Q Full Polar Vector";
        public const string SingleSlotSymbolRateVector = "Symbol Rate of Single Slot";
        #endregion

        #region WcdmaPassFail1.Vsa
        public const string PassFail = "Pass/Fail";
        #endregion

        #region WcdmaPassFailList15.Vsa
        /// <summary>
        /// Two regions below, the same label is used again for PassFailListPeak, while the averaged
        /// list sits between them under its own label.
        /// </summary>
        public const string PassFailListMeasOffset = "Pass/Fail List MeasOffset";
        #endregion

        #region WcdmaPassFailList14.Vsa
        public const string PassFailListAverage = "Pass/Fail List Average";
        #endregion

        #region WcdmaPassFailList15.Vsa
        public const string PassFailListPeak = "Pass/Fail List Peak";
        #endregion

        #region Wcdma3gppTxTestVectors1.Vsa
        public const string OffsetPowerArray = "Offset Power Array";
        #endregion

        #region WcdmaScalarTrace14.Vsa
        /// <summary>
        /// IOffsetAvg, IOffsetMax, QOffsetAvg and QOffsetMax each sit in a one-line region whose
        /// label belongs to the ScalarTrace14 or ScalarTrace15 group above. Related names added
        /// later can follow either that label or the original block.
        /// </summary>
        public const string IOffsetAvg = "I Offset";
        #endregion

        #region WcdmaScalarTrace15.Vsa
        public const string IOffsetMax = "I Offset Max";
        #endregion

        #region WcdmaScalarTrace14.Vsa
        public const string QOffsetAvg = "Q Offset";
        #endregion

        #region WcdmaScalarTrace15.Vsa
        public const string QOffsetMax = "Q Offset Max";
        #endregion

        #region WcdmaCaptureBuffer1.Vsa
        /// <summary>
        /// Unlike the rest, the values in this group contain no spaces and match their identifiers
        /// letter for letter. A nameof expression on any of them would therefore yield the same
        /// text as the value.
        /// </summary>
        public const string RfEnvelopeTrace = "RfEnvelopeTrace";
        public const string InfoBw = "InfoBw";
        public const string IfFilterType = "IfFilterType";
        public const string NumOfSamples = "NumOfSamples";
        public const string SampleInterval = "SampleInterval";
        public const string CaptureTime = "CaptureTime";
        #endregion
    }
}
