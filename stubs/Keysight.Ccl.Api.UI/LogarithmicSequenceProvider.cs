// Stand-in for the host platform's command (SCPI) and UI layer: LogarithmicSequenceProvider (Keysight.Ccl.Api.UI).
using System;

namespace Keysight.Ccl.Api.UI
{
    // Steps by equal ratios, pointsPerDecade steps to a decade, rounded to the accuracy's significant digits.
    public class LogarithmicSequenceProvider : INumericStepProvider, INumericQuantizationProvider, INumericSequenceProvider, INumericStepProvider<double>, INumericSequenceProvider<double>
    {
        private readonly int _pointsPerDecade;
        private readonly Accuracy _accuracy;
        public LogarithmicSequenceProvider(int pointsPerDecade) : this(pointsPerDecade, null) { }
        public LogarithmicSequenceProvider(int pointsPerDecade, Accuracy accuracy) { _pointsPerDecade = pointsPerDecade; _accuracy = accuracy; }

        public double GetNextValue(double currentValue, int stepCount)
        {
            if (currentValue <= 0 || double.IsNaN(currentValue) || _pointsPerDecade <= 0) return currentValue;
            double next = currentValue * Math.Pow(10, (double)stepCount / _pointsPerDecade);
            int digits = _accuracy?.SignificantDigits ?? 0;
            if (digits <= 0) return next;
            double scale = Math.Pow(10, digits - 1 - Math.Floor(Math.Log10(next)));
            return Math.Round(next * scale) / scale;
        }

        // The point of the sequence (10^(k/pointsPerDecade)) nearest to the candidate on a log scale.
        public double AdjustValue(double candidate)
        {
            if (candidate <= 0 || double.IsNaN(candidate) || _pointsPerDecade <= 0) return candidate;
            double k = Math.Round(Math.Log10(candidate) * _pointsPerDecade);
            return GetNextValue(Math.Pow(10, k / _pointsPerDecade), 0);
        }
    }
}
