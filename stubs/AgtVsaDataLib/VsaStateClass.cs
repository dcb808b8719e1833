// Stand-in for the host platform's VSA engine: VsaStateClass (AgtVsaDataLib), the creatable state store.
namespace AgtVsaDataLib
{
    public class VsaStateClass : VsaState
    {
    }
}
