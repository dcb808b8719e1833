/*
 * Fills the array of third-order intermodulation frequencies for a multi-carrier GSM setup. Adjust
 * gathers the radio band, reference carrier frequencies, carrier-present flags, carrier count,
 * reference carrier, center frequency and multi-carrier band extension from the shared dictionary.
 * It then hands them to the base class's SetInterModFreqInArray with order 3, which computes,
 * sorts and writes the products.
 */
using System;

using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
	/// <summary>
	///  mixer's 3-rd intermodelation products frequency array
	/// </summary>
	public class InterMod3rdOrderFreqArrayDepInfo : InterModFreqArrayBaseDepInfo
	{
		/// <summary>
		/// Kept from construction so that each Adjust looks up the current parameter objects rather
		/// than copies taken earlier.
		/// </summary>
		private IDataDictionary _dic;

		/// <summary>
		/// Constructor
		/// </summary>
		public InterMod3rdOrderFreqArrayDepInfo(IDataDictionary dict) :
			base(dict.SafeGet<IFrequencyParameterArray>("InterMod3rdOrderFreqArray"), m_superiors)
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
			IFrequencyParameterArray interModFreqArray = _dic.SafeGet<IFrequencyParameterArray>("InterMod3rdOrderFreqArray");
			IFrequencyParameter txBandExtForMC = _dic.SafeGet<IFrequencyParameter>("BandExtensionForMC");
			// A missing parameter or a single carrier returns here and leaves the array as it was.
			// If the call went ahead with one carrier, the base method would empty the array,
			// because its product list is null below two carriers.
			if (radioBandParam == null || refCarrierFreqArray == null || carrierPwrPresentArray == null
				 || numOfCarriersParam == null || txBandExtForMC == null || refCarrierParam == null
				 || centerFreqParam == null || interModFreqArray == null
				 || numOfCarriersParam.Value == 1)
			{
				return;
			}

			// The literal 3 is the only thing that sets this array apart from the fifth-order one.
			SetInterModFreqInArray(3, radioBandParam, numOfCarriersParam, refCarrierParam, centerFreqParam,
				 carrierPwrPresentArray, refCarrierFreqArray, interModFreqArray, txBandExtForMC);
		}

		/// <summary>
		/// These superiors are identical to the fifth-order array's, so both arrays are rebuilt
		/// from the same inputs.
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
