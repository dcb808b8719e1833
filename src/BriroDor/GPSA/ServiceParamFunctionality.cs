/*
 * Runtime behaviour for the service settings that the factory registers, looked up by the same
 * dictionary keys, which must match exactly. The constructor subscribes change handlers that post
 * or clear advisory messages and enforce the rules between the settings. A cleared RF band lock
 * forces the LO lock back to -1. Park YTF is held off on models without preselector hardware. A
 * preset repeats the TG license check. AddScpi hangs band-lock and preselector-usage nodes under
 * an existing SERVice:PRODuction node, and the delegates behind them route SCPI traffic to the
 * private getters and setters.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.LicenseCommonInterfaces;
using BriroDor.LicenseHandlerInterfaces;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Application.ResourceCatalog.files.Common;

namespace BriroDor.GPSA
{
	public class ServiceParamFunctionality
	{
		IDataDictionary _data;
		IIntParameter _bandlock;
		IIntParameter _loBandlock;
		IIntParameter _tgBandlock;
		IBooleanParameter _parkYTF;
		ParkLOModeEnumParam _parkLOMode;
		IFrequencyParameter _parkLOFrequency;
		/// <summary>
		/// Read once at construction; the subscriptions below depend on it and are not revisited if
		/// the platform data changes later.
		/// </summary>
		bool _preselHwExists;
		/// <summary>
		/// May be null, so every message call below is guarded, and a missing service just
		/// suppresses messages.
		/// </summary>
		IMessageService m_messageService;
		SweepEngine _sweepEngine;

		public ServiceParamFunctionality(IDataDictionary data, EventConnectionManager ev, SweepEngine sweepEngine)
		{
			_data = data;
			_bandlock = data.SafeGet<IIntParameter>("Bandlock");
			_loBandlock = data.SafeGet<IIntParameter>("LoBandlock");
			_tgBandlock = data.SafeGet<IIntParameter>("TgBandLock");
			_parkYTF = data.SafeGet<IBooleanParameter>("ParkYTF");
			_preselHwExists = (bool)data.SafeGet<Hashtable>("PlatformDatabase")["PreselHwExists"];
			m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
			_parkLOMode = data.SafeGet<ParkLOModeEnumParam>("ParkLOMode");
			_parkLOFrequency = data.SafeGet<IFrequencyParameter>("ParkLOFrequency");

			ev.Add(_bandlock, OnChangedBandLock);
			ev.Add(_loBandlock, OnChangedBandLockForLO);
			// OnChangedBandLockForLO is attached to both the LO and the RF lock, so a change to
			// either one snaps the LO lock back to -1 whenever the RF lock is -1.
			ev.Add(_loBandlock, OnChangedLoBandLock);
			ev.Add(_bandlock, OnChangedBandLockForLO);
			ev.Add(_tgBandlock, OnChangedTGBandLock);
			
			if (!_preselHwExists)
			{
				// Hooking both value and enable changes means any later attempt to turn Park YTF
				// on or re-enable it is immediately undone; the direct call applies the rule at
				// startup.
				ev.Add(_parkYTF, EnsureParkYtfDisabled);
				ev.Add(_parkYTF, EnsureParkYtfDisabled, "EnabledChanged");
				EnsureParkYtfDisabled(_parkYTF, EventArgs.Empty);
			}

			ev.Add(_data, OnPresetted, "Presetted");

			// GetSWPreselected dereferences this field, so it must be non-null before the SCPI
			// query is executed.
			_sweepEngine = sweepEngine;
		}

		public IIntParameter Bandlock
		{
			get { return _bandlock; }
		}

		public IIntParameter LoBandlock
		{
			get { return _loBandlock; }
		}

		public IIntParameter TgBandlock
		{
			get { return _tgBandlock; }
		}

		public ParkLOModeEnumParam ParkLOMode
		{
			get { return _parkLOMode; }
		}

		public IFrequencyParameter ParkLOFrequency
		{
			get { return _parkLOFrequency; }
		}

		public IBooleanParameter ParkYTF
		{
			get { return _parkYTF; }
		}

		public void AddScpi(ScpiTree tree)
		{
			// A null tree, or a missing SERVice or PRODuction node, returns without adding
			// anything, so the band-lock commands then simply do not exist.
			if (tree == null)
			{
				return;
			}
			
			// SERVice
			ScpiNode servicenode;
			ScpiNode prodnode;
			ScpiNode sweepnode;

			servicenode = tree.FindNode("SERVice");
			
			if (servicenode == null)
			{
				return;
			}
			
			prodnode = servicenode.FindChild("PRODuction");

			if (prodnode == null)
			{
				return;
			}
			
			sweepnode = prodnode.FindChild("SWEep");

			// SWEep is created on demand, unlike SERVice and PRODuction, which must already exist.
			if (sweepnode == null)
			{
				sweepnode = new ScpiNode("SWEep");
				prodnode.AddChild(sweepnode);
			}

			// HBANd
			ScpiNode hbandnode = new ScpiNode("HBANd");
			sweepnode.AddChild(hbandnode);

			// LOCK
			ScpiNode locknode;
			// The same data element is given to both the command and the query action, so the
			// parsed argument and the returned value pass through one holder that starts at -1.
			var lockparam = new DecimalNumericParameter<int>(new IntDataElement(-1));
			locknode = new ScpiNode("LOCK", new ScpiCommand(new ScpiParameter[] { lockparam }, new CommandUIAction(
				new SetHbandLockDelegate(this.SetHbandLock), lockparam.DataElement)), new ScpiQuery(null,
				new QueryUIAction(new GetHbandLockDelegate(this.GetHbandLock), lockparam.DataElement)
				, lockparam));
			hbandnode.AddChild(locknode);

			// LOBand
			ScpiNode lobandnode;
			sweepnode.AddChild(lobandnode = new ScpiNode("LOBand"));
			var loparam = new DecimalNumericParameter<int>(new IntDataElement(-1));
			locknode = new ScpiNode("LOCK", new ScpiCommand(new ScpiParameter[] { loparam }, new CommandUIAction(
				new SetLoBandLockDelegate(this.SetLoBandLock), loparam.DataElement)),
				new ScpiQuery(null,
					new QueryUIAction(new GetLoBandLockDelegate(this.GetLoBandLock), loparam.DataElement)
				, loparam));
			lobandnode.AddChild(locknode);

			//TGBand
			ScpiNode tgbandnode;
			sweepnode.AddChild(tgbandnode = new ScpiNode("TGBand"));
			var tgparam = new DecimalNumericParameter<int>(new IntDataElement(-1));
			locknode = new ScpiNode("LOCK", new ScpiCommand(new ScpiParameter[] { tgparam }, new CommandUIAction(
				new SetTgBandLockDelegate(this.SetTgBandLock), tgparam.DataElement)),
				new ScpiQuery(null,
					new QueryUIAction(new GetTgBandLockDelegate(this.GetTgBandLock), tgparam.DataElement)
				, tgparam));
			tgbandnode.AddChild(locknode);

			//SWPreselected
			ScpiNode swpresel;
			var used = new BoolParameter(new BooleanDataElement(false));
			var ydqPressel = new QueryUIAction(new SWPreselectedDelegate(this.GetSWPreselected), used.DataElement);
			var postq = new ScpiQuery(null, ydqPressel, used);
			// USED is query-only: it has a null command, so it reports the sweep engine's flag and
			// cannot be set.
			ScpiNode used2 = new ScpiNode("USED", (ScpiCommand)null, postq);
			swpresel = new ScpiNode("SWPResel");
			swpresel.AddChild(used2);
			prodnode.AddChild(swpresel);
		}

		private void SetHbandLock(int val)
		{
			// Writes with no cross-checks of its own, unlike SetLoBandLock and SetTgBandLock.
			_bandlock.Value = val;
		}

		private int GetHbandLock()
		{
			return _bandlock.Value;
		}

		private void OnChangedBandLock(object sender, EventArgs e)
		{
			int value = _bandlock.Value;
			// Any value other than -1 posts an advisory with that band number, for example lock 3
			// formats 3 into the message. Returning to -1 clears the message line.
			if (value != -1)
			{
				if (m_messageService != null)
				{
					m_messageService.PostAdvisoryMsg(string.Format(ApplicationResourceHelper.GetMessage(CommonResources.bandlock_advmsg), value));
				}
			}
			else if (m_messageService != null)
			{
				m_messageService.ClearMsgLine();
			}
		}

		private void SetLoBandLock(int val)
		{
			// The LO lock is only accepted while an RF band is locked and the value is within the
			// LO range. With the RF lock at -1, every value is rejected. With the RF lock at 2,
			// 1001 is rejected but -1 to 1000 are accepted. A rejection posts a settings-conflict
			// error and leaves the LO value unchanged.
			if (_bandlock.Value == -1 || val < _loBandlock.MinValue || val > _loBandlock.MaxValue)
			{
				if (m_messageService != null)
				{
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, string.Format(ApplicationResourceHelper.GetMessage(CommonResources.loband_not_allowed), val));
				}
				return;
			}
			_loBandlock.Value = val;
		}

		private int GetLoBandLock()
		{
			return _loBandlock.Value;
		}

		private void OnChangedLoBandLock(object sender, EventArgs e)
		{
			int value = _loBandlock.Value;
			if (value != -1)
			{
				if (m_messageService != null)
				{
					m_messageService.PostAdvisoryMsg(string.Format(ApplicationResourceHelper.GetMessage(CommonResources.loband_locked_msg), value));
				}
			}
			else if (m_messageService != null)
			{
				m_messageService.ClearMsgLine();
			}
		}

		private void OnChangedBandLockForLO(object sender, EventArgs e)
		{
			//RF band lock change and LO is lockec at AUTO
			int value = _bandlock.Value;
			// Only the unlocked case acts; changing from one RF band to another leaves the LO lock
			// as it was.
			if (value == -1)
			{
				_loBandlock.Value = -1;
			}
		}

		private void SetTgBandLock(int val)
		{
			// Out-of-range values are rejected before they reach the parameter: with the range -1
			// to 4, a value of 5 posts an error and keeps the old value.
			if (val < _tgBandlock.MinValue || val > _tgBandlock.MaxValue)
			{
				if (m_messageService != null)
				{
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, string.Format(ApplicationResourceHelper.GetMessage(CommonResources.tgband_not_allowed), val));
				}
				return;
			}
			_tgBandlock.Value = val;
		}

		private int GetTgBandLock()
		{
			return _tgBandlock.Value;
		}

		private void OnChangedTGBandLock(object sender, EventArgs e)
		{
			//TG band lock change
			int value = _tgBandlock.Value;
			if (value != -1)
			{
				if (m_messageService != null)
				{
					m_messageService.PostAdvisoryMsg(string.Format(ApplicationResourceHelper.GetMessage(CommonResources.tgband_locked_msg), value));
				}
			}
			else if (m_messageService != null)
			{
				m_messageService.ClearMsgLine();
			}
		}

		private delegate int GetHbandLockDelegate();
		private delegate int GetLoBandLockDelegate();
		private delegate int GetTgBandLockDelegate();
		private delegate void SetHbandLockDelegate(int val);
		private delegate void SetLoBandLockDelegate(int val);
		private delegate void SetTgBandLockDelegate(int val);
		private delegate bool SWPreselectedDelegate();

		private void EnsureParkYtfDisabled(object sender, EventArgs e)
		{
			// Each property is written only when it differs, so the handler does not raise the
			// value or enable change it is subscribed to once the setting is already off.
			if (_parkYTF.Value)
			{
				_parkYTF.Value = false;
			}

			if (_parkYTF.Enabled)
			{
				_parkYTF.Enabled = false;
			}

			_parkYTF.DisabledErrorMessage = "YTF not available on this model";
		}

		private void OnPresetted(object sender, EventArgs e)
		{
			//N9000A-T06 - Source Adder License check
			ILicenseHandler licenseHandler = LicenseHandlerHelper.GetLicenseHandler();
			// Without a license handler, a preset leaves the TG enable state as it was.
			if (licenseHandler == null)
			{
				return;
			}
				
			bool sourceAdderLicenseInstalled = licenseHandler.IsLicenseInstalled("N9000A-T06", GroupByEnum.SlotDesignator);
			bool tgHardwareLicenseInstalled = licenseHandler.IsLicenseInstalled("N9000A-507", GroupByEnum.SlotDesignator);
			// This only ever disables the TG band lock; nothing in this class re-enables it when
			// the licenses are present.
			if (!sourceAdderLicenseInstalled || !tgHardwareLicenseInstalled)
			{
				_tgBandlock.Enabled = false;
			}
		}

		// needed by SweepTune to see if preselector was used during the sweep
		private bool GetSWPreselected()
		{
			return _sweepEngine.SWPreselected;
		}
	}
}
