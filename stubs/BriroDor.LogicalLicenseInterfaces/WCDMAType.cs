// Stand-in for the host platform's services: WCDMAType (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public enum WCDMAType
    {
    }
}
