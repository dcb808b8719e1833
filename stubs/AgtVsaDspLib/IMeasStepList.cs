// Stand-in for the host platform's VSA engine: IMeasStepList (AgtVsaDspLib).
namespace AgtVsaDspLib
{
    public interface IMeasStepList
    {
    }
}
