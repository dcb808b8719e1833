/*
 * Provides stepping for the start and stop UI frequencies, plus the shared clamping that keeps the
 * two consistent. The base GetNextValue moves by the center frequency step. Subclasses compute
 * their own stepped value and pass it through LimitValue, which clamps a start or stop value so
 * that stop minus start stays between 10 Hz and the span parameter's maximum, posting an advisory
 * when it has to change the value. The limits are read from the state on each call, so they follow
 * the other parameter's current value.
 */
using System;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.GPSA;
using BriroDor.Measurements;
using Keysight.Ccl.Api.UI;

namespace BriroDor.GPSA
{
    public class StartStopLimitProvider : INumericStepProvider
    {
        private WhichFreq m_freqParam;
        private IFrequencyParameter m_start;
        private IFrequencyParameter m_stop;
        private IFrequencyParameter m_span;
        protected IDataDictionary m_parms;

        public StartStopLimitProvider(IDataDictionary info, WhichFreq freqParam)
        {
            this.m_parms = info;
            this.m_freqParam = freqParam;
        }

        /// <summary>
        /// Only the sign of stepCount matters: a negative count moves down one center-frequency
        /// step, while zero or a positive count moves up one. This base result is not limited.
        /// </summary>
        public virtual double GetNextValue(double curVal, int stepCount)
        {
            IFrequencyParameter stepsize = (IFrequencyParameter)m_parms["Center Frequency Step"];

            if (stepCount < 0)
                return curVal - stepsize.Value;
            return curVal + stepsize.Value;
        }

        protected double LimitValue(double steppedValue)
        {
            // Any other WhichFreq value, such as center, is returned unlimited and with no
            // message.
            if (m_freqParam == WhichFreq.startFreq)
            {
                double limitedValue = LimitStart(steppedValue);
                if (limitedValue != steppedValue)
                {
                    IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.FreqLimitWarningMessage));
                    return limitedValue;
                }
            }
            else if (m_freqParam == WhichFreq.stopFreq)
            {
                double limitedValue = LimitStop(steppedValue);
                if (limitedValue != steppedValue)
                {
                    IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.StopFreqLimitWarningMessage));
                    return limitedValue;
                }
            }

            return steppedValue;
        }

        protected double LimitStart(double curVal)
        {
            m_stop = (IFrequencyParameter)m_parms["Stop Frequency UI"];
            m_span = (IFrequencyParameter)m_parms["Span"];
            double value = m_stop.Value - curVal;
            // For example, with stop at 100 MHz, a start of 99.999995 MHz leaves 5 Hz, so start
            // becomes 100 MHz minus 10 Hz. A span above the span maximum instead moves start up to
            // stop minus that maximum.
            if (value < 10.0)
            {
                curVal = m_stop.Value - 10.0;
            }
            else if (value > m_span.MaxValue)
            {
                curVal = m_stop.Value - m_span.MaxValue;
            }
            return curVal;
        }

        protected double LimitStop(double curVal)
        {
            m_start = (IFrequencyParameter)m_parms["Start Frequency UI"];
            m_span = (IFrequencyParameter)m_parms["Span"];
            // This mirrors LimitStart: stop is held between start plus 10 Hz and start plus the
            // maximum span.
            double value = curVal - m_start.Value;
            if (value < 10.0)
            {
                curVal = m_start.Value + 10.0;
            }
            else if (value > m_span.MaxValue)
            {
                curVal = m_start.Value + m_span.MaxValue;
            }
            return curVal;
        }
    }
}
