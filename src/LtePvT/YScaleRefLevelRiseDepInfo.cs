/*
 * Links the rise reference level to the rise auto-scale flag. FirstChange sets the flag to false
 * when it exists. After that, later Y auto-scaling leaves the rise reference and scale as they
 * are.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements.LtePvT
{
    public class YScaleRefLevelRiseDepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleRefLevelRiseDepInfo(IDataDictionary data) : base(PickExternalObject(data), data)
        {
        }

        static IAmplitudeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IAmplitudeParameter>("PVT_YRefLevel_Rise");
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
