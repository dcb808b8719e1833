/*
 * Keeps the magnitude-error trace's Y-axis division and reference tied to its data while the auto
 * flag is set. The auto node points at the division and reference node types. The division and
 * reference nodes return early when the resolver has no instigator or auto is off; otherwise they
 * ask YScaleUtil for new values from the trace entry at the stored index and the fixed division
 * count. The reference calculation reads the division already stored, so a changed division shifts
 * the reference as well.
 */
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Measurements.WcdmaEnums;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// A pure wiring node that links the auto flag to the division and reference nodes and adds no
    /// logic of its own.
    /// </summary>
    public class YScaleAutoMagErrorDepInfo : AutoSwitchDepInfo
    {
        public YScaleAutoMagErrorDepInfo(IBooleanParameter yScaleAuto)
            : base(yScaleAuto, typeof(YScaleDivMagErrorDepInfo), typeof(YScaleRefMagErrorDepInfo))
        {
        }
    }

    public class YScaleDivMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yScaleAuto;
        private readonly IListParameterArray m_traceArray;
        /// <summary>
        /// Picks which entry of the trace array supplies the data for scaling; it never changes
        /// after construction.
        /// </summary>
        private readonly int m_traceIndex;
        /// <summary>
        /// This is the number of screen divisions handed to YScaleUtil; it is distinct from the
        /// per-division value being set.
        /// </summary>
        private readonly double m_numOfDivs;
        private readonly YScalingCouplingRuleType m_couplingRule;

        public YScaleDivMagErrorDepInfo(IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, IListParameterArray traceArray, int traceIndex, double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleDiv, typeof(YScaleAutoMagErrorDepInfo), typeof(TraceUpdatedDepInfo))
        {
            m_yScaleDiv = yScaleDiv;
            m_yScaleAuto = yScaleAuto;
            m_traceArray = traceArray;
            m_traceIndex = traceIndex;
            m_numOfDivs = numOfDivs;
            m_couplingRule = couplingRule;
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;

            // When auto is off, a user-entered division survives untouched.
            if (m_yScaleAuto.Value)
            {
                m_yScaleDiv.Value = (double)YScaleUtil.CalcScaleDivValue(m_couplingRule, m_traceArray[m_traceIndex].Value,
                                                                 m_numOfDivs);
            }
        }
    }

    public class YScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_yScaleRef;
        private readonly IEnumParameter m_yScaleRefPos;
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yScaleAuto;
        private readonly IListParameterArray m_traceArray;
        private readonly int m_traceIndex;
        private readonly double m_numOfDivs;
        private readonly YScalingCouplingRuleType m_couplingRule;

        public YScaleRefMagErrorDepInfo(IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, IListParameterArray traceArray, int traceIndex, double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleRef, typeof(YScaleAutoMagErrorDepInfo), typeof(TraceUpdatedDepInfo), typeof(YScaleRefPosMagErrorDepInfo), typeof(YScaleDivMagErrorDepInfo))
        {
            m_yScaleRef = yScaleRef;
            m_yScaleRefPos = yScaleRefPos;
            m_yScaleDiv = yScaleDiv;
            m_yScaleAuto = yScaleAuto;
            m_traceArray = traceArray;
            m_traceIndex = traceIndex;
            m_numOfDivs = numOfDivs;
            m_couplingRule = couplingRule;
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;

            if (m_yScaleAuto.Value)
            {
                // This uses the stored per-division value as it stands; the reference depends on
                // it but does not recompute it.
                double divisions = m_yScaleDiv.Value;
                // The current reference position and its default both go to YScaleUtil, and the
                // result is stored as a double.
                double newRefValue = (double)YScaleUtil.CalcScaleRefValue(m_couplingRule, (YRefPosition)m_yScaleRefPos.Value, (YRefPosition)m_yScaleRefPos.DefaultValue, divisions, m_numOfDivs, m_traceArray[m_traceIndex].Value);
                m_yScaleRef.Value = newRefValue;
            }
        }
    }

    /// <summary>
    /// Exists only so the reference node can depend on the reference-position parameter; nothing is
    /// adjusted here.
    /// </summary>
    public class YScaleRefPosMagErrorDepInfo : DataObjDepInfo
    {
        public YScaleRefPosMagErrorDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {
        }
    }
}
