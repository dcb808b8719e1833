/*
 * Manages the tracking span's limits and auto behaviour, resolving after tracking span auto and
 * the periodic trigger period. A direct span edit turns auto off. Adjust ties the minimum and
 * default to the gate state when both gate and timer parameters were supplied, then presets the
 * span while auto is on.
 */
using BriroDor.Application;
using BriroDor.PlatformDatabase;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// TrackingSpanDepInfo
    /// </summary>
    public class TrackingSpanDepInfo : DataObjDepInfo
    {
        private readonly IBooleanParameter _gateState;
        private readonly IDoubleParameter _periodicTimerInterval;
        private IDoubleParameter m_trackingSpan;
        private IBooleanParameter m_trackingSpanAuto;

        public TrackingSpanDepInfo(IDoubleParameter trackingSpan, IBooleanParameter trackingSpanAuto, IBooleanParameter gateState = null, IDoubleParameter periodicTimerInterval = null)
            : base(trackingSpan, new[] { typeof(TrackingSpanAutoDepInfo), typeof(PeriodicTriggerPeriodDepInfo)})
        {
            m_trackingSpan = trackingSpan;
            m_trackingSpanAuto = trackingSpanAuto;
            _gateState = gateState;
            _periodicTimerInterval = periodicTimerInterval;
        }

        public override void FirstChange()
        {
            if (m_trackingSpanAuto.Value)
            {
                m_trackingSpanAuto.Value = false;
            }
        }

        public override void Adjust()
        {
            if (_gateState != null && _periodicTimerInterval != null)
            {
                if (_gateState.Value)
                {
                    // Under gating the floor is the reciprocal of the periodic timer interval, so
                    // an interval of 0.001 gives a minimum and default of 1000.
                    var tSpanMin = 1 / _periodicTimerInterval.Value;
                    m_trackingSpan.MinValue = tSpanMin;
                    m_trackingSpan.DefaultValue = tSpanMin;
                }
                else
                {
                    // With gate off, the minimum is reset to 10 kHz, and a default set under
                    // gating that lies below it is raised to it.
                    m_trackingSpan.MinValue = 10000; // 10 kHz
                    if (m_trackingSpan.DefaultValue < m_trackingSpan.MinValue)
                    {
                        m_trackingSpan.DefaultValue = m_trackingSpan.MinValue;
                    }
                }
            }

            // This runs after the limits are updated, so an auto preset works from the minimum and
            // default chosen for the current gate state.
            if (m_trackingSpanAuto.Value == true)
            {
                m_trackingSpan.Preset();
            }
        }
    }
}
