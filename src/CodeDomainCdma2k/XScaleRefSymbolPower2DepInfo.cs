/*
 * Recomputes the x-scale reference of the second symbol-power trace while x-scale auto is on. The
 * reference goes to index 0, to half the point count or to the last index, according to the
 * reference position enum. XScaleRefPosSymbolPower2DepInfo holds only that enum, so this info can
 * name it in its base call next to the auto switch and trace updates.
 */
using Agilent.Common.MemoryManager;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    public class XScaleRefSymbolPower2DepInfo : DataObjDepInfo
    {
        IDoubleParameter _xScaleRef;
        IEnumParameter _xScaleRefPos;
        IBooleanParameter _xScaleAuto;
        ArraySegmentEx<float> _trace;

        public XScaleRefSymbolPower2DepInfo(IDoubleParameter xScaleRef, 
            IEnumParameter xScaleRefPos,  
            IBooleanParameter xScaleAuto, 
            ArraySegmentEx<float> trace)
            : base(xScaleRef, typeof(XScaleAutoSymbolPower2DepInfo), typeof(TraceUpdatedDepInfo), typeof(XScaleRefPosSymbolPower2DepInfo))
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
                // With 50 points, Left gives 0, Center gives 25 and Right gives 49.
                _xScaleRef.SetIfDifferent(XScaleUtil.GetXScaleRefValue(_trace, _xScaleRefPos));
            }
        }
    }

    /// <summary>
    /// make sure this info is above this XScaleRefSymbolPower2DepInfo in the DataObjConfiguration 
    /// </summary>
    public class XScaleRefPosSymbolPower2DepInfo : DataObjDepInfo
    {
        public XScaleRefPosSymbolPower2DepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {

        }
    }
}
