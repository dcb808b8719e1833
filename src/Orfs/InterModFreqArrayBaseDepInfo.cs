/*
 * Shared logic that builds an intermodulation-frequency array of a given order.
 * SetInterModFreqInArray derives the transmit band edges from the radio band and widens them by
 * the multi-carrier band extension. It asks GetIntermodulationFreqList for the products inside
 * that window, then sorts them ascending and writes them into the target array. When no products
 * are found, it empties the array.
 */
using System;
using System.Collections.Generic;

using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using static BriroDor.MAC.Orfs;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
	/// <summary>
	///  Base class of InterMod3rdOrderFreqArrayDepInfo and InterMod5thOrderFreqArrayDepInfo.
	/// </summary>
	public abstract class InterModFreqArrayBaseDepInfo : ParameterArrayDepInfo
	{
		/// <summary>
		/// Constructor
		/// </summary>
		protected InterModFreqArrayBaseDepInfo(IParameterArray param, Type[] superiors)
			: base(param, superiors)
		{
		}

		/// <summary>
		/// Makes each active carrier's frequency absolute by subtracting the reference carrier's
		/// entry (refCarrier is 1-based) and adding the center frequency. For example, entries 0,
		/// 200e3 and 400e3 with refCarrier 2 and center 900e6 give 899.8e6, 900e6 and 900.2e6.
		/// Returns null for fewer than two carriers, and passes max before min to
		/// GsmDefs.GetInterModFreqList.
		/// </summary>
		protected List<double> GetIntermodulationFreqList(IFrequencyParameterArray carrierCenterFreqArray, IEnumParameterArray carrierPwrPresentArray, int numOfCarriers, int refCarrier, double centerFrequency, double min, double max, int order)
		{
			if (carrierCenterFreqArray == null || carrierPwrPresentArray == null || numOfCarriers < 2)
			{
				return null;
			}

			List<double> activeCarrierFreqList = new List<double>();
			int numOfActiveCarrier = 0;
			for (int i = 0; i < numOfCarriers; i++)
			{
				// Only carriers flagged Yes are counted, so numOfActiveCarrier can be smaller than
				// numOfCarriers.
				if (carrierPwrPresentArray[i].Value == (int)YesNoType.Yes)
				// active carrier
				{
					double freq = carrierCenterFreqArray[i].Value - carrierCenterFreqArray[refCarrier - 1].Value + centerFrequency;
					activeCarrierFreqList.Add(freq);
					numOfActiveCarrier++;
				}
			}

			List<double> interModFreqList = GsmDefs.GetInterModFreqList(numOfActiveCarrier, order, activeCarrierFreqList, max, min);

			return interModFreqList;
		}

		protected void SetInterModFreqInArray(
			 int order,
			 IEnumParameter radioBand,
			 IIntParameter numOfCarriers,
			 IIntParameter refCarrier,
			 IFrequencyParameter centerFreq,
			 IEnumParameterArray carrPwrPresentArray,
			 IFrequencyParameterArray refCarrierFreqArray,
			 IFrequencyParameterArray interModFreqArray,
			 IFrequencyParameter txBandExtensionForMC
			)
		{
			if (radioBand == null || refCarrierFreqArray == null || carrPwrPresentArray == null
						 || numOfCarriers == null || refCarrier == null
						 || centerFreq == null || interModFreqArray == null)
			{
				return;
			}

			// With an extension E the search window is [lowest - E, highest + E], so products
			// lying just outside the plain transmit band are still kept.
			double minFreq = GsmDefs.GetLowestFreqInTxBand((GsmRadioBand)radioBand.Value);
			double maxFreq = GsmDefs.GetHighestFreqInTxBand((GsmRadioBand)radioBand.Value);

			// Make a descending list of 3rd/5th order intermodulation products in the operating band frequency range
			List<double> interModFreqList = GetIntermodulationFreqList(refCarrierFreqArray, carrPwrPresentArray,
				 numOfCarriers.Value, refCarrier.Value, centerFreq.Value, minFreq - txBandExtensionForMC.Value, maxFreq + txBandExtensionForMC.Value, order);

			if ((interModFreqList != null) && (interModFreqList.Count > 0))
			{
				// Ascending sort 3rd/5th order IM's frequencies
				interModFreqList.Sort();

				// Set the frequency array
				interModFreqArray.Size = interModFreqList.Count;
				// Size is set just before this loop, so every index written below exists.
				for (int i = 0; i < interModFreqList.Count; i++)
				{
					interModFreqArray[i].Value = interModFreqList[i];
				}
			}
			else
			{
				// A null or empty product list, including the case of fewer than two carriers,
				// clears the array.
				interModFreqArray.Size = 0;
			}
		}
	}
}
