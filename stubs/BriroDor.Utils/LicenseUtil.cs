// Stand-in for the host platform's services: LicenseUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class LicenseUtil
    {
    }
}
