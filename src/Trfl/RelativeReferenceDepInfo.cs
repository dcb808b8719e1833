/*
 * Captures the tuned RF level and its range as the relative reference whenever a capture is
 * pending, and runs when TunedRFLevel changes.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.Trfl
{
	public class RelativeReferenceDepInfo : DataObjDepInfo
	{
		static string[] _sups = { "TunedRFLevel" };

		private IBooleanParameter _pendingSetReference;
		private IAmplitudeParameter _tunedRfLevel;
		private IIntParameter _tunedRange;
		private IAmplitudeParameter _relativeReference;
		private IIntParameter _relativeReferenceRange;

		public RelativeReferenceDepInfo(BriroDor.InstInterfaces.IDataDictionary dic)
			: base(dic.SafeGet<DoubleParameter>("RelativeReference"), dic, _sups)
		{
			_pendingSetReference = dic.SafeGet<IBooleanParameter>("PendingSetReference");
			_tunedRfLevel = dic.SafeGet<IAmplitudeParameter>("TunedRFLevel");
			_tunedRange = dic.SafeGet<IIntParameter>("TunedRange");
			_relativeReference = dic.SafeGet<IAmplitudeParameter>( "RelativeReference");
			_relativeReferenceRange = dic.SafeGet<IIntParameter>("RelativeReferenceRange");
		}

		public override void Adjust()
		{
			if (_pendingSetReference.Value == true)
			{
				// The level and range are copied together so the reference and its range stay
				// paired.
				_relativeReference.Value = _tunedRfLevel.Value;
				_relativeReferenceRange.Value = _tunedRange.Value;
				// Clearing the flag makes each request capture only once; later tuned-level
				// changes leave the captured reference alone.
				_pendingSetReference.Value = false;
			}
		}
	}
}
