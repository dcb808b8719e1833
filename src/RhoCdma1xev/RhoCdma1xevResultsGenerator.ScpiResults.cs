/*
 * Builds the SCPI result ports from values the math level has already averaged or peak-held. The
 * selected display channel type decides which channel fills the single-channel scalar ports, and
 * whether the Overall ports carry data or sentinels. The code then packs five kinds of list: a
 * 32-entry scalar vector, an average summary, a peak-hold summary, and per-channel average and
 * peak-hold vectors. Axis/index pairs are flattened into one code position using a per-channel
 * code count that the subtype can enlarge. Negative infinity for doubles and negative values for
 * integer counts and positions mark "no result" and are exported as NaN.
 */
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.Assets;
using BriroDor.Instrument.Shared.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RhoCdma1xev
{
    /// <summary>
    /// This class represents the generation of the results at the SCPI level
    /// </summary>
    public partial class RhoCdma1xevResultsGenerator
    {
        #region private helper methods

        /// <summary>
        /// Runs as one fixed sequence with no arguments or return value; every input and output is
        /// a field shared with the rest of the partial class. The two switches must finish before
        /// the 32-entry vector reads the ports they set. The flattened positions computed for the
        /// average summary are reused in the MAC and Data average vectors, and the peak-hold
        /// positions are reused the same way in the peak-hold vectors, so the summaries must be
        /// built before those vectors.
        /// </summary>
        private void SetResultsToScpiCommand()
        {
            // We are now displaying max/min active channel vector of MAC and Data;
            // it is no longer a scalar display of the last sub-trace;
            // please note that the axis port for scalar display is still valid.
            int dataMaxActivePowerIndex, dataMinActivePowerIndex, DPCCHAverageMaxInactiveIdx;
            // DPCCHAxisIntoLocation holds the flattened peak-code position of the channel
            // currently being packed and is overwritten before each per-channel average vector.
            // The three average scalars are kept as separate variables because both the average
            // summary and the MAC and Data average vectors read them.
            double DPCCHAxisIntoLocation, macMaxActivePowerScalar, dataMaxActivePowerScalar, dataMinActivePowerScalar;
            // Peak-hold counterparts of the average data positions, flattened the same way from
            // peak-hold axis and index ports.
            int pkHoldDataMaxActivePowerIndex, pkHoldDataMinActivePowerIndex;
            // Peak-hold flattened positions after the >= 0 check, kept so the peak-hold summary
            // and the MAC and Data peak-hold vectors export the same numbers.
            double pkHoldMacMaxActivePowerScalar, pkHoldDataMaxActivePowerScalar, pkHoldDataMinActivePowerScalar;
            // Scratch sum index + count * axis, reused for every channel's peak code in both the
            // average and peak-hold passes; it is reassigned before each read.
            int PkCDECodeIndex;
            // Same role as DPCCHAxisIntoLocation, but for the peak-hold per-channel vectors.
            double DPCCHAxisIntoPkLocation;

            // The display channel type is stored as an integer port and cast here. A value outside
            // the named members falls to the default branch.
            Enum_RhoCdma1xev_Disp_DiaplayChannelType traceType = (Enum_RhoCdma1xev_Disp_DiaplayChannelType)m_DisplayChType.Value;
            switch (traceType)
            {
                // Each single-channel case mixes sources: EVM peak and frequency error come from
                // the peak-hold ports, the other metrics from averages, and the active channel
                // count is the latest value rather than an average.
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Pilot:
                    m_sresEvmRms.Value = m_sresAvgEvmRms_pilot.Value;
                    m_sresEvmPeak.Value = m_sresPkHoldEvmPeak_pilot.Value;
                    m_sresMagError.Value = m_sresAvgMagError_pilot.Value;
                    m_sresPhaseError.Value = m_sresAvgPhaseError_pilot.Value;
                    m_sresIqOffset.Value = m_sresAvgIqOffset_pilot.Value;
                    m_sresFrequencyError.Value = m_sresPkHoldFrequencyError_pilot.Value;
                    m_sresRho.Value = m_sresAvgRho_pilot.Value;
                    m_sresActiveChannels.Value = m_sresLatestNumActiveCh_pilot.Value;
                    m_sresTimeOffset.Value = m_sresAvgTimeOffset_pilot.Value;
                    break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.MAC:
                    m_sresEvmRms.Value = m_sresAvgEvmRms_MAC.Value;
                    m_sresEvmPeak.Value = m_sresPkHoldEvmPeak_MAC.Value;
                    m_sresMagError.Value = m_sresAvgMagError_MAC.Value;
                    m_sresPhaseError.Value = m_sresAvgPhaseError_MAC.Value;
                    m_sresIqOffset.Value = m_sresAvgIqOffset_MAC.Value;
                    m_sresFrequencyError.Value = m_sresPkHoldFrequencyError_MAC.Value;
                    m_sresRho.Value = m_sresAvgRho_MAC.Value;
                    m_sresActiveChannels.Value = m_sresLatestNumActiveCh_MAC.Value;
                    m_sresTimeOffset.Value = m_sresAvgTimeOffset_MAC.Value;
                    break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Data:
                    m_sresEvmRms.Value = m_sresAvgEvmRms_data.Value;
                    m_sresEvmPeak.Value = m_sresPkHoldEvmPeak_data.Value;
                    m_sresMagError.Value = m_sresAvgMagError_data.Value;
                    m_sresPhaseError.Value = m_sresAvgPhaseError_data.Value;
                    m_sresIqOffset.Value = m_sresAvgIqOffset_data.Value;
                    m_sresFrequencyError.Value = m_sresPkHoldFrequencyError_data.Value;
                    m_sresRho.Value = m_sresAvgRho_data.Value;
                    m_sresActiveChannels.Value = m_sresLatestNumActiveCh_data.Value;
                    m_sresTimeOffset.Value = m_sresAvgTimeOffset_data.Value;
                    break;
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Preamble:
                    m_sresEvmRms.Value = m_sresAvgEvmRms_preamble.Value;
                    m_sresEvmPeak.Value = m_sresPkHoldEvmPeak_preamble.Value;
                    m_sresMagError.Value = m_sresAvgMagError_preamble.Value;
                    m_sresPhaseError.Value = m_sresAvgPhaseError_preamble.Value;
                    m_sresIqOffset.Value = m_sresAvgIqOffset_preamble.Value;
                    m_sresFrequencyError.Value = m_sresPkHoldFrequencyError_preamble.Value;
                    m_sresRho.Value = m_sresAvgRho_preamble.Value;
                    m_sresActiveChannels.Value = m_sresLatestNumActiveCh_preamble.Value;
                    m_sresTimeOffset.Value = m_sresAvgTimeOffset_preamble.Value;
                    break;
                // Both Overall types blank the single-channel ports with sentinels, except time
                // offset. Time offset still reports the Overall1 average even when Overall2 is
                // selected.
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall1:
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall2:
                    m_sresEvmRms.Value = double.NegativeInfinity;
                    m_sresEvmPeak.Value = double.NegativeInfinity;
                    m_sresMagError.Value = double.NegativeInfinity;
                    m_sresPhaseError.Value = double.NegativeInfinity;
                    m_sresIqOffset.Value = double.NegativeInfinity;
                    m_sresFrequencyError.Value = double.NegativeInfinity;
                    m_sresRho.Value = double.NegativeInfinity;
                    // int.MinValue marks the count as absent; the later < 0 test in the scalar
                    // vector turns it into NaN.
                    m_sresActiveChannels.Value = int.MinValue;
                    m_sresTimeOffset.Value = m_sresAvgTimeOffset_all1.Value;
                    break;
                default:
                    // The assertion is raised with a false condition, so reaching this branch is
                    // reported. The method still continues, leaving these ports with their
                    // previous values, and builds every vector.
                    AssertUtil.DebugAssert("RhoCdma1xevResultsGenerator", false, "setResultsToScpiCommand", "", null);
                    break;
            }//End of switch

            // The type is read again from the port. Unless m_DisplayChType changes between the two
            // switches it matches the first read, so together the switches split the ports between
            // the single-channel and Overall views.
            traceType = (Enum_RhoCdma1xev_Disp_DiaplayChannelType)m_DisplayChType.Value;
            switch (traceType)
            {
                // In a single-channel view every Overall1 and Overall2 port and the three
                // per-channel active counts are set to sentinels. Values left from an earlier
                // Overall view are therefore not carried into the exported vector.
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Pilot:
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.MAC:
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Data:
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Preamble:
                    m_sresEvmRmsAll1.Value = double.NegativeInfinity;
                    m_sresEvmPeakAll1.Value = double.NegativeInfinity;
                    m_sresMagErrorAll1.Value = double.NegativeInfinity;
                    m_sresPhaseErrorAll1.Value = double.NegativeInfinity;
                    m_sresIqOffsetAll1.Value = double.NegativeInfinity;
                    m_sresFrequencyErrorAll1.Value = double.NegativeInfinity;
                    m_sresRhoAll1.Value = double.NegativeInfinity;

                    m_sresEvmRmsAll2.Value = double.NegativeInfinity;
                    m_sresEvmPeakAll2.Value = double.NegativeInfinity;
                    m_sresMagErrorAll2.Value = double.NegativeInfinity;
                    m_sresPhaseErrorAll2.Value = double.NegativeInfinity;
                    m_sresIqOffsetAll2.Value = double.NegativeInfinity;
                    m_sresFrequencyErrorAll2.Value = double.NegativeInfinity;
                    m_sresRhoAll2.Value = double.NegativeInfinity;

                    m_sresActiveChannelsPilot.Value = int.MinValue;
                    m_sresActiveChannelsMac.Value = int.MinValue;
                    m_sresActiveChannelsData.Value = int.MinValue;
                    break;

                // Overall views fill both the Overall1 and Overall2 ports whichever of the two is
                // selected. They also expose the latest active-channel counts of pilot, MAC and
                // data separately; no preamble count port is set here.
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall1:
                case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall2:
                    m_sresEvmRmsAll1.Value = m_sresAvgEvmRms_all1.Value;
                    m_sresEvmPeakAll1.Value = m_sresPkHoldEvmPeak_all1.Value;
                    m_sresMagErrorAll1.Value = m_sresAvgMagError_all1.Value;
                    m_sresPhaseErrorAll1.Value = m_sresAvgPhaseError_all1.Value;
                    m_sresIqOffsetAll1.Value = m_sresAvgIqOffset_all1.Value;
                    m_sresFrequencyErrorAll1.Value = m_sresPkHoldFrequencyError_all1.Value;
                    m_sresRhoAll1.Value = m_sresAvgRho_all1.Value;

                    m_sresEvmRmsAll2.Value = m_sresAvgEvmRms_all2.Value;
                    m_sresEvmPeakAll2.Value = m_sresPkHoldEvmPeak_all2.Value;
                    m_sresMagErrorAll2.Value = m_sresAvgMagError_all2.Value;
                    m_sresPhaseErrorAll2.Value = m_sresAvgPhaseError_all2.Value;
                    m_sresIqOffsetAll2.Value = m_sresAvgIqOffset_all2.Value;
                    m_sresFrequencyErrorAll2.Value = m_sresPkHoldFrequencyError_all2.Value;
                    m_sresRhoAll2.Value = m_sresAvgRho_all2.Value;

                    m_sresActiveChannelsPilot.Value = m_sresLatestNumActiveCh_pilot.Value;
                    m_sresActiveChannelsMac.Value = m_sresLatestNumActiveCh_MAC.Value;
                    m_sresActiveChannelsData.Value = m_sresLatestNumActiveCh_data.Value;
                    break;

                // As in the first switch, an unexpected type only asserts and leaves these ports
                // unchanged.
                default:
                    AssertUtil.DebugAssert("RhoCdma1xevResultsGenerator", false, "setResultsToScpiCommand", "", null);
                    break;
            }//End of switch

            // Resize runs on every call, so the vector has a fixed length of 32. Each entry's
            // position in the exported list identifies the quantity, so reordering these lines
            // changes what SCPI readers see.
            m_ScalarResults.Resize(32);
            // Negative infinity is the no-result marker for doubles and is exported as NaN. For
            // example, an Overall view sets EVM RMS to negative infinity in the first switch, so
            // entry 0 becomes NaN.
            m_ScalarResults[0] = double.IsNegativeInfinity(m_sresEvmRms.Value) ? double.NaN : m_sresEvmRms.Value;
            m_ScalarResults[1] = double.IsNegativeInfinity(m_sresEvmPeak.Value) ? double.NaN : m_sresEvmPeak.Value;
            m_ScalarResults[2] = double.IsNegativeInfinity(m_sresMagError.Value) ? double.NaN : m_sresMagError.Value;
            m_ScalarResults[3] = double.IsNegativeInfinity(m_sresPhaseError.Value) ? double.NaN : m_sresPhaseError.Value;
            m_ScalarResults[4] = double.IsNegativeInfinity(m_sresIqOffset.Value) ? double.NaN : m_sresIqOffset.Value;
            m_ScalarResults[5] = double.IsNegativeInfinity(m_sresFrequencyError.Value) ? double.NaN : m_sresFrequencyError.Value;
            m_ScalarResults[6] = double.IsNegativeInfinity(m_sresRho.Value) ? double.NaN : m_sresRho.Value;
            // Counts and indices are integers, so absence is tested with < 0 rather than infinity.
            // int.MinValue from the switches, or any negative count, becomes NaN, while 0 is kept
            // as a real zero.
            m_ScalarResults[7] = m_sresActiveChannels.Value < 0 ? double.NaN : m_sresActiveChannels.Value;
            m_ScalarResults[8] = double.IsNegativeInfinity(m_sresTimeOffset.Value) ? double.NaN : m_sresTimeOffset.Value;
            m_ScalarResults[9] = double.IsNegativeInfinity(m_sresEvmRmsAll1.Value) ? double.NaN : m_sresEvmRmsAll1.Value;
            m_ScalarResults[10] = double.IsNegativeInfinity(m_sresEvmPeakAll1.Value) ? double.NaN : m_sresEvmPeakAll1.Value;
            m_ScalarResults[11] = double.IsNegativeInfinity(m_sresMagErrorAll1.Value) ? double.NaN : m_sresMagErrorAll1.Value;
            m_ScalarResults[12] = double.IsNegativeInfinity(m_sresPhaseErrorAll1.Value) ? double.NaN : m_sresPhaseErrorAll1.Value;
            m_ScalarResults[13] = double.IsNegativeInfinity(m_sresIqOffsetAll1.Value) ? double.NaN : m_sresIqOffsetAll1.Value;
            m_ScalarResults[14] = double.IsNegativeInfinity(m_sresFrequencyErrorAll1.Value) ? double.NaN : m_sresFrequencyErrorAll1.Value;
            m_ScalarResults[15] = double.IsNegativeInfinity(m_sresRhoAll1.Value) ? double.NaN : m_sresRhoAll1.Value;
            m_ScalarResults[16] = double.IsNegativeInfinity(m_sresEvmRmsAll2.Value) ? double.NaN : m_sresEvmRmsAll2.Value;
            m_ScalarResults[17] = double.IsNegativeInfinity(m_sresEvmPeakAll2.Value) ? double.NaN : m_sresEvmPeakAll2.Value;
            m_ScalarResults[18] = double.IsNegativeInfinity(m_sresMagErrorAll2.Value) ? double.NaN : m_sresMagErrorAll2.Value;
            m_ScalarResults[19] = double.IsNegativeInfinity(m_sresPhaseErrorAll2.Value) ? double.NaN : m_sresPhaseErrorAll2.Value;
            m_ScalarResults[20] = double.IsNegativeInfinity(m_sresIqOffsetAll2.Value) ? double.NaN : m_sresIqOffsetAll2.Value;
            m_ScalarResults[21] = double.IsNegativeInfinity(m_sresFrequencyErrorAll2.Value) ? double.NaN : m_sresFrequencyErrorAll2.Value;
            m_ScalarResults[22] = double.IsNegativeInfinity(m_sresRhoAll2.Value) ? double.NaN : m_sresRhoAll2.Value;
            // Entries 23 to 25 are NaN in every single-channel view because the second switch set
            // these counts to int.MinValue.
            m_ScalarResults[23] = m_sresActiveChannelsPilot.Value < 0 ? double.NaN : m_sresActiveChannelsPilot.Value;
            m_ScalarResults[24] = m_sresActiveChannelsMac.Value < 0 ? double.NaN : m_sresActiveChannelsMac.Value;
            m_ScalarResults[25] = m_sresActiveChannelsData.Value < 0 ? double.NaN : m_sresActiveChannelsData.Value;
            // Entries 26 to 31 do not depend on the display channel type. Preamble length,
            // preamble MAC index, the average max and min power values and the first slot number
            // are read straight from their result ports.
            m_ScalarResults[26] = m_sresLatestPreambleLen.Value < 0 ? double.NaN : m_sresLatestPreambleLen.Value;
            m_ScalarResults[27] = m_sresLatestPreambleMacIndex.Value < 0 ? double.NaN : m_sresLatestPreambleMacIndex.Value;
            m_ScalarResults[28] = double.IsNegativeInfinity(m_sresAvgMaxMacInactivePower.Value) ? double.NaN : m_sresAvgMaxMacInactivePower.Value;
            m_ScalarResults[29] = double.IsNegativeInfinity(m_sresAvgMaxDataActivePower.Value) ? double.NaN : m_sresAvgMaxDataActivePower.Value;
            m_ScalarResults[30] = double.IsNegativeInfinity(m_sresAvgMinDataActivePower.Value) ? double.NaN : m_sresAvgMinDataActivePower.Value;
            m_ScalarResults[31] = m_sresFirstSlotNum.Value < 0 ? double.NaN : m_sresFirstSlotNum.Value;

            // The list port is assigned once, after all 32 entries are written.
            m_vresScalarResults.Value = ListValueUtil.GetSAListValue(m_ScalarResults);

            // calculate based on the avg/pkHold axis and index value obtained from the math level
            int Pilot_num_cde = 32;
            // Code counts per channel for the default subtype. Each count is the row length used
            // to flatten an axis/index pair into one position as index + count * axis. Pilot stays
            // 32 and data stays 16 in every subtype.
            int MAC_num_cde = 64;
            int Data_num_cde = 16;
            int Preamble_num_cde = 32;
            // Only MAC and preamble widen with the subtype: SostdC gives MAC 128 and preamble 64,
            // while Sostd3xc gives 128 to both. Any other subtype keeps 64 and 32.
            if ((int)m_SubType.Value == (int)Enum_RhoCdma1xev_SubType.SostdC)
            {
                MAC_num_cde = 128;
                Preamble_num_cde = 64;
            }
            else if ((int)m_SubType.Value == (int)Enum_RhoCdma1xev_SubType.Sostd3xc)
            {
                MAC_num_cde = 128;
                Preamble_num_cde = 128;
            }

            // avg

            // this is 1-D vector based on the CDE index port from data level
            DPCCHAverageMaxInactiveIdx = m_sresAvgMaxMacInactiveIndex.Value + MAC_num_cde * m_sresAvgMaxMacInactiveAxis.Value;
            // The result is a flattened code position, not a power value, despite the variable's
            // name. With MAC count 64, index 5 on axis 1 gives 5 + 64 * 1 = 69. Only the sum is
            // tested, so index -1 on axis 0 gives -1 and exports NaN.
            macMaxActivePowerScalar = (DPCCHAverageMaxInactiveIdx >= 0) ? DPCCHAverageMaxInactiveIdx : double.NaN;

            // Data uses a count of 16 in every subtype, so index 3 on axis 2 gives 3 + 16 * 2 =
            // 35.
            dataMaxActivePowerIndex = m_sresAvgMaxDataActiveIndex.Value + Data_num_cde * m_sresAvgMaxDataActiveAxis.Value;
            dataMaxActivePowerScalar = (dataMaxActivePowerIndex >= 0) ? dataMaxActivePowerIndex : double.NaN;

            // Same flattening for the minimum data position. It is computed here once and reused
            // at position 12 of the Data average vector.
            dataMinActivePowerIndex = m_sresAvgMinDataActiveIndex.Value + Data_num_cde * m_sresAvgMinDataActiveAxis.Value;
            dataMinActivePowerScalar = (dataMinActivePowerIndex >= 0) ? dataMinActivePowerIndex : double.NaN;

            // The average summary has 14 entries. The first six are rho for pilot, MAC, data,
            // preamble, Overall1 and Overall2. Next come pilot frequency error and pilot time
            // offset, then three power and position pairs, each power followed by its flattened
            // position.
            m_AvgScalarSummary.Resize(14);
            m_AvgScalarSummary[0] = double.IsNegativeInfinity(m_sresAvgRho_pilot.Value) ? double.NaN : m_sresAvgRho_pilot.Value;
            m_AvgScalarSummary[1] = double.IsNegativeInfinity(m_sresAvgRho_MAC.Value) ? double.NaN : m_sresAvgRho_MAC.Value;
            m_AvgScalarSummary[2] = double.IsNegativeInfinity(m_sresAvgRho_data.Value) ? double.NaN : m_sresAvgRho_data.Value;
            m_AvgScalarSummary[3] = double.IsNegativeInfinity(m_sresAvgRho_preamble.Value) ? double.NaN : m_sresAvgRho_preamble.Value;
            m_AvgScalarSummary[4] = double.IsNegativeInfinity(m_sresAvgRho_all1.Value) ? double.NaN : m_sresAvgRho_all1.Value;
            m_AvgScalarSummary[5] = double.IsNegativeInfinity(m_sresAvgRho_all2.Value) ? double.NaN : m_sresAvgRho_all2.Value;
            m_AvgScalarSummary[6] = double.IsNegativeInfinity(m_sresAvgFrequencyError_pilot.Value) ? double.NaN : m_sresAvgFrequencyError_pilot.Value;
            m_AvgScalarSummary[7] = double.IsNegativeInfinity(m_sresAvgTimeOffset_pilot.Value) ? double.NaN : m_sresAvgTimeOffset_pilot.Value;
            m_AvgScalarSummary[8] = double.IsNegativeInfinity(m_sresAvgMaxMacInactivePower.Value) ? double.NaN : m_sresAvgMaxMacInactivePower.Value;
            // Already mapped to NaN by the >= 0 test above, so no infinity check is applied here.
            m_AvgScalarSummary[9] = macMaxActivePowerScalar;
            m_AvgScalarSummary[10] = double.IsNegativeInfinity(m_sresAvgMaxDataActivePower.Value) ? double.NaN : m_sresAvgMaxDataActivePower.Value;
            m_AvgScalarSummary[11] = dataMaxActivePowerScalar;
            m_AvgScalarSummary[12] = double.IsNegativeInfinity(m_sresAvgMinDataActivePower.Value) ? double.NaN : m_sresAvgMinDataActivePower.Value;
            m_AvgScalarSummary[13] = dataMinActivePowerScalar;

            // Average summary published as one list value after all 14 entries are filled.
            m_vresAvgScalarSummary.Value = ListValueUtil.GetSAListValue(m_AvgScalarSummary);


            // pkHold

            // this is 1-D vector based on the CDE index port from data level
            DPCCHAverageMaxInactiveIdx = m_sresPkHoldMaxMacInactiveIndex.Value + MAC_num_cde * m_sresPkHoldMaxMacInactiveAxis.Value;
            // DPCCHAverageMaxInactiveIdx, despite its name, now holds the peak-hold MAC position.
            // Overwriting it leaves macMaxActivePowerScalar unchanged, and the MAC average vector
            // still reads that value later.
            pkHoldMacMaxActivePowerScalar = (DPCCHAverageMaxInactiveIdx >= 0) ? DPCCHAverageMaxInactiveIdx : double.NaN;

            // Peak-hold flattening uses the same subtype-dependent counts as the averages, so
            // equal axis/index pairs give equal positions in both passes.
            pkHoldDataMaxActivePowerIndex = m_sresPkHoldMaxDataActiveIndex.Value + Data_num_cde * m_sresPkHoldMaxDataActiveAxis.Value;
            pkHoldDataMaxActivePowerScalar = (pkHoldDataMaxActivePowerIndex >= 0) ? pkHoldDataMaxActivePowerIndex : double.NaN;

            pkHoldDataMinActivePowerIndex = m_sresPkHoldMinDataActiveIndex.Value + Data_num_cde * m_sresPkHoldMinDataActiveAxis.Value;
            pkHoldDataMinActivePowerScalar = (pkHoldDataMinActivePowerIndex >= 0) ? pkHoldDataMinActivePowerIndex : double.NaN;

            // Same 14-entry layout as the average summary but filled from peak-hold ports, so each
            // position means the same quantity in both lists.
            m_PkScalarSummary.Resize(14);
            m_PkScalarSummary[0] = double.IsNegativeInfinity(m_sresPkHoldRho_pilot.Value) ? double.NaN : m_sresPkHoldRho_pilot.Value;
            m_PkScalarSummary[1] = double.IsNegativeInfinity(m_sresPkHoldRho_MAC.Value) ? double.NaN : m_sresPkHoldRho_MAC.Value;
            m_PkScalarSummary[2] = double.IsNegativeInfinity(m_sresPkHoldRho_data.Value) ? double.NaN : m_sresPkHoldRho_data.Value;
            m_PkScalarSummary[3] = double.IsNegativeInfinity(m_sresPkHoldRho_preamble.Value) ? double.NaN : m_sresPkHoldRho_preamble.Value;
            m_PkScalarSummary[4] = double.IsNegativeInfinity(m_sresPkHoldRho_all1.Value) ? double.NaN : m_sresPkHoldRho_all1.Value;
            m_PkScalarSummary[5] = double.IsNegativeInfinity(m_sresPkHoldRho_all2.Value) ? double.NaN : m_sresPkHoldRho_all2.Value;
            m_PkScalarSummary[6] = double.IsNegativeInfinity(m_sresPkHoldFrequencyError_pilot.Value) ? double.NaN : m_sresPkHoldFrequencyError_pilot.Value;
            m_PkScalarSummary[7] = double.IsNegativeInfinity(m_sresPkHoldTimeOffset_pilot.Value) ? double.NaN : m_sresPkHoldTimeOffset_pilot.Value;
            m_PkScalarSummary[8] = double.IsNegativeInfinity(m_sresPkHoldMaxMacInactivePower.Value) ? double.NaN : m_sresPkHoldMaxMacInactivePower.Value;
            m_PkScalarSummary[9] = pkHoldMacMaxActivePowerScalar;
            m_PkScalarSummary[10] = double.IsNegativeInfinity(m_sresPkHoldMaxDataActivePower.Value) ? double.NaN : m_sresPkHoldMaxDataActivePower.Value;
            m_PkScalarSummary[11] = pkHoldDataMaxActivePowerScalar;
            m_PkScalarSummary[12] = double.IsNegativeInfinity(m_sresPkHoldMinDataActivePower.Value) ? double.NaN : m_sresPkHoldMinDataActivePower.Value;
            m_PkScalarSummary[13] = pkHoldDataMinActivePowerScalar;

            // Peak-hold summary published after all 14 entries are filled.
            m_vresPkScalarSummary.Value = ListValueUtil.GetSAListValue(m_PkScalarSummary);

            // this is 1-D vector converted from MAC/Data/Preamble axis index

            PkCDECodeIndex = m_sresAvgPkCDECodeIndex_pilot.Value + Pilot_num_cde * m_sresAvgPkCDECodeAxis_pilot.Value;
            // Pilot peak-code position flattened with count 32: index 7 on axis 1 gives 7 + 32 =
            // 39. This variable is reassigned for MAC, Data and Preamble below, so each vector
            // must be filled before the next flattening.
            DPCCHAxisIntoLocation = (PkCDECodeIndex >= 0) ? PkCDECodeIndex : double.NaN;

            // The pilot vector has 9 entries: seven quality metrics in the same order as the
            // Overall vectors, then the peak CDE value, then its flattened code position.
            m_AvgScalarPilot.Resize(9);
            m_AvgScalarPilot[0] = double.IsNegativeInfinity(m_sresAvgEvmRms_pilot.Value) ? double.NaN : m_sresAvgEvmRms_pilot.Value;
            m_AvgScalarPilot[1] = double.IsNegativeInfinity(m_sresAvgEvmPeak_pilot.Value) ? double.NaN : m_sresAvgEvmPeak_pilot.Value;
            m_AvgScalarPilot[2] = double.IsNegativeInfinity(m_sresAvgMagError_pilot.Value) ? double.NaN : m_sresAvgMagError_pilot.Value;
            m_AvgScalarPilot[3] = double.IsNegativeInfinity(m_sresAvgPhaseError_pilot.Value) ? double.NaN : m_sresAvgPhaseError_pilot.Value;
            m_AvgScalarPilot[4] = double.IsNegativeInfinity(m_sresAvgIqOffset_pilot.Value) ? double.NaN : m_sresAvgIqOffset_pilot.Value;
            m_AvgScalarPilot[5] = double.IsNegativeInfinity(m_sresAvgFrequencyError_pilot.Value) ? double.NaN : m_sresAvgFrequencyError_pilot.Value;
            m_AvgScalarPilot[6] = double.IsNegativeInfinity(m_sresAvgRho_pilot.Value) ? double.NaN : m_sresAvgRho_pilot.Value;
            m_AvgScalarPilot[7] = double.IsNegativeInfinity(m_sresAvgPkCDE_pilot.Value) ? double.NaN : m_sresAvgPkCDE_pilot.Value;
            m_AvgScalarPilot[8] = DPCCHAxisIntoLocation;
            m_vresAvgScalar_pilot.Value = ListValueUtil.GetSAListValue(m_AvgScalarPilot);

            // MAC flattening uses 64, or 128 in the SostdC and Sostd3xc subtypes. Index 10 on axis
            // 1 gives 74 with 64 but 138 with 128.
            PkCDECodeIndex = m_sresAvgPkCDECodeIndex_MAC.Value + MAC_num_cde * m_sresAvgPkCDECodeAxis_MAC.Value;
            DPCCHAxisIntoLocation = (PkCDECodeIndex >= 0) ? PkCDECodeIndex : double.NaN;

            // The MAC vector extends the 9-entry layout to 13 entries: max inactive power and its
            // position, then max channel timing offset and phase offset.
            m_AvgScalarMac.Resize(13);
            m_AvgScalarMac[0] = double.IsNegativeInfinity(m_sresAvgEvmRms_MAC.Value) ? double.NaN : m_sresAvgEvmRms_MAC.Value;
            m_AvgScalarMac[1] = double.IsNegativeInfinity(m_sresAvgEvmPeak_MAC.Value) ? double.NaN : m_sresAvgEvmPeak_MAC.Value;
            m_AvgScalarMac[2] = double.IsNegativeInfinity(m_sresAvgMagError_MAC.Value) ? double.NaN : m_sresAvgMagError_MAC.Value;
            m_AvgScalarMac[3] = double.IsNegativeInfinity(m_sresAvgPhaseError_MAC.Value) ? double.NaN : m_sresAvgPhaseError_MAC.Value;
            m_AvgScalarMac[4] = double.IsNegativeInfinity(m_sresAvgIqOffset_MAC.Value) ? double.NaN : m_sresAvgIqOffset_MAC.Value;
            m_AvgScalarMac[5] = double.IsNegativeInfinity(m_sresAvgFrequencyError_MAC.Value) ? double.NaN : m_sresAvgFrequencyError_MAC.Value;
            m_AvgScalarMac[6] = double.IsNegativeInfinity(m_sresAvgRho_MAC.Value) ? double.NaN : m_sresAvgRho_MAC.Value;
            m_AvgScalarMac[7] = double.IsNegativeInfinity(m_sresAvgPkCDE_MAC.Value) ? double.NaN : m_sresAvgPkCDE_MAC.Value;
            m_AvgScalarMac[8] = DPCCHAxisIntoLocation;
            m_AvgScalarMac[9] = double.IsNegativeInfinity(m_sresAvgMaxMacInactivePower.Value) ? double.NaN : m_sresAvgMaxMacInactivePower.Value;
            // Reuses the position computed for the average summary, so the summary's entry 9 and
            // this entry report the same value.
            m_AvgScalarMac[10] = macMaxActivePowerScalar;
            m_AvgScalarMac[11] = double.IsNegativeInfinity(m_sresAvgMaxChTimingOffset_MAC.Value) ? double.NaN : m_sresAvgMaxChTimingOffset_MAC.Value;
            m_AvgScalarMac[12] = double.IsNegativeInfinity(m_sresAvgMaxChPhaseOffset_MAC.Value) ? double.NaN : m_sresAvgMaxChPhaseOffset_MAC.Value;
            m_vresAvgScalar_MAC.Value = ListValueUtil.GetSAListValue(m_AvgScalarMac);

            // Data flattening with count 16: index 2 on axis 3 gives 2 + 16 * 3 = 50.
            PkCDECodeIndex = m_sresAvgPkCDECodeIndex_data.Value + Data_num_cde * m_sresAvgPkCDECodeAxis_data.Value;
            DPCCHAxisIntoLocation = (PkCDECodeIndex >= 0) ? PkCDECodeIndex : double.NaN;

            // The data vector has 15 entries: the common 9, then max and min active power each
            // followed by its position, then max channel timing and phase offsets.
            m_AvgScalarData.Resize(15);
            m_AvgScalarData[0] = double.IsNegativeInfinity(m_sresAvgEvmRms_data.Value) ? double.NaN : m_sresAvgEvmRms_data.Value;
            m_AvgScalarData[1] = double.IsNegativeInfinity(m_sresAvgEvmPeak_data.Value) ? double.NaN : m_sresAvgEvmPeak_data.Value;
            m_AvgScalarData[2] = double.IsNegativeInfinity(m_sresAvgMagError_data.Value) ? double.NaN : m_sresAvgMagError_data.Value;
            m_AvgScalarData[3] = double.IsNegativeInfinity(m_sresAvgPhaseError_data.Value) ? double.NaN : m_sresAvgPhaseError_data.Value;
            m_AvgScalarData[4] = double.IsNegativeInfinity(m_sresAvgIqOffset_data.Value) ? double.NaN : m_sresAvgIqOffset_data.Value;
            m_AvgScalarData[5] = double.IsNegativeInfinity(m_sresAvgFrequencyError_data.Value) ? double.NaN : m_sresAvgFrequencyError_data.Value;
            m_AvgScalarData[6] = double.IsNegativeInfinity(m_sresAvgRho_data.Value) ? double.NaN : m_sresAvgRho_data.Value;
            m_AvgScalarData[7] = double.IsNegativeInfinity(m_sresAvgPkCDE_data.Value) ? double.NaN : m_sresAvgPkCDE_data.Value;
            m_AvgScalarData[8] = DPCCHAxisIntoLocation;
            m_AvgScalarData[9] = double.IsNegativeInfinity(m_sresAvgMaxDataActivePower.Value) ? double.NaN : m_sresAvgMaxDataActivePower.Value;
            // Same values as entries 11 and 13 of the average summary, because both read the
            // positions computed once above.
            m_AvgScalarData[10] = dataMaxActivePowerScalar;
            m_AvgScalarData[11] = double.IsNegativeInfinity(m_sresAvgMinDataActivePower.Value) ? double.NaN : m_sresAvgMinDataActivePower.Value;
            m_AvgScalarData[12] = dataMinActivePowerScalar;
            m_AvgScalarData[13] = double.IsNegativeInfinity(m_sresAvgMaxChTimingOffset_data.Value) ? double.NaN : m_sresAvgMaxChTimingOffset_data.Value;
            m_AvgScalarData[14] = double.IsNegativeInfinity(m_sresAvgMaxChPhaseOffset_data.Value) ? double.NaN : m_sresAvgMaxChPhaseOffset_data.Value;
            m_vresAvgScalar_data.Value = ListValueUtil.GetSAListValue(m_AvgScalarData);

            // Preamble flattening uses 32, 64 or 128 depending on the subtype chosen earlier.
            PkCDECodeIndex = m_sresAvgPkCDECodeIndex_preamble.Value + Preamble_num_cde * m_sresAvgPkCDECodeAxis_preamble.Value;
            DPCCHAxisIntoLocation = (PkCDECodeIndex >= 0) ? PkCDECodeIndex : double.NaN;

            // Same 9-entry layout as the pilot vector, with the preamble peak-code position last.
            m_AvgScalarPreamble.Resize(9);
            m_AvgScalarPreamble[0] = double.IsNegativeInfinity(m_sresAvgEvmRms_preamble.Value) ? double.NaN : m_sresAvgEvmRms_preamble.Value;
            m_AvgScalarPreamble[1] = double.IsNegativeInfinity(m_sresAvgEvmPeak_preamble.Value) ? double.NaN : m_sresAvgEvmPeak_preamble.Value;
            m_AvgScalarPreamble[2] = double.IsNegativeInfinity(m_sresAvgMagError_preamble.Value) ? double.NaN : m_sresAvgMagError_preamble.Value;
            m_AvgScalarPreamble[3] = double.IsNegativeInfinity(m_sresAvgPhaseError_preamble.Value) ? double.NaN : m_sresAvgPhaseError_preamble.Value;
            m_AvgScalarPreamble[4] = double.IsNegativeInfinity(m_sresAvgIqOffset_preamble.Value) ? double.NaN : m_sresAvgIqOffset_preamble.Value;
            m_AvgScalarPreamble[5] = double.IsNegativeInfinity(m_sresAvgFrequencyError_preamble.Value) ? double.NaN : m_sresAvgFrequencyError_preamble.Value;
            m_AvgScalarPreamble[6] = double.IsNegativeInfinity(m_sresAvgRho_preamble.Value) ? double.NaN : m_sresAvgRho_preamble.Value;
            m_AvgScalarPreamble[7] = double.IsNegativeInfinity(m_sresAvgPkCDE_preamble.Value) ? double.NaN : m_sresAvgPkCDE_preamble.Value;
            m_AvgScalarPreamble[8] = DPCCHAxisIntoLocation;
            m_vresAvgScalar_preamble.Value = ListValueUtil.GetSAListValue(m_AvgScalarPreamble);

            // Overall vectors have only 7 entries, the common quality metrics; no peak CDE value
            // or code position is exported for them.
            m_AvgScalarAll1.Resize(7);
            m_AvgScalarAll1[0] = double.IsNegativeInfinity(m_sresAvgEvmRms_all1.Value) ? double.NaN : m_sresAvgEvmRms_all1.Value;
            m_AvgScalarAll1[1] = double.IsNegativeInfinity(m_sresAvgEvmPeak_all1.Value) ? double.NaN : m_sresAvgEvmPeak_all1.Value;
            m_AvgScalarAll1[2] = double.IsNegativeInfinity(m_sresAvgMagError_all1.Value) ? double.NaN : m_sresAvgMagError_all1.Value;
            m_AvgScalarAll1[3] = double.IsNegativeInfinity(m_sresAvgPhaseError_all1.Value) ? double.NaN : m_sresAvgPhaseError_all1.Value;
            m_AvgScalarAll1[4] = double.IsNegativeInfinity(m_sresAvgIqOffset_all1.Value) ? double.NaN : m_sresAvgIqOffset_all1.Value;
            m_AvgScalarAll1[5] = double.IsNegativeInfinity(m_sresAvgFrequencyError_all1.Value) ? double.NaN : m_sresAvgFrequencyError_all1.Value;
            m_AvgScalarAll1[6] = double.IsNegativeInfinity(m_sresAvgRho_all1.Value) ? double.NaN : m_sresAvgRho_all1.Value;
            m_vresAvgScalar_all1.Value = ListValueUtil.GetSAListValue(m_AvgScalarAll1);

            // Same 7-entry layout for Overall2, so a reader can index both Overall lists alike.
            m_AvgScalarAll2.Resize(7);
            m_AvgScalarAll2[0] = double.IsNegativeInfinity(m_sresAvgEvmRms_all2.Value) ? double.NaN : m_sresAvgEvmRms_all2.Value;
            m_AvgScalarAll2[1] = double.IsNegativeInfinity(m_sresAvgEvmPeak_all2.Value) ? double.NaN : m_sresAvgEvmPeak_all2.Value;
            m_AvgScalarAll2[2] = double.IsNegativeInfinity(m_sresAvgMagError_all2.Value) ? double.NaN : m_sresAvgMagError_all2.Value;
            m_AvgScalarAll2[3] = double.IsNegativeInfinity(m_sresAvgPhaseError_all2.Value) ? double.NaN : m_sresAvgPhaseError_all2.Value;
            m_AvgScalarAll2[4] = double.IsNegativeInfinity(m_sresAvgIqOffset_all2.Value) ? double.NaN : m_sresAvgIqOffset_all2.Value;
            m_AvgScalarAll2[5] = double.IsNegativeInfinity(m_sresAvgFrequencyError_all2.Value) ? double.NaN : m_sresAvgFrequencyError_all2.Value;
            m_AvgScalarAll2[6] = double.IsNegativeInfinity(m_sresAvgRho_all2.Value) ? double.NaN : m_sresAvgRho_all2.Value;
            m_vresAvgScalar_all2.Value = ListValueUtil.GetSAListValue(m_AvgScalarAll2);

            // this is 1-D vector converted from MAC/Data/Preamble axis index

            PkCDECodeIndex = m_sresPkHoldPkCDECodeIndex_pilot.Value + Pilot_num_cde * m_sresPkHoldPkCDECodeAxis_pilot.Value;
            // The peak-hold per-channel vectors repeat the average layouts one for one. They read
            // peak-hold ports and take position 8 from DPCCHAxisIntoPkLocation, which is flattened
            // with the same counts.
            DPCCHAxisIntoPkLocation = (PkCDECodeIndex >= 0) ? PkCDECodeIndex : double.NaN;

            // Same 9 entries as the pilot average vector, filled from peak-hold values.
            m_PkScalarPilot.Resize(9);
            m_PkScalarPilot[0] = double.IsNegativeInfinity(m_sresPkHoldEvmRms_pilot.Value) ? double.NaN : m_sresPkHoldEvmRms_pilot.Value;
            m_PkScalarPilot[1] = double.IsNegativeInfinity(m_sresPkHoldEvmPeak_pilot.Value) ? double.NaN : m_sresPkHoldEvmPeak_pilot.Value;
            m_PkScalarPilot[2] = double.IsNegativeInfinity(m_sresPkHoldMagError_pilot.Value) ? double.NaN : m_sresPkHoldMagError_pilot.Value;
            m_PkScalarPilot[3] = double.IsNegativeInfinity(m_sresPkHoldPhaseError_pilot.Value) ? double.NaN : m_sresPkHoldPhaseError_pilot.Value;
            m_PkScalarPilot[4] = double.IsNegativeInfinity(m_sresPkHoldIqOffset_pilot.Value) ? double.NaN : m_sresPkHoldIqOffset_pilot.Value;
            m_PkScalarPilot[5] = double.IsNegativeInfinity(m_sresPkHoldFrequencyError_pilot.Value) ? double.NaN : m_sresPkHoldFrequencyError_pilot.Value;
            m_PkScalarPilot[6] = double.IsNegativeInfinity(m_sresPkHoldRho_pilot.Value) ? double.NaN : m_sresPkHoldRho_pilot.Value;
            m_PkScalarPilot[7] = double.IsNegativeInfinity(m_sresPkHoldPkCDE_pilot.Value) ? double.NaN : m_sresPkHoldPkCDE_pilot.Value;
            m_PkScalarPilot[8] = DPCCHAxisIntoPkLocation;
            m_vresPkScalar_pilot.Value = ListValueUtil.GetSAListValue(m_PkScalarPilot);

            // MAC peak-hold position, flattened with 64 or 128 as set by the subtype.
            PkCDECodeIndex = m_sresPkHoldPkCDECodeIndex_MAC.Value + MAC_num_cde * m_sresPkHoldPkCDECodeAxis_MAC.Value;
            DPCCHAxisIntoPkLocation = (PkCDECodeIndex >= 0) ? PkCDECodeIndex : double.NaN;

            // Same 13-entry layout as the MAC average vector.
            m_PkScalarMac.Resize(13);
            m_PkScalarMac[0] = double.IsNegativeInfinity(m_sresPkHoldEvmRms_MAC.Value) ? double.NaN : m_sresPkHoldEvmRms_MAC.Value;
            m_PkScalarMac[1] = double.IsNegativeInfinity(m_sresPkHoldEvmPeak_MAC.Value) ? double.NaN : m_sresPkHoldEvmPeak_MAC.Value;
            m_PkScalarMac[2] = double.IsNegativeInfinity(m_sresPkHoldMagError_MAC.Value) ? double.NaN : m_sresPkHoldMagError_MAC.Value;
            m_PkScalarMac[3] = double.IsNegativeInfinity(m_sresPkHoldPhaseError_MAC.Value) ? double.NaN : m_sresPkHoldPhaseError_MAC.Value;
            m_PkScalarMac[4] = double.IsNegativeInfinity(m_sresPkHoldIqOffset_MAC.Value) ? double.NaN : m_sresPkHoldIqOffset_MAC.Value;
            m_PkScalarMac[5] = double.IsNegativeInfinity(m_sresPkHoldFrequencyError_MAC.Value) ? double.NaN : m_sresPkHoldFrequencyError_MAC.Value;
            m_PkScalarMac[6] = double.IsNegativeInfinity(m_sresPkHoldRho_MAC.Value) ? double.NaN : m_sresPkHoldRho_MAC.Value;
            m_PkScalarMac[7] = double.IsNegativeInfinity(m_sresPkHoldPkCDE_MAC.Value) ? double.NaN : m_sresPkHoldPkCDE_MAC.Value;
            m_PkScalarMac[8] = DPCCHAxisIntoPkLocation;
            m_PkScalarMac[9] = double.IsNegativeInfinity(m_sresPkHoldMaxMacInactivePower.Value) ? double.NaN : m_sresPkHoldMaxMacInactivePower.Value;
            // Position from the peak-hold summary pass, so this entry matches entry 9 of
            // m_PkScalarSummary.
            m_PkScalarMac[10] = pkHoldMacMaxActivePowerScalar;
            m_PkScalarMac[11] = double.IsNegativeInfinity(m_sresPkHoldMaxChTimingOffset_MAC.Value) ? double.NaN : m_sresPkHoldMaxChTimingOffset_MAC.Value;
            m_PkScalarMac[12] = double.IsNegativeInfinity(m_sresPkHoldMaxChPhaseOffset_MAC.Value) ? double.NaN : m_sresPkHoldMaxChPhaseOffset_MAC.Value;
            m_vresPkScalar_MAC.Value = ListValueUtil.GetSAListValue(m_PkScalarMac);

            // Data peak-hold position, flattened with count 16 in every subtype.
            PkCDECodeIndex = m_sresPkHoldPkCDECodeIndex_data.Value + Data_num_cde * m_sresPkHoldPkCDECodeAxis_data.Value;
            DPCCHAxisIntoPkLocation = (PkCDECodeIndex >= 0) ? PkCDECodeIndex : double.NaN;

            // Same 15-entry layout as the Data average vector, filled from peak-hold values.
            m_PkScalarData.Resize(15);
            m_PkScalarData[0] = double.IsNegativeInfinity(m_sresPkHoldEvmRms_data.Value) ? double.NaN : m_sresPkHoldEvmRms_data.Value;
            m_PkScalarData[1] = double.IsNegativeInfinity(m_sresPkHoldEvmPeak_data.Value) ? double.NaN : m_sresPkHoldEvmPeak_data.Value;
            m_PkScalarData[2] = double.IsNegativeInfinity(m_sresPkHoldMagError_data.Value) ? double.NaN : m_sresPkHoldMagError_data.Value;
            m_PkScalarData[3] = double.IsNegativeInfinity(m_sresPkHoldPhaseError_data.Value) ? double.NaN : m_sresPkHoldPhaseError_data.Value;
            m_PkScalarData[4] = double.IsNegativeInfinity(m_sresPkHoldIqOffset_data.Value) ? double.NaN : m_sresPkHoldIqOffset_data.Value;
            m_PkScalarData[5] = double.IsNegativeInfinity(m_sresPkHoldFrequencyError_data.Value) ? double.NaN : m_sresPkHoldFrequencyError_data.Value;
            m_PkScalarData[6] = double.IsNegativeInfinity(m_sresPkHoldRho_data.Value) ? double.NaN : m_sresPkHoldRho_data.Value;
            m_PkScalarData[7] = double.IsNegativeInfinity(m_sresPkHoldPkCDE_data.Value) ? double.NaN : m_sresPkHoldPkCDE_data.Value;
            m_PkScalarData[8] = DPCCHAxisIntoPkLocation;
            m_PkScalarData[9] = double.IsNegativeInfinity(m_sresPkHoldMaxDataActivePower.Value) ? double.NaN : m_sresPkHoldMaxDataActivePower.Value;
            // The max and min positions here come from the peak-hold summary pass and match its
            // entries 11 and 13.
            m_PkScalarData[10] = pkHoldDataMaxActivePowerScalar;
            m_PkScalarData[11] = double.IsNegativeInfinity(m_sresPkHoldMinDataActivePower.Value) ? double.NaN : m_sresPkHoldMinDataActivePower.Value;
            m_PkScalarData[12] = pkHoldDataMinActivePowerScalar;
            m_PkScalarData[13] = double.IsNegativeInfinity(m_sresPkHoldMaxChTimingOffset_data.Value) ? double.NaN : m_sresPkHoldMaxChTimingOffset_data.Value;
            m_PkScalarData[14] = double.IsNegativeInfinity(m_sresPkHoldMaxChPhaseOffset_data.Value) ? double.NaN : m_sresPkHoldMaxChPhaseOffset_data.Value;
            m_vresPkScalar_data.Value = ListValueUtil.GetSAListValue(m_PkScalarData);

            // Preamble peak-hold position, flattened with the same subtype-dependent count as the
            // average preamble.
            PkCDECodeIndex = m_sresPkHoldPkCDECodeIndex_preamble.Value + Preamble_num_cde * m_sresPkHoldPkCDECodeAxis_preamble.Value;
            DPCCHAxisIntoPkLocation = (PkCDECodeIndex >= 0) ? PkCDECodeIndex : double.NaN;

            // Same 9-entry layout as the preamble average vector.
            m_PkScalarPreamble.Resize(9);
            m_PkScalarPreamble[0] = double.IsNegativeInfinity(m_sresPkHoldEvmRms_preamble.Value) ? double.NaN : m_sresPkHoldEvmRms_preamble.Value;
            m_PkScalarPreamble[1] = double.IsNegativeInfinity(m_sresPkHoldEvmPeak_preamble.Value) ? double.NaN : m_sresPkHoldEvmPeak_preamble.Value;
            m_PkScalarPreamble[2] = double.IsNegativeInfinity(m_sresPkHoldMagError_preamble.Value) ? double.NaN : m_sresPkHoldMagError_preamble.Value;
            m_PkScalarPreamble[3] = double.IsNegativeInfinity(m_sresPkHoldPhaseError_preamble.Value) ? double.NaN : m_sresPkHoldPhaseError_preamble.Value;
            m_PkScalarPreamble[4] = double.IsNegativeInfinity(m_sresPkHoldIqOffset_preamble.Value) ? double.NaN : m_sresPkHoldIqOffset_preamble.Value;
            m_PkScalarPreamble[5] = double.IsNegativeInfinity(m_sresPkHoldFrequencyError_preamble.Value) ? double.NaN : m_sresPkHoldFrequencyError_preamble.Value;
            m_PkScalarPreamble[6] = double.IsNegativeInfinity(m_sresPkHoldRho_preamble.Value) ? double.NaN : m_sresPkHoldRho_preamble.Value;
            m_PkScalarPreamble[7] = double.IsNegativeInfinity(m_sresPkHoldPkCDE_preamble.Value) ? double.NaN : m_sresPkHoldPkCDE_preamble.Value;
            m_PkScalarPreamble[8] = DPCCHAxisIntoPkLocation;
            m_vresPkScalar_preamble.Value = ListValueUtil.GetSAListValue(m_PkScalarPreamble);

            // Peak-hold Overall1 vector with the same 7-entry layout as its average counterpart.
            m_PkScalarAll1.Resize(7);
            m_PkScalarAll1[0] = double.IsNegativeInfinity(m_sresPkHoldEvmRms_all1.Value) ? double.NaN : m_sresPkHoldEvmRms_all1.Value;
            m_PkScalarAll1[1] = double.IsNegativeInfinity(m_sresPkHoldEvmPeak_all1.Value) ? double.NaN : m_sresPkHoldEvmPeak_all1.Value;
            m_PkScalarAll1[2] = double.IsNegativeInfinity(m_sresPkHoldMagError_all1.Value) ? double.NaN : m_sresPkHoldMagError_all1.Value;
            m_PkScalarAll1[3] = double.IsNegativeInfinity(m_sresPkHoldPhaseError_all1.Value) ? double.NaN : m_sresPkHoldPhaseError_all1.Value;
            m_PkScalarAll1[4] = double.IsNegativeInfinity(m_sresPkHoldIqOffset_all1.Value) ? double.NaN : m_sresPkHoldIqOffset_all1.Value;
            m_PkScalarAll1[5] = double.IsNegativeInfinity(m_sresPkHoldFrequencyError_all1.Value) ? double.NaN : m_sresPkHoldFrequencyError_all1.Value;
            m_PkScalarAll1[6] = double.IsNegativeInfinity(m_sresPkHoldRho_all1.Value) ? double.NaN : m_sresPkHoldRho_all1.Value;
            m_vresPkScalar_all1.Value = ListValueUtil.GetSAListValue(m_PkScalarAll1);

            // Peak-hold Overall2 vector, the last list built.
            m_PkScalarAll2.Resize(7);
            m_PkScalarAll2[0] = double.IsNegativeInfinity(m_sresPkHoldEvmRms_all2.Value) ? double.NaN : m_sresPkHoldEvmRms_all2.Value;
            m_PkScalarAll2[1] = double.IsNegativeInfinity(m_sresPkHoldEvmPeak_all2.Value) ? double.NaN : m_sresPkHoldEvmPeak_all2.Value;
            m_PkScalarAll2[2] = double.IsNegativeInfinity(m_sresPkHoldMagError_all2.Value) ? double.NaN : m_sresPkHoldMagError_all2.Value;
            m_PkScalarAll2[3] = double.IsNegativeInfinity(m_sresPkHoldPhaseError_all2.Value) ? double.NaN : m_sresPkHoldPhaseError_all2.Value;
            m_PkScalarAll2[4] = double.IsNegativeInfinity(m_sresPkHoldIqOffset_all2.Value) ? double.NaN : m_sresPkHoldIqOffset_all2.Value;
            m_PkScalarAll2[5] = double.IsNegativeInfinity(m_sresPkHoldFrequencyError_all2.Value) ? double.NaN : m_sresPkHoldFrequencyError_all2.Value;
            m_PkScalarAll2[6] = double.IsNegativeInfinity(m_sresPkHoldRho_all2.Value) ? double.NaN : m_sresPkHoldRho_all2.Value;
            // Each list port is written once per call, after its buffer is fully filled.
            m_vresPkScalar_all2.Value = ListValueUtil.GetSAListValue(m_PkScalarAll2);
        }//End of SetResultsToScpiCommand

        #endregion
    }//End of RhoCdma1xevResultsGenerator class
}//End of namespace BriroDor.Measurements.RhoCdma1xev
