/*
 * Builds the attenuation and RF input range parameters that a measurement works with, and supplies
 * static helpers that wire those parameters into a dependency resolver and decide how auto
 * attenuation should behave. The constructor runs CreateDataObjects, which reads limits and
 * capabilities from the platform database in the data dictionary and creates each parameter with
 * its range, default, persistence rule and, where the hardware supports it, a SCPI binding. After
 * that, the constructor attaches step, knob and entry providers to the mechanical attenuator. The
 * static helpers find the parameters again in a data dictionary by their string keys, so those
 * keys must stay in step with the ones set here and in NameStrings.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{

using BriroDor.Application.ResourceCatalog;

[DesignerCategory("")]
public class AttenParamFactory : StateFactoryBase
{
    // Keys of the attenuation parameters that measurements look up.
    public const string AutoMechAttenOnOff = "Mechanical Atten Auto";
    /// <summary>
    /// Dictionary key of the enum parameter that selects the pre-adjust attenuation method; it is
    /// the same string given to _preAdjustAtten.Key.
    /// </summary>
    public const string PreAdjustAtten = "Pre-Adjust Atten";
    public const string OptimizeMechAttenRange = "Optimize Mechanical Atten Range";
    /// <summary>
    /// Aliases NameStrings.EnforceAutoAtten, so both names resolve to the key "_EnforceAutoAtten".
    /// </summary>
    public const string EnforceAutoAtten = NameStrings.EnforceAutoAtten;

    private IRelativeAmplitudeParameter _elecAtten;
    private IBooleanParameter _elecAttenEnable;
    private IRelativeAmplitudeParameter _mechAtten;
    private IBooleanParameter _mechAttenAuto;
    /// <summary>
    /// Given only a key and a default of true here; no value is assigned in this class.
    /// </summary>
    private IBooleanParameter _savedMechAttenAuto;
    private IRelativeAmplitudeParameter _mechAttenStep;
    /// <summary>
    /// Created with the enum type MechAttenStep. No default or value is set for it here.
    /// </summary>
    private IEnumParameter _mechAttenStepEnum;
    /// <summary>
    /// Attenuator on the second RF input; its limits come from the second-input attenuation
    /// database, not from the platform database.
    /// </summary>
    private IRelativeAmplitudeParameter _secondInputAtten;
    private IAmplitudeParameter _maxMixerLevel;
    private IRelativeAmplitudeParameter _mixerLevelOffset;
    private IBooleanParameter _rfInputAutoRange;
    private IEnumParameter _preAdjustAtten;
    private IRelativeAmplitudeParameter _totalAttenuation;
    private IRelativeAmplitudeParameter _totalAttenMechElec;
    private IRelativeAmplitudeParameter _totalAttenuationTo50;
    private IAmplitudeParameter _rfInputPowerRange;
    /// <summary>
    /// Holds an auto-calculated RF input range. Its default is copied from _rfInputPowerRange after
    /// that parameter's ranging properties are set.
    /// </summary>
    private IDoubleParameter _autoCalcRFInputPowerRange;
    private IBooleanParameter _enforceAutoAtten;
    private IBooleanParameter _isAutoAttenEnabled;
    private IBooleanParameter _elecAttenAvailable;
    private IBooleanParameter _elecAttBypass;
    private IDoubleParameter _autoCalcElecAtten;
    private IDoubleParameter _autoCalcMechAtten;
    private IBooleanParameter _useMechAttenAuto;
    private IBooleanParameter _isAutoAttenEquipped;
    private IBooleanParameter _tenDbStepOnly;
    /// <summary>
    /// Set only by the second constructor, before CreateDataObjects runs. When true, the RangeInDbm
    /// parameter gets its SCPI command even if power ranging hardware is absent.
    /// </summary>
    private bool _isRangeInDbmBwccSupported;

    #region Public Constructors

    /// <summary>
    /// A static event, so it is shared by every factory instance. Handlers stay attached across
    /// measurements until they unsubscribe. It is raised only through
    /// RestartAttenParameter_ValueChanged.
    /// </summary>
    public static event System.EventHandler RestartAttenParameterValueChanged;

    /// <summary>
    /// A call of the form new AttenParamFactory(data) binds to this overload, because C# prefers
    /// the candidate that needs no default argument. This path therefore leaves
    /// _isRangeInDbmBwccSupported false.
    /// </summary>
    public AttenParamFactory(IDataDictionary data) : base("AttenParamStateFactory")
    {
        // This call has to come first, because _mechAtten and _mechAttenStep are created inside
        // it. The provider assignments below would throw a null reference without them.
        this.CreateDataObjects(data);

        // Setup step size, step provider and quantization for transitioning step (Auto step)
        _mechAtten.StepProvider = new BriroDor.Measurements.MechAttenStepProvider(_mechAttenStep);
        // These assignments replace the null EntryQuantizer that CreateDataObjects gave
        // _mechAtten. All three providers receive the step-size parameter object itself rather
        // than its current value of 2 or 10.
        _mechAtten.RpgProvider = new BriroDor.Measurements.MechAttenRpgProvider(_mechAttenStep);
        _mechAtten.EntryQuantizer = new BriroDor.Measurements.MechAttenQuantizationProvider(_mechAttenStep);

        // Disable electrical atten state parameter if electrical atten is not available. (M9383,E7822,E8807,MXE) 
        if (_elecAttenAvailable.Value == false)
        {
            // The state is forced off and then locked. Callers that check only "Electrical Atten
            // State", such as ElecAttenEnableDepInfo, then see the attenuator as off on hardware
            // that lacks it.
            _elecAttenEnable.Value = false;
            _elecAttenEnable.Enabled = false;
        }
    }

    /// <summary>
    /// Same sequence as the first constructor. The flag is stored before CreateDataObjects because
    /// that method reads it when deciding whether RangeInDbm gets its SCPI command.
    /// </summary>
    public AttenParamFactory(IDataDictionary data, bool isRangeInDbmBwccSupported = false) : base("AttenParamStateFactory")
    {
        _isRangeInDbmBwccSupported = isRangeInDbmBwccSupported;
        this.CreateDataObjects(data);

        // Setup step size, step provider and quantization for transitioning step (Auto step)
        _mechAtten.StepProvider = new BriroDor.Measurements.MechAttenStepProvider(_mechAttenStep);
        _mechAtten.RpgProvider = new BriroDor.Measurements.MechAttenRpgProvider(_mechAttenStep);
        _mechAtten.EntryQuantizer = new BriroDor.Measurements.MechAttenQuantizationProvider(_mechAttenStep);

        // Disable electrical atten state parameter if electrical atten is not available. (M9383,E7822,E8807,MXE)
        if (_elecAttenAvailable.Value == false)
        {
            _elecAttenEnable.Value = false;
            _elecAttenEnable.Enabled = false;
        }
    }

    #endregion
    /// <summary>
    /// Creates every parameter in a fixed order, because later ones take their limits or defaults
    /// from earlier ones. The electrical and mechanical limits feed the auto-calculated copies and
    /// the totals, and the second-input limits also feed the totals. Moving a block ahead of the
    /// values it reads would leave those limits unset.
    /// </summary>
    protected void CreateDataObjects(IDataDictionary data)
    {
        // Most platform values below are read through SafeGet. "SingleAttenuator" and
        // "MechAttenStepSize" are instead unboxed straight from this table, so the table must hold
        // a bool and a double under those two keys.
        System.Collections.Hashtable platformDb = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

        _elecAttenAvailable = new BooleanParameter();
        _elecAttenAvailable.Key = "ElecAttenuationAvailable";
        // Availability of the electrical attenuator is taken from the platform database entry
        // "Electrical Atten". That entry lives in a different table from the parameter that
        // happens to use the same key below.
        _elecAttenAvailable.DefaultValue = platformDb.SafeGet<bool>("Electrical Atten");
        _elecAttenAvailable.Value = _elecAttenAvailable.DefaultValue;
        // Availability reflects hardware, so it is rebuilt from the platform database on every
        // construction rather than saved with the state.
        _elecAttenAvailable.SaveRecallType = SaveRecallType.DoNotPersist;

        _elecAtten = new RelativeAmplitudeParameter();
        _elecAtten.Key = "Electrical Atten";
        _elecAtten.AllowReentrantCalls = true;
        _elecAtten.CustomerVisible = true;
        _elecAtten.DefaultValue = 0;
        _elecAtten.DisabledErrorMessage =
            ApplicationResourceHelper.GetMessage(CommonResources.E396_ParameterCannotBeSetUnlessElectricalAttenuatorIsAvailableAndOn);
        _elecAtten.DisplayName = "Elec Atten";
            _elecAtten.DynamicMax = null;
            _elecAtten.DynamicMin = null;
        _elecAtten.EntryQuantizer = null;
        // The range of the electrical attenuator comes from the platform database. Together with
        // Fixed(0) accuracy and the F0 format, it is shown and entered in whole dB.
        _elecAtten.MaxValue = platformDb.SafeGet<double>("MaxElecAttenuation");
        _elecAtten.MinValue = platformDb.SafeGet<double>("MinElecAttenuation");
        _elecAtten.NanAllowed = false;
        _elecAtten.SaveRecallType = SaveRecallType.DoNotRecallOrReset;
        _elecAtten.Value = 0;
        _elecAtten.Accuracy = Accuracy.Fixed(0);
        _elecAtten.FormatString = "{0:F0}dB";
        _elecAtten.Enabled = true;
        // If the instrument has an attenuator but not yet installed for new platforms like M90XA
        if (IoUtils.AttenIsAvailable)
        {
            // Without an installed attenuator the parameter still exists and takes part in
            // dependency resolution, but it has no SCPI command.
            this.SetScpiCommand(_elecAtten, "[:SENSe]:POWer[:RF]:EATTenuation");
        }

        _autoCalcElecAtten = new DoubleParameter();
        _autoCalcElecAtten.Key = "AutoCalcElecAttenValue";
        // The auto-calculated value shares the limits of the user parameter, so a computed value
        // can be handed to "Electrical Atten" without leaving its range.
        _autoCalcElecAtten.MaxValue = _elecAtten.MaxValue;
        _autoCalcElecAtten.MinValue = _elecAtten.MinValue;
        _autoCalcElecAtten.DefaultValue = 0;
        _autoCalcElecAtten.Value = _autoCalcElecAtten.DefaultValue;
        // The user-facing attenuator is DoNotRecallOrReset, whereas this computed value persists
        // with the measurement or branch.
        _autoCalcElecAtten.SaveRecallType = SaveRecallType.MeasOrBranchPersist;

        _elecAttenEnable = new BooleanParameter();
        _elecAttenEnable.Key = "Electrical Atten State";
        _elecAttenEnable.AllowReentrantCalls = true;
        _elecAttenEnable.CustomerVisible = true;
        _elecAttenEnable.DisabledErrorMessage =
            ApplicationResourceHelper.GetMessage(CommonResources.E395_ElectricalAttenuatorIsNotAvailable);
        _elecAttenEnable.DisplayName = "";
        _elecAttenEnable.FormatProvider = null;
        _elecAttenEnable.FormattedValue = "Off";
        _elecAttenEnable.SaveRecallType = SaveRecallType.DoNotRecallOrReset;
        _elecAttenEnable.DefaultValue = true;
        _elecAttenEnable.Value = _elecAttenEnable.DefaultValue;
        // WrapAround lets stepping past the last state of the on/off pair return to the first.
        _elecAttenEnable.WrapAround = true;
        // If the instrument has an attenuator but not yet installed for new platforms like M90XA
        if (IoUtils.AttenIsAvailable)
        {
            this.SetScpiCommand(_elecAttenEnable, "[:SENSe]:POWer[:RF]:EATTenuation:STATe");    // RFIn Elec Atten:State
        }

            _mechAtten = new RelativeAmplitudeParameter();
        _mechAtten.AllowReentrantCalls = true;
        _mechAtten.Key = "Mechanical Atten";
        _mechAtten.CustomerVisible = true;
        // The default depends on the licence check in GetMechAttenDefaultValue: 6 dB with the RFIO
        // feature, otherwise 10 dB. That figure is reused by the auto-calculated copy and by the
        // total defaults below.
        _mechAtten.DefaultValue = GetMechAttenDefaultValue();
        _mechAtten.DisabledErrorMessage = "";
        // On single-attenuator platforms this is the only attenuator, so it is labelled plainly
        // "Atten".
        if ((bool)platformDb["SingleAttenuator"])
        {
            _mechAtten.DisplayName = "Atten";
        }
        else
        {
            _mechAtten.DisplayName = "Mech Atten";
        }
            _mechAtten.DynamicMax = null;
            _mechAtten.DynamicMin = null;
        _mechAtten.EntryQuantizer = null;
        _mechAtten.FormatString = "{0:F0}dB";
        _mechAtten.Accuracy = Accuracy.Fixed(0);
        // The mechanical range comes from the platform database. Its sum with the electrical range
        // sets the limits of TotalAttenMechElec.
        _mechAtten.MaxValue = platformDb.SafeGet<double>("MaxMechAttenuation");
        _mechAtten.MinValue = platformDb.SafeGet<double>("MinMechAttenuation");
        _mechAtten.NanAllowed = false;
        _mechAtten.SaveRecallType = SaveRecallType.DoNotRecallOrReset;
        _mechAtten.Value = _mechAtten.DefaultValue;
        // If the instrument has an attenuator but not yet installed for new platforms like M90XA
            if (IoUtils.AttenIsAvailable)
        {
            this.SetScpiCommand(_mechAtten, "[:SENSe]:POWer[:RF]:ATTenuation");    // RFIn Mech Atten:Level
        }

        _autoCalcMechAtten = new DoubleParameter();
        _autoCalcMechAtten.Key = "AutoCalcMechAttenValue";
        _autoCalcMechAtten.MaxValue = _mechAtten.MaxValue;
        _autoCalcMechAtten.MinValue = _mechAtten.MinValue;
        // The auto-calculated mechanical value starts at the same default as the user parameter,
        // for example 6 dB when RFIO is licensed.
        _autoCalcMechAtten.DefaultValue = _mechAtten.DefaultValue;
        _autoCalcMechAtten.Value = _autoCalcMechAtten.DefaultValue;
        _autoCalcMechAtten.SaveRecallType = SaveRecallType.MeasOrBranchPersist;


        _mechAttenAuto = new BooleanParameter();
        _mechAttenAuto.Key = "Mechanical Atten Auto";
        _mechAttenAuto.AllowReentrantCalls = false;
        _mechAttenAuto.CustomerVisible = true;
        _mechAttenAuto.DefaultValue = true;
        _mechAttenAuto.DisabledErrorMessage = "";
        _mechAttenAuto.DisplayName = "";
        _mechAttenAuto.FormatProvider = null;
        _mechAttenAuto.FormattedValue = "On";
        _mechAttenAuto.SaveRecallType = SaveRecallType.DoNotRecallOrReset;
        _mechAttenAuto.DefaultValue = true;
        _mechAttenAuto.Value = _mechAttenAuto.DefaultValue;
        _mechAttenAuto.WrapAround = true;
        // If the instrument has an attenuator but not yet installed for new platforms like M90XA
        if (IoUtils.AttenIsAvailable)
        {
            this.SetScpiCommand(_mechAttenAuto, "[:SENSe]:POWer[:RF]:ATTenuation:AUTO");   // RFIn Mech Atten:Level:Auto
        }

        _savedMechAttenAuto = new BooleanParameter();
        _savedMechAttenAuto.Key = NameStrings.SavedMechAttenAuto;
        // The saved copy takes its default from the auto flag, which is true. No value is assigned
        // to it here.
        _savedMechAttenAuto.DefaultValue = _mechAttenAuto.DefaultValue;

        _mechAttenStep = new RelativeAmplitudeParameter();
        _mechAttenStep.Key = "Mechanical Atten Step Size";

        // Only an exact step size of 2 makes the step selectable. Given 2, the user can pick 2 dB
        // or 10 dB; any other value falls to the else branch, which gives a fixed, disabled 10 dB
        // step shown as "N/A".
        double stepSize = (double)platformDb["MechAttenStepSize"];
        if (stepSize == 2)
        {
            //Managed Element Event Sequence - for UI I_InstrumentRFInputRPGMechAttStepSizeChanged,
            //ref. doc N0205-LFO-400136-ICD-VSA-UI_to_Meas_4.04.5
            // and corresponding table N0205-LFO-400136-ICD-VSA-MeasToUI_4.04.5.xls
            double[] sequence = new double[2]
            { 2, 10 };
            ExplicitSequence seq = new ExplicitSequence(sequence);
            // The two-entry sequence becomes the entry quantizer, so step-size entries are fitted
            // to the set {2, 10} rather than to any value inside MinValue..MaxValue.
            ExplicitSequenceProvider seqProvider = new ExplicitSequenceProvider(seq);

            _mechAttenStep.FormatString = "{0:F0} dB";
            _mechAttenStep.Accuracy = Accuracy.Fixed(0);
            _mechAttenStep.MinValue = 2;
            _mechAttenStep.MaxValue = 10;
            _mechAttenStep.DefaultValue = 2;
            _mechAttenStep.Value = _mechAttenStep.DefaultValue;
            _mechAttenStep.EntryQuantizer = seqProvider;
            _mechAttenStep.SaveRecallType = SaveRecallType.DoNotRecallOrReset;
        }
        else
        {
            _mechAttenStep.DisplayName = "N/A";
            // The default, value, maximum and minimum are all 10. The step cannot move, and the
            // parameter is not persisted because it carries no user choice.
            _mechAttenStep.DefaultValue = 10;
            _mechAttenStep.Value = 10;
            _mechAttenStep.MaxValue = 10;
            _mechAttenStep.MinValue = 10;
            _mechAttenStep.Enabled = false;
            _mechAttenStep.DisabledErrorMessage = ApplicationResourceHelper.GetEnglishMessage(CommonResources.E413_ParameterIsNotAvailable);
            _mechAttenStep.SaveRecallType = SaveRecallType.DoNotPersist;
        }
        _mechAttenStep.CustomerVisible = true;
        // If the instrument has an attenuator but not yet installed for new platforms like M90XA
        if (IoUtils.AttenIsAvailable)
        {
            this.SetScpiCommand(_mechAttenStep, "[:SENSe]:POWer[:RF]:ATTenuation:STEP[:INCRement]");     // RFIn MechAttenStepSize
        }

        _mechAttenStepEnum = new EnumParameter<MechAttenStep>(true, null);
        _mechAttenStepEnum.Key = "MechanicalAttenStepEnum";
        _mechAttenStepEnum.SaveRecallType = SaveRecallType.DoNotRecallOrReset;

        // The second input is usable only when the measurement supports RF input 2 and the
        // second-input attenuation database reports itself available. Both facts feed the enable
        // state below.
        bool ri2Supported = InputOutputUtility.IsRfInput2AvailableSupportedByMeas(data);
        AttenDatabaseMgr attdb = new AttenDatabaseMgr(data);
        IAttenDatabase attenDb2 = attdb.SecondInputAttenDb;
        _secondInputAtten = new RelativeAmplitudeParameter();
        _secondInputAtten.Key = "SecondInputAtten";
        _secondInputAtten.DisplayName = "Full Range Atten";
        _secondInputAtten.Accuracy = Accuracy.Fixed(0);
        _secondInputAtten.FormatString = "{0:F0}dB";
        _secondInputAtten.MaxValue = attenDb2.MaxAtten;
        _secondInputAtten.MinValue = attenDb2.MinAtten;
        // The step and knob providers are both built from SecondAttenSetProvider.Atten2Table, so
        // stepping and knob turns move through the same table of values. Eight knob ticks make one
        // revolution.
        _secondInputAtten.EntryQuantizer = new SecondAttenSetProvider();
        _secondInputAtten.StepProvider = new SecondAttenSequenceProvider(SecondAttenSetProvider.Atten2Table);
        _secondInputAtten.RpgProvider = new SecondAttenSequenceProvider(SecondAttenSetProvider.Atten2Table);
        _secondInputAtten.RpgTicksPerRevolution = 8;

        _secondInputAtten.DefaultValue = _secondInputAtten.MaxValue;  // Initial value of max atten is factory set max atten not calibrated path loss at max.
        // A chained assignment: the current enable state and the default enable state both get the
        // same result. That result is false whenever RF input 2 is unsupported or the second-input
        // database is unavailable.
        _secondInputAtten.DefaultEnableState = _secondInputAtten.Enabled = (ri2Supported && attenDb2.Available);
        _secondInputAtten.DisabledErrorMessage = 
            ApplicationResourceHelper.GetMessage(CommonResources.E522_ParameterIsNotAvailableBecauseRFInput2IsNotEnabled);

        _maxMixerLevel = new AmplitudeParameter();
        _maxMixerLevel.Key = "Max Mixer Level";
        _maxMixerLevel.AllowReentrantCalls = false;
        _maxMixerLevel.CustomerVisible = true;
        // The maximum mixer level spans -50 to 0 dBm with a default of -10 dBm. Step keys move it
        // by 10 and the knob moves it by 1.
        _maxMixerLevel.DefaultValue = -10;
        _maxMixerLevel.DisabledErrorMessage = "";
        _maxMixerLevel.DisplayName = "Max Mixer Lvl";
            _maxMixerLevel.DynamicMax = null;
            _maxMixerLevel.DynamicMin = null;
        _maxMixerLevel.EntryQuantizer = null;
        _maxMixerLevel.FormatString = "{0:A5}dBm";
        _maxMixerLevel.FormattedValue = "-10.000 dBm";
        _maxMixerLevel.InternalUnit = AntennaAmplitudeUnit.Power;
        _maxMixerLevel.MaxValue = 0;
        _maxMixerLevel.MinValue = -50;
        _maxMixerLevel.StepProvider = new LinearSequenceProvider(10);
        _maxMixerLevel.RpgProvider = new LinearSequenceProvider(1);
        _maxMixerLevel.NanAllowed = false;
        _maxMixerLevel.SaveRecallType = SaveRecallType.DoNotRecallOrReset;

        // This parameter exists only to hold 1.0. Its value is read once for the two providers
        // below, which receive the number, so changing mixLvlStep afterwards would not change
        // their step.
        RelativeAmplitudeParameter mixLvlStep = new RelativeAmplitudeParameter();
        mixLvlStep.Value = 1.0; // Default the step to 1 dB

        _mixerLevelOffset = new RelativeAmplitudeParameter();
        _mixerLevelOffset.Accuracy = Accuracy.Fixed(0);
        _mixerLevelOffset.DefaultValue = 0.0;
        _mixerLevelOffset.FormatString = "{0:F0}dB";
        _mixerLevelOffset.MaxValue = 30;        // -34 to 30 is the current range of offset
        _mixerLevelOffset.Key = "Mixer Level Offset";
        _mixerLevelOffset.MinValue = -34;
        _mixerLevelOffset.Value = _mixerLevelOffset.DefaultValue;
        _mixerLevelOffset.StepProvider = new LinearSequenceProvider(mixLvlStep.Value);
        _mixerLevelOffset.RpgProvider = new LinearSequenceProvider(mixLvlStep.Value);
        _mixerLevelOffset.EntryQuantizer = null;
        _mixerLevelOffset.SaveRecallType = SaveRecallType.DoNotRecallOrReset;
        // The mixer level offset is reachable over SCPI only on hardware that supports RF input
        // power ranging, the same condition that widens the range in
        // SetInputPowerRangingProperties.
        if (IoUtils.RFInputPowerRangingAvailable)
        {
            this.SetScpiCommand(_mixerLevelOffset, ScpiStrings.SensPowRfRangeMixOffset);
        }

        _totalAttenMechElec = new RelativeAmplitudeParameter();
        _totalAttenMechElec.Key = "TotalAttenMechElec";
        _totalAttenMechElec.Accuracy = Accuracy.Fixed(0);
        _totalAttenMechElec.FormatString = "{0:F0}dB";
        // The limits are the sums of the mechanical and electrical limits; for example, maxima of
        // 60 and 30 would give 90. The default is the mechanical default plus an electrical
        // default of 0.
        _totalAttenMechElec.MaxValue = _mechAtten.MaxValue + _elecAtten.MaxValue;
        _totalAttenMechElec.MinValue = _mechAtten.MinValue + _elecAtten.MinValue;
        _totalAttenMechElec.DefaultValue = _mechAtten.DefaultValue + _elecAtten.DefaultValue; 
        _totalAttenMechElec.SaveRecallType = SaveRecallType.DoNotPersist;

        _totalAttenuation = new RelativeAmplitudeParameter();
        _totalAttenuation.Key = "TotalAtten";
        _totalAttenuation.Accuracy = Accuracy.Fixed(0);
        _totalAttenuation.FormatString = "{0:F0}dB";
        // The limits also add the second-input range. The default counts only mechanical plus
        // electrical (for example 10 + 0 = 10), whereas TotalAttenTo50 below also adds the
        // second-input default.
        _totalAttenuation.MaxValue = _totalAttenMechElec.MaxValue + _secondInputAtten.MaxValue;
        _totalAttenuation.MinValue = _totalAttenMechElec.MinValue + _secondInputAtten.MinValue;
        _totalAttenuation.DefaultValue = _mechAtten.DefaultValue + _elecAtten.DefaultValue; 
        _totalAttenuation.Value = _totalAttenuation.DefaultValue;
        _totalAttenuation.SaveRecallType = SaveRecallType.DoNotPersist;

        _totalAttenuationTo50 = new RelativeAmplitudeParameter();
        _totalAttenuationTo50.Key = "TotalAttenTo50";
        _totalAttenuationTo50.Accuracy = Accuracy.Fixed(0);
        _totalAttenuationTo50.FormatString = "{0:F0}dB";
        _totalAttenuationTo50.MaxValue = _totalAttenMechElec.MaxValue + _secondInputAtten.MaxValue;
        _totalAttenuationTo50.MinValue = _totalAttenMechElec.MinValue + _secondInputAtten.MinValue;
        _totalAttenuationTo50.DefaultValue = _mechAtten.DefaultValue + _elecAtten.DefaultValue + _secondInputAtten.DefaultValue; 
        _totalAttenuation.SaveRecallType = SaveRecallType.DoNotPersist;

        // Starts false. DoAdjustAttenForMinClip sets it true, and that value makes both
        // AutoAttenRequired and AutoPowerRangingRequired return true whenever auto ranging is
        // enabled.
        _enforceAutoAtten = new BooleanParameter();
        _enforceAutoAtten.DefaultValue = false;
        _enforceAutoAtten.Key = NameStrings.EnforceAutoAtten;
        _enforceAutoAtten.Value = false;
        _enforceAutoAtten.SaveRecallType = SaveRecallType.DoNotRecallOrReset;

        // Defaults to PreAtten. With the electrical attenuator available and on and nothing
        // enforced, GetAttenCombinationType then picks ElectricalAttenOnly. Unlike most parameters
        // here, its SCPI command below is bound without the AttenIsAvailable check.
        _preAdjustAtten = new EnumParameter<PreAdjustAttenMethod>(true, null);
        _preAdjustAtten.DefaultValue = PreAdjustAttenMethod.PreAtten;
        _preAdjustAtten.DisabledErrorMessage = "";
        _preAdjustAtten.FormatProvider = null;
        _preAdjustAtten.Key = "Pre-Adjust Atten";
        _preAdjustAtten.SaveRecallType = SaveRecallType.DoNotPersist;
        _preAdjustAtten.Value = _preAdjustAtten.DefaultValue;
        _preAdjustAtten.WrapAround = true;
        _preAdjustAtten.SaveRecallType = SaveRecallType.DoNotRecallOrReset;
        // Setup SCPI command for 'RFIn Pre-adjust atten'
        this.SetScpiCommand(_preAdjustAtten, "[:SENSe]:POWer[:RF]:RANGe:OPTimize:ATTenuation");  

        // Starts on. SetDefaultValuesForSAMS turns both its default and its value off.
        _rfInputAutoRange = new BooleanParameter();
        _rfInputAutoRange.DefaultValue = true;
        _rfInputAutoRange.Key = "RF Input Range";
        _rfInputAutoRange.Value = _rfInputAutoRange.DefaultValue;
        // If the instrument has an attenuator but not yet installed for new platforms like M90XA
        if (IoUtils.AttenIsAvailable)
        {
            this.SetScpiCommand(_rfInputAutoRange, "[:SENSe]:POWer[:RF]:RANGe:AUTO");
        }
        _rfInputAutoRange.SaveRecallType = SaveRecallType.DoNotRecallOrReset;

        _elecAttBypass = new BooleanParameter();
        _elecAttBypass.Key = "Electrical Atten Bypass";
        _elecAttBypass.DefaultValue = false;
        _elecAttBypass.Value = _elecAttBypass.DefaultValue;
        _elecAttBypass.SaveRecallType = SaveRecallType.DoNotRecallOrReset;

        _useMechAttenAuto = new BooleanParameter();
        _useMechAttenAuto.Key = NameStrings.UseMechAttenAuto;
        _useMechAttenAuto.SaveRecallType = SaveRecallType.DoNotPersist;
        _useMechAttenAuto.DefaultValue = true;
        _useMechAttenAuto.Value = _useMechAttenAuto.DefaultValue;

        _isAutoAttenEquipped = new BooleanParameter();
        // The key comes from NameStrings.IsAutoRangingEquipped, so any lookup must use that
        // constant.
        _isAutoAttenEquipped.Key = NameStrings.IsAutoRangingEquipped;
        _isAutoAttenEquipped.DefaultValue = true;
        _isAutoAttenEquipped.Value = true;  // On instrument only and tied with synthesis option by default
        _isAutoAttenEquipped.SaveRecallType = SaveRecallType.DoNotPersist;
        // Read by key in AutoAttenRequired and AutoPowerRangingRequired. While it stays at its
        // default of true, those methods decide from the remaining inputs; clearing it makes both
        // return false.
        _isAutoAttenEnabled = new BooleanParameter();
        _isAutoAttenEnabled.Key = "_IsAutoAttenEnabled";
        _isAutoAttenEnabled.AllowReentrantCalls = true;
        _isAutoAttenEnabled.CustomerVisible = true;
        _isAutoAttenEnabled.DisabledErrorMessage = "";
        _isAutoAttenEnabled.DisplayName = "";
        _isAutoAttenEnabled.FormatProvider = null;
        _isAutoAttenEnabled.FormattedValue = "Off";
        _isAutoAttenEnabled.SaveRecallType = SaveRecallType.DoNotRecallOrReset;
        _isAutoAttenEnabled.DefaultValue = true;
        _isAutoAttenEnabled.Value = _isAutoAttenEnabled.DefaultValue;
        _isAutoAttenEnabled.WrapAround = true;

        _rfInputPowerRange = new AmplitudeParameter();
        _rfInputPowerRange.Key = "RangeInDbm";
        _rfInputPowerRange.DisplayName = "RF Range Value";
        // Sets the limits, default, current value, step and knob providers, quantizer and
        // persistence rule. The format settings that follow are applied on top of what it sets.
        SetInputPowerRangingProperties(data, _rfInputPowerRange);
        _rfInputPowerRange.FormatString = "{0:F0}dBm";
        _rfInputPowerRange.FormattedValue = "20.000 dBm";
        _rfInputPowerRange.Enabled = true;
        _rfInputPowerRange.CustomerVisible = true;
        // The range is settable over SCPI on power-ranging hardware, or when the second
        // constructor asked for it through isRangeInDbmBwccSupported.
        if (IoUtils.RFInputPowerRangingAvailable || _isRangeInDbmBwccSupported)
        {
            this.SetScpiCommand(_rfInputPowerRange, ScpiStrings.SensPowRfRange);
        }

        _autoCalcRFInputPowerRange = new DoubleParameter();
        _autoCalcRFInputPowerRange.Key = "AutoCalcRFInputPowerRange";
        // The default must be copied after SetInputPowerRangingProperties has run: it gives 0 dBm
        // on power-ranging hardware and 20 dBm otherwise.
        _autoCalcRFInputPowerRange.DefaultValue = _rfInputPowerRange.DefaultValue;
        _autoCalcRFInputPowerRange.Value = _autoCalcRFInputPowerRange.DefaultValue;
        _autoCalcRFInputPowerRange.SaveRecallType = SaveRecallType.DoNotPersist;

        _tenDbStepOnly = new BooleanParameter();
        _tenDbStepOnly.Key = "TenDbStepOnly";
        _tenDbStepOnly.DefaultValue = false;
        _tenDbStepOnly.Value = _tenDbStepOnly.DefaultValue;
        _tenDbStepOnly.SaveRecallType = SaveRecallType.DoNotPersist;
    }

    /// <summary>
    /// A static method, so other code can apply the same ranging rules to its own range parameter.
    /// Example: with ranging available the result is -100..100 dBm with default 0; without it,
    /// -56..30 dBm with default 20. The value is then reset to that default, so any existing value
    /// is discarded.
    /// </summary>
    public static void SetInputPowerRangingProperties(IDataDictionary dict, IDoubleParameter inputPowerRangeParameter)
    {
        // M9383A option and E7822B supports -100dBm to 100dBm RF Input Power Range
        // else, standard is -56dBm to 30dBm.  
        if (IoUtils.RFInputPowerRangingAvailable)
        {
            inputPowerRangeParameter.MinValue = -100;
            inputPowerRangeParameter.MaxValue = 100;
            inputPowerRangeParameter.DefaultValue = 0;
        }
        else
        {
            inputPowerRangeParameter.MinValue = -56;
            inputPowerRangeParameter.MaxValue = 30;
            inputPowerRangeParameter.DefaultValue = 20;
        }

        inputPowerRangeParameter.Value = inputPowerRangeParameter.DefaultValue;

        //Managed Element Event sequence - for UI I_InstrumentRFInputRPGInputPowerRangeChanged,
        //ref. doc N0205-LFO-400136-ICD-VSA-UI_to_Meas_4.04.5  
        //and corresponding table N0205-LFO-400136-ICD-VSA-MeasToUI_4.04.5.xls
        inputPowerRangeParameter.StepProvider = new BriroDor.Measurements.RfInputPowerRangStepProvider(dict, 2);
        // Each provider gets the dictionary together with an increment argument: 2 for the step
        // keys and 1 for the knob.
        inputPowerRangeParameter.RpgProvider = new BriroDor.Measurements.RfInputPowerRangStepProvider(dict, 1);
        inputPowerRangeParameter.EntryQuantizer = new CeilingQuantizer();
        inputPowerRangeParameter.SaveRecallType = SaveRecallType.DoNotRecallOrReset;
    }

    /// <summary>
    /// The shortest overload looks up "Center Frequency" in the dictionary. It then forwards
    /// through the middle overload, which passes null for preampOn.
    /// </summary>
    public static void AddAttenDepInfos(IDataDictionary dict, DependencyResolver dr, IFrequencyParameter spanInfoBw, System.Type[] elecAttenOnSuperior, System.Type[] elecAttBypassSuperior)
    {
        AddAttenDepInfos(dict, dr, dict.SafeGet<IFrequencyParameter>("Center Frequency"), spanInfoBw, elecAttenOnSuperior, elecAttBypassSuperior);
    }

    public static void AddAttenDepInfos(IDataDictionary dict, DependencyResolver dr, IFrequencyParameter centerFrequency, IFrequencyParameter spanInfoBw, System.Type[] elecAttenOnSuperior, System.Type[] elecAttBypassSuperior)
    {
        AddAttenDepInfos(dict, dr, centerFrequency, spanInfoBw, null, elecAttenOnSuperior, elecAttBypassSuperior);
    }

    /// <summary>
    /// Registers the attenuation dependency infos in a fixed order. The step-size enum info goes
    /// first, so later infos see it. Input-port infos are added only when absent, and the three
    /// total infos share totalAttenSupList, which may be null. The bypass info receives the bypass
    /// and state parameters found in the dictionary at registration time.
    /// </summary>
    public static void AddAttenDepInfos(IDataDictionary dict, DependencyResolver dr, IFrequencyParameter centerFrequency, IFrequencyParameter spanInfoBw, IBooleanParameter preampOn, System.Type[] elecAttenOnSuperior, System.Type[] elecAttBypassSuperior, List<string> totalAttenSupList = null)
    {
        // The debug assertion guards the case where the short overload found no "Center Frequency"
        // entry in the dictionary.
        AssertUtil.DebugAssert("AttenParamFactory.AddAttenDepInfos", centerFrequency != null,
            "centerFrequency should not be null.");
        dr.Add(new AttenStepEnumDepInfo(dict)); //This must be computed first 
        dr.Add(new AttenStepSizeDepInfo(dict, centerFrequency, spanInfoBw, preampOn, elecAttenOnSuperior));
        dr.Add(new ElecAttenDepInfo(dict));
        dr.Add(new ElecAttenOnDepInfo(dict, centerFrequency, spanInfoBw, elecAttenOnSuperior));
        dr.Add(new MAttenDepInfo(dict));
        dr.Add(new RFInputPowerRangeDepInfo(dict, centerFrequency)); 
        dr.Add(new ExtGainDbDepInfo(dict));
        dr.Add(new SecondInputAttenDepInfo(dict));

        // Since input port dependencies could be added by sub-measurements, we do not need to add them hereunder if it has been added previously
        if (!dr.Contains(typeof(InputPortDepInfo).Name))    
        {
            dr.Add(new InputPortDepInfo(dict));
        }

        if (!dr.Contains(typeof(RFInputPortDepInfo).Name))      // Legacy BC for some other measurements depend on this info
        {
            dr.Add(new RFInputPortDepInfo(dict));
        }

        // The three total-attenuation infos are added after the input-port infos, and all receive
        // the same optional list, which defaults to null.
        dr.Add(new TotalAttenDepInfo(dict, centerFrequency, spanInfoBw, totalAttenSupList));
        dr.Add(new TotalAttenTo50DepInfo(dict, totalAttenSupList));
        dr.Add(new TotalAttenMechElecDepInfo(dict, totalAttenSupList));
        dr.Add(new RFInputAutoRangeDepInfo(dict, centerFrequency, spanInfoBw));
        dr.Add(new MixerLvlOffsetDepInfo(dict));

        // Need add subsituted measurement's electricalAttenBypass and elec atten state parameters
        dr.Add(new ElecAttBypassDepInfo(dict, dict.SafeGet<IBooleanParameter>("Electrical Atten Bypass"),
                                                dict.SafeGet<IBooleanParameter>("Electrical Atten State"),
                                                centerFrequency, spanInfoBw, elecAttBypassSuperior));
    }

    /// <summary>
    /// Creating the meas param factory is a user controllable function. To save some time, only call this function
    /// when some factory object requiring this information is going to be created.
    /// </summary>
    public static void AddPreAdjustAutoAttenDepInfos(IDataDictionary dict, DependencyResolver dr, IFrequencyParameter spanInfoBw)
    {
        // This overload has no centre frequency; the next one passes it to
        // PreAdjustForMinClipDepInfo. Both pair each user parameter with its auto-calculated
        // counterpart through the substitute infos.
        dr.Add(new PreAdjustForMinClipDepInfo(dict, spanInfoBw));
        dr.Add(new MechAttenSubstituteDepInfo(dict.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten"), 
                                                dict.SafeGet<IDoubleParameter>(NameStrings.AutoCalcMechAttenValue)));
        dr.Add(new ElecAttenSubstituteDepInfo(dict.SafeGet<IRelativeAmplitudeParameter>(
                                                    "Electrical Atten"), dict.SafeGet<IDoubleParameter>(
                                                    NameStrings.AutoCalcElecAttenValue)));
        dr.Add(new RFInputPowerRangeSubstituteDepInfo(dict));
    }
    public static void AddPreAdjustAutoAttenDepInfos(IDataDictionary dict, DependencyResolver dr, IFrequencyParameter centerFrequency, IFrequencyParameter spanInfoBw)
    {
        dr.Add(new PreAdjustForMinClipDepInfo(dict, centerFrequency, spanInfoBw));
        dr.Add(new MechAttenSubstituteDepInfo(dict.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten"),
                                                dict.SafeGet<IDoubleParameter>(NameStrings.AutoCalcMechAttenValue)));
        dr.Add(new ElecAttenSubstituteDepInfo(dict.SafeGet<IRelativeAmplitudeParameter>(
                                                    "Electrical Atten"), dict.SafeGet<IDoubleParameter>(
                                                    NameStrings.AutoCalcElecAttenValue)));
        dr.Add(new RFInputPowerRangeSubstituteDepInfo(dict));
    }

    /// <summary>
    /// Watches the pre-adjust minimum-clip rule when AddPreAdjustAutoAttenDepInfos has already
    /// registered it with this resolver.
    /// </summary>
    public static void AddAttenAbortAndRestartDepInfos(IDataDictionary dict, DependencyResolver dr, IMeasurement meas)
    {
        // Whether the min-clip rule is watched depends on this lookup. If
        // AddPreAdjustAutoAttenDepInfos has not yet run on this resolver, the lookup finds nothing
        // and the restart list leaves the min-clip type out.
        AddAttenAbortAndRestartDepInfos(dict, dr, meas, dr.GetDependencyInfo(typeof(PreAdjustForMinClipDepInfo)) != null);
    }

    /// <summary>
    /// The availability and enable infos are added before the restart info that names their types.
    /// The two restart lists differ only by PreAdjustForMinClipDepInfo.
    /// </summary>
    public static void AddAttenAbortAndRestartDepInfos(IDataDictionary dict, DependencyResolver dr, IMeasurement meas,  bool preAdjustAutoAttenAvailable)
    {
        dr.Add(new ElecAttenAvailableDepInfo(dict.SafeGet<IBooleanParameter>("ElecAttenuationAvailable")));
        dr.Add(new ElecAttenEnableDepInfo(dict.SafeGet<IBooleanParameter>("Electrical Atten State")));
        if (preAdjustAutoAttenAvailable)
        {
            dr.Add(new AttenAbortAndRestartDepInfo(meas, new[] 
            { 
                typeof(ElecAttBypassDepInfo), typeof(ElecAttenDepInfo), typeof(ElecAttenAvailableDepInfo), typeof(ElecAttenEnableDepInfo), typeof(MAttenDepInfo), 
                typeof(RFInputPowerRangeDepInfo), typeof(MixerLvlOffsetDepInfo), typeof(PreAdjustForMinClipDepInfo) 
            }));
        }
        else
        {
            dr.Add(new AttenAbortAndRestartDepInfo(meas, new[]
            {
                typeof(ElecAttBypassDepInfo), typeof(ElecAttenDepInfo), typeof(ElecAttenAvailableDepInfo), typeof(ElecAttenEnableDepInfo),
                typeof(MAttenDepInfo), typeof(RFInputPowerRangeDepInfo), typeof(MixerLvlOffsetDepInfo)
            }));
        }
    }

    /// <summary>
    /// Forwards to the static event with empty arguments in place of the ones received. When no
    /// handler is attached, the null check makes this do nothing.
    /// </summary>
    private static void RestartAttenParameter_ValueChanged(object sender, System.EventArgs e)
    {
        if (RestartAttenParameterValueChanged != null)
        {
            RestartAttenParameterValueChanged(sender, System.EventArgs.Empty);
        }
    }

    public static void InitializeEvents(MeasurementBase meas)
    {
    }

    /// <summary>
    /// Reads the four inputs from the dictionary by key and passes them to the overload below,
    /// which makes the decision.
    /// </summary>
    public static MeasurementOperation.AttenCombinationType GetAttenCombinationType(IDataDictionary data)
    {      
        return GetAttenCombinationType(
            data.SafeGetValue<bool>(NameStrings.ElecAttenAvailable),
            data.SafeGetValue<bool>("Electrical Atten State"),
            data.SafeGetValue<bool>(NameStrings.EnforceAutoAtten),
            data.SafeGetValue<PreAdjustAttenMethod>("Pre-Adjust Atten"));
    }

    // Caller should do work when it is auto
    // Note: This is the new API that accommodates all 'Atten' based analyzers. If we should need to handle each analyzer's single atten 
    // architecture differently then the good old bool would not suffice, so we let caller send what they want instead of doing it in 
    // here.
    public static MeasurementOperation.AttenCombinationType GetAttenCombinationType(bool elecAttenAvailable, bool elecAttenOn,
        bool enforceAutoAtten, PreAdjustAttenMethod preAdjustAttenMethod)
    {
        // Decision table. Electrical attenuation that is available, switched on, unenforced and
        // set to PreAtten gives ElectricalAttenOnly. The same inputs with enforce true, or with
        // any other pre-adjust method, give MechAndElecAttenCombined. An electrical attenuator
        // that is off or missing gives MechanicalAttenOnly, whatever the other inputs are.
        MeasurementOperation.AttenCombinationType combinationType;

        if (elecAttenAvailable && elecAttenOn)
        {
            if (!enforceAutoAtten && preAdjustAttenMethod == PreAdjustAttenMethod.PreAtten)
            {
                combinationType = MeasurementOperation.AttenCombinationType.ElectricalAttenOnly;
            }
            else
            {
                combinationType = MeasurementOperation.AttenCombinationType.MechAndElecAttenCombined;
            }
        }
        else
        {
            combinationType = MeasurementOperation.AttenCombinationType.MechanicalAttenOnly;
        }
        return combinationType;
    }

    public static bool AutoAttenRequired(IDataDictionary data)
    {
        // Collects the inputs by key, including the platform database and "_IsAutoAttenEnabled",
        // and passes them to the overload below.
        return AutoAttenRequired(
            data.SafeGet<Hashtable>("PlatformDatabase"),
            data.SafeGetValue<bool>(NameStrings.ElecAttenAvailable),
            data.SafeGetValue<bool>("Electrical Atten State"),
            data.SafeGetValue<bool>(NameStrings.EnforceAutoAtten),
            data.SafeGetValue<PreAdjustAttenMethod>("Pre-Adjust Atten"),
            data.SafeGetValue<bool>("Internal Preamp"),
            data.SafeGetValue<bool>("_IsAutoAttenEnabled"));
    }

    /// <summary>
    /// Decide whether auto atten is required. This is used to avoid querying timebuffer
    /// or spectrum if some methods are requested and the start frequency has not reached
    /// the crossover frequency level where 3rd harmonic distortion level drops under -70dB. 
    /// </summary>
    public static bool AutoAttenRequired(Hashtable platformDB, bool elecAttenAvailable, bool elecAttenOn, bool enforceAutoRanging, PreAdjustAttenMethod preAdjustAttenMethod, bool internalPreampOn, bool isAutoRangingEnabled)
    {
        bool autoAtten;

        // Trace: with auto ranging disabled the result is false. Otherwise it starts as method !=
        // None. On hardware with an attenuator but not a single one, it also needs electrical
        // attenuation available and on. Enforcement finally overrides everything to true. Example:
        // two attenuators, PreAtten, electrical off, not enforced gives false; the same case with
        // enforcement gives true.
        if (isAutoRangingEnabled)
        {
            autoAtten = (preAdjustAttenMethod != PreAdjustAttenMethod.None);
            if (IoUtils.AttenIsAvailable)
            {
                AssertUtil.DebugAssert("AttenParamFactory.AutoAttenRequired", 
                    platformDB != null, "PlatformDB was not given.");
                bool singleAtten = platformDB.SafeGet<bool>("SingleAttenuator");
                if (!singleAtten)
                {
                    autoAtten &= (elecAttenAvailable && elecAttenOn);
                }
            }
            if (enforceAutoRanging)
            {
                autoAtten = true;
            }
        }
        else
        {
            autoAtten = false;
        }
        return autoAtten;
    }

    /// <summary>
    /// Reads the same keys as AutoAttenRequired, apart from the electrical attenuator and preamp
    /// entries, and passes them on.
    /// </summary>
    public static bool AutoPowerRangingRequired(IDataDictionary data)
    {
        return AutoPowerRangingRequired(
            data.SafeGet<Hashtable>("PlatformDatabase"),
            data.SafeGetValue<bool>(NameStrings.EnforceAutoAtten),
            data.SafeGetValue<PreAdjustAttenMethod>("Pre-Adjust Atten"),
            data.SafeGetValue<bool>("_IsAutoAttenEnabled"));
    }

    /// <summary>
    /// This method makes decision whether auto ranging is required base on user setting in instrument state.
    /// </summary>
    public static bool AutoPowerRangingRequired(Hashtable platformDB, bool enforceAutoAtten, PreAdjustAttenMethod preAdjustAttenMethod, bool isAutoRangingEnabled)
    {
        AssertUtil.DebugAssert("PlatformDB needed", platformDB != null, "PlatformDB is not found in DataDictionary");
        bool autoRange;

        // Unlike AutoAttenRequired, this method ignores the state of the electrical attenuator.
        // Example: enabled, not enforced, method None gives false; any other method gives true;
        // enforcement gives true. The platform database is used only by the assertion.
        if (isAutoRangingEnabled)
        {
            if (enforceAutoAtten)
            {
                autoRange = true;
            }
            else
            {
                autoRange = (preAdjustAttenMethod != PreAdjustAttenMethod.None);
            }
        }
        else
        {
            autoRange = false;
        }
        return autoRange;
    }

    public static bool AutoFeGainRequired(IDataDictionary data)
    {
        // True only when "FrontEnd Gain Mode" is Auto; Manual and Off both give false.
        ManualAutoOff feGainMode = data.SafeGetValue<ManualAutoOff>("FrontEnd Gain Mode");
        return (feGainMode == ManualAutoOff.Auto);
    }

    /// <summary>
    /// This method is to just set the parameter default values based on observed WLAN SAMS limit lines. 
    /// WLAN measurements on SAMS tests require specific instrument settings for proper coordination with 
    /// SAMS hardware (ie. antenna probes).  WLAN apps will automatically set the required trace informatiuon.
    /// However, the SAMS requires that the app settings to be set to a specific level rather than AUTO mode.
    /// </summary>
    public static void SetDefaultValuesForSAMS(IDataDictionary dict)
    {
        // Each of the three parameters is changed only if its key is present. Both its default and
        // its value are set, so the fixed setting is current now and is also what the parameter
        // reports as its default.
        if (dict["Electrical Atten State"] != null)
        {                    
            dict.SafeGet<IBooleanParameter>("Electrical Atten State").DefaultValue = false;
            dict.SafeGet<IBooleanParameter>("Electrical Atten State").Value = false;
        }        
        if (dict["Pre-Adjust Atten"] != null)
        {                    
            dict.SafeGet<IEnumParameter>("Pre-Adjust Atten").DefaultValue = PreAdjustAttenMethod.None;
            dict.SafeGet<IEnumParameter>("Pre-Adjust Atten").Value = PreAdjustAttenMethod.None;
        }
        if (dict["RF Input Range"] != null)
        {
            dict.SafeGet<IBooleanParameter>("RF Input Range").DefaultValue = false;
            dict.SafeGet<IBooleanParameter>("RF Input Range").Value = false;
        }
    }

    /// <summary>
    /// Determine the mech atten default value per the platform licenses installed.
    /// </summary>
    public static double GetMechAttenDefaultValue()
    {
        // Example: a platform licensed for RFIO gets 6 dB, and any other gets 10 dB.
        // CreateDataObjects uses the result as the mechanical default.
        double mechAttenDefaultValue = 10;

        if (LicenseUtil.IsFeatureLicensed("RFIO")) //check if RFIO option is installed.
        {
            mechAttenDefaultValue = 6;
        }
        return mechAttenDefaultValue;
    }

    // This is used to initiate PreAdjustForMinClip mechanism. This method will be called by any measurements which see MinClipSupported = true in platform db. (N8XXX,ParaFlex,Conti)
    public static void DoAdjustAttenForMinClip(IMeasurement meas)
    {
        // The "as" cast yields null when the key is missing or the entry is not a boolean
        // parameter. In that case nothing is set and the measurement is not restarted.
        IBooleanParameter autoRangingEnforeced = meas.DataDictionary[NameStrings.EnforceAutoAtten] as IBooleanParameter;
        if (autoRangingEnforeced != null)
        {
            // Setting enforcement first means the restarted measurement sees auto attenuation and
            // auto ranging as required whenever auto ranging is enabled.
            autoRangingEnforeced.Value = true;
            meas.AbortAndRestart(true);
        }
    }

    /// <summary>
    /// Builds a new parameter on every call, ranging 0..50 dB to one decimal place. The SCPI query
    /// is bound in every case; the command is bound only when isCmd is true or the platform sets
    /// "SupportPeakToMeanRatioSet".
    /// </summary>
    public static IRelativeAmplitudeParameter CreatePeakToAverageRatio(ScpiExtender scpiExtender, double defaultValue = 0, bool isCmd = false)
    {
        IRelativeAmplitudeParameter rap = new RelativeAmplitudeParameter();
        rap.Key = "Peak To Mean Ratio For Standard";
        rap.MinValue = 0;
        rap.MaxValue = 50;
        rap.DefaultValue = defaultValue;
        rap.Value = rap.DefaultValue;
        rap.FormatString = "{0:F1}dB";
        rap.Accuracy = Accuracy.Fixed(1);
        scpiExtender.SetScpiQuery(rap, ScpiStrings.PeakToAverage);

        ISystemDataService sys = InstrumentServiceProvider.GetService<ISystemDataService>();
        // The platform database comes from the system data service rather than from a measurement
        // dictionary. Contains is checked before the unboxing cast, so a missing key simply leaves
        // isCmd unchanged.
        Hashtable platformDB = sys.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
        if (platformDB.Contains("SupportPeakToMeanRatioSet") &&
            (bool)platformDB["SupportPeakToMeanRatioSet"])
        {
            //If the platform supports setting the peak to mean ratio 
            //on 4G  product line and PAS, let GOAL_SET_PEAKTOAVERAGE (auto 
            //generated).
            isCmd = true;
        }

        if (isCmd)
        {
            scpiExtender.SetScpiCommand(rap, ScpiStrings.PeakToAverage);
        }
        return rap;
    }

    /// <summary>
    /// This class is used to document analyzer specific key strings.
    /// </summary>
    [DesignerCategory("")]
    public class NameStrings
    {
        // Below keys are meas specific and should not be used by other measurements.
        public const string SavedMechAttenAuto = "_SavedMechAttenAuto";
        /// <summary>
        /// Several of these keys are also written as literals elsewhere; "ElecAttenuationAvailable"
        /// appears in CreateDataObjects and AddAttenAbortAndRestartDepInfos. Changing a value here
        /// needs the same change at each of those places.
        /// </summary>
        public const string EnforceAutoAtten = "_EnforceAutoAtten";
        public const string ElecAttenAvailable = "ElecAttenuationAvailable";
        public const string AutoCalcElecAttenValue = "AutoCalcElecAttenValue";
        public const string AutoCalcMechAttenValue = "AutoCalcMechAttenValue";
        /// <summary>
        /// Matches the key given to _autoCalcRFInputPowerRange in CreateDataObjects.
        /// </summary>
        public const string AutoCalcRFInputPowerRange = "AutoCalcRFInputPowerRange";
        public const string UseMechAttenAuto = "UseMechAttenAuto";
        /// <summary>
        /// Used as the key of _isAutoAttenEquipped, which defaults to true.
        /// </summary>
        public const string IsAutoRangingEquipped = "IsAutoRangingEquipped";
    }
}
}
