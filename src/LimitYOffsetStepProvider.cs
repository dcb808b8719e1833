using System.Linq;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Knob step provider for a limit's Y offset. Each step is the display's dB per division times
    /// the multiplier.
    /// </summary>
    public class LimitYOffsetStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private IDataDictionary m_state;
        private int m_limitIndex;
        private double m_multiplier;

        public LimitYOffsetStepProvider(IDataDictionary data, int limitIndex, double multiplier = 1)
        {
            m_state = data;
            m_limitIndex = limitIndex;
            m_multiplier = multiplier;
        }

        /// <summary>
        /// Returns the value reached by stepping the given number of times from the current value.
        /// </summary>
        /// <param name="curVal">The current value of the parameter.</param>
        /// <param name="count">The number of times to step.</param>
        /// <returns>The stepped value.</returns>
        public double GetNextValue(double curVal, int count)
        {
            //No step if current value is Not a Number.
            if (double.IsNaN(curVal))
            {
                return curVal;
            }
            // With 10 dB per division and multiplier 0.1, each knob click moves the offset by 1
            // dB.
            double stepSize = m_multiplier*m_state.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("YScalePerDiv").Value;

            // The result is not clamped here. Any range limit is left to the parameter being set.
            return curVal + count * stepSize;
        }
    }
}
