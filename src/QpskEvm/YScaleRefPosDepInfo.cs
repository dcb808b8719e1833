/*
 * Wraps the Y reference-position enum as a dependency node with no Adjust of its own;
 * YScaleRefDepInfo names this type.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.QpskEvm 
{
    public class YScaleRefPosDepInfo : DataObjDepInfo 
    {
        public YScaleRefPosDepInfo(Keysight.SA.Data.IEnumParameter yScaleRefPos) 
            : base(yScaleRefPos) { }
    }
}
