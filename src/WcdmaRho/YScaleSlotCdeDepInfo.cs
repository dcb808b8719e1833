/*
 * Ties the slot code-domain-error trace's Y-axis division and reference to its data whenever auto
 * scaling is on. The auto switch node names the division and reference nodes. With an instigator
 * present and auto enabled, the division node recomputes from the trace entry at the stored index,
 * and the reference node recomputes from the division now held, the reference position and its
 * default. Either node leaves its parameter unchanged when auto is off or there is no instigator.
 */
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Measurements.WcdmaEnums;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// Only connects the auto flag to the slot code-domain-error division and reference node types.
    /// </summary>
    public class YScaleAutoSlotCdeDepInfo : AutoSwitchDepInfo
    {
        public YScaleAutoSlotCdeDepInfo(IBooleanParameter yScaleAuto)
            : base(yScaleAuto, typeof(YScaleDivSlotCdeDepInfo), typeof(YScaleRefSlotCdeDepInfo))
        {
        }
    }

    public class YScaleDivSlotCdeDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yScaleAuto;
        private readonly IListParameterArray m_traceArray;
        /// <summary>
        /// Which trace array element feeds the scale calculations; it stays fixed after
        /// construction.
        /// </summary>
        private readonly int m_traceIndex;
        private readonly double m_numOfDivs;
        private readonly YScalingCouplingRuleType m_couplingRule;

        public YScaleDivSlotCdeDepInfo(IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, IListParameterArray traceArray, int traceIndex, double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleDiv, typeof(YScaleAutoSlotCdeDepInfo), typeof(TraceUpdatedDepInfo))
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

            // If auto is off, whatever division is set by hand is kept.
            if (m_yScaleAuto.Value)
            {
                m_yScaleDiv.Value = (double)YScaleUtil.CalcScaleDivValue(m_couplingRule, m_traceArray[m_traceIndex].Value, m_numOfDivs);
            }
        }
    }

    public class YScaleRefSlotCdeDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_yScaleRef;
        private readonly IEnumParameter m_yScaleRefPos;
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yScaleAuto;
        private readonly IListParameterArray m_traceArray;
        private readonly int m_traceIndex;
        private readonly double m_numOfDivs;
        private readonly YScalingCouplingRuleType m_couplingRule;

        public YScaleRefSlotCdeDepInfo(IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, IListParameterArray traceArray, int traceIndex, double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleRef, typeof(YScaleAutoSlotCdeDepInfo), typeof(TraceUpdatedDepInfo), typeof(YScaleRefPosSlotCdeDepInfo), typeof(YScaleDivSlotCdeDepInfo))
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
                // The reference builds on the division value held now; this node does not update
                // that division itself.
                double divisions = m_yScaleDiv.Value;
                // Passes the current reference position, its default, the per-division value, the
                // division count and the trace data to YScaleUtil.
                double newRefValue = YScaleUtil.CalcScaleRefValue(m_couplingRule, (YRefPosition)m_yScaleRefPos.Value, (YRefPosition)m_yScaleRefPos.DefaultValue, divisions, m_numOfDivs, m_traceArray[m_traceIndex].Value);
                m_yScaleRef.Value = newRefValue;
            }
        }
    }

    /// <summary>
    /// Gives the reference node a reference-position parameter to depend on; it performs no
    /// adjustment itself.
    /// </summary>
    public class YScaleRefPosSlotCdeDepInfo : DataObjDepInfo
    {
        public YScaleRefPosSlotCdeDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {
        }
    }
}
