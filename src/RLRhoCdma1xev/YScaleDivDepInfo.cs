/*
 * Chooses a Y-axis division width from the displayed trace data while Y auto-scaling is on, then
 * rewrites the reference value to match. The four classes, one per display family, carry identical
 * fields and Adjust bodies and differ only in which auto-scaling type they list next to
 * TraceUpdatedDepInfo. Each Adjust hands the trace vector and reference position to
 * YAutoScalingUtilities for a range. It then asks the same helper whether the current division
 * needs changing, and only then writes the division followed by the reference.
 */
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    //this is used for updating Y Scale Div dependence.
    //Y Scale Div depends on _yScaleDiv from instigator
    //Y Scale Div depends on _yAutoScaling, which is its sibling, see the definition in YAutoScalingDepInfo.cs.
    //Y Scale Div depends on each individual operation changed, see the definition in YAutoScalingDepInfo.cs.

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class YScaleDivDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IBooleanParameter m_YAutoScaling;
        private readonly IEnumParameter m_YScaleRefPos;
        /// <summary>
        /// Trace data the range is measured from. TraceUpdatedDepInfo is the dependency type listed
        /// alongside the switch.
        /// </summary>
        private readonly IListParameter m_TraceVector;

        /// <summary>
        /// Parameter order is division, reference, reference position, switch, trace.
        /// YScaleRefDepInfo takes the reference before the division, so building both from the same
        /// parameters needs care.
        /// </summary>
        public YScaleDivDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, IListParameter traceVector)
            : base(
            yScaleDiv, 
            new Type[] { typeof(YAutoScalingDepInfo), typeof(TraceUpdatedDepInfo) })
        {
            m_YScaleDiv = yScaleDiv;
            m_YScaleRef = yScaleRef;
            m_YScaleRefPos = yScaleRefPos;
            m_YAutoScaling = yAutoScaling;
            m_TraceVector = traceVector;
        }

        /// <summary>
        /// Although this object is registered for the division parameter, it also writes the
        /// reference. A manually set reference is therefore overwritten whenever the division is
        /// recalculated.
        /// </summary>
        public override void Adjust()
        {
            // With auto-scaling off nothing is read or written, and neither the trace nor the
            // helper is touched.
            if (m_YAutoScaling.Value)
            {
                double range = YAutoScalingUtilities.CalculateRange(m_TraceVector, m_YScaleRefPos);

                // The decision is delegated entirely to the helper, which is given the resolver,
                // the range and the current division. When it returns false, neither parameter is
                // written.
                if (YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, m_YScaleDiv))
                {
                    // The division is stored first because the reference on the next line is
                    // computed from the newly stored m_YScaleDiv.Value, not from the range.
                    // Reversing the two lines would place the reference using the old division.
                    m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(range);
                    m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
                }
            }
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class YScaleDivMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IBooleanParameter m_YAutoScaling;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IListParameter m_TraceVector;

        /// <summary>
        /// Magnitude-error copy of YScaleDivDepInfo that differs only in the auto-scaling type in
        /// its dependency list. Edits to the Adjust logic must be repeated in all four classes.
        /// </summary>
        public YScaleDivMagErrorDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, IListParameter traceVector)
            : base(yScaleDiv, new Type[] { typeof(YAutoScalingMagErrorDepInfo), typeof(TraceUpdatedDepInfo) })
        {
            m_YScaleDiv = yScaleDiv;
            m_YScaleRef = yScaleRef;
            m_YScaleRefPos = yScaleRefPos;
            m_YAutoScaling = yAutoScaling;
            m_TraceVector = traceVector;
        }

        public override void Adjust()
        {
            if (m_YAutoScaling.Value)
            {
                double range = YAutoScalingUtilities.CalculateRange(m_TraceVector, m_YScaleRefPos);

                if (YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, m_YScaleDiv))
                {
                    m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(range);
                    m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
                }
            }
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class YScaleDivPhaseErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IBooleanParameter m_YAutoScaling;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IListParameter m_TraceVector;

        /// <summary>
        /// Phase-error copy; the same paired write of division then reference applies.
        /// </summary>
        public YScaleDivPhaseErrorDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, IListParameter traceVector)
            : base(yScaleDiv, new Type[] { typeof(YAutoScalingPhaseErrorDepInfo), typeof(TraceUpdatedDepInfo) })
        {
            m_YScaleDiv = yScaleDiv;
            m_YScaleRef = yScaleRef;
            m_YScaleRefPos = yScaleRefPos;
            m_YAutoScaling = yAutoScaling;
            m_TraceVector = traceVector;
        }

        public override void Adjust()
        {
            if (m_YAutoScaling.Value)
            {
                double range = YAutoScalingUtilities.CalculateRange(m_TraceVector, m_YScaleRefPos);

                if (YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, m_YScaleDiv))
                {
                    m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(range);
                    m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
                }
            }
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class YScaleDivEvmDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IBooleanParameter m_YAutoScaling;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IListParameter m_TraceVector;

        /// <summary>
        /// EVM copy, wired to YAutoScalingEvmDepInfo and sharing TraceUpdatedDepInfo with the other
        /// families.
        /// </summary>
        public YScaleDivEvmDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, IListParameter traceVector)
            : base(
            yScaleDiv, new Type[] { typeof(YAutoScalingEvmDepInfo), typeof(TraceUpdatedDepInfo) })
        {
            m_YScaleDiv = yScaleDiv;
            m_YScaleRef = yScaleRef;
            m_YScaleRefPos = yScaleRefPos;
            m_YAutoScaling = yAutoScaling;
            m_TraceVector = traceVector;
        }

        public override void Adjust()
        {
            if (m_YAutoScaling.Value)
            {
                double range = YAutoScalingUtilities.CalculateRange(m_TraceVector, m_YScaleRefPos);

                if (YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, m_YScaleDiv))
                {
                    m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(range);
                    m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
                }
            }
        }
    }
}
