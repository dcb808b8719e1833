/*
 * Sets the WiMAX monitor spectrum defaults. Gating uses a periodic timer synchronised to frame
 * sync, whose 5 ms period matches the 5 ms gated sweep time. The span is 50 MHz, with fixed 100
 * kHz RBW and 1 MHz VBW and a 1 ms frame-sync holdoff.
 */
using BriroDor.Application;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.SA.Data;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class WimaxMonitorSpectrum : MonitorSpecMeasurement
    {
        #region constructor

        public WimaxMonitorSpectrum(IApplication parent, IMeasConfig measConfig)
            : base(parent, measConfig, MeasMode.SAMS)
        {
        }

        #endregion

        #region protected methods
        protected override void InitializeDataObjects()
        {
            base.InitializeDataObjects();

            // Only the defaults of the four gate settings change: periodic-timer source, 71 µs
            // delay, 50 µs length and 5 ms sweep time. Their current values are not assigned in
            // this method.
            m_gateSource.DefaultValue = TriggerSource.PeriodicTimer;

            m_gateDelay.DefaultValue = 71e-6;

            m_gateLength.DefaultValue = 50e-6;

            m_gateSweepTime.DefaultValue = 5e-3;

            m_span.DefaultValue = 50e6;
            m_span.Value = 50e6;

            // Auto coupling is turned off so the fixed resolution and video bandwidths hold.
            m_resBW.DefaultValue = 100e3;
            m_resBW.Value = 100e3;
            m_resBwAuto.DefaultValue = false;
            m_resBwAuto.Value = false;

            m_videoBW.DefaultValue = 1e6;
            m_videoBW.Value = 1e6;
            m_videoBwAuto.DefaultValue = false;
            m_videoBwAuto.Value = false;

            // These periodic-timer and frame-sync entries must exist in the dictionary under these
            // names, and each gets both its default and current value.
            IEnumParameter periodicTimerSyncSource = DataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
            periodicTimerSyncSource.DefaultValue = PeriodTrigSyncSource.FrameSync;
            periodicTimerSyncSource.Value = PeriodTrigSyncSource.FrameSync;

            ITimeParameter periodicTimerPeriod = DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period");
            periodicTimerPeriod.DefaultValue = 5e-3;
            periodicTimerPeriod.Value = 5e-3;

            // Frame-sync holdoff is switched on with a 1 ms value.
            IBooleanParameter gateFrameSyncHoldoffState = DataDictionary.SafeGet<IBooleanParameter>("GateFrameSyncHoldoffState");
            gateFrameSyncHoldoffState.DefaultValue = true;
            gateFrameSyncHoldoffState.Value = true;

            ITimeParameter gateFrameSyncHoldoff = DataDictionary.SafeGet<ITimeParameter>("GateFrameSyncHoldoff");
            gateFrameSyncHoldoff.DefaultValue = 1e-3;
            gateFrameSyncHoldoff.Value = 1e-3;
        }

        #endregion


    }
}
