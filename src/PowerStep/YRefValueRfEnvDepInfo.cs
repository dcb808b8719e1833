/*
 * Recomputes the RF-envelope y reference value from the current y maximum. It does this only when
 * autoscaling is on and the measurement-restarted flag is set, then clears that flag, so each
 * restart gives one recalculation. YMaxRfEnvDepInfo is named as its superior, and all work happens
 * in Adjust.
 */
using System;
using Keysight.SA.Data;
using Common.DR;


namespace BriroDor.Measurements.PowerStep
{
    public class YRefValueRfEnvDepInfo : DataObjDepInfo
    {
        public YRefValueRfEnvDepInfo
                (IDoubleParameter yRefValue,
                 IDoubleParameter yScaleDiv,
                 IEnumParameter yRefPos,
                 IBooleanParameter yAutoScaling,
                 IDoubleParameter yMax,
                 IBooleanParameter measRestarted)

            : base(yRefValue, new System.Type[] { typeof(YMaxRfEnvDepInfo) })
        {
            m_yRefValue = yRefValue;
            m_yRefPos = yRefPos;
            m_yAutoScaling = yAutoScaling;
            m_yScaleDiv = yScaleDiv;
            m_yMax = yMax;
            m_measRestarted = measRestarted;
        }

        /// <summary>
        /// Left empty, so a first change does nothing.
        /// </summary>
        public override void FirstChange()
        {
        }

        public override void Adjust()
        {
            if (m_yAutoScaling.Value && m_measRestarted.Value)
            {
                // ref value as a multiple of the default scale, two divisions above the max
                double refValue = m_yMax.Value + 2 * m_yScaleDiv.DefaultValue;
                // Floor rounds down to a whole number of default divisions. For example, default
                // 10 and max -13 give -13 + 20 = 7, and floor(0.7) × 10 = 0.
                refValue = Math.Floor(refValue / m_yScaleDiv.DefaultValue) * m_yScaleDiv.DefaultValue;

                m_yRefValue.Value = refValue;
                // Clearing the flag stops later Adjust calls from moving the reference value again
                // until the flag is set elsewhere.
                m_measRestarted.Value = false;
            }
        }

        private readonly IDoubleParameter m_yRefValue;
        private readonly IEnumParameter m_yRefPos;
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yAutoScaling;
        private readonly IDoubleParameter m_yMax;
        private readonly IBooleanParameter m_measRestarted;
    }
}
