// Stand-in for the host platform's services: Traces (BriroDor.MeasCoreCommon).
namespace BriroDor.MeasCoreCommon
{
    public class Traces
    {
    }
}
