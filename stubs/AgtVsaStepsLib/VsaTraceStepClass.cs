// Stand-in for the host platform's VSA engine: VsaTraceStepClass (AgtVsaStepsLib).
namespace AgtVsaStepsLib
{
    public class VsaTraceStepClass : BriroDor.Data.VsaTraceStep
    {
    }
}
