namespace BriroDor.Measurements
{
	using System;
	using System.Collections;

	using BriroDor.Application;
	using BriroDor.Application.ResourceCatalog.files.Common;
	using BriroDor.Data;
	using BriroDor.InstInterfaces;
	using BriroDor.Measurements.Misc;
	using BriroDor.Types;
	using BriroDor.Utils;

	using Keysight.Ccl.Api;
	using Keysight.SA.Data;

	using global::Common.DR;
	
	/// <summary>
	/// Dependency between trigger source parameter. depending on
	/// two parameters: Input, and EscTracking.
	/// Dependencies between TriggerSource and other parameters. 
	/// </summary>
	public abstract class TriggerSourceInpSpecDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Signal Input Setting in MeasData.
		/// </summary>
		SignalInput m_signalInputSetting;

		/// <summary>
		/// SupportedInput object depending on Data.Driver and Data.Driver.Preset.
		/// </summary>
		protected SupportedInputParameter m_supportedInput;

		/// <summary>
		/// Esc tracking parameter that TriggerSource depends on.
		/// </summary>
		private IBooleanParameter m_escTrackingEnabled;

		/// <summary>
		/// Esc trigger parameter that TriggerSource depends on.
		/// </summary>
		private IEnumParameter m_escTrigger;

		/// <summary>
		/// Wideband parameter that TriggerSource depends on.
		/// </summary>
		private IBooleanParameter m_wideband;

		/// <summary>
		/// Initialize the dependency.
		/// </summary>
		/// <param name="dict">Dictionary containing the object.</param>
		/// <param name="trigSourceParam">Trigger Source parameter with which this object is registered.</param>
		/// <param name="signalInputValue">Signal Input parameter value.</param>
		/// <param name="superiors">Name of the parameters that the trigger source depends on.</param>
		protected TriggerSourceInpSpecDepInfo(IDataDictionary dict, IEnumParameter trigSourceParam, SignalInput signalInputValue, string[] superiors) : base(trigSourceParam, dict, superiors)
		{
			m_signalInputSetting = signalInputValue;
			// This is null when the entry is missing or is not a SupportedInputParameter.
			m_supportedInput = dict["SupportedInputs"] as SupportedInputParameter;
			// SourceTrackingEnabled may not exist on every instrument.
			m_escTrackingEnabled = dict.SafeGetIfExists< IBooleanParameter >( "SourceTrackingEnabled" );
			// SourceTriggerType is fetched with SafeGet, not SafeGetIfExists, so it is treated as
			// required here even though tracking may be absent.
			m_escTrigger = dict.SafeGet< IEnumParameter >( "SourceTriggerType" );
			// This is null when the instrument has no wideband setting. The TV trigger updates and
			// the wideband support checks take that null.
			m_wideband = dict.SafeGetIfExists<IBooleanParameter>( "WideBandwidth" );
		}

		/// <summary>
		/// Fixes the change made to an illegal (according to dependencies) value.
		/// </summary>
		public override void FirstChange()
		{			
			// A TV choice is redirected to the hardware trigger first, so every later check sees
			// HwTrigger rather than Tv.
			if ( (TriggerSource)_externalObj.Value == TriggerSource.Tv )
			{
				// TV Trig is now in the HW-extension. As a result, the Frame configuration uses the
				// HwTrigger as the reference point.
				_externalObj.Value = TriggerSource.HwTrigger;
			}

			// IMessageService is need when posting error message.
			IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();

			// Without the baseband I/Q licence, any baseband I/Q trigger is rejected and the value
			// reverts to the previous one before the support checks below run.
			if (!IoUtils.BbiqIsLicensed)
			{
				TriggerSource ts = (TriggerSource)_externalObj.Value;
				if (ts == TriggerSource.BbIqRsTrigger1 || ts == TriggerSource.BbIqRsTrigger8 ||
					ts == TriggerSource.BbIqTriggers12 || ts == TriggerSource.BbIqTriggers14 || ts == TriggerSource.BbIqTriggers18 ||
					ts == TriggerSource.BbIqTriggers218)
				{
					msg.PostErrorMsg(ScpiStatusNumber.HardwareMissing, CommonResources.NotLicensed);
					// -- change value to current value
					_externalObj.Value = _externalObj.PreviousValue;
				}
			}

			// Whether the new value is OK.
			TriggerSource ts2 = (TriggerSource) _externalObj.Value;
			// The current choice must pass all three checks: signal path, measurement support and
			// wideband.
			bool signalPathSupport = TriggerUtils.SignalPathSupportsTriggerSource( m_signalInputSetting, IoUtils.BbiqSignalInputValue, ts2 );
			bool measurementSupport = TriggerUtils.IsEnabledForMeasurement(TriggerUtils.MeasurementSupportsTriggerSource( _data, ts2) );
			bool widebandSupport = TriggerUtils.RbwSupportsTriggerSource(m_wideband, ts2);

			// The TV trigger state is refreshed before the early return, so it stays current even
			// when the value is accepted.
			if (ts2 != TriggerSource.TvTrigger)
			{
				this.UpdateTvTriggers();
			}
			if ( signalPathSupport && measurementSupport && widebandSupport)
			{
				return;
			}

			// If NOT, err.
			if ( !measurementSupport )
			{
				// A member-specific disabled message, such as the tracking conflict set in
				// UpdateSupportTrigger, is preferred over the generic unsupported text.
				if (((IEnumParameter)_externalObj).GetEnumMemberInfo((TriggerSource)_externalObj.Value).DisabledErrorMessage != "")
				{
					msg.PostErrorMsg(
						ScpiStatusNumber.SettingsConflict,
						_externalObj.DisabledErrorMessage);
				}
				else
				{
					msg.PostErrorMsg(
						ScpiStatusNumber.SettingsConflict,
						CommonResources.UnSupported);
				}
			}
			else if ( widebandSupport )
			{
				msg.PostErrorMsg(
					ScpiStatusNumber.SettingsConflict,
					TriggerUtils.FormatTriggerNotAvailableWithInputMsg((TriggerSource)_externalObj.Value, m_signalInputSetting));
			}
			else
			{
				msg.PostErrorMsg(
					ScpiStatusNumber.SettingsConflict,
					TriggerUtils.FormatTriggerNotAvailableWithWidebandMsg(ts2));
			}
			// Value <= Previous Value.
			TriggerSource prevTS = (TriggerSource) _externalObj.PreviousValue;
			TriggerSource defaultTS = (TriggerSource) _externalObj.DefaultValue;
			// Fallback order is previous value, then default, then Immediate. Each candidate must
			// pass the same input, measurement and wideband checks, so the final value is one of
			// these three.
			if (TriggerUtils.InputSupportsTriggerSource(m_signalInputSetting, prevTS)
				&& TriggerUtils.IsEnabledForMeasurement(TriggerUtils.MeasurementSupportsTriggerSource(_data, prevTS))
				&& TriggerUtils.RbwSupportsTriggerSource(m_wideband, prevTS))
			{
				_externalObj.Value = prevTS;
			}
			// PreviousValue is not adequate either? Value <= Default Value.
			else if (TriggerUtils.InputSupportsTriggerSource(m_signalInputSetting, defaultTS)
				&& TriggerUtils.IsEnabledForMeasurement(TriggerUtils.MeasurementSupportsTriggerSource(_data, defaultTS))
				&& TriggerUtils.RbwSupportsTriggerSource(m_wideband, defaultTS))
			{
				_externalObj.Value = defaultTS;
			}
			// Nothing works? Value <= 0.
			else
			{
				// Immediate is the last resort and is set without checking any support.
				_externalObj.Value = TriggerSource.Immediate;
			}
			// The state is refreshed again because the fallback may have changed the value.
			this.UpdateTvTriggers();
		}
		
		/// <summary>
		/// Adjusts this instance.
		/// </summary>
		public override void Adjust()
		{
			// The tracking parameter is optional, so the support levels are only recomputed on
			// instruments that have it. This runs first so the measurement-support check below
			// sees the new levels.
			if (m_escTrackingEnabled != null)
			{
				UpdateSupportTrigger();
			}

			// Current value.
			var ts2 = (TriggerSource) _externalObj.Value;
			// Whether the current value is OK.
			bool signalPathSupport = TriggerUtils.SignalPathSupportsTriggerSource( m_signalInputSetting, IoUtils.BbiqSignalInputValue, ts2 );
			bool measurementSupport = TriggerUtils.IsEnabledForMeasurement(TriggerUtils.MeasurementSupportsTriggerSource( _data, ts2) );
			bool widebandSupport = TriggerUtils.RbwSupportsTriggerSource(m_wideband, ts2);

			if (ts2 != TriggerSource.TvTrigger)
			{
				this.UpdateTvTriggers();
			}
			// If the current value is OK, return.
			if ( signalPathSupport && measurementSupport && widebandSupport)
			{
				return;
			}

			// If current value is not OK, err.
			IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
			// This repeats the error selection in FirstChange so both paths report the same way.
			if ( !measurementSupport )
			{
				if (((IEnumParameter)_externalObj).GetEnumMemberInfo((TriggerSource)_externalObj.Value).DisabledErrorMessage != "")
				{
					msg.PostErrorMsg(
						ScpiStatusNumber.SettingsConflict,
						_externalObj.DisabledErrorMessage);
				}
				else
				{
					msg.PostErrorMsg(
						ScpiStatusNumber.SettingsConflict,
						CommonResources.UnSupported);
				}
			}
			else if ( widebandSupport )
			{
				msg.PostErrorMsg(
					ScpiStatusNumber.SettingsConflict,
					TriggerUtils.FormatTriggerNotAvailableWithInputMsg((TriggerSource)_externalObj.Value, m_signalInputSetting));
			}
			else
			{
				msg.PostErrorMsg(
					ScpiStatusNumber.SettingsConflict,
					TriggerUtils.FormatTriggerNotAvailableWithWidebandMsg(ts2));
			}
			// Value <= Default Value
			TriggerSource defaultTS = (TriggerSource) _externalObj.DefaultValue;
			if (TriggerUtils.InputSupportsTriggerSource(m_signalInputSetting, defaultTS)
				&& TriggerUtils.IsEnabledForMeasurement(TriggerUtils.MeasurementSupportsTriggerSource(_data, defaultTS))
				&& TriggerUtils.RbwSupportsTriggerSource(m_wideband, defaultTS))
			{
				_externalObj.Value = defaultTS;
			}
			// Default Value is not adequate? Value <= 0.
			else
			{
				_externalObj.Value = TriggerSource.Immediate;
			}
			// The value may have changed, so the TV trigger enable state is refreshed.
			this.UpdateTvTriggers();
		}
		
		/// <summary>
		/// Updates the support trigger.
		/// </summary>
		private void UpdateSupportTrigger()
		{
			IEnumParameter esc_triggerSource = (IEnumParameter)_externalObj;
			EnumMemberInfo Esc_externalSupport = esc_triggerSource.GetEnumMemberInfo(TriggerSource.ExternalSource);
			EnumMemberInfo Esc_digitalIF = esc_triggerSource.GetEnumMemberInfo(TriggerSource.External2);
			Hashtable platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");
			// Each platform-database flag is cast straight to bool, so all five keys must be
			// present and hold booleans before external-source tracking is on.
			bool external2SupportsESC = (bool) platformDatabase["External2 Trigger Available"];
			bool external3SupportsESC = (bool) platformDatabase["External3 Trigger Available"];
			bool external4SupportsESC = (bool) platformDatabase["External4 Trigger Available"];
			bool pxiTriggerSupportsESC = (bool) platformDatabase["Pxi Backplane Trigger Available"];
			bool internalSupportsESC = (bool) platformDatabase["Internal Trigger Available"];

			// Support levels are only changed while tracking is on and the source is not internal.
			// Otherwise every listed external source is set back to full support, and the internal
			// trigger is too when the platform allows it.
			if(m_escTrackingEnabled.Value && !EscUtils.InternalSource())
			{
				if ((ExternalSourceTrigger)m_escTrigger.Value == ExternalSourceTrigger.Frequency)
				{
					// The conflict text is stored on both the enum member and the parameter, so a
					// later rejection in Adjust or FirstChange can post it as the disabled-error
					// message.
					Esc_externalSupport.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.EscTriggerConflict);
					_externalObj.DisabledErrorMessage = Esc_externalSupport.DisabledErrorMessage;
					// With frequency tracking, the external-source trigger stays visible but
					// cannot be picked, and the other external inputs the platform offers are
					// opened up.
					TriggerUtils.SetMeasurementSupportsTriggerSource(_data,TriggerSource.ExternalSource,TriggerUtils.MeasurementSupportLevel.DisabledButVisible);
					if(external2SupportsESC) 
					{
						TriggerUtils.SetMeasurementSupportsTriggerSource(_data,TriggerSource.External2,TriggerUtils.MeasurementSupportLevel.FullSupport);
					}
					if(external3SupportsESC) 
					{
						TriggerUtils.SetMeasurementSupportsTriggerSource(_data,TriggerSource.External3,TriggerUtils.MeasurementSupportLevel.FullSupport);
					}
					if(external4SupportsESC) 
					{
						TriggerUtils.SetMeasurementSupportsTriggerSource(_data,TriggerSource.External4,TriggerUtils.MeasurementSupportLevel.FullSupport);
					}
					if(pxiTriggerSupportsESC)
					{
						TriggerUtils.SetMeasurementSupportsTriggerSource(_data,TriggerSource.PxiTrigger,TriggerUtils.MeasurementSupportLevel.FullSupport);
					}
				}
				else if ((ExternalSourceTrigger)m_escTrigger.Value == ExternalSourceTrigger.DigitalIF)
				{

					Esc_digitalIF.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.EscTriggerConflict);
					_externalObj.DisabledErrorMessage = Esc_digitalIF.DisabledErrorMessage;
					// With digital IF tracking, External2 is the blocked input instead, and the
					// external-source trigger is restored.
					TriggerUtils.SetMeasurementSupportsTriggerSource(_data,TriggerSource.ExternalSource,TriggerUtils.MeasurementSupportLevel.FullSupport);
					TriggerUtils.SetMeasurementSupportsTriggerSource(_data,TriggerSource.External2,TriggerUtils.MeasurementSupportLevel.DisabledButVisible);
					if(pxiTriggerSupportsESC)
					{
						TriggerUtils.SetMeasurementSupportsTriggerSource(_data,TriggerSource.PxiTrigger,TriggerUtils.MeasurementSupportLevel.FullSupport);
					}
				}
				else if ((ExternalSourceTrigger)m_escTrigger.Value == ExternalSourceTrigger.AbsoluteTime)
				{
					TriggerUtils.SetMeasurementSupportsTriggerSource(_data,TriggerSource.ExternalSource,TriggerUtils.MeasurementSupportLevel.FullSupport);
					if(external2SupportsESC) 
					{
						TriggerUtils.SetMeasurementSupportsTriggerSource(_data,TriggerSource.External2,TriggerUtils.MeasurementSupportLevel.FullSupport);
					}
					if(pxiTriggerSupportsESC)
					{
						TriggerUtils.SetMeasurementSupportsTriggerSource(_data,TriggerSource.PxiTrigger,TriggerUtils.MeasurementSupportLevel.FullSupport);
					} 
				}
			}
			else
			{
				TriggerUtils.SetMeasurementSupportsTriggerSource(_data,TriggerSource.ExternalSource,TriggerUtils.MeasurementSupportLevel.FullSupport);
				if(external2SupportsESC)
				{
					TriggerUtils.SetMeasurementSupportsTriggerSource(_data,TriggerSource.External2,TriggerUtils.MeasurementSupportLevel.FullSupport);
				}
				if(pxiTriggerSupportsESC)
				{
					TriggerUtils.SetMeasurementSupportsTriggerSource(_data,TriggerSource.PxiTrigger,TriggerUtils.MeasurementSupportLevel.FullSupport);
				}
				if(internalSupportsESC)
				{
					TriggerUtils.SetMeasurementSupportsTriggerSource(_data,TriggerSource.InternalTrigger,TriggerUtils.MeasurementSupportLevel.FullSupport);
				}
			}
		}

		/// <summary>
		/// Updates the state of the tv triggers.
		/// </summary>
		private void UpdateTvTriggers()
		{
			// If the wideband parameter exists, then TriggerSource.TvTrigger exists.
			if (m_wideband != null)
			{
				this.SetTvTriggerState(_data.SafeGet<IEnumParameter<TriggerSource>>( "TriggerSource" ));
				this.SetTvTriggerState((IEnumParameter<TriggerSource>) _externalObj);
			}
		}

		/// <summary>
		/// Sets the state of the tv trigger.
		/// </summary>
		/// <param name="param">The parameter.</param>
		private void SetTvTriggerState(IEnumParameter<TriggerSource> param)
		{
			EnumMemberInfo tvTrigger = param.GetEnumMemberInfo( TriggerSource.TvTrigger );
			// If Wideband, disable TvTrigger; otherwise, enable TvTrigger.
			if ( m_wideband.Value )
			{
				// The error number and message are set together, so a rejected TV choice posts a
				// settings conflict.
				tvTrigger.DisabledErrorMessage = TriggerUtils.FormatTriggerNotAvailableWithWidebandMsg(TriggerSource.TvTrigger);
				tvTrigger.DisabledErrorNumber = ScpiStatusNumber.SettingsConflict;
				tvTrigger.Enabled = false;
			}
			else
			{
				// Clearing the message makes the measurement path fall back to the generic text if
				// this member is rejected later.
				tvTrigger.DisabledErrorMessage = String.Empty;
				tvTrigger.Enabled = true;
			}
		}
		
		/// <summary>
		/// Creates the trigger source inp spec dep info.
		/// </summary>
		/// <param name="dict">The dictionary.</param>
		/// <param name="trigSourceParam">The trig source param.</param>
		/// <param name="signalInputValue">The signal input value.</param>
		/// <returns></returns>
		public static TriggerSourceInpSpecDepInfo CreateTriggerSourceInpSpecDepInfo( IDataDictionary dict, IEnumParameter trigSourceParam, SignalInput signalInputValue )
		{
			// Every RF variant maps to the RF dependency. The RF class always passes
			// SignalInput.Rf to the base, whichever variant selected it.
			switch( signalInputValue )
			{
				case SignalInput.Rf:
				case SignalInput.RfFixedPreselected:
				case SignalInput.RfPreselected:
					return new TriggerSourceRfInputDepInfo( dict, trigSourceParam );
				case SignalInput.IqWideband:
					return new TriggerSourceIQInputDepInfo( dict, trigSourceParam );
				case SignalInput.IqPreselected:
				case SignalInput.IqWidebandB2000:
					// Only the RF and wideband I/Q inputs get a dependency, so callers must handle
					// null for every other input.
					return null;
				default:
					return null;
			}
		}
	}
}
