/*
 * Wraps the phase-error view's reference-position enum as a dependency node;
 * YScaleRefPhaseErrorDepInfo names this type.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.QpskEvm
{
    public class YScaleRefPosPhaseErrorDepInfo : DataObjDepInfo
    {
        public YScaleRefPosPhaseErrorDepInfo(Keysight.SA.Data.IEnumParameter yScaleRefPos)
            : base(yScaleRefPos) { }
    }
}
