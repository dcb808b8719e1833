/*
 * Sets the center frequency's step and knob increments from the current Center Frequency Step
 * value, and does nothing when either lookup yields no frequency parameter.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System.ComponentModel;

namespace BriroDor.Measurements
{
    [DesignerCategory("")]
    public class CenterFrequencyRpgStepProvider
    {
        public static void AdjustCenterFrequencyRpgStepProvider(IDataDictionary data)
        {
            IFrequencyParameter m_centerFrequency = data["Center Frequency"] as IFrequencyParameter;
            IFrequencyParameter m_centerFrequencyStep = data["Center Frequency Step"] as IFrequencyParameter;

            if (m_centerFrequency != null && m_centerFrequencyStep != null)
            {
                m_centerFrequency.StepProvider = new ConstantStepProvider(m_centerFrequencyStep.Value);
                // The knob moves by one hundredth of the step. For example, a 1 MHz step gives 10
                // kHz per knob tick.
                m_centerFrequency.RpgProvider = new ConstantStepProvider(m_centerFrequencyStep.Value / 100);
            }
        }
    }
}
