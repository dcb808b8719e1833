// Stand-in for a USB power sensor/meter attached to this machine: a simulated single-channel meter that
// answers as an N1911A at its own USB resource string. It reads the simulated carrier's power
// (SIMULATED_CARRIER, through SimulatedInput) plus its own noise floor, scaled by the cal factor it was
// given; it is broadband, since the code sets no frequency on it. It takes the commands the power meter
// code sends and answers its queries; a query it does not know gets no answer (a timeout).
namespace Agilent.TMFrameworkInternal.InstrumentIO
{
    internal static class SimulatedPowerMeter
    {
        internal const string Address = "USB0::4660::4096::SIM0001::0::INSTR";
        const double NoiseFloorDbm = -70.0;
        static double _calFactorPercent = 100.0;

        internal static bool IsAt(string address) => string.Equals(address, Address, System.StringComparison.OrdinalIgnoreCase);

        // One command line; returns the answers of its queries joined by ';', or null when it asks nothing.
        internal static string Execute(string line)
        {
            string answer = null;
            foreach (var part in line.Split(';'))
            {
                string cmd = part.Trim().ToUpperInvariant();
                string reply = null;
                if (cmd.StartsWith("SENS:CORR:CFAC ") && double.TryParse(cmd.Substring(15), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double cf) && cf > 0)
                    _calFactorPercent = cf;
                else if (cmd == "*IDN?") reply = "Simulated,N1911A,SIM0001,A1.00.00";
                else if (cmd == "*OPT?") reply = "";
                else if (cmd == "*OPC?") reply = "1";
                else if (cmd == "SYST:ERR?") reply = "+0,\"No error\"";
                else if (cmd == "STAT:OPER:MEAS:SUMM:COND?") reply = "0";
                else if (cmd == "FETCH?" || cmd == "FETCH2?") reply = ReadingDbm().ToString("E8", System.Globalization.CultureInfo.InvariantCulture);
                if (reply != null) answer = answer == null ? reply : answer + ";" + reply;
            }
            return answer;
        }

        static double ReadingDbm()
        {
            double watts = System.Math.Pow(10, BriroDor.MAC.SimulatedInput.CarrierDbm / 10) + System.Math.Pow(10, NoiseFloorDbm / 10);
            return 10 * System.Math.Log10(watts * 100.0 / _calFactorPercent);
        }
    }
}
