/*
 * Moves a frequency by 1/200 of the current span per knob tick, so with a 1 MHz span each tick
 * shifts it by 5 kHz.
 */
using System.ComponentModel;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

namespace BriroDor.Measurements.MonitorSpectrum
{
    [DesignerCategory("")]
    public class MonitorSpecFrequencyRpgProvider : INumericStepProvider
    {
        public MonitorSpecFrequencyRpgProvider(IDataDictionary data)
        {
            _data = data;
        }

        public double GetNextValue(double curVal, int rawTicks)
        {
            // "Span" is fetched once and cached; if it is missing the value stays unchanged and
            // the lookup is retried on the next call.
            if (_span == null)
            {
                _span = _data["Span"] as IFrequencyParameter;
                if (_span == null) return curVal;
            }
            return curVal + rawTicks * (_span.Value / 200);
        }

        private readonly IDataDictionary _data;
        private IFrequencyParameter _span;
    }
}
