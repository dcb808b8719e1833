/*
 * Holds the fixed texts that the measurement code uses to name parameters, results, display items
 * and spreadsheet columns, as public const string fields on NameStrings and on eight nested
 * classes: WLAN, ACP, OBW, SEM, QPSKEVM, PVT, ORFS and RHO. There is no state, logic or call
 * order; a caller reads a field, such as NameStrings.ORFS.GateState, and passes its text wherever
 * a name is matched. Because the fields are const, C# copies each value into every assembly that
 * reads it at compile time, so a changed value reaches other assemblies only after they are
 * rebuilt. Several fields hold the same text, so a text is unique only within the set of keys that
 * uses it.
 */
using System;
using System.Collections.Generic;

// Measurement specific strings which may be used for measurement application modification and personality creation.

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
  /// <summary>
  /// Definitions for mesurement nam strings.
  /// </summary>
  public class NameStrings
  {
    #region WlanFlexibleCaptureMeas.xml Main
    //====//
    // The following strings are generic to any personality and are used when messaging
    // the platform
    public const string SeqAnalyzerModeName = "SANAlyzer";
    /// <summary>
    /// Most sequencer keys below share the "List Seq " prefix, but the keys from AutoSetRfLevels to
    /// AbortOnError carry none, so a search by that prefix does not find all of this region's keys.
    /// </summary>
    public const string ListSequencerMeasurementName = "WLSequence";
    public const string ListSequencerDisplayName = "List Sequence";

    public const string ListSequencerViewSelect = "List Seq View Select";
    /// <summary>
    /// Unlike its neighbours this is a path fragment rather than a key, and the escaped backslashes
    /// leave the stored text as \WLAN\data. Because it begins with a separator, Path.Combine treats
    /// it as rooted and discards a base path given before it, while plain string concatenation
    /// keeps the base.
    /// </summary>
    public const string ListSequencerDataFolder = "\\WLAN\\data";

    /// <summary>
    /// ListSequencerMechAtten has an actual-value twin, ListSequencerActualMechAtten, under the
    /// actual-values block, and a short Auto Fill label, ListSequencerMechAttenAF ("Mech Atten").
    /// The three texts differ, so each lookup must use its own field.
    /// </summary>
    public const string ListSequencerMechAtten = "List Seq Mech Atten";
    public const string ListSequencerUsePreselector = "List Seq Use Presel";
    /// <summary>
    /// The two Auto Set keys spell the same word two ways, "RF" in "Auto Set RF Levels" and "Rf" in
    /// "Auto Set Rf Level Rules", so code that writes these keys out by hand instead of reading the
    /// fields must copy that casing exactly when matching is case-sensitive.
    /// </summary>
    public const string AutoSetRfLevels = "Auto Set RF Levels";
    public const string AutoSetRfLevelRules = "Auto Set Rf Level Rules";
    /// <summary>
    /// MinSnrMargin and PeakPowerMargin have Auto Fill twins further down, "SNR Margin" and "Peak
    /// Power Margin". PeakPowerMargin and PeakPowerMarginAF hold identical text, so the two fields
    /// give the same string even though they sit in different regions. MaxMixerLevel has no Auto
    /// Fill twin.
    /// </summary>
    public const string MinSnrMargin = "Min SNR Margin";
    public const string PeakPowerMargin = "Peak Power Margin";
    public const string MaxMixerLevel = "Maximum Mixer Level";
    /// <summary>
    /// TriggerTimeout pairs with a key whose text is its own text plus " State". The same value and
    /// State pairing is used for the frequency-error limit and for the upper and lower TxPower
    /// limits further down.
    /// </summary>
    public const string TriggerTimeout = "Trigger Timeout";
    public const string TriggerTimeoutState = "Trigger Timeout State";
    public const string IncludeSource = "Include Source";
    public const string AbortOnLimitFail = "Abort On Limit Fail";
    public const string AbortOnError = "Abort On Error";


    /// <summary>
    /// Trigger slope keys exist for RF Burst, Video, Ext1 and Ext2, but level keys exist only for
    /// Ext1 and Ext2. A separate per-acquisition key, AcqTriggerLevel, also exists.
    /// </summary>
    public const string ListSequencerIFGain = "List Seq IF Gain";
    public const string ListSequencerRFBurstTrigSlope = "List Seq RF Burst Trig Slope";
    public const string ListSequencerVideoTrigSlope = "List Seq Video Trig Slope";
    public const string ListSequencerExt1TrigSlope = "List Seq Ext1 Trig Slope";
    public const string ListSequencerExt2TrigSlope = "List Seq Ext2 Trig Slope";
    /// <summary>
    /// The Ext1 and Ext2 level keys have different texts, but their Auto Fill labels,
    /// ListSequencerExt1TrigLevelAF and ListSequencerExt2TrigLevelAF, are both "Trig Level". The
    /// label alone therefore cannot tell which trigger a filled value belongs to.
    /// </summary>
    public const string ListSequencerExt1TrigLevel = "List Seq Ext1 Trig Level";
    public const string ListSequencerExt2TrigLevel = "List Seq Ext2 Trig Level";

    /// <summary>
    /// The glitch mask fields hold "Trig Mask" texts without the word Glitch, so searching stored
    /// keys for "Glitch" finds neither of them.
    /// </summary>
    public const string ListSequencerTrigGlitchMaskType = "List Seq Trig Mask Type";
    public const string ListSequencerTrigGlitchMaskTime = "List Seq Trig Mask Time";

    public const string ListSequencerResultType = "List Seq Result Type";
    public const string ListSequencerInitPreparingState = "List Seq Init Preparing State";

    /// <summary>
    /// IQ data filter settings appear in two sets: these keys begin "List Seq IQ Data", while
    /// BasicIQDataDigitalIFBW below begins "Basic IQ Data". The Auto Fill labels for both digital
    /// IF BW keys are the same "Digital IF BW".
    /// </summary>
    public const string ListSequencerIQDataDigitalIFBW = "List Seq IQ Data Digital IF BW";
    public const string ListSequencerIQDataFilterType = "List Seq IQ Data Filter Type";
    public const string ListSequencerIQDataFilterAlpha = "List Seq IQ Data Filter Alpha";

    /// <summary>
    /// The frequency-error limit follows the value and State pattern. Only BasicFreqErrorLimit gets
    /// an Auto Fill label, "Limit:Freq Err", and the colon in that label sets it apart from every
    /// other label in this file.
    /// </summary>
    public const string BasicPhaseFreqErrorDigitalIFBW = "Basic Phase Frequency Error Digital IF BW";
    public const string BasicFreqErrorLimit = "Basic Freq Error Limit";
    public const string BasicFreqErrorLimitState = "Basic Freq Error Limit State";

    /// <summary>
    /// The Discrete PAvT group has five keys. The Auto Fill block gives labels to only the first
    /// three, measurement type, filter type and step count, so interval centre time and interval
    /// width have no short label.
    /// </summary>
    public const string BasicDiscretePAvTMeasType = "Basic Discrete PAvT Measurement Type";
    public const string BasicDiscretePAvTFilterType = "Basic Discrete PAvT Filter Type";
    public const string BasicDiscretePAvTStepCount = "Basic Discrete PAvT Step Count";
    public const string BasicDiscretePAvTIntervalCenterTime = "Basic Discrete PAvT Interval Center Time";
    public const string BasicDiscretePAvTIntervalWidth = "Basic Discrete PAvT Interval Width";

    /// <summary>
    /// BasicIQDataActualSampleRate has no Auto Fill label. The measurement type and digital IF BW
    /// keys of this group do have one.
    /// </summary>
    public const string BasicIQDataMeasType = "Basic IQ Data Measurement Type";
    public const string BasicIQDataDigitalIFBW = "Basic IQ Data Digital IF BW";
    public const string BasicIQDataActualSampleRate = "Basic IQ Data Actual Sample Rate";

    /// <summary>
    /// Upper and lower TxPower limits each have a value key and a State key, four keys in all. The
    /// labels "Upper Limit" and "Lower Limit" cover only the two value keys.
    /// </summary>
    public const string BasicTxPowerUpperLimit = "Basic TxPower Upper Limit";
    public const string BasicTxPowerLowerLimit = "Basic TxPower Lower Limit";
    public const string BasicTxPowerUpperLimitState = "Basic TxPower Upper Limit State";
    public const string BasicTxPowerLowerLimitState = "Basic TxPower Lower Limit State";

    /// <summary>
    /// The TxPower setup keys form a grid of five families (None, GsmEdge, WcdmaHspa, Cdma2000 and
    /// OnexEvdo) by four settings (DigitalIFBW, FilterType, FilterBW and FilterAlpha). That gives
    /// the 20 keys from here to BasicTxPowerOnexEvdoFilterAlpha. GSM and EDGE are separate
    /// RadioStandard values further down but share the one GsmEdge family here. All five families
    /// map to a single Auto Fill label per setting, such as "Filter BW".
    /// </summary>
    public const string BasicTxPowerNoneDigitalIFBW = "Basic TxPower None Digital IF BW";
    public const string BasicTxPowerGsmEdgeDigitalIFBW = "Basic TxPower GsmEdge Digital IF BW";
    public const string BasicTxPowerWcdmaHspaDigitalIFBW = "Basic TxPower WcdmaHspa Digital IF BW";
    public const string BasicTxPowerCdma2000DigitalIFBW = "Basic TxPower Cdma2000 Digital IF BW";
    public const string BasicTxPowerOnexEvdoDigitalIFBW = "Basic TxPower OnexEvdo Digital IF BW";
    public const string BasicTxPowerNoneFilterType = "Basic TxPower None Filter Type";
    public const string BasicTxPowerGsmEdgeFilterType = "Basic TxPower GsmEdge Filter Type";
    public const string BasicTxPowerWcdmaHspaFilterType = "Basic TxPower WcdmaHspa Filter Type";
    public const string BasicTxPowerCdma2000FilterType = "Basic TxPower Cdma2000 Filter Type";
    public const string BasicTxPowerOnexEvdoFilterType = "Basic TxPower OnexEvdo Filter Type";
    public const string BasicTxPowerNoneFilterBW = "Basic TxPower None Filter BW";
    public const string BasicTxPowerGsmEdgeFilterBW = "Basic TxPower GsmEdge Filter BW";
    public const string BasicTxPowerWcdmaHspaFilterBW = "Basic TxPower WcdmaHspa Filter BW";
    public const string BasicTxPowerCdma2000FilterBW = "Basic TxPower Cdma2000 Filter BW";
    public const string BasicTxPowerOnexEvdoFilterBW = "Basic TxPower OnexEvdo Filter BW";
    public const string BasicTxPowerNoneFilterAlpha = "Basic TxPower None Filter Alpha";
    public const string BasicTxPowerGsmEdgeFilterAlpha = "Basic TxPower GsmEdge Filter Alpha";
    public const string BasicTxPowerWcdmaHspaFilterAlpha = "Basic TxPower WcdmaHspa Filter Alpha";
    public const string BasicTxPowerCdma2000FilterAlpha = "Basic TxPower Cdma2000 Filter Alpha";
    public const string BasicTxPowerOnexEvdoFilterAlpha = "Basic TxPower OnexEvdo Filter Alpha";

    /// <summary>
    /// NumberOfAcquisitions and NumberOfBursts carry the "List Seq" prefix. TotalAnalysisSteps
    /// instead holds its own field name, with no spaces and no prefix.
    /// </summary>
    public const string NumberOfAcquisitions = "List Seq Number of Acquisitions";
    public const string NumberOfBursts = "List Seq Number of Bursts";
    public const string TotalAnalysisSteps = "TotalAnalysisSteps";
    public const string AnalysisStepsReference = "List Seq Analysis Steps Reference";

    public const string AcqAvgNumber = "List Seq Acq Avg Number";
    public const string AcqRadioStandard = "List Seq Acq Radio Standard";

    /// <summary>
    /// There are six per-acquisition band keys, one each for GSM, EDGE, WCDMA, C2K, 1xEVDO and LTE,
    /// and the Active group repeats all six. The RadioStandard values further down have no LTE
    /// entry, while ModeLTE in the radio-mode region does.
    /// </summary>
    public const string AcqGsmBand = "List Seq Acq GSM Band";
    public const string AcqEdgeBand = "List Seq Acq EDGE Band";
    public const string AcqWcdmaBand = "List Seq Acq WCDMA Band";
    public const string AcqCdma2KBand = "List Seq Acq C2K Band";
    public const string Acq1xEvdoBand = "List Seq Acq 1xEVDO Band";
    public const string AcqLteBand = "List Seq Acq LTE Band";

    public const string AcqDevice = "List Seq Acq Device";

    /// <summary>
    /// Channel and Frequency are separate keys. The spreadsheet header uses one column,
    /// "Freq(MHz)/Chan", for both.
    /// </summary>
    public const string AcqChannel = "List Seq Acq Channel";
    public const string AcqFrequency = "List Seq Acq Frequency";
    /// <summary>
    /// AcqPeakPower and AcqExpectedPower leave the "Acq" word out of their text ("List Seq Peak
    /// Power"), unlike the fields around them. Key text and field name therefore do not line up one
    /// for one.
    /// </summary>
    public const string AcqPeakPower = "List Seq Peak Power";
    public const string AcqExpectedPower = "List Seq Expected Power";
    /// <summary>
    /// Instrument gain has a plain key, AcqInstrumentGain, and an enumerated key,
    /// AcqInstrumentGainEnum. Electronic attenuation has a plain key and an "Actual" key. The
    /// spreadsheet has both an "Instrument Gain (Type)" column and an "Instrument Gain (Low Value)"
    /// column.
    /// </summary>
    public const string AcqInstrumentGain = "List Seq Acq Inst Gain";
    public const string AcqElectronicAtten = "List Seq Acq Elec Atten";
    public const string ActualAcqElectronicAtten = "List Seq Actual Acq Elec Atten";
    public const string AcqInstrumentGainEnum = "List Seq Acq Inst Gain Enum";
    public const string ActualAcqPreampMode = "List Seq Actual Acq Preamp Mode";
    /// <summary>
    /// Prefix time has a setup key and a shadow key but no key in the Active group further down.
    /// Transition time and duration appear in all three sets.
    /// </summary>
    public const string AcqPrefixTime = "List Seq Acq Prefix Time";
    public const string AcqTransitionTime = "List Seq Acq Transition Time";
    public const string AcqDuration = "List Seq Acq Duration";
    /// <summary>
    /// Input trigger, trigger level and trigger delay each have a shadow key. Output trigger has
    /// none.
    /// </summary>
    public const string AcqInputTrigger = "List Seq Acq Input Trigger";
    public const string AcqTriggerLevel = "List Seq Acq Trigger Level";
    public const string AcqTriggerDelay = "List Seq Acq Trigger Delay";
    public const string AcqOutputTrigger = "List Seq Acq Output Trigger";

    // Radio standards wants shadows in order to respect dependants when resetting the main values back to defaults.
    public const string AcqRadioStandardShadow = "List Seq Acq Radio Standard Shadow";

    /// <summary>
    /// Besides the radio standard, shadows exist for nine setup keys: frequency, peak power,
    /// expected power, prefix time, transition time, duration, input trigger, trigger level and
    /// trigger delay. Each shadow text is its main key's text followed by " Shadow". For example,
    /// "List Seq Acq Frequency" becomes "List Seq Acq Frequency Shadow". Channel, device, bands,
    /// averaging, instrument gain, attenuation and output trigger have no shadow.
    /// </summary>
    public const string AcqFrequencyShadow = "List Seq Acq Frequency Shadow";
    public const string AcqPeakPowerShadow = "List Seq Peak Power Shadow";
    public const string AcqExpectedPowerShadow = "List Seq Expected Power Shadow";
    public const string AcqPrefixTimeShadow = "List Seq Acq Prefix Time Shadow";
    public const string AcqTransitionTimeShadow = "List Seq Acq Transition Time Shadow";
    public const string AcqDurationShadow = "List Seq Acq Duration Shadow";
    public const string AcqInputTriggerShadow = "List Seq Acq Input Trigger Shadow";
    public const string AcqTriggerLevelShadow = "List Seq Acq Trigger Level Shadow";
    public const string AcqTriggerDelayShadow = "List Seq Acq Trigger Delay Shadow";

    /// <summary>
    /// Each of the ten shadow keys has one DepInfo key. A DepInfo text equals its own C# field
    /// name, with no spaces, unlike the spaced shadow texts it accompanies.
    /// </summary>
    public const string AcqRadioStandardShadowDepInfo = "AcqRadioStandardShadowDepInfo";
    public const string AcqFrequencyShadowDepInfo = "AcqFrequencyShadowDepInfo";
    public const string AcqPeakPowerShadowDepInfo = "AcqPeakPowerShadowDepInfo";
    public const string AcqExpectedPowerShadowDepInfo = "AcqExpectedPowerShadowDepInfo";
    public const string AcqPrefixTimeShadowDepInfo = "AcqPrefixTimeShadowDepInfo";
    public const string AcqTransitionTimeShadowDepInfo = "AcqTransitionTimeShadowDepInfo";
    public const string AcqDurationShadowDepInfo = "AcqDurationShadowDepInfo";
    public const string AcqInputTriggerShadowDepInfo = "AcqInputTriggerShadowDepInfo";
    public const string AcqTriggerLevelShadowDepInfo = "AcqTriggerLevelShadowDepInfo";
    public const string AcqTriggerDelayShadowDepInfo = "AcqTriggerDelayShadowDepInfo";


    /// <summary>
    /// The Active set mostly mirrors the setup keys with "Active" in the text, but not uniformly.
    /// The band keys keep "Acq Active", most others drop "Acq", and ChannelKeyText,
    /// FastIqSampleRate and FastIqInfoBw have no setup twin at all.
    /// </summary>
    public const string AcquisitionActive = "List Seq Acq Active";
    public const string AcqActiveAvgNumber = "List Seq Active Avg Number";
    public const string AcqActiveRadioStandard = "List Seq Active Radio Standard";

    public const string AcqActiveGsmBand = "List Seq Acq Active GSM Band";
    public const string AcqActiveEdgeBand = "List Seq Acq Active EDGE Band";
    public const string AcqActiveWcdmaBand = "List Seq Acq Active WCDMA Band";
    public const string AcqActiveCdma2KBand = "List Seq Acq Active C2K Band";
    public const string AcqActive1xEvdoBand = "List Seq Acq Active 1xEVDO Band";
    public const string AcqActiveLteBand = "List Seq Acq Active LTE Band";

    public const string AcqActiveDevice = "List Seq Active Device";
    public const string AcqActiveChannel = "List Seq Active Channel";
    public const string AcqActiveChannelKeyText = "List Seq Active Channel Key Text";
    public const string AcqActiveFrequency = "List Seq Active Frequency";
    public const string AcqActivePeakPower = "List Seq Active Peak Power";
    /// <summary>
    /// AcqActiveElecAtten holds "List Seq Inst Gain Low", not a text built from its field name, and
    /// its Auto Fill label is "Inst Gain (Low)". Any lookup by text must use that exact string.
    /// </summary>
    public const string AcqActiveElecAtten = "List Seq Inst Gain Low";
    public const string AcqActiveInstGainEnum = "List Seq Active Inst Gain Enum";
    public const string AcqActiveTransitionTime = "List Seq Active Transition Time";
    public const string AcqActiveDuration = "List Seq Active Duration";
    public const string AcqActiveInputTrigger = "List Seq Active Input Trigger";
    public const string AcqActiveTriggerLevel = "List Seq Active Trigger Level";
    public const string AcqActiveTriggerDelay = "List Seq Active Trigger Delay";
    public const string AcqActiveOutputTrigger = "List Seq Active Output Trigger";
    public const string AcqActiveFastIqSampleRate = "List Seq Active Fast IQ Sample Rate";
    public const string AcqActiveFastIqInfoBw = "List Seq\tActive Fast IQ Info Bw";

    /// <summary>
    /// Each analysis step setup key has an Active twin, with "Active" placed after "Step" or
    /// "Steps" in the text. The measurement bitmap key appears in both sets but has no Auto Fill
    /// label.
    /// </summary>
    public const string NumberOfAnalysisSteps = "List Seq Number of Analysis Steps";
    public const string AnalysisSteps = "List Seq Analysis Step";
    public const string AnalysisStepOffset = "List Seq Analysis Step Offset";
    public const string AnalysisStepInterval = "List Seq Analysis Step Interval";
    /// <summary>
    /// The spreadsheet header has a matching "Measurement Bitmap" column, the fourth of its five
    /// analysis columns.
    /// </summary>
    public const string AnalysisStepMeasBitMap = "List Seq Analysis Step Meas Bit Map";
    public const string AnalysisStepExpectedPower = "List Seq Analysis Step Expected Power";

    public const string NumberOfAnalysisStepsActive = "List Seq Number of Analysis Steps Active";
    public const string AnalysisStepActive = "List Seq Analysis Step Active";
    public const string AnalysisStepActiveOffset = "List Seq Analysis Step Active Offset";
    public const string AnalysisStepActiveInterval = "List Seq Analysis Step Active Interval";
    public const string AnalysisStepActiveMeasBitMap = "List Seq Analysis Step Active Meas Bit Map";
    public const string AnalysisStepActiveExpectedPower = "List Seq Analysis Step Active Expected Power";

    /// <summary>
    /// There are fifteen Active State keys: four Basic ones here and eleven measurement-specific
    /// ones through PhaseDisconActiveState. None of them carries the "List Seq" prefix.
    /// </summary>
    public const string BasicTransmitPowerActiveState = "Basic Transmit Power Active State";
    public const string BasicPhaseFreqErrorActiveState = "Basic Phase Freq Error Active State";
    public const string BasicDiscretePAvTActiveState = "Basic Discrete PAvT Active State";
    public const string BasicIqDataActiveState = "Basic IQ Data Active State";

    public const string PvtActiveState = "Pvt Active State";
    public const string OrfsActiveState = "Orfs Active State";

    public const string GmskPferActiveState = "Gmsk Pfer Active State";
    public const string EdgeEvmActiveState = "Edge Evm Active State";

    public const string AcpActiveState = "Acp Active State";
    public const string SemActiveState = "Sem Active State";
    public const string ObwActiveState = "Obw Active State";
    public const string ModAccActiveState = "Mod Acc Active State";
    public const string QpskEvmActiveState = "Qpsk Evm Active State";

    public const string WcdmaCdpActiveState = "Wcdma Cdp Active State";

    public const string PhaseDisconActiveState = "Phase Discon Active State";

    /// <summary>
    /// RadioStandard is the key, and the six fields after it hold standard names. RadioStandardNone
    /// is the same text, "None", as AcqTriggerOutputNone, so a value check must also know which key
    /// the value came from.
    /// </summary>
    public const string RadioStandard = "Radio Standard";

    public const string RadioStandardNone = "None";
    public const string RadioStandardGsm = "GSM";
    public const string RadioStandardEdge = "EDGE";
    /// <summary>
    /// The WCDMA/HSPA text contains a slash, and cdma2000 is lower case. These differ from
    /// ModeWCDMA ("WCDMA") and ModeCDMA ("Cdma2k") below, so radio-standard texts and radio-mode
    /// texts cannot be swapped for each other.
    /// </summary>
    public const string RadioStandardWcdmaHspa = "WCDMA/HSPA";
    public const string RadioStandardCdma2K = "cdma2000";
    public const string RadioStandard1xEvdo = "1xEVDO";

    // Radio Standard Area
    public const string AcqInputRFIO1 = "RF I/O 1";
    public const string AcqInputRFIO2 = "RF I/O 2";

    /// <summary>
    /// There are seven input trigger texts and four output trigger texts. Three texts appear in
    /// both sets: "Internal", "External 1" and "External 2". Video and Line have no output
    /// counterpart, and the outputs add "None". The A and B field names hold the texts "External 1"
    /// and "External 2", matching the Ext1 and Ext2 trigger keys above.
    /// </summary>
    public const string AcqTriggerFree = "Free Run";
    public const string AcqTriggerVideo = "Video";
    public const string AcqTriggerLine = "Line";
    public const string AcqTriggerExternalA = "External 1";
    public const string AcqTriggerExternalB = "External 2";
    public const string AcqTriggerRfBurst = "RF Burst";
    public const string AcqTriggerInternal = "Internal";

    public const string AcqTriggerOutputNone = "None";
    public const string AcqTriggerOutputInt = "Internal";
    public const string AcqTriggerOutputA = "External 1";
    public const string AcqTriggerOutputB = "External 2";

    // Basic Analysis Area

    public const string AcqTriggerLevelString = "Trigger Level";

    #endregion

    // For actual values
    public const string ListSequencerActualMechAtten = "List Seq Actual Mech Atten";
    /// <summary>
    /// Each actual-value key is its plain key's text with "Actual" inserted after "List Seq". For
    /// example, "List Seq IF Gain" becomes "List Seq Actual IF Gain", and "List Seq Acq Elec Atten"
    /// becomes "List Seq Actual Acq Elec Atten".
    /// </summary>
    public const string ListSequencerActualIFGain = "List Seq Actual IF Gain";

    /// <summary>
    /// These four GSM keys start with "Gsm " and write PVT in capitals. The PVT nested class below
    /// prefixes its keys "PvT_", so the two sets share no text.
    /// </summary>
    public const string GsmIgnoreErrorInAverage = "Gsm Ingore Error in Average";
    public const string GsmPvtTimeOffsets = "Gsm PVT Time Offsets";
    public const string GsmPvtLowPassFilterState = "Gsm PVT Low Pass Filter State";
    public const string GsmPvtDecimateState = "Gsm PVT Decimate State";

    // For Bebop simulation mode
    public const string SimulationState = "Simulation State";
    public const string SimulationFileType = "Simulation File Type";
    public const string SimulationFilePath = "Simulation File Path";

    // For Diag Log file
    public const string DiagLogBebopParameters = "DiagLogBebopParameters";
    // For Accelerate Level
    public const string AccelerateLevel = "Accelerate Level";
    #region WlanFlexibleCapture.xml Main
    //===============================================================
    // These are the Strings used Auto Fill and require a custom key
    // to avoid as much ambiguity as possible.

    // List Sequencer
    public const string ListSequencerMechAttenAF = "Mech Atten";
    /// <summary>
    /// Auto Fill labels are short, and several repeat. "Digital IF BW" is held by four fields,
    /// "Filter Type" by three, and "Filter Alpha", "Measurement Type" and "Trig Level" by two each.
    /// A label therefore does not identify a single parameter unless the setting it belongs to is
    /// known.
    /// </summary>
    public const string MinSnrMarginAF = "SNR Margin";
    public const string PeakPowerMarginAF = "Peak Power Margin";
    /// <summary>
    /// MeasTimeoutAF has no long-form twin among these fields. TriggerTimeoutAF, by contrast, pairs
    /// with TriggerTimeout.
    /// </summary>
    public const string MeasTimeoutAF = "Meas Timeout";

    public const string TriggerTimeoutAF = "Trig Timeout";
    public const string ListSequencerExt1TrigLevelAF = "Trig Level";
    public const string ListSequencerExt2TrigLevelAF = "Trig Level";

    public const string ListSequencerIQDataDigitalIFBWAF = "Digital IF BW";
    public const string ListSequencerIQDataFilterTypeAF = "Filter Type";
    public const string ListSequencerIQDataFilterAlphaAF = "Filter Alpha";

    public const string BasicPhaseFreqErrorDigitalIFBWAF = "Digital IF BW";

    public const string BasicDiscretePAvTMeasTypeAF = "Measurement Type";
    public const string BasicDiscretePAvTFilterTypeAF = "Filter Type";
    public const string BasicDiscretePAvTStepCountAF = "Step Count";

    /// <summary>
    /// This label is the only one with a colon, and it is the only short label the frequency-error
    /// group gets.
    /// </summary>
    public const string BasicFreqErrorLimitAF = "Limit:Freq Err";

    public const string BasicIQDataMeasTypeAF = "Measurement Type";
    public const string BasicIQDataDigitalIFBWAF = "Digital IF BW";

    public const string BasicTxPowerUpperLimitAF = "Upper Limit";
    public const string BasicTxPowerLowerLimitAF = "Lower Limit";

    public const string BasicTxPowerDigitalIFBWAF = "Digital IF BW";
    public const string BasicTxPowerFilterTypeAF = "Filter Type";
    public const string BasicTxPowerFilterBWAF = "Filter BW";
    public const string BasicTxPowerFilterAlphaAF = "Filter Alpha";

    /// <summary>
    /// Only Active keys get labels in this block, apart from NumberOfAcquisitionsAF. Plain setup
    /// keys such as AcqFrequency have no label, and the labels drop the word Active, so "Frequency"
    /// and "Channel" here belong to the Active keys.
    /// </summary>
    public const string NumberOfAcquisitionsAF = "Acquisitions";

    public const string AcquisitionActiveAF = "Current Acq";
    public const string AcqActiveAvgNumberAF = "Avg Number";
    public const string AcqActiveChannelAF = "Channel";
    public const string AcqActiveFrequencyAF = "Frequency";
    public const string AcqActivePeakPowerAF = "Peak Power";
    public const string AcqActiveElecAttenAF = "Inst Gain (Low)";
    public const string AcqActiveTransitionTimeAF = "Transition Time";
    public const string AcqActiveDurationAF = "Acq Duration";
    /// <summary>
    /// The trigger level and delay labels carry an "RF" prefix that their long keys lack.
    /// </summary>
    public const string AcqActiveTriggerLevelAF = "RF Trig Level";
    public const string AcqActiveTriggerDelayAF = "RF Trig Delay";
    public const string AcqActiveFastIqSampleRateAF = "Sample Rate";
    public const string AcqActiveFastIqInfoBwAF = "Info Bw";

    public const string NumberOfAnalysisStepsActiveAF = "Analysis Steps";
    public const string AnalysisStepActiveAF = "Current Analysis Step";
    public const string AnalysisStepActiveOffsetAF = "Analysis Offset";
    public const string AnalysisStepActiveIntervalAF = "Analysis Interval";
    public const string AnalysisStepActiveExpectedPowerAF = "Expected Power";

    /// <summary>
    /// From here to the end of this region, each text is an identifier without spaces that equals
    /// its field name, with two exceptions. DisplayResults holds "Display Results", and
    /// MeasReadFetchType holds a text different from its name.
    /// </summary>
    public const string UpdateDisplayResult = "UpdateDisplayResult";
    public const string DisplayResults = "Display Results";
    /// <summary>
    /// TrueParameter and FalseParameter hold their own field names as text. Comparing them with
    /// bool.TrueString ("True") or bool.FalseString ("False") does not match.
    /// </summary>
    public const string TrueParameter = "TrueParameter";
    public const string FalseParameter = "FalseParameter";
    public const string PassFailResultParamter = "PassFailResultParamter";
    public const string SequenceFetchResult = "SequenceFetchResult";
    public const string SequencePassFail = "SequencePassFail";

    /// <summary>
    /// SeqAnalyzerOpMode holds its own name. It is a separate key from SeqAnalyzerModeName at the
    /// top of the class, whose text is unrelated.
    /// </summary>
    public const string SeqAnalyzerOpMode = "SeqAnalyzerOpMode";

    public const string SlowIQStatus = "SlowIQStatus";
    public const string SlowIQAcqNumber = "SlowIQAcqNumber";
    public const string SlowIQStoringPath = "SlowIQStoringPath";
    public const string SlowIQAcqIFBW = "SlowIQAcqIFBW";
    public const string SlowIQAcqSampleInterval = "SlowIQAcqSampleInterval";
    public const string SlowIQAcqDecimationFactor = "SlowIQAcqDecimationFactor";

    // ------------------------------------------------------------------------
    // Method parameter names passed between different levels in code for results selection
    // ------------------------------------------------------------------------
    public const string GmskPferResultsSelection = "GmskPferResultsSelection";
    /// <summary>
    /// Seven result-selection names are listed: GMSK PFER, EDGE EVM, ACP, three ModAcc variants
    /// named Wcdma, C2K and C1X, and QPSK EVM. Each text equals its field name.
    /// </summary>
    public const string EdgeEvmResultsSelection = "EdgeEvmResultsSelection";
    public const string AcpResultsSelection = "AcpResultsSelection";
    public const string WcdmaModAccResultsSelection = "WcdmaModAccResultsSelection";
    public const string C2KModAccResultsSelection = "C2KModAccResultsSelection";
    public const string C1XModAccResultsSelection = "C1XModAccResultsSelection";
    public const string QpskEvmResultsSelection = "QpskEvmResultsSelection";

    public const string MeasReadFetchAcquisitionNumber = "MeasReadFetchAcquisitionNumber";
    public const string MeasReadFetchAnalysisStepNumber = "MeasReadFetchAnalysisStepNumber";
    /// <summary>
    /// The text here is "MeasReadFetchBasicIQBinary", not the field name, so code matching this
    /// parameter by text must use that string.
    /// </summary>
    public const string MeasReadFetchType = "MeasReadFetchBasicIQBinary";
    public const string MeasReadFetchMeasBitmap = "MeasReadFetchMeasBitmap";

    #endregion


    // ------------------------------------------------------------------------
    // Auto Scaling Halt State strings for Rf Envelope
    // ------------------------------------------------------------------------
    public const string AutoScale_RfEnvRegion = "RF Env YAutoScaling";
    /// <summary>
    /// The three RF envelope keys share the "RF Env " prefix. The ORFS class holds separate keys,
    /// XAutoScaleRfEnv and YAutoScaleRfEnv, whose texts do not overlap with these.
    /// </summary>
    public const string MaxHoldState = "RF Env MaxHoldState";
    public const string MinHoldState = "RF Env MinHoldState";

    #region Spreadsheets
    //===============================================================
    // Generation of Excel spreadsheets for Analyzer, ACP, CHP, and OBW
    //===============================================================
    public const string SPREADSHEET_ANALYZER_HEADER_ROW_TAB = "#Acq Number\tRadio Standard\tRadio Band\tDevice\tFreq(MHz)/Chan\tAverage Count\tPeak Power (dBm)\tInstrument Gain (Type)\tTransition Time (ms)\tAcq Duration (ms)\tInput Trigger Type\tRFB Input Trigger Level (dBm)\tInput Trigger Delay (ms)\tOutput Trigger\tInstrument Gain (Low Value)\tAnalysis Number\tAnalysis Offset (ms)\tAnalysis Interval (ms)\tMeasurement Bitmap\tExp Power at DUT Output (dBm)";

    //#Acq Number // Radio Standard // Radio Band // Device // Freq(MHz)/Chan // Average Count // Peak Power (dBm) // Instrument Gain (Type) // Transition Time (ms) // Acq Duration (ms) // Input Trigger Type // RFB Input Trigger Level (dBm) // Input Trigger Delay (ms) // Output Trigger // Instrument Gain (Low Value)

    // =Analysis Number // Analysis Offset (ms) // Analysis Interval (ms) // Exp Power at DUT Output(dBm)
    public const string SPREADSHEET_ANALYZER_ANALYSIS_EMPTY_COLUMNS = "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t"; // 15 Tabs

		/// <summary>
		/// The tab-separated header row above has 20 columns. The first 15 are acquisition columns,
		/// from "#Acq Number" to "Instrument Gain (Low Value)", and the last 5 are analysis
		/// columns, from "Analysis Number" to "Exp Power at DUT Output (dBm)". A row that starts
		/// with SPREADSHEET_ANALYZER_ANALYSIS_EMPTY_COLUMNS begins after 15 tabs, so its first
		/// field lands in column 16, Analysis Number. Adding or removing an acquisition column
		/// changes that required tab count.
		/// </summary>
		public const string SPREADSHEET_ANALYZER_BLOCK_HEADER = "### Analyzer ###";
    #endregion

    #region cases for Spreadsheet Generation
    // radio variants
    public const string Measurement_Acp = "ACP";
    /// <summary>
    /// There are sixteen measurement codes, all upper case and from three to eight letters long.
    /// They are distinct from the mixed-case Active State keys; for example, "ACP" differs from
    /// "Acp Active State".
    /// </summary>
    public const string Measurement_Cdp = "CDP";
    public const string Measurement_EEvm = "EEVM";
    public const string Measurement_EOrf = "EORF";
    public const string Measurement_EPvt = "EPVT";
    public const string Measurement_EvmQ = "EVMQ";
    public const string Measurement_Obw = "OBW";
    public const string Measurement_Pfer = "PFER";
    public const string Measurement_Rho = "RHO";
    public const string Measurement_Sem = "SEM";
    public const string Measurement_TRho = "TRHO";
    public const string Measurement_Txp = "TXP";
    public const string Measurement_CEvm = "CEVM";
    public const string Measurement_PCon = "PCON";
    public const string Measurement_Spectrum = "SPECTRUM";
    public const string Measurement_WLANEVM = "WLANEVM";

    // radio modes
    public const string ModeWCDMA = "WCDMA";
    /// <summary>
    /// Radio mode texts follow their own spelling: ModeEVDO is "Cdma1xev", ModeCDMA is "Cdma2k" and
    /// ModeLTE is "LTEVSA". Only ModeGSM shares its text, "GSM", with a RadioStandard value.
    /// "Cdma1xev" also appears inside the RLRhoCdma1xev_ texts in the RHO class.
    /// </summary>
    public const string ModeEVDO = "Cdma1xev";
    public const string ModeGSM = "GSM";
    public const string ModeCDMA = "Cdma2k";
    public const string ModeLTE = "LTEVSA";
    #endregion

    #region WLAN specific strings

    /// WLAN TxPower Parameters
    public class WLAN
    {
        // Define TxPower result name that display on UI
        public const string TxPowerStartBurst = "TxPowerStartBurst";
        /// <summary>
        /// Each of the three result kinds, TxPower, TXOutput and EVM, has a start burst key, a stop
        /// burst key and a burst state array key, nine keys in all. Each of these texts equals its
        /// field name, including the "Tx" and "TX" casing.
        /// </summary>
        public const string TxPowerStopBurst = "TxPowerStopBurst";
        public const string TxPowerBurstStateArray = "TxPowerBurstStateArray";

        // Define TxOutPut result name that display on UI
        public const string TXOutputStartBurst = "TXOutputStartBurst";
        public const string TXOutputStopBurst = "TXOutputStopBurst";
        public const string TXOutputBurstStateArray = "TXOutputBurstStateArray";

        // Define EVM result name that display on UI
        public const string EVMStartBurst = "EVMStartBurst";
        public const string EVMStopBurst = "EVMStopBurst";
        public const string EVMBurstStateArray = "EVMBurstStateArray";

        // Define result string
        public const string GuardIntvl = "GuardInterval";
        /// <summary>
        /// GuardIntvl and GuardIntervalDouble hold "GuardInterval" and "Guard Interval", which
        /// differ only by a space, and GuardIntervalSel adds a third key. SubCarrSpacing and
        /// SubCarrierSpacing are likewise two separate keys, "SubCarrierSpacing" and "Sub Carrier
        /// Spacing".
        /// </summary>
        public const string SubCarrSpacing = "SubCarrierSpacing";
        public const string SearchLength = "Search Length";
        public const string MeasInterval = "Meas Interval";
        public const string MeasOffset = "Meas Offset";
        /// <summary>
        /// ResultLengthIn's text is "Result LengthIn", while ResultLengthInAuto's text is "Result
        /// Length Auto" without "In". The two share only the prefix "Result Length".
        /// </summary>
        public const string ResultLengthIn = "Result LengthIn";
        public const string ResultLengthInAuto = "Result Length Auto";
        public const string MaxResultLength = "Max Result Length";
        public const string FromHtSig = "From HtSig";
        public const string SubCarrierSel = "Sub Carrier";
        public const string SubCarrierNum = "Sub Carrier Num";
        public const string SubCarrierSpacing = "Sub Carrier Spacing";
        public const string MirrorFreq = "Mirror Freq";
        public const string MirrorFreqState = "Mirror Freq State";
        public const string ModFormat = "Mod Format";
        public const string DataModeAuto = "Data Mode Auto";
        public const string GuardIntervalDouble = "Guard Interval";
        public const string GuardIntervalSel = "Guard Interval Sel";
        public const string SymbolTimeAdjust = "Symbol Time Adjust";
        public const string SyncTrainingSeq = "Sync Training Seq";
        public const string TrkAmplitude = "Trk Amplitude";
        public const string TrkPhase = "Trk Phase";
        public const string TrkTiming = "Trk Timing";
        public const string EqTraining = "Eq Training";
        public const string IQNormalize = "IQ Normalize";
        public const string IQCompensation = "IQ Compensation";
        public const string FFTLength = "FFT Length";
        public const string ChipRate = "Chip Rate";
        public const string ClockAdjust = "Clock Adjust";
        public const string Descramble = "Descramble";
        public const string EqFilterState = "Eq Filter State";
        public const string EqFiltLen = "Eq FiltLen";
        public const string TrackPhase = "Track Phase";
        public const string EqFilterAlpha = "Eq Filter Alpha";
        /// <summary>
        /// These hold "Reference Filter Type" and "Meas Filter Type". QPSKEVM has fields with the
        /// same names that hold "RefFilterType" and "MeasFilterType", so the class qualifier
        /// decides which text a caller gets.
        /// </summary>
        public const string RefFilterType = "Reference Filter Type";
        public const string MeasFilterType = "Meas Filter Type";
        /// <summary>
        /// This field's text is "IFBW". OBW.ResolutionBw holds "Resolution Bandwidth", and the two
        /// are distinct keys.
        /// </summary>
        public const string ResolutionBandwodth = "IFBW";
        public const string PreselCenter = "Presel Center";
        public const string PreselAdjust = "Presel Adjust";
        /// <summary>
        /// The enable keys cover TXP, SEM and EVM. The limit test state keys and fail keys instead
        /// cover TxPower, TXOutput and EVM, so the sets do not line up one to one.
        /// </summary>
        public const string TXPEnable = "TXP Enable";
        public const string SEMEnable = "SEM Enable";
        public const string EVMEnable = "EVM Enable";
        public const string FFTSegments = "FFT Segments";
        public const string TxPowerLimitTestState = "TxPower Limit Test State";
        public const string TXOutputLimitTestState = "TxOutput Limit Test State";
        public const string EVMLimitTestState = "EVM Limit Test State";
        public const string TxPowerTotalPowerLimit = "TxPower Total Power Limit";
        public const string TxPowerPSDLimit = "TxPower PSD Limit";
        public const string TxPowerFail = "TxPower Fail";
        public const string TXOutputFail = "TXOutput Fail";
        public const string EVMFail = "EVM Fail";
        public const string TXOutputLevel = "TXOutput Level";
        public const string SemOffsetCount = "SemOffsetCount";
        public const string RadioStandardCount = "RadioStandardCount";

        /// <summary>
        /// EVM limit keys come in three kinds. There is one OFDM key, eight keys by data rate from
        /// 6M to 54M, and ten keys by modulation from BpskR1B2 to 256QamR5B6. LimitRmsEvm and
        /// LimitChipsEvm stand apart from these, and LimitChipsEvm's text is "Limit1000ChipsEvm".
        /// </summary>
        public const string LimitOFDMRmsEvm = "LimitOFDMRmsEvm";
        public const string Limit6MRmsEvm = "Limit6MRmsEvm";
        public const string Limit9MRmsEvm = "Limit9MRmsEvm";
        public const string Limit12MRmsEvm = "Limit12MRmsEvm";
        public const string Limit18MRmsEvm = "Limit18MRmsEvm";
        public const string Limit24MRmsEvm = "Limit24MRmsEvm";
        public const string Limit36MRmsEvm = "Limit36MRmsEvm";
        public const string Limit48MRmsEvm = "Limit48MRmsEvm";
        public const string Limit54MRmsEvm = "Limit54MRmsEvm";
        public const string LimitFreqError = "LimitFreqError";
        public const string LimitSymbolClockError = "LimitSymbolClockError";
        public const string LimitChipClockError = "LimitChipClockError";
        public const string LimitIQOffset = "LimitIQOffset";
        public const string LimitBpskR1B2RmsEvm = "LimitBpskR1B2RmsEvm";
        public const string LimitQpskR1B2RmsEvm = "LimitQpskR1B2RmsEvm";
        public const string LimitQpskR3B4RmsEvm = "LimitQpskR3B4RmsEvm";
        public const string Limit16QamR1B2RmsEvm = "Limit16QamR1B2RmsEvm";
        public const string Limit16QamR3B4RmsEvm = "Limit16QamR3B4RmsEvm";
        public const string Limit64QamR2B3RmsEvm = "Limit64QamR2B3RmsEvm";
        public const string Limit64QamR3B4RmsEvm = "Limit64QamR3B4RmsEvm";
        public const string Limit64QamR5B6RmsEvm = "Limit64QamR5B6RmsEvm";
        public const string Limit256QamR3B4RmsEvm = "Limit256QamR3B4RmsEvm";
        public const string Limit256QamR5B6RmsEvm = "Limit256QamR5B6RmsEvm";
        public const string LimitRmsEvm = "LimitRmsEvm";
        public const string LimitChipsEvm = "Limit1000ChipsEvm";
        public const string LimitRfCarrSuppress = "LimitRfCarrSuppress";
        public const string UpperLimitA = "UpperLimitA";
        public const string LowerLimitA = "LowerLimitA";
        public const string UpperLimitB = "UpperLimitB";
        public const string LowerLimitB = "LowerLimitB";

        /// <summary>
        /// Six checks each have a test key and a status key: RMS EVM, frequency error, clock error,
        /// IQ offset, chips EVM and RF carrier suppression. Five status texts end in "FailStatus".
        /// RmsEvmFailStatus instead holds "RmsEvmTest", which still differs from RmsEvmLimitTest's
        /// "RmsEvmLimitTest".
        /// </summary>
        public const string RmsEvmLimitTest = "RmsEvmLimitTest";
        public const string RmsEvmFailStatus = "RmsEvmTest";
        public const string FreqErrorTest = "FreqErrorTest";
        public const string FreqErrorFailStatus = "FreqErrorFailStatus";
        /// <summary>
        /// The symbol clock limit and the chip clock limit above both sit under this single
        /// ClockErrorTest and ClockErrorFailStatus pair.
        /// </summary>
        public const string ClockErrorTest= "ClockErrorTest";
        public const string ClockErrorFailStatus = "ClockErrorFailStatus";
        public const string IQOffsetTest = "IQOffsetTest";
        public const string IQOffsetFailStatus = "IQOffsetFailStatus";
        public const string ChipsEvmTest = "ChipsEvmTest";
        public const string ChipsEvmFailStatus = "ChipsEvmFailStatus";
        public const string RfCarrSuppTest = "RfCarrSuppTest";
        public const string RfCarrSuppFailStatus = "RfCarrSuppFailStatus";
    };
    #endregion

    /// ACP parameters
    public class ACP
    {
        // For Execution
        // Measurement Method
        public const string MeasMethod = "AcpMeasurementMethod";
        // Reference Channel Definition
        public const string PowRefModeArray = "AcpPowerReferenceModeArray";
        /// <summary>
        /// All ACP texts but one begin with "Acp". OffsetGateDelay holds
        /// "CDMA1xEVDO_ACP_OffsetGateDelay", so a search for the Acp prefix misses it.
        /// </summary>
        public const string PowRefArray = "AcpPowerReferenceArray";
        public const string PsdRefArray = "AcpPsdReferenceArray";
        // Carrier Configuration
        public const string NumberOfCarriers = "AcpNumberOfCarriers";
        /// <summary>
        /// Most carrier and offset settings come as a _BS and _MS (or BS and MS) pair with one text
        /// per side. The three reference arrays, the two noise keys, RefCarrierArray,
        /// OffsetFreqDefineArray and LimitTest have no pair.
        /// </summary>
        public const string CarrierSpacingArray_BS = "AcpCarrierSpacingArray_BS";
        public const string CarrierSpacingArray_MS = "AcpCarrierSpacingArray_MS";
        //Noise Correction
        public const string NoiseCorrection = "AcpNoiseCorrection";
        /// <summary>
        /// ACP texts spell out words that the field names abbreviate. NoisePowAcqNeeded holds
        /// "AcpNoisePowerAcquisitionNeeded", CarrierPwr becomes "CarrierPower", and OffsetIntegBw
        /// becomes "OffsetIntegrationBandwidth".
        /// </summary>
        public const string NoisePowAcqNeeded = "AcpNoisePowerAcquisitionNeeded";
        //Carrier Definition
        public const string RefCarrierArray = "AcpReferenceCarrierArray";
        public const string CarrierPwrPresentArrayBS = "AcpCarrierPowerPresentArrayBS";
        public const string CarrierPwrPresentArrayMS = "AcpCarrierPowerPresentArrayMS";
        public const string CarrierMeasNoiseBwArray_BS = "AcpCarrierMeasurementNoiseBandwidthArray_BS";
        public const string CarrierMeasNoiseBwArray_MS = "AcpCarrierMeasurementNoiseBandwidthArray_MS";
        public const string CarrierMethodArray_BS = "AcpCarrierMethodArray_BS";
        public const string CarrierMethodArray_MS = "AcpCarrierMethodArray_MS";
        public const string CarrierFilterAlphaArray_BS = "AcpCarrierFilterAlphaArray_BS";
        public const string CarrierFilterAlphaArray_MS = "AcpCarrierFilterAlphaArray_MS";
        // Offset Frequency List
        public const string OffsetFreqStateArrayBS = "AcpOffsetFrequencyStateArrayBS";
        public const string OffsetFreqStateArrayMS = "AcpOffsetFrequencyStateArrayMS";
        public const string OffsetSideArrayBS = "AcpOffsetSideArrayBS";
        public const string OffsetSideArrayMS = "AcpOffsetSideArrayMS";
        public const string OffsetFreqDefineArray = "AcpOffsetFreqDefineArray";
        public const string OffsetFreqArray_BS = "AcpOffsetFrequencyArray_BS";
        public const string OffsetFreqArray_MS = "AcpOffsetFrequencyArray_MS";
        public const string OffsetIntegBwArray_BS = "AcpOffsetIntegrationBandwidthArray_BS";
        public const string OffsetIntegBwArray_MS = "AcpOffsetIntegrationBandwidthArray_MS";
        public const string OffsetResBwModeArrayBS = "AcpOffsetResolutionBandwidthModeArrayBS";
        public const string OffsetResBwModeArrayMS = "AcpOffsetResolutionBandwidthModeArrayMS";
        public const string OffsetResBwArrayHW_BS = "AcpOffsetResolutionBandwidthArrayHW_BS";
        public const string OffsetResBwArrayHW_MS = "AcpOffsetResolutionBandwidthArrayHW_MS";
        public const string OffsetVideoBwArray_BS = "AcpOffsetVideoBandwidthArray_BS";
        public const string OffsetVideoBwArray_MS = "AcpOffsetVideoBandwidthArray_MS";
        public const string OffsetFilterTypeArrayBS = "AcpOffsetFilterTypeArrayBS";
        public const string OffsetFilterTypeArrayMS = "AcpOffsetFilterTypeArrayMS";
        public const string OffsetMethodArrayBS = "AcpOffsetMethodArrayBS";
        /// <summary>
        /// The method arrays have an extra _UI text per side, so each side carries two method keys.
        /// For BS these are "AcpOffsetMethodArrayBS" and "AcpOffsetMethodArrayBS_UI".
        /// </summary>
        public const string OffsetMethodArrayBS_UI = "AcpOffsetMethodArrayBS_UI";
        public const string OffsetMethodArrayMS = "AcpOffsetMethodArrayMS";
        public const string OffsetMethodArrayMS_UI = "AcpOffsetMethodArrayMS_UI";
        /// <summary>
        /// These offset filter alpha texts have no underscore before BS or MS
        /// ("AcpOffsetFilterAlphaArrayBS"), while the carrier filter alpha texts keep it. The
        /// suffix style of a field name does not show the suffix style of its text.
        /// </summary>
        public const string OffsetFilterAlphaArray_BS = "AcpOffsetFilterAlphaArrayBS";
        public const string OffsetFilterAlphaArray_MS = "AcpOffsetFilterAlphaArrayMS";
        public const string OffsetGateDelay = "CDMA1xEVDO_ACP_OffsetGateDelay";
        // Limit
        public const string LimitTest = "AcpLimitTest";
        /// <summary>
        /// ACP has eleven limit keys: LimitTest, two absolute limit arrays, two fail condition
        /// arrays, four positive and negative offset limit arrays and two PSD relative limit
        /// arrays.
        /// </summary>
        public const string OffsetAbsLimitArrayMS = "AcpOffsetAbsoluteLimitArrayMS";
        public const string OffsetAbsLimitArrayBS = "AcpOffsetAbsoluteLimitArrayBS";
        public const string OffsetFailConditionArrayBS = "AcpOffsetFailConditionArrayBS";
        public const string OffsetFailConditionArrayMS = "AcpOffsetFailConditionArrayMS";
        // Dependent parameters (for "Computed" state)
        public const string PositiveOffsetLimitArrayBS = "AcpPositiveOffsetLimitArrayBS";
        public const string NegativeOffsetLimitArrayBS = "AcpNegativeOffsetLimitArrayBS";
        public const string PositiveOffsetLimitArrayMS = "AcpPositiveOffsetLimitArrayMS";
        public const string NegativeOffsetLimitArrayMS = "AcpNegativeOffsetLimitArrayMS";
        // For Execution
        public const string OffsetPsdRelativeLimitArrayMS = "AcpOffsetPsdRelativeLimitArrayMS";
        public const string OffsetPsdRelativeLimitArrayBS = "AcpOffsetPsdRelativeLimitArrayBS";

    };

    /// OBW parameters
    public class OBW
    {
        /// <summary>
        /// Only "OBW Percent Pwr" carries an OBW prefix; the other OBW texts are short phrases.
        /// ActivatePassFail holds "Limit State", while SEM.LimitState holds "LimitState" without a
        /// space, so the two are separate keys. xDB holds "x DB".
        /// </summary>
        public const string MaxHoldOnOff = "Max Hold";
        public const string OBWPercentPwr = "OBW Percent Pwr";
        public const string xDB = "x DB";
        public const string OBWLimit = "Limit";
        public const string ActivatePassFail = "Limit State";
        /// <summary>
        /// ResolutionBw and VideoBW spell out "Resolution Bandwidth" and "Video Bandwidth". The
        /// "Bw" and "BW" casing in the field names does not carry into the texts.
        /// </summary>
        public const string ResolutionBw = "Resolution Bandwidth";
        public const string VideoBW = "Video Bandwidth";
    };

    /// SEM parameters
    public class SEM
    {
        // Basic Setup
        // Equal for both BTS and MS
        public const string MeasType = "MeasType";
        /// <summary>
        /// RrcFilter, FilterAlpha and MeasType carry no SEM prefix. ORFS.MeasType holds the same
        /// "MeasType" text, so a store that mixes SEM and ORFS keys cannot tell those two apart by
        /// text.
        /// </summary>
        public const string RrcFilter = "RrcFilter";
        public const string FilterAlpha = "FilterAlpha";
        // for BTS
        public const string OffsetStateBTS = "OffsetStateBTS";
        /// <summary>
        /// Most SEM settings come as a triple of BTS, MS and ListArray keys, each text equal to its
        /// field name. OffsetStateListArray is the exception and holds "m_OffsetStateListArray".
        /// </summary>
        public const string OffsetStateMS = "OffsetStateMS";
        public const string OffsetStateListArray = "m_OffsetStateListArray";
        // Frequency
        // for BTS
        public const string OffsetStartFrequencyBTS = "OffsetStartFrequencyBTS";
        public const string OffsetStartFrequencyMS = "OffsetStartFrequencyMS";
        public const string OffsetStartFrequencyListArray = "OffsetStartFrequencyListArray";
        public const string OffsetStopFrequencyBTS = "OffsetStopFrequencyBTS";
        public const string OffsetStopFrequencyMS = "OffsetStopFrequencyMS";
        public const string OffsetStopFrequencyListArray = "OffsetStopFrequencyListArray";
        // For Execution
        public const string StartAndStopOffsetFreq = "StartAndStopOffsetFreq";
        public const string OffsetRelativeAttenuationBTS = "OffsetRelativeAttenuationBTS";
        public const string OffsetRelativeAttenuationMS = "OffsetRelativeAttenuationMS";
        public const string OffsetRelativeAttenuationListArray = "OffsetRelativeAttenuationListArray";
        public const string OffsetSideBTS = "OffsetSideBTS";
        public const string OffsetSideMS = "OffsetSideMS";
        public const string OffsetSideListArray = "OffsetSideListArray";
        // Measurement Setup 
        // for BTS
        public const string OffsetSweepTimeBTS = "OffsetSweepTimeBTS";
        public const string OffsetSweepTimeMS = "OffsetSweepTimeMS";
        public const string OffsetSweepTimeListArray = "OffsetSweepTimeListArray";
        public const string OffsetSweepTimeAutoBTS = "OffsetSweepTimeAutoBTS";
        public const string OffsetSweepTimeAutoMS = "OffsetSweepTimeAutoMS";
        public const string OffsetSweepTimeAutoListArray = "OffsetSweepTimeAutoListArray";
        public const string OffsetResolutionBWBTS = "OffsetResolutionBWBTS";
        public const string OffsetResolutionBWMS = "OffsetResolutionBWMS";
        public const string OffsetResolutionBWListArray = "OffsetResolutionBWListArray";
        public const string OffsetResolutionBWAutoBTS = "OffsetResolutionBWAutoBTS";
        public const string OffsetResolutionBWAutoMS = "OffsetResolutionBWAutoMS";
        public const string OffsetResolutionBWAutoListArray = "OffsetResolutionBWAutoListArray";
        /// <summary>
        /// Resolution filter type has only BTS and MS keys. The other measurement setup settings
        /// around it also have a ListArray key.
        /// </summary>
        public const string OffsetResolutionBWFilterTypeBTS = "OffsetResolutionBWFilterTypeBTS";
        public const string OffsetResolutionBWFilterTypeMS = "OffsetResolutionBWFilterTypeMS";
        public const string OffsetMeasBWBTS = "OffsetMeasBWBTS";
        public const string OffsetMeasBWMS = "OffsetMeasBWMS";
        public const string OffsetMeasBWListArray = "OffsetMeasBWListArray";
        public const string OffsetVideoBWBTS = "OffsetVideoBWBTS";
        public const string OffsetVideoBWMS = "OffsetVideoBWMS";
        public const string OffsetVideoBWListArray = "OffsetVideoBWListArray";
        public const string OffsetVideoBWAutoBTS = "OffsetVideoBWAutoBTS";
        public const string OffsetVideoBWAutoMS = "OffsetVideoBWAutoMS";
        public const string OffsetVideoBWAutoListArray = "OffsetVideoBWAutoListArray";
        public const string OffsetVbwRbwRatioBTS = "OffsetVbwRbwRatioBTS";
        public const string OffsetVbwRbwRatioMS = "OffsetVbwRbwRatioMS";
        public const string OffsetVbwRbwRatioListArray = "OffsetVbwRbwRatioListArray";
        public const string OffsetVbwRbwRatioAutoBTS = "OffsetVbwRbwRatioAutoBTS";
        public const string OffsetVbwRbwRatioAutoMS = "OffsetVbwRbwRatioAutoMS";
        public const string OffsetVbwRbwRatioAutoListArray = "OffsetVbwRbwRatioAutoListArray";
        // Limit Setup
        public const string OffsetLimitAbsStartBTS = "OffsetLimitAbsStartBTS";
        public const string OffsetLimitAbsStartMS = "OffsetLimitAbsStartMS";
        public const string OffsetLimitAbsStartListArray = "OffsetLimitAbsStartListArray";
        public const string OffsetLimitAbsStopBTS = "OffsetLimitAbsStopBTS";
        public const string OffsetLimitAbsStopMS = "OffsetLimitAbsStopMS";
        public const string OffsetLimitAbsStopListArray = "OffsetLimitAbsStopListArray";
        public const string OffsetLimitAbsStopAutoBTS = "OffsetLimitAbsStopAutoBTS";
        public const string OffsetLimitAbsStopAutoMS = "OffsetLimitAbsStopAutoMS";
        public const string OffsetLimitAbsStopAutoListArray = "OffsetLimitAbsStopAutoListArray";
        public const string OffsetLimitRelStartBTS = "OffsetLimitRelStartBTS";
        public const string OffsetLimitRelStartMS = "OffsetLimitRelStartMS";
        public const string OffsetLimitRelStartListArray = "OffsetLimitRelStartListArray";
        public const string OffsetLimitRelStopBTS = "OffsetLimitRelStopBTS";
        public const string OffsetLimitRelStopMS = "OffsetLimitRelStopMS";
        public const string OffsetLimitRelStopListArray = "OffsetLimitRelStopListArray";
        public const string OffsetLimitRelStopAutoBTS = "OffsetLimitRelStopAutoBTS";
        public const string OffsetLimitRelStopAutoMS = "OffsetLimitRelStopAutoMS";
        public const string OffsetLimitRelStopAutoListArray = "OffsetLimitRelStopAutoListArray";
        public const string OffsetLimitFailMaskBTS = "OffsetLimitFailMaskBTS";
        public const string OffsetLimitFailMaskMS = "OffsetLimitFailMaskMS";
        public const string OffsetLimitFailMaskListArray = "OffsetLimitFailMaskListArray";
        // For Execution
        public const string OffsetFreqDefineArray = "OffsetFreqDefineArray";
        /// <summary>
        /// The four span arrays hold the same texts as the ORFS fields of the same names, so SEM
        /// and ORFS share those keys. SEM's OffsetFreqDefineArray differs from ACP's by ACP's "Acp"
        /// prefix.
        /// </summary>
        public const string OffsetSpanArrayBTS = "OffsetSpanArrayBTS";
        public const string OffsetSpanArrayMS = "OffsetSpanArrayMS";
        public const string OffsetSpanWithMeasBwArrayBTS = "OffsetSpanWithMeasBwArrayBTS";
        public const string OffsetSpanWithMeasBwArrayMS = "OffsetSpanWithMeasBwArrayMS";
        /// <summary>
        /// The channel settings and the three reference keys have single keys with no BTS and MS
        /// split. The channel settings are integration BW, span, sweep time, resolution BW, video
        /// BW, filter type and auto reference.
        /// </summary>
        public const string ChanIntegBW = "ChanIntegBW";
        public const string ChanSpan = "ChanSpan";
        public const string ChanSweepTime = "ChanSweepTime";
        public const string ChanResBW = "ChanResBW";
        public const string ChanVideoBW = "ChanVideoBW";
        public const string PowerReference = "PowerReference";
        public const string PSDReference = "PSDReference";
        public const string PeakReference = "PeakReference";
        public const string ChanPwrRefAuto = "ChanPwrRefAuto";
        public const string ChanFilterType = "ChanFilterType";
        /// <summary>
        /// The sweep point keys use "Bts" and "Ms" casing in both field and text, unlike the "BTS"
        /// and "MS" used elsewhere in SEM.
        /// </summary>
        public const string SweepPointsBts = "SweepPointsBts";
        public const string SweepPointsMs = "SweepPointsMs";
        // Result
        public const string LimitState = "LimitState";
        /// <summary>
        /// OffsetMinMargin, OffsetMinMarginLevel, OffsetMinMarginLevelRatio and
        /// OffsetMinMarginFrequency are four separate result texts. "PassFailStatus" here is
        /// distinct from the ORFS PassFail keys.
        /// </summary>
        public const string PassFailStatus = "PassFailStatus";
        public const string OffsetMinMargin = "OffsetMinMargin";
        public const string OffsetMinMarginLevel = "OffsetMinMarginLevel";
        public const string OffsetMinMarginLevelRatio = "OffsetMinMarginLevelRatio";
        public const string OffsetMinMarginFrequency = "OffsetMinMarginFrequency";
        public const string OffsetPassFail = "OffsetPassFail";


    };

    /// QPSK EVM parameters
    public class QPSKEVM
    {
        // Points Per Chip
        public const string PointsPerChip = "Points per Chip";

        // Measurement Filter Setup ---------------
        public const string FilterType = "FilterType";
        /// <summary>
        /// QPSKEVM keys carry no class prefix, so "FilterType", "Alpha", "ChipRate" and
        /// "MeasInterval" are bare words. WLAN.ChipRate and WLAN.MeasInterval hold "Chip Rate" and
        /// "Meas Interval" with spaces, which keeps the two classes' texts apart.
        /// </summary>
        public const string Alpha = "Alpha";
        public const string MeasInterval = "MeasInterval";
        public const string ChipRate = "ChipRate";
        public const string SpectralInversion = "SpectralInversion";
        public const string MeasFilterType = "MeasFilterType";
        public const string RefFilterType = "RefFilterType";
        /// <summary>
        /// The two CDMA1XEVDO_OI keys keep upper case and underscores in both field and text. No
        /// other QPSKEVM key uses that style.
        /// </summary>
        public const string CDMA1XEVDO_OI_START = "CDMA1XEVDO_OI_START";
        public const string CDMA1XEVDO_OI_LENGTH = "CDMA1XEVDO_OI_LENGTH";

        /// <summary>
        /// Here the texts are "FreqErrorLimit" and "RmsEvmLimit". RHO's fields of the same names
        /// hold "Frequency Error Limit" and "RMS EVM Limit", so the class chosen decides the text.
        /// </summary>
        public const string FreqErrorLimit = "FreqErrorLimit";
        public const string RmsEvmLimit = "RmsEvmLimit";

    };

    /// PvT parameters
    public class PVT
    {

        /// <summary>
        /// Most PvT texts start with "PvT_". HsrPulseShapeFilter and the four ModScheme keys do
        /// not, so a prefix search misses five keys. LimitTest here holds "PvT_LimitTest", distinct
        /// from ACP.LimitTest ("AcpLimitTest").
        /// </summary>
        public const string LimitTest = "PvT_LimitTest";
        public const string BurstSync = "PvT_BurstSync";
        public const string MaskRefPowerAuto = "PvT_MaskRefPowerAuto";
        public const string MaskRefPower = "PvT_MaskRefPower";
        public const string MaskRefOffset = "PvT_MaskRefOffset";
        /// <summary>
        /// The useful-part relative masks cover four combinations, Nb and Hb each with Qam16 and
        /// Qam32, with one key per combination.
        /// </summary>
        public const string UsefulPartRelLimitMaskForNbQam16 = "PvT_UsefulPartRelLimitMaskForNbQam16";
        public const string UsefulPartRelLimitMaskForNbQam32 = "PvT_UsefulPartRelLimitMaskForNbQam32";
        public const string UsefulPartRelLimitMaskForHbQam16 = "PvT_UsefulPartRelLimitMaskForHbQam16";
        public const string UsefulPartRelLimitMaskForHbQam32 = "PvT_UsefulPartRelLimitMaskForHbQam32";
        public const string SymbolLengthTime = "PvT_SymbolLengthTime";
        public const string HsrPulseShapeFilter = "HsrPulseShapeFilter";
        public const string ModScheme = "ModScheme";
        public const string ModSchemeAuto = "ModSchemeAuto";
        public const string ModSchemeHsr = "ModSchemeHsr";
        public const string ModSchemeHsrAuto = "ModSchemeHsrAuto";
        /// <summary>
        /// Lower and upper masks each have four keys: an absolute amplitude list, a relative
        /// amplitude list, a time points list and a Points key, eight keys in all.
        /// </summary>
        public const string LowerMaskAbsAmpList = "PvT_LowerMaskAbsAmpList";
        public const string LowerMaskRelAmpList = "PvT_LowerMaskRelAmpList";
        public const string LowerMaskTimePointsList = "PvT_LowerMaskTimePointsList";
        public const string LowerMaskPoints = "PvT_LowerMaskPoints";
        public const string UpperMaskAbsAmpList = "PvT_UpperMaskAbsAmpList";
        public const string UpperMaskRelAmpList = "PvT_UpperMaskRelAmpList";
        public const string UpperMaskTimePointsList = "PvT_UpperMaskTimePointsList";
        public const string UpperMaskPoints = "PvT_UpperMaskPoints";
        public const string CaptureNumFrames = "PvT_CaptureNumFrames";
        public const string DisplayMarginTime = "PvT_DisplayMarginTime";
        public const string ExtraHeadingCaptureTime = "PvT_ExtraHeadingCaptureTime";
        public const string ExtraTrailingCaptureTime = "PvT_ExtraTrailingCaptureTime";
        public const string LimitMaskType = "PvT_LimitMaskType";
        public const string TimeSlotLength = "PvT_TimeSlotLength";
        public const string MaskRefPowerType = "PvT_MaskRefPowerType";
        public const string SlotMarginTime = "PvT_SlotMarginTime";
        public const string NoiseFloor = "PvT_NoiseFloor";


    };

    /// ORFS parameters
    public class ORFS
    {

        // Config Area 2
        public const string ModOffsetFrequency = "ModOffsetFrequency";// List: 1_2 * n one each offset so first number changes for that offset
        /// <summary>
        /// The trailing List notes on these lines are comments outside the string literals. Editing
        /// them changes no key text; only the quoted strings are stored and matched.
        /// </summary>
        public const string ModOffsetRbw = "ModOffsetRbw"; // List: 1_3 * n
        public const string ModOffsetState = "ModOffsetState"; // List: 1_4 * n
        public const string TransOffsetFrequency = "TransOffsetFrequency"; // List: 1_5 * n
        public const string TransOffsetRbw = "TransOffsetRbw"; // List: 1_6 * n
        public const string TransOffsetState = "TransOffsetState"; // List: 1_7 * n
        public const string TransCaptureTime = "TransCaptureTime";// List: 1_8 * n

        // Config Area 3
        public const string RefCarrierFreqArray = "RefCarrierFreqArray";// List: 34

        // Config Area 4
        public const string VirtualSpan = "VirtualSpan";// List: 38
        public const string CenterFrequencyOffset = "CenterFrequencyOffset";// List: 39
        public const string OffsetFreqFromRef = "OffsetFreqFromRef";// List: 42
        /// <summary>
        /// Averaging state, number, counter and percentage carry an "Orfs" prefix.
        /// ModAverageMethod, TransAverageMethod and RefPowerAverageState use no prefix.
        /// </summary>
        public const string OrfsAverageState = "OrfsAverageState";// List: 59
        public const string OrfsAverageNumber = "OrfsAverageNumber";// List: 60
        public const string OrfsAverageCounter = "OrfsAverageCounter";// List: 61
        public const string OrfsAveragePercentage = "OrfsAveragePercentage";
        /// <summary>
        /// MeasType, MeasMethod and ModulationMethod are bare words. MeasMethod differs from
        /// ACP.MeasMethod, whose text is "AcpMeasurementMethod".
        /// </summary>
        public const string MeasType = "MeasType";// List: 63
        public const string MeasMethod = "MeasMethod";
        public const string ModulationMethod = "ModulationMethod";
        public const string MultiOffsetFreqList = "MultiOffsetFreqList";
        public const string SingleOffsetFreq = "SingleOffsetFreq";
        public const string WideBandNoise = "WideBandNoise";
        public const string FastAverage = "FastAverage";
        public const string FastPeakDet = "FastPeakDet";// List: 72
        /// <summary>
        /// Resolution bandwidth keys come in a modulation set and a transient set. Each set is
        /// split into carrier, close offset and far offset, six keys in all, alongside the
        /// per-offset ModOffsetRbw and TransOffsetRbw above.
        /// </summary>
        public const string ModCarrierRbw = "ModCarrierRbw";// List: 709
        public const string ModCloseOffsetRbw = "ModCloseOffsetRbw";// List: 711
        public const string ModFarOffsetRbw = "ModFarOffsetRbw";// List: 714
        public const string TransCarrierRbw = "TransCarrierRbw";// List: 797
        public const string TransCloseOffsetRbw = "TransCloseOffsetRbw";// List: 799
        public const string TransFarOffsetRbw = "TransFarOffsetRbw";// List: 801

        // Config Area 5
        public const string ModRefPower = "ModRefPower";// List: 84
        /// <summary>
        /// Both the modulation part and the transient part have a reference power key, an Auto key
        /// formed by appending "Auto", and a carrier reference power array key.
        /// </summary>
        public const string ModRefPowerAuto = "ModRefPowerAuto";// List: 85
        public const string TransRefPower = "TransRefPower";// List: 86
        public const string TransRefPowerAuto = "TransRefPowerAuto";// List: 87
        public const string ModCarrRefPowerArray = "ModCarrRefPowerArray";// List: 703 * n
        public const string TransCarrRefPowerArray = "TransCarrRefPowerArray";// List: 791 * n

        // Config Area 6
        public const string CustomModIndex = "CustomModIndex";
        /// <summary>
        /// The Custom lists come in matching Mod and Trans sets of six: frequency, state,
        /// resolution BW, relative limit, absolute limit and apply. Each set also has its own index
        /// key.
        /// </summary>
        public const string CustomTransIndex = "CustomTransIndex";

        public const string CustomModFreqList = "CustomModFreqList"; 	// List: 707
        public const string CustomModStateList = "CustomModStateList"; 	// List: 704
        public const string CustomModResBwList = "CustomModResBwList"; 	// List: 708
        public const string CustomModRelLimList = "CustomModRelLimList"; 	// List: 710
        public const string CustomModAbsLimList = "CustomModAbsLimList"; 	// List: 712
        public const string CustomModApplyList = "CustomModApplyList"; 	// List: 713

        public const string CustomTransFreqList = "CustomTransFreqList"; // List: 795
        public const string CustomTransStateList = "CustomTransStateList"; // List: 792
        public const string CustomTransResBwList = "CustomTransResBwList"; // List: 796
        public const string CustomTransRelLimList = "CustomTransRelLimList"; // List: 798
        public const string CustomTransAbsLimList = "CustomTransAbsLimList"; // List: 800
        public const string CustomTransApplyList = "CustomTransApplyList"; // List: 713

        // Config Area 7
        public const string RefPowerAveraqge = "RefPowerAveraqge";// List: 88
        public const string RefPowerAverageState = "RefPowerAverageState";// List: 89
        public const string ModAverageMethod = "ModAverageMethod";
        public const string TransAverageMethod = "TransAverageMethod";
        public const string T0Detect = "T0Detect";
        public const string MinFreqUsingDtd = "MinFreqUsingDtd";//(-300000)

        // Config Area 8
        public const string Absolute = "Absolute";
        /// <summary>
        /// These four texts are phrases rather than identifiers: "Absolute", "Relative", "Abs AND
        /// Rel" and "Abs OR Rel", with spaces and upper-case AND and OR.
        /// </summary>
        public const string Relative = "Relative";
        public const string AbsANDRel = "Abs AND Rel";
        public const string AbsORRel = "Abs OR Rel";

        // Display Tab Area 1
        public const string ViewSelection = "ViewSelection";
        public const string ViewNumSelection = "ViewNumSelection"; // List: 174

        // Display Tab Area 2
        public const string YAmplitudeUnit = "YAmplitudeUnit"; // List: 164

        /// <summary>
        /// Display scaling keys split by axis and by view. X keys exist for both RfEnv and Spectrum
        /// in reference value, scale per division, reference position and auto scale. Y keys cover
        /// RfEnv for all four, but Spectrum only for auto scale.
        /// </summary>
        public const string XRefValueRfEnv = "XRefValueRfEnv"; // List: 165
        public const string XRefValueSpectrum = "XRefValueSpectrum"; // List: 166
        public const string XScalePerDivRfEnv = "XScalePerDivRfEnv"; // List: 167
        public const string XScalePerDivSpectrum = "XScalePerDivSpectrum"; // List: 168
        public const string XRefPosRfEnv = "XRefPosRfEnv"; // List: 169
        public const string XRefPosSpectrum = "XRefPosSpectrum"; // List: 170
        public const string XAutoScaleRfEnv = "XAutoScaleRfEnv"; // List: 171
        public const string XAutoScaleSpectrum = "XAutoScaleSpectrum"; // List: 172

        public const string YRefValueRfEnv = "YRefValueRfEnv"; // List: 175
        public const string YScalePerDivRfEnv = "YScalePerDivRfEnv"; // List: 176
        public const string YRefPosRfEnv = "YRefPosRfEnv"; // List: 177
        public const string YAutoScaleRfEnv = "YAutoScaleRfEnv"; // List: 178
        public const string YAutoScaleSpectrum = "YAutoScaleSpectrum"; // List: 179

        // For Execution
        public const string ResBwAuto = "ResBwAuto";// List: 722 & 803
        /// <summary>
        /// ResBwAuto, VideoBwAuto and the two VbwRbwRatio keys are identifiers. VbwRbwRatio1 and
        /// VbwRbwRatio3 instead hold phrase texts with a slash, a colon and a space: "VBW/RBW
        /// Ratio: 1" and "VBW/RBW Ratio: 3".
        /// </summary>
        public const string VideoBwAuto = "VideoBwAuto";// List: 724 & 805
        public const string VbwRbwRatio = "VbwRbwRatio"; // List: 96
        public const string VbwRbwRatioAuto = "VbwRbwRatioAuto"; // List: 97
        public const string VbwRbwRatio1 = "VBW/RBW Ratio: 1";
        public const string VbwRbwRatio3 = "VBW/RBW Ratio: 3";



        /// <summary>
        /// PassFailStatusMod's text is "PassFailStatusMode", which differs from its field name.
        /// PassFailStatusTrans, PassFailSCPI and PassFailTotal hold their own names, so the field,
        /// not its name, gives the text to match.
        /// </summary>
        public const string PassFailStatusMod = "PassFailStatusMode"; // List: 105
        public const string PassFailStatusTrans = "PassFailStatusTrans"; // List: 106
        public const string PassFailSCPI = "PassFailSCPI";
        public const string PassFailTotal = "PassFailTotal"; // List: 107

        public const string NumModOffsets = "NumModOffsets"; // List: 719
        public const string NumTransOffsets = "NumTransOffsets"; // List: 801

        public const string ColumnHeader1 = "ColumnHeader1"; // List: 726
        public const string ColumnHeader2 = "ColumnHeader2"; // List: 728
        public const string ColumnHeader3 = "ColumnHeader3"; // List: 730
        public const string ColumnHeader4 = "ColumnHeader4"; // List: 732
        public const string ColumnHeader5 = "ColumnHeader5"; // List: 734




        public const string ResultDataReady = "ResultDataReady"; // List: 130
        public const string PartialUpdateNeeded = "PartialUpdateNeeded";// List: 65
        public const string XRefUpdateNeeded = "XRefUpdateNeeded";// List: 149
        public const string YRefUpdateNeeded = "YRefUpdateNeeded";// List: 150
        public const string NeedDisplayUpdate = "NeedDisplayUpdate";// List: 151










        /// <summary>
        /// Multi-offset results form a grid. For both modulation and transient, the lower and upper
        /// sides each have relative, absolute and delta keys, and each part adds a relative and an
        /// absolute limit key, sixteen keys in all. SingleOffsetResults is the only single-offset
        /// result key.
        /// </summary>
        public const string TraceArray = "TraceArray";// List: 309-317
        public const string TransmitPowerResult = "TransmitPowerResult";// List: 821
        public const string TxPowerForPcl = "TxPowerForPcl";// List: 822
        public const string MultiOffsetModLowerRelResults = "MultiOffsetModLowerRelResults";// List: 804
        public const string MultiOffsetModLowerAbsResults = "MultiOffsetModLowerAbsResults";// List: 820
        public const string MultiOffsetModLowerDeltaResults = "MultiOffsetModLowerDeltaResults";// List: 672
        public const string MultiOffsetModUpperRelResults = "MultiOffsetModUpperRelResults";// List: 806
        public const string MultiOffsetModUpperAbsResults = "MultiOffsetModUpperAbsResults";// List: 673 // Actually Abs, 820 is Lower Abs Results
        public const string MultiOffsetModUpperDeltaResults = "MultiOffsetModUpperDeltaResults";// List: 998
        public const string MultiOffsetModRelLimits = "MultiOffsetModRelLimits";// List: 808
        public const string MultiOffsetModAbsLimits = "MultiOffsetModAbsLimits";// List: 810
        public const string MultiOffsetTransLowerRelResults = "MultiOffsetTransLowerRelResults";// List: 812
        public const string MultiOffsetTransLowerAbsResults = "MultiOffsetTransLowerAbsResults";// List: 814
        public const string MultiOffsetTransLowerDeltaResults = "MultiOffsetTransLowerDeltaResults";// List: 999
        public const string MultiOffsetTransUpperRelResults = "MultiOffsetTransUpperRelResults";// List: 816
        public const string MultiOffsetTransUpperAbsResults = "MultiOffsetTransUpperAbsResults";// List: 818
        public const string MultiOffsetTransUpperDeltaResults = "MultiOffsetTransUpperDeltaResults";// List: 1000
        public const string MultiOffsetTransRelLimits = "MultiOffsetTransRelLimits";// List: 819
        public const string MultiOffsetTransAbsLimits = "MultiOffsetTransAbsLimits";// List: 821
        public const string SingleOffsetResults = "SingleOffsetResults";// List: 826
        public const string ActualSweepTime = "ActualSweepTime"; // List: 117

        // For ModulationSection
        public const string ModulationSection = "ModulationSection";
        /// <summary>
        /// The modulation section has one single-offset reference power key, two swept reference
        /// power keys and a swept peak power key. It also has five Worst keys: frequency, offset
        /// frequency, power, power relative to limit and power relative to reference.
        /// </summary>
        public const string SingleOffsetReferencePower = "SingleOffsetReferencePower";// List: 128
        public const string SweptReferencePower = "SweptReferencePower";// List: 823
        public const string SweptReferencePowerArray = "SweptReferencePowerArray";// List: 824 * n
        public const string SweptPeakPower = "SweptPeakPower";// List: 825
        public const string WorstFrequency = "WorstFrequency";// List: 119
        public const string WorstOffsetFrequency = "WorstOffsetFrequency";// List: 120
        public const string WorstPower = "WorstPower"; // List: 121
        public const string WorstPowerRelativeToLimit = "WorstPowerRelativeToLimit";// List: 122
        public const string WorstPowerRelativeToReference = "WorstPowerRelativeToReference";// List: 123


        /// <summary>
        /// MaxSpanUpperSide has no lower-side counterpart. The MaxActiveStopFreq keys come for both
        /// the lower and the upper side.
        /// </summary>
        public const string EnforceAutoAtten = "EnforceAutoAtten";// List: 155
        public const string MaxSpanUpperSide = "MaxSpanUpperSide";
        public const string OffsetSpanArrayBTS = "OffsetSpanArrayBTS";// List: 189
        public const string OffsetSpanArrayMS = "OffsetSpanArrayMS";// List: 190
        public const string OffsetSpanWithMeasBwArrayBTS = "OffsetSpanWithMeasBwArrayBTS";// List: 192
        public const string OffsetSpanWithMeasBwArrayMS = "OffsetSpanWithMeasBwArrayMS"; // List: 193
        public const string MaxActiveStopFreqInLowerSide = "MaxActiveStopFreqInLowerSide";
        public const string MaxActiveStopFreqInUpperSide = "MaxActiveStopFreqInUpperSide";


        /// <summary>
        /// Gate texts carry an "Orfs" prefix that the field names lack; for example, GateState
        /// holds "OrfsGateState". GateDelayReferenceUI and GateMinFastUI below have no such prefix.
        /// </summary>
        public const string GateState = "OrfsGateState";// List: 668
        public const string GateView = "OrfsGateView";// List: 673
        public const string GateViewSweepTime = "OrfsGateViewSweepTime";// List: 674
        public const string GateDelay = "OrfsGateDelay";// List: 669
        public const string GateLength = "OrfsGateLength";// List: 670
        public const string GateSource = "OrfsGateSource";// List: 671
        public const string GateControl = "OrfsGateControl";// List: 672
        public const string GatePolarity = "OrfsGatePolarity";// List: 816

        // Controls
        public const string GateDelayReferenceUI = "GateDelayReferenceUI";
        public const string GateMinFastUI = "GateMinFastUI";

        // Automation Results Labels
        public const string TotalPowerRef = "Total Power Ref";
        public const string PSDRef = "PSD Ref";
        public const string SpectrumPeakRef = "Spectrum Peak Ref";
        public const string SpectrumPkRef = "Spectrum Pk Ref";

        public const string TotalPower = "Total Power";
        public const string PSD = "PSD";
        public const string SpectrumPeak = "Spectrum Peak";
        public const string Ref = "Ref";
    };

    /// RHO parameters
    public class RHO
    {

        /// <summary>
        /// RHO limit texts are spelled-out phrases with spaces, and the rho limit also has
        /// parentheses: "Rho (Composite) Limit". They differ from the QPSKEVM limit texts with the
        /// same field names.
        /// </summary>
        public const string RmsEvmLimit = "RMS EVM Limit";
        public const string PeakEvmLimit = "Peak EVM Limit";
        public const string RhoLimit = "Rho (Composite) Limit";
        public const string PeakCdeLimit = "Peak CDE Limit";
        public const string TimingErrorLimit = "Timing Error Limit";
        public const string PhaseErrorLimit = "Phase Error Limit";
        public const string FreqErrorLimit = "Frequency Error Limit";
        /// <summary>
        /// The two CPICH keys, reference power and tolerance, have no counterpart in the CDMA1xEVDO
        /// set below.
        /// </summary>
        public const string CpichReference = "CPICH Reference Power";
        public const string CpichTolerance = "CPICH Tolerance";

        // CDMA1xEVDO
        public const string RLRhoCdma1xev_Meas_RMSEVMST01 = "RLRhoCdma1xev_Meas_RMS EVM ST0_1";
        /// <summary>
        /// The CDMA1xEVDO keys share the prefix "RLRhoCdma1xev_Meas_" and end in " ST0_1" or "
        /// ST2_3". The ST0_1 set has 12 keys and the ST2_3 set has 14, and they overlap only in
        /// part. RRI is a power tolerance in ST0_1 but a channel gain in ST2_3. Data channel gain
        /// appears only in ST0_1. DSC, T2P Total and Aux Pilot appear only in ST2_3.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_PeakEvmST01 = "RLRhoCdma1xev_Meas_Peak Evm ST0_1";
        public const string RLRhoCdma1xev_Meas_RhoST01 = "RLRhoCdma1xev_Meas_Rho ST0_1";
        public const string RLRhoCdma1xev_Meas_PeakCDEST01 = "RLRhoCdma1xev_Meas_Peak CDE ST0_1";
        public const string RLRhoCdma1xev_Meas_FreqErrorST01 = "RLRhoCdma1xev_Meas_Freq Error ST0_1";
        public const string RLRhoCdma1xev_Meas_PilotOffsetST01 = "RLRhoCdma1xev_Meas_Pilot Offset ST0_1";
        public const string RLRhoCdma1xev_Meas_InactiveCDPST01 = "RLRhoCdma1xev_Meas_Inactive CDP ST0_1";
        /// <summary>
        /// The field names drop the spaces and the slash that the texts contain; for example,
        /// "RRI/Plt Pwr Tolerance" becomes RRIPltPwrTolerance. The text must be taken from the
        /// field, not rebuilt from its name.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_RRIPltPwrToleranceST01 = "RLRhoCdma1xev_Meas_RRI/Plt Pwr Tolerance ST0_1";
        public const string RLRhoCdma1xev_Meas_ACKChanGainST01 = "RLRhoCdma1xev_Meas_ACK Chan Gain ST0_1";
        public const string RLRhoCdma1xev_Meas_ActiveCDPToleranceST01 = "RLRhoCdma1xev_Meas_Active CDP Tolerance ST0_1";
        public const string RLRhoCdma1xev_Meas_DRCChanGainST01 = "RLRhoCdma1xev_Meas_DRC Chan Gain ST0_1";
        public const string RLRhoCdma1xev_Meas_DataChanGainST01 = "RLRhoCdma1xev_Meas_Data Chan Gain ST0_1";

        public const string RLRhoCdma1xev_Meas_RMSEVMST23 = "RLRhoCdma1xev_Meas_RMS EVM ST2_3";
        public const string RLRhoCdma1xev_Meas_PeakEvmST23 = "RLRhoCdma1xev_Meas_Peak Evm ST2_3";
        public const string RLRhoCdma1xev_Meas_RhoST23 = "RLRhoCdma1xev_Meas_Rho ST2_3";
        public const string RLRhoCdma1xev_Meas_PeakCDEST23 = "RLRhoCdma1xev_Meas_Peak CDE ST2_3";
        public const string RLRhoCdma1xev_Meas_FreqErrorST23 = "RLRhoCdma1xev_Meas_Freq Error ST2_3";
        public const string RLRhoCdma1xev_Meas_PilotOffsetST23 = "RLRhoCdma1xev_Meas_Pilot Offset ST2_3";
        public const string RLRhoCdma1xev_Meas_InactiveCDPST23 = "RLRhoCdma1xev_Meas_Inactive CDP ST2_3";
        public const string RLRhoCdma1xev_Meas_DRCChanGainST23 = "RLRhoCdma1xev_Meas_DRC Chan Gain ST2_3";
        public const string RLRhoCdma1xev_Meas_ActiveCDPToleranceST23 = "RLRhoCdma1xev_Meas_Active CDP Tolerance ST2_3";
        public const string RLRhoCdma1xev_Meas_RRIChanGainST23 = "RLRhoCdma1xev_Meas_RRI Chan Gain ST2_3";
        public const string RLRhoCdma1xev_Meas_ACKChanGainST23 = "RLRhoCdma1xev_Meas_ACK Chan Gain ST2_3";
        public const string RLRhoCdma1xev_Meas_DSCChanGainST23 = "RLRhoCdma1xev_Meas_DSC Chan Gain ST2_3";
        public const string RLRhoCdma1xev_Meas_T2PTotalST23 = "RLRhoCdma1xev_Meas_T2P Total ST2_3";
        public const string RLRhoCdma1xev_Meas_AuxPilotGainST23 = "RLRhoCdma1xev_Meas_Aux Pilot Gain ST2_3";
    };
  }
}
