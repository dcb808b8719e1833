// Stand-in for the host platform's services: DacKeys (Keysight.Common.InstMetadata).
namespace Keysight.Common.InstMetadata
{
    public class DacKeys
    {
        public static object AliasedData { get; set; }
        public static object Avg2DColExclKeys { get; set; }
        public static object Avg2DRowExclKeys { get; set; }
        public static object DataLabel { get; set; }
        public static object DataLabelIdxs { get; set; }
        public static object DataXferFunc { get; set; }
        public static object DemodAttrib { get; set; }
        public static object DemodLTEXAxisSubframeTraces { get; set; }
        public static object DemodOFDMSubcarStrt { get; set; }
        public static object DemodOFDMSubcarType { get; set; }
        public static object DemodOutPtsPerSym { get; set; }
        public static object FreqValidMax { get; set; }
        public static object FreqValidMin { get; set; }
        public static object MeasData { get; set; }
        public static object ResBW { get; set; }
        public static object TraceHintYCoord { get; set; }
        public static object TraceHintYMax { get; set; }
        public static object TraceHintYMin { get; set; }
        public static object TraceHintYOnlySyms { get; set; }
        public static object TraceHintYRefPos { get; set; }
        public static object TrcLedBits { get; set; }
        public static object UpdateLimitsReqd { get; set; }
        public static object XCenterHackDisable { get; set; }
        public static object XDelta { get; set; }
        public static object XDomain { get; set; }
        public static object XSegmentDelta { get; set; }
        public static object XSegmentDomain { get; set; }
        public static object XSegmentDraw { get; set; }
        public static object XSegmentLen { get; set; }
        public static object XSegmentNames { get; set; }
        public static object XSegmentStart { get; set; }
        public static object XSegmentUnit { get; set; }
        public static object XStart { get; set; }
        public static object XUnit { get; set; }
        public static object YUnit { get; set; }
        public static object ZeroPadding { get; set; }
    }
}
