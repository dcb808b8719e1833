namespace BriroDor.Measurements
{
	using System;
	using System.ComponentModel;
	using BriroDor.Physics;
	using BriroDor.Types;
	using BriroDor.Application;
	using BriroDor.Application.ResourceCatalog.files;
	using BriroDor.InstInterfaces;
	using Keysight.SA.Data;
	using Keysight.SA.AppCommon;

	/// <summary>
	/// Forces the Noise Floor Extension state off when the feature is not licensed.
	/// </summary>
	public class NoiseReducParamEvents
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent AnalysisData</param>
		/// <param name="ec">this.EventConnections</param>
		public NoiseReducParamEvents(IDataDictionary parent, EventConnectionManager ec)
			: this(parent["NoiseCorrections"] as IOnOffParameter, ec)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="noiseCorrections">
		/// Noise Floor Extension state variable
		/// </param>
		/// <param name="ec">
		/// this.EventConnections
		/// </param>
		public NoiseReducParamEvents(IOnOffParameter noiseCorrections, EventConnectionManager ec)
		{
			// Don't proceed if any of the parameter is not defined.
			if (noiseCorrections == null)
			{
				return;
			}

			// If you don't own the license, set NFE off whenever its value changes.
			if (!BriroDor.Utils.LicenseUtil.IsFeatureLicensed("NoiseFloorExtension"))
			{
				// Only unlicensed instruments get the handler, so a licensed one keeps whatever
				// value the user sets.
				var shim = new NoiseReducParamEventsShim(noiseCorrections);
				// Every change, including one made by recall or remote command, is immediately
				// overwritten with OFF.
				ec.Add(noiseCorrections, shim.NoiseCorrections_ValueChanged);
			}
		}
		/// <summary>
		/// Holds the parameter so the handler can reset it without capturing constructor locals.
		/// </summary>
		private class NoiseReducParamEventsShim
		{
			private IOnOffParameter _noiseCorrections;
			public NoiseReducParamEventsShim(IOnOffParameter noiseCorrections)
			{
				_noiseCorrections = noiseCorrections;
			}
			public void NoiseCorrections_ValueChanged(object sender, EventArgs e)
			{
				// Null is already filtered out by the constructor; this check only guards other
				// callers of the shim.
				if (_noiseCorrections != null)
				{
					// Setting the value raises the change event again; it settles because the
					// value is already OFF on the second pass.
					_noiseCorrections.Value = OnOffValue.OFF;
				}
			}
		}
	}
	/// <summary>
	/// Creates the Noise Floor Extension state variables and their SCPI aliases.
	/// </summary>
	public class NoiseReducStateFactory
	{
		/// <summary>
		/// Create the state variable for NFE
		/// </summary>
		/// <param name="defaultOn">
		/// Optional default = false, default On state if true
		/// </param>
		/// <returns></returns>
		public static IOnOffParameter CreateNfeState(bool defaultOn = false)
		{
			// Without the license the default is OFF even when defaultOn is true, so preset never
			// turns on an unlicensed feature.
			OnOffValue val = OnOffValue.OFF;
			if (BriroDor.Utils.LicenseUtil.IsFeatureLicensed("NoiseFloorExtension"))
			{
				val = defaultOn ? OnOffValue.ON : OnOffValue.OFF;
			}

			return new OnOffParameter
			{
				DefaultValue = val,
				Value = val,
				Key = @"NoiseCorrections",
				DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.OptionNotInstalled),
				SaveRecallType = SaveRecallType.Framework
			};
		}

		/// <summary>
		/// Create the state variable for NFE
		/// </summary>
		/// <returns></returns>
		public static IOnOffParameter CreateNfeAdaptiveState(bool defaultOn = false)
		{
			// Unlike CreateNfeState, this ignores the license and takes defaultOn as given.
			OnOffValue val = defaultOn ? OnOffValue.ON : OnOffValue.OFF; 
			return new OnOffParameter
			{
				DefaultValue = val,
				Value = val,
				Key = @"NoiseCorrectionsAdaptive",
				DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.OptionNotInstalled),
				SaveRecallType = SaveRecallType.Framework
			};
		}

		/// <summary>
		/// Create the state variable for NFE
		/// </summary>
		/// <returns></returns>
		public static IEnumParameter CreateNfeGuiState()
		{
			// GuiOnly means this selector is not part of the framework save and recall state.
			return new EnumParameter<FullAdaptiveOff>(true)
			{
				Key = @"NoiseCorrectionsGui",
				DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.OptionNotInstalled),
				SaveRecallType = SaveRecallType.GuiOnly
			};
		}

		/// <summary>
		/// Adds the SCPI commands
		/// </summary>
		/// <param name="scpiExtender"></param>
		/// <param name="noiseFloorExt"></param>
		/// <param name="adaptiveNfe"></param>
		public static void AddNfeScpi(ScpiExtender scpiExtender, IParameter noiseFloorExt, IParameter adaptiveNfe = null)
		{
			scpiExtender.SetScpiAlias(noiseFloorExt, "[:SENSe]:CORRection:NOISe:FLOor", true, true);
			// The adaptive command is registered only when a parameter for it is passed in.
			if (adaptiveNfe != null)
			{
				scpiExtender.SetScpiAlias(adaptiveNfe, "[:SENSe]:CORRection:NOISe:FLOor:ADAPtive", true, true);
			}
		}
	}
}
