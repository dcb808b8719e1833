// Stand-in for the host platform's measurement engines and signal processing: GsmDefsGpsaVsa (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class GsmDefsGpsaVsa
    {
    }
}
