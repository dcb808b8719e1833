/*
 * Keeps the Y-axis reference value of a slot EVM trace in step with auto scaling. When the
 * resolver has an instigator and auto is on, Adjust computes a new reference from the coupling
 * rule, the current and default reference positions, the current per-division value, the division
 * count and the selected trace's data, then writes it back. The second class only wraps the
 * reference-position enum parameter, so that its type can appear in the reference class's type
 * list.
 */
using System;

using Keysight.Ccl.Api;


using Keysight.SA.Data;



using BriroDor.Measurements.WcdmaEnums;

namespace BriroDor.Measurements.WcdmaRho{
    public class YScaleRefSlotEvmDepInfo : global::Common.DR.DataObjDepInfo{
        readonly IDoubleParameter                   m_yScaleRef;
        readonly IEnumParameter                     m_yScaleRefPos;
        readonly IDoubleParameter                   m_yScaleDiv;
        readonly IBooleanParameter                  m_yScaleAuto;
        readonly IListParameterArray                m_traceArray;
        readonly Int32                              m_traceIndex;
        readonly Double                             m_numOfDivs;
        readonly YScalingCouplingRuleType           m_couplingRule;

        public YScaleRefSlotEvmDepInfo( IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, IListParameterArray traceArray, Int32 traceIndex, Double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleRef, new Type[] { typeof(YScaleAutoSlotEvmDepInfo), typeof(TraceUpdatedDepInfo), typeof(YScaleRefPosSlotEvmDepInfo), typeof(YScaleDivSlotEvmDepInfo) }){
            this.m_yScaleRef = yScaleRef;
            this.m_yScaleRefPos = yScaleRefPos;
            this.m_yScaleDiv = yScaleDiv;
            this.m_yScaleAuto = yScaleAuto;
            this.m_traceArray = traceArray;
            this.m_traceIndex = traceIndex;
            this.m_numOfDivs = numOfDivs;
            this.m_couplingRule = couplingRule;
        }

        public override void Adjust(){
            // With no instigator, Adjust returns without writing, so the reference value is left
            // as it is.
            if (this._dependencyResolver.Instigator == null){
                return;
            }

            if (this.m_yScaleAuto.Value){
                Double yScaleDiv = this.m_yScaleDiv.Value;
                // The division value is read at call time, so the new reference is built on
                // whatever division value is current when Adjust runs. m_traceIndex must be a
                // valid index into m_traceArray.
                Double yScaleRefValue = BriroDor.Measurements.DemodMeasUtil.YScaleUtil.CalcScaleRefValue(this.m_couplingRule, (YRefPosition)this.m_yScaleRefPos.Value, (YRefPosition)this.m_yScaleRefPos.DefaultValue, yScaleDiv, this.m_numOfDivs, this.m_traceArray[this.m_traceIndex].Value);

                this.m_yScaleRef.Value = yScaleRefValue;
            }
        }
    }

    public class YScaleRefPosSlotEvmDepInfo : global::Common.DR.DataObjDepInfo{
        public YScaleRefPosSlotEvmDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos){
        }
    }
}
