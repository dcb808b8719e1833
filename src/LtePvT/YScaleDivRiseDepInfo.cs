/*
 * Links the rise view's per-division value to its auto-scale flag. FirstChange sets the flag to
 * false when it exists. After that, PvTYAutoScaling and YAutoScaleRiseDepInfo skip the rise view
 * and no longer overwrite the value.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements.LtePvT
{
    public class YScaleDivRiseDepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleDivRiseDepInfo(IDataDictionary data) : base(PickExternalObject(data), data)
        {
        }

        static IRelativeAmplitudeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Rise");
        }

        public override void FirstChange()
        {
            IBooleanParameter YScale = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_Rise");
            if (YScale != null)
            {
                YScale.Value = false;
            }
        }
    }
}
