/*
 * Computes stepped values for a limit's Y offset from a shared data dictionary, reading the
 * current "YScalePerDiv5" value on every call so that each step follows the present scale.
 */
using System.ComponentModel;

using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
    using DataDict = IDataDictionary;

    [DesignerCategory("")]
    // Special case: the limit YOffset should change one step instead of a fixed amount.
    // Used with INumericStepProvider
    public class LimitYOffsetStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private DataDict m_state;
        private int m_limitIndex;
        private double m_multiplier;

        public LimitYOffsetStepProvider(DataDict data, int limitIndex, double multiplier)
        {
            m_state = data;
            m_limitIndex = limitIndex;
            m_multiplier = multiplier;
        }

        public double GetNextValue(double curVal, int count)
        {

            // A NaN input is returned unchanged instead of being stepped.
            if (double.IsNaN(curVal)) return curVal;

            // Example: with a multiplier of 0.5, a scale value of 10 and a count of -2, the result
            // is curVal minus 10.
            double step = m_multiplier * m_state.SafeGet<IFrequencyParameter>("YScalePerDiv5").Value;
            return curVal + count * step;
        }
    }
}
