/*
 * Mirrors the merged intermodulation frequency array into a list parameter. Adjust copies each
 * array element, in order, into a new double array and stores it as the list's ListValue. A single
 * carrier or missing inputs store new ListValue(0.0) instead.
 */
using System;

using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
	public class InterModFreqListDepInfo : DataObjDepInfo
	{
		private IDataDictionary _dic;

		public InterModFreqListDepInfo(IDataDictionary dict)
			 : base(dict.SafeGet<IListParameter>("InterModFreqList"), m_superiors)
		{
			_dic = dict;
		}

		public override void Adjust()
		{
			IListParameter intermodFreqList = _dic.SafeGet<IListParameter>("InterModFreqList");
			IFrequencyParameterArray intermodFreqArray = _dic.SafeGet<IFrequencyParameterArray>("InterModFreqArray");
			IIntParameter numberOfCarriers = _dic.SafeGet<IIntParameter>("NumOfCarriers");

			// A missing array or carrier count, or a single carrier, replaces the list with new
			// ListValue(0.0) rather than copying anything.
			if (intermodFreqArray == null || numberOfCarriers == null || numberOfCarriers.Value == 1)
			{
				intermodFreqList.Value = new ListValue(0.0);

				return;
			}

			// Sized from the array's Value.Count, which also bounds the copy loop, so every slot
			// is filled.
			Array newFreqList = Array.CreateInstance(typeof(double), intermodFreqArray.Value.Count);

			for (int i = 0; i < intermodFreqArray.Value.Count; i++)
			{
				 newFreqList.SetValue(intermodFreqArray[i].Value, i);
			}

			intermodFreqList.Value = new ListValue(newFreqList);
		}

		/// <summary>
		/// Matches InterModFreqArrayDepInfo's superiors, so the list follows the same inputs as the
		/// array it copies.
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
							typeof(GsmRadioBandDepInfo),
							typeof(TxBandExtensionForMcDepInfo),
                            typeof(OrderOfIntermodProductsDepInfo)
						};
	} // class InterModFreqListDepInfo
} // namespace BriroDor.Measurements.Orfs
