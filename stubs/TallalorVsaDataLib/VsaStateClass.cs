// Stand-in for the host platform's VSA engine: VsaStateClass (TallalorVsaDataLib).
namespace TallalorVsaDataLib
{
    public class VsaStateClass
    {
    }
}
