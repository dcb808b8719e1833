// Stand-in for the host platform's services: TddLteAdvType (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public enum TddLteAdvType
    {
    }
}
