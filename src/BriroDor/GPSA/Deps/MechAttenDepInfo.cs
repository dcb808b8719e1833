/*
 * Dependency handlers for the attenuation parameters in a spectrum analyzer's data dictionary,
 * plus one handler for the average state. Each class derives from DataObjDepInfo, binds to one
 * parameter named in its base call, lists the dependencies it follows, and overrides the
 * FirstChange and Adjust hooks that the dependency resolver calls. The main path is
 * MechAttenDepInfo: it computes the coupled mechanical attenuation from reference level, preamp
 * and external gain, RFIO loss, max mixer level, IF gain and microwave path gain, then clamps it
 * and rounds it to the step size. On single-attenuator platforms, MechAttenDepInfo,
 * ElecAttenDepInfo and ElecAttenOnDepInfo share one combined maximum and keep narrowing each
 * other's MaxValue, with the electrical maximum fixed at 24 dB. All of them read and write the
 * shared dictionary parameters and the "PlatformDatabase" hashtable.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Owns "Mechanical Atten". In manual mode it only snaps the value to the step size. In auto
    /// mode it recomputes the value through AdjustCoupledMechAtten each time a dependency it
    /// follows changes.
    /// </summary>
    public class MechAttenDepInfo : DataObjDepInfo
    {
        private IRelativeAmplitudeParameter _mechAtten;
        private IRelativeAmplitudeParameter _elecAtten;
        private IBooleanParameter _elecAttenOn;
        private IRelativeAmplitudeParameter _totalAtten;
        private IRelativeAmplitudeParameter _secondInputAtten;
        /// <summary>
        /// Computed once in the constructor. Only when this is true and RF input 2 is selected does
        /// the coupled value subtract the second-input attenuation.
        /// </summary>
        private Boolean _rf2mmWaveSupported;
        protected IAmplitudeParameter _refLevel;
        private IAmplitudeParameter _maxMxrLvl;
        private IEnumParameter _preampMode;
        private IBooleanParameter _mechAttenAuto;
        private IRelativeAmplitudeParameter _stepParam;
        private IRelativeAmplitudeParameter _extGainPreampDb;
        private IRelativeAmplitudeParameter _rfioLossDb;
        /// <summary>
        /// Preamp gains read from the platform database. AdjustCoupledMechAtten adds the low-band
        /// value in RF preamp mode and the high-band value in any other preamp mode that is not
        /// Off.
        /// </summary>
        private Double _RFPreampGainDb;
        private Double _UWPreampGainDb;
        private SweptIFGainEnumParam _sweptIFGain;
        private FftIFGainEnumParam _fftIFGain;
        private IBooleanParameter _sweptIFGainAuto;
        private IBooleanParameter _fftIFGainAuto;
        private SweepTypeHWEnumParam _sweepType;
        private IEnumParameter _microwavePathControl;
        private IEnumParameter _inputPort;
        /// <summary>
        /// Platform flag that turns on the shared-maximum bookkeeping between mechanical and
        /// electrical attenuation.
        /// </summary>
        private Boolean _singleAtten;
        /// <summary>
        /// Maximum of the mechanical attenuator as captured at construction, before any dependency
        /// narrows it. Adjust uses it to restore the full range.
        /// </summary>
        private Double _mechMax;
        /// <summary>
        /// Electrical maximum. It is forced to 24 on single-attenuator platforms, matching
        /// ElecAttenDepInfo and ElecAttenOnDepInfo.
        /// </summary>
        private Double _elecMax;
        private IBooleanParameter _usbPreampConnected;
        /// <summary>
        /// When false, a connected USB preamp does not force the mechanical attenuation to 0.
        /// </summary>
        protected bool _supportUsbPA;
        /// <summary>
        /// Lower bound for the coupled value. It defaults to 6 dB through the constructor argument.
        /// </summary>
        public double MinAtten { get; set; }
        #region DepInfo abstract methods

        /// <summary>
        /// Dependencies that make the resolver call Adjust on this object. A non-null
        /// customSuperiors array passed to the constructor replaces this list entirely.
        /// </summary>
        static protected Type[] s_superiors = new Type[]
        {
            typeof(MechAttenAutoDepInfo),
            typeof(AttenStepSizeDepInfo),
            typeof(PreampModeDepInfo),
            typeof(RefLevelDepInfo),
            typeof(MaxMixerLevelDepInfo),
            typeof(RefOscDepInfo),
            typeof(ExtGainPreampDepInfo),
            typeof(RfioLossDepInfo),
            typeof(SweptIFGainDepInfo),
            typeof(FftIFGainDepInfo),
            typeof(SweptIFGainAutoDepInfo),
            typeof(FftIFGainAutoDepInfo),
            typeof(SweepTypeHWEnumParam),
            typeof(PresetEventDepInfo),
            typeof(UsbPreampConnectionDepInfo),
            typeof(MicrowavePathControlDepInfo),
            typeof(InputPortDepInfo),
            typeof(RFInputPortDepInfo),
            typeof(SecondInputAttenDepInfo),
        };

        public MechAttenDepInfo(IDataDictionary info, bool supportUsbPA = false, Type[] customSuperiors = null, double minAtten = 6)
            : base(info["Mechanical Atten"], info, customSuperiors ??s_superiors)
        {
            MinAtten = minAtten;
            ConnectDataTouchedEvent();

            _refLevel = _data.SafeGet<IAmplitudeParameter>("ReferenceLevel");
            _maxMxrLvl = _data.SafeGet<IAmplitudeParameter>("Max Mixer Level");
            _preampMode = _data.SafeGet<IEnumParameter>("Internal Preamp Mode");
            _mechAttenAuto = _data.SafeGet<IBooleanParameter>("Mechanical Atten Auto");
            _stepParam = _data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");
            _totalAtten = _data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            _extGainPreampDb = _data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            _rfioLossDb = _data.SafeGet<IRelativeAmplitudeParameter>("RFIO Loss");
            _sweptIFGain = _data.SafeGet<SweptIFGainEnumParam>("Swept IF Gain");
            _fftIFGain = _data.SafeGet<FftIFGainEnumParam>("FftIFGain");
            _sweptIFGainAuto = _data.SafeGet<IBooleanParameter>("Swept IF Gain Auto");
            _fftIFGainAuto = _data.SafeGet<IBooleanParameter>("FftIFGainAuto");
            _sweepType = _data.SafeGet<SweepTypeHWEnumParam>("Sweep Type");
            _elecAtten = _data.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            _elecAttenOn = _data.SafeGet<IBooleanParameter>("Electrical Atten State");
            _inputPort = _data.SafeGet<IEnumParameter>("Input Port");
            _secondInputAtten = _data.SafeGet<IRelativeAmplitudeParameter>("SecondInputAtten");
            // Evaluated only once, so a later change in whether the measurement supports input 2
            // is not picked up by this object.
            _rf2mmWaveSupported = InputOutputUtility.IsRfInput2AvailableSupportedByMeas(_data);
            // Uses the indexer with an "as" cast instead of SafeGet, so the field is null when the
            // entry is not an IEnumParameter.
            _microwavePathControl = _data["Microwave Path Control"] as IEnumParameter;

            // The platform entries are unboxed directly, so a missing or wrongly typed key makes
            // the constructor throw.
            Hashtable platfrom = _data.SafeGet<Hashtable>("PlatformDatabase");
            _RFPreampGainDb = (double)platfrom["PreampLowBandGainDb"];
            _UWPreampGainDb = (double)platfrom["PreampHighBandGainDb"];
            _singleAtten = (bool)platfrom["SingleAttenuator"];
            // _externalObj is the "Mechanical Atten" parameter given to the base constructor.
            _mechAtten = (IRelativeAmplitudeParameter)_externalObj;
            // Both maxima are copied before any FirstChange can lower MaxValue, so later code
            // always works from the hardware limits.
            _mechMax = _mechAtten.MaxValue;
            _elecMax = _elecAtten.MaxValue;
            if (_singleAtten)
            {
                _elecMax = 24;   // Synchs with ElecAttenDepInfo.  See there
            }
            _usbPreampConnected = _data.SafeGet<IBooleanParameter>("External Usb Preamp Connected");
            _supportUsbPA = supportUsbPA;
        }
        
        /// <summary>
        /// A little slimy peek ahead to eliminate conflict of setting Mechanical Atten using this dependency when electrical atten
        /// isn't active but will be (rather soon) - stacking dependency (but different params), more effecient way would be to
        /// somehow insert ElecAttenOn after this dependency, but because it can't occur there are some side-effects to gambling on it.  
        /// The alternative is to inherit from elect atten and modify this to use it
        /// </summary>
        public override void FirstChange()
        {
            //Mechanical Atten Auto cannot be false when changing mechanical atten
            ParamSetter.SetIfDifferent(_mechAttenAuto, false);
            // On a dual-attenuator platform, or when electrical attenuation is off, only the auto
            // flag is cleared.
            if (!_singleAtten) return;  // the rest of this code is only valid on a single atten preamp
            if (!_elecAttenOn.Value) return;    //No electrical attenuator is on
            //Correct the max atten available for the electric atten.  
            double elecMax = _mechMax - _mechAtten.Value;
            // The electrical attenuator may use whatever the mechanical one leaves, up to its own
            // cap. Example: mechanical max 70 and value 50 give min(24, 20) = 20.
            _elecAtten.MaxValue = Math.Min(_elecMax, elecMax);
        }

        override public void Adjust()
        {
            // A null instigator means the adjustment was not started by another dependency. In
            // that case the full mechanical max is restored, undoing any narrowing by
            // ElecAttenDepInfo.FirstChange.
            if (_dependencyResolver.Instigator == null && _singleAtten)
            {
                _mechAtten.MaxValue = _mechMax;
            }
            // In manual mode the value is re-snapped only when the step-size or step-enum
            // dependency started the change, or on a single limited attenuator. Otherwise the
            // user's value is left as it is.
            if (!_mechAttenAuto.Value)
            {
                DependencyInfo instigator = _dependencyResolver.Instigator;
                if (instigator is AttenStepSizeDepInfo || instigator is AttenStepEnumDepInfo || InputOutputUtility.IsSingleLimitedAttenuator(_data))
                {
                    // The step is truncated to an int before it is passed to AdjustAttenVal.
                    double mechAtten = AmplitudeParamFactory.AdjustAttenVal( (double)_externalObj.Value, (int)_stepParam.Value);
                    ParamSetter.SetIfDifferent((IDoubleParameter)_externalObj, mechAtten);
                    return;
                }
            }
            else
            {
                // Auto mode always recomputes the value, whichever dependency started the change.
                AdjustCoupledMechAtten();
            }
        }

        /// <summary>
        /// Computes the auto mechanical attenuation in dB and writes it only if it differs.
        /// Example: ref level 0 dBm, max mixer level −10 dBm and every gain and loss at 0 give 10
        /// dB. That is above MinAtten 6, and with a 2 dB step 10 % 2 = 0, so 10 is set.
        /// </summary>
        private void AdjustCoupledMechAtten()
        {
            // RF2Selected is read from a static on IoUtils. It counts only when this measurement
            // supports input 2.
            bool rfIn2Selected = IoUtils.RF2Selected && _rf2mmWaveSupported;
            // A connected USB preamp on a supporting measurement forces 0 dB and skips the
            // formula, unless RF input 2 is in use.
            if (_usbPreampConnected.Value && _supportUsbPA && !rfIn2Selected)
            {
                ParamSetter.SetIfDifferent(_mechAtten, 0);
                return;
            }

            double preampGain = 0, extPreampGain = 0;
            // External gain counts only while its parameter is enabled.
            if (_extGainPreampDb.Enabled) extPreampGain = _extGainPreampDb.Value;

            var preamp = (PreampMode)_preampMode.Value;
            bool preampOn = (preamp != PreampMode.Off);

            if (preampOn)
                preampGain = (preamp == PreampMode.RF) ? _RFPreampGainDb : _UWPreampGainDb;

            // The IF gain depends on the sweep type, the auto flags and the current total
            // attenuation, all passed in from the fields.
            double IFGain = StateHelpers.GetIFGainDb(_data,
                _sweepType, _fftIFGainAuto, _fftIFGain, _sweptIFGainAuto, _sweptIFGain,
                _mechAttenAuto, _totalAtten, _preampMode, _inputPort);
            double microwavePathCtrlGain = StateHelpers.MicrowavePathCtrlGain(_microwavePathControl);

            // Attenuation needed so that the reference level minus the attenuation reaches the max
            // mixer level. Gains before the mixer add to it and the RFIO loss subtracts from it.
            double atten = _refLevel.Value + preampGain + extPreampGain - _rfioLossDb.Value -
                   _maxMxrLvl.Value + IFGain + microwavePathCtrlGain;

            // Example with MinAtten 6 and second-input atten 2: a result of 5 becomes 3, which is
            // below 6, so it is raised to 4 and the total is 6. With second-input atten 8 and a
            // result of −3, the value is clamped to 0. A result between 0 and MinAtten is kept
            // when the second atten is already at least MinAtten.
            if (rfIn2Selected)
            {
                atten -= _secondInputAtten.Value;

                if (atten < 0 && _secondInputAtten.Value >= MinAtten)
                    atten = 0;
                else if (atten < MinAtten && _secondInputAtten.Value < MinAtten)
                    atten = MinAtten - _secondInputAtten.Value;
            }
            else
            {
                if (atten < MinAtten)
                    atten = MinAtten;
            }

            // Hard ceiling of 70 dB, applied independently of the _mechMax captured from the
            // parameter.
            if (atten > 70)
                atten = 70;

            // A value that is not a whole multiple of the step is rounded up using integer
            // division, unless it equals the parameter default. Example: 11.5 with step 2 gives
            // modulo 1.5, then 11 / 2 = 5, so (5 + 1) * 2 = 12. A step of 0 gives a NaN modulo,
            // which falls to the else branch and avoids the integer division.
            double modulo = atten % _stepParam.Value;
            if (modulo > 0 && atten != _mechAtten.DefaultValue)
            {
                var attenInt = (int)atten;
                var stepInt = (int)_stepParam.Value;
                var floor = attenInt / stepInt;
                var stepAtten = ((floor + 1) * stepInt);
                ParamSetter.SetIfDifferent(_mechAtten, stepAtten);
            }
            else
                ParamSetter.SetIfDifferent(_mechAtten, atten);

        }
        #endregion
    }
    /// <summary>
    /// Has no dependencies and no overrides, so it only gives "Mechanical Atten Auto" a node that
    /// others can list as a dependency.
    /// </summary>
    public class MechAttenAutoDepInfo : DataObjDepInfo
    {
        public MechAttenAutoDepInfo(IDataDictionary info) : base(info["Mechanical Atten Auto"], info, new Type[0]) { }
    }

    /// <summary>
    /// On single limited attenuator platforms it forces the mechanical step to 10 dB when the stop
    /// frequency is at or above the 2 dB step limit, or when the internal preamp is on.
    /// </summary>
    public class AttenStepSizeDepInfo : DataObjDepInfo
    {
        private IRelativeAmplitudeParameter _attenStep;
        static private Type[] s_superiors = new Type[] { typeof(CenterFreqDepInfo), typeof(SpanDepInfo), typeof(PresetEventDepInfo), typeof(PreampModeDepInfo), typeof(StopDepInfo)};
        public AttenStepSizeDepInfo(IDataDictionary info) : base(info["Mechanical Atten Step Size"], info, s_superiors)
        {
            _attenStep = (IRelativeAmplitudeParameter)(Measurements.DDUtil.NullCheck(info, "Mechanical Atten Step Size"));
        }

        /// <summary>
        /// FirstChange and Adjust do the same thing, so both a user edit of the step and a change
        /// in frequency, span or preamp replace any other step with 10 dB while the condition
        /// holds.
        /// </summary>
        public override void FirstChange()
        {
            if (!InputOutputUtility.IsSingleLimitedAttenuator(_data))
            {
                return;
            }
            else if (Is10dbAttenStepOnly(_data))
            {
                    ParamSetter.SetIfDifferent(_attenStep, 10.0);
            }
        }
        public override void Adjust()
        {
            if (!InputOutputUtility.IsSingleLimitedAttenuator(_data))
            {
                return;
            }
            else if (Is10dbAttenStepOnly(_data))
            {
                    ParamSetter.SetIfDifferent(_attenStep, 10.0);
            }
        }

        /// <summary>
        /// Also writes the result into "TenDbStepOnly" as a side effect, even when it returns
        /// false.
        /// </summary>
        protected virtual bool Is10dbAttenStepOnly(IDataDictionary data)
        {
            Hashtable _platform = data.SafeGet<Hashtable>("PlatformDatabase");
            double _preampMaxFreq =  (double)_platform["PreampMaxFreq"];
            double fstop = 0.0;
            bool _preampOn = false;
            bool _10dbStepOnly = false;

            IFrequencyParameter centerFreq = data.SafeGet< IFrequencyParameter >( "Center Frequency" );
            IFrequencyParameter span = data.SafeGet< IFrequencyParameter >("Span");
            // If center frequency or span is missing, fstop stays 0 and only the preamp can make
            // the result true.
            if (centerFreq != null && span != null)
            {
                fstop = AttenDepInfoUtil.GetStopFrequency(centerFreq, span);
            }
            // A PreampMaxFreq of 0 in the platform database means the preamp state is never
            // consulted.
            if (_preampMaxFreq != 0)
            {
                _preampOn = ((PreampMode) data.SafeGet<IEnumParameter>("Internal Preamp Mode").Value) != PreampMode.Off;
            }
            // The non-short-circuit | has the same effect as || here, because both operands are
            // already plain bools.
            _10dbStepOnly = (fstop >= InputOutputUtility.GetTwodbStepMaxFrequency(data) | _preampOn);
            data.SafeGet<IBooleanParameter>("TenDbStepOnly").Value = _10dbStepOnly;
            return _10dbStepOnly;
        }
    }

    /// <summary>
    /// Keeps the step enum and the numeric step in sync both ways: User maps to 10 dB and Auto maps
    /// to 2 dB. It follows AttenStepSizeDepInfo, so a forced 10 dB step moves the enum to User.
    /// </summary>
    public class AttenStepEnumDepInfo : DataObjDepInfo
    {
        private IRelativeAmplitudeParameter _attenStep;
        private IEnumParameter _attenStepEnum;

        public AttenStepEnumDepInfo(IDataDictionary info)
            : base(info["MechanicalAttenStepEnum"], info, new Type[] { typeof(AttenStepSizeDepInfo) })
        {
            _attenStep = (IRelativeAmplitudeParameter)(Measurements.DDUtil.NullCheck(info, "Mechanical Atten Step Size"));
            // Cast to AttenStepEnumParam but stored as IEnumParameter, so a wrong entry type fails
            // here in the constructor.
            _attenStepEnum = (AttenStepEnumParam)(Measurements.DDUtil.NullCheck(info, "MechanicalAttenStepEnum"));
        }

        /// <summary>
        /// The enum changed, so the numeric step is set from it. Any other enum value leaves the
        /// step unchanged.
        /// </summary>
        public override void FirstChange()
        {
            if ((AttenStepSelect)_attenStepEnum.Value == AttenStepSelect.User)
                ParamSetter.SetIfDifferent(_attenStep, 10.0);
            else if ((AttenStepSelect)_attenStepEnum.Value == AttenStepSelect.Auto)
                ParamSetter.SetIfDifferent(_attenStep, 2.0);
        }
        /// <summary>
        /// The numeric step changed, so the enum is set from it. Step values other than 10 and 2
        /// leave the enum unchanged.
        /// </summary>
        public override void Adjust()
        {
            if(_attenStep.Value == 10.0)
                ParamSetter.SetIfDifferent(_attenStepEnum, AttenStepSelect.User);
            else if (_attenStep.Value == 2.0)
                ParamSetter.SetIfDifferent(_attenStepEnum, AttenStepSelect.Auto);
        }
    }

    public class MechAttenOffsetDepInfo : DataObjDepInfo
    {
        public MechAttenOffsetDepInfo(IDataDictionary info) : base(info["LegacyAttOffset"], info, new Type[] { }) { }
        // No data touched etc - no code to inject here, just used for UI to get a dependency
    }

    /// <summary>
    /// On single-attenuator platforms, a change of the electrical value narrows the mechanical
    /// maximum. An adjustment that no other dependency started restores the electrical maximum to
    /// its cap.
    /// </summary>
    public class ElecAttenDepInfo : DataObjDepInfo
    {
        private bool _singleAtten;
        private IRelativeAmplitudeParameter _elecAtten;
        private IRelativeAmplitudeParameter _mechAtten;
        Double _mechMax;
        Double _elecMax;

        /// <summary>
        /// Constructor to save the info dictionary and the superiors
        /// </summary>
        /// <param name="info">Parameter with which this dependency is associated</param>
        public ElecAttenDepInfo(IDataDictionary info)
            : base(info["Electrical Atten"], info, new Type[0])
        {
            _elecAtten = _data.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            _mechAtten = _data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            Hashtable platfrom = _data.SafeGet<Hashtable>("PlatformDatabase");
            _singleAtten = (bool)platfrom["SingleAttenuator"];
            _mechMax = _mechAtten.MaxValue;
            _elecMax = _elecAtten.MaxValue;
            if (_singleAtten)
            {
                _elecMax = 24;   // Synchs with MechAttenDepInfo.  See there
            }
            base.ConnectDataTouchedEvent();   //so preamp dependency will be triggered if mech atten changes.
        }

        public override void FirstChange()
        {
            if (!_singleAtten) return;  // the rest of this code is only valid on a single atten preamp
            //Max atten (mech + elec) is available to mechanical atten
            double mechMax = _mechMax - _elecAtten.Value;
            _mechAtten.MaxValue = mechMax;
        }

        public override void Adjust()
        {
            // Only a resolver pass with no instigator restores the cap. Passes started by other
            // dependencies leave the narrowed limits in place.
            if (_dependencyResolver.Instigator != null) return;
            if (_singleAtten)
            {
                _elecAtten.MaxValue = _elecMax;
            }
        }
    }

    /// <summary>
    /// Owns "Electrical Atten State". FirstChange moves attenuation between the two attenuators
    /// when the state flips. Adjust enables or disables the state from the stop frequency, the
    /// preamp mode and the platform configuration.
    /// </summary>
    public class ElecAttenOnDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _elecAttenOn;
        private IRelativeAmplitudeParameter _elecAtten;
        private IRelativeAmplitudeParameter _totalAttenMechElec;
        private IBooleanParameter _mechAttenAuto;
        private IBooleanParameter _savedMechAttenAuto;
        private IRelativeAmplitudeParameter _mechAtten;
        private IFrequencyParameter _stopFreq;
        private IEnumParameter _preampMode;
        private Double _mechMax;
        private Double _elecMax;
        private Double _elecMaxFreq;
        private bool _singleAtten;
        /// <summary>
        /// Frequency, span, preset, recall and preamp changes make Adjust re-evaluate whether
        /// electrical attenuation is allowed.
        /// </summary>
        static private Type[] _superiors = new Type[] { typeof(CenterFreqDepInfo), typeof(SpanDepInfo), typeof(PresetEventDepInfo), typeof(RecallEventDepInfo), typeof(PreampModeDepInfo) };

        /// <summary>
        /// Constructor to save the info dictionary and the superiors
        /// </summary>
        /// <param name="info">Parameter with which this dependency is associated</param>
        public ElecAttenOnDepInfo(IDataDictionary info) :
            base(info["Electrical Atten State"], info, _superiors)
        {
            _elecAttenOn = (IBooleanParameter)_externalObj;
            _elecAtten = _data.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            _mechAttenAuto = _data.SafeGet<IBooleanParameter>("Mechanical Atten Auto");
            // Holds the mechanical auto flag while electrical atten is on, because turning it on
            // forces auto off.
            _savedMechAttenAuto = _data.SafeGet<IBooleanParameter>("SavedMechAttenAuto");
            _mechAtten = _data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            _totalAttenMechElec = _data.SafeGet<IRelativeAmplitudeParameter>("TotalAttenMechElec");
            _stopFreq = _data.SafeGet<IFrequencyParameter>("Stop Frequency");
            _preampMode = _data.SafeGet<IEnumParameter>("Internal Preamp Mode");

            Hashtable platfrom = _data.SafeGet<Hashtable>("PlatformDatabase");
            _singleAtten = (bool)platfrom["SingleAttenuator"];
            _elecMaxFreq = (double)platfrom["ElectricalAttenMaxFreq"];
            // fetch the initial maximum values.
            _mechMax = _mechAtten.MaxValue;
            _elecMax = _elecAtten.MaxValue;
            if (_singleAtten)
            {
                _elecMax = 24;   // Synchs with MechAttenDepInfo.  See there
            }
        }
        /// <summary>
        /// Handles the attenutor states when electrical atten is turned On or Off,
        /// Ensures that the ElecAtten value remains balanced to the Mechanical value.
        /// ie sum of both is the same as before.
        /// </summary>
        public override void FirstChange()
        {
            // State turned on. Both maxima are first opened to the full mechanical max, so
            // narrowed limits from the earlier state do not apply while the values are moved.
            if (_elecAttenOn.Value)
            {
                /////////////////////////////////////
                // ElecAtten was previously OFF. //
                /////////////////////////////////////

                // When the Electrical Atten becomes active, it can extend the max Mech Atten.
                if (_singleAtten)
                {
                    _elecAtten.MaxValue = _mechMax;
                    _mechAtten.MaxValue = _mechMax;
                }
                //Electrical attenuator is enabled
                _elecAtten.Enabled = true;
                //Electrical Atten is balanced with mech to a normal 20dB value
                _elecAtten.Value = Math.Max(0, Math.Min(24, _mechAtten.Value - _mechAtten.DefaultValue));

                // The Mech. Atten is preserved & show by the Total Atten
                _savedMechAttenAuto.Value = _mechAttenAuto.Value;
                // The mechanical attenuator returns to its default with auto off. The order
                // matters: auto is saved before it is overwritten.
                _mechAtten.Value = _mechAtten.DefaultValue;
                _mechAttenAuto.Value = false;
             
                // We need to reassert two attenuator's max as MechAtten and ElecAtten are independent.
                if (_singleAtten)
                {
                    // Example: mechanical max 70, mechanical at default 10 and electrical 24 give
                    // an electrical max of min(24, 60) = 24 and a mechanical max of 70 − 24 = 46.
                    _elecAtten.MaxValue = Math.Min(_elecMax, (_mechMax - _mechAtten.Value));
                    _mechAtten.MaxValue = _mechMax - _elecAtten.Value;
                }

            }
            else
            {
                /////////////////////////////////////
                // ElecAtten was previously ON. //
                /////////////////////////////////////

                // If electrical atten state becomes off(previously on), then Mech Atten should become the total atten (Mech & Elec).
                // Otherwise (when elecAtten switches on the mechAtten goes back to its default value !
                double ta = _totalAttenMechElec.Value;
                if (_singleAtten)
                {
                    _elecAtten.MaxValue = _mechMax;
                    _mechAtten.MaxValue = _mechMax;
                }
                // The saved auto flag comes back. Only in manual mode does the mechanical value
                // take the whole previous total. In auto mode, the mechanical dependency
                // recomputes it.
                _mechAttenAuto.Value = _savedMechAttenAuto.Value;

                if (_mechAttenAuto.Value.Equals(false))
                {
                    _mechAtten.Value = ta;
                }
                // Electrical atten is zeroed before it is disabled, so it no longer counts toward
                // any total.
                ParamSetter.SetIfDifferent(_elecAtten, 0); // elecAtten is set to 0
                _elecAtten.Enabled = false;  // and now is disabled

                // We need to reassert two attenuator's max as MechAtten and ElecAtten are independent.
                if (_singleAtten)
                {
                    _elecAtten.MaxValue = Math.Min(_elecMax, (_mechMax - _mechAtten.Value));
                    _mechAtten.MaxValue = _mechMax - _elecAtten.Value;
                }
            }
        }
        /// <summary>
        /// Dependency injection for the  electrical atten value based on stop frequency.
        /// </summary>
        public override void Adjust()
        {
            // If the Stop Freq meets conditions, elecAtten is enabled, else elecAtten becomes disabled
            if (_stopFreq.Value > _elecMaxFreq)
            {
                if (_elecAttenOn.Enabled)
                {
                    _elecAttenOn.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.eatt_not_supported);
                    ParamSetter.SetIfDifferent(_elecAttenOn, false);
                    _elecAttenOn.Enabled = false;
                    ParamSetter.SetIfDifferent(_elecAtten, 0);
                    _elecAtten.Enabled = false;
                }
            }
            else
            {
                // The platform lookup is repeated on each Adjust in this branch, not cached.
                Hashtable platfrom = _data.SafeGet<Hashtable>("PlatformDatabase");
                bool eattenPlatformConfiguration = (bool)platfrom["Electrical Atten"];
                bool preampOn = (PreampMode)_preampMode.Value != PreampMode.Off;
                // An active internal preamp also disables electrical atten, with its own message.
                if (preampOn)
                {
                    if (_elecAttenOn.Enabled)
                    {
                        _elecAttenOn.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.preamp_active);
                        ParamSetter.SetIfDifferent(_elecAttenOn, false);
                        _elecAttenOn.Enabled = false;
                        ParamSetter.SetIfDifferent(_elecAtten, 0);
                        _elecAtten.Enabled = false;
                    }
                }
                else if (!_elecAttenOn.Enabled && eattenPlatformConfiguration)
                {
                    _elecAttenOn.Enabled = true;
                    ParamSetter.SetIfDifferent(_elecAttenOn, false);
                }
            }
        }
    }

    /// <summary>
    /// Hardware max attenuation value changes based on the configuration.
    /// </summary>
    public class RFInputPowerRangeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Binds to "RangeInDbm" and takes no dependency list in the base call.
        /// </summary>
        public RFInputPowerRangeDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IAmplitudeParameter>("RangeInDbm"), dic)
        {
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// A user edit of the input range switches "Pre-Adjust Atten" to user mode, but only if the
        /// dictionary has that entry.
        /// </summary>
        public override void FirstChange()
        {
            if (_data.Contains("Pre-Adjust Atten"))
            {
                _data.SafeGet<IEnumParameter>("Pre-Adjust Atten").Value = PreAdjustAttenMethod.UserMode;
            }
        }
    }

    /// <summary>
    /// Binds "Mixer Level Offset" with an empty FirstChange, so it acts only as a dependency node.
    /// </summary>
    public class MixerLvlOffsetDepInfo : DataObjDepInfo
    {
        public MixerLvlOffsetDepInfo(IDataDictionary info) : base(info.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset"))
        { }

        public override void FirstChange()
        {
        }
    }
    public class TotalAttenDepInfo : DataObjDepInfo
    {
        public TotalAttenDepInfo(IDataDictionary info) : base(info["TotalAtten"], info, new Type[] { }) { }
        // No data touched etc - no code to inject here, just used for UI to get a dependency
    }

    /// <summary>
    /// Turns "Average State" on when any updating trace is averaging or holding, and off when none
    /// is. Its dependencies are given by name rather than by type.
    /// </summary>
    public class AverageStateDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _averageState;
        protected IEnumParameterArray  _traceType;
        private IBooleanParameterArray _traceUpdate;
        private IBooleanParameter _legacyAverageHold;
        protected IEnumParameter _viewType;
        protected IEnumParameter _viewMenu;
        static private string[] _sups = new string[] {
                                    "TraceTypeDepInfo",
                                    "TraceUpdateDepInfo",
                                    "LegacyAverageHoldDepInfo",
                                    "ViewTypeDepInfo",
                                    "SpectrogramResultState", //Legacy Meas 
                                    "DensityResultState",
                                                      };

        /// <summary>
        /// Lets a subclass choose the view menu parameter and the dependency name. The other
        /// constructor uses "ViewMenu" and "AverageStateDepInfo".
        /// </summary>
        public AverageStateDepInfo(IDataDictionary info, string viewMenuName, string name) :
            base((IBooleanParameter)info["Average State"], info, _sups, name)
        {
            Initialize(info, viewMenuName);
        }

        public AverageStateDepInfo(IDataDictionary info)
            : base((IBooleanParameter)info["Average State"], info, _sups, "AverageStateDepInfo")
        {
            Initialize(info, "ViewMenu");
        }

        private void Initialize(IDataDictionary info, string viewMenuName)
        {
            _averageState = (IBooleanParameter)_externalObj;
            _traceType = info.SafeGet<IEnumParameterArray>("Trace Type");
            _traceUpdate = info.SafeGet<IBooleanParameterArray>("Trace Update");
            _viewType = info.SafeGet<IEnumParameter>("ViewType");
            _viewMenu = info.SafeGet<IEnumParameter>(viewMenuName);
            _legacyAverageHold = info.SafeGet<IBooleanParameter>("LegacyAverageHold");
        }

        /// <summary>
        /// Overridable hooks that let Blank traces count as averaging while a spectrogram or
        /// powergram result is shown.
        /// </summary>
        protected virtual bool SpectrogramOn()
        {
            IBooleanParameter state = _data.SafeGet<IBooleanParameter>("SpectrogramResultState");
            return state.Value;
        }

        protected virtual bool PowergramOn()
        {
            IBooleanParameter state = _data.SafeGet<IBooleanParameter>("PvtPowergram");
            return state.Value;
        }

        /// <summary>
        /// When an override returns true, the loop is skipped, avg stays false, and an average
        /// state that is on is turned off.
        /// </summary>
        protected virtual bool DoNotTurnAverStateOn() 
        {
            return false;
        }

        public override void Adjust()
        {            
            base.Adjust();
            // See if at least one trace is averaging
            bool avg = false;
            
            int i = 0;
            // if doNotTurnOn is true, we don't turn average state on even if any of the Average/MaxHold/MinHold trace type is on.
            bool doNotTurnOn = DoNotTurnAverStateOn();

            // Stops at the first trace that qualifies, so the scan is at most _traceType.Size
            // steps.
            while (!doNotTurnOn && !avg && i < _traceType.Size)
            {
                // Average always qualifies. Max and min hold qualify only when LegacyAverageHold
                // is off. Blank qualifies only with a spectrogram or powergram on.
                if (_traceType[i].Value.Equals(TraceType.Average)
                     || (!_legacyAverageHold.Value && (_traceType[i].Value.Equals(TraceType.MaxHold)))
                     || (!_legacyAverageHold.Value && (_traceType[i].Value.Equals(TraceType.MinHold)))
                      ||  (_traceType[i].Value.Equals(TraceType.Blank) && SpectrogramOn())
                       ||  (_traceType[i].Value.Equals(TraceType.Blank) && PowergramOn())
                   )
                {
                    // A trace qualifies only while it is updating. A held trace does not keep
                    // averaging on.
                    if (_traceUpdate[i].Value)
                    {
                        avg = true;
                    }
                }
                i++;
            }
            // The state is written only when it differs from avg, so an unchanged result makes no
            // parameter write.
            if (_averageState.Value)
            {
                if (!avg)
                {
                    _averageState.Value = false;
                }
            }
            else if (avg)
            {
                _averageState.Value = true;
            }
        }
    }
}
