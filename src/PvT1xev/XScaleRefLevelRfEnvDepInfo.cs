/*
 * Changing the RF envelope X reference level clears the RF envelope auto-scale switch at
 * FirstChange. The switch is looked up by key on each call, and if it is absent the null check
 * skips the write.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    public class XScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        public XScaleRefLevelRfEnvDepInfo(IDataDictionary data) : base(PickExternalObject(data), data)
        {
        }

        private static IDoubleParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IDoubleParameter>("PVT_XRefLevel_RfEnv");
        }

        public override void FirstChange()
        {
            var par = _data.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnv");
            if (par != null)
                par.Value = false;
        }
    }
}
