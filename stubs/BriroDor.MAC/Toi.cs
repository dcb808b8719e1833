// Stand-in for the host platform's measurement engines and signal processing: Toi (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Toi
    {
    }
}
