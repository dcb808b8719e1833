// Stand-in for the host platform's measurement engines and signal processing: Harmonics (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Harmonics
    {
    }
}
