// ReSharper disable CheckNamespace
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Static helpers that enable or disable the members of a channel filter shape enum, and pick
	/// its default, from the input port and the channel filter state reported by
	/// IFPathStateHelpers.
	/// </summary>
	public class FilterUtilities
	{
		/// <summary>
		/// When the input port is not Internal and a channel filter is available but not active for
		/// infoBw, the method disables every member except Wide, and Narrow when IsDIF40orNBDIF is
		/// false. It posts an error if the current value is a member being disabled and isPreset is
		/// false. In every other case all members are enabled and the default becomes defaultType.
		/// </summary>
		public static void CheckChannelFilterEnabled(IDataDictionary data, IEnumParameter filterShape, IFrequencyParameter infoBw, ChannelFilterType defaultType, bool isPreset=false)
		{
			// Member infos whose Enabled flags are changed in place below.
			var enumMemberInfos = filterShape.Members.GetEnumMemberInfo();
			var sysData = InstrumentServiceProvider.GetService<ISystemDataService>();
			// The input port comes from the system data service, not from the data dictionary
			// passed in.
			IEnumParameter inputPort = (sysData["Input Port"] as IEnumParameter);

			if ((SignalInput)inputPort.Value != SignalInput.Internal)
			{
				if (IFPathStateHelpers.IsChannelFilterAvailable && !IFPathStateHelpers.IsChannelFilterActive(data, infoBw))
				{
					if ((ChannelFilterType)filterShape.DefaultValue != ChannelFilterType.Wide)
					{
						// Wide is made the default first; it stays the default only if defaultType
						// is one of the members disabled below.
						filterShape.DefaultValue = ChannelFilterType.Wide;
					}

					// Cleared when defaultType is among the disabled members. For example, with
					// defaultType Narrow and IsDIF40orNBDIF false, Narrow stays enabled, the flag
					// stays true and Narrow becomes the default.
					bool resetToDefaultValue = true;

					foreach (var values in enumMemberInfos)
					{
						ChannelFilterType curChannelFilterType = (ChannelFilterType)values.EnumValue;
						// Narrow is kept enabled only when IsDIF40orNBDIF is false; otherwise it
						// falls through and is disabled like the other non-Wide members.
						if (IFPathStateHelpers.IsDIF40orNBDIF(data) == false && curChannelFilterType == ChannelFilterType.Narrow)
							values.Enabled = true;
						else if (curChannelFilterType != ChannelFilterType.Wide)
						{
							// The error is posted only when the current selection is about to be
							// disabled, and never during a preset.
							if ((ChannelFilterType)filterShape.Value == curChannelFilterType && !isPreset)
							{
								IFPathStateHelpers.PostErrorMsg_ChannelFilterFeature(data, filterShape, infoBw);
							}
							// A disabled defaultType cannot be the default, so Wide, set above, is
							// kept.
							if (curChannelFilterType == defaultType)
							{
								resetToDefaultValue = false;
							}
							values.Enabled = false;
						}
					}
					// Reached with the flag still true when defaultType is Wide or an enabled
					// Narrow; either can safely be the default.
					if (resetToDefaultValue)
					{
						filterShape.DefaultValue = defaultType;
					}
				}
				else
				{
					// Channel filter unavailable or already active: every member is enabled again.
					foreach (var values in enumMemberInfos)
					{
						if (values.Enabled == false)
							values.Enabled = true;
					}

					if ((ChannelFilterType)filterShape.DefaultValue != defaultType)
					{
						filterShape.DefaultValue = defaultType;
					}
				}

			}
			else // IF Input port
			{
				foreach (var values in enumMemberInfos)
				{
					if (values.Enabled == false)
						values.Enabled = true;
				}

				if ((ChannelFilterType)filterShape.DefaultValue != defaultType)
				{
					filterShape.DefaultValue = defaultType;
				}
			}
		}

		/// <summary>
		/// Same rules as CheckChannelFilterEnabled for the Bwcc shape enum, except that disabling
		/// the current selection posts no error, so isPreset has no effect.
		/// </summary>
		public static void CheckChannelFilterBwccEnabled(IDataDictionary data, IEnumParameter filterShapeBwcc, IFrequencyParameter infoBw, ChannelFilterTypeBwcc defaultType, bool isPreset = false)
		{
			var enumMemberInfos = filterShapeBwcc.Members.GetEnumMemberInfo();
			var sysData = InstrumentServiceProvider.GetService<ISystemDataService>();
			IEnumParameter inputPort = (sysData["Input Port"] as IEnumParameter);

			if ((SignalInput)inputPort.Value != SignalInput.Internal)
			{
				if (IFPathStateHelpers.IsChannelFilterAvailable && !IFPathStateHelpers.IsChannelFilterActive(data, infoBw))
				{
					if ((ChannelFilterTypeBwcc)filterShapeBwcc.DefaultValue != ChannelFilterTypeBwcc.Wide)
					{
						filterShapeBwcc.DefaultValue = ChannelFilterTypeBwcc.Wide;
					}

					bool resetToDefaultValue = true;

					foreach (var values in enumMemberInfos)
					{
						ChannelFilterTypeBwcc curChannelFilterType = (ChannelFilterTypeBwcc)values.EnumValue;
						if (IFPathStateHelpers.IsDIF40orNBDIF(data) == false && curChannelFilterType == ChannelFilterTypeBwcc.Narrow)
							values.Enabled = true;
						else if (curChannelFilterType != ChannelFilterTypeBwcc.Wide)
						{
							// If defaultType is a disabled member, Wide stays the default.
							if (curChannelFilterType == defaultType)
							{
								resetToDefaultValue = false;
							}
							values.Enabled = false;
						}
					}
					if (resetToDefaultValue)
					{
						filterShapeBwcc.DefaultValue = defaultType;
					}
				}
				else
				{
					foreach (var values in enumMemberInfos)
					{
						if (values.Enabled == false)
							values.Enabled = true;
					}

					if ((ChannelFilterTypeBwcc)filterShapeBwcc.DefaultValue != defaultType)
					{
						filterShapeBwcc.DefaultValue = defaultType;
					}
				}

			}
			else // IF Input port
			{
				foreach (var values in enumMemberInfos)
				{
					if (values.Enabled == false)
						values.Enabled = true;
				}

				if ((ChannelFilterTypeBwcc)filterShapeBwcc.DefaultValue != defaultType)
				{
					filterShapeBwcc.DefaultValue = defaultType;
				}
			}
		}

		/// <summary>
		/// True when any of three conditions holds: IsDIF40orNBDIF, WBDIF available, or the input
		/// port is Internal. Both helpers are called before the port is read.
		/// </summary>
		public static bool IsBbiqOrChanFilterAvailInRF(IDataDictionary data)
		{
			bool chanFilterAvailInRF = false;
			//if (BBIQ path or Wideband Input path or in if input path, chan filter is supported
			bool isDIF40, isWBDIF;

			isDIF40 = IFPathStateHelpers.IsDIF40orNBDIF(data);
			isWBDIF = IFPathStateHelpers.IsWBDIFAvailable(data);

			ISystemDataService sysSv = InstrumentServiceProvider.GetService<ISystemDataService>();
			IEnumParameter inputPort = (sysSv["Input Port"] as IEnumParameter);
			bool isIFPath = ((SignalInput)inputPort.Value == SignalInput.Internal);

			// Any one of the three conditions is enough to return true.
			if (isDIF40 || isWBDIF || isIFPath)
			{
				chanFilterAvailInRF = true;
			}

			return chanFilterAvailInRF;
		}
	}
}
