using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Step Provider that steps a value by the current scale per division.
    /// </summary>
    [DesignerCategory("")]
    public class ScaleDivStepProvider : INumericStepProvider
        , INumericStepProvider<double>
    {
        private IDoubleParameter m_ScaleDiv;
        public ScaleDivStepProvider(IDoubleParameter scaleDiv)
        {
            m_ScaleDiv = scaleDiv;
        }

        #region IStepProvider Member
        /// <summary>
        /// Steps by the current scale-per-division value, read on every call so a scale change
        /// takes effect at once. Example: scale 10, current 35, one step up gives 45.
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {
            double step = m_ScaleDiv.Value;
            double nextValue = 0;

            //Up Step key has been pressed: stepCount > 0
            //Down Step key has been pressed: stepCount < 0
            if (stepCount < 0)
            {
                nextValue = curVal - step;
            }
            else
            {
                nextValue = curVal + step;
            }

            return nextValue;
        }
        #endregion // end IStepProvider Member

    }
}
