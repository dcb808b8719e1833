// Stand-in for the host platform's measurement engines and signal processing: WLANListSequencerMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WLANListSequencerMac
    {
    }
}
