using BriroDor.Measurements.WcdmaEnums;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Manages reference position for the magnitude error graph
    /// </summary>
    public class YScaleRefPosMagErrorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Carries no logic; it lets the magnitude error reference react to position changes.
        /// </summary>
        public YScaleRefPosMagErrorDepInfo(IEnumParameter yScaleRefPos)
          : base(yScaleRefPos)
        {
        }
    }
}
