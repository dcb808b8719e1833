/*
 * Forces tracking accuracy to Medium whenever the gate state dependency resolves with gating on;
 * with gating off the current accuracy is kept.
 */
using BriroDor.Application;
using BriroDor.PlatformDatabase;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// TrackingAccuracyDepInfo
    /// </summary>
    public  class  TrackingAccuracyDepInfo : DataObjDepInfo
    {
        private readonly IEnumParameter _trackingAccuracy;
        private readonly IBooleanParameter _gateState;

        public TrackingAccuracyDepInfo(IEnumParameter trackingAccuracy, IBooleanParameter gateState)
            : base(trackingAccuracy, typeof(GateStateDepInfo))
        {
            _trackingAccuracy = trackingAccuracy;
            _gateState = gateState;
        }

        public override void Adjust()
        {
            // The gate parameter given at construction must be non-null, because it is read here
            // without a check.
            if (_gateState.Value)
            {
                _trackingAccuracy.Value = PhaseNoiseCommonStateFactory.TrackingAccuracy.Medium;
            }
        }
    }
}
