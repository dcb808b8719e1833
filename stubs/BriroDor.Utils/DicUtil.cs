// Stand-in for the host platform's services: DicUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class DicUtil
    {
    }
}
