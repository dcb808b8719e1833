/*
 * Builds the complete set of settings for a WLAN list-sequence flexible capture inside a single
 * constructor. It creates scalar setup values such as attenuation, level margins, trigger slopes
 * and levels, timeouts and service modes, plus fixed-size tables sized 135, 45 and 405 entries.
 * Each parameter gets its limits, default, display text, increments and save/recall group, and
 * most scalars are bound to a SCPI path through the inherited SetScpiCommand; none of the tables
 * is bound here. Construction order matters where one parameter reads another, because the hidden
 * "actual" and mirrored settings copy defaults from parameters built earlier. Platform frequency
 * limits are read from the PlatformDatabase entry of the instrument data dictionary, so that entry
 * must exist before this factory is created.
 */
using Agilent.Physics;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System.ComponentModel;
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    #region Format Factory Class
    /// <summary>
    /// Holds each flexible capture setting as a private field and creates all of them in the
    /// constructor, passing its own name to StateFactoryBase. The empty DesignerCategory keeps
    /// design-time tooling from opening the class in a designer view.
    /// </summary>
    [DesignerCategory("")]
    class FlexCapParameterStateFactory : StateFactoryBase
    {
        #region Private Variables
        /// <summary>
        /// User mechanical attenuation, whole dB from 0 to 70; the hidden m_ActualMechAtten below
        /// uses the same range and copies its default from this one.
        /// </summary>
        private IRelativeAmplitudeParameter m_MechanicalAttenuation;
        /// <summary>
        /// Preselector on/off flag, off by default.
        /// </summary>
        private IBooleanParameter m_UsePreselectorState;
        /// <summary>
        /// Auto Set RF Levels switch, on by default; the disable messages on Mech Atten and IF Gain
        /// refer to this setting.
        /// </summary>
        private IBooleanParameter m_AutoSetRfLevels;
        /// <summary>
        /// Rule used when RF levels are set automatically, defaulting to HighestSignificantPeak.
        /// </summary>
        private IEnumParameter m_AutoSetRfLevelRules;
        /// <summary>
        /// Minimum SNR margin in dB, -100 to 100, default 15.
        /// </summary>
        private IRelativeAmplitudeParameter m_MinSnrMargin;
        /// <summary>
        /// Peak power margin in dB, 0 to 10, default 5.
        /// </summary>
        private IRelativeAmplitudeParameter m_PeakPowerMargin;
        /// <summary>
        /// Trigger timeout in seconds, 1 µs to 4000 s, default 2 s; whether it applies is held
        /// separately in m_TriggerTimeoutState.
        /// </summary>
        private ITimeParameter m_TriggerTimeout;
        private IBooleanParameter m_TriggerTimeoutState;
        /// <summary>
        /// Maximum mixer level, -50 to -10, default -15, reachable only through a service SCPI
        /// path.
        /// </summary>
        private IAmplitudeParameter m_MaxMixerLevel;
        private IBooleanParameter m_AbortOnLimitFail;
        private IBooleanParameter m_AbortOnError;
        /// <summary>
        /// IF gain choice; the hidden m_ActualIFGain is built right after it from its default.
        /// </summary>
        private IEnumParameter m_IFGain;
        private IEnumParameter m_RFBustTrigSlope;
        private IEnumParameter m_VideoTrigSlope;
        private IEnumParameter m_Ext1TrigSlope;
        private IEnumParameter m_Ext2TrigSlope;
        private IAmplitudeParameter m_Ext1TrigLevel;
        private IAmplitudeParameter m_Ext2TrigLevel;
        /// <summary>
        /// Trigger glitch mask type and time form a hidden pair under the service trigger branch;
        /// the type defaults to Off.
        /// </summary>
        private IEnumParameter m_TrigGlitchMaskType;
        private ITimeParameter m_TrigGlitchMaskTime;
        private IEnumParameter m_ResultType;
        private IBooleanParameter m_InitPreparingState;
        /// <summary>
        /// Number of acquisitions, 1 to 135; 135 is also the size of every per-acquisition table
        /// below.
        /// </summary>
        private IIntParameter m_NumberOfAcquisitions;
        /// <summary>
        /// Number of bursts, 1 to 45; 45 is also the size of every shadow table.
        /// </summary>
        private IIntParameter m_NumberOfBursts;
        /// <summary>
        /// Per-acquisition table of 135 entries, each an analysis step number from 1 to 405.
        /// </summary>
        private IIntParameterArray m_AnalysisStepsReference;
        /// <summary>
        /// The following tables each hold one entry per acquisition (135 entries), except
        /// m_AnalysisStepExpectedPower, which holds one entry per analysis step (405 entries).
        /// </summary>
        private IEnumParameterArray m_AcqRadioStandard;
        private IFrequencyParameterArray m_AcqFrequency;
        private IAmplitudeParameterArray m_AcqPeakPower;
        private IAmplitudeParameterArray m_AcqExpectedPower;
        private IRelativeAmplitudeParameterArray m_AcqElectronicAtten;
        private IEnumParameterArray m_AcqInstrumentGainEnum;
        private ITimeParameterArray m_AcqTransitionTime;
        private ITimeParameterArray m_AcqPrefixTime;
        private ITimeParameterArray m_AcqDuration;
        private IEnumParameterArray m_AcqInputTrigger;
        private IAmplitudeParameterArray m_AcqTriggerLevel;
        private ITimeParameterArray m_AcqTriggerDelay;
        private IAmplitudeParameterArray m_AnalysisStepExpectedPower;

        /// <summary>
        /// Shadow tables repeat the per-entry limits, defaults and increments of the matching
        /// acquisition tables but hold 45 entries instead of 135. The radio-standard shadow uses a
        /// different enum type, WlanListSequencerRadioStandard, with its own default.
        /// </summary>
        private IEnumParameterArray m_AcqRadioStandardShadow;
        private IFrequencyParameterArray m_AcqFrequencyShadow;
        private ITimeParameterArray m_AcqDurationShadow;        
        private ITimeParameterArray m_AcqPrefixTimeShadow;
        private IAmplitudeParameterArray m_AcqPeakPowerShadow;
        private IAmplitudeParameterArray m_AcqExpectedPowerShadow;
        private ITimeParameterArray m_AcqTransitionTimeShadow;
        private IEnumParameterArray m_AcqInputTriggerShadow;
        private IAmplitudeParameterArray m_AcqTriggerLevelShadow;
        private ITimeParameterArray m_AcqTriggerDelayShadow;

        /// <summary>
        /// Total analysis steps, 1 to 405. The value 405 is also the size of the per-step tables
        /// below and the MaxValue of every entry in the step-number tables, and it equals 3 × 135,
        /// just as 135 equals 3 × 45.
        /// </summary>
        private IIntParameter m_TotalAnalysisSteps;
        /// <summary>
        /// Per-acquisition count of analysis steps, 135 entries, each from 1 to 405.
        /// </summary>
        private IIntParameterArray m_NumberOfAnalysisSteps;
        private IIntParameterArray m_AnalysisSteps;
        /// <summary>
        /// Per-step offset and interval tables, 405 entries each, both limited to 0 to 1 s.
        /// </summary>
        private ITimeParameterArray m_AnalysisStepOffset;
        private ITimeParameterArray m_AnalysisStepInterval;
        /// <summary>
        /// Per-step integer bit map, 405 entries, each from 0 to 1073741824 (2^30); the default of
        /// 1 sets only the lowest bit.
        /// </summary>
        private IIntParameterArray m_AnalysisStepMeasBitMap;
        /// <summary>
        /// The "actual" parameters hold values kept next to the user settings. Mech atten and IF
        /// gain are hidden; the two actual tables are left visible.
        /// </summary>
        private IRelativeAmplitudeParameter m_ActualMechAtten;
        private IEnumParameter m_ActualIFGain;
        private IRelativeAmplitudeParameterArray m_ActualAcqElectronicAtten;
        private IEnumParameterArray m_ActualPreampModeEnum;

        // Internal
        private IEnumParameter m_SeqAnalyzerOpMode;
        private IEnumParameter m_SlowIQStatus;
        /// <summary>
        /// Slow IQ acquisition number, 0 to 135.
        /// </summary>
        private IIntParameter m_SlowIQAcqNumber;
        /// <summary>
        /// Folder path for slow IQ data, defaulting to a folder under the user's personal documents
        /// folder.
        /// </summary>
        private IStringParameter m_SlowIQStoringPath;
        /// <summary>
        /// Per-acquisition slow IQ IF bandwidth, sample interval and decimation factor, 135 entries
        /// each.
        /// </summary>
        private IFrequencyParameterArray m_SlowIQAcqIFBW;
        private ITimeParameterArray m_SlowIQAcqSampleInterval;
        private IIntParameterArray m_SlowIQAcqDecimationFactor;
        /// <summary>
        /// Simulation state, file type and file path sit under the BIQData SIMulation SCPI branch.
        /// </summary>
        private IEnumParameter m_SimulationState;
        private IEnumParameter m_SimulationFileType;
        private IStringParameter m_SimulationFilePath;

        /// <summary>
        /// Diagnostic logging flag; it is the only parameter in this factory that is not saved or
        /// recalled.
        /// </summary>
        private IBooleanParameter m_DiagLogBebopParam;
        /// <summary>
        /// Accelerate level, integer 0 to 10, default 0.
        /// </summary>
        private IIntParameter m_AccelerateLevel;
        #endregion
        #region Constructor

        /// <summary>FlexCapParameterStateFactory constructor, create the flexible capture parameters and set defaults.</summary>
        /// <param name="data">Pointer to the instrument unique data dictionary</param>
        /// <param name="app">Pointer to the parent analyzer control</param>
        /// <param name="MeasNode">Node name of the measurement</param>
        public FlexCapParameterStateFactory(IDataDictionary data, ApplicationBase app, string MeasNode)
          : base("FlexibleCaptureParameterStateFactory")
        {
            // The as-cast yields null when the PlatformDatabase entry is absent or is not a
            // Hashtable. The next lines index the table directly, so a null table makes
            // construction fail at the first lookup that follows.
            Hashtable platform = data["PlatformDatabase"] as Hashtable;
            AssertUtil.DebugAssert("SequenceAnalyzer", platform != null, "Couldn't get Platform Database", "");
            // The explicit cast requires the RbwSetTenPercent entry to be a double[]; any other
            // stored type throws InvalidCastException.
            var rbwSetTenPercent = (double[])platform["RbwSetTenPercent"];

            //Parameters
            //Setup
            //--Settings
            // Mechanical Attenuation
            var ampUnit = new AmplitudeUnitParameter();
            ampUnit.Value = AntennaAmplitudeUnit.PowerFromInput;
            // Mechanical attenuation: whole-dB entry from 0 to 70 with attenuator-specific knob,
            // step and quantization providers.
            m_MechanicalAttenuation = new RelativeAmplitudeParameter();
            // Fixed(0) accuracy together with the "F0" format shows and keeps whole dB, for
            // example 10 dB rather than 10.0 dB.
            m_MechanicalAttenuation.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            m_MechanicalAttenuation.CustomerVisible = true;
            m_MechanicalAttenuation.DisabledErrorMessage = "Mech Atten setting is disabled when Auto Set RF Level is on";
            m_MechanicalAttenuation.DefaultEnableState = true;
            // The enable state starts from DefaultEnableState, so the initial state matches the
            // default, which here is enabled.
            m_MechanicalAttenuation.Enabled = m_MechanicalAttenuation.DefaultEnableState;
            m_MechanicalAttenuation.DefaultValue = 0.0;
            m_MechanicalAttenuation.DisplayName = "Mech Atten";
            m_MechanicalAttenuation.FormatString = "{0:F0} dB";
            m_MechanicalAttenuation.Key = "List Seq Mech Atten";
            m_MechanicalAttenuation.MinValue = 0;
            m_MechanicalAttenuation.MaxValue = 70;
            m_MechanicalAttenuation.NanAllowed = false;
            // One RelativeAmplitudeParameter holding 2 is handed to the knob, step and
            // quantization providers. All three therefore reference the same object, and changing
            // its Value would affect every one of them.
            var value = new RelativeAmplitudeParameter();
            value.Value = 2;
            m_MechanicalAttenuation.RpgProvider = new MechAttenRpgProvider(value);
            m_MechanicalAttenuation.StepProvider = new MechAttenStepProvider(value);
            m_MechanicalAttenuation.EntryQuantizer = new MechAttenQuantizationProvider(value);
            // FreqParameters is the save/recall group used by every parameter in this factory
            // except m_DiagLogBebopParam.
            m_MechanicalAttenuation.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_MechanicalAttenuation.Value = m_MechanicalAttenuation.DefaultValue;
            // In SCPI notation, bracketed nodes are optional and uppercase letters form the short
            // form. For example, ":WLS:POW:ATT 10" and ":SENSe:WLSequence:POWer:RF:ATTenuation 10"
            // address the same node.
            this.SetScpiCommand(m_MechanicalAttenuation, "[:SENSe]:WLSequence:POWer[:RF]:ATTenuation");
            
            // "Actual" Mechanical Attenuation (invisible parameter)
            m_ActualMechAtten = new RelativeAmplitudeParameter();
            m_ActualMechAtten.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
            m_ActualMechAtten.CustomerVisible = false;
            m_ActualMechAtten.DisabledErrorMessage = "";
            m_ActualMechAtten.DefaultEnableState = true;
            m_ActualMechAtten.Enabled = m_ActualMechAtten.DefaultEnableState;
            // The default is copied from m_MechanicalAttenuation, so that parameter must be fully
            // built before this line. Both parameters start at the same 0 dB.
            m_ActualMechAtten.DefaultValue = m_MechanicalAttenuation.DefaultValue;
            m_ActualMechAtten.Key = "List Seq Actual Mech Atten";
            m_ActualMechAtten.MinValue = 0;
            m_ActualMechAtten.MaxValue = 70;
            m_ActualMechAtten.NanAllowed = false;
            m_ActualMechAtten.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_ActualMechAtten.Value = m_ActualMechAtten.DefaultValue;
            // This one is registered under the service branch with an extra false argument, unlike
            // the customer-facing mech atten path.
            this.SetScpiCommand(m_ActualMechAtten, ":SERVice[:PRODuction]:WLSequence:POWer[:RF]:ATTenuation:ACTual", false);

            // Preselector State
            m_UsePreselectorState = new BooleanParameter();
            // Preselector flag: off by default and bound to the PRESelector:STATe path.
            m_UsePreselectorState.DefaultValue = false;
            m_UsePreselectorState.Key = "List Seq Use Presel";
            m_UsePreselectorState.Value = m_UsePreselectorState.DefaultValue;
            m_UsePreselectorState.SaveRecallType = SettingSaveRecall.FreqParameters;
            this.SetScpiCommand(m_UsePreselectorState, "[:SENSe]:WLSequence:POWer[:RF]:PRESelector:STATe");
            
            // Auto Set RF Levels
            m_AutoSetRfLevels = new BooleanParameter();
            // Auto Set RF Levels starts on. The disabled-by-default IF Gain below carries a
            // message naming this setting.
            m_AutoSetRfLevels.DefaultValue = true;
            m_AutoSetRfLevels.Key = "Auto Set RF Levels";
            m_AutoSetRfLevels.Value = m_AutoSetRfLevels.DefaultValue;
            m_AutoSetRfLevels.SaveRecallType = SettingSaveRecall.FreqParameters;
            // Auto Set RF Level Rules
            m_AutoSetRfLevelRules = new EnumParameter<ListSequencerAutoRfLevelRules>(true);
            m_AutoSetRfLevelRules.CustomerVisible = true;
            m_AutoSetRfLevelRules.DefaultValue = ListSequencerAutoRfLevelRules.HighestSignificantPeak;
            m_AutoSetRfLevelRules.Key = "Auto Set Rf Level Rules";
            m_AutoSetRfLevelRules.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AutoSetRfLevelRules.Value = m_AutoSetRfLevelRules.DefaultValue;
            this.SetScpiCommand(m_AutoSetRfLevelRules, "[:SENSe]:WLSequence:ASRLevels:ARULes");
            // SNR Margin
            m_MinSnrMargin = new RelativeAmplitudeParameter();
            // SNR margin uses two-decimal accuracy. The knob moves in 0.01 dB and a step in 0.1
            // dB, so one step up from the default 15.00 gives 15.10.
            m_MinSnrMargin.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_MinSnrMargin.CustomerVisible = true;
            m_MinSnrMargin.DisabledErrorMessage = "";
            m_MinSnrMargin.Enabled = true;
            m_MinSnrMargin.DefaultValue = 15.0;
            m_MinSnrMargin.DisplayName = "SNR Margin";
            m_MinSnrMargin.FormatString = "{0:A4} dB";
            m_MinSnrMargin.Key = "Min SNR Margin";
            // A range from -100 to 100 dB allows negative margins, unlike the peak power margin
            // below, which cannot go under 0.
            m_MinSnrMargin.MinValue = -100;
            m_MinSnrMargin.MaxValue = 100;
            m_MinSnrMargin.NanAllowed = false;
            m_MinSnrMargin.RpgProvider = new ConstantStepProvider(0.01);
            m_MinSnrMargin.StepProvider = new ConstantStepProvider(0.1);
            m_MinSnrMargin.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_MinSnrMargin.Value = m_MinSnrMargin.DefaultValue;
            this.SetScpiCommand(m_MinSnrMargin, "[:SENSe]:WLSequence:ASRLevels:MSNRatio");
            // Peak Power Margin
            m_PeakPowerMargin = new RelativeAmplitudeParameter();
            // Peak power margin shares the SNR margin's accuracy, format and increments but is
            // limited to 0 to 10 dB with a 5 dB default.
            m_PeakPowerMargin.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_PeakPowerMargin.CustomerVisible = true;
            m_PeakPowerMargin.DisabledErrorMessage = "";
            m_PeakPowerMargin.Enabled = true;
            m_PeakPowerMargin.DefaultValue = 5.0;
            m_PeakPowerMargin.DisplayName = "Peak Power Margin";
            m_PeakPowerMargin.FormatString = "{0:A4} dB";
            m_PeakPowerMargin.Key = "Peak Power Margin";
            m_PeakPowerMargin.MinValue = 0;
            m_PeakPowerMargin.MaxValue = 10;
            m_PeakPowerMargin.NanAllowed = false;
            m_PeakPowerMargin.RpgProvider = new ConstantStepProvider(0.01);
            m_PeakPowerMargin.StepProvider = new ConstantStepProvider(0.1);
            m_PeakPowerMargin.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_PeakPowerMargin.Value = m_PeakPowerMargin.DefaultValue;
            this.SetScpiCommand(m_PeakPowerMargin, "[:SENSe]:WLSequence:ASRLevels:PPMargin");

            // Maximum Mixer Level
            m_MaxMixerLevel = new AmplitudeParameter();
            m_MaxMixerLevel.Key = "Maximum Mixer Level";
            m_MaxMixerLevel.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
            m_MaxMixerLevel.DisabledErrorMessage = "";
            m_MaxMixerLevel.Enabled = true;
            m_MaxMixerLevel.DefaultValue = -15;
            m_MaxMixerLevel.MinValue = -50;
            m_MaxMixerLevel.MaxValue = -10;
            m_MaxMixerLevel.NanAllowed = false;
            m_MaxMixerLevel.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_MaxMixerLevel.Value = m_MaxMixerLevel.DefaultValue;
            this.SetScpiCommand(m_MaxMixerLevel, ":SERVice[:PRODuction]:WLSequence:ASRLevels:MMLevel");
            // Trigger Timeout
            m_TriggerTimeout = new TimeParameter();
            m_TriggerTimeout.CustomerVisible = true;
            // The trigger timeout starts at 2 s. The knob moves in 1 µs and a step in 1 ms, and
            // the minimum of 1 µs keeps the timeout from reaching zero.
            m_TriggerTimeout.DefaultValue = 2.0;
            m_TriggerTimeout.DisplayName = "Trig Timeout";
            m_TriggerTimeout.DisabledErrorMessage = "";
            m_TriggerTimeout.Enabled = true;
            m_TriggerTimeout.FormatString = "{0:A3}s";
            m_TriggerTimeout.Key = "Trigger Timeout";
            m_TriggerTimeout.MinValue = 1e-6;
            m_TriggerTimeout.MaxValue = 4000.0;
            m_TriggerTimeout.NanAllowed = false;
            m_TriggerTimeout.RpgProvider = new ConstantStepProvider(1e-6);
            m_TriggerTimeout.StepProvider = new ConstantStepProvider(1e-3);
            m_TriggerTimeout.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TriggerTimeout.Value = m_TriggerTimeout.DefaultValue;
            this.SetScpiCommand(m_TriggerTimeout, "[:SENSe]:WLSequence:TIMeout:TRIGger");
            // Trigger Timeout State
            m_TriggerTimeoutState = new BooleanParameter();
            // The timeout state starts off, so the 2 s timeout value is set but not enabled by
            // default.
            m_TriggerTimeoutState.DefaultValue = false;
            m_TriggerTimeoutState.Key = "Trigger Timeout State";
            m_TriggerTimeoutState.Value = m_TriggerTimeoutState.DefaultValue;
            m_TriggerTimeoutState.SaveRecallType = SettingSaveRecall.FreqParameters;
            this.SetScpiCommand(m_TriggerTimeoutState, "[:SENSe]:WLSequence:TIMeout:TRIGger:STATe");

            // Abort on limit Fail
            m_AbortOnLimitFail = new BooleanParameter();
            // Abort-on-limit-fail and abort-on-error are independent flags, both off by default,
            // each bound to its own ABORt path.
            m_AbortOnLimitFail.DefaultValue = false;
            m_AbortOnLimitFail.Key = "Abort On Limit Fail";
            m_AbortOnLimitFail.Value = m_AbortOnLimitFail.DefaultValue;
            m_AbortOnLimitFail.SaveRecallType = SettingSaveRecall.FreqParameters;
            this.SetScpiCommand(m_AbortOnLimitFail, "[:SENSe]:WLSequence:ABORt:LIMit:FAIL[:STATe]");
            // Abort on error
            m_AbortOnError = new BooleanParameter();
            m_AbortOnError.DefaultValue = false;
            m_AbortOnError.Key = "Abort On Error";
            m_AbortOnError.Value = m_AbortOnError.DefaultValue;
            m_AbortOnError.SaveRecallType = SettingSaveRecall.FreqParameters;
            this.SetScpiCommand(m_AbortOnError, "[:SENSe]:WLSequence:ABORt:ERRor[:STATe]");
            // IF Gain
            m_IFGain = new EnumParameter<ListSequencerIFGain>(true);
            m_IFGain.CustomerVisible = true;
            m_IFGain.DisabledErrorMessage = "IF Gain not available due to Auto Set RF Level is on";
            m_IFGain.DefaultEnableState = false;
            m_IFGain.Enabled = m_IFGain.DefaultEnableState;
            m_IFGain.DefaultValue = ListSequencerIFGain.Auto;
            m_IFGain.Key = "List Seq IF Gain";
            m_IFGain.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_IFGain.Value = m_IFGain.DefaultValue;
            this.SetScpiCommand(m_IFGain, "[:SENSe]:WLSequence:IF:GAIN[:STATe]");
            // Actual IF Gain (invisible parameter must always be equal to IF Gain)
            m_ActualIFGain = new EnumParameter<ListSequencerIFGain>(true);
            m_ActualIFGain.CustomerVisible = false;
            m_ActualIFGain.DisabledErrorMessage = "";
            m_ActualIFGain.DefaultEnableState = true;
            m_ActualIFGain.Enabled = m_ActualIFGain.DefaultEnableState;
            // The default is copied from m_IFGain, so IF Gain must be created first. Both start at
            // Auto.
            m_ActualIFGain.DefaultValue = m_IFGain.DefaultValue;
            m_ActualIFGain.Key = "List Seq Actual IF Gain";
            m_ActualIFGain.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_ActualIFGain.Value = m_ActualIFGain.DefaultValue;
            this.SetScpiCommand(m_ActualIFGain, ":SERVice[:PRODuction]:WLSequence:IF:GAIN:ACTual", false);
            // Trigger
            m_RFBustTrigSlope = new EnumParameter<Slope>(true);
            m_RFBustTrigSlope.CustomerVisible = true;
            m_RFBustTrigSlope.DefaultValue = Slope.Rising;
            m_RFBustTrigSlope.Key = "List Seq RF Burst Trig Slope";
            m_RFBustTrigSlope.SaveRecallType = SettingSaveRecall.FreqParameters;
            // Value is set to Slope.Rising directly rather than from DefaultValue; the two are the
            // same here.
            m_RFBustTrigSlope.Value = Slope.Rising;
            this.SetScpiCommand(m_RFBustTrigSlope, ":TRIGger:WLSequence:RFBurst:SLOPe");
            
            m_VideoTrigSlope = new EnumParameter<Slope>(true);
            m_VideoTrigSlope.CustomerVisible = true;
            m_VideoTrigSlope.DefaultValue = Slope.Rising;
            m_VideoTrigSlope.Key = "List Seq Video Trig Slope";
            m_VideoTrigSlope.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_VideoTrigSlope.Value = Slope.Rising;
            this.SetScpiCommand(m_VideoTrigSlope, ":TRIGger:WLSequence:VIDeo:SLOPe");

            m_Ext1TrigSlope = new EnumParameter<Slope>(true);
            m_Ext1TrigSlope.CustomerVisible = true;
            m_Ext1TrigSlope.DefaultValue = Slope.Rising;
            m_Ext1TrigSlope.Key = "List Seq Ext1 Trig Slope";
            m_Ext1TrigSlope.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_Ext1TrigSlope.Value = Slope.Rising;
            this.SetScpiCommand(m_Ext1TrigSlope, ":TRIGger:WLSequence:EXTernal1:SLOPe");

            m_Ext2TrigSlope = new EnumParameter<Slope>(true);
            m_Ext2TrigSlope.CustomerVisible = true;
            m_Ext2TrigSlope.DefaultValue = Slope.Rising;
            m_Ext2TrigSlope.Key = "List Seq Ext2 Trig Slope";
            m_Ext2TrigSlope.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_Ext2TrigSlope.Value = Slope.Rising;
            this.SetScpiCommand(m_Ext2TrigSlope, ":TRIGger:WLSequence:EXTernal2:SLOPe");

            // A single AmplitudeUnitParameter object is created and assigned to both external
            // trigger levels below, so they reference the same unit object.
            var iAmplUnit = new AmplitudeUnitParameter();
            iAmplUnit.Value = AntennaAmplitudeUnit.PowerFromInput;
            m_Ext1TrigLevel = new AmplitudeParameter();
            m_Ext1TrigLevel.CustomerVisible = true;
            m_Ext1TrigLevel.DisabledErrorMessage = "";
            m_Ext1TrigLevel.Enabled = true;
            m_Ext1TrigLevel.Key = "List Seq Ext1 Trig Level";
            m_Ext1TrigLevel.SaveRecallType = SettingSaveRecall.FreqParameters;
            // Impedance is fetched from the instrument data dictionary by the "Impedance" key, and
            // the same lookup is repeated for the second external trigger level.
            m_Ext1TrigLevel.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            m_Ext1TrigLevel.InternalUnit = AntennaAmplitudeUnit.PowerFromInput;
            m_Ext1TrigLevel.AmplitudeUnit = iAmplUnit;
            // External 1 trigger level: default 1.2, range -5 to 5, knob 0.01, step 0.5. From 1.2,
            // two steps up reach 2.2.
            m_Ext1TrigLevel.DefaultValue = 1.2;
            m_Ext1TrigLevel.DisplayName = "Trig Level";
            m_Ext1TrigLevel.MinValue = -5.0;
            m_Ext1TrigLevel.MaxValue = 5.0;
            m_Ext1TrigLevel.NanAllowed = false;
            m_Ext1TrigLevel.RpgProvider = new ConstantStepProvider(.01);
            m_Ext1TrigLevel.StepProvider = new ConstantStepProvider(.5);
            m_Ext1TrigLevel.Value = m_Ext1TrigLevel.DefaultValue;
            this.SetScpiCommand(m_Ext1TrigLevel, ":TRIGger:WLSequence:EXTernal1:LEVel");

            // External 2 trigger level mirrors external 1 in range, increments, impedance and unit
            // object.
            m_Ext2TrigLevel = new AmplitudeParameter();
            m_Ext2TrigLevel.CustomerVisible = true;
            m_Ext2TrigLevel.DisabledErrorMessage = "";
            m_Ext2TrigLevel.Enabled = true;
            m_Ext2TrigLevel.Key = "List Seq Ext2 Trig Level";
            m_Ext2TrigLevel.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_Ext2TrigLevel.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            m_Ext2TrigLevel.InternalUnit = AntennaAmplitudeUnit.PowerFromInput;
            m_Ext2TrigLevel.AmplitudeUnit = iAmplUnit;
            m_Ext2TrigLevel.DefaultValue = 1.2;
            m_Ext2TrigLevel.DisplayName = "Trig Level";
            m_Ext2TrigLevel.MinValue = -5.0;
            m_Ext2TrigLevel.MaxValue = 5.0;
            m_Ext2TrigLevel.NanAllowed = false;
            m_Ext2TrigLevel.RpgProvider = new ConstantStepProvider(0.01);
            m_Ext2TrigLevel.StepProvider = new ConstantStepProvider(0.5);
            // Starts from m_Ext1TrigLevel.DefaultValue, which equals this parameter's own default
            // of 1.2, so both external levels begin at 1.2.
            m_Ext2TrigLevel.Value = m_Ext1TrigLevel.DefaultValue;
            this.SetScpiCommand(m_Ext2TrigLevel, ":TRIGger:WLSequence:EXTernal2:LEVel");

            // The glitch mask type is hidden and starts Off.
            m_TrigGlitchMaskType = new EnumParameter<ListSequencerTrigGlitchMaskType>(true);
            m_TrigGlitchMaskType.CustomerVisible = false;
            m_TrigGlitchMaskType.DefaultValue = ListSequencerTrigGlitchMaskType.Off;
            m_TrigGlitchMaskType.Key = "List Seq Trig Mask Type";
            m_TrigGlitchMaskType.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TrigGlitchMaskType.Value = m_TrigGlitchMaskType.DefaultValue;
            this.SetScpiCommand(m_TrigGlitchMaskType, ":SERVice[:PRODuction]:TRIGger:WLSequence:GMASk:TYPe");
            
            // Glitch mask time is hidden, defaults to 200 ns and is limited to 0 to 4 s, with no
            // custom increments.
            m_TrigGlitchMaskTime = new TimeParameter();
            m_TrigGlitchMaskTime.CustomerVisible = false;
            m_TrigGlitchMaskTime.DefaultValue = 200.0e-9;
            m_TrigGlitchMaskTime.DisabledErrorMessage = "";
            m_TrigGlitchMaskTime.Enabled = true;
            m_TrigGlitchMaskTime.Key = "List Seq Trig Mask Time";
            m_TrigGlitchMaskTime.MinValue = 0.0;
            m_TrigGlitchMaskTime.MaxValue = 4.0;
            m_TrigGlitchMaskTime.NanAllowed = false;
            m_TrigGlitchMaskTime.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TrigGlitchMaskTime.Value = m_TrigGlitchMaskTime.DefaultValue;
            this.SetScpiCommand(m_TrigGlitchMaskTime, ":SERVice[:PRODuction]:TRIGger:WLSequence:GMASk:TIMe");
            
            // Settings
            m_ResultType = new EnumParameter<ListSequencerResultType>(true);
            m_ResultType.CustomerVisible = true;
            m_ResultType.DefaultValue = ListSequencerResultType.Present;
            m_ResultType.Key = "List Seq Result Type";
            m_ResultType.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_ResultType.Value = ListSequencerResultType.Present;
            this.SetScpiCommand(m_ResultType, "[:SENSe]:WLSequence:RTYPe");
            // The number of acquisitions has no SCPI binding here. Its MaxValue of 135 matches the
            // size of each per-acquisition table, so every permitted count has one entry per
            // acquisition.
            m_NumberOfAcquisitions = new IntParameter();
            m_NumberOfAcquisitions.CustomerVisible = true;
            m_NumberOfAcquisitions.DefaultValue = 1;
            m_NumberOfAcquisitions.DisabledErrorMessage = "";
            m_NumberOfAcquisitions.DisplayName = "List Seq Number of Acquisitions";
            m_NumberOfAcquisitions.Enabled = true;
            m_NumberOfAcquisitions.Key = "List Seq Number of Acquisitions";
            m_NumberOfAcquisitions.MinValue = 1;
            m_NumberOfAcquisitions.MaxValue = 135;
            m_NumberOfAcquisitions.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_NumberOfAcquisitions.Value = m_NumberOfAcquisitions.DefaultValue;
            // The number of bursts is 1 to 45 and bound to CAPTure:BURSt:NUMBer. The 45 matches
            // the shadow table size.
            m_NumberOfBursts = new IntParameter();
            m_NumberOfBursts.CustomerVisible = true;
            m_NumberOfBursts.DefaultValue = 1;
            m_NumberOfBursts.DisabledErrorMessage = "";
            m_NumberOfBursts.DisplayName = "List Seq Number of Bursts";
            m_NumberOfBursts.Enabled = true;
            m_NumberOfBursts.Key = "List Seq Number of Bursts";
            m_NumberOfBursts.MinValue = 1;
            m_NumberOfBursts.MaxValue = 45;
            m_NumberOfBursts.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_NumberOfBursts.Value = m_NumberOfBursts.DefaultValue;
            this.SetScpiCommand(m_NumberOfBursts, "[:SENSe]:WLSequence:CAPTure:BURSt:NUMBer");
            // Analysis steps reference: one entry per acquisition, each starting at step 1.
            m_AnalysisStepsReference = new IntParameterArray();
            m_AnalysisStepsReference.CustomerVisible = true;
            m_AnalysisStepsReference.DisabledErrorMessage = "";
            m_AnalysisStepsReference.Enabled = true;
            m_AnalysisStepsReference.Key = "List Seq Analysis Steps Reference";
            m_AnalysisStepsReference.SaveRecallType = SettingSaveRecall.FreqParameters;
            // Size must be set before the loop, because the loop bound reads Size and indexing
            // fills entries 0 through 134.
            m_AnalysisStepsReference.Size = 135;
            for (int d = 0; d < m_AnalysisStepsReference.Size; d++)
            {
                m_AnalysisStepsReference[d].DefaultValue = 1;
                m_AnalysisStepsReference[d].DisplayName = "List Seq Analysis Steps Reference";
                m_AnalysisStepsReference[d].MinValue = 1; // minimimum analysis step number
                m_AnalysisStepsReference[d].MaxValue = 405;
                m_AnalysisStepsReference[d].Value = m_AnalysisStepsReference[d].DefaultValue;
            }

            // EasyCreateEnumParameterArray builds a table of ListSequencerRadioStandard values
            // with the given default. The loop then sets each entry's default and value again
            // after Size is fixed.
            m_AcqRadioStandard = EnumParameterArray<ListSequencerRadioStandard>.EasyCreateEnumParameterArray(ListSequencerRadioStandard.IEEE80211b_g_Mixed, true);
            m_AcqRadioStandard.CustomerVisible = true;
            m_AcqRadioStandard.DisabledErrorMessage = "";
            m_AcqRadioStandard.Enabled = true;
            m_AcqRadioStandard.Key = "List Seq Acq Radio Standard";
            m_AcqRadioStandard.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqRadioStandard.Size = 135;
            for (int i = 0; i < m_AcqRadioStandard.Size; i++)
            {
                m_AcqRadioStandard[i].DefaultValue = ListSequencerRadioStandard.IEEE80211b_g_Mixed;
                m_AcqRadioStandard[i].DisplayName = "List Seq Acq Radio Standard";
                m_AcqRadioStandard[i].Value = m_AcqRadioStandard[i].DefaultValue;
            }
            // The shadow radio standard table uses WlanListSequencerRadioStandard rather than
            // ListSequencerRadioStandard, defaulting to Ieee802_11ag, with 45 entries.
            m_AcqRadioStandardShadow = EnumParameterArray<WlanListSequencerRadioStandard>.EasyCreateEnumParameterArray(WlanListSequencerRadioStandard.Ieee802_11ag, true);
            m_AcqRadioStandardShadow.CustomerVisible = true;
            m_AcqRadioStandardShadow.DisabledErrorMessage = "";
            m_AcqRadioStandardShadow.Enabled = true;
            m_AcqRadioStandardShadow.Key = "List Seq Acq Radio Standard Shadow";
            m_AcqRadioStandardShadow.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqRadioStandardShadow.Size = 45;
            for (int i = 0; i < m_AcqRadioStandardShadow.Size; i++)
            {
                m_AcqRadioStandardShadow[i].DefaultValue = WlanListSequencerRadioStandard.Ieee802_11ag;
                m_AcqRadioStandardShadow[i].DisplayName = "List Seq Acq Radio Standard";
                m_AcqRadioStandardShadow[i].Value = m_AcqRadioStandardShadow[i].DefaultValue;
            }
            // Acquisition frequency: one entry per acquisition, each starting at 2.412 GHz with 1
            // MHz knob and step increments.
            m_AcqFrequency = new FrequencyParameterArray();
            m_AcqFrequency.CustomerVisible = true;
            m_AcqFrequency.DisabledErrorMessage = "";
            m_AcqFrequency.Enabled = true;
            m_AcqFrequency.Key = "List Seq Acq Frequency";
            m_AcqFrequency.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqFrequency.Size = 135;
            for (int i = 0; i < m_AcqFrequency.Size; i++)
            {
                m_AcqFrequency[i].DefaultValue = 2412E6;
                m_AcqFrequency[i].DisplayName = "List Seq Acq Frequency";
                m_AcqFrequency[i].FormatString = "{0:A13}Hz";
                // The limits come from the platform table, pulled 5 Hz inside its extremes. For
                // example, if FreqMin held 10 and FreqMax held 1000, the entry range would be 15
                // to 995. Both entries must be stored as boxed doubles, because the unboxing casts
                // throw InvalidCastException for any other stored type.
                m_AcqFrequency[i].MinValue = (double)platform["FreqMin"] + 5;
                m_AcqFrequency[i].MaxValue = (double)platform["FreqMax"] - 5;

                m_AcqFrequency[i].NanAllowed = false;
                m_AcqFrequency[i].RpgProvider = new ConstantStepProvider(1E6);
                m_AcqFrequency[i].StepProvider = new ConstantStepProvider(1E6);
                m_AcqFrequency[i].Value = m_AcqFrequency[i].DefaultValue;
                m_AcqFrequency[i].Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(13, 0);
            }
            // The shadow frequency table repeats the same platform-derived limits and 2.412 GHz
            // default for 45 entries.
            m_AcqFrequencyShadow = new FrequencyParameterArray();
            m_AcqFrequencyShadow.CustomerVisible = true;
            m_AcqFrequencyShadow.DisabledErrorMessage = "";
            m_AcqFrequencyShadow.Enabled = true;
            m_AcqFrequencyShadow.Key = "List Seq Acq Frequency Shadow";
            m_AcqFrequencyShadow.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqFrequencyShadow.Size = 45;
            for (int i = 0; i < m_AcqFrequencyShadow.Size; i++)
            {
                m_AcqFrequencyShadow[i].DefaultValue = 2412E6;
                m_AcqFrequencyShadow[i].DisplayName = "List Seq Acq Frequency";
                m_AcqFrequencyShadow[i].FormatString = "{0:A13}Hz";
                m_AcqFrequencyShadow[i].MinValue = (double)platform["FreqMin"] + 5;
                m_AcqFrequencyShadow[i].MaxValue = (double)platform["FreqMax"] - 5;
                m_AcqFrequencyShadow[i].NanAllowed = false;
                m_AcqFrequencyShadow[i].RpgProvider = new ConstantStepProvider(1E6);
                m_AcqFrequencyShadow[i].StepProvider = new ConstantStepProvider(1E6);
                m_AcqFrequencyShadow[i].Value = m_AcqFrequencyShadow[i].DefaultValue;
                m_AcqFrequencyShadow[i].Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(13, 0);
            }
            // Per-acquisition peak power: default 0, range -100 to 100, 0.1 increments,
            // two-decimal accuracy.
            m_AcqPeakPower = new AmplitudeParameterArray();
            m_AcqPeakPower.CustomerVisible = true;
            m_AcqPeakPower.DisabledErrorMessage = "";
            m_AcqPeakPower.Enabled = true;
            m_AcqPeakPower.Key = "List Seq Peak Power";
            m_AcqPeakPower.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqPeakPower.Size = 135;
            for (int i = 0; i < m_AcqPeakPower.Size; i++)
            {
                m_AcqPeakPower[i].Accuracy = AccuracyFactory.Fixed(2);
                m_AcqPeakPower[i].DefaultValue = 0.0;
                m_AcqPeakPower[i].DisplayName = "List Seq Active Peak Power";
                m_AcqPeakPower[i].FormatString = "{0:A4} dBm";
                m_AcqPeakPower[i].MinValue = -100;
                m_AcqPeakPower[i].MaxValue = 100;
                m_AcqPeakPower[i].NanAllowed = false;
                m_AcqPeakPower[i].RpgProvider = new ConstantStepProvider(0.1);
                m_AcqPeakPower[i].StepProvider = new ConstantStepProvider(0.1);
                m_AcqPeakPower[i].Value = m_AcqPeakPower[i].DefaultValue;
            }
            // The shadow peak power table uses the same settings as m_AcqPeakPower with 45
            // entries.
            m_AcqPeakPowerShadow = new AmplitudeParameterArray();
            m_AcqPeakPowerShadow.CustomerVisible = true;
            m_AcqPeakPowerShadow.DisabledErrorMessage = "";
            m_AcqPeakPowerShadow.Enabled = true;
            m_AcqPeakPowerShadow.Key = "List Seq Peak Power Shadow";
            m_AcqPeakPowerShadow.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqPeakPowerShadow.Size = 45;
            for (int i = 0; i < m_AcqPeakPowerShadow.Size; i++)
            {
                m_AcqPeakPowerShadow[i].Accuracy = AccuracyFactory.Fixed(2);
                m_AcqPeakPowerShadow[i].DefaultValue = 0.0;
                m_AcqPeakPowerShadow[i].DisplayName = "List Seq Active Peak Power";
                m_AcqPeakPowerShadow[i].FormatString = "{0:A4} dBm";
                m_AcqPeakPowerShadow[i].MinValue = -100;
                m_AcqPeakPowerShadow[i].MaxValue = 100;
                m_AcqPeakPowerShadow[i].NanAllowed = false;
                m_AcqPeakPowerShadow[i].RpgProvider = new ConstantStepProvider(0.1);
                m_AcqPeakPowerShadow[i].StepProvider = new ConstantStepProvider(0.1);
                m_AcqPeakPowerShadow[i].Value = m_AcqPeakPowerShadow[i].DefaultValue;
            }
            // Per-acquisition expected power has the same limits and increments as peak power. Its
            // display name refers to analysis steps even though the table holds 135 acquisition
            // entries.
            m_AcqExpectedPower = new AmplitudeParameterArray();
            m_AcqExpectedPower.CustomerVisible = true;
            m_AcqExpectedPower.DisabledErrorMessage = "";
            m_AcqExpectedPower.Enabled = true;
            m_AcqExpectedPower.Key = "List Seq Expected Power";
            m_AcqExpectedPower.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqExpectedPower.Size = 135;
            for (int i = 0; i < m_AcqExpectedPower.Size; i++)
            {
                m_AcqExpectedPower[i].Accuracy = AccuracyFactory.Fixed(2);
                m_AcqExpectedPower[i].DefaultValue = 0.0;
                m_AcqExpectedPower[i].DisplayName = "List Seq Analysis Step Expected Power";
                m_AcqExpectedPower[i].FormatString = "{0:A4} dBm";
                m_AcqExpectedPower[i].MinValue = -100;
                m_AcqExpectedPower[i].MaxValue = 100;
                m_AcqExpectedPower[i].NanAllowed = false;
                m_AcqExpectedPower[i].RpgProvider = new ConstantStepProvider(0.1);
                m_AcqExpectedPower[i].StepProvider = new ConstantStepProvider(0.1);
                m_AcqExpectedPower[i].Value = m_AcqExpectedPower[i].DefaultValue;
            }
            // The shadow expected power table repeats those limits for 45 entries.
            m_AcqExpectedPowerShadow = new AmplitudeParameterArray();
            m_AcqExpectedPowerShadow.CustomerVisible = true;
            m_AcqExpectedPowerShadow.DisabledErrorMessage = "";
            m_AcqExpectedPowerShadow.Enabled = true;
            m_AcqExpectedPowerShadow.Key = "List Seq Expected Power Shadow";
            m_AcqExpectedPowerShadow.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqExpectedPowerShadow.Size = 45;
            for (int i = 0; i < m_AcqExpectedPowerShadow.Size; i++)
            {
                m_AcqExpectedPowerShadow[i].Accuracy = AccuracyFactory.Fixed(2);
                m_AcqExpectedPowerShadow[i].DefaultValue = 0.0;
                m_AcqExpectedPowerShadow[i].DisplayName = "List Seq Analysis Step Expected Power";
                m_AcqExpectedPowerShadow[i].FormatString = "{0:A4} dBm";
                m_AcqExpectedPowerShadow[i].MinValue = -100;
                m_AcqExpectedPowerShadow[i].MaxValue = 100;
                m_AcqExpectedPowerShadow[i].NanAllowed = false;
                m_AcqExpectedPowerShadow[i].RpgProvider = new ConstantStepProvider(0.1);
                m_AcqExpectedPowerShadow[i].StepProvider = new ConstantStepProvider(0.1);
                m_AcqExpectedPowerShadow[i].Value = m_AcqExpectedPowerShadow[i].DefaultValue;
            }
            // Set up the Electronic Attenuation Array Parameter
            m_AcqElectronicAtten = new RelativeAmplitudeParameterArray();
            m_AcqElectronicAtten.CustomerVisible = true;
            m_AcqElectronicAtten.DisabledErrorMessage = "";
            m_AcqElectronicAtten.Enabled = true;
            m_AcqElectronicAtten.Key = "List Seq Acq Elec Atten";
            m_AcqElectronicAtten.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqElectronicAtten.Size = 135;
            for (int i = 0; i < m_AcqElectronicAtten.Size; i++)
            {
                m_AcqElectronicAtten[i].Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
                m_AcqElectronicAtten[i].DefaultValue = -20.0;
                m_AcqElectronicAtten[i].DisplayName = "List Seq Acq Elec Atten";
                m_AcqElectronicAtten[i].FormatString = "{0:F0} dB";
                m_AcqElectronicAtten[i].MinValue = -24;
                m_AcqElectronicAtten[i].MaxValue = 0;
                m_AcqElectronicAtten[i].NanAllowed = false;
                m_AcqElectronicAtten[i].RpgProvider = new ConstantStepProvider(1);
                m_AcqElectronicAtten[i].StepProvider = new ConstantStepProvider(1);
                m_AcqElectronicAtten[i].Value = m_AcqElectronicAtten[i].DefaultValue;
            }
            // Per-acquisition duration: default 1 ms, range 0 to 50 ms, knob 1 µs, step 1 ms. One
            // step up from the default gives 2 ms.
            m_AcqDuration = new TimeParameterArray();
            m_AcqDuration.CustomerVisible = true;
            m_AcqDuration.DisabledErrorMessage = "";
            m_AcqDuration.Enabled = true;
            m_AcqDuration.Key = "List Seq Acq Duration";
            m_AcqDuration.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqDuration.Size = 135;
            for (int i = 0; i < m_AcqDuration.Size; i++)
            {
                m_AcqDuration[i].DefaultValue = 1e-3;
                m_AcqDuration[i].DisplayName = "List Seq Acq Duration";
                m_AcqDuration[i].FormatString = "{0:A3}s";
                m_AcqDuration[i].MinValue = 0;
                m_AcqDuration[i].MaxValue = 0.05;
                m_AcqDuration[i].NanAllowed = false;
                m_AcqDuration[i].RpgProvider = new ConstantStepProvider(1e-6);
                m_AcqDuration[i].StepProvider = new ConstantStepProvider(1e-3);
                m_AcqDuration[i].Value = m_AcqDuration[i].DefaultValue;
            }
            // The shadow duration table has the same settings as m_AcqDuration with 45 entries.
            m_AcqDurationShadow = new TimeParameterArray();
            m_AcqDurationShadow.CustomerVisible = true;
            m_AcqDurationShadow.DisabledErrorMessage = "";
            m_AcqDurationShadow.Enabled = true;
            m_AcqDurationShadow.Key = "List Seq Acq Duration Shadow";
            m_AcqDurationShadow.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqDurationShadow.Size = 45;
            for (int i = 0; i < m_AcqDurationShadow.Size; i++)
            {
                m_AcqDurationShadow[i].DefaultValue = 1e-3;
                m_AcqDurationShadow[i].DisplayName = "List Seq Acq Duration";
                m_AcqDurationShadow[i].FormatString = "{0:A3}s";
                m_AcqDurationShadow[i].MinValue = 0;
                m_AcqDurationShadow[i].MaxValue = 0.05;
                m_AcqDurationShadow[i].NanAllowed = false;
                m_AcqDurationShadow[i].RpgProvider = new ConstantStepProvider(1e-6);
                m_AcqDurationShadow[i].StepProvider = new ConstantStepProvider(1e-3);
                m_AcqDurationShadow[i].Value = m_AcqDurationShadow[i].DefaultValue;
            }
            m_AcqInstrumentGainEnum = new EnumParameterArray();
            // The instrument gain table is created with an Off default. Unlike the other tables,
            // it sets no CustomerVisible, Enabled or DisabledErrorMessage here.
            m_AcqInstrumentGainEnum = EnumParameterArray<ListSequencerInstrumentGain>.EasyCreateEnumParameterArray(ListSequencerInstrumentGain.Off, true);
            m_AcqInstrumentGainEnum.Key = "List Seq Acq Inst Gain Enum";
            m_AcqInstrumentGainEnum.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqInstrumentGainEnum.Size = 135;
            for (int i = 0; i < m_AcqInstrumentGainEnum.Size; i++)
            {
                m_AcqInstrumentGainEnum[i].DefaultValue = ListSequencerInstrumentGain.Off;
                m_AcqInstrumentGainEnum[i].DisplayName = "List Seq Acq Inst Gain Enum";
                m_AcqInstrumentGainEnum[i].Value = m_AcqInstrumentGainEnum[i].DefaultValue;
            }
            // Per-acquisition transition time: default 1 ms, range 1 µs to 4000 s, the same limits
            // as the trigger timeout.
            m_AcqTransitionTime = new TimeParameterArray();
            m_AcqTransitionTime.CustomerVisible = true;
            m_AcqTransitionTime.DisabledErrorMessage = "";
            m_AcqTransitionTime.Enabled = true;
            m_AcqTransitionTime.Key = "List Seq Acq Transition Time";
            m_AcqTransitionTime.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqTransitionTime.Size = 135;
            for (int i = 0; i < m_AcqTransitionTime.Size; i++)
            {
                m_AcqTransitionTime[i].DefaultValue = 1e-3;
                m_AcqTransitionTime[i].DisplayName = "List Seq Acq Transition Time";
                m_AcqTransitionTime[i].FormatString = "{0:A3}s";
                m_AcqTransitionTime[i].MinValue = 1e-6;
                m_AcqTransitionTime[i].MaxValue = 4000.0;
                m_AcqTransitionTime[i].NanAllowed = false;
                m_AcqTransitionTime[i].RpgProvider = new ConstantStepProvider(1e-6);
                m_AcqTransitionTime[i].StepProvider = new ConstantStepProvider(1e-3);
                m_AcqTransitionTime[i].Value = m_AcqTransitionTime[i].DefaultValue;
            }
            // The shadow transition time table repeats those settings for 45 entries.
            m_AcqTransitionTimeShadow = new TimeParameterArray();
            m_AcqTransitionTimeShadow.CustomerVisible = true;
            m_AcqTransitionTimeShadow.DisabledErrorMessage = "";
            m_AcqTransitionTimeShadow.Enabled = true;
            m_AcqTransitionTimeShadow.Key = "List Seq Acq Transition Time Shadow";
            m_AcqTransitionTimeShadow.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqTransitionTimeShadow.Size = 45;
            for (int i = 0; i < m_AcqTransitionTimeShadow.Size; i++)
            {
                m_AcqTransitionTimeShadow[i].DefaultValue = 1e-3;
                m_AcqTransitionTimeShadow[i].DisplayName = "List Seq Acq Transition Time";
                m_AcqTransitionTimeShadow[i].FormatString = "{0:A3}s";
                m_AcqTransitionTimeShadow[i].MinValue = 1e-6;
                m_AcqTransitionTimeShadow[i].MaxValue = 4000.0;
                m_AcqTransitionTimeShadow[i].NanAllowed = false;
                m_AcqTransitionTimeShadow[i].RpgProvider = new ConstantStepProvider(1e-6);
                m_AcqTransitionTimeShadow[i].StepProvider = new ConstantStepProvider(1e-3);
                m_AcqTransitionTimeShadow[i].Value = m_AcqTransitionTimeShadow[i].DefaultValue;
            }
            // Per-acquisition prefix time: default 2 µs, range 0 to 1 ms.
            m_AcqPrefixTime = new TimeParameterArray();
            m_AcqPrefixTime.CustomerVisible = true;
            m_AcqPrefixTime.DisabledErrorMessage = "";
            m_AcqPrefixTime.Enabled = true;
            m_AcqPrefixTime.Key = "List Seq Acq Prefix Time";
            m_AcqPrefixTime.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqPrefixTime.Size = 135;
            for (int i = 0; i < m_AcqPrefixTime.Size; i++)
            {
                m_AcqPrefixTime[i].DefaultValue = 2e-6;
                m_AcqPrefixTime[i].DisplayName = "List Seq Acq Prefix Time";
                m_AcqPrefixTime[i].FormatString = "{0:A3}s";
                m_AcqPrefixTime[i].MinValue = 0;
                m_AcqPrefixTime[i].MaxValue = 1e-3;
                m_AcqPrefixTime[i].NanAllowed = false;
                // Knob and step both move by 0.1 µs, so one step from the 2 µs default gives 2.1
                // µs.
                m_AcqPrefixTime[i].RpgProvider = new ConstantStepProvider(.1e-6);
                m_AcqPrefixTime[i].StepProvider = new ConstantStepProvider(.1e-6);
                m_AcqPrefixTime[i].Value = m_AcqPrefixTime[i].DefaultValue;
            }
            // The shadow prefix time table repeats those settings for 45 entries.
            m_AcqPrefixTimeShadow = new TimeParameterArray();
            m_AcqPrefixTimeShadow.CustomerVisible = true;
            m_AcqPrefixTimeShadow.DisabledErrorMessage = "";
            m_AcqPrefixTimeShadow.Enabled = true;
            m_AcqPrefixTimeShadow.Key = "List Seq Acq Prefix Time Shadow";
            m_AcqPrefixTimeShadow.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqPrefixTimeShadow.Size = 45;
            for (int i = 0; i < m_AcqPrefixTimeShadow.Size; i++)
            {
                m_AcqPrefixTimeShadow[i].DefaultValue = 2e-6;
                m_AcqPrefixTimeShadow[i].DisplayName = "List Seq Acq Prefix Time";
                m_AcqPrefixTimeShadow[i].FormatString = "{0:A3}s";
                m_AcqPrefixTimeShadow[i].MinValue = 0;
                m_AcqPrefixTimeShadow[i].MaxValue = 1e-3;
                m_AcqPrefixTimeShadow[i].NanAllowed = false;
                m_AcqPrefixTimeShadow[i].RpgProvider = new ConstantStepProvider(.1e-6);
                m_AcqPrefixTimeShadow[i].StepProvider = new ConstantStepProvider(.1e-6);
                m_AcqPrefixTimeShadow[i].Value = m_AcqPrefixTimeShadow[i].DefaultValue;
            }
            // The per-acquisition trigger input defaults to RfBurst. Its entries are labelled
            // "List Seq Acq Device" for display.
            m_AcqInputTrigger = EnumParameterArray<ListSequencerTriggerInput>.EasyCreateEnumParameterArray(ListSequencerTriggerInput.RfBurst, true);
            m_AcqInputTrigger.CustomerVisible = true;
            m_AcqInputTrigger.DisabledErrorMessage = "";
            m_AcqInputTrigger.Enabled = true;
            m_AcqInputTrigger.Key = "List Seq Acq Input Trigger";
            m_AcqInputTrigger.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqInputTrigger.Size = 135;
            for (int i = 0; i < m_AcqInputTrigger.Size; i++)
            {
                m_AcqInputTrigger[i].DefaultValue = ListSequencerTriggerInput.RfBurst;
                m_AcqInputTrigger[i].DisplayName = "List Seq Acq Device";
                m_AcqInputTrigger[i].Value = m_AcqInputTrigger[i].DefaultValue;
            }
            // The shadow trigger input table has the same enum and default, with 45 entries.
            m_AcqInputTriggerShadow = EnumParameterArray<ListSequencerTriggerInput>.EasyCreateEnumParameterArray(ListSequencerTriggerInput.RfBurst, true);
            m_AcqInputTriggerShadow.CustomerVisible = true;
            m_AcqInputTriggerShadow.DisabledErrorMessage = "";
            m_AcqInputTriggerShadow.Enabled = true;
            m_AcqInputTriggerShadow.Key = "List Seq Acq Input Trigger Shadow";
            m_AcqInputTriggerShadow.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqInputTriggerShadow.Size = 45;
            for (int i = 0; i < m_AcqInputTriggerShadow.Size; i++)
            {
                m_AcqInputTriggerShadow[i].DefaultValue = ListSequencerTriggerInput.RfBurst;
                m_AcqInputTriggerShadow[i].DisplayName = "List Seq Acq Device";
                m_AcqInputTriggerShadow[i].Value = m_AcqInputTriggerShadow[i].DefaultValue;
            }
            // Per-acquisition trigger level: default -20, range -100 to 100, 0.1 increments.
            m_AcqTriggerLevel = new AmplitudeParameterArray();
            m_AcqTriggerLevel.CustomerVisible = true;
            m_AcqTriggerLevel.DisabledErrorMessage = "";
            m_AcqTriggerLevel.Enabled = true;
            m_AcqTriggerLevel.Key = "List Seq Acq Trigger Level";
            m_AcqTriggerLevel.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqTriggerLevel.Size = 135;
            for (int i = 0; i < m_AcqTriggerLevel.Size; i++)
            {
                m_AcqTriggerLevel[i].Accuracy = AccuracyFactory.Fixed(2);
                m_AcqTriggerLevel[i].DefaultValue = -20.0;
                m_AcqTriggerLevel[i].DisplayName = "RF Trig Level";
                m_AcqTriggerLevel[i].FormatString = "{0:A4} dBm";
                m_AcqTriggerLevel[i].MinValue = -100;
                m_AcqTriggerLevel[i].MaxValue = 100;
                m_AcqTriggerLevel[i].NanAllowed = false;
                m_AcqTriggerLevel[i].RpgProvider = new ConstantStepProvider(0.1);
                m_AcqTriggerLevel[i].StepProvider = new ConstantStepProvider(0.1);
                m_AcqTriggerLevel[i].Value = m_AcqTriggerLevel[i].DefaultValue;
            }
            // The shadow trigger level table repeats those settings for 45 entries.
            m_AcqTriggerLevelShadow = new AmplitudeParameterArray();
            m_AcqTriggerLevelShadow.CustomerVisible = true;
            m_AcqTriggerLevelShadow.DisabledErrorMessage = "";
            m_AcqTriggerLevelShadow.Enabled = true;
            m_AcqTriggerLevelShadow.Key = "List Seq Acq Trigger Level Shadow";
            m_AcqTriggerLevelShadow.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqTriggerLevelShadow.Size = 45;
            for (int i = 0; i < m_AcqTriggerLevelShadow.Size; i++)
            {
                m_AcqTriggerLevelShadow[i].Accuracy = AccuracyFactory.Fixed(2);
                m_AcqTriggerLevelShadow[i].DefaultValue = -20.0;
                m_AcqTriggerLevelShadow[i].DisplayName = "RF Trig Level";
                m_AcqTriggerLevelShadow[i].FormatString = "{0:A4} dBm";
                m_AcqTriggerLevelShadow[i].MinValue = -100;
                m_AcqTriggerLevelShadow[i].MaxValue = 100;
                m_AcqTriggerLevelShadow[i].NanAllowed = false;
                m_AcqTriggerLevelShadow[i].RpgProvider = new ConstantStepProvider(0.1);
                m_AcqTriggerLevelShadow[i].StepProvider = new ConstantStepProvider(0.1);
                m_AcqTriggerLevelShadow[i].Value = m_AcqTriggerLevelShadow[i].DefaultValue;
            }

            // Per-acquisition trigger delay: default 0, range -0.15 s to 0.5 s. A negative delay
            // is allowed.
            m_AcqTriggerDelay = new TimeParameterArray();
            m_AcqTriggerDelay.CustomerVisible = true;
            m_AcqTriggerDelay.DisabledErrorMessage = "";
            m_AcqTriggerDelay.Enabled = true;
            m_AcqTriggerDelay.Key = "List Seq Acq Trigger Delay";
            m_AcqTriggerDelay.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqTriggerDelay.Size = 135;
            for (int i = 0; i < m_AcqTriggerDelay.Size; i++)
            {
                m_AcqTriggerDelay[i].DefaultValue = 0;
                m_AcqTriggerDelay[i].DisplayName = "List Seq Acq Trigger Delay";
                m_AcqTriggerDelay[i].FormatString = "{0:A3}s";
                m_AcqTriggerDelay[i].MinValue = -0.15;
                m_AcqTriggerDelay[i].MaxValue = 0.5;
                m_AcqTriggerDelay[i].NanAllowed = false;
                m_AcqTriggerDelay[i].RpgProvider = new ConstantStepProvider(1e-6);
                m_AcqTriggerDelay[i].StepProvider = new ConstantStepProvider(1e-3);
                m_AcqTriggerDelay[i].Value = m_AcqTriggerDelay[i].DefaultValue;
            }
            // The shadow trigger delay table repeats the -0.15 s to 0.5 s range for 45 entries.
            m_AcqTriggerDelayShadow = new TimeParameterArray();
            m_AcqTriggerDelayShadow.CustomerVisible = true;
            m_AcqTriggerDelayShadow.DisabledErrorMessage = "";
            m_AcqTriggerDelayShadow.Enabled = true;
            m_AcqTriggerDelayShadow.Key = "List Seq Acq Trigger Delay Shadow";
            m_AcqTriggerDelayShadow.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqTriggerDelayShadow.Size = 45;
            for (int i = 0; i < m_AcqTriggerDelayShadow.Size; i++)
            {
                m_AcqTriggerDelayShadow[i].DefaultValue = 0;
                m_AcqTriggerDelayShadow[i].DisplayName = "List Seq Acq Trigger Delay";
                m_AcqTriggerDelayShadow[i].FormatString = "{0:A3}s";
                m_AcqTriggerDelayShadow[i].MinValue = -0.15;
                m_AcqTriggerDelayShadow[i].MaxValue = 0.5;
                m_AcqTriggerDelayShadow[i].NanAllowed = false;
                m_AcqTriggerDelayShadow[i].RpgProvider = new ConstantStepProvider(1e-6);
                m_AcqTriggerDelayShadow[i].StepProvider = new ConstantStepProvider(1e-3);
                m_AcqTriggerDelayShadow[i].Value = m_AcqTriggerDelayShadow[i].DefaultValue;
            }
            // Total analysis steps, 1 to 405, default 1; 405 is the size of the per-step tables
            // below.
            m_TotalAnalysisSteps = new IntParameter();
            m_TotalAnalysisSteps.CustomerVisible = true;
            m_TotalAnalysisSteps.DefaultValue = 1;
            m_TotalAnalysisSteps.DisabledErrorMessage = "";
            m_TotalAnalysisSteps.DisplayName = "TotalAnalysisSteps";
            m_TotalAnalysisSteps.Enabled = true;
            m_TotalAnalysisSteps.Key = "TotalAnalysisSteps";
            m_TotalAnalysisSteps.MinValue = 1; // minimimum analysis step number;
            m_TotalAnalysisSteps.MaxValue = 405;
            m_TotalAnalysisSteps.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TotalAnalysisSteps.Value = m_TotalAnalysisSteps.DefaultValue;
            // Number of analysis steps per acquisition: 135 entries, each 1 to 405, starting at 1.
            m_NumberOfAnalysisSteps = new IntParameterArray();
            m_NumberOfAnalysisSteps.CustomerVisible = true;
            m_NumberOfAnalysisSteps.DisabledErrorMessage = "";
            m_NumberOfAnalysisSteps.Enabled = true;
            m_NumberOfAnalysisSteps.Key = "List Seq Number of Analysis Steps";
            m_NumberOfAnalysisSteps.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_NumberOfAnalysisSteps.Size = 135;
            for (int i = 0; i < m_NumberOfAnalysisSteps.Size; i++)
            {
                m_NumberOfAnalysisSteps[i].DefaultValue = 1;
                m_NumberOfAnalysisSteps[i].DisplayName = "List Seq Number of Analysis Steps";
                m_NumberOfAnalysisSteps[i].MinValue = 1; // minimimum analysis step number;
                m_NumberOfAnalysisSteps[i].MaxValue = 405;
                m_NumberOfAnalysisSteps[i].Value = m_NumberOfAnalysisSteps[i].DefaultValue;
            }
            // Analysis step number per acquisition: 135 entries, each 1 to 405.
            m_AnalysisSteps = new IntParameterArray();
            m_AnalysisSteps.CustomerVisible = true;
            m_AnalysisSteps.DisabledErrorMessage = "";
            m_AnalysisSteps.Enabled = true;
            m_AnalysisSteps.Key = "List Seq Analysis Step";
            m_AnalysisSteps.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AnalysisSteps.Size = 135;
            for (int d = 0; d < m_AnalysisSteps.Size; d++)
            {
                m_AnalysisSteps[d].DefaultValue = 1;
                m_AnalysisSteps[d].DisplayName = "List Seq Analysis Step";
                m_AnalysisSteps[d].MinValue = 1; // minimimum analysis step number
                m_AnalysisSteps[d].MaxValue = 405;
                m_AnalysisSteps[d].Value = m_AnalysisSteps[d].DefaultValue;
            }
            // Per-step offset: 405 entries, 0 to 1 s, default 0, knob 1 µs, step 1 ms.
            m_AnalysisStepOffset = new TimeParameterArray();
            m_AnalysisStepOffset.CustomerVisible = true;
            m_AnalysisStepOffset.DisabledErrorMessage = "";
            m_AnalysisStepOffset.Enabled = true;
            m_AnalysisStepOffset.Key = "List Seq Analysis Step Offset";
            m_AnalysisStepOffset.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AnalysisStepOffset.Size = 405;
            for (int e = 0; e < m_AnalysisStepOffset.Size; e++)
            {
                m_AnalysisStepOffset[e].DefaultValue = 0;
                m_AnalysisStepOffset[e].DisplayName = "List Seq Analysis Step Offset";
                m_AnalysisStepOffset[e].FormatString = "{0:A3}s";
                m_AnalysisStepOffset[e].MinValue = 0.0;
                m_AnalysisStepOffset[e].MaxValue = 1.0;
                m_AnalysisStepOffset[e].NanAllowed = false;
                m_AnalysisStepOffset[e].RpgProvider = new ConstantStepProvider(1e-6);
                m_AnalysisStepOffset[e].StepProvider = new ConstantStepProvider(1e-3);
                m_AnalysisStepOffset[e].Value = m_AnalysisStepOffset[e].DefaultValue;
            }
            // Per-step interval: 405 entries, 0 to 1 s, default 0.5 ms. One step up from the
            // default gives 1.5 ms.
            m_AnalysisStepInterval = new TimeParameterArray();
            m_AnalysisStepInterval.CustomerVisible = true;
            m_AnalysisStepInterval.DisabledErrorMessage = "";
            m_AnalysisStepInterval.Enabled = true;
            m_AnalysisStepInterval.Key = "List Seq Analysis Step Interval";
            m_AnalysisStepInterval.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AnalysisStepInterval.Size = 405;
            for (int f = 0; f < m_AnalysisStepInterval.Size; f++)
            {
                m_AnalysisStepInterval[f].DefaultValue = 0.5E-3;
                m_AnalysisStepInterval[f].DisplayName = "List Seq Analysis Step Interval";
                m_AnalysisStepInterval[f].FormatString = "{0:A3}s";
                m_AnalysisStepInterval[f].MinValue = 0;
                m_AnalysisStepInterval[f].MaxValue = 1.0;
                m_AnalysisStepInterval[f].NanAllowed = false;
                m_AnalysisStepInterval[f].RpgProvider = new ConstantStepProvider(1e-6);
                m_AnalysisStepInterval[f].StepProvider = new ConstantStepProvider(1e-3);
                m_AnalysisStepInterval[f].Value = m_AnalysisStepInterval[f].DefaultValue;
            }
            // Per-step measurement bit map: 405 integer entries, with no custom increments.
            m_AnalysisStepMeasBitMap = new IntParameterArray();
            m_AnalysisStepMeasBitMap.CustomerVisible = true;
            m_AnalysisStepMeasBitMap.DisabledErrorMessage = "";
            m_AnalysisStepMeasBitMap.Enabled = true;
            m_AnalysisStepMeasBitMap.Key = "List Seq Analysis Step Meas Bit Map";
            m_AnalysisStepMeasBitMap.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AnalysisStepMeasBitMap.Size = 405;
            for (int g = 0; g < m_AnalysisStepMeasBitMap.Size; g++)
            {
                m_AnalysisStepMeasBitMap[g].DefaultValue = 1;
                m_AnalysisStepMeasBitMap[g].DisplayName = "List Seq Analysis Step Meas Bit Map";
                m_AnalysisStepMeasBitMap[g].MinValue = 0; // minimimum meas bit map value;
                // The upper limit 1073741824 is 2^30. With a minimum of 0, each entry may range
                // from no bits set up to that single high value.
                m_AnalysisStepMeasBitMap[g].MaxValue = 1073741824;
                m_AnalysisStepMeasBitMap[g].Value = m_AnalysisStepMeasBitMap[g].DefaultValue;
            }
            // Per-step expected power: 405 entries, with the same limits, increments and accuracy
            // as the per-acquisition expected power.
            m_AnalysisStepExpectedPower = new AmplitudeParameterArray();
            m_AnalysisStepExpectedPower.CustomerVisible = true;
            m_AnalysisStepExpectedPower.DisabledErrorMessage = "";
            m_AnalysisStepExpectedPower.Enabled = true;
            m_AnalysisStepExpectedPower.Key = "List Seq Analysis Step Expected Power";
            m_AnalysisStepExpectedPower.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AnalysisStepExpectedPower.Size = 405;
            for (int i = 0; i < m_AnalysisStepExpectedPower.Size; i++)
            {
                m_AnalysisStepExpectedPower[i].Accuracy = AccuracyFactory.Fixed(2);
                m_AnalysisStepExpectedPower[i].DefaultValue = 0.0;
                m_AnalysisStepExpectedPower[i].DisplayName = "List Seq Analysis Step Expected Power";
                m_AnalysisStepExpectedPower[i].FormatString = "{0:A4} dBm";
                m_AnalysisStepExpectedPower[i].MinValue = -100;
                m_AnalysisStepExpectedPower[i].MaxValue = 100;
                m_AnalysisStepExpectedPower[i].NanAllowed = false;
                m_AnalysisStepExpectedPower[i].RpgProvider = new ConstantStepProvider(0.1);
                m_AnalysisStepExpectedPower[i].StepProvider = new ConstantStepProvider(0.1);
                m_AnalysisStepExpectedPower[i].Value = m_AnalysisStepExpectedPower[i].DefaultValue;
            }
            
            // Init preparing state flag, off by default. Like m_AutoSetRfLevels, it is not bound
            // to a SCPI path here.
            m_InitPreparingState = new BooleanParameter();
            m_InitPreparingState.DefaultValue = false;
            m_InitPreparingState.Key = "List Seq Init Preparing State";
            m_InitPreparingState.Value = m_InitPreparingState.DefaultValue;
            m_InitPreparingState.SaveRecallType = SettingSaveRecall.FreqParameters;
            // Internal
            m_SeqAnalyzerOpMode = new EnumParameter<ListSequencerOperationMode>(true);
            m_SeqAnalyzerOpMode.CustomerVisible = false;
            m_SeqAnalyzerOpMode.DefaultValue = ListSequencerOperationMode.AutoMeasurement;
            m_SeqAnalyzerOpMode.Key = "SeqAnalyzerOpMode";
            m_SeqAnalyzerOpMode.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SeqAnalyzerOpMode.Value = m_SeqAnalyzerOpMode.DefaultValue;
            this.SetScpiCommand(m_SeqAnalyzerOpMode, ":SERVice[:PRODuction]:WLSequence:MODe");
            // The slow IQ status enum comes from FlexCapEnums, starts at DONE, and is registered
            // with an extra false argument.
            m_SlowIQStatus = new EnumParameter<FlexCapEnums.FlexCapSlowIQStatus>(true);
            m_SlowIQStatus.CustomerVisible = false;
            m_SlowIQStatus.DefaultValue = FlexCapEnums.FlexCapSlowIQStatus.DONE;
            m_SlowIQStatus.Key = "SlowIQStatus";
            m_SlowIQStatus.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SlowIQStatus.Value = m_SlowIQStatus.DefaultValue;
            this.SetScpiCommand(m_SlowIQStatus, ":SERVice[:PRODuction]:WLSequence:MODe:SIQData:STATus", false);
            // Slow IQ acquisition number, 0 to 135, so it can also hold 0, which the acquisition
            // count cannot.
            m_SlowIQAcqNumber = new IntParameter();
            m_SlowIQAcqNumber.CustomerVisible = false;
            m_SlowIQAcqNumber.DefaultValue = 0;
            m_SlowIQAcqNumber.DisabledErrorMessage = "";
            m_SlowIQAcqNumber.Enabled = true;
            m_SlowIQAcqNumber.Key = "SlowIQAcqNumber";
            m_SlowIQAcqNumber.MinValue = 0;
            m_SlowIQAcqNumber.MaxValue = 135;
            m_SlowIQAcqNumber.SaveRecallType = SettingSaveRecall.FreqParameters;
            // The starting Value is taken from m_NumberOfAcquisitions.DefaultValue (1), not from
            // this parameter's own DefaultValue of 0. m_NumberOfAcquisitions must therefore
            // already exist.
            m_SlowIQAcqNumber.Value = m_NumberOfAcquisitions.DefaultValue;
            this.SetScpiCommand(m_SlowIQAcqNumber, ":SERVice[:PRODuction]:WLSequence:SIQData:NUMBer:ACQuisition", false);
            
            m_SlowIQStoringPath = new StringParameter();
            m_SlowIQStoringPath.CustomerVisible = false;
            // The path is the personal documents folder plus "\WLAN\data\SIQData". For example, a
            // personal folder of D:\Docs gives D:\Docs\WLAN\data\SIQData.
            m_SlowIQStoringPath.DefaultValue = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\WLAN\\data\\SIQData";
            m_SlowIQStoringPath.DisabledErrorMessage = "";
            m_SlowIQStoringPath.Enabled = true;
            m_SlowIQStoringPath.Key = "SlowIQStoringPath";
            m_SlowIQStoringPath.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SlowIQStoringPath.Value = m_SlowIQStoringPath.DefaultValue;
            // The string path is registered with two extra true arguments, unlike the other
            // service parameters here.
            this.SetScpiCommand(m_SlowIQStoringPath, ":SERVice[:PRODuction]:WLSequence:SIQData:PATH", true, true);

            // Slow IQ IF bandwidth per acquisition: default 1 MHz, 1 kHz increments, minimum 0,
            // and no MaxValue set here.
            m_SlowIQAcqIFBW = new FrequencyParameterArray();
            m_SlowIQAcqIFBW.CustomerVisible = true;
            m_SlowIQAcqIFBW.DisabledErrorMessage = "";
            m_SlowIQAcqIFBW.Enabled = true;
            m_SlowIQAcqIFBW.Key = "SlowIQAcqIFBW";
            m_SlowIQAcqIFBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SlowIQAcqIFBW.Size = 135;
            for (int i = 0; i < m_SlowIQAcqIFBW.Size; i++)
            {
                m_SlowIQAcqIFBW[i].DefaultValue = 1e6;
                m_SlowIQAcqIFBW[i].DisplayName = "SlowIQAcqIFBW";
                m_SlowIQAcqIFBW[i].FormatString = "{0:A13}Hz";
                m_SlowIQAcqIFBW[i].NanAllowed = false;
                m_SlowIQAcqIFBW[i].RpgProvider = new ConstantStepProvider(1e3);
                m_SlowIQAcqIFBW[i].StepProvider = new ConstantStepProvider(1e3);
                m_SlowIQAcqIFBW[i].MinValue = 0;
                m_SlowIQAcqIFBW[i].Value = m_SlowIQAcqIFBW[i].DefaultValue;
            }
            // Slow IQ sample interval per acquisition: default 800 ns, 1 µs increments, minimum 0,
            // and no MaxValue set here.
            m_SlowIQAcqSampleInterval = new TimeParameterArray();
            m_SlowIQAcqSampleInterval.CustomerVisible = true;
            m_SlowIQAcqSampleInterval.DisabledErrorMessage = "";
            m_SlowIQAcqSampleInterval.Enabled = true;
            m_SlowIQAcqSampleInterval.Key = "SlowIQAcqSampleInterval";
            m_SlowIQAcqSampleInterval.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SlowIQAcqSampleInterval.Size = 135;
            for (int i = 0; i < m_SlowIQAcqSampleInterval.Size; i++)
            {
                m_SlowIQAcqSampleInterval[i].DefaultValue = 800e-9;
                m_SlowIQAcqSampleInterval[i].DisplayName = "SlowIQAcqSampleInterval";
                m_SlowIQAcqSampleInterval[i].FormatString = "{0:A3}s";
                m_SlowIQAcqSampleInterval[i].NanAllowed = false;
                m_SlowIQAcqSampleInterval[i].RpgProvider = new ConstantStepProvider(1e-6);
                m_SlowIQAcqSampleInterval[i].StepProvider = new ConstantStepProvider(1e-6);
                m_SlowIQAcqSampleInterval[i].MinValue = 0;
                m_SlowIQAcqSampleInterval[i].Value = m_SlowIQAcqSampleInterval[i].DefaultValue;
            }
            // Slow IQ decimation factor per acquisition: default 1, minimum 1, no upper limit set.
            m_SlowIQAcqDecimationFactor = new IntParameterArray();
            m_SlowIQAcqDecimationFactor.CustomerVisible = true;
            m_SlowIQAcqDecimationFactor.DisabledErrorMessage = "";
            m_SlowIQAcqDecimationFactor.Enabled = true;
            m_SlowIQAcqDecimationFactor.Key = "SlowIQAcqDecimationFactor";
            m_SlowIQAcqDecimationFactor.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SlowIQAcqDecimationFactor.Size = 135;
            for (int i = 0; i < m_SlowIQAcqDecimationFactor.Size; i++)
            {
                m_SlowIQAcqDecimationFactor[i].DefaultValue = 1;
                m_SlowIQAcqDecimationFactor[i].DisplayName = "SlowIQAcqDecimationFactor";
                m_SlowIQAcqDecimationFactor[i].MinValue = 1;
                m_SlowIQAcqDecimationFactor[i].Value = m_SlowIQAcqDecimationFactor[i].DefaultValue;
            }

            // Simulation state is visible, starts Off, and is bound under the BIQData SIMulation
            // service branch.
            m_SimulationState = new EnumParameter<ListSequencerSimulationState>(true);
            m_SimulationState.CustomerVisible = true;
            m_SimulationState.DefaultValue = ListSequencerSimulationState.Off;
            m_SimulationState.DisabledErrorMessage = "";
            m_SimulationState.DisplayName = "Simulation State";
            m_SimulationState.Enabled = true;
            m_SimulationState.Key = "Simulation State";
            m_SimulationState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SimulationState.Value = m_SimulationState.DefaultValue;
            this.SetScpiCommand(m_SimulationState, ":SERVice[:PRODuction]:WLSequence:BIQData:SIMulation[:STATe]");

            // Simulation file type defaults to RawData.
            m_SimulationFileType = new EnumParameter<ListSequencerSimulationFileType>(true);
            m_SimulationFileType.CustomerVisible = true;
            m_SimulationFileType.DefaultValue = ListSequencerSimulationFileType.RawData;
            m_SimulationFileType.DisabledErrorMessage = "";
            m_SimulationFileType.DisplayName = "Simulation File Type";
            m_SimulationFileType.Enabled = true;
            m_SimulationFileType.Key = "Simulation File Type";
            m_SimulationFileType.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SimulationFileType.Value = m_SimulationFileType.DefaultValue;
            this.SetScpiCommand(m_SimulationFileType, ":SERVice[:PRODuction]:WLSequence:BIQData:SIMulation:FILE:TYPE");

            // The simulation file path defaults to the personal documents folder plus
            // "\WLAN\data\BIQData", next to the SIQData folder above. It is registered with an
            // extra false argument.
            m_SimulationFilePath = new StringParameter();
            m_SimulationFilePath.CustomerVisible = true;
            m_SimulationFilePath.DisabledErrorMessage = "";
            m_SimulationFilePath.Enabled = true;
            m_SimulationFilePath.Key = "Simulation File Path";
            m_SimulationFilePath.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SimulationFilePath.DefaultValue = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\WLAN\\data\\BIQData";
            m_SimulationFilePath.Value = m_SimulationFilePath.DefaultValue;
            this.SetScpiCommand(m_SimulationFilePath, ":SERVice[:PRODuction]:WLSequence:BIQData:SIMulation:FILE:PATH", false);
            
            // added for the ability to log Bebop register writes by setting the node to True and running just one list measurement
            // Setting node using MCP node set DIAGnostic:ACQ:WLSequence:LBParameter TRUE
            m_DiagLogBebopParam = new BooleanParameter();
            // The diagnostic logging flag uses NoSaveRecall, so a saved state never carries it and
            // it stays out of recall.
            m_DiagLogBebopParam.DefaultValue = false;
            m_DiagLogBebopParam.Key = "DiagLogBebopParameters";
            m_DiagLogBebopParam.Value = m_DiagLogBebopParam.DefaultValue;
            m_DiagLogBebopParam.SaveRecallType = Keysight.SA.Data.SettingSaveRecall.NoSaveRecall;
            this.SetScpiCommand(m_DiagLogBebopParam, ":DIAGnostic:ACQ:WLSequence:LBParameter");

            m_AccelerateLevel = new IntParameter();

            // Accelerate level is an integer from 0 to 10, starting at 0, bound to a service SCPI
            // path.
            m_AccelerateLevel = new IntParameter();
            m_AccelerateLevel.CustomerVisible = true;
            m_AccelerateLevel.DefaultValue = 0;
            m_AccelerateLevel.DisabledErrorMessage = "";
            m_AccelerateLevel.DisplayName = "Accelerate Level";
            m_AccelerateLevel.Enabled = true;
            m_AccelerateLevel.Key = "Accelerate Level";
            m_AccelerateLevel.MinValue = 0;
            m_AccelerateLevel.MaxValue = 10;
            m_AccelerateLevel.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AccelerateLevel.Value = m_AccelerateLevel.DefaultValue;
            this.SetScpiCommand(m_AccelerateLevel, ":SERVice[:PRODuction]:WLSequence:ACCelerate:LEVel");
            
            // Actual electronic attenuation per acquisition: visible, default -20, whole dB. Its
            // range of -24 to 24 extends above the user table's 0 dB ceiling.
            m_ActualAcqElectronicAtten = new RelativeAmplitudeParameterArray();
            m_ActualAcqElectronicAtten.CustomerVisible = true;
            m_ActualAcqElectronicAtten.DisabledErrorMessage = "";
            m_ActualAcqElectronicAtten.Enabled = true;
            m_ActualAcqElectronicAtten.Key = "List Seq Actual Acq Elec Atten";
            m_ActualAcqElectronicAtten.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_ActualAcqElectronicAtten.Size = 135;
            for (int i = 0; i < m_ActualAcqElectronicAtten.Size; i++)
            {
                m_ActualAcqElectronicAtten[i].Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0);
                m_ActualAcqElectronicAtten[i].DefaultValue = -20.0;
                m_ActualAcqElectronicAtten[i].DisplayName = "List Seq Actual Acq Elec Atten";
                m_ActualAcqElectronicAtten[i].FormatString = "{0:F0} dB";
                m_ActualAcqElectronicAtten[i].MinValue = -24;
                m_ActualAcqElectronicAtten[i].MaxValue = 24;
                m_ActualAcqElectronicAtten[i].NanAllowed = false;
                m_ActualAcqElectronicAtten[i].RpgProvider = new ConstantStepProvider(1);
                m_ActualAcqElectronicAtten[i].StepProvider = new ConstantStepProvider(1);
                m_ActualAcqElectronicAtten[i].Value = m_ActualAcqElectronicAtten[i].DefaultValue;
            }

            m_ActualPreampModeEnum = new EnumParameterArray();
            // The actual preamp mode table starts each of its 135 entries at preampOff. Like the
            // instrument gain table, it sets no visibility or enable properties here.
            m_ActualPreampModeEnum = EnumParameterArray<PreAmpMode>.EasyCreateEnumParameterArray(PreAmpMode.preampOff, true);
            m_ActualPreampModeEnum.Key = "List Seq Actual Acq Preamp Mode";
            m_ActualPreampModeEnum.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_ActualPreampModeEnum.Size = 135;
            for (int i = 0; i < m_ActualPreampModeEnum.Size; i++)
            {
                m_ActualPreampModeEnum[i].DefaultValue = PreAmpMode.preampOff;
                m_ActualPreampModeEnum[i].DisplayName = "List Seq Actual Acq Preamp Mode";
                m_ActualPreampModeEnum[i].Value = m_ActualPreampModeEnum[i].DefaultValue;
            }
        }
        #endregion
    }
    #endregion
}
