/*
 * Builds every setting of the flexible-capture sequencer measurement in one constructor pass: for
 * each parameter it sets the key, the limits where it has them, the default, the save/recall class
 * and then the value from that default. A subset is also bound to a SCPI path through
 * SetScpiCommand. The platform database is read from the data dictionary only to bound the
 * per-acquisition frequencies. Fixed-size tables are filled element by element: 135
 * per-acquisition entries, 405 analysis-step entries, 512 PAvT intervals and six PSD offsets.
 * Order matters in a few places, such as the trigger-level unit built before the external levels
 * and m_ActualIFGain copying its default from m_IFGain.
 */
using System.Collections;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.MAC.Sequencer;
using BriroDor.MacUtilities;
using BriroDor.GpsaTypes;
using BriroDor.Vsa;
using BriroDor.Measurements.Lte;
using static BriroDor.MAC.Sem;
using Offset = BriroDor.Measurements.Acpr.Offset;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    internal partial class FlexCapParameterStateFactory : StateFactoryBase
    {
        // The PSD offset lists hold one entry per offset, Offset A to F, as the six
        // "Basic PSD Min Margin" result slots do.
        const int PsdOffsetCount = 6;

        /// <summary>FlexCapParameterStateFactory constructor, create the flexible capture parameters and set defaults.</summary>
        /// <param name="data">Pointer to the instrument unique data dictionary</param>
        /// <param name="app">Pointer to the parent application</param>
        /// <param name="MeasNode">Node name of the measurement</param>
        public FlexCapParameterStateFactory(IDataDictionary data, IApplication app, string MeasNode)
            : base("FlexibleCaptureParameterStateFactory")
        {
            // The acquisition frequency limits below are read from the platform database.
            Hashtable platform = data["PlatformDatabase"] as Hashtable;
            // Only FreqMin and FreqMax are read from this table, later when the per-acquisition
            // frequency limits are set. Both are unboxed with a (double) cast, so each entry must
            // be present and hold a boxed double. A missing key unboxes null and throws
            // NullReferenceException, and another boxed type such as an int throws
            // InvalidCastException. Nothing in this constructor returns early after the assertion,
            // so the platform lookups further down still run.
            AssertUtil.DebugAssert("SequenceAnalyzer", platform != null, "Couldn't get Platform Database", "");

            // Both external trigger levels share this unit object.
            var triggerLevelUnit = new AmplitudeUnitParameter();
            // The unit starts as PowerFromInput, the same value given to InternalUnit of both
            // external trigger levels below, so those levels start out with matching display and
            // internal units.
            triggerLevelUnit.Value = AntennaAmplitudeUnit.PowerFromInput;

            // Requested mechanical attenuation, limited to 0 through 70 with a default of 0. Its
            // disabled message names Auto Set RF Level, but this constructor sets no Enabled state
            // for it, unlike m_IFGain further down. Whether it starts disabled is therefore left
            // to the parameter type's own initial state.
            m_MechanicalAttenuation = new RelativeAmplitudeParameter();
            m_MechanicalAttenuation.Key = NameStrings.ListSequencerMechAtten;
            m_MechanicalAttenuation.DisabledErrorMessage = "Mech Atten setting is disabled when Auto Set RF Level is on";
            m_MechanicalAttenuation.DefaultValue = 0.0;
            m_MechanicalAttenuation.MinValue = 0;
            m_MechanicalAttenuation.MaxValue = 70;
            m_MechanicalAttenuation.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_MechanicalAttenuation.Value = m_MechanicalAttenuation.DefaultValue;
            // This binds the parameter to its SCPI path with the two-argument form. Parameters
            // that get no SetScpiCommand call in this constructor, such as m_AutoSetRfLevels and
            // m_PeakPowerMarginOffsetState, have no SCPI path attached here.
            this.SetScpiCommand(m_MechanicalAttenuation, "[:SENSe]:LSEQuencer:POWer[:RF]:ATTenuation");

            // Read-back companion to m_MechanicalAttenuation with the same 0 to 70 range and 0
            // default, so any value the requested setting can hold also fits here. If either range
            // changes, keep the two equal.
            m_ActualMechAtten = new RelativeAmplitudeParameter();
            m_ActualMechAtten.Key = NameStrings.ListSequencerActualMechAtten;
            m_ActualMechAtten.DefaultValue = 0.0;
            m_ActualMechAtten.MinValue = 0;
            m_ActualMechAtten.MaxValue = 70;
            m_ActualMechAtten.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_ActualMechAtten.Value = m_ActualMechAtten.DefaultValue;
            // This registration passes false as a third argument. The same form is used for the
            // ACTual IF gain read-back, the slow IQ status and acquisition number, and the
            // simulation file path, while the requested attenuation above uses the two-argument
            // form.
            this.SetScpiCommand(m_ActualMechAtten, ":SERVice[:PRODuction]:LSEQuencer:POWer[:RF]:ATTenuation:ACTual", false);

            // Defaults to true, the state named in the disabled messages of
            // m_MechanicalAttenuation and m_IFGain. It is saved with the frequency parameters but
            // has no SCPI path registered in this constructor.
            m_AutoSetRfLevels = new BooleanParameter();
            m_AutoSetRfLevels.Key = NameStrings.AutoSetRfLevels;
            m_AutoSetRfLevels.DefaultValue = true;
            m_AutoSetRfLevels.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AutoSetRfLevels.Value = m_AutoSetRfLevels.DefaultValue;

            // Enum selector bound under the same ASRLevels branch as the SNR and peak power
            // margins below. It starts at HighestSignificantPeak, named explicitly rather than
            // taken from default(...).
            m_AutoSetRfLevelRules = new EnumParameter<ListSequencerAutoRfLevelRules>(true);
            m_AutoSetRfLevelRules.Key = NameStrings.AutoSetRfLevelRules;
            m_AutoSetRfLevelRules.DefaultValue = ListSequencerAutoRfLevelRules.HighestSignificantPeak;
            m_AutoSetRfLevelRules.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AutoSetRfLevelRules.Value = m_AutoSetRfLevelRules.DefaultValue;
            this.SetScpiCommand(m_AutoSetRfLevelRules, "[:SENSe]:LSEQuencer:ASRLevels:ARULes");

            // Range -100 to 100 with default 15. It is the only margin here whose range allows
            // negative values; m_PeakPowerMargin below stays within 0 to 10.
            m_MinSnrMargin = new RelativeAmplitudeParameter();
            m_MinSnrMargin.Key = NameStrings.MinSnrMargin;
            m_MinSnrMargin.DefaultValue = 15.0;
            m_MinSnrMargin.MinValue = -100;
            m_MinSnrMargin.MaxValue = 100;
            m_MinSnrMargin.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_MinSnrMargin.Value = m_MinSnrMargin.DefaultValue;
            this.SetScpiCommand(m_MinSnrMargin, "[:SENSe]:LSEQuencer:ASRLevels:MSNRatio");

            // Range 0 to 10 with the default of 5 at the midpoint. It is bound to the PPMargin
            // node of the ASRLevels branch.
            m_PeakPowerMargin = new RelativeAmplitudeParameter();
            m_PeakPowerMargin.Key = NameStrings.PeakPowerMargin;
            m_PeakPowerMargin.DefaultValue = 5.0;
            m_PeakPowerMargin.MinValue = 0;
            m_PeakPowerMargin.MaxValue = 10;
            m_PeakPowerMargin.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_PeakPowerMargin.Value = m_PeakPowerMargin.DefaultValue;
            this.SetScpiCommand(m_PeakPowerMargin, "[:SENSe]:LSEQuencer:ASRLevels:PPMargin");

            // Boolean companion of the peak power margin, default false. It has no limits and no
            // SCPI path here.
            m_PeakPowerMarginOffsetState = new BooleanParameter();
            m_PeakPowerMarginOffsetState.Key = NameStrings.PeakPowerMarginOffsetState;
            m_PeakPowerMarginOffsetState.DefaultValue = false;
            m_PeakPowerMarginOffsetState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_PeakPowerMarginOffsetState.Value = m_PeakPowerMarginOffsetState.DefaultValue;

            // The whole range lies below zero, -50 to -10, with default -15, so any positive entry
            // is above MaxValue. The SCPI path is on the :SERVice tree but uses the two-argument
            // form, unlike the ACTual read-backs.
            m_MaxMixerLevel = new AmplitudeParameter();
            m_MaxMixerLevel.Key = NameStrings.MaxMixerLevel;
            m_MaxMixerLevel.DefaultValue = -15;
            m_MaxMixerLevel.MinValue = -50;
            m_MaxMixerLevel.MaxValue = -10;
            m_MaxMixerLevel.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_MaxMixerLevel.Value = m_MaxMixerLevel.DefaultValue;
            this.SetScpiCommand(m_MaxMixerLevel, ":SERVice[:PRODuction]:LSEQuencer:ASRLevels:MMLevel");

            // Range 1e-6 to 4000 with default 2.0; each m_AcqTransitionTime entry later gets the
            // same limits. Zero is below MinValue, so a zero timeout is outside the allowed range.
            // The on/off switch is the separate boolean that follows.
            m_TriggerTimeout = new TimeParameter();
            m_TriggerTimeout.Key = NameStrings.TriggerTimeout;
            m_TriggerTimeout.DefaultValue = 2.0;
            m_TriggerTimeout.MinValue = 1e-6;
            m_TriggerTimeout.MaxValue = 4000.0;
            m_TriggerTimeout.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TriggerTimeout.Value = m_TriggerTimeout.DefaultValue;
            this.SetScpiCommand(m_TriggerTimeout, "[:SENSe]:LSEQuencer:TIMeout:TRIGger");

            // Timeout switch, default false, bound to the :STATe node under the timeout path
            // registered just above.
            m_TriggerTimeoutState = new BooleanParameter();
            m_TriggerTimeoutState.Key = NameStrings.TriggerTimeoutState;
            m_TriggerTimeoutState.DefaultValue = false;
            m_TriggerTimeoutState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TriggerTimeoutState.Value = m_TriggerTimeoutState.DefaultValue;
            this.SetScpiCommand(m_TriggerTimeoutState, "[:SENSe]:LSEQuencer:TIMeout:TRIGger:STATe");

            // default(YesNo) is the enum's value 0, whatever member that is. Here and in every
            // default(...) below, the starting value follows the enum's declaration rather than a
            // name chosen in this file, so reordering or renumbering an enum's members changes
            // these defaults.
            m_IncludeSource = new EnumParameter<YesNo>(true);
            m_IncludeSource.Key = NameStrings.IncludeSource;
            m_IncludeSource.DefaultValue = default(YesNo);
            m_IncludeSource.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_IncludeSource.Value = m_IncludeSource.DefaultValue;

            // The limit-fail and error abort switches both start false and are registered with an
            // optional [:STATe] suffix in their SCPI paths.
            m_AbortOnLimitFail = new BooleanParameter();
            m_AbortOnLimitFail.Key = NameStrings.AbortOnLimitFail;
            m_AbortOnLimitFail.DefaultValue = false;
            m_AbortOnLimitFail.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AbortOnLimitFail.Value = m_AbortOnLimitFail.DefaultValue;
            this.SetScpiCommand(m_AbortOnLimitFail, "[:SENSe]:LSEQuencer:ABORt:LIMit:FAIL[:STATe]");

            m_AbortOnError = new BooleanParameter();
            m_AbortOnError.Key = NameStrings.AbortOnError;
            m_AbortOnError.DefaultValue = false;
            m_AbortOnError.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AbortOnError.Value = m_AbortOnError.DefaultValue;
            this.SetScpiCommand(m_AbortOnError, "[:SENSe]:LSEQuencer:ABORt:ERRor[:STATe]");

            // Created disabled: DefaultEnableState is false and Enabled is copied from it. This
            // fits the default true of m_AutoSetRfLevels that its disabled message names, though
            // this constructor does not link the two parameters. The default value is Auto.
            m_IFGain = new EnumParameter<ListSequencerIFGain>(true);
            m_IFGain.Key = NameStrings.ListSequencerIFGain;
            m_IFGain.DisabledErrorMessage = "IF Gain not available due to Auto Set RF Level is on";
            m_IFGain.DefaultEnableState = false;
            m_IFGain.Enabled = m_IFGain.DefaultEnableState;
            m_IFGain.DefaultValue = ListSequencerIFGain.Auto;
            m_IFGain.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_IFGain.Value = m_IFGain.DefaultValue;
            this.SetScpiCommand(m_IFGain, "[:SENSe]:LSEQuencer:IF:GAIN[:STATe]");

            // Its default is read from m_IFGain.DefaultValue, so this block must stay after
            // m_IFGain is created; moved above it, the field would still be null and the read
            // would throw NullReferenceException. The default is an enum value copied once, so a
            // later change to m_IFGain's default does not reach here.
            m_ActualIFGain = new EnumParameter<ListSequencerIFGain>(true);
            m_ActualIFGain.Key = NameStrings.ListSequencerActualIFGain;
            m_ActualIFGain.DefaultValue = m_IFGain.DefaultValue;
            m_ActualIFGain.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_ActualIFGain.Value = m_ActualIFGain.DefaultValue;
            this.SetScpiCommand(m_ActualIFGain, ":SERVice[:PRODuction]:LSEQuencer:IF:GAIN:ACTual", false);

            // The RF burst, video, external 1 and external 2 slopes all start at Slope.Rising, set
            // by name, and each has a :TRIGger:LSEQuencer path. The external 3 and 4 slopes
            // further down use default(Slope) and get no path. The field is spelled
            // m_RFBustTrigSlope while its key is ListSequencerRFBurstTrigSlope, so search by both.
            m_RFBustTrigSlope = new EnumParameter<Slope>(true);
            m_RFBustTrigSlope.Key = NameStrings.ListSequencerRFBurstTrigSlope;
            m_RFBustTrigSlope.DefaultValue = Slope.Rising;
            m_RFBustTrigSlope.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_RFBustTrigSlope.Value = m_RFBustTrigSlope.DefaultValue;
            this.SetScpiCommand(m_RFBustTrigSlope, ":TRIGger:LSEQuencer:RFBurst:SLOPe");

            m_VideoTrigSlope = new EnumParameter<Slope>(true);
            m_VideoTrigSlope.Key = NameStrings.ListSequencerVideoTrigSlope;
            m_VideoTrigSlope.DefaultValue = Slope.Rising;
            m_VideoTrigSlope.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_VideoTrigSlope.Value = m_VideoTrigSlope.DefaultValue;
            this.SetScpiCommand(m_VideoTrigSlope, ":TRIGger:LSEQuencer:VIDeo:SLOPe");

            m_Ext1TrigSlope = new EnumParameter<Slope>(true);
            m_Ext1TrigSlope.Key = NameStrings.ListSequencerExt1TrigSlope;
            m_Ext1TrigSlope.DefaultValue = Slope.Rising;
            m_Ext1TrigSlope.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_Ext1TrigSlope.Value = m_Ext1TrigSlope.DefaultValue;
            this.SetScpiCommand(m_Ext1TrigSlope, ":TRIGger:LSEQuencer:EXTernal1:SLOPe");

            m_Ext2TrigSlope = new EnumParameter<Slope>(true);
            m_Ext2TrigSlope.Key = NameStrings.ListSequencerExt2TrigSlope;
            m_Ext2TrigSlope.DefaultValue = Slope.Rising;
            m_Ext2TrigSlope.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_Ext2TrigSlope.Value = m_Ext2TrigSlope.DefaultValue;
            this.SetScpiCommand(m_Ext2TrigSlope, ":TRIGger:LSEQuencer:EXTernal2:SLOPe");

            // Each of the first two external levels takes the dictionary's Impedance entry, the
            // internal unit PowerFromInput and the shared unit object, and allows -5 to 5 with
            // default 1.2. The Ext2 block repeats this exactly, so a change to limits, units or
            // default in one should be mirrored in the other to keep both inputs alike.
            m_Ext1TrigLevel = new AmplitudeParameter();
            m_Ext1TrigLevel.Key = NameStrings.ListSequencerExt1TrigLevel;
            // SafeGet is called separately for each level, so each holds what the dictionary
            // returns for Impedance at construction time. This constructor does not fetch it again
            // afterwards.
            m_Ext1TrigLevel.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            m_Ext1TrigLevel.InternalUnit = AntennaAmplitudeUnit.PowerFromInput;
            m_Ext1TrigLevel.AmplitudeUnit = triggerLevelUnit;
            m_Ext1TrigLevel.DefaultValue = 1.2;
            m_Ext1TrigLevel.MinValue = -5.0;
            m_Ext1TrigLevel.MaxValue = 5.0;
            m_Ext1TrigLevel.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_Ext1TrigLevel.Value = m_Ext1TrigLevel.DefaultValue;
            this.SetScpiCommand(m_Ext1TrigLevel, ":TRIGger:LSEQuencer:EXTernal1:LEVel");

            m_Ext2TrigLevel = new AmplitudeParameter();
            m_Ext2TrigLevel.Key = NameStrings.ListSequencerExt2TrigLevel;
            m_Ext2TrigLevel.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            m_Ext2TrigLevel.InternalUnit = AntennaAmplitudeUnit.PowerFromInput;
            m_Ext2TrigLevel.AmplitudeUnit = triggerLevelUnit;
            m_Ext2TrigLevel.DefaultValue = 1.2;
            m_Ext2TrigLevel.MinValue = -5.0;
            m_Ext2TrigLevel.MaxValue = 5.0;
            m_Ext2TrigLevel.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_Ext2TrigLevel.Value = m_Ext2TrigLevel.DefaultValue;
            this.SetScpiCommand(m_Ext2TrigLevel, ":TRIGger:LSEQuencer:EXTernal2:LEVel");

            // Unlike external inputs 1 and 2, inputs 3 and 4 get no impedance, unit, range or SCPI
            // path here. Their slopes start at default(Slope) and their levels at 0.0.
            m_Ext3TrigSlope = new EnumParameter<Slope>(true);
            m_Ext3TrigSlope.Key = NameStrings.ListSequencerExt3TrigSlope;
            m_Ext3TrigSlope.DefaultValue = default(Slope);
            m_Ext3TrigSlope.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_Ext3TrigSlope.Value = m_Ext3TrigSlope.DefaultValue;

            m_Ext4TrigSlope = new EnumParameter<Slope>(true);
            m_Ext4TrigSlope.Key = NameStrings.ListSequencerExt4TrigSlope;
            m_Ext4TrigSlope.DefaultValue = default(Slope);
            m_Ext4TrigSlope.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_Ext4TrigSlope.Value = m_Ext4TrigSlope.DefaultValue;

            m_Ext3TrigLevel = new AmplitudeParameter();
            m_Ext3TrigLevel.Key = NameStrings.ListSequencerExt3TrigLevel;
            m_Ext3TrigLevel.DefaultValue = 0.0;
            m_Ext3TrigLevel.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_Ext3TrigLevel.Value = m_Ext3TrigLevel.DefaultValue;

            m_Ext4TrigLevel = new AmplitudeParameter();
            m_Ext4TrigLevel.Key = NameStrings.ListSequencerExt4TrigLevel;
            m_Ext4TrigLevel.DefaultValue = 0.0;
            m_Ext4TrigLevel.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_Ext4TrigLevel.Value = m_Ext4TrigLevel.DefaultValue;

            // Holdoff state, time and type start at false, 0.0 and
            // default(ListSequencerTrigHoldoffType). None has limits or a SCPI path in this
            // constructor, so a negative holdoff time is not excluded by a range set here.
            m_TrigHoldoffState = new BooleanParameter();
            m_TrigHoldoffState.Key = NameStrings.ListSequencerTrigHoldoffState;
            m_TrigHoldoffState.DefaultValue = false;
            m_TrigHoldoffState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TrigHoldoffState.Value = m_TrigHoldoffState.DefaultValue;

            m_TrigHoldoffTime = new TimeParameter();
            m_TrigHoldoffTime.Key = NameStrings.ListSequencerTrigHoldoffTime;
            m_TrigHoldoffTime.DefaultValue = 0.0;
            m_TrigHoldoffTime.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TrigHoldoffTime.Value = m_TrigHoldoffTime.DefaultValue;

            m_TrigHoldoffType = new EnumParameter<ListSequencerTrigHoldoffType>(true);
            m_TrigHoldoffType.Key = NameStrings.ListSequencerTrigHoldoffType;
            m_TrigHoldoffType.DefaultValue = default(ListSequencerTrigHoldoffType);
            m_TrigHoldoffType.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TrigHoldoffType.Value = m_TrigHoldoffType.DefaultValue;

            // Starts at Present, named explicitly, and is bound to the RTYPe node.
            m_ResultType = new EnumParameter<ListSequencerResultType>(true);
            m_ResultType.Key = NameStrings.ListSequencerResultType;
            m_ResultType.DefaultValue = ListSequencerResultType.Present;
            m_ResultType.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_ResultType.Value = m_ResultType.DefaultValue;
            this.SetScpiCommand(m_ResultType, "[:SENSe]:LSEQuencer:RTYPe");

            // This flag and the mode settings after it, the two ListSequencerParmMode inputs and
            // the auto RF range flag, take plain false or default(...) values and no SCPI
            // registration.
            m_InitPreparingState = new BooleanParameter();
            m_InitPreparingState.Key = NameStrings.ListSequencerInitPreparingState;
            m_InitPreparingState.DefaultValue = false;
            m_InitPreparingState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_InitPreparingState.Value = m_InitPreparingState.DefaultValue;

            m_MPAdapterInputMode = new EnumParameter<ListSequencerParmMode>(true);
            m_MPAdapterInputMode.Key = NameStrings.MPAdapterInputMode;
            m_MPAdapterInputMode.DefaultValue = default(ListSequencerParmMode);
            m_MPAdapterInputMode.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_MPAdapterInputMode.Value = m_MPAdapterInputMode.DefaultValue;

            m_AutoRfRangeMode = new BooleanParameter();
            m_AutoRfRangeMode.Key = NameStrings.AutoRfRangeMode;
            m_AutoRfRangeMode.DefaultValue = false;
            m_AutoRfRangeMode.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AutoRfRangeMode.Value = m_AutoRfRangeMode.DefaultValue;

            m_SequencerInputMode = new EnumParameter<ListSequencerParmMode>(true);
            m_SequencerInputMode.Key = NameStrings.SequencerInputMode;
            m_SequencerInputMode.DefaultValue = default(ListSequencerParmMode);
            m_SequencerInputMode.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SequencerInputMode.Value = m_SequencerInputMode.DefaultValue;

            // From here the Basic* settings are created with 0, false or default(...) starting
            // values and, apart from m_BasicDiscretePAvTStepCount, no MinValue or MaxValue. Range
            // checking for them is not configured in this constructor.
            m_BasicPhaseFreqErrorDigitalIFBW = new FrequencyParameter();
            m_BasicPhaseFreqErrorDigitalIFBW.Key = NameStrings.BasicPhaseFreqErrorDigitalIFBW;
            m_BasicPhaseFreqErrorDigitalIFBW.DefaultValue = 0.0;
            m_BasicPhaseFreqErrorDigitalIFBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPhaseFreqErrorDigitalIFBW.Value = m_BasicPhaseFreqErrorDigitalIFBW.DefaultValue;

            // The discrete PAvT measurement type, filter type and common filter type all start at
            // their enums' zero value. The common filter uses ListSequencerBandwidthFilterType,
            // the same enum as the per-standard Tx power filter types further down.
            m_BasicDiscretePAvTMeasType = new EnumParameter<ListSequencerBasicDiscretePAvTMeasType>(true);
            m_BasicDiscretePAvTMeasType.Key = NameStrings.BasicDiscretePAvTMeasType;
            m_BasicDiscretePAvTMeasType.DefaultValue = default(ListSequencerBasicDiscretePAvTMeasType);
            m_BasicDiscretePAvTMeasType.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicDiscretePAvTMeasType.Value = m_BasicDiscretePAvTMeasType.DefaultValue;

            m_BasicDiscretePAvTFilterType = new EnumParameter<ListSequencerDiscretePAvTFilterType>(true);
            m_BasicDiscretePAvTFilterType.Key = NameStrings.BasicDiscretePAvTFilterType;
            m_BasicDiscretePAvTFilterType.DefaultValue = default(ListSequencerDiscretePAvTFilterType);
            m_BasicDiscretePAvTFilterType.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicDiscretePAvTFilterType.Value = m_BasicDiscretePAvTFilterType.DefaultValue;

            m_BasicDiscretePAvTCommonFilterType = new EnumParameter<ListSequencerBandwidthFilterType>(true);
            m_BasicDiscretePAvTCommonFilterType.Key = NameStrings.BasicDiscretePAvTCommonFilterType;
            m_BasicDiscretePAvTCommonFilterType.DefaultValue = default(ListSequencerBandwidthFilterType);
            m_BasicDiscretePAvTCommonFilterType.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicDiscretePAvTCommonFilterType.Value = m_BasicDiscretePAvTCommonFilterType.DefaultValue;

            // Common filter bandwidth and alpha for discrete PAvT, both 0.0 with no limits. The
            // alpha is a plain DoubleParameter, so it carries no unit.
            m_BasicDiscretePAvTCommonFilterBW = new FrequencyParameter();
            m_BasicDiscretePAvTCommonFilterBW.Key = NameStrings.BasicDiscretePAvTCommonFilterBW;
            m_BasicDiscretePAvTCommonFilterBW.DefaultValue = 0.0;
            m_BasicDiscretePAvTCommonFilterBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicDiscretePAvTCommonFilterBW.Value = m_BasicDiscretePAvTCommonFilterBW.DefaultValue;

            m_BasicDiscretePAvTCommonFilterAlpha = new DoubleParameter();
            m_BasicDiscretePAvTCommonFilterAlpha.Key = NameStrings.BasicDiscretePAvTCommonFilterAlpha;
            m_BasicDiscretePAvTCommonFilterAlpha.DefaultValue = 0.0;
            m_BasicDiscretePAvTCommonFilterAlpha.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicDiscretePAvTCommonFilterAlpha.Value = m_BasicDiscretePAvTCommonFilterAlpha.DefaultValue;

            // A MinValue of 0 allows an empty step list, and the default of 0 is that empty case.
            m_BasicDiscretePAvTStepCount = new IntParameter();
            m_BasicDiscretePAvTStepCount.Key = NameStrings.BasicDiscretePAvTStepCount;
            m_BasicDiscretePAvTStepCount.DefaultValue = 0;
            // The SCPI setup commands refuse more than 512 steps; the interval arrays hold that many.
            m_BasicDiscretePAvTStepCount.MinValue = 0;
            m_BasicDiscretePAvTStepCount.MaxValue = 512;
            m_BasicDiscretePAvTStepCount.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicDiscretePAvTStepCount.Value = m_BasicDiscretePAvTStepCount.DefaultValue;

            // For any allowed step count n, indexes 0 through n-1 exist in this table; at the
            // maximum of 512, that is indexes 0 to 511.
            m_BasicDiscretePAvTIntervalCenterTimeArray = new TimeParameterArray();
            m_BasicDiscretePAvTIntervalCenterTimeArray.Key = NameStrings.BasicDiscretePAvTIntervalCenterTime;
            m_BasicDiscretePAvTIntervalCenterTimeArray.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicDiscretePAvTIntervalCenterTimeArray.Size = 512;
            // Size is assigned before this loop, so the bound reads the final length and every
            // element is reached. Within each element, DefaultValue is set before Value, so Value
            // receives the final default. The same order is kept in every table loop below.
            for (int i = 0; i < m_BasicDiscretePAvTIntervalCenterTimeArray.Size; i++)
            {
                m_BasicDiscretePAvTIntervalCenterTimeArray[i].DefaultValue = 0.0;
                m_BasicDiscretePAvTIntervalCenterTimeArray[i].Value = m_BasicDiscretePAvTIntervalCenterTimeArray[i].DefaultValue;
            }

            // Same 512-entry size as the center time table, so every index that exists in one
            // exists in the other. Both start at 0.0.
            m_BasicDiscretePAvTIntervalWidthArray = new TimeParameterArray();
            m_BasicDiscretePAvTIntervalWidthArray.Key = NameStrings.BasicDiscretePAvTIntervalWidth;
            m_BasicDiscretePAvTIntervalWidthArray.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicDiscretePAvTIntervalWidthArray.Size = 512;
            for (int i = 0; i < m_BasicDiscretePAvTIntervalWidthArray.Size; i++)
            {
                m_BasicDiscretePAvTIntervalWidthArray[i].DefaultValue = 0.0;
                m_BasicDiscretePAvTIntervalWidthArray[i].Value = m_BasicDiscretePAvTIntervalWidthArray[i].DefaultValue;
            }

            // The frequency error limit is a unitless DoubleParameter starting at 0.0, with its
            // on/off state defaulting to false.
            m_BasicFreqErrorLimit = new DoubleParameter();
            m_BasicFreqErrorLimit.Key = NameStrings.BasicFreqErrorLimit;
            m_BasicFreqErrorLimit.DefaultValue = 0.0;
            m_BasicFreqErrorLimit.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicFreqErrorLimit.Value = m_BasicFreqErrorLimit.DefaultValue;

            m_BasicFreqErrorLimitState = new BooleanParameter();
            m_BasicFreqErrorLimitState.Key = NameStrings.BasicFreqErrorLimitState;
            m_BasicFreqErrorLimitState.DefaultValue = false;
            m_BasicFreqErrorLimitState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicFreqErrorLimitState.Value = m_BasicFreqErrorLimitState.DefaultValue;

            // IQ data settings: a measurement type at its enum's zero value and a digital IF
            // bandwidth at 0.0, with no limits.
            m_BasicIQDataMeasType = new EnumParameter<ListSequencerBasicIQDataMeasType>(true);
            m_BasicIQDataMeasType.Key = NameStrings.BasicIQDataMeasType;
            m_BasicIQDataMeasType.DefaultValue = default(ListSequencerBasicIQDataMeasType);
            m_BasicIQDataMeasType.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicIQDataMeasType.Value = m_BasicIQDataMeasType.DefaultValue;

            m_BasicIQDataDigitalIFBW = new FrequencyParameter();
            m_BasicIQDataDigitalIFBW.Key = NameStrings.BasicIQDataDigitalIFBW;
            m_BasicIQDataDigitalIFBW.DefaultValue = 0.0;
            m_BasicIQDataDigitalIFBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicIQDataDigitalIFBW.Value = m_BasicIQDataDigitalIFBW.DefaultValue;

            // Upper and lower Tx power limits both start at 0.0, and their state switches below
            // start false. No check in this constructor keeps the lower limit at or below the
            // upper one.
            m_BasicTxPowerUpperLimit = new RelativeAmplitudeParameter();
            m_BasicTxPowerUpperLimit.Key = NameStrings.BasicTxPowerUpperLimit;
            m_BasicTxPowerUpperLimit.DefaultValue = 0.0;
            m_BasicTxPowerUpperLimit.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerUpperLimit.Value = m_BasicTxPowerUpperLimit.DefaultValue;

            m_BasicTxPowerLowerLimit = new RelativeAmplitudeParameter();
            m_BasicTxPowerLowerLimit.Key = NameStrings.BasicTxPowerLowerLimit;
            m_BasicTxPowerLowerLimit.DefaultValue = 0.0;
            m_BasicTxPowerLowerLimit.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerLowerLimit.Value = m_BasicTxPowerLowerLimit.DefaultValue;

            m_BasicTxPowerUpperLimitState = new BooleanParameter();
            m_BasicTxPowerUpperLimitState.Key = NameStrings.BasicTxPowerUpperLimitState;
            m_BasicTxPowerUpperLimitState.DefaultValue = false;
            m_BasicTxPowerUpperLimitState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerUpperLimitState.Value = m_BasicTxPowerUpperLimitState.DefaultValue;

            m_BasicTxPowerLowerLimitState = new BooleanParameter();
            m_BasicTxPowerLowerLimitState.Key = NameStrings.BasicTxPowerLowerLimitState;
            m_BasicTxPowerLowerLimitState.DefaultValue = false;
            m_BasicTxPowerLowerLimitState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerLowerLimitState.Value = m_BasicTxPowerLowerLimitState.DefaultValue;

            // Each of six radio-standard variants (None, GsmEdge, WcdmaHspa, Cdma2000, OnexEvdo,
            // Tdscdma) gets its own digital IF bandwidth here and its own filter settings below.
            // Adding a standard means adding one field to each family.
            m_BasicTxPowerNoneDigitalIFBW = new FrequencyParameter();
            m_BasicTxPowerNoneDigitalIFBW.Key = NameStrings.BasicTxPowerNoneDigitalIFBW;
            m_BasicTxPowerNoneDigitalIFBW.DefaultValue = 0.0;
            m_BasicTxPowerNoneDigitalIFBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerNoneDigitalIFBW.Value = m_BasicTxPowerNoneDigitalIFBW.DefaultValue;

            m_BasicTxPowerGsmEdgeDigitalIFBW = new FrequencyParameter();
            m_BasicTxPowerGsmEdgeDigitalIFBW.Key = NameStrings.BasicTxPowerGsmEdgeDigitalIFBW;
            m_BasicTxPowerGsmEdgeDigitalIFBW.DefaultValue = 0.0;
            m_BasicTxPowerGsmEdgeDigitalIFBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerGsmEdgeDigitalIFBW.Value = m_BasicTxPowerGsmEdgeDigitalIFBW.DefaultValue;

            m_BasicTxPowerWcdmaHspaDigitalIFBW = new FrequencyParameter();
            m_BasicTxPowerWcdmaHspaDigitalIFBW.Key = NameStrings.BasicTxPowerWcdmaHspaDigitalIFBW;
            m_BasicTxPowerWcdmaHspaDigitalIFBW.DefaultValue = 0.0;
            m_BasicTxPowerWcdmaHspaDigitalIFBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerWcdmaHspaDigitalIFBW.Value = m_BasicTxPowerWcdmaHspaDigitalIFBW.DefaultValue;

            m_BasicTxPowerCdma2000DigitalIFBW = new FrequencyParameter();
            m_BasicTxPowerCdma2000DigitalIFBW.Key = NameStrings.BasicTxPowerCdma2000DigitalIFBW;
            m_BasicTxPowerCdma2000DigitalIFBW.DefaultValue = 0.0;
            m_BasicTxPowerCdma2000DigitalIFBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerCdma2000DigitalIFBW.Value = m_BasicTxPowerCdma2000DigitalIFBW.DefaultValue;

            m_BasicTxPowerOnexEvdoDigitalIFBW = new FrequencyParameter();
            m_BasicTxPowerOnexEvdoDigitalIFBW.Key = NameStrings.BasicTxPowerOnexEvdoDigitalIFBW;
            m_BasicTxPowerOnexEvdoDigitalIFBW.DefaultValue = 0.0;
            m_BasicTxPowerOnexEvdoDigitalIFBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerOnexEvdoDigitalIFBW.Value = m_BasicTxPowerOnexEvdoDigitalIFBW.DefaultValue;

            m_BasicTxPowerTdscdmaDigitalIFBW = new FrequencyParameter();
            m_BasicTxPowerTdscdmaDigitalIFBW.Key = NameStrings.BasicTxPowerTdscdmaDigitalIFBW;
            m_BasicTxPowerTdscdmaDigitalIFBW.DefaultValue = 0.0;
            m_BasicTxPowerTdscdmaDigitalIFBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerTdscdmaDigitalIFBW.Value = m_BasicTxPowerTdscdmaDigitalIFBW.DefaultValue;

            // Only None, GsmEdge, Cdma2000 and OnexEvdo get a filter type enum. WcdmaHspa and
            // Tdscdma get an RRC filter state boolean instead, created between them, so the
            // families are not symmetric across the six standards.
            m_BasicTxPowerNoneFilterType = new EnumParameter<ListSequencerBandwidthFilterType>(true);
            m_BasicTxPowerNoneFilterType.Key = NameStrings.BasicTxPowerNoneFilterType;
            m_BasicTxPowerNoneFilterType.DefaultValue = default(ListSequencerBandwidthFilterType);
            m_BasicTxPowerNoneFilterType.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerNoneFilterType.Value = m_BasicTxPowerNoneFilterType.DefaultValue;

            m_BasicTxPowerGsmEdgeFilterType = new EnumParameter<ListSequencerBandwidthFilterType>(true);
            m_BasicTxPowerGsmEdgeFilterType.Key = NameStrings.BasicTxPowerGsmEdgeFilterType;
            m_BasicTxPowerGsmEdgeFilterType.DefaultValue = default(ListSequencerBandwidthFilterType);
            m_BasicTxPowerGsmEdgeFilterType.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerGsmEdgeFilterType.Value = m_BasicTxPowerGsmEdgeFilterType.DefaultValue;

            m_BasicTxPowerWcdmaHspaRRCFilterState = new BooleanParameter();
            m_BasicTxPowerWcdmaHspaRRCFilterState.Key = NameStrings.BasicTxPowerWcdmaHspaRRCFilterState;
            m_BasicTxPowerWcdmaHspaRRCFilterState.DefaultValue = false;
            m_BasicTxPowerWcdmaHspaRRCFilterState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerWcdmaHspaRRCFilterState.Value = m_BasicTxPowerWcdmaHspaRRCFilterState.DefaultValue;

            m_BasicTxPowerCdma2000FilterType = new EnumParameter<ListSequencerBandwidthFilterType>(true);
            m_BasicTxPowerCdma2000FilterType.Key = NameStrings.BasicTxPowerCdma2000FilterType;
            m_BasicTxPowerCdma2000FilterType.DefaultValue = default(ListSequencerBandwidthFilterType);
            m_BasicTxPowerCdma2000FilterType.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerCdma2000FilterType.Value = m_BasicTxPowerCdma2000FilterType.DefaultValue;

            m_BasicTxPowerOnexEvdoFilterType = new EnumParameter<ListSequencerBandwidthFilterType>(true);
            m_BasicTxPowerOnexEvdoFilterType.Key = NameStrings.BasicTxPowerOnexEvdoFilterType;
            m_BasicTxPowerOnexEvdoFilterType.DefaultValue = default(ListSequencerBandwidthFilterType);
            m_BasicTxPowerOnexEvdoFilterType.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerOnexEvdoFilterType.Value = m_BasicTxPowerOnexEvdoFilterType.DefaultValue;

            m_BasicTxPowerTdscdmaRRCFilterState = new BooleanParameter();
            m_BasicTxPowerTdscdmaRRCFilterState.Key = NameStrings.BasicTxPowerTdscdmaRRCFilterState;
            m_BasicTxPowerTdscdmaRRCFilterState.DefaultValue = false;
            m_BasicTxPowerTdscdmaRRCFilterState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerTdscdmaRRCFilterState.Value = m_BasicTxPowerTdscdmaRRCFilterState.DefaultValue;

            // Per-standard filter bandwidths, one for each of the six standards including the two
            // that have an RRC state rather than a filter type. All start at 0.0.
            m_BasicTxPowerNoneFilterBW = new FrequencyParameter();
            m_BasicTxPowerNoneFilterBW.Key = NameStrings.BasicTxPowerNoneFilterBW;
            m_BasicTxPowerNoneFilterBW.DefaultValue = 0.0;
            m_BasicTxPowerNoneFilterBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerNoneFilterBW.Value = m_BasicTxPowerNoneFilterBW.DefaultValue;

            m_BasicTxPowerGsmEdgeFilterBW = new FrequencyParameter();
            m_BasicTxPowerGsmEdgeFilterBW.Key = NameStrings.BasicTxPowerGsmEdgeFilterBW;
            m_BasicTxPowerGsmEdgeFilterBW.DefaultValue = 0.0;
            m_BasicTxPowerGsmEdgeFilterBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerGsmEdgeFilterBW.Value = m_BasicTxPowerGsmEdgeFilterBW.DefaultValue;

            m_BasicTxPowerWcdmaHspaFilterBW = new FrequencyParameter();
            m_BasicTxPowerWcdmaHspaFilterBW.Key = NameStrings.BasicTxPowerWcdmaHspaFilterBW;
            m_BasicTxPowerWcdmaHspaFilterBW.DefaultValue = 0.0;
            m_BasicTxPowerWcdmaHspaFilterBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerWcdmaHspaFilterBW.Value = m_BasicTxPowerWcdmaHspaFilterBW.DefaultValue;

            m_BasicTxPowerCdma2000FilterBW = new FrequencyParameter();
            m_BasicTxPowerCdma2000FilterBW.Key = NameStrings.BasicTxPowerCdma2000FilterBW;
            m_BasicTxPowerCdma2000FilterBW.DefaultValue = 0.0;
            m_BasicTxPowerCdma2000FilterBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerCdma2000FilterBW.Value = m_BasicTxPowerCdma2000FilterBW.DefaultValue;

            m_BasicTxPowerOnexEvdoFilterBW = new FrequencyParameter();
            m_BasicTxPowerOnexEvdoFilterBW.Key = NameStrings.BasicTxPowerOnexEvdoFilterBW;
            m_BasicTxPowerOnexEvdoFilterBW.DefaultValue = 0.0;
            m_BasicTxPowerOnexEvdoFilterBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerOnexEvdoFilterBW.Value = m_BasicTxPowerOnexEvdoFilterBW.DefaultValue;

            m_BasicTxPowerTdscdmaFilterBW = new FrequencyParameter();
            m_BasicTxPowerTdscdmaFilterBW.Key = NameStrings.BasicTxPowerTdscdmaFilterBW;
            m_BasicTxPowerTdscdmaFilterBW.DefaultValue = 0.0;
            m_BasicTxPowerTdscdmaFilterBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerTdscdmaFilterBW.Value = m_BasicTxPowerTdscdmaFilterBW.DefaultValue;

            // Per-standard filter alphas, again one for each of the six standards, each a unitless
            // DoubleParameter at 0.0.
            m_BasicTxPowerNoneFilterAlpha = new DoubleParameter();
            m_BasicTxPowerNoneFilterAlpha.Key = NameStrings.BasicTxPowerNoneFilterAlpha;
            m_BasicTxPowerNoneFilterAlpha.DefaultValue = 0.0;
            m_BasicTxPowerNoneFilterAlpha.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerNoneFilterAlpha.Value = m_BasicTxPowerNoneFilterAlpha.DefaultValue;

            m_BasicTxPowerGsmEdgeFilterAlpha = new DoubleParameter();
            m_BasicTxPowerGsmEdgeFilterAlpha.Key = NameStrings.BasicTxPowerGsmEdgeFilterAlpha;
            m_BasicTxPowerGsmEdgeFilterAlpha.DefaultValue = 0.0;
            m_BasicTxPowerGsmEdgeFilterAlpha.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerGsmEdgeFilterAlpha.Value = m_BasicTxPowerGsmEdgeFilterAlpha.DefaultValue;

            m_BasicTxPowerWcdmaHspaFilterAlpha = new DoubleParameter();
            m_BasicTxPowerWcdmaHspaFilterAlpha.Key = NameStrings.BasicTxPowerWcdmaHspaFilterAlpha;
            m_BasicTxPowerWcdmaHspaFilterAlpha.DefaultValue = 0.0;
            m_BasicTxPowerWcdmaHspaFilterAlpha.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerWcdmaHspaFilterAlpha.Value = m_BasicTxPowerWcdmaHspaFilterAlpha.DefaultValue;

            m_BasicTxPowerCdma2000FilterAlpha = new DoubleParameter();
            m_BasicTxPowerCdma2000FilterAlpha.Key = NameStrings.BasicTxPowerCdma2000FilterAlpha;
            m_BasicTxPowerCdma2000FilterAlpha.DefaultValue = 0.0;
            m_BasicTxPowerCdma2000FilterAlpha.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerCdma2000FilterAlpha.Value = m_BasicTxPowerCdma2000FilterAlpha.DefaultValue;

            m_BasicTxPowerOnexEvdoFilterAlpha = new DoubleParameter();
            m_BasicTxPowerOnexEvdoFilterAlpha.Key = NameStrings.BasicTxPowerOnexEvdoFilterAlpha;
            m_BasicTxPowerOnexEvdoFilterAlpha.DefaultValue = 0.0;
            m_BasicTxPowerOnexEvdoFilterAlpha.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerOnexEvdoFilterAlpha.Value = m_BasicTxPowerOnexEvdoFilterAlpha.DefaultValue;

            m_BasicTxPowerTdscdmaFilterAlpha = new DoubleParameter();
            m_BasicTxPowerTdscdmaFilterAlpha.Key = NameStrings.BasicTxPowerTdscdmaFilterAlpha;
            m_BasicTxPowerTdscdmaFilterAlpha.DefaultValue = 0.0;
            m_BasicTxPowerTdscdmaFilterAlpha.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTxPowerTdscdmaFilterAlpha.Value = m_BasicTxPowerTdscdmaFilterAlpha.DefaultValue;

            // The Basic EVM settings begin here: IF bandwidth, modulation format, symbol rate,
            // measurement interval and three limits. The symbol rate is a FrequencyParameter, so
            // it carries the same frequency unit handling as the bandwidths. The measurement
            // interval is an integer.
            m_BasicEvmDigitalIFBW = new FrequencyParameter();
            m_BasicEvmDigitalIFBW.Key = NameStrings.BasicEvmDigitalIFBW;
            m_BasicEvmDigitalIFBW.DefaultValue = 0.0;
            m_BasicEvmDigitalIFBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicEvmDigitalIFBW.Value = m_BasicEvmDigitalIFBW.DefaultValue;

            m_BasicEvmModulationFormat = new EnumParameter<ListSequencerBasicEvmModulationFormat>(true);
            m_BasicEvmModulationFormat.Key = NameStrings.BasicEvmModulationFormat;
            m_BasicEvmModulationFormat.DefaultValue = default(ListSequencerBasicEvmModulationFormat);
            m_BasicEvmModulationFormat.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicEvmModulationFormat.Value = m_BasicEvmModulationFormat.DefaultValue;

            m_BasicEvmSymbolRate = new FrequencyParameter();
            m_BasicEvmSymbolRate.Key = NameStrings.BasicEvmSymbolRate;
            m_BasicEvmSymbolRate.DefaultValue = 0.0;
            m_BasicEvmSymbolRate.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicEvmSymbolRate.Value = m_BasicEvmSymbolRate.DefaultValue;

            m_BasicEvmMeasInterval = new IntParameter();
            m_BasicEvmMeasInterval.Key = NameStrings.BasicEvmMeasInterval;
            m_BasicEvmMeasInterval.DefaultValue = 0;
            m_BasicEvmMeasInterval.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicEvmMeasInterval.Value = m_BasicEvmMeasInterval.DefaultValue;

            m_BasicEvmLimitFreqError = new DoubleParameter();
            m_BasicEvmLimitFreqError.Key = NameStrings.BasicEvmLimitFreqError;
            m_BasicEvmLimitFreqError.DefaultValue = 0.0;
            m_BasicEvmLimitFreqError.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicEvmLimitFreqError.Value = m_BasicEvmLimitFreqError.DefaultValue;

            // The field says SymbolRateError but the key is NameStrings.BasicEvmLimitSymbolError,
            // so a search by key will not find this field name.
            m_BasicEvmLimitSymbolRateError = new DoubleParameter();
            m_BasicEvmLimitSymbolRateError.Key = NameStrings.BasicEvmLimitSymbolError;
            m_BasicEvmLimitSymbolRateError.DefaultValue = 0.0;
            m_BasicEvmLimitSymbolRateError.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicEvmLimitSymbolRateError.Value = m_BasicEvmLimitSymbolRateError.DefaultValue;

            m_BasicEvmLimitRmsEvm = new DoubleParameter();
            m_BasicEvmLimitRmsEvm.Key = NameStrings.BasicEvmLimitRmsEvm;
            m_BasicEvmLimitRmsEvm.DefaultValue = 0.0;
            m_BasicEvmLimitRmsEvm.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicEvmLimitRmsEvm.Value = m_BasicEvmLimitRmsEvm.DefaultValue;

            // The burst search mode is a boolean despite its name, default false. The reference
            // filter and its alpha follow with zero defaults.
            m_BasicEvmBurstSearchMode = new BooleanParameter();
            m_BasicEvmBurstSearchMode.Key = NameStrings.BasicEvmBurstSearchMode;
            m_BasicEvmBurstSearchMode.DefaultValue = false;
            m_BasicEvmBurstSearchMode.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicEvmBurstSearchMode.Value = m_BasicEvmBurstSearchMode.DefaultValue;

            m_BasicEvmRefFilter = new EnumParameter<ListSequencerBasicEvmRefFilter>(true);
            m_BasicEvmRefFilter.Key = NameStrings.BasicEvmRefFilter;
            m_BasicEvmRefFilter.DefaultValue = default(ListSequencerBasicEvmRefFilter);
            m_BasicEvmRefFilter.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicEvmRefFilter.Value = m_BasicEvmRefFilter.DefaultValue;

            m_BasicEvmFilterAlpha = new DoubleParameter();
            m_BasicEvmFilterAlpha.Key = NameStrings.BasicEvmFilterAlpha;
            m_BasicEvmFilterAlpha.DefaultValue = 0.0;
            m_BasicEvmFilterAlpha.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicEvmFilterAlpha.Value = m_BasicEvmFilterAlpha.DefaultValue;

            // Basic PSD settings start here: integration bandwidth and span, then a set of scalar
            // offset fields followed by list versions of the same fields.
            m_BasicPSDIntegBW = new FrequencyParameter();
            m_BasicPSDIntegBW.Key = NameStrings.BasicPSDIntegBW;
            m_BasicPSDIntegBW.DefaultValue = 0.0;
            m_BasicPSDIntegBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDIntegBW.Value = m_BasicPSDIntegBW.DefaultValue;

            m_BasicPSDSpan = new FrequencyParameter();
            m_BasicPSDSpan.Key = NameStrings.BasicPSDSpan;
            m_BasicPSDSpan.DefaultValue = 0.0;
            m_BasicPSDSpan.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDSpan.Value = m_BasicPSDSpan.DefaultValue;

            // Offset resolves through the file's alias to the Acpr Offset enum rather than any
            // other Offset in the imported namespaces. default(Offset) is that enum's value 0.
            m_BasicPSDOffsetSelection = new EnumParameter<Offset>(true);
            m_BasicPSDOffsetSelection.Key = NameStrings.BasicPSDOffsetSelection;
            m_BasicPSDOffsetSelection.DefaultValue = default(Offset);
            m_BasicPSDOffsetSelection.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetSelection.Value = m_BasicPSDOffsetSelection.DefaultValue;

            m_BasicPSDOffsetState = new BooleanParameter();
            m_BasicPSDOffsetState.Key = NameStrings.BasicPSDOffsetState;
            m_BasicPSDOffsetState.DefaultValue = false;
            m_BasicPSDOffsetState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetState.Value = m_BasicPSDOffsetState.DefaultValue;

            m_BasicPSDOffsetStartFrequency = new FrequencyParameter();
            m_BasicPSDOffsetStartFrequency.Key = NameStrings.BasicPSDOffsetStartFrequency;
            m_BasicPSDOffsetStartFrequency.DefaultValue = 0.0;
            m_BasicPSDOffsetStartFrequency.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetStartFrequency.Value = m_BasicPSDOffsetStartFrequency.DefaultValue;

            m_BasicPSDOffsetStopFrequency = new FrequencyParameter();
            m_BasicPSDOffsetStopFrequency.Key = NameStrings.BasicPSDOffsetStopFrequency;
            m_BasicPSDOffsetStopFrequency.DefaultValue = 0.0;
            m_BasicPSDOffsetStopFrequency.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetStopFrequency.Value = m_BasicPSDOffsetStopFrequency.DefaultValue;

            m_BasicPSDOffsetResBW = new FrequencyParameter();
            // The key uses the spelled-out form BasicPSDOffsetResolutionBw while the field is
            // abbreviated to ResBW.
            m_BasicPSDOffsetResBW.Key = NameStrings.BasicPSDOffsetResolutionBw;
            m_BasicPSDOffsetResBW.DefaultValue = 0.0;
            m_BasicPSDOffsetResBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetResBW.Value = m_BasicPSDOffsetResBW.DefaultValue;

            // The measurement bandwidth is an IntParameter, unlike the FrequencyParameter
            // resolution bandwidth above; the matching list below uses int elements for the same
            // reason.
            m_BasicPSDOffsetMeasBW = new IntParameter();
            m_BasicPSDOffsetMeasBW.Key = NameStrings.BasicPSDOffsetMeasBw;
            m_BasicPSDOffsetMeasBW.DefaultValue = 0;
            m_BasicPSDOffsetMeasBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetMeasBW.Value = m_BasicPSDOffsetMeasBW.DefaultValue;

            // The absolute limit's start and stop values are AmplitudeParameters, while the
            // relative ones below are RelativeAmplitudeParameters. Only the stop side of each has
            // an Auto boolean.
            m_BasicPSDOffsetLimitAbsStart = new AmplitudeParameter();
            m_BasicPSDOffsetLimitAbsStart.Key = NameStrings.BasicPSDOffsetLimitAbsStart;
            m_BasicPSDOffsetLimitAbsStart.DefaultValue = 0.0;
            m_BasicPSDOffsetLimitAbsStart.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetLimitAbsStart.Value = m_BasicPSDOffsetLimitAbsStart.DefaultValue;

            m_BasicPSDOffsetLimitAbsStop = new AmplitudeParameter();
            m_BasicPSDOffsetLimitAbsStop.Key = NameStrings.BasicPSDOffsetLimitAbsStop;
            m_BasicPSDOffsetLimitAbsStop.DefaultValue = 0.0;
            m_BasicPSDOffsetLimitAbsStop.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetLimitAbsStop.Value = m_BasicPSDOffsetLimitAbsStop.DefaultValue;

            m_BasicPSDOffsetLimitAbsStopAuto = new BooleanParameter();
            m_BasicPSDOffsetLimitAbsStopAuto.Key = NameStrings.BasicPSDOffsetLimitAbsStopAuto;
            m_BasicPSDOffsetLimitAbsStopAuto.DefaultValue = false;
            m_BasicPSDOffsetLimitAbsStopAuto.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetLimitAbsStopAuto.Value = m_BasicPSDOffsetLimitAbsStopAuto.DefaultValue;

            m_BasicPSDOffsetLimitRelStart = new RelativeAmplitudeParameter();
            m_BasicPSDOffsetLimitRelStart.Key = NameStrings.BasicPSDOffsetLimitRelStart;
            m_BasicPSDOffsetLimitRelStart.DefaultValue = 0.0;
            m_BasicPSDOffsetLimitRelStart.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetLimitRelStart.Value = m_BasicPSDOffsetLimitRelStart.DefaultValue;

            m_BasicPSDOffsetLimitRelStop = new RelativeAmplitudeParameter();
            m_BasicPSDOffsetLimitRelStop.Key = NameStrings.BasicPSDOffsetLimitRelStop;
            m_BasicPSDOffsetLimitRelStop.DefaultValue = 0.0;
            m_BasicPSDOffsetLimitRelStop.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetLimitRelStop.Value = m_BasicPSDOffsetLimitRelStop.DefaultValue;

            m_BasicPSDOffsetLimitRelStopAuto = new BooleanParameter();
            m_BasicPSDOffsetLimitRelStopAuto.Key = NameStrings.BasicPSDOffsetLimitRelStopAuto;
            m_BasicPSDOffsetLimitRelStopAuto.DefaultValue = false;
            m_BasicPSDOffsetLimitRelStopAuto.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetLimitRelStopAuto.Value = m_BasicPSDOffsetLimitRelStopAuto.DefaultValue;

            // The fail mask starts at FailMask's zero value, the same starting value each slot of
            // the fail mask list gets below.
            m_BasicPSDOffsetLimitFailMask = new EnumParameter<FailMask>(true);
            m_BasicPSDOffsetLimitFailMask.Key = NameStrings.BasicPSDOffsetLimitFailMask;
            m_BasicPSDOffsetLimitFailMask.DefaultValue = default(FailMask);
            m_BasicPSDOffsetLimitFailMask.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetLimitFailMask.Value = m_BasicPSDOffsetLimitFailMask.DefaultValue;

            // Each scalar PSD offset field above has a list counterpart here with PsdOffsetCount
            // slots. A freshly allocated bool array is all false, matching the scalar state's
            // false default. This constructor does not keep the scalars and lists in step.
            m_BasicPSDOffsetStateList = new ListParameter();
            m_BasicPSDOffsetStateList.Key = NameStrings.BasicPSDOffsetStateList;
            m_BasicPSDOffsetStateList.DefaultValue = new ListValue(new bool[PsdOffsetCount]);
            m_BasicPSDOffsetStateList.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetStateList.Value = m_BasicPSDOffsetStateList.DefaultValue;

            m_BasicPSDOffsetStartFrequencyList = new ListParameter();
            m_BasicPSDOffsetStartFrequencyList.Key = NameStrings.BasicPSDOffsetStartFrequencyList;
            // A new double[PsdOffsetCount] holds six zeros, matching the 0.0 default of the scalar
            // start frequency. The stop, resolution bandwidth and limit lists repeat this.
            m_BasicPSDOffsetStartFrequencyList.DefaultValue = new ListValue(new double[PsdOffsetCount]);
            m_BasicPSDOffsetStartFrequencyList.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetStartFrequencyList.Value = m_BasicPSDOffsetStartFrequencyList.DefaultValue;

            m_BasicPSDOffsetStopFrequencyList = new ListParameter();
            m_BasicPSDOffsetStopFrequencyList.Key = NameStrings.BasicPSDOffsetStopFrequencyList;
            m_BasicPSDOffsetStopFrequencyList.DefaultValue = new ListValue(new double[PsdOffsetCount]);
            m_BasicPSDOffsetStopFrequencyList.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetStopFrequencyList.Value = m_BasicPSDOffsetStopFrequencyList.DefaultValue;

            m_BasicPSDOffsetResBWList = new ListParameter();
            m_BasicPSDOffsetResBWList.Key = NameStrings.BasicPSDOffsetResolutionBwList;
            m_BasicPSDOffsetResBWList.DefaultValue = new ListValue(new double[PsdOffsetCount]);
            m_BasicPSDOffsetResBWList.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetResBWList.Value = m_BasicPSDOffsetResBWList.DefaultValue;

            m_BasicPSDOffsetMeasBWList = new ListParameter();
            m_BasicPSDOffsetMeasBWList.Key = NameStrings.BasicPSDOffsetMeasBwList;
            // An int array rather than a double one, matching the IntParameter type of
            // m_BasicPSDOffsetMeasBW.
            m_BasicPSDOffsetMeasBWList.DefaultValue = new ListValue(new int[PsdOffsetCount]);
            m_BasicPSDOffsetMeasBWList.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetMeasBWList.Value = m_BasicPSDOffsetMeasBWList.DefaultValue;

            m_BasicPSDOffsetLimitAbsStartList = new ListParameter();
            m_BasicPSDOffsetLimitAbsStartList.Key = NameStrings.BasicPSDOffsetLimitAbsStartList;
            m_BasicPSDOffsetLimitAbsStartList.DefaultValue = new ListValue(new double[PsdOffsetCount]);
            m_BasicPSDOffsetLimitAbsStartList.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetLimitAbsStartList.Value = m_BasicPSDOffsetLimitAbsStartList.DefaultValue;

            m_BasicPSDOffsetLimitAbsStopList = new ListParameter();
            m_BasicPSDOffsetLimitAbsStopList.Key = NameStrings.BasicPSDOffsetLimitAbsStopList;
            m_BasicPSDOffsetLimitAbsStopList.DefaultValue = new ListValue(new double[PsdOffsetCount]);
            m_BasicPSDOffsetLimitAbsStopList.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetLimitAbsStopList.Value = m_BasicPSDOffsetLimitAbsStopList.DefaultValue;

            m_BasicPSDOffsetLimitAbsStopAutoList = new ListParameter();
            m_BasicPSDOffsetLimitAbsStopAutoList.Key = NameStrings.BasicPSDOffsetLimitAbsStopAutoList;
            // Both Auto lists use bool arrays, so every offset starts with Auto false, like the
            // scalar Auto flags.
            m_BasicPSDOffsetLimitAbsStopAutoList.DefaultValue = new ListValue(new bool[PsdOffsetCount]);
            m_BasicPSDOffsetLimitAbsStopAutoList.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetLimitAbsStopAutoList.Value = m_BasicPSDOffsetLimitAbsStopAutoList.DefaultValue;

            m_BasicPSDOffsetLimitRelStartList = new ListParameter();
            m_BasicPSDOffsetLimitRelStartList.Key = NameStrings.BasicPSDOffsetLimitRelStartList;
            m_BasicPSDOffsetLimitRelStartList.DefaultValue = new ListValue(new double[PsdOffsetCount]);
            m_BasicPSDOffsetLimitRelStartList.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetLimitRelStartList.Value = m_BasicPSDOffsetLimitRelStartList.DefaultValue;

            m_BasicPSDOffsetLimitRelStopList = new ListParameter();
            m_BasicPSDOffsetLimitRelStopList.Key = NameStrings.BasicPSDOffsetLimitRelStopList;
            m_BasicPSDOffsetLimitRelStopList.DefaultValue = new ListValue(new double[PsdOffsetCount]);
            m_BasicPSDOffsetLimitRelStopList.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetLimitRelStopList.Value = m_BasicPSDOffsetLimitRelStopList.DefaultValue;

            m_BasicPSDOffsetLimitRelStopAutoList = new ListParameter();
            m_BasicPSDOffsetLimitRelStopAutoList.Key = NameStrings.BasicPSDOffsetLimitRelStopAutoList;
            m_BasicPSDOffsetLimitRelStopAutoList.DefaultValue = new ListValue(new bool[PsdOffsetCount]);
            m_BasicPSDOffsetLimitRelStopAutoList.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetLimitRelStopAutoList.Value = m_BasicPSDOffsetLimitRelStopAutoList.DefaultValue;

            m_BasicPSDOffsetLimitFailMaskList = new ListParameter();
            m_BasicPSDOffsetLimitFailMaskList.Key = NameStrings.BasicPSDOffsetLimitFailMaskList;
            // new FailMask[PsdOffsetCount] fills every slot with the enum's value 0, the same
            // value default(FailMask) gives the scalar fail mask above.
            m_BasicPSDOffsetLimitFailMaskList.DefaultValue = new ListValue(new FailMask[PsdOffsetCount]);
            m_BasicPSDOffsetLimitFailMaskList.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDOffsetLimitFailMaskList.Value = m_BasicPSDOffsetLimitFailMaskList.DefaultValue;

            // Range 1 to 135; the upper bound equals the 135-entry size of every per-acquisition
            // table below, so the count can never name more acquisitions than the tables hold. The
            // default of 1 is the smallest count allowed.
            m_NumberOfAcquisitions = new IntParameter();
            m_NumberOfAcquisitions.Key = NameStrings.NumberOfAcquisitions;
            m_NumberOfAcquisitions.DefaultValue = 1;
            m_NumberOfAcquisitions.MinValue = 1;
            m_NumberOfAcquisitions.MaxValue = 135;
            m_NumberOfAcquisitions.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_NumberOfAcquisitions.Value = m_NumberOfAcquisitions.DefaultValue;

            // One entry per acquisition, each limited to 1 through 405. The step tables further
            // down have 405 entries indexed 0 to 404, so these values run one above the zero-based
            // index range.
            m_AnalysisStepsReference = new IntParameterArray();
            m_AnalysisStepsReference.Key = NameStrings.AnalysisStepsReference;
            m_AnalysisStepsReference.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AnalysisStepsReference.Size = 135;
            for (int i = 0; i < m_AnalysisStepsReference.Size; i++)
            {
                m_AnalysisStepsReference[i].DefaultValue = 1;
                m_AnalysisStepsReference[i].MinValue = 1;
                m_AnalysisStepsReference[i].MaxValue = 405;
                m_AnalysisStepsReference[i].Value = m_AnalysisStepsReference[i].DefaultValue;
            }

            // Every per-acquisition table has the size of m_AcqFrequency and the others the
            // common functions shift together with it.
            m_AcqAvgNumber = new IntParameterArray();
            // Averaging numbers start at 0 for all 135 acquisitions and get no limits, unlike the
            // frequency, power and timing tables.
            m_AcqAvgNumber.Key = NameStrings.AcqAvgNumber;
            m_AcqAvgNumber.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqAvgNumber.Size = 135;
            for (int i = 0; i < m_AcqAvgNumber.Size; i++)
            {
                m_AcqAvgNumber[i].DefaultValue = 0;
                m_AcqAvgNumber[i].Value = m_AcqAvgNumber[i].DefaultValue;
            }

            // The default is given twice, once to the array constructor and once to each element's
            // DefaultValue, both ListSequencerRadioStandard.DEFAULT. Changing one without the
            // other leaves the array's own default and its elements' defaults different.
            m_AcqRadioStandard = new SimpleEnumParameterArray<ListSequencerRadioStandard>(ListSequencerRadioStandard.DEFAULT);
            m_AcqRadioStandard.Key = NameStrings.AcqRadioStandard;
            m_AcqRadioStandard.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqRadioStandard.Size = 135;
            for (int i = 0; i < m_AcqRadioStandard.Size; i++)
            {
                m_AcqRadioStandard[i].DefaultValue = ListSequencerRadioStandard.DEFAULT;
                m_AcqRadioStandard[i].Value = m_AcqRadioStandard[i].DefaultValue;
            }

            // The band, device and channel tables start at their types' zero values with no
            // limits. The same two-place default is used for the band and device enum arrays.
            m_AcqBand = new SimpleEnumParameterArray<ListSequencerRadioBand>(default(ListSequencerRadioBand));
            m_AcqBand.Key = NameStrings.AcqBand;
            m_AcqBand.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqBand.Size = 135;
            for (int i = 0; i < m_AcqBand.Size; i++)
            {
                m_AcqBand[i].DefaultValue = default(ListSequencerRadioBand);
                m_AcqBand[i].Value = m_AcqBand[i].DefaultValue;
            }

            m_AcqDevice = new SimpleEnumParameterArray<RadioDevice>(default(RadioDevice));
            m_AcqDevice.Key = NameStrings.AcqDevice;
            m_AcqDevice.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqDevice.Size = 135;
            for (int i = 0; i < m_AcqDevice.Size; i++)
            {
                m_AcqDevice[i].DefaultValue = default(RadioDevice);
                m_AcqDevice[i].Value = m_AcqDevice[i].DefaultValue;
            }

            m_AcqChannel = new IntParameterArray();
            m_AcqChannel.Key = NameStrings.AcqChannel;
            m_AcqChannel.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqChannel.Size = 135;
            for (int i = 0; i < m_AcqChannel.Size; i++)
            {
                m_AcqChannel[i].DefaultValue = 0;
                m_AcqChannel[i].Value = m_AcqChannel[i].DefaultValue;
            }

            // Of all the tables, only this one depends on the platform database. Each of its 135
            // entries reads the same FreqMin and FreqMax.
            m_AcqFrequency = new FrequencyParameterArray();
            m_AcqFrequency.Key = NameStrings.AcqFrequency;
            m_AcqFrequency.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqFrequency.Size = 135;
            for (int i = 0; i < m_AcqFrequency.Size; i++)
            {
                m_AcqFrequency[i].DefaultValue = 2412E6;
                // The bounds are pulled in by 5 from each end of the platform range. For example,
                // with a FreqMin of 10e6 and a FreqMax of 3.6e9 they become 10000005 and
                // 3599999995. The 2412E6 default must fit inside; with a FreqMax of 2412E6 + 5 or
                // lower, the default lies outside its own range.
                m_AcqFrequency[i].MinValue = (double)platform["FreqMin"] + 5;
                m_AcqFrequency[i].MaxValue = (double)platform["FreqMax"] - 5;
                m_AcqFrequency[i].Value = m_AcqFrequency[i].DefaultValue;
            }

            // Peak power per acquisition allows -100 to 100 with default 0.0. The analysis-step
            // expected power later uses the same limits.
            m_AcqPeakPower = new AmplitudeParameterArray();
            m_AcqPeakPower.Key = NameStrings.AcqPeakPower;
            m_AcqPeakPower.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqPeakPower.Size = 135;
            for (int i = 0; i < m_AcqPeakPower.Size; i++)
            {
                m_AcqPeakPower[i].DefaultValue = 0.0;
                m_AcqPeakPower[i].MinValue = -100;
                m_AcqPeakPower[i].MaxValue = 100;
                m_AcqPeakPower[i].Value = m_AcqPeakPower[i].DefaultValue;
            }

            // The electronic attenuation range is -24 to 0, so every allowed value is zero or
            // negative. The default of -20 sits 4 above the minimum.
            m_AcqElectronicAtten = new RelativeAmplitudeParameterArray();
            m_AcqElectronicAtten.Key = NameStrings.AcqElectronicAtten;
            m_AcqElectronicAtten.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqElectronicAtten.Size = 135;
            for (int i = 0; i < m_AcqElectronicAtten.Size; i++)
            {
                m_AcqElectronicAtten[i].DefaultValue = -20.0;
                m_AcqElectronicAtten[i].MinValue = -24;
                m_AcqElectronicAtten[i].MaxValue = 0;
                m_AcqElectronicAtten[i].Value = m_AcqElectronicAtten[i].DefaultValue;
            }

            // Instrument gain per acquisition starts at Off, named in both the array constructor
            // and the element defaults.
            m_AcqInstrumentGainEnum = new SimpleEnumParameterArray<ListSequencerInstrumentGain>(ListSequencerInstrumentGain.Off);
            m_AcqInstrumentGainEnum.Key = NameStrings.AcqInstrumentGainEnum;
            m_AcqInstrumentGainEnum.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqInstrumentGainEnum.Size = 135;
            for (int i = 0; i < m_AcqInstrumentGainEnum.Size; i++)
            {
                m_AcqInstrumentGainEnum[i].DefaultValue = ListSequencerInstrumentGain.Off;
                m_AcqInstrumentGainEnum[i].Value = m_AcqInstrumentGainEnum[i].DefaultValue;
            }

            // Default 1e-3 within 1e-6 to 4000, the limits also used by m_TriggerTimeout. Zero is
            // excluded, unlike the duration table below.
            m_AcqTransitionTime = new TimeParameterArray();
            m_AcqTransitionTime.Key = NameStrings.AcqTransitionTime;
            m_AcqTransitionTime.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqTransitionTime.Size = 135;
            for (int i = 0; i < m_AcqTransitionTime.Size; i++)
            {
                m_AcqTransitionTime[i].DefaultValue = 1e-3;
                m_AcqTransitionTime[i].MinValue = 1e-6;
                m_AcqTransitionTime[i].MaxValue = 4000.0;
                m_AcqTransitionTime[i].Value = m_AcqTransitionTime[i].DefaultValue;
            }

            // Duration allows 0 to 0.05 with default 1e-3, so the maximum is fifty times the
            // default. Zero is inside the range, unlike the transition time.
            m_AcqDuration = new TimeParameterArray();
            m_AcqDuration.Key = NameStrings.AcqDuration;
            m_AcqDuration.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqDuration.Size = 135;
            for (int i = 0; i < m_AcqDuration.Size; i++)
            {
                m_AcqDuration[i].DefaultValue = 1e-3;
                m_AcqDuration[i].MinValue = 0;
                m_AcqDuration[i].MaxValue = 0.05;
                m_AcqDuration[i].Value = m_AcqDuration[i].DefaultValue;
            }

            // Input trigger starts at RfBurst for every acquisition, named explicitly in both
            // places.
            m_AcqInputTrigger = new SimpleEnumParameterArray<ListSequencerTriggerInput>(ListSequencerTriggerInput.RfBurst);
            m_AcqInputTrigger.Key = NameStrings.AcqInputTrigger;
            m_AcqInputTrigger.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqInputTrigger.Size = 135;
            for (int i = 0; i < m_AcqInputTrigger.Size; i++)
            {
                m_AcqInputTrigger[i].DefaultValue = ListSequencerTriggerInput.RfBurst;
                m_AcqInputTrigger[i].Value = m_AcqInputTrigger[i].DefaultValue;
            }

            // Trigger level per acquisition uses -100 to 100 with default -20. The separate
            // external trigger levels above are limited to -5 to 5.
            m_AcqTriggerLevel = new AmplitudeParameterArray();
            m_AcqTriggerLevel.Key = NameStrings.AcqTriggerLevel;
            m_AcqTriggerLevel.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqTriggerLevel.Size = 135;
            for (int i = 0; i < m_AcqTriggerLevel.Size; i++)
            {
                m_AcqTriggerLevel[i].DefaultValue = -20.0;
                m_AcqTriggerLevel[i].MinValue = -100;
                m_AcqTriggerLevel[i].MaxValue = 100;
                m_AcqTriggerLevel[i].Value = m_AcqTriggerLevel[i].DefaultValue;
            }

            // The delay range is asymmetric, -0.15 to 0.5, so a negative delay of up to 0.15 is
            // allowed. The default of 0.0 is inside it.
            m_AcqTriggerDelay = new TimeParameterArray();
            m_AcqTriggerDelay.Key = NameStrings.AcqTriggerDelay;
            m_AcqTriggerDelay.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqTriggerDelay.Size = 135;
            for (int i = 0; i < m_AcqTriggerDelay.Size; i++)
            {
                m_AcqTriggerDelay[i].DefaultValue = 0.0;
                m_AcqTriggerDelay[i].MinValue = -0.15;
                m_AcqTriggerDelay[i].MaxValue = 0.5;
                m_AcqTriggerDelay[i].Value = m_AcqTriggerDelay[i].DefaultValue;
            }

            // The output trigger, multiport adapter input port, cooperation type and signal input
            // port tables all start at their enums' zero value, with the two-place default
            // pattern.
            m_AcqOutputTrigger = new SimpleEnumParameterArray<ListSequencerTriggerOutput>(default(ListSequencerTriggerOutput));
            m_AcqOutputTrigger.Key = NameStrings.AcqOutputTrigger;
            m_AcqOutputTrigger.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqOutputTrigger.Size = 135;
            for (int i = 0; i < m_AcqOutputTrigger.Size; i++)
            {
                m_AcqOutputTrigger[i].DefaultValue = default(ListSequencerTriggerOutput);
                m_AcqOutputTrigger[i].Value = m_AcqOutputTrigger[i].DefaultValue;
            }

            m_AcqMPAdapterInputPort = new SimpleEnumParameterArray<MultiportAdapterInputPort>(default(MultiportAdapterInputPort));
            m_AcqMPAdapterInputPort.Key = NameStrings.AcqMPAdapterInputPort;
            m_AcqMPAdapterInputPort.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqMPAdapterInputPort.Size = 135;
            for (int i = 0; i < m_AcqMPAdapterInputPort.Size; i++)
            {
                m_AcqMPAdapterInputPort[i].DefaultValue = default(MultiportAdapterInputPort);
                m_AcqMPAdapterInputPort[i].Value = m_AcqMPAdapterInputPort[i].DefaultValue;
            }

            // Preamp flags are plain booleans per acquisition, all false.
            m_AcqMPAdapterPreamp = new BooleanParameterArray();
            m_AcqMPAdapterPreamp.Key = NameStrings.AcqMPAdapterPreamp;
            m_AcqMPAdapterPreamp.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqMPAdapterPreamp.Size = 135;
            for (int i = 0; i < m_AcqMPAdapterPreamp.Size; i++)
            {
                m_AcqMPAdapterPreamp[i].DefaultValue = false;
                m_AcqMPAdapterPreamp[i].Value = m_AcqMPAdapterPreamp[i].DefaultValue;
            }

            m_AcqCooperationType = new SimpleEnumParameterArray<ListSequencerCooperationType>(default(ListSequencerCooperationType));
            m_AcqCooperationType.Key = NameStrings.AcqCooperationType;
            m_AcqCooperationType.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqCooperationType.Size = 135;
            for (int i = 0; i < m_AcqCooperationType.Size; i++)
            {
                m_AcqCooperationType[i].DefaultValue = default(ListSequencerCooperationType);
                m_AcqCooperationType[i].Value = m_AcqCooperationType[i].DefaultValue;
            }

            m_AcqSignalInputPort = new SimpleEnumParameterArray<RfInputPort>(default(RfInputPort));
            m_AcqSignalInputPort.Key = NameStrings.AcqSignalInputPort;
            m_AcqSignalInputPort.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqSignalInputPort.Size = 135;
            for (int i = 0; i < m_AcqSignalInputPort.Size; i++)
            {
                m_AcqSignalInputPort[i].DefaultValue = default(RfInputPort);
                m_AcqSignalInputPort[i].Value = m_AcqSignalInputPort[i].DefaultValue;
            }

            // Minimum 1 with no MaxValue, so nothing here caps it at m_NumberOfAcquisitions or at
            // the 135 table entries. Starting at 1 matches the default acquisition count.
            m_AcquisitionActive = new IntParameter();
            m_AcquisitionActive.Key = NameStrings.AcquisitionActive;
            m_AcquisitionActive.DefaultValue = 1;
            m_AcquisitionActive.MinValue = 1;
            m_AcquisitionActive.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcquisitionActive.Value = m_AcquisitionActive.DefaultValue;

            // The AcqActive* fields that follow are single-valued parameters, one for each
            // per-acquisition table above, each with its own key. Their defaults are 0, false or
            // default(...), not copied from the tables. For example, m_AcqActiveFrequency starts
            // at 0.0 while every m_AcqFrequency entry starts at 2412E6.
            m_AcqActiveAvgNumber = new IntParameter();
            m_AcqActiveAvgNumber.Key = NameStrings.AcqActiveAvgNumber;
            m_AcqActiveAvgNumber.DefaultValue = 0;
            m_AcqActiveAvgNumber.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveAvgNumber.Value = m_AcqActiveAvgNumber.DefaultValue;

            // default(ListSequencerRadioStandard) is the enum's value 0, while the table entries
            // use ListSequencerRadioStandard.DEFAULT by name. The two match only if that member
            // has value 0.
            m_AcqActiveRadioStandard = new EnumParameter<ListSequencerRadioStandard>(true);
            m_AcqActiveRadioStandard.Key = NameStrings.AcqActiveRadioStandard;
            m_AcqActiveRadioStandard.DefaultValue = default(ListSequencerRadioStandard);
            m_AcqActiveRadioStandard.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveRadioStandard.Value = m_AcqActiveRadioStandard.DefaultValue;

            m_AcqActiveBand = new EnumParameter<ListSequencerRadioBand>(true);
            m_AcqActiveBand.Key = NameStrings.AcqActiveBand;
            m_AcqActiveBand.DefaultValue = default(ListSequencerRadioBand);
            m_AcqActiveBand.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveBand.Value = m_AcqActiveBand.DefaultValue;

            m_AcqActiveDevice = new EnumParameter<RadioDevice>(true);
            m_AcqActiveDevice.Key = NameStrings.AcqActiveDevice;
            m_AcqActiveDevice.DefaultValue = default(RadioDevice);
            m_AcqActiveDevice.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveDevice.Value = m_AcqActiveDevice.DefaultValue;

            m_AcqActiveChannel = new IntParameter();
            m_AcqActiveChannel.Key = NameStrings.AcqActiveChannel;
            m_AcqActiveChannel.DefaultValue = 0;
            m_AcqActiveChannel.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveChannel.Value = m_AcqActiveChannel.DefaultValue;

            // String text with an empty default, with no per-acquisition table behind it, unlike
            // the other AcqActive fields.
            m_AcqActiveChannelKeyText = new StringParameter();
            m_AcqActiveChannelKeyText.Key = NameStrings.AcqActiveChannelKeyText;
            m_AcqActiveChannelKeyText.DefaultValue = "";
            m_AcqActiveChannelKeyText.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveChannelKeyText.Value = m_AcqActiveChannelKeyText.DefaultValue;

            m_AcqActiveFrequency = new FrequencyParameter();
            m_AcqActiveFrequency.Key = NameStrings.AcqActiveFrequency;
            m_AcqActiveFrequency.DefaultValue = 0.0;
            m_AcqActiveFrequency.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveFrequency.Value = m_AcqActiveFrequency.DefaultValue;

            m_AcqActivePeakPower = new AmplitudeParameter();
            m_AcqActivePeakPower.Key = NameStrings.AcqActivePeakPower;
            m_AcqActivePeakPower.DefaultValue = 0.0;
            m_AcqActivePeakPower.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActivePeakPower.Value = m_AcqActivePeakPower.DefaultValue;

            // The active electronic attenuation starts at 0.0, which is the top of the table's -24
            // to 0 range. It gets no limits of its own here.
            m_AcqActiveElecAtten = new RelativeAmplitudeParameter();
            m_AcqActiveElecAtten.Key = NameStrings.AcqActiveElecAtten;
            m_AcqActiveElecAtten.DefaultValue = 0.0;
            m_AcqActiveElecAtten.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveElecAtten.Value = m_AcqActiveElecAtten.DefaultValue;

            m_AcqActiveInstGainEnum = new EnumParameter<ListSequencerInstrumentGain>(true);
            m_AcqActiveInstGainEnum.Key = NameStrings.AcqActiveInstGainEnum;
            m_AcqActiveInstGainEnum.DefaultValue = default(ListSequencerInstrumentGain);
            m_AcqActiveInstGainEnum.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveInstGainEnum.Value = m_AcqActiveInstGainEnum.DefaultValue;

            m_AcqActiveTransitionTime = new TimeParameter();
            m_AcqActiveTransitionTime.Key = NameStrings.AcqActiveTransitionTime;
            m_AcqActiveTransitionTime.DefaultValue = 0.0;
            m_AcqActiveTransitionTime.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveTransitionTime.Value = m_AcqActiveTransitionTime.DefaultValue;

            m_AcqActiveDuration = new TimeParameter();
            m_AcqActiveDuration.Key = NameStrings.AcqActiveDuration;
            m_AcqActiveDuration.DefaultValue = 0.0;
            m_AcqActiveDuration.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveDuration.Value = m_AcqActiveDuration.DefaultValue;

            // default(ListSequencerTriggerInput) is used here, while the table uses RfBurst by
            // name. The active and table defaults agree only if RfBurst has value 0.
            m_AcqActiveInputTrigger = new EnumParameter<ListSequencerTriggerInput>(true);
            m_AcqActiveInputTrigger.Key = NameStrings.AcqActiveInputTrigger;
            m_AcqActiveInputTrigger.DefaultValue = default(ListSequencerTriggerInput);
            m_AcqActiveInputTrigger.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveInputTrigger.Value = m_AcqActiveInputTrigger.DefaultValue;

            m_AcqActiveTriggerLevel = new AmplitudeParameter();
            m_AcqActiveTriggerLevel.Key = NameStrings.AcqActiveTriggerLevel;
            m_AcqActiveTriggerLevel.DefaultValue = 0.0;
            m_AcqActiveTriggerLevel.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveTriggerLevel.Value = m_AcqActiveTriggerLevel.DefaultValue;

            m_AcqActiveTriggerDelay = new TimeParameter();
            m_AcqActiveTriggerDelay.Key = NameStrings.AcqActiveTriggerDelay;
            m_AcqActiveTriggerDelay.DefaultValue = 0.0;
            m_AcqActiveTriggerDelay.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveTriggerDelay.Value = m_AcqActiveTriggerDelay.DefaultValue;

            m_AcqActiveOutputTrigger = new EnumParameter<ListSequencerTriggerOutput>(true);
            m_AcqActiveOutputTrigger.Key = NameStrings.AcqActiveOutputTrigger;
            m_AcqActiveOutputTrigger.DefaultValue = default(ListSequencerTriggerOutput);
            m_AcqActiveOutputTrigger.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveOutputTrigger.Value = m_AcqActiveOutputTrigger.DefaultValue;

            m_AcqActiveMPAdapterInputPort = new EnumParameter<MultiportAdapterInputPort>(true);
            m_AcqActiveMPAdapterInputPort.Key = NameStrings.AcqActiveMPAdapterInputPort;
            m_AcqActiveMPAdapterInputPort.DefaultValue = default(MultiportAdapterInputPort);
            m_AcqActiveMPAdapterInputPort.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveMPAdapterInputPort.Value = m_AcqActiveMPAdapterInputPort.DefaultValue;

            m_AcqActiveMPAdapterPreamp = new BooleanParameter();
            m_AcqActiveMPAdapterPreamp.Key = NameStrings.AcqActiveMPAdapterPreamp;
            m_AcqActiveMPAdapterPreamp.DefaultValue = false;
            m_AcqActiveMPAdapterPreamp.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveMPAdapterPreamp.Value = m_AcqActiveMPAdapterPreamp.DefaultValue;

            m_AcqActiveCooperationType = new EnumParameter<ListSequencerCooperationType>(true);
            m_AcqActiveCooperationType.Key = NameStrings.AcqActiveCooperationType;
            m_AcqActiveCooperationType.DefaultValue = default(ListSequencerCooperationType);
            m_AcqActiveCooperationType.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveCooperationType.Value = m_AcqActiveCooperationType.DefaultValue;

            m_AcqActiveSignalInputPort = new EnumParameter<RfInputPort>(true);
            m_AcqActiveSignalInputPort.Key = NameStrings.AcqActiveSignalInputPort;
            m_AcqActiveSignalInputPort.DefaultValue = default(RfInputPort);
            m_AcqActiveSignalInputPort.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcqActiveSignalInputPort.Value = m_AcqActiveSignalInputPort.DefaultValue;

            // Range 1 to 405; the maximum equals the 405-entry size of the analysis step tables
            // below.
            m_TotalAnalysisSteps = new IntParameter();
            m_TotalAnalysisSteps.Key = NameStrings.TotalAnalysisSteps;
            m_TotalAnalysisSteps.DefaultValue = 1;
            m_TotalAnalysisSteps.MinValue = 1;
            m_TotalAnalysisSteps.MaxValue = 405;
            m_TotalAnalysisSteps.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TotalAnalysisSteps.Value = m_TotalAnalysisSteps.DefaultValue;

            // Each of the 135 entries allows 1 to 405, but no check here keeps their sum within
            // m_TotalAnalysisSteps. The per-entry limits alone permit 135 × 405 = 54675 steps in
            // total.
            m_NumberOfAnalysisSteps = new IntParameterArray();
            m_NumberOfAnalysisSteps.Key = NameStrings.NumberOfAnalysisSteps;
            m_NumberOfAnalysisSteps.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_NumberOfAnalysisSteps.Size = 135;
            for (int i = 0; i < m_NumberOfAnalysisSteps.Size; i++)
            {
                m_NumberOfAnalysisSteps[i].DefaultValue = 1;
                m_NumberOfAnalysisSteps[i].MinValue = 1;
                m_NumberOfAnalysisSteps[i].MaxValue = 405;
                m_NumberOfAnalysisSteps[i].Value = m_NumberOfAnalysisSteps[i].DefaultValue;
            }

            // Same 1 to 405 per-entry limits and default 1 as m_AnalysisStepsReference and
            // m_NumberOfAnalysisSteps, over 135 entries.
            m_AnalysisSteps = new IntParameterArray();
            m_AnalysisSteps.Key = NameStrings.AnalysisSteps;
            m_AnalysisSteps.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AnalysisSteps.Size = 135;
            for (int i = 0; i < m_AnalysisSteps.Size; i++)
            {
                m_AnalysisSteps[i].DefaultValue = 1;
                m_AnalysisSteps[i].MinValue = 1;
                m_AnalysisSteps[i].MaxValue = 405;
                m_AnalysisSteps[i].Value = m_AnalysisSteps[i].DefaultValue;
            }

            // From here the tables hold 405 entries, one per analysis step, rather than 135.
            // Offsets start at 0.0 within 0 to 1.
            m_AnalysisStepOffset = new TimeParameterArray();
            m_AnalysisStepOffset.Key = NameStrings.AnalysisStepOffset;
            m_AnalysisStepOffset.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AnalysisStepOffset.Size = 405;
            for (int i = 0; i < m_AnalysisStepOffset.Size; i++)
            {
                m_AnalysisStepOffset[i].DefaultValue = 0.0;
                m_AnalysisStepOffset[i].MinValue = 0.0;
                m_AnalysisStepOffset[i].MaxValue = 1.0;
                m_AnalysisStepOffset[i].Value = m_AnalysisStepOffset[i].DefaultValue;
            }

            // Default 0.5E-3 within 0 to 1, so zero is allowed and the maximum is 2000 times the
            // default.
            m_AnalysisStepInterval = new TimeParameterArray();
            m_AnalysisStepInterval.Key = NameStrings.AnalysisStepInterval;
            m_AnalysisStepInterval.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AnalysisStepInterval.Size = 405;
            for (int i = 0; i < m_AnalysisStepInterval.Size; i++)
            {
                m_AnalysisStepInterval[i].DefaultValue = 0.5E-3;
                m_AnalysisStepInterval[i].MinValue = 0;
                m_AnalysisStepInterval[i].MaxValue = 1.0;
                m_AnalysisStepInterval[i].Value = m_AnalysisStepInterval[i].DefaultValue;
            }

            // The maximum 1073741824 is 2^30, so bit 30 on its own is the highest single-bit value
            // allowed. Setting bit 30 with any lower bit exceeds MaxValue, and bit 31 would make
            // an int negative, below MinValue 0. The default of 1 has only bit 0 set.
            m_AnalysisStepMeasBitMap = new IntParameterArray();
            m_AnalysisStepMeasBitMap.Key = NameStrings.AnalysisStepMeasBitMap;
            m_AnalysisStepMeasBitMap.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AnalysisStepMeasBitMap.Size = 405;
            for (int i = 0; i < m_AnalysisStepMeasBitMap.Size; i++)
            {
                m_AnalysisStepMeasBitMap[i].DefaultValue = 1;
                m_AnalysisStepMeasBitMap[i].MinValue = 0;
                m_AnalysisStepMeasBitMap[i].MaxValue = 1073741824;
                m_AnalysisStepMeasBitMap[i].Value = m_AnalysisStepMeasBitMap[i].DefaultValue;
            }

            // Expected power per step uses the same -100 to 100 limits as m_AcqPeakPower, default
            // 0.0.
            m_AnalysisStepExpectedPower = new AmplitudeParameterArray();
            m_AnalysisStepExpectedPower.Key = NameStrings.AnalysisStepExpectedPower;
            m_AnalysisStepExpectedPower.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AnalysisStepExpectedPower.Size = 405;
            for (int i = 0; i < m_AnalysisStepExpectedPower.Size; i++)
            {
                m_AnalysisStepExpectedPower[i].DefaultValue = 0.0;
                m_AnalysisStepExpectedPower[i].MinValue = -100;
                m_AnalysisStepExpectedPower[i].MaxValue = 100;
                m_AnalysisStepExpectedPower[i].Value = m_AnalysisStepExpectedPower[i].DefaultValue;
            }

            // The active-step fields start at 0 or 0.0 with no limits, so the active step index
            // default of 0 lies below the 1-based minimum of the step reference tables. The active
            // bitmap starts at 0, not at the table's default of 1.
            m_NumberOfAnalysisStepsActive = new IntParameter();
            m_NumberOfAnalysisStepsActive.Key = NameStrings.NumberOfAnalysisStepsActive;
            m_NumberOfAnalysisStepsActive.DefaultValue = 0;
            m_NumberOfAnalysisStepsActive.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_NumberOfAnalysisStepsActive.Value = m_NumberOfAnalysisStepsActive.DefaultValue;

            m_AnalysisStepActive = new IntParameter();
            m_AnalysisStepActive.Key = NameStrings.AnalysisStepActive;
            m_AnalysisStepActive.DefaultValue = 0;
            m_AnalysisStepActive.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AnalysisStepActive.Value = m_AnalysisStepActive.DefaultValue;

            m_AnalysisStepActiveOffset = new TimeParameter();
            m_AnalysisStepActiveOffset.Key = NameStrings.AnalysisStepActiveOffset;
            m_AnalysisStepActiveOffset.DefaultValue = 0.0;
            m_AnalysisStepActiveOffset.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AnalysisStepActiveOffset.Value = m_AnalysisStepActiveOffset.DefaultValue;

            m_AnalysisStepActiveInterval = new TimeParameter();
            m_AnalysisStepActiveInterval.Key = NameStrings.AnalysisStepActiveInterval;
            m_AnalysisStepActiveInterval.DefaultValue = 0.0;
            m_AnalysisStepActiveInterval.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AnalysisStepActiveInterval.Value = m_AnalysisStepActiveInterval.DefaultValue;

            m_AnalysisStepActiveMeasBitMap = new IntParameter();
            m_AnalysisStepActiveMeasBitMap.Key = NameStrings.AnalysisStepActiveMeasBitMap;
            m_AnalysisStepActiveMeasBitMap.DefaultValue = 0;
            m_AnalysisStepActiveMeasBitMap.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AnalysisStepActiveMeasBitMap.Value = m_AnalysisStepActiveMeasBitMap.DefaultValue;

            m_AnalysisStepActiveExpectedPower = new AmplitudeParameter();
            m_AnalysisStepActiveExpectedPower.Key = NameStrings.AnalysisStepActiveExpectedPower;
            m_AnalysisStepActiveExpectedPower.DefaultValue = 0.0;
            m_AnalysisStepActiveExpectedPower.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AnalysisStepActiveExpectedPower.Value = m_AnalysisStepActiveExpectedPower.DefaultValue;

            // Twenty-one OnOff enable switches follow, all starting Off and named explicitly, none
            // bound to SCPI here. Field names drop the word Active that the keys carry, and this
            // first one and the phase error switch use shorter field names than their keys.
            m_BasicTransmitPowerState = new EnumParameter<OnOff>(true);
            m_BasicTransmitPowerState.Key = NameStrings.BasicTransmitPowerActiveState;
            m_BasicTransmitPowerState.DefaultValue = OnOff.Off;
            m_BasicTransmitPowerState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicTransmitPowerState.Value = m_BasicTransmitPowerState.DefaultValue;

            m_BasicPhaseErrorState = new EnumParameter<OnOff>(true);
            // The field is m_BasicPhaseErrorState, but the key is BasicPhaseFreqErrorActiveState.
            m_BasicPhaseErrorState.Key = NameStrings.BasicPhaseFreqErrorActiveState;
            m_BasicPhaseErrorState.DefaultValue = OnOff.Off;
            m_BasicPhaseErrorState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPhaseErrorState.Value = m_BasicPhaseErrorState.DefaultValue;

            m_BasicDiscretePAvTState = new EnumParameter<OnOff>(true);
            m_BasicDiscretePAvTState.Key = NameStrings.BasicDiscretePAvTActiveState;
            m_BasicDiscretePAvTState.DefaultValue = OnOff.Off;
            m_BasicDiscretePAvTState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicDiscretePAvTState.Value = m_BasicDiscretePAvTState.DefaultValue;

            m_BasicIqDataState = new EnumParameter<OnOff>(true);
            m_BasicIqDataState.Key = NameStrings.BasicIqDataActiveState;
            m_BasicIqDataState.DefaultValue = OnOff.Off;
            m_BasicIqDataState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicIqDataState.Value = m_BasicIqDataState.DefaultValue;

            m_PvtState = new EnumParameter<OnOff>(true);
            m_PvtState.Key = NameStrings.PvtActiveState;
            m_PvtState.DefaultValue = OnOff.Off;
            m_PvtState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_PvtState.Value = m_PvtState.DefaultValue;

            m_OrfsState = new EnumParameter<OnOff>(true);
            m_OrfsState.Key = NameStrings.OrfsActiveState;
            m_OrfsState.DefaultValue = OnOff.Off;
            m_OrfsState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_OrfsState.Value = m_OrfsState.DefaultValue;

            m_GmskPferState = new EnumParameter<OnOff>(true);
            m_GmskPferState.Key = NameStrings.GmskPferActiveState;
            m_GmskPferState.DefaultValue = OnOff.Off;
            m_GmskPferState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_GmskPferState.Value = m_GmskPferState.DefaultValue;

            m_EdgeEvmState = new EnumParameter<OnOff>(true);
            m_EdgeEvmState.Key = NameStrings.EdgeEvmActiveState;
            m_EdgeEvmState.DefaultValue = OnOff.Off;
            m_EdgeEvmState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_EdgeEvmState.Value = m_EdgeEvmState.DefaultValue;

            m_AcpState = new EnumParameter<OnOff>(true);
            m_AcpState.Key = NameStrings.AcpActiveState;
            m_AcpState.DefaultValue = OnOff.Off;
            m_AcpState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AcpState.Value = m_AcpState.DefaultValue;

            m_SemState = new EnumParameter<OnOff>(true);
            m_SemState.Key = NameStrings.SemActiveState;
            m_SemState.DefaultValue = OnOff.Off;
            m_SemState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SemState.Value = m_SemState.DefaultValue;

            m_ObwState = new EnumParameter<OnOff>(true);
            m_ObwState.Key = NameStrings.ObwActiveState;
            m_ObwState.DefaultValue = OnOff.Off;
            m_ObwState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_ObwState.Value = m_ObwState.DefaultValue;

            m_ModAccState = new EnumParameter<OnOff>(true);
            m_ModAccState.Key = NameStrings.ModAccActiveState;
            m_ModAccState.DefaultValue = OnOff.Off;
            m_ModAccState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_ModAccState.Value = m_ModAccState.DefaultValue;

            m_QpskEvmState = new EnumParameter<OnOff>(true);
            m_QpskEvmState.Key = NameStrings.QpskEvmActiveState;
            m_QpskEvmState.DefaultValue = OnOff.Off;
            m_QpskEvmState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_QpskEvmState.Value = m_QpskEvmState.DefaultValue;

            m_CdpState = new EnumParameter<OnOff>(true);
            m_CdpState.Key = NameStrings.CdpActiveState;
            m_CdpState.DefaultValue = OnOff.Off;
            m_CdpState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_CdpState.Value = m_CdpState.DefaultValue;

            m_PhaseDisconState = new EnumParameter<OnOff>(true);
            m_PhaseDisconState.Key = NameStrings.PhaseDisconActiveState;
            m_PhaseDisconState.DefaultValue = OnOff.Off;
            m_PhaseDisconState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_PhaseDisconState.Value = m_PhaseDisconState.DefaultValue;

            m_LoopbackBerState = new EnumParameter<OnOff>(true);
            m_LoopbackBerState.Key = NameStrings.LoopbackBerActiveState;
            m_LoopbackBerState.DefaultValue = OnOff.Off;
            m_LoopbackBerState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_LoopbackBerState.Value = m_LoopbackBerState.DefaultValue;

            m_BtIbemState = new EnumParameter<OnOff>(true);
            m_BtIbemState.Key = NameStrings.BtIbemActiveState;
            m_BtIbemState.DefaultValue = OnOff.Off;
            m_BtIbemState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BtIbemState.Value = m_BtIbemState.DefaultValue;

            m_BtIbspState = new EnumParameter<OnOff>(true);
            m_BtIbspState.Key = NameStrings.BtIbspActiveState;
            m_BtIbspState.DefaultValue = OnOff.Off;
            m_BtIbspState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BtIbspState.Value = m_BtIbspState.DefaultValue;

            m_MimoEvmState = new EnumParameter<OnOff>(true);
            m_MimoEvmState.Key = NameStrings.MimoEvmActiveState;
            m_MimoEvmState.DefaultValue = OnOff.Off;
            m_MimoEvmState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_MimoEvmState.Value = m_MimoEvmState.DefaultValue;

            m_BasicEvmState = new EnumParameter<OnOff>(true);
            m_BasicEvmState.Key = NameStrings.BasicEvmActiveState;
            m_BasicEvmState.DefaultValue = OnOff.Off;
            m_BasicEvmState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicEvmState.Value = m_BasicEvmState.DefaultValue;

            m_BasicPSDState = new EnumParameter<OnOff>(true);
            m_BasicPSDState.Key = NameStrings.BasicPSDActiveState;
            m_BasicPSDState.DefaultValue = OnOff.Off;
            m_BasicPSDState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_BasicPSDState.Value = m_BasicPSDState.DefaultValue;

            // FFT method selectors exist only for the ACP, SEM and OBW spectrum measurements, all
            // at the enum's value 0, with a shared time stamp switch after them.
            m_SpectrumMeasFftMethodAcp = new EnumParameter<ListSequencerSpectrumFftMethod>(true);
            m_SpectrumMeasFftMethodAcp.Key = NameStrings.SpectrumMeasFftMethodAcp;
            m_SpectrumMeasFftMethodAcp.DefaultValue = default(ListSequencerSpectrumFftMethod);
            m_SpectrumMeasFftMethodAcp.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SpectrumMeasFftMethodAcp.Value = m_SpectrumMeasFftMethodAcp.DefaultValue;

            m_SpectrumMeasFftMethodSem = new EnumParameter<ListSequencerSpectrumFftMethod>(true);
            m_SpectrumMeasFftMethodSem.Key = NameStrings.SpectrumMeasFftMethodSem;
            m_SpectrumMeasFftMethodSem.DefaultValue = default(ListSequencerSpectrumFftMethod);
            m_SpectrumMeasFftMethodSem.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SpectrumMeasFftMethodSem.Value = m_SpectrumMeasFftMethodSem.DefaultValue;

            m_SpectrumMeasFftMethodObw = new EnumParameter<ListSequencerSpectrumFftMethod>(true);
            m_SpectrumMeasFftMethodObw.Key = NameStrings.SpectrumMeasFftMethodObw;
            m_SpectrumMeasFftMethodObw.DefaultValue = default(ListSequencerSpectrumFftMethod);
            m_SpectrumMeasFftMethodObw.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SpectrumMeasFftMethodObw.Value = m_SpectrumMeasFftMethodObw.DefaultValue;

            m_SpectrumTimeStampState = new BooleanParameter();
            m_SpectrumTimeStampState.Key = NameStrings.SpectrumTimeStampState;
            m_SpectrumTimeStampState.DefaultValue = false;
            m_SpectrumTimeStampState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SpectrumTimeStampState.Value = m_SpectrumTimeStampState.DefaultValue;

            // GSM-specific options begin here, all false by default.
            m_GsmIgnoreErrorInAverage = new BooleanParameter();
            m_GsmIgnoreErrorInAverage.Key = NameStrings.GsmIgnoreErrorInAverage;
            m_GsmIgnoreErrorInAverage.DefaultValue = false;
            m_GsmIgnoreErrorInAverage.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_GsmIgnoreErrorInAverage.Value = m_GsmIgnoreErrorInAverage.DefaultValue;

            m_GsmPvtTimeOffsets = new TimeParameterArray();
            m_GsmPvtTimeOffsets.Key = NameStrings.GsmPvtTimeOffsets;
            m_GsmPvtTimeOffsets.SaveRecallType = SettingSaveRecall.FreqParameters;
            // The measurement reads exactly MAX_PVT_PULSES (12) offsets.
            m_GsmPvtTimeOffsets.Size = 12;
            // All twelve offsets start at 0.0 and get no limits.
            for (int i = 0; i < m_GsmPvtTimeOffsets.Size; i++)
            {
                m_GsmPvtTimeOffsets[i].DefaultValue = 0.0;
                m_GsmPvtTimeOffsets[i].Value = m_GsmPvtTimeOffsets[i].DefaultValue;
            }

            m_GsmPvtDecimateState = new BooleanParameter();
            m_GsmPvtDecimateState.Key = NameStrings.GsmPvtDecimateState;
            m_GsmPvtDecimateState.DefaultValue = false;
            m_GsmPvtDecimateState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_GsmPvtDecimateState.Value = m_GsmPvtDecimateState.DefaultValue;

            m_GsmPvtTOffsetsRefilter = new BooleanParameter();
            m_GsmPvtTOffsetsRefilter.Key = NameStrings.GsmPvtTOffsetsRefilter;
            m_GsmPvtTOffsetsRefilter.DefaultValue = false;
            m_GsmPvtTOffsetsRefilter.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_GsmPvtTOffsetsRefilter.Value = m_GsmPvtTOffsetsRefilter.DefaultValue;

            m_GsmPvtHighSampleRate = new BooleanParameter();
            m_GsmPvtHighSampleRate.Key = NameStrings.GsmPvtHighSampleRate;
            m_GsmPvtHighSampleRate.DefaultValue = false;
            m_GsmPvtHighSampleRate.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_GsmPvtHighSampleRate.Value = m_GsmPvtHighSampleRate.DefaultValue;

            m_GsmOrfsSwRMSAvg = new BooleanParameter();
            m_GsmOrfsSwRMSAvg.Key = NameStrings.GsmOrfsSwRMSAvg;
            m_GsmOrfsSwRMSAvg.DefaultValue = false;
            m_GsmOrfsSwRMSAvg.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_GsmOrfsSwRMSAvg.Value = m_GsmOrfsSwRMSAvg.DefaultValue;

            // The fully qualified BriroDor.MAC.Orfs.ModAverage names the enum explicitly; its
            // default is that enum's value 0.
            m_GsmOrfsModAvgAmgBursts = new EnumParameter<BriroDor.MAC.Orfs.ModAverage>(true);
            m_GsmOrfsModAvgAmgBursts.Key = NameStrings.GsmOrfsModAvgAmgBursts;
            m_GsmOrfsModAvgAmgBursts.DefaultValue = default(BriroDor.MAC.Orfs.ModAverage);
            m_GsmOrfsModAvgAmgBursts.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_GsmOrfsModAvgAmgBursts.Value = m_GsmOrfsModAvgAmgBursts.DefaultValue;

            m_GsmOrfsFastAlgorithm = new BooleanParameter();
            m_GsmOrfsFastAlgorithm.Key = NameStrings.GsmOrfsFastAlgorithm;
            m_GsmOrfsFastAlgorithm.DefaultValue = false;
            m_GsmOrfsFastAlgorithm.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_GsmOrfsFastAlgorithm.Value = m_GsmOrfsFastAlgorithm.DefaultValue;

            m_GsmPferDecimateState = new BooleanParameter();
            m_GsmPferDecimateState.Key = NameStrings.GsmPferDecimateState;
            m_GsmPferDecimateState.DefaultValue = false;
            m_GsmPferDecimateState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_GsmPferDecimateState.Value = m_GsmPferDecimateState.DefaultValue;

            // Loopback BER display, threshold and update options for GSM, EDGE and W-CDMA follow.
            // Thresholds are unitless doubles at 0.0, and the rest are booleans at false.
            m_LberShowMatchedPatternID = new BooleanParameter();
            m_LberShowMatchedPatternID.Key = NameStrings.LberShowMatchedPatternID;
            m_LberShowMatchedPatternID.DefaultValue = false;
            m_LberShowMatchedPatternID.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_LberShowMatchedPatternID.Value = m_LberShowMatchedPatternID.DefaultValue;

            m_GsmLberShowDiscardBits = new BooleanParameter();
            m_GsmLberShowDiscardBits.Key = NameStrings.GsmLberShowDiscardBits;
            m_GsmLberShowDiscardBits.DefaultValue = false;
            m_GsmLberShowDiscardBits.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_GsmLberShowDiscardBits.Value = m_GsmLberShowDiscardBits.DefaultValue;

            m_GsmLberDiscardThreshold = new DoubleParameter();
            m_GsmLberDiscardThreshold.Key = NameStrings.GsmLberDiscardThreshold;
            m_GsmLberDiscardThreshold.DefaultValue = 0.0;
            m_GsmLberDiscardThreshold.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_GsmLberDiscardThreshold.Value = m_GsmLberDiscardThreshold.DefaultValue;

            m_GsmLberUpdatePatternBitsFlag = new BooleanParameter();
            m_GsmLberUpdatePatternBitsFlag.Key = NameStrings.GsmLberUpdatePatternBitsFlag;
            m_GsmLberUpdatePatternBitsFlag.DefaultValue = false;
            m_GsmLberUpdatePatternBitsFlag.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_GsmLberUpdatePatternBitsFlag.Value = m_GsmLberUpdatePatternBitsFlag.DefaultValue;

            m_EdgeLberShowDiscardBits = new BooleanParameter();
            m_EdgeLberShowDiscardBits.Key = NameStrings.EdgeLberShowDiscardBits;
            m_EdgeLberShowDiscardBits.DefaultValue = false;
            m_EdgeLberShowDiscardBits.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_EdgeLberShowDiscardBits.Value = m_EdgeLberShowDiscardBits.DefaultValue;

            m_EdgeLberDiscardThreshold = new DoubleParameter();
            m_EdgeLberDiscardThreshold.Key = NameStrings.EdgeLberDiscardThreshold;
            m_EdgeLberDiscardThreshold.DefaultValue = 0.0;
            m_EdgeLberDiscardThreshold.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_EdgeLberDiscardThreshold.Value = m_EdgeLberDiscardThreshold.DefaultValue;

            m_EdgeLberUpdatePatternBitsFlag = new BooleanParameter();
            m_EdgeLberUpdatePatternBitsFlag.Key = NameStrings.EdgeLberUpdatePatternBitsFlag;
            m_EdgeLberUpdatePatternBitsFlag.DefaultValue = false;
            m_EdgeLberUpdatePatternBitsFlag.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_EdgeLberUpdatePatternBitsFlag.Value = m_EdgeLberUpdatePatternBitsFlag.DefaultValue;

            m_WcdmaLberShowTFCIAndCRCFlag = new BooleanParameter();
            m_WcdmaLberShowTFCIAndCRCFlag.Key = NameStrings.WcdmaLberShowTFCIAndCRCFlag;
            m_WcdmaLberShowTFCIAndCRCFlag.DefaultValue = false;
            m_WcdmaLberShowTFCIAndCRCFlag.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_WcdmaLberShowTFCIAndCRCFlag.Value = m_WcdmaLberShowTFCIAndCRCFlag.DefaultValue;

            m_WcdmaLberUpdatePatternBitsFlag = new BooleanParameter();
            m_WcdmaLberUpdatePatternBitsFlag.Key = NameStrings.WcdmaLberUpdatePatternBitsFlag;
            m_WcdmaLberUpdatePatternBitsFlag.DefaultValue = false;
            m_WcdmaLberUpdatePatternBitsFlag.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_WcdmaLberUpdatePatternBitsFlag.Value = m_WcdmaLberUpdatePatternBitsFlag.DefaultValue;

            m_WcdmaLberAutoDetectTFCIFlag = new BooleanParameter();
            m_WcdmaLberAutoDetectTFCIFlag.Key = NameStrings.WcdmaLberAutoDetectTFCIFlag;
            m_WcdmaLberAutoDetectTFCIFlag.DefaultValue = false;
            m_WcdmaLberAutoDetectTFCIFlag.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_WcdmaLberAutoDetectTFCIFlag.Value = m_WcdmaLberAutoDetectTFCIFlag.DefaultValue;

            // The TFCI word input is a plain integer at 0 with no range set here.
            m_WcdmaLberTFCIWordInput = new IntParameter();
            m_WcdmaLberTFCIWordInput.Key = NameStrings.WcdmaLberTFCIWordInput;
            m_WcdmaLberTFCIWordInput.DefaultValue = 0;
            m_WcdmaLberTFCIWordInput.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_WcdmaLberTFCIWordInput.Value = m_WcdmaLberTFCIWordInput.DefaultValue;

            // Same 244-entry size as m_WcdmaLberPatternBits further down, with every bit false.
            m_TdscdmaLberPatternBits = new BooleanParameterArray();
            m_TdscdmaLberPatternBits.Key = NameStrings.TdscdmaLberPatternBits;
            m_TdscdmaLberPatternBits.SaveRecallType = SettingSaveRecall.FreqParameters;
            // The TD-SCDMA and W-CDMA modes read exactly 244 pattern bits.
            m_TdscdmaLberPatternBits.Size = 244;
            for (int i = 0; i < m_TdscdmaLberPatternBits.Size; i++)
            {
                m_TdscdmaLberPatternBits[i].DefaultValue = false;
                m_TdscdmaLberPatternBits[i].Value = m_TdscdmaLberPatternBits[i].DefaultValue;
            }

            // The field name uses the TDSCDMA capitals and UpdatePatternString order, while the
            // key is TdscdmaLberPatternStringUpdateFlag.
            m_TDSCDMALberUpdatePatternStringFlag = new BooleanParameter();
            m_TDSCDMALberUpdatePatternStringFlag.Key = NameStrings.TdscdmaLberPatternStringUpdateFlag;
            m_TDSCDMALberUpdatePatternStringFlag.DefaultValue = false;
            m_TDSCDMALberUpdatePatternStringFlag.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TDSCDMALberUpdatePatternStringFlag.Value = m_TDSCDMALberUpdatePatternStringFlag.DefaultValue;

            m_TdscdmaLberUpdatePatternBitsFlag = new BooleanParameter();
            m_TdscdmaLberUpdatePatternBitsFlag.Key = NameStrings.TdscdmaLberUpdatePatternBitsFlag;
            m_TdscdmaLberUpdatePatternBitsFlag.DefaultValue = false;
            m_TdscdmaLberUpdatePatternBitsFlag.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TdscdmaLberUpdatePatternBitsFlag.Value = m_TdscdmaLberUpdatePatternBitsFlag.DefaultValue;

            // The keys of this flag and the BER code fields below drop the Tdscdma prefix that the
            // field names carry: SingleCodeRMC, BerAnalysisCodeLevel, BerAnalysisCodeIndex0 and 1,
            // TdscdmaAutoDetectionTFCI and TFCIWord.
            m_TdscdmaSingleCodeRMCFlag = new BooleanParameter();
            m_TdscdmaSingleCodeRMCFlag.Key = NameStrings.SingleCodeRMC;
            m_TdscdmaSingleCodeRMCFlag.DefaultValue = false;
            m_TdscdmaSingleCodeRMCFlag.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TdscdmaSingleCodeRMCFlag.Value = m_TdscdmaSingleCodeRMCFlag.DefaultValue;

            m_TdscdmaBerAnalysisCodeLevel = new IntParameter();
            m_TdscdmaBerAnalysisCodeLevel.Key = NameStrings.BerAnalysisCodeLevel;
            m_TdscdmaBerAnalysisCodeLevel.DefaultValue = 0;
            m_TdscdmaBerAnalysisCodeLevel.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TdscdmaBerAnalysisCodeLevel.Value = m_TdscdmaBerAnalysisCodeLevel.DefaultValue;

            m_TdscdmaBerAnalysisCodeIndex0 = new IntParameter();
            m_TdscdmaBerAnalysisCodeIndex0.Key = NameStrings.BerAnalysisCodeIndex0;
            m_TdscdmaBerAnalysisCodeIndex0.DefaultValue = 0;
            m_TdscdmaBerAnalysisCodeIndex0.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TdscdmaBerAnalysisCodeIndex0.Value = m_TdscdmaBerAnalysisCodeIndex0.DefaultValue;

            m_TdscdmaBerAnalysisCodeIndex1 = new IntParameter();
            m_TdscdmaBerAnalysisCodeIndex1.Key = NameStrings.BerAnalysisCodeIndex1;
            m_TdscdmaBerAnalysisCodeIndex1.DefaultValue = 0;
            m_TdscdmaBerAnalysisCodeIndex1.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TdscdmaBerAnalysisCodeIndex1.Value = m_TdscdmaBerAnalysisCodeIndex1.DefaultValue;

            m_TdscdmaAutoDetectionTFCIFlag = new BooleanParameter();
            m_TdscdmaAutoDetectionTFCIFlag.Key = NameStrings.TdscdmaAutoDetectionTFCI;
            m_TdscdmaAutoDetectionTFCIFlag.DefaultValue = false;
            m_TdscdmaAutoDetectionTFCIFlag.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TdscdmaAutoDetectionTFCIFlag.Value = m_TdscdmaAutoDetectionTFCIFlag.DefaultValue;

            m_TdscdmaTFCIWord = new IntParameter();
            m_TdscdmaTFCIWord.Key = NameStrings.TFCIWord;
            m_TdscdmaTFCIWord.DefaultValue = 0;
            m_TdscdmaTFCIWord.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TdscdmaTFCIWord.Value = m_TdscdmaTFCIWord.DefaultValue;

            m_TdscdmaLberShowTFCIAndCRCFlag = new BooleanParameter();
            m_TdscdmaLberShowTFCIAndCRCFlag.Key = NameStrings.TdscdmaLberShowTFCIAndCRCFlag;
            m_TdscdmaLberShowTFCIAndCRCFlag.DefaultValue = false;
            m_TdscdmaLberShowTFCIAndCRCFlag.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TdscdmaLberShowTFCIAndCRCFlag.Value = m_TdscdmaLberShowTFCIAndCRCFlag.DefaultValue;

            m_TdscdmaBerFastAlgorithm = new BooleanParameter();
            m_TdscdmaBerFastAlgorithm.Key = NameStrings.TdscdmaBerFastAlgorithm;
            m_TdscdmaBerFastAlgorithm.DefaultValue = false;
            m_TdscdmaBerFastAlgorithm.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TdscdmaBerFastAlgorithm.Value = m_TdscdmaBerFastAlgorithm.DefaultValue;

            // Unlike the boolean pattern tables, no per-element loop follows. Each of the four
            // entries keeps the state the array creates it with.
            m_GsmLberPatternBits = new SAListParameterArray<bool>();
            m_GsmLberPatternBits.Key = NameStrings.GsmLberPatternBits;
            m_GsmLberPatternBits.SaveRecallType = SettingSaveRecall.FreqParameters;
            // Four patterns, one per "Update Pattern I..IV" flag.
            m_GsmLberPatternBits.Size = 4;

            m_GsmLberUpdatePatternFlagI = new BooleanParameter();
            m_GsmLberUpdatePatternFlagI.Key = NameStrings.GsmLberPatternUpdateFlagI;
            m_GsmLberUpdatePatternFlagI.DefaultValue = false;
            m_GsmLberUpdatePatternFlagI.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_GsmLberUpdatePatternFlagI.Value = m_GsmLberUpdatePatternFlagI.DefaultValue;

            m_GsmLberUpdatePatternFlagII = new BooleanParameter();
            m_GsmLberUpdatePatternFlagII.Key = NameStrings.GsmLberPatternUpdateFlagII;
            m_GsmLberUpdatePatternFlagII.DefaultValue = false;
            m_GsmLberUpdatePatternFlagII.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_GsmLberUpdatePatternFlagII.Value = m_GsmLberUpdatePatternFlagII.DefaultValue;

            m_GsmLberUpdatePatternFlagIII = new BooleanParameter();
            m_GsmLberUpdatePatternFlagIII.Key = NameStrings.GsmLberPatternUpdateFlagIII;
            m_GsmLberUpdatePatternFlagIII.DefaultValue = false;
            m_GsmLberUpdatePatternFlagIII.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_GsmLberUpdatePatternFlagIII.Value = m_GsmLberUpdatePatternFlagIII.DefaultValue;

            m_GsmLberUpdatePatternFlagIV = new BooleanParameter();
            m_GsmLberUpdatePatternFlagIV.Key = NameStrings.GsmLberPatternUpdateFlagIV;
            m_GsmLberUpdatePatternFlagIV.DefaultValue = false;
            m_GsmLberUpdatePatternFlagIV.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_GsmLberUpdatePatternFlagIV.Value = m_GsmLberUpdatePatternFlagIV.DefaultValue;

            // Same four-slot structure as the GSM pattern list, again with no per-element loop.
            m_EdgeLberPatternBits = new SAListParameterArray<bool>();
            m_EdgeLberPatternBits.Key = NameStrings.EdgeLberPatternBits;
            m_EdgeLberPatternBits.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_EdgeLberPatternBits.Size = 4;

            m_EdgeLberUpdatePatternFlagI = new BooleanParameter();
            m_EdgeLberUpdatePatternFlagI.Key = NameStrings.EdgeLberPatternUpdateFlagI;
            m_EdgeLberUpdatePatternFlagI.DefaultValue = false;
            m_EdgeLberUpdatePatternFlagI.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_EdgeLberUpdatePatternFlagI.Value = m_EdgeLberUpdatePatternFlagI.DefaultValue;

            m_EdgeLberUpdatePatternFlagII = new BooleanParameter();
            m_EdgeLberUpdatePatternFlagII.Key = NameStrings.EdgeLberPatternUpdateFlagII;
            m_EdgeLberUpdatePatternFlagII.DefaultValue = false;
            m_EdgeLberUpdatePatternFlagII.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_EdgeLberUpdatePatternFlagII.Value = m_EdgeLberUpdatePatternFlagII.DefaultValue;

            m_EdgeLberUpdatePatternFlagIII = new BooleanParameter();
            m_EdgeLberUpdatePatternFlagIII.Key = NameStrings.EdgeLberPatternUpdateFlagIII;
            m_EdgeLberUpdatePatternFlagIII.DefaultValue = false;
            m_EdgeLberUpdatePatternFlagIII.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_EdgeLberUpdatePatternFlagIII.Value = m_EdgeLberUpdatePatternFlagIII.DefaultValue;

            m_EdgeLberUpdatePatternFlagIV = new BooleanParameter();
            m_EdgeLberUpdatePatternFlagIV.Key = NameStrings.EdgeLberPatternUpdateFlagIV;
            m_EdgeLberUpdatePatternFlagIV.DefaultValue = false;
            m_EdgeLberUpdatePatternFlagIV.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_EdgeLberUpdatePatternFlagIV.Value = m_EdgeLberUpdatePatternFlagIV.DefaultValue;

            m_WcdmaLberPatternBits = new BooleanParameterArray();
            m_WcdmaLberPatternBits.Key = NameStrings.WcdmaLberPatternBits;
            m_WcdmaLberPatternBits.SaveRecallType = SettingSaveRecall.FreqParameters;
            // Same 244 size as the TD-SCDMA pattern bits. The size comment above the TD-SCDMA
            // table covers both.
            m_WcdmaLberPatternBits.Size = 244;
            for (int i = 0; i < m_WcdmaLberPatternBits.Size; i++)
            {
                m_WcdmaLberPatternBits[i].DefaultValue = false;
                m_WcdmaLberPatternBits[i].Value = m_WcdmaLberPatternBits[i].DefaultValue;
            }

            m_WCDMALberUpdatePatternStringFlag = new BooleanParameter();
            m_WCDMALberUpdatePatternStringFlag.Key = NameStrings.WcdmaLberPatternStringUpdateFlag;
            m_WCDMALberUpdatePatternStringFlag.DefaultValue = false;
            m_WCDMALberUpdatePatternStringFlag.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_WCDMALberUpdatePatternStringFlag.Value = m_WCDMALberUpdatePatternStringFlag.DefaultValue;

            m_WcdmaQpskEvmPreFrequencyEstimationFlag = new BooleanParameter();
            m_WcdmaQpskEvmPreFrequencyEstimationFlag.Key = NameStrings.WcdmaQpskEvmPreFrequencyEstimationFlag;
            m_WcdmaQpskEvmPreFrequencyEstimationFlag.DefaultValue = false;
            m_WcdmaQpskEvmPreFrequencyEstimationFlag.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_WcdmaQpskEvmPreFrequencyEstimationFlag.Value = m_WcdmaQpskEvmPreFrequencyEstimationFlag.DefaultValue;

            // The LTE channel condition starts at Normal, named explicitly. The TDD twin below
            // repeats it, each with its own key.
            m_LteChannelCondition = new EnumParameter<LteChannelCondition>(true);
            m_LteChannelCondition.Key = NameStrings.LteChannelCondition;
            m_LteChannelCondition.DefaultValue = LteChannelCondition.Normal;
            m_LteChannelCondition.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_LteChannelCondition.Value = m_LteChannelCondition.DefaultValue;

            m_LteComputeMagPhaseError = new BooleanParameter();
            m_LteComputeMagPhaseError.Key = NameStrings.LteComputeMagPhaseError;
            m_LteComputeMagPhaseError.DefaultValue = false;
            m_LteComputeMagPhaseError.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_LteComputeMagPhaseError.Value = m_LteComputeMagPhaseError.DefaultValue;

            m_LteEnableExtSpecialDMRS = new BooleanParameter();
            m_LteEnableExtSpecialDMRS.Key = NameStrings.LteEnableExtSpecialDMRS;
            m_LteEnableExtSpecialDMRS.DefaultValue = false;
            m_LteEnableExtSpecialDMRS.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_LteEnableExtSpecialDMRS.Value = m_LteEnableExtSpecialDMRS.DefaultValue;

            m_LteTddChannelCondition = new EnumParameter<LteChannelCondition>(true);
            m_LteTddChannelCondition.Key = NameStrings.LteTddChannelCondition;
            m_LteTddChannelCondition.DefaultValue = LteChannelCondition.Normal;
            m_LteTddChannelCondition.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_LteTddChannelCondition.Value = m_LteTddChannelCondition.DefaultValue;

            m_LteTddComputeMagPhaseError = new BooleanParameter();
            m_LteTddComputeMagPhaseError.Key = NameStrings.LteTddComputeMagPhaseError;
            m_LteTddComputeMagPhaseError.DefaultValue = false;
            m_LteTddComputeMagPhaseError.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_LteTddComputeMagPhaseError.Value = m_LteTddComputeMagPhaseError.DefaultValue;

            m_LteTddEnableExtSpecialDMRS = new BooleanParameter();
            m_LteTddEnableExtSpecialDMRS.Key = NameStrings.LteTddEnableExtSpecialDMRS;
            m_LteTddEnableExtSpecialDMRS.DefaultValue = false;
            m_LteTddEnableExtSpecialDMRS.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_LteTddEnableExtSpecialDMRS.Value = m_LteTddEnableExtSpecialDMRS.DefaultValue;

            // TD-SCDMA algorithm and estimation flags for EVM, PVT and CDP follow, all false with
            // no SCPI path.
            m_TdscdmaEvmFastAlgorithm = new BooleanParameter();
            m_TdscdmaEvmFastAlgorithm.Key = NameStrings.TdscdmaEvmFastAlgorithm;
            m_TdscdmaEvmFastAlgorithm.DefaultValue = false;
            m_TdscdmaEvmFastAlgorithm.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TdscdmaEvmFastAlgorithm.Value = m_TdscdmaEvmFastAlgorithm.DefaultValue;

            m_TdscdmaPvtBebopDemod = new BooleanParameter();
            m_TdscdmaPvtBebopDemod.Key = NameStrings.TdscdmaPvtBebopDemod;
            m_TdscdmaPvtBebopDemod.DefaultValue = false;
            m_TdscdmaPvtBebopDemod.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TdscdmaPvtBebopDemod.Value = m_TdscdmaPvtBebopDemod.DefaultValue;

            m_TdscdmaPvtDecimation = new BooleanParameter();
            m_TdscdmaPvtDecimation.Key = NameStrings.TdscdmaPvtDecimation;
            m_TdscdmaPvtDecimation.DefaultValue = false;
            m_TdscdmaPvtDecimation.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TdscdmaPvtDecimation.Value = m_TdscdmaPvtDecimation.DefaultValue;

            m_TdscdmaPvt8960Criterion = new BooleanParameter();
            m_TdscdmaPvt8960Criterion.Key = NameStrings.TdscdmaPvt8960Criterion;
            m_TdscdmaPvt8960Criterion.DefaultValue = false;
            m_TdscdmaPvt8960Criterion.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TdscdmaPvt8960Criterion.Value = m_TdscdmaPvt8960Criterion.DefaultValue;

            m_TdscdmaCdpFastAlgorithm = new BooleanParameter();
            m_TdscdmaCdpFastAlgorithm.Key = NameStrings.TdscdmaCdpFastAlgorithm;
            m_TdscdmaCdpFastAlgorithm.DefaultValue = false;
            m_TdscdmaCdpFastAlgorithm.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TdscdmaCdpFastAlgorithm.Value = m_TdscdmaCdpFastAlgorithm.DefaultValue;

            m_TdscdmaEvmPreFrequencyEstimationFlag = new BooleanParameter();
            m_TdscdmaEvmPreFrequencyEstimationFlag.Key = NameStrings.TdscdmaEvmPreFrequencyEstimationFlag;
            m_TdscdmaEvmPreFrequencyEstimationFlag.DefaultValue = false;
            m_TdscdmaEvmPreFrequencyEstimationFlag.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TdscdmaEvmPreFrequencyEstimationFlag.Value = m_TdscdmaEvmPreFrequencyEstimationFlag.DefaultValue;

            m_TdscdmaCdpPreFrequencyEstimationFlag = new BooleanParameter();
            m_TdscdmaCdpPreFrequencyEstimationFlag.Key = NameStrings.TdscdmaCdpPreFrequencyEstimationFlag;
            m_TdscdmaCdpPreFrequencyEstimationFlag.DefaultValue = false;
            m_TdscdmaCdpPreFrequencyEstimationFlag.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TdscdmaCdpPreFrequencyEstimationFlag.Value = m_TdscdmaCdpPreFrequencyEstimationFlag.DefaultValue;

            // The field name has no underscore after the m, unlike the other fields, so search for
            // it as written.
            mTdscdmaQpskEvmPreFrequencyEstimationFlag = new BooleanParameter();
            mTdscdmaQpskEvmPreFrequencyEstimationFlag.Key = NameStrings.TdscdmaQpskEvmPreFrequencyEstimationFlag;
            mTdscdmaQpskEvmPreFrequencyEstimationFlag.DefaultValue = false;
            mTdscdmaQpskEvmPreFrequencyEstimationFlag.SaveRecallType = SettingSaveRecall.FreqParameters;
            mTdscdmaQpskEvmPreFrequencyEstimationFlag.Value = mTdscdmaQpskEvmPreFrequencyEstimationFlag.DefaultValue;

            m_TdscdmaEvmContinuousBurstMode = new BooleanParameter();
            m_TdscdmaEvmContinuousBurstMode.Key = NameStrings.TdscdmaEvmContinuousBurstMode;
            m_TdscdmaEvmContinuousBurstMode.DefaultValue = false;
            m_TdscdmaEvmContinuousBurstMode.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_TdscdmaEvmContinuousBurstMode.Value = m_TdscdmaEvmContinuousBurstMode.DefaultValue;

            // The analyzer and source sequence version strings both start empty and have no SCPI
            // path.
            m_AnalyzerSequenceVer = new StringParameter();
            m_AnalyzerSequenceVer.Key = NameStrings.AnalyzerSequenceVer;
            m_AnalyzerSequenceVer.DefaultValue = "";
            m_AnalyzerSequenceVer.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AnalyzerSequenceVer.Value = m_AnalyzerSequenceVer.DefaultValue;

            m_SourceSequenceVer = new StringParameter();
            m_SourceSequenceVer.Key = NameStrings.SourceSequenceVer;
            m_SourceSequenceVer.DefaultValue = "";
            m_SourceSequenceVer.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SourceSequenceVer.Value = m_SourceSequenceVer.DefaultValue;

            // Starts at AutoMeasurement, named explicitly, and is bound to a :SERVice path with
            // the two-argument form.
            m_SeqAnalyzerOpMode = new EnumParameter<ListSequencerOperationMode>(true);
            m_SeqAnalyzerOpMode.Key = NameStrings.SeqAnalyzerOpMode;
            m_SeqAnalyzerOpMode.DefaultValue = ListSequencerOperationMode.AutoMeasurement;
            m_SeqAnalyzerOpMode.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SeqAnalyzerOpMode.Value = m_SeqAnalyzerOpMode.DefaultValue;
            this.SetScpiCommand(m_SeqAnalyzerOpMode, ":SERVice[:PRODuction]:LSEQuencer:MODe");

            // Starts at DONE and registers with false as a third argument, like the ACTual
            // read-backs.
            m_SlowIQStatus = new EnumParameter<FlexCapEnums.FlexCapSlowIQStatus>(true);
            m_SlowIQStatus.Key = NameStrings.SlowIQStatus;
            m_SlowIQStatus.DefaultValue = FlexCapEnums.FlexCapSlowIQStatus.DONE;
            m_SlowIQStatus.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SlowIQStatus.Value = m_SlowIQStatus.DefaultValue;
            this.SetScpiCommand(m_SlowIQStatus, ":SERVice[:PRODuction]:LSEQuencer:MODe:SIQData:STATus", false);

            // Range 0 to 135, so 0 is allowed here while m_AcquisitionActive starts at a minimum
            // of 1. The upper bound equals the 135-entry acquisition table size.
            m_SlowIQAcqNumber = new IntParameter();
            m_SlowIQAcqNumber.Key = NameStrings.SlowIQAcqNumber;
            m_SlowIQAcqNumber.DefaultValue = 0;
            m_SlowIQAcqNumber.MinValue = 0;
            m_SlowIQAcqNumber.MaxValue = 135;
            m_SlowIQAcqNumber.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SlowIQAcqNumber.Value = m_SlowIQAcqNumber.DefaultValue;
            this.SetScpiCommand(m_SlowIQAcqNumber, ":SERVice[:PRODuction]:LSEQuencer:SIQData:NUMBer:ACQuisition", false);

            m_SlowIQStoringPath = new StringParameter();
            m_SlowIQStoringPath.Key = NameStrings.SlowIQStoringPath;
            m_SlowIQStoringPath.DefaultValue = "";
            m_SlowIQStoringPath.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SlowIQStoringPath.Value = m_SlowIQStoringPath.DefaultValue;
            // This is the only registration in this constructor with four arguments, passing true
            // twice.
            this.SetScpiCommand(m_SlowIQStoringPath, ":SERVice[:PRODuction]:LSEQuencer:SIQData:PATH", true, true);

            // Slow IQ IF bandwidth per acquisition, default 1e6 with minimum 0 and no MaxValue.
            m_SlowIQAcqIFBW = new FrequencyParameterArray();
            m_SlowIQAcqIFBW.Key = NameStrings.SlowIQAcqIFBW;
            m_SlowIQAcqIFBW.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SlowIQAcqIFBW.Size = 135;
            for (int i = 0; i < m_SlowIQAcqIFBW.Size; i++)
            {
                m_SlowIQAcqIFBW[i].DefaultValue = 1e6;
                m_SlowIQAcqIFBW[i].MinValue = 0;
                m_SlowIQAcqIFBW[i].Value = m_SlowIQAcqIFBW[i].DefaultValue;
            }

            m_SlowIQAcqSampleInterval = new TimeParameterArray();
            m_SlowIQAcqSampleInterval.Key = NameStrings.SlowIQAcqSampleInterval;
            m_SlowIQAcqSampleInterval.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SlowIQAcqSampleInterval.Size = 135;
            for (int i = 0; i < m_SlowIQAcqSampleInterval.Size; i++)
            {
                // The default interval 800e-9 has a reciprocal of 1.25e6, which is 1.25 times the
                // default 1e6 IF bandwidth above. Only the minimum 0 is set.
                m_SlowIQAcqSampleInterval[i].DefaultValue = 800e-9;
                m_SlowIQAcqSampleInterval[i].MinValue = 0;
                m_SlowIQAcqSampleInterval[i].Value = m_SlowIQAcqSampleInterval[i].DefaultValue;
            }

            m_SlowIQAcqDecimationFactor = new IntParameterArray();
            m_SlowIQAcqDecimationFactor.Key = NameStrings.SlowIQAcqDecimationFactor;
            m_SlowIQAcqDecimationFactor.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SlowIQAcqDecimationFactor.Size = 135;
            for (int i = 0; i < m_SlowIQAcqDecimationFactor.Size; i++)
            {
                // Decimation starts at 1, and MinValue 1 keeps 0 and negative factors outside the
                // range. No maximum is set.
                m_SlowIQAcqDecimationFactor[i].DefaultValue = 1;
                m_SlowIQAcqDecimationFactor[i].MinValue = 1;
                m_SlowIQAcqDecimationFactor[i].Value = m_SlowIQAcqDecimationFactor[i].DefaultValue;
            }

            // Simulation starts Off, with the file type RawData, both named explicitly. The path
            // below registers with false as a third argument.
            m_SimulationState = new EnumParameter<ListSequencerSimulationState>(true);
            m_SimulationState.Key = NameStrings.SimulationState;
            m_SimulationState.DefaultValue = ListSequencerSimulationState.Off;
            m_SimulationState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SimulationState.Value = m_SimulationState.DefaultValue;
            this.SetScpiCommand(m_SimulationState, ":SERVice[:PRODuction]:LSEQuencer:BIQData:SIMulation[:STATe]");

            m_SimulationFileType = new EnumParameter<ListSequencerSimulationFileType>(true);
            m_SimulationFileType.Key = NameStrings.SimulationFileType;
            m_SimulationFileType.DefaultValue = ListSequencerSimulationFileType.RawData;
            m_SimulationFileType.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SimulationFileType.Value = m_SimulationFileType.DefaultValue;
            this.SetScpiCommand(m_SimulationFileType, ":SERVice[:PRODuction]:LSEQuencer:BIQData:SIMulation:FILE:TYPE");

            m_SimulationFilePath = new StringParameter();
            m_SimulationFilePath.Key = NameStrings.SimulationFilePath;
            m_SimulationFilePath.DefaultValue = "";
            m_SimulationFilePath.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SimulationFilePath.Value = m_SimulationFilePath.DefaultValue;
            this.SetScpiCommand(m_SimulationFilePath, ":SERVice[:PRODuction]:LSEQuencer:BIQData:SIMulation:FILE:PATH", false);

            m_DiagLogBebopParam = new BooleanParameter();
            m_DiagLogBebopParam.Key = NameStrings.DiagLogBebopParameters;
            m_DiagLogBebopParam.DefaultValue = false;
            // This is the only parameter in the file marked NoSaveRecall; every other one is saved
            // with the frequency parameters. It is also the only one registered on a :DIAGnostic
            // path.
            m_DiagLogBebopParam.SaveRecallType = SettingSaveRecall.NoSaveRecall;
            m_DiagLogBebopParam.Value = m_DiagLogBebopParam.DefaultValue;
            this.SetScpiCommand(m_DiagLogBebopParam, ":DIAGnostic:ACQ:LSEQuencer:LBParameter");

            // The diagnostic sleep time is an integer at 0 with no limits. Unlike the diagnostic
            // logging flag, it is saved with the frequency parameters.
            m_DiagSleepTime = new IntParameter();
            m_DiagSleepTime.Key = NameStrings.DiagSleepTime;
            m_DiagSleepTime.DefaultValue = 0;
            m_DiagSleepTime.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_DiagSleepTime.Value = m_DiagSleepTime.DefaultValue;

            m_ReAdjustIFBWState = new BooleanParameter();
            m_ReAdjustIFBWState.Key = NameStrings.ReAdjustIFBWState;
            m_ReAdjustIFBWState.DefaultValue = false;
            m_ReAdjustIFBWState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_ReAdjustIFBWState.Value = m_ReAdjustIFBWState.DefaultValue;

            m_OverlapAcqState = new BooleanParameter();
            m_OverlapAcqState.Key = NameStrings.OverlapAcqState;
            m_OverlapAcqState.DefaultValue = false;
            m_OverlapAcqState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_OverlapAcqState.Value = m_OverlapAcqState.DefaultValue;

            // Accelerate level is limited to 0 through 10, default 0, on a :SERVice path with the
            // two-argument form.
            m_AccelerateLevel = new IntParameter();
            m_AccelerateLevel.Key = NameStrings.AccelerateLevel;
            m_AccelerateLevel.DefaultValue = 0;
            m_AccelerateLevel.MinValue = 0;
            m_AccelerateLevel.MaxValue = 10;
            m_AccelerateLevel.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_AccelerateLevel.Value = m_AccelerateLevel.DefaultValue;
            this.SetScpiCommand(m_AccelerateLevel, ":SERVice[:PRODuction]:LSEQuencer:ACCelerate:LEVel");

            m_OverlappedSpectrumState = new BooleanParameter();
            m_OverlappedSpectrumState.Key = NameStrings.OverlappedSpectrumState;
            m_OverlappedSpectrumState.DefaultValue = false;
            m_OverlappedSpectrumState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_OverlappedSpectrumState.Value = m_OverlappedSpectrumState.DefaultValue;

            // Serial port number and baud rate are integers starting at 0 with no limits set here.
            // The port state boolean after them starts false.
            m_SerialComPortNum = new IntParameter();
            m_SerialComPortNum.Key = NameStrings.SerialComPortNumber;
            m_SerialComPortNum.DefaultValue = 0;
            m_SerialComPortNum.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SerialComPortNum.Value = m_SerialComPortNum.DefaultValue;

            m_SerialComPortBaudRate = new IntParameter();
            m_SerialComPortBaudRate.Key = NameStrings.SerialComPortBaudRate;
            m_SerialComPortBaudRate.DefaultValue = 0;
            m_SerialComPortBaudRate.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SerialComPortBaudRate.Value = m_SerialComPortBaudRate.DefaultValue;

            m_SerialComPortState = new BooleanParameter();
            m_SerialComPortState.Key = NameStrings.SerialComPortState;
            m_SerialComPortState.DefaultValue = false;
            m_SerialComPortState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_SerialComPortState.Value = m_SerialComPortState.DefaultValue;

            m_HciBtChan = new IntParameter();
            m_HciBtChan.Key = NameStrings.HciBtChan;
            m_HciBtChan.DefaultValue = 0;
            m_HciBtChan.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_HciBtChan.Value = m_HciBtChan.DefaultValue;

            // The payload enum is nested in FlexCapBtHciCtrl and starts at payload_PRBS9, named
            // explicitly. The channel before it and the DUT transmit and receive states after it
            // start at 0 and false.
            m_HciBtPayLoad = new EnumParameter<FlexCapBtHciCtrl.enumPayload>(true);
            m_HciBtPayLoad.Key = NameStrings.HciBtPayload;
            m_HciBtPayLoad.DefaultValue = FlexCapBtHciCtrl.enumPayload.payload_PRBS9;
            m_HciBtPayLoad.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_HciBtPayLoad.Value = m_HciBtPayLoad.DefaultValue;

            m_HciBtDutTxState = new BooleanParameter();
            m_HciBtDutTxState.Key = NameStrings.HciBtDutTxState;
            m_HciBtDutTxState.DefaultValue = false;
            m_HciBtDutTxState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_HciBtDutTxState.Value = m_HciBtDutTxState.DefaultValue;

            m_HciBtDutRxState = new BooleanParameter();
            m_HciBtDutRxState.Key = NameStrings.HciBtDutRxState;
            m_HciBtDutRxState.DefaultValue = false;
            m_HciBtDutRxState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_HciBtDutRxState.Value = m_HciBtDutRxState.DefaultValue;

            m_RestartPendingState = new BooleanParameter();
            m_RestartPendingState.Key = NameStrings.RestartPendingState;
            m_RestartPendingState.DefaultValue = false;
            m_RestartPendingState.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_RestartPendingState.Value = m_RestartPendingState.DefaultValue;

            // The last parameter created. After this block every field assigned in this
            // constructor holds its default value.
            m_CooperationParamEnable = new BooleanParameter();
            m_CooperationParamEnable.Key = NameStrings.CooperationParamEnable;
            m_CooperationParamEnable.DefaultValue = false;
            m_CooperationParamEnable.SaveRecallType = SettingSaveRecall.FreqParameters;
            m_CooperationParamEnable.Value = m_CooperationParamEnable.DefaultValue;
        }
    }
}
