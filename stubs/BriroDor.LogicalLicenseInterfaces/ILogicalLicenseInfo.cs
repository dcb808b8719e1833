// Stand-in for the host platform's services: ILogicalLicenseInfo (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public interface ILogicalLicenseInfo
    {
        object Property { get; }
    }
}
