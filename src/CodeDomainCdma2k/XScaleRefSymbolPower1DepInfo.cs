/*
 * Recomputes the x-scale reference of the first symbol-power trace while x-scale auto is on.
 * XScaleUtil places the reference at index 0, at half the point count or at the last index,
 * following the reference position enum. XScaleRefPosSymbolPower1DepInfo only holds that enum, so
 * this info can name it in its base call next to the auto switch and trace updates.
 */
using Agilent.Common.MemoryManager;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    public class XScaleRefSymbolPower1DepInfo : DataObjDepInfo
    {
        IDoubleParameter _xScaleRef;
        IEnumParameter _xScaleRefPos;
        IBooleanParameter _xScaleAuto;
        ArraySegmentEx<float> _trace;

        public XScaleRefSymbolPower1DepInfo(IDoubleParameter xScaleRef, 
            IEnumParameter xScaleRefPos,  
            IBooleanParameter xScaleAuto, 
            ArraySegmentEx<float> trace)
            : base(xScaleRef, typeof(XScaleAutoSymbolPower1DepInfo), typeof(TraceUpdatedDepInfo), typeof(XScaleRefPosSymbolPower1DepInfo))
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
                // With 64 points, Left gives 0, Center gives 32 and Right gives 63.
                _xScaleRef.SetIfDifferent(XScaleUtil.GetXScaleRefValue(_trace, _xScaleRefPos));
            }
        }
    }

    /// <summary>
    /// make sure this info is above this XScaleRefSymbolPower1DepInfo in the DataObjConfiguration 
    /// </summary>
    public class XScaleRefPosSymbolPower1DepInfo : DataObjDepInfo
    {
        public XScaleRefPosSymbolPower1DepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {

        }
    }
}
