// Stand-in for the host platform's command (SCPI) and UI layer: DoubleDataElement (Keysight.Ccl.Api.UI).
using System;
using System.Globalization;
using BriroDor.InstInterfaces;

namespace Keysight.Ccl.Api.UI
{
    // A real-valued setting with its accuracy, limits and step provider; SCPI text may carry a unit or MIN/MAX/DEF.
    public class DoubleDataElement : TypedDataElement<double>, IScpiNumeric<double>
    {
        public DoubleDataElement() : this(0.0, null) { }
        public DoubleDataElement(double value, Accuracy accuracy) : this(value, accuracy, false, double.MinValue, double.MaxValue) { }
        public DoubleDataElement(double value, Accuracy accuracy, double numericConstraint, double numericConstraint2) : this(value, accuracy, false, numericConstraint, numericConstraint2) { }
        public DoubleDataElement(double value, Accuracy accuracy, bool nanAllowed, double minValue, double maxValue) : base(value)
        {
            Accuracy = accuracy; NanAllowed = nanAllowed; MinValue = minValue; MaxValue = maxValue;
        }
        public DoubleDataElement(double value, Accuracy accuracy, NumericConstraint minValue, NumericConstraint maxValue) : this(value, accuracy, false, minValue, maxValue) { }
        public DoubleDataElement(double value, Accuracy accuracy, bool nanAllowed, NumericConstraint minValue, NumericConstraint maxValue)
            : this(value, accuracy, nanAllowed, minValue.IsNone ? double.MinValue : minValue.Value, maxValue.IsNone ? double.MaxValue : maxValue.Value) { }
        public DoubleDataElement(double value, Accuracy accuracy, NumericConstraint minValue, double maxValue)
            : this(value, accuracy, false, minValue.IsNone ? double.MinValue : minValue.Value, maxValue) { }

        public virtual Accuracy Accuracy { get; set; }
        public bool NanAllowed { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public TypedDataElement<double> MinValueDataElement { get; set; }
        public TypedDataElement<double> MaxValueDataElement { get; set; }
        public IStepProvider StepProvider { get; set; }
        public INumericQuantizationProvider EntryQuantizer { get; set; }
        public Type UnitType { get; set; }

        public override double Value
        {
            get { return base.Value; }
            set
            {
                if (double.IsNaN(value) && !NanAllowed) return;
                double min = MinValueDataElement?.Value ?? MinValue, max = MaxValueDataElement?.Value ?? MaxValue;
                if (!double.IsNaN(value)) value = Math.Max(min, Math.Min(max, value));
                if (EntryQuantizer != null && !double.IsNaN(value)) value = EntryQuantizer.AdjustValue(value);
                base.Value = value;
            }
        }

        internal override void SetText(string text)
        {
            string t = text.Trim().ToUpperInvariant();
            if (t.StartsWith("MIN")) { Value = MinValueDataElement?.Value ?? MinValue; return; }
            if (t.StartsWith("MAX")) { Value = MaxValueDataElement?.Value ?? MaxValue; return; }
            if (t.StartsWith("DEF")) { Value = FactoryDefaultValue; return; }
            if (t == "UP" || t == "DOWN") { if (StepProvider != null) Value = StepProvider.GetNextValue(Value, t == "UP" ? 1 : -1); return; }
            Value = ParseNumber(t);
        }

        internal static double ParseNumber(string t)
        {
            int end = 0;
            while (end < t.Length && ("+-.0123456789E".IndexOf(t[end]) >= 0) && !(t[end] == 'E' && (end + 1 >= t.Length || "+-0123456789".IndexOf(t[end + 1]) < 0))) end++;
            double number = double.Parse(t.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture);
            string unit = t.Substring(end).Trim();
            switch (unit)
            {
                case "GHZ": return number * 1e9;
                case "MHZ": case "MAHZ": return number * 1e6;
                case "KHZ": return number * 1e3;
                case "KS": return number * 1e3;
                case "MS": return number * 1e-3;
                case "US": return number * 1e-6;
                case "NS": return number * 1e-9;
                case "PS": return number * 1e-12;
                default: return number;
            }
        }
        internal override string GetText() { return Value.ToString("R", CultureInfo.InvariantCulture); }
    }
}
