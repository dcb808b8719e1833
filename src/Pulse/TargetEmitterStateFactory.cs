/*
 * Defines settings for up to four target emitters. Each emitter has an enable flag, lower and
 * upper bound pairs for frequency, amplitude, PRI and score with their own enable flags, a
 * modulation type with an enable flag, and a display flag; one display mode is shared by all
 * emitters. The constructor creates the arrays with EmitterCount elements, then
 * InitializeParameters sets the modulation array's key and size and the formatting of each
 * element, and then AddScpi binds SCPI commands. Commands are bound only when
 * PulseMeasurement.Is2FpLicenseAvailable returns true. The PRI commands also need the registry
 * flag read by SupportsPriDeinterleaving, which sets IsPriDeinterleavingSupported as well.
 */
using System.Linq;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Xsa.InstConfiguration;
using BriroDor.InstConfiguration;
using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.Pulse
{
    internal class TargetEmitterStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Size of every per-emitter array and the bound of the formatting loop in
        /// InitializeParameters.
        /// </summary>
        private const int EmitterCount = 4;

        private IBooleanParameterArray _targetEmitterEnable;
        private IParameterArray _targetEmitterFrequencyEnable;
        private IDoubleParameterArray _targetEmitterLowerFrequency;
        private IDoubleParameterArray _targetEmitterUpperFrequency;
        private IParameterArray _targetEmitterModulationEnable;
        private IEnumParameterArray _targetEmitterModulation;
        private IParameterArray _targetEmitterAmplitudeEnable;
        private IParameterArray _targetEmitterLowerAmplitude;
        private IParameterArray _targetEmitterUpperAmplitude;
        private IParameterArray _targetEmitterPriEnable;
        private IParameterArray _targetEmitterLowerPri;
        private IParameterArray _targetEmitterUpperPri;
        private IParameterArray _targetEmitterScoreEnable;
        private IParameterArray _targetEmitterLowerScore;
        private IParameterArray _targetEmitterUpperScore;
        private IEnumParameter _emitterPulseDisplayMode;

        private IParameterArray _targetEmitterDisplayEnable;

        private IBooleanParameter _isPriDeinterleavingSupported;

        public TargetEmitterStateFactory() : base("TargetEmitterStateFactory")
        {
            _targetEmitterEnable = new BooleanParameterArray
            {
                Key = "TargetEmitterEnable",
                DefaultValue = false,
                Size = EmitterCount,
                SaveRecallType = SaveRecallType.InstrumentState
            };

            _targetEmitterFrequencyEnable = new BooleanParameterArray
            {
                Key = "TargetEmitterFrequencyEnable",
                DefaultValue = false,
                Size = EmitterCount,
                SaveRecallType = SaveRecallType.InstrumentState
            };

            _targetEmitterLowerFrequency = new FrequencyParameterArray
            {
                Key = "TargetEmitterLowerFrequency",
                DefaultValue = 0,
                Size = EmitterCount,
                SaveRecallType = SaveRecallType.InstrumentState
            };
            _targetEmitterUpperFrequency = new FrequencyParameterArray
            {
                Key = "TargetEmitterUpperFrequency",
                DefaultValue = 0,
                Size = EmitterCount,
                SaveRecallType = SaveRecallType.InstrumentState
            };

            _targetEmitterModulationEnable = new BooleanParameterArray
            {
                Key = "TargetEmitterModulationEnable",
                DefaultValue = false,
                Size = EmitterCount,
                SaveRecallType = SaveRecallType.InstrumentState
            };

            // Built by a helper with a CW default. Its key, size and save type are set only later
            // in InitializeParameters, so it has none of them until that method runs.
            _targetEmitterModulation = EnumParameterArray.EasyCreateEnumParameterArray(MetricsModulationType.CW, true);

            _targetEmitterAmplitudeEnable = new BooleanParameterArray
            {
                Key = "TargetEmitterAmplitudeEnable",
                DefaultValue = false,
                Size = EmitterCount,
                SaveRecallType = SaveRecallType.InstrumentState
            };
            _targetEmitterLowerAmplitude = new AmplitudeParameterArray
            {
                Key = "TargetEmitterLowerAmplitude",
                DefaultValue = 0,
                Size = EmitterCount,
                SaveRecallType = SaveRecallType.InstrumentState
            };
            _targetEmitterUpperAmplitude = new AmplitudeParameterArray
            {
                Key = "TargetEmitterUpperAmplitude",
                DefaultValue = 0,
                Size = EmitterCount,
                SaveRecallType = SaveRecallType.InstrumentState
            };

            // The PRI arrays use SaveRecallType.InstrumentData, while the other emitter arrays use
            // InstrumentState.
            _targetEmitterPriEnable = new BooleanParameterArray
            {
                Key = "TargetEmitterPriEnable",
                DefaultValue = false,
                Size = EmitterCount,
                SaveRecallType = SaveRecallType.InstrumentData
            };

            // MinimumValue 0 keeps the PRI bounds from going negative.
            _targetEmitterLowerPri = new TimeParameterArray
            {
                Key = "TargetEmitterLowerPri",
                DefaultValue = 0,
                MinimumValue = 0,
                Size = EmitterCount,
                SaveRecallType = SaveRecallType.InstrumentData
            };
            _targetEmitterUpperPri = new TimeParameterArray
            {
                Key = "TargetEmitterUpperPri",
                DefaultValue = 0,
                MinimumValue = 0,
                Size = EmitterCount,
                SaveRecallType = SaveRecallType.InstrumentData
            };

            _targetEmitterScoreEnable = new BooleanParameterArray
            {
                Key = "TargetEmitterScoreEnable",
                DefaultValue = false,
                Size = EmitterCount,
                SaveRecallType = SaveRecallType.InstrumentState
            };
            // Both score bounds are limited to 0 to 1. The lower defaults to 0 and the upper to 1,
            // so by default they span the whole allowed range.
            _targetEmitterLowerScore = new DoubleParameterArray
            {
                Key = "TargetEmitterLowerScore",
                DefaultValue = 0,
                MinimumValue = 0,
                MaximumValue = 1.0,
                Size = EmitterCount,
                SaveRecallType = SaveRecallType.InstrumentState
            };
            _targetEmitterUpperScore = new DoubleParameterArray
            {
                Key = "TargetEmitterUpperScore",
                DefaultValue = 1.0,
                MinimumValue = 0,
                MaximumValue = 1.0,
                Size = EmitterCount,
                SaveRecallType = SaveRecallType.InstrumentState
            };

            _emitterPulseDisplayMode = new EnumParameter<EmitterPulseDisplayModeType>(true)
            {
                Key = "EmitterPulseDisplayMode",
                DefaultValue = EmitterPulseDisplayModeType.All,
                SaveRecallType = SaveRecallType.InstrumentState
            };

            // Defaults to true, so every emitter is shown until it is switched off.
            _targetEmitterDisplayEnable = new BooleanParameterArray
            {
                Key = "TargetEmitterDisplayEnable",
                DefaultValue = true,
                Size = EmitterCount,
                SaveRecallType = SaveRecallType.InstrumentState
            };

            // The value is taken once from the registry at construction. SaveRecallType.None keeps
            // it out of saved state, so a recall cannot overwrite it.
            _isPriDeinterleavingSupported = new BooleanParameter
            {
                Key = "IsPriDeinterleavingSupported",
                Value = SupportsPriDeinterleaving(),
                SaveRecallType = SaveRecallType.None
            };

            // InitializeParameters must run before AddScpi, so the modulation array already has
            // its key and size when it is bound.
            InitializeParameters();
            AddScpi();
        }

        private void InitializeParameters()
        {
            // Overrides the array default of false for element 0 only, so just the first emitter
            // starts enabled.
            _targetEmitterEnable[0].DefaultValue = true;
            _targetEmitterModulation.Key = "TargetEmitterModulation";
            _targetEmitterModulation.Size = EmitterCount;
            _targetEmitterModulation.SaveRecallType = SaveRecallType.InstrumentState;

            // Indexes every element, so each array used here must already hold EmitterCount
            // entries from its constructor.
            for (int ii = 0; ii < EmitterCount; ii++)
            {
                // Both frequency bounds get the same accuracy and a format ending in Hz, so a
                // lower and an upper value print alike.
                _targetEmitterLowerFrequency[ii].Accuracy = AccuracyFactory.Complex(12, 0);
                _targetEmitterLowerFrequency[ii].FormatString = "{0:A13}Hz";
                _targetEmitterUpperFrequency[ii].Accuracy = AccuracyFactory.Complex(12, 0);
                _targetEmitterUpperFrequency[ii].FormatString = "{0:A13}Hz";

                _targetEmitterLowerAmplitude[ii].FormatString = "{0:A4}dBm";
                _targetEmitterUpperAmplitude[ii].FormatString = "{0:A4}dBm";

                _targetEmitterLowerPri[ii].FormatString = "{0:A5}s";
                _targetEmitterUpperPri[ii].FormatString = "{0:A5}s";

                // F2 prints two decimals, e.g. 0.5 shows as "0.50".
                _targetEmitterLowerScore[ii].FormatString = "{0:F2}";
                _targetEmitterUpperScore[ii].FormatString = "{0:F2}";
            }
        }

        private void AddScpi()
        {
            // When the license check fails, no parameter in this factory gets a SCPI command.
            if (PulseMeasurement.Is2FpLicenseAvailable())
            {
                SetScpiCommand(_targetEmitterEnable, ":CALCulate:PULSe:EMITter<4>:ENABle", false);
                SetScpiCommand(_targetEmitterFrequencyEnable, ":CALCulate:PULSe:EMITter<4>:FREQuency:ENABle", false);
                SetScpiCommand(_targetEmitterLowerFrequency, ":CALCulate:PULSe:EMITter<4>:FREQuency:LOWer", false);
                SetScpiCommand(_targetEmitterUpperFrequency, ":CALCulate:PULSe:EMITter<4>:FREQuency:UPPer", false);
                SetScpiCommand(_targetEmitterModulationEnable, ":CALCulate:PULSe:EMITter<4>:MODulation:ENABle", false);
                SetScpiCommand(_targetEmitterModulation, ":CALCulate:PULSe:EMITter<4>:MODulation:TYPe", false);
                SetScpiCommand(_targetEmitterAmplitudeEnable, ":CALCulate:PULSe:EMITter<4>:AMPLitude:ENABle", false);
                SetScpiCommand(_targetEmitterLowerAmplitude, ":CALCulate:PULSe:EMITter<4>:AMPLitude:LOWer", false);
                SetScpiCommand(_targetEmitterUpperAmplitude, ":CALCulate:PULSe:EMITter<4>:AMPLitude:UPPer", false);
                SetScpiCommand(_targetEmitterScoreEnable, ":CALCulate:PULSe:EMITter<4>:SCORe:ENABle", false);
                SetScpiCommand(_targetEmitterLowerScore, ":CALCulate:PULSe:EMITter<4>:SCORe:LOWer", false);
                SetScpiCommand(_targetEmitterUpperScore, ":CALCulate:PULSe:EMITter<4>:SCORe:UPPer", false);
                // PRI commands are bound only when the registry flag is set. Without it, the PRI
                // arrays exist but get no SCPI command.
                if (SupportsPriDeinterleaving())
                {
                    SetScpiCommand(_targetEmitterPriEnable, ":CALCulate:PULSe:EMITter<4>:PRI:ENABle", false);
                    SetScpiCommand(_targetEmitterLowerPri, ":CALCulate:PULSe:EMITter<4>:PRI:LOWer", false);
                    SetScpiCommand(_targetEmitterUpperPri, ":CALCulate:PULSe:EMITter<4>:PRI:UPPer", false);
                }
                // Unlike the array commands, the display mode is a single enum parameter: its
                // pattern uses an empty <>, and the call has no trailing false argument.
                SetScpiCommand(_emitterPulseDisplayMode, ":DISPlay:PULSe:EMITter<>:MODe");
                SetScpiCommand(_targetEmitterDisplayEnable, ":DISPlay:PULSe:EMITter<4>:STATe", false);
            }
        }

        /// <summary>
        /// Returns true only when the EnablePulsePriDeinterleaving value is found under
        /// PlatformInfo and is true; a failed lookup or a false value both give false. It is called
        /// twice, for the parameter value and in AddScpi, and each call reads the registry again.
        /// </summary>
        static private bool SupportsPriDeinterleaving()
        {

            if (!RegHelper.TryGetKeyValue<bool>(RegistryKeys.PlatformInfo, "EnablePulsePriDeinterleaving", out bool enablePulsePriDeinterleaving)
                || !enablePulsePriDeinterleaving)
            {
                return false;
            }
            return true;
        }
    }
}
