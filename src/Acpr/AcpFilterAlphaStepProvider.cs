/*
 * Steps an offset filter alpha value up or down by 0.1 per step and clamps the result to the
 * MinValue and MaxValue of the parameter given at construction.
 */
using System;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    public class AcpFilterAlphaStepProvider : INumericSequenceProvider, INumericSequenceProvider<double>, INumericStepProvider<double>, INumericStepProvider
    {
        IDoubleParameter m_offsetFilterAlpha;

        public AcpFilterAlphaStepProvider(IDoubleParameter offsetFilterAlpha)
        {
            m_offsetFilterAlpha = offsetFilterAlpha;
        }

        #region INumericStepProvider Members
        /// <summary>
        /// A stepCount of zero returns currentValue unchanged. Each step adds or subtracts 0.1, so
        /// the size of stepCount sets how far the value moves. Example: 0.35 with stepCount -2
        /// gives about 0.15.
        /// </summary>
        public double GetNextValue(double currentValue, Int32 stepCount)
        {
            if (stepCount < 0)// if we are step down
            {
                for (int i = 0; i < -1 * stepCount; i++)
                    currentValue -= 0.1; // decrease the offset filter alpha by 0.1

                // Only the bound in the direction of travel is checked, so stepping down never
                // tests MaxValue and stepping up never tests MinValue.
                if (currentValue < m_offsetFilterAlpha.MinValue)
                    currentValue = m_offsetFilterAlpha.MinValue;
            }
            else if (stepCount > 0) // if we are step up
            {
                for (int i = 0; i < stepCount; i++)
                    currentValue += 0.1;// increase the offset filter alpha by 0.1

                if (currentValue > m_offsetFilterAlpha.MaxValue)
                    currentValue = m_offsetFilterAlpha.MaxValue;
            }

            return currentValue;
        }

        #endregion
    }
}
