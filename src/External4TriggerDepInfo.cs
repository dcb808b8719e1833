/*
 * Guards the fourth external trigger input's level, slope, delay and delay-state parameters on
 * their first change. Each class reads the platform database flag "External4 Trigger Available".
 * If the flag is false, the class posts the no-external-trigger error and restores the parameter's
 * previous value. Only the delay class goes further when the input is present: after calling the
 * base FirstChange, it sets "External4 Trigger Delay State" true and passes the delay to
 * TriggerDelayDepInfo.CheckNegDelay.
 */
namespace BriroDor.Measurements {
	using System;
	using System.Collections;

	using Keysight.Ccl.Api;

	using BriroDor.Application;
	using BriroDor.Application.ResourceCatalog.files.Common;
	using BriroDor.InstInterfaces;
	using Keysight.SA.Data;
	using BriroDor.MAC;
	using BriroDor.Types;

	using global::Common.DR;

	public class External4TriggerLevelDepInfo : DataObjDepInfo {
		public External4TriggerLevelDepInfo(IDataDictionary dict) : base(dict["External4 Trigger Level"], dict, m_sups, null) {
			base.ConnectDataTouchedEvent();
		}
		public override void FirstChange() {
			Hashtable platdb = _data.SafeGet<Hashtable>("PlatformDatabase");
			// The flag is unboxed directly, so the platform database must carry this key as a bool
			// or the cast throws.
			bool ext4ExtTrigAvail = (bool)platdb["External4 Trigger Available"];
			if (ext4ExtTrigAvail)
				return;
			IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
			messageService.PostErrorMsg(ScpiStatusNumber.NoExtTrigAvailable, CommonResources.NoExtTrigAvailable);
			// Restoring PreviousValue makes the rejected write have no lasting effect on the
			// stored level.
			_externalObj.Value = _externalObj.PreviousValue;
		}
		/// <summary>
		/// An empty static array passed to the base constructor; it is initialized before any
		/// instance exists.
		/// </summary>
		private static Type[] m_sups = new Type[] {};
	}
	public class External4TriggerSlopeDepInfo : DataObjDepInfo {
		public External4TriggerSlopeDepInfo(IDataDictionary dict) : base(dict["External4 Trigger Slope"], dict, m_sups, null) {
			base.ConnectDataTouchedEvent();
		}
		public override void FirstChange() {
			Hashtable platdb = _data.SafeGet<Hashtable>("PlatformDatabase");
			bool ext4ExtTrigAvail = (bool)platdb["External4 Trigger Available"];
			if (ext4ExtTrigAvail)
				return;
			IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
			messageService.PostErrorMsg(ScpiStatusNumber.NoExtTrigAvailable, CommonResources.NoExtTrigAvailable);
			_externalObj.Value = _externalObj.PreviousValue;
		}
		private static Type[] m_sups = new Type[] {};
	}
	public class External4TriggerDelayDepInfo : DataObjDepInfo {
		public External4TriggerDelayDepInfo(IDataDictionary dict) : base(dict["External4 Trigger Delay"], dict, m_sups, null) {
			base.ConnectDataTouchedEvent();
		}
		public override void FirstChange() {
			// The base FirstChange runs before the availability check, so it runs even when the
			// edit is then rejected.
			base.FirstChange();
			Hashtable platdb = _data.SafeGet<Hashtable>("PlatformDatabase");
			bool ext4ExtTrigAvail = (bool) platdb["External4 Trigger Available"];
			if (!ext4ExtTrigAvail) {
				IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
				messageService.PostErrorMsg(ScpiStatusNumber.NoExtTrigAvailable, CommonResources.NoExtTrigAvailable);
				// After the revert, the method returns before the delay state or CheckNegDelay are
				// touched.
				_externalObj.Value = _externalObj.PreviousValue;
				return;
			}
			IBooleanParameter state = _data.SafeGet<IBooleanParameter>("External4 Trigger Delay State");
			// The delay state is switched on for any accepted delay edit, before the
			// negative-delay check is called.
			state.Value = true;
			TriggerDelayDepInfo.CheckNegDelay(_data, _externalObj);
		}
		private static Type[] m_sups = new Type[] {};
	}
	public class External4TriggerDelayStateDepInfo : DataObjDepInfo {
		public External4TriggerDelayStateDepInfo(IDataDictionary dict) : base(dict["External4 Trigger Delay State"], dict, m_sups, null) {
			base.ConnectDataTouchedEvent();
		}
		public override void FirstChange() {
			Hashtable platdb = _data.SafeGet<Hashtable>("PlatformDatabase");
			bool ext4ExtTrigAvail = (bool)platdb["External4 Trigger Available"];
			if (ext4ExtTrigAvail)
				return;
			IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
			messageService.PostErrorMsg(ScpiStatusNumber.NoExtTrigAvailable, CommonResources.NoExtTrigAvailable);
			// The delay-state edit itself is undone here, so the state stays at its earlier value
			// on an instrument without this input.
			_externalObj.Value = _externalObj.PreviousValue;
		}
		private static Type[] m_sups = new Type[] {};
	}
}
