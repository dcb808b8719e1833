/*
 * Builds the parameter objects for waveform data acquisition and binds most of them to SCPI
 * commands. The constructor creates ADC and LO dither flags, the LO mixing mode, power readouts,
 * clipping and dBFS levels, trigger and decimation settings, the LO mode and DPD settings.
 * Preselector adjust and the internal preamp parameters are taken from the instrument data
 * dictionary when present and created only if absent. The platform database read into
 * _mixingModesAvailable decides, both in the constructor and in SetupScpiCommand, whether the
 * mixing-mode parameter is enabled and given a command. SetupScpiCommand runs last in the
 * constructor and so needs every field already built.
 */
using System.Collections;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.MAC.PhysicsEnums;
using Agilent.Physics;
using LOMode = BriroDor.MAC.PhysicsEnums.LOMode;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Factory class for blocks
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryDataAcq : StateFactoryBase
    {
        #region

        /// <summary>
        /// Filled in the constructor; with zero minimum, value and default, it also supplies the
        /// starting values of m_BSize.
        /// </summary>
        private IIntParameter m_UsedAcqPoints;
        private IIntParameter m_BSize;
        private IBooleanParameter m_AdcDither;
        private IBooleanParameter m_AdcDitherAuto;
        private IBooleanParameter m_AdcCorrectionState;
        private IBooleanParameter _LoDitherState;
        private IEnumParameter _LoMixingMode;
        /// <summary>
        /// Mixing modes listed by the platform database; a null array or one of length 1 or less
        /// disables the LO mixing-mode parameter and skips its SCPI command.
        /// </summary>
        private object[] _mixingModesAvailable;
        private IAmplitudeParameter m_MaxPwr;
        private IAmplitudeParameter m_MinPwr;
        private IAmplitudeParameter m_MeanPwr;
        private IAmplitudeParameter m_MeanCurrentPwr;
        private IRelativeAmplitudeParameter m_PeakToMean;
        private IAmplitudeParameter m_MaxCurrentIQPwr;
        private IAmplitudeParameter m_MinCurrentIQPwr;

        /// <summary>
        /// May be a parameter shared through the data dictionary rather than one owned by this
        /// factory.
        /// </summary>
        private IFrequencyParameter m_PreselAdjust;
        /// <summary>
        /// Shared with another measurement through the data dictionary when that entry exists.
        /// </summary>
        private IBooleanParameter m_InternalPreampOnOff;
        private IEnumParameter m_InternalPreampBand;

        private IAmplitudeParameter m_ClippingLevel;
        private IAmplitudeParameter m_dBFS;
        private IIntParameter m_VideoDecimation;
        private IBooleanParameter m_VideoDecimationOnOff;
        private IBooleanParameter m_TriggerInterpolateBwcc;
        private ITimeParameter m_TriggerErrorOffset;
        private IAmplitudeUnitParameter m_units;
        private IBooleanParameter m_IsSettingUp;
        private IEnumParameter m_LoMode;
        private IBooleanParameter m_RecallingState;
        private IBooleanParameter m_RestartHook;

        private IBooleanParameter _dpdEnabled;
        private IIntParameter _dpdLutSize;
        private IIntParameter _dpdLutPolynomialOrderAmAm;
        private IIntParameter _dpdLutPolynomialOrderAmPm;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data dictionary that comes from instrument</param>
        public StateFactoryDataAcq(IDataDictionary data)
            : base("StateFactoryDataAcq")
        {
            // Its PDB table supplies the "AuxWBDIFAvailable" and "PreselHwExists" flags read later
            // in this constructor.
            var activeIfDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");

            // A missing system data service leaves hashData null, and the default one-element
            // mixing-mode array is kept.
            var sys = InstrumentServiceProvider.GetService<ISystemDataService>();
            var hashData = (sys != null ? sys.DataDictionary.SafeGet<Hashtable>("PlatformDatabase") : null);
            // The one-element array has length 1, so it already counts as "no mixing modes" when
            // no platform database is found.
            _mixingModesAvailable = new object[1];
            if (hashData != null)
            {
                // The "as" cast gives null when the key is absent or not an object array, which
                // also disables mixing mode below.
                _mixingModesAvailable = hashData["MixingModesAvailable"] as object[];
            }

            // Amplitude units
            m_units = new AmplitudeUnitParameter { Key = "Y Axis Unit" };
            // The chained assignment sets the default and the current value to dBm together; the
            // power readouts below use this as their unit.
            m_units.Value = m_units.DefaultValue = AntennaAmplitudeUnit.dBm;

            // Used Acquisition points
            m_UsedAcqPoints = new IntParameter
            {
                Key = "WAV_ActualAcqPoints",
                FormattedValueSuffix = " samples",
                MinValue = 0,
                Value = 0,
                DefaultValue = 0,
                SaveRecallType = SaveRecallType.Data
            };

            // Default and value are copied from m_UsedAcqPoints, both 0 here; range 0 to 900000,
            // and SaveRecallType.None keeps it out of saved state.
            m_BSize = new IntParameter
            {
                Key = "WAV_BSize",
                FormattedValueSuffix = " samples",
                MinValue = 0,
                MaxValue = 900000,
                DefaultValue = m_UsedAcqPoints.DefaultValue,
                Value = m_UsedAcqPoints.Value,
                SaveRecallType = SaveRecallType.None
            };

            //ADC Dithering
            m_AdcDither = new BooleanParameter
            {
                Key = "WAV_AdcDither",
                Value = false,
                DefaultValue = false,
                SaveRecallType = SaveRecallType.Data,
                DisabledErrorMessage = "Feature not available with current IF Path"
            };

            //Force ADC Dithering On for Ambient
            m_AdcDitherAuto = new BooleanParameter
            {
                Key = "WAV_AdcDitherAuto",
                Value = false,
                DefaultValue = false,
                SaveRecallType = SaveRecallType.Data,
                DisabledErrorMessage = "Feature not available with current IF Path"
            };

            // ADC Correction
            m_AdcCorrectionState = new BooleanParameter
            {
                Key = "WAV_AdcCorrectionState",
                Value = true,
                DefaultValue = true,
                SaveRecallType = SaveRecallType.Data
            };

            //LO Dither
            bool auxHw = (bool)activeIfDB.PDB["AuxWBDIFAvailable"];
            // Starts disabled, and its default enable state is also false, so it stays off until
            // other code enables it.
            _LoDitherState = new BooleanParameter
            {
                Key = "LoDither",
                Value = false,
                DefaultValue = false,
                DefaultEnableState = false,
                Enabled = false
            };

            // The disabled message depends on the hardware flag: with the auxiliary path present
            // it names the dependency, otherwise it reports a required option with a status
            // number.
            if (auxHw)
                _LoDitherState.DisabledErrorMessage = MessageResource.Common_LoDitherOnlyWithH1G;
            else
            {
                // Without auxHw both an error number and a message are set; with auxHw only the
                // message is.
                _LoDitherState.DisabledErrorNumber = StatusNumbers.OptRequiredForFunc;
                _LoDitherState.DisabledErrorMessage = MessageResource.Common_OptH1GRequired;
            }

            //LO Mixing Mode 
            _LoMixingMode = new EnumParameter<ImageShiftMixingLockEnum>(false)
            {
                Key = "LoMixingMode"
            };
            // Exactly two members, both passed true as the second argument to
            // CreateEnumMemberInfo.
            _LoMixingMode.Members.Add(EnumUtils.CreateEnumMemberInfo(ImageShiftMixingLockEnum.Unlocked, true));
            _LoMixingMode.Members.Add(EnumUtils.CreateEnumMemberInfo(ImageShiftMixingLockEnum.Locked, true));
            // Unlocked is both the default and the starting value.
            _LoMixingMode.Value = _LoMixingMode.DefaultValue = ImageShiftMixingLockEnum.Unlocked;
            // Set whether or not the parameter is disabled below, so it is ready if another path
            // disables it.
            _LoMixingMode.DisabledErrorMessage = MessageResource.Common_OnlyWithRfInput;

            // Same test as in SetupScpiCommand but inverted; for example a two-element array keeps
            // the parameter enabled and gets ":LO:MIXMode", while a one-element array disables it.
            if (_mixingModesAvailable == null || (_mixingModesAvailable.Length <= 1))
            {
                // Both the current and default enable states are cleared so a reset does not
                // re-enable it.
                _LoMixingMode.Enabled = false;
                _LoMixingMode.DefaultEnableState = false;
            }

            // Max Power
            m_MaxPwr = new AmplitudeParameter
            {
                Key = "WAV_MaxCurPwr",
                MinValue = -1e6,
                MaxValue = 1e6,
                DefaultValue = 0.0,
                Value = 0.0,
                AmplitudeUnit = m_units,
                SaveRecallType = SaveRecallType.Data,
                FormatString = "{0:A4}dBm",
                FormattedValue = "-10 dBm"
            };

            // Min Power
            m_MinPwr = new AmplitudeParameter
            {
                Key = "WAV_MinCUrPwr",
                MinValue = -1e6,
                MaxValue = 1e6,
                DefaultValue = 0.0,
                Value = 0.0,
                AmplitudeUnit = m_units,
                SaveRecallType = SaveRecallType.Data,
                FormatString = "{0:A4}dBm",
                FormattedValue = "-10 dBm"
            };

            // Mean Power
            m_MeanPwr = new AmplitudeParameter
            {
                Key = "WAV_MeanPwr",
                MinValue = -1e6,
                MaxValue = 1e6,
                AmplitudeUnit = m_units,
                FormatString = "{0:A4}dBm",
                FormattedValue = "-10 dBm",
                Value = 0.0,
                DefaultValue = 0.0,
                SaveRecallType = SaveRecallType.Data
            };

            // Mean Current Power
            m_MeanCurrentPwr = new AmplitudeParameter
            {
                Key = "WAV_MeanCurrentPwr",
                MinValue = -1e6,
                MaxValue = 1e6,
                AmplitudeUnit = m_units,
                FormatString = "{0:A4}dBm",
                FormattedValue = "-10 dBm",
                Value = 0.0,
                DefaultValue = 0.0,
                SaveRecallType = SaveRecallType.Data
            };

            // Peak To Mean
            m_PeakToMean = new RelativeAmplitudeParameter
            {
                Key = "WAV_PeakToMean",
                MinValue = 0.0,
                MaxValue = 1e6,
                FormatString = "{0:A4} dB",
                FormattedValue = "10 dB",
                Value = 0.0,
                DefaultValue = 0.0,
                SaveRecallType = SaveRecallType.Data
            };

            //Max IQ Current Peaks
            m_MaxCurrentIQPwr = new AmplitudeParameter
            {
                Key = "WAV_MaxCurrentIQPwr",
                MinValue = double.MinValue,
                MaxValue = double.MaxValue,
                Value = -999.0,
                DefaultValue = -999.0,
                SaveRecallType = SaveRecallType.Data
            };

            //Min IQ Current Peaks
            m_MinCurrentIQPwr = new AmplitudeParameter
            {
                Key = "WAV_MinCurrentIQPwr",
                MinValue = double.MinValue,
                MaxValue = double.MaxValue,
                Value = double.MaxValue,
                DefaultValue = double.MaxValue,
                SaveRecallType = SaveRecallType.Data
            };

            //Preselector Adjust
            m_PreselAdjust = data["Preselector Adjust"] as IFrequencyParameter;

            // Only when no shared "Preselector Adjust" entry exists, or it is not an
            // IFrequencyParameter, is a local one built.
            if (m_PreselAdjust == null)
            {
                // The range is open only when the PDB reports preselector hardware; otherwise
                // minimum and maximum are both 0, pinning the value at 0.
                m_PreselAdjust = new FrequencyParameter()
                {
                    Key = "Preselector Adjust",
                    DisplayName = SoftpanelResources.PreselAdjust,
                    FormattedValue = "1.0000 MHz", // given the range of -15 to +15 it seems like Mhz is a reasonable initial value.
                    MinValue = ((bool)activeIfDB.PDB["PreselHwExists"]) ? double.MinValue : .0000,
                    MaxValue = ((bool)activeIfDB.PDB["PreselHwExists"]) ? double.MaxValue : .0000,
                    Value = 0.0000,
                    DefaultValue = 0.0000,
                    SaveRecallType = SaveRecallType.Data
                };
            }
            // Runs for the shared parameter as well as for a local one, so it disables the shared
            // object too.
            m_PreselAdjust.Enabled = false;

            //Internal Preamp On/Off - Share parameter with SPAN.
            m_InternalPreampOnOff = data.SafeGet<IBooleanParameter>("Internal Preamp");
            // A new local parameter is made only when the dictionary has no "Internal Preamp"
            // entry of this type.
            if (m_InternalPreampOnOff == null)
            {
                // Its disabled message is fixed here; nothing in this file changes the enabled
                // state.
                m_InternalPreampOnOff = new BooleanParameter
                {
                    Key = "Internal Preamp",
                    Value = false,
                    DefaultValue = false,
                    DisabledErrorMessage = MessageResource.Common_PreampUnavailWithEAtten,
                    SaveRecallType = SaveRecallType.Data
                };
            }

            //Share parameter with SPAN.
            m_InternalPreampBand = data.SafeGet<IEnumParameter>("Internal Preamp Band");


            // Same pattern as the preamp switch: reuse the shared band or create one starting at
            // Low.
            if (m_InternalPreampBand == null)
            {
                m_InternalPreampBand = new EnumParameter<PreampBand>(true)
                {
                    Key = "Internal Preamp Band",
                    Value = PreampBand.Low,
                    DefaultValue = PreampBand.Low,
                    SaveRecallType = SaveRecallType.Data
                };
            }


            // Takes the shared "Impedance" parameter, range -999 to 999, starting at -999, shown
            // with two decimals.
            m_ClippingLevel = new AmplitudeParameter()
            {
                Key = "ClippingLevel",
                Impedance = data.SafeGet<IImpedanceParameter>("Impedance"),
                FormatString = "{0:F2} dBm",
                FormattedValue = "0.00 dBm",
                Accuracy = new FixedAccuracy(2),
                MaxValue = 999.0,
                MinValue = -999.0,
                Value = -999.0,
                DefaultValue = -999.0,
            };

            // Built with the same impedance, range, starting value and format as the clipping
            // level, under its own key.
            m_dBFS = new AmplitudeParameter()
            {
                Key = "dBFs",
                Impedance = data.SafeGet<IImpedanceParameter>("Impedance"),
                FormatString = "{0:F2} dBm",
                FormattedValue = "0.00 dBm",
                Accuracy = new FixedAccuracy(2),
                MaxValue = 999.0,
                MinValue = -999.0,
                Value = -999.0,
                DefaultValue = -999.0,

            };

            // Starts at 1 with no range set here; m_VideoDecimationOnOff is a separate on/off
            // flag.
            m_VideoDecimation = new IntParameter
            {
                Key = "WAV_VideoDecimation",
                Value = 1,
                DefaultValue = 1,
                SaveRecallType = SaveRecallType.Data
            };

            m_VideoDecimationOnOff = new BooleanParameter
            {
                Key = "WAV_VideoDecimationOnOff",
                Value = false,
                DefaultValue = false,
                SaveRecallType = SaveRecallType.Data
            };

            // Starts true, unlike most flags in this constructor.
            m_TriggerInterpolateBwcc = new BooleanParameter
            {
                Key = "WAV_TriggerInterpolateBwcc",
                Value = true,
                DefaultValue = true,
                SaveRecallType = SaveRecallType.Data
            };
            // Time offset starting at 0 and saved with the data.
            m_TriggerErrorOffset = new TimeParameter
            {
                Key = "WAV_TriggerErrorOffset",
                Value = 0.0,
                DefaultValue = 0.0,
                SaveRecallType = SaveRecallType.Data
            };
            // No SaveRecallType is set, and no SCPI command is bound to it below.
            m_IsSettingUp = new BooleanParameter
            {
                Key = "WAV_IsSettingUp",
                Value = false,
                DefaultValue = false
            };

            // Members are added by hand with short names and indices 0 to 3, rather than all enum
            // values being taken automatically.
            m_LoMode = new EnumParameter<LOMode>(false)
            {
                Key = "WAV_LoMode"
            };
            m_LoMode.Members.Add(new EnumMemberInfo(LOMode.SourceLockNarrow, "SLN", null, "SLN", 0, true, true));
            m_LoMode.Members.Add(new EnumMemberInfo(LOMode.SourceLockWide, "SLW", null, "SLW", 1, true, true));
            m_LoMode.Members.Add(new EnumMemberInfo(LOMode.DirectLockNarrow, "DLN", null, "DLN", 2, true, true));
            m_LoMode.Members.Add(new EnumMemberInfo(LOMode.DirectLockWide, "DLW", null, "DLW", 3, true, true));
            // DirectLockNarrow is the default and starting mode.
            m_LoMode.Value = m_LoMode.DefaultValue = LOMode.DirectLockNarrow;

            // Not saved or recalled, so it is not carried across a state recall.
            m_RecallingState = new BooleanParameter
            {
                Key = "Recall",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallType.None
            };

            // Also excluded from save and recall.
            m_RestartHook = new BooleanParameter
            {
                Key = "RestartHook",
                Value = false,
                DefaultValue = false,
                SaveRecallType = SaveRecallType.None
            };

            // DPD is off by default but saved with the data.
            _dpdEnabled = new BooleanParameter
            {
                Key = "dpdEnable",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallType.Data,
            };

            // Range 1 to 10000, default 1000.
            _dpdLutSize = new IntParameter
            {
                Key = "dpdLutSize",
                DefaultValue = 1000,
                Value = 1000,
                MaxValue = 10000,
                MinValue = 1,
                SaveRecallType = SaveRecallType.Data
            };

            // AM-AM polynomial order, range 1 to 10, default 5.
            _dpdLutPolynomialOrderAmAm = new IntParameter
            {
                Key = "dpdLutPolynomialOrderAmAm",
                DefaultValue = 5,
                Value = 5,
                MaxValue = 10,
                MinValue = 1,
                SaveRecallType = SaveRecallType.Data
            };

            // AM-PM order with the same range and default as the AM-AM order.
            _dpdLutPolynomialOrderAmPm = new IntParameter
            {
                Key = "dpdLutPolynomialOrderAmPm",
                DefaultValue = 5,
                Value = 5,
                MaxValue = 10,
                MinValue = 1,
                SaveRecallType = SaveRecallType.Data
            };

            // Called last because it hands every field built above to SetScpiCommand; earlier,
            // some would still be null.
            SetupScpiCommand("[:SENSe]:WAVeform", data);
        }

        /// <summary>
        /// Sets up all the SCPI commands
        /// </summary>
        /// <param name="node">SCPI base node</param>
        protected void SetupScpiCommand(string node, IDataDictionary data)
        {
            // m_AdcDither can be reached by three commands: this one with true as its third
            // argument, an alias and ":PDITher".
            SetScpiCommand(m_AdcDither, node + ":ADC:DITHer[:STATe]", true);


            // Registered as an alias of the ADC dither command, not as a separate command.
            SetScpiCommandAlias(m_AdcDither, node + ":WBIF:ADC:DITHer");
            SetScpiCommand(m_AdcDither, node + ":PDITher");

            // Auto dither and ADC correction each get a single command under the waveform node.
            SetScpiCommand(m_AdcDitherAuto, node + ":ADC:DITHer:AUTO[:STATe]");
            SetScpiCommand(m_AdcCorrectionState, node + ":WBIF:ADCCorrect");


            // Registered even while the parameter is disabled; its disabled message covers that
            // state.
            SetScpiCommand(_LoDitherState, node + ":LO:DITHer[:STATe]");

            // Must match the constructor test: the command is added only when the parameter was
            // left enabled.
            if (_mixingModesAvailable != null && (_mixingModesAvailable.Length > 1))
            {
                SetScpiCommand(_LoMixingMode, node + ":LO:MIXMode", true);
            }

            // When no internal preamp is available, the shared preamp parameters get no command
            // here.
            if (IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_InternalPreampOnOff, node + ScpiStrings.SensPowRfGainStat);
                SetScpiCommand(m_InternalPreampBand, node + ScpiStrings.SensPowRfGainBand);
            }

            // Uses an absolute path instead of the waveform node, with false as the third
            // argument.
            SetScpiCommand(m_ClippingLevel, "[:SENSe]:POWer[:RF]:RANGe:CLIPping:LEVel", false);

            // Both trigger settings are under the node's ":TRIGger" subtree.
            SetScpiCommand(m_TriggerErrorOffset, node + ":TRIGger:EOFFset");
            SetScpiCommand(m_TriggerInterpolateBwcc, node + ":TRIGger:INTerpolate");
            // Ties the block size, range 0 to 900000, to ":BSIZe".
            SetScpiCommand(m_BSize, node + ":BSIZe");
            // The LO mode and the dBFS level use absolute diagnostic and service paths.
            SetScpiCommand(m_LoMode, ":DIAGnostic:WAVeform:LO");
            SetScpiCommand(m_dBFS, ":SERVice[:PRODuction]:ADC:DIRect:LEVel", false);

            // dpd
            SetScpiCommand(_dpdEnabled, node + ":DPD:ENABle");
            // The three DPD settings share the ":DPD" branch, with the two polynomial orders under
            // ":PORDer".
            SetScpiCommand(_dpdLutSize, node + ":DPD:LUTSize");
            SetScpiCommand(_dpdLutPolynomialOrderAmAm, node + ":DPD:PORDer:AMAM");
            SetScpiCommand(_dpdLutPolynomialOrderAmPm, node + ":DPD:PORDer:AMPM");
        }
    }
}
