// Stand-in for the host platform's measurement engines and signal processing: WlanIbspSweep (BriroDor.MAC.WlanIbsp).
namespace BriroDor.MAC.WlanIbsp
{
    public class WlanIbspSweep
    {
    }
}
