/*
 * Keeps parameters in a data dictionary consistent with one another through dependency classes,
 * each of which owns one parameter and passes that parameter, the dictionary and a list of
 * superiors (given as types, names or null) to its base constructor. FirstChange reacts to a
 * direct edit of the owned parameter, and Adjust recomputes or re-applies it when dependencies are
 * resolved, sometimes varying its work by ResolveType. AntennaUnitDepInfo derives the antenna
 * factor state, and YAxisUnitAntennaDepInfo, which lists it as a superior, reads that state to
 * decide which Y-axis amplitude units are selectable. The EMC standard, meter state and meter
 * update classes share the bargraph detector and state arrays and pass most detector coupling on
 * to DetectorCoupling.
 */
using System;

using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Measurements;
using System.Collections;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Vsa.Interfaces;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Owns "Y Axis Unit". While an antenna unit is in effect, the Y axis is locked to the matching
	/// antenna amplitude unit. Otherwise the ordinary units return, and the last ordinary unit is
	/// restored from a log or linear slot.
	/// </summary>
	public class YAxisUnitAntennaDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// AntennaUnitDepInfo writes the antenna factor state that this class reads.
		/// </summary>
		private static Type[] m_sups = { typeof(AntennaUnitDepInfo),typeof(VideoPresetEventDepInfo) };
		private IAmplitudeUnitParameter m_yaxisUnit;
		private IEnumParameter m_antennaFactorState;
		private IEnumParameter m_scaleType;
		/// <summary>
		/// m_logUnit and m_linUnit hold the last ordinary unit chosen under each scale, so it can
		/// be restored when the antenna unit goes back to Unknown.
		/// </summary>
		private IAmplitudeUnitParameter m_logUnit;
		private IAmplitudeUnitParameter m_linUnit;
		private ApplicationBase m_app;
		private IDataDictionary m_state;

        // Inform the dependency manager the parameters of interest for this dependency class.
        public YAxisUnitAntennaDepInfo(IApplication parent, IDataDictionary info)
            : base(info["Y Axis Unit"], info, YAxisUnitAntennaDepInfo.m_sups )
        {
			m_app = (ApplicationBase)parent;
			m_state = info;
            m_yaxisUnit = (IAmplitudeUnitParameter)_externalObj;
			m_antennaFactorState = info["AmpcorAntennaFactorState"] as IEnumParameter;
			m_logUnit = (IAmplitudeUnitParameter)info["LogYAxisUnits"];
            // Both lookups may return null. A null scale type or linear unit makes every branch
            // below treat the scale as log.
            m_scaleType = m_state.SafeGetIfExists<IEnumParameter>("Y Scale Type");
            m_linUnit = m_state.SafeGetIfExists<IAmplitudeUnitParameter>("LinYAxisUnits");
        }

        /// <summary>
        /// A direct change of the Y unit is remembered only when no antenna unit is in effect and
        /// no state recall is running. Example: with a Lin scale and both optional parameters
        /// present, the unit goes to the linear slot; with either one missing, it goes to the log
        /// slot.
        /// </summary>
        public override void FirstChange()
		{
            if (!m_app.IsStateRecalling)
            {
				if ((AntennaUnit)m_antennaFactorState.Value == AntennaUnit.Unknown)
				{
                    if ((m_scaleType == null) || (m_linUnit == null) || ((ScaleType)m_scaleType.Value == ScaleType.Log))
                    {
                        m_logUnit.Value = m_yaxisUnit.Value;
                    }
                    else
                    {
                        m_linUnit.Value = m_yaxisUnit.Value;
                    }
					
				}
            }
            
        }

		/// <summary>
		/// Enables or disables the ten ordinary units together, then applies the same flag and
		/// message to the antenna units.
		/// </summary>
		public void UnitEnumEnableToggle(bool value, string message)
		{
			AntennaUnit currentAntennaUnit = (AntennaUnit)m_antennaFactorState.Value;
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuV).Enabled = value;
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuA).Enabled = value;
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.W).Enabled = value;
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.Volt).Enabled = value;
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.Absolute_V).Enabled = value;
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.Watt).Enabled = value;
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBm).Enabled = value;
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBpT).Enabled = value;
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.Ampere).Enabled = value;
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.TelevisionField).Enabled = value;
			AntennaUnitsEnableToggle(value, message);
		}

        private void AntennaUnitsEnableToggle(bool value, string message)
        {
            AntennaUnit currentAntennaUnit = (AntennaUnit)m_antennaFactorState.Value;
			// Enabling applies to every antenna unit, but disabling skips the one equal to
			// DefaultValue. Example: with DefaultValue Volt_ and value false, dBm_, dBpT_, Watt_
			// and dBuA_ are disabled while Volt_ keeps its state. Adjust relies on this by setting
			// the default before disabling.
			if ((value == false && !(m_yaxisUnit.DefaultValue == AntennaAmplitudeUnit.dBm_)) || value == true)
            {
                m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBm_).Enabled = value;
            }
			if ((value == false && !(m_yaxisUnit.DefaultValue == AntennaAmplitudeUnit.dBpT_)) || value == true)
			{
				m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBpT_).Enabled = value;
			}
			if ((value == false && !(m_yaxisUnit.DefaultValue == AntennaAmplitudeUnit.Watt_)) || value == true)
			{
				m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.Watt_).Enabled = value;
			}
			if ((value == false && !(m_yaxisUnit.DefaultValue == AntennaAmplitudeUnit.Volt_)) || value == true)
			{
				m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.Volt_).Enabled = value;
			}
			if ((value == false && !(m_yaxisUnit.DefaultValue == AntennaAmplitudeUnit.dBuA_)) || value == true)
			{
				m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuA_).Enabled = value;
			}
			// The message is set on all five antenna units, including the one the checks above
			// left enabled.
			if (value == false)
            {
                m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBm_).DisabledErrorMessage = message;
                m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBpT_).DisabledErrorMessage = message;
                m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.Watt_).DisabledErrorMessage = message;
                m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.Volt_).DisabledErrorMessage = message;
                m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuA_).DisabledErrorMessage = message;
            }
        }

        /// <summary>
        /// The antenna factor state picks the branch: a known unit locks the axis, while Unknown
        /// restores the ordinary units.
        /// </summary>
        public override void Adjust()
		{
			base.Adjust();

            AntennaUnit currentAntennaUnit = (AntennaUnit)m_antennaFactorState.Value;
            if (currentAntennaUnit != AntennaUnit.Unknown)
            {
                // Each antenna unit maps to one antenna amplitude unit. That unit is enabled, made
                // the default and then selected, so the selected value is among the enabled
                // members.
                switch (currentAntennaUnit)
                {
                    case AntennaUnit.V:
                        m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.Volt_).Enabled = true;
                        m_yaxisUnit.DefaultValue = AntennaAmplitudeUnit.Volt_;
                        m_yaxisUnit.Value = AntennaAmplitudeUnit.Volt_;
                        break;
                    case AntennaUnit.A:
                        m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuA_).Enabled = true;
                        m_yaxisUnit.DefaultValue = AntennaAmplitudeUnit.dBuA_;
                        m_yaxisUnit.Value = AntennaAmplitudeUnit.dBuA_;
                        break;
                    case AntennaUnit.dBm:
                        m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBm_).Enabled = true;
                        m_yaxisUnit.DefaultValue = AntennaAmplitudeUnit.dBm_;
                        m_yaxisUnit.Value = AntennaAmplitudeUnit.dBm_;
                        break;
                    case AntennaUnit.W:
                        m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.Watt_).Enabled = true;
                        m_yaxisUnit.DefaultValue = AntennaAmplitudeUnit.Watt_;
                        m_yaxisUnit.Value = AntennaAmplitudeUnit.Watt_;
                        break;
                    case AntennaUnit.T:
                        m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBpT_).Enabled = true;
                        m_yaxisUnit.DefaultValue = AntennaAmplitudeUnit.dBpT_;
                        m_yaxisUnit.Value = AntennaAmplitudeUnit.dBpT_;
                        break;
                }
                // DefaultValue now names the antenna unit, so this disables all ten ordinary units
                // and every antenna unit except the selected one.
                UnitEnumEnableToggle(false, "null");
            }
            else
            {
				// A disabled dBm is the sign that an earlier pass disabled the ordinary units, so
				// they are re-enabled only then.
				if (!m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBm).Enabled)
				{
					UnitEnumEnableToggle(true, "Null");
				}
				if (m_yaxisUnit.DefaultValue != AntennaAmplitudeUnit.dBm)
				{
					m_yaxisUnit.DefaultValue = AntennaAmplitudeUnit.dBm;
				}
                // The restored unit comes from the same slot that FirstChange chose for storing
                // it.
                if ((m_scaleType == null) || (m_linUnit == null) || ((ScaleType)m_scaleType.Value == ScaleType.Log))
                {
                    m_yaxisUnit.Value = m_logUnit.Value;
                }
                else
                {
                    m_yaxisUnit.Value = m_linUnit.Value;
                }
				AntennaUnitsEnableToggle(false, "Null");
            }

        }
	}


	/// <summary>
	/// Derives "AmpcorAntennaFactorState". It takes "AmpcorAntennaUnit" only when all corrections
	/// are applied, the first correction state is on and the unit is not Unknown; otherwise it sets
	/// Unknown. Example: with apply on, AmpcorState[0] off and unit V, the result is Unknown.
	/// </summary>
	public class AntennaUnitDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Superiors here are given by name rather than by type.
		/// </summary>
		private static string[] m_superiors = {"AmpcorApplyCorrections", "CorrectionStateDepInfo", "AmpcorAntennaUnit" };
		private IBooleanParameterArray m_correctionStates;
		private IBooleanParameter m_allCorrections;
		private IEnumParameter m_antennaUnit;
		private IEnumParameter m_antennaFactorState;

        public AntennaUnitDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("AmpcorAntennaFactorState"), dict, 
            m_superiors, "AntennaUnitDepInfo")
		{
			m_antennaFactorState = (IEnumParameter)_externalObj;
			m_correctionStates = dict["AmpcorState"] as IBooleanParameterArray;
			m_allCorrections = dict["AmpcorApplyCorrections"] as IBooleanParameter;
			m_antennaUnit = dict["AmpcorAntennaUnit"] as IEnumParameter;
		}

		public override void Adjust()
		{
			base.Adjust();

			// Only element 0 of AmpcorState is checked, so only the first correction can carry an
			// antenna unit.
			if (m_allCorrections.Value && m_correctionStates[0].Value && 
				!((AntennaUnit)m_antennaUnit.Value).Equals(AntennaUnit.Unknown))
			{
				m_antennaFactorState.Value = m_antennaUnit.Value;
			}
			else
			{
				m_antennaFactorState.Value = AntennaUnit.Unknown;
			}
		}
	}

    /// <summary>
    /// Clears "Selected Freq Match Meters" when the center frequency changes. FirstChange clears it
    /// before the base class runs, and Adjust clears it after the base class runs.
    /// </summary>
    public class EMICenterFrequencyUIDepInfo : CenterFrequencyUIDepInfo
    {
        private IBooleanParameter m_selectedFreqMatchMeters;

        public EMICenterFrequencyUIDepInfo(IDataDictionary dict)
            : base(dict)
        {
            m_selectedFreqMatchMeters = dict.SafeGet<IBooleanParameter>("Selected Freq Match Meters");
        }
        public override void FirstChange()
        {
            m_selectedFreqMatchMeters.Value = false;
            base.FirstChange();
        }

        public override void Adjust()
        {
            base.Adjust();
            // A plain Adjust resolution keeps the flag, and every other resolve type clears it.
            if (ResolveType == DependencyResolveType.Adjust)
            {
                return;
            }
            m_selectedFreqMatchMeters.Value = false;
        }
    }
	/// <summary>
	/// Adds no behavior of its own, but it lets the DemodType parameter be named as a superior, as
	/// MeterUpdateDepInfo does.
	/// </summary>
	public class AnalogDemodTypeDepInfo : DataObjDepInfo
	{
		public AnalogDemodTypeDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("DemodType"), data)
		{
		}
	}

	/// <summary>
	/// Ties "ESU Gain State" to the internal preamp in both directions. Editing the gain state
	/// drives the preamp, and Adjust copies the preamp state back into the gain state.
	/// </summary>
	public class ESUGainStateDepInfo : DataObjDepInfo
	{
		IBooleanParameter m_intPreampState;
		IEnumParameter m_intPreampBand;

		public ESUGainStateDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("ESU Gain State"), data, new Type[] { typeof(InternalPreampOnOffDepInfo) })
		{
			m_intPreampState = data.SafeGet<IBooleanParameter>("Internal Preamp");
			m_intPreampBand = data.SafeGet<IEnumParameter>("Internal Preamp Band");
		}

		public override void FirstChange()
		{
			// A true gain state turns the preamp on and forces the High band. A false gain state
			// turns the preamp off and leaves the band as it is.
			if ((bool)_externalObj.Value)
			{
				m_intPreampState.Value = true;
				m_intPreampBand.Value = PreampBand.High;
			}
			else
				m_intPreampState.Value = false;
		}

		public override void Adjust()
		{
			// Auto-coupling and availability-check passes return before the base class runs, so
			// the gain state stays as it is.
			if (ResolveType == DependencyResolveType.AutoCoupling || ResolveType == DependencyResolveType.AvailabilityCheck)
				return;
 			base.Adjust();
			_externalObj.Value = m_intPreampState.Value;
		}
	}

    /// <summary>
    /// Owns the EMC standard. A direct change updates the RBW mode and loads default detectors for
    /// the meters; an auto-coupling pass copies the preset-to standard.
    /// </summary>
    public class EMCStdDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = {typeof(MeterDetectorDepInfo), typeof(MeterStateDepInfo) };
        /// <summary>
        /// These arrays have three entries each, one per meter index, and SetDefaultDetector reads
        /// them at index i.
        /// </summary>
        public static readonly Detector[] CISPRDefaultDet = { Detector.Average, Detector.CISPR, Detector.CISPRBB };
        public static readonly Detector[] MILDefaultDet = { Detector.Average, Detector.PeakPlus, Detector.RMSAvg };
        private IEnumParameter m_emcStd;
        private IEnumParameter m_presetEmcStd;
        private IBooleanParameter m_rbwMode;
        private IEnumParameterArray<Detector> m_meterDetector;
        private IBooleanParameterArray m_meterState;

        public EMCStdDepInfo(IDataDictionary data)
            : this(data, m_superiors)
        {
        }

        /// <summary>
        /// Lets a derived class supply its own superiors while keeping the same parameter lookups.
        /// </summary>
        public EMCStdDepInfo(IDataDictionary data, Type[] m_superiors)
            : base(data.SafeGet<IEnumParameter>(Names.EmcStandard), data, m_superiors)
        {
            ConnectDataTouchedEvent();
            _data = data;
            m_emcStd = _data.SafeGet<IEnumParameter>(Names.EmcStandard);
            m_presetEmcStd = _data.SafeGet<IEnumParameter>(Names.EmcStandardPresetTo);
            m_rbwMode = _data.SafeGet<IBooleanParameter>("RbwMode");
            m_meterDetector = _data.SafeGet<IEnumParameterArray<Detector>>(Names.BargraphDetector);
            m_meterState = _data.SafeGet<IBooleanParameterArray>(Names.BargraphState);
        }

        public override void FirstChange()
        {
            CommonEmcStdChanges();
            SetDefaultDetector();
        }

        public override void Adjust()
        {
            // Only AutoCoupling passes act, and the other resolve types leave the standard
            // untouched.
            if (ResolveType == DependencyResolveType.AutoCoupling)
            {
                _externalObj.Value = m_presetEmcStd.Value;
                CommonEmcStdChanges();
            }
        }

        /// <summary>
        /// First enables all detector choices, then loads defaults only on a transition into
        /// Cispr_Rms or Mil_Std_4591, comparing PreviousValue with Value. Example: going from Off
        /// to Cispr_Rms sets meters 0, 1 and 2 to Average, CISPR and CISPRBB. Staying on the same
        /// standard, or switching to any other standard, leaves the detectors unchanged.
        /// </summary>
        public void SetDefaultDetector()
        {
            bool[] tmpStates = new bool[3];
            DetectorCoupling.ModifyEnableState(m_meterDetector, true, "");

            for (int i = 0; i < m_meterDetector.Size; i++)
            {
                // Each meter's on/off state is saved before its detector is assigned and written
                // back afterward, so the meter keeps the state it had.
                tmpStates[i] = m_meterState[i].Value;

                if ((EmcStandard)m_emcStd.PreviousValue != EmcStandard.Cispr_Rms && (EmcStandard)m_emcStd.Value == EmcStandard.Cispr_Rms)
                    m_meterDetector[i].Value = CISPRDefaultDet[i];

                else if ((EmcStandard)m_emcStd.PreviousValue != EmcStandard.Mil_Std_4591 && (EmcStandard)m_emcStd.Value == EmcStandard.Mil_Std_4591)
                    m_meterDetector[i].Value = MILDefaultDet[i];

                m_meterState[i].Value = tmpStates[i];
            }

            DetectorCoupling.CoupleMeterDetector(_data);
        }

        /// <summary>
        /// Couples RbwMode with "Rbw ZspanMode". When the standard is Off, RbwMode's value is
        /// copied back to Rbw ZspanMode and RbwMode is disabled. When a standard is on, RbwMode is
        /// re-enabled and takes Rbw ZspanMode's value.
        /// </summary>
        public virtual void CommonEmcStdChanges()
        {
            EmcStandard emcStd = (EmcStandard)_externalObj.Value;

            IBooleanParameter rbwMode = _data.SafeGet<IBooleanParameter>("Rbw ZspanMode");

            if (emcStd != EmcStandard.Off)
            {
                // The copy happens only when the resolver reports an instigator; without one,
                // RbwMode is left unchanged.
                if (_dependencyResolver.Instigator != null)
                {
                    m_rbwMode.Enabled = true;
                    m_rbwMode.Value = rbwMode.Value;
                }
            }
            else
            {
                rbwMode.Value = m_rbwMode.Value;
                m_rbwMode.Enabled = false;
            }
        }
    }

	/// <summary>
	/// Owns the preset-to parameter but writes the EMC standard. Every Adjust, run after
	/// PonRecallEventDepInfo, copies preset-to into the standard.
	/// </summary>
	public class EmcStandardPresetToDepInfo : DataObjDepInfo
	{
		private static Type[] m_sups = { typeof(PonRecallEventDepInfo) };
		private IEnumParameter m_emcStd;
		private IEnumParameter m_emcStdPresetTo;

		public EmcStandardPresetToDepInfo(IDataDictionary info) :
			base(info[Names.EmcStandardPresetTo], info, m_sups)
		{
			_data = info;
			m_emcStd = _data.SafeGet<IEnumParameter>(Names.EmcStandard);
			m_emcStdPresetTo = _data.SafeGet<IEnumParameter>(Names.EmcStandardPresetTo);
		}


		#region DataRelationship method overrides
		public override void Adjust()
		{
			m_emcStd.Value = m_emcStdPresetTo.Value;
		}
		#endregion
	}
    /// <summary>
    /// Reacts per element of the bargraph state array. It re-enables detector choices and recouples
    /// the meter detectors, and it also couples measure detectors when
    /// "CoupleMeasureToMetersDetectors" is set.
    /// </summary>
    public class MeterStateDepInfo : ParameterArrayDepInfo
    {
        private IMeasurement _meas;
        private IEnumParameterArray<Detector> _meterDetector;
        private IBooleanParameterArray _bargraphStateArray;
		private IBooleanParameter _coupleMeasToMeterDet;

        public MeterStateDepInfo(IMeasurement meas)
            : base(meas.DataDictionary.SafeGet<IBooleanParameterArray>(Names.BargraphState), meas.DataDictionary, null)
        {
			_meas = meas;
            _meterDetector = _data.SafeGet<IEnumParameterArray<Detector>>(Names.BargraphDetector);
            _coupleMeasToMeterDet = _data.SafeGet<IBooleanParameter>("CoupleMeasureToMetersDetectors");
            _bargraphStateArray = _data.SafeGet<IBooleanParameterArray>(Names.BargraphState);
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
			// Edits made while the measurement is inactive are ignored.
			if (!_meas.IsActive)
				return;
			DetectorCoupling.ModifyEnableState(_meterDetector, true, "");
            DetectorCoupling.CoupleMeterDetector(_data);
            // Only the per-element path couples the EMC standard and moves measure detectors for
            // the changed index. Adjust performs just the general recoupling.
            DetectorCoupling.CoupleEmcStandard(_data, _meterDetector, indexThatChanged);

            if (_coupleMeasToMeterDet.Value)
            {
                DetectorCoupling.ChangeMeasureToMetersDetectors(_data, indexThatChanged);
                DetectorCoupling.CoupleMeasureDetector(_data);
            }
        }
        public override void Adjust()
        {
            DetectorCoupling.ModifyEnableState(_meterDetector, true, "");
            DetectorCoupling.CoupleMeterDetector(_data);
            if (_coupleMeasToMeterDet.Value)
            {
                DetectorCoupling.CoupleMeasureDetector(_data);
            }
        }
    }

	/// <summary>
	/// Sets the update flags of meters at indices 1 and 2, and never touches index 0. Updates are
	/// on when the demod type is EitherSideband and analog out is Off. Otherwise they are on only
	/// for a measurement named "FSCan" when B40 is available. Example: EitherSideband with analog
	/// out on and a measurement other than FSCan gives false.
	/// </summary>
	public class MeterUpdateDepInfo : ParameterArrayDepInfo
        {
			private static Type[] m_superiors = { typeof(MeterDetectorDepInfo), typeof(AnalogDemodTypeDepInfo), typeof(AnalogOutDepInfo) };
			private IBooleanParameterArray m_bargraphUpdateArray;
			private IBooleanParameterArray m_bargraphStateArray;
			private IEnumParameter m_tuneListen;
			private IEnumParameter m_analogOut;
			private IMeasurement m_meas;
			private bool m_b40Available;

            public MeterUpdateDepInfo(IDataDictionary data, IMeasurement meas)
				: base (data.SafeGet<IBooleanParameterArray>(Names.BargraphUpdate),
				data, m_superiors)
			{
				m_meas = meas;
				// B40 availability is read once, at construction, from the platform database
				// table.
				Hashtable platformDataBaseInfo = _data.SafeGet<Hashtable>("PlatformDatabase");
				m_b40Available = platformDataBaseInfo.SafeGet<bool>("DIFB40MAvailable");
				m_bargraphUpdateArray = data.SafeGet<IBooleanParameterArray>(Names.BargraphUpdate);
				m_bargraphStateArray = data.SafeGet<IBooleanParameterArray>(Names.BargraphState);
				m_analogOut = _data.SafeGet<IEnumParameter>("Analog Out");
				m_tuneListen = _data.SafeGet<IEnumParameter>("DemodType");
            }

            public override void Adjust()
            {
				// Without an active measurement, the update flags keep their current values.
				if (m_meas == null)
					return;
				if (!m_meas.IsActive)
					return;
                if ((DemodType)m_tuneListen.Value != DemodType.EitherSideband || (AnalogOutMode)m_analogOut.Value != AnalogOutMode.Off)
                {
					if (m_meas.Name == "FSCan" && m_b40Available)
						SetMeter2and3Update(true);
					else
					SetMeter2and3Update(false);
                }
                else
                {
					SetMeter2and3Update(true);
                }
            }

			private void SetMeter2and3Update(bool state)
			{
				for (int i = 1; i < 3; i++)
				{
					m_bargraphUpdateArray[i].Value = state;
				}
			}
        }
}
