// Stand-in for the host platform's command (SCPI) and UI layer: TimeDataElement (Keysight.Ccl.Api.UI).
using BriroDor.InstInterfaces;

namespace Keysight.Ccl.Api.UI
{
    public class TimeDataElement : DoubleDataElement
    {
        public TimeDataElement() { }
        public TimeDataElement(double value, Accuracy accuracy) : base(value, accuracy) { }
        public TimeDataElement(double value, Accuracy accuracy, double minValue, double maxValue) : base(value, accuracy, minValue, maxValue) { }
        public TimeDataElement(double value, Accuracy accuracy, bool nanAllowed, double minValue, double maxValue) : base(value, accuracy, nanAllowed, minValue, maxValue) { }
        public TimeDataElement(double value, Accuracy accuracy, NumericConstraint minValue, NumericConstraint maxValue) : base(value, accuracy, minValue, maxValue) { }
        public TimeDataElement(double value, Accuracy accuracy, bool nanAllowed, NumericConstraint minValue, NumericConstraint maxValue) : base(value, accuracy, nanAllowed, minValue, maxValue) { }
        public TimeDataElement(double value, Accuracy accuracy, NumericConstraint minValue, double maxValue) : base(value, accuracy, minValue, maxValue) { }
    }
}
