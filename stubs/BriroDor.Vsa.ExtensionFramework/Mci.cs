// Stand-in for the host platform's VSA engine: Mci (BriroDor.Vsa.ExtensionFramework).
namespace BriroDor.Vsa.ExtensionFramework
{
    public class Mci
    {
        public static object Common { get; set; }
    }
}
