// Stand-in for the host platform's VSA engine: VsaObwStepClass (AgtVsaStepsLib).
namespace AgtVsaStepsLib
{
    public class VsaObwStepClass : BriroDor.Vsa.Measurement.VsaObwStep
    {
    }
}
