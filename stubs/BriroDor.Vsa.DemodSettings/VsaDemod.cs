// Stand-in for the host platform's VSA engine: VsaDemod (BriroDor.Vsa.DemodSettings).
namespace BriroDor.Vsa.DemodSettings
{
    public class VsaDemod
    {
    }
}
