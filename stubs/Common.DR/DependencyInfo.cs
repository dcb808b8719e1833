// Stand-in for the host platform's data model: DependencyInfo (Common.DR).
namespace Common.DR
{
    public class DependencyInfo
    {
    }
}
