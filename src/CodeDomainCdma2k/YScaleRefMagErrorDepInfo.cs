/*
 * Recomputes the y-scale reference of the magnitude-error trace while y-scale auto is on. The base
 * call names the auto switch, the reference-position info, the div info and measurement restarts.
 * Adjust passes the current div, the division count, the trace, and both the current and the
 * default reference position into YScaleUtil.CalcScaleRefValue. YScaleRefPosMagErrorDepInfo only
 * carries the position enum, so it can be named here.
 */
using Agilent.Common.MemoryManager;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    public class YScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        IDoubleParameter _yScaleRef;
        IEnumParameter _yScaleRefPos;
        IDoubleParameter _yScaleDiv;
        IBooleanParameter _yScaleAuto;
        ArraySegmentEx<float> _trace;
        double _numOfDivs;
        YScalingCouplingRuleType _couplingRule;

        public YScaleRefMagErrorDepInfo(IDoubleParameter yScaleRef, 
                                        IEnumParameter yScaleRefPos, 
                                        IDoubleParameter yScaleDiv, 
                                        IBooleanParameter yScaleAuto, 
                                        ArraySegmentEx<float> trace, 
                                        double numOfDivs, 
                                        YScalingCouplingRuleType couplingRule)
            : base(yScaleRef, typeof(YScaleAutoMagErrorDepInfo), typeof(YScaleRefPosMagErrorDepInfo), typeof(YScaleDivMagErrorDepInfo), typeof(MeasRestartedDepInfo))
        {
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yScaleDiv = yScaleDiv;
            _yScaleAuto = yScaleAuto;
            _trace = trace;
            _numOfDivs = numOfDivs;
            _couplingRule = couplingRule;
        }
 
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;
           
            if (_yScaleAuto.Value)
            {
                // The reference is built from whatever div value is current when Adjust runs,
                // including a value written by YScaleDivMagErrorDepInfo, which the base call
                // lists.
                double scaleDiv = (double)_yScaleDiv.Value;
                   
                double scaleRef = YScaleUtil.CalcScaleRefValue(_couplingRule, (YRefPosition)_yScaleRefPos.Value, (YRefPosition)_yScaleRefPos.DefaultValue, scaleDiv, _numOfDivs, _trace);
                _yScaleRef.SetIfDifferent(scaleRef);

            }
       }
    }
    /// <summary>
    /// make sure this info is above this YScaleRefMagErrorDepInfo in the DataObjConfiguration 
    /// </summary>
    public class YScaleRefPosMagErrorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Holds only the position enum and overrides no Adjust.
        /// </summary>
        public YScaleRefPosMagErrorDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {

        }
    }

}
