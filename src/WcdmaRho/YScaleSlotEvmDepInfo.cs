/*
 * Couples the slot EVM trace's Y-axis division to its data while auto scaling is on. The auto
 * switch names the division and reference node types. The division node skips its work without an
 * instigator or with auto off, and otherwise asks YScaleUtil for a value based on the trace entry
 * at the stored index and the division count.
 */
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Measurements.WcdmaEnums;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho
{
    public class YScaleAutoSlotEvmDepInfo : AutoSwitchDepInfo
    {
        public YScaleAutoSlotEvmDepInfo(IBooleanParameter yScaleAuto)
            : base(yScaleAuto, typeof(YScaleDivSlotEvmDepInfo), typeof(YScaleRefSlotEvmDepInfo))
        {
        }
    }

    public class YScaleDivSlotEvmDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yScaleAuto;
        private readonly IListParameterArray m_traceArray;
        /// <summary>
        /// Index of the trace array entry used for auto scaling; it is fixed at construction.
        /// </summary>
        private readonly int m_traceIndex;
        private readonly double m_numOfDivs;
        private readonly YScalingCouplingRuleType m_couplingRule;

        public YScaleDivSlotEvmDepInfo(IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, IListParameterArray traceArray, int traceIndex, double numOfDivs, YScalingCouplingRuleType couplingRule)
            : base(yScaleDiv, typeof(YScaleAutoSlotEvmDepInfo), typeof(TraceUpdatedDepInfo))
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
            // Without an instigator the division stays as it is.
            if (_dependencyResolver.Instigator == null) return;

            if (m_yScaleAuto.Value)
            {
                m_yScaleDiv.Value = (double)YScaleUtil.CalcScaleDivValue(m_couplingRule, m_traceArray[m_traceIndex].Value, m_numOfDivs);
            }
        }
    }
}
