/*
 * Two dependency infos tie other parameters to the noise-figure signal path configuration. The
 * first sets the enabled state and value of the user-defined USB preamp parameter from the
 * selected signal path and a can-use-USB-preamp flag. The second can be attached to any parameter
 * key. On that parameter's first change it clears a calibrated signal path configuration and posts
 * an advisory, unless the path is Manual or a DUT profile is loading.
 */
using System;

using BriroDor.InstInterfaces;
using Common.DR;
using static BriroDor.Names;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
	public class SignalPathUserDefinedUsbPaDepInfo : DataObjDepInfo
	{
		private IEnumParameter _signalPath;

		// The user-defined USB preamp option that this dep info drives.
		private IBooleanParameter External => (IBooleanParameter)_externalObj;

		public SignalPathUserDefinedUsbPaDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
			: base(data.SafeGet<IParameter>(NameStrings.UserDefinedUsbPA),
			data,
			Superiors,
			NameStrings.UserDefinedUsbPA)
		{
			_signalPath = data.SafeGet<IEnumParameter>(NameStrings.SignalPathConfig);
		}
		/// <summary>
		/// Enabled requires a non-Manual path and the can-use-USB-preamp flag. The value is set
		/// even when the parameter ends up disabled. UserDefined paths force true, Automatic paths
		/// force false, and Manual or any other path leaves the value unchanged. For example,
		/// AutomaticPA with the flag false disables the parameter and sets it false.
		/// </summary>
		public override void Adjust()
		{
			var canUsbPreamp = _data.SafeGet<IBooleanParameter>(NameStrings.CanUseUsbPreamp);
			bool bEnabled = ((NoiseFigureEnums.NfigSignalPath)_signalPath.Value != NoiseFigureEnums.NfigSignalPath.Manual) && (canUsbPreamp.Value);
			this.External.Enabled = bEnabled;
			bool usbChecked = ((NoiseFigureEnums.NfigSignalPath)_signalPath.Value != NoiseFigureEnums.NfigSignalPath.Manual);
			if (usbChecked)
			{
				var sp = (NoiseFigureEnums.NfigSignalPath)_signalPath.Value;
				switch (sp)
				{
					case NoiseFigureEnums.NfigSignalPath.UserDefinedPA:
					case NoiseFigureEnums.NfigSignalPath.UserDefinedNoPA:
						this.External.Value = true;
						break;
					case NoiseFigureEnums.NfigSignalPath.AutomaticPA:
					case NoiseFigureEnums.NfigSignalPath.AutomaticNoPA:
						this.External.Value = false;
						break;
					default:
						// do nothing
						break;
				}
			}
		}

		/// <summary>
		/// The superior names passed to the base. They include the signal path config key that
		/// Adjust reads.
		/// </summary>
		private static readonly string[] Superiors = new string[] 
								{ 
								 NameStrings.SignalPathConfig,
								 "Mechanical Atten",
								 "Internal Preamp"
								};
	}
	// For all signal path config changing parameter, if signal path config is calibrated, clear the signal path config calibration, give advisory message.
	public class SignalPathParamDepInfo : DataObjDepInfo
	{
		private INoiseFigureSignalPathConfig _signalPathConfig;
		private NoiseFigureDutProfileManager _dutProfielManager;
		private IMessageService _messageService;
		private IEnumParameter _signalPath;

		/// <summary>
		/// The key names both the watched parameter and this dep info, and the superior list is
		/// empty. The interfaces fetched here may be null, and FirstChange checks for that.
		/// </summary>
		public SignalPathParamDepInfo(NoiseFigureMeasurement meas, String key)
			: base((IParameter)(meas.DataDictionary[key]), new string[] { }, key)
        {
			_signalPathConfig = meas.GetInterface<INoiseFigureSignalPathConfig>();
			_dutProfielManager = meas.GetInterface<NoiseFigureDutProfileManager>();
			_signalPath = meas.DataDictionary.SafeGet<IEnumParameter>(NameStrings.SignalPathConfig);
			_messageService = InstrumentServiceProvider.GetService<IMessageService>();
		}

		public override void FirstChange()
		{
			base.FirstChange();
			// Only the signal path config and the profile manager are null-checked. The signal
			// path parameter and the message service are used as fetched.
			if (_signalPathConfig != null && _dutProfielManager != null)
			{
				// Changes made while a profile is loading, or while the path is Manual, leave the
				// configuration intact.
				if (!_dutProfielManager.LoadingProfile && (NoiseFigureEnums.NfigSignalPath) _signalPath.Value != NoiseFigureEnums.NfigSignalPath.Manual)
				{
					_signalPathConfig.Clear();
					_messageService.PostAdvisoryMsg("Parameter changed, Signal Path Configuration invalidated.");
				}
			}
		}
	}
}
