// Stand-in for the host platform's VSA engine: VsaMultiScanStepClass (AgtVsaStepsLib).
namespace AgtVsaStepsLib
{
    public class VsaMultiScanStepClass : BriroDor.MacUtilities.VsaMultiScanStep
    {
    }
}
