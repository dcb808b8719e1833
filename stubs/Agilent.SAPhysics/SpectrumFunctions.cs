// Stand-in for the host platform's physics and hardware layer: SpectrumFunctions (Agilent.SAPhysics).
namespace Agilent.SAPhysics
{
    public class SpectrumFunctions
    {
        public static void Smooth(BriroDor.GPSA.ISpectrum spectrum, object p1) { }
    }
}
