/*
 * Knob provider for span: each tick moves the value by 1/200 of the current value, computed once
 * per call, with 10 as the floor; for example, 1 MHz plus 3 ticks gives 1.015 MHz.
 */
using System.ComponentModel;
using BriroDor.Measurements;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.MonitorSpectrum
{
    [DesignerCategory("")]
    public class MonitorSpecSpanRpgProvider:INumericStepProvider
    {
        public MonitorSpecSpanRpgProvider()
        {
        }

        public double GetNextValue(double curVal, int numTicks)
        {
            double adjustValue = curVal / 200;
            double nextVal = curVal + numTicks * adjustValue;
            if (nextVal < 10)
            {
                nextVal = 10;
            }
            return nextVal;
        }
    }
}
