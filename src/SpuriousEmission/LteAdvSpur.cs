namespace BriroDor.Measurements.SpuriousEmission
{
    using SA = global::BriroDor;
    using System.Collections.Generic;
    using BriroDor.Application;
    using BriroDor.Measurements;
    using Xsa.Measurement.Core;

    /// <summary>
    /// This is the Spurious measurement for the LteAdv Mode
    /// </summary>
    public class LteAdvSpur : McSpur
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LteAdvSpur"/> class.
        /// </summary>
        /// <param name="parent">The application owning this measurement</param>
        /// <param name="measConfig">The measurement configuration</param>
        /// <param name="measMode">The measurement mode, required by its base class</param>
        public LteAdvSpur(IApplication parent, IMeasConfig measConfig, MeasMode measMode)
            : base(parent, measConfig, measMode)
        {
        }

        /// <summary>
        /// Adds the mode specific dep infos.
        /// </summary>
        protected override void AddModeSpecificDepInfos()
        {
            // Registers the LTE-Advanced mode-setup dependencies, so that changing those
            // parameters restarts this measurement.
            SA.LteAdv.LteAdvUtils.AddModeSetupParamRestartDepInfos(DataDictionary, DependencyResolver);
        }

        /// <summary>
        /// Builds the abort and restart superiors.
        /// </summary>
        /// <param name="gaInstigators">The ga instigators.</param>
        protected override void BuildAbortAndRestartSuperiors(List<string> gaInstigators)
        {
            base.BuildAbortAndRestartSuperiors(gaInstigators);
            // The mode-setup instigators are added after the base list, so both sets trigger abort
            // and restart.
            SA.LteAdv.LteAdvUtils.AddModeSetupParamRestartInstigators(gaInstigators);
        }

        /// <summary>
        /// Method to create the data object.
        /// </summary>
        /// <param name="manager">The state factory manager</param>
        protected override void CreateDataObject(StateFactoryManager manager)
        {
            base.CreateDataObject(manager);

            // The shared carrier parameters are added after the base state factories.
            manager.Add(
                new LteAdvCommon.LteAdvSharedCarrierParamsStateFactory(this, false, false), true);
        }

        /// <summary>
        /// Configures the setup assistant.
        /// </summary>
        protected override void ConfigureSetupAssistant()
        {
            base.ConfigureSetupAssistant();

            // Setup the assign operation
            m_setupAssistant.AddOperation(
                new LteAdvSuppressRegionsAssignOperation(true, true));
        }
    }

    /// <summary>
    /// Assign operation for the LTE Advanced mode function
    /// </summary>
    public class LteAdvSuppressRegionsAssignOperation : AssignOperationBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LteAdvSuppressRegionsAssignOperation" /> class.
        /// </summary>
        /// <param name="suppressOperatingBandState">Include the operating band as a suppressed region?</param>
        /// <param name="suppressInterferenceState">Include the Interference as a suppressed region?</param>
        public LteAdvSuppressRegionsAssignOperation(
            bool suppressOperatingBandState,
            bool suppressInterferenceState)
        {
            SuppressOperatingBandState = suppressOperatingBandState;
            SuppressInterferenceState = suppressInterferenceState;
        }

        /// <summary>
        /// Gets a value indicating whether [suppress operating band state].
        /// </summary>
        /// <returns><c>true</c> if the operating band state is suppressed; otherwise, <c>false</c></returns>
        private bool SuppressOperatingBandState { get; set; }

        /// <summary>
        /// Gets a value indicating whether [suppress interference state].
        /// </summary>
        /// <returns><c>true</c> if the interference band state is suppressed; otherwise, <c>false</c></returns>
        private bool SuppressInterferenceState { get; set; }

        /// <summary>
        /// Executes the assignment
        /// </summary>
        /// <param name="setupAssistant">The SetupAssistant object</param>
        public override void Execute(SetupAssistant setupAssistant)
        {
            base.Execute(setupAssistant);

            AssignSuppressRegions(setupAssistant);
        }

        /// <summary>
        /// Assigns the suppress regions.
        /// </summary>
        /// <param name="setupAssistant">The setup assistant.</param>
        private void AssignSuppressRegions(SetupAssistant setupAssistant)
        {
            // Builds a list of start and stop frequency pairs to send to the engine.
            var suppressRegions = new List<double[]>();

            // NOTE: We currently don't support any other suppress regions (the regions
            // input to the GA are 0 by default).
            // make sure we only populate the array if the suppression is enabled.
            if (this.SuppressInterferenceState)
            {
                // At most one region is added: the interference band, and only when interference
                // is present. The operating-band flag is stored but not read here.
                if (LteAdvCommon.LteAdvEntireCarrierInfo.InterferencePresent)
                {
                    suppressRegions.Add(new[]
                    {
                        LteAdvCommon.LteAdvEntireCarrierInfo.InterferenceStartFrequency,
                        LteAdvCommon.LteAdvEntireCarrierInfo.InterferenceStopFrequency
                    });
                }
            }

            // The state is true only if at least one region was added. An empty list is still
            // assigned, which clears earlier regions.
            setupAssistant.MacVariables["SuppressRegionsState"].Value = suppressRegions.Count > 0;
            setupAssistant.MacVariables["SuppressRegions"].Value = suppressRegions;
        }
    }
}
