/*
 * Steps a value one position along the three-points-per-decade sequence from
 * CommonPPDSequence.NextVal. It uses a resolution of 1 for larger values and 10^-accuracy for
 * small ones.
 */
using Keysight.Ccl.Api.UI;
using System;

namespace BriroDor.Measurements
{
    public class TdscdmaThreePPDStepProvider : INumericStepProvider, INumericSequenceProvider
    {
        private readonly int m_accuracy;
        public TdscdmaThreePPDStepProvider(int accuracy)
        {
            m_accuracy = accuracy;
            CommonPPDSequence commonPPDSequence = new CommonPPDSequence();
        }
        public double GetNextValue(double curVal, int stepCount)
        {
            double val = 0.0;
            double resolution;
            double stepPrec = Math.Pow(10, m_accuracy * -1.0);
            if (stepCount > 0)
            {
                // A value of exactly 1.0 uses resolution 1 when stepping up but 10^-accuracy when
                // stepping down.
                resolution = (curVal >= 1.0) ? 1.0 : stepPrec;
            }
            else
            {
                resolution = (curVal > 1.0) ? 1.0 : stepPrec;
            }
            
            StepDirection dir = stepCount >= 0 ? StepDirection.StepUp : StepDirection.StepDown;
            val = CommonPPDSequence.NextVal(curVal, resolution, CommonPPDSequence.threePPD, dir);

            return (val);
        }
        
    }
}
