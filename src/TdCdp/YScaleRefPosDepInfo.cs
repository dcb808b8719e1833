/*
 * Keeps a trace's Y-axis reference level in step with autoscaling, scale per division and
 * reference position, and for some views with a normalize flag. Each reference class wraps the
 * reference parameter and passes its base the dependency types it is tied to. A direct edit of the
 * reference goes through FirstChange, which switches autoscaling off. When a dependency triggers
 * Adjust while autoscaling is on, a new reference is computed from the trace vector and clamped to
 * the parameter's limits. The Cdp, Cdp2, Cdp3 and Cde classes also switch the reference's unit
 * suffix between dB and dBm. The position, normalize and trace-updated classes are thin wrappers
 * with no logic of their own.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TdCdp
{
    /// <summary>
    /// Reference level for the EVM trace; the base receives the reference parameter plus the EVM
    /// position, autoscaling and division dependency types.
    /// </summary>
    public class YScaleRefEvmDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _yScaleRef;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly IDoubleParameter _yScaleDiv;
        private readonly IBooleanParameter _yAutoScaling;
        /// <summary>
        /// Trace data the autoscaled reference is derived from; it is only read, inside Adjust.
        /// </summary>
        private readonly SAListParameter<double> _traceVector;
        /// <summary>
        /// The argument order (reference, division, position, autoscaling, trace) differs from the
        /// field order, so callers must pass division before position.
        /// </summary>
        public YScaleRefEvmDepInfo(IDoubleParameter yScaleRef, IDoubleParameter yScaleDiv, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, SAListParameter<double> traceVector)
            : base(yScaleRef, typeof(YScaleRefPosEvmDepInfo), typeof(YAutoScalingEvmDepInfo), typeof(YScaleDivEvmDepInfo))
        {
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _yScaleDiv = yScaleDiv;
            _traceVector = traceVector;
        }

        /// <summary>
        /// Turning autoscaling off before the base call means a later Adjust skips recomputation,
        /// so the value just entered is what stays.
        /// </summary>
        public override void FirstChange()
        {
            // changing ref value while autoscaling == true should make it false and preserve the original ref
            if(_yAutoScaling.Value)
            {
                _yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            // With no instigating dependency there is nothing to react to, so the current
            // reference is left untouched.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            // With autoscaling off, dependency changes never alter the reference; the user's value
            // stands.
            if(_yAutoScaling.Value)
            {
                // The position is passed as the parameter object, not its current value, together
                // with the division size and the whole trace vector.
                var value = YAutoScalingUtilities.CalculateRefValue(_yScaleDiv.Value, _yScaleRefPos, _traceVector);
                // Clamp to the parameter's own limits. For example, with limits of -100 and 20, a
                // computed 35 becomes 20 and -150 becomes -100, while 5 passes unchanged.
                if (value < _yScaleRef.MinValue)
                {
                    value = _yScaleRef.MinValue;
                }
                else if (value > _yScaleRef.MaxValue)
                {
                    value = _yScaleRef.MaxValue;
                }
                _yScaleRef.Value = value;
            }
        }
    }

    /// <summary>
    /// Reference level for the CDP view; unlike the EVM class it also depends on NormalizeDepInfo,
    /// and its division parameter is a relative amplitude.
    /// </summary>
    public class YScaleRefCdpDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _yScaleRef;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly IRelativeAmplitudeParameter _yScaleDiv;
        private readonly IBooleanParameter _yAutoScaling;
        /// <summary>
        /// Picks the reference's display suffix: "dB" when true, "dBm" when false.
        /// </summary>
        private readonly IBooleanParameter _normalize;
        private readonly SAListParameter<double> _traceVector;
        /// <summary>
        /// Argument order is reference, division, position, autoscaling, normalize, trace; the
        /// normalize flag is stored as _normalize.
        /// </summary>
        public YScaleRefCdpDepInfo(IDoubleParameter yScaleRef, IRelativeAmplitudeParameter yScaleDiv, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, IBooleanParameter isNormalize, SAListParameter<double> traceVector)
            : base(yScaleRef, typeof(YScaleRefPosCdpDepInfo), typeof(YAutoScalingCdpDepInfo), typeof(NormalizeDepInfo), typeof(YScaleDivCdpDepInfo))
        {
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _yScaleDiv = yScaleDiv;
            _normalize = isNormalize;
            _traceVector = traceVector;
        }

        public override void FirstChange()
        {
            // changing ref value while autoscaling == true should make it false and preserve the original ref
            if (_yAutoScaling.Value)
            {
                _yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {

            // Even without an instigator the suffix is refreshed from the normalize flag, so the
            // unit shown always matches the current normalize state before returning.
            if (_dependencyResolver.Instigator == null)
            {
                if (_normalize.Value)
                {
                    _yScaleRef.FormattedValueSuffix = "dB";
                }
                else
                {
                    _yScaleRef.FormattedValueSuffix = "dBm";
                }
                return;
            }
            else if(_dependencyResolver.Instigator.Name == typeof(NormalizeDepInfo).Name)
            {
                if (_normalize.Value)
                {
                    _yScaleRef.FormattedValueSuffix = "dB";
                }
                else
                {
                    _yScaleRef.FormattedValueSuffix = "dBm";
                }
                return;
            }

            // Reached only when some other dependency (position, autoscaling, division) instigated
            // the pass.
            if (_yAutoScaling.Value)
            {
                // The CDP classes use CalculateCdpRefValue, whereas the EVM, Cde and Cdsp classes
                // call CalculateRefValue.
                var value = YAutoScalingUtilities.CalculateCdpRefValue(_yScaleDiv.Value, _yScaleRefPos, _traceVector);

                // Same clamp as above: out-of-range results are pinned to MinValue or MaxValue,
                // and only one bound can apply.
                if (value < _yScaleRef.MinValue)
                {
                    value = _yScaleRef.MinValue;
                }
                else if (value > _yScaleRef.MaxValue)
                {
                    value = _yScaleRef.MaxValue;
                }
                _yScaleRef.Value = value;
            }
        }
    }

    /// <summary>
    /// Same behaviour as the CDP class, but tied to the Cdp2 position, autoscaling and division
    /// types; NormalizeDepInfo is shared by every normalize-aware class here.
    /// </summary>
    public class YScaleRefCdp2DepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _yScaleRef;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly IRelativeAmplitudeParameter _yScaleDiv;
        private readonly IBooleanParameter _yAutoScaling;
        private readonly IBooleanParameter _normalize;
        private readonly SAListParameter<double> _traceVector;
        public YScaleRefCdp2DepInfo(IDoubleParameter yScaleRef, IRelativeAmplitudeParameter yScaleDiv, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, IBooleanParameter isNormalize, SAListParameter<double> traceVector)
            : base(yScaleRef, typeof(YScaleRefPosCdp2DepInfo), typeof(YAutoScalingCdp2DepInfo), typeof(NormalizeDepInfo), typeof(YScaleDivCdp2DepInfo))
        {
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _yScaleDiv = yScaleDiv;
            _normalize = isNormalize;
            _traceVector = traceVector;
        }

        /// <summary>
        /// Clears autoscaling first so the Adjust that follows leaves the entered reference alone.
        /// </summary>
        public override void FirstChange()
        {
            // changing ref value while autoscaling == true should make it false and preserve the original ref
            if (_yAutoScaling.Value)
            {
                _yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {

            // No instigator: only the unit suffix is synced to the normalize flag.
            if (_dependencyResolver.Instigator == null)
            {
                if (_normalize.Value)
                {
                    _yScaleRef.FormattedValueSuffix = "dB";
                }
                else
                {
                    _yScaleRef.FormattedValueSuffix = "dBm";
                }
                return;
            }
            else if (_dependencyResolver.Instigator.Name == typeof(NormalizeDepInfo).Name)
            {
                if (_normalize.Value)
                {
                    _yScaleRef.FormattedValueSuffix = "dB";
                }
                else
                {
                    _yScaleRef.FormattedValueSuffix = "dBm";
                }
                return;
            }

            if (_yAutoScaling.Value)
            {
                // Autoscaled reference from the CDP formula, then clamped to the parameter limits
                // before being written.
                var value = YAutoScalingUtilities.CalculateCdpRefValue(_yScaleDiv.Value, _yScaleRefPos, _traceVector);
                if (value < _yScaleRef.MinValue)
                {
                    value = _yScaleRef.MinValue;
                }
                else if (value > _yScaleRef.MaxValue)
                {
                    value = _yScaleRef.MaxValue;
                }
                _yScaleRef.Value = value;
            }
        }
    }

    /// <summary>
    /// Third CDP variant, identical in logic and tied to the Cdp3 dependency types.
    /// </summary>
    public class YScaleRefCdp3DepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _yScaleRef;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly IRelativeAmplitudeParameter _yScaleDiv;
        private readonly IBooleanParameter _yAutoScaling;
        private readonly IBooleanParameter _normalize;
        private readonly SAListParameter<double> _traceVector;
        public YScaleRefCdp3DepInfo(IDoubleParameter yScaleRef, IRelativeAmplitudeParameter yScaleDiv, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, IBooleanParameter isNormalize, SAListParameter<double> traceVector)
            : base(yScaleRef, typeof(YScaleRefPosCdp3DepInfo), typeof(YAutoScalingCdp3DepInfo), typeof(NormalizeDepInfo), typeof(YScaleDivCdp3DepInfo))
        {
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _yScaleDiv = yScaleDiv;
            _normalize = isNormalize;
            _traceVector = traceVector;
        }

        public override void FirstChange()
        {
            // changing ref value while autoscaling == true should make it false and preserve the original ref
            if (_yAutoScaling.Value)
            {
                _yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {

            // Suffix sync without an instigator, the same as in the other CDP classes.
            if (_dependencyResolver.Instigator == null)
            {
                if (_normalize.Value)
                {
                    _yScaleRef.FormattedValueSuffix = "dB";
                }
                else
                {
                    _yScaleRef.FormattedValueSuffix = "dBm";
                }
                return;
            }
            else if (_dependencyResolver.Instigator.Name == typeof(NormalizeDepInfo).Name)
            {
                if (_normalize.Value)
                {
                    _yScaleRef.FormattedValueSuffix = "dB";
                }
                else
                {
                    _yScaleRef.FormattedValueSuffix = "dBm";
                }
                return;
            }

            if (_yAutoScaling.Value)
            {
                // Recompute only while autoscaling is on; result is pinned to MinValue or MaxValue
                // when out of range.
                var value = YAutoScalingUtilities.CalculateCdpRefValue(_yScaleDiv.Value, _yScaleRefPos, _traceVector);
                if (value < _yScaleRef.MinValue)
                {
                    value = _yScaleRef.MinValue;
                }
                else if (value > _yScaleRef.MaxValue)
                {
                    value = _yScaleRef.MaxValue;
                }
                _yScaleRef.Value = value;
            }
        }
    }

    /// <summary>
    /// Handles the suffix like the CDP classes, but computes the autoscaled reference with
    /// CalculateRefValue, as the EVM class does.
    /// </summary>
    public class YScaleRefCdeDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _yScaleRef;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly IRelativeAmplitudeParameter _yScaleDiv;
        private readonly IBooleanParameter _yAutoScaling;
        private readonly IBooleanParameter _normalize;
        private readonly SAListParameter<double> _traceVector;
        public YScaleRefCdeDepInfo(IDoubleParameter yScaleRef, IRelativeAmplitudeParameter yScaleDiv, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, IBooleanParameter isNormalize, SAListParameter<double> traceVector)
            : base(yScaleRef, typeof(YScaleRefPosCdeDepInfo), typeof(YAutoScalingCdeDepInfo), typeof(NormalizeDepInfo), typeof(YScaleDivCdeDepInfo))
        {
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _yScaleDiv = yScaleDiv;
            _normalize = isNormalize;
            _traceVector = traceVector;
        }

        public override void FirstChange()
        {
            // changing ref value while autoscaling == true should make it false and preserve the original ref
            if (_yAutoScaling.Value)
            {
                _yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {

            // Suffix follows the normalize flag even when no dependency instigated the pass.
            if (_dependencyResolver.Instigator == null)
            {
                if (_normalize.Value)
                {
                    _yScaleRef.FormattedValueSuffix = "dB";
                }
                else
                {
                    _yScaleRef.FormattedValueSuffix = "dBm";
                }
                return;
            }
            else if (_dependencyResolver.Instigator.Name == typeof(NormalizeDepInfo).Name)
            {
                if (_normalize.Value)
                {
                    _yScaleRef.FormattedValueSuffix = "dB";
                }
                else
                {
                    _yScaleRef.FormattedValueSuffix = "dBm";
                }
                return;
            }
            if (_yAutoScaling.Value)
            {
                // Uses CalculateRefValue rather than the CDP formula; the result is clamped the
                // same way.
                var value = YAutoScalingUtilities.CalculateRefValue(_yScaleDiv.Value, _yScaleRefPos, _traceVector);
                if (value < _yScaleRef.MinValue)
                {
                    value = _yScaleRef.MinValue;
                }
                else if (value > _yScaleRef.MaxValue)
                {
                    value = _yScaleRef.MaxValue;
                }
                _yScaleRef.Value = value;
            }
        }
    }

    /// <summary>
    /// Like the EVM class, this has no normalize dependency, so the reference's suffix is never set
    /// here.
    /// </summary>
    public class YScaleRefCdspDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _yScaleRef;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly IRelativeAmplitudeParameter _yScaleDiv;
        private readonly IBooleanParameter _yAutoScaling;
        private readonly SAListParameter<double> _traceVector;
        public YScaleRefCdspDepInfo(IDoubleParameter yScaleRef, IRelativeAmplitudeParameter yScaleDiv, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, SAListParameter<double> traceVector)
            : base(yScaleRef, typeof(YScaleRefPosCdspDepInfo), typeof(YAutoScalingCdspDepInfo), typeof(YScaleDivCdspDepInfo))
        {
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _yScaleDiv = yScaleDiv;
            _traceVector = traceVector;
        }

        /// <summary>
        /// Disables autoscaling so a manually entered reference is not overwritten by a later
        /// Adjust.
        /// </summary>
        public override void FirstChange()
        {
            // changing ref value while autoscaling == true should make it false and preserve the original ref
            if (_yAutoScaling.Value)
            {
                _yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            // Nothing to react to without an instigator; the reference is kept as is.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            if (_yAutoScaling.Value)
            {
                // Division, position parameter and trace vector feed CalculateRefValue; the result
                // is clamped before assignment.
                var value = YAutoScalingUtilities.CalculateRefValue(_yScaleDiv.Value, _yScaleRefPos, _traceVector);
                if (value < _yScaleRef.MinValue)
                {
                    value = _yScaleRef.MinValue;
                }
                else if (value > _yScaleRef.MaxValue)
                {
                    value = _yScaleRef.MaxValue;
                }

                _yScaleRef.Value = value;
            }
        }
    }

    /// <summary>
    /// Same as the Cdsp class, but tied to the Cdsp2 position, autoscaling and division types.
    /// </summary>
    public class YScaleRefCdsp2DepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _yScaleRef;
        private readonly IEnumParameter _yScaleRefPos;
        private readonly IRelativeAmplitudeParameter _yScaleDiv;
        private readonly IBooleanParameter _yAutoScaling;
        private readonly SAListParameter<double> _traceVector;
        public YScaleRefCdsp2DepInfo(IDoubleParameter yScaleRef, IRelativeAmplitudeParameter yScaleDiv, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, SAListParameter<double> traceVector)
            : base(yScaleRef, typeof(YScaleRefPosCdsp2DepInfo), typeof(YAutoScalingCdsp2DepInfo), typeof(YScaleDivCdsp2DepInfo))
        {
            _yScaleRef = yScaleRef;
            _yScaleRefPos = yScaleRefPos;
            _yAutoScaling = yAutoScaling;
            _yScaleDiv = yScaleDiv;
            _traceVector = traceVector;
        }

        public override void FirstChange()
        {
            // changing ref value while autoscaling == true should make it false and preserve the original ref
            if (_yAutoScaling.Value)
            {
                _yAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            // No instigator means no recomputation on this pass.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            if (_yAutoScaling.Value)
            {
                // Autoscaled reference from CalculateRefValue, limited to the parameter's range
                // below.
                var value = YAutoScalingUtilities.CalculateRefValue(_yScaleDiv.Value, _yScaleRefPos, _traceVector);
                if (value < _yScaleRef.MinValue)
                {
                    value = _yScaleRef.MinValue;
                }
                else if (value > _yScaleRef.MaxValue)
                {
                    value = _yScaleRef.MaxValue;
                }
                _yScaleRef.Value = value;
            }
        }
    }

    /// <summary>
    /// Wraps only the reference-position enum with no overrides, so it adds no behaviour beyond the
    /// base.
    /// </summary>
    public class YScaleRefPosDepInfo : DataObjDepInfo
    {
        public YScaleRefPosDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos) { }
    }

    public class YScaleRefPosMagErrorDepInfo : DataObjDepInfo
    {
        public YScaleRefPosMagErrorDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos) { }
    }

    public class YScaleRefPosPhaseErrorDepInfo : DataObjDepInfo
    {
        public YScaleRefPosPhaseErrorDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos) { }
    }

    /// <summary>
    /// Its type is one of those named in YScaleRefEvmDepInfo's base call.
    /// </summary>
    public class YScaleRefPosEvmDepInfo : DataObjDepInfo
    {
        public YScaleRefPosEvmDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos) { }
    }

    /// <summary>
    /// Named in YScaleRefCdpDepInfo's base call; it wraps only the position parameter.
    /// </summary>
    public class YScaleRefPosCdpDepInfo : DataObjDepInfo
    {
        public YScaleRefPosCdpDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos) { }
    }

    /// <summary>
    /// Position wrapper whose type YScaleRefCdp2DepInfo lists.
    /// </summary>
    public class YScaleRefPosCdp2DepInfo : DataObjDepInfo
    {
        public YScaleRefPosCdp2DepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos) { }
    }

    /// <summary>
    /// Position wrapper whose type YScaleRefCdp3DepInfo lists.
    /// </summary>
    public class YScaleRefPosCdp3DepInfo : DataObjDepInfo
    {
        public YScaleRefPosCdp3DepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos) { }
    }

    /// <summary>
    /// Position wrapper whose type YScaleRefCdeDepInfo lists.
    /// </summary>
    public class YScaleRefPosCdeDepInfo : DataObjDepInfo
    {
        public YScaleRefPosCdeDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos) { }
    }

    /// <summary>
    /// Position wrapper whose type YScaleRefCdspDepInfo lists.
    /// </summary>
    public class YScaleRefPosCdspDepInfo : DataObjDepInfo
    {
        public YScaleRefPosCdspDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos) { }
    }

    /// <summary>
    /// Position wrapper whose type YScaleRefCdsp2DepInfo lists.
    /// </summary>
    public class YScaleRefPosCdsp2DepInfo : DataObjDepInfo
    {
        public YScaleRefPosCdsp2DepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos) { }
    }

    /// <summary>
    /// Derives from DependencyInfo rather than DataObjDepInfo, so it wraps no parameter; it signals
    /// a change whenever the requester asks for autoscaling.
    /// </summary>
    public class YTraceUpdatedDepInfo : DependencyInfo
    {
        public YTraceUpdatedDepInfo(IYAutoScalingRequester requester)
        {
            // Subscribing here means each YAutoScalingRequested event calls OnChanged; a null
            // requester throws at this line.
            requester.YAutoScalingRequested += OnChanged;
        }
    }

    /// <summary>
    /// Wraps the normalize flag; the CDP-family Adjust methods compare the instigator's name with
    /// this type's name to detect a normalize change.
    /// </summary>
    public class NormalizeDepInfo : DataObjDepInfo
    {
        public NormalizeDepInfo(IBooleanParameter isNormalize) :
            base(isNormalize) { }
    }
}
