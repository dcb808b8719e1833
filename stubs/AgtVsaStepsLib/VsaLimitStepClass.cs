// Stand-in for the host platform's VSA engine: VsaLimitStepClass (AgtVsaStepsLib).
namespace AgtVsaStepsLib
{
    public class VsaLimitStepClass : TallalorVsaStepsLib.VsaLimitStep
    {
    }
}
