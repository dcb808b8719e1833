// Stand-in for the host platform's services: TraceNumber (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class TraceNumber
    {
        public static int Trace1 { get; set; }
        public static int Trace2 { get; set; }
        public static int Trace3 { get; set; }
        public static int Trace4 { get; set; }
    }
}
