/*
 * Wraps the EVM view's reference-position enum as a dependency node; YScaleRefEvmDepInfo names
 * this type.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.QpskEvm
{
    public class YScaleRefPosEvmDepInfo : DataObjDepInfo
    {
        public YScaleRefPosEvmDepInfo(Keysight.SA.Data.IEnumParameter yScaleRefPos)
            : base(yScaleRefPos) { }
    }
}
