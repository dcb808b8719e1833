/*
 * Keeps the center frequency step in line with the sweep while its auto state is on. A change to
 * the step turns auto off. Adjust then recomputes the step from the span, or from a
 * caller-supplied bandwidth parameter when the span is zero. The two constructors differ only in
 * whether the span is read from the dictionary or passed in.
 */
using BriroDor.InstInterfaces;

using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class CFStepDepInfo : DataObjDepInfo
    {
        public CFStepDepInfo(IDataDictionary info, IFrequencyParameter rbwx) :
            base(info[GpsaObjKey.CenterFreqStepString], info, m_superiors, null)
        {
            m_cfStep = (IFrequencyParameter)_externalObj;
            m_cfStepAuto = _data.SafeGet<IBooleanParameter>("Center Frequency Step State");
            m_span = _data.SafeGet<IFrequencyParameter>("Span");
            m_rbwx = rbwx;
        }

        public CFStepDepInfo(IDataDictionary info, IFrequencyParameter span, IFrequencyParameter rbwx) :
            base(info[GpsaObjKey.CenterFreqStepString], info, m_superiors, null)
        {
            m_cfStep = (IFrequencyParameter)_externalObj;
            m_cfStepAuto = _data.SafeGet<IBooleanParameter>("Center Frequency Step State");
            m_span = span;
            m_rbwx = rbwx;
        }

        /// <summary>
        /// Sets the auto state false, so later Adjust calls skip the recomputation and keep the
        /// step as entered.
        /// </summary>
        public override void FirstChange()
        {
            m_cfStepAuto.Value = false;
        }

        /// <summary>
        /// With auto on, a span of 1.0e6 gives a step of 1.0e5 (span / 10). A span of exactly 0.0
        /// copies the rbwx value instead.
        /// </summary>
        public override void Adjust()
        {
            if (m_cfStepAuto.Value.Equals(true))
            {
                if (m_span.Value.Equals(0.0))
                {
                    _externalObj.Value = m_rbwx.Value;
                }
                else
                {
                    _externalObj.Value = m_span.Value / 10;
                }
            }
        }

        private readonly IBooleanParameter m_cfStepAuto;
        private readonly IFrequencyParameter m_cfStep;
        private readonly IFrequencyParameter m_span;
        private readonly IFrequencyParameter m_rbwx;

        private static readonly System.Type[] m_superiors = new[] { typeof(TotalSpanDepInfo), typeof(CFStepAutoDepInfo), typeof(InfoBwDepInfo) };
    }
}
