/*
 * Step-key provider for span: moves to the neighbouring value in the threePPD sequence at
 * resolution 1, upward unless the count is negative, and raises any result below 10 to 10, the
 * span's MinValue.
 */
using System.ComponentModel;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.MonitorSpectrum
{
    [DesignerCategory("")]
    public class MonitorSpecSpanStepProvider : INumericStepProvider, INumericSequenceProvider
    {
        private static readonly double resolution = 1;
        public MonitorSpecSpanStepProvider()
        {
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            StepDirection stepDir = (stepCount >= 0) ? StepDirection.up : StepDirection.down;

            double nextVal = CommonPPDSequence.NextVal(curVal, resolution, CommonPPDSequence.threePPD, stepDir);

            if (nextVal<10)
            {
                nextVal = 10;
            }
            return nextVal;
        }
    }
}
