// Stand-in for the host platform's services: IoUtils (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class IoUtils
    {
    }
}
