/*
 * Steps a value by stepCount units of its second significant digit, with a floor of 10^-accuracy
 * on the unit.
 */
using Keysight.Ccl.Api.UI;
using System;

namespace BriroDor.Measurements
{
    public class TdscdmaDigitStepProvider : INumericStepProvider
    {
        private readonly int m_accuracy;
        public TdscdmaDigitStepProvider(int accuracy)
        {
            m_accuracy = accuracy;			
        }
        public double GetNextValue(double curVal, int stepCount)
        {
            double lowestPrec = Math.Pow(10, m_accuracy * -1.0);
            if (curVal == 0.0)
                return (stepCount * lowestPrec); //1 digit
            // Example with accuracy 3: curVal 0.35 gives floor(log10) = -1 and a unit of 0.01, so
            // stepCount 2 returns 0.37; a curVal of zero returns stepCount times 0.001.
            double resolution = Math.Floor(Math.Log10(Math.Abs(curVal)));
            double sensprec = Math.Pow(10, resolution - 1.0);
            if (sensprec < lowestPrec)
                sensprec = lowestPrec;
            return ((stepCount * sensprec) + curVal);
        }
    }
}
