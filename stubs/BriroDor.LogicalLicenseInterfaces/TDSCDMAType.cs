// Stand-in for the host platform's services: TDSCDMAType (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public enum TDSCDMAType
    {
        Enhanced,
        EnhancedC,
        EnhancedU,
        HSDPA,
        MEQ,
        TDSCDMA,
    }
}
