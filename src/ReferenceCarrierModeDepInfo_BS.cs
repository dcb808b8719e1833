/*
 * Wraps element 0 of AcpReferenceCarrierModeArray, the BS reference carrier mode, as a dependency
 * bucket with no superiors list. On first change it sets the shared
 * ReferenceCarrierModeChangedFlag to true when that flag exists.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	public class ReferenceCarrierModeDepInfo_BS : DataObjDepInfo
	{
		public ReferenceCarrierModeDepInfo_BS(IDataDictionary data):
			base(GetExternalObject(data), data)
		{
		}

		#region private functions
		private static IBooleanParameter GetExternalObject(IDataDictionary data)
		{
			IBooleanParameterArray referenceCarrierModeArray = data.SafeGet("AcpReferenceCarrierModeArray") as IBooleanParameterArray;
			if (referenceCarrierModeArray != null)
			{
				return referenceCarrierModeArray[0];
			}
			return null;
		}
		#endregion private functions

		public override void FirstChange()
		{
			// The flag is also raised by the MS mode bucket, so it does not tell which device
			// changed.
			_referenceCarrierModeChangedFlag = _data.SafeGet("ReferenceCarrierModeChangedFlag") as IBooleanParameter;
			if (_referenceCarrierModeChangedFlag != null)
				_referenceCarrierModeChangedFlag.Value = true;
		}

		private IBooleanParameter _referenceCarrierModeChangedFlag;
	}
}
