// Stand-in for the host platform's services: EscUtils (BriroDor.Application).
namespace BriroDor.Application
{
    public class EscUtils
    {
        public static double CalcSourceFreq(object a0, object a1, object a2, double a3) => default;
        public static global::Agilent.SAPhysics.CompatibleSource GetCompatibleSource() => default;
        public static global::BriroDor.Types.VisaInterfaceType GetInterfaceType() => default;
        public static bool InternalSource() => default;
        public static bool EscLicensed => false;
        public static bool SteppedTgLicensed => false;
        public static bool SweptTgLicensed => false;
    }
}
