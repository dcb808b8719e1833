// Stand-in for the host platform's command (SCPI) and UI layer: ConvertAmplitudeAndPower (Keysight.Ccl.Api.UnitConversions).
using System;

namespace Keysight.Ccl.Api.UnitConversions
{
    // Converts a power in dBm to and from watts, volts and amperes (and their dB forms) across the given impedance in ohms.
    public class ConvertAmplitudeAndPower
    {
        public static double DbmToWatt(double dbm) { return Math.Pow(10, (dbm - 30) / 10); }
        public static double WattToDbm(double watt) { return 10 * Math.Log10(watt) + 30; }
        public static double DbmToDbpw(double dbm) { return dbm + 90; }
        public static double DbpwToDbm(double dbpw) { return dbpw - 90; }

        public static double DbmToVrms(double dbm, double impedance) { return Math.Sqrt(DbmToWatt(dbm) * impedance); }
        public static double VrmsToDbm(double vrms, double impedance) { return WattToDbm(vrms * vrms / impedance); }
        public static double DbmToDbmv(double dbm, double impedance) { return 20 * Math.Log10(DbmToVrms(dbm, impedance) / 1e-3); }
        public static double DbmvToDbm(double dbmv, double impedance) { return VrmsToDbm(1e-3 * Math.Pow(10, dbmv / 20), impedance); }
        public static double DbmToDbuv(double dbm, double impedance) { return 20 * Math.Log10(DbmToVrms(dbm, impedance) / 1e-6); }
        public static double DbuvToDbm(double dbuv, double impedance) { return VrmsToDbm(1e-6 * Math.Pow(10, dbuv / 20), impedance); }

        public static double DbmToAmpere(double dbm, double impedance) { return Math.Sqrt(DbmToWatt(dbm) / impedance); }
        public static double AmpereToDbm(double ampere, double impedance) { return WattToDbm(ampere * ampere * impedance); }
        public static double DbmToDbma(double dbm, double impedance) { return 20 * Math.Log10(DbmToAmpere(dbm, impedance) / 1e-3); }
        public static double DbmaToDbm(double dbma, double impedance) { return AmpereToDbm(1e-3 * Math.Pow(10, dbma / 20), impedance); }
        public static double DbmToDbua(double dbm, double impedance) { return 20 * Math.Log10(DbmToAmpere(dbm, impedance) / 1e-6); }
        public static double DbuaToDbm(double dbua, double impedance) { return AmpereToDbm(1e-6 * Math.Pow(10, dbua / 20), impedance); }
    }
}
