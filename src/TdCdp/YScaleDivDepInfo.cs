/*
 * Dependency classes for the Y-axis scale per division, one general class and one each for the
 * MagError, phase error and EVM views, recompute the division and the reference while Y
 * auto-scaling is on. Each watches the scale-division parameter and lists its view's auto-scaling
 * type plus the shared YTraceUpdatedDepInfo as dependency types. A change to the division turns
 * auto-scaling off in FirstChange. In Adjust, YAutoScalingUtilities derives a range and margins
 * from the trace and reference position. The division is corrected first, and the reference is
 * checked only when the division is left unchanged in that call. Both results are clamped to their
 * parameter's limits.
 */
using Common.DR;
using Keysight.SA.Data;
using System;
using BriroDor.Types;

namespace BriroDor.Measurements.TdCdp
{
    /// <summary>
    /// YScaleDiv Dep Info
    /// </summary>
    public class YScaleDivDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This is the watched parameter; Adjust both reads it and writes it.
        /// </summary>
        private readonly IDoubleParameter _yScaleDiv;
        /// <summary>
        /// Written only in calls where the division did not change.
        /// </summary>
        private readonly IDoubleParameter _yScaleRef;
        private readonly IBooleanParameter _yAutoScaling;
        /// <summary>
        /// Its value is cast to YRefPosition for the reference check; the parameter itself goes to
        /// the range and reference helpers.
        /// </summary>
        private readonly IEnumParameter _yScaleRefPos;
        /// <summary>
        /// The trace data from which the range, margins and reference value are derived.
        /// </summary>
        private readonly SAListParameter<double> _traceVector;

        /// <summary>
        /// No reference-position type appears in the list; the position reaches this class only as
        /// a constructor argument.
        /// </summary>
        public YScaleDivDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos,
            IBooleanParameter yAutoScaling, SAListParameter<double> traceVector)
            : base(yScaleDiv, new Type[] { typeof(YAutoScalingDepInfo), typeof(YTraceUpdatedDepInfo) })
        {
            _yScaleDiv = yScaleDiv;
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _traceVector = traceVector;
        }

        public override void FirstChange()
        {
            // Clearing auto-scaling before the base call leaves the flag false after a change to
            // the division; it is written only if it was on.
            if (_yAutoScaling.Value)
            {
                _yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            // With a null instigator, nothing is recomputed.
            if (_dependencyResolver.Instigator == null) return;
            // With auto-scaling off, Adjust leaves both the division and the reference as they
            // are.
            if (_yAutoScaling.Value)
            {
                double tracePositiveMargin, traceNegativeMargin;
                // CalculateRange returns the range and also fills the positive and negative
                // margins, which are used later only by the reference check.
                double range = YAutoScalingUtilities.CalculateRange(_traceVector, _yScaleRefPos, out tracePositiveMargin, out traceNegativeMargin);

                // The helper receives the resolver, the range and the current division, and
                // decides whether the division needs a new value.
                if (YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, _yScaleDiv.Value))
                {
                    double calculatedDivValue = YAutoScalingUtilities.CalculateScaleDiv(range);
                    // The value is clamped into [MinValue, MaxValue]; for example, a computed 0.05
                    // with MinValue 0.1 becomes 0.1. If the division is already 0.1, no write
                    // happens and control goes on to the reference check.
                    if (calculatedDivValue < _yScaleDiv.MinValue)
                        calculatedDivValue = _yScaleDiv.MinValue;
                    else if (calculatedDivValue > _yScaleDiv.MaxValue)
                        calculatedDivValue = _yScaleDiv.MaxValue;

                    // The equality test means a clamped result equal to the current value does not
                    // end the call early.
                    if (_yScaleDiv.Value != calculatedDivValue)
                    {
                        _yScaleDiv.Value = calculatedDivValue;
                        // Returning right after the write means the reference is not recomputed
                        // against the new division in this call.
                        return;
                    }
                }

                // When this runs, the division still holds the value it had on entry, because any
                // change returned above.
                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(_dependencyResolver,
                     tracePositiveMargin, traceNegativeMargin, _yScaleDiv.Value, _yScaleRef.Value, (YRefPosition)_yScaleRefPos.Value))
                {
                    // The new reference depends on the current division, the position and the
                    // trace, but not on the margins computed earlier.
                    double calculatedRefValue = YAutoScalingUtilities.CalculateRefValue(_yScaleDiv.Value, _yScaleRefPos, _traceVector);

                    // The reference is clamped to its own limits in the same way as the division.
                    if (calculatedRefValue < _yScaleRef.MinValue)
                        calculatedRefValue = _yScaleRef.MinValue;
                    else if (calculatedRefValue > _yScaleRef.MaxValue)
                        calculatedRefValue = _yScaleRef.MaxValue;

                    // Unlike the division, the reference is written without first checking for
                    // equality.
                    _yScaleRef.Value = calculatedRefValue;
                }
            }
        }
    }

    /// <summary>
    /// YScaleDiv Dep Info for the MagError meas
    /// </summary>
    public class YScaleDivMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _yScaleDiv;
        private readonly IDoubleParameter _yScaleRef;
        private readonly IBooleanParameter _yAutoScaling;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly SAListParameter<double> _traceVector;

        /// <summary>
        /// The logic is the same as YScaleDivDepInfo; only the auto-scaling type passed to the base
        /// is the MagError one.
        /// </summary>
        public YScaleDivMagErrorDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos,
            IBooleanParameter yAutoScaling, SAListParameter<double> traceVector)
            : base(yScaleDiv, new Type[] { typeof(YAutoScalingMagErrorDepInfo), typeof(YTraceUpdatedDepInfo) })
        {
            _yScaleDiv = yScaleDiv;
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _traceVector = traceVector;
        }

        /// <summary>
        /// Same rule: a change to the division turns auto-scaling off before the base handling.
        /// </summary>
        public override void FirstChange()
        {
            if (_yAutoScaling.Value)
            {
                _yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;
            if (_yAutoScaling.Value)
            {
                double tracePositiveMargin, traceNegativeMargin;
                // The range and margins come from this view's trace vector and reference position.
                double range = YAutoScalingUtilities.CalculateRange(_traceVector, _yScaleRefPos, out tracePositiveMargin, out traceNegativeMargin);

                if (YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, _yScaleDiv.Value))
                {
                    double calculatedDivValue = YAutoScalingUtilities.CalculateScaleDiv(range);
                    if (calculatedDivValue < _yScaleDiv.MinValue)
                        calculatedDivValue = _yScaleDiv.MinValue;
                    else if (calculatedDivValue > _yScaleDiv.MaxValue)
                        calculatedDivValue = _yScaleDiv.MaxValue;

                    // A clamped value equal to the current division falls through to the reference
                    // step.
                    if (_yScaleDiv.Value != calculatedDivValue)
                    {
                        _yScaleDiv.Value = calculatedDivValue;
                        return;
                    }
                }

                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(_dependencyResolver,
                     tracePositiveMargin, traceNegativeMargin, _yScaleDiv.Value, _yScaleRef.Value, (YRefPosition)_yScaleRefPos.Value))
                {
                    double calculatedRefValue = YAutoScalingUtilities.CalculateRefValue(_yScaleDiv.Value, _yScaleRefPos, _traceVector);

                    if (calculatedRefValue < _yScaleRef.MinValue)
                        calculatedRefValue = _yScaleRef.MinValue;
                    else if (calculatedRefValue > _yScaleRef.MaxValue)
                        calculatedRefValue = _yScaleRef.MaxValue;

                    _yScaleRef.Value = calculatedRefValue;
                }
            }
        }
    }

    /// <summary>
    /// YScaleDiv Dep Info for the phase error meas
    /// </summary>
    public class YScaleDivPhaseErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _yScaleDiv;
        private readonly IDoubleParameter _yScaleRef;
        private readonly IBooleanParameter _yAutoScaling;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly SAListParameter<double> _traceVector;

        /// <summary>
        /// The logic is the same as YScaleDivDepInfo, with the phase error view's auto-scaling
        /// type.
        /// </summary>
        public YScaleDivPhaseErrorDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos,
            IBooleanParameter yAutoScaling, SAListParameter<double> traceVector)
            : base(yScaleDiv, new Type[] { typeof(YAutoScalingPhaseErrorDepInfo), typeof(YTraceUpdatedDepInfo) })
        {
            _yScaleDiv = yScaleDiv;
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _traceVector = traceVector;
        }

        public override void FirstChange()
        {
            if (_yAutoScaling.Value)
            {
                _yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            // A null instigator ends the call before any auto-scaling work.
            if (_dependencyResolver.Instigator == null) return;
            if (_yAutoScaling.Value)
            {
                double tracePositiveMargin, traceNegativeMargin;
                double range = YAutoScalingUtilities.CalculateRange(_traceVector, _yScaleRefPos, out tracePositiveMargin, out traceNegativeMargin);

                if (YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, _yScaleDiv.Value))
                {
                    double calculatedDivValue = YAutoScalingUtilities.CalculateScaleDiv(range);
                    if (calculatedDivValue < _yScaleDiv.MinValue)
                        calculatedDivValue = _yScaleDiv.MinValue;
                    else if (calculatedDivValue > _yScaleDiv.MaxValue)
                        calculatedDivValue = _yScaleDiv.MaxValue;

                    if (_yScaleDiv.Value != calculatedDivValue)
                    {
                        _yScaleDiv.Value = calculatedDivValue;
                        // Ends the call so the division and reference are never both changed in
                        // one Adjust.
                        return;
                    }
                }

                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(_dependencyResolver,
                     tracePositiveMargin, traceNegativeMargin, _yScaleDiv.Value, _yScaleRef.Value, (YRefPosition)_yScaleRefPos.Value))
                {
                    double calculatedRefValue = YAutoScalingUtilities.CalculateRefValue(_yScaleDiv.Value, _yScaleRefPos, _traceVector);

                    if (calculatedRefValue < _yScaleRef.MinValue)
                        calculatedRefValue = _yScaleRef.MinValue;
                    else if (calculatedRefValue > _yScaleRef.MaxValue)
                        calculatedRefValue = _yScaleRef.MaxValue;

                    _yScaleRef.Value = calculatedRefValue;
                }
            }
        }
    }

    /// <summary>
    /// YScaleDiv Dep Info for the Evm meas
    /// </summary>
    public class YScaleDivEvmDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _yScaleDiv;
        private readonly IDoubleParameter _yScaleRef;
        private readonly IBooleanParameter _yAutoScaling;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly SAListParameter<double> _traceVector;

        /// <summary>
        /// The logic is the same as YScaleDivDepInfo, with the EVM view's auto-scaling type.
        /// </summary>
        public YScaleDivEvmDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos,
            IBooleanParameter yAutoScaling, SAListParameter<double> traceVector)
            : base(yScaleDiv, new Type[] { typeof(YAutoScalingEvmDepInfo), typeof(YTraceUpdatedDepInfo) })
        {
            _yScaleDiv = yScaleDiv;
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _traceVector = traceVector;
        }

        public override void FirstChange()
        {
            if (_yAutoScaling.Value)
            {
                _yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        /// <summary>
        /// The order is instigator guard, auto-scaling check, division step, then the reference
        /// step only if the division was unchanged.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;
            if (_yAutoScaling.Value)
            {
                double tracePositiveMargin, traceNegativeMargin;
                double range = YAutoScalingUtilities.CalculateRange(_traceVector, _yScaleRefPos, out tracePositiveMargin, out traceNegativeMargin);

                if (YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, _yScaleDiv.Value))
                {
                    double calculatedDivValue = YAutoScalingUtilities.CalculateScaleDiv(range);
                    if (calculatedDivValue < _yScaleDiv.MinValue)
                        calculatedDivValue = _yScaleDiv.MinValue;
                    else if (calculatedDivValue > _yScaleDiv.MaxValue)
                        calculatedDivValue = _yScaleDiv.MaxValue;

                    if (_yScaleDiv.Value != calculatedDivValue)
                    {
                        _yScaleDiv.Value = calculatedDivValue;
                        return;
                    }
                }

                // The cast assumes the position parameter's value maps onto YRefPosition, as in
                // the other classes.
                if (YAutoScalingUtilities.CheckIfRefAdjustNeeded(_dependencyResolver,
                     tracePositiveMargin, traceNegativeMargin, _yScaleDiv.Value, _yScaleRef.Value, (YRefPosition)_yScaleRefPos.Value))
                {
                    double calculatedRefValue = YAutoScalingUtilities.CalculateRefValue(_yScaleDiv.Value, _yScaleRefPos, _traceVector);

                    if (calculatedRefValue < _yScaleRef.MinValue)
                        calculatedRefValue = _yScaleRef.MinValue;
                    else if (calculatedRefValue > _yScaleRef.MaxValue)
                        calculatedRefValue = _yScaleRef.MaxValue;

                    // The value is written after clamping; nothing follows in this method.
                    _yScaleRef.Value = calculatedRefValue;
                }
            }
        }
    }
}
