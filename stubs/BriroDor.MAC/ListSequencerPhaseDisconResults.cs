// Stand-in for the host platform's measurement engines and signal processing: ListSequencerPhaseDisconResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum ListSequencerPhaseDisconResults
    {
        MaxPhaseDiscon,
        Status,
        CalcStatusGsmSet1,
        CalcStatusGsmSet2,
        CalcStatusGsmSet3,
        CalcStatusEdgeSet1,
        CalcStatusEdgeSet2,
        CalcStatusEdgeSet3,
        CalcStatusEdgeSet4,
        CalcStatusEdgeSet5,
    }
}
