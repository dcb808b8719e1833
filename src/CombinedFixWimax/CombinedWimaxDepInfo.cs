/*
 * Keeps the burst ranges and mode flags of the combined WiMAX measurement consistent, using
 * dependency-info objects that each wrap one parameter fetched from an IDataDictionary by string
 * key. Three families (TxPower, TxOutput, Mod) follow the same chain. BurstCount is a superior of
 * each start burst, and count and start are superiors of each stop burst. Start and stop then fill
 * a boolean state array over MAX_NUM_OF_BURSTS entries. FirstChange clamps without any condition,
 * while each Adjust returns at once when the resolver has no instigator. Separate classes turn the
 * preset-profile enum into a value in hertz and mirror two enable flags into mode flags.
 */
namespace BriroDor.Measurements.CombinedFixWimax
{
	using System;

	using global::Common.DR;

	using BriroDor.Measurements.CombinedFixWimax;
	using BriroDor.Vsa;

    using BriroDor.InstInterfaces;

    using Keysight.SA.Data;


	/// <summary>
	/// Watches the per-burst attenuation array element by element and raises small positive values
	/// to a floor of 20.
	/// </summary>
	public class BurstAttenDepInfo : ParameterArrayDepInfo
	{

		/// <summary>
		/// Passes only the array to the base, with no data dictionary or superiors, unlike most
		/// classes below.
		/// </summary>
		public BurstAttenDepInfo(IDataDictionary data) :
			base((IParameterArray)data.SafeGet<IRelativeAmplitudeParameterArray>("BurstAttenuationArray")) { }


		public override void ElementFirstChanged(int indexThatChanged)
		{
			// Only indices from 0 through MAX_NUM_OF_BURSTS inclusive reach the check below; any
			// other index returns with nothing changed.
			if (indexThatChanged < 0 || indexThatChanged > Constants.MAX_NUM_OF_BURSTS)
				return;

			IRelativeAmplitudeParameterArray burstDepArray = (IRelativeAmplitudeParameterArray)ExternalObj;
			// Values strictly between 0 and 20 become 20, so 5 turns into 20, while 0, negatives
			// and anything of 20 or more stay as they are.
			if (burstDepArray[indexThatChanged].Value > 0 && burstDepArray[indexThatChanged].Value < 20.0)
				burstDepArray[indexThatChanged].Value = 20;
		}
	}


	/// <summary>
	/// Wraps BurstCount and adds no behaviour of its own; every start and stop burst class below
	/// names it as a superior.
	/// </summary>
	public class NumberOfBurstsDepInfo : DataObjDepInfo
	{
		public NumberOfBurstsDepInfo(IDataDictionary data) :
			base((Keysight.SA.Data.IParameter)data.SafeGet<IIntParameter>("BurstCount"), data) { }
	}

	public class TxPowerStartBurstDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// new hides the base field of the same name; this static list is what the constructor
		/// passes, so the start burst depends on the burst count.
		/// </summary>
		new static Type[] m_superiors = { typeof(NumberOfBurstsDepInfo) };

		public TxPowerStartBurstDepInfo(IDataDictionary data) :
			base((Keysight.SA.Data.IParameter)data.SafeGet<IIntParameter>("TxPowerStartBurst"), data, m_superiors) { }

		/// <summary>
		/// Clamps the start burst to at most BurstCount, with no instigator check: count 4 and
		/// start 6 give 4. There is no lower bound, so zero or negative starts pass through.
		/// </summary>
		public override void FirstChange()
		{
			IIntParameter totalBursts = (IIntParameter)_data.SafeGet("BurstCount");
			IIntParameter startBursts = (IIntParameter)ExternalObj;
			if (startBursts.Value > totalBursts.Value)
				startBursts.Value = totalBursts.Value;
		}

		public override void Adjust()
		{
			// With no instigator on the resolver, Adjust leaves the value alone; otherwise it
			// applies the same clamp as FirstChange.
			if (_dependencyResolver.Instigator == null)
				return;

			IIntParameter totalBursts = (IIntParameter)_data.SafeGet("BurstCount");
			IIntParameter startBursts = (IIntParameter)ExternalObj;
			if (startBursts.Value > totalBursts.Value)
				startBursts.Value = totalBursts.Value;
		}
	}

	public class TxPowerStopBurstDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Lists both count and start because the clamp below reads both of them.
		/// </summary>
		new static Type[] m_superiors = { typeof(NumberOfBurstsDepInfo), typeof(TxPowerStartBurstDepInfo) };

		public TxPowerStopBurstDepInfo(IDataDictionary data) :
			base((Keysight.SA.Data.IParameter)data.SafeGet<IIntParameter>("TxPowerStopBurst"), data, m_superiors) { }

		/// <summary>
		/// Clamps stop into the range start..count, with count taking precedence: for count 10 and
		/// start 3, a stop of 12 becomes 10 and a stop of 1 becomes 3. Because of else-if, a value
		/// lowered to count is not checked again against start.
		/// </summary>
		public override void FirstChange()
		{
			IIntParameter totalBursts = (IIntParameter)_data.SafeGet("BurstCount");
			IIntParameter startBursts = (IIntParameter)_data.SafeGet("TxPowerStartBurst");
			IIntParameter stopBursts = (IIntParameter)ExternalObj;
			if (stopBursts.Value > totalBursts.Value)
				stopBursts.Value = totalBursts.Value;
			else if (stopBursts.Value < startBursts.Value)
				stopBursts.Value = startBursts.Value;
		}

		public override void Adjust()
		{
			// Same clamp as FirstChange, applied only when the resolver has an instigator.
			if (_dependencyResolver.Instigator == null)
				return;

			IIntParameter totalBursts = (IIntParameter)_data.SafeGet("BurstCount");
			IIntParameter startBursts = (IIntParameter)_data.SafeGet("TxPowerStartBurst");
			IIntParameter stopBursts = (IIntParameter)ExternalObj;
			if (stopBursts.Value > totalBursts.Value)
				stopBursts.Value = totalBursts.Value;
			else if (stopBursts.Value < startBursts.Value)
				stopBursts.Value = startBursts.Value;
		}
	}

	/// <summary>
	/// Derives the on or off state of each TxPower burst from the clamped start and stop burst
	/// values.
	/// </summary>
	public class TxPowerBurstStateDepInfo : ParameterArrayDepInfo
	{
		new static Type[] m_superiors = { typeof(TxPowerStartBurstDepInfo), typeof(TxPowerStopBurstDepInfo) };

		public TxPowerBurstStateDepInfo(IDataDictionary data) :
			base((IParameterArray)data.SafeGet<IBooleanParameterArray>("TxPowerBurstStateArray"), data, m_superiors) { }

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator == null)
				return;

			IIntParameter startBursts = (IIntParameter)_data.SafeGet("TxPowerStartBurst");
			IIntParameter stopBursts = (IIntParameter)_data.SafeGet("TxPowerStopBurst");
			IBooleanParameterArray burstOutputArray = (IBooleanParameterArray)_data.SafeGet("TxPowerBurstStateArray");

			// Walks all MAX_NUM_OF_BURSTS entries regardless of BurstCount and treats start and
			// stop as 1-based: start 2 and stop 4 set elements 1 to 3 true and all others false.
			// If stop is below start, every entry is false.
			for (int i = 0; i < Constants.MAX_NUM_OF_BURSTS; i++)
			{
				int index = i + 1;
				if (index < startBursts.Value || index > stopBursts.Value)
					burstOutputArray[i].Value = false;
				else
					burstOutputArray[i].Value = true;
			}
		}
	}

	/// <summary>
	/// Same clamp rule as TxPowerStartBurstDepInfo, bound to TxOutputStartBurst.
	/// </summary>
	public class TxOutputStartBurstDepInfo : DataObjDepInfo
	{
		new static Type[] m_superiors = { typeof(NumberOfBurstsDepInfo) };

		public TxOutputStartBurstDepInfo(IDataDictionary data) :
			base((Keysight.SA.Data.IParameter)data.SafeGet<IIntParameter>("TxOutputStartBurst"), data, m_superiors) { }

		public override void FirstChange()
		{
			IIntParameter totalBursts = (IIntParameter)_data.SafeGet("BurstCount");
			IIntParameter startBursts = (IIntParameter)ExternalObj;
			if (startBursts.Value > totalBursts.Value)
				startBursts.Value = totalBursts.Value;
		}

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator == null)
				return;

			IIntParameter totalBursts = (IIntParameter)_data.SafeGet("BurstCount");
			IIntParameter startBursts = (IIntParameter)ExternalObj;
			if (startBursts.Value > totalBursts.Value)
				startBursts.Value = totalBursts.Value;
		}
	}

	public class TxOutputStopBurstDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// The start burst is a superior so that this stop is ordered after
		/// TxOutputStartBurstDepInfo.
		/// </summary>
		new static Type[] m_superiors = { typeof(NumberOfBurstsDepInfo), typeof(TxOutputStartBurstDepInfo) };

		public TxOutputStopBurstDepInfo(IDataDictionary data) :
			base((Keysight.SA.Data.IParameter)data.SafeGet<IIntParameter>("TxOutputStopBurst"), data, m_superiors) { }

		public override void FirstChange()
		{
			// Reads the TxOutput start, so only this family's start limits this stop; the TxPower
			// and Mod ranges are clamped independently.
			IIntParameter totalBursts = (IIntParameter)_data.SafeGet("BurstCount");
			IIntParameter startBursts = (IIntParameter)_data.SafeGet("TxOutputStartBurst");
			IIntParameter stopBursts = (IIntParameter)ExternalObj;
			if (stopBursts.Value > totalBursts.Value)
				stopBursts.Value = totalBursts.Value;
			else if (stopBursts.Value < startBursts.Value)
				stopBursts.Value = startBursts.Value;
		}

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator == null)
				return;

			IIntParameter totalBursts = (IIntParameter)_data.SafeGet("BurstCount");
			IIntParameter startBursts = (IIntParameter)_data.SafeGet("TxOutputStartBurst");
			IIntParameter stopBursts = (IIntParameter)ExternalObj;
			if (stopBursts.Value > totalBursts.Value)
				stopBursts.Value = totalBursts.Value;
			else if (stopBursts.Value < startBursts.Value)
				stopBursts.Value = startBursts.Value;
		}
	}

	/// <summary>
	/// State array for the TxOutput range, built by the same rule as the TxPower array.
	/// </summary>
	public class TxOutputBurstStateDepInfo : ParameterArrayDepInfo
	{
		new static Type[] m_superiors = { typeof(TxOutputStartBurstDepInfo), typeof(TxOutputStopBurstDepInfo) };

		public TxOutputBurstStateDepInfo(IDataDictionary data) :
			base((IParameterArray)data.SafeGet<IBooleanParameterArray>("TxOutputBurstStateArray"), data, m_superiors) { }

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator == null)
				return;

			IIntParameter startBursts = (IIntParameter)_data.SafeGet("TxOutputStartBurst");
			IIntParameter stopBursts = (IIntParameter)_data.SafeGet("TxOutputStopBurst");
			IBooleanParameterArray burstOutputArray = (IBooleanParameterArray)_data.SafeGet("TxOutputBurstStateArray");

			for (int i = 0; i < Constants.MAX_NUM_OF_BURSTS; i++)
			{
				// Element i holds burst i+1, so start 1 with stop 36 sets every entry true.
				int index = i + 1;
				if (index < startBursts.Value || index > stopBursts.Value)
					burstOutputArray[i].Value = false;
				else
					burstOutputArray[i].Value = true;
			}
		}
	}

	/// <summary>
	/// Mod-family start burst, clamped to BurstCount like the other two start classes.
	/// </summary>
	public class ModStartBurstDepInfo : DataObjDepInfo
	{
		new static Type[] m_superiors = { typeof(NumberOfBurstsDepInfo) };

		public ModStartBurstDepInfo(IDataDictionary data) :
			base((Keysight.SA.Data.IParameter)data.SafeGet<IIntParameter>("ModStartBurst"), data, m_superiors) { }

		public override void FirstChange()
		{
			IIntParameter totalBursts = (IIntParameter)_data.SafeGet("BurstCount");
			IIntParameter startBursts = (IIntParameter)ExternalObj;
			if (startBursts.Value > totalBursts.Value)
				startBursts.Value = totalBursts.Value;
		}

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator == null)
				return;

			IIntParameter totalBursts = (IIntParameter)_data.SafeGet("BurstCount");
			IIntParameter startBursts = (IIntParameter)ExternalObj;
			if (startBursts.Value > totalBursts.Value)
				startBursts.Value = totalBursts.Value;
		}
	}

	public class ModStopBurstDepInfo : DataObjDepInfo
	{
		new static Type[] m_superiors = { typeof(NumberOfBurstsDepInfo), typeof(ModStartBurstDepInfo) };

		public ModStopBurstDepInfo(IDataDictionary data) :
			base((Keysight.SA.Data.IParameter)data.SafeGet<IIntParameter>("ModStopBurst"), data, m_superiors) { }

		public override void FirstChange()
		{
			// Clamps ModStopBurst between ModStartBurst and BurstCount, with the count checked
			// first.
			IIntParameter totalBursts = (IIntParameter)_data.SafeGet("BurstCount");
			IIntParameter startBursts = (IIntParameter)_data.SafeGet("ModStartBurst");
			IIntParameter stopBursts = (IIntParameter)ExternalObj;
			if (stopBursts.Value > totalBursts.Value)
				stopBursts.Value = totalBursts.Value;
			else if (stopBursts.Value < startBursts.Value)
				stopBursts.Value = startBursts.Value;
		}

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator == null)
				return;

			IIntParameter totalBursts = (IIntParameter)_data.SafeGet("BurstCount");
			IIntParameter startBursts = (IIntParameter)_data.SafeGet("ModStartBurst");
			IIntParameter stopBursts = (IIntParameter)ExternalObj;
			if (stopBursts.Value > totalBursts.Value)
				stopBursts.Value = totalBursts.Value;
			else if (stopBursts.Value < startBursts.Value)
				stopBursts.Value = startBursts.Value;
		}
	}

	public class ModBurstStateDepInfo : ParameterArrayDepInfo
	{
		new static Type[] m_superiors = { typeof(ModStartBurstDepInfo), typeof(ModStopBurstDepInfo) };

		public ModBurstStateDepInfo(IDataDictionary data) :
			base((IParameterArray)data.SafeGet<IBooleanParameterArray>("ModBurstStateArray"), data, m_superiors) { }

		/// <summary>
		/// Rebuilds ModBurstStateArray from the Mod start and stop only when an instigator exists;
		/// with no instigator, the array keeps its earlier contents.
		/// </summary>
		public override void Adjust()
		{
			if (_dependencyResolver.Instigator == null)
				return;

			IIntParameter startBursts = (IIntParameter)_data.SafeGet("ModStartBurst");
			IIntParameter stopBursts = (IIntParameter)_data.SafeGet("ModStopBurst");
			IBooleanParameterArray burstModeArray = (IBooleanParameterArray)_data.SafeGet("ModBurstStateArray");

			for (int i = 0; i < Constants.MAX_NUM_OF_BURSTS; i++)
			{
				int index = i + 1;
				if (index < startBursts.Value || index > stopBursts.Value)
					burstModeArray[i].Value = false;
				else
					burstModeArray[i].Value = true;
			}
		}
	}


	/// <summary>
	/// Wraps the preset-profile enum and passes the type of its double counterpart to the base in
	/// place of data and a superiors array.
	/// </summary>
	public class PresetProfileDepInfos : DataObjDepInfo
	{

        private IEnumParameter m_presetProfile;
        private IDoubleParameter m_presetProfileDouble;

		public PresetProfileDepInfos(IDataDictionary data) :
			base(data.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile"), typeof(PresetProfileDoubleDepInfos))
		{
            m_presetProfile = data.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");
            m_presetProfileDouble = data.SafeGet<IDoubleParameter>("CFWiMAX_Mode_PresetProfile_double");
		}
	}

    /// <summary>
    /// Holds the preset profile as a number in hertz, recomputed from the enum.
    /// </summary>
    public class PresetProfileDoubleDepInfos : DataObjDepInfo
    {
        private IEnumParameter m_presetProfile;
        private IDoubleParameter m_presetProfileDouble;

        /// <summary>
        /// The base call names PresetProfileDepInfos, so each of the two classes names the other.
        /// </summary>
        public PresetProfileDoubleDepInfos(IDataDictionary data) :
            base(data.SafeGet<IDoubleParameter>("CFWiMAX_Mode_PresetProfile_double"), typeof(PresetProfileDepInfos))
        {
            m_presetProfile = data.SafeGet<IEnumParameter>("CFWiMAX_Mode_Preset_Profile");
            m_presetProfileDouble = data.SafeGet<IDoubleParameter>("CFWiMAX_Mode_PresetProfile_double");
        }

        public override void Adjust()
        {
            // Unlike the burst classes, this Adjust has no instigator check, so each call rewrites
            // the double from the enum. An enum value with no matching case leaves the double
            // unchanged.
            switch ((Enum_CFWiMAX_Mode_PresetProfile)m_presetProfile.Value)
            {
                case Enum_CFWiMAX_Mode_PresetProfile.MHz125:
                    m_presetProfileDouble.Value = 1.25E+6;
                    break;
                case Enum_CFWiMAX_Mode_PresetProfile.MHz150:
                    m_presetProfileDouble.Value = 1.5E+6;
                    break;
                case Enum_CFWiMAX_Mode_PresetProfile.MHz175:
                    m_presetProfileDouble.Value = 1.75E+6;
                    break;
                // The value written is 2.50E+6, following the same scaling as MHz125 giving
                // 1.25E+6.
                case Enum_CFWiMAX_Mode_PresetProfile.MHz25:
                    m_presetProfileDouble.Value = 2.50E+6;
                    break;
                case Enum_CFWiMAX_Mode_PresetProfile.MHz275:
                    m_presetProfileDouble.Value = 2.75E+6;
                    break;
                case Enum_CFWiMAX_Mode_PresetProfile.MHz3:
                    m_presetProfileDouble.Value = 3.00E+6;
                    break;
                case Enum_CFWiMAX_Mode_PresetProfile.MHz35:
                    m_presetProfileDouble.Value = 3.50E+6;
                    break;
                case Enum_CFWiMAX_Mode_PresetProfile.MHz5:
                    m_presetProfileDouble.Value = 5.00E+6;
                    break;
                case Enum_CFWiMAX_Mode_PresetProfile.MHz55:
                    m_presetProfileDouble.Value = 5.50E+6;
                    break;
                case Enum_CFWiMAX_Mode_PresetProfile.MHz6:
                    m_presetProfileDouble.Value = 6.00E+6;
                    break;
                case Enum_CFWiMAX_Mode_PresetProfile.MHz7:
                    m_presetProfileDouble.Value = 7.00E+6;
                    break;
                // From here on the case names give whole megahertz, so MHz10 writes 1.00E+7 and
                // MHz28 writes 2.80E+7.
                case Enum_CFWiMAX_Mode_PresetProfile.MHz10:
                    m_presetProfileDouble.Value = 1.00E+7;
                    break;
                case Enum_CFWiMAX_Mode_PresetProfile.MHz11:
                    m_presetProfileDouble.Value = 1.10E+7;
                    break;
                case Enum_CFWiMAX_Mode_PresetProfile.MHz12:
                    m_presetProfileDouble.Value = 1.20E+7;
                    break;
                case Enum_CFWiMAX_Mode_PresetProfile.MHz14:
                    m_presetProfileDouble.Value = 1.40E+7;
                    break;
                case Enum_CFWiMAX_Mode_PresetProfile.MHz15:
                    m_presetProfileDouble.Value = 1.50E+7;
                    break;
                case Enum_CFWiMAX_Mode_PresetProfile.MHz20:
                    m_presetProfileDouble.Value = 2.00E+7;
                    break;
                case Enum_CFWiMAX_Mode_PresetProfile.MHz24:
                    m_presetProfileDouble.Value = 2.40E+7;
                    break;
                case Enum_CFWiMAX_Mode_PresetProfile.MHz28:
                    m_presetProfileDouble.Value = 2.80E+7;
                    break;
            }
        }
    }

    /// <summary>
    /// Wraps TXOutputEnable with no superiors; it is the source that ModeTxOutputOnDepInfo copies
    /// from.
    /// </summary>
    public class SemEnableDepInfo : DataObjDepInfo
    {
        public SemEnableDepInfo(IDataDictionary data) :
            base(data.SafeGet<IBooleanParameter>("TXOutputEnable")) { }
    }

    public class ModeTxOutputOnDepInfo : DataObjDepInfo
    {
        new static Type[] m_superiors = { typeof(SemEnableDepInfo) };

        public ModeTxOutputOnDepInfo(IDataDictionary data) :
            base(data.SafeGet<IBooleanParameter>("CFWiMAX_Mode_TxOutputSpecOn"), data, m_superiors) { }

        /// <summary>
        /// When an instigator exists, copies TXOutputEnable into CFWiMAX_Mode_TxOutputSpecOn in one
        /// direction only; changing the mode flag does not write back.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            IBooleanParameter source = (IBooleanParameter)_data.SafeGet("TXOutputEnable");
            IBooleanParameter target = (IBooleanParameter)ExternalObj;
            target.Value = source.Value;
        }
    }

    /// <summary>
    /// Wraps ModAccuracyEnable; it is the superior whose value ModeModAccuracyOnDepInfo copies.
    /// </summary>
    public class EVMEnableDepInfo : DataObjDepInfo
    {
        public EVMEnableDepInfo(IDataDictionary data) :
            base(data.SafeGet<IBooleanParameter>("ModAccuracyEnable")) { }
    }

    public class ModeModAccuracyOnDepInfo : DataObjDepInfo
    {
        new static Type[] m_superiors = { typeof(EVMEnableDepInfo) };

        public ModeModAccuracyOnDepInfo(IDataDictionary data) :
            base(data.SafeGet<IBooleanParameter>("CFWiMAX_Mode_ModAccuracyOn"), data, m_superiors) { }

        /// <summary>
        /// Mirrors ModAccuracyEnable into CFWiMAX_Mode_ModAccuracyOn when the resolver has an
        /// instigator, and does nothing otherwise.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            IBooleanParameter source = (IBooleanParameter)_data.SafeGet("ModAccuracyEnable");
            IBooleanParameter target = (IBooleanParameter)ExternalObj;
            target.Value = source.Value;
        }
    }

}
