/*
 * Ties the rise auto-scale switch to the rise auto-scaling routine, which runs at FirstChange only
 * while the switch is on.
 */
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.PvT1xev
{
    public class XAutoScaleRiseDepInfo : XAutoScaleDepInfo
    {
        public XAutoScaleRiseDepInfo(IDataDictionary data) : base(data, "PVT_XAutoScale_Rise")
        {
        }

        protected override void AutoScaling()
        {
            PvTXAutoScaling.AutoScaling_Rise(_data);
        }
    }
}
