// Stand-in for the host platform's services: DiagTraceSwitch (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class DiagTraceSwitch
    {
        public bool TraceInfo { get; set; }
        public DiagTraceSwitch(string a0, string a1) { }
        public DiagTraceSwitch(string a0, string a1, string a2) { }
        public DiagTraceSwitch() { }
    }
}
