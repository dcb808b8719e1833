// Stand-in for the host platform's data model: RealTimeBwUtils (BriroDor.Types).
namespace BriroDor.Types
{
    public class RealTimeBwUtils
    {
    }
}
