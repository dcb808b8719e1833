using System;
using System.Linq;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Common.DR;

namespace BriroDor.Measurements.VSA
{
	#region specialized DependencyInfos

	class TriggerRefLineDepInfo : VsaDepInfoBase
	{
		public TriggerRefLineDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
			: base(dict, targetKey, dependsOn)
		{
		}

		public override void Adjust()
		{
			// The target follows the slope value directly.
			IBooleanParameter slope = _data[SuperiorList[0]] as IBooleanParameter;
			IBooleanParameter holdoff = _externalObj as IBooleanParameter;
			holdoff.Value = slope.Value;
		}
	} // end TriggerRefLineDepInfo


	class TriggerExtHoldoffTypeDepInfo : VsaDepInfoBase
	{
		IEnumParameter _extTriggerHoldoffType;

		public TriggerExtHoldoffTypeDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
			: base(dict, targetKey, dependsOn)
		{
			_extTriggerHoldoffType = (IEnumParameter)_externalObj;
		}

		public override void Adjust()
		{
			IEnumParameter trigSlp = _data.SafeGet<IEnumParameter>(SuperiorList[0]);
			TriggerSlopeType slp = (TriggerSlopeType)(trigSlp as IDataObject).Value;
			bool isPositive = (slp == TriggerSlopeType.Positive);

			// Both members are enabled before the value is set, so that assigning either holdoff
			// type is accepted whatever the previous slope left disabled.
			_extTriggerHoldoffType.Members[(Enum)TriggerHoldoffType.Below].Enabled = true;
			_extTriggerHoldoffType.Members[(Enum)TriggerHoldoffType.Above].Enabled = true;
			// Positive slope maps to Below and any other slope to Above; the default follows the
			// same rule, so a preset keeps the pairing.
			_extTriggerHoldoffType.Value = isPositive ? TriggerHoldoffType.Below : TriggerHoldoffType.Above;
			_extTriggerHoldoffType.DefaultValue = isPositive ? TriggerHoldoffType.Below : TriggerHoldoffType.Above;

			// Only after the value is set is the unused member disabled, leaving one selectable
			// choice that matches the slope.
			_extTriggerHoldoffType.Members[(Enum)TriggerHoldoffType.Below].Enabled = isPositive;
			_extTriggerHoldoffType.Members[(Enum)TriggerHoldoffType.Above].Enabled = !isPositive;

			_extTriggerHoldoffType.Members[(Enum)TriggerHoldoffType.Below].DefaultEnableState = isPositive;
			_extTriggerHoldoffType.Members[(Enum)TriggerHoldoffType.Above].DefaultEnableState = !isPositive;
		}
	} // end TriggerExtHoldoffTypeDepInfo

	class UserGainDepInfo : VsaDepInfoBase
	{
		public UserGainDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn) : base(dict, targetKey, dependsOn)
		{
		}

		public override void Adjust()
		{
			//External Gain Option behavior differs depending on whether IQ input is selected input:
			//* for RF (non-IQ input) our option treats ExtIGain as a scalar amplitude.
			//Used by other VSAs to compensate attenuation differences between IQ OUTPUT1 and IQ OUTPUT2 on Baseband Generator (B8711A)
			//* for baseband we assume it is being used as an analyzer. External inputs are calibrated for the two Generator Output 
			//channels, and should be limited to +/-6dB.
			IRelativeAmplitudeParameter scExtGain = _data["ExtGainDb"] as IRelativeAmplitudeParameter;
			IAmplitudeParameter usrLin = _externalObj as IAmplitudeParameter;
			IBooleanParameter usrConstOn = _data[NameStringMeas.UserCalConstsOn] as IBooleanParameter;

			double extGainDb = scExtGain.Value;
			IEnumParameter inputPort = _data.SafeGet<IEnumParameter>("Input Port");
			// With IQ input the I-channel external gain replaces ExtGainDb; for every other input
			// the scalar ExtGainDb is used.
			if ((SignalInput)inputPort.Value == SignalInput.IQ)
			{
				IRelativeAmplitudeParameter extIGain = _data.SafeGet<IRelativeAmplitudeParameter>("BBIQ ExtIGain");
				extGainDb = extIGain.Value;
			}
			// User calibration constants are switched on only when the gain is nonzero; exactly 0
			// dB leaves them off, since the linear factor would be 1.
			usrConstOn.Value = (extGainDb != 0);
			// Converts dB gain to a linear correction with the sign flipped, so a gain is divided
			// out. Example: 6 dB gives 10^(-6/20), about 0.501; 0 dB gives exactly 1.
			usrLin.Value = Math.Pow(10, -extGainDb / 20);
		}
	} //end UserGainDepInfo


	class UserGain2DepInfo : VsaDepInfoBase
	{
		public UserGain2DepInfo(IDataDictionary dict, string targetKey, string[] dependsOn) : base(dict, targetKey, dependsOn)
		{
		}

		public override void Adjust()
		{
			//Warning!!! Do not simplify the target logic without scrutinization.
			//External Gain Option behavior differs depending on whether IQ input is selected input:
			//* for RF (non-IQ input) our option treats ExtIGain as a scalar amplitude.
			//Used by other VSAs to compensate attenuation differences between IQ OUTPUT1 and IQ OUTPUT2 on Baseband Generator (B8711A)
			//* for baseband we assume it is being used as an analyzer. External inputs are calibrated for the two Generator Output 
			//channels, and should be limited to +/-6dB.
			IBooleanParameter qGainCoupled = _data.SafeGet<IBooleanParameter>("BBIQ QgainCoupled");
			IRelativeAmplitudeParameter extIGain = _data.SafeGet<IRelativeAmplitudeParameter>("BBIQ ExtIGain");
			IRelativeAmplitudeParameter extQGain = _data.SafeGet<IRelativeAmplitudeParameter>("BBIQ ExtQGain");
			IAmplitudeParameter usrLin = _externalObj as IAmplitudeParameter;

			double extGainDb = extQGain.Value;
			// When Q gain is coupled, the Q channel takes the I-channel gain, so both channels get
			// the same correction.
			if (qGainCoupled.Value)
			{
				extGainDb = extIGain.Value;
			}

			IBooleanParameter usrConstOn = _data[NameStringMeas.UserCalConstsOn2] as IBooleanParameter;
			usrConstOn.Value = (extGainDb != 0);
			usrLin.Value = Math.Pow(10, -extGainDb / 20);
		}
	} //end UserGain2DepInfo


	/// <summary>
	/// Choose optimal Desired Range and Points, according to Current Microwave Path Control setting.
	/// </summary>
	public class UWPathControlDepInfo : VsaDepInfoBase
	{

		public UWPathControlDepInfo(IDataDictionary dict, string targetKey, string dependsOn)
			: base(dict, targetKey, new string[] { dependsOn })
		{
		}

		public override void Adjust()
		{
			IEnumParameter path = ExternalObject as IEnumParameter;
			IEnumParameter src = _data[SuperiorList[0]] as IEnumParameter;

			// IQ and TwinIQ inputs do not use the microwave path, so the control is disabled only
			// while this is the current measurement; otherwise it stays enabled.
			if (Measurement != null && Measurement.IsCurrentMeas)
			{
				if ((SignalInput)src.Value == SignalInput.IQ || (SignalInput)src.Value == SignalInput.TwinIQ)
				{
					path.Enabled = false;
					return;
				}
			}
			path.Enabled = true;

			// Support is checked only when no other setting started this change, so a chain of
			// dependent updates does not reset the path partway through.
			if (_dependencyResolver.Instigator == null)
			{
				CheckSupported();
			}
		}

		/* Reset this setting.
		 * */
		void CheckSupported()
		{
			IEnumParameter path = ExternalObject as IEnumParameter;
			bool supported = true;
			switch ((MicrowavePathEnum)path.Value)
			{
				case MicrowavePathEnum.BypassForVXA:
					supported = uWPathStateFactory.GetVxaFullPathEnabled(_data);
					break;
				case MicrowavePathEnum.LowNoise:
					supported = uWPathStateFactory.GetVxaLnpPathEnabled(_data);
					break;
				case MicrowavePathEnum.BypassForVSA:
					supported = MicrowavePathStateUtility.GetMpbPathEnabled(_data);
					break;
				case MicrowavePathEnum.Standard:
					break;
			}
			// An unsupported path falls back to BypassForVSA or Standard and posts a
			// settings-conflict error, so the change is never silent.
			if (!supported)
			{
				if (Measurement != null && (Measurement is VsaMeasurementBase))
				{
					path.Value = ((VsaMeasurementBase)Measurement).UWPathDefaultToBypass ? MicrowavePathEnum.BypassForVSA : MicrowavePathEnum.Standard;
				}
				else
				{
					// Standard is the fallback when there is no VSA measurement, since the bypass
					// preference cannot be read.
					path.Value = MicrowavePathEnum.Standard;
				}

				IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
				msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Microwave path setting changed.");
			}
		}
	}//end UWPathControlDepInfo


	/// <summary>
	/// Tell the hardware the relevant configuration and do hardware settings.
	/// </summary>
	public class UWPathHwDepInfo : VsaDepInfoBase
	{
		public UWPathHwDepInfo(IDataDictionary dict, string targetKey, string dependsOn)
			: base(dict, targetKey, new string[] { dependsOn })
		{
		}

		public override void Adjust()
		{
			IEnumParameter path = _data["Microwave Path Control"] as IEnumParameter;
			IEnumParameter uWPathControl = ExternalObject as IEnumParameter;

			// Maps the user-facing path choice to the hardware control type; any unknown value is
			// treated as Standard.
			switch ((MicrowavePathEnum)path.Value)
			{
				case MicrowavePathEnum.BypassForVXA:
					uWPathControl.Value = uWPathControlType.FullBypass;
					break;
				case MicrowavePathEnum.LowNoise:
					uWPathControl.Value = uWPathControlType.LowNoise;
					break;
				case MicrowavePathEnum.BypassForVSA:
					uWPathControl.Value = uWPathControlType.PreselBypass;
					break;
				case MicrowavePathEnum.Standard:
				default:
					uWPathControl.Value = uWPathControlType.Std;
					break;
			}

			//HW setting.
			VsaMeasurementBase meas = Measurement as VsaMeasurementBase;
			if (meas != null)
			{
				// Pushes the new control value to the hardware right away, keyed by the control
				// parameter.
				meas.SetHardwareParameter(uWPathControl.Key, true);
			}
		}

	} //end UWPathHwDepInfo
	#endregion

	#region VSA DepInfo Base

	public class VsaDepInfoBase : DataObjDepInfo
	{
		protected VsaDepInfoBase(IDataDictionary dict, IParameter targetVal) :
			base(targetVal, dict, new string[] { }, targetVal.Key)
		{
		}

		protected VsaDepInfoBase(IDataDictionary dict, string targetKey) :
			base(dict.SafeGet<IParameter>(targetKey), dict, new string[] { }, targetKey)
		{
		}

		protected VsaDepInfoBase(IDataDictionary dict, IParameter targetVal, string[] dependsOn) :
			base(targetVal, dict, dependsOn, targetVal.Key)
		{
		}

		protected VsaDepInfoBase(IDataDictionary dict, string targetKey, string[] dependsOn) :
			base(dict.SafeGet<IParameter>(targetKey), dict, dependsOn, targetKey)
		{
		}

		protected VsaDepInfoBase(IDataDictionary dict, string targetKey, string[] dependsOn, string name) :
			base(dict.SafeGet<IParameter>(targetKey), dict, dependsOn, name)
		{
		}

		protected int ActiveTrcInx
		{
			get
			{
				IIntParameter actTrace = _data[NameStringTraces.ActiveTrace] as IIntParameter;
				return actTrace.Value;
			}
		}

		public IVsaMeasurementBase Measurement
		{
			get
			{
				// Any missing link (service, current application or measurement) returns null, so
				// callers must handle null while the instrument is starting.
				IApplicationContainer appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
				if (appContainer != null)
				{
					IApplication app = appContainer.CurrentApplication as IApplication;
					if (app != null)
					{
						// we want to call the "GetMeasurement(string)" and 
						// try to get the measurement. If this method is called during startup
						// sequence, we should not fail.
						return app.GetMeasurement(_data.Name) as IVsaMeasurementBase;
					}
				}
				return null;
			}
		}

		protected bool IsBooting
		{
			get
			{
				// A missing measurement is treated as booting, so callers skip work that needs a
				// live measurement.
				if (Measurement == null || Measurement.IsBooting)
				{
					return true;
				}
				return false;
			}
		}

		public class NoRestartChangeGroup : IDisposable
		{
			private VsaMeasurementBase.ChangeGroup _grp;
			private bool _isPending;

			/// <summary>
			/// Captures the pending abort-and-restart flag so that Dispose can restore it, which
			/// cancels any restart requested inside the group. Throws if the measurement is not a
			/// VsaMeasurementBase.
			/// </summary>
			public NoRestartChangeGroup(VsaDepInfoBase depInfo)
			{
				_grp = (depInfo.Measurement as VsaMeasurementBase).NewChangeGroup();
				_isPending = _grp.IsAbortAndRestartPending;
			}

			public void Dispose()
			{
				// The saved flag must be restored before the group is disposed, or disposing would
				// act on restarts asked for inside the group.
				_grp.IsAbortAndRestartPending = _isPending;
				_grp.Dispose();
			}
		}

	} //end VsaDepInfoBase

	#endregion VSA DepInfo Base

	#region Generic DI
	/// <summary>
	/// This class accounts for the fact that a setting may also be included as a superior in its own DI. It's the caches solution to circular dependencies I could come up with in a short amount of time.
	/// </summary>
	public class PureSuperiorDepInfo : VsaDepInfoBase
	{

		public PureSuperiorDepInfo(IDataDictionary dict, IParameter targetVal) : base(dict, targetVal)
		{
		}

		public PureSuperiorDepInfo(IDataDictionary dict, string targetKey) : base(dict, dict.SafeGet<IParameter>(targetKey))
		{
		}

		public PureSuperiorDepInfo(IDataDictionary dict, string targetKey, string name) : base(dict, targetKey, new string[] { }, name)
		{
		}

		public PureSuperiorDepInfo(IDataDictionary dict, string targetKey, bool doFirstChangeIfTouched) : this(dict, targetKey)
		{
			// When set, touching the setting without changing its value also reaches the inferiors.
			if (doFirstChangeIfTouched)
			{
				ConnectDataTouchedEvent();
			}
		}

	} // end PureSuperiorDepInfo


	/// <summary>
	/// Switches the auto setting (the superior) off when the target is changed.
	/// </summary>
	public class AutoManDepInfo : VsaDepInfoBase
	{
		public AutoManDepInfo(IDataDictionary dict, string targetKey, string dependsOn) : base(dict, targetKey, new string[] { dependsOn })
		{
		}

		public AutoManDepInfo(IDataDictionary dict, string targetKey, string dependsOn, bool doFirstChangeIfTouched) :
			base(dict, targetKey, new string[] { dependsOn })
		{
			// When set, the first change is also triggered by the data-touched event, not only by
			// a value change.
			if (doFirstChangeIfTouched)
			{
				ConnectDataTouchedEvent();
			}
		}
		public override void FirstChange()
		{
			// A manual edit of the target turns its auto setting off.
			IBooleanParameter compare = _data[SuperiorList[0]] as IBooleanParameter;
			compare.Value = false;
		}
	} // end AutoManDepInfo


	/// <summary>
	/// Arrange values of boolean as a complement.
	/// </summary>
	public class BinaryInvertDepInfo : VsaDepInfoBase
	{
		public BinaryInvertDepInfo(IDataDictionary dict, string targetKey, string dependsOn) : base(dict, targetKey, new string[] { dependsOn })
		{
		}

		public override void Adjust()
		{
			IBooleanParameter ourValue = _externalObj as IBooleanParameter;
			IBooleanParameter sup = _data[SuperiorList[0]] as IBooleanParameter;
			ourValue.Value = !sup.Value;
		}

		public override void FirstChange()
		{
			IBooleanParameter ourValue = _externalObj as IBooleanParameter;
			IBooleanParameter sup = _data[SuperiorList[0]] as IBooleanParameter;
			// When the target is edited directly, the superior is set to its complement, so the
			// pair stays inverted in both directions.
			sup.Value = !ourValue.Value;
		}
	} //end BinaryInvertDepInfo

	#endregion Generic DI

	#region Graph parameter DIs

	/// <summary>
	/// Keeps UI and trace objects in sync, to overcome disconnection due to short lived objects created by GPSA.
	/// VSA only.
	/// Doesn't interact with the speciificed value (_value).
	/// Intended for Auto Scale, other Scale,  Ref Value,  Ref Position
	/// </summary>
	public class XScaleParameterDepInfo : VsaDepInfoBase
	{
		public XScaleParameterDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn) : base(dict, targetKey, dependsOn)
		{
		}

		public override void Adjust()
		{
			UpdateUIFromTrace();
		}


		public override void FirstChange()
		{
			int traceNumber = MeasUtil.KeyTrace(_externalObj.Key);
			bool isLog = _data.SafeGet<IBooleanParameter>(MeasUtil.KeyArray(NameStringTrace.XLog, traceNumber)).Value;
			if (isLog)
			{
				IEnumParameter refPos = _data[MeasUtil.KeyArray(NameStringTrace.XRefPos, traceNumber)] as IEnumParameter;
				XReferencePos refPosVal = (XReferencePos)refPos.Value;
				if (refPosVal == XReferencePos.Center)
				{
					// Log axes cannot use a Center reference, so it is forced to Right before the
					// edges are recomputed.
					refPos.Value = XReferencePos.Right; // Center not allowed for log, many functions set center conditionally so this is a robust catch.
				}
			}
			UpdateTraceFromUI();
		}

		/// <summary>
		/// Update XLeft, XRight from XRefValue, XRefPos, XWidth
		/// </summary>
		private void UpdateTraceFromUI()
		{
			int traceNumber = MeasUtil.KeyTrace(_externalObj.Key);
			IDoubleParameter left = _data[MeasUtil.KeyArray(NameStringTrace.XLeft, traceNumber)] as IDoubleParameter;
			IDoubleParameter right = _data[MeasUtil.KeyArray(NameStringTrace.XRight, traceNumber)] as IDoubleParameter;
			IDoubleParameter refVal = _data[MeasUtil.KeyArray(NameStringTrace.XRefValue, traceNumber)] as IDoubleParameter;
			IEnumParameter refPos = _data[MeasUtil.KeyArray(NameStringTrace.XRefPos, traceNumber)] as IEnumParameter;
			IDoubleParameter width = _data[MeasUtil.KeyArray(NameStringTrace.XWidth, traceNumber)] as IDoubleParameter;
			XReferencePos refPosVal = (XReferencePos)refPos.Value;

			// Edges are built from the reference point and width. Example: Center with ref 100 and
			// width 20 gives left 90, right 110.
			switch (refPosVal)
			{
				case XReferencePos.Left:
					left.Value = refVal.Value;
					right.Value = left.Value + width.Value;
					break;
				case XReferencePos.Center:
					left.Value = refVal.Value - width.Value / 2;
					right.Value = left.Value + width.Value;
					break;
				case XReferencePos.Right:
					right.Value = refVal.Value;
					left.Value = right.Value - width.Value;
					break;
				default:
					break;
			}
		} // end UpdateTraceFromUI

		/// <summary>
		/// Update XRefValue, XRefPos, XWidth from trace
		/// </summary>
		private void UpdateUIFromTrace()
		{
			UpdateUIEnableFromTrace();
			int traceNumber = MeasUtil.KeyTrace(_externalObj.Key);
			IDoubleParameter left = _data[MeasUtil.KeyArray(NameStringTrace.XLeft, traceNumber)] as IDoubleParameter;
			IDoubleParameter right = _data[MeasUtil.KeyArray(NameStringTrace.XRight, traceNumber)] as IDoubleParameter;
			IDoubleParameter refVal = _data[MeasUtil.KeyArray(NameStringTrace.XRefValue, traceNumber)] as IDoubleParameter;
			IEnumParameter refPos = _data[MeasUtil.KeyArray(NameStringTrace.XRefPos, traceNumber)] as IEnumParameter;
			IDoubleParameter width = _data[MeasUtil.KeyArray(NameStringTrace.XWidth, traceNumber)] as IDoubleParameter;
			XReferencePos refPosVal = (XReferencePos)refPos.Value;
			bool saveEnabled;

			// Update the even if not enabled, otherwise it is not saved (scpiFactoryObject workaround)
			saveEnabled = refVal.Enabled;
			refVal.Enabled = true;
			switch (refPosVal)
			{
				case XReferencePos.Left:
					refVal.Value = left.Value;
					break;
				case XReferencePos.Center:
					// Center takes the midpoint; left 90 and right 110 give 100.
					refVal.Value = (left.Value + right.Value) / 2;
					break;
				case XReferencePos.Right:
					refVal.Value = right.Value;
					break;
				default:
					break;
			}
			refVal.Enabled = saveEnabled;
			saveEnabled = width.Enabled;
			width.Enabled = true;
			// Width is always right minus left, whatever the reference position.
			width.Value = right.Value - left.Value;
			width.Enabled = saveEnabled;
		} // end UpdateUIFromTrace

		private void UpdateUIEnableFromTrace()
		{
			int traceNumber = MeasUtil.KeyTrace(_externalObj.Key);
			bool xScaleAuto = _data.SafeGet<IBooleanParameter>(MeasUtil.KeyArray(NameStringTrace.XScaleAuto, traceNumber)).Value;
			bool log = _data.SafeGet<IBooleanParameter>(MeasUtil.KeyArray(NameStringTrace.XLog, traceNumber)).Value;
			_data.SafeGet<IParameter>(MeasUtil.KeyArray(NameStringTrace.XRefValue, traceNumber)).Enabled = !xScaleAuto;
			_data.SafeGet<IParameter>(MeasUtil.KeyArray(NameStringTrace.XRefPos, traceNumber)).Enabled = !xScaleAuto;
			// Width is not editable on a log axis or in auto scale.
			_data.SafeGet<IParameter>(MeasUtil.KeyArray(NameStringTrace.XWidth, traceNumber)).Enabled = !xScaleAuto && !log;
			// When auto scale was just turned off, the edges are taken from the live trace, so the
			// manual scale starts where auto left it.
			if (!IsBooting && !xScaleAuto && _dependencyResolver.Instigator != null && _dependencyResolver.Instigator.Name == MeasUtil.KeyArray(NameStringTrace.XScaleAuto, traceNumber))
			{
				ITraceView tr = Measurement.Traces[traceNumber];
				_data.SafeGet<IDoubleParameter>(MeasUtil.KeyArray(NameStringTrace.XLeft, traceNumber)).Value = tr.XLeft;
				_data.SafeGet<IDoubleParameter>(MeasUtil.KeyArray(NameStringTrace.XRight, traceNumber)).Value = tr.XRight;
			}
		} // end UpdateUIEnableFromTrace
	} //end XScaleParameterDepInfo


	/// <summary>
	/// This is used for YPerDivision and YReference and it keeps both in sync with each other when the value
	/// is changed.
	/// </summary>
	class YRangeDepInfo : VsaDepInfoBase
	{

		public YRangeDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn) : base(dict, targetKey, dependsOn)
		{
		}

		/// <summary>
		/// The reference level in dBm or the impedance has changed
		/// </summary>
		public override void Adjust()
		{
			IDoubleParameter refVal = _externalObj as IDoubleParameter;
			IDoubleParameter refDBm = _data[SuperiorList[0].ToString()] as IDoubleParameter;
			IImpedanceParameter impedance = _data[SuperiorList[1].ToString()] as IImpedanceParameter;

			// Converts to volts peak and back again, so the dBm value is snapped to the one the
			// volt value can represent, and the two stay consistent.
			refVal.Value = MeasUtil.DbmToVpk(refDBm.Value, impedance.Value);
			refDBm.Value = MeasUtil.VpkToDbm(refVal.Value, impedance.Value);
		}

		/// <summary>
		/// When YReference is changed via the UI
		/// </summary>
		public override void FirstChange()
		{
			IDoubleParameter refDBm = _data[SuperiorList[0].ToString()] as IDoubleParameter;
			IDoubleParameter refVal = _externalObj as IDoubleParameter;
			IImpedanceParameter impedance = _data[SuperiorList[1].ToString()] as IImpedanceParameter;

			refDBm.Value = MeasUtil.VpkToDbm(refVal.Value, impedance.Value);
		}
	} //end YRangeDepInfo

	/// <summary>
	/// Sets the Hidden Range parameter based on RF or BBIQ option, and calls CorrectRange()
	/// Substitute for depinfo that was originally in RfParameterFactory. Moved here to reduce complexity.
	/// </summary>
	class RfBbiqRangeDepInfo : VsaDepInfoBase
	{
		private readonly System.Collections.Hashtable _platformDatabase;
		public RfBbiqRangeDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn) : base(dict, targetKey, dependsOn)
		{
			// Read once when constructed; a dictionary without this entry gives null here.
			_platformDatabase = dict["PlatformDatabase"] as System.Collections.Hashtable;
		}

		/// <summary>
		/// Sets the Hidden Range parameter based OptionRFOrBaseband setting.
		/// OptionRFOrBaseband  0 = RF  1=Baseband
		/// _range for RF is hardware dependent, so would be changed by the hardware, not useful to set it manually.
		/// RF is the dominant one. Once the RF is detected, we ignore the BBIQ. This may not be valid, but it will go
		/// as this is pending for some engineering decision to get how to handle the conflict between RF and BBIQ options.
		/// </summary>
		public override void Adjust()
		{
			VsaMeasurementBase theMeasurement = Measurement as VsaMeasurementBase;
			if (theMeasurement == null)
			{
				return;
			}

			IDoubleParameter yrange = ExternalObject as IDoubleParameter;
			IEnumParameter optionRFOrBaseband = _data[SuperiorList[0]] as IEnumParameter;

			if ((SignalInput)optionRFOrBaseband.Value == SignalInput.RF)
			{
				// Without dBm and impedance superiors (indexes 2 and 3) the RF range cannot be
				// computed, so nothing changes.
				if (SuperiorList.Count < 4)
				{
					return;
				}
				IDoubleParameter dbm = _data[SuperiorList[2]] as IDoubleParameter;
				IImpedanceParameter impedance = _data[SuperiorList[3]] as IImpedanceParameter;

				// Only enable setting the hardware if the hardware is really there.
				if (theMeasurement.Hardware != null)
				{
					if (theMeasurement.Hardware.IsConfigured)
					{
						// The platform database must hold a boolean "LOCanSweep", or the cast
						// throws.
						bool isLoFixed = !(bool)_platformDatabase["LOCanSweep"];
						// Hardware rounds the requested range to its nearest supported range; dBm
						// is then written back from that range.
						yrange.Value = theMeasurement.Hardware.RangeNearest(MeasUtil.DbmToVpk(dbm.Value, impedance.Value), isLoFixed);
						dbm.Value = MeasUtil.VpkToDbm(yrange.Value, impedance.Value);
						theMeasurement.IsRfBbiqRangDepInfoAdjustPending = false;
					}
					else
					{
						// Hardware not yet configured: the adjustment is marked pending for a
						// later retry instead of being applied now.
						theMeasurement.IsRfBbiqRangDepInfoAdjustPending = true;
					}
				}
			}
			else
			{
				IEnumParameter gainRange = _data[SuperiorList[1]] as IEnumParameter;
				// Baseband range is a fixed full scale in volts; a gain range not listed leaves 1.
				double scalar = 1;
				switch ((BbiqGainRange)gainRange.Value)
				{
					case BbiqGainRange.PlusMinusBasebandInputPlusOrMinus500mV:
						scalar = 0.5;
						break;
					case BbiqGainRange.PlusMinusBasebandInputPlusOrMinus250mV:
						scalar = 0.25;
						break;
					case BbiqGainRange.PlusMinusBasebandInputPlusOrMinus125mV:
						scalar = 0.125;
						break;
				}
				yrange.Value = scalar;
			}
		}
	} //end RfBbiqRangeDepInfo

	/// <summary>
	/// This is used for YRefPos external object, and it updates YRefPosEnum parameters.
	/// </summary>
	class YRefPosDepInfo : VsaDepInfoBase
	{
		private int _index0;

		public YRefPosDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn, int index0) : base(dict, targetKey, dependsOn)
		{
			_index0 = index0;
		}

		/// <summary>
		/// When YRefPos is changed via the UI
		/// </summary>
		public override void FirstChange()
		{
			int traceIndex = _index0 + 1;
			IEnumParameter enumParam = MeasUtil.StateIndex1(_data, NameStringTrace.YRefPosEnum, traceIndex) as IEnumParameter;
			IDoubleParameter doubleParam = MeasUtil.StateIndex1(_data, NameStringTrace.YRefPos, traceIndex) as IDoubleParameter;

			// Splits 0–100 into thirds: below about 33.3 is Bottom, above about 66.7 is Top,
			// anything else (including exactly the bounds) is Center.
			if (doubleParam.Value < 100 / 3.0)
			{
				enumParam.Value = YReferencePos.Bottom;
			}
			else if (doubleParam.Value > 100 * 2 / 3.0)
			{
				enumParam.Value = YReferencePos.Top;
			}
			else
			{
				enumParam.Value = YReferencePos.Center;
			}
		}

		/// <summary>
		/// When the enumParameter is changed, it is only from the CAL file load.
		/// </summary>
		public override void Adjust()
		{
			int traceIndex = _index0 + 1;
			IEnumParameter enumParam = MeasUtil.StateIndex1(_data, NameStringTrace.YRefPosEnum, traceIndex) as IEnumParameter;
			IDoubleParameter doubleParam = MeasUtil.StateIndex1(_data, NameStringTrace.YRefPos, traceIndex) as IDoubleParameter;
			// Each enum maps back to a fixed position (Top 100, Center 50, Bottom 0), so a value
			// loaded as an enum loses any in-between position.
			switch ((YReferencePos)enumParam.Value)
			{
				case YReferencePos.Top:
					doubleParam.Value = 100;
					break;
				case YReferencePos.Center:
					doubleParam.Value = 50;
					break;
				case YReferencePos.Bottom:
					doubleParam.Value = 0;
					break;
			}
		}
	} //end YRefPosDepInfo


	/// <summary>
	/// When YScaleLogLin is changed we update the YLogRatio and YPerDiv parameter enabled state.
	/// </summary>
	class YScaleLogLinDepInfo : VsaDepInfoBase
	{
		public YScaleLogLinDepInfo(IDataDictionary dict, string targetKey, string dependsOn) : base(dict, targetKey, new string[] { dependsOn })
		{
		}

		/// <summary>
		/// The superior must specify the trace Y coordinate type
		/// </summary>
		public override void Adjust()
		{
			int traceNumber = MeasUtil.KeyTrace(_externalObj.Key);
			IEnumParameter yyLogLin = _data[SuperiorList[0].ToString()] as IEnumParameter;
			YCoordinateType yCoordinateType = (YCoordinateType)yyLogLin.Value;
			// Only LogMagLin enables the log ratio; every other type enables per-division instead,
			// so exactly one of the two is editable.
			bool isLogLin = yCoordinateType == YCoordinateType.LogMagLin; //Log Mag uses fixed YPerDiv and can't be changed
			_data.SafeGet<IParameter>(MeasUtil.KeyArray(NameStringTrace.YLogRatio, traceNumber)).Enabled = isLogLin;
			_data.SafeGet<IParameter>(MeasUtil.KeyArray(NameStringTrace.YPerDiv, traceNumber)).Enabled = !isLogLin;
		} // end Adjust
	} //end YScaleLogLinDepInfo

	#endregion

} //end BriroDor.Measurements.VSA
