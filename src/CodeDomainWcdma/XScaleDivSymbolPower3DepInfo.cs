/*
 * Works out the x-axis division for a symbol power graph while x auto scaling is on, spreading the
 * length of the selected trace over a fixed number of divisions. It is registered against the auto
 * switch and the trace-updated dependency, and it writes only when one of them instigates a
 * change.
 */
using BriroDor.Measurements.WcdmaEnums;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// X scale div dependency, in units of Symbols
    /// </summary>
    public class XScaleDivSymbolPower3DepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _xScaleDiv;
        private readonly IBooleanParameter _xScaleAuto;
        private readonly SAListParameterArray<double> _traceArray;
        private readonly int _traceIndex;
        private readonly double _numOfDivs;

        public XScaleDivSymbolPower3DepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xScaleAuto, SAListParameterArray<double> traceArray, int traceIndex, double numOfDivs)
          : base(xScaleDiv, new[] { typeof(XScaleAutoSymbolPower3DepInfo), typeof(TraceUpdatedDepInfo) })
        {
            _xScaleDiv = xScaleDiv;
            _xScaleAuto = xScaleAuto;
            _traceArray = traceArray;
            _traceIndex = traceIndex;
            _numOfDivs = numOfDivs;
        }

        public override void Adjust()
        {
            // With no instigating change the division is left as it is.
            if (_dependencyResolver.Instigator == null)
                return;

            // With auto off the division keeps its manual value.
            if (_xScaleAuto.Value)
            {
                // The axis runs from 0 to the trace length, so a 200-point trace over 10 divisions
                // gives 20 per division.
                int xlen = _traceArray[_traceIndex].Value.Length;
                double xmin = 0;
                double xmax = xlen;
                _xScaleDiv.Value = (xmax - xmin) / _numOfDivs;
            }
        }
    }
}
