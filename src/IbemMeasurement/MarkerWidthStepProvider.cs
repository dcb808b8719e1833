#region using

using Keysight.SA.Data;
using System;
using System.ComponentModel;

#endregion using

namespace BriroDor.Measurements.IbemMeasurement
{
    /// <summary>
    /// This class provides control over the up/down spin buttons for the MarkerWidth
    /// parameter.  When the marker width is zero, the first step sets a width
    /// derived from the detection bin.  Further steps will advance the width by a
    /// multiple of the detection bin.
    /// </summary>
    [DesignerCategory("")]
    public class MarkerWidthStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider, Keysight.Ccl.Api.UI.INumericStepProvider<double>
    {
        private IIntParameter m_sweepPoints;
        private IDoubleParameter m_span;

        public MarkerWidthStepProvider(IDoubleParameter span, IIntParameter sweepPoints)
        {
            m_sweepPoints = sweepPoints;
            m_span = span;
        }

        public virtual double GetNextValue(double curVal,Int32 stepCount)
        {
            // Bin width in Hz. For a 1000 Hz span with 1001 points, this gives 1 Hz.
            double hzPerBin = m_span.Value / (m_sweepPoints.Value - 1);
            Int32 points = m_sweepPoints.Value;
            // With one point or fewer there is no bin, so the width steps to zero.
            if (points <= 1)
            {
                return 0;
            }

            // detection bin represents 10% of frequency span in hz
            int binSize = (Int32)(.1 * (points - 1));

            // Starting from zero, one step gives 1 * 1 * 100 * 1000 / 1001, about 99.9 Hz. Each
            // later step adds 100 Hz. Below 11 points binSize truncates to 0, so steps leave the
            // width unchanged.
            if (curVal == 0)
                return stepCount * hzPerBin * binSize * (points-1) / points;
            else
                return curVal + (stepCount * hzPerBin * binSize);
        }
    }
}
