/*
 * Builds the analog demodulation parameters: demod type, AM/FM/PM channel bandwidths, RBW shape,
 * demod time, deemphasis and a demod state flag. The license flag then decides their fate:
 * licensed instruments bind them to SCPI, and unlicensed ones force them off and disabled. The
 * constructor must create the parameters before either branch, because both dereference the
 * fields. No SCPI path is registered for the RBW shape parameter in this factory.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.StateFactories
{
    /// <summary>
    /// State factory for the Analog Demod functionality. Should NOT be running in normal (LP) mode w/o licences for it
    /// </summary>
    public class ADemodParamFactory : StateFactoryBase
    {
        private IEnumParameter _demodType;
        private IFrequencyParameter _amChannelBW;
        private IFrequencyParameter _fmChannelBW;
        private IFrequencyParameter _pmChannelBW;
        private IEnumParameter _rbwShape;
        private ITimeParameter _demodTime;
        private IEnumParameter _deemphasis;
        private IBooleanParameter _demodState;
        private readonly bool _demodLicensed;

        /// <summary>
        /// allScpi defaults to true; passing false leaves even a licensed instrument with no demod
        /// SCPI commands.
        /// </summary>
        public ADemodParamFactory(IDataDictionary parent, bool demodLicensed, bool allScpi = true)
             : base("ADemodParamFactory")
        {
            _demodLicensed = demodLicensed;
            // Must run first so the fields are non-null for ConnectScpi or DisableDemodParameters.
            CreateParameters(parent);

            // LP U9391A has LP Mode Demod licenses installed by default, until updated to WinSA Mode Demod License.
            // On instrument with no Demod License, no demod SCPI will be available
            if (_demodLicensed)
                ConnectScpi(allScpi);
            else
                DisableDemodParameters();
        }


        private void CreateParameters(IDataDictionary state)
        {
            // Analog demod
            _demodType = new EnumParameter<DemodType>(true);
            // Value is set as well as DefaultValue, so the parameter starts at Off instead of
            // relying on a reset.
            _demodType.Key = "DemodType";
            _demodType.DefaultValue = DemodType.Off;
            _demodType.Value = DemodType.Off;

            _amChannelBW = new FrequencyParameter();
            _amChannelBW.Key = "AMChannelBW";
            _amChannelBW.DisplayName = "AM Channel BW";
            // All three channel bandwidths share the 390 Hz to 8 MHz range but differ in default:
            // AM 30 kHz, PM 100 kHz, FM 150 kHz.
            _amChannelBW.MaxValue = 8.0e6;
            _amChannelBW.MinValue = 390;
            _amChannelBW.DefaultValue = 30e3;
            // Each bandwidth parameter gets its own step provider instance, all reading the same
            // state dictionary.
            _amChannelBW.StepProvider = new ChannelBWStepProvider(state);

            _pmChannelBW = new FrequencyParameter();
            _pmChannelBW.Key = "PMChannelBW";
            _pmChannelBW.DisplayName = "ΦM Channel BW";
            _pmChannelBW.MaxValue = 8.0e6;
            _pmChannelBW.MinValue = 390;
            _pmChannelBW.DefaultValue = 100e3;
            _pmChannelBW.StepProvider = new ChannelBWStepProvider(state);

            _fmChannelBW = new FrequencyParameter();
            _fmChannelBW.Key = "FMChannelBW";
            _fmChannelBW.DisplayName = "FM Channel BW";
            _fmChannelBW.MaxValue = 8.0e6;
            _fmChannelBW.MinValue = 390;
            _fmChannelBW.DefaultValue = 150e3;
            _fmChannelBW.StepProvider = new ChannelBWStepProvider(state);

            _rbwShape = new EnumParameter<RBWType>(true);
            _rbwShape.Key = "ADRbwShape";
            _rbwShape.DefaultValue = RBWType.PhasenoiseThreeSectionBlackmanHarris;
            _rbwShape.Value = RBWType.PhasenoiseThreeSectionBlackmanHarris;

            _demodTime = new TimeParameter();
            _demodTime.Key = "DemodTime";
            _demodTime.DisplayName = "Demod Time";
            // Demod time runs from 2 ms to 100 s with a 500 ms default, shown to three fixed
            // decimal places.
            _demodTime.DefaultValue = 500e-3;
            _demodTime.MaxValue = 100;
            _demodTime.MinValue = 2e-3;
            _demodTime.FormatString = "{0:A3}s";
            _demodTime.Accuracy = AccuracyFactory.Fixed(3);
            _demodTime.StepProvider = new DemodTimeStepProvider(state);
            // Sets how many knob ticks make one full turn for this parameter; the step size itself
            // comes from the step provider.
            _demodTime.RpgTicksPerRevolution = 48;

            _deemphasis = new EnumParameter<Deemphasis>(true);
            _deemphasis.Key = "Deemphasis";
            _deemphasis.DefaultValue = Deemphasis.None;
            _deemphasis.Value = Deemphasis.None;

            // Used for stopping in-progress traces when Demod is turned on.
            _demodState = new BooleanParameter();
            // Setting this flag is how in-progress traces get stopped when demod is turned on.
            _demodState.Key = "BWCDemodState";
            _demodState.DefaultValue = false;
            _demodState.Value = false;
        }

        private void ConnectScpi(bool allScpi)
        {
            // When allScpi is false, the parameters exist and stay enabled but are reachable only
            // from the UI.
            if (allScpi)
            {
                // Analog demod
                SetScpiCommand(_demodType, "[:SENSe]:DEMod", true, true);
                SetScpiCommand(_demodTime, "[:SENSe]:DEMod:TIME", true, true);
                SetScpiCommand(_amChannelBW, "[:SENSe]:DEMod:AM:BANDwidth:CHANnel", true, true);
                SetScpiCommand(_fmChannelBW, "[:SENSe]:DEMod:FM:BANDwidth:CHANnel", true, true);
                SetScpiCommand(_pmChannelBW, "[:SENSe]:DEMod:PM:BANDwidth:CHANnel", true, true);
                SetScpiCommand(_deemphasis, "[:SENSe]:DEMod:FM:DEEMphasis", true, true);

                //This will stop in-progress traces during DemodInit
                SetScpiCommand(_demodState, "[:SENSe]:DEMod:STATe", true, true);
            }
        }

        /// <summary>
        /// Only the demod type and state are reset to off; the bandwidths, time and deemphasis keep
        /// their values and are just disabled.
        /// </summary>
        private void DisableDemodParameters()
        {
            _demodType.Value = DemodType.Off;
            _demodType.Enabled = false;
            _demodState.Value = false;
            _demodState.Enabled = false;
            _amChannelBW.Enabled = false;
            _fmChannelBW.Enabled = false;
            _pmChannelBW.Enabled = false;
            _rbwShape.Enabled = false;
            _demodTime.Enabled = false;
            _deemphasis.Enabled = false;
        }
    }
}
