// Stand-in for the host platform's VSA engine: ICounter (AgtVsaStepsLib).
namespace AgtVsaStepsLib
{
    public interface ICounter
    {
    }
}
