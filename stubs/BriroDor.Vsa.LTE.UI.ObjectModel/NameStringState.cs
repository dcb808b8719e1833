// Stand-in for the host platform's VSA engine: NameStringState (BriroDor.Vsa.LTE.UI.ObjectModel).
namespace BriroDor.Vsa.LTE.UI.ObjectModel
{
    public static class NameStringState
    {
        public const string ZeroPadding = "ZeroPadding";
        public const string XSegmentDraw = "XSegmentDraw";
        public const string ArbXValuesForTraces = "ArbXValuesForTraces";
        public const string TstLimCount = "TstLimCount";
        public const string UpdateLimitsReqd = "UpdateLimitsReqd";
        public const string Lim1_YRefTrace = "Lim1_YRefTrace";
        public const string Lim1_YUnit = "Lim1_YUnit";
        public const string Lim1_YSide = "Lim1_YSide";
        public const string Lim1_YRefUser = "Lim1_YRefUser";
        public const string Lim1_YRef = "Lim1_YRef";
        public const string Lim1_YMargin = "Lim1_YMargin";
        public const string Lim1_YFormat = "Lim1_YFormat";
        public const string Lim1_XRef = "Lim1_XRef";
        public const string Lim1_XDomain = "Lim1_XDomain";
        public const string Lim1_Name = "Lim1_Name";
        public const string Lim1_Fail = "Lim1_Fail";
        public const string Lim1_Enable = "Lim1_Enable";
        public const string Lim1_Draw = "Lim1_Draw";
        public const string Lim1_Display = "Lim1_Display";
        public const string PowerData = "PowerData";
        public const string InputZoom = "InputZoom";
        public const string TraceHintYOnlySyms = "TraceHintYOnlySyms";
        public const string TraceHintYRefPos = "TraceHintYRefPos";
        public const string TraceHintYCoord = "TraceHintYCoord";
        public const string TraceHintYMin = "TraceHintYMin";
        public const string YUnit = "YUnit";
        public const string MeasData = "MeasData";
        public const string TraceHintYMax = "TraceHintYMax";
        public const string DemodLTERBSlotTraces = "DemodLTERBSlotTraces";
        public const string Avg2DType = "Avg2DType";
        public const string DemodAttrib = "DemodAttrib";
        public const string XCenterHackDisable = "XCenterHackDisable";
        public const string XStart = "XStart";
        public const string XUnit = "XUnit";
        public const string XDomain = "XDomain";
        public const string XDelta = "XDelta";
        public const string ResBW = "ResBW";
        public const string AliasedData = "AliasedData";
        public const string FreqValidMax = "FreqValidMax";
        public const string FreqValidMin = "FreqValidMin";
        public const string TrcLedBits = "TrcLedBits";
        public const string Idx = "Idx";
        public const string SummaryValue = "SummaryValue";
        public const string SummaryValueAttrib = "SummaryValueAttrib";
        public const string SummaryValueUnits = "SummaryValueUnits";
        public const string SummaryValueNames = "SummaryValueNames";
        public const string SummaryValueIdxs = "SummaryValueIdxs";
        public const string SummaryRowsNarrow = "SummaryRowsNarrow";
        public const string SummaryRowsWide = "SummaryRowsWide";
        public const string SummaryHasSymbols = "SummaryHasSymbols";
        public const string DemodType = "DemodType";
        public const string DemodBitsPerSymbol = "DemodBitsPerSymbol";
        public const string TrcLedReason = "TrcLedReason";
    }
}
