/*
 * Links the envelope per-division value, under the plain YScalePerDiv key, to the envelope
 * auto-scale flag. FirstChange sets the flag to false when it exists, so later envelope
 * auto-scaling skips this view.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements.LtePvT
{
    public class YScaleDivRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleDivRfEnvDepInfo(IDataDictionary data) : base(PickExternalObject(data), data)
        {
        }

        static IRelativeAmplitudeParameter PickExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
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
