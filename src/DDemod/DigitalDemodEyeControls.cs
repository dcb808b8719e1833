/*
 * Supplies step sizes for numeric controls on the digital demodulation eye display. The X provider
 * steps eye length by 1.0 or 0.1, depending on which side of 1.0 the value is. The Y provider
 * picks a 1-2-5 style increment from the value's decade and leading digit. Both use only the sign
 * of stepCount.
 */
namespace BriroDor.Measurements.DDemod
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;

    using BriroDor.Dsp;
    using BriroDor.UI;
    using BriroDor.Vsa;
    using Agilent.TMFramework.InstrumentIO;

    using Keysight.Ccl.Api.UI;
    using Agilent.TMFramework.DataAnalysis;

    public class XEyeLengthStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        public XEyeLengthStepProvider()
        {
        }

        /// <summary>
        /// Steps by 1.0 at or above 1.0 and by 0.1 below it. A step that crosses 1.0 is re-snapped:
        /// 1.0 stepping down gives 0.9 instead of 0.0, and 0.95 stepping up gives 1.95. A zero
        /// stepCount counts as downward.
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {
            double increment = ((stepCount > 0) ? 1 : -1) * ((curVal >= 1.0) ? 1.0 : 0.1);
            var val = curVal + increment;
            if (curVal >= 1.0 && val < 1.0)
            {
                val = curVal - 0.1;
            }
            else if (curVal < 1.0 && val > 1.0)
            {
                val = curVal + 1.0;
            }

            return val;
        }
    }

    internal class YLogRatioStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        public YLogRatioStepProvider()
        {

        }

        /// <summary>
        /// Returns a signed increment, not curVal plus a step. For example, with curVal 3 the
        /// decade increment is 1 and the first digit is 3, so stepping up returns 5 and stepping
        /// down returns 2.
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {
            double magVal = Math.Abs(curVal);
            double magOrder = Math.Floor(Math.Log10(magVal));
            double inc = Math.Pow(10, magOrder); // 1 dB inc if curVal between 0 & 10
            int firstDigit = (int)(magVal / inc);

            // For negative values the direction is flipped, so "up" always means a larger
            // magnitude.
            if (curVal < 0)
            {
                stepCount *= -1;
            }

            if (stepCount > 0) //Increment
            {
                if (firstDigit >= 5)
                {
                    inc *= 10;
                }
                else if (firstDigit >= 2)
                {
                    inc *= 5;
                }
                else if (firstDigit > 0)
                {
                    inc *= 2;
                }
                else
                {
                    inc = 1;
                }
            }
            else
            {
                if (firstDigit >= 5 && magVal > 5 * inc)
                {
                    inc *= 5;
                }
                else if (firstDigit >= 2 && magVal > 2 * inc)
                {
                    inc *= 2;
                }
                else if (firstDigit >= 1 && magVal > inc)
                {
                    inc *= 1;
                }
                else
                {
                    inc /= 2;
                }
            }

            return (curVal < 0) ? -inc : inc;
        }
    }
}
