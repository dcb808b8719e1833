// Stand-in for the host platform's VSA engine: IState (AgtVsaDataLib).
namespace AgtVsaDataLib
{
    public interface IState
    {
    }
}
