/*
 * Dependency object for the rise view's Y auto-scale flag. The default path resets the rise
 * reference level and per-division value to their defaults, each only if present. The TDLTE path
 * runs the same combined rise-and-fall step as the fall object, so the fall view is rescaled too
 * when its flag is on.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements.LtePvT
{
    public class YAutoScaleRiseDepInfo : YAutoScaleDepInfo
    {
        public YAutoScaleRiseDepInfo(IDataDictionary data) : base(data, "PVT_YAutoScale_Rise")
        {
        }

        protected override void AutoScaling_Default()
        {
            IDoubleParameter yScaleRefLevel = _data.SafeGet<IDoubleParameter>("PVT_YRefLevel_Rise");
            if (yScaleRefLevel != null)
            {
                yScaleRefLevel.Value = yScaleRefLevel.DefaultValue;
            }

            IRelativeAmplitudeParameter yScaleDiv = _data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Rise");
            if (yScaleDiv != null)
            {
                yScaleDiv.Value = yScaleDiv.DefaultValue;
            }
        }

        protected override void AutoScaling_TDLTE()
        {
            PvTYAutoScaling.AutoScaling_RiseAndFall(_data);
        }
    }
}
