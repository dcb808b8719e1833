/*
 * Takes a snapshot of carrier index information from an IMcAcpCarrierInfoCollection.
 * StoreDataFromEntireCarrierInfo reads the collection's CurrentCarrierInfo and the carrier index
 * parameter and fills every property. ClearIndices empties the lists and sets every index to -1.
 * Properties keep their last values until one of these two methods runs; before the first store,
 * the lists are null and the indices are 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Keysight.SA.Data;
using McCarrierFreqType = BriroDor.Measurements.McCarrierFreqType;

// ReSharper disable once CheckNamespace
namespace BriroDor.Measurements.Acpr
{
    public class McAcprCarrierIndexInfoHolder : IAcprCarrierIndexInfoHolder
    {
        /// <summary>
        /// Invoked on each read of CarrierIndexParam, so the parameter is looked up when data is
        /// stored, not at construction.
        /// </summary>
        private readonly Func<IIntParameter> _getCarrierIndexParamFunc;

        private IMcAcpCarrierInfoCollection _paramsAdapter;
        
        public McAcprCarrierIndexInfoHolder(IMcAcpCarrierInfoCollection paramsAdapter,
            Func<IIntParameter> getCarrierIndexParamFunc)
        {
            // Only the function is checked; a null paramsAdapter is accepted here and would only
            // surface when StoreDataFromEntireCarrierInfo reads CurrentCarrierInfo.
            if (getCarrierIndexParamFunc == null)
            {
                throw new NullReferenceException("getCarrierIndexParamFunc cannot be null.");
            }
            _getCarrierIndexParamFunc = getCarrierIndexParamFunc;
            _paramsAdapter = paramsAdapter; 
        }

        public List<int?> LowerSubblockCarrierIndicies { get; protected set; }

        public List<int?> UpperSubblockCarrierIndicies { get; protected set; }

        public int LowestCarrierIndexInLowerSB { get; protected set; }

        public int HighestCarrierIndexInLowerSB { get; protected set; }

        public int LowestCarrierIndexInUpperSB { get; protected set; }

        public int HighestCarrierIndexInUpperSB { get; protected set; }

        public List<int?> AllMeasOnCarrierIndicies { get; protected set; }

        public List<int?> CumulativeRefCarrierIndicies { get; protected set; }

        public int ManualCarrierIndex { get; protected set; }

        #region Internal Parameter References

        protected IIntParameter CarrierIndexParam
        {
            get { return _getCarrierIndexParamFunc();}
        }

        #endregion

        public void StoreDataFromEntireCarrierInfo()
        {
            LowerSubblockCarrierIndicies = _paramsAdapter.CurrentCarrierInfo.LowerSubblockCarrierIndicies;
            UpperSubblockCarrierIndicies = _paramsAdapter.CurrentCarrierInfo.UpperSubblockCarrierIndicies;
            LowestCarrierIndexInLowerSB = _paramsAdapter.CurrentCarrierInfo.LowestCarrierIndexInLowerSB;
            HighestCarrierIndexInLowerSB = _paramsAdapter.CurrentCarrierInfo.HighestCarrierIndexInLowerSB;
            LowestCarrierIndexInUpperSB = _paramsAdapter.CurrentCarrierInfo.LowestCarrierIndexInUpperSB;
            HighestCarrierIndexInUpperSB = _paramsAdapter.CurrentCarrierInfo.HighestCarrierIndexInUpperSB;

            AllMeasOnCarrierIndicies = new List<int?>();
            // Collects the zero-based positions of carriers whose MeasureOn is set; for example,
            // four carriers with MeasureOn true, false, true, true give [0, 2, 3].
            for (int carrierIndex = 0; carrierIndex < _paramsAdapter.CurrentCarrierInfo.NumberOfCarriers; carrierIndex++)
            {
                if(_paramsAdapter.CurrentCarrierInfo.McAcpCarrierInfoList[carrierIndex].MeasureOn)
                {
                    AllMeasOnCarrierIndicies.Add(carrierIndex);
                }
            }

            // Create the cumulative reference carrier index class level property.
            CumulativeRefCarrierIndicies = new int[]
            {
                HighestCarrierIndexInLowerSB, LowestCarrierIndexInUpperSB
            }.Cast<int?>().ToList();


            // The cumulative list above holds two entries, the highest lower-subblock index and
            // then the lowest upper-subblock index, such as [1, 2]. This line shifts the parameter
            // down by one to match the zero-based indices, so a parameter value of 3 becomes index
            // 2.
            ManualCarrierIndex = CarrierIndexParam.Value - 1;
            
        }

        public void ClearIndices()
        {
            ClearList(LowerSubblockCarrierIndicies);
            ClearList(UpperSubblockCarrierIndicies);
            ClearList(AllMeasOnCarrierIndicies);
            ClearList(CumulativeRefCarrierIndicies);
            // -1 marks an index as unset; the lists are emptied rather than replaced, and
            // ClearList skips any that are still null.
            LowestCarrierIndexInLowerSB = HighestCarrierIndexInLowerSB = -1;
            LowestCarrierIndexInUpperSB = HighestCarrierIndexInUpperSB = -1;
            ManualCarrierIndex = -1;
        }

        private static void ClearList(System.Collections.IList list)
        {
            if(list != null)
            {
                list.Clear();
            }
        }
    }
}
