// Stand-in for the host platform's services: ViewUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ViewUtil
    {
    }
}
