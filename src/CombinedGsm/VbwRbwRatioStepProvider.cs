/*
 * Two step providers for a VBW/RBW ratio setting. One steps through CommonPPDSequence with
 * resolution 1 and the two-per-decade sequence. The other walks a fixed 1-3-10 table from 1e-6 to
 * 1e8, clamped at both ends.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CombinedGsm
{
    [System.ComponentModel.DesignerCategory("")]
    public class VbwRbwRatioStepProvider : INumericStepProvider<double>
    {
        private static readonly double resolution = 1;

        #region INumericStepProvider<double> Members

        public double GetNextValue(double currentValue, int stepCount)
        {

            // Zero or positive step counts step up, and negative counts step down.
            StepDirection dir = stepCount >= 0 ? StepDirection.StepUp : StepDirection.StepDown;
            return CommonPPDSequence.NextVal(currentValue, resolution, CommonPPDSequence.twoPPD, dir);
        }

        #endregion
    }

    [System.ComponentModel.DesignerCategory("")]
    public class VbwRbwRatioRpgProvider : INumericStepProvider<double>
    {
        private static readonly double[] vbwRbwTable = new double[]
        {
            1e-6, 3e-6, 10e-6, 30e-6, 100e-6, 300e-6,
            1e-3, 3e-3, 10E-3, 30E-3, 100E-3, 300E-3,
            1, 3,   10,  30,  100, 300,
            1e3, 3e3, 10e3, 30e3, 100e3, 300e3,
            1e6, 3e6, 10e6, 30e6, 100e6
        };

        #region INumericStepProvider<double> Members

        public double GetNextValue(double currentValue, int numTicks)
        {
            int index = 0;

            // Snaps to the first entry at or above the current value. A value above every entry
            // gives an index equal to the table length.
            for (; index < vbwRbwTable.Length && currentValue > vbwRbwTable[index]; index++) ;

            int nextIndex = index + numTicks;

            if (numTicks >= 0)
            {
                // An upward move from a value off the table counts the snapped entry as the first
                // tick, while a value already on the table rises by numTicks. For example, 3 with
                // one tick returns 10, while 2 with one tick returns 3.
                if (index == vbwRbwTable.Length || currentValue < vbwRbwTable[index])
                {
                    nextIndex--;
                }

                if (nextIndex >= vbwRbwTable.Length)
                {
                    nextIndex = vbwRbwTable.Length - 1;
                }
                else if (nextIndex < 0)
                {
                    // Reached only with zero ticks below the first entry. For example, 1e-7 with
                    // zero ticks returns 1e-6.
                    nextIndex = 0;
                }
            }
            else
            {
                // Downward moves count from the snapped entry. For example, 2 or 3 with one step
                // down both return 1, and 5e8 with one step down returns 1e8.
                if (nextIndex < 0)
                {
                    nextIndex = 0;
                }
            }

            return vbwRbwTable[nextIndex];
        }

        #endregion
    }
}
