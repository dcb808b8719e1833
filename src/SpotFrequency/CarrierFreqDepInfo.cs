/*
 * Keeps carrier frequency plus spot offset within the carrier's MaxValue by lowering the carrier
 * when it is first changed.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.SpotFrequency
{
    public class CarrierFreqDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_carrierFreq;
        private IDoubleParameter m_spotOffset;

        public CarrierFreqDepInfo(IDoubleParameter carrierFreq, IDoubleParameter spotOffset)
            : base(carrierFreq)
        {
            m_carrierFreq = carrierFreq;
            m_spotOffset = spotOffset;
        }

        public override void FirstChange()
        {
            if (m_carrierFreq.Value + m_spotOffset.Value > m_carrierFreq.MaxValue)
            {
                // Example: MaxValue 26.5e9 and offset 1e6 turn a requested 26.5e9 into 26.499e9.
                m_carrierFreq.Value = m_carrierFreq.MaxValue - m_spotOffset.Value;
            }
        }
    }
}
