/*
 * Combines the third- and fifth-order intermodulation arrays into one ascending array, limited by
 * the OrderOfIntermodProducts setting. Adjust reads both source arrays. It appends the third-order
 * entries when the order is at least 3, and adds fifth-order entries not already present when it
 * is at least 5. It then sorts the result and resizes and rewrites InterModFreqArray.
 */
using System;
using System.Collections.Generic;

using BriroDor.InstInterfaces;
using static BriroDor.MAC.Orfs;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
	/// <summary>
	///  Merge 3rd order and 5th order intermod frequnecy array
	/// </summary>
	public class InterModFreqArrayDepInfo : ParameterArrayDepInfo
	{
		private IDataDictionary _dic;

		/// <summary>
		/// Constructor
		/// </summary>
		public InterModFreqArrayDepInfo(IDataDictionary dict) :
			base(dict.SafeGet<IFrequencyParameterArray>("InterModFreqArray"), m_superiors)
		{
			_dic = dict;
		}

		/// <summary>
		/// Fill in the frequency array
		/// </summary>
		public override void Adjust()
		{
			IFrequencyParameterArray interModFreqArray = _dic.SafeGet<IFrequencyParameterArray>("InterModFreqArray");
			IFrequencyParameterArray interMod3rdOrderFreqArray = _dic.SafeGet<IFrequencyParameterArray>("InterMod3rdOrderFreqArray");
			IFrequencyParameterArray interMod5thOrderFreqArray = _dic.SafeGet<IFrequencyParameterArray>("InterMod5thOrderFreqArray");
			IIntParameter orderOfIntermodProducts = _dic.SafeGet<IIntParameter>("OrderOfIntermodProducts");

			// Missing source arrays are simply skipped below, but without the target array or the
			// order setting nothing is written at all.
			if (interModFreqArray == null || orderOfIntermodProducts == null)
			{
				return;
			}
			List<double> allOrderIntermodulationFreqList = new List<double>();

			// 1. Merge 3rd order intermodulation products
			if (interMod3rdOrderFreqArray != null && (orderOfIntermodProducts.Value >= 3))
			{
				// Third-order entries are copied as they are, so any repeats within that array
				// remain.
				for (int i = 0; i < interMod3rdOrderFreqArray.Size; i++)
				{
					allOrderIntermodulationFreqList.Add(interMod3rdOrderFreqArray[i].Value);
				}
			}

			// 2. Merge 5th order intermodulation products and delete duplicated items
			if (interMod5thOrderFreqArray != null && (orderOfIntermodProducts.Value >= 5))
			{
				for (int i = 0; i < interMod5thOrderFreqArray.Size; i++)
				{
					// Duplicates are found by exact double equality. With 3rd [1e6, 2e6] and 5th
					// [2e6, 3e6], order 5 gives [1e6, 2e6, 3e6] and order 3 gives [1e6, 2e6]. Any
					// order below 3 yields an empty list and a size of 0.
					if (!allOrderIntermodulationFreqList.Contains(interMod5thOrderFreqArray[i].Value))
					{
						allOrderIntermodulationFreqList.Add(interMod5thOrderFreqArray[i].Value);
					}
				}
			}

			// 3. Ascending sort all intermodulation products
			allOrderIntermodulationFreqList.Sort();

			// 4. Set the frequency array
			interModFreqArray.Size = allOrderIntermodulationFreqList.Count;
			// Size was set to the merged count just above, so each index here is valid.
			for (int i = 0; i < allOrderIntermodulationFreqList.Count; i++)
			{
				interModFreqArray[i].Value = allOrderIntermodulationFreqList[i];
			}
		}

		/// <summary>
		/// Unlike the per-order arrays, this list includes OrderOfIntermodProductsDepInfo, because
		/// the merge reads that setting.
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
	}
}
