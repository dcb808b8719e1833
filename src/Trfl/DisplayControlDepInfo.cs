/*
 * Enables or disables the display mode, display unit and ratio parameters according to the
 * measurement mode, which is its only listed dependency. In FFT mode all five are disabled and
 * given the same localized message; in any other mode all five are enabled.
 */
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;

namespace BriroDor.Measurements.Trfl
{
	public class DisplayControlDepInfo : SADepInfo
	{
		static string[] _sups = { "MeasurementMode" };

		/// <summary>
		/// Parameters are resolved once, in the constructor, so later changes to the dictionary do
		/// not change which objects this instance adjusts.
		/// </summary>
		private IEnumParameter<DisplayMode> _displayMode;
		private IEnumParameter<MmrPowerDisplayUnit> _displayUnit;
		private IAmplitudeParameter _ratioRef;
		private IBooleanParameter _ratioRefMode;
		private IEnumParameter<EnumLogLin> _ratioMode;
		private IEnumParameter<FmtAmplitudeType> _measMode;

		public DisplayControlDepInfo(IDataDictionary dic)
			: base(_sups)
		{
			_displayMode = dic.SafeGet<IEnumParameter<DisplayMode>>("DisplayMode");
			_displayUnit = dic.SafeGet<IEnumParameter<MmrPowerDisplayUnit>>("DisplayUnit");
			_ratioRef = dic.SafeGet<IAmplitudeParameter>("RatioReference");
			_ratioRefMode = dic.SafeGet<IBooleanParameter>("RatioReferenceMode");
			_ratioMode = dic.SafeGet<IEnumParameter<EnumLogLin>>("RatioMode");
			_measMode = dic.SafeGet<IEnumParameter<FmtAmplitudeType>>("MeasurementMode");
		}

		public override void Adjust()
		{
			string sRatio = ApplicationResourceHelper.GetMessage(CommonResources.ExpressionDisableRatio);

			if (_measMode.Value == FmtAmplitudeType.Fft)
			{
				_displayMode.Enabled = false;
				_displayUnit.Enabled = false;				
				_ratioRef.Enabled = false;
				_ratioRefMode.Enabled = false;
				_ratioMode.Enabled = false;
				
				_displayMode.DisabledErrorMessage = sRatio;
				_displayUnit.DisabledErrorMessage = sRatio;
				_ratioRef.DisabledErrorMessage = sRatio;
				_ratioRefMode.DisabledErrorMessage = sRatio;
				_ratioMode.DisabledErrorMessage = sRatio;
			}
			else
			{
				// The disabled message set in the FFT branch is not cleared here, so it stays on
				// the parameters while they are enabled.
				_displayMode.Enabled = true;
				_displayUnit.Enabled = true;
				_ratioRef.Enabled = true;
				_ratioRefMode.Enabled = true;
				_ratioMode.Enabled = true;
			}
		}
	}
}
