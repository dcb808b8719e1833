// Stand-in for the host platform's command (SCPI) and UI layer: IStepProvider (Keysight.Ccl.Api.UI).
using System.Reflection;

namespace Keysight.Ccl.Api.UI
{
    // What a numeric setting's step and knob keys use to find the next value: every step, sequence and
    // quantization provider is one.
    public interface IStepProvider
    {
    }

    public static class StepProviderExtensions
    {
        // The value stepCount steps away, through whichever way the provider has of stepping.
        public static double GetNextValue(this IStepProvider provider, double currentValue, int stepCount)
        {
            if (provider is INumericStepProvider step) return step.GetNextValue(currentValue, stepCount);
            if (provider is INumericStepProvider<double> stepT) return stepT.GetNextValue(currentValue, stepCount);
            if (provider is INumericSequenceProvider seq) return seq.GetNextValue(currentValue, stepCount);
            if (provider is INumericSequenceProvider<double> seqT) return seqT.GetNextValue(currentValue, stepCount);
            // A provider that only knows the value one step up (NextStepValue) is stepped upwards that many times.
            MethodInfo next = provider?.GetType().GetMethod("NextStepValue", new[] { typeof(double) });
            if (next == null) return currentValue;
            for (int i = 0; i < stepCount; i++) currentValue = (double)next.Invoke(provider, new object[] { currentValue });
            return currentValue;
        }
    }
}
