/*
 * Links the envelope reference level to the envelope auto-scale flag. FirstChange sets the flag to
 * false when it exists. After that, later Y auto-scaling leaves the envelope reference and scale
 * as they are.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements.LtePvT
{
    public class YScaleRefLevelRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleRefLevelRfEnvDepInfo(IDataDictionary data) : base(PickExternalObject(data), data)
        {
        }

        static IDoubleParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IDoubleParameter>("PVT_YRefLevel_RfEnv");
        }

        public override void FirstChange()
        {
            IBooleanParameter YScale = _data.SafeGet<IBooleanParameter>("PVT_YAutoScale_RfEnv");
            if (YScale != null)
            {
                YScale.Value = false;
            }
        }
    }
}
