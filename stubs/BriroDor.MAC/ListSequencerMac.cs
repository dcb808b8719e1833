// Stand-in for the host platform's measurement engines and signal processing: ListSequencerMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerMac
    {
        public delegate void PostLseqSettingsConflictMessageDelegate();
        public class WLAN11AC40MInterface
        {
        }
    }
}
