using Keysight.SA.Data;

namespace BriroDor.Measurements.VSA
{
    /// <summary>
    /// This is the Modulation Analysis Vector StateFactory.
    /// </summary>

    [System.ComponentModel.DesignerCategory("")]
    public class VectorStateFactory : VsaStateFactoryBase
    {
        #region Declarations
        private IEnumParameter _ConfigDemod;
        private IEnumParameter _PresetView;
        #endregion

        /// <summary>
        /// Initaializes a new instance of the VectorStateFactory class.
        /// </summary>
        /// <param name="meas">Reference to the command processor</param>

        public VectorStateFactory(VsaMeasurementBase meas)
            : base(meas, "VectorStateFactory")
        {
            // Same key, default and save/recall type as the demod setting in
            // SpectralIdenStateFactory, so both describe one state the same way.
            _ConfigDemod = new EnumParameter<ConfigDemodType>(true);
            _ConfigDemod.Key = NameStringMeas.ConfigDemod;
            _ConfigDemod.DefaultValue = ConfigDemodType.None;
            _ConfigDemod.Value = _ConfigDemod.DefaultValue;
            _ConfigDemod.SaveRecallType = SpecialCase.ROxChngTypOn;

            // SpectrumTime is the default view and is restored on reset.
            _PresetView = new EnumParameter<VectorViewPresets>(true);
            _PresetView.Key = NameStringVector.PresetView;
            _PresetView.DefaultValue = VectorViewPresets.SpectrumTime;
            _PresetView.Value = _PresetView.DefaultValue;
            // Standard save/recall, unlike the demod setting's special case type.
            _PresetView.SaveRecallType = SaveRecallType.Standard;

            // setup the scpi command
            SetupScpiCommand();
        }

        /// <summary>
        /// Samples `For example: myInstance.SetupScpiCommand();
        /// </summary>

        protected void SetupScpiCommand()
        {
            // setup the scpi command for "Disp" node
            string node = DISP;
            // Registered with MyScpiCommandOnly, unlike the MyScpiCommand calls in
            // SpectralIdenStateFactory, though both register ":VIEW:PRESet" under DISP.
            MyScpiCommandOnly(_PresetView, node, ":VIEW:PRESet");
        }     // SetupScpiCommand

    }       // Class: VectorStateFactory

    /// <summary>
    /// Contains the names of all the states for VectorStateFactory.
    /// </summary>

    [System.ComponentModel.DesignerCategory("")]
    public class NameStringVector
    {

        /// <summary>
        /// The state for _PresetView
        /// </summary>
        public static readonly string PresetView = "VectorPresetView";
    }      // class NameString

}       // namespace: BriroDor.Measurements.VSA
