// Stand-in for the host platform's services: ILicenseHandler (BriroDor.LicenseHandlerInterfaces).
namespace BriroDor.LicenseHandlerInterfaces
{
    public interface ILicenseHandler
    {
        string GetModelNumber();
        bool IsLicenseInstalled(string a0, object a1);
    }
}
