// Stand-in for the host platform's data model: WiMaxVsaOFDMAFftSize (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WiMaxVsaOFDMAFftSize
    {
    }
}
