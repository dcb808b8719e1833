/*
 * Links the fall view's per-division value to its auto-scale flag. FirstChange sets the flag to
 * false when it exists. After that, PvTYAutoScaling and YAutoScaleFallDepInfo skip the fall view
 * and no longer overwrite the value.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements.LtePvT
{
    public class YScaleDivFallDepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleDivFallDepInfo(IDataDictionary data) : base(PickExternalObject(data), data)
        {
        }

        static IRelativeAmplitudeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Fall");
        }

        public override void FirstChange()
        {
            IBooleanParameter YScale = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Fall");
            if (YScale != null)
            {
                YScale.Value = false;
            }
        }
    }
}
