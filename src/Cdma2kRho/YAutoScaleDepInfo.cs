/*
 * Declares the Y auto scaling switches for the magnitude error, phase error and EVM graphs. Each
 * wraps one boolean parameter and hands AutoSwitchDepInfo the types of the scale division and
 * reference dep infos of the same variant.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Cdma2kRho
{
    public class YAutoScalingMagErrorDepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingMagErrorDepInfo(IBooleanParameter yAutoScaling) : base(yAutoScaling, new Type[] { typeof(YScaleDivMagErrorDepInfo), typeof(YScaleRefMagErrorDepInfo) }) { }
    }

    public class YAutoScalingPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingPhaseErrorDepInfo(IBooleanParameter yAutoScaling) : base(yAutoScaling, new Type[] { typeof(YScaleDivPhaseErrorDepInfo), typeof(YScaleRefPhaseErrorDepInfo) }) { }
    }

    public class YAutoScalingEvmDepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingEvmDepInfo(IBooleanParameter yAutoScaling) : base(yAutoScaling, new Type[] { typeof(YScaleDivEvmDepInfo), typeof(YScaleRefEvmDepInfo) }) { }
    }
}
