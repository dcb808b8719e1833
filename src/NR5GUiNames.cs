/*
 * Collects the string keys and visible texts the NR5G user interface uses to find tab views,
 * entries, tables, bands and trace settings. Most are compile-time constants whose value is the
 * text itself. The trace and marker names are static read-only fields instead, each taken once
 * from NameStringTrace through MeasUtil.ReplaceDot when the class is initialized. Nothing here is
 * changed at run time, so a lookup succeeds only when the caller's string matches one of these
 * values exactly.
 */
using System;

using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements
{
    /// <summary>
    /// String Name of UI Element
    /// </summary>
    public static class NR5GUiNames
    {
        /// <summary>
        /// These keys hold the same text as their constant names, as most entries below do; the few
        /// values that differ from their names are noted where they appear.
        /// </summary>
        public const string DummyTrue = "DummyTrue";
        public const string InvisibleBool = "InvisibleBool";
        public const string InvisibleInt = "InvisibleInt";

        // tab view name
        public const string ComponentCarriersTab = "Component Carriers";
        /// <summary>
        /// Tab names are written as shown text with spaces, while the entry and table keys further
        /// down are single words; a lookup must use the exact value, spaces included.
        /// </summary>
        public const string MeasTimeTab = "Meas Time";
        public const string SyncFormatTab = "Sync Format";
        public const string DecodeTab = "Decode";
        public const string ChannelProfileTab = "Channel Profile";

        /// <summary>
        /// Both shadow-view keys end in TabView, a suffix the constant names drop.
        /// </summary>
        public const string ActiveTraceShadowObw = "ActiveTraceShadowObwTabView";
        public const string ActiveTraceShadowAcp = "ActiveTraceShadowAcpTabView";

        public const string DigDemodEntry = "DigDemodEntry";
        public const string PhaseDelayEntry = "PhaseDelayEntry";

        public const string CarrierSetupEntry = "CarrierSetupEntry";

        public const string OffsetSetupEntry = "OffsetSetupEntry";

        /// <summary>
        /// The value adds an NR5GEvmAcp prefix that the constant name lacks, so a search for the
        /// text "OffsetTable" would not find this table. The Offset keys that follow are related
        /// only by their names.
        /// </summary>
        public const string OffsetTable = "NR5GEvmAcpOffsetTable";
        public const string OffsetAcpOn = "OffsetAcpOn";
        public const string OffsetFreq = "OffsetFreq";
        public const string OffsetBw = "OffsetBw";
        public const string OffsetAlpha = "OffsetAlpha";

        public const string OffsetLimitsOn = "OffsetLimitsOn";
        public const string OffsetLimit = "OffsetLimit";

        public const string ObwLimit = "ObwLimit";
        public const string ObwLimitTest = "ObwLimitTest";

        public const string Etc1AttrTitle = "Etc1AttrTitle";

        public const string Etc2AttrTable = "Etc2AttrTable";
        public const string Etc2AttrTitle = "Etc2AttrTitle";

        public const string Etc2CcBwBand = "Etc2CcBwBand";

        /// <summary>
        /// Full and short forms of the same caption, so a caller can use "CC" where "Component
        /// Carrier" does not fit.
        /// </summary>
        public const string ComponentCarrier = "Component Carrier";
        public const string ComponentCarrierShort = "CC";

        public const string MeasureCarrier = "Measure Carrier";
        /// <summary>
        /// Same words as MeasureCarrier, but with a carriage return and line feed in place of the
        /// space, so a control that honours line breaks shows "Measure" above "Carrier".
        /// </summary>
        public const string MeasureCarrier2Lines = "Measure\r\nCarrier";

        public const string FrequencyOffset = "Frequency Offset";

        public const string SystemBW = "System BW";

        /// <summary>
        /// The value is "Spectrum" alone; the word Invert appears only in the constant name, so the
        /// shown text and any match use "Spectrum".
        /// </summary>
        public const string InvertSpectrum = "Spectrum";
        public const string ULDLConfig = "UL/DL Config";
        public const string GwGPUpLen = "Gw/GP/Up Len";

        /// <summary>
        /// Each Band key matches a label above with its spaces and slashes removed and Band
        /// appended. For example, "Gw/GP/Up Len" becomes "GwGPUpLenBand".
        /// </summary>
        public const string MeasureCarrierBand = "MeasureCarrierBand";
        public const string FrequencyOffsetBand = "FrequencyOffsetBand";
        public const string SystemBWBand = "SystemBWBand";

        public const string ULDLConfigBand = "ULDLConfigBand";
        public const string GwGPUpLenBand = "GwGPUpLenBand";

        /// <summary>
        /// A data key paired with a title key, the same split used by Etc2AttrTable and
        /// Etc2AttrTitle.
        /// </summary>
        public const string RbAllocData = "RbAllocData";
        public const string RbAllocTitle = "RbAllocTitle";
        public const string ULNonAllocInclude = "ULNonAllocInclude";
        public const string Const = "Const";
        public const string MBSFNSubFrameConfigAndPMCH = "MBSFNSubFrameConfigAndPMCH";

        public const string DciDecodeParamTable = "DciDecodeParamTable";
        public const string RntiRangeTable = "RntiRangeTable";
        public const string ReportedPmiTable = "ReportedPmiTable";

        public const string BasicCtrlInclude1Table = "BasicCtrlInclude1Table";
        public const string BasicCtrlInclude2Table = "BasicCtrlInclude2Table";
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
        /// <summary>
        /// Uplink per-slot keys come as a base name plus numbered 1 and 2 variants for both PUSCH
        /// and PUCCH, six distinct strings in all.
        /// </summary>
        public const string ULPUSCHPerSlotParTable = "ULPUSCHPerSlotParTable";
        public const string ULPUSCHPerSlotPar1Table = "ULPUSCHPerSlotPar1Table";
        public const string ULPUSCHPerSlotPar2Table = "ULPUSCHPerSlotPar2Table";
        public const string ULPUCCHPerSlotParTable = "ULPUCCHPerSlotParTable";
        public const string ULPUCCHPerSlotPar1Table = "ULPUCCHPerSlotPar1Table";
        public const string ULPUCCHPerSlotPar2Table = "ULPUCCHPerSlotPar2Table";

        public const string ConfigCCTable = "ConfigCCTable";
        public const string ConfigCCMoreTable = "ConfigCCMoreTable";
        /// <summary>
        /// The constant ends in Key, but the value is "ConfigCCDiagram"; that value, without the
        /// suffix, is what identifies the diagram.
        /// </summary>
        public const string ConfigCCDiagramKey = "ConfigCCDiagram";

        /// <summary>
        /// Downlink and uplink names are kept as separate pairs, so code must pick the Dl or Ul key
        /// by direction instead of sharing one.
        /// </summary>
        public const string DlEffectiveUserCount = "DlEffectiveUserCount";
        public const string UlEffectiveUserCount = "UlEffectiveUserCount";

        public const string DlTraceData = "DlTraceData";
        public const string UlTraceData = "UlTraceData";

        public const string TraceCc = "TraceCc";
        public const string TraceFormat = "TraceFormat";

        /// <summary>
        /// From here to YTop the names are static read-only fields, not constants. Each value is
        /// computed at run time from NameStringTrace by MeasUtil.ReplaceDot, so it cannot be used
        /// where C# needs a constant, such as a case label or an attribute argument, and callers
        /// read it at run time instead of having it compiled in. If ReplaceDot throws, reading any
        /// of these fields raises TypeInitializationException, while the const members still work
        /// because their values live in the calling code.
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
        public static readonly string DataName = MeasUtil.ReplaceDot(NameStringTrace.DataName);

        /// <summary>
        /// Marker names follow the same pattern. YBottom and YTop come from NameStringTrace like
        /// the rest, even though they sit after the markers.
        /// </summary>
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
        public static readonly string YBottom = MeasUtil.ReplaceDot(NameStringTrace.YBottom);
        public static readonly string YTop = MeasUtil.ReplaceDot(NameStringTrace.YTop);
         
        /// <summary>
        /// The nine values equal their constant names, so "TM" followed by 1 through 9 rebuilds
        /// each one; the FDD EVM setup prefix in NR5GNameStrings is the same "TM" text.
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
        /// <summary>
        /// MinValue and MaxValue are key strings, not numbers: each holds the text of its name and
        /// carries no limit itself.
        /// </summary>
        public const string MinValue = "MinValue";
        public const string MaxValue = "MaxValue";

        /// <summary>
        /// Four layer keys numbered from 1, so an index i from 0 to 3 maps to "Layer" plus i + 1.
        /// </summary>
        public const string Layer1 = "Layer1";
        public const string Layer2 = "Layer2";
        public const string Layer3 = "Layer3";
        public const string Layer4 = "Layer4";

    }
}
