/*
 * Sets the X scale reference from the measurement interval and the reference position while X auto
 * scaling is on. It reruns after the position, the auto switch or the interval changes.
 * SetScaleRefValue holds the rule and is reused by the EVM, magnitude error and phase error
 * variants.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// Implementes the reference value dependencies.
    /// Sets the scale reference value depending on the reference position.
    /// </summary>
    public class XScaleRefDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleRef;
        private readonly IEnumParameter m_xScaleRefPos;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly IIntParameter m_MeasInterval;

        public XScaleRefDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xAutoScaling, IIntParameter measInterval)
            : base(xScaleRef, new System.Type[] { typeof(XScaleRefPosDepInfo), typeof(XAutoScalingDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            SetScaleRefValue(m_xAutoScaling, m_MeasInterval, m_xScaleRefPos, m_xScaleRef);
        }

        public static void SetScaleRefValue(IBooleanParameter autoScaling, IIntParameter measInterval, IEnumParameter scaleRefPos, IDoubleParameter scaleRef)
        {
            if (autoScaling.Value)
            {
                double min = 0.0;
                double max = measInterval.Value;
                int refPos = (int)scaleRefPos.Value;
                // Interpolates between 0 and the interval in tenths by the position's numeric
                // value. For example, interval 200 with position value 5 gives (0 * 5 + 200 * 5) /
                // 10 = 100.
                scaleRef.Value = (min * (10 - refPos) + max * refPos)/ 10;
            }
        }
    }
}
