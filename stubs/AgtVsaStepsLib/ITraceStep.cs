// Stand-in for the host platform's VSA engine: ITraceStep (AgtVsaStepsLib).
namespace AgtVsaStepsLib
{
    public interface ITraceStep
    {
        int index { get; set; }
    }
}
