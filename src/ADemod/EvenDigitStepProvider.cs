/*
 * Moves a number by a power of ten tied to its decade, so with stepDigit 3 each step changes the
 * third significant digit. A value of exactly zero moves by the minimum step instead.
 */
using Keysight.Ccl.Api.UI;
using System;


namespace BriroDor.Measurements.ADemod
{
    public class EvenDigitStepProvider : INumericStepProvider, INumericStepProvider<Double>
    {
        private readonly int m_stepTenPower;
        private double m_minStep;

        public EvenDigitStepProvider(int stepDigit, Double minStep)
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
            double exponent = Math.Floor(Math.Log10(curVal));

            double tenPow = Math.Pow(10, exponent - m_stepTenPower);

            // The step never falls below 2: 500 with stepDigit 3 gives 10^(2-2) = 1, which is
            // raised to 2.
            if (tenPow < 2)
                tenPow = 2;
            
            return stepCount * tenPow + curVal;
        }
    }
}
