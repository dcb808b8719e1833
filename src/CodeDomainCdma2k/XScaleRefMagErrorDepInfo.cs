/*
 * Recomputes the x-scale reference of the magnitude-error trace while x-scale auto is on.
 * XScaleUtil picks 0, half the point count or the last index, depending on the reference position
 * enum. XScaleRefPosMagErrorDepInfo wraps only that enum, so the ref info can list it in its base
 * call together with the auto switch and trace updates.
 */
using Agilent.Common.MemoryManager;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    public class XScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        IDoubleParameter _xScaleRef;
        IEnumParameter _xScaleRefPos;
        IBooleanParameter _xScaleAuto;
        ArraySegmentEx<float> _trace;

        public XScaleRefMagErrorDepInfo(IDoubleParameter xScaleRef,
            IEnumParameter xScaleRefPos,
            IBooleanParameter xScaleAuto,
            ArraySegmentEx<float> trace)
            : base(xScaleRef, typeof(XScaleAutoMagErrorDepInfo), typeof(TraceUpdatedDepInfo), typeof(XScaleRefPosMagErrorDepInfo))
        {
            _xScaleRef = xScaleRef;
            _xScaleRefPos = xScaleRefPos;
            _xScaleAuto = xScaleAuto;
            _trace = trace;
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            if (_xScaleAuto.Value)
            {
                // With 200 points, Left gives 0, Center gives 100 and Right gives 199.
                _xScaleRef.SetIfDifferent(XScaleUtil.GetXScaleRefValue(_trace, _xScaleRefPos));
            }
        }
    }

    /// <summary>
    /// make sure this info is above this XScaleRefMagErrorDepInfo in the DataObjConfiguration 
    /// </summary> 
    public class XScaleRefPosMagErrorDepInfo : DataObjDepInfo
    {
        public XScaleRefPosMagErrorDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {

        }
    }
}
