/*
 * Recomputes the Y-axis reference value from the current division width and reference position
 * while Y auto-scaling is on. Each of the three classes reacts to its family's reference-position
 * and auto-scaling types. It passes the stored division straight to
 * YAutoScalingUtilities.CalculateRefValue, the same call the matching division class makes after
 * it changes the division. Nothing is written while auto-scaling is off.
 */
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    //this is used for updating Y Scale Ref dependence.
    //Y Scale Ref depends on _yScaleRef from instigator
    //Y Scale Ref depends on _yScaleRefPos, which is its sibling, see the definition in YScaleRefPosDepInfo.cs.
    //Y Scale Ref depends on _yAutoScaling, which is its sibling, see the definition in YAutoScalingDepInfo.cs.

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class YScaleRefDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IBooleanParameter m_YAutoScaling;

        /// <summary>
        /// Arguments run reference, division, position, switch. The division is read but never
        /// written here, and YScaleDivDepInfo is not among the listed dependency types; that class
        /// updates the reference itself when it changes the division.
        /// </summary>
        public YScaleRefDepInfo(IDoubleParameter YScaleRef, IDoubleParameter YScaleDiv, IEnumParameter YScaleRefPos, IBooleanParameter YAutoScaling)
            : base(
            YScaleRef, 
            new Type[] { typeof(YScaleRefPosDepInfo), typeof(YAutoScalingDepInfo) })
        {
            m_YScaleRef = YScaleRef;
            m_YScaleRefPos = YScaleRefPos;
            m_YAutoScaling = YAutoScaling;
            m_YScaleDiv = YScaleDiv;
        }

        public override void Adjust()
        {
            // The division is read at call time, so the reference follows whatever division is
            // stored, whether it was set manually or by the division class.
            if (m_YAutoScaling.Value)
            {
                m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
            }
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class YScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IBooleanParameter m_YAutoScaling;

        /// <summary>
        /// Magnitude-error copy that keeps the same argument order and differs only in its
        /// dependency types.
        /// </summary>
        public YScaleRefMagErrorDepInfo(IDoubleParameter YScaleRef, IDoubleParameter YScaleDiv, IEnumParameter YScaleRefPos, IBooleanParameter YAutoScaling)
            : base(
            YScaleRef, 
            new Type[] { typeof(YScaleRefPosMagErrorDepInfo), typeof(YAutoScalingMagErrorDepInfo) })
        {
            m_YScaleRef = YScaleRef;
            m_YScaleRefPos = YScaleRefPos;
            m_YAutoScaling = YAutoScaling;
            m_YScaleDiv = YScaleDiv;
        }

        public override void Adjust()
        {
            if (m_YAutoScaling.Value)
            {
                m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
            }
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "This is needed.")]
    public class YScaleRefPhaseErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IBooleanParameter m_YAutoScaling;

        /// <summary>
        /// Phase-error copy with identical Adjust logic, wired to the phase-error position and
        /// switch types.
        /// </summary>
        public YScaleRefPhaseErrorDepInfo(IDoubleParameter YScaleRef, IDoubleParameter YScaleDiv, IEnumParameter YScaleRefPos, IBooleanParameter YAutoScaling)
            : base(
            YScaleRef, 
            new Type[] { typeof(YScaleRefPosPhaseErrorDepInfo), typeof(YAutoScalingPhaseErrorDepInfo) })
        {
            m_YScaleRef = YScaleRef;
            m_YScaleRefPos = YScaleRefPos;
            m_YAutoScaling = YAutoScaling;
            m_YScaleDiv = YScaleDiv;
        }

        public override void Adjust()
        {
            if (m_YAutoScaling.Value)
            {
                m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
            }
        }
    }
}
