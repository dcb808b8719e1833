/*
 * Ties the fall auto-scale switch to the fall auto-scaling routine, which runs at FirstChange only
 * while the switch is on.
 */
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.PvT1xev
{
    public class XAutoScaleFallDepInfo : XAutoScaleDepInfo
    {
        public XAutoScaleFallDepInfo(IDataDictionary data) : base(data, "PVT_XAutoScale_Fall")
        {
        }

        protected override void AutoScaling()
        {
            PvTXAutoScaling.AutoScaling_Fall(_data);
        }
    }
}
