// Stand-in for the host platform's services: IMsrLicenseState (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public interface IMsrLicenseState
    {
        bool IsLicensed(object feature);
    }
}
