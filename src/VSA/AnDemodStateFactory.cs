/*
 * Builds the state for the analog-demodulation VSA measurement. The constructor creates nine typed
 * parameters and gives each a key, a default, a starting value and a save/recall flag. It then
 * registers five of them as SCPI commands. SetupScpiCommand runs as the constructor's last step
 * because it needs every parameter to exist first.
 */
using System.ComponentModel;
using Keysight.SA.Data;


namespace BriroDor.Measurements.VSA
{
    [DesignerCategory("")]
    public class AnDemodStateFactory : VsaStateFactoryBase
    {
        /// <summary>
        /// The cast throws InvalidCastException when meas is not a VsaMeasurementSuper, so only
        /// that subtype works despite the wider parameter type.
        /// </summary>
        public AnDemodStateFactory(VsaMeasurementBase meas) : base ((VsaMeasurementSuper)meas, "NameStringAnDemod")
        {
            _AM = new BooleanParameter();
            _AM.Key = NameStringAnDemod.AM;
            _AM.DefaultValue = true;
            // Value is copied from DefaultValue so the parameter starts at its default; every
            // parameter below repeats this pattern.
            _AM.Value = _AM.DefaultValue;
            _AM.SaveRecallType = SettingFlags.MutableGUISettings;

            _AMUnits = new EnumParameter<AMDemodUnitType>();
            _AMUnits.Key = NameStringAnDemod.AMUnits;
            _AMUnits.DefaultValue = AMDemodUnitType.Am;
            _AMUnits.Value = _AMUnits.DefaultValue;
            _AMUnits.SaveRecallType = SettingFlags.MutableGUISettings;


            _AutoFreq = new BooleanParameter();
            _AutoFreq.Key = NameStringAnDemod.AutoFreq;
            _AutoFreq.DefaultValue = false;
            _AutoFreq.Value = _AutoFreq.DefaultValue;
            _AutoFreq.SaveRecallType = SettingFlags.MutableGUISettings;

            _AutoPhase = new BooleanParameter();
            _AutoPhase.Key = NameStringAnDemod.AutoPhase;
            _AutoPhase.DefaultValue = false;
            _AutoPhase.Value = _AutoPhase.DefaultValue;
            _AutoPhase.SaveRecallType = SettingFlags.MutableGUISettings;

            _ConfigDemod = new EnumParameter<ConfigDemodType>();
            // This key comes from NameStringMeas, not NameStringAnDemod, and its SaveRecallOrder
            // flag differs from the MutableGUISettings flag the toggles use.
            _ConfigDemod.Key = NameStringMeas.ConfigDemod;
            _ConfigDemod.DefaultValue = ConfigDemodType.Analog;
            _ConfigDemod.Value = _ConfigDemod.DefaultValue;
            _ConfigDemod.SaveRecallType = SettingFlags.SaveRecallOrder;

            _FM = new BooleanParameter();
            _FM.Key = NameStringAnDemod.FM;
            _FM.DefaultValue = false;
            _FM.Value = _FM.DefaultValue;
            _FM.SaveRecallType = SettingFlags.MutableGUISettings;

            _PM = new BooleanParameter();
            _PM.Key = NameStringAnDemod.PM;
            _PM.DefaultValue = false;
            _PM.Value = _PM.DefaultValue;
            _PM.SaveRecallType = SettingFlags.MutableGUISettings;

            _DemodType = new EnumParameter<AnalogDemodType>();
            _DemodType.Key = NameStringAnDemod.DemodType;
            _DemodType.DefaultValue = AnalogDemodType.AM;
            _DemodType.Value = _DemodType.DefaultValue;
            // DemodType and PresetView use SettingFlags.None, unlike the other parameters.
            _DemodType.SaveRecallType = SettingFlags.None;

            _PresetView = new EnumParameter<AnDemodViewPresets>();
            _PresetView.Key = NameStringAnDemod.PresetView;
            _PresetView.DefaultValue = AnDemodViewPresets.SpectrumTime;
            _PresetView.Value = _PresetView.DefaultValue;
            _PresetView.SaveRecallType = SettingFlags.None;


            SetupScpiCommand();
        }

        /// <summary>
        /// Only AMUnits, AutoFreq, AutoPhase, DemodType and PresetView are registered here, so AM,
        /// FM, PM and ConfigDemod get no SCPI binding in this method. Calling it before the
        /// constructor fills the fields would pass null parameters.
        /// </summary>
        protected void SetupScpiCommand()
        {
            string sense = SENSE;
            // Suffixes use SCPI mixed case, where the uppercase letters are the accepted short
            // form, for example CARR for CARRier.
            MyScpiCommand(_AMUnits, sense, ":AM:UNIT");
            MyScpiCommand(_AutoFreq, sense, ":CARRier:FREQuency:AUTO");
            MyScpiCommand(_AutoPhase, sense, ":CARRier:PHASe:AUTO");
            MyScpiCommand(_DemodType, sense, ":MODulation");

            string layout = DISP;
            MyScpiCommandOnly(_PresetView, layout, ":VIEW:PRESet");   // this is set only command
        }

        #region Fields
        private IBooleanParameter _AM;
        private IEnumParameter _AMUnits;
        private IBooleanParameter _AutoFreq;
        private IBooleanParameter _AutoPhase;
        private IEnumParameter _ConfigDemod;
        private IBooleanParameter _FM;
        private IBooleanParameter _PM;
        private IEnumParameter _DemodType;
        private IEnumParameter _PresetView;
        #endregion Fields

    }
}
