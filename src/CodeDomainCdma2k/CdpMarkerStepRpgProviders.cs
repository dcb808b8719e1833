/*
 * Two step providers move a marker X by one unit. CdpMarkerXStepProvider moves one step in the
 * direction of stepCount's sign, whatever its size. CdpMarkerXRpgProvider multiplies the step by
 * the tick count, so 3 ticks add 3. Both return NaN unchanged.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k {
    public class CdpMarkerXStepProvider : INumericStepProvider<double>, INumericStepProvider {

        public CdpMarkerXStepProvider() 
        {
        }

        public double GetNextValue(double curVal, int stepCount) 
        {
            if (double.IsNaN(curVal))
                return curVal;

            double StepSize = 1.0;
            // A stepCount of 0 takes the else branch and steps up.
            if (stepCount < 0)
                return (curVal - StepSize);
            else
                return (curVal + StepSize);
        }
    }

    public class CdpMarkerXRpgProvider : INumericStepProvider<double>, INumericStepProvider {

        public CdpMarkerXRpgProvider() 
        {
        }

        public double GetNextValue(double curVal, int rawTicks) 
        {
            if (double.IsNaN(curVal))
                return curVal;

            double StepSize = 1.0;
           
            return curVal + (rawTicks * StepSize);
        }
    }
}
