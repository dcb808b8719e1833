// Stand-in for the host platform's data model: ConvertNonlinearAmplitude (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    /// <summary>
    /// Every method of this stub returns 0 and ignores its value and impedance, whereas the host
    /// platform's class converts the amplitude between the named units, so a round trip such as
    /// DbmToWatt then WattToDbm gives 0 here, not the starting level.
    /// </summary>
    public class ConvertNonlinearAmplitude
    {
        public static double AmpereToDbm(double value, double impedance) { return default(double); }
        public static double DbgToDbm(double value, double impedance) { return default(double); }
        public static double DbmToAmpere(double value, double impedance) { return default(double); }
        public static double DbmToDbg(double value, double impedance) { return default(double); }
        public static double DbmToDbma(double value, double impedance) { return default(double); }
        public static double DbmToDbmv(double value, double impedance) { return default(double); }
        public static double DbmToDbpt(double value, double impedance) { return default(double); }
        public static double DbmToDbpw(double value) { return default(double); }
        public static double DbmToDbua(double value, double impedance) { return default(double); }
        public static double DbmToDbuam(double value, double impedance) { return default(double); }
        public static double DbmToDbuv(double value, double impedance) { return default(double); }
        public static double DbmToDbuvm(double value, double impedance) { return default(double); }
        public static double DbmToVolt(double value, double impedance) { return default(double); }
        public static double DbmToWatt(double value) { return default(double); }
        public static double DbmaToDbm(double value, double impedance) { return default(double); }
        public static double DbmvToDbm(double value, double impedance) { return default(double); }
        public static double DbptToDbm(double value, double impedance) { return default(double); }
        public static double DbpwToDbm(double value) { return default(double); }
        public static double DbuaToDbm(double value, double impedance) { return default(double); }
        public static double DbuamToDbm(double value, double impedance) { return default(double); }
        public static double DbuvToDbm(double value, double impedance) { return default(double); }
        public static double DbuvmToDbm(double value, double impedance) { return default(double); }
        public static double VoltToDbm(double value, double impedance) { return default(double); }
        public static double WattToDbm(double value) { return default(double); }
    }
}
