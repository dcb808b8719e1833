/*
 * Turns tracking span auto back on when the gate state dependency resolves.
 */
using BriroDor.Application;
using BriroDor.PlatformDatabase;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// TrackingSpanAutoDepInfo
    /// </summary>
    public class TrackingSpanAutoDepInfo : DataObjDepInfo
    {
        private readonly IBooleanParameter _gateState;
        private readonly IBooleanParameter _trackingSpanAuto;

        public TrackingSpanAutoDepInfo(IBooleanParameter trackingSpanAuto, IBooleanParameter gateState = null)
            : base(trackingSpanAuto, typeof(GateStateDepInfo))
        {
            _trackingSpanAuto = trackingSpanAuto;
            _gateState = gateState;
        }

        public override void Adjust()
        {
            // The test is whether a gate parameter was supplied, not its value: with one, every
            // resolve sets auto to true; without one, auto is never touched.
            if (_gateState != null)
            {
                _trackingSpanAuto.Value = true;
            }
        }
    }
}
