/*
 * Steps a limit X value by count multiples of the state's "Center Frequency Step", scaled by the
 * multiplier and read anew on every call; NaN passes through.
 */
using System;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Apd
{
    public class LimitXStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        IDataDictionary m_state;
        double m_multiplier;

        public LimitXStepProvider(IDataDictionary state, int limitIndex, double multiplier)
        {
            m_state = state;
            m_multiplier = multiplier;
        }

        public double GetNextValue(double curVal, int count)
        {
            if (Double.IsNaN(curVal)) return curVal;

            double stepSize = m_multiplier * m_state.SafeGet<IFrequencyParameter>("Center Frequency Step").Value;

            // Example: multiplier 0.5, step 1e6 and count -2 give curVal - 1e6.
            return curVal + count * stepSize;
        }
    }
}
