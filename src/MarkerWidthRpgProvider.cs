using System;
using System.Linq;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    [System.ComponentModel.DesignerCategory("")] // Prevents highlighting of designer code in Visual Studio.
    public class MarkerWidthRpgProvider : INumericStepProvider
    {
        private IIntParameter m_sweepPoints;
        private IDoubleParameter m_span;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="span"></param>
        /// <param name="sweepPoints"></param>
        public MarkerWidthRpgProvider(IDoubleParameter span, IIntParameter sweepPoints)
        {
            m_sweepPoints = sweepPoints;
            m_span = span;
        }

        /// <summary>
        /// Implementation of INumericStepProvider.GetNextValue()
        /// </summary>
        /// <param name="curVal">The current value.</param>
        /// <param name="rawTicks">The number of knob ticks turned.</param>
        /// <returns>The next value</returns>
        public virtual double GetNextValue(double curVal, int rawTicks)
        {
            // There is no guard on sweep points, so one point divides by zero, yielding infinity
            // or NaN.
            double frequencyPerPoint = m_span.Value / (m_sweepPoints.Value - 1);
            // Starting from zero or below, each tick moves the width three point spacings; 4 ticks
            // at 10 kHz gives 120 kHz.
            if (curVal <= 0)
                return frequencyPerPoint * 3 * rawTicks;
            // Otherwise each tick moves two spacings, and the result is clamped so width never
            // goes below zero.
            return Math.Max(0, curVal + frequencyPerPoint * 2 * rawTicks);
        }

    }
}
