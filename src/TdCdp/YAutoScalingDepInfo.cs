using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TdCdp
{
    /// <summary>
    /// YAutoScaling Dep Info 
    /// </summary>
    public class YAutoScalingDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Toggling this switch makes the vertical per-division and reference DepInfos that name it
        /// recalculate.
        /// </summary>
        public YAutoScalingDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling, new System.Type[] { typeof(YScaleDivDepInfo), typeof(YScaleRefDepInfo) })
        { }
    }

    /// <summary>
    /// YAutoScaling DepInfo for the MagError meas
    /// </summary>
    public class YAutoScalingMagErrorDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Each measurement has its own switch type so that a measurement's per-division and
        /// reference DepInfos react only to that measurement's switch.
        /// </summary>
        public YAutoScalingMagErrorDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling, new System.Type[] { typeof(YScaleDivMagErrorDepInfo), typeof(YScaleRefMagErrorDepInfo) })
        { }
    }

    /// <summary>
    /// YAutoScaling DepInfo for the PhaseError meas
    /// </summary>
    public class YAutoScalingPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingPhaseErrorDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling, new System.Type[] { typeof(YScaleDivPhaseErrorDepInfo), typeof(YScaleRefPhaseErrorDepInfo) })
        { }
    }

    /// <summary>
    /// YAutoScaling DepInfo for the EVM meas
    /// </summary>
    public class YAutoScalingEvmDepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingEvmDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling, new System.Type[] { typeof(YScaleDivEvmDepInfo), typeof(YScaleRefEvmDepInfo) })
        { }
    }

    /// <summary>
    /// YAutoScaling DepInfo for the Cdp meas
    /// </summary>
    public class YAutoScalingCdpDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// For Cdp, the switch drives YScaleDivCdpDepInfo and YScaleRefCdpDepInfo.
        /// </summary>
        public YAutoScalingCdpDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling, new System.Type[] { typeof(YScaleDivCdpDepInfo), typeof(YScaleRefCdpDepInfo) })
        { }
    }

    /// <summary>
    /// YAutoScaling DepInfo for the Cdp2 meas
    /// </summary>
    public class YAutoScalingCdp2DepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingCdp2DepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling, new System.Type[] { typeof(YScaleDivCdp2DepInfo), typeof(YScaleRefCdp2DepInfo) })
        { }
    }

    /// <summary>
    /// YAutoScaling DepInfo for the Cdp3 meas
    /// </summary>
    public class YAutoScalingCdp3DepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingCdp3DepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling, new System.Type[] { typeof(YScaleDivCdp3DepInfo), typeof(YScaleRefCdp3DepInfo) })
        { }
    }

    /// <summary>
    /// YAutoScaling DepInfo for the Cde meas
    /// </summary>
    public class YAutoScalingCdeDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// For Cde, the switch drives YScaleDivCdeDepInfo and YScaleRefCdeDepInfo.
        /// </summary>
        public YAutoScalingCdeDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling, new System.Type[] { typeof(YScaleDivCdeDepInfo), typeof(YScaleRefCdeDepInfo) })
        { }
    }

    /// <summary>
    /// YAutoScaling DepInfo for the Cdsp meas
    /// </summary>
    public class YAutoScalingCdspDepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingCdspDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling, new System.Type[] { typeof(YScaleDivCdspDepInfo), typeof(YScaleRefCdspDepInfo) })
        { }
    }

    /// <summary>
    /// YAutoScaling DepInfo for the Cdsp2 meas
    /// </summary>
    public class YAutoScalingCdsp2DepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingCdsp2DepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling, new System.Type[] { typeof(YScaleDivCdsp2DepInfo), typeof(YScaleRefCdsp2DepInfo) })
        { }
    }
}
