// Stand-in for the host platform's measurement engines and signal processing: NR5GEvm (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class NR5GEvm
    {
    }
}
