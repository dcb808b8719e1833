using System;
using BriroDor.Measurements.WlanIbspMeasurement;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanIbspMeasurement
{

    /// <summary>
    /// Rpg Provider for marker width.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MarkerWidthRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private IIntParameter m_sweepPoints;
        private IDoubleParameter m_span;

        /// <summary>
        /// Contructor takes in the span and sweep points for RBW.
        /// </summary>
        /// <param name="span">Span parameter</param>
        /// <param name="sweepPoints">Sweep points parameter</param>
        public MarkerWidthRpgProvider(IDoubleParameter span, IIntParameter sweepPoints)
        {
            m_sweepPoints = sweepPoints;
            m_span = span;
        }

        /// <summary>
        /// Gets the next marker width value for the given knob ticks.
        /// </summary>
        public virtual double GetNextValue(double curVal, int rawTicks)
        {
            // This uses the same span/(points - 1) bucket width as the step provider, but without
            // its guard for one point or fewer.
            double rbw = m_span.Value / (m_sweepPoints.Value - 1);
            if (curVal <= 0)
            {
                // From a zero or negative width, the knob starts at three buckets per tick, and
                // the sign of the ticks sets the sign of the result.
                return rbw * 3 * (rawTicks);
            }
            else
            {
                // Past that, each tick adds two buckets, and the width is clamped so it never goes
                // below zero.
                return Math.Max(0, curVal + rbw * 2 * (rawTicks));
            }
        }
    }
}
