/*
 * Builds the state for the spectral identification measurement: six parameters (phase noise
 * correction, demodulation configuration, ACP and OBW test enables, contiguous slots and power
 * source) and two immediate actions. Each parameter gets a key, a default that also becomes its
 * starting value, and a save/recall type. The actions have no key set on them and are stored in
 * the measurement's DataDictionary instead. The constructor then binds SCPI commands under the
 * SENSE, DIAG, CALC and DISP nodes. It does this last because those setup methods read the fields
 * and need them to exist first.
 */
using Keysight.SA.Data;
namespace BriroDor.Measurements.VSA
{
    /// <summary>
    ///  This is the ModAnl Power und Spectral Identification StateFactory.
    /// </summary>

    [System.ComponentModel.DesignerCategory("")]
    public class SpectralIdenStateFactory : VsaStateFactoryBase
    {
        #region Declarations
        private IBooleanParameter _PhaseNoiseCorrection;
        /// <summary>
        /// Prefix shared by the two test-enable commands, giving subpaths ":TSELect:ACPower" and
        /// ":TSELect:OBWidth" under the node passed to SetupScpiCommand.
        /// </summary>
        private static readonly string MyTestNode = ":TSELect";
        private IEnumParameter _ConfigDemod;
        private IBooleanParameter _TestAcp;
        private IBooleanParameter _TestObw;
        private IBooleanParameter _ContigSlots;
        private IEnumParameter _PowerFrom;
        private VsaImmediateAction _PresetToStd;
        private VsaImmediateActionEnum<IdenPowerPresetViewEnum> _PresetView;
        #endregion

        /// <summary>
        /// Initaializes a new instance of the SpectralIdenStateFactory class.
        /// </summary>
        /// <param name="meas">Reference to the command processor</param>

        public SpectralIdenStateFactory(VsaMeasurementBase meas)
            : base(meas, "NameStringPowerIden")
        {
            _PhaseNoiseCorrection = new BooleanParameter();
            _PhaseNoiseCorrection.Key = NameStringPowerIden.PhaseNoiseCorrect;
            _PhaseNoiseCorrection.DefaultValue = true;
            // Value is seeded from DefaultValue so the parameter starts at its default; every
            // parameter below follows this same pattern.
            _PhaseNoiseCorrection.Value = _PhaseNoiseCorrection.DefaultValue;
            // This uses the SpecialCase save/recall type, as _ConfigDemod does, rather than the
            // Rsv and SingleAlgReset flags used by the test parameters.
            _PhaseNoiseCorrection.SaveRecallType = SpecialCase.ROxChngTypOn;

            _ConfigDemod = new EnumParameter<ConfigDemodType>(true);
            _ConfigDemod.Key = NameStringMeas.ConfigDemod;
            _ConfigDemod.DefaultValue = ConfigDemodType.None;
            _ConfigDemod.Value = _ConfigDemod.DefaultValue;
            _ConfigDemod.SaveRecallType = SpecialCase.ROxChngTypOn;

            _TestAcp = new BooleanParameter();
            _TestAcp.Key = NameStringPowerIden.TestAcp;
            _TestAcp.DefaultValue = true;
            _TestAcp.Value = _TestAcp.DefaultValue;
            // These two flags are OR-combined, and the same pair is used for _TestObw,
            // _ContigSlots and _PowerFrom.
            _TestAcp.SaveRecallType = SaveRecallType.Rsv | SaveRecallType.SingleAlgReset;

            _TestObw = new BooleanParameter();
            _TestObw.Key = NameStringPowerIden.TestObw;
            _TestObw.DefaultValue = true;
            _TestObw.Value = _TestObw.DefaultValue;
            _TestObw.SaveRecallType = SaveRecallType.Rsv | SaveRecallType.SingleAlgReset;

            _ContigSlots = new BooleanParameter();
            _ContigSlots.Key = NameStringPowerIden.ContigSlots;
            _ContigSlots.DefaultValue = false;
            _ContigSlots.Value = _ContigSlots.DefaultValue;
            _ContigSlots.SaveRecallType = SaveRecallType.Rsv | SaveRecallType.SingleAlgReset;

            _PowerFrom = new EnumParameter<PowerFrom>(true);
            _PowerFrom.Key = NameStringPowerIden.PowerFrom;
            _PowerFrom.DefaultValue = PowerFrom.Modulation;
            _PowerFrom.Value = _PowerFrom.DefaultValue;
            _PowerFrom.SaveRecallType = SaveRecallType.Rsv | SaveRecallType.SingleAlgReset;

            _PresetToStd = new VsaImmediateAction();
            // The indexer assignment adds the action under this key, or replaces whatever entry
            // already has that key.
            meas.DataDictionary[NameStringPowerIden.PresetToStd] = _PresetToStd;

            // TestStandard is passed to the constructor as this action's enum value.
            _PresetView = new VsaImmediateActionEnum<IdenPowerPresetViewEnum>(IdenPowerPresetViewEnum.TestStandard);
            meas.DataDictionary[NameStringPowerIden.PresetView] = _PresetView;

            // setup the scpi command
            SetupScpiCommand(SENSE);
            // Each setup method gets its root node as an argument and joins it with its own
            // subpath.
            SetupDiagScpiCommand(DIAG);
            SetupCalcScpiCommand(CALC);
            SetupDisplayScpiCommand(DISP);
        }

        /// <summary>
        /// Samples `For example: myInstance.SetupScpiCommand();
        /// </summary>
        protected void SetupScpiCommand(string node)
        {
            // Both test enables are bound under the same node and prefix, and differ only in the
            // final segment.
            MyScpiCommand(_TestAcp, node, MyTestNode + ":ACPower");
            MyScpiCommand(_TestObw, node, MyTestNode + ":OBWidth");
        }

        protected void SetupDiagScpiCommand(string node)
        {
            // Binds the phase noise correction flag under the DIAG node, so it is reached through
            // a diagnostic command path.
            MyScpiCommand(_PhaseNoiseCorrection, node, ":PNS:COMPensation");
        }

        protected void SetupCalcScpiCommand(string node)
        {
            // Binds the power-source enum under the CALC node rather than SENSE.
            MyScpiCommand(_PowerFrom, node, ":PCALculation");
        }

        protected void SetupDisplayScpiCommand(string node)
        {
            // Binds the preset-view action, not a parameter, so a DISP command on this path
            // reaches the object stored in DataDictionary.
            MyScpiCommand(_PresetView, node, ":VIEW:PRESet");
        }
    }      // class SpectralIdenStateFactory

    /// <summary>
    /// Contains the names of all the states for SpectralIdenStateFactory.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringPowerIden
    {
        /// <summary>
        /// The state for _TestAcp
        /// </summary>
        public static readonly string TestAcp = "AcpTestEnable";

        /// <summary>
        /// The state for _TestObw
        /// </summary>
        public static readonly string TestObw = "ObwTestEnable";

        /// <summary>
        /// The state for _ContigSlots
        /// </summary>
        public static readonly string ContigSlots = "SpectralIDENContigSlots";

        /// <summary>
        /// The state for _PowerFrom
        /// </summary>
        public static readonly string PowerFrom = "SpectralIDENPowerFrom";

        /// <summary>
        /// Keys for the two actions and for the phase noise parameter; the two action keys are also
        /// their DataDictionary keys.
        /// </summary>
        public static readonly string PresetToStd = "PresetToStd";
        public static readonly string PresetView = "PresetIdenPowerView";
        public static readonly string PhaseNoiseCorrect = "PhaseNoiseCorrect";
    }      // class NameStringPowerIden
}
