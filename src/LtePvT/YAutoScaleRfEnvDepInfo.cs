/*
 * Dependency object for the envelope view's Y auto-scale flag. The default path resets the
 * envelope reference level and the plain YScalePerDiv value to their defaults, each only if
 * present. The TDLTE path runs only PvTYAutoScaling's envelope step, leaving the rise and fall
 * views untouched.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements.LtePvT
{
    public class YAutoScaleRfEnvDepInfo : YAutoScaleDepInfo
    {
        public YAutoScaleRfEnvDepInfo(IDataDictionary data) : base(data, "PVT_YAutoScale_RfEnv")
        {
        }

        protected override void AutoScaling_Default()
        {
            IDoubleParameter yScaleRefLevel = _data.SafeGet<IDoubleParameter>("PVT_YRefLevel_RfEnv");
            if (yScaleRefLevel != null)
            {
                yScaleRefLevel.Value = yScaleRefLevel.DefaultValue;
            }

            IRelativeAmplitudeParameter yScaleDiv = _data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            if (yScaleDiv != null)
            {
                yScaleDiv.Value = yScaleDiv.DefaultValue;
            }
        }

        protected override void AutoScaling_TDLTE()
        {
            PvTYAutoScaling.AutoScaling_RfEnvelope_TDLTE(_data);
        }
    }
}
