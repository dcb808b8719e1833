// Stand-in for the host platform's VSA engine: Mci (BriroDor.Vsa.ExtensionFramework).
namespace BriroDor.Vsa.ExtensionFramework
{
    public class Mci
    {
        public static class Common
        {
            public static class Designtime
            {
                // The designer category of the analyzer's components: none, so no designer opens them.
                public const string SACategoryName = "";
            }
        }
    }
}
