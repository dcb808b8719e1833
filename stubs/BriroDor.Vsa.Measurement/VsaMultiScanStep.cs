// Stand-in for the host platform's VSA engine: VsaMultiScanStep (BriroDor.Vsa.Measurement).
namespace BriroDor.Vsa.Measurement
{
    public class VsaMultiScanStep
    {
    }
}
