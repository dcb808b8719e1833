/*
 * Links the fall reference level to the fall auto-scale flag. FirstChange sets the flag to false
 * when it exists. After that, later Y auto-scaling leaves the fall reference and scale as they
 * are.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements.LtePvT
{
    public class YScaleRefLevelFallDepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleRefLevelFallDepInfo(IDataDictionary data) : base(PickExternalObject(data), data)
        {
        }

        static IAmplitudeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Fall");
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
