/*
 * Builds the upper-side exception frequency list for the multi-carrier limit exception and writes
 * it into the ExceptionUpperFreqArray parameter, mirroring the lower-side class. Adjust looks up
 * its inputs in the shared data dictionary on every call. It returns early when a checked input is
 * missing, the flag is off, the BTS class is Local or no carrier is active. It then picks the
 * upper-most carrier and a boundary, either the gap midpoint or the highest transmit-band
 * frequency plus the extension. Base-class helpers fill one list that is copied into the output;
 * the private overloads only fix start, bound and sign predicate for the custom path.
 */
using System;
using System.Collections.Generic;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Data;
using Keysight.SA.Data;
using static BriroDor.MAC.Orfs;

namespace BriroDor.Measurements.Orfs
{
    public class ExceptionUpperFreqArrayDepInfo : ExceptionFreqArrayBaseDepInfo
    {
        /// <summary>
        /// Kept so Adjust fetches the current parameter objects on each call.
        /// </summary>
        IDataDictionary _dic;

        /// <summary>
        /// The output array fetched for the base may be null; Adjust checks it again. The static
        /// m_superiors is initialized before this constructor runs.
        /// </summary>
        public ExceptionUpperFreqArrayDepInfo(IDataDictionary dict, IMessageService messageService) 
            : base(dict.SafeGet<IFrequencyParameterArray>("ExceptionUpperFreqArray"), messageService, m_superiors)
        {
            _dic = dict;
        }
        public override void Adjust()
        {
            var exceptionUpperFreqArray = _dic.SafeGet<IFrequencyParameterArray>("ExceptionUpperFreqArray");
            var carrFreqAllocation = _dic.SafeGet<IEnumParameter>("CarrierFreqAllocation");          //1. carrier structure : 0 = contiguous / noncontiguous 1 = separate carriers
            var nonContiguousRegion = _dic.SafeGet<IEnumParameter>("NonContiguousRegion");    //2. txband extention
            var refCarrierFreqArray = _dic.SafeGet<IFrequencyParameterArray>("RefCarrierFreqArray");
            var carrierFreqAllocBreakPoint = _dic.SafeGet<IIntParameter>("CarrierFreqAllocBreakPoint");
            var refCarrier = _dic.SafeGet<IIntParameter>("RefCarrier");
            var centerFrequency = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            var numOfCarriers = _dic.SafeGet<IIntParameter>("NumOfCarriers");
            var radioBand = _dic.SafeGet<IEnumParameter>("RadioBand");
            var carrPresentArray = _dic.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray");
            var interModFreqArray = _dic.SafeGet<IFrequencyParameterArray>("InterMod3rdOrderFreqArray");
            var txBandExtForMc = _dic.SafeGet<IFrequencyParameter>("BandExtensionForMC");
            var multiCarrierLimitException = _dic.SafeGet<IBooleanParameter>("MultiCarrierLimitException");
            var testLimitExceptionType = _dic.SafeGet<IEnumParameter>("TestLimitExceptionType");
            var gsmBtsClass = _dic.SafeGet<IEnumParameter>("BtsClass");
            var customExceptionBandList = _dic.SafeGet<IListParameter>("CustomExceptionBandList");

            // Only these inputs are null-checked. The reference carrier array, break point,
            // reference carrier, center frequency, carrier count, radio band, BTS class and
            // intermod array are dereferenced below and must already exist. A false flag leaves
            // the output unchanged.
            if (exceptionUpperFreqArray == null ||
                carrFreqAllocation == null ||
                nonContiguousRegion == null ||
                carrPresentArray == null ||
                txBandExtForMc == null ||
                multiCarrierLimitException == null ||
                !multiCarrierLimitException.Value ||
                testLimitExceptionType == null ||
                customExceptionBandList == null)
                return;

            // A Local BTS class or zero active carriers returns before the output is touched.
            // Otherwise the active count caps the number of exception bands.
            int numOfActiveCarrier = GsmCommonUtilities.GetNumOfActiveCarriers(carrPresentArray, numOfCarriers);
            if ((GsmBtsClass)gsmBtsClass.Value == GsmBtsClass.Local || numOfActiveCarrier < 1) return;
            var maxNumOfExceptionBands = GsmCommonUtilities.GetMaxNumOfExceptionBands(numOfActiveCarrier);
            double highestFreqInTxBand = GsmDefs.GetHighestFreqInTxBand((GsmRadioBand)radioBand.Value);
            List<double> list = new List<double>();
            double upperMostCarrFreq;
            // Gap layout: more than one carrier, Contiguous allocation and NonContiguousRegion
            // Off. The break point must be at least 1 and below the array size, since indices
            // breakPoint-1 and breakPoint are read.
            if (numOfCarriers.Value > 1 && (GsmCarrFreqAllocation)carrFreqAllocation.Value == GsmCarrFreqAllocation.Contiguous && (NonContiguousRegion)nonContiguousRegion.Value == NonContiguousRegion.Off) // propritary name in formula :Number of Carriers>1 AND Carrier_Struct==1 
            {
                // Entries are made absolute by subtracting the 1-based RefCarrier entry and adding
                // the center frequency. Entries 0, 0.2e6, 0.4e6, 5e6, 5.2e6 with break point 3,
                // RefCarrier 1 and center 935e6 give upperMost 935.4e6 and lowerMost 940e6.
                upperMostCarrFreq = refCarrierFreqArray[carrierFreqAllocBreakPoint.Value - 1].Value
                                    - refCarrierFreqArray[refCarrier.Value - 1].Value
                                    + centerFrequency.Value;
                double lowerMostCarrFreq = refCarrierFreqArray[carrierFreqAllocBreakPoint.Value].Value
                                        - refCarrierFreqArray[refCarrier.Value - 1].Value
                                        + centerFrequency.Value;
                // On the upper side the gap case starts from lowerMostCarrFreq and works down to
                // the gap midpoint (937.7e6 in the example). So the custom path filters with
                // IsNegative and the Off/default path uses the lower-side helper.
                switch ((TestLimitExceptionType)testLimitExceptionType.Value)
                {
                    case TestLimitExceptionType.Custom:
                    case TestLimitExceptionType.ListSweep:
                        GetCustomExceptionBand(list, maxNumOfExceptionBands, customExceptionBandList, GsmCommonUtilities.IsNegative);
                        CheckExceptionUpperFreq(upperMostCarrFreq, interModFreqArray, lowerMostCarrFreq, list,
                            customExceptionBandList, maxNumOfExceptionBands);
                        break;
                    case TestLimitExceptionType.Off:
                    // Any type not listed is handled like Off.
                    default:
                        GetExceptionLowerFreqList(list, lowerMostCarrFreq, (upperMostCarrFreq + lowerMostCarrFreq) / 2.0,
                            maxNumOfExceptionBands, interModFreqArray, testLimitExceptionType);
                        break;
                }
            }
            else
            {
                // Otherwise the last configured carrier is the upper-most, so the array must hold
                // at least NumOfCarriers entries. Entries 0, 0.2e6, 0.4e6 with three carriers,
                // RefCarrier 1 and center 935e6 give 935.4e6.
                upperMostCarrFreq = refCarrierFreqArray[numOfCarriers.Value - 1].Value
                                    - refCarrierFreqArray[refCarrier.Value - 1].Value
                                    + centerFrequency.Value;
                // The boundary is the highest transmit-band frequency raised by
                // BandExtensionForMC, and the custom path filters with IsPositive.
                switch ((TestLimitExceptionType)testLimitExceptionType.Value)
                {
                    case TestLimitExceptionType.Custom:
                    case TestLimitExceptionType.ListSweep:
                        GetCustomExceptionBand(list, maxNumOfExceptionBands, customExceptionBandList, GsmCommonUtilities.IsPositive);
                        CheckExceptionUpperFreq(upperMostCarrFreq, interModFreqArray, txBandExtForMc,
                            highestFreqInTxBand, list, customExceptionBandList, maxNumOfExceptionBands);
                        break;
                    case TestLimitExceptionType.Off:
                    default:
                        GetExceptionUpperFreqList(list, upperMostCarrFreq, highestFreqInTxBand + txBandExtForMc.Value,
                            maxNumOfExceptionBands, interModFreqArray, testLimitExceptionType);
                        break;
                }
            }
            // Size is set before the copy so each written index exists; an empty list gives size
            // zero.
            exceptionUpperFreqArray.Size = list.Count;
            for (int i = 0; i < list.Count; i++)
            {
                exceptionUpperFreqArray[i].Value = list[i];
            }
        }
        /// <summary>
        /// Gap-case overload: it starts from lowerMostCarrFreq and uses upperMostCarrFreq only to
        /// form the midpoint bound.
        /// </summary>
        private void CheckExceptionUpperFreq(double upperMostCarrFreq,
            IFrequencyParameterArray interMod3RdOrderFreqArray,
            double lowerMostCarrFreq,
            List<double> list,
            IListParameter customExceptionBandList, int maxNumOfExceptionBands
            )
        {
            CheckExceptionFreq(lowerMostCarrFreq, interMod3RdOrderFreqArray, (upperMostCarrFreq + lowerMostCarrFreq) / 2.0,
                list, customExceptionBandList, maxNumOfExceptionBands, GsmCommonUtilities.IsNegative);
        }

        /// <summary>
        /// Edge-case overload: it starts from the upper-most carrier and bounds the check at the
        /// highest transmit-band frequency plus the band extension.
        /// </summary>
        private void CheckExceptionUpperFreq(double upperMostCarrFreq,
            IFrequencyParameterArray interMod3RdOrderFreqArray,
            IFrequencyParameter txBandExtensionForMc,
            double highestFreqInTxBand,
            List<double> list,
            IListParameter customExceptionBandList, int maxNumOfExceptionBands
            )
        {
            CheckExceptionFreq(upperMostCarrFreq, interMod3RdOrderFreqArray, highestFreqInTxBand + txBandExtensionForMc.Value,
                 list, customExceptionBandList, maxNumOfExceptionBands, GsmCommonUtilities.IsPositive);
        }

        /// <summary>
        /// Dependency types handed to the base constructor; the list matches the lower-side class.
        /// </summary>
        static Type[] m_superiors ={typeof(GsmNumOfCarriersDepInfo),
                                                 typeof(GsmCarrierIntervalArrayDepInfo),
                                                typeof(RefCarrierFreqArrayDepInfo),
                                                typeof(GsmCarrierPwrPresentArrayDepInfo),
                                                typeof(GsmCarrierFreqAllocationDepInfo), // Carrier structure 
                                                typeof(GsmCarrFreqAllocBreakPointDepInfo), 
                                                typeof(GsmCarrFreqAllocSeparationDepInfo),  
                                                typeof(NonContiguousRegionDepInfo), // TX Band Extention
                                                typeof(GsmRefCarrierDepInfo),//Reference Carrier Number
                                                typeof(GsmCenterFrequencyDepInfo),
                                                typeof(ArfcnDepInfo),
                                                typeof(GsmRadioDeviceDepInfo),
                                                typeof(GsmRadioBandDepInfo),
                                                typeof(TxBandExtensionForMcDepInfo),
                                                typeof(OrderOfIntermodProductsDepInfo),
                                                typeof(MultiCarrierLimitExceptionDepInfo),
                                                typeof(TestLimitExceptionTypeDepInfo),
                                                typeof(GsmBtsClassDepInfo),
                                                typeof(CustomExceptionBandListDepInfo)};
    }
}
