/*
 * Sets the y-axis division for the phase error graph while y auto scaling is on. It passes the
 * coupling rule, the data of the selected trace and the division count to
 * YScaleUtil.CalcScaleDivValue. It is triggered by the auto switch or a measurement restart, and
 * YScaleRefPhaseErrorDepInfo reads the division it writes.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Measurements.WcdmaEnums;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Manages the YScale vertical division setting for the phase error graph
    /// </summary>
    public class YScaleDivPhaseErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _yScaleDiv;
        private readonly IBooleanParameter _yScaleAuto;
        private readonly SAListParameterArray<double> _traceArray;
        private readonly int _traceIndex;
        private readonly double _numOfDivs;
        private readonly YScalingCouplingRuleType _couplingRule;

        public YScaleDivPhaseErrorDepInfo(IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, SAListParameterArray<double> traceArray, int traceIndex, double numOfDivs, YScalingCouplingRuleType couplingRule)
          : base(yScaleDiv, new[] { typeof(YScaleAutoPhaseErrorDepInfo), typeof(MeasRestartedDepInfo) })
        {
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _traceArray = traceArray;
            _traceIndex = traceIndex;
            _numOfDivs = numOfDivs;
            _couplingRule = couplingRule;
        }

        public override void Adjust()
        {
            // With no instigating change the division is left as it is.
            if (_dependencyResolver.Instigator == null)
                return;

            // With auto off the division keeps its manual value. With auto on, the computed value
            // is written exactly as returned.
            if (_yScaleAuto.Value)
            {
               _yScaleDiv.Value = YScaleUtil.CalcScaleDivValue(_couplingRule, _traceArray[_traceIndex].Value, _numOfDivs);
            }
        }
    }
}
