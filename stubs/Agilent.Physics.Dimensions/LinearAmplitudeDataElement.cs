// Stand-in for the host platform's physics and hardware layer: LinearAmplitudeDataElement (Agilent.Physics.Dimensions).
namespace Agilent.Physics.Dimensions
{
    public class LinearAmplitudeDataElement : Keysight.Ccl.Api.UI.DoubleDataElement
    {
        public LinearAmplitudeDataElement(double value, object accuracy, bool nanAllowed, double minValue, double maxValue, Keysight.Dca.Hooks.ImpedanceDataElement impedance, object p6) : base(value, accuracy as Keysight.Ccl.Api.UI.Accuracy, nanAllowed, minValue, maxValue) { }
        public LinearAmplitudeDataElement() { }
        public LinearAmplitudeDataElement(double value, Keysight.Ccl.Api.UI.FixedAccuracy accuracy, bool nanAllowed, double minValue, double maxValue, Keysight.Dca.Hooks.ImpedanceDataElement impedance, object p6) : base(value, accuracy, nanAllowed, minValue, maxValue) { }
    }
}
