/*
 * Wraps element 1 of AcpReferenceCarrierModeArray, the MS reference carrier mode, as a dependency
 * bucket with no superiors list. On first change it sets the shared
 * ReferenceCarrierModeChangedFlag to true when that flag exists.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	public class ReferenceCarrierModeDepInfo_MS : DataObjDepInfo
	{
		public ReferenceCarrierModeDepInfo_MS(IDataDictionary data) :
			base(GetExternalObject(data), data)
		{
		}

		#region private functions
		private static IBooleanParameter GetExternalObject(IDataDictionary data)
		{
			IBooleanParameterArray referenceCarrierModeArray = data.SafeGet("AcpReferenceCarrierModeArray") as IBooleanParameterArray;
			if (referenceCarrierModeArray != null)
			{
				return referenceCarrierModeArray[1];
			}
			return null;
		}
		#endregion private functions

		public override void FirstChange()
		{
			// The same flag is raised by the BS mode bucket, so either change sets it.
			_referenceCarrierModeChangedFlag = _data.SafeGet("ReferenceCarrierModeChangedFlag") as IBooleanParameter;
			if (_referenceCarrierModeChangedFlag != null)
				_referenceCarrierModeChangedFlag.Value = true;
		}

		private IBooleanParameter _referenceCarrierModeChangedFlag;
	}
}
