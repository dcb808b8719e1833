/*
 * Configures the waveform measurement for Wcdma. The constructor turns on SkipDataCollect.
 * CreateTriggerParams registers a trigger parameter factory and trigger events and then restricts
 * External3. AddTriggerDependencyInfo registers trigger rules in place of the base ones.
 */
using BriroDor.Application;
using BriroDor.Measurements.Misc;
using BriroDor.Types;

using BriroDor.InstInterfaces;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Waveform WCDMA measurement.
    /// </summary>
    public partial class WcdmaWaveformMeas : BriroDor.Measurements.Waveform.WaveformMeas
    {
        /// <summary>
        /// Create an instance of WcdmaWaveformMeas class
        /// </summary>
        /// <param name="app"></param>
        /// <param name="measConfig"></param>
        public WcdmaWaveformMeas(IApplication app, WaveformMeasConfig measConfig)
            : base(app, measConfig)
        {
            SkipDataCollect = true;
        }

        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            // The factory uses the same settings as the phase-noise measurement, including a
            // one-element default source array whose entry holds the TriggerSource default value.
            factoryManager.Add(
                new TriggerParamFactory(
                    DataDictionary,
                    ScpiName,
                    useVideoTrigger: true,
                    useRfBurstLevelRelative: true,
                    supportsBBIQ: MeasConfig.SupportBBIQ,
                    defaultTrigSource: new TriggerSource[1],
                    defaultTimerSyncSource: PeriodTrigSyncSource.None,
                    defaultAutoTrigState: false,
                    supportTriggerHoldoffType: true,
                    supportTvTrigger: false),
                true);

            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);

            // External3 is set to DisabledButVisible only after the factory and the events object
            // exist, so the source stays visible while disabled.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.External3,
                TriggerUtils.MeasurementSupportLevel.DisabledButVisible);
        }

        protected override void AddTriggerDependencyInfo()
        {
            // The base method is not called, so this call is the only trigger-dependency
            // registration this override makes, with Ext3 and Ext4 included.
            TriggerDepFactory.AddDeps(
                DependencyResolver,
                DataDictionary,
                useVideoTrig: true,
                supportTriggerHoldoffType: true,
                useExt3: true,
                useExt4: true);
        }
    }
}
