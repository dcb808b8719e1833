// Stand-in for the host platform's VSA engine: VsaAcpStepClass (AgtVsaStepsLib).
namespace AgtVsaStepsLib
{
    public class VsaAcpStepClass : BriroDor.GpsaPhysics.VsaAcpStep
    {
    }
}
