// Stand-in for the host platform's VSA engine: VsaObwStep (BriroDor.Vsa.Measurement).
namespace BriroDor.Vsa.Measurement
{
    public class VsaObwStep
    {
    }
}
