// Stand-in for the host platform's services: WLSViewSelect (BriroDor.Application).
namespace BriroDor.Application
{
    public class WLSViewSelect
    {
        public static object Priview { get; set; }
    }
}
