/*
 * Turns Y auto-scaling off when the per-division value changes. The division parameter goes to the
 * base together with the auto-scaling dependency type, and FirstChange sets the stored flag to
 * false.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    public class YScaleDivDepInfo : DataObjDepInfo
    {
        #region Private Data
        private IBooleanParameter m_isAutoScaling;
        #endregion

        #region Constructor
        public YScaleDivDepInfo(IDoubleParameter yScaleDiv, IBooleanParameter yAutoScaling)
            : base(yScaleDiv, new Type[] { typeof(YAutoScalingDepInfo) })
        {
            m_isAutoScaling = yAutoScaling;
        }
        #endregion

        #region Public/Overridden Methods
        public override void FirstChange()
        {
            m_isAutoScaling.Value = false;
        }
        #endregion
    }
}
