/*
 * Moves a marker X by exactly half a data point per call, half the unit of
 * RLCdpMarkerXRpgProvider; only the sign of stepCount matters, and NaN is returned unchanged.
 */
using Keysight.Ccl.Api.UI;
using MeasCoreCommon;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class RLCdpMarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        public RLCdpMarkerXStepProvider()
        {
        }

        #region INumericStepProvider<double> Members

        public double GetNextValue(double curVal, int stepCount)
        {
            if (double.IsNaN(curVal))
            {
                return curVal;
            }            
            double oneDataPoint = 0.5;
            // Zero counts as a forward step. Example: 10 with stepCount -4 gives 9.5, and with 0
            // or 7 gives 10.5.
            if (stepCount < 0)
            {
                return (curVal - oneDataPoint);
            }
            else
            {
                return (curVal + oneDataPoint);
            }
        }        

        #endregion
    }
}
