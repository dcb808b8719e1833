/*
 * Adapts the waveform measurement for phase noise by relabeling center frequency as the carrier
 * frequency and by supplying its own trigger parameters and trigger dependencies.
 * InitializeOtherDataObjects renames the parameter and swaps its SCPI entry. CreateTriggerParams
 * registers a trigger factory and then builds the trigger events object. AddTriggerDependencyInfo
 * registers trigger rules without calling the base.
 */
using BriroDor.Application;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// th measurement for PhaseNoiseWaveform
    /// </summary>
    public partial class PhaseNoiseWaveformMeas : WaveformMeas
    {
        /// <summary>
        /// Create an instance of PhaseNoiseWaveform
        /// </summary>
        /// <param name="app"></param>
        /// <param name="measConfig"></param>
        public PhaseNoiseWaveformMeas(IApplication app, WaveformMeasConfig measConfig)
            : base(app, measConfig)
        {
        }

        protected override void InitializeOtherDataObjects()
        {
            base.InitializeOtherDataObjects();
            IParameter centerFreq = DataDictionary.SafeGet<IParameter>("Center Frequency");
            centerFreq.DisplayName = "Carrier Freq";
            // The existing SCPI entry is removed before the new command and query are attached, so
            // the parameter is reached through the carrier path instead of the old one.
            ScpiTable.Remove(centerFreq);
            ScpiExtender.SetScpiCommand(centerFreq, "[:SENSe]:FREQuency:CARRier");
            ScpiExtender.SetScpiQuery(centerFreq, "[:SENSe]:FREQuency:CARRier");
        }

        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            // The factory is added with true, and defaultTrigSource is a one-element array whose
            // single entry holds the TriggerSource default value.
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
        }

        protected override void AddTriggerDependencyInfo()
        {
            // base.AddTriggerDependencyInfo is not called, so this call replaces the base
            // registration instead of extending it.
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
