/*
 * Labels each lower-side exception frequency by its distance from the lowest transmit-band
 * frequency and writes the labels as integers into ExceptionLowerFreqBandModeArray. The abstract
 * base holds the labelling loop. The derived class looks up its inputs in the data dictionary and
 * applies the same early returns as the lower exception list. It then works out the lower-most
 * carrier frequency and the two thresholds and copies the labels out. It reads
 * ExceptionLowerFreqArray, so that array must be built first.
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
    /// <summary>
    /// Shared labelling step; a derived class supplies the carrier frequency, thresholds and
    /// predicates for its side of the band.
    /// </summary>
    public abstract class ExceptionFreqBandModeArrayBaseDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        protected ExceptionFreqBandModeArrayBaseDepInfo(IParameterArray param, System.Type[] superiors) 
            :base(param, superiors) 
        { 
        }
        /// <summary>
        /// Appends exactly one label per element of exceptionFreqArray, in the same order, so label
        /// i describes exception frequency i. The in-band test is tried first, then the near-edge
        /// test, and anything else is labelled far.
        /// </summary>
        protected static void SetFreqBandModeList(List<int> list, 
            double mostCarrFreq, 
            IFrequencyParameterArray exceptionFreqArray, 
            double mostFreqInTxBand, 
            double upTo2MHzFromTheBandEdge,
            Predicate<double> checkMostFreqInTxBand,
            Predicate<double> checkUpTo2MHzFromBandEdge)
        {
            // Caps the near-edge label at four per call; a fifth or later element that passes the
            // near-edge test is labelled far instead.
            int numOf2MHzFromBandEdgeBands = 0;
            for (int i = 0; i < exceptionFreqArray.Size; i++)
            {
                // Each element is treated as an offset from mostCarrFreq. Example with
                // mostCarrFreq 930e6, band edge 925e6, threshold 923e6 and predicates accepting
                // non-negative differences: offset -4e6 gives 926e6 (in band), -6e6 gives 924e6
                // (near edge), -8e6 gives 922e6 (far).
                var freqOfBand = mostCarrFreq + exceptionFreqArray[i].Value;
                if (checkMostFreqInTxBand(freqOfBand - mostFreqInTxBand))
                {
                    list.Add((int)TestLimitExceptionBand.InTxBand);
                }
                else if (checkUpTo2MHzFromBandEdge(freqOfBand - upTo2MHzFromTheBandEdge) && numOf2MHzFromBandEdgeBands < 4)
                {
                    list.Add((int)TestLimitExceptionBand.Upto2MHzFromTheBandEdge);
                    numOf2MHzFromBandEdgeBands++;
                }
                else
                {
                    list.Add((int)TestLimitExceptionBand.FarFrom2MHzFromTheBandEdge);
                }
            }
        }
    }
    public class ExceptionLowerFreqBandModeArrayDepInfo : ExceptionFreqBandModeArrayBaseDepInfo
    {
        /// <summary>
        /// Kept so Adjust fetches the current parameter objects on each call.
        /// </summary>
        IDataDictionary _dic;

        /// <summary>
        /// The output array fetched here may be null; Adjust checks it again before writing.
        /// </summary>
        public ExceptionLowerFreqBandModeArrayDepInfo(IDataDictionary dict) 
            : base(dict.SafeGet<IIntParameterArray>("ExceptionLowerFreqBandModeArray"), m_superiors)
        {
            _dic = dict;
        }
        public override void Adjust()
        {
            var exceptionLowerFreqBandModeArray = _dic.SafeGet<IIntParameterArray>("ExceptionLowerFreqBandModeArray");
            var carrFreqAllocation = _dic.SafeGet<IEnumParameter>("CarrierFreqAllocation");          //1. carrier structure : 0 = contiguous / noncontiguous 1 = separate carriers
            var nonContiguousRegion = _dic.SafeGet<IEnumParameter>("NonContiguousRegion");    //2. txband extention
            var refCarrierFreqArray = _dic.SafeGet<IFrequencyParameterArray>("RefCarrierFreqArray");
            var carrierFreqAllocBreakPoint = _dic.SafeGet<IIntParameter>("CarrierFreqAllocBreakPoint");
            var refCarrier = _dic.SafeGet<IIntParameter>("RefCarrier");
            var CenterFrequency = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            var numOfCarrier = _dic.SafeGet<IIntParameter>("NumOfCarriers");
            var radioBand = _dic.SafeGet<IEnumParameter>("RadioBand");
            var carrPresentArray = _dic.SafeGet<IEnumParameterArray>("CarrierPwrPresentArray");
            var exceptionLoweFreqArray = _dic.SafeGet<IFrequencyParameterArray>("ExceptionLowerFreqArray");
            var multiCarrierLimitException = _dic.SafeGet<IBooleanParameter>("MultiCarrierLimitException");
            var testLimitExceptionType = _dic.SafeGet<IEnumParameter>("TestLimitExceptionType");
            var gsmBtsClass = _dic.SafeGet<IEnumParameter>("BtsClass");
            var customExceptionBandList = _dic.SafeGet<IListParameter>("CustomExceptionBandList");

            // Returns without changing the output when a checked input is missing or the exception
            // flag is false. ExceptionLowerFreqArray is required because its entries are what get
            // labelled.
            if (exceptionLowerFreqBandModeArray == null ||
                exceptionLoweFreqArray == null ||
                carrFreqAllocation == null ||
                nonContiguousRegion == null ||
                carrPresentArray == null ||
                multiCarrierLimitException == null ||
                !multiCarrierLimitException.Value ||
                testLimitExceptionType == null ||
                customExceptionBandList == null)
                return;

            int numOfActiveCarrier = GsmCommonUtilities.GetNumOfActiveCarriers(carrPresentArray, numOfCarrier);
            // A Local BTS class or zero active carriers leaves the previous labels in place.
            if ((GsmBtsClass)gsmBtsClass.Value == GsmBtsClass.Local || numOfActiveCarrier < 1) return;
            double lowestFreqInTxBand = GsmDefs.GetLowestFreqInTxBand((GsmRadioBand)radioBand.Value);
            // Assigned in both branches below with the same offset-plus-center formula as the
            // lower exception list. In the gap layout it takes index breakPoint, the first carrier
            // after the split; otherwise it takes index 0.
            double lowerMostCarrFreq = 0;
            if (numOfCarrier.Value > 1 && (GsmCarrFreqAllocation)carrFreqAllocation.Value == GsmCarrFreqAllocation.Contiguous && (NonContiguousRegion)nonContiguousRegion.Value == NonContiguousRegion.Off)// propritary name in formula :Number of Carriers>1 AND Carrier_Struct==1 
            {
                lowerMostCarrFreq = refCarrierFreqArray[carrierFreqAllocBreakPoint.Value].Value
                                       - refCarrierFreqArray[refCarrier.Value - 1].Value
                                       + CenterFrequency.Value;
            }
            else
            {
                lowerMostCarrFreq = refCarrierFreqArray[0].Value
                                    - refCarrierFreqArray[refCarrier.Value - 1].Value
                                    + CenterFrequency.Value;
            }

            List<int> list = new List<int>();
            // Near-edge threshold 2 MHz below the lowest transmit-band frequency; 925e6 would give
            // 923e6.
            double upTo2MHzFromTheBandEdge = lowestFreqInTxBand - 2E6;
            // Both tests use IsPositiveOrZero on the difference from their threshold, so on this
            // side a band at or above the threshold passes that test.
            SetFreqBandModeList(list, lowerMostCarrFreq, exceptionLoweFreqArray, lowestFreqInTxBand, upTo2MHzFromTheBandEdge
                , GsmCommonUtilities.IsPositiveOrZero, GsmCommonUtilities.IsPositiveOrZero);

            // Size is set before the copy so each written index exists; an empty exception array
            // gives size zero.
            exceptionLowerFreqBandModeArray.Size = list.Count;
            for (int i = 0; i < list.Count; i++)
            {
                exceptionLowerFreqBandModeArray[i].Value = list[i];
            }
        }
        /// <summary>
        /// Same dependencies as the lower exception list, plus ExceptionLowerFreqArrayDepInfo,
        /// whose output is read here.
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
                                                typeof(CustomExceptionBandListDepInfo),
                                                typeof(ExceptionLowerFreqArrayDepInfo)};
    }
}
