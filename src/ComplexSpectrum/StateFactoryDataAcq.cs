/*
 * Builds the acquisition settings for a complex spectrum measurement as parameter objects, each
 * with a key, range, default, enable state and save/recall category, then binds a subset of them
 * to SCPI command paths. The constructor reads the active IF database from the supplied data
 * dictionary and the platform database from the system data service. From these it sets
 * hardware-dependent limits and availability: the sample-rate maximum, LO mixing mode, dBFS
 * availability and the LO dither error messages. Only after every field exists does it call
 * SetupScpiCommand with the "[:SENSe]:SPECtrum" node, because that method reads the fields and the
 * mixing-mode array. Some parameters, such as _xStart, _IsSettingUp and _acqCombined, get neither
 * a SCPI path nor a save/recall category here.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using System;
using System.Collections;
using System.ComponentModel;
using Agilent.Physics;
using LOMode = BriroDor.MAC.PhysicsEnums.LOMode;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// An empty designer category keeps Visual Studio from opening the class in a component
    /// designer; the class itself only creates and configures parameters in its constructor.
    /// </summary>
    [DesignerCategory("")]
    public class StateFactoryDataAcq : StateFactoryBase
    {
        #region Variables
        /// <summary>
        /// Acquired point count, limited to 0..IoUtils.MaxIQPoints with a default of 705.
        /// </summary>
        private IIntParameter _ActualAcqPoints;
        private ITimeParameter _xStart;
        private ITimeParameter _CaptureTime;
        /// <summary>
        /// Paired with _CaptureTime: it copies that parameter's maximum so it can hold any
        /// requested time, but starts at 0 rather than at the requested default.
        /// </summary>
        private ITimeParameter _Used_CaptureTime;
        private IBooleanParameter _CaptureTimeHasChanged;
        private IBooleanParameter _acqCombined;
        private IBooleanParameter _AdcDitherState;
        private IBooleanParameter _AdcDitherAuto;
        private IBooleanParameter _AdcCorrectionState;
        private IBooleanParameter _LoDitherState;
        private IEnumParameter _LoMixingMode;
        /// <summary>
        /// Raw array taken from the platform database; only its length is used. More than one entry
        /// enables the LO mixing mode and gives it a SCPI command.
        /// </summary>
        private object[] _mixingModesAvailable;
        private IAmplitudeParameter _ClippingLevel;
        private IAmplitudeParameter _DBFS;
        private IBooleanParameter _DbfsState;
        private IBooleanParameter _DbfsAvailable;
        private IIntParameter _Decimation;
        private IEnumParameter _DecimationAutoMan;
        private IDoubleParameter _MinPointsPerRbw;
        private IFrequencyParameter _SampleRate;
        private IDoubleParameter _SampleInterval;
        private ITimeParameter _TriggerErrorOffset;
        private IAmplitudeParameter _MaxCurrentFftPwr;
        private IAmplitudeParameter _MaxCurrentIQPwr;
        private IBooleanParameter _InternalPreampOnOff;
        private IEnumParameter _InternalPreampBand;
        /// <summary>
        /// This flag and the restart, preset, recall and memory-restriction flags below are all
        /// either left without a save/recall category or set to None, so none of them is stored
        /// with the measurement state.
        /// </summary>
        private IBooleanParameter _IsSettingUp;
        private IEnumParameter _LoMode;
        private IBooleanParameter _DeferRestart;
        private IBooleanParameter _RestartHook;
        private IBooleanParameter _PresettingState;
        private IBooleanParameter _RecallingState;
        private IBooleanParameter _MemoryRestrictionOccurred;
        #endregion

        #region Constructors

        /// <summary>
        /// The active IF database must be in the dictionary, because the constructor later
        /// dereferences activeIF.PDB, AuxWB and WBPath without null checks.
        /// </summary>
        public StateFactoryDataAcq(IDataDictionary data) : base("StateFactoryDataAcq")
        {
            ActiveIFDatabase activeIF = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            // Computed once here for _DbfsAvailable's enable state; the dBFS message choice
            // further down calls the same helper again with the same arguments.
            bool isHwDbFsAvailable = IFPathStateHelpers.IsHwDbFsAvailable(activeIF, false);

            ISystemDataService platformDB = InstrumentServiceProvider.GetService<ISystemDataService>();
            // When the system data service is not registered, platformDatabase stays null and the
            // mixing-mode array keeps its one-element default.
            Hashtable platformDatabase = (platformDB != null) ? platformDB.DataDictionary.SafeGet<Hashtable>("PlatformDatabase") : null;
            // The one-element default has Length 1, so without platform data the mixing mode ends
            // up disabled and gets no SCPI command.
            _mixingModesAvailable = new object[1];
            if (platformDatabase != null)
            {
                // An "as" cast returns null if the entry is missing or is not an object array;
                // both the enable check and SetupScpiCommand treat null the same way as a length
                // of 1 or less.
                _mixingModesAvailable = platformDatabase["MixingModesAvailable"] as object[];
            }

            _ActualAcqPoints = new IntParameter();
            _ActualAcqPoints.Key = "SPEC_ActualAcqPoints";
            _ActualAcqPoints.MaxValue = IoUtils.MaxIQPoints;
            _ActualAcqPoints.MinValue = 0;
            _ActualAcqPoints.DefaultValue = 705;
            _ActualAcqPoints.Value = 705;
            // TMComplexSpectrum places the value in this measurement's saved and recalled
            // settings. Parameters left without this line, or set to None, are not stored.
            _ActualAcqPoints.SaveRecallType = BriroDor.Utils.SettingDataType.TMComplexSpectrum; //SAV_SETTINGS


            _xStart = new TimeParameter();
            _xStart.Key = "xStart";
            // The chained assignment sets the default to 0 first, then copies it into the value.
            _xStart.Value = _xStart.DefaultValue = 0;

            _CaptureTime = new TimeParameter();
            _CaptureTime.Key = "SPEC_SweepTime";
            _CaptureTime.FormatString = "{0:A5} s";
            _CaptureTime.FormattedValue = "1.0000";
            _CaptureTime.MaxValue = 20.0;
            _CaptureTime.MinValue = 0.0;
            _CaptureTime.DefaultValue = 2.3556e-05;
            // The value starts at the default of 2.3556e-05 s, which lies inside the 0..20 s range
            // set just above.
            _CaptureTime.Value = _CaptureTime.DefaultValue;
            _CaptureTime.SaveRecallType = BriroDor.Utils.SettingDataType.TMComplexSpectrum; //SAV_SETTINGS

            _Used_CaptureTime = new TimeParameter();
            _Used_CaptureTime.Key = "SPEC_Used_SweepTime";
            _Used_CaptureTime.FormatString = "{0:A5} s";
            _Used_CaptureTime.FormattedValue = "1.0000";
            // Uses the same upper limit as the requested capture time, so a copy of any accepted
            // request always fits.
            _Used_CaptureTime.MaxValue = _CaptureTime.MaxValue;
            _Used_CaptureTime.MinValue = 0.0;
            _Used_CaptureTime.DefaultValue = 0.0;
            _Used_CaptureTime.Value = 0.0;
            _Used_CaptureTime.SaveRecallType = BriroDor.Utils.SettingDataType.TMComplexSpectrum; //SAV_SETTINGS

            _CaptureTimeHasChanged = new BooleanParameter();
            _CaptureTimeHasChanged.Key = "SPEC_CaptureTimeHasChanged";
            _CaptureTimeHasChanged.DefaultValue = false;
            _CaptureTimeHasChanged.Value = _CaptureTimeHasChanged.DefaultValue;
            _CaptureTimeHasChanged.SaveRecallType = BriroDor.Utils.SettingDataType.TMComplexSpectrum; //SAV_SETTINGS

            _acqCombined = new BooleanParameter();
            _acqCombined.Key = "AcqCombined";
            _acqCombined.Value = _acqCombined.DefaultValue = false;

            _AdcDitherState = new BooleanParameter();
            _AdcDitherState.Key = "SPEC_AdcDitherState";
            _AdcDitherState.DefaultValue = false;
            _AdcDitherState.Value = _AdcDitherState.DefaultValue;
            _AdcDitherState.SaveRecallType = BriroDor.Utils.SettingDataType.TMComplexSpectrum; //SAV_SETTINGS

            _AdcDitherAuto = new BooleanParameter();
            _AdcDitherAuto.Key = "SPEC_AdcDitherAuto";
            _AdcDitherAuto.DefaultValue = true;
            _AdcDitherAuto.Value = true;
            _AdcDitherAuto.SaveRecallType = BriroDor.Utils.SettingDataType.TMComplexSpectrum; //SAV_SETTINGS


            _AdcCorrectionState = new BooleanParameter();
            _AdcCorrectionState.Key = "SPEC_AdcCorrectionState";
            _AdcCorrectionState.Value = _AdcCorrectionState.DefaultValue = true;
            _AdcCorrectionState.SaveRecallType = BriroDor.Utils.SettingDataType.TMComplexSpectrum; //SAV_SETTINGS

            // The PDB entry must hold a boxed bool; unboxing a missing or differently typed entry
            // throws before any LO dither setup happens.
            bool isIFA4UX = (bool)activeIF.PDB["AuxWBDIFAvailable"];
            _LoDitherState = new BooleanParameter();
            _LoDitherState.Key = "LoDither";
            _LoDitherState.DefaultValue = false;
            _LoDitherState.Value = _LoDitherState.DefaultValue;
            // LO dither starts disabled on every hardware path. The branch below only selects
            // which disabled-error message is reported, plus the HardwareMissing SCPI error number
            // when the auxiliary wideband IF is absent.
            _LoDitherState.Enabled = _LoDitherState.DefaultEnableState = false;
            if (isIFA4UX)
            {
                _LoDitherState.DisabledErrorMessage = MessageResource.Common_LoDitherOnlyWithH1G;
            }
            else
            {
                _LoDitherState.DisabledErrorNumber = ScpiStatusNumber.HardwareMissing;
                _LoDitherState.DisabledErrorMessage = MessageResource.Common_OptH1GRequired;
            }

            _LoMixingMode = new EnumParameter<ImageShiftMixingLockEnum>(false);
            _LoMixingMode.Key = "LoMixingMode";
            _LoMixingMode.Members.Add(EnumUtils.CreateEnumMemberInfo(BriroDor.Types.ImageShiftMixingLockEnum.UnlockedMixing, true));
            _LoMixingMode.Members.Add(EnumUtils.CreateEnumMemberInfo(BriroDor.Types.ImageShiftMixingLockEnum.LockedMixing, true));
            // Both members are added as enabled, and UnlockedMixing is the starting value.
            _LoMixingMode.Value = _LoMixingMode.DefaultValue = ImageShiftMixingLockEnum.UnlockedMixing;
            _LoMixingMode.DisabledErrorMessage = MessageResource.Common_OnlyWithRfInput;
            // The mixing mode stays enabled only when the platform reports at least two modes.
            // This is the inverse of the condition that registers its SCPI command, so the two
            // always agree.
            if (_mixingModesAvailable == null || _mixingModesAvailable.Length <= 1)
            {
                _LoMixingMode.Enabled = false;
                _LoMixingMode.DefaultEnableState = false;
            }

            _ClippingLevel = new AmplitudeParameter();
            _ClippingLevel.Key = "ClippingLevel";
            // Takes the impedance parameter from the dictionary, so the dBm conversion of this
            // level follows the measurement's impedance setting; _DBFS does the same below.
            _ClippingLevel.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            _ClippingLevel.FormatString = "{0:F2} dBm";
            _ClippingLevel.FormattedValue = "0.00 dBm";
            _ClippingLevel.Accuracy = new FixedAccuracy(2);
            _ClippingLevel.MaxValue = 999;
            _ClippingLevel.MinValue = -999;
            // Starts at the bottom of its −999..999 range.
            _ClippingLevel.Value = _ClippingLevel.DefaultValue = -999;


            _DBFS = new AmplitudeParameter();
            _DBFS.Key = "dBFs";
            _DBFS.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            _DBFS.FormatString = "{0:F2} dBm";
            _DBFS.FormattedValue = "0.00 dBm";
            _DBFS.Accuracy = new FixedAccuracy(2);
            _DBFS.MaxValue = 999;
            _DBFS.MinValue = -999;
            _DBFS.Value = _DBFS.DefaultValue = -999;
            // dBFS starts disabled whatever the hardware; hardware availability is recorded
            // separately in _DbfsAvailable.
            _DBFS.Enabled = _DBFS.DefaultEnableState = false;

            _DbfsState = new BooleanParameter();
            _DbfsState.Key = "dBFsState";
            _DbfsState.DefaultValue = false;
            _DbfsState.Value = _DbfsState.DefaultValue;
            _DbfsState.Enabled = _DbfsState.DefaultEnableState = false;
            // The default disabled message is the no-power-options resource. When hardware dBFS is
            // available it is replaced by fixed text, but the parameter remains disabled either
            // way.
            string statusMsg = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.Common_NoPwrOptions_msg);
            if (IFPathStateHelpers.IsHwDbFsAvailable(activeIF, false))
            {
                statusMsg = "Feature not available with this setup";
            }
            _DbfsState.DisabledErrorMessage = statusMsg;

            _DbfsState.SaveRecallType = BriroDor.Utils.SettingDataType.TMComplexSpectrum; //SAV_SETTINGS

            _DbfsAvailable = new BooleanParameter();
            _DbfsAvailable.Key = "DBFSAvailable";
            _DbfsAvailable.DefaultValue = false;
            _DbfsAvailable.Value = _DbfsAvailable.DefaultValue = false;
            // The value of this flag always starts false; only its enable state carries the
            // hardware result computed at the top of the constructor.
            _DbfsAvailable.Enabled = _DbfsAvailable.DefaultEnableState = isHwDbFsAvailable;

            _Decimation = new IntParameter();
            _Decimation.Key = "SPEC_Decimation";
            _Decimation.MaxValue = 1000;
            _Decimation.MinValue = 0;
            // The default of 1 lies in the 0..1000 range, and _DecimationAutoMan starts at Auto.
            _Decimation.DefaultValue = 1;
            _Decimation.Value = _Decimation.DefaultValue;
            _Decimation.SaveRecallType = BriroDor.Utils.SettingDataType.TMComplexSpectrum; //SAV_SETTINGS

            _DecimationAutoMan = new EnumParameter<AutoMan>(false);
            _DecimationAutoMan.Key = "SPEC_DecimationAutoMan";
            // Man and Auto are registered with indices 0 and 1 and SCPI mnemonics MAN and AUTO;
            // their display names come from the resource catalog through delegates.
            _DecimationAutoMan.Members.Add(new EnumMemberInfo(AutoMan.Man, "Man", delegate { return BriroDor.Application.ResourceCatalog.EnumDisplayNames.CommonMan; }, "MAN", 0, true, true));
            _DecimationAutoMan.Members.Add(new EnumMemberInfo(AutoMan.Auto, "Auto", delegate { return BriroDor.Application.ResourceCatalog.EnumDisplayNames.CommonAuto; }, "AUTO", 1, true, true));
            _DecimationAutoMan.DefaultValue = AutoMan.Auto;
            _DecimationAutoMan.Value = AutoMan.Auto;
            _DecimationAutoMan.SaveRecallType = BriroDor.Utils.SettingDataType.TMComplexSpectrum; //SAV_SETTINGS

            _MinPointsPerRbw = new DoubleParameter();
            _MinPointsPerRbw.Key = "SPEC_MinPnts/Rbw";
            _MinPointsPerRbw.DisplayName = "Min Pnts/RBW";
            _MinPointsPerRbw.FormattedValue = "1.0";
            _MinPointsPerRbw.FormatString = "{0:F1}";
            _MinPointsPerRbw.MaxValue = 100;
            _MinPointsPerRbw.MinValue = 0.1;
            // The default of 3.1 lies inside the 0.1..100 range set above.
            _MinPointsPerRbw.DefaultValue = 3.1;
            _MinPointsPerRbw.Value = 3.1;
            _MinPointsPerRbw.SaveRecallType = BriroDor.Utils.SettingDataType.TMComplexSpectrum; //SAV_SETTINGS

            _SampleRate = new FrequencyParameter();
            _SampleRate.Key = "SPEC_SampleRate";
            _SampleRate.MinValue = 0;
            // Fallback maximum of 300 MHz, used only when neither an auxiliary wideband path nor a
            // wideband path exists.
            double maxValue = 300000000;

            // determine the maximum from the active IF path, auxiliary wideband path preferred
            if (activeIF.AuxWB != null)
            {
                // The path's MaxSampleRate entry must be a boxed double for this unboxing cast to
                // succeed.
                maxValue = (double)activeIF.AuxWB["MaxSampleRate"];
            }
            else if (activeIF.WBPath != null)
            {
                maxValue = (double)activeIF.WBPath["MaxSampleRate"];
            }

            _SampleRate.MaxValue = maxValue;

            double spectrumMinBinSize = 8000000;
            if (IoUtils.IsIfioAsRfio)
            {
                spectrumMinBinSize = 1850000000;
            }

            _SampleRate.Value = _SampleRate.DefaultValue = 1.0 * spectrumMinBinSize * 1.25;
            _SampleRate.SaveRecallType = BriroDor.Utils.SettingDataType.TMComplexSpectrum; //SAV_SETTINGS

            _SampleInterval = new DoubleParameter();
            _SampleInterval.Key = "SPEC_SampleInterval";
            _SampleInterval.MinValue = 0;
            _SampleInterval.Value = _SampleInterval.DefaultValue = 0;
            _SampleInterval.SaveRecallType = BriroDor.Utils.SettingDataType.TMComplexSpectrum; //SAV_SETTINGS

            _TriggerErrorOffset = new TimeParameter();
            _TriggerErrorOffset.Key = "SPEC_TriggerErrorOffset";
            _TriggerErrorOffset.Value = _TriggerErrorOffset.DefaultValue = 0;
            // None keeps the trigger error offset out of saved states even though it has a SCPI
            // command below.
            _TriggerErrorOffset.SaveRecallType = BriroDor.Utils.SettingDataType.None; //None

            _MaxCurrentFftPwr = new AmplitudeParameter();
            _MaxCurrentFftPwr.Key = "SPEC_MaxCurrentFftPwr";
            // The full double range lets any measured peak power be stored without clamping; −999
            // is the starting value.
            _MaxCurrentFftPwr.MinValue = Double.MinValue;
            _MaxCurrentFftPwr.MaxValue = Double.MaxValue;
            _MaxCurrentFftPwr.DefaultValue = -999;
            _MaxCurrentFftPwr.Value = _MaxCurrentFftPwr.DefaultValue;
            _MaxCurrentFftPwr.SaveRecallType = BriroDor.Utils.SettingDataType.TMComplexSpectrum; //SAV_SETTINGS

            _MaxCurrentIQPwr = new AmplitudeParameter();
            _MaxCurrentIQPwr.Key = "SPEC_MaxCurrentIQPwr";
            _MaxCurrentIQPwr.MinValue = Double.MinValue;
            _MaxCurrentIQPwr.MaxValue = Double.MaxValue;
            _MaxCurrentIQPwr.DefaultValue = -999;
            _MaxCurrentIQPwr.Value = _MaxCurrentIQPwr.DefaultValue;
            _MaxCurrentIQPwr.SaveRecallType = BriroDor.Utils.SettingDataType.TMComplexSpectrum; //SAV_SETTINGS

            _InternalPreampOnOff = new BooleanParameter();
            _InternalPreampOnOff.Key = "Internal Preamp";
            _InternalPreampOnOff.DisabledErrorMessage = MessageResource.Common_PreampUnavailWithEAtten;
            _InternalPreampOnOff.DefaultValue = false;
            _InternalPreampOnOff.Value = _InternalPreampOnOff.DefaultValue;
            _InternalPreampOnOff.SaveRecallType = BriroDor.Utils.SettingDataType.TMComplexSpectrum; //SAV_SETTINGS

            // Unlike the other enum parameters, it is built with true and gets no explicit members
            // here; its default is PreampBand.Low.
            _InternalPreampBand = new EnumParameter<PreampBand>(true);
            _InternalPreampBand.Key = "Internal Preamp Band";
            _InternalPreampBand.DefaultValue = PreampBand.Low;
            _InternalPreampBand.Value = _InternalPreampBand.DefaultValue;
            _InternalPreampBand.SaveRecallType = BriroDor.Utils.SettingDataType.TMComplexSpectrum; //SAV_SETTINGS

            _IsSettingUp = new BooleanParameter();
            _IsSettingUp.Key = "SPEC_IsSettingUp";
            _IsSettingUp.Value = _IsSettingUp.DefaultValue = false;

            _LoMode = new EnumParameter<LOMode>(false);
            _LoMode.Key = "SPEC_LoMode";
            _LoMode.Members.Add(new EnumMemberInfo(LOMode.SinglePhaseNotch, "SLN", null, "SLN", 0, true, true));
            _LoMode.Members.Add(new EnumMemberInfo(LOMode.SinglePhaseWide, "SLW", null, "SLW", 1, true, true));
            _LoMode.Members.Add(new EnumMemberInfo(LOMode.DualPhaseNotch, "DLN", null, "DLN", 2, true, true));
            _LoMode.Members.Add(new EnumMemberInfo(LOMode.DualPhaseWide, "DLW", null, "DLW", 3, true, true));
            _LoMode.Members.Add(new EnumMemberInfo(LOMode.SpectrumLocked, "SLM", null, "SLM", 4, true, true));
            _LoMode.Members.Add(new EnumMemberInfo(LOMode.LowNoiseWide, "LNW", null, "LNW", 5, true, true));
            _LoMode.Members.Add(new EnumMemberInfo(LOMode.DualPhaseLocked, "FLL", null, "FLL", 6, true, true));
            _LoMode.Members.Add(new EnumMemberInfo(LOMode.LowNoiseWideMax, "WBM", null, "WBM", 7, true, true));
            _LoMode.Members.Add(new EnumMemberInfo(LOMode.DualPhaseWideMax, "WBW", null, "WBW", 8, true, true));
            _LoMode.Members.Add(new EnumMemberInfo(LOMode.CrystalOscillator, "XO", null, "XO", 9, true, true));
            _LoMode.Members.Add(new EnumMemberInfo(LOMode.CalInputAnalyzer, "CIA", null, "CIA", 10, true, true));
            // Eleven LO modes are registered with indices 0 through 10 and three-letter SCPI
            // mnemonics (XO has two), all without display-name delegates. DualPhaseNotch is the
            // starting value.
            _LoMode.Value = _LoMode.DefaultValue = LOMode.DualPhaseNotch;

            _DeferRestart = new BooleanParameter();
            _DeferRestart.Key = "SPEC_DeferRestart";
            _DeferRestart.DefaultValue = false;
            _DeferRestart.Value = _DeferRestart.DefaultValue;
            _DeferRestart.SaveRecallType = BriroDor.Utils.SettingDataType.None; //None

            _RestartHook = new BooleanParameter();
            _RestartHook.Key = "RestartHook";
            _RestartHook.Value = _RestartHook.DefaultValue = false;
            _RestartHook.SaveRecallType = BriroDor.Utils.SettingDataType.None; //None

            _RecallingState = new BooleanParameter();
            _RecallingState.Key = "Recall";
            _RecallingState.DefaultValue = false;
            _RecallingState.Value = _RecallingState.DefaultValue;
            _RecallingState.SaveRecallType = BriroDor.Utils.SettingDataType.None; //None

            _PresettingState = new BooleanParameter();
            _PresettingState.Key = "Presetting";
            _PresettingState.Value = _PresettingState.DefaultValue = false;
            _PresettingState.SaveRecallType = BriroDor.Utils.SettingDataType.None; //None

            _MemoryRestrictionOccurred = new BooleanParameter();
            _MemoryRestrictionOccurred.Key = "SPEC_MemoryRestrictionOccurred";
            _MemoryRestrictionOccurred.Value = _MemoryRestrictionOccurred.DefaultValue = false;
            _MemoryRestrictionOccurred.SaveRecallType = BriroDor.Utils.SettingDataType.None; //None

            // Must run last, since SetupScpiCommand reads the fields and _mixingModesAvailable set
            // above.
            SetupScpiCommand("[:SENSe]:SPECtrum", data);
        }
        #endregion


        #region State factory methods
        /// <summary>
        /// sets up the scpi commands (utilized during the constructor)
        /// </summary>
        /// <param name="node">scpi node</param>
        /// <param name="data">data dictionary</param>
        protected void SetupScpiCommand(string node, IDataDictionary data)
        {
            // The three paths registered here and below all reach the same _AdcDitherState, so a
            // change through any one of them shows through the others.
            SetScpiCommand(_AdcDitherState, node + ":ADC:DITHer[:STATe]", true, true);

            // scpi alias
            SetScpiCommandAlias(_AdcDitherState, node + ":WBIF:ADC:DITHer", true, true);

            // PDitherState should be identical to AdcDitherStateParameter
            SetScpiCommandAlias(_AdcDitherState, node + ":PDITher", true, true);

            SetScpiCommand(_AdcDitherAuto, node + ":ADC:DITHer:AUTO[:STATe]", true, true);

            SetScpiCommand(_AdcCorrectionState, node + ":WBIF:ADCCorrect", true, true);
            SetScpiCommand(_LoDitherState, node + ":LO:DITHer[:STATe]", true, true);
            // Registers the mixing-mode command under exactly the condition that kept the
            // parameter enabled in the constructor.
            if (_mixingModesAvailable != null && _mixingModesAvailable.Length > 1)
            {
                SetScpiCommand(_LoMixingMode, node + ":LO:MIXMode", true, true);
            }
            SetScpiCommand(_MinPointsPerRbw, node + ":FFT:RBWPoints", true, true);

            // IPA scpi points providing scpi access
            if (IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(_InternalPreampOnOff, node + ScpiStrings.SensPowRfGainStat, true, true);
                SetScpiCommand(_InternalPreampBand, node + ScpiStrings.SensPowRfGainBand, true, true);
            }

            // This path does not use node, so the clipping level sits under the general
            // power-range tree rather than the spectrum subtree. The LO mode and capture-time
            // commands likewise go under :DIAGnostic.
            SetScpiCommand(_ClippingLevel, "[:SENSe]:POWer[:RF]:RANGe:CLIPping:LEVel", false, true);

            SetScpiCommand(_LoMode, ":DIAGnostic:SPECtrum:LO", true, true);

            // scpi parameters
            SetScpiCommand(_SampleRate, node + ":SRATe", false, true);

            SetScpiCommand(_TriggerErrorOffset, node + ":TRIGger:EOFFset", false, true);

            // The level and its state flag get separate commands, the flag under the level's path
            // with :STATe appended. Both parameters begin disabled from the constructor.
            SetScpiCommand(_DBFS, node + ":DBFS", false, true);
            SetScpiCommand(_DbfsState, node + ":DBFS:STATe", true, true);

            SetScpiCommand(_CaptureTime, ":DIAGnostic:SPECtrum:ACQTime", false, true);
        }
        #endregion
    }
}
