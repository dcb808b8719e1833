// Stand-in for the host platform's command (SCPI) and UI layer: FrequencyDataElement (Keysight.Ccl.Api.UI).
using BriroDor.InstInterfaces;

namespace Keysight.Ccl.Api.UI
{
    public class FrequencyDataElement : DoubleDataElement
    {
        public FrequencyDataElement() { }
        public FrequencyDataElement(double value, Accuracy accuracy) : base(value, accuracy) { }
        public FrequencyDataElement(double value, Accuracy accuracy, double minValue, double maxValue) : base(value, accuracy, minValue, maxValue) { }
        public FrequencyDataElement(double value, Accuracy accuracy, bool nanAllowed, double minValue, double maxValue) : base(value, accuracy, nanAllowed, minValue, maxValue) { }
        public FrequencyDataElement(double value, Accuracy accuracy, NumericConstraint minValue, NumericConstraint maxValue) : base(value, accuracy, minValue, maxValue) { }
        public FrequencyDataElement(double value, Accuracy accuracy, bool nanAllowed, NumericConstraint minValue, NumericConstraint maxValue) : base(value, accuracy, nanAllowed, minValue, maxValue) { }
    }
}
