/*
 * Computes the X reference level for the RF envelope while X auto-scaling is on, choosing a point
 * in the capture time according to the reference position. A Center position gives half the
 * capture time, Right gives the full capture time, and any other position gives zero. It re-runs
 * when the reference position, the auto-scale flag or the capture time changes, but it returns
 * without change if the resolver has no instigator. When auto-scaling is off, the reference level
 * is left as the user entered it.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.TdPvT
{
    public class XScaleRefLevelRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleRefLevel;
        private readonly IEnumParameter m_xScaleRefPos;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly ITimeParameter m_resultCaptureTime;

        public XScaleRefLevelRfEnvDepInfo(IDataDictionary data) :
            base((IParameter)data.SafeGet<IDoubleParameter>("PVT_XRefLevel_RfEnv"), data, m_superiors)
        {
            m_xScaleRefLevel = BriroDor.Utils.DicUtil.SafeBind(data, "PVT_XRefLevel_RfEnv", typeof(IDoubleParameter)) as IDoubleParameter;
            m_xScaleRefPos = BriroDor.Utils.DicUtil.SafeBind(data, "PVT_XRefPosition_RfEnv", typeof(IEnumParameter)) as IEnumParameter;
            m_xAutoScaling = BriroDor.Utils.DicUtil.SafeBind(data, "PVT_XAutoScale_RfEnv", typeof(IBooleanParameter)) as IBooleanParameter;
            m_resultCaptureTime = BriroDor.Utils.DicUtil.SafeBind(data, "PVT_CaptureTime", typeof(ITimeParameter)) as ITimeParameter;
        }

        public override void Adjust()
        {
            // Returns before any auto-scale check when no node started the change.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            if (m_xAutoScaling.Value)
            {
                double senaryTimeDb = 0.0;
                // For example, a capture time of 0.01 gives 0.005 as the center point here.
                double quarternaryTimeDb = m_resultCaptureTime.Value / 2;
                double ternaryTimeDb = m_resultCaptureTime.Value;
                double refLevelValue = 0.0;

                switch ((XRefPositionIQ)m_xScaleRefPos.Value)
                {
                    case XRefPositionIQ.Center:
                        refLevelValue = quarternaryTimeDb;
                        break;

                    case XRefPositionIQ.Right:
                        refLevelValue = ternaryTimeDb;
                        break;

                    // Every position other than Center and Right falls here and anchors the
                    // reference at time zero.
                    default:
                        refLevelValue = senaryTimeDb;
                        break;
                }
                m_xScaleRefLevel.Value = refLevelValue;
            }
        }

        private static System.Type[] m_superiors = new System.Type[] { typeof(XScaleRefPosRfEnvDepInfo),
                                                                       typeof(XAutoScalingRfEnvDepInfo),
                                                                       typeof(ResultCaptureTimeDepInfo)};
    }
}
