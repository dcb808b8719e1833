/*
 * Declares dependency-info objects that each bind one named entry of the data dictionary (a scalar
 * parameter or a parameter array) to the dependency framework through a DataObjDepInfo,
 * ParameterArrayDepInfo or DependencyInfo base. Most classes only pick the parameter and give an
 * empty or absent superiors list, so their behaviour comes entirely from the base. The logic lives
 * in a few classes. GeneralAutoSetRfLevelsDepInfo enables or disables the manual gain and
 * attenuation controls from the auto-RF-level settings. The SEM and EVM enable classes reset
 * burst-state arrays on first change. The start/stop burst classes keep the TX power and TX output
 * burst ranges inside the burst count, naming BurstsNumDepInfo (and, for stop, their start class)
 * as superiors.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{

	/// <summary>
	/// Wraps the integer "List Seq Number of Bursts" parameter with an empty superiors list;
	/// FirstChange only defers to the base.
	/// </summary>
	internal class NumberOfBurstDepInfo : DataObjDepInfo
	{
		private Keysight.SA.Data.IIntParameter m_NumberOfBurst;
		/// <summary>
		/// Empty superiors array; being static, one instance is shared by every object of this
		/// class.
		/// </summary>
		static private Type[] sups = { };

		public NumberOfBurstDepInfo(IDataDictionary data)
			: base(data["List Seq Number of Bursts"], data, sups)
		{
			// Reads through _data, which the base sets, so this lookup works only because the base
			// constructor has already run.
			m_NumberOfBurst = _data.SafeGet<Keysight.SA.Data.IIntParameter>("List Seq Number of Bursts");
		}

		public override void FirstChange()
		{
			base.FirstChange();
		}
	}


	/// <summary>
	/// Array-valued wrapper: binds the "List Seq Acq Radio Standard" enum array, cast to the
	/// general IParameterArray the base accepts, with no superiors. The same pattern repeats for
	/// the frequency, power, time, trigger and delay arrays below.
	/// </summary>
	public class AcqRadioStandardArrayDepInfo : ParameterArrayDepInfo
	{
		static private Type[] m_superiors = { };

		public AcqRadioStandardArrayDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IParameterArray)data.SafeGet<Keysight.SA.Data.IEnumParameterArray>("List Seq Acq Radio Standard"), data, m_superiors)
		{ }

		/// <summary>
		/// Empty override, so nothing happens here when the array first changes; the sibling array
		/// classes do the same.
		/// </summary>
		public override void FirstChange()
		{ }
	}

	public class AcqFrequencyArrayDepInfo : ParameterArrayDepInfo
	{
		static private Type[] m_superiors = { };

		public AcqFrequencyArrayDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IParameterArray)data.SafeGet<Keysight.SA.Data.IFrequencyParameterArray>("List Seq Acq Frequency"), data, m_superiors)
		{ }

		public override void FirstChange()
		{ }
	}

	public class AcqPeakPowerArrayDepInfo : ParameterArrayDepInfo
	{
		static private Type[] m_superiors = { };

		public AcqPeakPowerArrayDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IParameterArray)data.SafeGet<Keysight.SA.Data.IAmplitudeParameterArray>("List Seq Peak Power"), data, m_superiors)
		{ }

		public override void FirstChange()
		{ }
	}


	public class AcqExpectedPowerArrayDepInfo : ParameterArrayDepInfo
	{
		static private Type[] m_superiors = { };

		public AcqExpectedPowerArrayDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IParameterArray)data.SafeGet<Keysight.SA.Data.IAmplitudeParameterArray>("List Seq Expected Power"), data, m_superiors)
		{ }

		public override void FirstChange()
		{ }
	}

	public class AcqTransitionTimeArrayDepInfo : ParameterArrayDepInfo
	{
		static private Type[] m_superiors = { };

		public AcqTransitionTimeArrayDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IParameterArray)data.SafeGet<Keysight.SA.Data.ITimeParameterArray>("List Seq Acq Transition Time"), data, m_superiors)
		{ }

		public override void FirstChange()
		{ }
	}

	public class AcqPrefixTimeArrayDepInfo : ParameterArrayDepInfo
	{
		static private Type[] m_superiors = { };

		public AcqPrefixTimeArrayDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IParameterArray)data.SafeGet<Keysight.SA.Data.ITimeParameterArray>("List Seq Acq Prefix Time"), data, m_superiors)
		{ }

		public override void FirstChange()
		{ }
	}

	public class AcqDurationArrayDepInfo : ParameterArrayDepInfo
	{
		static private Type[] m_superiors = { };

		public AcqDurationArrayDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IParameterArray)data.SafeGet<Keysight.SA.Data.ITimeParameterArray>("List Seq Acq Duration"), data, m_superiors)
		{ }

		public override void FirstChange()
		{ }
	}

	public class AcqInputTriggerArrayDepInfo : ParameterArrayDepInfo
	{
		static private Type[] m_superiors = { };

		public AcqInputTriggerArrayDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IParameterArray)data.SafeGet<Keysight.SA.Data.IEnumParameterArray>("List Seq Acq Input Trigger"), data, m_superiors)
		{ }

		public override void FirstChange()
		{ }
	}

	public class AcqTriggerLevelArrayDepInfo : ParameterArrayDepInfo
	{
		static private Type[] m_superiors = {  };

		/// <summary>
		/// The lookup uses an amplitude array type, and the result is cast to IParameterArray like
		/// the other arrays.
		/// </summary>
		public AcqTriggerLevelArrayDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IParameterArray)data.SafeGet<Keysight.SA.Data.IAmplitudeParameterArray>("List Seq Acq Trigger Level"), data, m_superiors)
		{ }

		public override void FirstChange()
		{ }
	}

	public class AcqTriggerDelayArrayDepInfo : ParameterArrayDepInfo
	{
		static private Type[] m_superiors = { };

		public AcqTriggerDelayArrayDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IParameterArray)data.SafeGet<Keysight.SA.Data.ITimeParameterArray>("List Seq Acq Trigger Delay"), data, m_superiors)
		{ }

		public override void FirstChange()
		{ }
	}

	/// <summary>
	/// Scalar wrappers from here on pass only the parameter and the dictionary, with no superiors
	/// argument.
	/// </summary>
	internal class SeqMechAttenDepInfo : DataObjDepInfo
	{
		public SeqMechAttenDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IRelativeAmplitudeParameter)data.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("List Seq Mech Atten"), data)
		{ }
	}

	internal class AutoSetRfLevelsDepInfo : DataObjDepInfo
	{
		public AutoSetRfLevelsDepInfo(IDataDictionary data)
			: base(((Keysight.SA.Data.IParameter)data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Auto Set RF Levels")), data)
		{
		}
	}

	internal class AutoSetRfLevelRulesDepInfo : DataObjDepInfo
	{
		public AutoSetRfLevelRulesDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("Auto Set Rf Level Rules"), data)
		{
		}
	}

	/// <summary>
	/// Has no wrapped parameter of its own. It lists the auto-RF-level switch and its rules as
	/// superiors and, on Adjust, decides which manual level controls the user may edit.
	/// </summary>
	internal class GeneralAutoSetRfLevelsDepInfo : DependencyInfo
	{
		private Keysight.SA.Data.IBooleanParameter m_AutoSetRfLevel;
		private Keysight.SA.Data.IEnumParameter m_AutoSetRfLevelRules;
		private Keysight.SA.Data.IEnumParameterArray m_AcqInstGain;
		private Keysight.SA.Data.IEnumParameter m_IFGain;
		private Keysight.SA.Data.IRelativeAmplitudeParameter m_MechAtten;
		/// <summary>
		/// Both superior types are the wrappers of the two parameters whose values Adjust reads.
		/// </summary>
		static private Type[] sups = { typeof(AutoSetRfLevelsDepInfo), typeof(AutoSetRfLevelRulesDepInfo) };

		public GeneralAutoSetRfLevelsDepInfo(IDataDictionary data) : base(sups)
		{
			// All five parameters are fetched once here and reused by every later Adjust call.
			m_AutoSetRfLevel = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Auto Set RF Levels");
			m_AutoSetRfLevelRules = data.SafeGet<Keysight.SA.Data.IEnumParameter>("Auto Set Rf Level Rules");
			m_AcqInstGain = data.SafeGet<Keysight.SA.Data.IEnumParameterArray>("List Seq Acq Inst Gain Enum");
			m_IFGain = data.SafeGet<Keysight.SA.Data.IEnumParameter>("List Seq IF Gain");
			m_MechAtten = data.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("List Seq Mech Atten");
		}

		public override void Adjust()
		{
			// The base adjustment runs before the Enabled flags are set.
			base.Adjust();

			// With auto levels on, instrument gain and IF gain are always locked, whatever the
			// rules value.
			if (m_AutoSetRfLevel.Value)
			{
				m_AcqInstGain.Enabled = false;
				m_IFGain.Enabled = false;

				// Mechanical attenuation is locked only under the Auto rule. Example: auto on with
				// rules Auto disables all three controls; auto on with any other rule leaves only
				// mech atten enabled.
				if (((ListSequencerAutoRfLevelRules)m_AutoSetRfLevelRules.Value) == ListSequencerAutoRfLevelRules.Auto)
				{
					m_MechAtten.Enabled = false;
				}
				else
				{
					m_MechAtten.Enabled = true;
				}
			}
			else
			{
				// Turning auto off re-enables all three controls regardless of the rules value.
				m_AcqInstGain.Enabled = true;
				m_IFGain.Enabled = true;
				m_MechAtten.Enabled = true;
			}
		}
	}

	internal class MinSnrMarginDepInfo : DataObjDepInfo
	{
		public MinSnrMarginDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IRelativeAmplitudeParameter)data.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("Min SNR Margin"), data)
		{ }
	}

	internal class PeakPowerMarginDepInfo : DataObjDepInfo
	{
		public PeakPowerMarginDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IRelativeAmplitudeParameter)data.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("Peak Power Margin"), data)
		{ }
	}

	internal class MaxMixerLevelDepInfo : DataObjDepInfo
	{
		public MaxMixerLevelDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IAmplitudeParameter)data.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("Maximum Mixer Level"), data)
		{ }
	}

	internal class TriggerTimeoutDepInfo : DataObjDepInfo
	{
		public TriggerTimeoutDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.ITimeParameter)data.SafeGet<Keysight.SA.Data.ITimeParameter>("Trigger Timeout"), data)
		{ }
	}

	internal class TriggerTimeoutStateDepInfo : DataObjDepInfo
	{
		public TriggerTimeoutStateDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IBooleanParameter)data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Trigger Timeout State"), data)
		{ }
	}

	internal class AbortOnLimitFailDepInfo : DataObjDepInfo
	{
		public AbortOnLimitFailDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IBooleanParameter)data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Abort On Limit Fail"), data)
		{ }
	}

	internal class AbortOnErrorDepInfo : DataObjDepInfo
	{
		public AbortOnErrorDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IBooleanParameter)data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Abort On Error"), data)
		{ }
	}

	internal class RfBurstTrigSlopeDepInfo : DataObjDepInfo
	{
		public RfBurstTrigSlopeDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IEnumParameter)data.SafeGet<Keysight.SA.Data.IEnumParameter>("List Seq RF Burst Trig Slope"), data)
		{ }
	}

	internal class VideoTrigSlopeDepInfo : DataObjDepInfo
	{
		public VideoTrigSlopeDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IEnumParameter)data.SafeGet<Keysight.SA.Data.IEnumParameter>("List Seq Video Trig Slope"), data)
		{ }
	}

	internal class Ext1TrigLevelDepInfo : DataObjDepInfo
	{
		public Ext1TrigLevelDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IAmplitudeParameter)data.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("List Seq Ext1 Trig Level"), data)
		{ }
	}

	internal class Ext1TrigSlopeDepInfo : DataObjDepInfo
	{
		public Ext1TrigSlopeDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IEnumParameter)data.SafeGet<Keysight.SA.Data.IEnumParameter>("List Seq Ext1 Trig Slope"), data)
		{ }
	}

	internal class Ext2TrigLevelDepInfo : DataObjDepInfo
	{
		public Ext2TrigLevelDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IAmplitudeParameter)data.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("List Seq Ext2 Trig Level"), data)
		{ }
	}

	internal class Ext2TrigSlopeDepInfo : DataObjDepInfo
	{
		public Ext2TrigSlopeDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IEnumParameter)data.SafeGet<Keysight.SA.Data.IEnumParameter>("List Seq Ext2 Trig Slope"), data)
		{ }
	}

	internal class TrigGlitchMaskTypeDepInfo : DataObjDepInfo
	{
		public TrigGlitchMaskTypeDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IEnumParameter)data.SafeGet<Keysight.SA.Data.IEnumParameter>("List Seq Trig Mask Type"), data)
		{ }
	}

	internal class TrigGlitchMaskTimeDepInfo : DataObjDepInfo
	{
		public TrigGlitchMaskTimeDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.ITimeParameter)data.SafeGet<Keysight.SA.Data.ITimeParameter>("List Seq Trig Mask Time"), data)
		{ }
	}

	internal class IfGainDepInfo : DataObjDepInfo
	{
		public IfGainDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IEnumParameter)data.SafeGet<Keysight.SA.Data.IEnumParameter>("List Seq IF Gain"), data)
		{ }
	}

	internal class InitPreparingStateDepInfo : DataObjDepInfo
	{
		public InitPreparingStateDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IBooleanParameter)data.SafeGet<Keysight.SA.Data.IBooleanParameter>("List Seq Init Preparing State"), data)
		{ }
	}

	internal class SimulationStateDepInfo : DataObjDepInfo
	{
		public SimulationStateDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IEnumParameter)data.SafeGet<Keysight.SA.Data.IEnumParameter>("Simulation State"), data)
		{ }
	}

	internal class SimulationFileTypeDepInfo : DataObjDepInfo
	{
		public SimulationFileTypeDepInfo(IDataDictionary data)
			: base((Keysight.SA.Data.IEnumParameter)data.SafeGet<Keysight.SA.Data.IEnumParameter>("Simulation File Type"), data)
		{
		}
	}

	/// <summary>
	/// Wraps the "TXP Enable" boolean with an empty superiors list; FirstChange only calls the
	/// base.
	/// </summary>
	internal class TxPowerEnableDepInfo : DataObjDepInfo
	{
		private Keysight.SA.Data.IBooleanParameter m_TxPowerEnable;
		static private Type[] sups = { };

		public TxPowerEnableDepInfo(IDataDictionary data)
			: base(data["TXP Enable"], data, sups)
		{
			m_TxPowerEnable = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>("TXP Enable");
		}

		public override void FirstChange()
		{
			base.FirstChange();
		}
	}

	/// <summary>
	/// Wraps "SEM Enable". On first change it also clears the TX output burst states.
	/// </summary>
	internal class SEMEnableDepInfo : DataObjDepInfo
	{
		private Keysight.SA.Data.IBooleanParameter m_SEMEnable;
		static private Type[] sups = { };

		public SEMEnableDepInfo(IDataDictionary data)
			: base(data["SEM Enable"], data, sups)
		{
			m_SEMEnable = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>("SEM Enable");
		}

		public override void FirstChange()
		{
			// The base runs first; the burst-state reset follows it.
			base.FirstChange();

			// The array is fetched on each call rather than cached. The loop writes false to
			// indices 0 through 44.
			Keysight.SA.Data.IBooleanParameterArray bpa = _data.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("TXOutputBurstStateArray");
			for (int i = 0; i < 45; i++)
			{
				bpa[i].Value = false;
			}
		}
	}

	/// <summary>
	/// Same shape as the SEM class, for "EVM Enable" and "EVMBurstStateArray".
	/// </summary>
	internal class EVMEnableDepInfo : DataObjDepInfo
	{
		private Keysight.SA.Data.IBooleanParameter m_EVMEnable;
		static private Type[] sups = { };

		public EVMEnableDepInfo(IDataDictionary data)
			: base(data["EVM Enable"], data, sups)
		{
			m_EVMEnable = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>("EVM Enable");
		}

		public override void FirstChange()
		{
			base.FirstChange();

			Keysight.SA.Data.IBooleanParameterArray bpa = _data.SafeGet<Keysight.SA.Data.IBooleanParameterArray>("EVMBurstStateArray");
			for (int i = 0; i < 45; i++)
			{
				bpa[i].Value = false;
			}
		}
	}

	/// <summary>
	/// Wraps "Meas Interval", which this class fetches as an integer array, not a scalar.
	/// </summary>
	internal class MeasIntervalDepInfo : DataObjDepInfo
	{
		private Keysight.SA.Data.IIntParameterArray m_measInterval;

		static private Type[] sups = { };

		public MeasIntervalDepInfo(IDataDictionary data)
			: base(data["Meas Interval"], data, sups)
		{
			m_measInterval = _data.SafeGet<Keysight.SA.Data.IIntParameterArray>("Meas Interval");
		}

		public override void FirstChange()
		{
			base.FirstChange();
		}
	}

	/// <summary>
	/// Wraps "List Seq Number of Bursts" with no superiors and a FirstChange that does nothing. The
	/// burst-range classes below name this type as their superior.
	/// </summary>
	public class BurstsNumDepInfo : DataObjDepInfo
	{
		public BurstsNumDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IIntParameter>("List Seq Number of Bursts"), data)
		{
		}

		public override void FirstChange()
		{
		}
	}

	/// <summary>
	/// Keeps "TxPowerStartBurst" at or below the burst count, both on first change and on later
	/// adjustments.
	/// </summary>
	public class TxPowerStartBurstDepInfo : DataObjDepInfo
	{
		static private Type[] m_superiors = { typeof(BurstsNumDepInfo) };

		public TxPowerStartBurstDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IIntParameter>("TxPowerStartBurst"), data, m_superiors)
		{
		}

		public override void FirstChange()
		{
			// The burst count is looked up by key on every call. _externalObj is cast to the
			// start-burst parameter being bounded.
			Keysight.SA.Data.IIntParameter listBurstCount = (Keysight.SA.Data.IIntParameter)_data.SafeGet("List Seq Number of Bursts");
			Keysight.SA.Data.IIntParameter startBurstCount = (Keysight.SA.Data.IIntParameter)_externalObj;

			// Only the upper bound is enforced. Example: with 10 bursts, a start of 12 becomes 10
			// and a start of 4 stays 4.
			if (startBurstCount.Value > listBurstCount.Value)
			{
				startBurstCount.Value = listBurstCount.Value;
			}
		}

		public override void Adjust()
		{
			// Returns without clamping when the resolver reports no instigator; otherwise it
			// repeats the FirstChange clamp.
			if (_dependencyResolver.Instigator == null)
			{
				return;
			}

			Keysight.SA.Data.IIntParameter listBurstCount = (Keysight.SA.Data.IIntParameter)_data.SafeGet("List Seq Number of Bursts");
			Keysight.SA.Data.IIntParameter startBurstCount = (Keysight.SA.Data.IIntParameter)_externalObj;

			if (startBurstCount.Value > listBurstCount.Value)
			{
				startBurstCount.Value = listBurstCount.Value;
			}
		}
	}

	/// <summary>
	/// Keeps "TxPowerStopBurst" between the TX power start burst and the burst count, listing both
	/// of their wrappers as superiors.
	/// </summary>
	public class TxPowerStopBurstDepInfo : DataObjDepInfo
	{
		static private Type[] m_superiors = { typeof(BurstsNumDepInfo), typeof(TxPowerStartBurstDepInfo) };

		public TxPowerStopBurstDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IIntParameter>("TxPowerStopBurst"), data, m_superiors)
		{
		}

		public override void FirstChange()
		{
			// Both bounds are read fresh by key; _externalObj is taken as the stop-burst
			// parameter.
			Keysight.SA.Data.IIntParameter listBurstCount = (Keysight.SA.Data.IIntParameter)_data.SafeGet("List Seq Number of Bursts");
			Keysight.SA.Data.IIntParameter txpowerStartBurstCount = (Keysight.SA.Data.IIntParameter)_data.SafeGet("TxPowerStartBurst");
			Keysight.SA.Data.IIntParameter txpowerStopBurstCount = (Keysight.SA.Data.IIntParameter)_externalObj;

			// The checks are exclusive: a stop above the burst count is cut to the count and is
			// not then compared with the start. Example: 8 bursts, start 3: stop 9 becomes 8, stop
			// 2 becomes 3, stop 5 stays 5.
			if (txpowerStopBurstCount.Value > listBurstCount.Value)
			{
				txpowerStopBurstCount.Value = listBurstCount.Value;
			}
			else if (txpowerStopBurstCount.Value < txpowerStartBurstCount.Value)
			{
				txpowerStopBurstCount.Value = txpowerStartBurstCount.Value;
			}
		}


		/// <summary>
		/// Applies the same two bounds as FirstChange, but only when an instigator is present.
		/// </summary>
		public override void Adjust()
		{
			if (_dependencyResolver.Instigator == null)
			{
				return;
			}

			Keysight.SA.Data.IIntParameter listBurstCount = (Keysight.SA.Data.IIntParameter)_data.SafeGet("List Seq Number of Bursts");
			Keysight.SA.Data.IIntParameter txpowerStartBurstCount = (Keysight.SA.Data.IIntParameter)_data.SafeGet("TxPowerStartBurst");
			Keysight.SA.Data.IIntParameter txpowerStopBurstCount = (Keysight.SA.Data.IIntParameter)_externalObj;

			if (txpowerStopBurstCount.Value > listBurstCount.Value)
			{
				txpowerStopBurstCount.Value = listBurstCount.Value;
			}
			else if (txpowerStopBurstCount.Value < txpowerStartBurstCount.Value)
			{
				txpowerStopBurstCount.Value = txpowerStartBurstCount.Value;
			}
		}
	}

	/// <summary>
	/// Same upper clamp as TxPowerStartBurstDepInfo, applied to "TXOutputStartBurst".
	/// </summary>
	public class TOSpecStartBurstDepInfo : DataObjDepInfo
	{
		static private Type[] m_superiors = { typeof(BurstsNumDepInfo) };

		public TOSpecStartBurstDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IIntParameter>("TXOutputStartBurst"), data, m_superiors)
		{
		}

		public override void FirstChange()
		{
			Keysight.SA.Data.IIntParameter listNBurst = (Keysight.SA.Data.IIntParameter)_data.SafeGet("List Seq Number of Bursts");

			Keysight.SA.Data.IIntParameter startBurstCount = (Keysight.SA.Data.IIntParameter)_externalObj;

			if (startBurstCount.Value > listNBurst.Value)
			{
				startBurstCount.Value = listNBurst.Value;

			}

		}

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator == null)
			{
				return;
			}

			Keysight.SA.Data.IIntParameter listNBurst = (Keysight.SA.Data.IIntParameter)_data.SafeGet("List Seq Number of Bursts");

			Keysight.SA.Data.IIntParameter startBurstCount = (Keysight.SA.Data.IIntParameter)_externalObj;

			// Example: with 6 bursts, a start of 9 becomes 6.
			if (startBurstCount.Value > listNBurst.Value)
			{
				startBurstCount.Value = listNBurst.Value;
			}
		}
	}

	/// <summary>
	/// Applies the same bounds as the TX power stop class to "TXOutputStopBurst", against
	/// "TXOutputStartBurst" and the burst count.
	/// </summary>
	public class TOSpecStopBurstDepInfo : DataObjDepInfo
	{
		static private Type[] m_superiors = { typeof(BurstsNumDepInfo), typeof(TOSpecStartBurstDepInfo) };

		public TOSpecStopBurstDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IIntParameter>("TXOutputStopBurst"), data, m_superiors)
		{
		}

		public override void FirstChange()
		{
			Keysight.SA.Data.IIntParameter listNBurst = (Keysight.SA.Data.IIntParameter)_data.SafeGet("List Seq Number of Bursts");
			Keysight.SA.Data.IIntParameter startBurstCount = (Keysight.SA.Data.IIntParameter)_data.SafeGet("TXOutputStartBurst");
			Keysight.SA.Data.IIntParameter stopBurstCount = (Keysight.SA.Data.IIntParameter)_externalObj;

			// Example: 6 bursts, start 2: stop 7 becomes 6, stop 1 becomes 2. A value already cut
			// to 6 is not checked against the start.
			if (stopBurstCount.Value > listNBurst.Value)
			{
				stopBurstCount.Value = listNBurst.Value;
			}
			else if (stopBurstCount.Value < startBurstCount.Value)
			{
				stopBurstCount.Value = startBurstCount.Value;
			}

		}

		public override void Adjust()
		{
			// With no instigator, Adjust leaves the stop value untouched.
			if (_dependencyResolver.Instigator == null)
			{
				return;
			}

			Keysight.SA.Data.IIntParameter listNBurst = (Keysight.SA.Data.IIntParameter)_data.SafeGet("List Seq Number of Bursts");
			Keysight.SA.Data.IIntParameter startBurstCount = (Keysight.SA.Data.IIntParameter)_data.SafeGet("TXOutputStartBurst");
			Keysight.SA.Data.IIntParameter stopBurstCount = (Keysight.SA.Data.IIntParameter)_externalObj;

			if (stopBurstCount.Value > listNBurst.Value)
			{
				stopBurstCount.Value = listNBurst.Value;
			}
			else if (stopBurstCount.Value < startBurstCount.Value)
			{
				stopBurstCount.Value = startBurstCount.Value;
			}
		}
	}

	/// <summary>
	/// Generic array wrapper that takes the dictionary key and a dep-info name from the caller. It
	/// passes null for the base constructor's string-array argument.
	/// </summary>
	public class ParameterArraySupDepInfo : ParameterArrayDepInfo
	{
		public ParameterArraySupDepInfo(IDataDictionary data, string keyName, string depInfoName)
			: base(data, keyName, (string[])null, depInfoName)
		{
		}
	}
}
