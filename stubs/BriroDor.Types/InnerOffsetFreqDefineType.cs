// Stand-in for the host platform's data model: InnerOffsetFreqDefineType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum InnerOffsetFreqDefineType
    {
        OneFiveM,
        AbsoluteFreqToBtsCenter,
        AbsoluteFreqToRefCarrier,
        RelativeFreqToCarrierEdge,
        RelativeFreqToCarrierCenter,
        DistanceFromCarrierEdge,
        DistanceFromCarrierCenter,
        CenterToCarrier,
        Custom,
        SegmentToCarrier,
        DBDC3GPP,
        SegmentToSegment,
        SegmentToSegmentMinimalOverlap,
        EdgeFreqNand,
        RelToCarrierEdge,
        Absolute,
        Rbw3,
        Rbw4,
        Rbw,
        ReferenceSpan,
        ReferenceSpanAndRbw,
    }
}
