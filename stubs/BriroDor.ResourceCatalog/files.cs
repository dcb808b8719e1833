// Stand-in for the host platform's services: files (BriroDor.ResourceCatalog).
namespace BriroDor.ResourceCatalog
{
    public class files
    {
        public class Common
        {
            public class CommonResources
            {
            }
        }
    }
}
