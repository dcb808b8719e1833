/*
 * Fills the array of fifth-order intermodulation frequencies from the same carrier and band inputs
 * as the third-order array. Adjust looks up every needed parameter in the shared dictionary and
 * stops early if one is missing or only one carrier is set. It then calls the base
 * SetInterModFreqInArray with order 5, which builds the products inside the widened transmit band
 * and stores them sorted ascending.
 */
using System;

using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
	/// <summary>
	///  mixer's 5-th intermodelation products frequency array
	/// </summary>
	public class InterMod5thOrderFreqArrayDepInfo : InterModFreqArrayBaseDepInfo
	{
		/// <summary>
		/// Dictionary kept so that Adjust can fetch fresh parameter objects on every run.
		/// </summary>
		private IDataDictionary _dic;

		/// <summary>
		/// Constructor
		/// </summary>
		public InterMod5thOrderFreqArrayDepInfo(IDataDictionary dict) :
			base(dict.SafeGet<IFrequencyParameterArray>("InterMod5thOrderFreqArray"), m_superiors)
		{
			_dic = dict;
		}

		/// <summary>
		/// Fill in the frequency array
		/// </summary>
		public override void Adjust()
		{
			IEnumParameter radioBandParam = _dic.SafeGet<IEnumParameter>("RadioBand");
			IFrequencyParameterArray refCarrierFreqArray = _dic.SafeGet<IFrequencyParameterArray>("RefCarrierFreqArray");
			IEnumParameterArray carrierPwrPresentArray = _dic.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray");
			IIntParameter numOfCarriersParam = _dic.SafeGet<IIntParameter>("NumOfCarriers");
			IIntParameter refCarrierParam = _dic.SafeGet<IIntParameter>("RefCarrier");
			IFrequencyParameter centerFreqParam = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
			IFrequencyParameterArray interModFreqArray = _dic.SafeGet<IFrequencyParameterArray>("InterMod5thOrderFreqArray");
			IFrequencyParameter txBandExtForMC = _dic.SafeGet<IFrequencyParameter>("BandExtensionForMC");
			// An early return here keeps whatever the array held before; the base method is never
			// reached, so the array is not emptied for a single carrier.
			if (radioBandParam == null || refCarrierFreqArray == null || carrierPwrPresentArray == null
					  || numOfCarriersParam == null || txBandExtForMC == null || refCarrierParam == null
					  || centerFreqParam == null || interModFreqArray == null
					  || numOfCarriersParam.Value == 1)
			{
				return;
			}

			// Order 5 is passed through to GsmDefs.GetInterModFreqList by way of
			// GetIntermodulationFreqList.
			SetInterModFreqInArray(5, radioBandParam, numOfCarriersParam, refCarrierParam, centerFreqParam,
				 carrierPwrPresentArray, refCarrierFreqArray, interModFreqArray, txBandExtForMC);
		}

		/// <summary>
		/// The band extension and radio band are included because both set the window the products
		/// must fall in.
		/// </summary>
		private static Type[] m_superiors =
						{
							typeof(GsmNumOfCarriersDepInfo),
							typeof(GsmCarrierIntervalArrayDepInfo),
							typeof(RefCarrierFreqArrayDepInfo),
							typeof(GsmCarrierPwrPresentArrayDepInfo),
							typeof(GsmRefCarrierDepInfo),
							typeof(GsmCenterFrequencyDepInfo),
							typeof(ArfcnDepInfo),
							typeof(GsmRadioDeviceDepInfo),
                            typeof(TxBandExtensionForMcDepInfo),
                            typeof(GsmRadioBandDepInfo)
						};
	}
}
