/*
 * Rounds each candidate to the number of decimal places given at construction, using Math.Round's
 * default round-half-to-even rule at midpoints.
 */
using System;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    public class FixedAccuracyQuantizer : INumericQuantizationProvider
    {
        private int m_accuracy;
        public FixedAccuracyQuantizer(int accuracy)
        {
            m_accuracy = accuracy;
        }

        public double AdjustValue(double candidate)
        {
            return Math.Round(candidate, m_accuracy);
        }
    }
}
