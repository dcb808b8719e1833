/*
 * Steps a scale-per-division value for knob or arrow input, using 0.1 increments below 1 and
 * whole-number increments at or above 1, and changes step size when a move crosses 1.
 */
using System;

using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.IFMonitorSpectrum
{
    public class ScalePerDivisionRpgProvider : INumericStepProvider<double>
    {
        #region INumericStepProvider<double> Members

        /// <summary>
        /// Upward from 0.8 by 3 steps: round(10 × 0.2) = 2, which is less than 3, so the result is
        /// 3 + 1 − 2 = 2.0. Downward from 3.0 by −5: 3 − 5 = −2, so the result is 1.0 + 0.1 × (−3)
        /// = 0.7.
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {
            if (stepCount > 0) // user is spinning upwards
            {
                if (curVal < 1.0)
                {
                    if (Math.Round(10.0 * (1 - curVal)) >= stepCount)
                        return curVal + 0.1 * stepCount;
                    else
                        return stepCount + 1 - (Math.Round(10.0 * (1 - curVal)));
                }
                else
                    return Math.Floor(curVal) + stepCount;
            }
            else // user is spinning downwards
            {
                if (curVal > 1.0)
                {
                    if (Math.Ceiling(curVal) + stepCount > 0)
                        return Math.Ceiling(curVal) + stepCount;
                    else
                        return 1.0 + 0.1 * (Math.Ceiling(curVal) + stepCount - 1);
                }
                else
                    return curVal + 0.1 * stepCount;
            }

        }

        #endregion
    }
   
}
