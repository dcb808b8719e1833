using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// Implement Y auto scaling dependency information
    /// </summary>
    public class YAutoScalingDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Y auto-scale switch for the base trace, driving its division and reference values.
        /// </summary>
        public YAutoScalingDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling, new System.Type[] { typeof(YScaleDivDepInfo), typeof(YScaleRefDepInfo) })
        {
        }
    }
}
