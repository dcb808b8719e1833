// Stand-in for the host platform's VSA engine: NameStringVsa (BriroDor.Vsa.LTE).
namespace BriroDor.Vsa.LTE
{
    public class NameStringVsa
    {
        public const string AliasedData = "AliasedData";
        public const string ArbXValuesForTraces = "ArbXValuesForTraces";
        public const string Avg2DColExclKeys = "Avg2DColExclKeys";
        public const string Avg2DRowExclKeys = "Avg2DRowExclKeys";
        public const string Avg2DType = "Avg2DType";
        public const string ChannelNum = "ChannelNum";
        public const string DataLabel = "DataLabel";
        public const string DataLabelIdxs = "DataLabelIdxs";
        public const string DataOverload = "DataOverload";
        public const string DataRealTime = "DataRealTime";
        public const string DataXferFunc = "DataXferFunc";
        public const string DemodAttrib = "DemodAttrib";
        public const string DemodLTERBSlotTraces = "DemodLTERBSlotTraces";
        public const string DemodLTEXAxisSubframeTraces = "DemodLTEXAxisSubframeTraces";
        public const string DemodOFDMSubcarStrt = "DemodOFDMSubcarStrt";
        public const string DemodOFDMSubcarType = "DemodOFDMSubcarType";
        public const string DemodOutPtsPerSym = "DemodOutPtsPerSym";
        public const string DisplayAllLines = "DisplayAllLines";
        public const string InputCenter = "InputCenter";
        public const string InputZoom = "InputZoom";
        public const string Lim1_Display = "Lim1_Display";
        public const string Lim1_Draw = "Lim1_Draw";
        public const string Lim1_Enable = "Lim1_Enable";
        public const string Lim1_Fail = "Lim1_Fail";
        public const string Lim1_Name = "Lim1_Name";
        public const string Lim1_XDomain = "Lim1_XDomain";
        public const string Lim1_XRef = "Lim1_XRef";
        public const string Lim1_YFormat = "Lim1_YFormat";
        public const string Lim1_YMargin = "Lim1_YMargin";
        public const string Lim1_YRef = "Lim1_YRef";
        public const string Lim1_YRefTrace = "Lim1_YRefTrace";
        public const string Lim1_YRefUser = "Lim1_YRefUser";
        public const string Lim1_YSide = "Lim1_YSide";
        public const string Lim1_YUnit = "Lim1_YUnit";
        public const string LogicalChanNum = "LogicalChanNum";
        public const string LogicalChanOper = "LogicalChanOper";
        public const string MeasData = "MeasData";
        public const string PowerData = "PowerData";
        public const string ResBW = "ResBW";
        public const string RestartMeas = "RestartMeas";
        public const string TimeCorrectionsOff = "TimeCorrectionsOff";
        public const string TraceHintYCoord = "TraceHintYCoord";
        public const string TraceHintYMax = "TraceHintYMax";
        public const string TraceHintYMin = "TraceHintYMin";
        public const string TraceHintYOnlySyms = "TraceHintYOnlySyms";
        public const string TraceHintYRefPos = "TraceHintYRefPos";
        public const string TrcLedBits = "TrcLedBits";
        public const string TstLimCount = "TstLimCount";
        public const string UpdateLimitsReqd = "UpdateLimitsReqd";
        public const string UserCalConstsOn = "UserCalConstsOn";
        public const string XCenterHackDisable = "XCenterHackDisable";
        public const string XDelta = "XDelta";
        public const string XDomain = "XDomain";
        public const string XSegmentDelta = "XSegmentDelta";
        public const string XSegmentDomain = "XSegmentDomain";
        public const string XSegmentDraw = "XSegmentDraw";
        public const string XSegmentLen = "XSegmentLen";
        public const string XSegmentStart = "XSegmentStart";
        public const string XSegmentUnit = "XSegmentUnit";
        public const string XStart = "XStart";
        public const string XUnit = "XUnit";
        public const string YUnit = "YUnit";
        public const string ZeroPadding = "ZeroPadding";
    }
}
