/*
 * Dependency handlers keep the attenuation settings consistent: the mechanical attenuator value,
 * its step size, and the enum form of that step. The mechanical handler declares its superiors in
 * a static type array. Its Adjust checks which handler instigated the change, moves the
 * attenuation when switching between RF inputs, and snaps the value onto the step grid through
 * AdjustAttenVal. The step-size handler forces a 10 dB step on single limited attenuators when the
 * stop frequency or the preamp calls for it. The step-enum handler copies numeric and enum step
 * values in both directions, and the range handler only turns pre-adjust off when ranging is
 * available.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Defines DependencyInfo relating to Mechanical Atten.
    /// </summary>
    public class MAttenDepInfo : DataObjDepInfo
    {
        private IRelativeAmplitudeParameter m_mechAtten;
        private IBooleanParameter m_mechAttenAuto;
        private IRelativeAmplitudeParameter m_elecAtten;
        private IBooleanParameter m_elecAttenOn;
        private IBooleanParameter m_InternalPreampOnOff;
        private IEnumParameter m_InternalPreampBand;
        private IRelativeAmplitudeParameter m_stepParam;
        private IRelativeAmplitudeParameter m_extGainPreampDb;
        private IEnumParameter m_refOsc;
        private IEnumParameter m_PreAdjustAtten;
        private IRelativeAmplitudeParameter _secondInputAtten;
        private double m_RFPreampGainDb;
        private double m_UWPreampGainDb;
        private bool m_singleAtten = false;
        /// <summary>
        /// These limits are captured once at construction, and m_elecMax is replaced by a fixed 24
        /// when the platform reports a single attenuator.
        /// </summary>
        private double m_mechMax = 0.0;
        private double m_elecMax = 0.0;
        /// <summary>
        /// _saveMechAtten holds the mechanical value, truncated to int, from before a switch to the
        /// second RF input; _mechAttenSaved marks that it can be restored.
        /// </summary>
        private int _saveMechAtten;
        private bool _mechAttenSaved;

        private bool _RFInput2mmWaveAvailable;

        /// <summary>
        /// Initializes a new instance of the MAttenDepInfo.
        /// </summary>
        public MAttenDepInfo(IDataDictionary info)
            : base(info["Mechanical Atten"], info, m_superiors, null)
        {
            ConnectDataTouchedEvent();
            m_mechAtten = (IRelativeAmplitudeParameter)_externalObj;
            m_stepParam = _data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");
            m_extGainPreampDb = _data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            m_InternalPreampOnOff = _data.SafeGet<IBooleanParameter>("Internal Preamp");
            m_InternalPreampBand = _data.SafeGet<IEnumParameter>("Internal Preamp Band");
            m_elecAtten = _data.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            m_elecAttenOn = _data.SafeGet<IBooleanParameter>("Electrical Atten State");
            m_refOsc = _data.SafeGet<IEnumParameter>("Reference Oscillator");
            m_mechAttenAuto = _data.SafeGet<IBooleanParameter>("Mechanical Atten Auto");
            m_PreAdjustAtten = _data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            _secondInputAtten = _data.SafeGet<IRelativeAmplitudeParameter>("SecondInputAtten");
            // Preamp gains and the single-attenuator flag are read once from the platform table,
            // and this instance keeps the values read here.
            Hashtable platformDB = _data.SafeGet<Hashtable>("PlatformDatabase");
            m_RFPreampGainDb = platformDB.SafeGet<double>("PreampLowBandGainDb");
            m_UWPreampGainDb = platformDB.SafeGet<double>("PreampHighBandGainDb");
            m_singleAtten = platformDB.SafeGet<bool>("SingleAttenuator");
            m_mechMax = m_mechAtten.MaxValue;
            m_elecMax = m_elecAtten.MaxValue;
            if (m_singleAtten)
            {
                m_elecMax = 24.0;
            }

            // This is read once, so whether Adjust handles input-port switching stays fixed for
            // the life of the instance.
            _RFInput2mmWaveAvailable = InputOutputUtility.IsRfInput2AvailableSupportedByMeas(_data);
        }

        /// <summary>
        /// Overrides DataObjDepInfo.FirstChange
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // The mechanical maximum captured at construction is restored only on a single
            // attenuator when no handler instigated the change, that is, when the value was edited
            // directly.
            if (_dependencyResolver.Instigator == null && m_singleAtten)
            {
                m_mechAtten.MaxValue = m_mechMax;
            }
            // A direct change to the mechanical value turns off auto mode and pre-adjust, whatever
            // their previous state.
            ParamSetter.SetIfDifferent(m_mechAttenAuto, false);
            if (_data.SafeGet<IEnumParameter>("Pre-Adjust Atten") != null)
            {
                _data.SafeGet<IEnumParameter>("Pre-Adjust Atten").Value = PreAdjustAttenMethod.PreAdjustAttenOff;
            }
            if (!m_singleAtten)
            {
                return;
            }
            if (!m_elecAttenOn.Value)
            {
                return;
            }
            // On a single attenuator with electrical attenuation on, the electrical maximum
            // shrinks to the headroom the mechanical value leaves: with a mechanical max of 70 and
            // a value of 60 it becomes min(24, 10) = 10.
            double needed = m_mechMax - m_mechAtten.Value;
            m_elecAtten.MaxValue = Math.Min(m_elecMax, needed);
        }

        /// <summary>
        /// Overrides DataObjDepInfo.Adjust
        /// </summary>
        public override void Adjust()
        {
            DependencyInfo dependencyInfo = _dependencyResolver.Instigator;
            bool RF2Selected = IoUtils.RF2Selected;

            if (_RFInput2mmWaveAvailable)
            {
                // Only changes to the input port, the RF input port or the second-input
                // attenuation move the attenuation between inputs.
                if ((dependencyInfo is RFInputPortDepInfo) ||
                    (dependencyInfo is InputPortDepInfo) ||
                    (dependencyInfo is SecondInputAttenDepInfo))
                {
                    double defaultAtten = m_mechAtten.DefaultValue;

                    if (RF2Selected)
                    {
                        double curMechAtten = m_mechAtten.Value;
                        // On the second RF input, that input's own attenuation is subtracted from
                        // the mechanical value: mechanical 20, second 10 and default 10 give 10,
                        // which is kept.
                        curMechAtten -= _secondInputAtten.Value;

                        //Check for bad values after calc
                        if (curMechAtten < 0 && _secondInputAtten.Value >= defaultAtten)
                        {
                            curMechAtten = 0;
                        }
                        else if (curMechAtten < defaultAtten && _secondInputAtten.Value < defaultAtten)
                        {
                            // A result below the default with a small second attenuation is raised
                            // to default minus second: mechanical 5, second 2 and default 10 give
                            // 8 instead of 3. A negative result with the second attenuation at or
                            // above the default becomes 0 instead.
                            curMechAtten = defaultAtten - _secondInputAtten.Value;
                        }

                        // The value before the switch is saved so that auto mode can bring it back
                        // when the second input is deselected.
                        _saveMechAtten = (int)m_mechAtten.Value;
                        _mechAttenSaved = true;
                        m_mechAtten.Value = curMechAtten;
                    }
                    else
                    {
                        // On the first input, auto mode restores the saved value, and manual mode
                        // raises the value to at least the default.
                        if (m_mechAttenAuto.Value)
                        {
                            if (_mechAttenSaved)
                            {
                                m_mechAtten.Value = _saveMechAtten;
                            }
                        }
                        else if (m_mechAtten.Value < defaultAtten)
                        {
                            m_mechAtten.Value = defaultAtten;
                        }
                    }
                }
            }

            // Snapping also runs on single limited attenuators and whenever the second RF input is
            // selected, so values set in the block above also land on the step grid.
            if ((dependencyInfo is AttenStepSizeDepInfo) ||
                (dependencyInfo is AttenStepEnumDepInfo) ||
                InputOutputUtility.IsSingleLimitedAttenuator(_data) || RF2Selected)
            {
                double adjusted = AdjustAttenVal(m_mechAtten.Value, (int)m_stepParam.Value);
                // _externalObj is the same parameter as m_mechAtten, so the write is skipped when
                // snapping changed nothing.
                if ((double)_externalObj.Value != adjusted)
                {
                    m_mechAtten.Value = adjusted;
                }
            }
        }

        public double AdjustAttenVal(double candidate, int attenStep)
        {
            // Zero is returned as is; otherwise the value is rounded to a whole dB, with fractions
            // above .4 rounding up, so 13.5 becomes 14 and 12.4 becomes 12.
            if (candidate == 0) return candidate;
            candidate -= 0.4;
            candidate = Math.Ceiling(candidate);

            // An integer modulo by a step of 0 throws DivideByZeroException.
            float mod = (int)candidate % attenStep;

            // An off-grid value goes up to the next step multiple: 14 with step 4 gives 4 * (3 +
            // 1) = 16. A rounded value equal to the parameter's default is kept even when it is
            // off the grid.
            if ((mod > 0) && (candidate != m_mechAtten.DefaultValue))
            {
                int div = (int)(candidate / attenStep);
                return attenStep * (div + 1);
            }
            else
            {
                return candidate;
            }
        }

        /// <summary>
        /// These are the handlers whose changes reach this one; Adjust tests several of them as the
        /// instigator.
        /// </summary>
        private static Type[] m_superiors =
        {
            typeof(AttenStepSizeDepInfo),
            typeof(InternalPreampOnOffDepInfo),
            typeof(InternalPreampBandDepInfo),
            typeof(RefOscDepInfo),
            typeof(ExtGainPreampDepInfo),
            typeof(SpurAttenStepSizeDepInfo),
            typeof(InputPortDepInfo),
            typeof(RFInputPortDepInfo),
            typeof(SecondInputAttenDepInfo)
        };
    }

	/// <summary>
    /// Defines a DependencyInfo relating to RangeInDbm.
    /// </summary>
    public class RFInputPowerRangeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Z Creates a new instance of RFInputPowerRangeDepInfo.
        /// </summary>
        public RFInputPowerRangeDepInfo(IDataDictionary dic, IFrequencyParameter centerFreq)
            : base(dic.SafeGet<IAmplitudeParameter>("RangeInDbm"), dic)
        {
            ConnectDataTouchedEvent();
        }
        /// <summary>
        /// Z See DataObjDepInfo.FirstChange()
        /// </summary>
        public override void FirstChange()
        {
            // Without input power ranging nothing happens, not even the base change handling.
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                base.FirstChange();
                _data.SafeGet<IEnumParameter>("Pre-Adjust Atten").Value = PreAdjustAttenMethod.PreAdjustAttenOff;
            }
        }
        
        /// <summary>
        /// Z See DataObjDepinfo.Adjust()
        /// </summary>
        public override void Adjust()
        {

        }

    }

    /// <summary>
    /// Defines a DependencyInfo relating to Attenuator Steps.
    /// </summary>
    public class AttenStepSizeDepInfo : DataObjDepInfo
    {
        private IRelativeAmplitudeParameter m_attenStep;

        private IFrequencyParameter centerFrequency;
        private IFrequencyParameter spanInfoBw;
        private IBooleanParameter preampOn;

        /// <summary>
        /// Initializes a new instance of the AttenStepSizeDepInfo
        /// </summary>
        public AttenStepSizeDepInfo(IDataDictionary info)
            : this(info, new FrequencyParameter(), new FrequencyParameter(), new BooleanParameter(), new Type[]{})
        {
        }

        /// <summary>
        /// This form lets a subclass supply the live center frequency, span and preamp parameters
        /// and its superiors. The one-argument form passes new parameter objects not tied to the
        /// data dictionary, and no superiors.
        /// </summary>
        public AttenStepSizeDepInfo(IDataDictionary info, IFrequencyParameter centerFrequency, IFrequencyParameter spanInfoBw, IBooleanParameter preampOn, Type[] superiors)
            : base(info["Mechanical Atten Step Size"], info, superiors, null)
        {
            m_attenStep = (IRelativeAmplitudeParameter)_externalObj;

            this.centerFrequency = centerFrequency;
            this.spanInfoBw = spanInfoBw;
            this.preampOn = preampOn;
        }

        /// <summary>
        /// Overrides DataObjDepInfo.FirstChange
        /// </summary>
        public override void FirstChange()
        {
            // FirstChange and Adjust apply the same rule: on a single limited attenuator, whenever
            // the 10 dB test holds, the step is forced to 10 whatever was set.
            if (InputOutputUtility.IsSingleLimitedAttenuator(_data) &&
                Is10dbAttenStepOnly(_data))
            {
                ParamSetter.SetIfDifferent(m_attenStep, 10.0);
            }
        }

        /// <summary>
        /// Overrides DataObjDepInfo.Adjust
        /// </summary>
        public override void Adjust()
        {
            if (InputOutputUtility.IsSingleLimitedAttenuator(_data) &&
                Is10dbAttenStepOnly(_data))
            {
                ParamSetter.SetIfDifferent(m_attenStep, 10.0);
            }
        }

        protected virtual bool Is10dbAttenStepOnly(IDataDictionary data)
        {
            Hashtable platformDB = data.SafeGet<Hashtable>("PlatformDatabase");

            // The value is unboxed directly, so the platform table must hold PreampMaxFreq as a
            // double, or the cast throws.
            double preampMaxFreq = (double)platformDB["PreampMaxFreq"];
            double stopFreq = 0.0;
            bool preAmpOn = false;
            bool ret = false;

            // With either frequency parameter null, the stop frequency stays 0, so only the preamp
            // can force the 10 dB step.
            if (centerFrequency != null && spanInfoBw != null)
            {
                stopFreq = AttenDepInfoUtil.GetStopFrequency(centerFrequency, spanInfoBw);
            }

            // The preamp state counts only when PreampMaxFreq is nonzero.
            if ((preampMaxFreq != 0.0) && (preampOn != null))
            {
                preAmpOn = preampOn.Value;
            }

            ret = (stopFreq >= InputOutputUtility.GetTwodbStepMaxFrequency(data)) || preAmpOn;

            // Each run of the test also writes its result to the TenDbStepOnly parameter.
            data.SafeGet<IBooleanParameter>("TenDbStepOnly").Value = ret;

            return ret;
        }

        /// <summary>
        /// This exposes the preamp parameter to subclasses that override the 10 dB test.
        /// </summary>
        protected IBooleanParameter PreampOn
        {
            get {return preampOn;}
        }
    }


    /// <summary>
    /// Adjust AttenStepEnum when AttenStep changes and AttenStep when AttenStepEnum changes.
    /// </summary>
    public class AttenStepEnumDepInfo : DataObjDepInfo
    {
        private IRelativeAmplitudeParameter m_attenStep;
        private IEnumParameter m_attenStepEnum;

        /// <summary>
        /// Initializes a new instance of the AttenStepEnumDepInfo
        /// </summary>
        public AttenStepEnumDepInfo(IDataDictionary info)
            : base(info["MechanicalAttenStepEnum"], info, new Type[]{typeof(AttenStepSizeDepInfo), typeof(SpurAttenStepSizeDepInfo)}, null)
        {
            m_attenStep = (IRelativeAmplitudeParameter)info["Mechanical Atten Step Size"];
            m_attenStepEnum = _externalObj as IEnumParameter;
        }

        /// <summary>
        /// Overrides DataObjDepInfo.FirstChange
        /// </summary>
        public override void FirstChange()
        {
            // Only the 10 dB and 2 dB enum values map to a numeric step; other enum values leave
            // the step untouched.
            if ((MechAttenStep)m_attenStepEnum.Value == MechAttenStep.STEP_10DB)
            {
                m_attenStep.Value = 10.0;
            }
            else if ((MechAttenStep)m_attenStepEnum.Value == MechAttenStep.STEP_2DB)
            {
                m_attenStep.Value = 2.0;
            }
        }
        
        /// <summary>
        /// Overrides DataObjDepInfo.Adjust
        /// </summary>
        public override void Adjust()
        {
            // The reverse mapping uses exact equality, so a step such as 4 leaves the enum as it
            // was.
            if (m_attenStep.Value == 10.0)
            {
                m_attenStepEnum.Value = MechAttenStep.STEP_10DB;
            }
            else if (m_attenStep.Value == 2.0)
            {
                m_attenStepEnum.Value = MechAttenStep.STEP_2DB;
            }
        }
    }
}
