namespace BriroDor.GPSA
{
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using System;

    /// <summary>
    /// Our span value quantizer. Required to insure that measurement span
    /// has an even value when measurement bandwidth is on, so that a FIR filter
    /// at 1/2 the span will have one two points across its response peak.
    /// </summary>
    public class SpanEvenQuantizer : INumericQuantizationProvider
    {
        /// <summary>
        /// Creates the quantizer with limited min/max span bounds.
        /// </summary>
        /// <param name="span">The span parameter. </param>
        public SpanEvenQuantizer(IFrequencyParameter span)
        {
        }

        /// <summary>
        /// Quantizes the candidate value to an quantized value.
        /// </summary>
        /// <param name="candidate">The value to quantize.</param>
        /// <returns>The next even whole value at or above the candidate.</returns>
        public double AdjustValue(double candidate)
        {

            // Rounds up, then bumps odd values: 7.2 gives 8, 8 stays 8, and 9 gives 10.
            double adjustedValue = Math.Ceiling(candidate);

            if (adjustedValue % 2 == 0)
           return adjustedValue;
            else return adjustedValue + 1;


        }
    }
}
