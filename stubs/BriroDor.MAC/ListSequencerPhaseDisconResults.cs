// Stand-in for the host platform's measurement engines and signal processing: ListSequencerPhaseDisconResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerPhaseDisconResults
    {
        public static BriroDor.MAC.ListSequencerPhaseDisconResults CalcStatusEdgeSet1 { get; set; }
        public static BriroDor.MAC.ListSequencerPhaseDisconResults CalcStatusEdgeSet2 { get; set; }
        public static BriroDor.MAC.ListSequencerPhaseDisconResults CalcStatusEdgeSet3 { get; set; }
        public static BriroDor.MAC.ListSequencerPhaseDisconResults CalcStatusEdgeSet4 { get; set; }
        public static BriroDor.MAC.ListSequencerPhaseDisconResults CalcStatusEdgeSet5 { get; set; }
        public static BriroDor.MAC.ListSequencerPhaseDisconResults CalcStatusGsmSet1 { get; set; }
        public static BriroDor.MAC.ListSequencerPhaseDisconResults CalcStatusGsmSet2 { get; set; }
        public static BriroDor.MAC.ListSequencerPhaseDisconResults CalcStatusGsmSet3 { get; set; }
        public static object MaxPhaseDiscon { get; set; }
        public static BriroDor.MAC.ListSequencerPhaseDisconResults Status { get; set; }
    }
}
