/*
 * Keeps the shoulder-attenuation offset start frequency in range, but only while the current view
 * is ShoulderAtten. FirstChange clamps a newly set value to at least its MinValue and at most the
 * offset stop frequency. Adjust caps it at half the span, and only when a SpanDepInfo started the
 * resolution. SpanDepInfo and the view-switch dependency are declared as superiors, so span
 * changes and view switches come before this object.
 */
using System;

using Keysight.SA.Data;
using Common.DR;

using static BriroDor.Measurements.ShoulderAttenMeasurement;

namespace BriroDor.Measurements
{
    /// <summary>
    ///offset start frequency the dependency is maximum half of span, minimum are : bandwidth / 2 + 500 kHz redundancy
    /// </summary>
    public class DVBTHShoulderOffsetStartFreqDepInfo : DataObjDepInfo
    {
        private const double REDUNDANCY = 500000;
        IFrequencyParameter m_span;
        IFrequencyParameter m_usefulBW;
        IFrequencyParameter m_offsetStartFreq;
        IFrequencyParameter m_offsetStopFreq;
        IEnumParameter m_currentView;
        private static Type[] m_superiors =
        { 
            typeof(SpanDepInfo),
            typeof(DVBTHChpViewSwitchDepInfo)
        };

        public DVBTHShoulderOffsetStartFreqDepInfo
        (IFrequencyParameter offsetStartFreq,
         IFrequencyParameter offsetStopFreq,
         IFrequencyParameter span, IFrequencyParameter usefulBW,
         IEnumParameter currentView)
                   : base(offsetStartFreq, m_superiors)
        {
            m_offsetStartFreq = offsetStartFreq;
            m_offsetStopFreq = offsetStopFreq;
            m_usefulBW = usefulBW;
            m_span = span;
            m_currentView = currentView;
        }

        #region Override Methods

        public override void FirstChange()
        {
            // The MinValue clamp runs before the stop clamp, so the stop frequency wins a
            // conflict: with MinValue 1 MHz, value 0.5 MHz and stop 0.8 MHz, the result is 0.8
            // MHz.
            if ((enumViewSelectDVBTH)m_currentView.Value == enumViewSelectDVBTH.ShoulderAtten)
            {
                //Check if the offset start frequency is less than the lower value
                if (m_offsetStartFreq.Value < m_offsetStartFreq.MinValue)
                {
                    m_offsetStartFreq.Value = m_offsetStartFreq.MinValue;
                }
                //check if the offset start frequency is bigger than the upper value
                if (m_offsetStartFreq.Value >= m_offsetStopFreq.Value)
                {
                    m_offsetStartFreq.Value = m_offsetStopFreq.Value;
                }

            }

        }

        public override void Adjust()
        {
            // Other instigators leave the start frequency alone.
            var h = this._dependencyResolver.Instigator as DataObjDepInfo;
            if (h is SpanDepInfo)
            {
                if ((enumViewSelectDVBTH)m_currentView.Value == enumViewSelectDVBTH.ShoulderAtten)
                {
                    // With a 10 MHz span and a start of 6 MHz, the start becomes 5 MHz; it is not
                    // compared with the stop frequency here.
                    if (m_offsetStartFreq.Value > m_span.Value / 2)
                    {
                        m_offsetStartFreq.Value = m_span.Value / 2;
                    }
                   
                }
            }
        }

        #endregion
    }
}
