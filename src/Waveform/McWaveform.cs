/*
 * Abstract base for MC waveform measurements that adds its own trigger setup to WaveformMeas. One
 * override registers a trigger parameter factory with video and relative RF burst triggers,
 * hold-off type support, no TV trigger, and BBIQ support taken from the measurement config. The
 * other override registers the trigger dependencies.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Graph;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// An abstract class that store general information for MC Waveform measurements.
    /// </summary>
    public abstract class McWaveform : WaveformMeas
    {
        public McWaveform(IApplication parent, Xsa.Measurement.Core.WaveformMeasConfig measConfig)
            : base(parent, measConfig)
        {
            
        }

        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            factoryManager.Add(
                new TriggerParamFactory(_dataDictionary, ScpiName, 
                    useVideoTrigger:true, 
                    useRfBurstLevelRelative:true, 
                    supportsBBIQ: MeasConfig.SupportBBIQ, 
                    defaultTrigSource: new TriggerSource[1],
                    defaultTimerSyncSource: default(PeriodTrigSyncSource),
                     defaultAutoTrigState:false,
                supportTriggerHoldoffType:true,
                supportTvTrigger: false), true);
            // Trigger events are wired to the base class's data dictionary and events manager once
            // the factory has been added.
            _triggerParamEvents = new TriggerParamEvents(base.DataDictionary, base.EventsManager);

        }
        protected override void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(_dependencyResolver, _dataDictionary, true, true, true, true);
        }
    }
}
