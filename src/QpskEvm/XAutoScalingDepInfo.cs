using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// Implement X auto scaling dependency information
    /// </summary>
    public class XAutoScalingDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// X auto-scale switch for the base trace; turning it off presumably frees the div and ref
        /// values.
        /// </summary>
        public XAutoScalingDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new System.Type[] { typeof(XScaleDivDepInfo), typeof(XScaleRefDepInfo) })
        {
        }
    }
}
