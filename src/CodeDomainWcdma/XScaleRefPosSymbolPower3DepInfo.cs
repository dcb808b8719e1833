using BriroDor.Measurements.WcdmaEnums;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// X Ref position dependency, for symbol power measurement
    /// </summary>
    public class XScaleRefPosSymbolPower3DepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Carries no logic of its own; it only lets the reference dependency list the reference
        /// position as a trigger.
        /// </summary>
        public XScaleRefPosSymbolPower3DepInfo(IEnumParameter xScaleRefPos)
          : base(xScaleRefPos)
        {
        }
    }
}
