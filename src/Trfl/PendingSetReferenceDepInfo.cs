/*
 * Marks a relative reference as pending and clears the stored one when the measurement mode is
 * FFT. RelativeReferenceDepInfo then sees the pending flag and captures the tuned RF level as the
 * new reference.
 */
using Keysight.SA.Data;
using BriroDor.Types;
using Common.DR;

namespace BriroDor.Measurements.Trfl
{
	public class PendingSetReferenceDepInfo : DataObjDepInfo
	{
		static string[] _sups = { "MeasurementMode" };

		private IEnumParameter<FmtAmplitudeType> _measMode;
		private IBooleanParameter _pendingSetReference;
		private IAmplitudeParameter _relativeReference;

		public PendingSetReferenceDepInfo(BriroDor.InstInterfaces.IDataDictionary dic)
			: base(dic.SafeGet<BooleanParameter>("PendingSetReference"), dic, _sups)
		{
			_measMode = dic.SafeGet<IEnumParameter<FmtAmplitudeType>>("MeasurementMode");
			_pendingSetReference = dic.SafeGet<IBooleanParameter>("PendingSetReference");
			_relativeReference = dic.SafeGet<IAmplitudeParameter>("RelativeReference");
		}

		public override void Adjust()
		{
			// If this was called from set reference button
			if (Instigator == null) return;

			// Only FFT mode sets the flag; in other modes both values are left untouched.
			if (_measMode.Value == FmtAmplitudeType.Fft)
			{
				_pendingSetReference.Value = true;
                // NaN marks the reference as unset until RelativeReferenceDepInfo copies the tuned
                // level.
                _relativeReference.Value = double.NaN;
				return;
			}
		}
	}
}
