// Stand-in for the host platform's services: GSMType (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public enum GSMType
    {
        EDGE,
        EnhancedA,
        EnhancedC,
        GMSK,
        GSM,
        OPT017,
    }
}
