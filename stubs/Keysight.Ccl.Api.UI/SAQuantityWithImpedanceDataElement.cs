// Stand-in for the host platform's command (SCPI) and UI layer: SAQuantityWithImpedanceDataElement (Keysight.Ccl.Api.UI).
using BriroDor.InstInterfaces;

namespace Keysight.Ccl.Api.UI
{
    public class SAQuantityWithImpedanceDataElement : DoubleDataElement
    {
        public SAQuantityWithImpedanceDataElement() { }
        public SAQuantityWithImpedanceDataElement(double value, Accuracy accuracy) : base(value, accuracy) { }
        public SAQuantityWithImpedanceDataElement(double value, Accuracy accuracy, double minValue, double maxValue) : base(value, accuracy, minValue, maxValue) { }
        public SAQuantityWithImpedanceDataElement(double value, Accuracy accuracy, bool nanAllowed, double minValue, double maxValue) : base(value, accuracy, nanAllowed, minValue, maxValue) { }
        public SAQuantityWithImpedanceDataElement(double value, Accuracy accuracy, NumericConstraint minValue, NumericConstraint maxValue) : base(value, accuracy, minValue, maxValue) { }
        public SAQuantityWithImpedanceDataElement(double value, Accuracy accuracy, bool nanAllowed, NumericConstraint minValue, NumericConstraint maxValue) : base(value, accuracy, nanAllowed, minValue, maxValue) { }
        public Keysight.Dca.Hooks.ImpedanceDataElement ImpedanceDataElement { get; set; }
    }
}
