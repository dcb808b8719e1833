// Stand-in for the host platform's data model: NumericParameter<T> (Keysight.SA.Data), a parameter
// with a range: values set outside [MinValue, MaxValue] are held at the nearer limit.
using System;
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public abstract class NumericParameter<T> : Parameter<T> where T : IComparable<T>
    {
        private T _min, _max;
        protected NumericParameter(T min, T max) { _min = min; _max = max; }

        public T MinValue { get { return _min; } set { if (_min.CompareTo(value) == 0) return; _min = value; MinValueChanged?.Invoke(this, EventArgs.Empty); } }
        public T MaxValue { get { return _max; } set { if (_max.CompareTo(value) == 0) return; _max = value; MaxValueChanged?.Invoke(this, EventArgs.Empty); } }
        public event EventHandler MinValueChanged;
        public event EventHandler MaxValueChanged;
        public virtual string FormattedValueSuffix { get; set; }
        public IStepProvider StepProvider { get; set; }
        public IStepProvider RpgProvider { get; set; }
        public INumericQuantizationProvider EntryQuantizer { get; set; }
        public int RpgTicksPerRevolution { get; set; }

        // Other numeric settings whose values narrow this one's range while they are set.
        public INumericParameter DynamicMin { get; set; }
        public INumericParameter DynamicMax { get; set; }

        public void SetMinMax(T min, T max) { MinValue = min; MaxValue = max; }

        public void SafeSetMinMaxValue(T min, T max)
        {
            if (min.CompareTo(max) > 0) { T t = min; min = max; max = t; }
            SetMinMax(min, max);
            Value = Coerce(Value);
        }

        public virtual void Step(int count)
        {
            double v = Convert.ToDouble(Value);
            v = StepProvider != null ? StepProvider.GetNextValue(v, count) : v + count;
            Value = (T)Convert.ChangeType(v, typeof(T));
        }

        public void RpgStep(int count)
        {
            double v = Convert.ToDouble(Value);
            v = RpgProvider != null ? RpgProvider.GetNextValue(v, count) : StepProvider != null ? StepProvider.GetNextValue(v, count) : v + count;
            Value = (T)Convert.ChangeType(v, typeof(T));
        }

        public void StepUp() { Step(1); }

        public override bool IsValid(T value) { return value.CompareTo(_min) >= 0 && value.CompareTo(_max) <= 0; }

        protected override T Coerce(T value)
        {
            if (value.CompareTo(_min) < 0) return _min;
            if (value.CompareTo(_max) > 0) return _max;
            if (DynamicMin is IParameter low && low.Value != null) { T min = (T)Convert.ChangeType(low.Value, typeof(T)); if (value.CompareTo(min) < 0) return min; }
            if (DynamicMax is IParameter high && high.Value != null) { T max = (T)Convert.ChangeType(high.Value, typeof(T)); if (value.CompareTo(max) > 0) return max; }
            return value;
        }
    }
}
