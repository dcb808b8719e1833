using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Manages the scaling used in the Phase Error view graphs.
    /// </summary>
   public class YScaleAutoPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Turning auto on triggers the division and reference dependencies of the phase error
        /// graph.
        /// </summary>
        public YScaleAutoPhaseErrorDepInfo(IBooleanParameter yScaleAuto)
          : base(yScaleAuto, new[] {typeof(YScaleDivPhaseErrorDepInfo), typeof(YScaleRefPhaseErrorDepInfo)})
        {
        }
    }
}
