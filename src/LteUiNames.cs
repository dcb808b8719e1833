/*
 * Collects names for an LTE measurement's user interface: tab titles, entry and table keys,
 * visible column captions, and a block of trace and marker setting names. The first part is const
 * and written out directly. The last part is static readonly, each field computed once by passing
 * a NameStringTrace name through MeasUtil.ReplaceDot when the class is initialised. Const values
 * are compiled into callers and can serve as case labels or attribute arguments. The computed ones
 * are read at run time and cannot.
 */
using BriroDor.Measurements.VSA;


namespace BriroDor.Measurements
{
    /// <summary>
    /// Declared static, so the class has no instances and cannot be a base class; members are read
    /// as LteUiNames followed by the name.
    /// </summary>
    public static class LteUiNames
    {
        // These are here to facilitate deriving new classes from current classes 
        // that need views for additional tab items
        public const string DummyTrue = "DummyTrue";
        public const string InvisibleBool = "InvisibleBool";
        public const string InvisibleInt = "InvisibleInt";


        // ---------------------------------------------------------------------------------- Table names
        public const string ComponentCarriersTab = "Component Carriers";
        /// <summary>
        /// Tab titles here are display text containing spaces. Most other values in the class are
        /// single words matching their member names.
        /// </summary>
        public const string MeasTimeTab = "Meas Time";
        public const string SyncFormatTab = "Sync Format";
        public const string DecodeTab = "Decode";
        public const string ChannelProfileTab = "Channel Profile";

        /// <summary>
        /// Both values end in TabView, which the member names leave out, so searching for the
        /// member name as text will not find the stored key.
        /// </summary>
        public const string ActiveTraceShadowObw = "ActiveTraceShadowObwTabView";
        public const string ActiveTraceShadowAcp = "ActiveTraceShadowAcpTabView";


        // Demodulation
        public const string DigDemodEntry = "DigDemodEntry";
        public const string PhaseDelayEntry = "PhaseDelayEntry";
        
        // Offsets
        public const string CarrierSetupEntry = "CarrierSetupEntry";
        public const string OffsetSetupEntry = "OffsetSetupEntry";
        /// <summary>
        /// The value LteEvmAcpOffsetTable differs from the member name OffsetTable; the other
        /// offset keys match their names.
        /// </summary>
        public const string OffsetTable = "LteEvmAcpOffsetTable";
        public const string OffsetAcpOn = "OffsetAcpOn";
        public const string OffsetFreq = "OffsetFreq";
        public const string OffsetBw = "OffsetBw";
        public const string OffsetAlpha = "OffsetAlpha";
        public const string OffsetLimitsOn = "OffsetLimitsOn";
        public const string OffsetLimit = "OffsetLimit";
        public const string ObwLimit = "ObwLimit";
        public const string ObwLimitTest = "ObwLimitTest";

        // ECI
        public const string Etc1AttrTitle = "Etc1AttrTitle";
        public const string Etc2AttrTable = "Etc2AttrTable";
        public const string Etc2AttrTitle = "Etc2AttrTitle";
        public const string Etc2CcBwBand = "Etc2CcBwBand";

        /// <summary>
        /// From here to GwGPUpLen the values are captions with spaces or punctuation, such as UL/DL
        /// Config and Gw/GP/Up Len. ComponentCarrierShort gives CC as the short form of Component
        /// Carrier.
        /// </summary>
        public const string ComponentCarrier = "Component Carrier";
        public const string ComponentCarrierShort = "CC";
        public const string MeasureCarrier = "Measure Carrier";
        /// <summary>
        /// The value holds a carriage return and line feed between the two words, so the caption
        /// breaks onto two lines where it is rendered. It has the same words as MeasureCarrier but
        /// does not compare equal to it.
        /// </summary>
        public const string MeasureCarrier2Lines = "Measure\r\nCarrier";
        public const string FrequencyOffset = "Frequency Offset";
        public const string SystemBW = "System BW";
        public const string ULDLConfig = "UL/DL Config";
        public const string GwGPUpLen = "Gw/GP/Up Len";

        /// <summary>
        /// Each Band key is the caption with spaces and slashes removed, plus Band. For example,
        /// System BW becomes SystemBWBand and UL/DL Config becomes ULDLConfigBand. The keys are
        /// written out rather than derived, so renaming a caption leaves its key unchanged.
        /// </summary>
        public const string MeasureCarrierBand = "MeasureCarrierBand";
        public const string FrequencyOffsetBand = "FrequencyOffsetBand";
        public const string SystemBWBand = "SystemBWBand";
        public const string ULDLConfigBand = "ULDLConfigBand";
        public const string GwGPUpLenBand = "GwGPUpLenBand";

        public const string RbAllocData = "RbAllocData";
        public const string RbAllocTitle = "RbAllocTitle";
        public const string ULNonAllocInclude = "ULNonAllocInclude";
        public const string Const = "Const";

        /// <summary>
        /// Most table keys end in Table, but MBSFNSubFrameConfigAndPMCH and PMCH do not. PMCH is
        /// also the start of the three PMCH table keys that follow, so matching must compare whole
        /// strings.
        /// </summary>
        public const string MBSFNSubFrameConfigAndPMCH = "MBSFNSubFrameConfigAndPMCH";
        public const string DciDecodeParamTable = "DciDecodeParamTable";
        public const string RntiRangeTable = "RntiRangeTable";
        public const string ReportedPmiTable = "ReportedPmiTable";
        public const string BasicCtrlInclude1Table = "BasicCtrlInclude1Table";
        public const string BasicCtrlInclude2Table = "BasicCtrlInclude2Table";
        public const string BasicCtrlInclude3Table = "BasicCtrlInclude3Table";
        public const string PowerBoostdBTable = "PowerBoostdBTable";
        public const string PDCCHAllocTable = "PDCCHAllocTable";
        public const string OtherCtrlInclude1Table = "OtherCtrlInclude1Table";
        public const string OtherCtrlInclude2Table = "OtherCtrlInclude2Table";
        public const string MBSFNSubFrameConfigurationTable = "MBSFNSubFrameConfigurationTable";
        public const string PMCH = "PMCH";
        public const string PMCHPresentTable = "PMCHPresentTable";
        public const string PMCHPowerBoostTable = "PMCHPowerBoostTable";
        public const string PMCHModTypeTable = "PMCHModTypeTable";
        public const string DetectModeUserTitle = "DetectModeUserTitle";
        public const string DetectModeDemodTitle = "DetectModeDemodTitle";
        public const string DetectModeUserTable = "DetectModeUserTable";
        public const string DetectModeDemodTable = "DetectModeDemodTable";
        public const string DLUserChSumTable = "DLUserChSumTable";
        public const string PDSCHIncludeTable = "PDSCHIncludeTable";
        public const string ULUserSumTable = "ULUserSumTable";
        public const string ULUserChSumTable = "ULUserChSumTable";
        public const string ULPUSCHPerSlotParTable = "ULPUSCHPerSlotParTable";
        /// <summary>
        /// Per-slot keys come as a base table key with numbered 1 and 2 variants, for both PUSCH
        /// and PUCCH.
        /// </summary>
        public const string ULPUSCHPerSlotPar1Table = "ULPUSCHPerSlotPar1Table";
        public const string ULPUSCHPerSlotPar2Table = "ULPUSCHPerSlotPar2Table";
        public const string ULPUCCHPerSlotParTable = "ULPUCCHPerSlotParTable";
        public const string ULPUCCHPerSlotPar1Table = "ULPUCCHPerSlotPar1Table";
        public const string ULPUCCHPerSlotPar2Table = "ULPUCCHPerSlotPar2Table";
        public const string ConfigCCTable = "ConfigCCTable";
        public const string ConfigCCMoreTable = "ConfigCCMoreTable";
        /// <summary>
        /// This is the only member whose name carries Key, and its value drops that word.
        /// </summary>
        public const string ConfigCCDiagramKey = "ConfigCCDiagram";
        
        /// <summary>
        /// The Dl and Ul keys come in matching pairs, for effective user count and for trace data.
        /// </summary>
        public const string DlEffectiveUserCount = "DlEffectiveUserCount";
        public const string UlEffectiveUserCount = "UlEffectiveUserCount";
        public const string DlTraceData = "DlTraceData";
        public const string UlTraceData = "UlTraceData";
        public const string TraceCc = "TraceCc";
        public const string TraceFormat = "TraceFormat";
        /// <summary>
        /// TM1 to TM9 and Layer1 to Layer4 are separate constants rather than a computed series, so
        /// there is no constant for a value such as TM10 or Layer5.
        /// </summary>
        public const string TM1 = "TM1";
        public const string TM2 = "TM2";
        public const string TM3 = "TM3";
        public const string TM4 = "TM4";
        public const string TM5 = "TM5";
        public const string TM6 = "TM6";
        public const string TM7 = "TM7";
        public const string TM8 = "TM8";
        public const string TM9 = "TM9";
        public const string MinValue = "MinValue";
        public const string MaxValue = "MaxValue";
        public const string Layer1 = "Layer1";
        public const string Layer2 = "Layer2";
        public const string Layer3 = "Layer3";
        public const string Layer4 = "Layer4";


        /// <summary>
        /// From here on, each field is static readonly and gets its value at type initialisation by
        /// passing the matching NameStringTrace member through MeasUtil.ReplaceDot. If any of those
        /// calls throws, the runtime raises TypeInitializationException and the class stays
        /// unusable for the rest of the process. Reading one of the const fields above does not run
        /// this initialisation, since const values are compiled into the caller.
        /// </summary>
        public static readonly string NumTraces = MeasUtil.ReplaceDot(NameStringTrace.NumTraces);
        public static readonly string Prefix = MeasUtil.ReplaceDot(NameStringTrace.Prefix);
        public static readonly string Active = MeasUtil.ReplaceDot(NameStringTrace.Active);
        public static readonly string Aperture = MeasUtil.ReplaceDot(NameStringTrace.Aperture);
        public static readonly string DemodCodeOrder = MeasUtil.ReplaceDot(NameStringTrace.DemodCodeOrder);
        public static readonly string DemodFreqUnit = MeasUtil.ReplaceDot(NameStringTrace.DemodFreqUnit);
        public static readonly string DemodShow2DAvgLine = MeasUtil.ReplaceDot(NameStringTrace.DemodShow2DAvgLine);
        public static readonly string DemodStateShape = MeasUtil.ReplaceDot(NameStringTrace.DemodStateShape);
        public static readonly string DemodStateSize = MeasUtil.ReplaceDot(NameStringTrace.DemodStateSize);
        public static readonly string DemodSymbolShape = MeasUtil.ReplaceDot(NameStringTrace.DemodSymbolShape);
        public static readonly string DemodTblFormat = MeasUtil.ReplaceDot(NameStringTrace.DemodTblFormat);
        public static readonly string DemodTimeUnit = MeasUtil.ReplaceDot(NameStringTrace.DemodTimeUnit);
        public static readonly string ObwPower = MeasUtil.ReplaceDot(NameStringTrace.ObwPower);
        public static readonly string PhsOffset = MeasUtil.ReplaceDot(NameStringTrace.PhsOffset);
        public static readonly string SpecColorCount = MeasUtil.ReplaceDot(NameStringTrace.SpecColorCount);
        public static readonly string SpecColorMap = MeasUtil.ReplaceDot(NameStringTrace.SpecColorMap);
        public static readonly string SpecCount = MeasUtil.ReplaceDot(NameStringTrace.SpecCount);
        public static readonly string SpecEnhance = MeasUtil.ReplaceDot(NameStringTrace.SpecEnhance);
        public static readonly string SpecFirst = MeasUtil.ReplaceDot(NameStringTrace.SpecFirst);
        public static readonly string SpecFirstAuto = MeasUtil.ReplaceDot(NameStringTrace.SpecFirstAuto);
        public static readonly string SpecHeight = MeasUtil.ReplaceDot(NameStringTrace.SpecHeight);
        public static readonly string SpecHeightAuto = MeasUtil.ReplaceDot(NameStringTrace.SpecHeightAuto);
        public static readonly string SpecHeightMax = MeasUtil.ReplaceDot(NameStringTrace.SpecHeightMax);
        public static readonly string SpecThreshold = MeasUtil.ReplaceDot(NameStringTrace.SpecThreshold);
        public static readonly string SpecVisible = MeasUtil.ReplaceDot(NameStringTrace.SpecVisible);
        public static readonly string TrigRefLineVis = MeasUtil.ReplaceDot(NameStringTrace.TrigRefLineVis);
        public static readonly string UnwrapRef = MeasUtil.ReplaceDot(NameStringTrace.UnwrapRef);
        public static readonly string VectXCtr = MeasUtil.ReplaceDot(NameStringTrace.VectXCtr);
        public static readonly string Visible = MeasUtil.ReplaceDot(NameStringTrace.Visible);
        public static readonly string XEyeLength = MeasUtil.ReplaceDot(NameStringTrace.XEyeLength);
        public static readonly string XLeft = MeasUtil.ReplaceDot(NameStringTrace.XLeft);
        public static readonly string XLog = MeasUtil.ReplaceDot(NameStringTrace.XLog);
        public static readonly string XWidth = MeasUtil.ReplaceDot(NameStringTrace.XWidth);
        public static readonly string XRefPos = MeasUtil.ReplaceDot(NameStringTrace.XRefPos);
        public static readonly string XRefValue = MeasUtil.ReplaceDot(NameStringTrace.XRefValue);
        public static readonly string XRight = MeasUtil.ReplaceDot(NameStringTrace.XRight);
        /// <summary>
        /// EdgeEvmNameStrings also declares XScaleAuto, as a const holding XScaleAuto. This one
        /// comes from NameStringTrace through ReplaceDot, so the two need not be equal, and callers
        /// must name the class they mean.
        /// </summary>
        public static readonly string XScaleAuto = MeasUtil.ReplaceDot(NameStringTrace.XScaleAuto);
        public static readonly string YCoordinate = MeasUtil.ReplaceDot(NameStringTrace.YCoordinate);
        public static readonly string YAutoScale = MeasUtil.ReplaceDot(NameStringTrace.YAutoScale);
        public static readonly string YPerDiv = MeasUtil.ReplaceDot(NameStringTrace.YPerDiv);
        public static readonly string YLogRatio = MeasUtil.ReplaceDot(NameStringTrace.YLogRatio);
        public static readonly string YRefLevel = MeasUtil.ReplaceDot(NameStringTrace.YRefLevel);
        public static readonly string YRefPos = MeasUtil.ReplaceDot(NameStringTrace.YRefPos);
        public static readonly string YRefPosEnum = MeasUtil.ReplaceDot(NameStringTrace.YRefPosEnum);
        public static readonly string YRefTrackRange = MeasUtil.ReplaceDot(NameStringTrace.YRefTrackRange);
        public static readonly string YRefVisible = MeasUtil.ReplaceDot(NameStringTrace.YRefVisible);
        public static readonly string YUnit = MeasUtil.ReplaceDot(NameStringTrace.YUnit);

        /// <summary>
        /// This group, starting with DataName, covers marker settings and is built the same way as
        /// the fields above.
        /// </summary>
        public static readonly string DataName = MeasUtil.ReplaceDot(NameStringTrace.DataName);
        public static readonly string MkrCarrier = MeasUtil.ReplaceDot(NameStringTrace.MkrCarrier);
        public static readonly string MkrCouple = MeasUtil.ReplaceDot(NameStringTrace.MkrCouple);
        public static readonly string MkrFreqCount = MeasUtil.ReplaceDot(NameStringTrace.MkrFreqCount);
        public static readonly string MkrOffsetVisible = MeasUtil.ReplaceDot(NameStringTrace.MkrOffsetVisible);
        public static readonly string MkrOffsetX = MeasUtil.ReplaceDot(NameStringTrace.MkrOffsetX);
        public static readonly string MkrOffsetY = MeasUtil.ReplaceDot(NameStringTrace.MkrOffsetY);
        public static readonly string MkrOffsetZ = MeasUtil.ReplaceDot(NameStringTrace.MkrOffsetZ);
        public static readonly string MkrPeakTrack = MeasUtil.ReplaceDot(NameStringTrace.MkrPeakTrack);
        public static readonly string MkrPoint = MeasUtil.ReplaceDot(NameStringTrace.MkrPoint);
        public static readonly string MkrPolarFmt = MeasUtil.ReplaceDot(NameStringTrace.MkrPolarFmt);
        public static readonly string MkrTrcSelVisible = MeasUtil.ReplaceDot(NameStringTrace.MkrTrcSelVisible);
        public static readonly string MkrVisible = MeasUtil.ReplaceDot(NameStringTrace.MkrVisible);
        /// <summary>
        /// YBottom and YTop follow the marker fields and use the same pattern. Fields in this block
        /// initialise in declaration order, which has no effect here because none reads another.
        /// </summary>
        public static readonly string YBottom = MeasUtil.ReplaceDot(NameStringTrace.YBottom);
        public static readonly string YTop = MeasUtil.ReplaceDot(NameStringTrace.YTop);
    }
}
