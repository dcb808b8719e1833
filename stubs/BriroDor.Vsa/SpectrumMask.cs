// Stand-in for the host platform's VSA engine: SpectrumMask (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class SpectrumMask
    {
    }
}
