/*
 * Rescales the phase error Y axis from the trace data while its Y auto switch is on, rerun when
 * that switch changes or the trace is updated. YAutoScalingUtilities turns the trace vector and
 * reference position into a range. The division and reference are rewritten only when
 * CheckIfAdjustNeeded, given the resolver, that range and the current division, accepts it.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// Implement Y Scaling Phase Error Dependency Information
    /// </summary>
    public class YScaleDivPhaseErrorDepInfo : DataObjDepInfo
    {
        private static readonly double[] PossibleYScaleDivs = new[] { 1.0, 1.5, 2.0, 3.0, 5.0, 7.5 };

        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IBooleanParameter m_YAutoScaling;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IListParameter m_TraceVector;

        public YScaleDivPhaseErrorDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos,
            IBooleanParameter yAutoScaling, IListParameter traceVector)
            : base(yScaleDiv, new System.Type[] { typeof(YAutoScalingPhaseErrorDepInfo), typeof(TraceUpdatedDepInfo) })
        {
            m_YScaleDiv = yScaleDiv;
            m_YScaleRef = yScaleRef;
            m_YScaleRefPos = yScaleRefPos;
            m_YAutoScaling = yAutoScaling;
            m_TraceVector = traceVector;
        }

        public override void Adjust()
        {
            if (m_YAutoScaling.Value == true)
            {
                double range = YAutoScalingUtilities.CalculateRange(m_TraceVector, m_YScaleRefPos);

                if (YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, m_YScaleDiv))
                {
                    // The next line reads m_YScaleDiv.Value, so the division must be written
                    // first, or the reference would be computed from the old division.
                    m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(range);
                    m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
                }
            }
        }
    }
}
