/*
 * Applies the shared XScaleDivDepInfo.SetScaleDivValue rule to the magnitude error X axis, rerun
 * when its X auto switch or the measurement interval changes. With auto on, the division becomes
 * interval / 10, for example 25.6 for 256; with it off, nothing changes.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// Manages the X-scaling for magnitude error and calculations.
    /// </summary>
    public class XScaleDivMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly IIntParameter m_MeasInterval;

        public XScaleDivMagErrorDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xAutoScaling, IIntParameter measInterval)
            : base(xScaleDiv, new System.Type[] { typeof(XAutoScalingMagErrorDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            XScaleDivDepInfo.SetScaleDivValue(m_xAutoScaling, m_MeasInterval, m_xScaleDiv);
        }
    }
}
