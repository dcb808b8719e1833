// Stand-in for the host platform's VSA engine: IState (TallalorVsaDataLib), the second name of AgtVsaDataLib.IState.
namespace TallalorVsaDataLib
{
    public interface IState : AgtVsaDataLib.IState
    {
    }
}
