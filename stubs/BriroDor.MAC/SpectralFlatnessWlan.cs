// Stand-in for the host platform's measurement engines and signal processing: SpectralFlatnessWlan (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class SpectralFlatnessWlan
    {
    }
}
