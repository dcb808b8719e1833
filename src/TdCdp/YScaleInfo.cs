/*
 * Automatic vertical scaling for trace displays: when auto-scaling is on and the dependency
 * resolver has an instigator, each class derives a scale-per-division or a reference level from
 * the trace values and writes it back, clamped to the parameter's limits. The division classes
 * compute the trace range with YAutoScalingUtilities, may change the division, and only go on to
 * the reference level when the division is left as it is. The reference classes recompute the
 * reference from the current division and the trace on every qualifying call. In every class,
 * FirstChange turns auto-scaling off before the base step runs. Apart from the few differences
 * noted at each class, the logic is the same in all of them.
 */
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TdCdp
{
    /// <summary>
    /// Adjusts the scale-division parameter, and through it the reference level, from the trace
    /// when auto-scaling is on. It uses the Cdp-specific check and calculation helpers of
    /// YAutoScalingUtilities.
    /// </summary>
    public class YScaleDivCdpDepInfo : DataObjDepInfo
    {
        private readonly IRelativeAmplitudeParameter _yScaleDiv;
        private readonly IDoubleParameter _yScaleRef;
        private readonly IBooleanParameter _yAutoScaling;
        private readonly IEnumParameter _yScaleRefPos;
        /// <summary>
        /// Trace values from which the range, minimum, maximum and reference level are calculated.
        /// Adjust reads it on each run, so it must hold the current trace when Adjust is called.
        /// </summary>
        private readonly SAListParameter<double> _traceVector;

        /// <summary>
        /// Passes yScaleDiv to the base together with the types YAutoScalingCdpDepInfo and
        /// YTraceUpdatedDepInfo, and keeps the other parameters for Adjust.
        /// </summary>
        public YScaleDivCdpDepInfo(IRelativeAmplitudeParameter yScaleDiv, IDoubleParameter yScaleRef,
            IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, IBooleanParameter isNormalize,
            SAListParameter<double> traceVector)
            : base(yScaleDiv, typeof(YAutoScalingCdpDepInfo), typeof(YTraceUpdatedDepInfo))
        {
            _yScaleDiv = yScaleDiv;
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _traceVector = traceVector;
        }

        /// <summary>
        /// Turns auto-scaling off before the base first-change step runs. The flag is only written
        /// when it is true, so a false flag is left untouched.
        /// </summary>
        public override void FirstChange()
        {
            if (_yAutoScaling.Value)
                _yAutoScaling.Value = false;

            base.FirstChange();
        }

        // YScaleDiv handling
        public override void Adjust()
        {
            // With no instigator recorded by the resolver, nothing is recalculated and both the
            // division and the reference keep their values.
            if (_dependencyResolver.Instigator == null)
                return;

            // Both adjustment steps below run only when auto-scaling is on. With it off, Adjust
            // changes nothing.
            if (_yAutoScaling.Value)
            {
                double minValue;
                double maxValue;
                // Returns the trace range and also fills minValue and maxValue. The reference
                // check further down uses these two, so the call must come before both steps.
                var range = YAutoScalingUtilities.CalculateRange(_traceVector, _yScaleRefPos, out minValue, out maxValue);

                // The resolver, the new range and the current division decide whether the division
                // is recalculated. When this check is false, control goes straight to the
                // reference step.
                if (YAutoScalingUtilities.CheckCdpIfAdjustNeeded(_dependencyResolver, range, _yScaleDiv.Value))
                {
                    //scaleDiv
                    var scaleDiv = YAutoScalingUtilities.CalculateCdpScaleDiv(range);
                    // Clamps the calculated division into the parameter's limits. For example, a
                    // calculated 0.05 with MinValue 0.1 becomes 0.1, and a value above MaxValue
                    // becomes MaxValue.
                    if (scaleDiv < _yScaleDiv.MinValue)
                        scaleDiv = _yScaleDiv.MinValue;
                    else if (scaleDiv > _yScaleDiv.MaxValue)
                        scaleDiv = _yScaleDiv.MaxValue;
                    // A changed division is written and Adjust returns at once, so the reference
                    // step is skipped in this call. The reference is adjusted only when the
                    // clamped division equals the current one or no division change was needed.
                    // Example: if the clamped value is 0.1 and Value is already 0.1, nothing is
                    // written and the reference check runs.
                    if (_yScaleDiv.Value != scaleDiv)
                    {
                        _yScaleDiv.Value = scaleDiv;
                        return;
                    }
                }

                // yScaleRef
                if (YAutoScalingUtilities.CheckCdpIfRefAdjustNeeded(_dependencyResolver, minValue, maxValue,
                                                             _yScaleDiv.Value, _yScaleRef.Value, (YRefPosition)_yScaleRefPos.Value))
                {
                    // The reference level is calculated from the current division, the reference
                    // position and the trace. It is then clamped like the division: a result below
                    // MinValue becomes MinValue, and one above MaxValue becomes MaxValue.
                    var refValue = YAutoScalingUtilities.CalculateCdpRefValue(_yScaleDiv.Value, _yScaleRefPos,
                                                               _traceVector);
                    if (refValue < _yScaleRef.MinValue)
                        refValue = _yScaleRef.MinValue;
                    else if (refValue > _yScaleRef.MaxValue)
                        refValue = _yScaleRef.MaxValue;

                    // The clamped reference is written unconditionally, even when it equals the
                    // current value.
                    _yScaleRef.Value = refValue;
                }
            }
        }
    }

    /// <summary>
    /// Follows the same steps as YScaleDivCdpDepInfo with the same Cdp helpers. The only difference
    /// is that it passes YAutoScalingCdp2DepInfo to the base.
    /// </summary>
    public class YScaleDivCdp2DepInfo : DataObjDepInfo
    {
        private readonly IRelativeAmplitudeParameter _yScaleDiv;
        private readonly IDoubleParameter _yScaleRef;
        private readonly IBooleanParameter _yAutoScaling;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly SAListParameter<double> _traceVector;

        /// <summary>
        /// Stores the same parameters as the first class. The base receives YAutoScalingCdp2DepInfo
        /// and YTraceUpdatedDepInfo.
        /// </summary>
        public YScaleDivCdp2DepInfo(IRelativeAmplitudeParameter yScaleDiv, IDoubleParameter yScaleRef,
            IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, IBooleanParameter isNormalize,
            SAListParameter<double> traceVector)
            : base(yScaleDiv, typeof(YAutoScalingCdp2DepInfo), typeof(YTraceUpdatedDepInfo))
        {
            _yScaleDiv = yScaleDiv;
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _traceVector = traceVector;
        }

        /// <summary>
        /// Clears auto-scaling if set, then runs the base first-change step.
        /// </summary>
        public override void FirstChange()
        {
            if (_yAutoScaling.Value)
                _yAutoScaling.Value = false;

            base.FirstChange();
        }

        // YScaleDiv handling
        public override void Adjust()
        {
            // No instigator means no recalculation.
            if (_dependencyResolver.Instigator == null)
                return;

            if (_yAutoScaling.Value)
            {
                double minValue;
                double maxValue;
                // Range, minimum and maximum come from the trace and the reference position. The
                // minimum and maximum are kept for the reference check.
                var range = YAutoScalingUtilities.CalculateRange(_traceVector, _yScaleRefPos, out minValue, out maxValue);

                if (YAutoScalingUtilities.CheckCdpIfAdjustNeeded(_dependencyResolver, range, _yScaleDiv.Value))
                {
                    //scaleDiv
                    var scaleDiv = YAutoScalingUtilities.CalculateCdpScaleDiv(range);
                    // Clamps to the division limits, so a result above MaxValue is stored as
                    // MaxValue.
                    if (scaleDiv < _yScaleDiv.MinValue)
                        scaleDiv = _yScaleDiv.MinValue;
                    else if (scaleDiv > _yScaleDiv.MaxValue)
                        scaleDiv = _yScaleDiv.MaxValue;
                    // Writing a new division ends this call before the reference step.
                    if (_yScaleDiv.Value != scaleDiv)
                    {
                        _yScaleDiv.Value = scaleDiv;
                        return;
                    }
                }

                // yScaleRef
                if (YAutoScalingUtilities.CheckCdpIfRefAdjustNeeded(_dependencyResolver, minValue, maxValue,
                                                             _yScaleDiv.Value, _yScaleRef.Value, (YRefPosition)_yScaleRefPos.Value))
                {
                    // The reference is recalculated with the division in place after the step
                    // above, clamped to the reference limits, and then written.
                    var refValue = YAutoScalingUtilities.CalculateCdpRefValue(_yScaleDiv.Value, _yScaleRefPos,
                                                               _traceVector);
                    if (refValue < _yScaleRef.MinValue)
                        refValue = _yScaleRef.MinValue;
                    else if (refValue > _yScaleRef.MaxValue)
                        refValue = _yScaleRef.MaxValue;

                    _yScaleRef.Value = refValue;
                }
            }
        }
    }

    /// <summary>
    /// Same steps as YScaleDivCdpDepInfo with the Cdp helpers, linked through
    /// YAutoScalingCdp3DepInfo.
    /// </summary>
    public class YScaleDivCdp3DepInfo : DataObjDepInfo
    {
        private readonly IRelativeAmplitudeParameter _yScaleDiv;
        private readonly IDoubleParameter _yScaleRef;
        private readonly IBooleanParameter _yAutoScaling;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly SAListParameter<double> _traceVector;

        /// <summary>
        /// Passes yScaleDiv with YAutoScalingCdp3DepInfo and YTraceUpdatedDepInfo to the base.
        /// </summary>
        public YScaleDivCdp3DepInfo(IRelativeAmplitudeParameter yScaleDiv, IDoubleParameter yScaleRef,
            IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, IBooleanParameter isNormalize,
            SAListParameter<double> traceVector)
            : base(yScaleDiv, typeof(YAutoScalingCdp3DepInfo), typeof(YTraceUpdatedDepInfo))
        {
            _yScaleDiv = yScaleDiv;
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _traceVector = traceVector;
        }

        /// <summary>
        /// Auto-scaling is cleared only when it is on, then the base step runs.
        /// </summary>
        public override void FirstChange()
        {
            if (_yAutoScaling.Value)
                _yAutoScaling.Value = false;

            base.FirstChange();
        }

        // YScaleDiv handling
        public override void Adjust()
        {
            // Stops when the resolver has no instigator.
            if (_dependencyResolver.Instigator == null)
                return;

            if (_yAutoScaling.Value)
            {
                double minValue;
                double maxValue;
                // Computes the range plus the minimum and maximum used later by the reference
                // check.
                var range = YAutoScalingUtilities.CalculateRange(_traceVector, _yScaleRefPos, out minValue, out maxValue);

                if (YAutoScalingUtilities.CheckCdpIfAdjustNeeded(_dependencyResolver, range, _yScaleDiv.Value))
                {
                    //scaleDiv
                    var scaleDiv = YAutoScalingUtilities.CalculateCdpScaleDiv(range);
                    // Keeps the division within MinValue and MaxValue.
                    if (scaleDiv < _yScaleDiv.MinValue)
                        scaleDiv = _yScaleDiv.MinValue;
                    else if (scaleDiv > _yScaleDiv.MaxValue)
                        scaleDiv = _yScaleDiv.MaxValue;
                    // Returns right after writing a changed division, so only one of the two
                    // parameters changes per call.
                    if (_yScaleDiv.Value != scaleDiv)
                    {
                        _yScaleDiv.Value = scaleDiv;
                        return;
                    }
                }

                // yScaleRef
                if (YAutoScalingUtilities.CheckCdpIfRefAdjustNeeded(_dependencyResolver, minValue, maxValue,
                                                             _yScaleDiv.Value, _yScaleRef.Value, (YRefPosition)_yScaleRefPos.Value))
                {
                    // The reference is calculated from the current division and the trace, then
                    // clamped into the reference limits.
                    var refValue = YAutoScalingUtilities.CalculateCdpRefValue(_yScaleDiv.Value, _yScaleRefPos,
                                                               _traceVector);
                    if (refValue < _yScaleRef.MinValue)
                        refValue = _yScaleRef.MinValue;
                    else if (refValue > _yScaleRef.MaxValue)
                        refValue = _yScaleRef.MaxValue;

                    _yScaleRef.Value = refValue;
                }
            }
        }
    }
}


namespace BriroDor.Measurements.TdCdp
{


    /// <summary>
    /// Same flow as the Cdp classes, but it uses the general helpers CheckIfAdjustNeeded,
    /// CalculateScaleDiv, CheckIfRefAdjustNeeded and CalculateRefValue instead of their Cdp
    /// versions. Its base link is YAutoScalingCdeDepInfo.
    /// </summary>
    public class YScaleDivCdeDepInfo : DataObjDepInfo
    {
        private readonly IRelativeAmplitudeParameter _yScaleDiv;
        private readonly IDoubleParameter _yScaleRef;
        private readonly IBooleanParameter _yAutoScaling;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly SAListParameter<double> _traceVector;

        /// <summary>
        /// Passes yScaleDiv with YAutoScalingCdeDepInfo and YTraceUpdatedDepInfo to the base, and
        /// keeps the other parameters for Adjust.
        /// </summary>
        public YScaleDivCdeDepInfo(IRelativeAmplitudeParameter yScaleDiv, IDoubleParameter yScaleRef,
            IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, IBooleanParameter isNormalize,
            SAListParameter<double> traceVector)
            : base(yScaleDiv, typeof(YAutoScalingCdeDepInfo), typeof(YTraceUpdatedDepInfo))
        {
            _yScaleDiv = yScaleDiv;
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _traceVector = traceVector;
        }

        /// <summary>
        /// Turns auto-scaling off if it is on, then runs the base step.
        /// </summary>
        public override void FirstChange()
        {
            if (_yAutoScaling.Value)
                _yAutoScaling.Value = false;

            base.FirstChange();
        }

        // YScaleDiv handling
        public override void Adjust()
        {
            // Adjust does nothing unless the resolver reports an instigator.
            if (_dependencyResolver.Instigator == null)
                return;

            if (_yAutoScaling.Value)
            {
                double minValue;
                double maxValue;
                // minValue and maxValue from this call feed the reference check below.
                var range = YAutoScalingUtilities.CalculateRange(_traceVector, _yScaleRefPos, out minValue, out maxValue);

                // Uses the general check, not the Cdp one, to decide whether the division must
                // change.
                if (YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, _yScaleDiv.Value))
                {
                    //scaleDiv
                    var scaleDiv = YAutoScalingUtilities.CalculateScaleDiv(range);
                    // Clamps the calculated division, for example a result below MinValue is
                    // raised to MinValue.
                    if (scaleDiv < _yScaleDiv.MinValue)
                        scaleDiv = _yScaleDiv.MinValue;
                    else if (scaleDiv > _yScaleDiv.MaxValue)
                        scaleDiv = _yScaleDiv.MaxValue;
                    // A changed division is stored and Adjust returns without touching the
                    // reference.
                    if (_yScaleDiv.Value != scaleDiv)
                    {
                        _yScaleDiv.Value = scaleDiv;
                        return;
                    }
                }

                // yScaleRef
                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(_dependencyResolver, minValue, maxValue,
                                                             _yScaleDiv.Value, _yScaleRef.Value, (YRefPosition)_yScaleRefPos.Value))
                {
                    // The general calculation gives the reference from the current division, the
                    // position and the trace. It is clamped to MinValue and MaxValue before the
                    // write below.
                    var refValue = YAutoScalingUtilities.CalculateRefValue(_yScaleDiv.Value, _yScaleRefPos,
                                                               _traceVector);
                    if (refValue < _yScaleRef.MinValue)
                        refValue = _yScaleRef.MinValue;
                    else if (refValue > _yScaleRef.MaxValue)
                        refValue = _yScaleRef.MaxValue;

                    _yScaleRef.Value = refValue;
                }
            }
        }
    }
}


namespace BriroDor.Measurements.TdCdp
{
    /// <summary>
    /// Uses the general helpers like YScaleDivCdeDepInfo, with YAutoScalingCdspDepInfo as its base
    /// link. Its constructor takes no normalize flag.
    /// </summary>
    public class YScaleDivCdspDepInfo : DataObjDepInfo
    {
        private readonly IRelativeAmplitudeParameter _yScaleDiv;
        private readonly IDoubleParameter _yScaleRef;
        private readonly IBooleanParameter _yAutoScaling;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly SAListParameter<double> _traceVector;

        /// <summary>
        /// Takes five arguments instead of six. It passes yScaleDiv with YAutoScalingCdspDepInfo
        /// and YTraceUpdatedDepInfo to the base.
        /// </summary>
        public YScaleDivCdspDepInfo(IRelativeAmplitudeParameter yScaleDiv, IDoubleParameter yScaleRef,
            IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling,
            SAListParameter<double> traceVector)
            : base(yScaleDiv, typeof(YAutoScalingCdspDepInfo), typeof(YTraceUpdatedDepInfo))
        {
            _yScaleDiv = yScaleDiv;
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _traceVector = traceVector;
        }

        /// <summary>
        /// Clears auto-scaling if set before the base first-change step.
        /// </summary>
        public override void FirstChange()
        {
            if (_yAutoScaling.Value)
                _yAutoScaling.Value = false;

            base.FirstChange();
        }

        // YScaleDiv handling
        public override void Adjust()
        {
            // No instigator, no adjustment.
            if (_dependencyResolver.Instigator == null)
                return;

            if (_yAutoScaling.Value)
            {
                double minValue;
                double maxValue;
                // Range, minimum and maximum are taken from the trace for the two checks below.
                var range = YAutoScalingUtilities.CalculateRange(_traceVector, _yScaleRefPos, out minValue, out maxValue);

                // The general check decides whether the division needs recalculating.
                if (YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, _yScaleDiv.Value))
                {
                    //scaleDiv
                    var scaleDiv = YAutoScalingUtilities.CalculateScaleDiv(range);
                    // Limits the new division to the parameter's range.
                    if (scaleDiv < _yScaleDiv.MinValue)
                        scaleDiv = _yScaleDiv.MinValue;
                    else if (scaleDiv > _yScaleDiv.MaxValue)
                        scaleDiv = _yScaleDiv.MaxValue;
                    // A different division is written and ends this call. An equal one falls
                    // through to the reference step.
                    if (_yScaleDiv.Value != scaleDiv)
                    {
                        _yScaleDiv.Value = scaleDiv;
                        return;
                    }
                }

                // yScaleRef
                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(_dependencyResolver, minValue, maxValue,
                                                             _yScaleDiv.Value, _yScaleRef.Value, (YRefPosition)_yScaleRefPos.Value))
                {
                    // Calculates, clamps and then writes the reference level.
                    var refValue = YAutoScalingUtilities.CalculateRefValue(_yScaleDiv.Value, _yScaleRefPos,
                                                               _traceVector);
                    if (refValue < _yScaleRef.MinValue)
                        refValue = _yScaleRef.MinValue;
                    else if (refValue > _yScaleRef.MaxValue)
                        refValue = _yScaleRef.MaxValue;

                    _yScaleRef.Value = refValue;
                }
            }
        }
    }

    /// <summary>
    /// Same as YScaleDivCdspDepInfo except that it passes YAutoScalingCdsp2DepInfo to the base.
    /// </summary>
    public class YScaleDivCdsp2DepInfo : DataObjDepInfo
    {
        private readonly IRelativeAmplitudeParameter _yScaleDiv;
        private readonly IDoubleParameter _yScaleRef;
        private readonly IBooleanParameter _yAutoScaling;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly SAListParameter<double> _traceVector;

        /// <summary>
        /// Passes yScaleDiv with YAutoScalingCdsp2DepInfo and YTraceUpdatedDepInfo to the base.
        /// </summary>
        public YScaleDivCdsp2DepInfo(IRelativeAmplitudeParameter yScaleDiv, IDoubleParameter yScaleRef,
            IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling,
            SAListParameter<double> traceVector)
            : base(yScaleDiv, typeof(YAutoScalingCdsp2DepInfo), typeof(YTraceUpdatedDepInfo))
        {
            _yScaleDiv = yScaleDiv;
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _traceVector = traceVector;
        }

        /// <summary>
        /// Auto-scaling is switched off first if it is on.
        /// </summary>
        public override void FirstChange()
        {
            if (_yAutoScaling.Value)
                _yAutoScaling.Value = false;

            base.FirstChange();
        }

        // YScaleDiv handling
        public override void Adjust()
        {
            // Returns when the resolver has no instigator.
            if (_dependencyResolver.Instigator == null)
                return;

            if (_yAutoScaling.Value)
            {
                double minValue;
                double maxValue;
                // The range, minimum and maximum drive both the division check and the reference
                // check.
                var range = YAutoScalingUtilities.CalculateRange(_traceVector, _yScaleRefPos, out minValue, out maxValue);

                if (YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, _yScaleDiv.Value))
                {
                    //scaleDiv
                    var scaleDiv = YAutoScalingUtilities.CalculateScaleDiv(range);
                    // Clamps into MinValue and MaxValue.
                    if (scaleDiv < _yScaleDiv.MinValue)
                        scaleDiv = _yScaleDiv.MinValue;
                    else if (scaleDiv > _yScaleDiv.MaxValue)
                        scaleDiv = _yScaleDiv.MaxValue;
                    // Writing a new division returns before the reference is considered.
                    if (_yScaleDiv.Value != scaleDiv)
                    {
                        _yScaleDiv.Value = scaleDiv;
                        return;
                    }
                }

                // yScaleRef
                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(_dependencyResolver, minValue, maxValue,
                                                             _yScaleDiv.Value, _yScaleRef.Value, (YRefPosition)_yScaleRefPos.Value))
                {
                    // The reference follows from the division now in place and is clamped before
                    // the write.
                    var refValue = YAutoScalingUtilities.CalculateRefValue(_yScaleDiv.Value, _yScaleRefPos,
                                                               _traceVector);
                    if (refValue < _yScaleRef.MinValue)
                        refValue = _yScaleRef.MinValue;
                    else if (refValue > _yScaleRef.MaxValue)
                        refValue = _yScaleRef.MaxValue;

                    _yScaleRef.Value = refValue;
                }
            }
        }
    }
}


namespace BriroDor.Measurements.TdCdp
{
    /// <summary>
    /// Recalculates only the reference level while auto-scaling is on. It asks no helper whether a
    /// change is needed, so every qualifying Adjust call rewrites the reference.
    /// </summary>
    public class YScaleRefDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _yScaleRef;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly IDoubleParameter _yScaleDiv;
        private readonly IBooleanParameter _yAutoScaling;
        private readonly SAListParameter<double> _traceVector;

        /// <summary>
        /// Passes yScaleRef to the base with three types: YScaleRefPosDepInfo, YAutoScalingDepInfo
        /// and YScaleDivDepInfo. Here yScaleDiv is a plain double parameter, and only its value is
        /// read.
        /// </summary>
        public YScaleRefDepInfo(IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv,
            IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling,
            SAListParameter<double> traceVector)
            : base(yScaleRef, typeof(YScaleRefPosDepInfo), typeof(YAutoScalingDepInfo), typeof(YScaleDivDepInfo))
        {
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _yScaleDiv = yScaleDiv;
            _traceVector = traceVector;
        }

        /// <summary>
        /// Turns auto-scaling off, if it is on, before the base first-change step.
        /// </summary>
        public override void FirstChange()
        {
            if (_yAutoScaling.Value)
                _yAutoScaling.Value = false;

            base.FirstChange();
        }

        /// <summary>
        /// Does nothing without an instigator or with auto-scaling off. Otherwise the reference is
        /// recalculated from the division and the trace.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            if (_yAutoScaling.Value)
            {
                // Uses the current division, the reference position and the trace. The result is
                // clamped, so for example a value above MaxValue is stored as MaxValue.
                var refValue = YAutoScalingUtilities.CalculateRefValue(_yScaleDiv.Value, _yScaleRefPos,
                                                               _traceVector);
                if (refValue < _yScaleRef.MinValue)
                    refValue = _yScaleRef.MinValue;
                else if (refValue > _yScaleRef.MaxValue)
                    refValue = _yScaleRef.MaxValue;

                // Written even if it equals the current value.
                _yScaleRef.Value = refValue;
            }
        }
    }

    /// <summary>
    /// Same reference recalculation as YScaleRefDepInfo, linked to the MagError position,
    /// auto-scaling and division types.
    /// </summary>
    public class YScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _yScaleRef;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly IDoubleParameter _yScaleDiv;
        private readonly IBooleanParameter _yAutoScaling;
        private readonly SAListParameter<double> _traceVector;

        /// <summary>
        /// Passes yScaleRef with YScaleRefPosMagErrorDepInfo, YAutoScalingMagErrorDepInfo and
        /// YScaleDivMagErrorDepInfo to the base.
        /// </summary>
        public YScaleRefMagErrorDepInfo(IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv,
            IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling,
            SAListParameter<double> traceVector)
            : base(yScaleRef, typeof(YScaleRefPosMagErrorDepInfo), typeof(YAutoScalingMagErrorDepInfo), typeof(YScaleDivMagErrorDepInfo))
        {
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _yScaleDiv = yScaleDiv;
            _traceVector = traceVector;
        }

        /// <summary>
        /// Clears auto-scaling if set, then calls the base step.
        /// </summary>
        public override void FirstChange()
        {
            if (_yAutoScaling.Value)
                _yAutoScaling.Value = false;

            base.FirstChange();
        }

        /// <summary>
        /// Acts only with an instigator present and auto-scaling on.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            if (_yAutoScaling.Value)
            {
                // The reference is calculated from the division value and the trace, then clamped
                // into the parameter limits.
                var refValue = YAutoScalingUtilities.CalculateRefValue(_yScaleDiv.Value, _yScaleRefPos,
                                                               _traceVector);
                if (refValue < _yScaleRef.MinValue)
                    refValue = _yScaleRef.MinValue;
                else if (refValue > _yScaleRef.MaxValue)
                    refValue = _yScaleRef.MaxValue;

                _yScaleRef.Value = refValue;
            }
        }
    }

    /// <summary>
    /// Same reference recalculation as YScaleRefDepInfo, linked to the PhaseError position,
    /// auto-scaling and division types.
    /// </summary>
    public class YScaleRefPhaseErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _yScaleRef;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly IDoubleParameter _yScaleDiv;
        private readonly IBooleanParameter _yAutoScaling;
        private readonly SAListParameter<double> _traceVector;

        /// <summary>
        /// Passes yScaleRef with YScaleRefPosPhaseErrorDepInfo, YAutoScalingPhaseErrorDepInfo and
        /// YScaleDivPhaseErrorDepInfo to the base.
        /// </summary>
        public YScaleRefPhaseErrorDepInfo(IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv,
            IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling,
            SAListParameter<double> traceVector)
            : base(yScaleRef, typeof(YScaleRefPosPhaseErrorDepInfo), typeof(YAutoScalingPhaseErrorDepInfo), typeof(YScaleDivPhaseErrorDepInfo))
        {
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _yScaleDiv = yScaleDiv;
            _traceVector = traceVector;
        }

        /// <summary>
        /// Auto-scaling is turned off when it is on, before the base step.
        /// </summary>
        public override void FirstChange()
        {
            if (_yAutoScaling.Value)
                _yAutoScaling.Value = false;

            base.FirstChange();
        }

        /// <summary>
        /// Returns early without an instigator. With auto-scaling off, nothing is written.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            if (_yAutoScaling.Value)
            {
                // Calculates the reference from the current division and the trace, and clamps it
                // between MinValue and MaxValue before writing.
                var refValue = YAutoScalingUtilities.CalculateRefValue(_yScaleDiv.Value, _yScaleRefPos,
                                                               _traceVector);
                if (refValue < _yScaleRef.MinValue)
                    refValue = _yScaleRef.MinValue;
                else if (refValue > _yScaleRef.MaxValue)
                    refValue = _yScaleRef.MaxValue;

                _yScaleRef.Value = refValue;
            }
        }
    }
}
