
using Xsa.Measurement.Core;

using Keysight.SA.Data;
using Keysight.SA.Hooks;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.Types;

using BriroDor.Msr;
using System.Windows.Forms;
using BriroDor.Application.StateFactories;
using BriroDor.Application.Controls;
using BriroDor.Instrument.Shared;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Measurement wrapper for Main-Channel-Multiple measurement in the Waveform (aka Streaming) Application
    /// </summary>
    public class MsrWaveform : WaveformMeas
    {
        /// <summary>
        /// The constructor, only here to invoke the base class
        /// </summary>
        /// <param name="parent">parent application</param>
        /// <param name="measConfig">measurement configuration</param>
        public MsrWaveform(IApplication parent, WaveformMeasConfig measConfig)
            :
            base(parent, measConfig)
        {
        }

        /// <summary>
        /// Trigger Param Factory
        /// </summary>
        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {

            // The two true flags, the array of one default TriggerSource and Source1 as
            // period-sync source go straight to the factory; only BBIQ support follows the
            // measurement config.
            factoryManager.Add(new TriggerParamFactory(_dataDictionary, ScpiName, true, true,
                MeasConfig.SupportBBIQ,    // BBIQ
                new TriggerSource[1],
                PeriodTrigSyncSource.Source1,
                false,    // holdoff is real-time only - don't need
                true,
                false),
                true);

            // Created after the factory is registered, so the trigger events attach to parameters
            // that already exist in the dictionary.
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }

        /// <summary>
        /// Trigger Dependency Info
        /// </summary>
        protected override void AddTriggerDependencyInfo()
        {
            // Registers the trigger dependencies with every option switched on, matching the
            // trigger parameters created above.
            TriggerDepFactory.AddDeps(_dependencyResolver, _dataDictionary, true, true, true, true);
        }

        /// <summary>
        /// State factory
        /// </summary>
        /// <param name="factoryManager"></param>
        protected override void CreateStateFactory(StateFactoryManager factoryManager)
        {
            // The base factories come first so the shared carrier parameters are added on top of
            // the standard waveform state.
            base.CreateStateFactory(factoryManager);
            // Adds the carrier settings shared with the multi-standard measurement.
            factoryManager.Add(new MsrSharedCarrierParamsStateFactory(this), true);
        }
    }
}
