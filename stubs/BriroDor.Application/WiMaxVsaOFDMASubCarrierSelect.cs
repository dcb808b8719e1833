// Stand-in for the host platform's services: WiMaxVsaOFDMASubCarrierSelect (BriroDor.Application).
namespace BriroDor.Application
{
    public class WiMaxVsaOFDMASubCarrierSelect
    {
        public static object FirstSC { get; set; }
    }
}
