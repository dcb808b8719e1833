namespace BriroDor.Measurements.SpuriousEmission
{
    using SA = global::BriroDor;
    using System.Collections.Generic;
    using BriroDor.Application;
    using BriroDor.Measurements;
    using BriroDor.Measurements.LteAdvCommon;
    using BriroDor.Measurements.LteAdvCommon.Tdd;
    using Xsa.Measurement.Core;

    /// <summary>
    /// <para>
    /// This is the Spurious measurement for the TddLteAdv mode. Currently inherits from 
    /// the LteAdvSpur class, however this could change to inherit from the Spectrum Analyzer
    /// measurement.
    /// </para>
    /// <para>
    /// LTE Adv uses a different Template provider to look up spectrum templates. This interface
    /// expects information about the carrier bandwidth
    /// </para>
    /// </summary>
    public class TddLteAdvSpur : LteAdvSpur
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TddLteAdvSpur"/> class.
        /// </summary>
        /// <param name="parent">The application owning this measurement</param>
        /// <param name="measConfig">The measurement configuration</param>
        public TddLteAdvSpur(IApplication parent, IMeasConfig measConfig)
            : base(parent, measConfig, MeasMode.TDDLTEADV)
        {
        }

        /// <summary>
        /// Method to create the data object.
        /// </summary>
        /// <param name="manager">The state factory manager</param>
        protected override void CreateDataObject(StateFactoryManager manager)
        {
            base.CreateDataObject(manager);

            // Gate, trigger and periodic-timer parameters are created after the base data objects
            // exist.
            TddLteAdvUtils.InitializeGateAndTriggerParameters(_dataDictionary);
            TddLteAdvUtils.InitializePeriodicTimerParameters(_dataDictionary);
        }

        /// <summary>
        /// Method to add all the DepInfo to the DependencyResolver
        /// </summary>
        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            // Adds gate dependencies and the TDD-specific mode-setup restart dependencies on top
            // of the FDD ones from the base.
            TddLteAdvUtils.AddGateDependencyInfo(_dependencyResolver, _dataDictionary, false);
            SA.LteAdv.LteAdvUtils.AddTddModeSetupParamRestartDepInfos(DataDictionary, DependencyResolver);
        }

        /// <summary>
        /// Adjusts the dependency infos for child meas.
        /// </summary>
        /// <param name="gaInstigators">The ga instigators.</param>
        protected override void AdjustDependencyInfosForChildMeas(List<string> gaInstigators)
        {
            base.AdjustDependencyInfosForChildMeas(gaInstigators);
            // The TDD instigators are added after the base list, so changes to TDD setup also
            // restart child measurements.
            SA.LteAdv.LteAdvUtils.AddTddModeSetupParamRestartInstigators(gaInstigators);
        }
    }
}
