/*
 * Turns Y auto-scaling off when the Y reference value changes, because FirstChange sets the
 * auto-scaling flag to false. The base receives the reference value together with the
 * reference-position and auto-scaling dependency types.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    public class YScaleRefDepInfo : DataObjDepInfo
    {
        #region Private Data
        private IDoubleParameter m_yScaleRef;
        private IEnumParameter m_yScaleRefPos;
        private IDoubleParameter m_yScaleDiv;
        private IBooleanParameter m_isAutoScaling;
        #endregion

        #region Constructor
        public YScaleRefDepInfo(IDoubleParameter yScaleRefVal, IEnumParameter yScaleRefPos, IDoubleParameter yScaleDiv, IBooleanParameter yAutoScaling)
            : base(yScaleRefVal, new Type[] { typeof(YScaleRefPosDepInfo), typeof(YAutoScalingDepInfo) })
        {
            m_yScaleRef = yScaleRefVal;
            m_yScaleRefPos = yScaleRefPos;
            m_yScaleDiv = yScaleDiv;
            m_isAutoScaling = yAutoScaling;
        }
        #endregion

        #region Public/Overridden Methods
        public override void FirstChange()
        {
            // Only the flag is written; the reference value, reference position and per-division
            // value keep whatever was set.
            m_isAutoScaling.Value = false;
        }
        #endregion
    }
}
