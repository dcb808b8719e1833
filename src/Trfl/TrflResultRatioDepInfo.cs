/*
 * Computes the tuned RF level ratio results through the base class, except in FFT mode, where
 * Adjust returns before calling the base.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Trfl
{
	public class TrflResultRatioDepInfo : MmrResultRatioDepInfo
	{
		static string[] _sups = { "TunedRFLevel", "DisplayMode", "RatioMode", "DisplayUnit" };

		private IEnumParameter<FmtAmplitudeType> _measurementMode;
		private IDataDictionary _data;

		/// <summary>
		/// The base receives the source key, then the log result key, then the linear result key.
		/// </summary>
		public TrflResultRatioDepInfo(IDataDictionary dic)
			: base(dic, "TunedRFLevel", "RatioTunedRfLevelLog", "RatioTunedRfLevelLin")
		{
			_measurementMode = dic.SafeGet<IEnumParameter<FmtAmplitudeType>>("MeasurementMode");
			_data = dic;
		}

		public override void Adjust()
		{
			if (_measurementMode.Value == FmtAmplitudeType.Fft) return;
			base.Adjust();
		}
	}
}
