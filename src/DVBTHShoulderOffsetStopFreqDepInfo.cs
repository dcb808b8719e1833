using System;

using Keysight.SA.Data;
using Common.DR;

using static BriroDor.Measurements.ShoulderAttenMeasurement;

namespace BriroDor.Measurements
{
    /// <summary>
    /// offset stop frequency the dependency is maximum half of span, maximum is half of span
    /// </summary>
    public class DVBTHShoulderOffsetStopFreqDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Keeps the stop offset within half the span and never below the start offset.
        /// </summary>
        IFrequencyParameter m_span;
        IFrequencyParameter m_usefulBW;
        IFrequencyParameter m_offsetStartFreq;
        IFrequencyParameter m_offsetStopFreq;
        IEnumParameter m_currentView;

        private static Type[] m_superiors =
        { 
            typeof(SpanDepInfo)
        };
        
        public DVBTHShoulderOffsetStopFreqDepInfo
           (IFrequencyParameter offsetStopFreq,
            IFrequencyParameter offsetStartFreq,
            IFrequencyParameter span, IFrequencyParameter usefulBW,
            IEnumParameter currentView)
                   : base(offsetStopFreq, m_superiors)
        {
            m_offsetStopFreq = offsetStopFreq;
            m_offsetStartFreq = offsetStartFreq;
            m_usefulBW = usefulBW;
            m_span = span;
            m_currentView = currentView;
        }
        /// <summary>
        /// In the shoulder attenuation view the half-span cap is applied first, then the start
        /// floor, so when they conflict the stop ends equal to the start.
        /// </summary>
        public override void FirstChange()
        {
            if ((enumViewSelectDVBTH)m_currentView.Value == enumViewSelectDVBTH.ShoulderAtten)
            {
                //Check if the offest stop frequency is larger than the upper value
                if (m_offsetStopFreq.Value > m_span.Value / 2)
                {
                    m_offsetStopFreq.Value = m_span.Value / 2;
                }
                //check if the offest stop frequency is bigger than the lower value
                if (m_offsetStopFreq.Value <= m_offsetStartFreq.Value)
                {
                    m_offsetStopFreq.Value = m_offsetStartFreq.Value;
                }
            }
        }
        public override void Adjust()
        {
            var h = this._dependencyResolver.Instigator as DataObjDepInfo;
            if (h is SpanDepInfo)
            {
                if ((enumViewSelectDVBTH)m_currentView.Value == enumViewSelectDVBTH.ShoulderAtten)
                {
                    //If the span is decreased and the offset stop frequency is above the limit,
                    //change the offset stop frequency to the half of span
                    if (m_offsetStopFreq.Value > m_span.Value / 2)
                    {
                        // If half the new span would fall at or below the start offset, both
                        // offsets are set to half the span so start never exceeds stop; e.g. a 6
                        // MHz span with start at 4 MHz sets both to 3 MHz.
                        if (m_span.Value / 2 > m_offsetStartFreq.Value)
                        {
                            m_offsetStopFreq.Value = m_span.Value / 2;
                        }
                        else
                        {
                            m_offsetStartFreq.Value = m_span.Value / 2;
                            m_offsetStopFreq.Value = m_offsetStartFreq.Value;
                        }
                    }
                }
            }
        }
    }
}
