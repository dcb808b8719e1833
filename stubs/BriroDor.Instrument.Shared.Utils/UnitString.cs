// Stand-in for the host platform's physics and hardware layer: UnitString (BriroDor.Instrument.Shared.Utils).
namespace BriroDor.Instrument.Shared.Utils
{
    public class UnitString
    {
        public const string Hertz = "Hz";
        public const string Seconds = "s";
        public const string Volts = "V";
        public static double Convert(string unit) => default;
    }
}
