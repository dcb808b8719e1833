// Stand-in for the host platform's data model: TraceMath (BriroDor.Types).
namespace BriroDor.Types
{
    public class TraceMath
    {
    }
}
