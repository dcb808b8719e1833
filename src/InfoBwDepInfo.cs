/*
 * Limits a bandwidth parameter so half of it never exceeds the center frequency, keeping center
 * minus half the width at or above zero. The center frequency dependency object is passed as its
 * superior.
 */
using BriroDor.Types;

using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class InfoBwDepInfo : DataObjDepInfo
    {
        public InfoBwDepInfo(IFrequencyParameter infoBw, IFrequencyParameter centerFreq) :
            base(infoBw, typeof(CenterFreqDepInfo))
        {
            m_span = infoBw;
            m_centerFreq = centerFreq;
        }

        public override void Adjust()
        {
            if (m_span.Value / 2 > m_centerFreq.Value)
            {
                m_span.Value = m_centerFreq.Value * 2.0;
            }
        }

        private readonly IFrequencyParameter m_span;
        private readonly IFrequencyParameter m_centerFreq;
    }
}
