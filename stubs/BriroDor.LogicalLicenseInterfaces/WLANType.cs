// Stand-in for the host platform's services: WLANType (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public enum WLANType
    {
    }
}
