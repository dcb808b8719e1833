/*
 * Subscribes the inherited OnChanged handler to a requester's Y auto-scaling requests, so each
 * request invokes it.
 */
using Common.DR;
using BriroDor.Measurements.Interfaces;

namespace BriroDor.Measurements.WcdmaDeps
{
    public class TraceUpdatedDepInfo : DependencyInfo
    {
        public TraceUpdatedDepInfo(IYAutoScalingRequester requester)
        {
            requester.YAutoScalingRequested += OnChanged;
        }
    }
}
