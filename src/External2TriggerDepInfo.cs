/*
 * Guards four settings of the second external trigger input: level, slope, delay and delay state.
 * On a first change, each class reads the platform database flag "External2 Trigger Available".
 * When the flag is false, the class posts the no-external-trigger error and writes the parameter's
 * previous value back. Only the delay class does more when the input exists: it turns on its delay
 * state and hands the delay to TriggerDelayDepInfo.CheckNegDelay.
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

	public class External2TriggerLevelDepInfo : DataObjDepInfo {
		/// <summary>
		/// The base constructor receives the parameter found under this dictionary name, so that
		/// entry must exist. The static type array is already built here, because static field
		/// initializers run before any instance is created.
		/// </summary>
		public External2TriggerLevelDepInfo(IDataDictionary dict) : base(dict["External2 Trigger Level"], dict, m_sups, null) {
			base.ConnectDataTouchedEvent();
		}
		public override void FirstChange() {
			Hashtable platdb = _data.SafeGet<Hashtable>("PlatformDatabase");
			// The key must be present, since a missing Hashtable key yields null and unboxing null
			// to bool throws.
			bool ext2ExtTrigAvail = (bool) platdb["External2 Trigger Available"];
			if (ext2ExtTrigAvail)
				return;
			IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
			messageService.PostErrorMsg(ScpiStatusNumber.NoExtTrigAvailable, CommonResources.NoExtTrigAvailable);
			// Writing PreviousValue back undoes the rejected edit, so the level keeps the value it
			// had before the error was posted.
			_externalObj.Value = _externalObj.PreviousValue;
		}
		private static Type[] m_sups = new Type[] {};
	}
	public class External2TriggerSlopeDepInfo : DataObjDepInfo {
		public External2TriggerSlopeDepInfo(IDataDictionary dict) : base(dict["External2 Trigger Slope"], dict, m_sups, null) {
			base.ConnectDataTouchedEvent();
		}
		public override void FirstChange() {
			Hashtable platdb = _data.SafeGet<Hashtable>("PlatformDatabase");
			bool ext2ExtTrigAvail = (bool)platdb["External2 Trigger Available"];
			if (ext2ExtTrigAvail)
				return;
			IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
			messageService.PostErrorMsg(ScpiStatusNumber.NoExtTrigAvailable, CommonResources.NoExtTrigAvailable);
			_externalObj.Value = _externalObj.PreviousValue;
		}
		private static Type[] m_sups = new Type[] {};
	}
	public class External2TriggerDelayDepInfo : DataObjDepInfo {
		public External2TriggerDelayDepInfo(IDataDictionary dict) : base(dict["External2 Trigger Delay"], dict, m_sups, null) {
			base.ConnectDataTouchedEvent();
		}
		public override void FirstChange() {
			// Unlike the other three classes in this file, the delay class runs the base
			// FirstChange before it checks availability.
			base.FirstChange();
			Hashtable platdb = _data.SafeGet<Hashtable>("PlatformDatabase");
			bool ext2ExtTrigAvail = (bool) platdb["External2 Trigger Available"];
			if (!ext2ExtTrigAvail) {
				IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
				messageService.PostErrorMsg(ScpiStatusNumber.NoExtTrigAvailable, CommonResources.NoExtTrigAvailable);
				_externalObj.Value = _externalObj.PreviousValue;
				return;
			}
			IBooleanParameter state = _data.SafeGet<IBooleanParameter>("External2 Trigger Delay State");
			// The delay state is forced on before CheckNegDelay runs. This line is reached only
			// when the input exists, because the error path returns first.
			state.Value = true;
			TriggerDelayDepInfo.CheckNegDelay(_data, _externalObj);
		}
		private static Type[] m_sups = new Type[] {};
	}
	public class External2TriggerDelayStateDepInfo : DataObjDepInfo {
		public External2TriggerDelayStateDepInfo(IDataDictionary dict) : base(dict["External2 Trigger Delay State"], dict, m_sups, null) {
			base.ConnectDataTouchedEvent();
		}
		public override void FirstChange() {
			Hashtable platdb = _data.SafeGet<Hashtable>("PlatformDatabase");
			bool ext2ExtTrigAvail = (bool) platdb["External2 Trigger Available"];
			if (ext2ExtTrigAvail)
				return;
			IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
			messageService.PostErrorMsg(ScpiStatusNumber.NoExtTrigAvailable, CommonResources.NoExtTrigAvailable);
			_externalObj.Value = _externalObj.PreviousValue;
		}
		private static Type[] m_sups = new Type[] {};
	}
}
