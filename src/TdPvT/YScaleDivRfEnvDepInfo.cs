/*
 * Picks the Y scale per division for the RF envelope so that ten divisions cover the range from a
 * device-dependent floor up to the maximum power in the averaged trace. Auto-scaling runs when the
 * one-shot "do auto-scale" flag is set, or when the Y auto-scale node started the change, and in
 * both cases only if Y auto-scaling itself is on. The floor is -87 for a base station, -70 for a
 * user device and 0 for any other device. The search starts at 10 per division and steps up by 1
 * until the span fits or the parameter maximum is reached.
 */
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    public class YScaleDivRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IRelativeAmplitudeParameter m_yScaleDiv;
        private IBooleanParameter m_yAutoScaling;
        private IBooleanParameter m_doYAutoScale;
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IAmplitudeParameter m_maxPwrInAvgTrace;

        public YScaleDivRfEnvDepInfo(IDataDictionary data) :
            base((IParameter)data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv"), data, m_superiors)
        {
            m_yScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_yAutoScaling = data.SafeGet<IBooleanParameter>("PVT_YAutoScale_RfEnv");
            m_doYAutoScale = data.SafeGet<IBooleanParameter>("PVT_DoYAutoScale_RfEnv");
            m_radioDevice = (IEnumParameter<RadioDevice>)data["Radio Device"];
            m_maxPwrInAvgTrace = BriroDor.Utils.DicUtil.SafeBind(data, "PVT_MaxPower", typeof(IAmplitudeParameter)) as IAmplitudeParameter;
        }

        public override void Adjust()
        {
            base.Adjust();

            // A set "do auto-scale" flag forces scaling whatever started the resolution; otherwise
            // only the auto-scale node counts as a trigger.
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
                double minYAxisScaleLvl = 0.0;
                // A device matching neither case keeps a floor of 0.
                switch ((int)m_radioDevice.Value)
                {
                    case (int)RadioDevice.Bts:
                        minYAxisScaleLvl = -87;
                        break;

                    case (int)RadioDevice.Ue:
                        minYAxisScaleLvl = -70;
                        break;
                }

                // Scaling always restarts from 10, so the result can shrink as well as grow.
                m_yScaleDiv.Value = 10;
                // For example, a base station with a maximum power of 20 needs a span of 107: 10
                // per division gives 100, which is too small, and 11 gives 110, so the loop stops
                // at 11.
                while ((m_maxPwrInAvgTrace.Value - minYAxisScaleLvl) > (m_yScaleDiv.Value * 10.0))
                {
                    // Stops at the parameter maximum, so a very large span leaves the scale at its
                    // maximum instead of stepping past it.
                    if (m_yScaleDiv.Value == m_yScaleDiv.MaxValue)
                    {
                        break;
                    }
                    m_yScaleDiv.Value += 1;
                }
            }
        }
        private static System.Type[] m_superiors = new System.Type[] { typeof(YAutoScalingRfEnvDepInfo),
                                                                       typeof(DoYAutoScaleDepInfo),
                                                                       typeof(MaxPwrInAvgTraceDepInfo)};
    }
}
