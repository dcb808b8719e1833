// Stand-in for the host platform's services: EscUtils (BriroDor.Application).
namespace BriroDor.Application
{
    /// <summary>
    /// Members return fixed defaults; all three license checks report false.
    /// </summary>
    public class EscUtils
    {
        public static double CalcSourceFreq(object freq, object numerator, object denominator, double offset) => default;
        public static global::Agilent.SAPhysics.CompatibleSource GetCompatibleSource() => default;
        public static global::BriroDor.Types.VisaInterfaceType GetInterfaceType() => default;
        public static bool InternalSource() => default;
        public static bool EscLicensed => false;
        public static bool SteppedTgLicensed => false;
        public static bool SweptTgLicensed => false;
    }
}
