// Stand-in for the host platform's services: Cdma1xevType (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public enum Cdma1xevType
    {
        CDMA1XEV,
    }
}
