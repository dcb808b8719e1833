/*
 * Changing the multi-slot per-division X scale clears the multi-slot auto-scale switch at
 * FirstChange. The switch is looked up by key on each call, and if it is absent the null check
 * skips the write.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    public class XScaleDivMultiSlotDepInfo : DataObjDepInfo
    {
        public XScaleDivMultiSlotDepInfo(IDataDictionary data) : base(PickExternalObject(data), data)
        {
        }

        private static ITimeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Multi");
        }

        public override void FirstChange()
        {
            var par = _data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Multi");
            if (par != null)
                par.Value = false;
        }
    }
}
