/*
 * Step providers for a marker X control. One moves by a tenth of the span per step; the other
 * moves by whole trace-point spacings per knob tick.
 */
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MarkerDepInfos
{
    public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private IDoubleParameter m_span;
        public MarkerXStepProvider(IDoubleParameter span)
        {
            m_span = span;
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            // A NaN X is returned unchanged rather than stepped.
            if (double.IsNaN(curVal))
            {
                return curVal;
            }
            double stepSize = m_span.Value / 10d;
            // Only the sign of stepCount matters: with a span of 100, X moves by 10 either way,
            // whatever the count.
            if (stepCount < 0)
            {
                return curVal - stepSize;
            }
            else
            {
                return curVal + stepSize;
            }
        }
    }

    public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private IDoubleParameter m_span;
        private IIntParameter m_points;
        public MarkerXRpgProvider(IDoubleParameter span, IIntParameter sweepPoints)
        {
            m_span = span;
            m_points = sweepPoints;
 
        }

        public double GetNextValue(double curVal, int rawTicks)
        {
            if (double.IsNaN(curVal))
            {
                return curVal;
            }
            // Spacing between adjacent trace points. Example: span 1000 and 1001 points give 1, so
            // 3 ticks add 3 and -2 ticks subtract 2.
            double stepSize = m_span.Value / (m_points.Value - 1);

            return curVal + rawTicks * stepSize;
        }
    }

}
