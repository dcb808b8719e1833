/*
 * Steps the center frequency step value to its neighbour in the shared threePPD sequence at
 * resolution 1; only the sign of the step count matters, and zero counts as upward.
 */
using System.ComponentModel;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.MonitorSpectrum
{
    [DesignerCategory("")]
    public class MonitorSpecCFStepStepProvider : INumericStepProvider
    {
        private static readonly double resolution = 1;
        public MonitorSpecCFStepStepProvider()
        {
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            StepDirection stepDir = (stepCount >= 0) ? StepDirection.up : StepDirection.down;

            double nextVal = CommonPPDSequence.NextVal(curVal, resolution, CommonPPDSequence.threePPD, stepDir);

            return nextVal;
        }
    }
}
