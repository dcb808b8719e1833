/*
 * Puts every average and peak-hold scalar result of the generator back into a sentinel state.
 * Double-valued results become negative infinity, and the code index, level and axis results that
 * go with them become int.MinValue. The method takes no input and reads no state, so calling it
 * twice leaves the same values as calling it once. Only the Value of each existing result object
 * is written.
 */
using System;

namespace BriroDor.Measurements.RhoCdma1xev {
	/// <summary>
	/// Generates the Results
	/// </summary>
	public partial class RhoCdma1xevResultsGenerator {

        /// <summary>
        /// Two blocks of the same shape, average first and peak hold second, each cover the groups
        /// in the order pilot, MAC, data, preamble, all1 and all2. A result added to one block
        /// needs a matching line at the same place in the other, so that both sets are always reset
        /// together.
        /// </summary>
        private void ResetAvgPkScalerResults()
        {
            // Average Peak Scaler Results
            m_sresAvgEvmRms_pilot.Value = Double.NegativeInfinity;
            // Negative infinity is below every finite double and is not NaN. A reset result can
            // therefore never equal a real reading, and ordinary comparisons against it still give
            // a definite answer.
            m_sresAvgEvmPeak_pilot.Value = Double.NegativeInfinity;
            m_sresAvgMagError_pilot.Value = Double.NegativeInfinity;
            m_sresAvgPhaseError_pilot.Value = Double.NegativeInfinity;
            m_sresAvgIqOffset_pilot.Value = Double.NegativeInfinity;
            m_sresAvgFrequencyError_pilot.Value = Double.NegativeInfinity;
            m_sresAvgRho_pilot.Value = Double.NegativeInfinity;
            m_sresAvgTimeOffset_pilot.Value = Double.NegativeInfinity;
            m_sresAvgMaxChTimingOffset_pilot.Value = Double.NegativeInfinity;
            m_sresAvgMaxChPhaseOffset_pilot.Value = Double.NegativeInfinity;
            m_sresAvgPkCDE_pilot.Value = double.NegativeInfinity;
            // The code index, level and axis locate the peak code-domain error rather than measure
            // it. They take int.MinValue, the lowest int, which sits well outside any usable index
            // range and so marks the position as unset.
            m_sresAvgPkCDECodeIndex_pilot.Value = int.MinValue;
            m_sresAvgPkCDECodeLevel_pilot.Value = int.MinValue;
            m_sresAvgPkCDECodeAxis_pilot.Value = int.MinValue;

            // The MAC group has 18 fields: the 14 it shares with pilot, plus four MaxMacInactive
            // fields that come after them.
            m_sresAvgEvmRms_MAC.Value = Double.NegativeInfinity;
            m_sresAvgEvmPeak_MAC.Value = Double.NegativeInfinity;
            m_sresAvgMagError_MAC.Value = Double.NegativeInfinity;
            m_sresAvgPhaseError_MAC.Value = Double.NegativeInfinity;
            m_sresAvgIqOffset_MAC.Value = Double.NegativeInfinity;
            m_sresAvgFrequencyError_MAC.Value = Double.NegativeInfinity;
            m_sresAvgRho_MAC.Value            = Double.NegativeInfinity;
            m_sresAvgTimeOffset_MAC.Value = Double.NegativeInfinity;
            m_sresAvgMaxChTimingOffset_MAC.Value = Double.NegativeInfinity;
            m_sresAvgMaxChPhaseOffset_MAC.Value = Double.NegativeInfinity;
            m_sresAvgPkCDE_MAC.Value = double.NegativeInfinity;
            m_sresAvgPkCDECodeIndex_MAC.Value = int.MinValue;
            m_sresAvgPkCDECodeLevel_MAC.Value = int.MinValue;
            m_sresAvgPkCDECodeAxis_MAC.Value = int.MinValue;
            // The MaxMacInactive quartet uses the same split as PkCDE and its code fields. The
            // power becomes negative infinity, and the level, index and axis that locate it become
            // int.MinValue.
            m_sresAvgMaxMacInactivePower.Value = double.NegativeInfinity;
            m_sresAvgMaxMacInactiveLevel.Value = int.MinValue;
            m_sresAvgMaxMacInactiveIndex.Value = int.MinValue;
            m_sresAvgMaxMacInactiveAxis.Value = int.MinValue;

            // The data group has 22 fields: the same 14 as pilot, then a MaxDataActive quartet and
            // a MinDataActive quartet.
            m_sresAvgEvmRms_data.Value = Double.NegativeInfinity;
            m_sresAvgEvmPeak_data.Value = Double.NegativeInfinity;
            m_sresAvgMagError_data.Value = Double.NegativeInfinity;
            m_sresAvgPhaseError_data.Value = Double.NegativeInfinity;
            m_sresAvgIqOffset_data.Value = Double.NegativeInfinity;
            m_sresAvgFrequencyError_data.Value = Double.NegativeInfinity;
            m_sresAvgRho_data.Value = Double.NegativeInfinity;
            m_sresAvgTimeOffset_data.Value = Double.NegativeInfinity;
            m_sresAvgMaxChTimingOffset_data.Value = Double.NegativeInfinity;
            m_sresAvgMaxChPhaseOffset_data.Value = Double.NegativeInfinity;
            m_sresAvgPkCDE_data.Value = double.NegativeInfinity;
            m_sresAvgPkCDECodeIndex_data.Value = int.MinValue;
            m_sresAvgPkCDECodeLevel_data.Value = int.MinValue;
            m_sresAvgPkCDECodeAxis_data.Value = int.MinValue;
            m_sresAvgMaxDataActivePower.Value = double.NegativeInfinity;
            m_sresAvgMaxDataActiveLevel.Value = int.MinValue;
            m_sresAvgMaxDataActiveIndex.Value = int.MinValue;
            m_sresAvgMaxDataActiveAxis.Value = int.MinValue;
            // The Min quartet gets exactly the same sentinels as the Max quartet: negative
            // infinity for power and int.MinValue for level, index and axis.
            m_sresAvgMinDataActivePower.Value = double.NegativeInfinity;
            m_sresAvgMinDataActiveLevel.Value = int.MinValue;
            m_sresAvgMinDataActiveIndex.Value = int.MinValue;
            m_sresAvgMinDataActiveAxis.Value = int.MinValue;

            // Preamble Overall
            m_sresAvgEvmRms_preamble.Value = Double.NegativeInfinity;
            // The preamble group repeats the 14 pilot fields one for one, including the MaxCh
            // offsets and the PkCDE code fields.
            m_sresAvgEvmPeak_preamble.Value = Double.NegativeInfinity;
            m_sresAvgMagError_preamble.Value = Double.NegativeInfinity;
            m_sresAvgPhaseError_preamble.Value = Double.NegativeInfinity;
            m_sresAvgIqOffset_preamble.Value = Double.NegativeInfinity;
            m_sresAvgFrequencyError_preamble.Value = Double.NegativeInfinity;
            m_sresAvgRho_preamble.Value = Double.NegativeInfinity;
            m_sresAvgTimeOffset_preamble.Value = Double.NegativeInfinity;
            m_sresAvgMaxChTimingOffset_preamble.Value = Double.NegativeInfinity;
            m_sresAvgMaxChPhaseOffset_preamble.Value = Double.NegativeInfinity;
            m_sresAvgPkCDE_preamble.Value = double.NegativeInfinity;
            m_sresAvgPkCDECodeIndex_preamble.Value = int.MinValue;
            m_sresAvgPkCDECodeLevel_preamble.Value = int.MinValue;
            m_sresAvgPkCDECodeAxis_preamble.Value = int.MinValue;

            // Average Peak Scaler Results during Preamble
            m_sresAvgEvmRms_all1.Value = Double.NegativeInfinity;
            // The all1 group holds only eight results, EvmRms through TimeOffset. It has no MaxCh
            // offset or PkCDE fields, so none are reset here.
            m_sresAvgEvmPeak_all1.Value = Double.NegativeInfinity;
            m_sresAvgMagError_all1.Value = Double.NegativeInfinity;
            m_sresAvgPhaseError_all1.Value = Double.NegativeInfinity;
            m_sresAvgIqOffset_all1.Value = Double.NegativeInfinity;
            m_sresAvgFrequencyError_all1.Value = Double.NegativeInfinity;
            m_sresAvgRho_all1.Value = Double.NegativeInfinity;
            m_sresAvgTimeOffset_all1.Value = Double.NegativeInfinity;

            // Average Peak Scaler Results during Data
            m_sresAvgEvmRms_all2.Value = Double.NegativeInfinity;
            // The all2 group mirrors all1 field for field: the same eight results with the same
            // negative-infinity sentinel.
            m_sresAvgEvmPeak_all2.Value = Double.NegativeInfinity;
            m_sresAvgMagError_all2.Value = Double.NegativeInfinity;
            m_sresAvgPhaseError_all2.Value = Double.NegativeInfinity;
            m_sresAvgIqOffset_all2.Value = Double.NegativeInfinity;
            m_sresAvgFrequencyError_all2.Value = Double.NegativeInfinity;
            m_sresAvgRho_all2.Value = Double.NegativeInfinity;
            m_sresAvgTimeOffset_all2.Value = Double.NegativeInfinity;

            // Peak Hold Scaler Results
            m_sresPkHoldEvmRms_pilot.Value = Double.NegativeInfinity;
            // The peak-hold block repeats the average block result for result, with the PkHold
            // prefix in place of Avg. Both sets therefore start from identical sentinel values
            // after a reset.
            m_sresPkHoldEvmPeak_pilot.Value = Double.NegativeInfinity;
            m_sresPkHoldMagError_pilot.Value = Double.NegativeInfinity;
            m_sresPkHoldPhaseError_pilot.Value = Double.NegativeInfinity;
            m_sresPkHoldIqOffset_pilot.Value = Double.NegativeInfinity;
            m_sresPkHoldFrequencyError_pilot.Value = Double.NegativeInfinity;
            m_sresPkHoldRho_pilot.Value = Double.NegativeInfinity;
            m_sresPkHoldTimeOffset_pilot.Value = Double.NegativeInfinity;
            m_sresPkHoldMaxChTimingOffset_pilot.Value = Double.NegativeInfinity;
            m_sresPkHoldMaxChPhaseOffset_pilot.Value = Double.NegativeInfinity;
            m_sresPkHoldPkCDE_pilot.Value = double.NegativeInfinity;
            m_sresPkHoldPkCDECodeIndex_pilot.Value = int.MinValue;
            m_sresPkHoldPkCDECodeLevel_pilot.Value = int.MinValue;
            m_sresPkHoldPkCDECodeAxis_pilot.Value = int.MinValue;

            // The MAC peak-hold group has the same 18 fields as its average counterpart, including
            // the four MaxMacInactive results.
            m_sresPkHoldEvmRms_MAC.Value = Double.NegativeInfinity;
            m_sresPkHoldEvmPeak_MAC.Value = Double.NegativeInfinity;
            m_sresPkHoldMagError_MAC.Value = Double.NegativeInfinity;
            m_sresPkHoldPhaseError_MAC.Value = Double.NegativeInfinity;
            m_sresPkHoldIqOffset_MAC.Value = Double.NegativeInfinity;
            m_sresPkHoldFrequencyError_MAC.Value = Double.NegativeInfinity;
            m_sresPkHoldRho_MAC.Value = Double.NegativeInfinity;
            m_sresPkHoldTimeOffset_MAC.Value = Double.NegativeInfinity;
            m_sresPkHoldMaxChTimingOffset_MAC.Value = Double.NegativeInfinity;
            m_sresPkHoldMaxChPhaseOffset_MAC.Value = Double.NegativeInfinity;
            m_sresPkHoldPkCDE_MAC.Value = double.NegativeInfinity;
            m_sresPkHoldPkCDECodeIndex_MAC.Value = int.MinValue;
            m_sresPkHoldPkCDECodeLevel_MAC.Value = int.MinValue;
            m_sresPkHoldPkCDECodeAxis_MAC.Value = int.MinValue;
            // Inactive-MAC power, level, index and axis are reset together, so after this call
            // none of the four can describe a stale position.
            m_sresPkHoldMaxMacInactivePower.Value = double.NegativeInfinity;
            m_sresPkHoldMaxMacInactiveLevel.Value = int.MinValue;
            m_sresPkHoldMaxMacInactiveIndex.Value = int.MinValue;
            m_sresPkHoldMaxMacInactiveAxis.Value = int.MinValue;

            // The data peak-hold group has 22 fields, matching the average data group: 14 shared
            // results plus the Max and Min DataActive quartets.
            m_sresPkHoldEvmRms_data.Value = Double.NegativeInfinity;
            m_sresPkHoldEvmPeak_data.Value = Double.NegativeInfinity;
            m_sresPkHoldMagError_data.Value = Double.NegativeInfinity;
            m_sresPkHoldPhaseError_data.Value = Double.NegativeInfinity;
            m_sresPkHoldIqOffset_data.Value = Double.NegativeInfinity;
            m_sresPkHoldFrequencyError_data.Value = Double.NegativeInfinity;
            m_sresPkHoldRho_data.Value = Double.NegativeInfinity;
            m_sresPkHoldTimeOffset_data.Value = Double.NegativeInfinity;
            m_sresPkHoldMaxChTimingOffset_data.Value = Double.NegativeInfinity;
            m_sresPkHoldMaxChPhaseOffset_data.Value = Double.NegativeInfinity;
            m_sresPkHoldPkCDE_data.Value = double.NegativeInfinity;
            m_sresPkHoldPkCDECodeIndex_data.Value = int.MinValue;
            m_sresPkHoldPkCDECodeLevel_data.Value = int.MinValue;
            m_sresPkHoldPkCDECodeAxis_data.Value = int.MinValue;
            // For both the Max and Min DataActive quartets, power takes negative infinity and
            // level, index and axis take int.MinValue.
            m_sresPkHoldMaxDataActivePower.Value = double.NegativeInfinity;
            m_sresPkHoldMaxDataActiveLevel.Value = int.MinValue;
            m_sresPkHoldMaxDataActiveIndex.Value = int.MinValue;
            m_sresPkHoldMaxDataActiveAxis.Value = int.MinValue;
            m_sresPkHoldMinDataActivePower.Value = double.NegativeInfinity;
            m_sresPkHoldMinDataActiveLevel.Value = int.MinValue;
            m_sresPkHoldMinDataActiveIndex.Value = int.MinValue;
            m_sresPkHoldMinDataActiveAxis.Value = int.MinValue;

            // Peak Hold Scaler Results during Preamble
            m_sresPkHoldEvmRms_preamble.Value = Double.NegativeInfinity;
            // The preamble peak-hold group repeats the 14 pilot fields, matching the preamble
            // group in the average block.
            m_sresPkHoldEvmPeak_preamble.Value = Double.NegativeInfinity;
            m_sresPkHoldMagError_preamble.Value = Double.NegativeInfinity;
            m_sresPkHoldPhaseError_preamble.Value = Double.NegativeInfinity;
            m_sresPkHoldIqOffset_preamble.Value = Double.NegativeInfinity;
            m_sresPkHoldFrequencyError_preamble.Value = Double.NegativeInfinity;
            m_sresPkHoldRho_preamble.Value = Double.NegativeInfinity;
            m_sresPkHoldTimeOffset_preamble.Value = Double.NegativeInfinity;
            m_sresPkHoldMaxChTimingOffset_preamble.Value = Double.NegativeInfinity;
            m_sresPkHoldMaxChPhaseOffset_preamble.Value = Double.NegativeInfinity;
            m_sresPkHoldPkCDE_preamble.Value = double.NegativeInfinity;
            m_sresPkHoldPkCDECodeIndex_preamble.Value = int.MinValue;
            m_sresPkHoldPkCDECodeLevel_preamble.Value = int.MinValue;
            m_sresPkHoldPkCDECodeAxis_preamble.Value = int.MinValue;

            // Peak Hold Scaler Results during Preamble
            m_sresPkHoldEvmRms_all1.Value = Double.NegativeInfinity;
            // This group uses the all1 fields, the same eight EvmRms-to-TimeOffset results as
            // average all1.
            m_sresPkHoldEvmPeak_all1.Value = Double.NegativeInfinity;
            m_sresPkHoldMagError_all1.Value = Double.NegativeInfinity;
            m_sresPkHoldPhaseError_all1.Value = Double.NegativeInfinity;
            m_sresPkHoldIqOffset_all1.Value = Double.NegativeInfinity;
            m_sresPkHoldFrequencyError_all1.Value = Double.NegativeInfinity;
            m_sresPkHoldRho_all1.Value = Double.NegativeInfinity;
            m_sresPkHoldTimeOffset_all1.Value = Double.NegativeInfinity;

            // Peak Hold Scaler Results during Data
            m_sresPkHoldEvmRms_all2.Value = Double.NegativeInfinity;
            // The all2 peak-hold group mirrors all1 with the same eight results.
            m_sresPkHoldEvmPeak_all2.Value = Double.NegativeInfinity;
            m_sresPkHoldMagError_all2.Value = Double.NegativeInfinity;
            m_sresPkHoldPhaseError_all2.Value = Double.NegativeInfinity;
            m_sresPkHoldIqOffset_all2.Value = Double.NegativeInfinity;
            m_sresPkHoldFrequencyError_all2.Value = Double.NegativeInfinity;
            m_sresPkHoldRho_all2.Value = Double.NegativeInfinity;
            // This is the last reset. The method returns nothing and changes no state beyond these
            // result values.
            m_sresPkHoldTimeOffset_all2.Value = Double.NegativeInfinity;
        }
    }
}
