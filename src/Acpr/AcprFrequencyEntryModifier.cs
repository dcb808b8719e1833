/*
 * Holds two frequency step providers. Knob ticks move a value by one two-hundredth of the current
 * Span, and step keys move center frequency by the Center Frequency Step parameter.
 */
using System;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    public class AcpFrequencyRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        IDataDictionary m_data;
        IFrequencyParameter m_span = null;
        public AcpFrequencyRpgProvider(IDataDictionary data)
        {
            this.m_data = data;
        }

        #region INumericStepProvider Members
        public double GetNextValue(double curVal, Int32 rawTicks)
        {
            // The Span parameter is fetched on first use and then cached. Example: with a 10 MHz
            // span, each tick moves 50 kHz, and -3 ticks move -150 kHz.
            if (m_span == null)
                m_span = m_data["Span"] as IFrequencyParameter;
            return curVal + rawTicks * (m_span.Value / 200);
        }
        #endregion
    }

    public class AcpCenterFrequencyStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        IDataDictionary m_data;
        IFrequencyParameter m_cfStep;
        public AcpCenterFrequencyStepProvider(IDataDictionary data)
        {
            this.m_data = data;
        }

        #region INumericStepProvider Members
        public double GetNextValue(double curVal, Int32 stepCount)
        {
            // The step parameter is cached after its first lookup. A stepCount of zero adds a step
            // just as a positive count does, and the size of stepCount is ignored.
            if (m_cfStep == null)
                m_cfStep = m_data["Center Frequency Step"] as IFrequencyParameter;

            if(stepCount < 0)
                return curVal - m_cfStep.Value;

            return curVal + m_cfStep.Value;
        }
        #endregion
    }
}
