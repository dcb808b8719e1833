/*
 * Computes the X scale per division for the RF envelope while X auto-scaling is on. Ten divisions
 * span the capture time starting from zero, so the per-division value is the capture time divided
 * by 10. It re-runs when the auto-scale flag or the capture time changes. When auto-scaling is
 * off, the value is left as entered.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.TdPvT
{
    public class XScaleDivRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly ITimeParameter m_resultCaptureTime;

        public XScaleDivRfEnvDepInfo(IDataDictionary data) :
            base((IParameter)data.SafeGet<IDoubleParameter>("PVT_XScalePerDiv_RfEnv"), data, m_superiors)
        {
            m_xScaleDiv = BriroDor.Utils.DicUtil.SafeBind(data, "PVT_XScalePerDiv_RfEnv", typeof(IDoubleParameter)) as IDoubleParameter;
            m_xAutoScaling = BriroDor.Utils.DicUtil.SafeBind(data, "PVT_XAutoScale_RfEnv", typeof(IBooleanParameter)) as IBooleanParameter;
            m_resultCaptureTime = BriroDor.Utils.DicUtil.SafeBind(data, "PVT_CaptureTime", typeof(ITimeParameter)) as ITimeParameter;
        }

        public override void Adjust()
        {
            if (m_xAutoScaling.Value)
            {
                // The left edge of the time axis is taken as zero, so the span is the full capture
                // time.
                double senaryRefLevelValue = 0.0;
                double ternaryTimeDb = m_resultCaptureTime.Value;
                // For example, a capture time of 0.01 gives 0.001 per division.
                m_xScaleDiv.Value = ((ternaryTimeDb - senaryRefLevelValue) / 10);
            }
        }

        private static System.Type[] m_superiors = new System.Type[] { typeof(XAutoScalingRfEnvDepInfo),
                                                                       typeof(ResultCaptureTimeDepInfo)};
    }
}
