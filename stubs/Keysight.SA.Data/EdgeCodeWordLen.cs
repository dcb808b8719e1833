// Stand-in for the host platform's data model: EdgeCodeWordLen (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class EdgeCodeWordLen
    {
        public static int NarrowedQam16 { get; set; }
        public static int NarrowedQam32 { get; set; }
        public static int NarrowedQpsk { get; set; }
        public static int NoEdge { get; set; }
        public static int Qpsk { get; set; }
    }
}
