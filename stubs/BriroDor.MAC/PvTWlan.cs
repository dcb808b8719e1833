// Stand-in for the host platform's measurement engines and signal processing: PvTWlan (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class PvTWlan
    {
    }
}
