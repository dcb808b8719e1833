/*
 * Applies XScaleRefDepInfo.SetScaleRefValue to the magnitude error X axis, rerun after its
 * reference position, its X auto switch or the measurement interval changes. With auto on, the
 * reference becomes interval times position value / 10, so 200 and 5 give 100; with auto off, it
 * is left alone.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// Implement X-scaling reference value dependency information.
    /// </summary>
    public class XScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleRef;
        private readonly IEnumParameter m_xScaleRefPos;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly IIntParameter m_MeasInterval;

        public XScaleRefMagErrorDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xAutoScaling, IIntParameter measInterval)
            : base(xScaleRef, new System.Type[] { typeof(XScaleRefPosMagErrorDepInfo), typeof(XAutoScalingMagErrorDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            XScaleRefDepInfo.SetScaleRefValue(m_xAutoScaling, m_MeasInterval, m_xScaleRefPos, m_xScaleRef);
        }
    }
}
