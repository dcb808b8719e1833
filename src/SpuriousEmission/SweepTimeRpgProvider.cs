/*
 * Turns knob ticks into sweep time changes one decade below the value's leading digit, then snaps
 * the result with SweepTimeRule.
 */
namespace BriroDor.Measurements.SpuriousEmission
{
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using System;

    public class SweepTimeRpgProvider : INumericStepProvider
    {
        private IIntParameter m_sweepPoints;
        private ITimeParameter m_sweepTime;
        private static readonly char[] nonzero = { '1', '2', '3', '4', '5', '6', '7', '8', '9' };
        
        public SweepTimeRpgProvider(IIntParameter sweepPoints, ITimeParameter sweepTime)
        {
            m_sweepPoints = sweepPoints;
            m_sweepTime = sweepTime;
        }

        public double GetNextValue( double currentVal, int rawTicks )
        {
            if (m_sweepPoints == null)
                return currentVal;

            string sVal = currentVal.ToString("F12", CultureInfo.InvariantCulture);
            int lftIdx = sVal.IndexOfAny(nonzero );
            int decimalIdx = sVal.IndexOf(".");
            // Example: 0.0253 prints as 0.025300000000, lftIdx 3, decimalIdx 1, so idx is -2 and
            // after the decrement -3, a 0.001 step; 25.3 gives idx 1, then 0, a step of 1.
            int idx = lftIdx < decimalIdx ? decimalIdx - lftIdx - 1 : decimalIdx - lftIdx;
            --idx;

            const double minRes = 0.000001; // STQM minimum

            // xx calculate range of sweeptime - min resolution 1 uSec
            double resVal = Math.Pow(10, idx );
            // Steps never drop below 1 microsecond.
            resVal = Math.Max(resVal, minRes);
            // The tick count scales the step, so two ticks move twice as far.
            double val = currentVal + rawTicks * resVal;

            return SweepTimeRule.CalcQuantizedSweepTime(val, m_sweepPoints.Value, m_sweepTime.MaxValue);
        }
    }
}
