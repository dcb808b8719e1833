using System;
using System.Linq;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.GPSA;
using BriroDor.Physics;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Vsa.LTE.UI.ObjectModel;


namespace BriroDor.Measurements
{
	/// <summary>
	/// Class to aggregate the calls to add dependency registration of dependency
	///		classes for the Esc measurement.
	/// </summary>
	public class EscModeLevelDepFactory
	{
		/// <summary>
		/// Add the DataDependencies to the DependencyResolver
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="res"></param>
		public static void AddDeps(IDataDictionary dict, DependencyResolver res)
		{
			//SourceState parameter is forced to swept coupled and disabled when the sweep type,
			//source address or RF preselector state does not allow the tracking source.
			res.Add(new EscSourceStateDepInfo(dict));

			//this dependency enables Source Output On based on the SourceState parameter. If SourceState
			//is disabled or swept coupled then Source Output On will be turned off.
			res.Add(new EscSourceOutputDepInfo(dict));
			//============================================================================================
			
			res.Add(new EscTrackingEnabledDepInfo(dict));

			//Source module option changed, TG uncal status may change
			res.Add(new TgUncalDepInfo(dict));

			// Registration order decides which dependency objects exist; SourceOutput lists
			// SourceState as a supplier, so both must be added.
			res.Add(new EscDisableGateParamsDepInfo(dict));

			//Source module changed mechatt wear
			res.Add(new SourceMechAttenWearDepInfo(dict));
		}
	}

	public class EscSourceStateDepInfo : DataObjDepInfo
	{
		public EscSourceStateDepInfo(IDataDictionary info) : base((IParameter)info["SourceState"], m_sups)
		{
			m_sweepTypeUI = info.SafeGet<IEnumParameter>("SweepTypeUI");
			m_sweepTypeMode = info.SafeGet<IBooleanParameter>("SweepTypeMode");
			m_sourceAddress = info.SafeGet<IStringParameter>("SourceAddress");
			m_sourceOutputOn = info.SafeGet<IBooleanParameter>("SourceOutputOn");
			Hashtable ht = info.SafeGet<Hashtable>("PlatformDatabase");
			// Throws if the platform table has no entry for this key or its value is not a bool.
			m_rfPreselectorHwExist = (bool)ht["RF Preselector Avail"];
			m_rfPresel = info["EMIPreselectorState"] as IBooleanParameter;


			//if this source state is disabled, the SourceOutputOn needs update
			((IScpiFactoryObject)_externalObj).EnabledChanged
				+= new EventHandler(base.OnChanged);
		}

		public override void Adjust()
		{
			base.Adjust();
			// The instigator is the dependency whose change set off this adjust.
			DependencyInfo info = _dependencyResolver.Instigator;

			//if source selected changed, the sourceState should be forced on
			if (info is SourceSelectedDepInfo || info is SourceScpiAddressDepInfo)
			{
				// A change of source selection or address forces SweptCoupled before the checks
				// below run.
				if ((SourceMode)_externalObj.Value != SourceMode.SweptCoupled)
				{
					_externalObj.Value = (SourceMode.SweptCoupled);
				}
			}

			bool onSupported = true;
			if ((m_sweepTypeUI != null) && (m_sweepTypeMode != null))
			{
				SweepTypeUI sweepTypeUI = ((SweepTypeUI)m_sweepTypeUI.Value);
				// Sweep type None with legacy mode off is the only state that blocks the source.
				bool IsLegacy = !m_sweepTypeMode.Value;
				bool sweepTypeNotSupported = (sweepTypeUI == SweepTypeUI.None) && IsLegacy;
				if (sweepTypeNotSupported)
				{
					onSupported = false;
				}
				else
				{
					onSupported = true;
				}
				if (!onSupported)
				{

                    // Each failed check overwrites the message, so with several failures the last
                    // one checked (preselector) is the one shown.
                    _externalObj.DisabledErrorMessage
						= ApplicationResourceHelper.GetMessage(CommonResources.OffUnavailableCurrentOption);
				}
			}

			bool addrSetupOk = true;
			//check source address
			if (m_sourceAddress != null)
			{
				// An empty address means no source is configured; a null parameter skips this
				// check and counts as OK.
				if (m_sourceAddress.Value == string.Empty)
				{
					addrSetupOk = false;
				}
				else
				{
					addrSetupOk = true;
				}

				if (!addrSetupOk)
				{
                    _externalObj.DisabledErrorMessage
						= ApplicationResourceHelper.GetMessage(
							CommonResources.OnUnavailableNoSource);
				}
			}


			bool enableState = true;
			//EnableState
			//SourceState is enabled or not.
			bool isSourceResourceValid = true;
			bool rfPreselressHwin = true;


			//RF Preselector check
			if (m_rfPreselectorHwExist && m_rfPresel != null)
			{
				//Check Preselector param to see if it is on
				if (m_rfPresel.Value)
				{
					rfPreselressHwin = false;
				}
				else
				{
					rfPreselressHwin = true;
				}
				if (!rfPreselressHwin)
				{
                    _externalObj.DisabledErrorMessage
						= "Tracking Source unavailable with RF Presel on";
				}
			}

			// isSourceResourceValid is always true here, so only the other three decide.
			enableState = onSupported
						& addrSetupOk
						& isSourceResourceValid
						& rfPreselressHwin;

			// When the source is blocked its mode is reset to SweptCoupled, which in turn makes
			// the output dependency switch output off.
			if ((enableState == false)
				&& (!_externalObj.Value.Equals(SourceMode.SweptCoupled)))
			{
				_externalObj.Value = (SourceMode.SweptCoupled);
			}

			//Enable Only if Requirements are met and the enable state has been changed
			if (_externalObj.Enabled != enableState)
			{
				// The value is only written when it changes, which avoids an extra EnabledChanged
				// event feeding back into OnChanged.
				_externalObj.Enabled = enableState;
			}
		}

		#region IDisposable Members
		public override void DisconnectEvents()
		{
			base.DisconnectEvents();
			((IScpiFactoryObject)_externalObj).EnabledChanged
				-= new EventHandler(base.OnChanged);
		}
		#endregion

		private IEnumParameter m_sweepTypeUI;
		private IBooleanParameter m_sweepTypeMode;
		private IStringParameter m_sourceAddress;
		private IBooleanParameter m_sourceOutputOn;

		//adding RF Preselector availability flag (from GSA SweepScale dependency)
		bool m_rfPreselectorHwExist = false;
		IBooleanParameter m_rfPresel = null;

		/// <summary>
		/// Names of supplier dependencies that must adjust before this one.
		/// </summary>
		private static string[] m_sups = new string[] { "SweepTypeModeDepInfo",
													"SweepTypeUIDepInfo",
													"SourceAddressDepInfo",
													"RFPreselStateDepInfo"};
	}


	public class EscSourceOutputDepInfo : DataObjDepInfo
	{
		public EscSourceOutputDepInfo(IDataDictionary info)
			: base((IParameter)info["SourceOutputOn"], m_sups)
		{
			m_sourceState = info.SafeGet<IEnumParameter>("SourceState");
		}

		public override void FirstChange()
		{
			base.FirstChange();
			// On the first change, a disabled source state forces output off even before any
			// adjust runs.
			if (!m_sourceState.Enabled)
			{
				_externalObj.Value = (false);
			}
		}

		public override void Adjust()
		{
			base.Adjust();
			// SweptCoupled or a disabled source state both force output off; output follows the
			// source state's enabled flag.
			if ((SourceMode)m_sourceState.Value == SourceMode.SweptCoupled)
			{
				_externalObj.Value = (false);
			}
			if (!m_sourceState.Enabled)
			{
				_externalObj.Value = (false);
			}

			_externalObj.Enabled = m_sourceState.Enabled;
			// This message is set every time, even while enabled; it only shows when output is
			// disabled.
			_externalObj.DisabledErrorMessage = "Tracking source unavailable with Source Mode forced to off";
			
		}


		IEnumParameter m_sourceState;

		private static Type[] m_sups = new Type[] { typeof(EscSourceStateDepInfo) };
	}

	public class EscTrackingEnabledDepInfo : DataObjDepInfo
	{
		public EscTrackingEnabledDepInfo(IDataDictionary info)
			: base((object)info["SourceTrackingEnabled"], info, m_sups,null)
		{
		}
			
		/// <summary>
		/// No suppliers, so this dependency never reacts to other dependencies.
		/// </summary>
		private static Type[] m_sups = new Type[]{
		};
	}
}
