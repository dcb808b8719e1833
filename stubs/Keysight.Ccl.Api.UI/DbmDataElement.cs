// Stand-in for the host platform's command (SCPI) and UI layer: DbmDataElement (Keysight.Ccl.Api.UI).
using BriroDor.InstInterfaces;

namespace Keysight.Ccl.Api.UI
{
    public class DbmDataElement : SAQuantityWithImpedanceDataElement
    {
        public DbmDataElement() { }
        public DbmDataElement(double value, Accuracy accuracy) : base(value, accuracy) { }
        public DbmDataElement(double value, Accuracy accuracy, double minValue, double maxValue) : base(value, accuracy, minValue, maxValue) { }
        public DbmDataElement(double value, Accuracy accuracy, bool nanAllowed, double minValue, double maxValue) : base(value, accuracy, nanAllowed, minValue, maxValue) { }
        public DbmDataElement(double value, Accuracy accuracy, NumericConstraint minValue, NumericConstraint maxValue) : base(value, accuracy, minValue, maxValue) { }
        public DbmDataElement(double value, Accuracy accuracy, bool nanAllowed, NumericConstraint minValue, NumericConstraint maxValue) : base(value, accuracy, nanAllowed, minValue, maxValue) { }
        public DbmDataElement(double value, Accuracy accuracy, double minValue, double maxValue, Keysight.Dca.Hooks.ImpedanceDataElement impedance, DbmDataElement reference)
            : base(value, accuracy, minValue, maxValue) { ImpedanceDataElement = impedance; ReferenceDataElement = reference; }
        public DbmDataElement ReferenceDataElement { get; set; }
    }
}
