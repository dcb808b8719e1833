/*
 * Wraps the magnitude-error view's reference-position enum as a dependency node;
 * YScaleRefMagErrorDepInfo names this type.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.QpskEvm
{
    public class YScaleRefPosMagErrorDepInfo : DataObjDepInfo
    {
        public YScaleRefPosMagErrorDepInfo(Keysight.SA.Data.IEnumParameter yScaleRefPos)
            : base(yScaleRefPos) { }
    }
}
