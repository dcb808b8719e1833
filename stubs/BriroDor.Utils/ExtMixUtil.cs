// Stand-in for the host platform's services: ExtMixUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ExtMixUtil
    {
    }
}
