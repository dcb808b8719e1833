// Stand-in for the host platform's services: WiMaxVsaOFDMASubCarrierSelect (BriroDor.Application).
namespace BriroDor.Application
{
    public enum WiMaxVsaOFDMASubCarrierSelect
    {
        FirstSC,
    }
}
