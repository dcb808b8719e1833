using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LogPlot
{
    public class CarrierFreqDepInfo : DataObjDepInfo
    {
        IDoubleParameter m_carrierFreq;
        IDoubleParameter m_stopOffset;

        public CarrierFreqDepInfo(IDoubleParameter carrierFreq, IDoubleParameter stopOffset)
            : base(carrierFreq)
        {
            m_carrierFreq = carrierFreq;
            m_stopOffset = stopOffset;
        }

        /// <summary>
        /// Called when a value is about to be changed.
        /// </summary>
        public override void FirstChange()
        {
            // If the new edge frequency will put the stop offset over the tuner
            //  max then floor the edge frequency to stay in bounds
            if ((m_carrierFreq.Value + m_stopOffset.Value) > m_carrierFreq.MaxValue)
            {
                // When the headroom is below the default stop offset, the stop offset goes back to
                // its default and the carrier is pulled down to make room.
                if ((m_carrierFreq.MaxValue - m_carrierFreq.Value) < m_stopOffset.DefaultValue)
                {
                    m_stopOffset.Value = m_stopOffset.DefaultValue;
                }
                else
                {
                    m_stopOffset.Value = Math.Round(m_carrierFreq.MaxValue - m_carrierFreq.Value);
                }
                // Update the carrier frequency with the new edge frequency in the allowed range
                m_carrierFreq.Value = m_carrierFreq.MaxValue - m_stopOffset.Value;
            }
        }
    }
}
