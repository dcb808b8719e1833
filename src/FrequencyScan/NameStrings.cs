/*
 * Holds the fixed text keys that the frequency scan measurement uses to name its settings,
 * results, commands and view state, grouped by area under the existing comments. Each entry is a
 * public static readonly string. Its text is set once, when the class is first used, and unlike a
 * const it is not copied into callers at compile time. Two entries take their text from
 * BriroDor.Names instead of a literal. Any lookup by these keys compares the text, so with the
 * default string comparison the exact text, spaces and case included, must agree, not the field
 * name.
 */
using System;
using System.Collections.Generic;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Has no instance members: every field is static, so callers read NameStrings.X without
    /// creating an object. Field names and key text often differ, as with RangeState, which holds
    /// "Range State Array", and TraceX, which holds "FSC Trace X". To find where a key is used,
    /// search for its text as well as the field.
    /// </summary>
    public class NameStrings
    {
        /// <summary>
        /// Sweep-wide keys that come before the first grouping comment. StartFrequencyState and
        /// StopFrequencyState are separate from the per-range start and stop keys below, which
        /// carry a "Range" prefix in their text.
        /// </summary>
        public static readonly string FreqStep = "Freq Step";
        public static readonly string MidSpanFrequency = "Mid Span Frequency";
        public static readonly string StartFrequencyState = "Start Frequency State";
        public static readonly string StopFrequencyState = "Stop Frequency State";
        /// <summary>
        /// The key text "Y Ref Level UI" is shortened compared with the field name, so a lookup
        /// that spells out the field name would not match it.
        /// </summary>
        public static readonly string YReferenceLevelUI = "Y Ref Level UI";
        public static readonly string RBWFilterBW = "RBW Filter BW";
        /// <summary>
        /// Unlike its neighbours, this text has no spaces and writes RBW in capitals
        /// ("RBWPulseMode"), while the field uses Rbw. Under the default ordinal comparison,
        /// "RbwPulseMode" would not match.
        /// </summary>
        public static readonly string RbwPulseMode = "RBWPulseMode";

        // Frequency scan load from cal memory
        public static readonly string MeasType = "Meas Type";
        /// <summary>
        /// Most scan-control keys in this group use spaced words. PerformSignalSorting is the
        /// exception: its text has no spaces and equals its field name.
        /// </summary>
        public static readonly string ScanType = "Scan Type";
        public static readonly string StepTimeControl = "Step Time Control";
        public static readonly string ScanSequence = "Scan Sequence";
        public static readonly string ScanPauseResume = "Scan Pause Resume";
        public static readonly string SelectedDetector = "Selected Detector";
        public static readonly string NumberOfScans = "Number Of Scans";
        public static readonly string AutoRangeContScan = "Auto Range Cont Scan";
        public static readonly string DisplayScanTable = "Display Scan Table";
        public static readonly string FinalMeasAutoRange = "Final Meas Auto Range";
        public static readonly string FinalMeasAutoPreamp = "Final Meas Auto Preamp";
        public static readonly string DiagnosticScanAtten = "Diagnostic Scan Atten";
        public static readonly string RemeasureType = "Remeasure Type";
        public static readonly string PerformSignalSorting = "PerformSignalSorting";
        public static readonly string SignalListSignalIndex = "Signal List Signal Index";

        //Frequency scan range file
        public static readonly string RangeNumber = "Range Number";
        /// <summary>
        /// These keys name range-level bookkeeping entries rather than per-range settings.
        /// SelectedRange and SelectedDisplayRange are two separate keys, so a value stored under
        /// one cannot be read through the other.
        /// </summary>
        public static readonly string RangeCounter = "Range Counter";
        public static readonly string RangeNumberStateOn = "Range Number State On";
        public static readonly string AnyRangeUncal = "Any Range Uncal";
        public static readonly string SelectedRange = "Selected Range";
        public static readonly string SelectedDisplayRange = "Selected Display Range";

        /// <summary>
        /// Per-range setting keys start here. Many come as value and mode pairs, such as RangeStep
        /// with RangeStepMode and RangeMeasTime with RangeMeasTimeMode, and each member of a pair
        /// is its own key.
        /// </summary>
        public static readonly string RangeState = "Range State Array";
        public static readonly string RangeStartFreq = "Range Start Frequency";
        public static readonly string RangeStopFreq = "Range Stop Frequency";
        public static readonly string RangeFreqRPG = "Range Freq RPG";
        public static readonly string RangeRBW = "Range Resolution Bandwidth";
        /// <summary>
        /// RangeRBWX is the RangeRBW text with " X" appended, and RangeMAMRBWX extends RangeMAMRBW
        /// the same way. Each pair differs only by that suffix.
        /// </summary>
        public static readonly string RangeRBWX = "Range Resolution Bandwidth X";
        public static readonly string RangeMAMRBW = "Range Resolution MAM Bandwidth";
        public static readonly string RangeMAMRBWX = "Range Resolution MAM Bandwidth X";
        public static readonly string RangeRBWMode = "Range Resolution Bandwidth Mode";
        /// <summary>
        /// RangeStep holds "Range Step Size" and RangeStepMode holds "Range Step Size Mode", so
        /// that mode key is the value key plus " Mode". RangeScanPointsMode holds "Range Scan Point
        /// Mode", which is not "Range Scan Points" plus " Mode".
        /// </summary>
        public static readonly string RangeStep = "Range Step Size";
        public static readonly string RangeStepSweptEMC = "Range Step Swept EMC";
        public static readonly string RangeStepMode = "Range Step Size Mode";
        public static readonly string RangeScanPoints = "Range Scan Points";
        public static readonly string RangeScanPointsMode = "Range Scan Point Mode";
        public static readonly string RangeMeasTime = "Range Measure Time";
        public static readonly string RangeMeasTimeMode = "Range Measure Time Mode";
        public static readonly string RangeScanTime = "Range Scam Time";
        public static readonly string RangeScanTimeMode = "Range Scan Time Mode";
        /// <summary>
        /// The keys from here to RangeSpan spell out their field names after a "Range" prefix. For
        /// example, RangePPRBW holds "Range Points Per RBW" and RangeIntPreampState holds "Range
        /// Internal Preamp State".
        /// </summary>
        public static readonly string RangePPRBW = "Range Points Per RBW";
        public static readonly string RangeLogPercent = "Range Log Percent";
        public static readonly string RangeAtten = "Range Attenuation";
        public static readonly string RangeIntPreampState = "Range Internal Preamp State";
        public static readonly string RangeIntPreampBand = "Range Internal Preamp Band";
        public static readonly string RangeInput = "Range RF Input";
        public static readonly string RangeAutoStepMode = "Range Auto Step Mode";
        public static readonly string RangeAutorange = "Range Autorange";
        public static readonly string RangeAutoPreamp = "Range Auto Preamp";
        public static readonly string RangeCentFreq = "Range Center Frequency";
        public static readonly string RangeSpan = "Range Span";
        /// <summary>
        /// RangeToSA and SelectedRangeToSA are distinct keys; the second adds "Selected " in front
        /// of the first's text.
        /// </summary>
        public static readonly string RangeToSA = "Range to SA";
        public static readonly string SelectedRangeToSA = "Selected Range to SA";
        /// <summary>
        /// Of the three totals, TotalRangePoints and TotalRangeTime contain "Range" in their text
        /// and TotalSweepTime does not.
        /// </summary>
        public static readonly string TotalRangePoints = "Total Range Points";
        public static readonly string TotalRangeTime = "Total Range Time";
        public static readonly string TotalSweepTime = "Total Sweep Time";

        /// <summary>
        /// WasRangePreset is the RangePreset text with "Was " in front. The two are separate keys.
        /// </summary>
        public static readonly string RangePreset = "Range Preset";
        public static readonly string WasRangePreset = "Was Range Preset";

        // CountryStandardArray values
        public static readonly string CisprA = "CISPR A";
        /// <summary>
        /// The CISPR values run from A to E, plus a combined "CISPR CD" entry. Each starts directly
        /// with "CISPR", with no leading space.
        /// </summary>
        public static readonly string CisprB = "CISPR B";
        public static readonly string CisprC = "CISPR C";
        public static readonly string CisprD = "CISPR D";
        public static readonly string CisprCD = "CISPR CD";
        public static readonly string CisprE = "CISPR E";
        /// <summary>
        /// Each MIL Std value starts with a space, unlike the CISPR values. A comparison of " MIL
        /// Std 1kHz" against "MIL Std 1kHz" therefore fails, and trimming either side changes the
        /// result.
        /// </summary>
        public static readonly string MILStd_1kHz = " MIL Std 1kHz";
        public static readonly string MILStd_10kHz = " MIL Std 10kHz";
        public static readonly string MILStd_150kHz = " MIL Std 150kHz";
        public static readonly string MILStd_30MHz = " MIL Std 30MHz";
        public static readonly string MILStd_1GHz = " MIL Std 1GHz";
        /// <summary>
        /// MILStd_More1GHz holds " MIL Std More 1GHz", with the same leading space as the other MIL
        /// Std entries.
        /// </summary>
        public static readonly string MILStd_More1GHz = " MIL Std More 1GHz";

        // Frequency scan peak search parameter file
        public static readonly string SearchCriteria = "Search Criteria";
        /// <summary>
        /// NumOfPeaksState is the NumOfPeaks text with " State" appended, and the two are separate
        /// keys. NumOfSubranges is a third, unrelated count key.
        /// </summary>
        public static readonly string NumOfPeaks = "Number of Peaks";
        public static readonly string NumOfSubranges = "Number of Subranges";
        public static readonly string NumOfPeaksState = "Number of Peaks State";
        public static readonly string UpdateDeltaLimits = "Update Delta Limits";

        // Frequency scan trace file
        public static readonly string SelectedTrace = "SelectedTrace";
        /// <summary>
        /// The trace keys mix two styles: SelectedTrace is the unspaced "SelectedTrace", while the
        /// array and mapping keys use spaced text ending in "Array" or "Mapping".
        /// </summary>
        public static readonly string TraceSearchStateArray = "Trace Search State Array";
        public static readonly string TraceStateArray = "Trace State Array";
        public static readonly string TraceDetectorMapping = "Trace Detector Mapping";
        public static readonly string FromTrace = "From Trace";
        public static readonly string ToTrace = "To Trace";
        public static readonly string CopyTrace = "Copy Trace";
        public static readonly string ExchangeTrace = "Exchange Trace";
        public static readonly string SpectrumTraceArray = "Spectrum Trace Array";
        /// <summary>
        /// TraceX holds "FSC Trace X", a prefix that no other trace key in this group carries.
        /// </summary>
        public static readonly string TraceX = "FSC Trace X";
        /// <summary>
        /// The decimated keys come in a Max family and a MinMax family. MinMaxDecimatedSpectrum
        /// holds "Min Max Decimated Spectrum Trace", with a trailing "Trace" that
        /// MaxDecimatedSpectrum's "Max Decimated Spectrum" lacks.
        /// </summary>
        public static readonly string MaxDecimatedSpectrum = "Max Decimated Spectrum";
        public static readonly string MaxDecimatedTraceX = "Max Decimated Trace X";
        public static readonly string MaxDecimatedTraceXIndex = "Max Decimated Trace X Index";
        public static readonly string MaxDecimatedTraceXGroupLastIndex = "Max Decimated Trace X Group Last Index";
        public static readonly string MinMaxDecimatedSpectrum = "Min Max Decimated Spectrum Trace";
        public static readonly string MinMaxDecimatedTraceX = "Min Max Decimated Trace X";
        /// <summary>
        /// StartFreqTraceIndex and StopFreqTraceIndex are separate from StartFrequencyState and
        /// StopFrequencyState at the top of the class; each of the four has its own text.
        /// </summary>
        public static readonly string StartFreqTraceIndex = "Start Freq Trace Index";
        public static readonly string StopFreqTraceIndex = "Stop Freq Trace Index";

        // Frequency scan measurement at marker
        public static readonly string MAMRbw = "MAM RBW";
        /// <summary>
        /// The text of each key in this group starts with "MAM " except two kinds.
        /// MAMDetectorMapping is unspaced "MAMDetectorMapping", and the two Diag keys start with
        /// "Diag MAM". MAMRbwx holds "MAM RBWX" with no space before the X, unlike the " X" suffix
        /// of RangeRBWX.
        /// </summary>
        public static readonly string MAMRbwx = "MAM RBWX";
        public static readonly string MAMRbwType = "MAM RBW Type";
        public static readonly string MAMAmplitude = "MAM Amplitude";
        public static readonly string MAMMarkerPosition = "MAM Marker Position";
        public static readonly string MAMMarkerTrace = "MAM Marker Trace";
        public static readonly string MAMAverageType = "MAM Average Type";
        public static readonly string MAMMaxReferenceLevel = "MAM Max Reference Level";
        public static readonly string MAMAttenuation = "MAM Attenuation";
        public static readonly string MAMIntPreampMode = "MAM Int Preamp Mode";
        public static readonly string MAMIntPreampState = "MAM Int Preamp State";
        public static readonly string MAMIntPreampBand = "MAM Int Preamp Band";
        public static readonly string DiagMAMAttenuationArray = "Diag MAM Attenuation Array";
        public static readonly string DiagMAMIntPreampStateArray = "Diag MAM Int Preamp State Array";
        public static readonly string MAMDetectorMapping = "MAMDetectorMapping";
        public static readonly string MAMRFInputPort = "MAM RF Input Port";

        // Frequency scan marker file
        public static readonly string IsAnyMarkerOn = "Is Any Marker On";
        /// <summary>
        /// IsAnyMarkerOn and IsMarkerFctnOnArray are two separate keys. The second's text ends in
        /// "Array", matching the other array-valued keys such as "Trace State Array".
        /// </summary>
        public static readonly string IsMarkerFctnOnArray = "Is Marker Function On Array";
        public static readonly string ContinuousPeakSearch = "Continuous Peak Search";
        public static readonly string MarkerYScpi = "Marker Y Scpi";

        public static readonly string MarkerIntTraceArray = "Marker Int Trace Array";

        /// <summary>
        /// MarkerZoomOut holds "Selected Marker Zoom Out", which differs from SelectedMarkerZoom's
        /// "Selected Marker Zoom" only by the trailing " Out".
        /// </summary>
        public static readonly string MarkerZoom = "Marker Zoom";
        public static readonly string MarkerAtFullZoom = "Marker At Full Zoom";
        public static readonly string SelectedMarkerZoom = "Selected Marker Zoom";
        public static readonly string MarkerZoomOut = "Selected Marker Zoom Out";
        public static readonly string MarkerZoomNum = "Marker Zoom Num";
        /// <summary>
        /// The signal zoom keys further down form a matching set with "Signal" in place of
        /// "Marker". One difference: SignalZoomOut holds "Signal Zoom Out", without the "Selected"
        /// prefix that MarkerZoomOut's text carries.
        /// </summary>
        public static readonly string MarkerZoomOutPrevStart = "Marker Zoom Out Prev Start";
        public static readonly string MarkerZoomOutPrevStop = "Marker Zoom Out Prev Stop";

        /// <summary>
        /// MeasAtMarker, MAMToList and MAMReady hold text starting "Measure At Marker" rather than
        /// "MAM ", so a text search for "MAM " does not find them.
        /// </summary>
        public static readonly string MeasAtMarker = "Measure At Marker";
        public static readonly string MarkerXTime = "Marker X Time";
        public static readonly string MarkerXPeriod = "Marker X Period";
        public static readonly string MarkerXITime = "Marker X Inverse Time";
        public static readonly string MarkerXRbw = "Marker X Rbw";
        public static readonly string MarkerXRbwx = "Marker X Rbwx";
        public static readonly string MarkerXRbwType = "Marker X Rbw Type";
        public static readonly string MarkerXAtten = "Marker X Atten";
        public static readonly string MarkerXPreampMode = "Marker X Preamp Mode";
        /// <summary>
        /// MarkerToMeters and MetersToMarker are separate keys whose texts differ only in word
        /// order. MetersToSignal and MetersToList follow the same "Meters To" form.
        /// </summary>
        public static readonly string MarkerToList = "Marker To List";
        public static readonly string MarkerToMeters = "Marker To Meters";
        public static readonly string MetersToMarker = "Meters To Marker";
        public static readonly string MAMToList = "Measure At Marker To List";
        public static readonly string MAMReady = "Measure At Marker Ready";
        public static readonly string MetersToSignal = "Meters To Signal";
        public static readonly string MetersToList = "Meters To List";
        public static readonly string SnapToMeters = "Snap To Meters";

        // Frequency scan measurement commands file
        public static readonly string AbortRestart = "Abort Restart";
        /// <summary>
        /// Each command has its own key. The combined commands ScanSearchMeasure, ScanSearch and
        /// SearchMeasure are keys of their own, not built from the Scan and Search keys.
        /// </summary>
        public static readonly string ClearAndStart = "Clear And Start";
        public static readonly string PauseResume = "Pause Resume";
        public static readonly string Scan = "Scan";
        public static readonly string Search = "Search";
        public static readonly string ScanSearchMeasure = "Scan Search And Measure";
        public static readonly string ScanSearch = "Scan And Search";
        public static readonly string SearchMeasure = "Search And Measure";
        public static readonly string RemeasureAll = "Remeasure All";
        public static readonly string RemeasureCurrent = "Remeasure Current";
        public static readonly string RemeasureMarked = "Remeasure Marked";
        public static readonly string CurrMeasurement = "Curr Measurement";
        /// <summary>
        /// Most status keys start their text with "Is ". IsFMPaused and IsFMStopped hold "Is Final
        /// Meas ..." text, and IsRemeasStopped holds "Remeas Stopped" with no "Is " prefix.
        /// </summary>
        public static readonly string IsScanPaused = "Is Scan Paused";
        public static readonly string IsScanStopped = "Is Scan Stopped";
        public static readonly string IsSearchStopped = "Is Search Stopped";
        public static readonly string IsFMPaused = "Is Final Meas Paused";
        public static readonly string IsFMStopped = "Is Final Meas Stopped";
        public static readonly string IsRemeasStopped = "Remeas Stopped";
        /// <summary>
        /// IsPauseTriggered, CorrGroupBreakAtStartScan and SavedRFInputPort use unspaced text equal
        /// to their field names, unlike the spaced keys around them.
        /// </summary>
        public static readonly string IsPauseTriggered = "IsPauseTriggered";
        public static readonly string CorrGroupBreakAtStartScan = "CorrGroupBreakAtStartScan";
        public static readonly string SeqTriggerByClearListStart = "Seq Trigger By Clear List Start";
        public static readonly string SeqTriggerByStart = "Seq Trigger By Start";
        public static readonly string SavedRFInputPort = "SavedRFInputPort";
        /// <summary>
        /// MeasRestartTriggeredByAlign holds "Measurement Restart Triggered By Alignment", longer
        /// than its field name. ZeroSpan and MeterDirtyMarkerFlag hold spaced forms of their names.
        /// </summary>
        public static readonly string MeasRestartTriggeredByAlign = "Measurement Restart Triggered By Alignment";
        public static readonly string ZeroSpan = "Zero Span";
        public static readonly string MeterDirtyMarkerFlag = "Meter Dirty Marker Flag";

        // Concurrent frequency run frequency scan measurement UI file
        public static readonly string UIResBW = "UI ResBW";
        /// <summary>
        /// Each UI setting key except UIIntPreamp, UIAttenuation and UIAutoRange has a Mode
        /// companion whose text is the setting's text plus " Mode", for example "UI Step" and "UI
        /// Step Mode".
        /// </summary>
        public static readonly string UIResBWMode = "UI ResBW Mode";
        public static readonly string UIMeasTime = "UI MeasTime";
        public static readonly string UIMeasTimeMode = "UI MeasTime Mode";
        public static readonly string UIStep = "UI Step";
        public static readonly string UIStepMode = "UI Step Mode";
        public static readonly string UIIntPreamp = "UI Int Preamp";
        public static readonly string UIAttenuation = "UI Attenuation";
        public static readonly string UIAutoRange = "UI Auto Range";
        public static readonly string UIScanPoints = "UI Scan Points";
        public static readonly string UIScanPointsMode = "UI Scan Points Mode";
        public static readonly string UIScanTime = "UI Scan Time";
        public static readonly string UIScanTimeMode = "UI Scan Time Mode";

        // Frequency scan measurement custom view
        public static readonly string DetecteorBarOn = "Detecteor Bar On";
        /// <summary>
        /// ScanTableOn is separate from DisplayScanTable and MeasResultScanTableState elsewhere in
        /// the class, each of which has its own text. NextRange and NextRangeOutlineState are also
        /// two keys.
        /// </summary>
        public static readonly string ScanTableOn = "Scan Table On";
        public static readonly string NextRange = "Next Range";
        public static readonly string NextRangeOutlineState = "Next Range Outline State";
        public static readonly string DetecteorBarVisible = "Detecteor Bar Visible";

        // Frequency scan BlockToUserViewList.cs
        public static readonly string ScanCont = "Scan Continuous";

        // Frequency scan measurement custom view specitial side tab
        public static readonly string BargraphCont = "Bargraph Continuous";
        /// <summary>
        /// PerformAutoRange and MaxReferenceLevel are separate keys from UIAutoRange, ESUAutoRange,
        /// RangeAutorange and MAMMaxReferenceLevel, so a value written under one is not seen under
        /// another.
        /// </summary>
        public static readonly string ViewMode = "View Mode";
        public static readonly string PerformAutoRange = "Perform Auto Range";
        public static readonly string MaxReferenceLevel = "Max Reference Level";
        public static readonly string BargraphFreqLineOn = "Bargraph Freq Line On";
        /// <summary>
        /// SelectedSignalZoom holds "Selected Signal Zoom", which shares its first two words with
        /// "Selected Marker Zoom" but is a distinct key.
        /// </summary>
        public static readonly string SignalZoom = "Signal Zoom";
        public static readonly string SelectedSignalZoom = "Selected Signal Zoom";
        public static readonly string SignalZoomOut = "Signal Zoom Out";
        public static readonly string SignalAtFullZoom = "Signal At Full Zoom";
        public static readonly string SignalZoomNum = "Signal Zoom Num";
        public static readonly string SignalZoomOutPrevStart = "Signal Zoom Out Prev Start";
        public static readonly string SignalZoomOutPrevStop = "Signal Zoom Out Prev Stop";

        // Frequency scan saved state properties
        public static readonly string ESUSpeakerVolumn = "ESU Speaker Volumn";
        /// <summary>
        /// Every key in this group starts its text with "ESU ". ESURFInput and ESUScanRangeRFInput
        /// are two distinct input keys.
        /// </summary>
        public static readonly string ESUPresetCompatibility = "ESU Preset Compatibility";
        public static readonly string ESUUserPortInOut = "ESU User Port In Out";
        public static readonly string ESUDisplayState = "ESU Display State";
        public static readonly string ESUBlockDataTrans = "ESU Block Data Trans";
        public static readonly string ESUFreqMode = "ESU Freq Mode";
        public static readonly string ESUGainState = "ESU Gain State";
        public static readonly string ESUGridBottomLevel = "ESU Grid Bottom Level";
        public static readonly string ESUGridTopLevel = "ESU Grid Top Level";
        public static readonly string ESUAmptdUnit = "ESU Amptd Unit";
        public static readonly string ESUStepSpacing = "ESU Step Spacing";
        public static readonly string ESURFInput = "ESU RF Input";
        public static readonly string ESUScanRangeRFInput = "ESU Scan Range RF Input";
        public static readonly string ESUAutoRange = "ESU Auto Range";
        public static readonly string ESULogoState = "ESU Logo State";
        public static readonly string ESUCMAPPdefine = "ESU CMAP Pdefine";
        public static readonly string ESUSearchMethod = "ESU Search Method";

        // Freq Scan Export Properties
        public static readonly string TracePointLimit = "TracePointLimit";
        public static readonly string FreqScanExportDataType = "FreqScanExportDataType";
        public static readonly string FreqScanImportDataType = "FreqScanImportDataType";
        public static readonly string FreqScanExportSelectedAmptdCorr = "Freq Scan Export Selected Amptd Corr";
        public static readonly string FreqScanExportSelectedLimit = "Freq Scan Export Selected Limit";
        public static readonly string FreqScanExportSelectedTrace = "Freq Scan Export Selected Trace";
        public static readonly string FreqScanImportSelectedAmptdCorr = "Freq Scan Import Selected Amptd Corr";
        public static readonly string FreqScanImportSelectedLimit = "Freq Scan Import Selected Limit";
        public static readonly string FreqScanImportSelectedTrace = "Freq Scan Import Selected Trace";

        // Freq Scan Export Trace Header Properties
        public static readonly string TraceHeaderTitle = "Trace Header Title";
        public static readonly string TraceHeaderClient = "Trace Header Client";
        public static readonly string TraceHeaderOperator = "Trace Header Operator";
        public static readonly string TraceHeaderProductDesc = "Trace Header Product Desc";
        public static readonly string TraceHeaderLogo = "Trace Header Logo";

        public static readonly string TraceHeaderTitleState = "Trace Header Title State";
        public static readonly string TraceHeaderClientState = "Trace Header Client State";
        public static readonly string TraceHeaderOperatorState = "Trace Header Operator State";
        public static readonly string TraceHeaderProductDescState = "Trace Header Product Desc State";
        public static readonly string TraceHeaderLogoState = "Trace Header Logo State";

        /// <summary>
        /// Every text from here to MeasResultOutputFormat starts with "Meas Result ": first three
        /// trace-related state flags, then mode, state and format keys.
        /// </summary>
        public static readonly string MeasResultTraceHeaderState = "Meas Result Trace Header State";
        public static readonly string MeasResultTraceSettingState = "Meas Result Trace Setting State";
        public static readonly string MeasResultTraceDataState = "Meas Result Trace Data State";

        public static readonly string MeasResultAmpCorrMode = "Meas Result Amp Corr Mode";
        public static readonly string MeasResultLimitMode = "Meas Result Limit Mode";
        public static readonly string MeasResultScreenMode = "Meas Result Screen Mode";
        public static readonly string MeasResultScanTableState = "Meas Result Scan Table State";
        public static readonly string MeasResultSignalListState = "Meas Result Signal List State";
        public static readonly string MeasResultOutputFormat = "Meas Result Output Format";

        // Freq Scan Vsa State
        public static readonly string TimeDomainScanType = "Time Domain Scan Type";

        // Meas Result MarkerTo
        public static readonly string MarkerToParamFactory = "Marker To Param Factory";

        // LISN Control - State
        public static readonly string FinalPhases = "Final Phases";
        /// <summary>
        /// Most keys here hold "Final ..." text. FinalHighPassFilterMode holds "Final HighPass
        /// Filter", with no "Mode" word, and FinalLISNPEarth holds "Final Protective Earth".
        /// </summary>
        public static readonly string FinalHighPassFilterMode = "Final HighPass Filter";
        public static readonly string FinalLISNPEarth = "Final Protective Earth";
        public static readonly string FinalPhaseN = "Final Phase N";
        public static readonly string FinalPhaseL1 = "Final Phase L1";
        public static readonly string FinalPhaseL2 = "Final Phase L2";
        public static readonly string FinalPhaseL3 = "Final Phase L3";
        /// <summary>
        /// FinalPEGRO and FinalPEFLO hold "Final PE GRO" and "Final PE FLO", which differ only in
        /// their last word.
        /// </summary>
        public static readonly string FinalPEGRO = "Final PE GRO";
        public static readonly string FinalPEFLO = "Final PE FLO";

        // LISN Control - HighPassFilter
        public static readonly string ESH2Z5 = "ESH2Z5";
        /// <summary>
        /// ENV216 and the ESH2Z5 entry above hold text identical to their field names, with no
        /// spaces.
        /// </summary>
        public static readonly string ENV216 = "ENV216";

        //LISNControlChangedEvent
        public static readonly string off = "off";
        /// <summary>
        /// The field off and its text are both lower case. The two LisnControl phase keys are
        /// separate from FinalPhases above, which holds "Final Phases" rather than "LISN Control
        /// Final Phases".
        /// </summary>
        public static readonly string LisnControlPrescanPhases = "LISN Control Prescan Phases";
        public static readonly string LisnControlFinalPhases = "LISN Control Final Phases";

        // Keys of the limit lines that EmiLimitsStateFactory stores
        public static readonly string LimitTest = "LimitTest";
        /// <summary>
        /// The limit keys are unspaced and equal their field names. LimitMarginVal with
        /// LimitMarginState, and LimitXOffset with LimitYOffset, are pairs of separate keys.
        /// </summary>
        public static readonly string LimitDisplay = "LimitDisplay";
        public static readonly string LimitTrace = "LimitTrace";
        public static readonly string LimitControlInterpolate = "LimitControlInterpolate";
        public static readonly string LimitAmplitudeInterpolate = "LimitAmplitudeInterpolate";
        public static readonly string LimitRelToCF = "LimitRelToCF";
        public static readonly string LimitRelToRL = "LimitRelToRL";
        public static readonly string LimitMarginVal = "LimitMarginVal";
        public static readonly string LimitMarginState = "LimitMarginState";
        public static readonly string LimitXOffset = "LimitXOffset";
        public static readonly string LimitYOffset = "LimitYOffset";
        public static readonly string LimitX = "LimitX";
        public static readonly string LimitUpper = "LimitUpper";
        /// <summary>
        /// ReferenceLevel holds the unspaced "ReferenceLevel", separate from the spaced "Max
        /// Reference Level" and "Y Ref Level UI" keys.
        /// </summary>
        public static readonly string ReferenceLevel = "ReferenceLevel";
        /// <summary>
        /// MAMActive and EmcStandard hold whatever text BriroDor.Names has when this class
        /// initialises, so this class and Names refer to the same key.
        /// </summary>
        public static readonly string MAMActive = global::BriroDor.Names.MAMActive;
        public static readonly string EmcStandard = global::BriroDor.Names.EmcStandard;

        // The platform database and its entries
        public static readonly string PlatformDatabase = "PlatformDatabase";
        /// <summary>
        /// RbwSetTenPercent and the four Rbw table keys share the Rbw prefix with RbwPulseMode near
        /// the top but are separate keys with unspaced text.
        /// </summary>
        public static readonly string RbwSetTenPercent = "RbwSetTenPercent";
        public static readonly string RbwSixdBTable = "RbwSixdBTable";
        public static readonly string RbwNoiseTable = "RbwNoiseTable";
        public static readonly string RbwImpulseTable = "RbwImpulseTable";
        public static readonly string RbwFlattopTable = "RbwFlattopTable";
        /// <summary>
        /// RFPreselFreqRangePort2 holds text equal to its field name.
        /// </summary>
        public static readonly string RFPreselFreqRangePort2 = "RFPreselFreqRangePort2";
    }
}
