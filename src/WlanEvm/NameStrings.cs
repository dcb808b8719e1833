/*
 * Supplies the text keys under which the WLAN EVM measurement names its settings, scalar results,
 * result vectors, limits, display-scale values and instrument setup variables. Every member is a
 * public static string, either static readonly or const, so callers read it as NameStrings.Name
 * without an instance, and the string text, not the field name, is the value they receive. The
 * static readonly keys are read from this class at run time, while the const keys are compiled
 * into each caller. The block after the region takes its values from mode-setup, attenuation and
 * MIMO name-string classes, so those keys share text with them; all other keys are literals
 * written here.
 */
using System;

using Agilent.TMFramework.InstrumentIO;
using BriroDor.Vsa;

namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// Holds only string keys and no behaviour or instance state. A static readonly key is read
    /// from this class at run time, so a new text reaches callers in other assemblies without
    /// rebuilding them. A const key further down is copied into each compiled caller, so changing
    /// one of those means rebuilding every caller.
    /// </summary>
    public class NameStrings
    {
        #region define the string for all kinds of variables

        /// <summary>
        /// The settings keys in this first group use spaced text such as "Search Length", unlike
        /// the joined CamelCase text of most later keys. The exact text is what gets passed around,
        /// so it has to be copied as written and cannot be derived from the field name.
        /// </summary>
        public static readonly string SearchLength = "Search Length";
        public static readonly string MeasInterval = "Meas Interval";
        public static readonly string MeasOffset = "Meas Offset";
        /// <summary>
        /// The text is "Result LengthIn", with no space before In. The Auto key below is "Result
        /// Length Auto", without the In, so appending " Auto" to this text does not give the next
        /// key.
        /// </summary>
        public static readonly string ResultLengthIn = "Result LengthIn";
        public static readonly string ResultLengthInAuto = "Result Length Auto";
        public static readonly string MaxResultLength = "Max Result Length";
        public static readonly string FromHtSig = "From HtSig";


        /// <summary>
        /// "Sub Carrier" and "Internal Sub Carrier" differ only by a prefix, so the two selections
        /// are kept under separate keys and neither replaces the other.
        /// </summary>
        public static readonly string SubCarrierSel = "Sub Carrier";
        public static readonly string InternalSubCarrierSel = "Internal Sub Carrier";
        public static readonly string SubCarrierNum = "Sub Carrier Num";
        public static readonly string SubCarrierSpacing = "Sub Carrier Spacing";
        public static readonly string HESubCarrierSpacing = "HE Sub Carrier Spacing";
        /// <summary>
        /// A value key followed by a matching "State" key. The same value-plus-State pattern recurs
        /// below for the equalizer filters and for electrical attenuation.
        /// </summary>
        public static readonly string MirrorFreq = "Mirror Freq";
        public static readonly string MirrorFreqState = "Mirror Freq State";
        public static readonly string ModFormat = "Mod Format";
        public static readonly string DataModeAuto = "Data Mode Auto";
        /// <summary>
        /// The field name carries Double but the text is just "Guard Interval". It and "Guard
        /// Interval Sel" are separate keys, and GuardIntervalAttr and OtherGuardIntervalAttr near
        /// the end take their text from the mode setup class instead of from a literal here.
        /// </summary>
        public static readonly string GuardIntervalDouble = "Guard Interval";
        public static readonly string GuardIntervalSel = "Guard Interval Sel";
        /// <summary>
        /// An Auto flag key placed next to its value key. DataModeAuto, RuAllocationAuto and
        /// ResultLengthInAuto follow the same flag-beside-setting pattern.
        /// </summary>
        public static readonly string SymbolTimeAdjustAuto = "Symbol Time Adjust Auto";
        public static readonly string SymbolTimeAdjust = "Symbol Time Adjust";
        public static readonly string SyncTrainingSeq = "Sync Training Seq";
        public static readonly string TrkAmplitude = "Trk Amplitude";
        public static readonly string TrkPhase = "Trk Phase";
        public static readonly string TrkTiming = "Trk Timing";
        public static readonly string TrkMode = "Trk Mode";
        public static readonly string EqTraining = "Eq Training";
        public static readonly string HELTFSize = "HE LTF Size";
        public static readonly string ModulationSelection = "Modulation Selection";
        public static readonly string Upper80MHz = "Upper 80MHz";
        public static readonly string RuAllocationAuto = "Ru Allocation Auto";
        public static readonly string IQNormalize = "IQ Normalize";
        public static readonly string IQCompensation = "IQ Compensation";
        /// <summary>
        /// The three IQ compensation keys use spaced text. CarrIQEstimation just below is written
        /// joined, with no spaces, so the two spelling styles sit side by side in this group.
        /// </summary>
        public static readonly string IqGainImbalanceCompensation = "IQ Gain Imbalance Compensation";
        public static readonly string IqQuadratureCompensation = "IQ Quadrature Compensation";
        public static readonly string IqTimeSkewCompensation = "IQ Time Skew Compensation";
        public static readonly string CarrIQEstimation = "CarrIQEstimation";

        // WCDMA MBM, these are not used in WLAN, but are required in the base measurement
        public static readonly string FFTLength = "FFT Length";
        public static readonly string ChipRate = "Chip Rate";
        public static readonly string ClockAdjust = "Clock Adjust";
        public static readonly string Descramble = "Descramble";
        public static readonly string EqFilterState = "Eq Filter State";
        public static readonly string EqFiltLen = "Eq FiltLen";
        public static readonly string SmoothEqFilterState = "Smooth Eq Filter State";
        public static readonly string SmoothEqFiltLen = "Smooth Eq FiltLen";
        public static readonly string SymClkErrCompState = "SymClkErrCompState";
        public static readonly string TrackPhase = "Track Phase";
        public static readonly string EqFilterAlpha = "Eq Filter Alpha";
        public static readonly string RefFilterType = "Reference Filter Type";
        public static readonly string MeasFilterType = "Meas Filter Type";
        /// <summary>
        /// The stored text is "IFBW", not the field name, so anything that reads this setting by
        /// text must use "IFBW".
        /// </summary>
        public static readonly string ResolutionBandwidth = "IFBW";
        public static readonly string PreselCenter = "Presel Center";
        public static readonly string PreselAdjust = "Presel Adjust";

        public static readonly string SegmentNumber = "SegmentNumber";

        // Added for FFT SEM feature
        public static readonly string FftSemAcqTime = "FftSemAcqTime";
        public static readonly string EnableFftSem = "EnableFftSem";
        public static readonly string FftSemSpanForTwo80M = "FftSemSpanForTwo80M";
        public static readonly string FftSemTrigDelay = "FftSemTrigDelay";
        public static readonly string FftSemWideSpanNonT80 = "FftSemWideSpanNonT80";

        // Added for FFT OBW feature
        public static readonly string EnableFftObw = "EnableFftObw";

        public static readonly string EnableOneAcqFft = "EnableOneAcqFft";

        public static readonly string ExpandingScpiResults = "ExpandingScpiResults";

        // Added for Spectrum Flatness test
        public static readonly string EnableFlatness = "EnableFlatness";

        /// <summary>
        /// OccBwPctPower and ObwSpan are separate keys from the EnableFftObw switch above. Each is
        /// a literal equal to its field name.
        /// </summary>
        public static readonly string OccBwPctPower = "OccBwPctPower";

        public static readonly string ObwSpan = "ObwSpan";

        //Added for wlan unified autoleveling
        public static readonly string IfGainValue = "IfGainValue";
        public static readonly string IfGainLevel = "IfGainLevel";
        public static readonly string IfGainBwcc = "IfGainBwcc";

        
        public static readonly string EnforceBestEvm = "EnforceBestEvm";
        public static readonly string OfdmEnableDecode = "OfdmEnableDecode";

        //for auto level
        public static readonly string HoldOffPointForAutoLevel = "HoldOffPointForAutoLevel";
        public static readonly string SymbolOrChipNumberForAutoLevel = "SymbolOrChipNumberForAutoLevel";
        public static readonly string EstimateTriggerLevel = "EstimateTriggerLevel";
        public static readonly string IsAutoLevelingRequired = "IsAutoLevelingRequired";
        public static readonly string PeakLevelForAutoLevel = "PeakLevelForAutoLevel";
        /// <summary>
        /// EstimateBurstLength and BurstLength are distinct keys, one naming the estimate switch
        /// and one naming the length, in the same way EstimateTriggerLevel sits beside the other
        /// auto-level keys.
        /// </summary>
        public static readonly string EstimateBurstLength = "EstimateBurstLength";
        public static readonly string BurstLength = "BurstLength";

        // Enhance spectrum auto level
        public static readonly string IsDialogBoxPopUpDuringLeveling = "IsDialogBoxPopUpDuringLeveling";

        public static readonly string BurstSearch = "BurstSearch";

        public static readonly string EvmNoiseCorrection = "EvmNoiseCorrection";

        //Limits
        public static readonly string LowerLimitSegmentA = "LowerLimitSegmentA";
        /// <summary>
        /// Lower and upper limits are keyed per segment, A and B, which gives four keys, one for
        /// each pairing of bound and segment.
        /// </summary>
        public static readonly string LowerLimitSegmentB = "LowerLimitSegmentB";
        public static readonly string UpperLimitSegmentA = "UpperLimitSegmentA";
        public static readonly string UpperLimitSegmentB = "UpperLimitSegmentB";

        //Modulation Scaler
        public static readonly string ModScalerReslutsArray = "ModScalerReslutsArray";

        //Results
        public static readonly string MaxCurrentRfEnvPwr = "MaxCurrentRfEnvPwr";
        /// <summary>
        /// Most scalar results come as a Max and Avg pair under one stem, for example RmsEvmMax
        /// with RmsEvmAvg. The index keys such as MaxPeakEvmIndex and PeakEvmIndex name a position
        /// rather than a statistic, so they are not paired that way.
        /// </summary>
        public static readonly string RmsEvmMax = "RmsEvmMax";
        public static readonly string RmsEvmAvg = "RmsEvmAvg";
        public static readonly string PeakEvmMax = "PeakEvmMax";
        public static readonly string PeakEvmAvg = "PeakEvmAvg";
        public static readonly string PilotEvmMax = "PilotEvmMax";
        public static readonly string PilotEvmAvg = "PilotEvmAvg";
        public static readonly string DataEvmMax = "DataEvmMax";
        public static readonly string DataEvmAvg = "DataEvmAvg";
        public static readonly string MaxPeakEvmIndex = "MaxPeakEvmIndex";
        public static readonly string PeakEvmIndex = "PeakEvmIndex";
        /// <summary>
        /// The same frequency error is keyed twice for each statistic, once ending Hz and once
        /// ending Ppm. That makes four keys covering Max and Avg in both forms.
        /// </summary>
        public static readonly string FreqErrorMaxHz = "FreqErrorMaxHz";
        public static readonly string FreqErrorAvgHz = "FreqErrorAvgHz";
        public static readonly string FreqErrorMaxPpm = "FreqErrorMaxPpm";
        public static readonly string FreqErrorAvgPpm = "FreqErrorAvgPpm";
        public static readonly string ClockErrorMax = "ClockErrorMax";
        public static readonly string ClockErrorAvg = "ClockErrorAvg";
        public static readonly string IQOffsetMax = "IQOffsetMax";
        public static readonly string IQOffsetAvg = "IQOffsetAvg";
        /// <summary>
        /// Unlike its neighbours, TimeOffset has a single key with no Max/Avg pair.
        /// </summary>
        public static readonly string TimeOffset = "TimeOffset";
        public static readonly string GainImbalanceMax = "GainImbalanceMax";
        public static readonly string GainImbalanceAvg = "GainImbalanceAvg";
        public static readonly string QuadrErrorMax = "QuadrErrorMax";
        public static readonly string QuadrErrorAvg = "QuadrErrorAvg";
        public static readonly string AvgBurstPowerMax = "AvgBurstPowerMax";
        public static readonly string AvgBurstPowerAvg = "AvgBurstPowerAvg";
        public static readonly string PeakBurstPowerMax = "PeakBurstPowerMax";
        public static readonly string PeakBurstPowerAvg = "PeakBurstPowerAvg";
        public static readonly string PeakToAvgRatioMax = "PeakToAvgRatioMax";
        public static readonly string PeakToAvgRatioAvg = "PeakToAvgRatioAvg";
        public static readonly string CpeMax = "CpeMax";
        public static readonly string CpeAvg = "CpeAvg";
        public static readonly string RmsEvmMaxByPercent = "RmsEvmMaxByPercentByPercent";
        public static readonly string RmsEvmAvgByPercent = "RmsEvmAvgByPercent";
        /// <summary>
        /// The ByPercent keys form a second set of EVM results under the same Rms, Peak, Pilot and
        /// Data stems. They are distinct from the unsuffixed keys above, so both sets can be stored
        /// at once.
        /// </summary>
        public static readonly string PeakEvmMaxByPercent = "PeakEvmMaxByPercent";
        public static readonly string PeakEvmAvgByPercent = "PeakEvmAvgByPercent";
        public static readonly string PilotEvmMaxByPercent = "PilotEvmMaxByPercent";
        public static readonly string PilotEvmAvgByPercent = "PilotEvmAvgByPercent";
        public static readonly string DataEvmMaxByPercent = "DataEvmMaxByPercent";
        public static readonly string DataEvmAvgByPercent = "DataEvmAvgByPercent";
        public static readonly string IqTimingSkewMax = "IqTimingSkewMax";
        public static readonly string IqTimingSkewAvg = "IqTimingSkewAvg";
        public static readonly string ChipPeakEvmMax = "ChipPeakEvmMax";
        public static readonly string ChipPeakEvmAvg = "ChipPeakEvmAvg";
        public static readonly string RmsMagErrorMax = "RmsMagErrorMax";
        public static readonly string RmsMagErrorAvg = "RmsMagErrorAvg";
        public static readonly string PeakMagErrorMax = "PeakMagErrorMax";
        public static readonly string PeakMagErrorAvg = "PeakMagErrorAvg";
        public static readonly string MaxPeakMagErrorIndex = "MaxPeakMagErrorIndex";
        public static readonly string PeakMagErrorIndex = "PeakMagErrorIndex";
        public static readonly string RmsPhaseErrorMax = "RmsPhaseErrorMax";
        public static readonly string RmsPhaseErrorAvg = "RmsPhaseErrorAvg";
        public static readonly string PeakPhaseErrorMax = "PeakPhaseErrorMax";
        public static readonly string PeakPhaseErrorAvg = "PeakPhaseErrorAvg";
        public static readonly string MaxPeakPhaseErrorIndex = "MaxPeakPhaseErrorIndex";
        public static readonly string PeakPhaseErrorIndex = "PeakPhaseErrorIndex";
        /// <summary>
        /// The CarrSuppr pair uses Min where the other result pairs use Max, so code that walks the
        /// Max/Avg stems must handle this pair on its own.
        /// </summary>
        public static readonly string CarrSupprMin = "CarrSupprMin";
        public static readonly string CarrSupprAvg = "CarrSupprAvg";
        /// <summary>
        /// Keys ending in V, here and under the Result Vector comment below, follow a naming
        /// convention only. SIGBitsVector and MACHEADERVector spell out Vector instead of using the
        /// V suffix.
        /// </summary>
        public static readonly string IQRawDataV = "IQRawDataV";
        public static readonly string IQPolarV = "IQPolarV";

        // Result Vector data
        public static readonly string MagErrorV = "MagErrorV";
        public static readonly string PhaseErrorV = "PhaseErrorV";
        public static readonly string EvmChipV = "EvmChipV";
        public static readonly string EvmSymbolV = "EvmSymbolV";
        /// <summary>
        /// A key separate from EvmSymbolV, so smoothed and unsmoothed symbol EVM are stored under
        /// different names and do not overwrite each other.
        /// </summary>
        public static readonly string SmoothedEvmSymbolV = "SmoothedEvmSymbolV";
        public static readonly string EvmCarrierV = "EvmCarrierV";

        public static readonly string RefIQPolarV = "RefIQPolarV";

        public static readonly string DemodBitsV = "DemodBitsV";
        /// <summary>
        /// Signal-field bit vectors are keyed per standard generation named in the field, 11n,
        /// 11ac, 11ah and 11ax, so each format's decoded bits sit under their own key.
        /// </summary>
        public static readonly string OFDM11nHTSigBitV = "OFDM11nHTSigBitV";
        public static readonly string OFDM11acVHTSigBitV = "OFDM11acVHTSigBitV";
        public static readonly string OFDM11nLSigBitV = "OFDM11nLSigBitV";
        public static readonly string OFDM11nBurstInfoV = "OFDM11nBurstInfoV";
        public static readonly string OFDM11acUserInfoV = "OFDM11acUserInfoV";
        public static readonly string OFDMPreFreqErrV = "OFDMPreFreqErrV";
        public static readonly string OFDMIqGainImbV = "OFDMIqGainImbV";
        public static readonly string OFDMIqQuarErrorV = "OFDMIqQuarErrorV";
        public static readonly string OFDMIqTimeSkewV = "OFDMIqTimeSkewV";
        public static readonly string OFDMStatePositionV = "OFDMStatePositionV";
        public static readonly string SIGBitsVector = "SIGBitsVector";
        public static readonly string MACHEADERVector = "MACHEADERVector";
        /// <summary>
        /// The key differs from MACHEADERVector only by the String suffix, so both forms of the
        /// header are stored side by side.
        /// </summary>
        public static readonly string MACHEADERVectorString = "MACHEADERVectorString";
        public static readonly string OFDM11ahSigBitV = "OFDM11ahSigBitV";
        public static readonly string OFDM11ahSigAplusBBitV = "OFDM11ahSigAplusBBitV";
        public static readonly string OFDM11ahTravelPilotLocV = "OFDM11ahTravelPilotLocV";
        public static readonly string OFDM11axSigABitV = "OFDM11axSigABitV";
        /// <summary>
        /// Each of the two 11ax SIG-B kinds, common and per-user, has a key ending 1 and a key
        /// ending 2, four keys in all.
        /// </summary>
        public static readonly string OFDM11axSigBCommonBitV1 = "OFDM11axSigBCommonBitV1";
        public static readonly string OFDM11axSigBCommonBitV2 = "OFDM11axSigBCommonBitV2";
        public static readonly string OFDM11axSigBBitV1 = "OFDM11axSigBBitV1";
        public static readonly string OFDM11axSigBBitV2 = "OFDM11axSigBBitV2";
        /// <summary>
        /// The DSSS vectors are split into three keys, preamble, header and data, rather than one
        /// combined vector.
        /// </summary>
        public static readonly string DsssPreambleV = "DsssPreambleV";
        public static readonly string DsssHeaderV = "DsssHeaderV";
        public static readonly string DsssDataV = "DsssDataV";

        public static readonly string IPolarV = "IPolarV";
        public static readonly string QPolarV = "QPolarV";
        public static readonly string IFullPolarV = "IFullPolarV";
        public static readonly string QFullPolarV = "QFullPolarV";

        /// <summary>
        /// The FFT SEM vector keys cover the spectrum, its normalized form, the relative limit and
        /// the failed points. FftSemInfo is the only key of the group without the V suffix.
        /// </summary>
        public static readonly string FftSemSpectrumV = "FftSemSpectrumV";
        public static readonly string FftSemSpectrumNormalizedV = "FftSemSpectrumNormalizedV";
        public static readonly string FftSemRelLimitV = "FftSemRelLimitV";
        public static readonly string FftSemFailedPointsV = "FftSemFailedPointsV";
        public static readonly string FftSemInfo = "FftSemInfo";

        /// <summary>
        /// The upper and lower limit vectors for this trace are declared much further down as const
        /// keys, FlatnessUpperLimitV and FlatnessLowerLimitV.
        /// </summary>
        public static readonly string FlatnessV = "FlatnessV";

        //Limits
        public static readonly string LimitOFDMRmsEvm = "LimitOFDMRmsEvm";
        /// <summary>
        /// One RMS EVM limit key for each of the eight figures named in the field names, from 6M to
        /// 54M. These sit next to the single LimitOFDMRmsEvm key.
        /// </summary>
        public static readonly string Limit6MRmsEvm = "Limit6MRmsEvm";
        public static readonly string Limit9MRmsEvm = "Limit9MRmsEvm";
        public static readonly string Limit12MRmsEvm = "Limit12MRmsEvm";
        public static readonly string Limit18MRmsEvm = "Limit18MRmsEvm";
        public static readonly string Limit24MRmsEvm = "Limit24MRmsEvm";
        public static readonly string Limit36MRmsEvm = "Limit36MRmsEvm";
        public static readonly string Limit48MRmsEvm = "Limit48MRmsEvm";
        public static readonly string Limit54MRmsEvm = "Limit54MRmsEvm";
        public static readonly string LimitFreqError = "LimitFreqError";
        public static readonly string LimitClockError = "LimitClockError";
        public static readonly string LimitIQOffset = "LimitIQOffset";
        /// <summary>
        /// Twelve limit keys, one for each modulation and R-code pairing in the field names.
        /// BpskR1B2 appears twice, once plain and once with Rep, so the two are stored separately.
        /// </summary>
        public static readonly string LimitBpskR1B2RepRmsEvm = "LimitBpskR1B2RepRmsEvm";
        public static readonly string LimitBpskR1B2RmsEvm = "LimitBpskR1B2RmsEvm";
        public static readonly string LimitBpskR3B4RmsEvm = "LimitBpskR3B4RmsEvm";
        public static readonly string LimitQpskR1B2RmsEvm = "LimitQpskR1B2RmsEvm";
        public static readonly string LimitQpskR3B4RmsEvm = "LimitQpskR3B4RmsEvm";
        public static readonly string Limit16QamR1B2RmsEvm = "Limit16QamR1B2RmsEvm";
        public static readonly string Limit16QamR3B4RmsEvm = "Limit16QamR3B4RmsEvm";
        public static readonly string Limit64QamR2B3RmsEvm = "Limit64QamR2B3RmsEvm";
        public static readonly string Limit64QamR3B4RmsEvm = "Limit64QamR3B4RmsEvm";
        public static readonly string Limit64QamR5B6RmsEvm = "Limit64QamR5B6RmsEvm";
        public static readonly string Limit256QamR3B4RmsEvm = "Limit256QamR3B4RmsEvm";
        public static readonly string Limit256QamR5B6RmsEvm = "Limit256QamR5B6RmsEvm";

        public static readonly string LimitRmsEvm = "LimitRmsEvm";
        /// <summary>
        /// The text contains a number that the field name leaves out, so a lookup by text needs
        /// "Limit1000ChipsEvm" exactly.
        /// </summary>
        public static readonly string LimitChipsEvm = "Limit1000ChipsEvm";
        public static readonly string LimitRfCarrSuppress = "LimitRfCarrSuppress";

        public static readonly string RmsEvmLimitTest = "RmsEvmLimitTest";
        public static readonly string RmsEvmFailStatus = "RmsEvmTest";
        /// <summary>
        /// Going by the field names, the limited quantities each have a Test key and a FailStatus
        /// key: frequency error, clock error, IQ offset, chips EVM and RfCarrSupp follow this
        /// pattern in the lines below.
        /// </summary>
        public static readonly string FreqErrorTest = "FreqErrorTest";
        public static readonly string FreqErrorFailStatus = "FreqErrorFailStatus";
        public static readonly string ClockErrorTest = "ClockErrorTest";
        public static readonly string ClockErrorFailStatus = "ClockErrorFailStatus";
        public static readonly string IQOffsetTest = "IQOffsetTest";
        public static readonly string IQOffsetFailStatus = "IQOffsetFailStatus";
        public static readonly string ChipsEvmTest = "ChipsEvmTest";
        public static readonly string ChipsEvmFailStatus = "ChipsEvmFailStatus";
        public static readonly string RfCarrSuppTest = "RfCarrSuppTest";
        public static readonly string RfCarrSuppFailStatus = "RfCarrSuppFailStatus";

        /// <summary>
        /// Six 11ax limit array keys: trigger-based Mcs7, trigger-based and common, each with and
        /// without Dcm. The three List keys that follow cover the same three kinds without the Dcm
        /// split.
        /// </summary>
        public static readonly string LimitAxTriggerBasedMcs7RmsEvmArray = "LimitAxTriggerBasedMcs7RmsEvmArray";
        public static readonly string LimitAxTriggerBasedRmsEvmArray = "LimitAxTriggerBasedRmsEvmArray";
        public static readonly string LimitAxCommonRmsEvmArray = "LimitAxCommonRmsEvmArray";
        public static readonly string LimitAxTriggerBasedMcs7DcmRmsEvmArray = "LimitAxTriggerBasedMcs7DcmRmsEvmArray";
        public static readonly string LimitAxTriggerBasedDcmRmsEvmArray = "LimitAxTriggerBasedDcmRmsEvmArray";
        public static readonly string LimitAxCommonDcmRmsEvmArray = "LimitAxCommonDcmRmsEvmArray";

        public static readonly string LimitAxTriggerBasedMcs7List = "LimitAxTriggerBasedMcs7List";
        public static readonly string LimitAxTriggerBasedList = "LimitAxTriggerBasedList";
        public static readonly string LimitAxCommonList = "LimitAxCommonList";

        public static readonly string MaxPowerofMcs7 = "MaxPowerofMcs7";
        public static readonly string AxTriggerBasedMcs = "AxTriggerBasedMcs";
        public static readonly string AxTriggerBasedDcm = "AxTriggerBasedDcm";

        /// <summary>
        /// Abbreviated DepInfo keys in the same order as the six array keys above, with TB7, TB and
        /// Common first and the D variants after. The ListDepInfo keys below follow the three List
        /// keys in the same way.
        /// </summary>
        public static readonly string LimitAxTB7DepInfo = "LimitAxTB7DepInfo";
        public static readonly string LimitAxTBDepInfo = "LimitAxTBDepInfo";
        public static readonly string LimitAxCommonDepInfo = "LimitAxCommonDepInfo";
        public static readonly string LimitAxTB7DDepInfo = "LimitAxTB7DDepInfo";
        public static readonly string LimitAxTBDDepInfo = "LimitAxTBDDepInfo";
        public static readonly string LimitAxCommonDDepInfo = "LimitAxCommonDDepInfo";

        public static readonly string LimitAxTB7ListDepInfo = "LimitAxTB7ListDepInfo";
        public static readonly string LimitAxTBListDepInfo = "LimitAxTBListDepInfo";
        public static readonly string LimitAxCommonListDepInfo = "LimitAxCommonListDepInfo";

        public static readonly string ActualSampleInterval = "ActualSampleInterval";
        public static readonly string ActualIFBW = "ActualIFBW";
        public static readonly string ActualNumOfSamples = "ActualNumOfSamples";
        public static readonly string ActualAcqTime = "ActualAcqTime";
        /// <summary>
        /// Keys beginning Actual and Actural both appear, and each text matches its field name
        /// letter for letter, so a text-based lookup must use the spelling shown.
        /// </summary>
        public static readonly string ActuralResultLen = "ActuralResultLen";
        public static readonly string ActuralCarriewNum = "ActuralCarriewNum";
        public static readonly string OFDMActuralModeFormat = "OFDMActuralModeFormat";
        public static readonly string DSSSActuralModeFormat = "DSSSActuralModeFormat";
        public static readonly string ActuralDataRate = "ActuralDataRate";
        public static readonly string ActuralGuardInterval = "ActuralGuardInterval";

        public static readonly string SubCarrierStd11n = "SubCarrierStd11n";
        public static readonly string TotalSubCarrierNum = "TotalSubCarrierNum";
        /// <summary>
        /// Status keys for the decoded signal fields, one for each signal-field kind across 11n,
        /// 11ac and 11ax. The 11ah status keys follow in their own group below.
        /// </summary>
        public static readonly string OFDM11nHTSIGStat = "OFDM11nHTSIGStat";
        public static readonly string OFDM11acVHTSIGAStat = "OFDM11acVHTSIGAStat";
        public static readonly string OFDM11axHESIGAStat = "OFDM11axHESIGAStat";
        public static readonly string OFDM11axHESIGBStat = "OFDM11axHESIGBStat";
        public static readonly string OFDM11acVHTSIGBStat = "OFDM11acVHTSIGBStat";
        public static readonly string OFDM11nLSIGStat = "OFDM11nLSIGStat";
        public static readonly string OFDM11nStd = "OFDM11nStd";
        public static readonly string OFDM11nStreamsOut = "OFDM11nStreamsOut";

        public static readonly string WLANPreset = "WLANPreset";

        public static readonly string SubCarrierStd11ah = "SubCarrierStd11ah";
        public static readonly string OFDM11ahSIGStat = "OFDM11ahSIGStat";
        public static readonly string OFDM11ahSIGAStat = "OFDM11ahSIGAStat";
        public static readonly string OFDM11ahSIGBStat = "OFDM11ahSIGBStat";
        public static readonly string OFDM11ahStd = "OFDM11ahStd";
        public static readonly string OFDM11ahSU = "OFDM11ahSU";
        public static readonly string OFDM11ahFixPilot = "OFDM11ahFixPilot";
        public static readonly string AxActualDataRate = "AxActualDataRate";

        /// <summary>
        /// Fourteen keys, one for each part of the decoded VHT signal, with the three reserved
        /// parts numbered 1 to 3 in declaration order.
        /// </summary>
        public static readonly string VhtBw = "VhtBw";
        public static readonly string VhtReserved1 = "VhtReserved1";
        public static readonly string VhtSTBC = "VhtSTBC";
        public static readonly string VhtGroupID = "VhtGroupID";
        public static readonly string VhtNsts = "VhtNsts";
        public static readonly string VhtTXOP_PS_NOT_Allowed = "VhtTXOP_PS_NOT_Allowed";
        public static readonly string VhtReserved2 = "VhtReserved2";
        public static readonly string VhtShortGI = "VhtShortGI";
        public static readonly string VhtCoding = "VhtCoding";
        public static readonly string VhtMCS = "VhtMCS";
        public static readonly string VhtBeamformed = "VhtBeamformed";
        public static readonly string VhtReserved3 = "VhtReserved3";
        public static readonly string VhtCRC = "VhtCRC";
        public static readonly string VhtTail = "VhtTail";

        public static readonly string SigBLength = "SigBLength";
        public static readonly string SigBMCS = "SigBMCS";
        public static readonly string SigBReserved = "SigBReserved";
        public static readonly string SigBTail = "SigBTail";

        /// <summary>
        /// Thirteen HT signal keys. Only HTDataLen, HTSigReserved and HTSigTail carry an HT prefix.
        /// STBC and ShortGI differ from VhtSTBC and VhtShortGI only by the Vht prefix, which is
        /// what keeps the two sets of keys apart.
        /// </summary>
        public static readonly string McsIndex = "McsIndex";
        public static readonly string Cbw = "Cbw";
        public static readonly string HTDataLen = "HTDataLen";
        public static readonly string Smooth = "Smooth";
        public static readonly string NotSounding = "NotSounding";
        public static readonly string HTSigReserved = "HTSigReserved";
        public static readonly string Aggregation = "Aggregation";
        public static readonly string STBC = "STBC";
        public static readonly string FECCoding = "FECCoding";
        public static readonly string ShortGI = "ShortGI";
        public static readonly string ExtStreamsNumber = "ExtStreamsNumber";
        public static readonly string CRCResult = "CRCResult";
        public static readonly string HTSigTail = "HTSigTail";

        /// <summary>
        /// Five legacy signal keys, each marked with a leading L.
        /// </summary>
        public static readonly string LDataRate = "LDataRate";
        public static readonly string LReserved = "LReserved";
        public static readonly string LDataLen = "LDataLen";
        public static readonly string LParity = "LParity";
        public static readonly string LSigTail = "LSigTail";

        public static readonly string BurstInfoType = "BurstInfoType";
        public static readonly string BurstInfoPower = "BurstInfoPower";
        public static readonly string BurstInfoEvm = "BurstInfoEvm";
        public static readonly string BurstInfoType11ah = "BurstInfoType11ah";
        /// <summary>
        /// The text "wlanOctetsOrnumPsduBytes" is longer than the lowercase field name, so a lookup
        /// by text must use the full string.
        /// </summary>
        public static readonly string numPsduBytes = "wlanOctetsOrnumPsduBytes";
        public static readonly string numSymbols = "numSymbols";

        /// <summary>
        /// The view selection keys use spaced text, unlike the other view keys below.
        /// ViewIQRotation is paired with a State key in the same way as the value-plus-State keys
        /// earlier in the class.
        /// </summary>
        public static readonly string ViewSelect = "View Selection";
        public static readonly string ViewSelectNum = "View Selection Number";
        public static readonly string VecConstln = "VecConstln";
        public static readonly string ViewIQPoints = "ViewIQPoints";
        public static readonly string ViewIQPointsOffset = "ViewIQPointsOffset";
        public static readonly string ViewIQRotation = "ViewIQRotation";
        public static readonly string ViewIQRotationState = "ViewIQRotationState";
        public static readonly string ViewFullVector = "ViewFullVector";
        public static readonly string ViewSmoothTrace = "ViewSmoothTrace";
        public static readonly string ViewSmoothWindowLength = "ViewSmoothWindowLength";

        // Result graph strings
        public static readonly string MagErrorInSymbol = "MagErr";
        public static readonly string PhaseErrorInSymbol = "PhaseErr";
        public static readonly string EvmInSymbol = "EvmErr";

        // Graphs with 'nInSymbol' are also saved with results. Keep these two variables that will be set with 'InSymbol' or appended
        // with 'InSymbol' to save graphs
        public static readonly string MagErrorGraphName = "MagErrorInSymbol";
        public static readonly string PhaseErrorGraphName = "PhaseErrorInSymbol";
        public static readonly string EvmGraphName = "EvmInSymbol";

        // References
        public static readonly string YScaleRef = "YScaleRef";
        public static readonly string YScaleRefEvmCarr = "YScaleRefEvmCarr";
        public static readonly string YScaleRefEvmSymb = "YScaleRefEvmSymb";
        public static readonly string YScaleRefMagErr = "YScaleRefMagErr";
        public static readonly string YScaleRefPhaseErr = "YScaleRefPhaseErr";
        public static readonly string YScaleRefEvmErr = "YScaleRefEvmErr";
        public static readonly string YScaleRefPFE = "YScaleRefPFE";
        public static readonly string YScaleRefGainImbalance = "YScaleRefGainImbalance";
        public static readonly string YScaleRefQuadSkew = "YScaleRefQuadSkew";
        public static readonly string YScaleRefEvmCarrforImpairView = "YScaleRefEvmCarrforImpairView";
        public static readonly string YScaleRefUnusedToneError = "YScaleRefUnusedToneError";

        // Dynamic
        public static readonly string YScaleDiv = "YScaleDiv";
        public static readonly string YScaleDivEvmCarr = "YScaleDivEvmCarr";
        public static readonly string YScaleDivEvmSymb = "YScaleDivEvmSymb";
        public static readonly string YScaleDivMagErr = "YScaleDivMagErr";
        public static readonly string YScaleDivPhaseErr = "YScaleDivPhaseErr";
        public static readonly string YScaleDivEvmErr = "YScaleDivEvmErr";
        public static readonly string YScaleDivPFE = "YScaleDivPFE";
        public static readonly string YScaleDivGainImbalance = "YScaleDivGainImbalance";
        public static readonly string YScaleDivQuadSkew = "YScaleDivQuadSkew";
        public static readonly string YScaleDivEvmCarrforImpairView = "YScaleDivEvmCarrforImpairView";
        public static readonly string YScaleDivUnusedToneError = "YScaleDivUnusedToneError";

        // Position
        public static readonly string YScaleRefPos = "YScaleRefPos";
        public static readonly string YScaleRefPosEvmCarr = "YScaleRefPosEvmCarr";
        public static readonly string YScaleRefPosEvmSymb = "YScaleRefPosEvmSymb";
        public static readonly string YScaleRefPosMagErr = "YScaleRefPosMagErr";
        public static readonly string YScaleRefPosPhaseErr = "YScaleRefPosPhaseErr";
        public static readonly string YScaleRefPosEvmErr = "YScaleRefPosEvmErr";
        public static readonly string YScaleRefPosPFE = "YScaleRefPosPFE";
        public static readonly string YScaleRefPosGainImbalance = "YScaleRefPosGainImbalance";
        public static readonly string YScaleRefPosQuadSkew = "YScaleRefPosQuadSkew";
        public static readonly string YScaleRefPosEvmCarrforImpairView = "YScaleRefPosEvmCarrforImpairView";
        public static readonly string YScaleRefPosUnusedToneError = "YScaleRefPosUnusedToneError";

        // Auto scaling
        public static readonly string YScaleAuto = "YScaleAuto";
        public static readonly string YScaleAutoEvmCarr = "YScaleAutoEvmCarr";
        public static readonly string YScaleAutoEvmSymb = "YScaleAutoEvmSymb";
        public static readonly string YScaleAutoMagErr = "YScaleAutoMagErr";
        public static readonly string YScaleAutoPhaseErr = "YScaleAutoPhaseErr";
        public static readonly string YScaleAutoEvmErr = "YScaleAutoEvmErr";
        public static readonly string YScaleAutoPFE = "YScaleAutoPFE";
        public static readonly string YScaleAutoGainImbalance = "YScaleAutoGainImbalance";
        public static readonly string YScaleAutoQuadSkew = "YScaleAutoQuadSkew";
        public static readonly string YScaleAutoEvmCarrforImpairView = "YScaleAutoEvmCarrforImpairView";
        public static readonly string YScaleAutoUnusedToneError = "YScaleAutoUnusedToneError";

        /// <summary>
        /// The X-scale groups use the same ten suffixes except for the symbol view, whose text ends
        /// EvmSymbol rather than EvmSymb. The field names here say Carrier, Mag, Phase and Evm,
        /// while the texts keep EvmCarr, MagErr, PhaseErr and EvmErr.
        /// </summary>
        public static readonly string XScaleRef = "XScaleRef";
        public static readonly string XScaleRefEvmSymbol = "XScaleRefEvmSymbol";
        public static readonly string XScaleRefEvmCarrier = "XScaleRefEvmCarr";
        public static readonly string XScaleRefMag = "XScaleRefMagErr";
        public static readonly string XScaleRefPhase = "XScaleRefPhaseErr";
        public static readonly string XScaleRefEvm = "XScaleRefEvmErr";
        public static readonly string XScaleRefPFE = "XScaleRefPFE";
        public static readonly string XScaleRefGainImbalance = "XScaleRefGainImbalance";
        public static readonly string XScaleRefQuadSkew = "XScaleRefQuadSkew";
        public static readonly string XScaleRefEvmCarrierforImpairView = "XScaleRefEvmCarrforImpairView";
        public static readonly string XScaleRefUnusedToneError = "XScaleRefUnusedToneError";

        public static readonly string XScaleDiv = "XScaleDiv";
        public static readonly string XScaleDivEvmSymbol = "XScaleDivEvmSymbol";
        public static readonly string XScaleDivEvmCarrier = "XScaleDivEvmCarr";
        public static readonly string XScaleDivMag = "XScaleDivMagErr";
        public static readonly string XScaleDivPhase = "XScaleDivPhaseErr";
        public static readonly string XScaleDivEvm = "XScaleDivEvmErr";
        public static readonly string XScaleDivPFE = "XScaleDivPFE";
        public static readonly string XScaleDivGainImbalance = "XScaleDivGainImbalance";
        public static readonly string XScaleDivQuadSkew = "XScaleDivQuadSkew";
        public static readonly string XScaleDivEvmCarrierforImpairView = "XScaleDivEvmCarrforImpairView";
        public static readonly string XScaleDivUnusedToneError = "XScaleDivUnusedToneError";

        public static readonly string XScaleRefPos = "XScaleRefPos";
        public static readonly string XScaleRefPosEvmSymbol = "XScaleRefPosEvmSymbol";
        public static readonly string XScaleRefPosEvmCarrier = "XScaleRefPosEvmCarr";
        public static readonly string XScaleRefPosMag = "XScaleRefPosMagErr";
        public static readonly string XScaleRefPosPhase = "XScaleRefPosPhaseErr";
        public static readonly string XScaleRefPosEvm = "XScaleRefPosEvmErr";
        public static readonly string XScaleRefPosPFE = "XScaleRefPosPFE";
        public static readonly string XScaleRefPosGainImbalance = "XScaleRefPosGainImbalance";
        public static readonly string XScaleRefPosQuadSkew = "XScaleRefPosQuadSkew";
        public static readonly string XScaleRefPosEvmCarrierforImpairView = "XScaleRefPosEvmCarrforImpairView";
        public static readonly string XScaleRefPosUnusedToneError = "XScaleRefPosUnusedToneError";

        // Auto XY Scaling
        public static readonly string XScaleAuto = "XScaleAuto";
        public static readonly string XScaleAutoEvmSymbol = "XScaleAutoEvmSymbol";
        public static readonly string XScaleAutoEvmCarrier = "XScaleAutoEvmCarr";
        public static readonly string XScaleAutoMag = "XScaleAutoMagErr";
        public static readonly string XScaleAutoPhase = "XScaleAutoPhaseErr";
        public static readonly string XScaleAutoEvm = "XScaleAutoEvmErr";
        public static readonly string XScaleAutoPFE = "XScaleAutoPFE";
        public static readonly string XScaleAutoGainImbalance = "XScaleAutoGainImbalance";
        public static readonly string XScaleAutoQuadSkew = "XScaleAutoQuadSkew";
        public static readonly string XScaleAutoEvmCarrierforImpairView = "XScaleAutoEvmCarrforImpairView";
        public static readonly string XScaleAutoUnusedToneError = "XScaleAutoUnusedToneError";

        // EvmCarr for different views
        public static readonly string EvmCarrView1 = "EvmCarr";
        public static readonly string EvmCarrView2 = "EvmCarrforImpairView";

        /// <summary>
        /// One marker X key for each of three axes: sub carrier, symbol and PFE time.
        /// </summary>
        public static readonly string MarkerXSubCarrier = "MarkerXSubCarrier";
        public static readonly string MarkerXSymbol = "MarkerXSymbol";
        public static readonly string MarkerXPFETime = "MarkerXPFETime";

        public static readonly string MimoMatrixType = "MimoMatrixType";

        public static readonly string MimoTriggerTimeOut = "MimoTriggerTimeOut";
        public static readonly string MimoWaitLoopCount = "MimoWaitLoopCount";
        public static readonly string MimoSavePhyReq = "MimoSavePhyReq";
        public static readonly string MimoSaveRawData = "MimoSaveRawData";
        public static readonly string MimoSaveVsaData = "MimoSaveVsaData";
        public static readonly string MimoSaveVsaDataType = "MimoSaveVsaDataType";
        public static readonly string MimoSavePhyRawData = "MimoSavePhyRawData";
        public static readonly string DoHWAbort = "DoHWAbort";

        /// <summary>
        /// From here to the end of the region every key is const rather than static readonly. Their
        /// texts are compiled into each caller, and unlike static readonly keys they can be used as
        /// switch case labels or attribute arguments.
        /// </summary>
        public const string AdcDitherState = "AdcDitherState";
        public const string TriggerStep = "TriggerStep";
        public const string TriggerStepLevel = "TriggerStepLevel";

        /// <summary>
        /// These texts begin with lowercase "ofdm11ac" although the field names are capitalized,
        /// and fofdmEqUseLLtf starts lowercase in both. Text-based lookups must keep this casing.
        /// </summary>
        public const string Ofdm11acMIMOUsageType = "ofdm11acMIMOUsageType";
        public const string Ofdm11acTxChans = "ofdm11acTxChans";
        public const string Ofdm11acUserSel = "ofdm11acUserSel";
        public const string Ofdm11acFreqSync = "ofdm11acFreqSync";
        public const string fofdmEqUseLLtf = "fofdmEqUseLLtf";

        public const string DiagLogBebopParameters = "DiagLogBebopParameters";
        public const string DiagBebopLogOn = "DiagBebopLogOn";
        public const string DiagBebopLogOverwrite = "DiagBebopLogOverwrite";

        public const string IfPathSelectionScheme = "IfPathSelectionScheme";

        /// <summary>
        /// A switch key plus two bandwidth keys, pass and Tras, for the same filter.
        /// </summary>
        public const string UseMultiCarrierFilter = "UseMultiCarrierFilter";
        public const string McFilterPassBW = "McFilterPassBW";
        public const string McFilterTrasBW = "McFilterTrasBW";

        // 11ah
        public const string IgnoreInvalidBurst = "IgnoreInvalidBurst";
        public const string MaxTotalRuSize = "MaxTotalRuSize";
        public const string RuCountFromSIGBCommonPart = "RuCountFromSIGBCommonPart";
        /// <summary>
        /// Unused-tone keys appear in several places: this scalar with the _R suffix, the vector,
        /// limit, indicator, margin and distance keys below, and the UnusedToneError suffix in
        /// every scale group above.
        /// </summary>
        public const string UnusedToneError_R = "UnusedToneError_R";
        public const string UsedToneErrorRms = "UsedToneErrorRms";

        // 11ac temp
        public const string Ofdm11acStdMode = "ofdm11acStdMode";

        //11AX
        public const string MaxInBandEmissionRuIdx = "MaxInBandEmissionRuIdx";
        /// <summary>
        /// The InBandEmission keys cover two stems, Max and Avg, each with Avg and Max statistics,
        /// giving four value keys alongside the Ru and symbol index keys.
        /// </summary>
        public const string MaxInBandEmissionSymbolIdx = "MaxInBandEmissionSymbolIdx";
        public const string MaxInBandEmissionAvg = "MaxInBandEmissionAvg";
        public const string MaxInBandEmissionMax = "MaxInBandEmissionMax";
        public const string AvgInBandEmissionAvg = "AvgInBandEmissionAvg";
        public const string AvgInBandEmissionMax = "AvgInBandEmissionMax";
        public const string Ofdm11axPowerVsSubCarrierV = "Ofdm11axPowerVsSubCarrierV";

        public const string Ofdm11axUnusedToneErrorVsRuV = "Ofdm11axUnusedToneErrorVsRuV";
        public const string Ofdm11axActiveRuIndex = "Ofdm11axActiveRuIndex";
        public const string UnusedToneErrorLimitMask = "UnusedToneErrorLimitMask";
        public const string UnusedToneErrorFailIndicator = "UnusedToneErrorFailIndicator";
        public const string UnusedToneErrorMargin = "UnusedToneErrorMargin";
        public const string UnusedToneErrorDistanceV = "UnusedToneErrorDistanceV";

        /// <summary>
        /// Common pilot error is keyed twice for each statistic. The _Deg fields have text ending
        /// in the full word "Degree".
        /// </summary>
        public const string CommonPilotErrorAvg = "CommonPilotErrorAvg";
        public const string CommonPilotErrorMax = "CommonPilotErrorMax";
        public const string CommonPilotErrorAvg_Deg = "CommonPilotErrorAvgDegree";
        public const string CommonPilotErrorMax_Deg = "CommonPilotErrorMaxDegree";

        /// <summary>
        /// The text is the longer "PacketExtentionDuration", so a lookup by text must use that
        /// string and not the field name.
        /// </summary>
        public const string PEDuration = "PacketExtentionDuration";

        public const string FlatnessUpperLimitV = "FlatnessUpperLimitV";
        public const string FlatnessLowerLimitV = "FlatnessLowerLimitV";

        /// <summary>
        /// The TXBF keys follow the same lowercase "ofdm11ac" text prefix as the other Ofdm11ac
        /// constants.
        /// </summary>
        public const string Ofdm11acTXBFCalAngleV = "ofdm11acTXBFCalAngleV";
        public const string Ofdm11acTXBFGain = "ofdm11acTXBFGain";
        public const string Ofdm11acTXBFCalMagV = "ofdm11acTXBFCalMagV";
        #endregion

        // Keys of the WLAN mode setup, the attenuation, input and trigger settings and the acquisition's data source variables
        public static readonly string WlanRadioStd = global::BriroDor.Measurements.WlanNameStringModeSetup.RadioStd;
        public static readonly string CarrierFreqSeg1 = global::BriroDor.Measurements.WlanNameStringModeSetup.CarrierFreqSegment1;
        public static readonly string CarrierFreqSeg2 = global::BriroDor.Measurements.WlanNameStringModeSetup.CarrierFreqSegment2;
        public static readonly string GuardIntervalAttr = global::BriroDor.Measurements.WlanNameStringModeSetup.GuardIntvl;
        public static readonly string OtherGuardIntervalAttr = global::BriroDor.Measurements.WlanNameStringModeSetup.OtherGuardIntvl;
        public static readonly string IqVectorRuSize = global::BriroDor.Measurements.WlanNameStringModeSetup.RuSizeV;
        public static readonly string IqVectorRuState = global::BriroDor.Measurements.WlanNameStringModeSetup.RuStateV;
        public static readonly string Ofdm11acVectorUsers = global::BriroDor.Measurements.WlanNameStringModeSetup.NumOfUsersPerRuV;
        public static readonly string Ofdm11acVectorTx = global::BriroDor.Measurements.WlanNameStringModeSetup.NumOfTxChainsPerRuV;
        public static readonly string Ofdm11acVectorSts = global::BriroDor.Measurements.WlanNameStringModeSetup.NumOfStsPerUserV;
        public static readonly string Ofdm11acVectorModulation = global::BriroDor.Measurements.WlanNameStringModeSetup.ModulationFormatPerUserV;
        public static readonly string Ofdm11acVectorMCS = global::BriroDor.Measurements.WlanNameStringModeSetup.McsPerUserV;
        public static readonly string SigBSymbols = global::BriroDor.Measurements.WlanNameStringModeSetup.SIGBSymbols;
        public static readonly string IsPartialConfigRu = global::BriroDor.Measurements.WlanNameStringModeSetup.IsPartialConfigRu;
        public static readonly string IsLastTimeUpdatingRu = global::BriroDor.Measurements.WlanNameStringModeSetup.IsLastTimeUpdatingRu;
        public static readonly string HeLtfSize = global::BriroDor.Measurements.WlanNameStringModeSetup.HeLtfSize;
        /// <summary>
        /// These attenuation keys come from the NameStrings class nested in AttenParamFactory.
        /// ElecAttenValue, ElectricalAttenState and BypassElecAtten below are literals defined
        /// here, so electrical attenuation keys come from two sources.
        /// </summary>
        public static readonly string ElecAttenuationAvailable = global::BriroDor.Measurements.AttenParamFactory.NameStrings.ElecAttenAvailable;
        public static readonly string EnforceAutoAtten = global::BriroDor.Measurements.AttenParamFactory.NameStrings.EnforceAutoAtten;
        public static readonly string AutoCalcElecAttenValue = global::BriroDor.Measurements.AttenParamFactory.NameStrings.AutoCalcElecAttenValue;
        public static readonly string AutoCalcMechAttenValue = global::BriroDor.Measurements.AttenParamFactory.NameStrings.AutoCalcMechAttenValue;
        public static readonly string AutoCalcRFInputPowerRange = global::BriroDor.Measurements.AttenParamFactory.NameStrings.AutoCalcRFInputPowerRange;
        /// <summary>
        /// Inside this class a bare NameStrings means this class itself, so the full path is what
        /// selects the MIMO measurement's NameStrings.
        /// </summary>
        public static readonly string IQTimingSkewMaxChArray = global::BriroDor.Measurements.WlanEvmMimo.NameStrings.IQTimingSkewMaxChArray;
        /// <summary>
        /// From here the keys are literal texts again, mostly in spaced style like the first group.
        /// The field name is spelled differently from its text, "Center Frequency", so a lookup by
        /// text needs "Center Frequency".
        /// </summary>
        public static readonly string CentorFrequency = "Center Frequency";
        public static readonly string MechAttenAttr = "Mechanical Atten";
        public static readonly string PreselectorAdjustAttr = "Preselector Adjust";
        public static readonly string TriggerSourceAttr = "TriggerSource";
        public static readonly string AverageStateAttr = "Average State";
        /// <summary>
        /// Three electrical attenuation keys, a value, a State and a Bypass, each with its own
        /// spaced text.
        /// </summary>
        public static readonly string ElecAttenValue = "Electrical Atten";
        public static readonly string ElectricalAttenState = "Electrical Atten State";
        public static readonly string BypassElecAtten = "Electrical Atten Bypass";
        public static readonly string PreAdjustAtten = "Pre-Adjust Atten";
        public static readonly string RangeInDbm = "RangeInDbm";
        public static readonly string InternalPreamp = "Internal Preamp";
        public static readonly string InternalPreampBand = "Internal Preamp Band";
        public static readonly string DetectedPeakPowerLevelRFBurstRel = "DetectedPeakPowerLevelRFBurstRel";
        public static readonly string ExtGainDb = "ExtGainDb";
        public static readonly string PhaseNoiseOpt = "Phase Noise Opt";
        public static readonly string PlatformDatabase = "PlatformDatabase";
        public static readonly string BbiqIRange = "BBIQ I Range";
        public static readonly string BbiqQRange = "BBIQ Q Range";
        /// <summary>
        /// The acquisition's data source is keyed as three separate values: location, location type
        /// and simulation type.
        /// </summary>
        public static readonly string DataSourceLocation = "DataSourceLocation";
        public static readonly string DataSourceLocationType = "DataSourceLocationType";
        public static readonly string DataSourceSimulationType = "DataSourceSimulationType";
    }
}
