// Stand-in for the host platform's services: CDMA2KType (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public enum CDMA2KType
    {
        CDMA2K,
    }
}
