/*
 * Dependency entry for a double parameter: when that parameter is first changed, the given boolean
 * auto-scaling parameter is set to false.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpotFrequency
{
    public class AutoScalingDisableDepInfo : DataObjDepInfo
    {
        private readonly IBooleanParameter _autoScaling;

        public AutoScalingDisableDepInfo(IDoubleParameter target, IBooleanParameter autoScaling, string name)
            : base(target, null, name)
        {
            _autoScaling = autoScaling;
        }

        public override void FirstChange()
        {
            this._autoScaling.Value = false;
        }
    }
}
