/*
 * Computes the next center frequency for a step key press. On first use it fetches the step value
 * and its state flag from the dictionary, then moves the current value by one step in the
 * direction given by the step count's sign.
 */
namespace BriroDor.Measurements
{
    using System.ComponentModel;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    [DesignerCategory("")]
    public class CenterFrequencyStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider
    {
        public CenterFrequencyStepProvider(IDataDictionary data)
        {
            m_data = data;
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            // The lookup is retried on each call until the step parameter is found, and until then
            // the value comes back unchanged.
            if (m_cfStep == null)
            {
                m_cfStep = m_data["Center Frequency Step"] as IFrequencyParameter;
                m_cfStepAutoMan = m_data["Center Frequency Step State"] as IBooleanParameter;
                if (m_cfStep == null)
                {
                    return curVal;
                }
            }
            
            double cfStepVal = 0.0;
            // When the state flag is true, a fixed 1.6e6 step is used in place of the stored step
            // value.
            if (m_cfStepAutoMan.Value)
            {
                cfStepVal = 1.6e6;
            }
            else
            {
                cfStepVal = m_cfStep.Value;
            }
            
            // Only the sign of stepCount matters. For example, -3 from 100 MHz with a 1 MHz step
            // gives 99 MHz, and a count of 0 steps up like a positive count.
            if (stepCount < 0)
            {
                return curVal - cfStepVal;
            }
            
            return curVal + cfStepVal;
        }

        private IDataDictionary m_data;
        private IFrequencyParameter m_cfStep;
        private IBooleanParameter m_cfStepAutoMan;
    }
}
