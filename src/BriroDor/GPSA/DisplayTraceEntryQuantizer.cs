/*
 * Rounds an entered value to the nearest whole number, except that a value 0.1 away from an
 * integer moves on to the next integer in that direction; the step passed to the base defaults to
 * 1.
 */
using System;
using BriroDor.Measurements;

namespace BriroDor.GPSA
{
    class DisplayTraceEntryQuantizer : ConstantStepProvider, Keysight.Ccl.Api.UI.INumericQuantizationProvider
    {
        public DisplayTraceEntryQuantizer() : base(1)
        {
            //do nothing
        }

        public DisplayTraceEntryQuantizer(int step) : base(step)
        {
            //do nothing
        }

        public double AdjustValue(double newVal)
        {
            double fracPart = newVal - Math.Round(newVal);  //fractional value
            // Example: 3.1 gives 4, 2.9 gives 2 and 3.4 gives 3; the 1e-10 tolerance absorbs
            // floating-point error left by the subtraction.
            if (Math.Abs(Math.Abs(fracPart)-0.1) < 1e-10)
            {
                //sign extended int
                double intPart = Math.Sign(fracPart) + Math.Round(newVal);
                return intPart;
            }
            else
            {
                return Math.Round(newVal);
            }
        }
    }
}
