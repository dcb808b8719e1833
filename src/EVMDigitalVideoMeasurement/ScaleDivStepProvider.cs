/*
 * Gives a numeric entry its step rule, so that each step moves the value by the current
 * scale-per-division setting from the IDoubleParameter passed to the constructor.
 */
using System.Windows.Forms;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// Summary description for ScaleDivStepProvider.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ScaleDivStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private IDoubleParameter m_ScaleDiv;

        #region Constructor
        public ScaleDivStepProvider(IDoubleParameter scaleDiv)
        {
            m_ScaleDiv = scaleDiv;
        }
        #endregion

        #region INumericStepProvider Members

        public double GetNextValue(double curVal, int stepCount)
        {
            double scaleDiv = m_ScaleDiv.Value;
            double nextVal = 0;
            // Only the sign of stepCount matters: a negative count steps down once, and zero or
            // positive steps up once. Example: curVal 5, scaleDiv 2, stepCount -3 gives 3.
            if (stepCount < 0)
            {
                nextVal = curVal - scaleDiv;
            }
            else
            {
                nextVal = curVal + scaleDiv;
            }

            return nextVal;
        }
        #endregion
    }
}
