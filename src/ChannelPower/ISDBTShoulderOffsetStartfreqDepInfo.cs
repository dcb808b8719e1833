/*
 * Keeps the shoulder offset start frequency within bounds for the ISDBT shoulder attenuation view.
 * FirstChange handles a direct change to the start value. Adjust reacts only when a span change
 * triggers the resolution, capping the start at half the span. Both return early for the ISDBTmm
 * radio standard, and FirstChange also returns early outside the ShoulderAtten view.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    public class ISDBTShoulderOffsetStartFreqDepInfo : DataObjDepInfo
    {
        private readonly IFrequencyParameter m_offsetStartFreq;
        private readonly IFrequencyParameter m_offsetStopFreq;
        private readonly IFrequencyParameter m_span;
        private readonly IFrequencyParameter m_usefulBW;
        private readonly IEnumParameter m_currentView;
        private readonly IEnumParameter m_raidoStd;
        private const double REDUNDANCY = 500000d;
        /// <summary>
        /// Span and view selection nodes are listed as superiors of this node. Adjust acts only
        /// when the span node is the instigator.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(SpanDepInfo), typeof(ISDBTChpViewSwitchDepInfo) };


        public ISDBTShoulderOffsetStartFreqDepInfo(IFrequencyParameter offsetStartFreq, IFrequencyParameter offsetStopFreq, IFrequencyParameter span, IFrequencyParameter usefulBW, IEnumParameter currentView, IEnumParameter radioStd)
            : base(offsetStartFreq, m_superiors)
        {
            m_offsetStartFreq = offsetStartFreq;
            m_offsetStopFreq = offsetStopFreq;
            m_usefulBW = usefulBW;
            m_span = span;
            m_currentView = currentView;
            this.m_raidoStd = radioStd;
        }

        /// <summary>
        /// The start is first raised to its minimum and then capped at the stop value, so the stop
        /// wins if it lies below the minimum. For example, a start of 3 MHz with a stop of 2 MHz
        /// becomes 2 MHz.
        /// </summary>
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

            if (m_offsetStartFreq.Value < m_offsetStartFreq.MinValue)
            {
                m_offsetStartFreq.Value = m_offsetStartFreq.MinValue;
            }

            if (m_offsetStartFreq.Value >= m_offsetStopFreq.Value)
            {
                m_offsetStartFreq.Value = m_offsetStopFreq.Value;
                return;
            }

        }

        public override void Adjust()
        {
            if ((ISDBTModeParamStateFactory.enumRadioStd)m_raidoStd.Value == ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm)
            {
                return;
            }

            // Only span-driven changes are handled. For example, a span of 5 MHz caps a 3 MHz
            // start at 2.5 MHz. The stop value is left to its own node.
            var instigator = _dependencyResolver.Instigator as DataObjDepInfo;
            if (instigator is SpanDepInfo &&
                    (enumViewSelectISDBT)m_currentView.Value == enumViewSelectISDBT.ShoulderAtten
                    && m_offsetStartFreq.Value > m_span.Value / 2)
            {
                m_offsetStartFreq.Value = m_span.Value / 2;
            }




            return;
        }

    }
}
