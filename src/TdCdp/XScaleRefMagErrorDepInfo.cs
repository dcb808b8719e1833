/*
 * Places the X reference for the magnitude-error trace. A user edit switches auto scaling off.
 * After the reference-position, auto-scaling or trace-update dep infos adjust, the shared
 * XScaleRefDepInfo.SetScaleRefValue moves the reference to the left, centre or right point index
 * while auto scaling is on.
 */
using System;
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.TdCdp
{
    public class XScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _xScaleRef;
        private readonly IEnumParameter _xScaleRefPos;
        private readonly IBooleanParameter _xAutoScaling;
        private readonly IIntParameter _measInterval;
        private readonly SAListParameter<double> _traceArray;

        public XScaleRefMagErrorDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xAutoScaling,
            IIntParameter measInterval, SAListParameter<double> traceArray)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosMagErrorDepInfo), typeof(XAutoScalingMagErrorDepInfo), typeof(XTraceUpdatedDepInfo) })
        {
            _xScaleRef = xScaleRef;
            _xScaleRefPos = xScaleRefPos;
            _xAutoScaling = xAutoScaling;
            _measInterval = measInterval;
            _traceArray = traceArray;
        }

        // User deviated from Auto Scale, so disable auto scale
        public override void FirstChange()
        {
            if (_xAutoScaling.Value)
            {
                _xAutoScaling.Value = false;
            }

            // Auto scaling is cleared before the base runs, so the shared setter leaves the user's
            // reference in place from then on.
            base.FirstChange();
        }

        public override void Adjust()
        {
            // When the resolver has no instigator, Adjust returns without moving the reference.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // With 101 points, Left gives 0, Center 50.5 and Right 100; any other position value
            // leaves the reference at 0.
            XScaleRefDepInfo.SetScaleRefValue(_xAutoScaling, _measInterval, _xScaleRefPos, _xScaleRef, _traceArray);
        }
    }
}
