// Stand-in for the host platform's services: Spectrum (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class Spectrum
    {
    }
}
