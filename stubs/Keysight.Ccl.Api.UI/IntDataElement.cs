// Stand-in for the host platform's command (SCPI) and UI layer: IntDataElement (Keysight.Ccl.Api.UI).
using System;
using System.Globalization;
using BriroDor.InstInterfaces;

namespace Keysight.Ccl.Api.UI
{
    // An integer setting with limits; SCPI text may be a number or MIN/MAX/DEF.
    public class IntDataElement : TypedDataElement<int>, IScpiNumeric<int>
    {
        public IntDataElement() : this(0) { }
        public IntDataElement(int value) : this(value, int.MinValue, int.MaxValue) { }
        public IntDataElement(int value, int minValue, int maxValue) : base(value) { MinValue = minValue; MaxValue = maxValue; }
        public IntDataElement(int value, NumericConstraint minValue, NumericConstraint maxValue) : this(value) { }
        public IntDataElement(int value, FixedAccuracy accuracy, NumericConstraint minValue, NumericConstraint maxValue) : this(value) { }

        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        public INumericStepProvider<int> StepProvider { get; set; }

        public override int Value
        {
            get { return base.Value; }
            set { base.Value = Math.Max(MinValue, Math.Min(MaxValue, value)); }
        }

        internal override void SetText(string text)
        {
            string t = text.Trim().ToUpperInvariant();
            if (t.StartsWith("MIN")) Value = MinValue;
            else if (t.StartsWith("MAX")) Value = MaxValue;
            else if (t.StartsWith("DEF")) Value = FactoryDefaultValue;
            else Value = (int)Math.Round(DoubleDataElement.ParseNumber(t));
        }
        internal override string GetText() { return Value.ToString(CultureInfo.InvariantCulture); }
    }
}
