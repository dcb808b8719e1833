/*
 * Four dependency classes, one per measurement view, keep the X-axis scale reference in step with
 * the auto-scaling flag, reference position, measurement interval and trace data. Each passes the
 * X scale reference parameter to the base class along with three dependency-info types: its own
 * view's reference-position and auto-scaling types, plus the shared XTraceUpdatedDepInfo. A change
 * to the reference turns auto-scaling off in FirstChange. Adjust, when the resolver has an
 * instigator, hands all five stored parameters to XScaleRefDepInfo.SetScaleRefValue. The classes
 * differ only in the types they pass to the base constructor.
 */
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.TdCdp
{
    /// <summary>
    /// XScaleRefDepInfo for the Phase Error meas
    /// </summary>
    public class XScaleRefPhaseErrorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This is the same parameter given to the base constructor, so it is both the watched
        /// parameter and an argument to SetScaleRefValue.
        /// </summary>
        private readonly IDoubleParameter _xScaleRef;
        private readonly IEnumParameter _xScaleRefPos;
        private readonly IBooleanParameter _xAutoScaling;
        private readonly IIntParameter _measInterval;
        private readonly SAListParameter<double> _traceArray;
        /// <summary>
        /// Only the first two Type entries are specific to the Phase Error view;
        /// XTraceUpdatedDepInfo is listed by all four classes here.
        /// </summary>
        public XScaleRefPhaseErrorDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xAutoScaling, IIntParameter measInterval,SAListParameter<double> traceArray)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosPhaseErrorDepInfo), typeof(XAutoScalingPhaseErrorDepInfo), typeof(XTraceUpdatedDepInfo) })
        {
            _xScaleRef = xScaleRef;
            _xScaleRefPos = xScaleRefPos;
            _xAutoScaling = xAutoScaling;
            _measInterval = measInterval;
            _traceArray = traceArray;
        }

        public override void FirstChange()
        {
            // Auto-scaling is cleared before the base handling runs, so after this the flag is
            // false; the check skips the write when it is already off.
            if (_xAutoScaling.Value)
            {
                _xAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            // With a null instigator the method returns and the stored reference is left
            // unchanged.
            if (_dependencyResolver.Instigator == null) return;
            // The argument order is auto-scaling, interval, position, reference, trace; it is the
            // same in all four classes and must match the helper's signature.
            XScaleRefDepInfo.SetScaleRefValue(_xAutoScaling, _measInterval, _xScaleRefPos, _xScaleRef, _traceArray);
        }
    }

    /// <summary>
    /// XScaleRefDepInfo for the EVM meas
    /// </summary>
    public class XScaleRefEvmDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _xScaleRef;
        private readonly IEnumParameter _xScaleRefPos;
        private readonly IBooleanParameter _xAutoScaling;
        private readonly IIntParameter _measInterval;
        private readonly SAListParameter<double> _traceArray;
        /// <summary>
        /// Wiring matches the Phase Error class but names the EVM view's reference-position and
        /// auto-scaling types.
        /// </summary>
        public XScaleRefEvmDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xAutoScaling, IIntParameter measInterval,SAListParameter<double> traceArray)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosEvmDepInfo), typeof(XAutoScalingEvmDepInfo), typeof(XTraceUpdatedDepInfo) })
        {
            _xScaleRef = xScaleRef;
            _xScaleRefPos = xScaleRefPos;
            _xAutoScaling = xAutoScaling;
            _measInterval = measInterval;
            _traceArray = traceArray;
        }

        public override void FirstChange()
        {
            if (_xAutoScaling.Value)
            {
                _xAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;
            XScaleRefDepInfo.SetScaleRefValue(_xAutoScaling, _measInterval, _xScaleRefPos, _xScaleRef, _traceArray);
        }
    }


    /// <summary>
    /// XScaleRefDepInfo for the Cdsp meas
    /// </summary>
    public class XScaleRefCdspDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _xScaleRef;
        private readonly IEnumParameter _xScaleRefPos;
        private readonly IBooleanParameter _xAutoScaling;
        private readonly IIntParameter _measInterval;
        private readonly SAListParameter<double> _traceArray;
        /// <summary>
        /// Wiring matches the other classes, with the Cdsp view's reference-position and
        /// auto-scaling types.
        /// </summary>
        public XScaleRefCdspDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xAutoScaling, IIntParameter measInterval, SAListParameter<double> traceArray)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosCdspDepInfo), typeof(XAutoScalingCdspDepInfo), typeof(XTraceUpdatedDepInfo) })
        {
            _xScaleRef = xScaleRef;
            _xScaleRefPos = xScaleRefPos;
            _xAutoScaling = xAutoScaling;
            _measInterval = measInterval;
            _traceArray = traceArray;
        }

        public override void FirstChange()
        {
            if (_xAutoScaling.Value)
            {
                _xAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;
            XScaleRefDepInfo.SetScaleRefValue(_xAutoScaling, _measInterval, _xScaleRefPos, _xScaleRef, _traceArray);
        }
    }


    /// <summary>
    /// XScaleRefDepInfo for the Cdsp2 meas
    /// </summary>
    public class XScaleRefCdsp2DepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _xScaleRef;
        private readonly IEnumParameter _xScaleRefPos;
        private readonly IBooleanParameter _xAutoScaling;
        private readonly IIntParameter _measInterval;
        private readonly SAListParameter<double> _traceArray;
        /// <summary>
        /// Wiring matches the other classes, with the Cdsp2 view's reference-position and
        /// auto-scaling types.
        /// </summary>
        public XScaleRefCdsp2DepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xAutoScaling, IIntParameter measInterval, SAListParameter<double> traceArray)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosCdsp2DepInfo), typeof(XAutoScalingCdsp2DepInfo), typeof(XTraceUpdatedDepInfo) })
        {
            _xScaleRef = xScaleRef;
            _xScaleRefPos = xScaleRefPos;
            _xAutoScaling = xAutoScaling;
            _measInterval = measInterval;
            _traceArray = traceArray;
        }

        public override void FirstChange()
        {
            if (_xAutoScaling.Value)
            {
                _xAutoScaling.Value = false;
            }
            base.FirstChange();
        }

        public override void Adjust()
        {
            // Same instigator guard as the other three classes.
            if (_dependencyResolver.Instigator == null) return;
            XScaleRefDepInfo.SetScaleRefValue(_xAutoScaling, _measInterval, _xScaleRefPos, _xScaleRef, _traceArray);
        }
    }
}
