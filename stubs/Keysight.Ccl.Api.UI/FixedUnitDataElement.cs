// Stand-in for the host platform's command (SCPI) and UI layer: FixedUnitDataElement (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    // A real-valued setting shown in one fixed unit (an enum member type such as a relative amplitude unit).
    public class FixedUnitDataElement : DoubleDataElement
    {
        public FixedUnitDataElement(double value, System.Type unitType, Accuracy accuracy, double minValue, double maxValue) : this(value, unitType, accuracy, false, minValue, maxValue) { }
        public FixedUnitDataElement(double value, System.Type unitType, Accuracy accuracy, bool nanAllowed, double minValue, double maxValue)
            : base(value, accuracy, nanAllowed, minValue, maxValue) { UnitType = unitType; }
    }
}
