// Stand-in for the host platform's services: DiagTraceSwitch (BriroDor.Utils), a trace switch for diagnostics output.
namespace BriroDor.Utils
{
    public class DiagTraceSwitch : global::System.Diagnostics.TraceSwitch
    {
        public DiagTraceSwitch(string displayName, string description) : base(displayName, description) { }
        public DiagTraceSwitch(string displayName, string description, string defaultLevel) : base(displayName, description, defaultLevel) { }
    }
}
