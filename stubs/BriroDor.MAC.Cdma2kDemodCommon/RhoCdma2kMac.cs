// Stand-in for the host platform's measurement engines and signal processing: RhoCdma2kMac (BriroDor.MAC.Cdma2kDemodCommon).
namespace BriroDor.MAC.Cdma2kDemodCommon
{
    public class RhoCdma2kMac
    {
    }
}
