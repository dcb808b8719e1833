// Stand-in for the host platform's services: ApplicationResourceHelper (BriroDor.Application).
namespace BriroDor.Application
{
    public class ApplicationResourceHelper
    {
        public static string GetEnglishMessage(object a0) => default;
        public static string GetMessage(System.Enum a0) => default;
        public static object GetResourceManager(global::BriroDor.ResourceCatalog.files.Common.CommonResources a0) => default;
    }
}
