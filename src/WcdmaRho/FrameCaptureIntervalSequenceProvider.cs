/*
 * Steps a capture interval through the fixed values 0.067, 0.2 and 1.0, which the constructor
 * fills once. GetNextValue finds the entry nearest the current value, moves stepCount entries from
 * it and clamps the result at either end.
 */
using System;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.WcdmaRho
{
    [System.ComponentModel.DesignerCategory("")]
    public class FrameCaptureIntervalSequenceProvider : INumericSequenceProvider, INumericSequenceProvider<double>, INumericStepProvider<double>, INumericStepProvider
    {
        private readonly double[] m_CaptureInterval;

        public FrameCaptureIntervalSequenceProvider()
        {
            m_CaptureInterval = new double[3];
            m_CaptureInterval[0] = 0.067;
            m_CaptureInterval[1] = 0.200;
            m_CaptureInterval[2] = 1.000;
        }

        public double GetNextValue(double currentValue, int stepCount)
        {
            // Find closest index within our array
            double delta = double.PositiveInfinity;
            int foundIndex = 0;

            for (int i = 0; i < m_CaptureInterval.Length; ++i)
            {
                double diff = (m_CaptureInterval[i] - currentValue);

                // Strict less-than keeps the lower index on a tie, so a value exactly between two
                // entries starts from the smaller one.
                if (Math.Abs(diff) < delta)
                {
                    delta = Math.Abs(diff);
                    foundIndex = i;
                }
            }

            // For example, 0.15 is nearest 0.2 (index 1), and a stepCount of 5 gives index 6,
            // which is clamped to 2 and returns 1.0.
            int index = foundIndex + stepCount;

            // Ensure into range
            if (index < 0)
                index = 0;
            else if (index >= m_CaptureInterval.Length)
                index = m_CaptureInterval.Length - 1;

            return m_CaptureInterval[index];
        }
    }
}
