/*
 * Changing the RF envelope per-division X scale clears the RF envelope auto-scale switch at
 * FirstChange. The switch is looked up by key on each call, and if it is absent the null check
 * skips the write.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    public class XScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        public XScaleDivRfEnvDepInfo(IDataDictionary data) : base(PickExternalObject(data), data)
        {
        }

        private static IDoubleParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IDoubleParameter>("PVT_XScalePerDiv_RfEnv");
        }

        public override void FirstChange()
        {
            var par = _data.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnv");
            if (par != null)
                par.Value = false;
        }
    }
}
