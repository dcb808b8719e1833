/*
 * Handles a change to the MS reference carrier, element 1 of AcpReferenceCarrierArray, with an
 * empty superiors list. On first change it clears element 1 of the reference carrier mode array.
 * It also marks the chosen carrier in the MS power-present array as No.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements
{
	public class ReferenceCarrierDepInfo_MS : DataObjDepInfo
	{
		public ReferenceCarrierDepInfo_MS(IDataDictionary data):
			base(GetExternalObject(data), data ,m_superiors)
		{
		}

		#region private functions
		private static IIntParameter GetExternalObject(IDataDictionary data)
		{
			IIntParameterArray referenceCarrierArray = data.SafeGet("AcpReferenceCarrierArray") as IIntParameterArray;
			if (referenceCarrierArray != null)
			{
				return referenceCarrierArray[1];
			}
			return null;
		}
		#endregion private functions

		public override void FirstChange()
		{
			IBooleanParameterArray referenceCarrierModeArray = _data.SafeGet("AcpReferenceCarrierModeArray") as IBooleanParameterArray;
			if (referenceCarrierModeArray != null)
			{
				referenceCarrierModeArray[1].Value = false;
			}

			IIntParameter referenceCarrier = ExternalObject as IIntParameter;
			// The carrier value is 1-based, so carrier 3 sets index 2 of the MS array.
			IEnumParameterArray	carrierPowerPresentArrayMS = _data.SafeGet("AcpCarrierPowerPresentArrayMS") as IEnumParameterArray;
			if (referenceCarrier != null && carrierPowerPresentArrayMS != null)
				carrierPowerPresentArrayMS[referenceCarrier.Value - 1].Value = YesNoType.No;
		}

		// Tells us to what objects this bucket is superior
		private static Type[] m_superiors = new Type[0];
	}
}
