/*
 * Holds shared string constants, grouped under feature headings, so that several classes can refer
 * to the same text through one symbol instead of repeating literals. The class has no state or
 * methods, only public const fields. C# copies each const value into every assembly that
 * references it, so a changed value only takes effect where callers are rebuilt. Every value below
 * is distinct, so no two constants share the same text.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.CombinedWcdma
{
    /// <summary>
    ///     Private String Sense declarations create to enhance the maintainability
    ///     of this code and readability in general. Not all but some of these strings are shared between different sections of the same class,
    ///     a common procedure file such as Wcdma.cs or different classes that need
    ///     to be accessed by testing class, RemeasurementRegistration.cs.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringSense
    {
        // General
        public const string AcquisitionMethod = "AcquisitionMethod";
        /// <summary>
        /// This value matches its identifier, while many others are spaced phrases, so callers
        /// should use the constant rather than rebuild the text from the name.
        /// </summary>
        public const string Alpha = "Alpha";
        public const string IfGainLowHigh = "IfGainLowHigh";
        /// <summary>
        /// The identifier keeps its own spelling, while its value reads "Step Capture Interval", so
        /// references must use the identifier as declared.
        /// </summary>
        public const string StepCaptuerInterval = "Step Capture Interval";

        // Gated Measurement
        public const string GateSource = "ListAcqGateSource";
        /// <summary>
        /// Like GateSource, the value carries a "ListAcq" prefix that the constant name drops.
        /// </summary>
        public const string GateRecovery = "ListAcqGateRecovery";

        // Hopping
        public const string HoppingFrequencyList = "Hopping Frequency List";
        public const string HoppingStateList = "Hopping State List";

        // Rho
        public const string RhoEnable = "Rho Measurement State";
        /// <summary>
        /// The scalar and array forms of a setting use separate keys: RhoEnable holds a spaced
        /// phrase, while this one holds identifier-style text.
        /// </summary>
        public const string RhoEnableArray = "RhoEnableArray";
        public const string RhoResultSelection = "Rho Result Selection";
        public const string RhoResultSelectionArray = "RhoResultSelectionArray";
        /// <summary>
        /// The Calc Length and Calc Offset pair recurs for Rho, QPSK EVM and ACP with the same
        /// wording pattern.
        /// </summary>
        public const string RhoCalcLength = "Rho Calc Length";
        public const string RhoCalcOffset = "Rho Calc Offset";

        // Schedule
        public const string FrameCaptureInterval = "Frame Capture Interval";
        public const string MeasInterval = "MeasInterval";

        // Sync
        public const string SyncTypeBts = "Sync Type for BTS";
        public const string SyncSymbolRateBts = "Synchronization Symbol Rate";
        /// <summary>
        /// Although these two identifiers end in Bts, their values contain no "BTS" text, unlike
        /// SyncTypeBts.
        /// </summary>
        public const string SyncCodeNumberBts = "Synchronization Code Number";
        public const string SyncTypeMs = "Sync Type for MS";
        public const string PrimaryScrambleCode = "Primary Scramble Code";
        public const string SlotFormat = "Slot Format";
        public const string PreambleSignature = "Preamble Signature";
        /// <summary>
        /// This is a separate key alongside PreambleSignature, whose value is the same text with "
        /// Auto" appended.
        /// </summary>
        public const string PreambleSignatureAuto = "Preamble Signature Auto";
        public const string ScrambleCodeOffset = "Scramble Code Offset";
        public const string ScrambleCodeType = "Scramble Code Type";

        // Transient
        public const string TransientPeriodExclude = "Transient Period Exclude";

        // FormatAndBandProperties.h
        public const string SpectrumInversion = "Spectrum Inversion";

        // Main
        public const string ChipRate = "Chip Rate";
        public const string PichCodeNumber = "PICH Code Number";
        public const string TimingEstimation = "Timing Estimation";
        public const string MultiChannelEstimator = "Multi Channel Estimator";
        public const string FrequencyErrorToleranceRange = "Frequency Error Tolerance Range";
        public const string CustomActiveChannelBtsList = "Symbol Boundary Custom Active Channel List (BTS)";
        /// <summary>
        /// This is the entry-count key for the list named by CustomActiveChannelBtsList; the MS
        /// side has only a count key in this class.
        /// </summary>
        public const string CustomActiveChannelBtsNumOfEntries = "Symbol Boundary Custom Active Channel List - The Number of Entries (BTS)";
        public const string CustomActiveChannelBtsLoadPreset = "Symbol Boundary Custom Active Channel List - Load Preset";
        public const string CustomActiveChannelMsNumOfEntries = "Custom Active Channel (MS) - The Number of Entries";
        public const string SyncStartSlot = "Sync Start Slot";
        /// <summary>
        /// State companions append " State" to the base value, as MichCodeNumberState does for
        /// MichCodeNumber.
        /// </summary>
        public const string SyncStartSlotState = "Sync Start Slot State";
        public const string MichCodeNumber = "MICH Code Number";
        public const string MichCodeNumberState = "MICH Code Number State";
        public const string SampleRate = "Sample Rate";

        // RefMeasSetupMsEvm.cs and QpskEvm.cs
        public const string EvmqEnable = "QPSK EVM Measurement State";
        public const string EvmqEnableArray = "EvmqEnableArray";
        public const string EvmqResultSelection = "QPSK EVM Result Selection";
        public const string EvmqResultSelectionArray = "EvmqResultSelectionArray";
        public const string EvmqCalcLength = "QPSK EVM Calc Length";
        public const string EvmqCalcOffset = "QPSK EVM Calc Offset";
        /// <summary>
        /// The parenthesised suffix keeps this value distinct from ChipRate's "Chip Rate".
        /// </summary>
        public const string EvmqChipRate = "Chip Rate (QPSK EVM)";

        // ACP measurementcommands.cs
        public const string AcprEnable = "ACP Measurement State";
        /// <summary>
        /// The runtime text is "AcpEnableArray", which drops the identifier's "Acpr" spelling.
        /// </summary>
        public const string AcprEnableArray = "AcpEnableArray";
        public const string AcpResultSelection = "ACP Result Selection";
        public const string AcpResultSelectionArray = "AcpResultSelectionArray";
        public const string AcpCalcLength = "ACP Calc Length";
        public const string AcpCalcOffset = "ACP Calc Offset";
        /// <summary>
        /// Like MeasInterval, this value is identifier-style rather than a spaced phrase.
        /// </summary>
        public const string AcpMeasMethod = "AcpMeasMethod";

        // FFT
        public const string FftLength = "FFT Length";
    }
}
