/*
 * Ties RBW to span. A direct RBW change turns auto-RBW off. When auto is on, Adjust sets RBW to
 * span divided by the span/RBW ratio, capped at 3 MHz. Both paths then apply the stepped-bucket
 * limits when that support is enabled. RBW is capped at the maximum for the sweep start frequency,
 * which is center minus half the span, and then at the span itself.
 */
using System;
using BriroDor.Dsp;
using BriroDor.Measurements;
using BriroDor.Measurements.ChannelPower;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Based on the value of span.  It calculates the rbw that results in the 
    /// correct resolution ratio.  It adjusts whenever span changes if the 
    /// resolution ratio is on.
    /// </summary>
    public class ChpRbwDepInfo : DataObjDepInfo
    {
        #region Private Data
        private const double MaxRbw = 3e6;
        private IFrequencyParameter m_rbw;
        private IFrequencyParameter m_span;
        private IIntParameter m_spanRbwRatio;
        private IBooleanParameter m_isRbwAuto;
        /// <summary>
        /// Stepped-bucket limiting uses the current center frequency.
        /// </summary>
        private bool m_isSteppedBucketSupport = false;
        private IFrequencyParameter m_centerFrequency;
        #endregion

        #region Constructor
        public ChpRbwDepInfo(IFrequencyParameter rbw, IFrequencyParameter span,
            IIntParameter spanRbwRatio, IBooleanParameter isRbwAuto, bool isSteppedBucketSupport = false, 
            IFrequencyParameter centerFrequency = null)
            : base(rbw, new Type[] { typeof(SpanDepInfo), typeof(RbwAutoDepInfo), typeof(ChpIfFilterTypeDepInfo), typeof(CenterFreqDepInfo) })
        {
            _name = typeof(RbwDepInfo).Name;
            m_rbw = rbw;
            m_span = span;
            m_spanRbwRatio = spanRbwRatio;
            m_isRbwAuto = isRbwAuto;
            m_isSteppedBucketSupport = isSteppedBucketSupport;
            // The center frequency may be null, but CheckLimitforSteppedBucket reads it whenever
            // stepped-bucket support is on, so it must be supplied in that case.
            m_centerFrequency = centerFrequency;
        }
        #endregion

        #region Overrides
        public override void FirstChange()
        {
            // if rbw changes, set isRbwAuto to false
            m_isRbwAuto.Value = false;
            CheckLimitforSteppedBucket();
        }

        // does one at a time
        public override void Adjust()
        {
            if (m_isRbwAuto.Value == true)
            {
                // For example, a 10 MHz span with ratio 100 gives 100 kHz. A 1 GHz span with ratio
                // 100 gives 10 MHz, which is capped to 3 MHz. A ratio of zero with a positive span
                // gives infinity, which is also capped to 3 MHz.
                double tempRbw = m_span.Value / m_spanRbwRatio.Value;
                if (tempRbw > MaxRbw)
                {
                    m_rbw.Value = MaxRbw;
                }
                else
                {
                    m_rbw.Value = tempRbw;
                }
            }
            CheckLimitforSteppedBucket();
        }

        private void CheckLimitforSteppedBucket()
        {
            if (m_isSteppedBucketSupport)
            {
                // For example, center 1 GHz and span 20 MHz look up the maximum RBW for 990 MHz.
                double maxRbwForCurrentFreq = FreqAdjUtilities.GetMaxRbwFromFreq(m_centerFrequency.Value - m_span.Value / 2);

                if (m_rbw.Value > maxRbwForCurrentFreq)
                {
                    m_rbw.Value = maxRbwForCurrentFreq;
                }

                // When the span is zero, this clamp is skipped, so RBW is limited only by the
                // frequency-based maximum.
                if (m_span.Value > 0 && m_rbw.Value > m_span.Value)
                {
                    m_rbw.Value = m_span.Value;
                }
            }
        }

        #endregion
    }
}
