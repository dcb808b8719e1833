// Stand-in for the host platform's physics and hardware layer: CdpCdma2k (BriroDor.Instrument.Shared.Utils).
namespace BriroDor.Instrument.Shared.Utils
{
    public class CdpCdma2k
    {
    }
}
