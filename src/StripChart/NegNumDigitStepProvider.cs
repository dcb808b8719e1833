/*
 * Steps a negative number by a digit chosen from its own magnitude, or by a fixed minimum step
 * when the value is zero.
 */
using System;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.StripChart{
    [System.ComponentModel.DesignerCategory("")]public class  NegNumDigitStepProvider : INumericStepProvider, INumericStepProvider<double>{
    
        private readonly int m_stepTenPower;
        private double m_minStep;

        public NegNumDigitStepProvider(int stepDigit)
            : this(stepDigit, 0.1)
        {}

        public NegNumDigitStepProvider(int stepDigit, double minStep)
        {
            m_minStep = minStep;
            m_stepTenPower = stepDigit - 1;
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            if (curVal == 0)
            {
                return m_minStep * stepCount;
            }

            // With stepDigit 2 and curVal -350: floor(log10 350) = 2, offset 10^(2-1) = 10, so one
            // step gives -340.
            double index = Math.Floor(Math.Log10(-curVal));
            double offset = Math.Pow(10, (index) - m_stepTenPower);
            double nextVal = stepCount * offset + curVal;
            return nextVal;
        }
    }
}
