using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// Implement Y Scaling Phase Error Depandency Information
    /// </summary>
    public class YAutoScalingPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Y auto-scale switch for the phase-error trace, driving its division and reference
        /// values.
        /// </summary>
        public YAutoScalingPhaseErrorDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling, new System.Type[] { typeof(YScaleDivPhaseErrorDepInfo), typeof(YScaleRefPhaseErrorDepInfo) })
        {
        }
    }
}
