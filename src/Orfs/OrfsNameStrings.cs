/*
 * Gathers the string keys for one measurement area as public const string fields in one class, so
 * other code can name a parameter, result, dependency entry, display setting or command node by an
 * identifier the compiler checks, not by a typed literal. Most values repeat their identifier
 * exactly. A few add a prefix, spell a word out or hold display text with spaces, so the
 * identifier and its string cannot always stand in for each other. The class holds no state and no
 * methods. Because these are const, C# copies each value into every assembly that reads it at
 * compile time, so a changed value only takes effect in callers that are rebuilt.
 */
namespace BriroDor.Measurements.Orfs
{
    /// <summary>
    /// Holds only constants and no instance members. C# does not allow a const to be reached
    /// through an instance, so callers always write the type name, as in OrfsNameStrings.ViewSpan.
    /// </summary>
    public class OrfsNameStrings
    {
        // Parameters from UI (Measurement)
        public const string ModOffsetFrequency = "ModOffsetFrequency";
        /// <summary>
        /// Keys with the Mod and Trans prefixes run in parallel sets, such as ModOffsetRbw beside
        /// TransOffsetRbw here and the Custom lists further down. Keeping a new key's counterpart
        /// in step keeps the two sets the same shape.
        /// </summary>
        public const string ModOffsetRbw = "ModOffsetRbw";
        /// <summary>
        /// ModCarrRbw and ModCarrierRbw, further down, differ only in how Carrier is spelled. They
        /// are two separate keys, and a value stored under one is never found under the other.
        /// </summary>
        public const string ModCarrRbw = "ModCarrRbw";
        public const string ModUpperCarrRbw = "ModUpperCarrRbw";
        public const string IsCarrRbwDifferent = "IsCarrRbwDifferent";
        public const string ModOffsetRbwTarget = "ModOffsetRbwTarget";
        public const string ModOffsetState = "ModOffsetState";
        /// <summary>
        /// The exception keys come in lower and upper pairs. The plain Is and Mode keys sit beside
        /// Upper versions with the same stem.
        /// </summary>
        public const string IsModOffsetException = "IsModOffsetException";
        public const string IsModOffsetUpperException = "IsModOffsetUpperException";
        public const string ModOffsetExceptionMode = "ModOffsetExceptionMode";
        public const string ModOffsetUpperExceptionMode = "ModOffsetUpperExceptionMode";
        public const string TransOffsetFrequency = "TransOffsetFrequency";
        public const string TransOffsetRbw = "TransOffsetRbw";
        public const string TransOffsetState = "TransOffsetState";
        public const string TransCaptureTime = "TransCaptureTime";
        public const string RefCarrierFreqArray = "RefCarrierFreqArray";
        public const string VirtualSpan = "VirtualSpan";
        /// <summary>
        /// InterModFreqArray and InterModFreqList are distinct strings. The Array and List suffixes
        /// here, and in the Custom keys below, name separate entries, not two spellings of one.
        /// </summary>
        public const string InterModFreqArray = "InterModFreqArray";
        public const string InterModFreqList = "InterModFreqList";
        public const string InterMod3rdOrderFreqArray = "InterMod3rdOrderFreqArray";
        public const string InterMod5thOrderFreqArray = "InterMod5thOrderFreqArray";
        /// <summary>
        /// Eight exception keys follow: lower and upper frequency arrays and band mode arrays, then
        /// a ForAdaptive copy of each of the four. Each has its own string.
        /// </summary>
        public const string ExceptionLowerFreqArray = "ExceptionLowerFreqArray";
        public const string ExceptionUpperFreqArray = "ExceptionUpperFreqArray";
        public const string ExceptionLowerFreqBandModeArray = "ExceptionLowerFreqBandModeArray";
        public const string ExceptionUpperFreqBandModeArray = "ExceptionUpperFreqBandModeArray";
        public const string ExceptionLowerFreqArrayForAdaptive = "ExceptionLowerFreqArrayForAdaptive";
        public const string ExceptionUpperFreqArrayForAdaptive = "ExceptionUpperFreqArrayForAdaptive";
        public const string ExceptionLowerFreqBandModeArrayForAdaptive = "ExceptionLowerFreqBandModeArrayForAdaptive";
        public const string ExceptionUpperFreqBandModeArrayForAdaptive = "ExceptionUpperFreqBandModeArrayForAdaptive";
        public const string SpecialStandardOffsetArray = "SpecialStandardOffsetArray";

        // Parameters from Radio
        public const string ViewCenterFreq = "ViewCenterFreq";
        /// <summary>
        /// ViewSpan is a different key from VirtualSpan above, although both end in Span.
        /// </summary>
        public const string ViewSpan = "ViewSpan";
        public const string CenterFrequencyOffset = "CenterFrequencyOffset";
        public const string OffsetFreqFromRef = "OffsetFreqFromRef";
        public const string ActualRefCarrFrequency = "ActualRefCarrFrequency";
        /// <summary>
        /// Each actual reference carrier key, for the plain and the Trans side, has an
        /// IsActual...Valid companion with the same stem.
        /// </summary>
        public const string ActualRefCarrier = "ActualRefCarrier";
        public const string IsActualRefCarrierValid = "IsActualRefCarrierValid";
        public const string ActualTransRefCarrFrequency = "ActualTransRefCarrFrequency";
        public const string ActualTransRefCarrier = "ActualTransRefCarrier";
        public const string IsActualTransRefCarrierValid = "IsActualTransRefCarrierValid";
        public const string ModCarrRbwForSingleOffset = "ModCarrRbwForSingleOffset";
        public const string TransCarrRbwForSingleOffset = "TransCarrRbwForSingleOffset";
        /// <summary>
        /// The averaging keys repeat the Orfs prefix inside both the identifier and the value.
        /// </summary>
        public const string OrfsAverageState = "OrfsAverageState";
        public const string OrfsAverageNumber = "OrfsAverageNumber";
        public const string OrfsAverageCounter = "OrfsAverageCounter";
        public const string OrfsAveragePercentage = "OrfsAveragePercentage";

        // MeasMode Global variable
        public const string MeasType = "MeasType";
        public const string MeasMethod = "MeasMethod";
        public const string ModulationMethod = "ModulationMethod";
        public const string MultiOffsetFreqList = "MultiOffsetFreqList";
        public const string SingleOffsetFreq = "SingleOffsetFreq";
        public const string WidebandNoise = "WidebandNoise";
        public const string FastAverage = "FastAverage";
        public const string FastPeakDet = "FastPeakDet";
        /// <summary>
        /// ModCarrierRbw and ModCarrierRbwAuto form a value and Auto pair. The same Auto suffix
        /// pattern recurs for ModRefPower, TransRefPower, ResBw, VideoBw, VbwRbwRatio and
        /// VbwAvgType.
        /// </summary>
        public const string ModCarrierRbw = "ModCarrierRbw";
        public const string ModCarrierRbwAuto = "ModCarrierRbwAuto";
        public const string ModCloseOffsetRbw = "ModCloseOffsetRbw";
        public const string ModFarOffsetRbw = "ModFarOffsetRbw";
        public const string ModFar2OffsetRbw = "ModFar2OffsetRbw";
        public const string TransCarrierRbw = "TransCarrierRbw";
        public const string TransCloseOffsetRbw = "TransCloseOffsetRbw";
        public const string TransFarOffsetRbw = "TransFarOffsetRbw";
        public const string BandExtensionForMC = "BandExtensionForMC";
        /// <summary>
        /// PowRefCarrierType and TransRefPowerType are separate keys.
        /// </summary>
        public const string PowRefCarrierType = "PowRefCarrierType";
        public const string ModRefPower = "ModRefPower";
        public const string ModRefPowerAuto = "ModRefPowerAuto";
        public const string TransRefPower = "TransRefPower";
        public const string TransRefPowerAuto = "TransRefPowerAuto";
        public const string TransRefPowerType = "TransRefPowerType";
        /// <summary>
        /// The limit exception keys are three distinct strings with no shared prefix beyond the
        /// words in their names.
        /// </summary>
        public const string MultiCarrierLimitException = "MultiCarrierLimitException";
        public const string TestLimitExceptionType = "TestLimitExceptionType";
        public const string MultiCarrierLimitExceptionCutOff = "MultiCarrierLimitExceptionCutOff";
        public const string OrderOfIntermodProducts = "OrderOfIntermodProducts";
        public const string NonContiguousRegion = "NonContiguousRegion";
        public const string OrfsPhaseNoiseOptimization = "OrfsPhaseNoiseOptimization";
        public const string CustomExceptionOffsetFreq = "CustomExceptionOffsetFreq";
        public const string CustomExceptionBandList = "CustomExceptionBandList";
        public const string LimitedCustomOffsetList = "LimitedCustomOffsetList";
        public const string ExceptionBandCounter = "ExceptionBandCounter";
        public const string CarrPowerArray = "CarrPowerArray";
        public const string ModCarrRefPowerArray = "ModCarrRefPowerArray";
        /// <summary>
        /// The 100k and 300k arrays sit beside the plain ModCarrRefPowerArray as separate keys. The
        /// Swept reference power keys in the modulation section follow the same three-way split.
        /// </summary>
        public const string ModCarrRefPowerFor100kRbwArray = "ModCarrRefPowerFor100kRbwArray";
        public const string ModCarrRefPowerFor300kRbwArray = "ModCarrRefPowerFor300kRbwArray";
        public const string TransCarrRefPowerArray = "TransCarrRefPowerArray";
        public const string ModCarrRefPowerMax = "ModCarrRefPowerMax";
        public const string TransCarrRefPowerMax = "TransCarrRefPowerMax";
        /// <summary>
        /// CustomModIndex and CustomTransIndex are the only index keys in the Custom block. The
        /// single-value Custom keys follow them, four for each family.
        /// </summary>
        public const string CustomModIndex = "CustomModIndex";
        public const string CustomTransIndex = "CustomTransIndex";
        public const string CustomModOffsetFreq = "CustomModOffsetFreq";
        public const string CustomModResBw = "CustomModResBw";
        public const string CustomModRelLimit = "CustomModRelLimit";
        public const string CustomModAbsLimit = "CustomModAbsLimit";
        public const string CustomTransOffsetFreq = "CustomTransOffsetFreq";
        public const string CustomTransResBw = "CustomTransResBw";
        public const string CustomTransRelLimit = "CustomTransRelLimit";
        public const string CustomTransAbsLimit = "CustomTransAbsLimit";
        /// <summary>
        /// Each Custom family has six List keys and six Array keys in the same order: Freq, State,
        /// ResBw, RelLim, AbsLim, Apply. The Array values spell ResBW with a capital W where the
        /// List values use ResBw, and C# string equality is case sensitive, so the two cannot be
        /// matched by changing the suffix alone.
        /// </summary>
        public const string CustomModFreqList = "CustomModFreqList";
        public const string CustomModStateList = "CustomModStateList";
        public const string CustomModResBwList = "CustomModResBwList";
        public const string CustomModRelLimList = "CustomModRelLimList";
        public const string CustomModAbsLimList = "CustomModAbsLimList";
        public const string CustomModApplyList = "CustomModApplyList";
        /// <summary>
        /// The Array form of each Custom key is a separate string from its List form above. A key
        /// stored as CustomModFreqList is not reached by CustomModFreqArray.
        /// </summary>
        public const string CustomModFreqArray = "CustomModFreqArray";
        public const string CustomModStateArray = "CustomModStateArray";
        public const string CustomModResBWArray = "CustomModResBWArray";
        public const string CustomModRelLimArray = "CustomModRelLimArray";
        public const string CustomModAbsLimArray = "CustomModAbsLimArray";
        public const string CustomModApplyArray = "CustomModApplyArray";
        /// <summary>
        /// The Trans block repeats the Mod block's six List keys and six Array keys, with Trans in
        /// place of Mod.
        /// </summary>
        public const string CustomTransFreqList = "CustomTransFreqList";
        public const string CustomTransStateList = "CustomTransStateList";
        public const string CustomTransResBwList = "CustomTransResBwList";
        public const string CustomTransRelLimList = "CustomTransRelLimList";
        public const string CustomTransAbsLimList = "CustomTransAbsLimList";
        public const string CustomTransApplyList = "CustomTransApplyList";
        public const string CustomTransFreqArray = "CustomTransFreqArray";
        public const string CustomTransStateArray = "CustomTransStateArray";
        public const string CustomTransResBWArray = "CustomTransResBWArray";
        public const string CustomTransRelLimArray = "CustomTransRelLimArray";
        public const string CustomTransAbsLimArray = "CustomTransAbsLimArray";
        public const string CustomTransApplyArray = "CustomTransApplyArray";
        public const string RefPowerAveraqge = "RefPowerAveraqge";
        public const string RefPowerAverageState = "RefPowerAverageState";
        public const string ModAverageMethod = "ModAverageMethod";
        /// <summary>
        /// The two log average method keys differ only in their Bts and Ms endings, which use mixed
        /// case, not the upper-case _BTS and _MS suffixes of the dependency keys further down.
        /// </summary>
        public const string ModAvgMethodTypeLogBts = "ModAvgMethodTypeLogBts";
        public const string ModAvgMethodTypeLogMs = "ModAvgMethodTypeLogMs";
        public const string TransAverageMethod = "TransAverageMethod";
        public const string T0Detect = "T0Detect";
        public const string MinFreqUsingDtd = "MinFreqUsingDtd";
        /// <summary>
        /// These four values are option text, not key names. Abs AND Rel and Abs OR Rel contain
        /// spaces and upper-case AND and OR, and an exact comparison has to keep them as written.
        /// </summary>
        public const string Absolute = "Absolute";
        public const string Relative = "Relative";
        public const string AbsANDRel = "Abs AND Rel";
        public const string AbsORRel = "Abs OR Rel";
        /// <summary>
        /// The axis keys come in RfEnv and Spectrum versions for each X setting: reference value,
        /// scale per division, reference position and auto scale.
        /// </summary>
        public const string ViewSelection = "ViewSelection";// for RfEnvelope
        public const string ViewNumSelection = "ViewNumSelection";
        public const string YAmplitudeUnit = "YAmplitudeUnit";
        public const string XRefValueRfEnv = "XRefValueRfEnv";// for RfEnvelope
        public const string XRefValueSpectrum = "XRefValueSpectrum";
        public const string XScalePerDivRfEnv = "XScalePerDivRfEnv";// for RfEnvelope
        public const string XScalePerDivSpectrum = "XScalePerDivSpectrum";
        public const string XRefPosRfEnv = "XRefPosRfEnv";// for RfEnvelope
        public const string XRefPosSpectrum = "XRefPosSpectrum";
        public const string XAutoScaleRfEnv = "XAutoScaleRfEnv";// for RfEnvelope
        public const string XAutoScaleSpectrum = "XAutoScaleSpectrum";
        /// <summary>
        /// On the Y side, the RfEnv set has all four settings, while the Spectrum set shown here
        /// has only the auto scale key.
        /// </summary>
        public const string YRefValueRfEnv = "YRefValueRfEnv";// for RfEnvelope
        public const string YScalePerDivRfEnv = "YScalePerDivRfEnv";// for RfEnvelope
        public const string YRefPosRfEnv = "YRefPosRfEnv";// for RfEnvelope
        public const string YAutoScaleRfEnv = "YAutoScaleRfEnv";// for RfEnvelope
        public const string YAutoScaleSpectrum = "YAutoScaleSpectrum";
        public const string ResBwAuto = "ResBwAuto";
        public const string VideoBwAuto = "VideoBwAuto";
        public const string VbwRbwRatio = "VbwRbwRatio";
        public const string VbwRbwRatioAuto = "VbwRbwRatioAuto";
        /// <summary>
        /// The two ratio values are display text with a slash, a colon and a space, such as VBW/RBW
        /// Ratio: 1. VbwRbwRatio and VbwRbwRatioAuto above are plain keys.
        /// </summary>
        public const string VbwRbwRatio1 = "VBW/RBW Ratio: 1";
        public const string VbwRbwRatio3 = "VBW/RBW Ratio: 3";
        /// <summary>
        /// The value ends in Mode while the identifier ends in Mod. Code that builds the key from
        /// the identifier text, not from this constant, gets a different string.
        /// </summary>
        public const string PassFailStatusMod = "PassFailStatusMode";
        public const string PassFailStatusTrans = "PassFailStatusTrans";
        public const string PassFailSCPI = "PassFailSCPI";
        public const string PassFailTotal = "PassFailTotal";
        public const string NumModOffsets =  "NumModOffsets";
        public const string NumTransOffsets =  "NumTransOffsets";
        /// <summary>
        /// Five column header keys numbered 1 through 5, each a distinct string.
        /// </summary>
        public const string ColumnHeader1 = "ColumnHeader1";
        public const string ColumnHeader2 = "ColumnHeader2";
        public const string ColumnHeader3 = "ColumnHeader3";
        public const string ColumnHeader4 = "ColumnHeader4";
        public const string ColumnHeader5 = "ColumnHeader5";
        /// <summary>
        /// These keys are named as readiness and update flags: result data, partial update, X and Y
        /// reference update, and display update.
        /// </summary>
        public const string ResultDataReady = "ResultDataReady";
        public const string PartialUpdateNeeded = "PartialUpdateNeeded";
        public const string XRefUpdateNeeded = "XRefUpdateNeeded";//for RfEnvelope
        public const string YRefUpdateNeeded = "YRefUpdateNeeded";
        public const string NeedDisplayUpdate = "NeedDisplayUpdate";
        public const string DtdSweptPoints = "DtdSweptPoints";
        public const string VbwAvgType = "VbwAvgType";
        public const string VbwAvgTypeAuto = "VbwAvgTypeAuto";
        public const string SweptStartFrequency = "SweptStartFrequency";
        public const string TraceArray = "TraceArray";
        public const string TransmitPowerResult = "TransmitPowerResult";
        public const string TxPowerForPcl = "TxPowerForPcl";
        /// <summary>
        /// Multi-offset results for the Mod family come in lower and upper sides. Each side has
        /// five keys: Rel, Abs, Delta, IsAbsApplied and IsRelApplied, ten in all.
        /// </summary>
        public const string MultiOffsetModLowerRelResults = "MultiOffsetModLowerRelResults";
        public const string MultiOffsetModLowerAbsResults = "MultiOffsetModLowerAbsResults";
        public const string MultiOffsetModLowerDeltaResults = "MultiOffsetModLowerDeltaResults";
        public const string MultiOffsetModLowerIsAbsAppliedResults = "MultiOffsetModLowerIsAbsAppliedResults";
        public const string MultiOffsetModLowerIsRelAppliedResults = "MultiOffsetModLowerIsRelAppliedResults";
        public const string MultiOffsetModUpperRelResults = "MultiOffsetModUpperRelResults";
        public const string MultiOffsetModUpperAbsResults = "MultiOffsetModUpperAbsResults";
        public const string MultiOffsetModUpperDeltaResults = "MultiOffsetModUpperDeltaResults";
        public const string MultiOffsetModUpperIsAbsAppliedResults = "MultiOffsetModUpperIsAbsAppliedResults";
        public const string MultiOffsetModUpperIsRelAppliedResults = "MultiOffsetModUpperIsRelAppliedResults";
        /// <summary>
        /// The Mod family has four limit keys: plain Rel and Abs, plus Lower Rel and Lower Abs.
        /// </summary>
        public const string MultiOffsetModRelLimits = "MultiOffsetModRelLimits";
        public const string MultiOffsetModAbsLimits = "MultiOffsetModAbsLimits";
        public const string MultiOffsetModLowerRelLimits = "MultiOffsetModLowerRelLimits";
        public const string MultiOffsetModLowerAbsLimits = "MultiOffsetModLowerAbsLimits";
        /// <summary>
        /// The Trans family mirrors the Mod result layout with five keys per side. Its limits have
        /// only the plain Rel and Abs keys, two against Mod's four.
        /// </summary>
        public const string MultiOffsetTransLowerRelResults = "MultiOffsetTransLowerRelResults";
        public const string MultiOffsetTransLowerAbsResults = "MultiOffsetTransLowerAbsResults";
        public const string MultiOffsetTransLowerDeltaResults = "MultiOffsetTransLowerDeltaResults";
        public const string MultiOffsetTransLowerIsAbsAppliedResults = "MultiOffsetTransLowerIsAbsAppliedResults";
        public const string MultiOffsetTransLowerIsRelAppliedResults = "MultiOffsetTransLowerIsRelAppliedResults";
        public const string MultiOffsetTransUpperRelResults = "MultiOffsetTransUpperRelResults";
        public const string MultiOffsetTransUpperAbsResults = "MultiOffsetTransUpperAbsResults";
        public const string MultiOffsetTransUpperDeltaResults = "MultiOffsetTransUpperDeltaResults";
        public const string MultiOffsetTransUpperIsAbsAppliedResults = "MultiOffsetTransUpperIsAbsAppliedResults";
        public const string MultiOffsetTransUpperIsRelAppliedResults = "MultiOffsetTransUpperIsRelAppliedResults";
        public const string MultiOffsetTransRelLimits = "MultiOffsetTransRelLimits";
        public const string MultiOffsetTransAbsLimits = "MultiOffsetTransAbsLimits";
        /// <summary>
        /// SingleOffsetResults is a single key, unlike the per-side multi-offset result keys above.
        /// </summary>
        public const string SingleOffsetResults = "SingleOffsetResults";
        //Sweep time use for spectrum
        public const string ActualSweepTime = "ActualSweepTime";

        //***** Modulation Section *****
        public const string ModulationSection = "ModulationSection";
        /// <summary>
        /// The single offset keys cover reference power, an exception flag and an exception mode,
        /// mirroring the IsModOffsetException and ModOffsetExceptionMode pair near the top.
        /// </summary>
        public const string SingleOffsetReferencePower = "SingleOffsetReferencePower";
        public const string SingleOffsetIsException = "SingleOffsetIsException";
        public const string SingleOffsetExceptionMode = "SingleOffsetExceptionMode";
        public const string SweptReferencePower = "SweptReferencePower";
        /// <summary>
        /// The Swept reference power array and its 100k and 300k versions line up with
        /// ModCarrRefPowerArray and its two RBW versions. They remain separate keys.
        /// </summary>
        public const string SweptReferencePowerArray = "SweptReferencePowerArray";
        public const string SweptReferencePowerFor100kRbwArray = "SweptReferencePowerFor100kRbwArray";
        public const string SweptReferencePowerFor300kRbwArray = "SweptReferencePowerFor300kRbwArray";
        public const string SweptPeakPower = "SweptPeakPower";
        /// <summary>
        /// The Worst keys give the worst-case point in several forms: absolute frequency, offset
        /// frequency, power, power against the limit and against the reference, plus carrier RBW
        /// and power at that point.
        /// </summary>
        public const string WorstFrequency = "WorstFrequency";
        public const string WorstOffsetFrequency = "WorstOffsetFrequency";
        public const string WorstPower = "WorstPower";
        public const string WorstPowerRelativeToLimit = "WorstPowerRelativeToLimit";
        public const string WorstPowerRelativeToReference = "WorstPowerRelativeToReference";
        public const string CarrRbwForWorst = "CarrRbwForWorst";
        public const string CarrPwrForWorst = "CarrPwrForWorst";
        /// <summary>
        /// Exception points are kept per side. Lower and upper each have a count key, a start
        /// point, a stop point and a mode list, in the same order.
        /// </summary>
        public const string NumOfLowerExceptionPoints = "NumOfLowerExceptionPoints";
        public const string ExceptionLowerStartPoint = "ExceptionLowerStartPoint";
        public const string ExceptionLowerStopPoint = "ExceptionLowerStopPoint";
        public const string ExceptionLowerPointModeList = "ExceptionLowerPointModeList";
        public const string NumOfUpperExceptionPoints = "NumOfUpperExceptionPoints";
        public const string ExceptionUpperStartPoint = "ExceptionUpperStartPoint";
        public const string ExceptionUpperStopPoint = "ExceptionUpperStopPoint";
        public const string ExceptionUpperPointModeList = "ExceptionUpperPointModeList";
        public const string NumOfExceptionPointsForAdaptive = "NumOfExceptionPointsForAdaptive";
        public const string NumOfNonExceptionPointsForAdaptive = "NumOfIm3RdOrderPointsForAdaptive";
        /// <summary>
        /// DeltaBeforeList and DeltaAfterList are a pair of list keys with no side suffix.
        /// </summary>
        public const string DeltaBeforeList = "DeltaBeforeList";
        public const string DeltaAfterList = "DeltaAfterList";
        public const string LimitTestResultsForAdaptive = "LimitTestResultsForAdaptive";

        // For MC Orfs
        public const string BandAbsCenterFreq = "BandAbsCenterFreq";
        /// <summary>
        /// Four band keys: absolute center, offset center, exception type and an inner-array flag.
        /// </summary>
        public const string BandOfstCenterFreq = "BandOfstCenterFreq";
        public const string BandExceptionType = "BandExceptionType";
        public const string IsInnerArray = "IsInnerArray";

        // For calculation sweep start/stop frequency
        public const string RefCarrCenterFreq = "RefCarrCenterFreq";
        /// <summary>
        /// Keys for working out sweep start and stop frequencies, per the group heading above.
        /// </summary>
        public const string EnforceAutoAtten = "EnforceAutoAtten";
        public const string MaxSpanUpperSide = "MaxSpanUpperSide";

        /// <summary>
        /// Offset span arrays are split by the BTS and MS suffix, each in a plain form and a
        /// WithMeasBw form.
        /// </summary>
        public const string OffsetSpanArrayBTS = "OffsetSpanArrayBTS";
        public const string OffsetSpanArrayMS = "OffsetSpanArrayMS";

        public const string OffsetSpanWithMeasBwArrayBTS = "OffsetSpanWithMeasBwArrayBTS";
        public const string OffsetSpanWithMeasBwArrayMS = "OffsetSpanWithMeasBwArrayMS";

        /// <summary>
        /// The maximum active stop frequency is kept separately for the lower and the upper side.
        /// </summary>
        public const string MaxActiveStopFreqInLowerSide = "MaxActiveStopFreqInLowerSide";
        public const string MaxActiveStopFreqInUpperSide = "MaxActiveStopFreqInUpperSide";

        // Gating for ORFS
        public const string GateDelay = "OrfsGateDelay";
        /// <summary>
        /// The gate values add an Orfs prefix that the identifiers leave out, so
        /// OrfsNameStrings.GateDelay holds OrfsGateDelay. Writing the bare identifier text as a
        /// literal would not match.
        /// </summary>
        public const string GateLength = "OrfsGateLength";
        public const string GateSource = "OrfsGateSource";
        public const string GateControl = "OrfsGateControl";
        public const string GatePolarity = "OrfsGatePolarity";

        // UI strings
        public const string GateDelayReferenceUI = "GateDelayReferenceUI";
        /// <summary>
        /// The two UI keys end in UI in both the identifier and the value.
        /// </summary>
        public const string GateMinFastUI = "GateMinFastUI";

        /// <summary>
        /// These values are display text with spaces. The Ref forms and the plain forms are
        /// separate strings, so Total Power Ref and Total Power never compare equal.
        /// </summary>
        public const string TotalPowerRef = "Total Power Ref";
        public const string PSDRef = "PSD Ref";
        public const string SpectrumPeakRef = "Spectrum Peak Ref";
        /// <summary>
        /// There are two distinct peak reference strings, Spectrum Peak Ref and the shorter
        /// Spectrum Pk Ref. A comparison against one does not match the other.
        /// </summary>
        public const string SpectrumPkRef = "Spectrum Pk Ref";
        public const string TotalPower = "Total Power";
        public const string PSD = "PSD";
        public const string SpectrumPeak = "Spectrum Peak";
        /// <summary>
        /// Ref is the bare word, the shortest of the reference texts above. Its own comment marks
        /// it for back-end use.
        /// </summary>
        public const string Ref = "Ref"; // for BackEnd

        /// <summary>
        /// ActualMCBtsClass stands alone between the UI strings and the dependency keys.
        /// </summary>
        public const string ActualMCBtsClass = "ActualMCBtsClass";

        // Dependency info
        public const string SweptResBwDepInfo = "SweptResBwDepInfo";
        /// <summary>
        /// Most dependency keys append DepInfo to a stem used elsewhere in this class, as
        /// SweptResBwDepInfo and SweptResBwAutoDepInfo do here for a value and its Auto flag.
        /// </summary>
        public const string SweptResBwAutoDepInfo = "SweptResBwAutoDepInfo";
        public const string SweptVideoBwDepInfo = "SweptVideoBwDepInfo";
        public const string SweptVideoBwAutoDepInfo = "SweptVideoBwAutoDepInfo";
        public const string SweptVbwRbwRatioDepInfo = "SweptVbwRbwRatioDepInfo";
        public const string SweptVbwRbwRatioAutoDepInfo = "SweptVbwRbwRatioAutoDepInfo";
        public const string SweptDetectorDepInfo = "SweptDetectorDepInfo";
        public const string SweptSpanDepInfo = "SweptSpanDepInfo";
        public const string VirtualSpanDepInfo = "VirtualSpanDepInfo";
        public const string SelectModulationMethodDepInfo = "SelectModulationMethodDepInfo";

        /// <summary>
        /// The Spectrum X axis dependency keys cover auto scaling, scale per division, reference
        /// value and reference position.
        /// </summary>
        public const string SpectrumXAutoScalingDepInfo = "SpectrumXAutoScalingDepInfo";
        public const string SpectrumXScaleperDivDepInfo = "SpectrumXScaleperDivDepInfo";
        public const string SpectrumXRefValueDepInfo = "SpectrumXRefValueDepInfo";
        public const string SpectrumXRefPositionDepInfo = "SpectrumXRefPositionDepInfo";

        /// <summary>
        /// The SingleOffset X axis keys repeat the Spectrum set with SingleOffset in place of
        /// Spectrum.
        /// </summary>
        public const string SingleOffsetXAutoScalingDepInfo = "SingleOffsetXAutoScalingDepInfo";
        public const string SingleOffsetXScaleperDivDepInfo = "SingleOffsetXScaleperDivDepInfo";
        public const string SingleOffsetXRefValueDepInfo = "SingleOffsetXRefValueDepInfo";
        public const string SingleOffsetXRefPositionDepInfo = "SingleOffsetXRefPositionDepInfo";

        /// <summary>
        /// The Y axis sets add a fifth key, TraceUpdated, to the four axis settings. This holds for
        /// both Spectrum and SingleOffset.
        /// </summary>
        public const string SpectrumYAutoScalingDepInfo = "SpectrumYAutoScalingDepInfo";
        public const string SpectrumYScaleperDivDepInfo = "SpectrumYScaleperDivDepInfo";
        public const string SpectrumYRefValueDepInfo = "SpectrumYRefValueDepInfo";
        public const string SpectrumYRefPositionDepInfo = "SpectrumYRefPositionDepInfo";
        public const string SpectrumTraceUpdatedDepInfo = "SpectrumTraceUpdatedDepInfo";

        public const string SingleOffsetYAutoScalingDepInfo = "SingleOffsetYAutoScalingDepInfo";
        public const string SingleOffsetYScaleperDivDepInfo = "SingleOffsetYScaleperDivDepInfo";
        public const string SingleOffsetYRefValueDepInfo = "SingleOffsetYRefValueDepInfo";
        public const string SingleOffsetYRefPositionDepInfo = "SingleOffsetYRefPositionDepInfo";
        public const string SingleOffsetTraceUpdatedDepInfo = "SingleOffsetTraceUpdatedDepInfo";

        /// <summary>
        /// SingleOffsetMeasTypeDepInfo is a separate key from MeasTypeDepInfo below.
        /// </summary>
        public const string SingleOffsetMeasTypeDepInfo = "SingleOffsetMeasTypeDepInfo";

        public const string SweptWidebandNoiseDepInfo = "SweptWidebandNoiseDepInfo";
        public const string AverageBurstsDepInfo = "AverageBurstsDepInfo";
        public const string AverageStateDepInfo = "AverageStateDepInfo";
        /// <summary>
        /// Many keys from here on pair with a parameter key above by adding DepInfo. For example,
        /// MeasTypeDepInfo goes with MeasType and FastAverageDepInfo with FastAverage.
        /// </summary>
        public const string MeasTypeDepInfo = "MeasTypeDepInfo";
        public const string MeasMethodDepInfo = "MeasMethodDepInfo";
        public const string MultiOffsetFreqListDepInfo = "MultiOffsetFreqListDepInfo));";
        public const string SingleOffsetFreqDepInfo = "SingleOffsetFreqDepInfo";
        /// <summary>
        /// WideBandNoiseDepInfo spells Band with a capital B, while SweptWidebandNoiseDepInfo and
        /// WidebandNoise use a lower-case b. They are different strings.
        /// </summary>
        public const string WideBandNoiseDepInfo = "WideBandNoiseDepInfo";
        public const string FastAverageDepInfo = "FastAverageDepInfo";
        public const string FastPeakDetDepInfo = "FastPeakDetDepInfo";
        public const string PowRefCarrTypeDepInfo = "PowRefCarrTypeDepInfo";
        public const string ModCarrierRbwDepInfo = "ModCarrierRbwDepInfo";
        public const string ModCarrierRbwAutoDepInfo = "ModCarrierRbwAutoDepInfo";
        public const string ModCloseOffsetRbwInfo = "ModCloseOffsetRbwInfo";
        public const string ModFarOffsetRbwDepInfo = "ModFarOffsetRbwDepInfo";
        public const string ModFar2OffsetRbwDepInfo = "ModFar2OffsetRbwDepInfo";
        public const string TransCarrierRbwDepInfo = "TransCarrierRbwDepInfo";
        public const string TransCloseOffsetRbwDepInfo = "TransCloseOffsetRbwDepInfo));";
        public const string TransFarOffsetRbwDepInfo = "TransFarOffsetRbwDepInfo";

        /// <summary>
        /// The Custom Mod dependency keys follow the six List keys in their order and add one for
        /// the frequency array, seven in all.
        /// </summary>
        public const string CustomModFreqListDepInfo = "CustomModFreqListDepInfo";
        public const string CustomModStateListDepInfo = "CustomModStateListDepInfo";
        public const string CustomModResBwListDepInfo = "CustomModResBwListDepInfo";
        public const string CustomModRelLimListDepInfo = "CustomModRelLimListDepInfo";
        public const string CustomModAbsLimListDepInfo = "CustomModAbsLimListDepInfo";
        public const string CustomModApplyListDepInfo = "CustomModApplyListDepInfo";
        public const string CustomModFreqArrayDepInfo = "CustomModFreqArrayDepInfo";

        /// <summary>
        /// The Custom Trans dependency keys cover the six List keys only.
        /// </summary>
        public const string CustomTransFreqListDepInfo = "CustomTransFreqListDepInfo";
        public const string CustomTransStateListDepInfo = "CustomTransStateListDepInfo";
        public const string CustomTransResBwListDepInfo = "CustomTransResBwListDepInfo";
        public const string CustomTransRelLimListDepInfo = "CustomTransRelLimListDepInfo";
        public const string CustomTransAbsLimListDepInfo = "CustomTransAbsLimListDepInfo";
        public const string CustomTransApplyListDepInfo = "CustomTransApplyListDepInfo";

        public const string RefPowerAverageDepInfo = "RefPowerAverageDepInfo";
        public const string RefPowerAverageStateDepInfo = "RefPowerAverageStateDepInfo;";
        public const string ModAverageMethodDepInfo = "ModAverageMethodDepInfo";
        public const string TransAverageMethodDepInfo = "TransAverageMethodDepInfo";
        public const string MinFreqUsingDtdDepInfo = "MinFreqUsingDtdDepInfo;";
        public const string TransCaptureTimeDepInfo = "TransCaptureTimeDepInfo;";
        public const string ModRefPowerDepInfo = "ModRefPowerDepInfo;";
        public const string ModRefPowerAutoDepInfo = "ModRefPowerAutoDepInfo;";
        public const string TransRefPowerDepInfo = "TransRefPowerDepInfo;";
        public const string TransRefPowerAutoDepInfo = "TransRefPowerAutoDepInfo;";
        public const string TransRefPowerTypeDepInfo = "TransRefPowerTypeDepInfo";

        /// <summary>
        /// ResBwDepInfo and ResBwAutoDepInfo are distinct from the Swept versions near the start of
        /// this group.
        /// </summary>
        public const string ResBwDepInfo = "ResBwDepInfo";
        public const string ResBwAutoDepInfo = "ResBwAutoDepInfo";
        public const string VideoBwsDepInfo = "VideoBwsDepInfo";
        public const string VideoBwAutoDepInfo = "VideoBwAutoDepInfo";
        public const string VbwAvgTypeDepInfo = "VbwAvgTypeDepInfo";
        public const string VbwAvgTypeAutoDepInfo = "VbwAvgTypeAutoDepInfo";
        /// <summary>
        /// The two log average method dependency keys pair with ModAvgMethodTypeLogBts and
        /// ModAvgMethodTypeLogMs above.
        /// </summary>
        public const string ModAvgMethodTypeLogBtsDepInfo = "ModAvgMethodTypeLogBtsDepInfo";
        public const string ModAvgMethodTypeLogMsDepInfo = "ModAvgMethodTypeLogMsDepInfo";

        // measurement specific mandatory (20040123 ) for snyc measurement
        public const string RadioDeviceDepInfo = "RadioDeviceDepInfo";
        /// <summary>
        /// The radio-level dependency keys cover frequency and span, attenuation, input range,
        /// preamp, external gain, reference oscillator, signal input, coupling and IF gain. Each is
        /// a single key with no side suffix.
        /// </summary>
        public const string CenterFrequencyDepInfo = "CenterFrequencyDepInfo";
        public const string CenterFreqOffsetDepInfo = "CenterFreqOffsetDepInfo";
        public const string SpanDepInfo = "SpanDepInfo";
        public const string DetectedTscDepInfo = "DetectedTscDepInfo";
        public const string MechAttenDepInfo = "MechAttenDepInfo";
        public const string MechAttenAutoDepInfo = "MechAttenAutoDepInfo";
        public const string ElecAttenOnDepInfo = "ElecAttenOnDepInfo";
        public const string ElecAttenAvailableDepInfo = "ElecAttenAvailableDepInfo";
        public const string ElecAttenDepInfo = "ElecAttenDepInfo";
        public const string ElecAttBypassDepInfo = "ElecAttBypassDepInfo";
        public const string RfInputRangeDepInfo = "RfInputRangeDepInfo";
        public const string InternalPreampDepInfo = "InternalPreampDepInfo";
        public const string InternalPreampBandDepInfo = "InternalPreampBandDepInfo";
        public const string PreselAdjustDepInfo = "PreselAdjustDepInfo";
        /// <summary>
        /// External gain has separate MS and BTS keys plus a selection key, written here with
        /// upper-case side letters inside the name.
        /// </summary>
        public const string ExtGainMSDepInfo = "ExtGainMSDepInfo";
        public const string ExtGainBTSDepInfo = "ExtGainBTSDepInfo";
        public const string ExtGainValueSelectionDepInfo = "ExtGainValueSelectionDepInfo";
        public const string RefOscSrcDepInfo = "RefOscSrcDepInfo";
        public const string RefFreqDepInfo = "RefFreqDepInfo";
        public const string SignalInputDepInfo = "SignalInputDepInfo";
        public const string InputCouplingDepInfo = "InputCouplingDepInfo";
        public const string IfGainAutoDepInfo = "IfGainAutoDepInfo";
        public const string IfGainStateDepInfo = "IfGainStateDepInfo";

        // MultiCalls************************ Don't change because of PickInstrument******* 
        public const string OffsetStartFreqDepInfo_BTS = "OffsetStartFreqDepInfo_BTS";
        /// <summary>
        /// Most keys in this block come as a _BTS and _MS pair. Many also have a ListParamArray
        /// form that the nearby comments tie to MC.
        /// </summary>
        public const string OffsetStartFreqDepInfo_MS = "OffsetStartFreqDepInfo_MS";
        //for MC
        public const string OffsetStartFreqListParamArrayDepInfo_BTS = "OffsetStartFreqListParamArrayDepInfo_BTS";
        /// <summary>
        /// The ListParamArray forms for start frequency keep the _BTS and _MS suffixes.
        /// </summary>
        public const string OffsetStartFreqListParamArrayDepInfo_MS = "OffsetStartFreqListParamArrayDepInfo_MS";

        /// <summary>
        /// The stop frequency values spell out Frequency where the identifiers say Freq, giving
        /// OffsetStopFrequencyDepInfo_BTS. The start frequency values keep Freq as in their
        /// identifiers.
        /// </summary>
        public const string OffsetStopFreqDepInfo_BTS = "OffsetStopFrequencyDepInfo_BTS";
        public const string OffsetStopFreqDepInfo_MS = "OffsetStopFrequencyDepInfo_MS";
        //for MC
        public const string OffsetStopFreqListParamArrayDepInfo_BTS = "OffsetStopFreqListParamArrayDepInfo_BTS";
        /// <summary>
        /// As with start frequency, the stop ListParamArray keys carry _BTS and _MS suffixes, and
        /// their values keep Freq.
        /// </summary>
        public const string OffsetStopFreqListParamArrayDepInfo_MS = "OffsetStopFreqListParamArrayDepInfo_MS";
        //1.W-LTE Dependency For AWS-3 add Offset Freq after offset setting Change
        public const string VariousSpanChangeDepInfo_BTS = "VariousSpanChangeDepInfo_BTS";
        /// <summary>
        /// The span change keys come as one _BTS and _MS pair.
        /// </summary>
        public const string VariousSpanChangeDepInfo_MS = "VariousSpanChangeDepInfo_MS";

        public const string OffsetStateDepInfo_BTS = "OffsetStateDepInfo_BTS";
        public const string OffsetStateDepInfo_MS = "OffsetStateDepInfo_MS";

        /// <summary>
        /// Offset state has a single ListParamArray key with no side suffix, unlike the start and
        /// stop frequency list keys above.
        /// </summary>
        public const string OffsetStateListParamArrayDepInfo = "OffsetStateListParamArrayDepInfo";

        public const string OffsetSideDepInfo_BTS = "OffsetSideDepInfo_BTS";
        public const string OffsetSideDepInfo_MS = "OffsetSideDepInfo_MS";
        /// <summary>
        /// Offset side also uses a single shared ListParamArray key, beside its _BTS and _MS pair.
        /// </summary>
        public const string OffsetSideListParamArrayDepInfo = "OffsetSideListParamArrayDepInfo";

        /// <summary>
        /// Resolution bandwidth, video bandwidth and their ratio each have a value key and an Auto
        /// key, and each of those comes in _BTS and _MS form. That gives four ListParamArray keys
        /// per setting.
        /// </summary>
        public const string OffsetResBwListParamArrayDepInfo_BTS = "OffsetResBwListParamArrayDepInfo_BTS";
        public const string OffsetResBwListParamArrayDepInfo_MS = "OffsetResBwListParamArrayDepInfo_MS";
        public const string OffsetResBwAutoListParamArrayDepInfo_BTS = "OffsetResBwAutoListParamArrayDepInfo_BTS";
        public const string OffsetResBwAutoListParamArrayDepInfo_MS = "OffsetResBwAutoListParamArrayDepInfo_MS";

        public const string OffsetVideoBwListParamArrayDepInfo_BTS = "OffsetVideoBwListParamArrayDepInfo_BTS";
        public const string OffsetVideoBwListParamArrayDepInfo_MS = "OffsetVideoBwListParamArrayDepInfo_MS";
        public const string OffsetVideoBwAutoListParamArrayDepInfo_BTS = "OffsetVideoBwAutoListParamArrayDepInfo_BTS";
        public const string OffsetVideoBwAutoListParamArrayDepInfo_MS = "OffsetVideoBwAutoListParamArrayDepInfo_MS";

        public const string OffsetVbwRbwRatioListParamArrayDepInfo_BTS = "OffsetVbwRbwRatioListParamArrayDepInfo_BTS";
        public const string OffsetVbwRbwRatioListParamArrayDepInfo_MS = "OffsetVbwRbwRatioListParamArrayDepInfo_MS";
        public const string OffsetVbwRbwRatioAutoListParamArrayDepInfo_BTS = "OffsetVbwRbwRatioAutoListParamArrayDepInfo_BTS";
        public const string OffsetVbwRbwRatioAutoListParamArrayDepInfo_MS = "OffsetVbwRbwRatioAutoListParamArrayDepInfo_MS";

        /// <summary>
        /// Measurement bandwidth follows the offset state pattern: a _BTS and _MS pair plus one
        /// shared ListParamArray key.
        /// </summary>
        public const string OffsetMeasBwDepInfo_BTS = "OffsetMeasBwDepInfo_BTS";
        public const string OffsetMeasBwDepInfo_MS = "OffsetMeasBwDepInfo_MS";
        public const string OffsetMeasBwListParamArrayDepInfo = "OffsetMeasBwListParamArrayDepInfo";

        /// <summary>
        /// The sweep keys mark the side with mixed-case Bts and Ms joined to RefCh or Offset. Sweep
        /// time, sweep time Auto and sweep points each have four such keys, twelve in all.
        /// </summary>
        public const string SweepTimeDepInfo_BtsRefCh = "SweepTimeDepInfo_BtsRefCh";
        public const string SweepTimeDepInfo_BtsOffset = "SweepTimeDepInfo_BtsOffset";
        public const string SweepTimeDepInfo_MsRefCh = "SweepTimeDepInfo_MsRefCh";
        public const string SweepTimeDepInfo_MsOffset = "SweepTimeDepInfo_MsOffset";
        public const string SweepTimeAutoDepInfo_BtsRefCh = "SweepTimeAutoDepInfo_BtsRefCh";
        public const string SweepTimeAutoDepInfo_BtsOffset = "SweepTimeAutoDepInfo_BtsOffset";
        public const string SweepTimeAutoDepInfo_MsRefCh = "SweepTimeAutoDepInfo_MsRefCh";
        public const string SweepTimeAutoDepInfo_MsOffset = "SweepTimeAutoDepInfo_MsOffset";
        public const string SweepPointsDepInfo_BtsRefCh = "SweepPointsDepInfo_BtsRefCh";
        public const string SweepPointsDepInfo_BtsOffset = "SweepPointsDepInfo_BtsOffset";
        public const string SweepPointsDepInfo_MsRefCh = "SweepPointsDepInfo_MsRefCh";
        public const string SweepPointsDepInfo_MsOffset = "SweepPointsDepInfo_MsOffset";

        /// <summary>
        /// Relative attenuation has a _BTS and _MS pair and one shared ListParamArray key.
        /// </summary>
        public const string OffsetRelativeAttenDepInfo_BTS = "OffsetRelativeAttenDepInfo_BTS";
        public const string OffsetRelativeAttenDepInfo_MS = "OffsetRelativeAttenDepInfo_MS";
        public const string OffsetRelativeAttenListParamArrayDepInfo = "OffsetRelativeAttenListParamArrayDepInfo";

        //new lines below for C9
        public const string OffsetSweepTimeListParamArrayDepInfo_BTS = "OffsetSweepTimeListParamArrayDepInfo_BTS";
        /// <summary>
        /// Sweep time list keys, with their Auto versions, come only in ListParamArray form with
        /// _BTS and _MS suffixes.
        /// </summary>
        public const string OffsetSweepTimeListParamArrayDepInfo_MS = "OffsetSweepTimeListParamArrayDepInfo_MS";
        public const string OffsetSweepTimeAutoListParamArrayDepInfo_BTS = "OffsetSweepTimeAutoListParamArrayDepInfo_BTS";
        public const string OffsetSweepTimeAutoListParamArrayDepInfo_MS = "OffsetSweepTimeAutoListParamArrayDepInfo_MS";

        /// <summary>
        /// Each limit setting has a _BTS key, an _MS key and one shared ListParamArray key. This
        /// holds for absolute and relative start, stop and coupling.
        /// </summary>
        public const string LimitAbsStartDepInfo_BTS = "LimitAbsStartDepInfo_BTS";
        public const string LimitAbsStartDepInfo_MS = "LimitAbsStartDepInfo_MS";
        public const string LimitAbsStartListParamArrayDepInfo = "LimitAbsStartListParamArrayDepInfo";

        public const string LimitAbsStopDepInfo_BTS = "LimitAbsStopDepInfo_BTS";
        public const string LimitAbsStopDepInfo_MS = "LimitAbsStopDepInfo_MS";
        public const string LimitAbsStopListParamArrayDepInfo = "LimitAbsStopListParamArrayDepInfo";

        public const string LimitAbsCouplingDepInfo_BTS = "LimitAbsCouplingDepInfo_BTS";
        public const string LimitAbsCouplingDepInfo_MS = "LimitAbsCouplingDepInfo_MS";
        public const string LimitAbsCouplingListParamArrayDepInfo = "LimitAbsCouplingListParamArrayDepInfo";

        /// <summary>
        /// The relative limit keys mirror the absolute ones above, with Rel in place of Abs.
        /// </summary>
        public const string LimitRelStartDepInfo_BTS = "LimitRelStartDepInfo_BTS";
        public const string LimitRelStartDepInfo_MS = "LimitRelStartDepInfo_MS";
        public const string LimitRelStartListParamArrayDepInfo = "LimitRelStartListParamArrayDepInfo";

        public const string LimitRelStopDepInfo_BTS = "LimitRelStopDepInfo_BTS";
        public const string LimitRelStopDepInfo_MS = "LimitRelStopDepInfo_MS";
        public const string LimitRelStopListParamArrayDepInfo = "LimitRelStopListParamArrayDepInfo";

        public const string LimitRelCouplingDepInfo_BTS = "LimitRelCouplingDepInfo_BTS";
        public const string LimitRelCouplingDepInfo_MS = "LimitRelCouplingDepInfo_MS";
        public const string LimitRelCouplingListParamArrayDepInfo = "LimitRelCouplingListParamArrayDepInfo";

        /// <summary>
        /// The fail mask keys use an Array stem, LimitFailMaskArray, for the side keys. The shared
        /// key is LimitFailMaskListParamArrayDepInfo.
        /// </summary>
        public const string LimitFailMaskArrayDepInfo_BTS = "LimitFailMaskArrayDepInfo_BTS";
        public const string LimitFailMaskArrayDepInfo_MS = "LimitFailMaskArrayDepInfo_MS";
        public const string LimitFailMaskListParamArrayDepInfo = "LimitFailMaskListParamArrayDepInfo";

        //SCPI Node
        public const string OrfsScpiNodeForGmsk = "ORFSpectrum";
        /// <summary>
        /// These two values are command node text, not key names, and their mixed case is part of
        /// the value. In SCPI, the upper-case letters of a mnemonic mark its short form.
        /// </summary>
        public const string OrfsScpiNodeForEdge = "EORFspectr";
    }
}
