/*
 * Supplies the increments the UI uses to move a marker X. The step provider moves one unit per
 * press in the direction given by the sign of stepCount, and the RPG provider moves by the tick
 * count. Both return NaN unchanged.
 */
using System;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// class to provide the step for postgui
    /// </summary>
    public class CdpMarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        public CdpMarkerXStepProvider()
        {
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            if (Double.IsNaN(curVal))
            {
                return curVal;
            }
            double order = 1;

            // Only the sign counts. A stepCount of -3 still gives curVal - 1, and 0 gives curVal +
            // 1.
            if (stepCount < 0)
            {
                return curVal - order;
            }

            return curVal + order;
        }
    }

    /// <summary>
    /// class to provide the rpg for postgui
    /// </summary>
    public class CdpMarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        public CdpMarkerXRpgProvider()
        {
        }

        public double GetNextValue(double curVal, int rawTicks)
        {
            if (Double.IsNaN(curVal))
            {
                return curVal;
            }
            double order = 1;

            // Example: 3 ticks from 10 give 13, and -2 ticks give 8.
            return curVal + rawTicks * order;
        }
    }
}
