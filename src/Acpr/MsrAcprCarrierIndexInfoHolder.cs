/*
 * Gathers carrier index lists for ACPR from a carrier info wrapper and a carrier index parameter.
 * StoreDataFromEntireCarrierInfo reads the wrapper and fills the public index lists and bounds,
 * and ClearIndices empties them again. Until Store is first called, the lists are null. The
 * wrapper is either injected once through the constructor or created on first use. The carrier
 * index parameter is fetched through a delegate each time it is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Measurements.Msr;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    public class MsrAcprCarrierIndexInfoHolder : IAcprCarrierIndexInfoHolder
    {
        private readonly Func<IIntParameter> _getCarrierIndexParamFunc;
        /// <summary>
        /// Assigned at most once with a non-null value: the setter of EntireCarrierInfo refuses a
        /// second assignment, and the getter creates a default wrapper while it is still null.
        /// </summary>
        private IMsrEntireCarrierInfoWrapper _entireCarrierInfo;

        public MsrAcprCarrierIndexInfoHolder(IMsrEntireCarrierInfoWrapper entireCarrierInfo, Func<IIntParameter> getCarrierIndexParamFunc)
        {
            _getCarrierIndexParamFunc = getCarrierIndexParamFunc;
            // Goes through the setter; passing null leaves the field null, so the getter creates
            // the default wrapper later.
            EntireCarrierInfo = entireCarrierInfo;
        }

        /// <summary>
        /// Chains with a null wrapper. The null check on the delegate runs only after the chained
        /// constructor has already stored it, and it throws NullReferenceException rather than an
        /// argument exception.
        /// </summary>
        public MsrAcprCarrierIndexInfoHolder(Func<IIntParameter> getCarrierIndexParamFunc) : this(null, getCarrierIndexParamFunc)
        {
            if (getCarrierIndexParamFunc == null) throw new NullReferenceException("getCarrierIndexParamFunc cannot be null.");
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

        protected IMsrEntireCarrierInfoWrapper EntireCarrierInfo
        {
            get
            {
                return _entireCarrierInfo ?? (_entireCarrierInfo = new MsrEntireCarrierInfoWrapper());
            }
            set
            {
                // A derived class can assign only while the field is still null, that is, after a
                // null injection and before the getter has created the default wrapper.
                if (_entireCarrierInfo == null)
                {
                    _entireCarrierInfo = value;
                }
                else
                {
                    throw new InvalidOperationException("The object is already injected or created.");
                }
            }
        }

        /// <summary>
        /// Invokes the delegate on every access, so each Store call sees the parameter as it is at
        /// that moment.
        /// </summary>
        protected IIntParameter CarrierIndexParam => _getCarrierIndexParamFunc();

        public void StoreDataFromEntireCarrierInfo()
        {
            var totalNumCarriers = EntireCarrierInfo.NumberOfCarriers;

            LowerSubblockCarrierIndicies = EntireCarrierInfo
                .GetSubblockCarrierInfos((int)GsmSubblockType.Lower)
                .Select(c => (int?)c.Index)
                .ToList();

            UpperSubblockCarrierIndicies = EntireCarrierInfo
                .GetSubblockCarrierInfos((int)GsmSubblockType.Upper)
                .Select(c => (int?)c.Index)
                .ToList();

            var lowestLowerSBCarrier = EntireCarrierInfo.GetSubblockLowestCarrierInfo((int)GsmSubblockType.Lower);
            var highestLowerSBCarrier = EntireCarrierInfo.GetSubblockHighestCarrierInfo((int)GsmSubblockType.Lower);
            var lowestUpperSBCarrier = EntireCarrierInfo.GetSubblockLowestCarrierInfo((int)GsmSubblockType.Upper);
            var highestUpperSBCarrier = EntireCarrierInfo.GetSubblockHighestCarrierInfo((int)GsmSubblockType.Upper);
            // -1 marks a subblock with no lowest or highest carrier; ClearIndices resets to the
            // same value.
            LowestCarrierIndexInLowerSB = lowestLowerSBCarrier == null ? -1 : lowestLowerSBCarrier.Index;
            HighestCarrierIndexInLowerSB = highestLowerSBCarrier == null ? -1 : highestLowerSBCarrier.Index;
            LowestCarrierIndexInUpperSB = lowestUpperSBCarrier == null ? -1 : lowestUpperSBCarrier.Index;
            HighestCarrierIndexInUpperSB = highestUpperSBCarrier == null ? -1 : highestUpperSBCarrier.Index;

            // Example: NumberOfCarriers is 4 and the list holds 6 entries with MeasureOn set on
            // positions 1, 3 and 5. Only the first 4 entries are considered, so the result holds
            // the Index values of positions 1 and 3.
            AllMeasOnCarrierIndicies = EntireCarrierInfo.MsrCarrierInfoList
                .Take(totalNumCarriers) // Technically, the technology-specific carrier info can store more carriers, but ignore them.
                .Where(c => c.MeasureOn)
                .Select(c => (int?)c.Index)
                .ToList();

            // Top carrier of the lower subblock, then bottom carrier of the upper one. For
            // example, lower indices 0 to 2 and upper 3 to 4 give [2, 3], while an empty upper
            // subblock gives [2, -1].
            CumulativeRefCarrierIndicies = new[] { HighestCarrierIndexInLowerSB, LowestCarrierIndexInUpperSB }.Cast<int?>().ToList();

            // Converts the one-based parameter value to a zero-based index, so a value of 1 gives
            // 0.
            ManualCarrierIndex = CarrierIndexParam.Value - 1;
        }

        public void ClearIndices()
        {

            // Lists are emptied in place rather than replaced, so holders of a reference see them
            // empty; ClearList skips lists that are still null before the first Store.
            ClearList(LowerSubblockCarrierIndicies);
            ClearList(UpperSubblockCarrierIndicies);
            ClearList(AllMeasOnCarrierIndicies);
            ClearList(CumulativeRefCarrierIndicies);

            LowestCarrierIndexInLowerSB = HighestCarrierIndexInLowerSB = -1;
            LowestCarrierIndexInUpperSB = HighestCarrierIndexInUpperSB = -1;

            ManualCarrierIndex = -1;
        }

        private static void ClearList(IList list)
        {
            if (list != null) list.Clear();
        }
    }
}
