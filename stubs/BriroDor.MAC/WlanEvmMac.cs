// Stand-in for the host platform's measurement engines and signal processing: WlanEvmMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WlanEvmMac
    {
        public enum SegmentType
        {
        }
    }
}
