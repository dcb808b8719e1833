/*
 * Changing the fall per-division X scale clears the fall auto-scale switch at FirstChange. The
 * switch is looked up by key on each call, and if it is absent the null check skips the write.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    public class XScaleDivFallDepInfo : DataObjDepInfo
    {
        public XScaleDivFallDepInfo(IDataDictionary data) : base(PickExternalObject(data), data)
        {
        }

        private static ITimeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<ITimeParameter>("PVT_XScalePerDiv_Fall");
        }

        public override void FirstChange()
        {
            var par = _data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Fall");
            if (par != null)
                par.Value = false;
        }
    }
}
