/*
 * Recomputes the integer band-mode array for the upper exception frequencies of a multi-carrier
 * setup. Adjust reads the carrier layout from the shared dictionary by name and derives an upper
 * frequency from the reference carrier frequencies and the centre frequency. It passes that
 * frequency, the top of the transmit band and the exception frequency array to a base helper, and
 * the resulting list becomes the new array contents.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;
using Common;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.FPGA;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using static BriroDor.MAC.Orfs;
using BriroDor.PlatformDatabase;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.InternalSource;
using BriroDor.Types;

namespace BriroDor.Measurements.Orfs
{
	public class ExceptionUpperFreqBandModeArrayDepInfo : ExceptionFreqBandModeArrayBaseDepInfo
	{
		/// <summary>
		/// These are the superior dependency types handed to the base constructor.
		/// ExceptionUpperFreqArrayDepInfo is among them alongside the carrier layout and band
		/// settings.
		/// </summary>
		static Type[] m_superiors = new Type[]
		{
			typeof(GsmNumOfCarriersDepInfo),
			typeof(GsmCarrierIntervalArrayDepInfo),
			typeof(RefCarrierFreqArrayDepInfo),
			typeof(GsmCarrierPwrPresentArrayDepInfo),
			typeof(GsmCarrierFreqAllocationDepInfo),
			typeof(GsmCarrFreqAllocBreakPointDepInfo),
			typeof(GsmCarrFreqAllocSeparationDepInfo),
			typeof(NonContiguousRegionDepInfo),
			typeof(GsmRefCarrierDepInfo),
			typeof(GsmCenterFrequencyDepInfo),
			typeof(ArfcnDepInfo),
			typeof(GsmRadioDeviceDepInfo), 
			typeof(GsmRadioBandDepInfo),
			typeof(TxBandExtensionForMcDepInfo), 
			typeof(OrderOfIntermodProductsDepInfo),
			typeof(MultiCarrierLimitExceptionDepInfo),
			typeof(TestLimitExceptionTypeDepInfo),
			typeof(GsmBtsClassDepInfo),
			typeof(CustomExceptionBandListDepInfo),
			typeof(ExceptionUpperFreqArrayDepInfo)
		};
		/// <summary>
		/// Kept so Adjust can look up its inputs by name on each call.
		/// </summary>
		IDataDictionary _dic;

		public ExceptionUpperFreqBandModeArrayDepInfo(IDataDictionary dict)
			: base(dict.SafeGet<IIntParameterArray>("ExceptionUpperFreqBandModeArray"), m_superiors)
		{
			_dic = dict;
		}
		
		public override void Adjust()
		{
			IIntParameterArray exceptionUpperFreqBandModeArray = _dic.SafeGet<IIntParameterArray>("ExceptionUpperFreqBandModeArray");
			IFrequencyParameterArray exceptionUpperFreqArray = _dic.SafeGet<IFrequencyParameterArray>("ExceptionUpperFreqArray");
			IEnumParameter carrierFreqAllocation = _dic.SafeGet<IEnumParameter>("CarrierFreqAllocation");
			IEnumParameter nonContiguousRegion = _dic.SafeGet<IEnumParameter>("NonContiguousRegion");
			IFrequencyParameterArray refCarrierFreqArray = _dic.SafeGet<IFrequencyParameterArray>("RefCarrierFreqArray");
			IIntParameter carrierFreqAllocBreakPoint = _dic.SafeGet<IIntParameter>("CarrierFreqAllocBreakPoint");
			IIntParameter refCarrier = _dic.SafeGet<IIntParameter>("RefCarrier");
			IFrequencyParameter centerFrequency = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
			IIntParameter numOfCarriers = _dic.SafeGet<IIntParameter>("NumOfCarriers");
			IEnumParameter radioBandValue = _dic.SafeGet<IEnumParameter>("RadioBand");
			IEnumParameterArray carrierPwrPresentArray = _dic.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray");
			IBooleanParameter multiCarrierLimitException = _dic.SafeGet<IBooleanParameter>("MultiCarrierLimitException");
			IEnumParameter exceptionTypes = _dic.SafeGet<IEnumParameter>("TestLimitExceptionType");
			IEnumParameter btsClass = _dic.SafeGet<IEnumParameter>("BtsClass");
			IListParameter customExceptionBandList = _dic.SafeGet<IListParameter>("CustomExceptionBandList");
			// The array is left unchanged when any of these objects is missing or the
			// multi-carrier limit exception is off.
			if (exceptionUpperFreqBandModeArray == null || exceptionUpperFreqArray == null || carrierFreqAllocation == null || nonContiguousRegion == null || carrierPwrPresentArray == null ||
				multiCarrierLimitException == null || multiCarrierLimitException.Value == false || exceptionTypes == null || customExceptionBandList == null)
				return;

			int numOfActiveCarrier = GsmCommonUtilities.GetNumOfActiveCarriers(carrierPwrPresentArray, numOfCarriers);
			// The WIDELOCALAREA BTS class or a count below one active carrier also leaves the
			// array unchanged.
			if ((GsmBtsClass)btsClass.Value == GsmBtsClass.WIDELOCALAREA || numOfActiveCarrier < 1) return;
			
			double regionLimitFreq = GsmDefs.GetHighestFreqInTxBand((GsmRadioBand)radioBandValue.Value);
			double txSignalBw;
			// Carrier indices are 1-based, hence the -1. With several carriers in a continuous,
			// contiguous allocation, the carrier at the allocation break point is used; otherwise
			// the last carrier is. Example: frequencies [0, 0.6e6, 1.2e6], reference carrier 1,
			// three carriers, centre 935e6, non-contiguous gives 1.2e6 - 0 + 935e6 = 936.2e6.
			if (numOfCarriers.Value > 1 && (GsmCarrFreqAllocation)carrierFreqAllocation.Value == GsmCarrFreqAllocation.FREQALLOC_CONTINUOUS &&
				(NonContiguousRegion)nonContiguousRegion.Value == NonContiguousRegion.CONTIGUOUS)
			{
				txSignalBw =
				refCarrierFreqArray[carrierFreqAllocBreakPoint.Value - 1].Value -
				refCarrierFreqArray[refCarrier.Value - 1].Value + centerFrequency.Value;
			}
			else
				txSignalBw =
				refCarrierFreqArray[numOfCarriers.Value - 1].Value -
				refCarrierFreqArray[refCarrier.Value - 1].Value + centerFrequency.Value;

			List<int> bandModeList = new List<int>();
			// add 2 MHz since the limit mask starts at TxBandHigh + 2MHz offset
			double startFreq = regionLimitFreq + 2e6;

			// bandModeList starts empty and is read back after this call, so its contents come
			// from the base helper. The same predicate is passed for both checks.
			SetFreqBandModeList(bandModeList, txSignalBw, exceptionUpperFreqArray, regionLimitFreq, startFreq,
				GsmCommonUtilities.IsNegativeOrZero, GsmCommonUtilities.IsNegativeOrZero);

			// now fill the array
			exceptionUpperFreqBandModeArray.Size = bandModeList.Count;
			// The size is set from the list count first, so every index written exists, and an
			// empty list leaves the array with size zero.
			for (int i = 0; i < bandModeList.Count; i++)
			{
				exceptionUpperFreqBandModeArray[i].Value = bandModeList[i];
			}
		}
	}

}
