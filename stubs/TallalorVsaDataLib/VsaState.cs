// Stand-in for the host platform's VSA engine: VsaState (TallalorVsaDataLib), the interface of the engine's state store (AgtVsaDataLib.VsaState).
namespace TallalorVsaDataLib
{
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("00000000-0000-0000-0000-000000000000"), System.Runtime.InteropServices.CoClass(typeof(VsaStateClass))]
    public interface VsaState : IState
    {
    }
}
