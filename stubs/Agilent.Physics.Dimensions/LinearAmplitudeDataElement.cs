// Stand-in for the host platform's physics and hardware layer: LinearAmplitudeDataElement (Agilent.Physics.Dimensions).
namespace Agilent.Physics.Dimensions
{
    public class LinearAmplitudeDataElement
    {
        public LinearAmplitudeDataElement(double p0, object p1, bool p2, double p3, double p4, Keysight.Dca.Hooks.ImpedanceDataElement p5, object p6) { }
        public LinearAmplitudeDataElement() { }
        public LinearAmplitudeDataElement(double p0, Keysight.Ccl.Api.UI.FixedAccuracy p1, bool p2, double p3, double p4, Keysight.Dca.Hooks.ImpedanceDataElement p5, object p6) { }
    }
}
