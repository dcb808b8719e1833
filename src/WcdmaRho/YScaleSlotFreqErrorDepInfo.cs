/*
 * Drives Y-axis auto scaling for a slot frequency-error trace through dependency-info classes. The
 * auto class wraps the boolean auto parameter and names the division and reference classes. The
 * division class computes the per-division value from the selected trace's data. The reference
 * class computes the reference from that division value, the reference position and its default.
 * Both compute only when the resolver has an instigator and auto is on. TraceUpdatedDepInfo
 * subscribes its OnChanged handler to the measurement's auto-scaling request event.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Keysight.Ccl.Api;
using Keysight.SA.Data;

using BriroDor.Measurements.WcdmaEnums;

namespace BriroDor.Measurements.WcdmaRho{
    public class YScaleAutoSlotFreqErrorDepInfo : global::Common.DR.AutoSwitchDepInfo{
        public YScaleAutoSlotFreqErrorDepInfo(IBooleanParameter yScaleAuto)
            : base(yScaleAuto, new Type[] { typeof(YScaleDivSlotFreqErrorDepInfo), typeof(YScaleRefSlotFreqErrorDepInfo) }){
        }
    }

    public class YScaleDivSlotFreqErrorDepInfo : global::Common.DR.DataObjDepInfo{
        readonly IDoubleParameter                   m_yScaleDiv;
        readonly IBooleanParameter                  m_yScaleAuto;
        readonly IListParameterArray                m_traceArray;
        readonly Int32                              m_traceIndex;
        readonly Double                             m_numOfDivs;
        readonly YScalingCouplingRuleType           m_couplingRule;

        public YScaleDivSlotFreqErrorDepInfo( IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, IListParameterArray traceArray, Int32 traceIndex, Double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleDiv, new Type[] { typeof(YScaleAutoSlotFreqErrorDepInfo), typeof(TraceUpdatedDepInfo) }){
            this.m_yScaleDiv = yScaleDiv;
            this.m_yScaleAuto = yScaleAuto;
            this.m_traceArray = traceArray;
            this.m_traceIndex = traceIndex;
            this.m_numOfDivs = numOfDivs;
            this.m_couplingRule = couplingRule;
        }

        public override void Adjust(){
            // With no instigator, Adjust returns at once and the division parameter is not
            // written.
            if (this._dependencyResolver.Instigator == null){
                return;
            }

            if (this.m_yScaleAuto.Value){
                // When auto is off, a division value the user set is left unchanged. m_traceIndex
                // must be a valid index into m_traceArray.
                this.m_yScaleDiv.Value = BriroDor.Measurements.DemodMeasUtil.YScaleUtil.CalcScaleDivValue(this.m_couplingRule, this.m_traceArray[this.m_traceIndex].Value, this.m_numOfDivs);
            }
        }
    }

    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public class YScaleRefSlotFreqErrorDepInfo : global::Common.DR.DataObjDepInfo{
        readonly IDoubleParameter                   m_yScaleRef;
        readonly IEnumParameter                     m_yScaleRefPos;
        readonly IDoubleParameter                   m_yScaleDiv;
        readonly IBooleanParameter                  m_yScaleAuto;
        readonly IListParameterArray                m_traceArray;
        readonly Int32                              m_traceIndex;
        readonly Double                             m_numOfDivs;
        readonly YScalingCouplingRuleType           m_couplingRule;

        public YScaleRefSlotFreqErrorDepInfo( IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, IListParameterArray traceArray, Int32 traceIndex, Double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleRef, new Type[] { typeof(YScaleAutoSlotFreqErrorDepInfo), typeof(TraceUpdatedDepInfo), typeof(YScaleRefPosSlotFreqErrorDepInfo), typeof(YScaleDivSlotFreqErrorDepInfo) }){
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
            if (this._dependencyResolver.Instigator == null){
                return;
            }

            if (this.m_yScaleAuto.Value){
                // The division value is read here, before the reference is computed, so the
                // reference uses whatever division value is current when Adjust runs.
                Double yScaleDiv = this.m_yScaleDiv.Value;
                // Both the current and the default reference positions are cast from the enum
                // parameter to YRefPosition and passed on, together with the coupling rule and the
                // division count.
                Double yScaleRefValue = BriroDor.Measurements.DemodMeasUtil.YScaleUtil.CalcScaleRefValue(this.m_couplingRule, (YRefPosition)this.m_yScaleRefPos.Value, (YRefPosition)this.m_yScaleRefPos.DefaultValue, yScaleDiv, this.m_numOfDivs, this.m_traceArray[this.m_traceIndex].Value);

                this.m_yScaleRef.Value = yScaleRefValue;
            }
        }
    }

    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public class YScaleRefPosSlotFreqErrorDepInfo : global::Common.DR.DataObjDepInfo{
        public YScaleRefPosSlotFreqErrorDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos){
        }
    }

    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public class TraceUpdatedDepInfo : global::Common.DR.DependencyInfo{
        public TraceUpdatedDepInfo(RhoWcdmaMeasurement requester){
            // The requester must not be null. Each YAutoScalingRequested event raised by the
            // measurement after construction calls this object's OnChanged.
            requester.YAutoScalingRequested += this.OnChanged;
        }
    }
}
