/*
 * Snaps a typed sweep time onto the SweepTimeRule.GetSTQM grid for the current sweep points,
 * capped by the sweep time maximum.
 */
namespace BriroDor.Measurements.SpuriousEmission
{
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    /// <summary>
    ///      Class performs entry quantization for sweep time    
    /// </summary>
    public class SweepTimeEntryQuantizer : INumericQuantizationProvider
    {
        public SweepTimeEntryQuantizer(IIntParameter sweepPoints, ITimeParameter sweepTime)
        {
            m_sweepPoints = sweepPoints;
            m_sweepTime = sweepTime;
        }

        public double AdjustValue(double candidate)
        {
            // With no sweep points parameter the entry passes through unchanged and m_sweepTime is
            // not read.
            if (m_sweepPoints == null)
                return candidate;

            return SweepTimeRule.CalcQuantizedSweepTime(candidate, m_sweepPoints.Value, m_sweepTime.MaxValue);
        }

        private IIntParameter m_sweepPoints;
        private ITimeParameter m_sweepTime;
    }
}
