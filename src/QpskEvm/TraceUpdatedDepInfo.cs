/*
 * Hooks the inherited OnChanged handler to the requester's YAutoScalingRequested event, so each
 * request counts as a change of this dependency.
 */
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    public class TraceUpdatedDepInfo : DependencyInfo
    {
        public TraceUpdatedDepInfo(IYAutoScalingRequester requester)
        {
            requester.YAutoScalingRequested += OnChanged;
        }
    }
}
