/*
 * Sets the x reference for a symbol power graph while x auto scaling is on. The reference is
 * placed at the left edge, the middle or the last point of the selected trace, according to the
 * reference position. It is registered against XScaleAutoEvmDepInfo, TraceUpdatedDepInfo and
 * XScaleRefPosSymbolPower3DepInfo.
 */
using BriroDor.Measurements.WcdmaEnums;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// X offset dependency, Chip in units of Symbols
    /// </summary>
    public class XScaleRefSymbolPower3DepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _xScaleRef;
        private readonly IEnumParameter _xScaleRefPos;
        private readonly IBooleanParameter _xScaleAuto;
        private readonly SAListParameterArray<double> _traceArray;
        private readonly int _traceIndex;

        public XScaleRefSymbolPower3DepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xScaleAuto, SAListParameterArray<double> traceArray, int traceIndex)
          : base(xScaleRef, new[] { typeof(XScaleAutoEvmDepInfo), typeof(TraceUpdatedDepInfo) , typeof(XScaleRefPosSymbolPower3DepInfo)})
        {
            _xScaleRef = xScaleRef;
            _xScaleRefPos = xScaleRefPos;
            _xScaleAuto = xScaleAuto;
            _traceArray = traceArray;
            _traceIndex = traceIndex;
        }

        public override void Adjust()
        {
            // With no instigating change the reference is left as it is.
            if (_dependencyResolver.Instigator == null)
                return;

            // With auto off the reference keeps its manual value.
            if (_xScaleAuto.Value)
            {
                // For a 160-point trace, Left gives 0, Center gives 80 and Right gives 159. Center
                // divides by 2.0, so a 161-point trace gives 80.5. A position that matches none of
                // the three leaves the reference at 0.
                int xlen = _traceArray[_traceIndex].Value.Length;
                double posInSymbol = 0;
                if ((XRefPosition)_xScaleRefPos.Value == XRefPosition.Left)
                {
                    posInSymbol = 0;
                }
                else if ((XRefPosition)_xScaleRefPos.Value == XRefPosition.Center)
                {
                    posInSymbol = xlen / 2.0;
                }
                else if ((XRefPosition)_xScaleRefPos.Value == XRefPosition.Right)
                {
                    posInSymbol = (xlen - 1);
                }
                _xScaleRef.Value = posInSymbol;
            }
        }
    }
}
