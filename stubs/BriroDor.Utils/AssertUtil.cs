// Stand-in for the host platform's services: AssertUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class AssertUtil
    {
    }
}
