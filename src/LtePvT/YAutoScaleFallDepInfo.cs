/*
 * Dependency object for the fall view's Y auto-scale flag. The default path resets the fall
 * reference level and per-division value to their defaults, each only if present. The TDLTE path
 * runs PvTYAutoScaling's combined rise-and-fall step, which also rescales the rise view when the
 * rise flag is on.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements.LtePvT
{
    public class YAutoScaleFallDepInfo : YAutoScaleDepInfo
    {
        public YAutoScaleFallDepInfo(IDataDictionary data) : base(data, "PVT_YAutoScale_Fall")
        {
        }

        protected override void AutoScaling_Default()
        {
            IDoubleParameter yScaleRefLevel = _data.SafeGet<IDoubleParameter>("PVT_YRefLevel_Fall");
            if (yScaleRefLevel != null)
            {
                yScaleRefLevel.Value = yScaleRefLevel.DefaultValue;
            }

            IRelativeAmplitudeParameter yScaleDiv = _data.SafeGet<IRelativeAmplitudeParameter>("PVT_YScalePerDiv_Fall");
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
