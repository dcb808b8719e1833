/*
 * Holds a flat table of string keys as public static readonly fields of one class, with no methods
 * and no logic beyond field initialization. Most fields are plain literals. One group builds each
 * value by joining a shared prefix field to a field declared earlier, and the last field copies
 * its value from a field of another class, BriroDor.Names. Static field initializers run in
 * declaration order, so every composed value depends on the fields it reads being declared above
 * it. Only the string value exists at run time, and it often differs from the field name;
 * FrequencyMode, for example, yields "FreqMode".
 */
namespace BriroDor.Measurements.NoiseFigure {
  /// <summary>
  /// The class has no static constructor, so the runtime may run these initializers at any point
  /// before the first static field is read, though always in declaration order. Because the fields
  /// are static readonly rather than const, their values are read at run time. Code in another
  /// assembly therefore sees a changed literal without being recompiled. For the same reason, none
  /// of these fields can be used as a constant case label in a switch statement or as an attribute
  /// argument.
  /// </summary>
  public class NameStrings {
    #region Register Names
    /// <summary>
    /// Values are plain strings, so spacing and capitalization belong to the key. This value
    /// contains spaces, while the next is written without any and shortens Frequency to Freq,
    /// although its field name does not.
    /// </summary>
    public static readonly string SuppressStatusMessages = "Suppress Status Messages";
    public static readonly string FrequencyDiagramVisible = "FreqDiagramVisible";
    public static readonly string FrequencyMode = "FreqMode";
    /// <summary>
    /// SysLOPower near the end of this block is built by putting SysLOPrefix in front of this
    /// field, so editing this literal changes that composed key too.
    /// </summary>
    public static readonly string LOPower = "LOPower";
    public static readonly string ModelID = "ModelID";
    public static readonly string NFEValid = "NFEValid";
    public static readonly string MeasValid = "MeasValid";
    public static readonly string CheckMeasValid = "CheckMeasValid";
    public static readonly string NoiseSourceOnSimFile = "NoiseSourceOnSimFile";
    public static readonly string ResultTrace = "ResultTrace";
    public static readonly string TraceArray = "TraceArray";
    /// <summary>
    /// The value puts the words of the field name in the opposite order ("MeterNfigTrace" for
    /// NfigMeterTrace). The next two fields spell out Freq in full in their values, so searching
    /// the code for a value will not always turn up the field name.
    /// </summary>
    public static readonly string NfigMeterTrace = "MeterNfigTrace";
    public static readonly string MeasFreqList = "MeasurementFrequencyList";
    public static readonly string DisplayFreqList = "DisplayFrequencyList";
    public static readonly string SelectedTrace = "SelectedTrace";
    /// <summary>
    /// Trace1DataType and Trace2DataType place the trace number after "Data" in their values,
    /// giving "Data1ResultType" and "Data2ResultType".
    /// </summary>
    public static readonly string Trace1DataType = "Data1ResultType";
    public static readonly string Trace2DataType = "Data2ResultType";
    public static readonly string TraceUpdateState = "TraceUpdateState";
    public static readonly string TraceDisplayState = "TraceDisplayState";
    public static readonly string ViewBlankSelection = "ViewBlankSelection";
    public static readonly string ResolveFrequency = "ResolveFrequency";
    /// <summary>
    /// These four frequency-list keys are separate from RFUserFreqList, LOUserFreqList and
    /// IFUserFreqList further down, whose values use the short Freq spelling. The three span keys
    /// that follow put a space between the band and "Span".
    /// </summary>
    public static readonly string UserFrequencyList = "UserFrequencyList";
    public static readonly string RFFrequencyList = "RFFrequencyList";
    public static readonly string LOFrequencyList = "LOFrequencyList";
    public static readonly string IFFrequencyList = "IFFrequencyList";
    public static readonly string RFSpan = "RF Span";
    public static readonly string LOSpan = "LO Span";
    public static readonly string IFSpan = "IF Span";
    /// <summary>
    /// ListStartFreq, ListStopFreq, ListSpan, ListFixed and ListCenter are five separate keys.
    /// ListModeLocalStartFreq and ListModeLocalStopFreq further down are different keys, not
    /// aliases of these.
    /// </summary>
    public static readonly string ListStartFreq = "ListStartFreq";
    public static readonly string ListStopFreq = "ListStopFreq";
    public static readonly string ListSpan = "ListSpan";
    public static readonly string ListFixed = "ListFixed";
    public static readonly string ListCenter = "ListCenter";
    public static readonly string ENRMode = "ENRMode";
    public static readonly string UseCommonENRTable = "UseCommonENRTable";
    /// <summary>
    /// Lines from here to CalENRValues form matching Meas and Cal sets: each side has a
    /// serial-number key, a model key, a frequency key and a values key, eight fields in all. The
    /// two serial-number fields are named with "Numer", but their values end in "Number", so refer
    /// to them by the field names exactly as spelled.
    /// </summary>
    public static readonly string MeasENRSerialNumer = "MeasENRSerialNumber";
    public static readonly string MeasENRModelID = "MeasENRModelID";
    public static readonly string CalENRSerialNumer = "CalENRSerialNumber";
    public static readonly string CalENRModelID = "CalENRModelID";
    public static readonly string MeasENRFrequencies = "MeasENRFrequencies";
    public static readonly string MeasENRValues = "MeasENRValues";
    public static readonly string CalENRFrequencies = "CalENRFrequencies";
    public static readonly string CalENRValues = "CalENRValues";
    /// <summary>
    /// TCold yields "T Cold Value" and TColdMode yields "T Cold Mode", both with spaces.
    /// UserTColdFromSNS uses its field name unchanged as its value, while the two SNS keys after it
    /// are spaced again.
    /// </summary>
    public static readonly string TColdMode = "T Cold Mode";
    public static readonly string TCold = "T Cold Value";
    public static readonly string UserTColdFromSNS = "UserTColdFromSNS";
    public static readonly string SNSTColdMode = "SNS T Cold Mode";
    public static readonly string SNSTColdValue = "SNS T Cold Value";
    public static readonly string MeasTable = "Meas Table";
    public static readonly string CalTable = "Cal Table";
    /// <summary>
    /// NoiseSourceId and NoiseSourceSerial, unlike the keys around them, end in a colon and a
    /// trailing space. Any text concatenated onto either one therefore starts right after that
    /// space.
    /// </summary>
    public static readonly string NoiseSourceId = "Noise Source ID: ";
    public static readonly string NoiseSourceSerial = "Noise Source Serial: ";
    public static readonly string RefTraceVisible = "RefTraceVisible";
    public static readonly string GaussTraceVisible = "GaussTraceVisible";
    public static readonly string CalibrationPending = "Calibration Pending";
    public static readonly string CalibrationType = "CalibrationType";
    /// <summary>
    /// The minimum and maximum user cal attenuation are two separate keys. Nothing in this class
    /// links them or keeps one at or below the other.
    /// </summary>
    public static readonly string MinUserCalAttenuation = "Min User Cal Attenuation";
    public static readonly string MaxUserCalAttenuation = "Max User Cal Attenuation";
    public static readonly string AutoLoadENR = "Auto Load ENR";
    public static readonly string NoiseSourcePreference = "Noise Source Preference";
    public static readonly string NoiseSourceSettlingTime = "Noise Source Settling Time";
    public static readonly string OptimisePreselectorPending = "Optimise Preselector Pending";
    public static readonly string DeleteUserCalPending = "Delete User Cal Pending";
    public static readonly string CalibrationStatus = "Calibration Status";
    /// <summary>
    /// SpotENRMode, SpotENR and SpotTHot are three independent keys whose values match their field
    /// names.
    /// </summary>
    public static readonly string SpotENRMode = "SpotENRMode";
    public static readonly string SpotENR = "SpotENR";
    public static readonly string SpotTHot = "SpotTHot";
    /// <summary>
    /// The loss keys come in before/after pairs. There are fixed-value and temperature keys here,
    /// frequency and value keys further down, mode keys with spaced values in the DUT region, and
    /// BWCC_ mode keys whose values are written without spaces. These are all distinct strings, so
    /// changing one side means finding its partner among these groups.
    /// </summary>
    public static readonly string LossBeforeDUTFixedValue = "LossBeforeDUTFixedValue";
    public static readonly string LossBeforeDUTTemperature = "LossBeforeDUTTemperature";
    public static readonly string LossAfterDUTFixedValue = "LossAfterDUTFixedValue";
    public static readonly string LossAfterDUTTemperature = "LossAfterDUTTemperature";
    public static readonly string LossCompensation = "Loss Compensation";
    public static readonly string BeforeDUT = "Before DUT";
    public static readonly string AfterDUT = "After DUT";
    /// <summary>
    /// YRefValue stands alone without a stem. The next eight YRefValue fields and the eight
    /// YScalePerDiv fields after them form parallel sets over the same stems: noiseFigure,
    /// noiseFactor, gain, yFactor, tEffective, pHot, pCold and meterView.
    /// </summary>
    public static readonly string YRefValue = "YRefValue";
    public static readonly string noiseFigureYRefValue = "noiseFigureYRefValue";
    public static readonly string noiseFactorYRefValue = "noiseFactorYRefValue";
    public static readonly string gainYRefValue = "gainYRefValue";
    public static readonly string yFactorYRefValue = "yFactorYRefValue";
    public static readonly string tEffectiveYRefValue = "tEffectiveYRefValue";
    public static readonly string pHotYRefValue = "pHotYRefValue";
    public static readonly string pColdYRefValue = "pColdYRefValue";
    public static readonly string meterViewYRefValue = "meterViewYRefValue";
    public static readonly string noiseFigureYScalePerDiv = "noiseFigureYScalePerDiv";
    public static readonly string noiseFactorYScalePerDiv = "noiseFactorYScalePerDiv";
    public static readonly string gainYScalePerDiv = "gainYScalePerDiv";
    public static readonly string yFactorYScalePerDiv = "yFactorYScalePerDiv";
    public static readonly string tEffectiveYScalePerDiv = "tEffectiveYScalePerDiv";
    public static readonly string pHotYScalePerDiv = "pHotYScalePerDiv";
    public static readonly string pColdYScalePerDiv = "pColdYScalePerDiv";
    public static readonly string meterViewYScalePerDiv = "meterViewYScalePerDiv";
    public static readonly string LossBeforeDUTFrequencies = "LossBeforeDUTFrequencies";
    public static readonly string LossBeforeDUTValues = "LossBeforeDUTValues";
    public static readonly string LossAfterDUTFrequencies = "LossAfterDUTFrequencies";
    public static readonly string LossAfterDUTValues = "LossAfterDUTValues";
    /// <summary>
    /// The RefPosition set covers seven of those stems. It has no meterView entry, so code that
    /// walks the stems cannot expect a meterViewRefPosition key here.
    /// </summary>
    public static readonly string noiseFigureRefPosition = "noiseFigureRefPosition";
    public static readonly string noiseFactorRefPosition = "noiseFactorRefPosition";
    public static readonly string gainRefPosition = "gainRefPosition";
    public static readonly string yFactorRefPosition = "yFactorRefPosition";
    public static readonly string tEffectiveRefPosition = "tEffectiveRefPosition";
    public static readonly string pHotRefPosition = "pHotRefPosition";
    public static readonly string pColdRefPosition = "pColdRefPosition";
    /// <summary>
    /// Auto scaling has twelve keys: Trace 1, Trace 2 and Meter View each get a plain key plus
    /// Flag, MantissaPart and ExponentPart variants, with the spaced base text reused in each
    /// value.
    /// </summary>
    public static readonly string AutoScaling1 = "Auto Scaling Trace 1";
    public static readonly string AutoScaling2 = "Auto Scaling Trace 2";
    public static readonly string AutoScalingMeterView = "Auto Scaling Meter View";
    public static readonly string AutoScaling1Flag = "Auto Scaling Trace 1 Flag";
    public static readonly string AutoScaling2Flag = "Auto Scaling Trace 2 Flag";
    public static readonly string AutoScalingMeterViewFlag = "Auto Scaling Meter View Flag";
    public static readonly string AutoScaling1MantissaPart = "Auto Scaling Trace 1 MantissaPart";
    public static readonly string AutoScaling2MantissaPart = "Auto Scaling Trace 2 MantissaPart";
    public static readonly string AutoScalingMeterViewMantissaPart = "Auto Scaling Meter View MantissaPart";
    public static readonly string AutoScaling1ExponentPart = "Auto Scaling Trace 1 ExponentPart";
    public static readonly string AutoScaling2ExponentPart = "Auto Scaling Trace 2 ExponentPart";
    /// <summary>
    /// The value here reads "Auto Scaling Trace Meter View ExponentPart", unlike its three Meter
    /// View siblings, which have no "Trace". Building this key by string pattern would therefore
    /// not reproduce it; read the field instead.
    /// </summary>
    public static readonly string AutoScalingMeterViewExponentPart = "Auto Scaling Trace Meter View ExponentPart";
    /// <summary>
    /// TablePosition and DisplayTablePosition, like Layout and LayoutAuto, are distinct keys; none
    /// is derived from another.
    /// </summary>
    public static readonly string TablePosition = "TablePosition";
    public static readonly string DisplayTablePosition = "DisplayTablePosition";
    public static readonly string Layout = "Layout";
    public static readonly string LayoutAuto = "LayoutAuto";
    public static readonly string OverlayedTraces = "OverlayedTraces";
    /// <summary>
    /// BWCC_ fields do not share one value pattern. This one yields a spaced "BWCC Zoom",
    /// BWCC_overlayedTraces keeps its underscore, the loss mode keys join "BWCC" directly to the
    /// rest, and BWCC_TColdOnOff and BWCC_averageMode drop the prefix altogether ("TColdOnOff",
    /// "Average_Mode").
    /// </summary>
    public static readonly string BWCC_Zoom = "BWCC Zoom";
    public static readonly string MarkerIntTraceArray = "MarkerIntTraceArray";
    /// <summary>
    /// This value is spelled with a doubled n ("ContinnuousPkSearch"), unlike the field name, so
    /// the field name and the value must not be treated as the same text.
    /// </summary>
    public static readonly string ContinuousPkSearch = "ContinnuousPkSearch";
    public static readonly string PeakSearchType = "PeakSearchType";
    public static readonly string MarkerTable = "MarkerTable";
    public static readonly string MarkerYType = "MarkerYType";
    /// <summary>
    /// SourceConnectionValid and the eleven fields from LOSettlingTime through Auxiliary are reused
    /// below, each with SysLOPrefix in front. SourceName and SourceAddress are not reused there.
    /// </summary>
    public static readonly string SourceConnectionValid = "SourceConnectionValid";
    public static readonly string SourceName = "Source Name";
    public static readonly string SourceAddress = "Source Address";
    /// <summary>
    /// Editing any literal from here through Auxiliary also changes the Sys key composed from it,
    /// since that key reads this field when it is initialized.
    /// </summary>
    public static readonly string LOSettlingTime = "LOSettlingTime";
    public static readonly string MultiplierNumerator = "Multiplier Numerator";
    public static readonly string MultiplierDenominator = "Multiplier Denominator";
    public static readonly string LOMinFreq = "LO Min Freq";
    public static readonly string LOMaxFreq = "LO Max Freq";
    public static readonly string CommandSet = "Command Set";
    public static readonly string PowerPrefix = "Power Prefix";
    public static readonly string PowerSuffix = "Power Suffix";
    public static readonly string FreqPrefix = "Freq Prefix";
    public static readonly string FreqSuffix = "Freq Suffix";
    public static readonly string Auxiliary = "Auxiliary";
    public static readonly string BWCC_TColdOnOff = "TColdOnOff";
    public static readonly string BWCC_LossBeforeDUTMode = "BWCCLossBeforeDUTMode";
    public static readonly string BWCC_LossAfterDUTMode = "BWCCLossAfterDUTMode";
    public static readonly string BWCC_overlayedTraces = "BWCC_overlayedTraces";
    public static readonly string BWCC_averageMode = "Average_Mode";
    /// <summary>
    /// These fields hold the noise source, DUT and instrument uncertainty inputs. The four mismatch
    /// and uncertainty fields that follow add "Value" to the end of their values, for example
    /// NoiseSourceDUTMismatch yields "NoiseSourceDUTMismatchValue".
    /// </summary>
    public static readonly string NoiseSourceModel = "NoiseSourceModel";
    public static readonly string ENRUncertainty = "ENRUncertainty";
    public static readonly string NoiseSourceMatch = "NoiseSourceMatch";
    public static readonly string DUTNoiseFigure = "DUTNoiseFigure";
    public static readonly string InstrNoiseFigure = "InstrNoiseFigure";
    public static readonly string InstrNoiseFigureUncertainty = "InstrNoiseFigureUncertainty";
    public static readonly string DUTGain = "DUTGain";
    public static readonly string InstrGainUncertainty = "InstrGainUncertainty";
    public static readonly string DUTInputMatch = "DUTInputMatch";
    public static readonly string InstrInputMatch = "InstrInputMatch";
    public static readonly string DUTOutputMatch = "DUTOutputMatch";
    public static readonly string RSSNoiseFigureUncertainty = "RSSNoiseFigureUncertainty";
    public static readonly string NoiseSourceDUTMismatch = "NoiseSourceDUTMismatchValue";
    public static readonly string NoiseSourceMXAMismatch = "NoiseSourceMXAMismatchValue";
    public static readonly string MXAGainMeasUncert = "MXAGainMeasUncertValue";
    public static readonly string NoiseSourceENRUncert = "NoiseSourceENRUncertValue";
    /// <summary>
    /// Limits and Limit differ only by the trailing s, so they stay separate keys when strings are
    /// compared exactly.
    /// </summary>
    public static readonly string Limits = "Limits";
    public static readonly string Limit = "Limit";
    /// <summary>
    /// NumCalPoints yields "AmtOfCalPoints". Most cal keys below drop the NoiseFigure prefix from
    /// their values, for example "CalFreqPoints". NoiseFigureCalCalPointIndex and
    /// NoiseFigureCalUsbPASerialNumber are the exceptions and keep it.
    /// </summary>
    public static readonly string NumCalPoints = "AmtOfCalPoints";
    public static readonly string NoiseFigureCalFreqPoints = "CalFreqPoints";
    public static readonly string NoiseFigureCalAttenSteps = "CalAttenSteps";
    public static readonly string NoiseFigureCalTcold = "CalTcold";
    public static readonly string NoiseFigureCalAnyPtsInterpolated = "CalAnyPtsInterpolated";
    public static readonly string NoiseFigureCalAnyPtsRBWAdjusted = "CalAnyPtsRBWAdjusted";
    public static readonly string NoiseFigureCalCalPointIndex = "NoiseFigureCalCalPointIndex";
    public static readonly string NoiseFigureCalUsbPASerialNumber = "NoiseFigureCalUsbPASerialNumber";
    public static readonly string NoiseFigureCalSystDownConv = "CalSystDownConv";
    public static readonly string NoiseFigureCalSystDownConvLOMode = "CalSystDownConvLOMode";
    public static readonly string NoiseFigureCalSystDownConvSideband = "CalSystDownConvSideband";
    public static readonly string NoiseFigureCalSystDownConvFixedFrequency = "CalSystDownConvFixedFrequency";
    /// <summary>
    /// Ten per-point keys run from CalPointFreq to CalPointRBWAdjustable, and four IntUpp keys
    /// follow. NoiseFigureCalPointRBAdjustable yields "CalPointRBWAdjustable", with a W that the
    /// field name lacks.
    /// </summary>
    public static readonly string NoiseFigureCalPointFreq = "CalPointFreq";
    public static readonly string NoiseFigureCalPointAtten = "CalPointAtten";
    public static readonly string NoiseFigureCalPointResBW = "CalPointResBW";
    public static readonly string NoiseFigureCalPointPreampOn = "CalPointPreampOn";
    public static readonly string NoiseFigureCalPointENRvalue = "CalPointENRvalue";
    public static readonly string NoiseFigureCalPointPowerOn = "CalPointPowerOn";
    public static readonly string NoiseFigureCalPointPowerOff = "CalPointPowerOff";
    public static readonly string NoiseFigureCalPointValid = "CalPointValid";
    public static readonly string NoiseFigureCalPointInterpolatable = "CalPointInterpolatable";
    public static readonly string NoiseFigureCalPointRBAdjustable = "CalPointRBWAdjustable";
    public static readonly string NoiseFigureCalPointIntUppFreq = "CalPointIntUppFreq";
    public static readonly string NoiseFigureCalPointIntUppPowerOn = "CalPointIntUppPowerOn";
    public static readonly string NoiseFigureCalPointIntUppPowerOff = "CalPointIntUppPowerOff";
    public static readonly string NoiseFigureCalPointIntUppRBW = "CalPointIntUppRBW";
    /// <summary>
    /// YTFFrequencies and YTFValues are a frequency/value pair, laid out the same way as the ENR
    /// and loss pairs above.
    /// </summary>
    public static readonly string NoiseFigureYTFFrequencies = "YTFFrequencies";
    public static readonly string NoiseFigureYTFValues = "YTFValues";
    /// <summary>
    /// Four external LO list keys (address, model, manufactor, serial number) are followed by LAN
    /// address, GPIB address and count keys. All of them keep the NoiseFigure prefix in their
    /// values.
    /// </summary>
    public static readonly string NoiseFigureExtLOAddressList = "NoiseFigureExtLOAddressList";
    public static readonly string NoiseFigureExtLOModelList = "NoiseFigureExtLOModelList";
    public static readonly string NoiseFigureExtLOManufactorList = "NoiseFigureExtLOManufactorList";
    public static readonly string NoiseFigureExtLOSerialNumberList = "NoiseFigureExtLOSerialNumberList";
    public static readonly string NoiseFigureExtLOLanAddress = "NoiseFigureExtLOLanAddress";
    public static readonly string NoiseFigureExtLOGpibAddress = "NoiseFigureExtLOGpibAddress";
    public static readonly string NoiseFigureExtLOCount = "NoiseFigureExtLOCount";
    public static readonly string SelectedExtLOIndex = "SelectedExtLOIndex";
    public static readonly string ExtLOAddress = "ExtLOAddress";
    public static readonly string ScaningExtLO = "ScaningExtLO";
    /// <summary>
    /// The three table-editor keys drop the NF of their field names from their values, for example
    /// "EnrTableEditorState".
    /// </summary>
    public static readonly string NFEnrTableEditorState = "EnrTableEditorState";
    public static readonly string NFLossTableEditorState = "LossTableEditorState";
    public static readonly string NFFreqTableEditorState = "FreqTableEditorState";
    /// <summary>
    /// In the opposite direction, SelectedFreqList yields "NoiseFigureSelectedFreqList", a value
    /// with a prefix its field name lacks.
    /// </summary>
    public static readonly string SelectedFreqList = "NoiseFigureSelectedFreqList";
    public static readonly string RFUserFreqList = "RFUserFreqList";
    public static readonly string LOUserFreqList = "LOUserFreqList";
    public static readonly string IFUserFreqList = "IFUserFreqList";
    /// <summary>
    /// The prefix has no separator, so composed values run straight on. LOSettlingTime becomes
    /// "SysLOLOSettlingTime", and SourceConnectionValid becomes "SysLOSourceConnectionValid".
    /// </summary>
    public static readonly string SysLOPrefix = "SysLO";
    /// <summary>
    /// Each field read here must be declared above, because initializers run top to bottom. If
    /// LOSettlingTime were moved below this line, it would still be null when read. Joining a null
    /// with + gives an empty string, so this key would silently become "SysLO" with no error.
    /// </summary>
    public static readonly string SysLOSettlingTime = NameStrings.SysLOPrefix + NameStrings.LOSettlingTime;
    public static readonly string SysMultiplierNumerator = NameStrings.SysLOPrefix + NameStrings.MultiplierNumerator;
    public static readonly string SysMultiplierDenominator = NameStrings.SysLOPrefix + NameStrings.MultiplierDenominator;
    /// <summary>
    /// Worked example: "SysLO" + "LO Min Freq" gives "SysLOLO Min Freq", which mixes the unspaced
    /// prefix with the spaced base name.
    /// </summary>
    public static readonly string SysLOMinFreq = NameStrings.SysLOPrefix + NameStrings.LOMinFreq;
    public static readonly string SysLOMaxFreq = NameStrings.SysLOPrefix + NameStrings.LOMaxFreq;
    public static readonly string SysCommandSet = NameStrings.SysLOPrefix + NameStrings.CommandSet;
    public static readonly string SysPowerPrefix = NameStrings.SysLOPrefix + NameStrings.PowerPrefix;
    public static readonly string SysPowerSuffix = NameStrings.SysLOPrefix + NameStrings.PowerSuffix;
    public static readonly string SysFreqPrefix = NameStrings.SysLOPrefix + NameStrings.FreqPrefix;
    public static readonly string SysFreqSuffix = NameStrings.SysLOPrefix + NameStrings.FreqSuffix;
    public static readonly string SysAuxiliary = NameStrings.SysLOPrefix + NameStrings.Auxiliary;
    /// <summary>
    /// ExtLOAddress is declared further up in the external LO keys, so this line also depends on
    /// declaration order.
    /// </summary>
    public static readonly string SysExtLOAddress = NameStrings.SysLOPrefix + NameStrings.ExtLOAddress;
    public static readonly string SysLOConnectionValid = NameStrings.SysLOPrefix + NameStrings.SourceConnectionValid;
    /// <summary>
    /// This is the only key in the group built from an inline literal rather than a field, so it
    /// has no unprefixed counterpart. Its value is "SysLOLOControlOnOff".
    /// </summary>
    public static readonly string SysLOControlOnOff = NameStrings.SysLOPrefix + "LOControlOnOff";
    /// <summary>
    /// LOPower is declared near the top of the class, well before this line, and it yields
    /// "SysLOLOPower".
    /// </summary>
    public static readonly string SysLOPower = NameStrings.SysLOPrefix + NameStrings.LOPower;
    /// <summary>
    /// The three NFManual keys keep the NF prefix in their values. NoiseSourceState adds NF to its
    /// value ("NFNoiseSourceState"), while NF2FPLicense drops NF and yields "2FPLicense".
    /// </summary>
    public static readonly string NFManualCal = "NFManualCal";
    public static readonly string NFManualMeas = "NFManualMeas";
    public static readonly string NFManualStatus = "NFManualStatus";
    public static readonly string NoiseSourceState = "NFNoiseSourceState";
    public static readonly string StripChartViewEnabled = "StripChartViewEnabled";
    public static readonly string NF2FPLicense = "2FPLicense";
    public static readonly string ShowDutSetupDialog = "ShowDutSetupDialog";
    /// <summary>
    /// The uncertainty calculator keys start here: category, frequency, center frequency, NFE
    /// improvement and automation keys come first, followed by spec-style and distribution settings
    /// for each match input.
    /// </summary>
    public static readonly string UncertaintyCalcDut = "UncertaintyCalcDut";
    public static readonly string UncertaintyCalcNoiseSource = "UncertaintyCalcNoiseSource";
    public static readonly string UncertaintyCalcInstrument = "UncertaintyCalcInstrument";
    public static readonly string UncertaintyCalcExtPreamp = "UncertaintyCalcExtPreamp";
    public static readonly string UncertaintyCalcNoiseSourceFreq = "UncertaintyCalcNoiseSourceFreq";
    public static readonly string UncertaintyCalcInstrumentFreq = "UncertaintyCalcInstrumentFreq";
    public static readonly string UncertaintyCalcSelectedFreq = "UncertaintyCalcSelectedFreq";
    public static readonly string UncertaintyCalcInstrNfeImprovement = "UncertaintyCalcInstrNfeImprovement";
    public static readonly string UncertaintyCalcCenterFreq = "UncertaintyCalcCenterFreq";
    public static readonly string UncertaintyCalcAutomateSettings = "UncertaintyCalcAutomateSettings";
    /// <summary>
    /// Spec-style and distribution pairs exist for DUT input match, DUT output match, noise source
    /// match, instrument match and external preamp match. The noise source pair spells out
    /// "Distribution", and the others shorten it to "Dist".
    /// </summary>
    public static readonly string UncertaintyCalcDutInputMatchSpecStyle = "UncertaintyCalcDutInputMatchSpecStyle";
    public static readonly string UncertaintyCalcDutOutputMatchSpecStyle = "UncertaintyCalcDutOutputMatchSpecStyle";
    public static readonly string UncertaintyCalcDutOutputMatchDist = "UncertaintyCalcDutOutputMatchDist";
    public static readonly string UncertaintyCalcDutInputMatchDist = "UncertaintyCalcDutInputMatchDist";
    public static readonly string UncertaintyCalcNoiseSourceMatchSpecStyle = "UncertaintyCalcNoiseSourceMatchSpecStyle";
    public static readonly string UncertaintyCalcNoiseSourceMatchDistribution = "UncertaintyCalcNoiseSourceMatchDistribution";
    public static readonly string UncertaintyCalcInstMatchSpecSytle = "UncertaintyCalcInstMatchSpecSytle";
    public static readonly string UncertaintyCalcInstMatchDist = "UncertaintyCalcInstMatchDist";
    /// <summary>
    /// IntCalUncertainty and UnCalUncertainty are single values. The three trace keys after them
    /// and the three Show flags further down cover the same user cal, internal cal and uncal cases.
    /// </summary>
    public static readonly string IntCalUncertainty = "IntCalUncertainty";
    public static readonly string UnCalUncertainty = "UnCalUncertainty";
    public static readonly string UncertaintyCalcUserCalUncertaintyTrace = "UncertaintyCalcUserCalUncertaintyTrace";
    public static readonly string UncertaintyCalcIntCalUncertaintyTrace = "UncertaintyCalcIntCalUncertaintyTrace";
    public static readonly string UncertaintyCalcUnCalUncertaintyTrace = "UncertaintyCalcUnCalUncertaintyTrace";
    /// <summary>
    /// Five sweep keys cover the sweep value, lower and upper parameter bounds, point count and
    /// parameter type.
    /// </summary>
    public static readonly string UncertaintyCalcSweepValue = "UncertaintyCalcSweepValue";
    public static readonly string UncertaintyCalcSweepParamLower = "UncertaintyCalcSweepParamLower";
    public static readonly string UncertaintyCalcSweepParamUpper = "UncertaintyCalcSweepParamUpper";
    public static readonly string UncertaintyCalcSweepPoints = "UncertaintyCalcSweepPoints";
    public static readonly string UncertaintyCalcSweepParamType = "UncertaintyCalcSweepParamType";
    /// <summary>
    /// Upper and lower bound pairs follow for DUT NF, gain, input match and output match, and four
    /// TurnOff rule keys follow for the same four quantities in the same order.
    /// </summary>
    public static readonly string UncertaintyCalcDutNFUpper = "UncertaintyCalcDutNFUpper";
    public static readonly string UncertaintyCalcDutNFLower = "UncertaintyCalcDutNFLower";
    public static readonly string UncertaintyCalcDutGainUpper = "UncertaintyCalcDutGainUpper";
    public static readonly string UncertaintyCalcDutGainLower = "UncertaintyCalcDutGainLower";
    public static readonly string UncertaintyCalcDutInputMatchUpper = "UncertaintyCalcDutInputMatchUpper";
    public static readonly string UncertaintyCalcDutInputMatchLower = "UncertaintyCalcDutInputMatchLower";
    public static readonly string UncertaintyCalcDutOutputMatchUpper = "UncertaintyCalcDutOutputMatchUpper";
    public static readonly string UncertaintyCalcDutOutputMatchLower = "UncertaintyCalcDutOutputMatchLower";
    public static readonly string UncertaintyCalcTurnOffDutNFRule = "UncertaintyCalcTurnOffDutNFRule";
    public static readonly string UncertaintyCalcTurnOffDutGainRule = "UncertaintyCalcTurnOffDutGainRule";
    public static readonly string UncertaintyCalcTurnOffDutInputMatchRule = "UncertaintyCalcTurnOffDutInputMatchRule";
    public static readonly string UncertaintyCalcTurnOffDutOutputMatchRule = "UncertaintyCalcTurnOffDutOutputMatchRule";
    public static readonly string UncertaintyCalcShowUserCalTrace = "UncertaintyCalcShowUserCalTrace";
    public static readonly string UncertaintyCalcShowIntCalTrace = "UncertaintyCalcShowIntCalTrace";
    public static readonly string UncertaintyCalcShowUncalTrace = "UncertaintyCalcShowUncalTrace";
    public static readonly string ExportUncertTraceDataType = "ExportUncertTraceDataType";
    /// <summary>
    /// Six external preamp keys cover NF, gain, input match, NFE improvement, match spec style and
    /// match distribution, the same arrangement used for the instrument.
    /// </summary>
    public static readonly string UncertaintyCalcExtPreampNF = "UncertaintyCalcExtPreampNF";
    public static readonly string UncertaintyCalcExtPreampGain = "UncertaintyCalcExtPreampGain";
    public static readonly string UncertaintyCalcExtPreampInputMatch = "UncertaintyCalcExtPreampInputMatch";
    public static readonly string UncertaintyCalcExtPreampNfeImprv = "UncertaintyCalcExtPreampNfeImprv";
    public static readonly string UncertaintyCalcExtPreampMatchSpecStyle = "UncertaintyCalcExtPreampMatchSpecStyle";
    public static readonly string UncertaintyCalcExtPreampMatchDist = "UncertaintyCalcExtPreampMatchDist";
    public static readonly string RefTraceValid = "RefTraceValid";
    public static readonly string ResultsReady = "ResultsReady";
    public static readonly string DataDisplay = "DataDisplay";
    /// <summary>
    /// EnableNewUncertCalc yields "EnableNewUncertaintyCalculator", with the abbreviations in the
    /// field name spelled out in full.
    /// </summary>
    public static readonly string EnableNewUncertCalc = "EnableNewUncertaintyCalculator";
    public static readonly string SelectLoss = "SelectLoss";
    /// <summary>
    /// Seven Show flags cover Nfig, Gain, NFac, Teff, YFac, PHot and PCold. These are the same
    /// seven quantities as the meter view YRefValue and YScalePerDiv keys below.
    /// </summary>
    public static readonly string ShowNfig = "ShowNfig";
    public static readonly string ShowGain = "ShowGain";
    public static readonly string ShowNFac = "ShowNFac";
    public static readonly string ShowTeff = "ShowTeff";
    public static readonly string ShowYFac = "ShowYFac";
    public static readonly string ShowPHot = "ShowPHot";
    public static readonly string ShowPCold = "ShowPCold";
    /// <summary>
    /// Four meter view trace keys follow, matching in kind the trace data type, view-blank, update
    /// and display keys near the top.
    /// </summary>
    public static readonly string MeterViewTraceDataType = "MeterViewTraceDataType";
    public static readonly string MeterViewTraceViewBlank = "MeterViewTraceViewBlank";
    public static readonly string MeterViewTraceUpdate = "MeterViewTraceUpdate";
    public static readonly string MeterViewTraceDisplay = "MeterViewTraceDisplay";
    /// <summary>
    /// These seven YRefValue and seven YScalePerDiv keys carry a quantity stem. They are separate
    /// from meterViewYRefValue and meterViewYScalePerDiv, which have none.
    /// </summary>
    public static readonly string meterViewNfigYRefValue = "meterViewNfigYRefValue";
    public static readonly string meterViewGainYRefValue = "meterViewGainYRefValue";
    public static readonly string meterViewNfacYRefValue = "meterViewNfacYRefValue";
    public static readonly string meterViewYfacYRefValue = "meterViewYfacYRefValue";
    public static readonly string meterViewTeffYRefValue = "meterViewTeffYRefValue";
    public static readonly string meterViewPHotYRefValue = "meterViewPHotYRefValue";
    public static readonly string meterViewPColdYRefValue = "meterViewPColdYRefValue";
    public static readonly string meterViewNfigYScalePerDiv = "meterViewNfigYScalePerDiv";
    public static readonly string meterViewGainYScalePerDiv = "meterViewGainYScalePerDiv";
    public static readonly string meterViewNfacYScalePerDiv = "meterViewNfacYScalePerDiv";
    public static readonly string meterViewYfacYScalePerDiv = "meterViewYfacYScalePerDiv";
    public static readonly string meterViewTeffYScalePerDiv = "meterViewTeffYScalePerDiv";
    public static readonly string meterViewPHotYScalePerDiv = "meterViewPHotYScalePerDiv";
    public static readonly string meterViewPColdYScalePerDiv = "meterViewPColdYScalePerDiv";
    public static readonly string ListModeLocalStartFreq = "ListModeLocalStartFreq";
    public static readonly string ListModeLocalStopFreq = "ListModeLocalStopFreq";
    public static readonly string SelectDutProfile = "SelectDutProfile";
    public static readonly string ProfileCalOnOff = "ProfileCalOnOff";
    public static readonly string SignalPathConfig = "SignalPathConfig";
    /// <summary>
    /// The SignalPathConfig keys after the plain one append Exp, Dut, Usb, noise source and results
    /// qualifiers to a shared prefix.
    /// </summary>
    public static readonly string SignalPathConfigExpDutNF = "SignalPathConfigExpDutNF";
    public static readonly string SignalPathConfigExpDutGain = "SignalPathConfigExpDutGain";
    public static readonly string SignalPathConfigDutBw = "SignalPathConfigDutBw";
    public static readonly string SignalPathConfigDutInMatch = "SignalPathConfigDutInMatch";
    public static readonly string SignalPathConfigDutOutMatch = "SignalPathConfigDutOutMatch";
    public static readonly string SignalPathConfigUsbPreamp = "SignalPathConfigUsbPreamp";
    public static readonly string SignalPathConfigNoiseSource = "SignalPathConfigNoiseSource";
    public static readonly string SignalPathConfigAttenResults = "SignalPathConfigAttenResults";
    public static readonly string SignalPathConfigUncertaintyResults = "SignalPathConfigUncertaintyResults";
    /// <summary>
    /// Both the field name and the value here begin with "SingalPathConfig", so this key does not
    /// share the "SignalPathConfig" prefix of the keys above.
    /// </summary>
    public static readonly string SingalPathConfigOnOffList = "SingalPathConfigOnOffList";
    /// <summary>
    /// The UserDefined keys pair an on/off key with USB preamp, internal preamp, attenuation and
    /// uncertainty keys.
    /// </summary>
    public static readonly string UserDefinedOnOff = "UserDefinedOnOff";
    public static readonly string UserDefinedUsbPA = "UserDefinedUsbPA";
    public static readonly string UserDefinedIntPA = "UserDefinedIntPA";
    public static readonly string UserDefinedAtten = "UserDefinedAtten";
    public static readonly string UserDefinedUncert = "UserDefinedUncert";
    public static readonly string CanUseUsbPreamp = "CanUseUsbPreamp";
    /// <summary>
    /// The top and bottom Y scale values are two independent keys; no ordering between them is
    /// enforced here.
    /// </summary>
    public static readonly string YScaleTopValueUi = "YScaleTopValueUi";
    public static readonly string YScaleBottomValueUi = "YScaleBottomValueUi";
    public static readonly string IsNFA = "IsNFA";
    #endregion

    #region DUT setup and frequency keys
    /// <summary>
    /// DUT and Context are single-word keys whose values match their field names.
    /// </summary>
    public static readonly string DUT = "DUT";
    public static readonly string Context = "Context";
    /// <summary>
    /// SysDownConv and SystDownConvSideband use different spellings ("Sys" and "Syst"), and both
    /// spellings appear again in the LO and IF fixed-frequency keys, so each field must be picked
    /// exactly.
    /// </summary>
    public static readonly string SysDownConv = "SysDownConv";
    public static readonly string UpConvSideband = "UpConvSideband";
    public static readonly string SystDownConvSideband = "SystDownConvSideband";
    public static readonly string LOFreqMode = "LOFreqMode";
    /// <summary>
    /// Each band has start, stop, fixed and center keys. RF has one fixed key, LO has three
    /// (UpConv, DownConv, SystDownConv), and IF has four, adding Amplifier.
    /// </summary>
    public static readonly string RFFreqStart = "RFFreqStart";
    public static readonly string RFFreqStop = "RFFreqStop";
    public static readonly string RFFixedFreq = "RFFixedFreq";
    public static readonly string RFCenterFreq = "RFCenterFreq";
    public static readonly string LOFreqStart = "LOFreqStart";
    public static readonly string LOFreqStop = "LOFreqStop";
    public static readonly string LOFixedFreqUpConv = "LOFixedFreqUpConv";
    public static readonly string LOFixedFreqDownConv = "LOFixedFreqDownConv";
    public static readonly string LOFixedFreqSystDownConv = "LOFixedFreqSystDownConv";
    public static readonly string LOCenterFreq = "LOCenterFreq";
    public static readonly string IFFreqStart = "IFFreqStart";
    public static readonly string IFFreqStop = "IFFreqStop";
    public static readonly string IFFixedFreqAmplifier = "IFFixedFreqAmplifier";
    public static readonly string IFFixedFreqUpConv = "IFFixedFreqUpConv";
    public static readonly string IFFixedFreqDownConv = "IFFixedFreqDownConv";
    public static readonly string IFFixedFreqSystDownConv = "IFFixedFreqSystDownConv";
    public static readonly string IFCenterFreq = "IFCenterFreq";
    /// <summary>
    /// These mode values are spaced ("Loss Before DUT Mode"), unlike the BWCC_ mode keys above,
    /// whose values are written without spaces.
    /// </summary>
    public static readonly string LossBeforeDUTMode = "Loss Before DUT Mode";
    public static readonly string LossAfterDUTMode = "Loss After DUT Mode";
    public static readonly string PreampMaxFreq = "PreampMaxFreq";
    /// <summary>
    /// The global:: qualifier makes BriroDor resolve from the root namespace rather than relative
    /// to the enclosing BriroDor.Measurements.NoiseFigure. The value is read once, when this
    /// class's static fields are initialized.
    /// </summary>
    public static readonly string NFSysLOFreqMode = global::BriroDor.Names.NFSysLOFreqMode;
    #endregion
  }
}
