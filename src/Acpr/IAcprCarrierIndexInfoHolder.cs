using System.Collections.Generic;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Provides existing API we need for filling sub blocks
    /// </summary>
    public interface IAcprCarrierIndexInfoHolder
    {
        /// <summary>
        /// Lower Subblock Carrier Indicies
        /// </summary>
        List<int?> LowerSubblockCarrierIndicies { get; }

        /// <summary>
        /// Upper Subblock Carrier Indicies
        /// </summary>
        List<int?> UpperSubblockCarrierIndicies { get; }

        /// <summary>
        /// Lowest Carrier Index In Lower Subblock
        /// </summary>
        int LowestCarrierIndexInLowerSB { get; }

        /// <summary>
        /// Highest Carrier Index In Lower Subblock
        /// </summary>
        int HighestCarrierIndexInLowerSB { get; }

        /// <summary>
        /// Lowest Carrier Index In Upper Subblock
        /// </summary>
        int LowestCarrierIndexInUpperSB { get; }

        /// <summary>
        /// Highest Carrier Index In Upper Subblock
        /// </summary>
        int HighestCarrierIndexInUpperSB { get; }

        /// <summary>
        /// Carrier indicies that are on
        /// </summary>
        List<int?> AllMeasOnCarrierIndicies { get; }

        /// <summary>
        /// Cumulative Ref Carrier Indices
        /// </summary>
        List<int?> CumulativeRefCarrierIndicies { get; }

        /// <summary>
        /// Manual Carrier Index
        /// </summary>
        int ManualCarrierIndex { get; }

        /// <summary>
        /// Call the corresponding methods here
        /// </summary>
        void StoreDataFromEntireCarrierInfo();

        /// <summary>
        /// Calls MCPowerAnalyzerBatchingProcessorHelpers.CleanIndicesArrays
        /// </summary>
        void ClearIndices();
    }
}
