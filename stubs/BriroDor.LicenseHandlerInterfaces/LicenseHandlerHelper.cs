// Stand-in for the host platform's services: LicenseHandlerHelper (BriroDor.LicenseHandlerInterfaces).
namespace BriroDor.LicenseHandlerInterfaces
{
    public class LicenseHandlerHelper
    {
        public static global::BriroDor.LicenseHandlerInterfaces.ILogicalLicenseHandler GetLicenseHandler() => default;
    }
}
