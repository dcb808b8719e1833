/*
 * Keeps the attenuator-related input parameters consistent with each other: the electrical
 * attenuator's on/off state and value, the mechanical attenuator, the total attenuation sums, the
 * pre-adjust method, RF input auto range and the electrical attenuator bypass. Each class wraps
 * one parameter from the data dictionary and reads limits such as ElectricalAttenMaxFreq and
 * SingleAttenuator from the PlatformDatabase hashtable. Its FirstChange and Adjust overrides then
 * set the values and enabled states of related parameters. The superiors lists tie the classes
 * together: ElecAttenDepInfo and PreAdjustForMinClipDepInfo name ElecAttenOnDepInfo,
 * RFInputAutoRangeDepInfo names PreAdjustForMinClipDepInfo, and the total-attenuation classes name
 * the mechanical, electrical and second-input attenuation classes. Several classes compare a stop
 * frequency (RF center plus half the span) with ElectricalAttenMaxFreq to decide whether the
 * electrical attenuator can be used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common.DR;
using BriroDor.GpsaEngine;
using BriroDor.Platform;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using Agilent.TMFramework;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;

namespace BriroDor.Measurements
{
    /// <summary>
	/// This class corresponds to the following buttons - 
	/// Input/Output
	/// Electrical Atten
	/// 2nd Input Atten
	/// </summary>
    public class ElecAttenOnDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The wrapped parameter itself, taken from _externalObj, which the base constructor
        /// receives as "Electrical Atten State".
        /// </summary>
        IBooleanParameter m_ElecAttenState;
        IBooleanParameter m_ElecAttenAvailable;
        IRelativeAmplitudeParameter m_ElecAtten;
        IRelativeAmplitudeParameter m_MechAtten;
        IBooleanParameter m_MechAttenAuto;
        /// <summary>
        /// Sum of mechanical and electrical attenuation; SwitchAttenValues reads it when the
        /// electrical attenuator is turned off so the mechanical attenuator can take over the whole
        /// amount.
        /// </summary>
        IRelativeAmplitudeParameter _totalAttenMechElec;
        /// <summary>
        /// Holds the Mechanical Atten Auto state from before the electrical attenuator was turned
        /// on, so it can be restored when it is turned off; it may be absent, so every use is
        /// null-checked.
        /// </summary>
        IBooleanParameter m_SavedMechAttenAuto;
        IBooleanParameter m_UseMechAttenAuto;
        IFrequencyParameter m_CenterFreq;
        IFrequencyParameter m_SpanInfoBw;
        IBooleanParameter m_intPreampState;
        /// <summary>
        /// True unless the platform's PreampMaxFreq is zero; an internal preamp that is on only
        /// blocks the electrical attenuator when this is true.
        /// </summary>
        bool m_preampPresent;
        //To keep the maximum and minimum value of the attenuator
        double m_mechMax;
        /// <summary>
        /// Upper limit for the electrical part; forced to 24 on single-attenuator platforms,
        /// whatever the parameter's own MaxValue is.
        /// </summary>
        double m_elecMax;
        double m_elecMaxFreq;
        bool m_singleAtten;
        
        /// <summary>
        /// Looks up "Center Frequency" in the dictionary and passes it to the full constructor.
        /// </summary>
        public ElecAttenOnDepInfo(IDataDictionary info, IFrequencyParameter spanInfoBw, Type[] superiors)
            : this(info,
                   info.SafeGet<IFrequencyParameter>("Center Frequency"),
                   spanInfoBw, superiors)
        { }

        public ElecAttenOnDepInfo(
            IDataDictionary info,
            IFrequencyParameter centerFreq,
            IFrequencyParameter spanInfoBw,
            Type[] superiors)
            : base(info["Electrical Atten State"] as IBooleanParameter,  
                   info,
                   superiors)
        {
            ConnectDataTouchedEvent();
            // _externalObj is the "Electrical Atten State" parameter handed to the base
            // constructor above.
            m_ElecAttenState = (IBooleanParameter)_externalObj;
            m_ElecAttenAvailable = (IBooleanParameter)info["ElecAttenuationAvailable"];
            m_ElecAtten = (IRelativeAmplitudeParameter)info["Electrical Atten"];

            m_MechAtten = (IRelativeAmplitudeParameter)info["Mechanical Atten"];
            m_MechAttenAuto = (IBooleanParameter)info["Mechanical Atten Auto"];
            _totalAttenMechElec = info.SafeGet<IRelativeAmplitudeParameter>("TotalAttenMechElec");
            m_SavedMechAttenAuto = (IBooleanParameter)info["_SavedMechAttenAuto"];
            m_UseMechAttenAuto = (IBooleanParameter)info["UseMechAttenAuto"];
			m_CenterFreq = centerFreq;
			m_SpanInfoBw = spanInfoBw;


            Hashtable pdb = _data.SafeGet<Hashtable>("PlatformDatabase");
            m_singleAtten = pdb.SafeGet<bool>("SingleAttenuator");
            // Both maxima are captured before SwitchAttenValues ever rewrites MaxValue, so they
            // stay the reference limits for every later recalculation.
            m_mechMax = m_MechAtten.MaxValue;
            m_elecMax = m_ElecAtten.MaxValue;
            // Unboxing cast: the entry must exist and hold a boxed double, or the constructor
            // throws.
            m_elecMaxFreq = (double)pdb["ElectricalAttenMaxFreq"];

            if (m_singleAtten)
            {
                m_elecMax = 24;
            }

            CheckIfPreampPresent(info);
        }


		private void CheckIfPreampPresent(IDataDictionary info)
		{
            //The instrument may or may not contain preamp.
            //If it contains preamp PreampMaxFreq is not zero and we really check it's state (on/off)
            //If It doesn't contain preamp, PreampMaxFreq is zero and internal preamp is set to false.
            //In the latter case we don't check the Internal Preamp state when adjusting the Elec Atten state

			m_intPreampState = (IBooleanParameter)info["Internal Preamp"];
            // A missing or non-double PreampMaxFreq entry makes the cast below throw.
            Hashtable pdb = info.SafeGet<Hashtable>("PlatformDatabase");
            double preampMaxFreq = (double)pdb["PreampMaxFreq"];
            m_preampPresent = true;
            if (preampMaxFreq == 0)
            {
                m_preampPresent = false;
            }
		}

        /// <summary>
        /// First change
        /// </summary>
        public override void FirstChange()
        {
            //
            // disable elec atten button if there is an instrument error
            //
            base.FirstChange();
            // Stop frequency, e.g. center 3e9 with span 2e9 gives 4e9; with ElectricalAttenMaxFreq
            // of 3.6e9 the state is forced off and disabled below.
            double stopFrequency = GetStopFrequency();

            // Three conditions force the state off and disable it: stop frequency above the
            // electrical limit, the attenuator reported unavailable, or an installed preamp that
            // is on.
            if ((stopFrequency > m_elecMaxFreq) || (!m_ElecAttenAvailable.Value) || (m_intPreampState.Value && m_preampPresent))
            {
                m_ElecAttenState.Value = false;
                m_ElecAttenState.Enabled = false;
            }
            else
            {
                m_ElecAttenState.Enabled = true;
            }

            //Set the appropriate mechanical atten according to the electrical atten state when user presses
            //on the electrical atten button
			if (m_ElecAttenState.Value != m_ElecAttenState.PreviousValue)
			{
                SwitchAttenValues();
			}
        } 
        #region IDependencyProvider Members

        /// <summary>
        /// Unlike FirstChange, an unavailable attenuator returns at once without redistributing,
        /// and the redistribution below needs a non-null instigator.
        /// </summary>
        public override void Adjust()
        {  // not very much to adjust , there is no range to adjust
            //
            //If elec atten is not available set it's state to false.
            //
            if (!m_ElecAttenAvailable.Value)
            {
                m_ElecAttenState.Value = false;
                m_ElecAttenState.Enabled = false;
                return;
            }

            double stopFrequency = GetStopFrequency();

            if ((stopFrequency > m_elecMaxFreq) || (m_intPreampState.Value && m_preampPresent))
            {
                m_ElecAttenState.Value = false;
                m_ElecAttenState.Enabled = false;
                // When the state was just forced off by this resolve, the attenuation is moved
                // back to the mechanical attenuator so the total is kept.
                if (_dependencyResolver.Instigator != null && m_ElecAttenState.Value != m_ElecAttenState.PreviousValue)
                {
                    SwitchAttenValues();
                    return;
                }
            }
            else
            {
                m_ElecAttenState.Enabled = true;
            }   
        }

        /// <summary>
        /// Stop frequency as the RF value of the center plus half the span, e.g. 1e9 + 2e8 / 2 =
        /// 1.1e9; it is virtual so subclasses can supply another frequency.
        /// </summary>
        protected virtual double GetStopFrequency()
        {
            BriroDor.Utils.AssertUtil.DebugAssert(string.Empty, (m_CenterFreq != null) && (m_SpanInfoBw != null));
            return FreqAdjUtilities.GetRFValue(m_CenterFreq) + (m_SpanInfoBw.Value / 2);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Moves attenuation between the two attenuators when the electrical state changes. Turning
        /// on splits the mechanical value into a mechanical part and an electrical part; turning
        /// off folds the sum back into the mechanical attenuator. On single-attenuator platforms
        /// the maxima are rewritten so that the two parts together never exceed the stored
        /// mechanical maximum.
        /// </summary>
        private void SwitchAttenValues()
        {
            double mechRemValue;
            if (m_ElecAttenState.Value)
            {
                //To get better precision in division, set the max values for electrical and mechanical attenuation
                //before switching
                if (m_singleAtten)
                {
                    // Both maxima are first reset to the full mechanical maximum, so no limit left
                    // from an earlier switch constrains the values assigned next.
                    m_ElecAtten.MaxValue = m_mechMax;
                    m_MechAtten.MaxValue = m_mechMax;
                }
                m_ElecAtten.Enabled = true;
                if (m_SavedMechAttenAuto != null)
                {
                    //Sava the Mech Atten Auto
                    m_SavedMechAttenAuto.Value = m_MechAttenAuto.Value;
                }

                mechRemValue = m_MechAtten.Value;
                // Below 10 the mechanical value is kept as it is and the electrical value starts
                // at 0.
                if (mechRemValue < 10)
                {
                    //The Elec & Mech values are already fine with elec Atten
                    m_ElecAtten.Value = 0;
                }
                else
                {
                    // The mechanical part is rounded to a multiple of 10, at least 10, so the
                    // electrical remainder lands between 0 and 24. Examples: 40 gives ceil(1.6)*10
                    // = 20, so mech 20 and elec 20; 30 gives ceil(0.6)*10 = 10, so mech 10 and
                    // elec 20; 34 gives 10, so elec 24; 15 gives ceil(-0.9)*10 = 0, which is
                    // raised to 10, so elec 5.
                    mechRemValue = Math.Ceiling((m_MechAtten.Value - 24) / 10) * 10;
                    mechRemValue = Math.Max(10, mechRemValue);
                    m_ElecAtten.Value = m_MechAtten.Value - mechRemValue;
                    m_MechAtten.Value = mechRemValue;
                }
                //Set the max values after switching
                if (m_singleAtten)
                {
                    // Each part's maximum is limited by what the other part leaves. Example with
                    // mechMax 70, mech 20 and elec 20: the electrical maximum is min(24, 50) = 24
                    // and the mechanical maximum is 50.
                    m_ElecAtten.MaxValue = Math.Min(m_elecMax, m_mechMax - m_MechAtten.Value);
                    m_MechAtten.MaxValue = m_mechMax - m_ElecAtten.Value;
                }

                //Turn off MA AUTO
                m_MechAttenAuto.Value = false;
                //Disable MA AUTO button
                m_MechAttenAuto.Enabled = false;
            }
            else
            {
                // Read before anything is changed, so it holds the mechanical plus electrical sum
                // that was in effect while the electrical attenuator was on.
                double totalAtten = _totalAttenMechElec.Value;
                if (m_singleAtten)
                {
                    m_ElecAtten.MaxValue = m_mechMax;
                    m_MechAtten.MaxValue = m_mechMax;
                }

                //Enable MA AUTO button
                m_MechAttenAuto.Enabled = true;

                if (m_SavedMechAttenAuto != null)
                {
                    //Retrieve the Mech Atten Auto value
                    m_MechAttenAuto.Value = m_SavedMechAttenAuto.Value;
                }
                //When the Mech Atten Auto button is pressed to make it manual then this 
                //method is called. So check the state of the Mech Atten Auto button to determine
                //whether to set the value or not.
                if (!m_MechAttenAuto.Value || (m_UseMechAttenAuto != null && !m_UseMechAttenAuto.Value))
                {
                    m_MechAtten.Value = totalAtten;
                }

                //Set the electrical atten to zero before disabling it as in the custom atten code for ESA-L platform
                //there is a hard check to see if electrical is on before mech
                ParamSetter.SetIfDifferent(m_ElecAtten, 0);

                m_ElecAtten.Enabled = false;

                //Set the max values only after disabling elec atten
                if (m_singleAtten)
                {
                    // With the electrical value now 0, the mechanical maximum returns to the full
                    // mechMax and the electrical maximum is min(24, mechMax - mech).
                    m_ElecAtten.MaxValue = Math.Min(m_elecMax, m_mechMax - m_MechAtten.Value);
                    m_MechAtten.MaxValue = m_mechMax - m_ElecAtten.Value;
                }
            }
        }
        #endregion
    }
    /// <summary>
	/// This class corresponds to the following buttons - 
	/// Input/Output
	/// Electrical Atten
	/// 2nd Input Atten
	/// 
	/// </summary>
	public class ElecAttenDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Names ElecAttenOnDepInfo as superior, because the value here depends on the on/off state
		/// that class settles.
		/// </summary>
		static Type[] m_superiors = { typeof(ElecAttenOnDepInfo) };
		IBooleanParameter m_elecAttenOn;
		bool m_singleAtten;
		IRelativeAmplitudeParameter m_elecAtten;
		IRelativeAmplitudeParameter m_mechAtten;
		double m_mechMax;
		double m_elecMax;

		public ElecAttenDepInfo(IDataDictionary info)
			: base(info["Electrical Atten"],
			       info,
			       m_superiors,
			       null)
		{
			// The on/off state that Adjust reads to zero and disable this value, or to enable it.
			m_elecAttenOn = _data.SafeGet<IBooleanParameter>("Electrical Atten State");
			AssertUtil.DebugAssert(this.Name + ":constructor", m_elecAttenOn != null, "m_elecAttenOn is null", "");

			m_elecAtten = _data.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
			m_mechAtten = _data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");

			Hashtable pdb = _data.SafeGet<Hashtable>("PlatformDatabase");
			m_singleAtten = pdb.SafeGet<bool>("SingleAttenuator");
			m_mechMax = m_mechAtten.MaxValue;
			m_elecMax = m_elecAtten.MaxValue;

			if (m_singleAtten)
			{
				// Same 24 limit as in ElecAttenOnDepInfo, used when Adjust restores the electrical
				// maximum.
				m_elecMax = 24;
			}

			ConnectDataTouchedEvent();
		}

		/// <summary>
		/// Sets Pre-Adjust Atten to Min when that parameter exists. On single-attenuator platforms
		/// the mechanical maximum then shrinks by the current electrical value, e.g. 70 - 20 = 50.
		/// </summary>
		public override void FirstChange()
		{
			// Set to Min if it exists
			if (_data.SafeGet<IEnumParameter>("Pre-Adjust Atten") != null)
			{
				_data.SafeGet<IEnumParameter>("Pre-Adjust Atten").Value = PreAdjustAttenMethod.Min;
			}

			if (m_singleAtten)
			{
				double mechMax = m_mechMax - m_elecAtten.Value;
				m_mechAtten.MaxValue = mechMax;
			}
		}

		/// <summary>
		/// Without an instigator, the electrical maximum of a single-attenuator platform is reset
		/// to 24. The value then follows the state: off means 0 and disabled, on means enabled with
		/// the value left as it is.
		/// </summary>
		public override void Adjust()
		{
			if (_dependencyResolver.Instigator == null)
			{
				if (m_singleAtten)
				{
					m_elecAtten.MaxValue = m_elecMax;
				}
			}


			if (m_elecAttenOn.Value == false)
			{
				_externalObj.Value = 0.0;
				_externalObj.Enabled = false;
			}
			else
			{
				_externalObj.Enabled = true;
			}
		}
	}

	/// <summary>
	/// This class corresponds to the following buttons - 
	/// Input/Output
	/// Electrical Atten
	/// 2nd Input Atten
	/// </summary>
	public class TotalAttenBaseDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Superiors are given as type names; every total-attenuation class starts from these five.
		/// </summary>
		protected static string[] _superiors =
		{
			typeof(MAttenDepInfo).Name, typeof(ElecAttenDepInfo).Name,
			typeof(SecondInputAttenDepInfo).Name,
            typeof(RFInputPortDepInfo).Name,
            typeof(SignalInputPortDepInfo).Name
		};

		protected IRelativeAmplitudeParameter _mechAttenuation;
		protected IRelativeAmplitudeParameter _elecAttenuation;
		protected IRelativeAmplitudeParameter _secondInputAttenuation;

		public TotalAttenBaseDepInfo(IRelativeAmplitudeParameter dataObj, IDataDictionary info, List<string> superiors)
			: base(dataObj, info, GetSuperiors(superiors))
		{
			_secondInputAttenuation = info.SafeGet<IRelativeAmplitudeParameter>("SecondInputAtten");
			_mechAttenuation = info.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
			_elecAttenuation = info.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
		}

		/// <summary>
		/// Builds a new array: the five base names first, then each extra name not already present.
		/// A null list counts as empty, e.g. {"X", "MAttenDepInfo"} yields the five base names plus
		/// "X".
		/// </summary>
		protected static string[] GetSuperiors(List<string> superiors)
		{
			if (superiors == null)
				superiors = new List<string>();
			List<string> result = new List<string>(_superiors);
			foreach (string s in superiors)
			{
				if (!result.Contains(s))
					result.Add(s);
			}

			return result.ToArray();
		}
	}

	public class TotalAttenDepInfo : TotalAttenBaseDepInfo
	{
		IRelativeAmplitudeParameter _totalAttenuation;
		IFrequencyParameter _centerFreq;
		IFrequencyParameter _spanInfoBw;

		public TotalAttenDepInfo(IDataDictionary info, IFrequencyParameter centerFreq, IFrequencyParameter spanInfoBw, List<string> superiors)
			: base((IRelativeAmplitudeParameter)info["TotalAtten"], info, superiors)
		{
			_totalAttenuation = info.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
			_centerFreq = centerFreq;
			_spanInfoBw = spanInfoBw;
		}

		/// <summary>
		/// Total is mechanical plus electrical. When the measurement supports RF input 2, a stop
		/// frequency above 5e10 makes the total the second-input attenuation alone; otherwise the
		/// second-input attenuation is added. Example with mech 10, elec 6 and second 4: stop 3e10
		/// gives 20, and stop 6e10 gives 4.
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();

			_totalAttenuation.Value = _mechAttenuation.Value + _elecAttenuation.Value;
			double stopFrequency = GetStopFrequency();

			if (InputOutputUtility.IsRfInput2SupportedByMeas(_data))
			{
				if (stopFrequency > 5e10)
				{
					_totalAttenuation.Value = _secondInputAttenuation.Value;
				}
				else
				{
					_totalAttenuation.Value += _secondInputAttenuation.Value;
				}
			}
		}

		/// <summary>
		/// Delegates to AttenDepInfoUtil, unlike the other classes here, which compute the stop
		/// frequency themselves.
		/// </summary>
		protected virtual double GetStopFrequency()
		{
			return AttenDepInfoUtil.GetStopFrequency(_centerFreq, _spanInfoBw);
		}
	}

	public class TotalAttenTo50DepInfo : TotalAttenBaseDepInfo
	{
		IRelativeAmplitudeParameter _totalAttenuationTo50;

		public TotalAttenTo50DepInfo(IDataDictionary info, List<string> superiors)
			: base((IRelativeAmplitudeParameter)info["TotalAttenTo50"], info, superiors)
		{
			_totalAttenuationTo50 = info.SafeGet<IRelativeAmplitudeParameter>("TotalAttenTo50");
		}

		/// <summary>
		/// Same sum as TotalAttenDepInfo, but the second-input attenuation is added at any
		/// frequency whenever RF input 2 is supported.
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();

			_totalAttenuationTo50.Value = _elecAttenuation.Value + _mechAttenuation.Value;

			if (InputOutputUtility.IsRfInput2SupportedByMeas(_data))
			{
				_totalAttenuationTo50.Value += _secondInputAttenuation.Value;
			}
		}
	}

	public class TotalAttenMechElecDepInfo : TotalAttenBaseDepInfo
	{
		IRelativeAmplitudeParameter _totalAttenMechElec;

		public TotalAttenMechElecDepInfo(IDataDictionary info, List<string> superiors)
			: base((IRelativeAmplitudeParameter)info["TotalAttenMechElec"], info, superiors)
		{
			_totalAttenMechElec = info.SafeGet<IRelativeAmplitudeParameter>("TotalAttenMechElec");
			// Every change of the mechanical value is written to the console by the handler below.
			_mechAttenuation.ValueChanged += new EventHandler(_mechAttenuation_ValueChanged);
		}

		void _mechAttenuation_ValueChanged(object sender, EventArgs e)
		{
			Console.WriteLine(_mechAttenuation.Value);
		}

		/// <summary>
		/// Holds only mechanical plus electrical; this is the value ElecAttenOnDepInfo reads when
		/// it switches the electrical attenuator off.
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();
			_totalAttenMechElec.Value = _elecAttenuation.Value + _mechAttenuation.Value;
		}
	}

	/// <summary>
	/// This class corresponds to the following buttons - 
	/// Input/Output
	/// Electrical Atten
	/// 2nd Input Atten
	/// </summary>
	public class SecondInputAttenDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Registers the second-input attenuation with no superiors and no overrides; other classes
		/// list it by name so their totals depend on it.
		/// </summary>
		public SecondInputAttenDepInfo(IDataDictionary data)
			: base(data.SafeGet<IRelativeAmplitudeParameter>("SecondInputAtten"), data, new Type[] { })
		{ }
	}

	public class PreAdjustForMinClipDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Named superior so the pre-adjust method is settled after the electrical attenuator
		/// state.
		/// </summary>
		static Type[] m_superiors = { typeof(ElecAttenOnDepInfo) };
		IEnumParameter m_PreAdjustAtten;
		IBooleanParameter m_ElecAttenState = null;
		IBooleanParameter m_RfInputAutoRange = null;
		IFrequencyParameter m_CenterFreq;
		IFrequencyParameter m_SpanInfoBw;
		double m_elecMaxFreq;

		public PreAdjustForMinClipDepInfo(IDataDictionary info, IFrequencyParameter spanInfoBw)
			: this(info,
				   info.SafeGet<IFrequencyParameter>("Center Frequency"),
				   spanInfoBw)
		{ }

		public PreAdjustForMinClipDepInfo(
			IDataDictionary info,
			IFrequencyParameter centerFreq,
			IFrequencyParameter spanInfoBw)
			: base(info["Pre-Adjust Atten"] as IEnumParameter,
				   info,
				   m_superiors)
		{
			m_PreAdjustAtten = (IEnumParameter)info["Pre-Adjust Atten"];
			m_ElecAttenState = (IBooleanParameter)info["Electrical Atten State"];
			m_RfInputAutoRange = (IBooleanParameter)info["RF Input Range"];
			m_CenterFreq = centerFreq;
			AssertUtil.DebugAssert(this.Name + ":constructor", m_CenterFreq != null, "m_CenterFreq is null", "");
			m_SpanInfoBw = spanInfoBw;

			Hashtable pdb = info.SafeGet<Hashtable>("PlatformDatabase");
			m_elecMaxFreq = (double)pdb["ElectricalAttenMaxFreq"];
		}

		/// <summary>
		/// On dual-attenuator platforms, Min is forced when the stop frequency exceeds the
		/// electrical limit or the electrical attenuator is off. On single-attenuator platforms
		/// Full is replaced by PreSelectAtten.
		/// </summary>
		public override void FirstChange()
		{
			//
			// disable Pre Adjust atten button if there is an instrument error
			//
			base.FirstChange();
			double stopFrequency = GetStopFrequency();
			Hashtable pdb = _data.SafeGet<Hashtable>("PlatformDatabase");
			bool singleAtten = pdb.SafeGet<bool>("SingleAttenuator");
			if (!singleAtten)
			{
				if ((stopFrequency > m_elecMaxFreq) || !m_ElecAttenState.Value)
				{
					m_PreAdjustAtten.Value = PreAdjustAttenMethod.Min;
				}
			}

			if (singleAtten && (m_PreAdjustAtten.Value.Equals(PreAdjustAttenMethod.Full)))
			{
				m_PreAdjustAtten.Value = PreAdjustAttenMethod.PreSelectAtten;
			}

		}

		public override void Adjust()
		{
			// Nothing is adjusted unless a parameter instigated the resolve; on dual-attenuator
			// platforms an electrical attenuator that is off forces Min.
			if (_dependencyResolver.Instigator == null) return;
			string instigator = _dependencyResolver.Instigator.Name;
			Hashtable pdb = _data.SafeGet<Hashtable>("PlatformDatabase");
			bool singleAtten = pdb.SafeGet<bool>("SingleAttenuator");
			if (!singleAtten && (m_ElecAttenState.Value == false))
			{
				m_PreAdjustAtten.Value = PreAdjustAttenMethod.Min;
			}
		}

		protected virtual double GetStopFrequency()
		{
			BriroDor.Utils.AssertUtil.DebugAssert(string.Empty, (m_CenterFreq != null) && (m_SpanInfoBw != null));
			return FreqAdjUtilities.GetRFValue(m_CenterFreq) + (m_SpanInfoBw.Value / 2);
		}
	}

	public class RFInputAutoRangeDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Named superior so auto range is decided after the pre-adjust method.
		/// </summary>
		static Type[] m_superiors = { typeof(PreAdjustForMinClipDepInfo) };
		IBooleanParameter m_RfInputAutoRange;
		IEnumParameter m_PreAdjustAtten;
		IBooleanParameter m_ElecAttenState;
		IFrequencyParameter m_CenterFreq;
		IFrequencyParameter m_SpanInfoBw;
		double m_elecMaxFreq;

		public RFInputAutoRangeDepInfo(IDataDictionary info, IFrequencyParameter spanInfoBw)
			: this(info,
				   info.SafeGet<IFrequencyParameter>("Center Frequency"),
				   spanInfoBw)
		{ }

		public RFInputAutoRangeDepInfo(
			IDataDictionary info,
			IFrequencyParameter centerFreq,
			IFrequencyParameter spanInfoBw)

			: base(info["RF Input Range"] as IBooleanParameter,
				   info,
				   m_superiors)
		{
			m_RfInputAutoRange = (IBooleanParameter)info["RF Input Range"];
			m_PreAdjustAtten = (IEnumParameter)info["Pre-Adjust Atten"];
			m_ElecAttenState = (IBooleanParameter)info["Electrical Atten State"];
			m_CenterFreq = centerFreq;
			AssertUtil.DebugAssert(this.Name + ":constructor", m_CenterFreq != null, "m_CenterFreq is null", "");

			Hashtable pdb = info.SafeGet<Hashtable>("PlatformDatabase");
			m_elecMaxFreq = (double)pdb["ElectricalAttenMaxFreq"];
			m_SpanInfoBw = spanInfoBw;
		}

		public override void FirstChange()
		{
			// Disable RF Input Auto Range button if there is an instrument error
			base.FirstChange();
			double stopFrequency = GetStopFrequency();
			// Auto range is turned off above the electrical frequency limit or when the electrical
			// attenuator is off.
			if ((stopFrequency > m_elecMaxFreq) || !m_ElecAttenState.Value)
			{
				{
					m_RfInputAutoRange.Value = false;
				}
			}

			// The pre-adjust method then follows auto range: off gives Min, on gives
			// PreSelectAtten.
			if (!m_RfInputAutoRange.Value)
			{
				m_PreAdjustAtten.Value = PreAdjustAttenMethod.Min;
			}
			else
			{
				// By Default this option is not provided for R2 hw
				m_PreAdjustAtten.Value = PreAdjustAttenMethod.PreSelectAtten;
			}

		}

		/// <summary>
		/// The reverse direction of FirstChange: auto range follows the pre-adjust method, off for
		/// Min and on for anything else, and is always off while the electrical attenuator is off.
		/// Both enum values are compared as ints.
		/// </summary>
		public override void Adjust()
		{
			if (m_ElecAttenState.Value == false)
			{
				m_RfInputAutoRange.Value = false;
			}
			else
			{
				if (m_PreAdjustAtten != null)
				{
					if ((int)m_PreAdjustAtten.Value == (int)PreAdjustAttenMethod.Min)
					{
						m_RfInputAutoRange.Value = false;
					}
					else
					{
						m_RfInputAutoRange.Value = true;
					}
				}
			}
		}

		protected virtual double GetStopFrequency()
		{
			BriroDor.Utils.AssertUtil.DebugAssert(string.Empty, (m_CenterFreq != null) && (m_SpanInfoBw != null));
			return FreqAdjUtilities.GetRFValue(m_CenterFreq) + (m_SpanInfoBw.Value / 2);
		}
	}

	public class ElecAttBypassDepInfo : DataObjDepInfo
	{
		IBooleanParameter m_elecAttBypass;
		IBooleanParameter m_elecAttenOn;
		IFrequencyParameter m_centerFreq;
		IFrequencyParameter m_spanInfoBw;
		double m_elecMaxFreq;

		public ElecAttBypassDepInfo(IDataDictionary dic,
									IBooleanParameter elecAttBypass,
									IBooleanParameter elecAttenOn,
									IFrequencyParameter centerFreq,
									IFrequencyParameter spanInfoBw, Type[] superiors)
			: base(elecAttBypass, dic, superiors)
		{
			m_elecAttBypass = elecAttBypass;
			m_elecAttenOn = elecAttenOn;
			m_centerFreq = centerFreq;
			m_spanInfoBw = spanInfoBw;

			Hashtable pdb = dic.SafeGet<Hashtable>("PlatformDatabase");
			m_elecMaxFreq = (double)pdb["ElectricalAttenMaxFreq"];
		}

		/// <summary>
		/// The bypass is cleared only when the stop frequency is within the electrical limit and
		/// the electrical attenuator is on. Example: limit 3.6e9, stop 4e9 with the attenuator on
		/// gives bypass true.
		/// </summary>
		public override void Adjust()
		{
			double stopFrequency = GetStopFrequency();
			bool elecAttenOn = m_elecAttenOn.Value;

			if ((stopFrequency <= m_elecMaxFreq) && (elecAttenOn))
				m_elecAttBypass.Value = false;
			else
				m_elecAttBypass.Value = true;
		}

		protected virtual double GetStopFrequency()
		{
			BriroDor.Utils.AssertUtil.DebugAssert(string.Empty, (m_centerFreq != null) && (m_spanInfoBw != null));
			return FreqAdjUtilities.GetRFValue(m_centerFreq) + (m_spanInfoBw.Value / 2);
		}
	}
	// Copies the auto-calculated electrical attenuation into the electrical attenuation when the two differ
	public class ElecAttenSubstituteDepInfo : DataObjDepInfo
	{
		IRelativeAmplitudeParameter m_ElecAtten;
		IDoubleParameter m_AutoCalcElecAtten;

		/// <summary>
		/// The auto-calculated value is the parameter handed to the base; the electrical
		/// attenuation is only written to.
		/// </summary>
		public ElecAttenSubstituteDepInfo(
			IRelativeAmplitudeParameter elecAtten,
			IDoubleParameter autoCalcElecAtten)
			: base(autoCalcElecAtten)
		{
			ConnectDataTouchedEvent();
			m_ElecAtten = elecAtten;
			m_AutoCalcElecAtten = autoCalcElecAtten;
		}

		public override void FirstChange()
		{
			// Assigning only on a difference avoids writing an unchanged value into the electrical
			// attenuation.
			if (m_ElecAtten.Value != m_AutoCalcElecAtten.Value)
			{
				m_ElecAtten.Value = m_AutoCalcElecAtten.Value;
			}
		}
	}
}
