/*
 * Quantizes a typed sweep time by passing it to SweepTimeRule.CalcQuantizedSweepTime with the
 * sweep point count read at call time; without a sweep points parameter the entry is returned as
 * it is.
 */
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MonitorSpectrum
{
    [DesignerCategory("")]
    public class SweepTimeEntryQuantizer : INumericQuantizationProvider
    {
        private IIntParameter m_sweepPoints;

        public SweepTimeEntryQuantizer(IIntParameter sweepPoints)
        {
            m_sweepPoints = sweepPoints;
        }

        public double AdjustValue(double candidate)
        {
            if (m_sweepPoints == null) return candidate;
            return SweepTimeRule.CalcQuantizedSweepTime(candidate, m_sweepPoints.Value);
        }
    }
}
