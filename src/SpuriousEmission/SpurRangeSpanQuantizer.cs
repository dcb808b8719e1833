/*
 * Raises a positive span that is below the range minimum span up to that minimum before the span
 * is accepted.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.SpuriousEmission
{
    internal class SpurRangeSpanQuantizer : INumericQuantizationProvider
    {
        #region INumericQuantizationProvider Members

        public double AdjustValue(double candidate)
        {
            // Zero and negative candidates are returned unchanged.
            if (candidate > 0.0 && candidate < SpuriousEmissionRangeParamStateFactory.c_MinSpan)
            {
                return SpuriousEmissionRangeParamStateFactory.c_MinSpan;
            }
            return candidate;
        }

        #endregion
    }
}
