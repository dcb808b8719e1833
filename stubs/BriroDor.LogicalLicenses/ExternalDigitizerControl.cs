// Stand-in for the host platform's services: ExternalDigitizerControl (BriroDor.LogicalLicenses).
namespace BriroDor.LogicalLicenses
{
    public class ExternalDigitizerControl : global::BriroDor.LogicalLicenseInterfaces.ILogicalLicenseInfo
    {
        public bool IsAnyEdcSupportedIFOutLicensed => false;
        public object Property => null;
    }
}
