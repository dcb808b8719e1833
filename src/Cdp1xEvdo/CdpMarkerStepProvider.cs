/*
 * Step providers for code-domain marker X. The step provider moves by a fixed 0.5 in the direction
 * of stepCount, and the knob provider moves by one per raw tick. Both return NaN unchanged.
 */
using System;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class CdpMarkerXStepProvider : INumericStepProvider, INumericStepProvider<Double>
    {
        public CdpMarkerXStepProvider()
        {
        }

        public Double GetNextValue(Double curVal, Int32 stepCount)
        {
            if (Double.IsNaN(curVal))
            {
                return curVal;
            }

            Double stepSize = 0.5;
            // Only the sign counts: stepCount 3 still moves 0.5, and zero moves up.
            if (stepCount < 0)
            {
                return curVal - stepSize;
            }

            return curVal + stepSize;
        }
    }

    public class CdpMarkerXRpgProvider : INumericStepProvider, INumericStepProvider<Double>
    {
        public CdpMarkerXRpgProvider()
        {
        }

        public Double GetNextValue(Double curVal, Int32 rawTicks)
        {
            if (Double.IsNaN(curVal))
            {
                return curVal;
            }
            Double stepSize = 1.0;
            // Example: 12.0 with -3 ticks gives 9.0.
            return curVal + rawTicks*stepSize;
        }
    }
}
