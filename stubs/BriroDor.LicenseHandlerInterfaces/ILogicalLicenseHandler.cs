// Stand-in for the host platform's services: ILogicalLicenseHandler (BriroDor.LicenseHandlerInterfaces).
namespace BriroDor.LicenseHandlerInterfaces
{
    public interface ILogicalLicenseHandler
    {
    }
}
