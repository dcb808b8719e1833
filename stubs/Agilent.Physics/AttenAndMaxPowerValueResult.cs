// Stand-in for the host platform's physics and hardware layer: AttenAndMaxPowerValueResult (Agilent.Physics).
namespace Agilent.Physics
{
    public class AttenAndMaxPowerValueResult
    {
        public object EAttenValue { get; set; }
        public object MAttenValue { get; set; }
        public double PeakPower { get; set; }
    }
}
