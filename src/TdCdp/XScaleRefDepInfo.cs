/*
 * Places the X reference for the main trace and provides SetScaleRefValue, which
 * XScaleRefMagErrorDepInfo also calls. A user edit switches auto scaling off. After the
 * reference-position, auto-scaling or trace-update dep infos adjust, the reference moves to the
 * left, centre or right point index, but only while auto scaling is on.
 */
using System;
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.TdCdp
{
    public class XScaleRefDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _xScaleRef;
        private readonly IEnumParameter _xScaleRefPos;
        private readonly IBooleanParameter _xAutoScaling;
        private readonly IIntParameter _measInterval;
        private readonly SAListParameter<double> _traceArray;

        public XScaleRefDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xAutoScaling,
            IIntParameter measInterval, SAListParameter<double> traceArray)
            : base(xScaleRef, new Type[] { typeof(XScaleRefPosDepInfo), typeof(XAutoScalingDepInfo), typeof(XTraceUpdatedDepInfo) })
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

            // Auto scaling is off by the time the base runs, so the reference the user typed
            // survives later adjusts.
            base.FirstChange();
        }

        public override void Adjust()
        {
            // With no instigator in the resolver, Adjust returns and the reference keeps its
            // current value.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // Listing XScaleRefPosDepInfo as a superior means a change of reference position
            // re-runs this placement.
            SetScaleRefValue(_xAutoScaling, _measInterval, _xScaleRefPos, _xScaleRef, _traceArray);
        }

        public static void SetScaleRefValue(IBooleanParameter autoScaling, IIntParameter measInterval,
            IEnumParameter scaleRefPos, IDoubleParameter scaleRef, SAListParameter<double> traceArray)
        {
            // With auto scaling off, the method returns without touching the reference, which is
            // how user-entered values persist.
            if (autoScaling.Value)
            {
                int ptsCount = traceArray.Value.Length;
                // Starting at 0.0 makes any position value other than Left, Center or Right fall
                // back to the left edge.
                double position = 0.0;

                if ((XRefPositionIQ)scaleRefPos.Value == XRefPositionIQ.Left)
                {
                    position = 0.0;
                }
                else if ((XRefPositionIQ)scaleRefPos.Value == XRefPositionIQ.Center)
                {
                    // The centre uses half the point count rather than half the last index: 101
                    // points give Center 50.5 while Right gives 100, and 100 points give 50 and
                    // 99.
                    position = ptsCount / 2.0;
                }
                else if ((XRefPositionIQ)scaleRefPos.Value == XRefPositionIQ.Right)
                {
                    position = ptsCount - 1;
                }

                scaleRef.Value = position;
            }
        }
    }
}
