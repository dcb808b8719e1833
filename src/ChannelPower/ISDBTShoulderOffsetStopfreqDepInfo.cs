/*
 * Keeps the shoulder offset stop frequency between the start frequency and half the span for the
 * ISDBT shoulder attenuation view. FirstChange handles a direct edit to the stop value. Adjust
 * runs when the span changes and may move the start as well, so that start never exceeds stop.
 * Both return early for the ISDBTmm radio standard.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    public class ISDBTShoulderOffsetStopFreqDepInfo : DataObjDepInfo
    {
        private readonly IFrequencyParameter m_offsetStopFreq;
        private readonly IFrequencyParameter m_offsetStartFreq;
        private readonly IFrequencyParameter m_span;
        private readonly IFrequencyParameter m_usefulBW;
        private readonly IEnumParameter m_currentView;
        private readonly IEnumParameter m_raidoStd;
        /// <summary>
        /// Only the span node is a superior here, so Adjust responds to span changes.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(SpanDepInfo) };

        public ISDBTShoulderOffsetStopFreqDepInfo(IFrequencyParameter offsetStopFreq, IFrequencyParameter offsetStartFreq, IFrequencyParameter span, IFrequencyParameter usefulBW, IEnumParameter currentView, IEnumParameter radioStd)
            : base(offsetStopFreq, m_superiors)
        {
            m_offsetStopFreq = offsetStopFreq;
            m_offsetStartFreq = offsetStartFreq;
            m_usefulBW = usefulBW;
            m_span = span;
            m_currentView = currentView;
            this.m_raidoStd = radioStd;
        }

        public override void FirstChange()
        {
            if ((ISDBTModeParamStateFactory.enumRadioStd)m_raidoStd.Value == ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm)
            {
                return;
            }

            if ((enumViewSelectISDBT)m_currentView.Value != enumViewSelectISDBT.ShoulderAtten)
            {
                return;
            }

            // Half the span is applied first and the start value last, so the start wins on
            // conflict. For example, with a 4 MHz span, a 2.5 MHz start and a 3 MHz stop, the stop
            // drops to 2 MHz and is then raised back to 2.5 MHz.
            if (m_offsetStopFreq.Value > m_span.Value / 2)
            {
                m_offsetStopFreq.Value = m_span.Value / 2;
            }

            if (m_offsetStopFreq.Value <= m_offsetStartFreq.Value)
            {
                m_offsetStopFreq.Value = m_offsetStartFreq.Value;
            }

        }

        public override void Adjust()
        {
            if ((ISDBTModeParamStateFactory.enumRadioStd)m_raidoStd.Value == ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm)
            {
                return;
            }

            var instigator = _dependencyResolver.Instigator as DataObjDepInfo;
            if (instigator is SpanDepInfo &&
                    (enumViewSelectISDBT)m_currentView.Value == enumViewSelectISDBT.ShoulderAtten
                    && m_offsetStopFreq.Value > m_span.Value / 2)
            {
                // If half the span is still above the start, only the stop moves. Otherwise both
                // are pinned to half the span. With a 4 MHz span, a 2.5 MHz start and a 3 MHz
                // stop, both become 2 MHz.
                if (m_span.Value / 2 > m_offsetStartFreq.Value)
                {
                    m_offsetStopFreq.Value = m_span.Value / 2;
                }
                else
                {
                    // The start is set before the stop copies it, so both end equal at the new
                    // limit.
                    m_offsetStartFreq.Value = m_span.Value / 2;
                    m_offsetStopFreq.Value = m_offsetStartFreq.Value;
                }
            }

            return;
        }
    }
}
