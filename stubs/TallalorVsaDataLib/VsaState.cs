// Stand-in for the host platform's VSA engine: VsaState (TallalorVsaDataLib), the interface of the engine's state store (AgtVsaDataLib.VsaState).
namespace TallalorVsaDataLib
{
    public interface VsaState : IState
    {
    }
}
