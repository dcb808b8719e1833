// Stand-in for the host platform's measurement engines and signal processing: VsaObwStep (BriroDor.MacUtilities).
namespace BriroDor.MacUtilities
{
    public class VsaObwStep
    {
    }
}
