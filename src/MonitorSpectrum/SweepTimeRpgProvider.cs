using System;
using System.ComponentModel;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.MonitorSpectrum
{
    [DesignerCategory("")]
    public class SweepTimeRpgProvider : INumericStepProvider
    {

        public SweepTimeRpgProvider(IIntParameter sweepPoints)
        {
            m_sweepPoints = sweepPoints; 
        }

        /// <summary>
        /// Returns the next quantized value in a series
        /// </summary>
        /// <param name="currentVal">Current value</param>
        /// <param name="rawTicks">Number of ticks</param>
        /// <remarks>
        /// The provider manges the series of values based on the quantization
        /// </remarks>
        public double GetNextValue(double currentVal, int rawTicks)
        {
            if (m_sweepPoints == null) return currentVal;

            // Twelve fixed decimals are used; a value with no nonzero digit there gives an index
            // of -1 and a meaningless exponent.
            var digits = currentVal.ToString("F12");
            var firstNonZeroIndex = digits.IndexOfAny(nonzero);
            var dotIndex = digits.IndexOf(".");

            var exponent = firstNonZeroIndex < dotIndex
                               ? dotIndex - firstNonZeroIndex - 1
                               : dotIndex - firstNonZeroIndex;
            exponent--;

            var incrementbyVal = (double)Math.Pow(10, exponent);
            incrementbyVal = Math.Max(incrementbyVal, 1e-6);
            var candidateVal = currentVal + (rawTicks * incrementbyVal);

            // The candidate is quantized, so several ticks may land on the same allowed sweep
            // time.
            return SweepTimeRule.CalcQuantizedSweepTime(candidateVal, m_sweepPoints.Value);
        }

        private readonly IIntParameter m_sweepPoints;
        private static readonly char[] nonzero = "123456789".ToCharArray();

    }
}
