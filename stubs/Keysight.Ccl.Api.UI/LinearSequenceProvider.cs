// Stand-in for the host platform's command (SCPI) and UI layer: LinearSequenceProvider (Keysight.Ccl.Api.UI).
using System;

namespace Keysight.Ccl.Api.UI
{
    // Steps by a fixed amount.
    public class LinearSequenceProvider : INumericStepProvider, INumericSequenceProvider, INumericQuantizationProvider, INumericStepProvider<double>, INumericSequenceProvider<double>
    {
        public LinearSequenceProvider(double stepValue) { StepValue = stepValue; }
        public double StepValue { get; set; }
        public virtual double GetNextValue(double currentValue, int stepCount) { return currentValue + StepValue * stepCount; }
        // The nearest whole number of steps.
        public virtual double AdjustValue(double candidate) { return StepValue == 0 || double.IsNaN(candidate) ? candidate : Math.Round(candidate / StepValue) * StepValue; }
    }
    public class LinearSequenceProvider<T> : LinearSequenceProvider, INumericStepProvider<T>
    {
        public LinearSequenceProvider(double stepValue) : base(stepValue) { }
        T INumericStepProvider<T>.GetNextValue(T currentValue, int stepCount) { return (T)Convert.ChangeType(GetNextValue(Convert.ToDouble(currentValue), stepCount), typeof(T)); }
    }
}
