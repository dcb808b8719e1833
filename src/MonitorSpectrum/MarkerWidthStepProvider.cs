/*
 * Turns step-key presses into a new marker width, moving by about a tenth of the trace's bins per
 * press; a sweep of one point or fewer yields width zero.
 */
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MonitorSpectrum
{
    [DesignerCategory("")]
    public class MarkerWidthStepProvider : INumericStepProvider
    {
        public MarkerWidthStepProvider(IDoubleParameter span, IIntParameter sweepPoints)
        {
            m_sweepPoints = sweepPoints;
            m_span = span;
        }

        public virtual double GetNextValue(double curVal, int stepCount)
        {
            double delta = m_span.Value / (m_sweepPoints.Value - 1);

            int numPp = m_sweepPoints.Value;
            if (numPp <= 1)
                return 0;
            // With 1001 points this is 100 bins; with a 1 MHz span (1 kHz bins) one step from zero
            // gives 100 kHz scaled by 1000/1001, and later steps add 100 kHz each.
            int numBinPointsEachSide = (int)(0.1 * (numPp - 1));
            if (curVal == 0)
                return stepCount * delta * numBinPointsEachSide * (numPp - 1) / numPp;
            return curVal + stepCount * delta * numBinPointsEachSide;
        }

        private IIntParameter m_sweepPoints;
        private IDoubleParameter m_span;
    }
}
