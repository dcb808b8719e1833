/*
 * Declares only public string constants, in groups: setup keys, limit keys by condition, keys
 * beginning with Sres, display scale keys, and view and window names with per-window scale keys.
 * Most values repeat their member name, so the member can stand wherever that literal text is
 * expected. The exceptions are noted where they occur. No state is held and no call order applies.
 * Because these are const fields, C# copies each value into every referencing assembly at compile
 * time, so a changed value reaches callers only after they are rebuilt.
 */
namespace BriroDor.Measurements
{
    /// <summary>
    /// The class is not static but declares no instance members, so an instance carries nothing.
    /// Members are read through the type name, as EdgeEvmNameStrings.DroopComp.
    /// </summary>
    public class EdgeEvmNameStrings
    {


        /// <summary>
        /// BurstSyncTemp is also the start of BurstSyncTempFlag, so only exact string comparison
        /// tells the two keys apart; a prefix or StartsWith match would confuse them.
        /// </summary>
        public const string BurstSyncTemp = "BurstSyncTemp";
        public const string BurstSyncTempFlag = "BurstSyncTempFlag";
        public const string DroopComp = "DroopComp";
        public const string FreqErrorTolRange = "FreqErrorTolRange";
        public const string PolarModAlign = "PolarModAlign";
        public const string TestCondition = "TestCondition";
        /// <summary>
        /// The value is spelled exactly like the member, LimistTest, so any stored setting or
        /// lookup has to use that same spelling.
        /// </summary>
        public const string LimistTest = "LimistTest";
        /// <summary>
        /// Limit keys follow the pattern Limit, then metric, then Bts or Ms, then Normal or
        /// Extreme, then an optional qualifier. For example, the RMS EVM limit for Ms under Extreme
        /// with Hsr and Qam16 is LimitEvmRmsMsExtremeHsrQam16. Not every combination is declared,
        /// so a key assembled from parts must be checked against this list.
        /// </summary>
        public const string LimitEvmRmsBtsNormal = "LimitEvmRmsBtsNormal";
        public const string LimitEvmRmsBtsExtreme = "LimitEvmRmsBtsExtreme";
        public const string LimitEvmRmsMsNormal = "LimitEvmRmsMsNormal";
        public const string LimitEvmRmsMsExtreme = "LimitEvmRmsMsExtreme";
        /// <summary>
        /// Nsr qualifiers cover Qam16, Qam32, Aqpsk and AqpskScpirHigh for Bts. The Ms entries stop
        /// at Qam16 and Qam32, giving four Nsr keys per Bts condition and two per Ms condition.
        /// </summary>
        public const string LimitEvmRmsBtsNormalNsrQam16 = "LimitEvmRmsBtsNormalNsrQam16";
        public const string LimitEvmRmsBtsNormalNsrQam32 = "LimitEvmRmsBtsNormalNsrQam32";
        public const string LimitEvmRmsBtsNormalNsrAqpsk = "LimitEvmRmsBtsNormalNsrAqpsk";
        public const string LimitEvmRmsBtsNormalNsrAqpskScpirHigh = "LimitEvmRmsBtsNormalNsrAqpskScpirHigh";
        public const string LimitEvmRmsBtsExtremeNsrQam16 = "LimitEvmRmsBtsExtremeNsrQam16";
        public const string LimitEvmRmsBtsExtremeNsrQam32 = "LimitEvmRmsBtsExtremeNsrQam32";
        public const string LimitEvmRmsBtsExtremeNsrAqpsk = "LimitEvmRmsBtsExtremeNsrAqpsk";
        public const string LimitEvmRmsBtsExtremeNsrAqpskScpirHigh = "LimitEvmRmsBtsExtremeNsrAqpskScpirHigh";
        public const string LimitEvmRmsMsNormalNsrQam16 = "LimitEvmRmsMsNormalNsrQam16";
        public const string LimitEvmRmsMsNormalNsrQam32 = "LimitEvmRmsMsNormalNsrQam32";
        public const string LimitEvmRmsMsExtremeNsrQam16 = "LimitEvmRmsMsExtremeNsrQam16";
        public const string LimitEvmRmsMsExtremeNsrQam32 = "LimitEvmRmsMsExtremeNsrQam32";
        /// <summary>
        /// The Hsr set is complete: Qpsk, Qam16 and Qam32 for each of Bts and Ms under both Normal
        /// and Extreme, twelve keys in all.
        /// </summary>
        public const string LimitEvmRmsBtsNormalHsrQpsk = "LimitEvmRmsBtsNormalHsrQpsk";
        public const string LimitEvmRmsBtsNormalHsrQam16 = "LimitEvmRmsBtsNormalHsrQam16";
        public const string LimitEvmRmsBtsNormalHsrQam32 = "LimitEvmRmsBtsNormalHsrQam32";
        public const string LimitEvmRmsBtsExtremeHsrQpsk = "LimitEvmRmsBtsExtremeHsrQpsk";
        public const string LimitEvmRmsBtsExtremeHsrQam16 = "LimitEvmRmsBtsExtremeHsrQam16";
        public const string LimitEvmRmsBtsExtremeHsrQam32 = "LimitEvmRmsBtsExtremeHsrQam32";
        public const string LimitEvmRmsMsNormalHsrQpsk = "LimitEvmRmsMsNormalHsrQpsk";
        public const string LimitEvmRmsMsNormalHsrQam16 = "LimitEvmRmsMsNormalHsrQam16";
        public const string LimitEvmRmsMsNormalHsrQam32 = "LimitEvmRmsMsNormalHsrQam32";
        public const string LimitEvmRmsMsExtremeHsrQpsk = "LimitEvmRmsMsExtremeHsrQpsk";
        public const string LimitEvmRmsMsExtremeHsrQam16 = "LimitEvmRmsMsExtremeHsrQam16";
        public const string LimitEvmRmsMsExtremeHsrQam32 = "LimitEvmRmsMsExtremeHsrQam32";
        public const string LimitEvmPeakBtsNormal = "LimitEvmPeakBtsNormal";
        public const string LimitEvmPeakBtsExtreme = "LimitEvmPeakBtsExtreme";
        public const string LimitEvmPeakMsNormal = "LimitEvmPeakMsNormal";
        public const string LimitEvmPeakMsExtreme = "LimitEvmPeakMsExtreme";
        public const string LimitEvm95percentBtsNormal = "LimitEvm95percentBtsNormal";
        public const string LimitEvm95percentBtsExtreme = "LimitEvm95percentBtsExtreme";
        public const string LimitEvm95percentMsNormal = "LimitEvm95percentMsNormal";
        public const string LimitEvm95percentMsExtreme = "LimitEvm95percentMsExtreme";
        public const string LimitIqOffsetBtsNormal = "LimitIqOffsetBtsNormal";
        public const string LimitIqOffsetBtsExtreme = "LimitIqOffsetBtsExtreme";
        public const string LimitIqOffsetMsNormal = "LimitIqOffsetMsNormal";
        public const string LimitIqOffsetMsExtreme = "LimitIqOffsetMsExtreme";
        /// <summary>
        /// Frequency error limits add Micro and Pico variants only for Bts; Ms has just its Normal
        /// and Extreme keys.
        /// </summary>
        public const string LimitFreqErrBtsNormal = "LimitFreqErrBtsNormal";
        public const string LimitFreqErrBtsMicroNormal = "LimitFreqErrBtsMicroNormal";
        public const string LimitFreqErrBtsPicoNormal = "LimitFreqErrBtsPicoNormal";
        public const string LimitFreqErrBtsExtreme = "LimitFreqErrBtsExtreme";
        public const string LimitFreqErrBtsMicroExtreme = "LimitFreqErrBtsMicroExtreme";
        public const string LimitFreqErrBtsPicoExtreme = "LimitFreqErrBtsPicoExtreme";
        public const string LimitFreqErrMsNormal = "LimitFreqErrMsNormal";
        public const string LimitFreqErrMsExtreme = "LimitFreqErrMsExtreme";
        /// <summary>
        /// Phase error limits appear only with the Gmsk qualifier, as Peak and Rms for each Bts or
        /// Ms and Normal or Extreme pair, eight keys.
        /// </summary>
        public const string LimitPhaseErrPeakBtsNormalGmsk = "LimitPhaseErrPeakBtsNormalGmsk";
        public const string LimitPhaseErrPeakBtsExtremeGmsk = "LimitPhaseErrPeakBtsExtremeGmsk";
        public const string LimitPhaseErrPeakMsNormalGmsk = "LimitPhaseErrPeakMsNormalGmsk";
        public const string LimitPhaseErrPeakMsExtremeGmsk = "LimitPhaseErrPeakMsExtremeGmsk";
        public const string LimitPhaseErrRmsBtsNormalGmsk = "LimitPhaseErrRmsBtsNormalGmsk";
        public const string LimitPhaseErrRmsBtsExtremeGmsk = "LimitPhaseErrRmsBtsExtremeGmsk";
        public const string LimitPhaseErrRmsMsNormalGmsk = "LimitPhaseErrRmsMsNormalGmsk";
        public const string LimitPhaseErrRmsMsExtremeGmsk = "LimitPhaseErrRmsMsExtremeGmsk";
        public const string LoMode = "LoMode";
        public const string IFBw = "IFBw";

        /// <summary>
        /// Keys from here to SresAqpskTsc1 begin with Sres, apart from PassFail and TraceArray.
        /// </summary>
        public const string PassFail = "PassFail";
        public const string TraceArray = "TraceArray";
        public const string SresEvm95th = "SresEvm95th";
        public const string SresEvmRms = "SresEvmRms";
        /// <summary>
        /// Several Sres keys come as a base plus a Max, Sym or Num companion, for example
        /// SresEvmPeak with SresEvmPeakMax and SresEvmPeakSym. Each base is also the start of its
        /// companions.
        /// </summary>
        public const string SresEvmRmsMax = "SresEvmRmsMax";
        public const string SresEvmPeak = "SresEvmPeak";
        public const string SresEvmPeakMax = "SresEvmPeakMax";
        public const string SresEvmPeakSym = "SresEvmPeakSym";
        public const string SresMagErr = "SresMagErr";
        public const string SresMagErrMax = "SresMagErrMax";
        public const string SresPhaseErrRms = "SresPhaseErrRms";
        public const string SresPhaseErrRmsMax = "SresPhaseErrRmsMax";
        public const string SresPhaseErrPeak = "SresPhaseErrPeak";
        public const string SresPhaseErrPeakMax = "SresPhaseErrPeakMax";
        public const string SresPhaseErrPeakSym = "SresPhaseErrPeakSym";
        public const string SresFreqErr = "SresFreqErr";
        public const string SresFreqErrMax = "SresFreqErrMax";
        public const string SresIqOffset = "SresIqOffset";
        public const string SresIqOffsetMax = "SresIqOffsetMax";
        public const string SresAmpDroop = "SresAmpDroop";
        public const string SresT0Offset = "SresT0Offset";
        public const string SresAMPMOffset = "SresAMPMOffset";
        public const string SresTsc = "SresTsc";
        public const string SresTscNum = "SresTscNum";
        public const string SresT0OffsetSym = "SresT0OffsetSym";
        public const string SresAMPMOffsetSym = "SresAMPMOffsetSym";
        public const string SresMidambleOffset = "SresMidambleOffset";
        public const string SresMidambleLength = "SresMidambleLength";
        public const string SresModScheme = "SresModScheme";
        public const string SresModSchemeNum = "SresModSchemeNum";
        /// <summary>
        /// SresAqpskTsc0 and SresAqpskTsc1 differ only in the final digit; they are two fixed keys,
        /// and no third one is declared.
        /// </summary>
        public const string SresAqpskTsc0 = "SresAqpskTsc0";
        public const string SresAqpskTsc1 = "SresAqpskTsc1";


        /// <summary>
        /// These scale keys carry no window name; the per-window forms further down append one to
        /// them.
        /// </summary>
        public const string ViewSwitch = "ViewSwitch";
        public const string ViewSwitchNum = "ViewSwitchNum";
        public const string YScaleDiv = "YScaleDiv";
        public const string YScaleRef = "YScaleRef";
        public const string YScaleRefPos = "YScaleRefPos";
        public const string YScaleAuto = "YScaleAuto";
        public const string XScaleDiv = "XScaleDiv";
        public const string XScaleRef = "XScaleRef";
        public const string XScaleRefPos = "XScaleRefPos";
        public const string XScaleAuto = "XScaleAuto";


        //user header view
        public const string IQPolarView = "IQPolarView";
        /// <summary>
        /// The View keys and the Window keys below are separate sets. Only MagErrorWindow,
        /// PhaseErrorWindow and EvmWindow reappear, as suffixes in the per-window scale keys.
        /// </summary>
        public const string IQErrorView = "IQErrorView";
        public const string DemodBitsView = "DemodBitsView";

        public const string PolarMetricsWindow = "PolarMetricsWindow";
        public const string PolarVectorWindow = "PolarVectorWindow";
        public const string MagErrorWindow = "MagErrorWindow";
        public const string PhaseErrorWindow = "PhaseErrorWindow";
        public const string EvmWindow = "EvmWindow";
        public const string IQMericsWindow = "IQMericsWindow";
        public const string DemodBitsWindow = "DemodBitsWindow";

        /// <summary>
        /// Unlike its neighbours, this value is VectConstln while the member is VecConstln. Code
        /// that turns the member name into text will not match the stored key, so the constant
        /// itself has to be referenced.
        /// </summary>
        public const string VecConstln = "VectConstln";
        public const string TimeOffsetUnit = "TimeOffsetUnit";
        public const string IqPolarScale = "IqPolarScale";
        public const string SymbolDots = "SymbolDots";
        public const string IqSymbolDerotation = "IqSymbolDerotation";
        public const string MaxHoldState = "MaxHoldState";
        public const string MinHoldState = "MinHoldState";

        /// <summary>
        /// Each per-window key is a plain scale key followed by a window name. For example,
        /// YScaleDivMagError holds YScaleDiv plus MagErrorWindow, giving YScaleDivMagErrorWindow.
        /// The member names drop the Window suffix that the values keep.
        /// </summary>
        public const string YScaleDivMagError = "YScaleDivMagErrorWindow";
        public const string YScaleDivPhaseError = "YScaleDivPhaseErrorWindow";
        public const string YScaleDivEvm = "YScaleDivEvmWindow";
        public const string YScaleRefMagError = "YScaleRefMagErrorWindow";
        public const string YScaleRefPhaseError = "YScaleRefPhaseErrorWindow";
        public const string YScaleRefEvm = "YScaleRefEvmWindow";
        public const string YScaleRefPosMagError = "YScaleRefPosMagErrorWindow";
        public const string YScaleRefPosPhaseError = "YScaleRefPosPhaseErrorWindow";
        public const string YScaleRefPosEvm = "YScaleRefPosEvmWindow";
        public const string YScaleAutoMagError = "YScaleAutoMagErrorWindow";
        public const string YScaleAutoPhaseError = "YScaleAutoPhaseErrorWindow";
        public const string YScaleAutoEvm = "YScaleAutoEvmWindow";
        /// <summary>
        /// The X keys repeat the same four settings, Div, Ref, RefPos and Auto, for the same three
        /// windows. That makes twelve X keys, matching the twelve Y keys above.
        /// </summary>
        public const string XScaleDivMagError = "XScaleDivMagErrorWindow";
        public const string XScaleDivPhaseError = "XScaleDivPhaseErrorWindow";
        public const string XScaleDivEvm = "XScaleDivEvmWindow";
        public const string XScaleRefMagError = "XScaleRefMagErrorWindow";
        public const string XScaleRefPhaseError = "XScaleRefPhaseErrorWindow";
        public const string XScaleRefEvm = "XScaleRefEvmWindow";
        public const string XScaleRefPosMagError = "XScaleRefPosMagErrorWindow";
        public const string XScaleRefPosPhaseError = "XScaleRefPosPhaseErrorWindow";
        public const string XScaleRefPosEvm = "XScaleRefPosEvmWindow";
        public const string XScaleAutoMagError = "XScaleAutoMagErrorWindow";
        public const string XScaleAutoPhaseError = "XScaleAutoPhaseErrorWindow";
        public const string XScaleAutoEvm = "XScaleAutoEvmWindow";

        /// <summary>
        /// The display keys close the list, and each value equals its member name.
        /// </summary>
        public const string DispPointsPerSymbol = "DispPointsPerSymbol";
        public const string DispSymbolOffset = "DispSymbolOffset";
        public const string DispSymbolInterval = "DispSymbolInterval";
        public const string InterpolationOn = "InterpolationOn";
    }
}
