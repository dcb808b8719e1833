// Stand-in for the host platform's measurement engines and signal processing: ActiveInput (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ActiveInput
    {
        // Volts squared into 50 ohm to dBm.
        public static double GetVoltsSqToDbm() { return 10 * System.Math.Log10(1000.0 / 50.0); }
    }
}
