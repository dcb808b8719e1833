// Stand-in for the host platform's services: Framework (MeasCoreCommon).
namespace MeasCoreCommon
{
    public class Framework
    {
    }
}
