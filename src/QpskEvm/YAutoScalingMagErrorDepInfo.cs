/*
 * Auto-scale switch for the magnitude error Y axis, naming the matching Y scale-division and
 * reference node types.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    public class YAutoScalingMagErrorDepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingMagErrorDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling, new System.Type[] { typeof(YScaleDivMagErrorDepInfo), typeof(YScaleRefMagErrorDepInfo) })
        {
        }
    }
}
