/*
 * Moves a marker X by one data point for each raw tick, in the sign of rawTicks; a NaN value is
 * returned unchanged. Example: 10 with -3 ticks gives 7.
 */
using Keysight.Ccl.Api.UI;
using MeasCoreCommon;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class RLCdpMarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        public RLCdpMarkerXRpgProvider()
        {
        }

        #region INumericStepProvider<double> Members

        public double GetNextValue(double curVal, int rawTicks)
        {
            if (double.IsNaN(curVal))
            {
                return curVal;
            }
            double oneDataPoint = 1;
            return curVal + rawTicks * oneDataPoint;
        }

        #endregion
    }
}
