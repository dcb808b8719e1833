/*
 * Handles a change to the BS reference carrier, element 0 of AcpReferenceCarrierArray, with an
 * empty superiors list. On first change it clears element 0 of the reference carrier mode array.
 * It also marks the chosen carrier in the BS power-present array as No.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements
{
	public class ReferenceCarrierDepInfo_BS : DataObjDepInfo
	{
		public ReferenceCarrierDepInfo_BS(IDataDictionary data):
			base(GetExternalObject(data), data ,m_superiors)
		{
		}

		#region private functions
		private static IIntParameter GetExternalObject(IDataDictionary data)
		{
			IIntParameterArray referenceCarrierArray = data.SafeGet("AcpReferenceCarrierArray") as IIntParameterArray;
			if (referenceCarrierArray != null)
			{
				return referenceCarrierArray[0];
			}
			return null;
		}
		#endregion private functions

		public override void FirstChange()
		{
			IBooleanParameterArray referenceCarrierModeArray = _data.SafeGet("AcpReferenceCarrierModeArray") as IBooleanParameterArray;
			if (referenceCarrierModeArray != null)
			{
				referenceCarrierModeArray[0].Value = false;
			}

			IIntParameter referenceCarrier = ExternalObject as IIntParameter;
            // Carrier numbers are 1-based, so reference carrier 1 updates index 0 of the BS
            // power-present array.
            IEnumParameterArray	carrierPowerPresentArrayBS = _data.SafeGet("AcpCarrierPowerPresentArrayBS") as IEnumParameterArray;
            if (referenceCarrier != null && carrierPowerPresentArrayBS != null)
                carrierPowerPresentArrayBS[referenceCarrier.Value - 1].Value = YesNoType.No;
		}

		// Tells us to what objects this bucket is superior
		private static Type[] m_superiors = new Type[0];
	}
}
