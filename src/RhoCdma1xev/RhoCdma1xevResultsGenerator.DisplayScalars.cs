/*
 * Copies one of three result sets (pilot, MAC or data) into the shared "_disp" scalars and the
 * slot total power, with no computation along the way. The three methods write the same
 * destination fields, so the method called last decides what those fields hold. The caller picks
 * the channel by picking the method. Each method reads the source scalars' current Value at call
 * time, so the sources must already hold the new results before the call. Time offsets are copied
 * only when a trigger source is set; under free-run they are set to negative infinity, like the
 * max-channel offsets in the pilot case.
 */
using System.Timers;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.TMFramework;
using Agilent.TMFramework.DataAnalysis;
using BriroDor.Types;
using BriroDor.Measurements.Common;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa;
using BriroDor.Vsa.HardwareExtensions;

namespace BriroDor.Measurements.RhoCdma1xev
{
    public partial class RhoCdma1xevResultsGenerator
    {

        /// <summary>
        /// Loads the display scalars from the pilot results. There are no pilot sources for the
        /// max-channel timing and phase offsets, so those fields get negative infinity here.
        /// </summary>
        private void SetDispSres_pilot()
        {
            // The averaged group comes first. The peak-hold and slot groups below follow the same
            // metric order: EVM rms and peak, magnitude and phase error, IQ offset, frequency
            // error, rho, then the peak code domain error with its code index, level and axis.
            m_sresAvgEvmRms_disp.Value = m_sresAvgEvmRms_pilot.Value;
            m_sresAvgEvmPeak_disp.Value = m_sresAvgEvmPeak_pilot.Value;
            m_sresAvgMagError_disp.Value = m_sresAvgMagError_pilot.Value;
            m_sresAvgPhaseError_disp.Value = m_sresAvgPhaseError_pilot.Value;
            m_sresAvgIqOffset_disp.Value = m_sresAvgIqOffset_pilot.Value;
            m_sresAvgFrequencyError_disp.Value = m_sresAvgFrequencyError_pilot.Value;
            m_sresAvgRho_disp.Value = m_sresAvgRho_pilot.Value;
            m_sresAvgPkCDE_disp.Value = m_sresAvgPkCDE_pilot.Value;
            m_sresAvgPkCDECodeIndex_disp.Value = m_sresAvgPkCDECodeIndex_pilot.Value;
            m_sresAvgPkCDECodeLevel_disp.Value = m_sresAvgPkCDECodeLevel_pilot.Value;
            m_sresAvgPkCDECodeAxis_disp.Value = m_sresAvgPkCDECodeAxis_pilot.Value;
            // These are set explicitly, not skipped, so the max-channel values from an earlier
            // SetDispSres_MAC or SetDispSres_data call are not left on display while pilot is
            // selected.
            m_sresAvgMaxChTimingOffset_disp.Value = double.NegativeInfinity;
            m_sresAvgMaxChPhaseOffset_disp.Value = double.NegativeInfinity;
            // The peak-hold group mirrors the averaged group above. The same two max-channel
            // fields are forced to negative infinity for the same reason.
            m_sresPkHoldEvmRms_disp.Value = m_sresPkHoldEvmRms_pilot.Value;
            m_sresPkHoldEvmPeak_disp.Value = m_sresPkHoldEvmPeak_pilot.Value;
            m_sresPkHoldMagError_disp.Value = m_sresPkHoldMagError_pilot.Value;
            m_sresPkHoldPhaseError_disp.Value = m_sresPkHoldPhaseError_pilot.Value;
            m_sresPkHoldIqOffset_disp.Value = m_sresPkHoldIqOffset_pilot.Value;
            m_sresPkHoldFrequencyError_disp.Value = m_sresPkHoldFrequencyError_pilot.Value;
            m_sresPkHoldRho_disp.Value = m_sresPkHoldRho_pilot.Value;
            m_sresPkHoldPkCDE_disp.Value = m_sresPkHoldPkCDE_pilot.Value;
            m_sresPkHoldPkCDECodeIndex_disp.Value = m_sresPkHoldPkCDECodeIndex_pilot.Value;
            m_sresPkHoldPkCDECodeLevel_disp.Value = m_sresPkHoldPkCDECodeLevel_pilot.Value;
            m_sresPkHoldPkCDECodeAxis_disp.Value = m_sresPkHoldPkCDECodeAxis_pilot.Value;
            m_sresPkHoldMaxChTimingOffset_disp.Value = double.NegativeInfinity;
            m_sresPkHoldMaxChPhaseOffset_disp.Value = double.NegativeInfinity;
            // Unlike the other assignments, the source is the field itself, not a scalar's Value.
            // It is assigned to m_sresSlotTotalPower, which has no "_disp" suffix but is still
            // overwritten by each of the three methods.
            m_sresSlotTotalPower.Value = m_slotTotalPower_Pilot;
            // The per-slot group follows the same metric order as the averaged and peak-hold
            // groups.
            m_sresSlotEvmRms_disp.Value = m_sresSlotEvmRms_pilot.Value;
            m_sresSlotEvmPeak_disp.Value = m_sresSlotEvmPeak_pilot.Value;
            m_sresSlotMagError_disp.Value = m_sresSlotMagError_pilot.Value;
            m_sresSlotPhaseError_disp.Value = m_sresSlotPhaseError_pilot.Value;
            m_sresSlotIqOffset_disp.Value = m_sresSlotIqOffset_pilot.Value;
            m_sresSlotFrequencyError_disp.Value = m_sresSlotFrequencyError_pilot.Value;
            m_sresSlotRho_disp.Value = m_sresSlotRho_pilot.Value;
            m_sresSlotPkCDE_disp.Value = m_sresSlotPkCDE_pilot.Value;
            m_sresSlotPkCDECodeIndex_disp.Value = m_sresSlotPkCDECodeIndex_pilot.Value;
            m_sresSlotPkCDECodeLevel_disp.Value = m_sresSlotPkCDECodeLevel_pilot.Value;
            m_sresSlotPkCDECodeAxis_disp.Value = m_sresSlotPkCDECodeAxis_pilot.Value;
            m_sresSlotMaxChTimingOffset_disp.Value = double.NegativeInfinity;
            m_sresSlotMaxChPhaseOffset_disp.Value = double.NegativeInfinity;
            // The active channel count comes from the field named NumActiveCh, even though the
            // destination is named ActChNum.
            m_sresSlotActChNum_disp.Value = m_sresSlotNumActiveCh_pilot.Value;
            // The trigger source controls all three time offsets together. For example, with
            // TriggerSource.Free the slot, averaged and peak-hold time offsets all become negative
            // infinity, whatever the pilot sources hold.
            if (m_TriggerSource.Value != TriggerSource.Free)
            {
                m_sresSlotTimeOffset_disp.Value = m_sresSlotTimeOffset_pilot.Value;
                m_sresAvgTimeOffset_disp.Value = m_sresAvgTimeOffset_pilot.Value;
                m_sresPkHoldTimeOffset_disp.Value = m_sresPkHoldTimeOffset_pilot.Value;
            }
            else
            {
                // Overwriting instead of skipping keeps a time offset from an earlier triggered
                // measurement off the display after switching to free-run.
                m_sresSlotTimeOffset_disp.Value = double.NegativeInfinity;
                m_sresAvgTimeOffset_disp.Value = double.NegativeInfinity;
                m_sresPkHoldTimeOffset_disp.Value = double.NegativeInfinity;
            }
        }

        /// <summary>
        /// Loads the display scalars from the MAC results. This set has its own max-channel timing
        /// and phase offset sources, so every destination field, including the max-channel ones, is
        /// copied rather than filled with negative infinity.
        /// </summary>
        private void SetDispSres_MAC()
        {
            m_sresAvgEvmRms_disp.Value = m_sresAvgEvmRms_MAC.Value;
            m_sresAvgEvmPeak_disp.Value = m_sresAvgEvmPeak_MAC.Value;
            m_sresAvgMagError_disp.Value = m_sresAvgMagError_MAC.Value;
            m_sresAvgPhaseError_disp.Value = m_sresAvgPhaseError_MAC.Value;
            m_sresAvgIqOffset_disp.Value = m_sresAvgIqOffset_MAC.Value;
            m_sresAvgFrequencyError_disp.Value = m_sresAvgFrequencyError_MAC.Value;
            m_sresAvgRho_disp.Value = m_sresAvgRho_MAC.Value;
            m_sresAvgPkCDE_disp.Value = m_sresAvgPkCDE_MAC.Value;
            m_sresAvgPkCDECodeIndex_disp.Value = m_sresAvgPkCDECodeIndex_MAC.Value;
            m_sresAvgPkCDECodeLevel_disp.Value = m_sresAvgPkCDECodeLevel_MAC.Value;
            m_sresAvgPkCDECodeAxis_disp.Value = m_sresAvgPkCDECodeAxis_MAC.Value;
            // These two copies are where MAC differs from pilot. Pilot writes negative infinity
            // into these fields, so switching between the two changes whether the fields hold a
            // value.
            m_sresAvgMaxChTimingOffset_disp.Value = m_sresAvgMaxChTimingOffset_MAC.Value;
            m_sresAvgMaxChPhaseOffset_disp.Value = m_sresAvgMaxChPhaseOffset_MAC.Value;
            m_sresPkHoldEvmRms_disp.Value = m_sresPkHoldEvmRms_MAC.Value;
            m_sresPkHoldEvmPeak_disp.Value = m_sresPkHoldEvmPeak_MAC.Value;
            m_sresPkHoldMagError_disp.Value = m_sresPkHoldMagError_MAC.Value;
            m_sresPkHoldPhaseError_disp.Value = m_sresPkHoldPhaseError_MAC.Value;
            m_sresPkHoldIqOffset_disp.Value = m_sresPkHoldIqOffset_MAC.Value;
            m_sresPkHoldFrequencyError_disp.Value = m_sresPkHoldFrequencyError_MAC.Value;
            m_sresPkHoldRho_disp.Value = m_sresPkHoldRho_MAC.Value;
            m_sresPkHoldPkCDE_disp.Value = m_sresPkHoldPkCDE_MAC.Value;
            m_sresPkHoldPkCDECodeIndex_disp.Value = m_sresPkHoldPkCDECodeIndex_MAC.Value;
            m_sresPkHoldPkCDECodeLevel_disp.Value = m_sresPkHoldPkCDECodeLevel_MAC.Value;
            m_sresPkHoldPkCDECodeAxis_disp.Value = m_sresPkHoldPkCDECodeAxis_MAC.Value;
            m_sresPkHoldMaxChTimingOffset_disp.Value = m_sresPkHoldMaxChTimingOffset_MAC.Value;
            m_sresPkHoldMaxChPhaseOffset_disp.Value = m_sresPkHoldMaxChPhaseOffset_MAC.Value;
            // Takes the MAC slot total power field directly, the same way the pilot and data
            // methods do.
            m_sresSlotTotalPower.Value = m_slotTotalPower_MAC;
            m_sresSlotEvmRms_disp.Value = m_sresSlotEvmRms_MAC.Value;
            m_sresSlotEvmPeak_disp.Value = m_sresSlotEvmPeak_MAC.Value;
            m_sresSlotMagError_disp.Value = m_sresSlotMagError_MAC.Value;
            m_sresSlotPhaseError_disp.Value = m_sresSlotPhaseError_MAC.Value;
            m_sresSlotIqOffset_disp.Value = m_sresSlotIqOffset_MAC.Value;
            m_sresSlotFrequencyError_disp.Value = m_sresSlotFrequencyError_MAC.Value;
            m_sresSlotRho_disp.Value = m_sresSlotRho_MAC.Value;
            m_sresSlotPkCDE_disp.Value = m_sresSlotPkCDE_MAC.Value;
            m_sresSlotPkCDECodeIndex_disp.Value = m_sresSlotPkCDECodeIndex_MAC.Value;
            m_sresSlotPkCDECodeLevel_disp.Value = m_sresSlotPkCDECodeLevel_MAC.Value;
            m_sresSlotPkCDECodeAxis_disp.Value = m_sresSlotPkCDECodeAxis_MAC.Value;
            m_sresSlotMaxChTimingOffset_disp.Value = m_sresSlotMaxChTimingOffset_MAC.Value;
            m_sresSlotMaxChPhaseOffset_disp.Value = m_sresSlotMaxChPhaseOffset_MAC.Value;
            m_sresSlotActChNum_disp.Value = m_sresSlotNumActiveCh_MAC.Value;
            // Same free-run rule as in the pilot method. With a trigger source set, the MAC time
            // offsets are copied. Otherwise all three are set to negative infinity.
            if (m_TriggerSource.Value != TriggerSource.Free)
            {
                m_sresSlotTimeOffset_disp.Value = m_sresSlotTimeOffset_MAC.Value;
                m_sresAvgTimeOffset_disp.Value = m_sresAvgTimeOffset_MAC.Value;
                m_sresPkHoldTimeOffset_disp.Value = m_sresPkHoldTimeOffset_MAC.Value;
            }
            else
            {
                // Clears the three time offsets together so none of them is left partly updated
                // from an earlier triggered MAC or data selection.
                m_sresSlotTimeOffset_disp.Value = double.NegativeInfinity;
                m_sresAvgTimeOffset_disp.Value = double.NegativeInfinity;
                m_sresPkHoldTimeOffset_disp.Value = double.NegativeInfinity;
            }
        }

        /// <summary>
        /// Loads the display scalars from the data results. Field for field it matches
        /// SetDispSres_MAC, but every source has the _data suffix. The total power source is
        /// m_slotTotalPower_Data.
        /// </summary>
        private void SetDispSres_data()
        {
            m_sresAvgEvmRms_disp.Value = m_sresAvgEvmRms_data.Value;
            m_sresAvgEvmPeak_disp.Value = m_sresAvgEvmPeak_data.Value;
            m_sresAvgMagError_disp.Value = m_sresAvgMagError_data.Value;
            m_sresAvgPhaseError_disp.Value = m_sresAvgPhaseError_data.Value;
            m_sresAvgIqOffset_disp.Value = m_sresAvgIqOffset_data.Value;
            m_sresAvgFrequencyError_disp.Value = m_sresAvgFrequencyError_data.Value;
            m_sresAvgRho_disp.Value = m_sresAvgRho_data.Value;
            m_sresAvgPkCDE_disp.Value = m_sresAvgPkCDE_data.Value;
            m_sresAvgPkCDECodeIndex_disp.Value = m_sresAvgPkCDECodeIndex_data.Value;
            m_sresAvgPkCDECodeLevel_disp.Value = m_sresAvgPkCDECodeLevel_data.Value;
            m_sresAvgPkCDECodeAxis_disp.Value = m_sresAvgPkCDECodeAxis_data.Value;
            // Like MAC and unlike pilot, data supplies real max-channel timing and phase offsets
            // for the averaged, peak-hold and slot groups.
            m_sresAvgMaxChTimingOffset_disp.Value = m_sresAvgMaxChTimingOffset_data.Value;
            m_sresAvgMaxChPhaseOffset_disp.Value = m_sresAvgMaxChPhaseOffset_data.Value;
            m_sresPkHoldEvmRms_disp.Value = m_sresPkHoldEvmRms_data.Value;
            m_sresPkHoldEvmPeak_disp.Value = m_sresPkHoldEvmPeak_data.Value;
            m_sresPkHoldMagError_disp.Value = m_sresPkHoldMagError_data.Value;
            m_sresPkHoldPhaseError_disp.Value = m_sresPkHoldPhaseError_data.Value;
            m_sresPkHoldIqOffset_disp.Value = m_sresPkHoldIqOffset_data.Value;
            m_sresPkHoldFrequencyError_disp.Value = m_sresPkHoldFrequencyError_data.Value;
            m_sresPkHoldRho_disp.Value = m_sresPkHoldRho_data.Value;
            m_sresPkHoldPkCDE_disp.Value = m_sresPkHoldPkCDE_data.Value;
            m_sresPkHoldPkCDECodeIndex_disp.Value = m_sresPkHoldPkCDECodeIndex_data.Value;
            m_sresPkHoldPkCDECodeLevel_disp.Value = m_sresPkHoldPkCDECodeLevel_data.Value;
            m_sresPkHoldPkCDECodeAxis_disp.Value = m_sresPkHoldPkCDECodeAxis_data.Value;
            m_sresPkHoldMaxChTimingOffset_disp.Value = m_sresPkHoldMaxChTimingOffset_data.Value;
            m_sresPkHoldMaxChPhaseOffset_disp.Value = m_sresPkHoldMaxChPhaseOffset_data.Value;
            // Total power for the data selection is read directly from its field, not from a
            // scalar's Value.
            m_sresSlotTotalPower.Value = m_slotTotalPower_Data;
            m_sresSlotEvmRms_disp.Value = m_sresSlotEvmRms_data.Value;
            m_sresSlotEvmPeak_disp.Value = m_sresSlotEvmPeak_data.Value;
            m_sresSlotMagError_disp.Value = m_sresSlotMagError_data.Value;
            m_sresSlotPhaseError_disp.Value = m_sresSlotPhaseError_data.Value;
            m_sresSlotIqOffset_disp.Value = m_sresSlotIqOffset_data.Value;
            m_sresSlotFrequencyError_disp.Value = m_sresSlotFrequencyError_data.Value;
            m_sresSlotRho_disp.Value = m_sresSlotRho_data.Value;
            m_sresSlotPkCDE_disp.Value = m_sresSlotPkCDE_data.Value;
            m_sresSlotPkCDECodeIndex_disp.Value = m_sresSlotPkCDECodeIndex_data.Value;
            m_sresSlotPkCDECodeLevel_disp.Value = m_sresSlotPkCDECodeLevel_data.Value;
            m_sresSlotPkCDECodeAxis_disp.Value = m_sresSlotPkCDECodeAxis_data.Value;
            m_sresSlotMaxChTimingOffset_disp.Value = m_sresSlotMaxChTimingOffset_data.Value;
            m_sresSlotMaxChPhaseOffset_disp.Value = m_sresSlotMaxChPhaseOffset_data.Value;
            m_sresSlotActChNum_disp.Value = m_sresSlotNumActiveCh_data.Value;
            // The time offset copies depend on the trigger source here just as in the pilot and
            // MAC methods, so all three methods leave the time offset fields in the same state for
            // a given trigger setting.
            if (m_TriggerSource.Value != TriggerSource.Free)
            {
                m_sresSlotTimeOffset_disp.Value = m_sresSlotTimeOffset_data.Value;
                m_sresAvgTimeOffset_disp.Value = m_sresAvgTimeOffset_data.Value;
                m_sresPkHoldTimeOffset_disp.Value = m_sresPkHoldTimeOffset_data.Value;
            }
            else
            {
                // Negative infinity is written to all three time offset fields under free-run,
                // matching the other two methods.
                m_sresSlotTimeOffset_disp.Value = double.NegativeInfinity;
                m_sresAvgTimeOffset_disp.Value = double.NegativeInfinity;
                m_sresPkHoldTimeOffset_disp.Value = double.NegativeInfinity;
            }

        }

    }
}
