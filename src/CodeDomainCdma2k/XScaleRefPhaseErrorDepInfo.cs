/*
 * Recomputes the x-scale reference of the phase-error trace while its x-scale auto switch is true.
 * The value sits at the left end, the midpoint or the last index of the trace, as chosen by the
 * reference position enum. XScaleRefPosPhaseErrorDepInfo carries only that enum, so this info can
 * list it in its base call with the auto switch and trace updates.
 */
using Agilent.Common.MemoryManager;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    public class XScaleRefPhaseErrorDepInfo : DataObjDepInfo
    {
        IDoubleParameter _xScaleRef;
        IEnumParameter _xScaleRefPos;
        IBooleanParameter _xScaleAuto;
        ArraySegmentEx<float> _trace;

        public XScaleRefPhaseErrorDepInfo(IDoubleParameter xScaleRef, 
            IEnumParameter xScaleRefPos,  
            IBooleanParameter xScaleAuto, 
            ArraySegmentEx<float> trace)
            : base(xScaleRef, typeof(XScaleAutoPhaseErrorDepInfo), typeof(TraceUpdatedDepInfo), typeof(XScaleRefPosPhaseErrorDepInfo))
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

            // While auto is off, a reference the user entered is left untouched, even after the
            // position changes.
            if (_xScaleAuto.Value)
            {
                _xScaleRef.SetIfDifferent(XScaleUtil.GetXScaleRefValue(_trace, _xScaleRefPos));
            }
        }
    }

    /// <summary>
    /// make sure this info is above this XScaleRefPhaseErrorDepInfo in the DataObjConfiguration 
    /// </summary>
    public class XScaleRefPosPhaseErrorDepInfo : DataObjDepInfo
    {
        public XScaleRefPosPhaseErrorDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {

        }
    }
}
