// Stand-in for the host platform's services: FddLteAdvType (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public enum FddLteAdvType
    {
    }
}
