/*
 * Keeps the stop offset at least ten times the start offset. It lowers the start offset to a tenth
 * of the stop offset, or, when that would fall below the start minimum, pins the start at its
 * minimum and raises the stop offset.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LogPlot
{
    public class StartOffsetDepInfo : DataObjDepInfo
    {
        IDoubleParameter m_startOffset;
        IDoubleParameter m_stopOffset;

        public StartOffsetDepInfo(IDoubleParameter startOffset, IDoubleParameter stopOffset)
            : base(startOffset, typeof(StopOffsetDepInfo))
        {
            m_startOffset = startOffset;
            m_stopOffset = stopOffset;
        }

        public override void Adjust()
        {
            // For example, stop 1000 and start 200 fails the check, since 1000 < 2000, so start
            // becomes 100.
            if (m_stopOffset.Value < (m_startOffset.Value * 10.0))
            {
                double newValue = m_stopOffset.Value / 10.0;
                // For example, with minimum 10 and stop 50, newValue 5 is below the minimum, so
                // start becomes 10 and stop becomes 100.
                if (newValue < m_startOffset.MinValue)
                {
                    m_startOffset.Value = m_startOffset.MinValue;
                    m_stopOffset.Value = m_startOffset.Value * 10.0;
                }
                else
                {
                    m_startOffset.Value = newValue;
                }
            }
        }
    }
}
