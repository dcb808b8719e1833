/*
 * Implements INumericStepProvider by adding stepCount times a fixed multiplier to the current
 * value and raising any negative result to 0.
 */
using BriroDor.Vsa;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.EdgeEvm
{
    [System.ComponentModel.DesignerCategory("")]
    public class EdgeEvmStepProvider : INumericStepProvider
    {
        private readonly double m_mult;

        public EdgeEvmStepProvider(double mult)
        {
            m_mult = mult;
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            // For example, mult 10, curVal 5 and stepCount -1 give -5, which is returned as 0.
            double newVal = curVal + stepCount*m_mult;
            if (newVal < 0)
            {
                return 0;
            }

            return newVal;
        }
    }
}
