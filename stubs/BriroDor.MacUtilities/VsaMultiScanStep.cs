// Stand-in for the host platform's measurement engines and signal processing: VsaMultiScanStep (BriroDor.MacUtilities).
namespace BriroDor.MacUtilities
{
    public class VsaMultiScanStep
    {
    }
}
