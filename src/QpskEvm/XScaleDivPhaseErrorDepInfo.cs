/*
 * Applies the shared XScaleDivDepInfo.SetScaleDivValue rule to the phase error X axis, rerun when
 * its X auto switch or the measurement interval changes. With auto on, the division becomes
 * interval / 10, for example 25.6 for 256; with it off, nothing changes.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// Implement X Scaling Phase Error Dependency Information
    /// </summary>
    public class XScaleDivPhaseErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly IIntParameter m_MeasInterval;

        public XScaleDivPhaseErrorDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xAutoScaling, IIntParameter measInterval)
            : base(xScaleDiv, new System.Type[] { typeof(XAutoScalingPhaseErrorDepInfo), typeof(MeasIntervalDepInfo) })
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
