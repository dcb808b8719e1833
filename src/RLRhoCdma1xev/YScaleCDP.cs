/*
 * Drives auto scaling of the CDP y axis through the dependency resolver. The division info lists
 * the auto-switch and trace-update infos among its types, and the reference info lists the
 * position, auto-switch and division infos. In auto mode the division info picks a new division
 * from the trace range and returns as soon as the division changes. If the division already fits,
 * it checks and corrects the reference itself. Both scale infos clear the auto flag on FirstChange
 * and clamp each new value to the parameter's MinValue and MaxValue.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Measurements.Interfaces;
using Common;
using Common.DR;
/**
 * This file contains dependency infos necessary to react on check boxes 'YAuto'.
 */

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public class YAutoScalingCDPDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Passes the auto-scaling flag to the base together with the division and reference CDP
        /// info types.
        /// </summary>
        public YAutoScalingCDPDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling, new[] { typeof(YScaleDivCDPDepInfo),
         typeof(YScaleRefCDPDepInfo) })
        {
        }
    }
    public class YScaleDivCDPDepInfo : DataObjDepInfo
    {
        readonly IDoubleParameter m_YScaleDiv;
        readonly IDoubleParameter m_YScaleRef;
        readonly IBooleanParameter m_YAutoScaling;
        readonly IEnumParameter m_YScaleRefPos;
        readonly IListParameter m_TraceVector;

        public YScaleDivCDPDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef,
                                                   IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, IListParameter traceVector)
            : base(yScaleDiv, new[] { typeof(YAutoScalingCDPDepInfo), typeof(TraceUpdatedDepInfo) })
        {
            m_YScaleDiv = yScaleDiv;
            m_YScaleRef = yScaleRef;
            m_YScaleRefPos = yScaleRefPos;
            m_YAutoScaling = yAutoScaling;
            m_TraceVector = traceVector;
        }


        /// <summary>
        /// Clears the auto flag, if set, before base handling.
        /// </summary>
        public override void FirstChange()
        {
            if (m_YAutoScaling.Value)
            {
                m_YAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            // With no instigator there is no triggering change to react to, so nothing is
            // recomputed.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            if (m_YAutoScaling.Value)
            {
                double min, max;
                // min and max come back with the range for the reference check below. A null,
                // empty or NaN-led trace gives range 10, min 0 and max 10.
                double range = YAutoScalingUtilities.CalculateRange(m_TraceVector, m_YScaleRefPos, out min, out max);

                if (YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, m_YScaleDiv))
                {
                    // if adjustment has been commanded by trace update or YScaleDiv setting, set proper YScaleDiv
                    double newDiv = YAutoScalingUtilities.CalculateScaleDiv(range);

                    if (newDiv < m_YScaleDiv.MinValue)
                    {
                        newDiv = m_YScaleDiv.MinValue;
                    }
                    else if (newDiv > m_YScaleDiv.MaxValue)
                    {
                        newDiv = m_YScaleDiv.MaxValue;
                    }

                    // Returning after a real change leaves the reference to YScaleRefCDPDepInfo,
                    // which lists this info's type. Example: min −42 and max −5 give range 37,
                    // which exceeds 20 when div is 2, so div becomes 5 and the method returns.
                    if (m_YScaleDiv.Value != newDiv)
                    {
                        m_YScaleDiv.Value = newDiv;
                        return;
                    }
                }

                // Continuing the example on a later call with div 5, Center and ref −10, the
                // window −32.5 to 12.5 excludes −42, so the reference moves to the midpoint −23.5
                // within its limits.
                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(_dependencyResolver, min, max, m_YScaleDiv.Value, m_YScaleRef.Value, (YRefPosition)m_YScaleRefPos.Value))
                {
                    double newRef = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos, m_TraceVector);
                    if (newRef < m_YScaleRef.MinValue)
                    {
                        newRef = m_YScaleRef.MinValue;
                    }
                    else if (newRef > m_YScaleRef.MaxValue)
                    {
                        newRef = m_YScaleRef.MaxValue;
                    }
                    m_YScaleRef.Value = newRef;
                }
            }
        }
    }
    public class YScaleRefCDPDepInfo : DataObjDepInfo
    {
        readonly IDoubleParameter m_YScaleRef;
        readonly IEnumParameter m_YScaleRefPos;
        readonly IDoubleParameter m_YScaleDiv;
        readonly IBooleanParameter m_YAutoScaling;
        readonly IListParameter m_TraceVector;

        public YScaleRefCDPDepInfo(IDoubleParameter YScaleRef, IDoubleParameter YScaleDiv,
            IEnumParameter YScaleRefPos, IBooleanParameter YAutoScaling, IListParameter traceVector)
            : base((IParameter)YScaleRef, new Type[] { typeof(YScaleRefPosCDPDepInfo), typeof(YAutoScalingCDPDepInfo), typeof(YScaleDivCDPDepInfo) })
        {
            m_YScaleRef = YScaleRef;
            m_YScaleRefPos = YScaleRefPos;
            m_YAutoScaling = YAutoScaling;
            m_YScaleDiv = YScaleDiv;
            m_TraceVector = traceVector;
        }

        /// <summary>
        /// As for the division, the auto flag is cleared if set before base handling.
        /// </summary>
        public override void FirstChange()
        {
            if (m_YAutoScaling.Value)
            {
                m_YAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // In auto mode the reference is recomputed from the trace without the fit check the
            // division info applies, and then clamped to MinValue and MaxValue.
            if (m_YAutoScaling.Value)
            {
                double newRef = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos, m_TraceVector);
                if (newRef < m_YScaleRef.MinValue)
                {
                    newRef = m_YScaleRef.MinValue;
                }
                else if (newRef > m_YScaleRef.MaxValue)
                {
                    newRef = m_YScaleRef.MaxValue;
                }
                m_YScaleRef.Value = newRef;
            }
        }
    }
    public class YScaleRefPosCDPDepInfo : DataObjDepInfo
    {
        public YScaleRefPosCDPDepInfo(IEnumParameter yScaleRefPos)
            : base((IParameter)yScaleRefPos)
        {
        }
    }
    /// <summary>
    /// This event synchronizes the dependency resolver onChanged event with
    /// the TraceUpdated - YAutoScalingRequested events
    /// </summary>
    public class TraceUpdatedDepInfo : DependencyInfo
    {
        /// <summary>
        /// Subscribing OnChanged to YAutoScalingRequested lets each requester event reach the
        /// resolver as a change of this info. The requester holds a reference to this object
        /// through the handler.
        /// </summary>
        public TraceUpdatedDepInfo(IYAutoScalingRequester requester)
        {
            requester.YAutoScalingRequested += OnChanged;
        }
    }
}
