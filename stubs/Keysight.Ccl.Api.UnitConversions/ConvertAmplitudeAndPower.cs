// Stand-in for the host platform's command (SCPI) and UI layer: ConvertAmplitudeAndPower (Keysight.Ccl.Api.UnitConversions).
namespace Keysight.Ccl.Api.UnitConversions
{
    public class ConvertAmplitudeAndPower
    {
        public static object AmpereToDbm(double a0, object a1) { return default; }
        public static object DbmaToDbm(double a0, object a1) { return default; }
        public static double DbmToAmpere(double a0, object a1) { return default; }
        public static double DbmToDbma(double a0, object a1) { return default; }
        public static double DbmToDbmv(double a0, object a1) { return default; }
        public static double DbmToDbpw(double a0) { return default; }
        public static double DbmToDbua(double a0, object a1) { return default; }
        public static double DbmToDbuv(double a0, object a1) { return default; }
        public static double DbmToVrms(double a0, object a1) { return default; }
        public static double DbmToVrms(object a0, double a1) { return default; }
        public static double DbmToWatt(double a0) { return default; }
        public static object DbmvToDbm(double a0, double a1) { return default; }
        public static object DbpwToDbm(double a0) { return default; }
        public static object DbuaToDbm(double a0, object a1) { return default; }
        public static double DbuvToDbm(double a0, object a1) { return default; }
        public static object VrmsToDbm(double a0, double a1) { return default; }
        public static object WattToDbm(double a0) { return default; }
    }
}
