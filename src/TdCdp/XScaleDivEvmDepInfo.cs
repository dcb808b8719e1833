/*
 * Maintains the X scale per division for the EVM trace. A user edit switches auto scaling off.
 * After the auto-scaling switch or trace-update dep infos adjust, the shared
 * XScaleDivDepInfo.SetScaleDivValue sets the division to a tenth of the trace index span, provided
 * auto scaling is on.
 */
using System;
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.TdCdp
{
    public class XScaleDivEvmDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter _xScaleDiv;
        private readonly IBooleanParameter _xAutoScaling;
        private readonly IIntParameter _measInterval;
        private readonly SAListParameter<double> _traceArray;

        public XScaleDivEvmDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xAutoScaling,
            IIntParameter measInterval, SAListParameter<double> traceArray)
            : base(xScaleDiv, new Type[] { typeof(XAutoScalingEvmDepInfo), typeof(XTraceUpdatedDepInfo) })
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

            // Clearing the switch first means later Adjust calls through the shared setter no
            // longer overwrite the user's division.
            base.FirstChange();
        }

        public override void Adjust()
        {
            // Without an instigator, Adjust returns and the division keeps its current value.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
    
            XScaleDivDepInfo.SetScaleDivValue(_xAutoScaling, _measInterval, _xScaleDiv, _traceArray);
        }
    }
}
