/*
 * Recomputes the y-scale per-division value of the phase-error trace while y-scale auto is on. The
 * base call names the phase-error auto switch and measurement restarts, not trace updates.
 * YScaleUtil.CalcScaleDivValue builds the value from the coupling rule, the trace and the division
 * count captured in the constructor.
 */
using Agilent.Common.MemoryManager;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    public class YScaleDivPhaseErrorDepInfo : DataObjDepInfo
    {
        IDoubleParameter _yScaleDiv;
        IBooleanParameter _yScaleAuto;
        ArraySegmentEx<float> _trace;
        double _numOfDivs;
        YScalingCouplingRuleType _couplingRule;
        IDoubleParameter _yScaleRef;
        IEnumParameter _yScaleRefPos;

        /// <summary>
        /// This constructor takes yScaleRef before yScaleRefPos, the reverse of the order in
        /// YScaleDivMagErrorDepInfo's constructor, so argument order cannot be copied between the
        /// two.
        /// </summary>
        public YScaleDivPhaseErrorDepInfo(IDoubleParameter yScaleDiv, 
                                        IBooleanParameter yScaleAuto, 
                                        ArraySegmentEx<float> trace, 
                                        double numOfDivs, 
                                        IDoubleParameter yScaleRef, 
                                        IEnumParameter yScaleRefPos, 
                                        YScalingCouplingRuleType couplingRule)
            : base(yScaleDiv, typeof(YScaleAutoPhaseErrorDepInfo), typeof(MeasRestartedDepInfo))
        {            
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _trace = trace;
            _numOfDivs = numOfDivs;
            _couplingRule = couplingRule;
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
        }
  
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;
           
            if (_yScaleAuto.Value)
            {
                double scaleDiv = YScaleUtil.CalcScaleDivValue(_couplingRule, _trace, _numOfDivs );
                _yScaleDiv.SetIfDifferent(scaleDiv);
            }
        }
    }


}
