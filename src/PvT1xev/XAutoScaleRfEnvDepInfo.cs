/*
 * Ties the RF envelope auto-scale switch to the RF envelope auto-scaling routine, which runs at
 * FirstChange only while the switch is on.
 */
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.PvT1xev
{
    public class XAutoScaleRfEnvDepInfo : XAutoScaleDepInfo
    {
        public XAutoScaleRfEnvDepInfo(IDataDictionary data) : base(data, "PVT_XAutoScale_RfEnv")
        {
        }

        protected override void AutoScaling()
        {
            PvTXAutoScaling.AutoScaling_RfEnvelope(_data);
        }
    }
}
