/*
 * Changing the multi-slot X reference level clears the multi-slot auto-scale switch at
 * FirstChange. The switch is looked up by key on each call, and if it is absent the null check
 * skips the write.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    public class XScaleRefLevelMultiSlotDepInfo : DataObjDepInfo
    {
        public XScaleRefLevelMultiSlotDepInfo(IDataDictionary data) : base(PickExternalObject(data), data)
        {
        }

        private static ITimeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<ITimeParameter>("PVT_XRefLevel_Multi");
        }

        public override void FirstChange()
        {
            var par = _data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Multi");
            if (par != null)
                par.Value = false;
        }
    }
}
