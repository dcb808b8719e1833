using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// Step provider for the marker band width
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]//To eliminate warning.
    public class MarkerWidthStepProvider : INumericStepProvider<double>
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="span">span</param>
        /// <param name="sweepPoints">sweep points</param>
        public MarkerWidthStepProvider(IDoubleParameter span, IIntParameter sweepPoints)
        {
            m_sweepPoints = sweepPoints;
            m_span = span;
        }

        #region Private members
        private IIntParameter m_sweepPoints;
        private IDoubleParameter m_span;
        #endregion

        /// <summary>
        /// Returns the value reached after the given number of steps
        /// </summary>
        /// <param name="curVal">current value</param>
        /// <param name="stepCount">number of steps</param>
        /// <returns>next value</returns>
        public virtual double GetNextValue(double curVal, int stepCount)
        {
            // The resolution is one point spacing, so 1001 points over a span of 1000 give 1 per
            // point.
            double resolutionRBW = m_span.Value / (m_sweepPoints.Value - 1);

            int numBins = m_sweepPoints.Value;

            // With one point or fewer there is no spacing to step by, so 0 is returned.
            if (numBins <= 1)
            {
                return 0;
            }

            // One step covers a tenth of the point intervals, truncated to a whole number. With
            // 1001 points that is 100 intervals. With 9 or fewer points it is 0, so the value does
            // not move.
            int ten_percent = (int)((0.1) * (numBins - 1));

            if (curVal == 0)
            {
                // Stepping up from zero is scaled by (n-1)/n. With span 1000 and 1001 points, one
                // step gives 100 × 1000/1001, about 99.9.
                return ((stepCount * resolutionRBW) * ten_percent) * (numBins - 1) / numBins;
            }
            else
            {
                // Away from zero, each step adds a tenth of the sweep. With span 1000 and 1001
                // points, that is 100 per step.
                return curVal + ((stepCount * resolutionRBW) * ten_percent);
            }
        }		
    }
}
