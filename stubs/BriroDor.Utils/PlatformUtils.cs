// Stand-in for the host platform's services: PlatformUtils (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class PlatformUtils
    {
    }
}
