/*
 * Supplies increments for an X-axis display line, which counts as frequency when span is nonzero
 * and as time in zero span. The step provider moves by the center frequency step, or by a tenth of
 * sweep time in zero span. The knob provider moves by one point spacing across the span or the
 * sweep time.
 */
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    public class XDispLineStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        IFrequencyParameter _span;
        IFrequencyParameter _cfStep;
        ITimeParameter _sweepTime;
        public XDispLineStepProvider(IDataDictionary data)
        {
            _span = data.SafeGet<IFrequencyParameter>("Span");
            _cfStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
            _sweepTime = data.SafeGet<ITimeParameter>("Sweep Time");
        }

        /// <summary>
        /// Example: span 0 and sweep time 2 ms with stepCount -3 give a delta of 0.2 ms, so the
        /// result is 0.6 ms below currentValue.
        /// </summary>
        public double GetNextValue(double currentValue, int stepCount)
        {
            double delta = 0.0;
            if (_span.Value == 0.0)
                delta = _sweepTime.Value*0.1;
            else
                delta = _cfStep.Value;
            return currentValue + stepCount * delta;
        }
    }

    public class XDispLineRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        IFrequencyParameter _span;
        IIntParameter _sweepPoints;
        ITimeParameter _sweepTime;
        public XDispLineRpgProvider(IDataDictionary data)
        {
            _span = data.SafeGet<IFrequencyParameter>("Span");
            _sweepPoints = data.SafeGet<IIntParameter>("Sweep Points");
            _sweepTime = data.SafeGet<ITimeParameter>("Sweep Time");
        }

        /// <summary>
        /// Spacing divides by sweep points minus one, the number of gaps between points. With 1001
        /// points over a 1 MHz span, one tick adds 1 kHz. With fewer than two points the method
        /// returns 0.0 and does no division.
        /// </summary>
        public double GetNextValue(double currentValue, int stepCount)
        {
            int points = _sweepPoints.Value - 1;
            if (points <= 0) return 0.0;
            double span = _span.Value;
            double value;
            if(span == 0.0)
                value = _sweepTime.Value;
            else
                value = _span.Value;
            return currentValue + stepCount*(value / points);
        }
    }
}
