/*
 * Recomputes a view's Y division and reference while auto scaling is on. The base class receives
 * the division parameter and two dependency types, YAutoScalingEvmDepInfo and TraceUpdatedDepInfo.
 * With auto scaling off nothing is changed.
 */
using Common.DR;
namespace BriroDor.Measurements.QpskEvm
{
    public class YScaleDivEvmDepInfo : DataObjDepInfo
    {
        private static readonly double[] PossibleYScaleDivs = { 1, 1.5, 2, 3, 5, 7.5 };
        private readonly Keysight.SA.Data.IDoubleParameter m_YScaleDiv;
        private readonly Keysight.SA.Data.IDoubleParameter m_YScaleRef;
        private readonly Keysight.SA.Data.IBooleanParameter m_YAutoScaling;
        private readonly Keysight.SA.Data.IEnumParameter m_YScaleRefPos;
        private readonly Keysight.SA.Data.IListParameter m_TraceVector;
        public YScaleDivEvmDepInfo(Keysight.SA.Data.IDoubleParameter yScaleDiv, Keysight.SA.Data.IDoubleParameter yScaleRef,
                                      Keysight.SA.Data.IEnumParameter yScaleRefPos, Keysight.SA.Data.IBooleanParameter yAutoScaling,
                                      Keysight.SA.Data.IListParameter traceVector)
            : base(yScaleDiv, typeof(YAutoScalingEvmDepInfo), typeof(TraceUpdatedDepInfo))
        {
            m_YScaleDiv = yScaleDiv;
            m_YScaleRef = yScaleRef;
            m_YScaleRefPos = yScaleRefPos;
            m_YAutoScaling = yAutoScaling;
            m_TraceVector = traceVector;
        }
        /// <summary>
        /// Range 12 with the current division at 1 exceeds ten divisions, so the division becomes
        /// 1.5. A range between 1 and 10 leaves both values as they are, unless auto scaling itself
        /// instigated the pass.
        /// </summary>
        public override void Adjust()
        {
            if (m_YAutoScaling.Value)
            {
                double range = YAutoScalingUtilities.CalculateRange(m_TraceVector, m_YScaleRefPos);
                if (YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, m_YScaleDiv))
                {
                    m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(range);
                    // Reads the division just written, so this must stay after the assignment
                    // above.
                    m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
                }
            }
        }
    }
}
