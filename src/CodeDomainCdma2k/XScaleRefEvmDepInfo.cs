/*
 * Recomputes the x-scale reference of the EVM trace while x-scale auto is on. The reference is
 * placed at the left end, the midpoint or the right end of the trace index range, according to the
 * reference position enum. XScaleRefPosEvmDepInfo only carries that enum, so that this info can
 * name it in its base call beside the auto switch and trace updates.
 */
using Agilent.Common.MemoryManager;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    public class XScaleRefEvmDepInfo : DataObjDepInfo
    {
        IDoubleParameter _xScaleRef;
        IEnumParameter _xScaleRefPos;
        IBooleanParameter _xScaleAuto;
        ArraySegmentEx<float> _trace;

        public XScaleRefEvmDepInfo(IDoubleParameter xScaleRef, 
            IEnumParameter xScaleRefPos,  
            IBooleanParameter xScaleAuto, 
            ArraySegmentEx<float> trace)
            : base(xScaleRef, typeof(XScaleAutoEvmDepInfo), typeof(TraceUpdatedDepInfo), typeof(XScaleRefPosEvmDepInfo))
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
                // With 101 points, Left gives 0, Center gives 50.5 and Right gives 100.
                _xScaleRef.SetIfDifferent(XScaleUtil.GetXScaleRefValue(_trace, _xScaleRefPos));
            }
        }
    }

    /// <summary>
    /// make sure this info is above this XScaleRefEvmDepInfo in the DataObjConfiguration 
    /// </summary>
    public class XScaleRefPosEvmDepInfo : DataObjDepInfo
    {
        public XScaleRefPosEvmDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {

        }
    }
}
