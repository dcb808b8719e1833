// Stand-in for the host platform's data model: ConvertNonlinearAmplitude (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ConvertNonlinearAmplitude
    {
        public static double AmpereToDbm(double p0, double p1) { return default(double); }
        public static double DbgToDbm(double p0, double p1) { return default(double); }
        public static double DbmToAmpere(double p0, double p1) { return default(double); }
        public static double DbmToDbg(double p0, double p1) { return default(double); }
        public static double DbmToDbma(double p0, double p1) { return default(double); }
        public static double DbmToDbmv(double p0, double p1) { return default(double); }
        public static double DbmToDbpt(double p0, double p1) { return default(double); }
        public static double DbmToDbpw(double p0) { return default(double); }
        public static double DbmToDbua(double p0, double p1) { return default(double); }
        public static double DbmToDbuam(double p0, double p1) { return default(double); }
        public static double DbmToDbuv(double p0, double p1) { return default(double); }
        public static double DbmToDbuvm(double p0, double p1) { return default(double); }
        public static double DbmToVolt(double p0, double p1) { return default(double); }
        public static double DbmToWatt(double p0) { return default(double); }
        public static double DbmaToDbm(double p0, double p1) { return default(double); }
        public static double DbmvToDbm(double p0, double p1) { return default(double); }
        public static double DbptToDbm(double p0, double p1) { return default(double); }
        public static double DbpwToDbm(double p0) { return default(double); }
        public static double DbuaToDbm(double p0, double p1) { return default(double); }
        public static double DbuamToDbm(double p0, double p1) { return default(double); }
        public static double DbuvToDbm(double p0, double p1) { return default(double); }
        public static double DbuvmToDbm(double p0, double p1) { return default(double); }
        public static double VoltToDbm(double p0, double p1) { return default(double); }
        public static double WattToDbm(double p0) { return default(double); }
    }
}
