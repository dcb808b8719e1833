// Stand-in for the host platform's services: ExternalDigitizerControl (BriroDor.LogicalLicenses).
namespace BriroDor.LogicalLicenses
{
    public class ExternalDigitizerControl
    {
        public bool IsAnyEdcSupportedIFOutLicensed => false;
    }
}
