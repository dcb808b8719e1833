/*
 * Sets the Y reference level for the RF envelope to the top of the 10-unit band that holds the
 * maximum power in the averaged trace. Auto-scaling runs on the same conditions as the Y scale per
 * division node: the "do auto-scale" flag or an instigating Y auto-scale node, and only while Y
 * auto-scaling is on. The search starts at 200 and moves in steps of 10 until the maximum power
 * lies at or above the band bottom and below its top. It re-runs when the reference position, the
 * auto-scale flags or the maximum power changes.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    public class YScaleRefLevelRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IDoubleParameter m_yScaleRefLevel;
        private IBooleanParameter m_yAutoScaling;
        private IBooleanParameter m_doYAutoScale;
        private IAmplitudeParameter m_maxPwrInAvgTrace;

        public YScaleRefLevelRfEnvDepInfo(IDataDictionary data) :
            base((IParameter)data.SafeGet<IDoubleParameter>("YRefValue"), data, m_superiors)
        {
            m_yScaleRefLevel = BriroDor.Utils.DicUtil.SafeBind(data, "YRefValue", typeof(IDoubleParameter)) as IDoubleParameter;
            m_yAutoScaling = BriroDor.Utils.DicUtil.SafeBind(data, "PVT_YAutoScale_RfEnv", typeof(IBooleanParameter)) as IBooleanParameter;
            m_doYAutoScale = BriroDor.Utils.DicUtil.SafeBind(data, "PVT_DoYAutoScale_RfEnv", typeof(IBooleanParameter)) as IBooleanParameter;
            m_maxPwrInAvgTrace = BriroDor.Utils.DicUtil.SafeBind(data, "PVT_MaxPower", typeof(IAmplitudeParameter)) as IAmplitudeParameter;
        }

        public override void Adjust()
        {
            base.Adjust();

            // A set "do auto-scale" flag forces scaling; otherwise only a change started by the Y
            // auto-scale node does.
            bool isToAutoScale = false;
            if (m_doYAutoScale.Value)
            {
                isToAutoScale = true;
            }
            if (!isToAutoScale)
            {
                // This return applies only when the flag is clear; a set flag scales even without
                // an instigator.
                if (_dependencyResolver.Instigator == null)
                {
                    return;
                }
                string instigatorName = _dependencyResolver.Instigator.Name;
                if (instigatorName == typeof(YAutoScalingRfEnvDepInfo).Name)
                {
                    isToAutoScale = true;
                }
            }

            if (isToAutoScale && m_yAutoScaling.Value)
            {
                const double TARGET_PWR_LVL_TOP = 200d;
                double currtPwrLvlTop = TARGET_PWR_LVL_TOP;
                bool bFindTarget = false;

                // For example, a maximum power of -23.4 steps down from 200 until the top is -20,
                // with a band of -30 to -20, and ends there.
                while (!bFindTarget)
                {
                    double initialBottom = currtPwrLvlTop - 10d;
                    // The top is exclusive, so a maximum power of exactly -20 does not fit the
                    // band topped at -20 and moves up to a top of -10.
                    if ((m_maxPwrInAvgTrace.Value < currtPwrLvlTop) && (m_maxPwrInAvgTrace.Value >= initialBottom))
                    {
                        bFindTarget = true;
                    }
                    else if (m_maxPwrInAvgTrace.Value < initialBottom)
                    {
                        // The power is below the band, so the band moves down by one step.
                        currtPwrLvlTop -= 10d;
                    }
                    else
                    {
                        // The power is at or above the top, so the band moves up by one step.
                        currtPwrLvlTop += 10d;
                    }
                }
                m_yScaleRefLevel.Value = currtPwrLvlTop;
            }
        }
        private static System.Type[] m_superiors = new System.Type[] { typeof(YScaleRefPosRfEnvDepInfo),
                                                                       typeof(YAutoScalingRfEnvDepInfo),
                                                                       typeof(DoYAutoScaleDepInfo),
                                                                       typeof(MaxPwrInAvgTraceDepInfo)};
    }
}
