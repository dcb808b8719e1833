/*
 * Configures the GSM monitor spectrum measurement by overriding hooks of MonitorSpecMeasurement.
 * Data-object setup picks a gate source from platform capabilities and sets gated-sweep and span
 * defaults. The factory hooks add GSM mode and frequency/span parameter factories, and the trigger
 * hook registers one trigger parameter factory and marks two sources unsupported. The dependency
 * hooks add GSM mode and trigger rules. After a preset, the gate control is realigned with the
 * gate source, and each override that calls its base does so first, so values set here replace
 * those the base left.
 */
using System.Collections;
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class GsmMonitorSpectrum : MonitorSpecMeasurement
    {
        #region constructor
        public GsmMonitorSpectrum(IApplication parent, IMeasConfig measConfig)
            : base(parent, measConfig, MeasMode.SAMS)
        {
        }
        #endregion

        #region protected methods
        protected override void InitializeDataObjects()
        {
            // Called first so that every default assigned below overwrites whatever the base
            // initialisation left in these parameters.
            base.InitializeDataObjects();
            var platformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Both capability flags read as false when the platform database lacks the key, which
            // makes the gate source fall back to Video.
            bool periodicTimeAvailable = platformDatabase.SafeGet("Periodic Timer Available", false);
            bool protocolFrameAlignedAvailable = platformDatabase.SafeGet("Protocol FrameAligned Event Available", false);
            // Frame-aligned gating is chosen only when that event exists and no periodic timer
            // does: both available gives Video, frame-aligned alone gives ProtocolFrameAligned,
            // neither gives Video.
            if (protocolFrameAlignedAvailable && periodicTimeAvailable == false)
            {
                m_gateSource.DefaultValue = TriggerSource.ProtocolFrameAligned;
            }
            else
            {
                m_gateSource.DefaultValue = TriggerSource.Video;
            }

            // The current value is reset to the chosen default so the measurement starts on that
            // source.
            m_gateSource.Value = m_gateSource.DefaultValue;

            // Gate timing defaults are in seconds: 600 µs delay, 200 µs length and a 1 ms gated
            // sweep time.
            m_gateDelay.DefaultValue = 600e-6;
            m_gateDelay.Value = m_gateDelay.DefaultValue;

            m_gateLength.DefaultValue = 200e-6;
            m_gateLength.Value = m_gateLength.DefaultValue;

            m_gateSweepTime.DefaultValue = 1e-3;
            m_gateSweepTime.Value = m_gateSweepTime.DefaultValue;

            // The span defaults to 1 MHz, and the current span is set to the same value.
            m_span.DefaultValue = 1e6;
            m_span.Value = 1e6;
        }

        protected override void AddStateFactories(StateFactoryManager manager)
        {
            base.AddStateFactories(manager);
            manager.Add(new GsmModeParamFactory(this));
        }

        protected override void AddMonitorSpecFreqSpanParamStateFactory(StateFactoryManager manager)
        {
            // The base method is not called, so this GSM factory is the only frequency/span
            // factory this hook adds.
            manager.Add(new GsmMonitorSpecFreqSpanParamStateFactory(DataDictionary, ParentApplication, false));
        }

        protected override void CreateTriggerParams(StateFactoryManager manager)
        {
            //should not include the FrameSync source as 
            //mon spec one is auto-add in measurementManager
            //Do not add ProtocolFrame yet: not yet decided by UED
            //that this measurement should support it
            manager.Add(new TriggerParamFactory(true, DataDictionary, ScpiName, true, true, this.MeasConfig.SupportBBIQ,
               new TriggerSource[] { default(TriggerSource) }));
            //Keep trigger delay independent in cdma2k/ev-do demod and monitor spectrum meas
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, this.EventsManager);

            // FrameSync and ProtocolFrame are recorded in the data dictionary as not supported by
            // this measurement.
            Misc.TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.FrameSync, false);
            Misc.TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.ProtocolFrame, false);
        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            // GSM mode dependency rules are added on top of those the base registered.
            GsmModeDepFactory.AddDeps(DependencyResolver, DataDictionary);
        }

        protected override void AddTriggerDependencyInfo()
        {
            // The base hook is not called, so this call alone supplies the trigger dependency
            // rules on the protected resolver field.
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, true, true, true);
        }

        protected override void OnPresetted(object sender, System.EventArgs e)
        {
            base.OnPresetted(sender, e);
            // Read after the base preset so the gate control is set from the gate source that the
            // preset left behind.
            var gateControl = DataDictionary.SafeGet<IEnumParameter>("GateControl");
            var gateSource = DataDictionary.SafeGet<IEnumParameter>("GateSource");
            SOAppsGateUtility.SetGateControl(gateControl, gateSource);
        }
        #endregion
    }
}
