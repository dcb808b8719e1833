/*
 * Maintains the X scale per division for the main trace and provides SetScaleDivValue, which the
 * Cdsp, Cdsp2, EVM, magnitude-error and phase-error variants also call. A user edit turns auto
 * scaling off. After the auto-scaling switch or trace-update dep infos adjust, the division is
 * recomputed from the trace length while auto scaling is on.
 */
using System;
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.TdCdp
{
    public class XScaleDivDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _xScaleDiv;
        private readonly IBooleanParameter _xAutoScaling;
        private readonly IIntParameter _measInterval;
        private readonly SAListParameter<double> _traceArray;

        public XScaleDivDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xAutoScaling,
            IIntParameter measInterval, SAListParameter<double> traceArray)
            : base(xScaleDiv, new Type[] { typeof(XAutoScalingDepInfo), typeof(XTraceUpdatedDepInfo) })
        {
            _xScaleDiv = xScaleDiv;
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

            // The switch is cleared before the base runs, so SetScaleDivValue leaves the user's
            // value in place from then on.
            base.FirstChange();
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
            {
                // Adjust returns without recomputing when the resolver has no instigator.
                return;
            }

            SetScaleDivValue(_xAutoScaling, _measInterval, _xScaleDiv, _traceArray);
        }

        public static void SetScaleDivValue(IBooleanParameter autoScaling, IIntParameter measInterval,
            IDoubleParameter scaleDiv, SAListParameter<double> traceArray)
        {
            // With auto scaling on, ten divisions span point indices 0 to n-1: 101 points give 10
            // per division, and 1001 points give 100; with auto scaling off, the value is left
            // untouched.
            if (autoScaling.Value)
            {
                int ptsCount = traceArray.Value.Length;
                double start = 0.0;
                double stop = ptsCount - 1;
                scaleDiv.Value = (stop - start) / 10.0;
            }
        }
    }
}
