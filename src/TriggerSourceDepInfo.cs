/*
 * Validates and corrects the TriggerSource parameter. The constructor reads hardware availability
 * flags from the platform database once. FirstChange handles a new value by running checks in
 * sequence: it reverts unavailable or unlicensed sources with a HardwareMissing error, maps
 * GateVideo to Video, checks the source against the signal path, and falls back to the previous
 * value, then the default, then Immediate. Adjust runs when the signal input superiors change and
 * falls back to the default, then Immediate, posting an advisory instead of an error. Both paths
 * end by tying IF Dithering to whether the source is Immediate.
 */
using Common.DR;

using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa;

using Keysight.Ccl.Api;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	public class TriggerSourceDepInfo : DataObjDepInfo
    {
		/// <summary>
		/// Its value is cast to SignalInput before compatibility checks.
		/// </summary>
		protected IEnumParameter	m_signalInputPort;
        /// <summary>
        /// Null when the dictionary entry is missing or has another type; Adjust then treats every
        /// input as supported.
        /// </summary>
        protected SupportedInputParameter m_supportedInput;

		/// <summary>
		/// Read once in the constructor, so later changes to the platform database are not seen
		/// here.
		/// </summary>
		protected bool				m_ext1Allowed;
		protected bool				m_ext2Allowed;
		protected bool				m_ext3Allowed;
		protected bool				m_ext4Allowed;
		protected bool				m_pxiAllowed;
		protected bool				m_internalAllowed;

		/// <summary>
		/// Each of the six availability keys must be present and hold a bool. Unboxing a missing
		/// Hashtable entry throws.
		/// </summary>
		public TriggerSourceDepInfo(IDataDictionary dict, IEnumParameter signalInputPort)
			: base((IParameter)dict[ "TriggerSource" ], m_sups)
		{
			_data = dict;
			m_signalInputPort = signalInputPort;
            m_supportedInput = dict["SupportedInputs"] as SupportedInputParameter;

			var platformDb = dict.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
			m_ext2Allowed = (bool)platformDb["External2 Trigger Available"];
			m_ext1Allowed = (bool)platformDb["External1 Trigger Available"];

			m_ext3Allowed = (bool)platformDb["External3 Trigger Available"];
			m_ext4Allowed = (bool)platformDb["External4 Trigger Available"];

			m_pxiAllowed = (bool)platformDb["Pxi Backplane Trigger Available"];
			m_internalAllowed = (bool)platformDb["Internal Trigger Available"];
		}

		/// <summary>
		/// Superiors are named by type name, which matches the string-array base constructor.
		/// </summary>
		private static string[] m_sups = new string[] {
			typeof(TriggerSignalInputDepInfo).Name,
			typeof(TriggerBbiqSignalInputDepInfo).Name
		};

		public override void FirstChange()
		{
			// Check for set stuff.
			TriggerSourceSetParameter setParam = _externalObj as TriggerSourceSetParameter;
			// A set parameter that is partway through changing its selected key is left alone
			// until that finishes.
			if ((setParam != null) && (setParam.SelectedKeyChangeInProcess))
			{
				return;
			}

			var messageProvider = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();

			//Error out if we are doing External1 trigger when it's not available
			if ((TriggerSource)_externalObj.Value == TriggerSource.External1 && !m_ext1Allowed)
			{
				messageProvider.PostErrorMsg(ScpiStatusNumber.HardwareMissing,
					BriroDor.Application.ResourceCatalog.files.Common.CommonResources.SA_EXT_TRIG_NOT_AVAILABLE);
				// Each check re-reads Value, so later checks see the reverted value rather than
				// the rejected one.
				_externalObj.Value = _externalObj.PreviousValue;
			}

			//Error out if we are doing External2 trigger and its not allowed
			if ((TriggerSource)_externalObj.Value == TriggerSource.External2 && !m_ext2Allowed)
			{
				messageProvider.PostErrorMsg(ScpiStatusNumber.HardwareMissing,
					BriroDor.Application.ResourceCatalog.files.Common.CommonResources.SA_EXT_TRIG_NOT_AVAILABLE);
				_externalObj.Value = _externalObj.PreviousValue;
			}

			//Error out if we are doing External3 trigger when it's not available
			if ((TriggerSource)_externalObj.Value == TriggerSource.External3 && !m_ext3Allowed)
			{
				messageProvider.PostErrorMsg(ScpiStatusNumber.HardwareMissing,
					BriroDor.Application.ResourceCatalog.files.Common.CommonResources.SA_EXT_TRIG_NOT_AVAILABLE);
				_externalObj.Value = _externalObj.PreviousValue;
			}

			//Error out if we are doing External4 trigger when it's not available
			if ((TriggerSource)_externalObj.Value == TriggerSource.External4 && !m_ext4Allowed)
			{
				messageProvider.PostErrorMsg(ScpiStatusNumber.HardwareMissing,
					BriroDor.Application.ResourceCatalog.files.Common.CommonResources.SA_EXT_TRIG_NOT_AVAILABLE);
				_externalObj.Value = _externalObj.PreviousValue;
			}

			//Error out if we are doing PXI Backplane (PXI3) trigger when it's not available
			if ((TriggerSource)_externalObj.Value == TriggerSource.PxiBackplane && !m_pxiAllowed)
			{
				messageProvider.PostErrorMsg(ScpiStatusNumber.HardwareMissing,
					BriroDor.Application.ResourceCatalog.files.Common.CommonResources.SA_EXT_TRIG_NOT_AVAILABLE);
				_externalObj.Value = _externalObj.PreviousValue;
			}

			//Error out if we are doing Internal trigger when it's not available
			if ((TriggerSource)_externalObj.Value == TriggerSource.Internal && !m_internalAllowed)
			{
				messageProvider.PostErrorMsg(ScpiStatusNumber.HardwareMissing,
					BriroDor.Application.ResourceCatalog.files.Common.CommonResources.SA_EXT_TRIG_NOT_AVAILABLE);
				_externalObj.Value = _externalObj.PreviousValue;
			}

			//If someone tries setting a gated trigger when it's not available
			if ((TriggerSource)_externalObj.Value == TriggerSource.GateVideo)
			{
				// GateVideo is replaced by Video without posting any message.
				_externalObj.Value = TriggerSource.Video;
			}

			// see if a licensed feature is needed and present
			if (!IoUtils.BbiqIsLicensed)
			{
				// BBIQ sources are rejected only when BBIQ is unlicensed. Any other source passes
				// this check.
				TriggerSource triggerSource = (TriggerSource)_externalObj.Value;
				if ((triggerSource == TriggerSource.BbiqMagnitude) ||
					(triggerSource == TriggerSource.BbiqIDemod) ||
					(triggerSource == TriggerSource.BbiqQDemod) ||
					(triggerSource == TriggerSource.BbiqIInput) ||
					(triggerSource == TriggerSource.BbiqQInput) ||
					(triggerSource == TriggerSource.BbiqAuxMag))
				{
					messageProvider.PostErrorMsg(ScpiStatusNumber.HardwareMissing,
						BriroDor.Application.ResourceCatalog.files.Common.CommonResources.MSG_NO_BBIQ);
					_externalObj.Value = _externalObj.PreviousValue;
				}
			}

			// The advisory is cleared for every source except LineTrigger.
			if (!((TriggerSource)_externalObj.Value).Equals(TriggerSource.LineTrigger))
			{
				IMessageService messageServiceProvider = InstrumentServiceProvider.GetService<IMessageService>();
				messageServiceProvider.ClearAdvisoryMsg(BriroDor.Application.ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.SA_ADVZ_TGOFF));
			}

			// Runs for set parameters too, because the return for them comes only after this call.
			UpdateIfDithering();


			// Set parameters skip the signal path check below.
			if (setParam != null)
				return;

			var inputParam = (SignalInput) m_signalInputPort.Value;
			// For example, if the input cannot carry External1, an error is posted. The value then
			// becomes the previous source if the input supports it, otherwise the default,
			// otherwise Immediate.
			if (!TriggerUtils.SignalPathSupportsTriggerSource(inputParam, IoUtils.BbiqSignalInputValue,
				(TriggerSource) _externalObj.Value))
			{
				messageProvider.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
					TriggerUtils.FormatTriggerNotAvailableWithInputMsg((TriggerSource)_externalObj.Value,
					inputParam));

				// if the current trigger source works with the input use that, else
				// use our preceived value if that works, else to to our default value
				if (TriggerUtils.InputSupportsTriggerSource(inputParam, (TriggerSource)_externalObj.PreviousValue))
				{
					_externalObj.Value = _externalObj.PreviousValue;
				}
				else if (TriggerUtils.InputSupportsTriggerSource(inputParam, (TriggerSource)_externalObj.DefaultValue))
				{
					_externalObj.Value = _externalObj.DefaultValue;
				}
				else
				{
					_externalObj.Value = TriggerSource.Immediate;
				}

			}		
		}

		/// <summary>
		/// Unlike FirstChange, this never restores the previous value and never posts an error,
		/// only an advisory.
		/// </summary>
		public override void Adjust()
		{
			// if we are a set then we're done
			if (_externalObj is TriggerSourceSetParameter)
			{
				return;
			}

			SignalInput inputParam = (SignalInput)m_signalInputPort.Value;

			bool inputSupported = true;
			// When no supported-input list exists, every input counts as supported.
			if (m_supportedInput != null)
			{
				inputSupported = m_supportedInput.SupportsInput(inputParam);
			}

			// An unsupported input skips the correction, so the trigger source is kept as it is.
			if (inputSupported && !TriggerUtils.SignalPathSupportsTriggerSource(inputParam, IoUtils.BbiqSignalInputValue,
				(TriggerSource)_externalObj.Value))
			{
				var messageProvider = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
				messageProvider.PostAdvisoryMsg(TriggerUtils.FormatTriggerNotAvailableWithInputMsg((TriggerSource)_externalObj.Value,
					inputParam));

				// If default supports the input use that value
				if (TriggerUtils.InputSupportsTriggerSource(inputParam, (TriggerSource)_externalObj.DefaultValue))
				{
					_externalObj.Value = _externalObj.DefaultValue;
				}
				else
				{
					_externalObj.Value = TriggerSource.Immediate;
				}

			}

			UpdateIfDithering();
		}

		/// <summary>
		/// Only acts when stepped buckets mode is supported and "IF Dithering" exists as a
		/// BooleanParameter. Dithering is on exactly when the source is Immediate, so External1
		/// sets it to false.
		/// </summary>
		private void UpdateIfDithering()
		{

			if (InputOutputUtility.IsSteppedBucketsModeSupported(_data))
			{
				BooleanParameter dither = _data["IF Dithering"] as BooleanParameter;
				if (dither != null)
				{
					var t = (TriggerSource)_externalObj.Value;
					dither.Value = (t == TriggerSource.Immediate);
				}
			}
		}
	}
}
