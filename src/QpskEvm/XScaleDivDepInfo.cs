/*
 * Sets the X scale per division from the measurement interval while X auto scaling is on. The
 * static SetScaleDivValue holds the rule and is reused by the EVM, magnitude error and phase error
 * variants.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    public class XScaleDivDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_xScaleDiv; 
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly IIntParameter m_MeasInterval;

        public XScaleDivDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xAutoScaling, IIntParameter measInterval)
            : base(xScaleDiv, new System.Type[] { typeof(XAutoScalingDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xAutoScaling = xAutoScaling;
            m_MeasInterval = measInterval;
        }

        public override void Adjust()
        {
            SetScaleDivValue(m_xAutoScaling, m_MeasInterval, m_xScaleDiv);
        }

        public static void SetScaleDivValue(IBooleanParameter autoScaling, IIntParameter measInterval, IDoubleParameter scaleDiv)
        {
            if (autoScaling.Value)
            {
                double min = 0.0;
                double max = measInterval.Value;

                // Ten divisions span 0 to the interval, so an interval of 256 gives 25.6 per
                // division. With auto scaling off, the value is left as set.
                scaleDiv.Value = (max - min)/ 10;
            }
        }
    }
}
