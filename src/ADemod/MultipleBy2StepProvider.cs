/*
 * Steps a value by doubling or halving it, then lets another provider settle the result.
 */
using System.ComponentModel;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.ADemod
{
    [DesignerCategory("")]
    public class MultipleBy2StepProvider : INumericStepProvider
    {
        INumericStepProvider m_stepProvider;

        public MultipleBy2StepProvider(INumericStepProvider stepProvider)
        {
            m_stepProvider = stepProvider;
        }

        #region INumericStepProvider Members

        /// <summary>
        /// Any negative count halves the value, whatever its size; zero or positive doubles it. The
        /// result goes to the wrapped provider with count 0. For example, 25000 stepping up hands
        /// 50000 to that provider.
        /// </summary>
        public double GetNextValue(double curValue, int count)
        {
            double next = 0;
            if (count < 0)
            {
                next = curValue / 2.0;
            }
            else
            {
                next = curValue * 2.0;
            }
            return m_stepProvider.GetNextValue(next, 0);
        }

        #endregion
    }

}
