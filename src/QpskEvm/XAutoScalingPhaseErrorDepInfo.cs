using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// Implement X Scaling Phase Error Dependency Information
    /// </summary>
    public class XAutoScalingPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// X auto-scale switch for the phase-error trace, driving its div and ref.
        /// </summary>
        public XAutoScalingPhaseErrorDepInfo(IBooleanParameter xAutoScaling)
            : base(xAutoScaling, new System.Type[] { typeof(XScaleDivPhaseErrorDepInfo), typeof(XScaleRefPhaseErrorDepInfo) })
        {
        }
    }
}
