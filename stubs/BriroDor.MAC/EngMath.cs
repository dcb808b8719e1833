// Stand-in for the host platform's measurement engines and signal processing: EngMath (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class EngMath
    {
        public static Agilent.TMFrameworkInternal.Complex Exp(Agilent.TMFrameworkInternal.Complex p0) { return default; }
    }
}
