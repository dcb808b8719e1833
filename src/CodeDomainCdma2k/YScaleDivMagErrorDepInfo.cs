/*
 * Recomputes the y-scale per-division value of the magnitude-error trace while y-scale auto is on.
 * The base call names the magnitude-error auto switch and measurement restarts rather than trace
 * updates. The value comes from YScaleUtil.CalcScaleDivValue, using the coupling rule, the trace
 * and the division count given at construction. YScaleRefMagErrorDepInfo reads the div value that
 * this info writes.
 */
using Agilent.Common.MemoryManager;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    public class YScaleDivMagErrorDepInfo : DataObjDepInfo
    {
        IDoubleParameter _yScaleDiv;
        IBooleanParameter _yScaleAuto;
        ArraySegmentEx<float> _trace;
        double _numOfDivs;
        YScalingCouplingRuleType _couplingRule;
        IEnumParameter _yScaleRefPos;
        IDoubleParameter _yScaleRef;
 
        public YScaleDivMagErrorDepInfo(IDoubleParameter yScaleDiv, 
                                        IBooleanParameter yScaleAuto, 
                                        ArraySegmentEx<float> trace, 
                                        double numOfDivs, 
                                        IEnumParameter yScaleRefPos, 
                                        IDoubleParameter yScaleRef, 
                                        YScalingCouplingRuleType couplingRule)
            : base(yScaleDiv, typeof(YScaleAutoMagErrorDepInfo), typeof(MeasRestartedDepInfo))
        {            
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _trace = trace;
            _numOfDivs = numOfDivs;
            _couplingRule = couplingRule;
            _yScaleRefPos = yScaleRefPos;
            _yScaleRef = yScaleRef;
        }
  
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;
           
            // Nothing is written unless the resolver reports an instigator and auto is true, so a
            // manually set div is left as is while auto is off.
            if (_yScaleAuto.Value)
            {
                double scaleDiv = YScaleUtil.CalcScaleDivValue(_couplingRule, _trace, _numOfDivs );
                _yScaleDiv.SetIfDifferent(scaleDiv);
            }
        }
    }
}
