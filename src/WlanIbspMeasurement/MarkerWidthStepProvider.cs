using System;
using BriroDor.Measurements.WlanIbspMeasurement;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    /// <summary>
    /// Step provider for marker width difference when the arrow keys are manipulated.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MarkerWidthStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private IIntParameter m_sweepPoints;
        private IDoubleParameter m_span;

        /// <summary>
        /// Contructor takes in the span and sweep points for RBW.
        /// </summary>
        /// <param name="span">Span parameter</param>
        /// <param name="sweepPoints">Sweep points parameter</param>
        public MarkerWidthStepProvider(IDoubleParameter span, IIntParameter sweepPoints)
        {
            m_sweepPoints = sweepPoints;
            m_span = span;
        }

        /// <summary>
        /// Gets the next value of step for marker width.
        /// </summary>
        /// <param name="curVal">Value of the data object</param>
        /// <param name="stepCount">Count of steps to change by (0 if direction is unknown, +x when in crement, -x when decrementing.)</param>
        /// <returns>Next increased/decreased value from the current</returns>
        public virtual double GetNextValue(double curVal, int stepCount)
        {
            // One trace bucket width is span divided by the number of gaps between sweep points.
            // For example, a 1 MHz span over 1001 points gives 1 kHz.
            double rbw = m_span.Value / (m_sweepPoints.Value - 1);
            int points = m_sweepPoints.Value;
            // With one point or fewer there are no gaps to divide by, so the step is zero.
            if (points <= 1)
            {
                return 0;
            }
            // One step moves about a tenth of the sweep points. For example, 1001 points gives
            // int(0.1 * 1000) = 100 buckets.
            int old = (int)(.1 * (points - 1));
            if (curVal == 0)
            {
                // From a zero width, the first step is scaled by (points - 1) / points. With 1001
                // points and a 1 kHz bucket, one step gives 100 kHz * 1000/1001, about 99.9 kHz.
                return (stepCount * rbw) * old * (points - 1) / points;
            }
            else
            {
                return curVal + (stepCount * rbw) * old;
            }
        }
    }
}
