/*
 * Keeps the CMMB shoulder offset frequency within limits, declaring SpanDepInfo and
 * CMMBChpViewSwitchDepInfo as superiors. Limits apply only while the view is ShoulderAtten. In
 * FirstChange the offset is clamped between its own MinValue and half the span. In Adjust, when a
 * span or view change is the instigator, only the half-span ceiling is reapplied. For example,
 * with span 10 MHz an offset of 6 MHz becomes 5 MHz.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Measurements;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements.ChannelPower
{
    public class CMMBShoulderOffsetFrequencyDepInfo : DataObjDepInfo
    {
        private const double REDUNDANCY = 50e4;

        /// <summary>
        /// Superior types passed to the base constructor; Adjust tests the instigator against these
        /// same two types.
        /// </summary>
        private static Type[] m_superiors = { typeof(SpanDepInfo)
                                              ,typeof(CMMBChpViewSwitchDepInfo)
                                          };

        /// <summary>
        /// Constructor
        /// </summary>
        public CMMBShoulderOffsetFrequencyDepInfo(IFrequencyParameter offsetFreq,IFrequencyParameter span,IFrequencyParameter usefulBW, IEnumParameter currentView)
            : base(offsetFreq,m_superiors)
        {
            m_offsetFreq = offsetFreq;
            m_usefulBW = usefulBW;
            m_span = span;
            m_currentView = currentView;
        }
        /// <summary>
        /// When first changed
        /// </summary>
        public override void FirstChange()
        {
            // Outside the ShoulderAtten view the offset is left exactly as set.
            if((enumViewSelectCMMB)m_currentView.Value == enumViewSelectCMMB.ShoulderAtten)
            {
                 // keep in bounds
                if (m_offsetFreq.Value < m_offsetFreq.MinValue)
                {
                    m_offsetFreq.Value = m_offsetFreq.MinValue;
                }
                if(m_offsetFreq.Value > m_span.Value/2)
                {
                    m_offsetFreq.Value = m_span.Value/2;
                }
            }
        }
        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust()
        {
            // bound it
            DataObjDepInfo instigator = _dependencyResolver.Instigator as DataObjDepInfo;
            // Only a span or view change re-clamps here; the lower bound is enforced in FirstChange only.
            if ((instigator is SpanDepInfo || instigator is CMMBChpViewSwitchDepInfo)&&(enumViewSelectCMMB)m_currentView.Value == enumViewSelectCMMB.ShoulderAtten&&m_offsetFreq.Value > m_span.Value / 2)
            {
                    m_offsetFreq.Value = m_span.Value / 2;
            }


        }



        /// <summary>
        /// Private data members
        /// </summary>
        private readonly IFrequencyParameter m_span;
        private readonly IFrequencyParameter m_usefulBW;
        private readonly IFrequencyParameter m_offsetFreq;
        private readonly IEnumParameter m_currentView;

    }
}
