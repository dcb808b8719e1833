/*
 * Steps a numeric value by the scale-per-division parameter, reading that parameter's current
 * value on every call.
 */
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;


namespace BriroDor.Measurements.CMMBEvmMeasurement
{
    /// <summary>
    /// Step Provider for scale div
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ScaleDivStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        public ScaleDivStepProvider(IDoubleParameter scaleDiv)
        {
            m_ScaleDiv = scaleDiv;
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            double scaleDiv = m_ScaleDiv.Value;
            double retVal = 0.0;
            // Only the sign of stepCount counts: zero or positive adds one division and negative
            // subtracts one, so value 10 with scale 2 and step -3 gives 8.
            if (stepCount < 0)
            {
                retVal = curVal - scaleDiv;
            }
            else
            {
                retVal = curVal + scaleDiv;
            }
            return retVal;
        }

        IDoubleParameter m_ScaleDiv;
    }
}
