/*
 * Keeps the center frequency at no less than half the span, so center minus half the span cannot
 * go below zero. No floor is enforced on the downconverted align port.
 */
using BriroDor.Types;
using BriroDor.Utils;

using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class CenterFreqIqMeasDepInfo : DataObjDepInfo
    {
        public CenterFreqIqMeasDepInfo(IFrequencyParameter freq, IFrequencyParameter span) :
            base(freq, new[] { typeof(SpanDepInfo) })
        {
            m_Freq = freq;
            Span = span;
        }

        public CenterFreqIqMeasDepInfo(IFrequencyParameter freq, IFrequencyParameter freqStep, IFrequencyParameter span) :
            base(freq, new[] { typeof(SpanDepInfo) })
        {
            m_Freq = freq;
            Span = span;
        }

        /// <summary>
        /// Example: span 40e6 and center 10e6 raise the center to 20e6, while a center of 25e6
        /// stays unchanged.
        /// </summary>
        public override void Adjust()
        {
            if (IoUtils.InputPortValue != SignalInput.AalignPortAdownconverted && m_Freq.Value < Span.Value / 2)
            {
                m_Freq.Value = Span.Value / 2;
            }
        }

        private readonly IFrequencyParameter m_Freq;
        private readonly IFrequencyParameter Span;
    }
}
