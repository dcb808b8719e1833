// Stand-in for the host platform's data model: MetricsStrings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class MetricsStrings
    {
    }
}
