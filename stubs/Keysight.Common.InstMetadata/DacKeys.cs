// Stand-in for the host platform's services: DacKeys (Keysight.Common.InstMetadata).
namespace Keysight.Common.InstMetadata
{
    public class DacKeys
    {
        public static string AliasedData => nameof(AliasedData);
        public static string Avg2DColExclKeys => nameof(Avg2DColExclKeys);
        public static string Avg2DRowExclKeys => nameof(Avg2DRowExclKeys);
        public static string DataLabel => nameof(DataLabel);
        public static string DataLabelIdxs => nameof(DataLabelIdxs);
        public static string DataXferFunc => nameof(DataXferFunc);
        public static string DemodAttrib => nameof(DemodAttrib);
        public static string DemodLTEXAxisSubframeTraces => nameof(DemodLTEXAxisSubframeTraces);
        public static string DemodOFDMSubcarStrt => nameof(DemodOFDMSubcarStrt);
        public static string DemodOFDMSubcarType => nameof(DemodOFDMSubcarType);
        public static string DemodOutPtsPerSym => nameof(DemodOutPtsPerSym);
        public static string FreqValidMax => nameof(FreqValidMax);
        public static string FreqValidMin => nameof(FreqValidMin);
        public static string MeasData => nameof(MeasData);
        public static string ResBW => nameof(ResBW);
        public static string TraceHintYCoord => nameof(TraceHintYCoord);
        public static string TraceHintYMax => nameof(TraceHintYMax);
        public static string TraceHintYMin => nameof(TraceHintYMin);
        public static string TraceHintYOnlySyms => nameof(TraceHintYOnlySyms);
        public static string TraceHintYRefPos => nameof(TraceHintYRefPos);
        public static string TrcLedBits => nameof(TrcLedBits);
        public static string UpdateLimitsReqd => nameof(UpdateLimitsReqd);
        public static string XCenterHackDisable => nameof(XCenterHackDisable);
        public static string XDelta => nameof(XDelta);
        public static string XDomain => nameof(XDomain);
        public static string XSegmentDelta => nameof(XSegmentDelta);
        public static string XSegmentDomain => nameof(XSegmentDomain);
        public static string XSegmentDraw => nameof(XSegmentDraw);
        public static string XSegmentLen => nameof(XSegmentLen);
        public static string XSegmentNames => nameof(XSegmentNames);
        public static string XSegmentStart => nameof(XSegmentStart);
        public static string XSegmentUnit => nameof(XSegmentUnit);
        public static string XStart => nameof(XStart);
        public static string XUnit => nameof(XUnit);
        public static string YUnit => nameof(YUnit);
        public static string ZeroPadding => nameof(ZeroPadding);
    }
}
