/*
 * Steps a double by whole multiples of one tenth of an integer parameter's value, which is read
 * again on every call.
 */
using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    public class ChipStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private readonly IIntParameter _measInterval;

        public ChipStepProvider(IIntParameter measInterval)
        {
            _measInterval = measInterval;
        }

        #region INumericStepProvider<double> Members

        public double GetNextValue(double curVal, int stepCount)
        {
            // If the parameter is below 10, its tenth is under 1 and each step adds 1. Otherwise,
            // for example, 25 gives 2.5, which Math.Round rounds to even as 2, so 3 steps add 6.
            var microSecInterval = _measInterval.Value/10.0;
            if (microSecInterval < 1)
            {
                return curVal + stepCount;
            }
            return curVal + ((int) Math.Round(microSecInterval)*stepCount);
        }

        #endregion
    }
}
