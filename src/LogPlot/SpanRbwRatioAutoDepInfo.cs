/*
 * Turns the span/RBW ratio auto flag off whenever Adjust runs with an instigator. It is passed to
 * the base constructor with the SpanRbwRatioDepInfo type.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LogPlot
{
    public class SpanRbwRatioAutoDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_spanRbwAuto;
        IDoubleParameter m_spanRbwRatio;
        public SpanRbwRatioAutoDepInfo(IBooleanParameter spanRbwAuto, IDoubleParameter spanRbwRatio)
            : base(spanRbwAuto, typeof(SpanRbwRatioDepInfo))
        {
            m_spanRbwAuto = spanRbwAuto;
            m_spanRbwRatio = spanRbwRatio;
        }

        public override void Adjust()
        {
            // With no instigator, the auto state is kept.
            if (_dependencyResolver.Instigator != null)
            {
                m_spanRbwAuto.Value = false;
            }
        }
    }
}
