// Stand-in for the host platform's services: EnumUtils (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class EnumUtils
    {
    }
}
