using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Manages the scaling used in the Magnitude Error Vector view graphs.
    /// </summary>
    public class YScaleAutoMagErrorDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Turning auto on triggers the division and reference dependencies of the magnitude error
        /// graph.
        /// </summary>
        public YScaleAutoMagErrorDepInfo(IBooleanParameter yScaleAuto)
          : base(yScaleAuto, new[] {typeof(YScaleDivMagErrorDepInfo), typeof(YScaleRefMagErrorDepInfo)})
        {
        }
    }
}
