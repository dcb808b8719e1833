/*
 * When auto scaling is on, the Y-axis reference value is recomputed from the current scale per
 * division, the number of divisions, the current and default reference positions and one trace's
 * list data. The constructor gives the base class the reference parameter together with the auto,
 * restart, reference-position and per-division info types. The second class only wraps the
 * reference-position parameter, so it has a type that can be named in that list.
 */
using Common;
using Common.DR;
using BriroDor.Types;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;


namespace BriroDor.Measurements.EdgeEvm
{
    public class YScaleRefEvmDepInfo : global::Common.DR.DataObjDepInfo
    {
        private readonly IDoubleParameter m_yScaleRef;
        private readonly IEnumParameter m_yScaleRefPos;
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yScaleAuto;
        private readonly IListParameterArray m_traceArray;
        private readonly int m_traceIndex;
        private readonly double m_numOfDivs;
        private readonly YScalingCouplingRuleType m_couplingRule;

        public YScaleRefEvmDepInfo( IDoubleParameter yScaleRef,
                                    IEnumParameter yScaleRefPos,
                                    IDoubleParameter yScaleDiv,
                                    IBooleanParameter yScaleAuto,
                                    IListParameterArray traceArray,
                                    int traceIndex,
                                    double numOfDivs,
                                    YScalingCouplingRuleType couplingRule
                                    )
                                    : base(yScaleRef
                                    , typeof(YScaleAutoEvmDepInfo)
                                    , typeof(MeasRestartedDepInfo)
                                    , typeof(YScaleRefPosEvmDepInfo)
                                    , typeof(YScaleDivEvmDepInfo)
                                    )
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
            // Without an instigator from the resolver, Adjust returns before reading any
            // parameter.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // With auto scaling off, the reference keeps whatever value it already has.
            if (m_yScaleAuto.Value)
            {
                double yDiv = m_yScaleDiv.Value;
                // Both positions are cast to YRefPositionIQ, and the element at m_traceIndex must
                // be an IParameter<ListValue>; any other element type makes the cast throw
                // InvalidCastException.
                double calcRefValue = YScaleUtil.CalcScaleRefValue(m_couplingRule,
                        (YRefPositionIQ)m_yScaleRefPos.Value, (YRefPositionIQ)m_yScaleRefPos.DefaultValue,
                        yDiv, m_numOfDivs, ((IParameter<ListValue>)m_traceArray[m_traceIndex]).Value);

                // Only the reference is written here; the per-division value and the reference
                // position are read but left unchanged.
                m_yScaleRef.Value = calcRefValue;
            }
        }

    }

    public class YScaleRefPosEvmDepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleRefPosEvmDepInfo(IEnumParameter yScaleRefPos):base(yScaleRefPos)
        {
        }
    }
}
