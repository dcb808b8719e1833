using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// Arrow-key stepping for acquisition time through the six-per-decade sequence.
    /// </summary>
    public class RtsaSixPPDStepProvider : SixPPDStepProvider
    {
        /// <summary>
        /// Provides the next value for an arrow key step.
        /// </summary>
        /// <param name="curVal">The current numeric value</param>
        /// <param name="stepCount">1 for Up Arrow key, -1 for Down Arrow key</param>
        /// <returns> the next value based on the arrow key press</returns>
        public override double GetNextValue(double curVal, int stepCount)
        {
            double nextVal = 0;
            double minVal;
            // The boundary is asymmetric: going up from exactly 1.0 uses the 1.0 floor, while
            // going down from 1.0 uses 0.1, so the step can cross below 1.
            if (stepCount > 0)
            {
                minVal = curVal >= 1.0 ? 1.0 : 0.1;
            }
            else
            {
                minVal = curVal > 1.0 ? 1.0 : 0.1;
            }
            // A stepCount of zero counts as Up.
            StepDirection dir = (stepCount >= 0) ? StepDirection.Up : StepDirection.Down;
            nextVal = CommonPPDSequence.NextVal(curVal, minVal, CommonPPDSequence.sixPPD, dir, false, 0.2);
            return nextVal;
        }

    }
}
