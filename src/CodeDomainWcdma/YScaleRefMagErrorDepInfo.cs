/*
 * Sets the y reference for the magnitude error graph while y auto scaling is on. It is triggered
 * by the auto switch, a measurement restart, the reference position or the division. It reads the
 * current value of the division parameter rather than computing a division itself.
 * YScaleUtil.CalcScaleRefValue receives the coupling rule, the current and default reference
 * positions, the division, the division count and the trace data.
 */
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Measurements.WcdmaEnums;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Manages the YScale reference value for the magnitude error graph.
    /// </summary>
    public class YScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _yScaleRef;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly IDoubleParameter _yScaleDiv;
        private readonly IBooleanParameter _yScaleAuto;
        private readonly SAListParameterArray<double> _traceArray;
        private readonly int _traceIndex;
        private readonly double _numOfDivs;
        private readonly YScalingCouplingRuleType _couplingRule;

        public YScaleRefMagErrorDepInfo(IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, SAListParameterArray<double> traceArray, int traceIndex, double numOfDivs, YScalingCouplingRuleType couplingRule)
          : base(yScaleRef, new[] { typeof(YScaleAutoMagErrorDepInfo), typeof(MeasRestartedDepInfo), typeof(YScaleRefPosMagErrorDepInfo), typeof(YScaleDivMagErrorDepInfo) })
        {
             _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _traceArray = traceArray;
            _traceIndex = traceIndex;
            _numOfDivs = numOfDivs;
            _couplingRule = couplingRule;
       }

        public override void Adjust()
        {
            // With no instigating change the reference is left as it is.
            if (_dependencyResolver.Instigator == null)
                return;

            // With auto off the reference keeps its manual value.
            if (_yScaleAuto.Value)
            {
              double scaleDiv = _yScaleDiv.Value;
              double refVal = YScaleUtil.CalcScaleRefValue(_couplingRule, (YRefPosition)_yScaleRefPos.Value, (YRefPosition)_yScaleRefPos.DefaultValue, scaleDiv, _numOfDivs, _traceArray[_traceIndex].Value);
              // A NaN result leaves the previous reference in place, so a NaN never reaches the
              // parameter.
              if (!double.IsNaN(refVal))
              {
                _yScaleRef.Value = refVal;
              }
            }
        }
    }
}
