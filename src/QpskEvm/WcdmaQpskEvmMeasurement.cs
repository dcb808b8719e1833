using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.QpskEvm {
    /// <summary>
    /// This file contains the WCDMA logic for the QPSK EVM Measurement.
    /// </summary>
    
	public class WcdmaQpskEvmMeasurement : QpskEvmMeasurement {

        /// <summary>
        /// Constructor for QPSK EVM WCDMA measurement using  MeasMode WCDMA.
        /// </summary>
        public WcdmaQpskEvmMeasurement(string name, IApplication app, Xsa.Measurement.Core.MeasConfig measConfig)
            : base(name, app, measConfig, MeasMode.WCDMA) {
        }

        /// <summary>
        /// Add in the WCDMA mode to the TriggerParams factory.
        /// </summary>
        protected override void CreateTriggerParams(StateFactoryManager factoryManager) {
            // Exactly one entry in the allowed trigger source array; the fourth flag follows
            // whether the configuration supports baseband IQ input.
            factoryManager.Add(new TriggerParamFactory(DataDictionary, ScpiName,
                 true,  
                 true,
                 MeasConfig.SupportBBIQ,
                 new TriggerSource[1], 0, false, true, false), true);

            // Create the common events.
            _triggerParamEvents  = new TriggerParamEvents(DataDictionary, EventsManager);
        }

        /// <summary>
        /// Registers the shared trigger dependencies with all four options enabled for this mode.
        /// </summary>
        protected override void AddTriggerDependencyInfo() {
            TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, true, true, true, true);
        }
	}
}
