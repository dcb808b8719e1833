/*
 * Keeps trigger holdoff, automatic trigger time and trigger-out settings consistent with other
 * instrument state. On every Adjust, the holdoff value and holdoff state classes recompute whether
 * holdoff is supported. It always is on non-Digital32 input; otherwise it is only if the platform
 * database has a true BbiqTriggerHoldoffSupported entry for the converted trigger source. When it
 * is not supported, they disable the parameter with a requires-hardware-trigger message. Editing a
 * holdoff or automatic trigger time turns the matching state on. The trigger-out class forces
 * Trig1Out to Off while source tracking uses a non-internal, digitally triggered source.
 */
namespace BriroDor.Measurements {
	using System;
	using System.Windows.Forms;

	using BriroDor.Application;
	using BriroDor.Application.ResourceCatalog.files.Common;
	using BriroDor.InstInterfaces;
	using Keysight.SA.Data;
	using BriroDor.MAC;
	using BriroDor.Measurements.Misc;
	using BriroDor.Types;
	using BriroDor.Utils;

	using global::Common.DR;

	// "Holdoff" type (Time or Off) (called by Apply Settings and Autopos)

	public class TriggerHoldoffDepInfo : DataObjDepInfo {
		/// <summary>
		/// Taken from the dictionary once in the constructor; its current value is read on each
		/// Adjust.
		/// </summary>
		private IEnumParameter m_triggerSource;
		private bool m_triggerHoldOffSupported = true;

		public TriggerHoldoffDepInfo(IDataDictionary dict) : base(dict["Trigger Holdoff"], dict, m_sups, null) {
			m_triggerSource = dict.SafeGet<IEnumParameter>("TriggerSource");
		}

		public override void FirstChange() {
			// The state is turned on only while it is enabled, so a holdoff edit cannot switch on
			// a state that the state class's Adjust has locked.
			IBooleanParameter state = (IBooleanParameter)_data["Trigger Holdoff State"];
			
			if (state.Enabled == true)
				state.Value = true;
		}
		public override void Adjust() {

			// Reset on each call so the result depends only on the current input port and trigger
			// source, not on an earlier Adjust.
			m_triggerHoldOffSupported = true;

			// enable trigger holdoff
			_data.SafeGet<ITimeParameter>("Trigger Holdoff").Enabled = true;
			if(IoUtils.InputPortValue == SignalInput.Digital32){
				// On Digital32 input the default is unsupported, and a missing platform key keeps
				// it that way.
				m_triggerHoldOffSupported = false; //init to false
				System.Collections.Hashtable platdb = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
				BriroDor.Types.TriggerSource trigSource = (BriroDor.Types.TriggerSource) this.m_triggerSource.Value;
				Types.TriggerSource bbiqTrigSource = TriggerUtils.ConvertTriggerSource(_data, trigSource);

				// The key is the prefix plus the converted source's enum name; a converted
				// PxiBackplane source, for example, looks up
				// "BbiqTriggerHoldoffSupportedPxiBackplane".
				if (platdb.ContainsKey("BbiqTriggerHoldoffSupported"+bbiqTrigSource.ToString())){
					m_triggerHoldOffSupported = (bool) platdb["BbiqTriggerHoldoffSupported"+bbiqTrigSource.ToString()];
				}
			} else {
				m_triggerHoldOffSupported = true; //always keep it true if the input is not BBIQ

			}
			if(m_triggerHoldOffSupported){
				_data.SafeGet<ITimeParameter>("Trigger Holdoff").Enabled = true;
			}else{
				_data.SafeGet<ITimeParameter>("Trigger Holdoff").Enabled = false;
				_data.SafeGet<ITimeParameter>("Trigger Holdoff").DisabledErrorMessage =
					ApplicationResourceHelper.GetMessage(CommonResources.RequiresHwTrigger); // there is no triggerHoldoffSupported

			}

			// base.Adjust runs last, on every path, after Enabled has been settled.
			base.Adjust();
		}

		/// <summary>
		/// Passed to the base constructor; it holds the TriggerSourceDepInfo and
		/// SignalInputPortDepInfo types.
		/// </summary>
		private static Type[] m_sups = new Type[] {
		                                          	typeof (TriggerSourceDepInfo),
													typeof (SignalInputPortDepInfo)
		                                          };
	}
	public class TriggerHoldoffStateDepInfo : DataObjDepInfo {
		private IEnumParameter m_triggerSource;
		private bool m_triggerHoldOffSupported = true;
		public TriggerHoldoffStateDepInfo(IDataDictionary dict) : base(dict["Trigger Holdoff State"], dict, m_sups, null) {
			m_triggerSource = dict.SafeGet<IEnumParameter>("TriggerSource");
		}

		public override void Adjust() {

			m_triggerHoldOffSupported = true;


			// enable trigger holdoff state
			_data.SafeGet<IBooleanParameter>("Trigger Holdoff State").Enabled = true;

			// The support decision mirrors the holdoff value class, so the value and its state are
			// enabled or disabled together.
			if(IoUtils.InputPortValue == SignalInput.Digital32){
				m_triggerHoldOffSupported = false; //init to false
				System.Collections.Hashtable platdb = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
				BriroDor.Types.TriggerSource trigSource = (BriroDor.Types.TriggerSource) this.m_triggerSource.Value;
				Types.TriggerSource bbiqTrigSource = TriggerUtils.ConvertTriggerSource(_data, trigSource);

				if (platdb.ContainsKey("BbiqTriggerHoldoffSupported"+bbiqTrigSource.ToString())){
					m_triggerHoldOffSupported = (bool) platdb["BbiqTriggerHoldoffSupported"+bbiqTrigSource.ToString()];
				}
			} else {
				m_triggerHoldOffSupported = true; //always keep it true if the input is not BBIQ

			}

			if(m_triggerHoldOffSupported){
				_data.SafeGet<IBooleanParameter>("Trigger Holdoff State").Enabled = true;
			}else{
				_data.SafeGet<IBooleanParameter>("Trigger Holdoff State").Enabled = true; // required, otherwise trigger holdoff won't get set to false during preset
				_data.SafeGet<IBooleanParameter>("Trigger Holdoff State").Value = false; // required, otherwise trigger holdoff won't get set to false during preset
				// Disabling comes only after false has been written, leaving the state off and
				// locked while holdoff is unsupported.
				_data.SafeGet<IBooleanParameter>("Trigger Holdoff State").Enabled = false;
				_data.SafeGet<IBooleanParameter>("Trigger Holdoff State").DisabledErrorMessage =
					ApplicationResourceHelper.GetMessage(CommonResources.RequiresHwTrigger); // there is no triggerHoldoffSupported
			}

			// As with the holdoff value, base.Adjust is called after the enabled state and value
			// are final.
			base.Adjust();


		}


		private static Type[] m_sups = new Type[] {
		                                          	typeof (TriggerSourceDepInfo),
													typeof (SignalInputPortDepInfo)
		                                          };
	}
	public class TriggerHoldoffTypeDepInfo : DataObjDepInfo {
		public TriggerHoldoffTypeDepInfo(IDataDictionary dict) : base(dict["Trigger Holdoff Type"], dict, m_sups, null) {
		}
		private static Type[] m_sups = new Type[] {};
	}
	public class AutoTriggerTimeDepInfo : DataObjDepInfo
	{
		public AutoTriggerTimeDepInfo(IDataDictionary dict) :
			base(dict["Automatic Trigger Time"], dict, m_sups, null)
		{ }

		public override void FirstChange()
		{
			// Unlike the holdoff value, this sets the state on with no check of Enabled.
			IBooleanParameter autoTrigDelayState = (IBooleanParameter)_data["Automatic Trigger Time State"];
			autoTrigDelayState.Value = true;
		}

		static private Type[] m_sups = new Type[] {};
	}
	public class AutoTriggerTimeStateDepInfo : DataObjDepInfo
	{
		public AutoTriggerTimeStateDepInfo(IDataDictionary dict) :
			base(dict["Automatic Trigger Time State"], dict, m_sups, null)
		{ }

		static private Type[] m_sups = new Type[] {};
	}
	public class TrigOutDepInfo : DataObjDepInfo {
		private IBooleanParameter m_escTrackingEnabled;
		private IEnumParameter m_escTrigger;

		public TrigOutDepInfo(IDataDictionary dict) :
			base(dict["Trig1Out"], dict, m_sups, null) {
			// This entry is optional. When it is absent, Adjust stops after base.Adjust and
			// Trig1Out keeps whatever the base left.
			m_escTrackingEnabled = dict.SafeGetIfExists<IBooleanParameter>("SourceTrackingEnabled");
			// Fetched with SafeGet, unlike the tracking flag, so this entry is required even
			// though it is read only when tracking exists.
			m_escTrigger = dict.SafeGet<IEnumParameter>("SourceTriggerType");
		}

		public override void Adjust() {
			base.Adjust();

			if (m_escTrackingEnabled == null)
				return;

			// Off is forced only if tracking is on, the source is not internal and its trigger
			// type is Digital. Because this runs after base.Adjust, it overrides whatever value
			// the base produced.
			if (m_escTrackingEnabled.Value.Equals(true) && !EscUtils.InternalSource() &&
				m_escTrigger.Value.Equals(ExternalSourceTrigger.Digital)) {
				_externalObj.Value = TrigOutMode.Off;
			}
		}

		private static Type[] m_sups = new Type[] {typeof (EscTrackingEnabledDepInfo)};
	}
}
