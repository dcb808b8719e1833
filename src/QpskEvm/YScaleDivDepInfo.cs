/*
 * Rescales the Y axis from the trace data while Y auto scaling is on, rerun when the auto switch
 * changes or the trace is updated. The range comes from the trace vector and the reference
 * position. The division and reference are rewritten only when CheckIfAdjustNeeded, given the
 * resolver, the range and the current division, says so.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// Implement Y Scale Divisions dependency information.
    /// </summary>
    public class YScaleDivDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IBooleanParameter m_YAutoScaling;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IListParameter m_TraceVector;

        public YScaleDivDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos,
            IBooleanParameter yAutoScaling, IListParameter traceVector)
            : base(yScaleDiv, new System.Type[] { typeof(YAutoScalingDepInfo), typeof(TraceUpdatedDepInfo) })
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
                    m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(range);
                    // The reference is derived from the division just written, so it must follow
                    // that assignment; swapping the two lines would use the old division.
                    m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
                }
            }
        }
    }
}
