/*
 * Copies one slot's measurement results from m_MacMeas into the generator's scalar result fields,
 * grouped as pilot, MAC, data, preamble and two overall sets. Peak code domain error and the
 * max/min channel powers are rescaled according to the measurement type held in m_MeasType, while
 * the other values are copied as they are. Once every field is set, each group is packed into a
 * fixed-length list: negative-infinity values and negative counts become NaN, and each code index
 * is merged with its axis using strides that depend on m_SubType. The packing step reads the
 * fields back through .Value, so all assignments must stay above it. The overall lists also reuse
 * channel counts and indices from the other groups.
 */
using System;

using BriroDor.MAC;

namespace BriroDor.Measurements.RhoCdma1xev
{

	/// <summary>
	/// Generate the results for RhoCdma1xev.
	/// </summary>
	public partial class RhoCdma1xevResultsGenerator
	{

        /// <summary>
        /// Takes no arguments and returns nothing. It reads m_MacMeas, m_MeasType, m_SubType and
        /// m_CoefficientVoltSqrToMilliW, and writes the m_sresSlot* scalar results, the
        /// m_slotTotalPower_* fields, the reused m_SlotScalar* lists and the m_vresSlotScalar_*
        /// list results. Calling it again overwrites everything from the previous slot, except in
        /// the one case noted at the switches.
        /// </summary>
        private void SetSlotScalarResults()
        {
            // The active state is copied straight through. No list below reads it back, so it gets
            // no NaN mapping.
            m_sresSlotActiveState.Value = m_MacMeas.SlotActive;

            // These five totals go into plain fields rather than into .Value results. Nothing
            // later in this method reads them.
            m_slotTotalPower_Pilot = m_MacMeas.PilotTotalPowerInDbmSr;
            m_slotTotalPower_MAC = m_MacMeas.MacTotalPowerInDbmSr;
            m_slotTotalPower_Data = m_MacMeas.DataTotalPowerInDbmSr;
            m_slotTotalPower_Preamble = m_MacMeas.PreambleTotalPowerInDbmSr;
            m_slotTotalPower_Overall = m_MacMeas.OverallTotalPowerInDbmSr;

            // Pilot Channel
            m_sresSlotEvmRms_pilot.Value = m_MacMeas.PilotGlobalRmsEvmSr;
            // The pilot block copies EVM, magnitude and phase error, IQ offset, frequency error
            // and time offset without change. Any negative-infinity value is left for the packing
            // step to turn into NaN.
            m_sresSlotEvmPeak_pilot.Value = m_MacMeas.PilotGlobalPeakEvmSr;
            m_sresSlotMagError_pilot.Value = m_MacMeas.PilotGlobalMagErrorSr;
            m_sresSlotPhaseError_pilot.Value = m_MacMeas.PilotGlobalPhaseErrorSr;
            m_sresSlotIqOffset_pilot.Value = m_MacMeas.PilotGlobalIqOffsetSr;
            m_sresSlotFrequencyError_pilot.Value = m_MacMeas.PilotFrequenceErrorSr;
            // Rho is formed here as numerator over denominator and is not stored as a single value
            // from the source. The packing step below replaces only negative infinity, so any
            // other odd result of this division reaches the list unchanged.
            m_sresSlotRho_pilot.Value = m_MacMeas.PilotGlobalRhoNumeratorSr / m_MacMeas.PilotGlobalRhoDenominatorSr;
            m_sresSlotNumActiveCh_pilot.Value = m_MacMeas.PilotNumActiveChSr;
            m_sresSlotTimeOffset_pilot.Value = m_MacMeas.PilotTimeOffsetSr;
            // Negative infinity is checked before any conversion so that this marker reaches the
            // result unchanged in every measurement type. The packing step later turns it into
            // NaN.
            if (Double.IsNegativeInfinity(m_MacMeas.PilotPeakCdeSr))
            {
                m_sresSlotPkCDE_pilot.Value = Double.NegativeInfinity;
            }
            else
            {
                // There are four modes. AbsoluteLinear multiplies by m_CoefficientVoltSqrToMilliW.
                // AbsoluteLog passes the raw value to TranslateVoltSqrToDb with false.
                // RelativeLinear divides by the pilot CDE denominator. RelativeLog converts that
                // same ratio with true. The switch has no default branch, so any other m_MeasType
                // value leaves this result as it was from the previous call.
                switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                {
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                        m_sresSlotPkCDE_pilot.Value = m_MacMeas.PilotPeakCdeSr * m_CoefficientVoltSqrToMilliW;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                        m_sresSlotPkCDE_pilot.Value = Utilities.TranslateVoltSqrToDb(m_MacMeas.PilotPeakCdeSr, false, 0);
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                        // The relative modes use this channel's own CDE denominator. The max/min
                        // power blocks further down divide by a different reference instead.
                        m_sresSlotPkCDE_pilot.Value = m_MacMeas.PilotPeakCdeSr / m_MacMeas.PilotCdeDenominatorSr;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                        m_sresSlotPkCDE_pilot.Value = Utilities.TranslateVoltSqrToDb((m_MacMeas.PilotPeakCdeSr / m_MacMeas.PilotCdeDenominatorSr), true, 0);
                        break;
                }
            }

            // Code level, index and axis are copied raw here. The index and axis are combined into
            // one code number only during packing, using stride_channel for the pilot.
            m_sresSlotPkCDECodeLevel_pilot.Value = m_MacMeas.PilotPeakCdeCodeLevelSr;
            m_sresSlotPkCDECodeIndex_pilot.Value = m_MacMeas.PilotPeakCdeCodeIndexSr;
            m_sresSlotPkCDECodeAxis_pilot.Value = m_MacMeas.PilotPeakCdeAxis;

            // MAC Channel
            m_sresSlotEvmRms_MAC.Value = m_MacMeas.MacGlobalRmsEvmSr;
            // The MAC block follows the same copy pattern as the pilot block, reading the Mac*
            // source values.
            m_sresSlotEvmPeak_MAC.Value = m_MacMeas.MacGlobalPeakEvmSr;
            m_sresSlotMagError_MAC.Value = m_MacMeas.MacGlobalMagErrorSr;
            m_sresSlotPhaseError_MAC.Value = m_MacMeas.MacGlobalPhaseErrorSr;
            m_sresSlotIqOffset_MAC.Value = m_MacMeas.MacGlobalIqOffsetSr;
            m_sresSlotFrequencyError_MAC.Value = m_MacMeas.MacFrequenceErrorSr;
            // This is the MAC rho ratio, built the same way as the pilot one.
            m_sresSlotRho_MAC.Value = m_MacMeas.MacGlobalRhoNumeratorSr / m_MacMeas.MacGlobalRhoDenominatorSr;
            m_sresSlotNumActiveCh_MAC.Value = m_MacMeas.MacNumActiveChSr;
            m_sresSlotTimeOffset_MAC.Value = m_MacMeas.MacTimeOffsetSr;

            // The MAC peak CDE uses the same negative-infinity pass-through and the same four-mode
            // conversion as the pilot. The relative modes divide by MacCdeDenominatorSr.
            if (Double.IsNegativeInfinity(m_MacMeas.MacPeakCdeSr))
            {
                m_sresSlotPkCDE_MAC.Value = Double.NegativeInfinity;
            }
            else
            {
                switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                {
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                        m_sresSlotPkCDE_MAC.Value = m_MacMeas.MacPeakCdeSr * m_CoefficientVoltSqrToMilliW;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                        m_sresSlotPkCDE_MAC.Value = Utilities.TranslateVoltSqrToDb(m_MacMeas.MacPeakCdeSr, false, 0);
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                        m_sresSlotPkCDE_MAC.Value = m_MacMeas.MacPeakCdeSr / m_MacMeas.MacCdeDenominatorSr;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                        m_sresSlotPkCDE_MAC.Value = Utilities.TranslateVoltSqrToDb((m_MacMeas.MacPeakCdeSr / m_MacMeas.MacCdeDenominatorSr), true, 0);
                        break;
                }
            }
            // The MAC peak code index and axis are merged during packing with stride_code, which
            // changes with the subtype.
            m_sresSlotPkCDECodeLevel_MAC.Value = m_MacMeas.MacPeakCdeCodeLevelSr;
            m_sresSlotPkCDECodeIndex_MAC.Value = m_MacMeas.MacPeakCdeCodeIndexSr;
            m_sresSlotPkCDECodeAxis_MAC.Value = m_MacMeas.MacPeakCdeAxisSr;
            // The max inactive MAC power uses the same four modes. Its relative cases divide by
            // MacIrefCDPowerSr instead of the CDE denominator, so the linear and log results are
            // taken against that reference.
            if (Double.IsNegativeInfinity(m_MacMeas.MacMaxInactivePowerSr))
            {
                m_sresSlotMaxMacInactivePower.Value = Double.NegativeInfinity;
            }
            else
            {
                switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                {
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                        m_sresSlotMaxMacInactivePower.Value = m_MacMeas.MacMaxInactivePowerSr * m_CoefficientVoltSqrToMilliW;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                        m_sresSlotMaxMacInactivePower.Value = Utilities.TranslateVoltSqrToDb(m_MacMeas.MacMaxInactivePowerSr, false, 0);
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                        m_sresSlotMaxMacInactivePower.Value = m_MacMeas.MacMaxInactivePowerSr / m_MacMeas.MacIrefCDPowerSr;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                        m_sresSlotMaxMacInactivePower.Value = Utilities.TranslateVoltSqrToDb((m_MacMeas.MacMaxInactivePowerSr / m_MacMeas.MacIrefCDPowerSr), true, 0);
                        break;
                }
            }

            // Level, index and axis of the max inactive code are stored raw. The index and axis
            // are combined later into resMacMaxInac_index.
            m_sresSlotMaxMacInactiveLevel.Value = m_MacMeas.MacMaxInactivePowerLevelSr;
            m_sresSlotMaxMacInactiveIndex.Value = m_MacMeas.MacMaxInactivePowerIndexSr;
            m_sresSlotMaxMacInactiveAxis.Value = m_MacMeas.MacMaxInactivePowerAxisSr;
            // The MAC max channel timing and phase offsets are copied unchanged. They fill entries
            // 13 and 14 of the MAC list.
            m_sresSlotMaxChTimingOffset_MAC.Value = m_MacMeas.MacMaxChTimingOffsetInNSecSr;
            m_sresSlotMaxChPhaseOffset_MAC.Value = m_MacMeas.MacMaxChPhaseOffsetInRadSr;

            // Data Channels
            m_sresSlotEvmRms_data.Value = m_MacMeas.DataGlobalRmsEvmSr;
            // The data block uses the same copy pattern, reading the Data* source values.
            m_sresSlotEvmPeak_data.Value = m_MacMeas.DataGlobalPeakEvmSr;
            m_sresSlotMagError_data.Value = m_MacMeas.DataGlobalMagErrorSr;
            m_sresSlotPhaseError_data.Value = m_MacMeas.DataGlobalPhaseErrorSr;
            m_sresSlotIqOffset_data.Value = m_MacMeas.DataGlobalIqOffsetSr;
            m_sresSlotFrequencyError_data.Value = m_MacMeas.DataFrequenceErrorSr;
            // This is the data channel rho ratio, built the same way as the pilot one.
            m_sresSlotRho_data.Value = m_MacMeas.DataGlobalRhoNumeratorSr / m_MacMeas.DataGlobalRhoDenominatorSr;
            m_sresSlotNumActiveCh_data.Value = m_MacMeas.DataNumActiveChSr;
            m_sresSlotTimeOffset_data.Value = m_MacMeas.DataTimeOffsetSr;
            // The data peak CDE uses the same sentinel check and modes as the pilot. The relative
            // modes divide by DataCdeDenominatorSr.
            if (Double.IsNegativeInfinity(m_MacMeas.DataPeakCdeSr))
            {
                m_sresSlotPkCDE_data.Value = Double.NegativeInfinity;
            }
            else
            {
                switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                {
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                        m_sresSlotPkCDE_data.Value = m_MacMeas.DataPeakCdeSr * m_CoefficientVoltSqrToMilliW;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                        m_sresSlotPkCDE_data.Value = Utilities.TranslateVoltSqrToDb(m_MacMeas.DataPeakCdeSr, false, 0);
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                        m_sresSlotPkCDE_data.Value = m_MacMeas.DataPeakCdeSr / m_MacMeas.DataCdeDenominatorSr;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                        m_sresSlotPkCDE_data.Value = Utilities.TranslateVoltSqrToDb((m_MacMeas.DataPeakCdeSr / m_MacMeas.DataCdeDenominatorSr), true, 0);
                        break;
                }
            }

            // The data peak code index and axis are merged later with stride_subcode. That stride
            // is fixed at 16, unlike stride_code.
            m_sresSlotPkCDECodeLevel_data.Value = m_MacMeas.DataPeakCdeCodeLevelSr;
            m_sresSlotPkCDECodeIndex_data.Value = m_MacMeas.DataPeakCdeCodeIndexSr;
            m_sresSlotPkCDECodeAxis_data.Value = m_MacMeas.DataPeakCdeAxisSr;

            // The max active data power uses the four modes. Its relative cases divide by
            // DataIrefCDPowerSr.
            if (Double.IsNegativeInfinity(m_MacMeas.DataMaxActivePowerSr))
            {
                m_sresSlotMaxDataActivePower.Value = Double.NegativeInfinity;
            }
            else
            {
                switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                {
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                        m_sresSlotMaxDataActivePower.Value = m_MacMeas.DataMaxActivePowerSr * m_CoefficientVoltSqrToMilliW;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                        m_sresSlotMaxDataActivePower.Value = Utilities.TranslateVoltSqrToDb(m_MacMeas.DataMaxActivePowerSr, false, 0);
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                        m_sresSlotMaxDataActivePower.Value = m_MacMeas.DataMaxActivePowerSr / m_MacMeas.DataIrefCDPowerSr;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                        m_sresSlotMaxDataActivePower.Value = Utilities.TranslateVoltSqrToDb((m_MacMeas.DataMaxActivePowerSr / m_MacMeas.DataIrefCDPowerSr), true, 0);
                        break;
                }
            }

            // Level, index and axis of the max active data code are stored raw. They become
            // resMaxActiveData_index during packing.
            m_sresSlotMaxDataActiveLevel.Value = m_MacMeas.DataMaxActivePowerLevelSr;
            m_sresSlotMaxDataActiveIndex.Value = m_MacMeas.DataMaxActivePowerIndexSr;
            m_sresSlotMaxDataActiveAxis.Value = m_MacMeas.DataMaxActivePowerAxisSr;
            // The min active data power is converted the same way and against the same
            // DataIrefCDPowerSr reference as the max.
            if (Double.IsNegativeInfinity(m_MacMeas.DataMinActivePowerSr))
            {
                m_sresSlotMinDataActivePower.Value = Double.NegativeInfinity;
            }
            else
            {
                switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                {
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                        m_sresSlotMinDataActivePower.Value = m_MacMeas.DataMinActivePowerSr * m_CoefficientVoltSqrToMilliW;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                        m_sresSlotMinDataActivePower.Value = Utilities.TranslateVoltSqrToDb(m_MacMeas.DataMinActivePowerSr, false, 0);
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                        m_sresSlotMinDataActivePower.Value = m_MacMeas.DataMinActivePowerSr / m_MacMeas.DataIrefCDPowerSr;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                        m_sresSlotMinDataActivePower.Value = Utilities.TranslateVoltSqrToDb((m_MacMeas.DataMinActivePowerSr / m_MacMeas.DataIrefCDPowerSr), true, 0);
                        break;
                }
            }
            // Level, index and axis of the min active data code are stored raw. They become
            // resMinActiveData_index during packing.
            m_sresSlotMinDataActiveLevel.Value = m_MacMeas.DataMinActivePowerLevelSr;
            m_sresSlotMinDataActiveIndex.Value = m_MacMeas.DataMinActivePowerIndexSr;
            m_sresSlotMinDataActiveAxis.Value = m_MacMeas.DataMinActivePowerAxisSr;
            // The data max channel timing and phase offsets are copied unchanged. They fill
            // entries 15 and 16 of the data list.
            m_sresSlotMaxChTimingOffset_data.Value = m_MacMeas.DataMaxChTimingOffsetInNSecSr;
            m_sresSlotMaxChPhaseOffset_data.Value = m_MacMeas.DataMaxChPhaseOffsetInRadSr;
            // The modulation format is stored as a number. A negative value becomes NaN in entry
            // 17 of the data list.
            m_sresSlotModScheme_data.Value = m_MacMeas.DataModFormatSr;

            // Preamble
            m_sresSlotEvmRms_preamble.Value = m_MacMeas.PreambleGlobalRmsEvmSr;
            // The preamble block uses the same copy pattern. It has no peak-power extremes, only
            // the peak CDE.
            m_sresSlotEvmPeak_preamble.Value = m_MacMeas.PreambleGlobalPeakEvmSr;
            m_sresSlotMagError_preamble.Value = m_MacMeas.PreambleGlobalMagErrorSr;
            m_sresSlotPhaseError_preamble.Value = m_MacMeas.PreambleGlobalPhaseErrorSr;
            m_sresSlotIqOffset_preamble.Value = m_MacMeas.PreambleGlobalIqOffsetSr;
            m_sresSlotFrequencyError_preamble.Value = m_MacMeas.PreambleFrequenceErrorSr;
            // This is the preamble rho ratio, built the same way as the pilot one.
            m_sresSlotRho_preamble.Value = m_MacMeas.PreambleGlobalRhoNumeratorSr / m_MacMeas.PreambleGlobalRhoDenominatorSr;
            m_sresSlotNumActiveCh_preamble.Value = m_MacMeas.PreambleNumActiveChSr;
            m_sresSlotTimeOffset_preamble.Value = m_MacMeas.PreambleTimeOffsetSr;
            // The preamble peak CDE uses the same sentinel check and modes as the pilot. The
            // relative modes divide by PreambleCdeDenominatorSr.
            if (Double.IsNegativeInfinity(m_MacMeas.PreamblePeakCdeSr))
            {
                m_sresSlotPkCDE_preamble.Value = Double.NegativeInfinity;
            }
            else
            {
                switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                {
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                        m_sresSlotPkCDE_preamble.Value = m_MacMeas.PreamblePeakCdeSr * m_CoefficientVoltSqrToMilliW;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                        m_sresSlotPkCDE_preamble.Value = Utilities.TranslateVoltSqrToDb(m_MacMeas.PreamblePeakCdeSr, false, 0);
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                        m_sresSlotPkCDE_preamble.Value = m_MacMeas.PreamblePeakCdeSr / m_MacMeas.PreambleCdeDenominatorSr;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                        m_sresSlotPkCDE_preamble.Value = Utilities.TranslateVoltSqrToDb((m_MacMeas.PreamblePeakCdeSr / m_MacMeas.PreambleCdeDenominatorSr), true, 0);
                        break;
                }
            }
            // The preamble peak code index and axis are merged later with stride_preamble, which
            // grows with the subtype.
            m_sresSlotPkCDECodeLevel_preamble.Value = m_MacMeas.PreamblePeakCdeCodeLevelSr;
            m_sresSlotPkCDECodeIndex_preamble.Value = m_MacMeas.PreamblePeakCdeCodeIndexSr;
            m_sresSlotPkCDECodeAxis_preamble.Value = m_MacMeas.PreamblePeakCdeAxis;
            // Preamble length and index are copied raw. A negative value in either becomes NaN in
            // the preamble, All-1 and All-2 lists.
            m_sresSlotPreambleLength.Value = m_MacMeas.PreambleLengthSr;
            m_sresSlotPreambleIndex.Value = m_MacMeas.PreambleIndexSr;	

            // All-1
            m_sresSlotEvmRms_all1.Value = m_MacMeas.Overall1GlobalRmsEvmSr;
            // The two overall sets copy EVM through rho and time offset from the Overall1* and
            // Overall2* sources. They have no channel count, peak CDE or power extremes of their
            // own.
            m_sresSlotEvmPeak_all1.Value = m_MacMeas.Overall1GlobalPeakEvmSr;
            m_sresSlotMagError_all1.Value = m_MacMeas.Overall1GlobalMagErrorSr;
            m_sresSlotPhaseError_all1.Value = m_MacMeas.Overall1GlobalPhaseErrorSr;
            m_sresSlotIqOffset_all1.Value = m_MacMeas.Overall1GlobalIqOffsetSr;
            m_sresSlotFrequencyError_all1.Value = m_MacMeas.Overall1FrequenceErrorSr;
            // This is the All-1 rho ratio, built the same way as the channel ones.
            m_sresSlotRho_all1.Value = m_MacMeas.Overall1GlobalRhoNumeratorSr / m_MacMeas.Overall1GlobalRhoDenominatorSr;
            // The All-1 time offset fills entry 10 of the All-1 list.
            m_sresSlotTimeOffset_all1.Value = m_MacMeas.Overall1TimeOffsetSr;

            // All-2
            m_sresSlotEvmRms_all2.Value = m_MacMeas.Overall2GlobalRmsEvmSr;
            // The All-2 values mirror All-1 field for field, read from the Overall2* sources.
            m_sresSlotEvmPeak_all2.Value = m_MacMeas.Overall2GlobalPeakEvmSr;
            m_sresSlotMagError_all2.Value = m_MacMeas.Overall2GlobalMagErrorSr;
            m_sresSlotPhaseError_all2.Value = m_MacMeas.Overall2GlobalPhaseErrorSr;
            m_sresSlotIqOffset_all2.Value = m_MacMeas.Overall2GlobalIqOffsetSr;
            m_sresSlotFrequencyError_all2.Value = m_MacMeas.Overall2FrequenceErrorSr;
            // This is the All-2 rho ratio.
            m_sresSlotRho_all2.Value = m_MacMeas.Overall2GlobalRhoNumeratorSr / m_MacMeas.Overall2GlobalRhoDenominatorSr;
            m_sresSlotTimeOffset_all2.Value = m_MacMeas.Overall2TimeOffsetSr;

            // Strides turn a code index and axis into one code number: number = index + stride *
            // axis. stride_channel and stride_subcode never change here. For example, a pilot
            // index of 5 on axis 1 gives 5 + 32 * 1 = 37.
            int stride_channel = 32;
            int stride_code = 64;
            int stride_subcode = 16;
            int stride_preamble = 32;

            // Both sides are cast to int for the comparison. Reverse32 raises stride_code to 128
            // and stride_preamble to 64. Reverse64 raises both to 128. Any other subtype keeps 64
            // and 32.
            if ((int)m_SubType.Value == (int)Enum_RhoCdma1xev_Meas_SubType.Reverse32)
            {
                stride_code = 128;
                stride_preamble = 64;
            }
            else if ((int)m_SubType.Value == (int)Enum_RhoCdma1xev_Meas_SubType.Reverse64)
            {
                stride_code = 128;
                stride_preamble = 128;
            }

            // The pilot number uses stride_channel. res_index is reused for each group in turn, so
            // every list must copy it before it is recomputed.
            double res_index = m_sresSlotPkCDECodeIndex_pilot.Value +
                               (stride_channel * m_sresSlotPkCDECodeAxis_pilot.Value);

            // Bad peak index code
            res_index = res_index >= 0 ? res_index : Double.NaN;

            // The list is a reused field, so it is resized to 11 and then every slot is written.
            // The slot order is the layout of the published pilot result. Only negative infinity
            // is mapped to NaN, so NaN and positive infinity pass through unchanged.
            m_SlotScalarPilot.Resize(11);
            m_SlotScalarPilot[0] = (Double.IsNegativeInfinity(m_sresSlotEvmRms_pilot.Value)) ? Double.NaN : m_sresSlotEvmRms_pilot.Value;
            m_SlotScalarPilot[1] = (Double.IsNegativeInfinity(m_sresSlotEvmPeak_pilot.Value)) ? Double.NaN : m_sresSlotEvmPeak_pilot.Value;
            m_SlotScalarPilot[2] = (Double.IsNegativeInfinity(m_sresSlotMagError_pilot.Value)) ? Double.NaN : m_sresSlotMagError_pilot.Value;
            m_SlotScalarPilot[3] = (Double.IsNegativeInfinity(m_sresSlotPhaseError_pilot.Value)) ? Double.NaN : m_sresSlotPhaseError_pilot.Value;
            m_SlotScalarPilot[4] = (Double.IsNegativeInfinity(m_sresSlotIqOffset_pilot.Value)) ? Double.NaN : m_sresSlotIqOffset_pilot.Value;
            m_SlotScalarPilot[5] = (Double.IsNegativeInfinity(m_sresSlotFrequencyError_pilot.Value)) ? Double.NaN : m_sresSlotFrequencyError_pilot.Value;
            m_SlotScalarPilot[6] = (Double.IsNegativeInfinity(m_sresSlotRho_pilot.Value)) ? Double.NaN : m_sresSlotRho_pilot.Value;
            // The channel count treats any negative value as invalid, rather than checking for
            // negative infinity like the measured values do.
            m_SlotScalarPilot[7] = (m_sresSlotNumActiveCh_pilot.Value < 0) ? Double.NaN : m_sresSlotNumActiveCh_pilot.Value;
            m_SlotScalarPilot[8] = (Double.IsNegativeInfinity(m_sresSlotTimeOffset_pilot.Value)) ? Double.NaN : m_sresSlotTimeOffset_pilot.Value;
            m_SlotScalarPilot[9] = (Double.IsNegativeInfinity(m_sresSlotPkCDE_pilot.Value)) ? Double.NaN : m_sresSlotPkCDE_pilot.Value;
            // The merged code number was already set to NaN above if it came out negative. For
            // example, index -1 on axis 0 gives -1, which becomes NaN. A NaN input also stays NaN,
            // because the >= 0 test is false for NaN.
            m_SlotScalarPilot[10] = res_index;
            // The filled list is handed to GetSAListValue, and the result becomes the published
            // pilot list value.
            m_vresSlotScalar_pilot.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_SlotScalarPilot);

            // The MAC peak number uses stride_code. For example, index 3 on axis 1 gives 3 + 64 =
            // 67 by default and 3 + 128 = 131 under Reverse32 or Reverse64.
            res_index = m_sresSlotPkCDECodeIndex_MAC.Value +
                        (stride_code * m_sresSlotPkCDECodeAxis_MAC.Value);

            // Bad peak index code
            res_index = res_index >= 0 ? res_index : Double.NaN;

            // This is kept in its own variable rather than in res_index because the All-1 and
            // All-2 lists reuse it after res_index has moved on.
            double resMacMaxInac_index = m_sresSlotMaxMacInactiveIndex.Value +
                        (stride_code * m_sresSlotMaxMacInactiveAxis.Value);

            // Bad peak index code
            resMacMaxInac_index = resMacMaxInac_index >= 0 ? resMacMaxInac_index : Double.NaN;

            // The MAC list has 15 entries. Entries 0 to 10 follow the pilot layout. Entries 11 and
            // 12 hold the max inactive power and its code number, and entries 13 and 14 hold the
            // max channel timing and phase offsets.
            m_SlotScalarMac.Resize(15);
            m_SlotScalarMac[0] = (Double.IsNegativeInfinity(m_sresSlotEvmRms_MAC.Value)) ? Double.NaN : m_sresSlotEvmRms_MAC.Value;
            m_SlotScalarMac[1] = (Double.IsNegativeInfinity(m_sresSlotEvmPeak_MAC.Value)) ? Double.NaN : m_sresSlotEvmPeak_MAC.Value;
            m_SlotScalarMac[2] = (Double.IsNegativeInfinity(m_sresSlotMagError_MAC.Value)) ? Double.NaN : m_sresSlotMagError_MAC.Value;
            m_SlotScalarMac[3] = (Double.IsNegativeInfinity(m_sresSlotPhaseError_MAC.Value)) ? Double.NaN : m_sresSlotPhaseError_MAC.Value;
            m_SlotScalarMac[4] = (Double.IsNegativeInfinity(m_sresSlotIqOffset_MAC.Value)) ? Double.NaN : m_sresSlotIqOffset_MAC.Value;
            m_SlotScalarMac[5] = (Double.IsNegativeInfinity(m_sresSlotFrequencyError_MAC.Value)) ? Double.NaN : m_sresSlotFrequencyError_MAC.Value;
            m_SlotScalarMac[6] = (Double.IsNegativeInfinity(m_sresSlotRho_MAC.Value)) ? Double.NaN : m_sresSlotRho_MAC.Value;
            m_SlotScalarMac[7] = (m_sresSlotNumActiveCh_MAC.Value < 0) ? Double.NaN : m_sresSlotNumActiveCh_MAC.Value;
            m_SlotScalarMac[8] = (Double.IsNegativeInfinity(m_sresSlotTimeOffset_MAC.Value)) ? Double.NaN : m_sresSlotTimeOffset_MAC.Value;
            m_SlotScalarMac[9] = (Double.IsNegativeInfinity(m_sresSlotPkCDE_MAC.Value)) ? Double.NaN : m_sresSlotPkCDE_MAC.Value;
            m_SlotScalarMac[10] = res_index;
            m_SlotScalarMac[11] = (Double.IsNegativeInfinity(m_sresSlotMaxMacInactivePower.Value)) ? Double.NaN : m_sresSlotMaxMacInactivePower.Value;
            m_SlotScalarMac[12] = resMacMaxInac_index;
            m_SlotScalarMac[13] = (Double.IsNegativeInfinity(m_sresSlotMaxChTimingOffset_MAC.Value)) ? Double.NaN : m_sresSlotMaxChTimingOffset_MAC.Value;
            m_SlotScalarMac[14] = (Double.IsNegativeInfinity(m_sresSlotMaxChPhaseOffset_MAC.Value)) ? Double.NaN : m_sresSlotMaxChPhaseOffset_MAC.Value;
            m_vresSlotScalar_MAC.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_SlotScalarMac);

            // The data peak number uses the fixed stride_subcode of 16. For example, index 2 on
            // axis 3 gives 2 + 16 * 3 = 50.
            res_index = m_sresSlotPkCDECodeIndex_data.Value +
                        (stride_subcode * m_sresSlotPkCDECodeAxis_data.Value);

            // The max and min active data numbers use stride_code instead. Both are kept in their
            // own variables for reuse in the overall lists.
            double resMaxActiveData_index = m_sresSlotMaxDataActiveIndex.Value +
                        (stride_code * m_sresSlotMaxDataActiveAxis.Value);

            double resMinActiveData_index = m_sresSlotMinDataActiveIndex.Value +
                        (stride_code * m_sresSlotMinDataActiveAxis.Value);

            // Bad peak index code
            res_index = res_index >= 0 ? res_index : Double.NaN;
            // All three data numbers are checked together, after all of them have been computed.
            // The same rule applies: a negative or NaN result becomes NaN.
            resMaxActiveData_index = resMaxActiveData_index >= 0 ? resMaxActiveData_index : Double.NaN;
            resMinActiveData_index = resMinActiveData_index >= 0 ? resMinActiveData_index : Double.NaN;

            // The data list has 18 entries. Entries 0 to 10 follow the pilot layout. Entries 11 to
            // 14 hold the max and min active powers, each followed by its code number. Entries 15
            // and 16 hold the offsets and entry 17 holds the modulation format.
            m_SlotScalarData.Resize(18);
            m_SlotScalarData[0] = (Double.IsNegativeInfinity(m_sresSlotEvmRms_data.Value)) ? Double.NaN : m_sresSlotEvmRms_data.Value;
            m_SlotScalarData[1] = (Double.IsNegativeInfinity(m_sresSlotEvmPeak_data.Value)) ? Double.NaN : m_sresSlotEvmPeak_data.Value;
            m_SlotScalarData[2] = (Double.IsNegativeInfinity(m_sresSlotMagError_data.Value)) ? Double.NaN : m_sresSlotMagError_data.Value;
            m_SlotScalarData[3] = (Double.IsNegativeInfinity(m_sresSlotPhaseError_data.Value)) ? Double.NaN : m_sresSlotPhaseError_data.Value;
            m_SlotScalarData[4] = (Double.IsNegativeInfinity(m_sresSlotIqOffset_data.Value)) ? Double.NaN : m_sresSlotIqOffset_data.Value;
            m_SlotScalarData[5] = (Double.IsNegativeInfinity(m_sresSlotFrequencyError_data.Value)) ? Double.NaN : m_sresSlotFrequencyError_data.Value;
            m_SlotScalarData[6] = (Double.IsNegativeInfinity(m_sresSlotRho_data.Value)) ? Double.NaN : m_sresSlotRho_data.Value;
            m_SlotScalarData[7] = (m_sresSlotNumActiveCh_data.Value < 0) ? Double.NaN : m_sresSlotNumActiveCh_data.Value;
            m_SlotScalarData[8] = (Double.IsNegativeInfinity(m_sresSlotTimeOffset_data.Value)) ? Double.NaN : m_sresSlotTimeOffset_data.Value;
            m_SlotScalarData[9] = (Double.IsNegativeInfinity(m_sresSlotPkCDE_data.Value)) ? Double.NaN : m_sresSlotPkCDE_data.Value;
            m_SlotScalarData[10] = res_index;
            m_SlotScalarData[11] = (Double.IsNegativeInfinity(m_sresSlotMaxDataActivePower.Value)) ? Double.NaN : m_sresSlotMaxDataActivePower.Value;
            m_SlotScalarData[12] = resMaxActiveData_index;
            m_SlotScalarData[13] = (Double.IsNegativeInfinity(m_sresSlotMinDataActivePower.Value)) ? Double.NaN : m_sresSlotMinDataActivePower.Value;
            m_SlotScalarData[14] = resMinActiveData_index;
            m_SlotScalarData[15] = (Double.IsNegativeInfinity(m_sresSlotMaxChTimingOffset_data.Value)) ? Double.NaN : m_sresSlotMaxChTimingOffset_data.Value;
            m_SlotScalarData[16] = (Double.IsNegativeInfinity(m_sresSlotMaxChPhaseOffset_data.Value)) ? Double.NaN : m_sresSlotMaxChPhaseOffset_data.Value;
            // A negative modulation format becomes NaN, by the same rule as the channel counts.
            m_SlotScalarData[17] = (m_sresSlotModScheme_data.Value < 0) ? Double.NaN : m_sresSlotModScheme_data.Value;
            m_vresSlotScalar_data.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_SlotScalarData);

            // The preamble number uses stride_preamble. For example, index 4 on axis 1 gives 36 by
            // default, 68 under Reverse32 and 132 under Reverse64.
            res_index = m_sresSlotPkCDECodeIndex_preamble.Value +
                               (stride_preamble * m_sresSlotPkCDECodeAxis_preamble.Value);

            // Bad peak index code
            res_index = res_index >= 0 ? res_index : Double.NaN;

            // The preamble list has 12 entries. It has no channel count, so the time offset moves
            // to entry 7, the peak CDE to 8 and its code number to 9. Length and index follow in
            // entries 10 and 11, so this layout differs from the pilot layout.
            m_SlotScalarPreamble.Resize(12);
            m_SlotScalarPreamble[0] = (Double.IsNegativeInfinity(m_sresSlotEvmRms_preamble.Value)) ? Double.NaN : m_sresSlotEvmRms_preamble.Value;
            m_SlotScalarPreamble[1] = (Double.IsNegativeInfinity(m_sresSlotEvmPeak_preamble.Value)) ? Double.NaN : m_sresSlotEvmPeak_preamble.Value;
            m_SlotScalarPreamble[2] = (Double.IsNegativeInfinity(m_sresSlotMagError_preamble.Value)) ? Double.NaN : m_sresSlotMagError_preamble.Value;
            m_SlotScalarPreamble[3] = (Double.IsNegativeInfinity(m_sresSlotPhaseError_preamble.Value)) ? Double.NaN : m_sresSlotPhaseError_preamble.Value;
            m_SlotScalarPreamble[4] = (Double.IsNegativeInfinity(m_sresSlotIqOffset_preamble.Value)) ? Double.NaN : m_sresSlotIqOffset_preamble.Value;
            m_SlotScalarPreamble[5] = (Double.IsNegativeInfinity(m_sresSlotFrequencyError_preamble.Value)) ? Double.NaN : m_sresSlotFrequencyError_preamble.Value;
            m_SlotScalarPreamble[6] = (Double.IsNegativeInfinity(m_sresSlotRho_preamble.Value)) ? Double.NaN : m_sresSlotRho_preamble.Value;
            m_SlotScalarPreamble[7] = (Double.IsNegativeInfinity(m_sresSlotTimeOffset_preamble.Value)) ? Double.NaN : m_sresSlotTimeOffset_preamble.Value;
            m_SlotScalarPreamble[8] = (Double.IsNegativeInfinity(m_sresSlotPkCDE_preamble.Value)) ? Double.NaN : m_sresSlotPkCDE_preamble.Value;
            m_SlotScalarPreamble[9] = res_index;
            m_SlotScalarPreamble[10] = (m_sresSlotPreambleLength.Value < 0) ? Double.NaN : m_sresSlotPreambleLength.Value;
            // A negative preamble index becomes NaN, by the same rule as the length.
            m_SlotScalarPreamble[11] = (m_sresSlotPreambleIndex.Value < 0) ? Double.NaN : m_sresSlotPreambleIndex.Value;
            m_vresSlotScalar_preamble.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_SlotScalarPreamble);

            // The All-1 list has 19 entries. Entries 0 to 6 and 10 come from the All-1 values.
            // Entries 7 to 9 hold the pilot, MAC and data channel counts. Entries 11 to 16 reuse
            // the MAC inactive and data active powers with their code numbers, and entries 17 and
            // 18 hold the preamble length and index. Because it reads values computed for the
            // other groups, this block must stay after them.
            m_SlotScalarAll1.Resize(19);
            m_SlotScalarAll1[0] = (Double.IsNegativeInfinity(m_sresSlotEvmRms_all1.Value)) ? Double.NaN : m_sresSlotEvmRms_all1.Value;
            m_SlotScalarAll1[1] = (Double.IsNegativeInfinity(m_sresSlotEvmPeak_all1.Value)) ? Double.NaN : m_sresSlotEvmPeak_all1.Value;
            m_SlotScalarAll1[2] = (Double.IsNegativeInfinity(m_sresSlotMagError_all1.Value)) ? Double.NaN : m_sresSlotMagError_all1.Value;
            m_SlotScalarAll1[3] = (Double.IsNegativeInfinity(m_sresSlotPhaseError_all1.Value)) ? Double.NaN : m_sresSlotPhaseError_all1.Value;
            m_SlotScalarAll1[4] = (Double.IsNegativeInfinity(m_sresSlotIqOffset_all1.Value)) ? Double.NaN : m_sresSlotIqOffset_all1.Value;
            m_SlotScalarAll1[5] = (Double.IsNegativeInfinity(m_sresSlotFrequencyError_all1.Value)) ? Double.NaN : m_sresSlotFrequencyError_all1.Value;
            m_SlotScalarAll1[6] = (Double.IsNegativeInfinity(m_sresSlotRho_all1.Value)) ? Double.NaN : m_sresSlotRho_all1.Value;
            // The channel counts are read back from the per-channel results, so their
            // negative-to-NaN rule matches the one used in the channel lists.
            m_SlotScalarAll1[7] = (m_sresSlotNumActiveCh_pilot.Value < 0) ? Double.NaN : m_sresSlotNumActiveCh_pilot.Value;
            m_SlotScalarAll1[8] = (m_sresSlotNumActiveCh_MAC.Value < 0) ? Double.NaN : m_sresSlotNumActiveCh_MAC.Value;
            m_SlotScalarAll1[9] = (m_sresSlotNumActiveCh_data.Value < 0) ? Double.NaN : m_sresSlotNumActiveCh_data.Value;
            m_SlotScalarAll1[10] = (Double.IsNegativeInfinity(m_sresSlotTimeOffset_all1.Value)) ? Double.NaN : m_sresSlotTimeOffset_all1.Value;
            m_SlotScalarAll1[11] = (Double.IsNegativeInfinity(m_sresSlotMaxMacInactivePower.Value)) ? Double.NaN : m_sresSlotMaxMacInactivePower.Value;
            // This reuses the MAC inactive number computed with stride_code, which is already NaN
            // if it was invalid.
            m_SlotScalarAll1[12] = resMacMaxInac_index;
            m_SlotScalarAll1[13] = (Double.IsNegativeInfinity(m_sresSlotMaxDataActivePower.Value)) ? Double.NaN : m_sresSlotMaxDataActivePower.Value;
            m_SlotScalarAll1[14] = resMaxActiveData_index;
            m_SlotScalarAll1[15] = (Double.IsNegativeInfinity(m_sresSlotMinDataActivePower.Value)) ? Double.NaN : m_sresSlotMinDataActivePower.Value;
            m_SlotScalarAll1[16] = resMinActiveData_index;
            m_SlotScalarAll1[17] = (m_sresSlotPreambleLength.Value < 0) ? Double.NaN : m_sresSlotPreambleLength.Value;
            m_SlotScalarAll1[18] = (m_sresSlotPreambleIndex.Value < 0) ? Double.NaN : m_sresSlotPreambleIndex.Value;
            m_vresSlotScalar_all1.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_SlotScalarAll1);

            // The All-2 list uses the same 19-entry layout as All-1. Only entries 0 to 6 and 10
            // differ, since they come from the All-2 values. Entries 7 to 9 and 11 to 18 are the
            // same values that went into the All-1 list.
            m_SlotScalarAll2.Resize(19);
            m_SlotScalarAll2[0] = (Double.IsNegativeInfinity(m_sresSlotEvmRms_all2.Value)) ? Double.NaN : m_sresSlotEvmRms_all2.Value;
            m_SlotScalarAll2[1] = (Double.IsNegativeInfinity(m_sresSlotEvmPeak_all2.Value)) ? Double.NaN : m_sresSlotEvmPeak_all2.Value;
            m_SlotScalarAll2[2] = (Double.IsNegativeInfinity(m_sresSlotMagError_all2.Value)) ? Double.NaN : m_sresSlotMagError_all2.Value;
            m_SlotScalarAll2[3] = (Double.IsNegativeInfinity(m_sresSlotPhaseError_all2.Value)) ? Double.NaN : m_sresSlotPhaseError_all2.Value;
            m_SlotScalarAll2[4] = (Double.IsNegativeInfinity(m_sresSlotIqOffset_all2.Value)) ? Double.NaN : m_sresSlotIqOffset_all2.Value;
            m_SlotScalarAll2[5] = (Double.IsNegativeInfinity(m_sresSlotFrequencyError_all2.Value)) ? Double.NaN : m_sresSlotFrequencyError_all2.Value;
            m_SlotScalarAll2[6] = (Double.IsNegativeInfinity(m_sresSlotRho_all2.Value)) ? Double.NaN : m_sresSlotRho_all2.Value;
            m_SlotScalarAll2[7] = (m_sresSlotNumActiveCh_pilot.Value < 0) ? Double.NaN : m_sresSlotNumActiveCh_pilot.Value;
            m_SlotScalarAll2[8] = (m_sresSlotNumActiveCh_MAC.Value < 0) ? Double.NaN : m_sresSlotNumActiveCh_MAC.Value;
            m_SlotScalarAll2[9] = (m_sresSlotNumActiveCh_data.Value < 0) ? Double.NaN : m_sresSlotNumActiveCh_data.Value;
            m_SlotScalarAll2[10] = (Double.IsNegativeInfinity(m_sresSlotTimeOffset_all2.Value)) ? Double.NaN : m_sresSlotTimeOffset_all2.Value;
            m_SlotScalarAll2[11] = (Double.IsNegativeInfinity(m_sresSlotMaxMacInactivePower.Value)) ? Double.NaN : m_sresSlotMaxMacInactivePower.Value;
            m_SlotScalarAll2[12] = resMacMaxInac_index;
            m_SlotScalarAll2[13] = (Double.IsNegativeInfinity(m_sresSlotMaxDataActivePower.Value)) ? Double.NaN : m_sresSlotMaxDataActivePower.Value;
            m_SlotScalarAll2[14] = resMaxActiveData_index;
            m_SlotScalarAll2[15] = (Double.IsNegativeInfinity(m_sresSlotMinDataActivePower.Value)) ? Double.NaN : m_sresSlotMinDataActivePower.Value;
            m_SlotScalarAll2[16] = resMinActiveData_index;
            m_SlotScalarAll2[17] = (m_sresSlotPreambleLength.Value < 0) ? Double.NaN : m_sresSlotPreambleLength.Value;
            m_SlotScalarAll2[18] = (m_sresSlotPreambleIndex.Value < 0) ? Double.NaN : m_sresSlotPreambleIndex.Value;
            // This publishes the All-2 list through GetSAListValue, the same way as the other
            // lists.
            m_vresSlotScalar_all2.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_SlotScalarAll2);
        }
	}
}
