// Stand-in for the host platform's VSA engine: VsaStateClass (TallalorVsaDataLib), the
// creatable state store.
namespace TallalorVsaDataLib
{
    public class VsaStateClass : AgtVsaDataLib.VsaState
    {
    }
}
