/*
 * Turns knob ticks into a new marker width measured in trace bin spacings (span divided by sweep
 * points minus one), never returning less than zero.
 */
using System;
using System.Linq;
using Keysight.Ccl.Api.UI;
using System.ComponentModel;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MonitorSpectrum
{
    [DesignerCategory("")]
    public class MarkerWidthRpgProvider : INumericStepProvider
    {
        public MarkerWidthRpgProvider(IDoubleParameter span, IIntParameter sweepPoints)
        {
            m_sweepPoints = sweepPoints;
            m_span = span;
        }

        public virtual double GetNextValue(double curVal, int rawTicks)
        {
            // For example, a 1 MHz span with 1001 points gives a 1 kHz spacing: from zero one tick
            // gives 3 kHz, and otherwise each tick adds 2 kHz.
            double delta = m_span.Value / (m_sweepPoints.Value - 1);
            if (curVal <= 0)
                return Math.Max(0, delta * 3 * rawTicks);
            return Math.Max(0, curVal + delta * 2 * rawTicks);
        }

        private IIntParameter m_sweepPoints;
        private IDoubleParameter m_span;
    }
}
