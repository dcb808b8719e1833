/*
 * Supplies key-step and knob increments for a marker width in Hz. Both scale from one sweep
 * interval, span divided by sweep points minus one, and read both parameters live on every call.
 */
using Keysight.SA.Data;
using System;
using System.Linq;
using BriroDor.Measurements.BluetoothEnums;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using System.Security.Permissions;
using System.ComponentModel;
using BriroDor.Measurements.Common;
using BriroDor.Measurements.AcpMeasurement;

namespace BriroDor.Measurements.AcpMeasurement
{
    [DesignerCategory("")]
    public class MarkerWidthStepProvider : INumericStepProvider<double>
    {
        IIntParameter m_sweepPoints;
        IDoubleParameter m_span;

        public MarkerWidthStepProvider(IDoubleParameter span, IIntParameter sweepPoints)
        {
            m_sweepPoints = sweepPoints;
            m_span = span;
        }

        public virtual double GetNextValue(double curVal, int stepCount)
        {
            // One interval's width, e.g. a span of 1 MHz over 1001 points gives 1 kHz.
            double span = m_span.Value / (m_sweepPoints.Value - 1);
            int totalSweepPts = m_sweepPoints.Value;

            if (totalSweepPts <= 1)
                return 0;

            // About a tenth of the intervals, truncated: 1001 points gives 100, so a nonzero value
            // moves by stepCount × 100 kHz.
            int drag10 = (int)(.1 * (totalSweepPts - 1));

            // From zero, the step is scaled by (points-1)/points: 1 kHz × 100 × 1000/1001 ≈ 99.9
            // kHz per step.
            if (curVal == 0)
                return stepCount * span * drag10 * (totalSweepPts - 1) / totalSweepPts;
            return curVal + stepCount * span * drag10;
        }
    }

    [DesignerCategory("")]
    public class MarkerWidthRpgProvider : INumericStepProvider<double>
    {
        IIntParameter m_sweepPoints;
        IDoubleParameter m_span;

        public MarkerWidthRpgProvider(IDoubleParameter span, IIntParameter sweepPoints)
        {
            m_sweepPoints = sweepPoints;
            m_span = span;
        }

        public virtual double GetNextValue(double curVal, int rawTicks)
        {
            double span = m_span.Value / (m_sweepPoints.Value - 1);
            // A value at or below zero restarts at three intervals per tick; otherwise the value
            // moves two intervals per tick, clamped at zero. For example, 4 kHz with -5 ticks at 1
            // kHz intervals gives 0.
            if (curVal <= 0)
            {
                return span * 3 * rawTicks;
            }
            else
                return Math.Max(0, curVal + span * 2 * rawTicks);
        }

    }

}
