// Stand-in for the host platform's measurement engines and signal processing: LteCevmMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class LteCevmMac
    {
        public enum BebopSyncModes
        {
        }
    }
}
