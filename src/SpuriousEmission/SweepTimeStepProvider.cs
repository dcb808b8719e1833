/*
 * Moves sweep time one step up or down along the CommonPPDSequence sequence, then quantizes it
 * with SweepTimeRule.
 */
namespace BriroDor.Measurements.SpuriousEmission
{
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using System.Globalization;


    public class SweepTimeStepProvider : INumericSequenceProvider
    {
        private IIntParameter m_sweepPoints;
        private ITimeParameter m_sweepTime;

        public SweepTimeStepProvider(IIntParameter sweepPoints, ITimeParameter sweepTime)
        {
            m_sweepPoints = sweepPoints;
            m_sweepTime = sweepTime;
        }

        public double GetNextValue( double currentVal, int stepCount )
        {
            if (m_sweepPoints == null)
                return currentVal;

            // Only the sign of stepCount matters; zero steps up.
            StepDirection dir = (stepCount >= 0) ? StepDirection.StepUp : StepDirection.StepDown;
            double val = CommonPPDSequence.NextVal(currentVal, 0.001, CommonPPDSequence.sixPPD, dir);
            if (dir == StepDirection.StepDown)
            {
                // take care of min sweep time consideration
                double minStep = SweepTimeRule.GetSTQM(m_sweepPoints.Value);
                double vPlusMinDelta = val + minStep;
                var rounded = vPlusMinDelta.ToString("F12", CultureInfo.InvariantCulture);
                vPlusMinDelta = double.Parse(rounded, CultureInfo.InvariantCulture);
                // Quantization rounds up to the next STQM multiple, so a step down by less than
                // one STQM could snap back to currentVal; in that case one more step down is
                // taken. The sum is rounded to 12 decimals first so floating-point error does not
                // decide the comparison.
                if (vPlusMinDelta >= currentVal )
                    val = CommonPPDSequence.NextVal(val, 0.001, CommonPPDSequence.sixPPD, dir);        // if under min step, take next smallest step
            }

            return SweepTimeRule.CalcQuantizedSweepTime(val, m_sweepPoints.Value, m_sweepTime.MaxValue);
        }
    }

}
