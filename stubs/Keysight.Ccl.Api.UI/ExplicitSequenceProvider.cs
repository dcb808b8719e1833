// Stand-in for the host platform's command (SCPI) and UI layer: ExplicitSequenceProvider (Keysight.Ccl.Api.UI).
using System;

namespace Keysight.Ccl.Api.UI
{
    // Steps through and snaps onto the values of an explicit sequence.
    public class ExplicitSequenceProvider : INumericStepProvider, INumericSequenceProvider, INumericQuantizationProvider,
        INumericStepProvider<double>, INumericSequenceProvider<double>, INumericQuantizationProvider<double>, BriroDor.Graph.IAutoStepping
    {
        private readonly ExplicitSequence<double> _sequence;
        public ExplicitSequenceProvider(ExplicitSequence<double> sequence) { _sequence = sequence; }

        public double AdjustValue(double candidate)
        {
            if (_sequence.Values.Length == 0) return candidate;
            return _sequence.Values[_sequence.NearestIndex(v => v, candidate)];
        }

        public double GetNextValue(double currentValue, int stepCount)
        {
            var values = _sequence.Values;
            if (values.Length == 0) return currentValue;
            int i = _sequence.NearestIndex(v => v, currentValue);
            if (stepCount > 0 && values[i] > currentValue) stepCount--;
            else if (stepCount < 0 && values[i] < currentValue) stepCount++;
            return values[Math.Max(0, Math.Min(values.Length - 1, i + stepCount))];
        }
    }
    public class ExplicitSequenceProvider<T> : ExplicitSequenceProvider
    {
        public ExplicitSequenceProvider(ExplicitSequence<double> sequence) : base(sequence) { }
    }
}
