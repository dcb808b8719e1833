/*
 * Steps a marker width value by multiples of the spacing between sweep points, read from the span
 * and sweep-point parameters each time it is asked.
 */
using System;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CombinedGsm
{
    [DesignerCategory("")]
    public class MarkerWidthRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private IIntParameter m_sweepPoints;
        private IDoubleParameter m_span;

        public MarkerWidthRpgProvider(IDoubleParameter span, IIntParameter sweepPoints)
        {
            m_sweepPoints = sweepPoints;
            m_span = span;
        }

        public virtual double GetNextValue(double curVal, int rawTicks)
        {
            // Point spacing, e.g. a span of 1000 over 1001 points gives 1 per point.
            double resolution = m_span.Value / (m_sweepPoints.Value - 1);
            if (curVal <= 0)
            {
                // At or below zero, each tick jumps three point spacings from zero instead of
                // stepping from the current value.
                return resolution * 3 * rawTicks;
            }
            // Otherwise each tick adds two point spacings, clamped so the width never goes
            // negative.
            return Math.Max(0, curVal + resolution * 2 * rawTicks);
        }
    }
}
