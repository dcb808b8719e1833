using System.Linq;
using Keysight.Ccl.Api.UI;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Knob step provider for a limit's X offset. Each step is a tenth of the sweep's center
    /// frequency, scaled by the multiplier given at construction.
    /// </summary>
    public class LimitXOffsetStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private IDataDictionary m_data;
        private int m_limitIndex;
        private double m_multiplier;

        public LimitXOffsetStepProvider(IDataDictionary data, int limitIndex, double multiplier = 1)
        {
            m_data = data;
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

            var limit = m_data.SafeGet<IIntParameterArray>("LimitTrace");
            int limitNumber = limit[m_limitIndex].Value - 1;
            // Step is multiplier * 0.1 * (start + stop) / 2. For example, start 30 MHz, stop 1 GHz
            // and multiplier 1 give a step of 51.5 MHz.
            double stepSize = m_multiplier * (0.1 * ((m_data.SafeGet<IFrequencyParameter>("Stop Frequency").Value
                + m_data.SafeGet<IFrequencyParameter>("Start Frequency").Value) / 2));

            // A negative count steps down by the same amount.
            return curVal + count * stepSize;
        }
    }
}
