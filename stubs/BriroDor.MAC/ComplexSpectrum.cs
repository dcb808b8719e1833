// Stand-in for the host platform's measurement engines and signal processing: ComplexSpectrum (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ComplexSpectrum
    {
    }
}
