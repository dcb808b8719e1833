/*
 * Keeps a trace's Y scale division and reference values following its data while an auto-scaling
 * switch is on, and turns that switch off through FirstChange. Each AutoSwitchDepInfo subclass
 * pairs one switch with the types of its division and reference classes. In each division class,
 * Adjust gets the trace's range, minimum and maximum from YAutoScalingUtilities. It rescales the
 * division first and stops if that changed it; otherwise it moves the reference. Both new values
 * are clamped to their parameter's limits. YScaleRefDepInfo recomputes only the reference, from
 * the division already set.
 */
using Common.DR;

using Keysight.SA.Data;
using BriroDor.Types;


namespace BriroDor.Measurements.TdEvm
{
    #region Dependencies

    /// <summary>
    /// Ties the general auto-scaling switch to the general division and reference types by passing
    /// them to AutoSwitchDepInfo; the five classes below repeat this pairing for one trace kind
    /// each.
    /// </summary>
    public class YAutoScalingDepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling,
            typeof(YScaleDivDepInfo),
            typeof(YScaleRefDepInfo))
        {
        }
    }

    /// <summary>
    /// Same pairing, for the MagError division and reference types.
    /// </summary>
    public class YAutoScalingMagErrorDepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingMagErrorDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling,
            typeof(YScaleDivMagErrorDepInfo),
            typeof(YScaleRefMagErrorDepInfo))
        {
        }
    }

    /// <summary>
    /// Same pairing, for the PhaseError division and reference types.
    /// </summary>
    public class YAutoScalingPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingPhaseErrorDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling,
            typeof(YScaleDivPhaseErrorDepInfo),
            typeof(YScaleRefPhaseErrorDepInfo))
        {
        }
    }

    /// <summary>
    /// Same pairing, for the Evm division and reference types.
    /// </summary>
    public class YAutoScalingEvmDepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingEvmDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling,
            typeof(YScaleDivEvmDepInfo),
            typeof(YScaleRefEvmDepInfo))
        {
        }
    }

    /// <summary>
    /// Same pairing, for the Cdp types; the Cdp division class is the one that calls the
    /// Cdp-specific utility methods.
    /// </summary>
    public class YAutoScalingCdpDepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingCdpDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling,
            typeof(YScaleDivCdpDepInfo),
            typeof(YScaleRefCdpDepInfo))
        {
        }
    }

    /// <summary>
    /// Same pairing, for the CapTime division and reference types.
    /// </summary>
    public class YAutoScalingCapTimeDepInfo : AutoSwitchDepInfo
    {
        public YAutoScalingCapTimeDepInfo(IBooleanParameter yAutoScaling)
            : base(yAutoScaling,
            typeof(YScaleDivCapTimeDepInfo),
            typeof(YScaleRefCapTimeDepInfo))
        {
        }
    }

    /// <summary>
    /// Dependency info for the general division parameter. It holds every parameter Adjust reads or
    /// writes, so the division and reference can be recomputed together from one trace. The five
    /// classes after it share this logic. They differ in the auto-scaling type they name, and for
    /// Cdp and CapTime in the division's parameter type.
    /// </summary>
    public class YScaleDivDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The division is also the parameter handed to the base; Adjust reads the switch, position
        /// and trace, and writes both division and reference.
        /// </summary>
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IDoubleParameter m_yScaleRef;
        private readonly IBooleanParameter m_yAutoScaling;
        private readonly IEnumParameter m_yScaleRefPos;
        /// <summary>
        /// Trace data that the utilities scan for its range and its minimum and maximum.
        /// </summary>
        private readonly SAListParameter<double> m_traceVector;

        /// <summary>
        /// The base receives the division plus the switch and trace-update types; note the argument
        /// order here is division, reference, position, switch, trace.
        /// </summary>
        public YScaleDivDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, SAListParameter<double> traceVector)
            : base(yScaleDiv, typeof(YAutoScalingDepInfo), typeof(YTraceUpdatedDepInfo))
        {
            m_yScaleDiv = yScaleDiv;
            m_yScaleRef = yScaleRef;
            m_yScaleRefPos = yScaleRefPos;
            m_yAutoScaling = yAutoScaling;
            m_traceVector = traceVector;
        }

        /// <summary>
        /// Clears the switch before the base handles the first change, so Adjust, which does
        /// nothing while the switch is off, will not overwrite a division set directly. The switch
        /// is written only when it is on, so an already-off switch gets no extra write.
        /// </summary>
        public override void FirstChange()
        {
            if (m_yAutoScaling.Value == true)
            {
                m_yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            // With no instigator on the resolver, Adjust returns at once and neither value is
            // recomputed.
            if (this._dependencyResolver.Instigator == null)
                return;

            // While auto-scaling is off, both values are left exactly as set.
            if (m_yAutoScaling.Value == true)
            {
                // Calculate the new range for the trace
                double traceMin, traceMax;
                // CalculateRange also hands back the trace minimum and maximum through out
                // parameters; the reference check further down needs both.
                double range = YAutoScalingUtilities.CalculateRange(m_traceVector, m_yScaleRefPos, out traceMin, out traceMax);

                // The check gets the resolver, the new range and the current division; when it
                // returns false the division is kept and control goes straight to the reference
                // check.
                if ((YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, m_yScaleDiv.Value)))
                {
                    double newYScaleDiv = YAutoScalingUtilities.CalculateScaleDiv(range);
                    // Clamps to the parameter limits: with a MinValue of 0.1, a computed 0.05
                    // becomes 0.1. The branches are exclusive, so only one bound is ever applied.
                    if (newYScaleDiv < m_yScaleDiv.MinValue)
                    {
                        newYScaleDiv = m_yScaleDiv.MinValue;
                    }
                    else if (newYScaleDiv > m_yScaleDiv.MaxValue)
                    {
                        newYScaleDiv = m_yScaleDiv.MaxValue;
                    }
                    // Only set if the value has changed since we don't want a WriteDependency if the trace doesn't change
                    if (m_yScaleDiv.Value != newYScaleDiv)
                    {
                        m_yScaleDiv.Value = newYScaleDiv;

                        return;  // We only need to adjust the Ref Value if YScaleDiv didn't need adjustment
                    }
                }

                // Reached when the division was not rewritten, including when the clamped result
                // equals the current value. The position enum is cast to YRefPosition for the
                // check.
                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(_dependencyResolver, traceMin, traceMax, m_yScaleDiv.Value, m_yScaleRef.Value, (YRefPosition)m_yScaleRefPos.Value))
                {
                    // The reference is computed from the division now in effect, the position and
                    // the trace, then clamped like the division.
                    double newYScaleRef = YAutoScalingUtilities.CalculateRefValue(m_yScaleDiv.Value, m_yScaleRefPos, m_traceVector);
                    if (newYScaleRef < m_yScaleRef.MinValue)
                    {
                        newYScaleRef = m_yScaleRef.MinValue;
                    }
                    else if (newYScaleRef > m_yScaleRef.MaxValue)
                    {
                        newYScaleRef = m_yScaleRef.MaxValue;
                    }
                    // Unlike the division, the reference is written without comparing it to its
                    // current value.
                    m_yScaleRef.Value = newYScaleRef;
                }

            }

        }

    }

    /// <summary>
    /// Same flow as YScaleDivDepInfo for the MagError division; it names
    /// YAutoScalingMagErrorDepInfo but the same trace-update type as every other division class.
    /// </summary>
    public class YScaleDivMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IDoubleParameter m_yScaleRef;
        private readonly IBooleanParameter m_yAutoScaling;
        private readonly IEnumParameter m_yScaleRefPos;
        private readonly SAListParameter<double> m_traceVector;

        /// <summary>
        /// Arguments come in the same order as the general class: division, reference, position,
        /// switch, trace.
        /// </summary>
        public YScaleDivMagErrorDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, SAListParameter<double> traceVector)
            : base(yScaleDiv, typeof(YAutoScalingMagErrorDepInfo), typeof(YTraceUpdatedDepInfo))
        {
            m_yScaleDiv = yScaleDiv;
            m_yScaleRef = yScaleRef;
            m_yScaleRefPos = yScaleRefPos;
            m_yAutoScaling = yAutoScaling;
            m_traceVector = traceVector;
        }

        /// <summary>
        /// Turning the MagError switch off first means a later Adjust on this trace leaves a
        /// directly set division alone.
        /// </summary>
        public override void FirstChange()
        {
            if (m_yAutoScaling.Value == true)
            {
                m_yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            // No instigator means no recomputation.
            if (this._dependencyResolver.Instigator == null)
                return;

            if (m_yAutoScaling.Value == true)
            {
                // Calculate the new range for the trace
                double traceMin, traceMax;
                double range = YAutoScalingUtilities.CalculateRange(m_traceVector, m_yScaleRefPos, out traceMin, out traceMax);

                // If the range still fits the current division, the division stays and only the
                // reference may move.
                if ((YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, m_yScaleDiv.Value)))
                {
                    double newYScaleDiv = YAutoScalingUtilities.CalculateScaleDiv(range);
                    // A computed division outside the parameter limits is pulled back to the
                    // nearest limit before the comparison below.
                    if (newYScaleDiv < m_yScaleDiv.MinValue)
                    {
                        newYScaleDiv = m_yScaleDiv.MinValue;
                    }
                    else if (newYScaleDiv > m_yScaleDiv.MaxValue)
                    {
                        newYScaleDiv = m_yScaleDiv.MaxValue;
                    }
                    // Only set if the value has changed since we don't want a WriteDependency if the trace doesn't change
                    if (m_yScaleDiv.Value != newYScaleDiv)
                    {
                        m_yScaleDiv.Value = newYScaleDiv;

                        return;  // We only need to adjust the Ref Value if YScaleDiv didn't need adjustment
                    }
                }

                // This runs in the same call only when the division was left unchanged.
                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(_dependencyResolver, traceMin, traceMax, m_yScaleDiv.Value, m_yScaleRef.Value, (YRefPosition)m_yScaleRefPos.Value))
                {
                    double newYScaleRef = YAutoScalingUtilities.CalculateRefValue(m_yScaleDiv.Value, m_yScaleRefPos, m_traceVector);
                    if (newYScaleRef < m_yScaleRef.MinValue)
                    {
                        newYScaleRef = m_yScaleRef.MinValue;
                    }
                    else if (newYScaleRef > m_yScaleRef.MaxValue)
                    {
                        newYScaleRef = m_yScaleRef.MaxValue;
                    }
                    // The clamped reference is written even if it matches the current one.
                    m_yScaleRef.Value = newYScaleRef;
                }

            }

        }

    }

    /// <summary>
    /// PhaseError copy of the general division logic, bound to YAutoScalingPhaseErrorDepInfo and
    /// the shared trace-update type.
    /// </summary>
    public class YScaleDivPhaseErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IDoubleParameter m_yScaleRef;
        private readonly IBooleanParameter m_yAutoScaling;
        private readonly IEnumParameter m_yScaleRefPos;
        private readonly SAListParameter<double> m_traceVector;

        public YScaleDivPhaseErrorDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, SAListParameter<double> traceVector)
            : base(yScaleDiv, typeof(YAutoScalingPhaseErrorDepInfo), typeof(YTraceUpdatedDepInfo))
        {
            m_yScaleDiv = yScaleDiv;
            m_yScaleRef = yScaleRef;
            m_yScaleRefPos = yScaleRefPos;
            m_yAutoScaling = yAutoScaling;
            m_traceVector = traceVector;
        }

        /// <summary>
        /// Switches PhaseError auto-scaling off before the base runs, and only if it was on.
        /// </summary>
        public override void FirstChange()
        {
            if (m_yAutoScaling.Value == true)
            {
                m_yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            // Returns at once when the resolver has no instigator.
            if (this._dependencyResolver.Instigator == null)
                return;

            if (m_yAutoScaling.Value == true)
            {

                // Calculate the new range for the trace
                double traceMin, traceMax;
                double range = YAutoScalingUtilities.CalculateRange(m_traceVector, m_yScaleRefPos, out traceMin, out traceMax);

                // Uses the general check and scale methods, as the general, MagError, Evm and
                // CapTime classes do.
                if ((YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, m_yScaleDiv.Value)))
                {
                    double newYScaleDiv = YAutoScalingUtilities.CalculateScaleDiv(range);
                    if (newYScaleDiv < m_yScaleDiv.MinValue)
                    {
                        newYScaleDiv = m_yScaleDiv.MinValue;
                    }
                    else if (newYScaleDiv > m_yScaleDiv.MaxValue)
                    {
                        newYScaleDiv = m_yScaleDiv.MaxValue;
                    }
                    // Only set if the value has changed since we don't want a WriteDependency if the trace doesn't change
                    if (m_yScaleDiv.Value != newYScaleDiv)
                    {
                        // Once the division changes, this call ends and the reference is left for
                        // a later pass.
                        m_yScaleDiv.Value = newYScaleDiv;

                        return;  // We only need to adjust the Ref Value if YScaleDiv didn't need adjustment
                    }
                }

                // Trace minimum and maximum from CalculateRange feed this check along with the
                // current division and reference.
                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(_dependencyResolver, traceMin, traceMax, m_yScaleDiv.Value, m_yScaleRef.Value, (YRefPosition)m_yScaleRefPos.Value))
                {
                    double newYScaleRef = YAutoScalingUtilities.CalculateRefValue(m_yScaleDiv.Value, m_yScaleRefPos, m_traceVector);
                    if (newYScaleRef < m_yScaleRef.MinValue)
                    {
                        newYScaleRef = m_yScaleRef.MinValue;
                    }
                    else if (newYScaleRef > m_yScaleRef.MaxValue)
                    {
                        newYScaleRef = m_yScaleRef.MaxValue;
                    }
                    m_yScaleRef.Value = newYScaleRef;
                }

            }

        }

    }

    /// <summary>
    /// Evm copy of the general division logic, bound to YAutoScalingEvmDepInfo and the shared
    /// trace-update type.
    /// </summary>
    public class YScaleDivEvmDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IDoubleParameter m_yScaleRef;
        private readonly IBooleanParameter m_yAutoScaling;
        private readonly IEnumParameter m_yScaleRefPos;
        private readonly SAListParameter<double> m_traceVector;

        public YScaleDivEvmDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, SAListParameter<double> traceVector)
            : base(yScaleDiv, typeof(YAutoScalingEvmDepInfo), typeof(YTraceUpdatedDepInfo))
        {
            m_yScaleDiv = yScaleDiv;
            m_yScaleRef = yScaleRef;
            m_yScaleRefPos = yScaleRefPos;
            m_yAutoScaling = yAutoScaling;
            m_traceVector = traceVector;
        }

        /// <summary>
        /// Switches Evm auto-scaling off before the base runs, and only if it was on.
        /// </summary>
        public override void FirstChange()
        {
            if (m_yAutoScaling.Value == true)
            {
                m_yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            if (this._dependencyResolver.Instigator == null)
                return;

            if (m_yAutoScaling.Value == true)
            {

                // Calculate the new range for the trace
                double traceMin, traceMax;
                // Range, minimum and maximum come from one scan of the Evm trace.
                double range = YAutoScalingUtilities.CalculateRange(m_traceVector, m_yScaleRefPos, out traceMin, out traceMax);

                if ((YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, m_yScaleDiv.Value)))
                {
                    double newYScaleDiv = YAutoScalingUtilities.CalculateScaleDiv(range);
                    // Clamping here means a computed value beyond MaxValue is stored as MaxValue,
                    // so the comparison below is made against the clamped value.
                    if (newYScaleDiv < m_yScaleDiv.MinValue)
                    {
                        newYScaleDiv = m_yScaleDiv.MinValue;
                    }
                    else if (newYScaleDiv > m_yScaleDiv.MaxValue)
                    {
                        newYScaleDiv = m_yScaleDiv.MaxValue;
                    }
                    // Only set if the value has changed since we don't want a WriteDependency if the trace doesn't change
                    if (m_yScaleDiv.Value != newYScaleDiv)
                    {
                        m_yScaleDiv.Value = newYScaleDiv;

                        return;  // We only need to adjust the Ref Value if YScaleDiv didn't need adjustment
                    }
                }

                // The reference check is skipped entirely whenever the division was just
                // rewritten.
                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(_dependencyResolver, traceMin, traceMax, m_yScaleDiv.Value, m_yScaleRef.Value, (YRefPosition)m_yScaleRefPos.Value))
                {
                    double newYScaleRef = YAutoScalingUtilities.CalculateRefValue(m_yScaleDiv.Value, m_yScaleRefPos, m_traceVector);
                    if (newYScaleRef < m_yScaleRef.MinValue)
                    {
                        newYScaleRef = m_yScaleRef.MinValue;
                    }
                    else if (newYScaleRef > m_yScaleRef.MaxValue)
                    {
                        newYScaleRef = m_yScaleRef.MaxValue;
                    }
                    m_yScaleRef.Value = newYScaleRef;
                }

            }

        }

    }

    /// <summary>
    /// Cdp division class: the division is an IRelativeAmplitudeParameter, and every step of Adjust
    /// goes through the Cdp variants of the utility methods.
    /// </summary>
    public class YScaleDivCdpDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Typed as a relative-amplitude parameter; its Value, MinValue and MaxValue are still
        /// compared as doubles below.
        /// </summary>
        private readonly IRelativeAmplitudeParameter m_yScaleDiv;
        private readonly IDoubleParameter m_yScaleRef;
        private readonly IBooleanParameter m_yAutoScaling;
        private readonly IEnumParameter m_yScaleRefPos;
        private readonly SAListParameter<double> m_traceVector;

        /// <summary>
        /// Argument order matches the other division classes, with a relative-amplitude division in
        /// first place.
        /// </summary>
        public YScaleDivCdpDepInfo(IRelativeAmplitudeParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, SAListParameter<double> traceVector)
            : base(yScaleDiv, typeof(YAutoScalingCdpDepInfo), typeof(YTraceUpdatedDepInfo))
        {
            m_yScaleDiv = yScaleDiv;
            m_yScaleRef = yScaleRef;
            m_yScaleRefPos = yScaleRefPos;
            m_yAutoScaling = yAutoScaling;
            m_traceVector = traceVector;
        }

        /// <summary>
        /// Turns Cdp auto-scaling off before the base handles the first change.
        /// </summary>
        public override void FirstChange()
        {
            if (m_yAutoScaling.Value == true)
            {
                m_yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            // Without an instigator, nothing is recomputed.
            if (this._dependencyResolver.Instigator == null)
                return;

            if (m_yAutoScaling.Value == true)
            {
                // Calculate the new range for the trace
                double traceMin, traceMax;
                double range = YAutoScalingUtilities.CalculateRange(m_traceVector, m_yScaleRefPos, out traceMin, out traceMax);
                // CheckCdpIfAdjustNeeded and CalculateCdpScaleDiv replace the general check and
                // scale methods used by the other division classes.
                if ((YAutoScalingUtilities.CheckCdpIfAdjustNeeded(_dependencyResolver, range, m_yScaleDiv.Value)))
                {
                    double newYScaleDiv = YAutoScalingUtilities.CalculateCdpScaleDiv(range);
                    if (newYScaleDiv < m_yScaleDiv.MinValue)
                    {
                        newYScaleDiv = m_yScaleDiv.MinValue;
                    }
                    else if (newYScaleDiv > m_yScaleDiv.MaxValue)
                    {
                        newYScaleDiv = m_yScaleDiv.MaxValue;
                    }
                    // Only set if the value has changed since we don't want a WriteDependency if the trace doesn't change
                    if (m_yScaleDiv.Value != newYScaleDiv)
                    {
                        m_yScaleDiv.Value = newYScaleDiv;

                        return;  // We only need to adjust the Ref Value if YScaleDiv didn't need adjustment
                    }
                }
                // Cdp-specific reference check and calculation, reached only when the division did
                // not change in this call.
                if (YAutoScalingUtilities.CheckCdpIfRefAdjustNeeded(_dependencyResolver, traceMin, traceMax, m_yScaleDiv.Value, m_yScaleRef.Value, (YRefPosition)m_yScaleRefPos.Value))
                {
                    double newYScaleRef = YAutoScalingUtilities.CalculateCdpRefValue(m_yScaleDiv.Value, m_yScaleRefPos, m_traceVector);
                    if (newYScaleRef < m_yScaleRef.MinValue)
                    {
                        newYScaleRef = m_yScaleRef.MinValue;
                    }
                    else if (newYScaleRef > m_yScaleRef.MaxValue)
                    {
                        newYScaleRef = m_yScaleRef.MaxValue;
                    }
                    // Written after clamping, without comparing to the current reference.
                    m_yScaleRef.Value = newYScaleRef;
                }
            }

        }

    }

    /// <summary>
    /// CapTime division class: like Cdp its division is a relative-amplitude parameter, but Adjust
    /// calls the general utility methods, not the Cdp ones.
    /// </summary>
    public class YScaleDivCapTimeDepInfo : DataObjDepInfo
    {
        private readonly IRelativeAmplitudeParameter m_yScaleDiv;
        private readonly IDoubleParameter m_yScaleRef;
        private readonly IBooleanParameter m_yAutoScaling;
        private readonly IEnumParameter m_yScaleRefPos;
        private readonly SAListParameter<double> m_traceVector;

        /// <summary>
        /// Bound to YAutoScalingCapTimeDepInfo and the shared trace-update type through the base.
        /// </summary>
        public YScaleDivCapTimeDepInfo(IRelativeAmplitudeParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, SAListParameter<double> traceVector)
            : base(yScaleDiv, typeof(YAutoScalingCapTimeDepInfo), typeof(YTraceUpdatedDepInfo))
        {
            m_yScaleDiv = yScaleDiv;
            m_yScaleRef = yScaleRef;
            m_yScaleRefPos = yScaleRefPos;
            m_yAutoScaling = yAutoScaling;
            m_traceVector = traceVector;
        }

        /// <summary>
        /// Turns CapTime auto-scaling off before the base handles the first change.
        /// </summary>
        public override void FirstChange()
        {
            if (m_yAutoScaling.Value == true)
            {
                m_yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            // No instigator means this Adjust does nothing.
            if (this._dependencyResolver.Instigator == null)
                return;

            if (m_yAutoScaling.Value == true)
            {
                // Calculate the new range for the trace
                double traceMin, traceMax;
                double range = YAutoScalingUtilities.CalculateRange(m_traceVector, m_yScaleRefPos, out traceMin, out traceMax);

                // General range check on the CapTime trace; a false result sends control to the
                // reference check.
                if ((YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, m_yScaleDiv.Value)))
                {
                    double newYScaleDiv = YAutoScalingUtilities.CalculateScaleDiv(range);
                    if (newYScaleDiv < m_yScaleDiv.MinValue)
                    {
                        newYScaleDiv = m_yScaleDiv.MinValue;
                    }
                    else if (newYScaleDiv > m_yScaleDiv.MaxValue)
                    {
                        newYScaleDiv = m_yScaleDiv.MaxValue;
                    }
                    // Only set if the value has changed since we don't want a WriteDependency if the trace doesn't change
                    if (m_yScaleDiv.Value != newYScaleDiv)
                    {
                        m_yScaleDiv.Value = newYScaleDiv;

                        // Ends the call so the reference is not moved in the same pass as the
                        // division.
                        return;  // We only need to adjust the Ref Value if YScaleDiv didn't need adjustment
                    }
                }

                // Checked against the division now in effect, which here is the unchanged one.
                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(_dependencyResolver, traceMin, traceMax, m_yScaleDiv.Value, m_yScaleRef.Value, (YRefPosition)m_yScaleRefPos.Value))
                {
                    double newYScaleRef = YAutoScalingUtilities.CalculateRefValue(m_yScaleDiv.Value, m_yScaleRefPos, m_traceVector);
                    if (newYScaleRef < m_yScaleRef.MinValue)
                    {
                        newYScaleRef = m_yScaleRef.MinValue;
                    }
                    else if (newYScaleRef > m_yScaleRef.MaxValue)
                    {
                        newYScaleRef = m_yScaleRef.MaxValue;
                    }
                    // The clamped reference is stored without an equality check.
                    m_yScaleRef.Value = newYScaleRef;
                }
            }

        }

    }

    /// <summary>
    /// Dependency info for the general reference parameter, naming the position, auto-scaling and
    /// general division types to its base. With auto-scaling on, Adjust recomputes the reference
    /// from whatever division is already set, without touching the division.
    /// </summary>
    public class YScaleRefDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_yScaleRef;
        private readonly IEnumParameter m_yScaleRefPos;
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yAutoScaling;
        private readonly SAListParameter<double> m_traceVector;

        /// <summary>
        /// Argument order differs from the division classes: reference comes first, then division,
        /// position, switch and trace.
        /// </summary>
        public YScaleRefDepInfo(IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, SAListParameter<double> traceVector)
            : base(yScaleRef, typeof(YScaleRefPosDepInfo), typeof(YAutoScalingDepInfo), typeof(YScaleDivDepInfo))
        {
            m_yScaleRef = yScaleRef;
            m_yScaleRefPos = yScaleRefPos;
            m_yAutoScaling = yAutoScaling;
            m_yScaleDiv = yScaleDiv;
            m_traceVector = traceVector;
        }

        /// <summary>
        /// Turns the general switch off before the base handles the first change, so a directly set
        /// reference is kept.
        /// </summary>
        public override void FirstChange()
        {
            if (m_yAutoScaling.Value == true)
            {
                m_yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            // With no instigator, the reference is left as is.
            if (this._dependencyResolver.Instigator == null)
                return;

            if (m_yAutoScaling.Value == true)
            {
                // Unlike the division classes, no need-check runs first: the reference is
                // recomputed on every Adjust while auto-scaling is on.
                double newYScaleRef = YAutoScalingUtilities.CalculateRefValue(m_yScaleDiv.Value, m_yScaleRefPos, m_traceVector);
                // Clamped to the reference's own limits; with a MaxValue of 100, a computed 120 is
                // stored as 100.
                if (newYScaleRef < m_yScaleRef.MinValue)
                {
                    newYScaleRef = m_yScaleRef.MinValue;
                }
                else if (newYScaleRef > m_yScaleRef.MaxValue)
                {
                    newYScaleRef = m_yScaleRef.MaxValue;
                }
                // Written every time, even when equal to the current reference.
                m_yScaleRef.Value = newYScaleRef;
            }
        }
    }
    #endregion
}
