// Stand-in for the host platform's command (SCPI) and UI layer: LegacyLogarithmicSequenceProvider (Keysight.Ccl.Api.UI).
using System;

namespace Keysight.Ccl.Api.UI
{
    // Steps through the values mantissa * 10^n of a per-decade mantissa list (1-2-5, 1-3, six per decade).
    public class LegacyLogarithmicSequenceProvider : INumericStepProvider, INumericSequenceProvider, INumericQuantizationProvider, INumericStepProvider<double>, INumericSequenceProvider<double>
    {
        public static readonly double[] L125 = { 1, 2, 5 };
        public static readonly double[] L13 = { 1, 3 };
        public static readonly double[] Keysight6 = { 1, 1.5, 2, 3, 5, 7.5 };
        private readonly double[] _mantissas;
        public LegacyLogarithmicSequenceProvider(double[] mantissas) { _mantissas = mantissas; }

        public double GetNextValue(double currentValue, int stepCount)
        {
            if (currentValue <= 0 || double.IsNaN(currentValue) || stepCount == 0) return currentValue;
            double decade = Math.Pow(10, Math.Floor(Math.Log10(currentValue)));
            double value = currentValue;
            for (int n = Math.Abs(stepCount); n > 0; n--)
                value = Next(value, stepCount > 0, ref decade);
            return value;
        }

        // The sequence value nearest to the candidate.
        public double AdjustValue(double candidate)
        {
            if (candidate <= 0 || double.IsNaN(candidate)) return candidate;
            double decade = Math.Pow(10, Math.Floor(Math.Log10(candidate)));
            double best = _mantissas[0] * decade * 10;
            foreach (var m in _mantissas)
                if (Math.Abs(m * decade - candidate) < Math.Abs(best - candidate)) best = m * decade;
            return best;
        }

        private double Next(double value, bool up, ref double decade)
        {
            if (up)
            {
                foreach (var m in _mantissas) if (m * decade > value * (1 + 1e-12)) return m * decade;
                decade *= 10; return _mantissas[0] * decade;
            }
            for (int i = _mantissas.Length - 1; i >= 0; i--) if (_mantissas[i] * decade < value * (1 - 1e-12)) return _mantissas[i] * decade;
            decade /= 10; return _mantissas[_mantissas.Length - 1] * decade;
        }
    }
    public class LegacyLogarithmicSequenceProvider<T> : LegacyLogarithmicSequenceProvider
    {
        public LegacyLogarithmicSequenceProvider(double[] mantissas) : base(mantissas) { }
    }
}
