/*
 * Handles PXI backplane trigger settings. The slope and delay-state classes only bind their
 * dictionary entries. The delay class rejects edits when the platform database reports no
 * backplane trigger; otherwise it turns its delay state on and passes the delay to
 * TriggerDelayDepInfo.CheckNegDelay. The line class applies a check whenever the backplane drives
 * the trigger, the periodic timer sync or the gate. It keeps the backplane trigger-in line from
 * matching the analyzer trigger-out line by reverting or moving it, and it posts a
 * settings-conflict error.
 */
namespace BriroDor.Measurements {
	using System;

	using Keysight.Ccl.Api;

	using BriroDor.Application;
	using BriroDor.Application.ResourceCatalog.files.Common;
	using BriroDor.InstInterfaces;
	using Keysight.SA.Data;
	using BriroDor.MAC;
	using BriroDor.Types;

	using global::Common.DR;

	public class PxiBackplaneTriggerSlopeDepInfo : DataObjDepInfo {
		public PxiBackplaneTriggerSlopeDepInfo(IDataDictionary dict) : base(dict["Pxi Backplane Trigger Slope"], dict, m_sups, null) {
		}
		private static Type[] m_sups = new Type[] {};
	}
	public class PxiBackplaneTriggerDelayDepInfo : DataObjDepInfo {
		public PxiBackplaneTriggerDelayDepInfo(IDataDictionary dict) : base(dict["Pxi Backplane Trigger Delay"], dict, m_sups, null) {
			base.ConnectDataTouchedEvent();
		}
		public override void FirstChange() {
			base.FirstChange();
			System.Collections.Hashtable platdb = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
			// The flag must exist in the platform database as a bool, or the unboxing cast throws.
			bool PxiBackplaneTrigAvail = (bool) platdb["Pxi Backplane Trigger Available"];
			if (!PxiBackplaneTrigAvail) {
				IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
				messageService.PostErrorMsg(ScpiStatusNumber.NoExtTrigAvailable, CommonResources.NoExtTrigAvailable);
				_externalObj.Value = _externalObj.PreviousValue;
				return;
			}
			IBooleanParameter state = _data.SafeGet<IBooleanParameter>("Pxi Backplane Trigger Delay State");
			// The state is turned on only after the availability check passes; the error path
			// above returns first.
			state.Value = true;
			TriggerDelayDepInfo.CheckNegDelay(_data, _externalObj);
		}
		private static Type[] m_sups = new Type[] {};
	}
	public class PxiBackplaneTriggerDelayStateDepInfo : DataObjDepInfo {
		public PxiBackplaneTriggerDelayStateDepInfo(IDataDictionary dict) : base(dict["Pxi Backplane Trigger Delay State"], dict, m_sups, null) {
		}
		private static Type[] m_sups = new Type[] {};
	}
	public class PxiBackplaneTriggerLineDepInfo : DataObjDepInfo {
		/// <summary>
		/// These are fetched with SafeGetIfExists and null-checked before use in the source test,
		/// so a missing entry just drops that alternative.
		/// </summary>
		private IEnumParameter source, gateSource;
		private IBooleanParameter gateState;
		private IEnumParameter timerSyncSource;
		private IIntParameter pxiTrigInLine, anaTrigOutLine;
		private IEnumParameter anaTrigOut;

		public PxiBackplaneTriggerLineDepInfo(IDataDictionary dict) :
		base(dict["Pxi Backplane Trigger Line"], dict, m_sups, null) {
			this.source = dict.SafeGetIfExists<IEnumParameter>("TriggerSource");
			this.gateSource = dict.SafeGetIfExists<IEnumParameter>("GateSource");
			this.gateState = dict.SafeGetIfExists<IBooleanParameter>("GateState");
			this.timerSyncSource = dict.SafeGetIfExists<IEnumParameter>("Periodic Timer Sync Source");

			// This is the same object as _externalObj, cast to its integer interface, so every
			// write to _externalObj.Value below also changes pxiTrigInLine.Value.
			this.pxiTrigInLine = this._externalObj as IIntParameter;
			ISystemDataService sda = InstrumentServiceProvider.GetService<ISystemDataService>();
			// The trigger-out mode and line come from the system data service, not the measurement
			// dictionary. If the service is absent, both fields stay null.
			if (sda != null) {
				this.anaTrigOut = sda["Pxi Analyzer Trigger Out"] as IEnumParameter;
				this.anaTrigOutLine = sda["Pxi Analyzer Trigger Out Line"] as IIntParameter;
			}
		}

		/// <summary>
		/// FirstChange and Adjust run the same check, so a clash is handled both when this line is
		/// edited and on later adjustment.
		/// </summary>
		public override void FirstChange() {
			this.SetPxiBackPlaneTrigInLine();
		}

		public override void Adjust() {
			this.SetPxiBackPlaneTrigInLine();
		}

		private void SetPxiBackPlaneTrigInLine() {
			bool isSame = false;

			// Because && binds tighter than ||, this is three alternatives. The trigger source is
			// the backplane; or the trigger source is the periodic timer synced to the backplane;
			// or gating is on with the backplane as gate source.
			if (this.source != null && (TriggerSource) this.source.Value == TriggerSource.PxiBackplane ||
				this.source != null && this.timerSyncSource != null && (TriggerSource) this.source.Value == TriggerSource.PeriodicTimer &&
				(PeriodTrigSyncSource) this.timerSyncSource.Value == PeriodTrigSyncSource.PXIBackplane ||
				this.gateState != null && this.gateState != null && this.gateState.Value &&
				(TriggerSource) this.gateSource.Value == TriggerSource.PxiBackplane) {

				// A clash counts only when trigger-out is not in Int mode and both line numbers
				// are equal.
				if ((TrigOutMode) this.anaTrigOut.Value != TrigOutMode.Int && this.pxiTrigInLine.Value == this.anaTrigOutLine.Value) {
					isSame = true;
				}

				if (isSame) {
					// If this line was just changed into the clash, the edit is undone. For
					// example, previous 2, new 5, trigger-out on 5 gives back 2.
					if (this.pxiTrigInLine.Value != ((IIntParameter) this._externalObj).PreviousValue) {
						this._externalObj.Value = this._externalObj.PreviousValue;
					} else if (this.pxiTrigInLine.Value < 7) {
						this._externalObj.Value = this.pxiTrigInLine.Value + 1;
					} else {
						this._externalObj.Value = this.pxiTrigInLine.Value - 1;
					}

					// Error
					IMessageService messageSvc = InstrumentServiceProvider.GetService<IMessageService>();
					// The error is posted after the line has been moved, and it is skipped if no
					// message service is registered.
					if (messageSvc != null) {
						messageSvc.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
							"Trigger In port cannot be set to the same as trigger Out port");
					}
				}
			}
		}
		private static Type[] m_sups = new Type[] {typeof(TriggerSourceDepInfo), typeof(GateSourceDepInfo), typeof(PeriodicTriggerSyncSourceDepInfo)};
	}
}
