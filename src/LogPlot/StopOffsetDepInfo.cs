/*
 * Keeps carrier frequency plus stop offset within the carrier maximum, and enforces a stop offset
 * of at least ten times the start offset. FirstChange clamps the stop offset to the room left
 * above the carrier. Adjust raises the stop offset to ten times the start, or, when that would
 * pass the maximum, clamps the stop and lowers the start to a tenth of it.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LogPlot
{
    public class StopOffsetDepInfo : DataObjDepInfo
    {
        IDoubleParameter m_stopOffset;
        IDoubleParameter m_startOffset;
        IDoubleParameter m_carrierFreq;

        public StopOffsetDepInfo(IDoubleParameter stopOffset, IDoubleParameter startOffset, IDoubleParameter carrierFreq)
            : base(stopOffset, typeof(StartOffsetDepInfo))
        {
            m_stopOffset = stopOffset;
            m_startOffset = startOffset;
            m_carrierFreq = carrierFreq;
        }

        /// <summary>
        /// Called when a value is about to be changed.
        /// </summary>
        public override void FirstChange()
        {
            // For example, with maximum 3e9, carrier 2.9e9 and stop 2e8, the sum 3.1e9 is too
            // large, so stop becomes 1e8.
            if ((m_carrierFreq.Value + m_stopOffset.Value) > m_carrierFreq.MaxValue)
            {
                // Math.Round rounds to the nearest whole value, with ties going to even.
                m_stopOffset.Value = Math.Round(m_carrierFreq.MaxValue - m_carrierFreq.Value);
            }
        }

        public override void Adjust()
        {
            if ((m_startOffset.Value * 10.0) > m_stopOffset.Value)
            {
                double newValue = (m_startOffset.Value * 10.0);
                // For example, start 2e7 gives newValue 2e8. With carrier 2.9e9 and maximum 3e9
                // this overflows, so stop becomes 1e8 and start becomes 1e7.
                if ((newValue + m_carrierFreq.Value) > m_carrierFreq.MaxValue)
                {
                    m_stopOffset.Value = Math.Round(m_carrierFreq.MaxValue - m_carrierFreq.Value);
                    m_startOffset.Value = m_stopOffset.Value / 10.0;
                }
                else
                {
                    // When it fits, stop is set to exactly ten times start, for example start 1e4
                    // gives stop 1e5.
                    m_stopOffset.Value = newValue;
                }
            }


        }

    }
}
