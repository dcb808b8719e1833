/*
 * Wraps the Y auto-scaling flag in an auto-switch dependency. The base is given the per-division
 * and reference dependency types, which links it to YScaleDivDepInfo and YScaleRefDepInfo; both of
 * those clear this same flag.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    public class YAutoScalingDepInfo : AutoSwitchDepInfo
    {
        #region Private data
        private IDoubleParameter m_yScaleDiv;
        private IBooleanParameter m_isAutoScaling;
        #endregion

        #region Constructor
        public YAutoScalingDepInfo(IBooleanParameter yAutoScaling, IDoubleParameter yScaleRefVal, IEnumParameter yScaleRefPos, IDoubleParameter yScaleDiv)
            : base(yAutoScaling, new Type[] {typeof(YScaleDivDepInfo), typeof(YScaleRefDepInfo) })
        {
            m_isAutoScaling = yAutoScaling;
            m_yScaleDiv = yScaleDiv;
        }
        #endregion
    }
}
