/*
 * Defines string constants used as names for settings, results, marker parameters, error-graph
 * titles and display scale settings. Code that registers or looks up an item by name can refer to
 * these constants instead of typing the string. Most values equal their constant's name, but some
 * do not, so the value, not the name, is what any lookup sees. The marker factory shows one use:
 * MarkerXSymbol becomes the Key of its parameter array. These are C# const fields, so their values
 * are compiled into any code that uses them, and changing a value means rebuilding every assembly
 * that refers to it.
 */
namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    /// <summary>
    /// Holds names for measurement settings, run results, marker parameters and result vectors. The
    /// constants are grouped by the comment above each block.
    /// </summary>
    public class NameStrings
    {
        //Setting Names
        public const string YScalePerDivisionMag = "YScalePerDivisionMag";
        public const string YScalePerDivisionIQ = "YScalePerDivisionIQ";
        public const string AdcDitherState = "AdcDitherState";

        //Result Run
        public const string IsResultsUpdated = "IsResultsUpdated";
        public const string ResEvmRms = "ResEvmRms";
        public const string ResEvmPk = "ResEvmPk";
        public const string ResEvmPkPos = "ResEvmPkPos";
        public const string ResMerRms = "ResMerRms";
        public const string ResMerPk = "ResMerPk";
        public const string ResMerPkPos = "ResMerPkPos";
        public const string ResMagErrRms = "ResMagErrRms";
        public const string ResMagErrPk = "ResMagErrPk";
        public const string ResMagErrPkPos = "ResMagErrPkPos";
        public const string ResPhaseErrRms = "ResPhaseErrRms";
        public const string ResPhaseErrPk = "ResPhaseErrPk";
        public const string ResPhaseErrPkPos = "ResPhaseErrPkPos";
        public const string ResFreqErr = "ResFreqErr";
        public const string ResIqOffset = "ResIqOffset";
        public const string ResQuadErr = "ResQuadErr";
        public const string ResGainImb = "ResGainImb";
        public const string ResSNR = "ResSNR";
        public const string ResClkErr = "ResClkErr";
        public const string ResChannelPower = "ResChannelPower";

        /// <summary>
        /// BER handshake and counters. The BER, bit-number and bit-error-count names each come as a
        /// before-RS and after-RS pair.
        /// </summary>
        public const string BERProcessingFlag = "BERProcessingFlag";
        public const string BERCalculationStart = "BERCalculationStart";
        public const string BERCalculationDone = "BERCalculationDone";
        public const string ResBitErrCountAfterRS = "ResBitErrCountAfterRS";
        public const string ResBitErrCountBeforeRS = "ResBitErrCountBeforeRS";

        public const string ResBERBeforeRS = "ResBERBeforeRS";
        public const string ResBERAfterRS = "ResBERAfterRS";
        public const string ResBitNumberBeforeRS = "ResBitNumberBeforeRS";
        public const string ResBitNumberAfterRS = "ResBitNumberAfterRS";
        public const string ResTPSBitsV = "ResTPSBitsV";

        /// <summary>
        /// Packet counters keep the same before/after-RS naming as the BER counters above.
        /// </summary>
        public const string ResPacketCountBeforeRS = "ResPacketCountBeforeRS";
        public const string ResPacketErrCountAfterRS = "ResPacketErrCountAfterRS";
        public const string ResPacketErrorRatio = "ResPacketErrorRatio";

        public const string ResInterleaverControlWord = "ResInterleaverControlWord";

        /// <summary>
        /// Names ending in V are the vector (per-point) results, as distinct from the scalar
        /// results above.
        /// </summary>
        public const string ResIqRawDataV = "ResIqRawDataV";
        public const string ResIqMeasDataV = "ResIqMeasDataV";
        public const string ResIqRefMeasDataV = "ResIqRefMeasDataV";
        public const string ResEvmV = "ResEvmV";
        public const string ResMerV = "ResMerV";
        public const string ResMagErrV = "ResMagErrV";
        public const string ResPhaseErrV = "ResPhaseErrV";
        public const string ResChannelFreqResponseV = "ResChannelFreqResponseV";
        public const string ResAmpVsFreqV = "ResAmpVsFreqV";
        public const string ResPhaseVsFreqV = "ResPhaseVsFreqV";
        public const string ResGroupDelayVsFreqV = "ResGroupDelayVsFreqV";
        /// <summary>
        /// The value here is "ResChannelResponseV", not the constant's own name. Anything matching
        /// on the string must use that value.
        /// </summary>
        public const string ResChannelImpulseResponseV = "ResChannelResponseV";
        public const string ResCIRTestV = "ResCIRTestV";
        /// <summary>
        /// This value also differs from the constant name, with "Results" appended, while the
        /// invalid-results variant below keeps its name as its value.
        /// </summary>
        public const string MeasReadFetch = "MeasReadFetchResults";
        public const string MeasReadFetchInvalidResults = "MeasReadFetchInvalidResults";

        //Meas.Info
        public const string SetupInfoBw = "SetupInfoBw";
        public const string NumSymbols = "NumSymbols";
        public const string OutputPtsPerSymbol = "OutputPtsPerSymbol";

        //Premeasurement Setting
        public const string PPSCoupled = "PPSCoupled";
        public const string MeasFilterType = "MeasFilterType";
        public const string RefFilterType = "RefFilterType";
        public const string RRCFilterState = "RRCFilterState";
        public const string FilterAlpha = "FilterAlpha";
        public const string AntiAliasingFilteringFlag = "AntiAliasingFilteringFlag";
        public const string IfFilteringFlag = "IfFilteringFlag";
        public const string EvmReferenceType = "EvmReferenceType";
        public const string SpectrumInversionType = "SpectrumInversionType";
        public const string ClockDelayAdjust = "ClockDelayAdjust";
        public const string IQRotation = "IQRotation";
        public const string IQNormalizeFlag = "IQNormalizeFlag";
        public const string LowSNRFlag = "LowSNRFlag";
        public const string EqualizerFlag = "EqualizerFlag";
        public const string EqualizerOutputFlag = "EqualizerOutputFlag";
        public const string EqualizerHoldFlag = "EqualizerHoldFlag";
        public const string EqualizerLength = "EqualizerLength";
        public const string EqualizerAdaptationConstant = "EqualizerAdaptationConstant";
        public const string EqualizerResetFlag = "EqualizerResetFlag";
        public const string DataBlockSizeInSymbol = "DataBlockSizeInSymbol";
        public const string EnableDataSplitForSync = "EnableDataSplitForSync";
        public const string DataSplitAuto = "DataSplitAuto";

        //Search Settings
        public const string DecodingFlag = "DecodingFlag";
        public const string DecodingFlagRecord = "DecodingFlagRecord";
        public const string PayloadType = "PayloadType";
        public const string BERCountType = "BERCountType";
        public const string BitsCountBERTarget = "BitsCountBERTarget";
        public const string InterleaverLevel = "InterleaverLevel";

        //Marker parameter names
        public const string MarkerXSymbol = "MarkerXSymbol";

        // Results
        public const string ResActualAcqSampleInterval = "ResActualAcqSampleInterval";
    }

    /// <summary>
    /// Graph titles. Unlike the other classes, these values are readable text with spaces and a
    /// slash rather than identifier-style names.
    /// </summary>
    public class NameStringErrorGraph
    {
        public const string MagErrorGraph = "Mag Error";
        public const string PhaseErrorGraph = "Phase Error";
        public const string EvmGraph = "EVM";
        public const string MerGraph = "MER";
        /// <summary>
        /// The only title here whose value is not a short abbreviation or a two-word phrase.
        /// </summary>
        public const string PolarGraph = "I/Q Measured Polar Graph";
    }

    /// <summary>
    /// Names for display settings: view switching, focus windows, constellation, and X and Y scale
    /// reference, division, reference position and auto flags for each trace type.
    /// </summary>
    public class NameStringDisplay
    {
        //Setting Names
        public const string ViewSwitch = "ViewSwitch";
        public const string ViewSwitchNum = "ViewSwitchNum";
        public const string YScaleType = "YScaleType";
        public const string QuadViewFocusWindow = "QuadViewFocusWindow";
        public const string FreqResponseViewFocusWindow = "FreqResponseViewFocusWindow";
        public const string VecConstln = "VecConstln";
        public const string YScaleDiv = "YScaleDiv";
        public const string YScaleRef = "YScaleRef";
        public const string YScaleRefPos = "YScaleRefPos";
        public const string YScaleAuto = "YScaleAuto";
        /// <summary>
        /// Magnitude, phase and EVM each get a full Div/Ref/RefPos/Auto set. MER below has only Div
        /// and Ref names.
        /// </summary>
        public const string YScaleDivMag = "YScaleDivMag";
        public const string YScaleRefMag = "YScaleRefMag";
        public const string YScaleRefPosMag = "YScaleRefPosMag";
        public const string YScaleAutoMag = "YScaleAutoMag";
        public const string YScaleDivPhase = "YScaleDivPhase";
        public const string YScaleRefPhase = "YScaleRefPhase";
        public const string YScaleRefPosPhase = "YScaleRefPosPhase";
        public const string YScaleAutoPhase = "YScaleAutoPhase";
        public const string YScaleDivEvm = "YScaleDivEvm";
        public const string YScaleRefEvm = "YScaleRefEvm";
        public const string YScaleRefPosEvm = "YScaleRefPosEvm";
        public const string YScaleAutoEvm = "YScaleAutoEvm";
        public const string YScaleDivMer = "YScaleDivMer";
        public const string YScaleRefMer = "YScaleRefMer";
        /// <summary>
        /// X-scale names follow the same per-trace pattern as the Y-scale names, and the names
        /// without a suffix form their own set.
        /// </summary>
        public const string XScaleDiv = "XScaleDiv";
        public const string XScaleRef = "XScaleRef";
        public const string XScaleRefPos = "XScaleRefPos";
        public const string XScaleAuto = "XScaleAuto";
        public const string XScaleDivMag = "XScaleDivMag";
        public const string XScaleRefMag = "XScaleRefMag";
        public const string XScaleRefPosMag = "XScaleRefPosMag";
        public const string XScaleAutoMag = "XScaleAutoMag";
        public const string XScaleDivPhase = "XScaleDivPhase";
        public const string XScaleRefPhase = "XScaleRefPhase";
        public const string XScaleRefPosPhase = "XScaleRefPosPhase";
        public const string XScaleAutoPhase = "XScaleAutoPhase";
        public const string XScaleDivEvm = "XScaleDivEvm";
        public const string XScaleRefEvm = "XScaleRefEvm";
        public const string XScaleRefPosEvm = "XScaleRefPosEvm";
        public const string XScaleAutoEvm = "XScaleAutoEvm";

        /// <summary>
        /// Frequency-response traces (amplitude, phase and group delay versus frequency) each have
        /// four Y-scale and four X-scale names.
        /// </summary>
        public const string YScaleRefAmpVsFreq = "YScaleRefAmpVsFreq";
        public const string YScaleDivAmpVsFreq = "YScaleDivAmpVsFreq";
        public const string YScaleRefPosAmpVsFreq = "YScaleRefPosAmpVsFreq";
        public const string YScaleAutoAmpVsFreq = "YScaleAutoAmpVsFreq";
        public const string YScaleRefPhaseVsFreq = "YScaleRefPhaseVsFreq";
        public const string YScaleDivPhaseVsFreq = "YScaleDivPhaseVsFreq";
        public const string YScaleRefPosPhaseVsFreq = "YScaleRefPosPhaseVsFreq";
        public const string YScaleAutoPhaseVsFreq = "YScaleAutoPhaseVsFreq";
        public const string YScaleRefGroupDelayVsFreq = "YScaleRefGroupDelayVsFreq";
        public const string YScaleDivGroupDelayVsFreq = "YScaleDivGroupDelayVsFreq";
        public const string YScaleRefPosGroupDelayVsFreq = "YScaleRefPosGroupDelayVsFreq";
        public const string YScaleAutoGroupDelayVsFreq = "YScaleAutoGroupDelayVsFreq";

        public const string XScaleRefAmpVsFreq = "XScaleRefAmpVsFreq";
        public const string XScaleDivAmpVsFreq = "XScaleDivAmpVsFreq";
        public const string XScaleRefPosAmpVsFreq = "XScaleRefPosAmpVsFreq";
        public const string XScaleAutoAmpVsFreq = "XScaleAutoAmpVsFreq";
        public const string XScaleRefPhaseVsFreq = "XScaleRefPhaseVsFreq";
        public const string XScaleDivPhaseVsFreq = "XScaleDivPhaseVsFreq";
        public const string XScaleRefPosPhaseVsFreq = "XScaleRefPosPhaseVsFreq";
        public const string XScaleAutoPhaseVsFreq = "XScaleAutoPhaseVsFreq";
        public const string XScaleRefGroupDelayVsFreq = "XScaleRefGroupDelayVsFreq";
        public const string XScaleDivGroupDelayVsFreq = "XScaleDivGroupDelayVsFreq";
        public const string XScaleRefPosGroupDelayVsFreq = "XScaleRefPosGroupDelayVsFreq";
        public const string XScaleAutoGroupDelayVsFreq = "XScaleAutoGroupDelayVsFreq";

        /// <summary>
        /// Channel impulse response amplitude versus time has the usual four Y-scale names.
        /// </summary>
        public const string YScaleRefCIRAmpVsTime = "YScaleRefCIRAmpVsTime";
        public const string YScaleDivCIRAmpVsTime = "YScaleDivCIRAmpVsTime";
        public const string YScaleRefPosCIRAmpVsTime = "YScaleRefPosCIRAmpVsTime";
        public const string YScaleAutoCIRAmpVsTime = "YScaleAutoCIRAmpVsTime";

        public const string XScaleRefCIRAmpVsTime = "XScaleRefCIRAmpVsTime";
        /// <summary>
        /// The impulse-response X axis has a Width name in addition to Ref, Div, RefPos and Auto.
        /// </summary>
        public const string XScaleWidthCIRAmpVsTime = "XScaleWidthCIRAmpVsTime";
        public const string XScaleDivCIRAmpVsTime = "XScaleDivCIRAmpVsTime";
        public const string XScaleRefPosCIRAmpVsTime = "XScaleRefPosCIRAmpVsTime";
        public const string XScaleAutoCIRAmpVsTime = "XScaleAutoCIRAmpVsTime";

        /// <summary>
        /// The CIR test view has Ref, Width, RefPos and Auto names for the X axis and no division
        /// name.
        /// </summary>
        public const string XScaleRefCIRTest = "XScaleRefCIRTest";
        public const string XScaleWidthCIRTest = "XScaleWidthCIRTest";
        public const string XScaleRefPosCIRTest = "XScaleRefPosCIRTest";
        public const string XScaleAutoCIRTest = "XScaleAutoCIRTest";
    }
}
