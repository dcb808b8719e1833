/*
 * Steps FFT length by powers of two: 1024 with stepCount 2 gives 4096, and a stepCount of -1 gives
 * 512.
 */
using System;
using Keysight.Ccl.Api.UI;
using System.ComponentModel;

namespace BriroDor.Measurements.CombinedWcdma
{
    [DesignerCategory("")]
    public class FftLengthStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        public double GetNextValue(double currentValue, int stepCount)
        {
            return currentValue * Math.Pow(2, stepCount);
        }
    }
}
