/*
 * Builds the lower-side exception frequency list for the multi-carrier limit exception and writes
 * it into the ExceptionLowerFreqArray parameter. Adjust looks up its inputs in the shared data
 * dictionary on every call. It returns without touching the output when a checked input is
 * missing, the exception flag is off, the BTS class is Local or no carrier is active. Otherwise it
 * picks a start frequency and a boundary from the carrier layout and lets base-class helpers fill
 * one list, which is then copied into the output array. The two private overloads only choose the
 * start, boundary and sign predicate for the custom path.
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
    public class ExceptionLowerFreqArrayDepInfo : ExceptionFreqArrayBaseDepInfo
    {
        /// <summary>
        /// Kept so Adjust fetches the current parameter objects on each call rather than values
        /// captured at construction.
        /// </summary>
        IDataDictionary _dic;

        /// <summary>
        /// The output array fetched here for the base may be null; Adjust fetches and null-checks
        /// it again. m_superiors is a static field, so it is initialized before this constructor
        /// hands it to the base.
        /// </summary>
        public ExceptionLowerFreqArrayDepInfo(IDataDictionary dict, IMessageService messageService)
            : base(dict.SafeGet<IFrequencyParameterArray>("ExceptionLowerFreqArray"), messageService, m_superiors)
        {
            _dic = dict;
        }
        public override void Adjust()
        {
            var ExceptionLowerFreqArray = _dic.SafeGet<IFrequencyParameterArray>("ExceptionLowerFreqArray");
            var carrFreqAllocation = _dic.SafeGet<IEnumParameter>("CarrierFreqAllocation");          //1. carrier structure : 0 = contiguous / noncontiguous 1 = separate carriers
            var nonContiguousRegion = _dic.SafeGet<IEnumParameter>("NonContiguousRegion");    //2. txband extention
            var refCarrierFreqArray = _dic.SafeGet<IFrequencyParameterArray>("RefCarrierFreqArray");
            var carrierFreqAllocBreakPoint = _dic.SafeGet<IIntParameter>("CarrierFreqAllocBreakPoint");
            var refCarrier = _dic.SafeGet<IIntParameter>("RefCarrier");
            var CenterFrequency = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            var numOfCarrier = _dic.SafeGet<IIntParameter>("NumOfCarriers");
            var radioBand = _dic.SafeGet<IEnumParameter>("RadioBand");
            var carrPresentArray = _dic.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray");
            var interModFreqArray = _dic.SafeGet<IFrequencyParameterArray>("InterMod3rdOrderFreqArray");
            var txBandExtForMC = _dic.SafeGet<IFrequencyParameter>("BandExtensionForMC");
            var multiCarrierLimitException = _dic.SafeGet<IBooleanParameter>("MultiCarrierLimitException");
            var testLimitExceptionType = _dic.SafeGet<IEnumParameter>("TestLimitExceptionType");
            var gsmBtsClass = _dic.SafeGet<IEnumParameter>("BtsClass");
            var customExceptionBandList = _dic.SafeGet<IListParameter>("CustomExceptionBandList");

            // Only these inputs are null-checked. The reference carrier array, break point,
            // reference carrier, center frequency, carrier count, radio band, BTS class and
            // intermod array are dereferenced below and must already exist. A false
            // MultiCarrierLimitException leaves the output array unchanged.
            if (ExceptionLowerFreqArray == null ||
                carrFreqAllocation == null ||
                nonContiguousRegion == null ||
                carrPresentArray == null ||
                txBandExtForMC == null ||
                multiCarrierLimitException == null ||
                !multiCarrierLimitException.Value ||
                testLimitExceptionType == null ||
                customExceptionBandList == null)
                return;

            // A Local BTS class or zero active carriers also returns early. Otherwise the active
            // count sets the cap on how many exception bands the helpers may produce.
            int numOfActiveCarrier = GsmCommonUtilities.GetNumOfActiveCarriers(carrPresentArray, numOfCarrier);
            if ((GsmBtsClass)gsmBtsClass.Value == GsmBtsClass.Local || numOfActiveCarrier < 1) return;
            var maxNumOfExceptionBands = GsmCommonUtilities.GetMaxNumOfExceptionBands(numOfActiveCarrier);
            double lowestFreqInTxBand = GsmDefs.GetLowestFreqInTxBand((GsmRadioBand)radioBand.Value);
            List<double> list = new List<double>();
            double lowerMostCarrFreq;
            // Gap layout: more than one carrier, Contiguous allocation and NonContiguousRegion
            // Off. Index breakPoint-1 is the last carrier before the split and index breakPoint
            // the first after it, so the break point must be at least 1 and below the array size.
            if (numOfCarrier.Value > 1 && (GsmCarrFreqAllocation)carrFreqAllocation.Value == GsmCarrFreqAllocation.Contiguous && (NonContiguousRegion)nonContiguousRegion.Value == NonContiguousRegion.Off) // propritary name in formula :Number of Carriers>1 AND Carrier_Struct==1 
            {
                // Subtracting the entry of the 1-based RefCarrier and adding the center frequency
                // turns an array entry into an absolute frequency. Example: entries 0, 0.2e6,
                // 0.4e6, 5e6, 5.2e6 with break point 3, RefCarrier 1 and center 935e6 give
                // lowerMost 940e6 and upperMost 935.4e6.
                lowerMostCarrFreq = refCarrierFreqArray[carrierFreqAllocBreakPoint.Value].Value
                                       - refCarrierFreqArray[refCarrier.Value - 1].Value
                                       + CenterFrequency.Value;
                double upperMostCarrFreq = refCarrierFreqArray[carrierFreqAllocBreakPoint.Value - 1].Value
                                       - refCarrierFreqArray[refCarrier.Value - 1].Value
                                       + CenterFrequency.Value;
                // The list starts at upperMostCarrFreq and is bounded by the gap midpoint (937.7e6
                // in the example above). The custom path filters with IsPositive, and the
                // Off/default path uses the upper-side helper.
                switch ((TestLimitExceptionType)testLimitExceptionType.Value)
                {
                    case TestLimitExceptionType.Custom:
                    case TestLimitExceptionType.ListSweep:
                        GetCustomExceptionBand(list, maxNumOfExceptionBands, customExceptionBandList, GsmCommonUtilities.IsPositive);
                        CheckExceptionLowerFreq(lowerMostCarrFreq, interModFreqArray, upperMostCarrFreq, list, customExceptionBandList, maxNumOfExceptionBands);
                        break;
                    // Any type not listed is handled like Off and gets the intermod frequency
                    // array.
                    case TestLimitExceptionType.Off:
                    default:
                        GetExceptionUpperFreqList(list, upperMostCarrFreq, (upperMostCarrFreq + lowerMostCarrFreq) / 2.0, maxNumOfExceptionBands, interModFreqArray, testLimitExceptionType);
                        break;
                }
            }
            else
            {
                // Otherwise the first array entry is the lower-most carrier. Entries 0, 0.2e6,
                // 0.4e6 with RefCarrier 2 and center 935e6 give 0 - 0.2e6 + 935e6 = 934.8e6.
                lowerMostCarrFreq = refCarrierFreqArray[0].Value
                                    - refCarrierFreqArray[refCarrier.Value - 1].Value
                                    + CenterFrequency.Value;
                // The boundary is the lowest transmit-band frequency pushed down by
                // BandExtensionForMC, and the custom path filters with IsNegative, mirroring the
                // gap case.
                switch ((TestLimitExceptionType)testLimitExceptionType.Value)
                {
                    case TestLimitExceptionType.Custom:
                    case TestLimitExceptionType.ListSweep:
                        GetCustomExceptionBand(list, maxNumOfExceptionBands, customExceptionBandList, GsmCommonUtilities.IsNegative);
                        CheckExceptionLowerFreq(lowerMostCarrFreq, interModFreqArray, txBandExtForMC, lowestFreqInTxBand, list, customExceptionBandList, maxNumOfExceptionBands);
                        break;
                    case TestLimitExceptionType.Off:
                    default:
                        GetExceptionLowerFreqList(list, lowerMostCarrFreq, lowestFreqInTxBand - txBandExtForMC.Value, maxNumOfExceptionBands, interModFreqArray, testLimitExceptionType);
                        break;
                }
            }

            // Size is set before the copy so every written index exists; an empty list leaves the
            // array with size zero.
            ExceptionLowerFreqArray.Size = list.Count;
            for (int i = 0; i < list.Count; i++)
            {
                ExceptionLowerFreqArray[i].Value = list[i];
            }
        }
        /// <summary>
        /// Gap-case overload: it starts from upperMostCarrFreq and uses lowerMostCarrFreq only to
        /// form the midpoint bound, matching the Off path in Adjust.
        /// </summary>
        private void CheckExceptionLowerFreq(double lowerMostCarrFreq,
            IFrequencyParameterArray interMod3RdOrderFreqArray,
            double upperMostCarrFreq,
            List<double> list,
            IListParameter customExceptionBandList, int maxNumOfExceptionBands
            )
        {
            CheckExceptionFreq(upperMostCarrFreq, interMod3RdOrderFreqArray, (upperMostCarrFreq + lowerMostCarrFreq) / 2.0,
                list, customExceptionBandList, maxNumOfExceptionBands, GsmCommonUtilities.IsPositive);
        }

        /// <summary>
        /// Edge-case overload: it starts from the lower-most carrier and bounds the check at the
        /// lowest transmit-band frequency minus the band extension.
        /// </summary>
        private void CheckExceptionLowerFreq(double lowerMostCarrFreq,
            IFrequencyParameterArray interMod3RdOrderFreqArray,
            IFrequencyParameter txBandExtensionForMc,
            double lowestFreqInTxBand,
            List<double> list,
            IListParameter customExceptionBandList, int maxNumOfExceptionBands
            )
        {
            CheckExceptionFreq(lowerMostCarrFreq, interMod3RdOrderFreqArray, lowestFreqInTxBand - txBandExtensionForMc.Value,
                list, customExceptionBandList, maxNumOfExceptionBands, GsmCommonUtilities.IsNegative);
        }

        /// <summary>
        /// Dependency types handed to the base constructor.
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
