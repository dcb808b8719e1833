using Common.DR;

namespace BriroDor.Measurements.TdCdp
{
    /// <summary>
    /// XScaleRef/XScaleDiv depends on trace update DepInfo
    /// Subscribe the XAutoScalingRequested Event
    /// </summary>
    public class XTraceUpdatedDepInfo : DependencyInfo
    {
        /// <summary>
        /// Each time the requester raises XAutoScalingRequested, it signals a change, so dependent
        /// scale values recalculate without any parameter being edited.
        /// </summary>
        public XTraceUpdatedDepInfo(IXAutoScalingRequester requester)
        {
            requester.XAutoScalingRequested += OnChanged;
        }
    }
}
