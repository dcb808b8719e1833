// Stand-in for the host platform's services: XsaConfigUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class XsaConfigUtil
    {
        public static bool IsStandalone { get; set; }
    }
}
