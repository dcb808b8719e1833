// Stand-in for the host platform's services: IScanCollection (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public interface IScanCollection
    {
    }
}
