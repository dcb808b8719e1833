// Stand-in for the host platform's physics and hardware layer: AttenAndMaxPowerValueResult (Agilent.Physics).
namespace Agilent.Physics
{
    public class AttenAndMaxPowerValueResult
    {
        public double EAttenValue { get; set; }
        public double MAttenValue { get; set; }
        public double PeakPower { get; set; }
    }
}
