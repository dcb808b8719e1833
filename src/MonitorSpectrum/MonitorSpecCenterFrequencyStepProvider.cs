/*
 * Moves the center frequency by exactly one center frequency step per call, down for a negative
 * count and up otherwise, whatever the size of the count.
 */
using System.ComponentModel;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

namespace BriroDor.Measurements.MonitorSpectrum
{
    [DesignerCategory("")]
    public class MonitorSpecCenterFrequencyStepProvider : INumericStepProvider
    {
        public MonitorSpecCenterFrequencyStepProvider(IDataDictionary data)
        {
            _data = data;
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            // The step parameter is looked up in the data dictionary on first use and then cached;
            // while it is absent the value comes back unchanged and the lookup is retried on the
            // next call.
            if (_cfStep == null)
            {
                _cfStep = _data["Center Frequency Step"] as IFrequencyParameter;
                if (_cfStep == null) return curVal;
            }
            if (stepCount < 0)
            {
                return curVal - _cfStep.Value;
            }
            return curVal + _cfStep.Value;
        }
        private readonly IDataDictionary _data;
        private IFrequencyParameter _cfStep;
    }
}
