// Stand-in for the host platform's data model: LicenseUtilWrapper (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class LicenseUtilWrapper
    {
    }
}
