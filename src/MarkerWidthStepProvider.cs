using System.Linq;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    [System.ComponentModel.DesignerCategory("")] // Prevents highlighting of designer code in Visual Studio.
    public class MarkerWidthStepProvider : INumericStepProvider
    {
        private IIntParameter m_sweepPoints;
        private IDoubleParameter m_span;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="span"></param>
        /// <param name="sweepPoints"></param>
        public MarkerWidthStepProvider(IDoubleParameter span, IIntParameter sweepPoints)
        {
            m_sweepPoints = sweepPoints;
            m_span = span;
        }

        /// <summary>
        /// Implementation of INumericStepProvider.GetNextValue()
        /// </summary>
        /// <param name="curVal">The current value.</param>
        /// <param name="stepCount">The number hits the step key was pressed.</param>
        /// <returns>The next value</returns>
        public virtual double GetNextValue(double curVal, int stepCount)
        {
            // With 1001 points and a 10 MHz span each point spacing is 10 kHz; if points is 1 the
            // divide by zero comes before the guard below.
            double frequencyPerPoint = m_span.Value / (m_sweepPoints.Value - 1);
            int sweepPoints = m_sweepPoints.Value;
            // With one point or none no spacing exists, so width steps to 0.
            if (sweepPoints <= 1)
            {
                return 0;
            }

            // Tenth of points
            int tenthOfPoints = (int)(.1 * (sweepPoints - 1));

            // A step from zero scales the step by (points-1)/points, and a negative stepCount here
            // yields a negative width.
            if (0 == curVal) // If we are stepping from the default value, never decrement or else it will end up < 0
            {
                return stepCount * frequencyPerPoint * tenthOfPoints * (sweepPoints - 1) / sweepPoints;
            }
            else
            {
                // For 1001 points and a 10 MHz span, each step adds 100 × 10 kHz = 1 MHz.
                return curVal + (stepCount * frequencyPerPoint * tenthOfPoints);
            }
        }
    }
}
