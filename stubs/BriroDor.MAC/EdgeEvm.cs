// Stand-in for the host platform's measurement engines and signal processing: EdgeEvm (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class EdgeEvm
    {
    }
}
