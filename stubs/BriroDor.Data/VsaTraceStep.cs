// Stand-in for the host platform's data model: VsaTraceStep (BriroDor.Data).
namespace BriroDor.Data
{
    public class VsaTraceStep
    {
        public global::TallalorTrace.ITraceThread IfcTraceThread { get; set; }
        public bool IsLastStep { get; set; }
        public object InternalKeys { get; set; }
    }
}
