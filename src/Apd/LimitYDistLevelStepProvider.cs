/*
 * Steps a limit Y distribution level by count multiples of the APD X scale per division, scaled by
 * the multiplier; NaN passes through unchanged.
 */
using System;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Apd
{
    public class LimitYDistLevelStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        IDataDictionary m_state;
        double m_multiplier;

        public LimitYDistLevelStepProvider(IDataDictionary state, int limitIndex, double multiplier)
        {
            m_state = state;
            m_multiplier = multiplier;
        }

        public double GetNextValue(double curVal, int count)
        {
            if (Double.IsNaN(curVal)) return curVal;

            // Read on each call; scale 10 with multiplier 0.1 steps by 1 per count.
            double stepSize = m_multiplier * m_state.SafeGet<IDoubleParameter>(NameStrings.XScalePerDiv).Value;

            return curVal + count * stepSize;
        }
    }
}
