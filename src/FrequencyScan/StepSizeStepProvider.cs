/*
 * Handles step-key changes of the frequency step size for one scan range. Each press moves by ten
 * percent of the span, and the result is snapped to the span divided by a whole number of
 * intervals. Start and stop are read from the shared state at this provider's index on first use
 * and cached afterward.
 */
using BriroDor.InstInterfaces;
using BriroDor.Dsp;
using Keysight.Ccl.Api.UI;
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.Hooks;
using BriroDor.Types;
using Agilent.SAPhysics;
using BriroDor.GPSA;
using Agilent.SAPhysics.Interfaces17;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Step size step provider
    /// </summary>
    [DesignerCategory("")]
    public class StepSizeStepProvider : INumericSequenceProvider, INumericSequenceProvider<double>, INumericStepProvider<double>, INumericStepProvider
    {
        #region Fields

        private IDataDictionary m_data;
        private int m_index;

        private IFrequencyParameter m_startFrequency;
        private IFrequencyParameter m_stopFrequency;

        #endregion Fields

        #region Methods

        public StepSizeStepProvider(int index, IDataDictionary data)
        {
           m_index = index;
            m_data = data;
        }

        /// <summary>
        /// Calculate the step size
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {
            // Calc step size

            if (m_startFrequency == null)
            {
                IFrequencyParameterArray frqParameterArray = m_data[NameStrings.RangeStartFreq] as IFrequencyParameterArray;
                m_startFrequency = frqParameterArray[m_index];
            }
            if (m_stopFrequency == null)
            {
                IFrequencyParameterArray frqParameterArray = m_data[NameStrings.RangeStopFreq] as IFrequencyParameterArray;
                m_stopFrequency = frqParameterArray[m_index];
            }

            // Worked example: a span of 1e7 gives a step of 1e6. A curVal of 1e6 with stepCount 1
            // gives new_val = 2e6. Then (int)(1e7 / 2e6) + 1 = 6 points, so the result is 1e7 / 5
            // = 2e6.
            double stepsize = (m_stopFrequency.Value - m_startFrequency.Value) * 0.1;
            double new_val = stepsize * stepCount + curVal;

            // With the same values and stepCount −1, new_val is 0, so the current step size is
            // kept.
            if (new_val <= 0)
                return curVal;
            int numSteps = (int)((m_stopFrequency.Value - m_startFrequency.Value) / new_val) + 1;
            // If new_val is larger than the span, one step covers the whole span.
            if (numSteps < 2)
                numSteps = 2;
            // Dividing by the number of intervals makes the returned step divide the span exactly.
            double correctedVal = (m_stopFrequency.Value - m_startFrequency.Value) / (numSteps - 1);

            return correctedVal;

        #endregion Methods
    	}


    }
}
