/*
 * Maintains the resolution bandwidth for an SEM region. In auto it is computed as span divided by
 * the span/RBW ratio and capped at 3 MHz. A manual edit turns auto off and can copy the result
 * into the BTS channel. Both paths finish in CheckLimitforSteppedBucket, which keeps RBW no wider
 * than the span when stepped buckets are supported and hands RBW to the IF dithering adjustment.
 * One constructor uses a span parameter; the other uses start and stop frequencies and leaves
 * m_span null, which is how every method picks its mode.
 */
using BriroDor.MAC;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Used to update RBW
    /// </summary>
    public class RbwDepInfo : DataObjDepInfo
    {
        IFrequencyParameter m_rbw = null;
        IFrequencyParameter m_span = null;
        IFrequencyParameter m_startFreq = null;
        IFrequencyParameter m_stopFreq = null;
        IIntParameter m_spanRbwRatio = null;
        IBooleanParameter m_isRbwAuto = null;
        readonly IBooleanParameter _copyMsToBts;

        /// <summary>
        /// Evaluated once at construction, so a later change in stepped bucket support is not seen.
        /// </summary>
        bool m_isSteppedBucketSupport;

        public RbwDepInfo(IFrequencyParameter rbw, IFrequencyParameter span, IIntParameter spanRbwRatio, IBooleanParameter isRbwAuto,
            string[] superiorNames, string name, BriroDor.InstInterfaces.IDataDictionary dic, bool copyMsToBts = false)
            : base(rbw, dic, superiorNames, name)
        {
            m_rbw = rbw;
            m_span = span;
            m_startFreq = null;
            m_stopFreq = null;
            m_spanRbwRatio = spanRbwRatio;
            m_isRbwAuto = isRbwAuto;

            // _copyMsToBts is fetched only on request here and never by the start/stop
            // constructor, so it stays null there and FirstChange skips the copy.
            if (copyMsToBts)
            {
                _copyMsToBts = _data.SafeGet<IBooleanParameter>("CoptMsToBts");
            }

            m_isSteppedBucketSupport = InputOutputUtility.IsSteppedBucketsModeSupported(_data);
        }

        public RbwDepInfo(IFrequencyParameter rbw, IFrequencyParameter startFreq, IFrequencyParameter stopFreq, IIntParameter spanRbwRatio, IBooleanParameter isRbwAuto,
            string[] superiorNames, string name, BriroDor.InstInterfaces.IDataDictionary dic)
            : base(rbw, dic, superiorNames, name)
        {
            m_rbw = rbw;
            m_span = null;
            m_startFreq = startFreq;
            m_stopFreq = stopFreq;
            m_spanRbwRatio = spanRbwRatio;
            m_isRbwAuto = isRbwAuto;

            m_isSteppedBucketSupport = InputOutputUtility.IsSteppedBucketsModeSupported(_data);
        }

        public override void FirstChange()
        {
            m_isRbwAuto.Value = false;          // as soon as RBW is set manually, turn off auto

            // With copying enabled, element 0 (the BTS channel) receives the auto flag, which is
            // already false at this point, and the new RBW.
            if (_copyMsToBts != null && _copyMsToBts.Value && _data != null)
            {
                var isRbwAutoArray = _data.SafeGet<IBooleanParameterArray>("ChanResBWAuto");
                var isRbwAutoBts = isRbwAutoArray[0];  //BTS channel
                isRbwAutoBts.Value = m_isRbwAuto.Value;

                var resBwArray = _data.SafeGet<IFrequencyParameterArray>("ChanResBW");
                var resBwBts = resBwArray[0]; //BTS channel
                resBwBts.Value = m_rbw.Value;
            }

            CheckLimitforSteppedBucket();
        }

        public override void Adjust()
        {
            if (m_isRbwAuto.Value)
            {
                double rbwToSet;
                // In start/stop mode the effective span is stop minus start.
                if (m_span == null)     // SpanZero
                {
                    rbwToSet = (m_stopFreq.Value - m_startFreq.Value) / m_spanRbwRatio.Value;
                }
                else
                {
                    rbwToSet = m_span.Value / m_spanRbwRatio.Value;
                }

                // Example: a span of 100 MHz with ratio 100 gives 1 MHz, which is kept; a span of
                // 1 GHz gives 10 MHz, which is capped to 3e6.
                if (rbwToSet > 3e6)
                {
                    m_rbw.Value = 3e6;
                }
                else
                {
                    m_rbw.Value = rbwToSet;
                }
                // Runs only in auto mode, so in manual mode Adjust leaves RBW untouched.
                CheckLimitforSteppedBucket();
            }
        }

        private void CheckLimitforSteppedBucket()
        {
            if (m_isSteppedBucketSupport)
            {
                double paramterValue = 0;
                if (m_span != null)  // Span Mode
                {
                    paramterValue = m_span.Value;
                }
                else    //SpanZero Mode  span=stopFreq-startFreq
                {
                    paramterValue = m_stopFreq.Value - m_startFreq.Value;
                }

                // A span of 0 or less skips the limit. Otherwise an RBW of 5 MHz over a 2 MHz span
                // is reduced to 2 MHz.
                if (paramterValue > 0 && m_rbw.Value > paramterValue)
                {
                    m_rbw.Value = paramterValue;
                }
            }

            if (IoUtils.IsIfDitheringAvailable)
            {
                IBooleanParameter ifDithering = _data.SafeGet<IBooleanParameter>("IF Dithering");
                SemFilterType rbwShape = (SemFilterType)_data.SafeGet<IEnumParameter>("SemRbwShape").Value;
                // Any shape other than Flattop maps to Gaussian. Enum.Parse then looks up the
                // GPSA.RbwShape member with the same name and throws if none exists.
                FilterType rbwType = (rbwShape == SemFilterType.Flattop ? FilterType.Flattop : FilterType.Gaussian);
                // In start/stop mode the start frequency is passed; otherwise half the span is
                // passed.
                double centerFreq = m_startFreq != null ? m_startFreq.Value : m_span.Value / 2;
                InfoBwUtils.AdjustIfDithering(m_rbw, (BriroDor.GPSA.RbwShape)Enum.Parse(typeof(BriroDor.GPSA.RbwShape), rbwType.ToString()), ifDithering, centerFreq);
            }
        }
    }
}
