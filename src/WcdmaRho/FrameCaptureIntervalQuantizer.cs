/*
 * Snaps a capture interval to the nearest of 0.067, 0.2 or 1.0, returning values below 0.067 or
 * above 1.0 unchanged.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.WcdmaRho
{
    [System.ComponentModel.DesignerCategory("")]
    public class FrameCaptureIntervalQuantizer : INumericQuantizationProvider, INumericQuantizationProvider<double>
    {
        public double AdjustValue(double currentValue)
        {
            double adjustedValue = currentValue;

            // The 0.1335 and 0.6 bounds are midpoints between neighbouring allowed values, so 0.5
            // becomes 0.2 and 0.6 becomes 1.0.
            if ((adjustedValue >= 0.067) && (adjustedValue < 0.1335))
            {
                adjustedValue = 0.067;
            }
            else if ((adjustedValue >= 0.067) && (adjustedValue < 0.6))
            {
                adjustedValue = 0.2;
            }
            else if ((adjustedValue >= 0.067) && (adjustedValue <= 1.0))
            {
                adjustedValue = 1.0;
            }

            return adjustedValue;
        }
    }
}
