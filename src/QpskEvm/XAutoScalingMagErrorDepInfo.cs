/*
 * Auto-scale switch for the magnitude error X axis, naming the matching X scale-division and
 * reference node types.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    public class XAutoScalingMagErrorDepInfo : AutoSwitchDepInfo
    {
        public XAutoScalingMagErrorDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new System.Type[] { typeof(XScaleDivMagErrorDepInfo), typeof(XScaleRefMagErrorDepInfo) })
        {
        }
    }
}
