// Stand-in for the host platform's physics and hardware layer: LinearAmplitudeDataElement (Agilent.Physics.Dimensions).
namespace Agilent.Physics.Dimensions
{
    public class LinearAmplitudeDataElement : Keysight.Ccl.Api.UI.DoubleDataElement
    {
        public LinearAmplitudeDataElement(double p0, object p1, bool p2, double p3, double p4, Keysight.Dca.Hooks.ImpedanceDataElement p5, object p6) : base(p0, p1 as Keysight.Ccl.Api.UI.Accuracy, p2, p3, p4) { }
        public LinearAmplitudeDataElement() { }
        public LinearAmplitudeDataElement(double p0, Keysight.Ccl.Api.UI.FixedAccuracy p1, bool p2, double p3, double p4, Keysight.Dca.Hooks.ImpedanceDataElement p5, object p6) : base(p0, p1, p2, p3, p4) { }
    }
}
