/*
 * Holds public string constants, most of them readable phrases such as "Sync Type for BTS", split
 * across two classes, with one dependency-info entry in the second class. A few values, such as
 * MeasInterval, IfGainLowHigh and TriggerStep, use identifier-style text with no spaces. Because
 * they are const, the values are copied into referencing code at compile time, so changing one
 * requires rebuilding every assembly that uses it.
 */
using System;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Several constants come in pairs where one value extends another, e.g. PrimaryScrambleCode
    /// and PrimaryScrambleCodeAuto, or SyncStartSlot and SyncStartSlotState, so the texts of each
    /// pair differ only by a trailing word.
    /// </summary>
    public class WcdmaRhoNameStrings
    {
        public const string FrameCaptureInterval = "Frame Capture Interval";
        public const string MeasInterval = "MeasInterval";
        public const string SyncTypeBts = "Sync Type for BTS";
        public const string SyncSymbolRateBts = "Synchronization Symbol Rate";
        public const string SyncCodeNumberBts = "Synchronization Code Number";
        public const string SyncTypeMs = "Sync Type for MS";
        public const string PrimaryScrambleCode = "Primary Scramble Code";
        public const string PrimaryScrambleCodeAuto = "Primary Scramble Code Auto";
        public const string SlotFormat = "Slot Format";
        public const string PreambleSignature = "Preamble Signature";
        public const string PreambleSignatureAuto = "Preamble Signature Auto";
        public const string ScrambleCodeOffset = "Scramble Code Offset";
        public const string ScrambleCodeType = "Scramble Code Type";
        public const string TransientPeriodExclude = "Transient Period Exclude";
        public const string SpectrumInversion = "Spectrum Inversion";
        public const string Alpha = "Alpha";
        public const string ChipRate = "Chip Rate";
        public const string IfGainLowHigh = "IfGainLowHigh";
        public const string PichCodeNumber = "PICH Code Number";

        public const string TimingEstimation = "Timing Estimation";
        public const string MultiChannelEstimator = "Multi Channel Estimator";
        public const string FrequencyErrorToleranceRange = "Frequency Error Tolerance Range";
        public const string RrcFilter = "RRC Filter";
        public const string CustomActiveChannelBtsList = "Symbol Boundary Custom Active Channel List (BTS)";
        /// <summary>
        /// Joining two literals still gives a compile-time constant, so the value is the single
        /// string "Symbol Boundary Custom Active Channel List - The Number of Entries (BTS)" with
        /// no line break inside it.
        /// </summary>
        public const string CustomActiveChannelBtsNumOfEntries = "Symbol Boundary Custom Active Channel List - " +
            "The Number of Entries (BTS)";
        /// <summary>
        /// Shares its leading text with CustomActiveChannelBtsList and adds " - Load Preset", but
        /// unlike the entry above, it carries no "(BTS)" suffix.
        /// </summary>
        public const string CustomActiveChannelBtsLoadPreset = "Symbol Boundary Custom Active Channel List - " +
            "Load Preset";
        public const string CustomActiveChannelMsNumOfEntries = "Custom Active Channel (MS) - The Number of Entries";
        public const string SyncStartSlot = "Sync Start Slot";
        public const string SyncStartSlotState = "Sync Start Slot State";
        public const string MichCodeNumber = "MICH Code Number";
        public const string MichCodeNumberState = "MICH Code Number State";
        public const string SampleRate = "Sample Rate";
        public const string SccpchSyncSymbolRate = "S-CCPCH Sync Symbol Rate";
        public const string SccpchSyncCodeNumber = "S-CCPCH Sync Code Number";
        public const string EvmMinByIQImbalance = "EVM Min by IQ Imbalance";
        public const string CaptureBufferOffset = "Capture Buffer Offset";
        public const string MeasOffset = "Meas Offset";
        public const string EvmResultIqOffset = "EVM Result I/Q Offset Limit";
        public const string ActiveSetThreshold = "Active Set Threshold";
        public const string ActiveSetThresholdAuto = "Active Set Threshold Auto";
        public const string DtxBurstDetect = "DTX/Burst Detect";
        /// <summary>
        /// TriggerStep and TriggerStepLevel have no spaces, unlike most of the names above, so any
        /// text matched against them must use this exact form.
        /// </summary>
        public const string TriggerStep = "TriggerStep";
        public const string TriggerStepLevel = "TriggerStepLevel";

    }
    /// <summary>
    /// A separate holder whose single constant has the same text as its own name.
    /// </summary>
    public class WcdmaDepInfoNameStrings
    {
        public const string MEqualizerModeDepInfo = "MEqualizerModeDepInfo";
    }
}
