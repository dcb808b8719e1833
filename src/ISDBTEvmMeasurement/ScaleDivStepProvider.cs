/*
 * Supplies step values for a numeric setting: each step moves the current value by the
 * scale-division parameter's value, which is read fresh on every call.
 */
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{

    [DesignerCategory("")]
    public class ScaleDivStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private IDoubleParameter m_ScaleDiv;

        public ScaleDivStepProvider(IDoubleParameter scaleDiv)
        {
            m_ScaleDiv = scaleDiv;
        }

        /// <summary>
        /// Only the sign of stepCount matters: a negative count subtracts one division, while 0 or
        /// any positive count adds one. With current 10 and division 2, a step gives 8 or 12.
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {
            double scaleDiv = m_ScaleDiv.Value;
            double value = 0;

            if (stepCount < 0)
                value = curVal - scaleDiv;
            else
                value = curVal + scaleDiv;

            return value;
        }
    }
}
