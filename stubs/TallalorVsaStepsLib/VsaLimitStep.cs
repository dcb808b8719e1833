// Stand-in for the host platform's VSA engine: VsaLimitStep (TallalorVsaStepsLib).
namespace TallalorVsaStepsLib
{
    public class VsaLimitStep
    {
        public object IfcTraceThread { get; set; }
    }
}
