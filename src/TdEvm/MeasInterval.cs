/*
 * Wraps an integer parameter in DataObjDepInfo, and makes each XAutoScalingRequested event on the
 * given requester call the inherited OnChanged handler.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TdEvm
{
    public class MeasIntervalDepInfo : DataObjDepInfo
    {
        public MeasIntervalDepInfo(IIntParameter measInterval)
            : base(measInterval)
        {
        }
    }

    public class XTraceUpdatedDepInfo : DependencyInfo
    {
        public XTraceUpdatedDepInfo(IXAutoScalingRequester requester)
        {
            requester.XAutoScalingRequested += OnChanged;
        }
    }
}
