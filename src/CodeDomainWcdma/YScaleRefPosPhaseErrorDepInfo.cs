using BriroDor.Measurements.WcdmaEnums;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Manages reference position for the phase error graph
    /// </summary>
    public class YScaleRefPosPhaseErrorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Carries no logic; it lets the phase error reference react to position changes.
        /// </summary>
        public YScaleRefPosPhaseErrorDepInfo(IEnumParameter yScaleRefPos)
          : base(yScaleRefPos)
        {
        }
    }
}
