using Keysight.SA.Data;

namespace BriroDor.Measurements.RhoCdma1xev
{
	public partial class RhoCdma1xevResultsGenerator
	{
        #region For rms average
        /// <summary>
        /// Only reads the m_Tmp… averages and the …TraceForAverage… traces, so they must already
        /// hold the current averages when this runs. measSlotTypeIsActive chooses between
        /// publishing the data, preamble and overall results and overwriting all of them with
        /// no-result markers.
        /// </summary>
        private void InitScalerResultsRmsAverage(bool measSlotTypeIsActive)
        {
            // Shared out-values for every single-peak grab call below. Each call overwrites all
            // four, so each group must copy them into its results before the next call. By where
            // they are stored, the first ref int is the code index, the second the code level and
            // the third the axis.
            double tempVal = 0.0;
            int tempInt1 = 0;
            int tempInt2 = 0;
            int tempInt3 = 0;
            /////
            // Pilot
            /////
            m_sresAvgEvmRms_pilot.Value = m_TmpAvgEvmRmsPilot;
            m_sresAvgEvmPeak_pilot.Value = m_TmpAvgEvmPeakPilot;
            m_sresAvgMagError_pilot.Value = m_TmpAvgMagErrorPilot;
            m_sresAvgPhaseError_pilot.Value = m_TmpAvgPhaseErrorPilot;
            m_sresAvgIqOffset_pilot.Value = m_TmpAvgIqOffsetPilot;
            m_sresAvgFrequencyError_pilot.Value = m_TmpAvgFrequencyErrorPilot;
            m_avgRhoNumerator_Pilot = m_TmpAvgRhoNumeratorPilot;
            m_avgRhoDenominator_Pilot = m_TmpAvgRhoDenominatorPilot;
            // Rho is the ratio of the averaged numerator and denominator, which are also kept in
            // fields. With double division, a zero denominator yields infinity or NaN instead of
            // throwing.
            m_sresAvgRho_pilot.Value = m_avgRhoNumerator_Pilot / m_avgRhoDenominator_Pilot;
            // Kept in its own field because MAC, data, preamble and both overall sets all report
            // this same pilot value as their time offset.
            m_avgTimeOffset_pilot = m_TmpAvgTimeOffsetPilot;
            m_sresAvgTimeOffset_pilot.Value = m_avgTimeOffset_pilot;
            // A NaN average leaves the previously published value untouched instead of writing
            // NaN. Unlike MAC and data, the pilot raises no timing or phase flag here.
            if (!double.IsNaN(m_TmpAvgMaxChTimingOffsetPilot)) m_sresAvgMaxChTimingOffset_pilot.Value = m_TmpAvgMaxChTimingOffsetPilot;
            if (!double.IsNaN(m_TmpAvgMaxChPhaseOffsetPilot)) m_sresAvgMaxChPhaseOffset_pilot.Value = m_TmpAvgMaxChPhaseOffsetPilot;
            // These two flags tell every grab call below whether to report peaks in dB and whether
            // relative or absolute. They are worked out once and shared by all groups.
            bool maxPeakInDb = true;
            bool maxPeakRelative = true;
            // The stored measurement type value is cast to the enum; only the four listed members
            // are matched explicitly.
            switch ((Enum_RhoCdma1xev_Meas_MeasType)(m_MeasType.Value))
            {
                case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                    maxPeakInDb = false;
                    maxPeakRelative = false;
                    break;
                case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                    maxPeakInDb = true;
                    maxPeakRelative = false;
                    break;
                case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                    maxPeakInDb = false;
                    maxPeakRelative = true;
                    break;
                // default falls through into RelativeLog, so any unlisted value is reported as
                // relative dB, the same as the flags' initial values.
                default:
                case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                    maxPeakInDb = true;
                    maxPeakRelative = true;
                    break;
            }
            // Update the pilot channel CDE
            m_avgPeakCdePilot_I.SetNewResult(m_CdeITraceForAveragePilot, null, 1.0, m_TmpAvgPkCdeDenominatorPilot);
            m_avgPeakCdePilot_Q.SetNewResult(m_CdeQTraceForAveragePilot, null, 1.0, m_TmpAvgPkCdeDenominatorPilot);
            GrabMaxInactivePowerFromCdpResultStats(m_avgPeakCdePilot_I, m_avgPeakCdePilot_Q, maxPeakRelative, maxPeakInDb,
                ref tempVal, ref tempInt1, ref tempInt2, ref tempInt3);
            // Note the cross-over: tempInt2 goes to the level and tempInt1 to the index. Every
            // group below uses this same mapping.
            m_sresAvgPkCDE_pilot.Value = tempVal;
            m_sresAvgPkCDECodeLevel_pilot.Value = tempInt2;
            m_sresAvgPkCDECodeIndex_pilot.Value = tempInt1;
            m_sresAvgPkCDECodeAxis_pilot.Value = tempInt3;
            // Set unconditionally, since the pilot group is published on every call.
            m_PilotAveragedAtLeastOneTime = true;
            /////
            // MAC
            /////
            m_sresAvgEvmRms_MAC.Value = m_TmpAvgEvmRmsMac;
            m_sresAvgEvmPeak_MAC.Value = m_TmpAvgEvmPeakMac;
            m_sresAvgMagError_MAC.Value = m_TmpAvgMagErrorMac;
            m_sresAvgPhaseError_MAC.Value = m_TmpAvgPhaseErrorMac;
            m_sresAvgIqOffset_MAC.Value = m_TmpAvgIqOffsetMac;
            m_sresAvgFrequencyError_MAC.Value = m_TmpAvgFrequencyErrorMac;
            m_avgRhoNumerator_MAC = m_TmpAvgRhoNumeratorMac;
            m_avgRhoDenominator_MAC = m_TmpAvgRhoDenominatorMac;
            m_sresAvgRho_MAC.Value = m_avgRhoNumerator_MAC / m_avgRhoDenominator_MAC;
            // MAC reuses the pilot time offset rather than an average of its own.
            m_sresAvgTimeOffset_MAC.Value = m_avgTimeOffset_pilot;
            // Here a non-NaN average also raises the MAC timing flag, so the flag stays false
            // until at least one numeric average has been published; the phase block below works
            // the same way.
            if (!double.IsNaN(m_TmpAvgMaxChTimingOffsetMac))
            {
                m_sresAvgMaxChTimingOffset_MAC.Value = m_TmpAvgMaxChTimingOffsetMac;
                m_TimingMacAveragedAtLeastOneTime = true;
            }
            if (!double.IsNaN(m_TmpAvgMaxChPhaseOffsetMac))
            {
                m_sresAvgMaxChPhaseOffset_MAC.Value = m_TmpAvgMaxChPhaseOffsetMac;
                m_PhaseMacAveragedAtLeastOneTime = true;
            }
            // Update the MAC CDE
            m_avgPeakCdeMac_I.SetNewResult(m_CdeITraceForAverageMac, null, 1.0, m_TmpAvgPkCdeDenominatorMac);
            m_avgPeakCdeMac_Q.SetNewResult(m_CdeQTraceForAverageMac, null, 1.0, m_TmpAvgPkCdeDenominatorMac);
            GrabMaxInactivePowerFromCdpResultStats(m_avgPeakCdeMac_I, m_avgPeakCdeMac_Q, maxPeakRelative, maxPeakInDb,
                ref tempVal, ref tempInt1, ref tempInt2, ref tempInt3);
            m_sresAvgPkCDE_MAC.Value = tempVal;
            m_sresAvgPkCDECodeLevel_MAC.Value = tempInt2;
            m_sresAvgPkCDECodeIndex_MAC.Value = tempInt1;
            m_sresAvgPkCDECodeAxis_MAC.Value = tempInt3;
            // Update the MAC CDP (use active and non active channel powers)
            m_avgPeakCdpMac_I.SetNewResult(m_CdpITraceForAverageMac, m_CdpIActiveTraceForAverageMac, 1.0, m_TmpAvgMaxMacCdPowerDenominator);
            m_avgPeakCdpMac_Q.SetNewResult(m_CdpQTraceForAverageMac, m_CdpQActiveTraceForAverageMac, 1.0, m_TmpAvgMaxMacCdPowerDenominator);
            GrabMaxInactivePowerFromCdpResultStats(m_avgPeakCdpMac_I, m_avgPeakCdpMac_Q, maxPeakRelative, maxPeakInDb,
                ref tempVal, ref tempInt1, ref tempInt2, ref tempInt3);
            m_sresAvgMaxMacInactivePower.Value = tempVal;
            m_sresAvgMaxMacInactiveLevel.Value = tempInt2;
            m_sresAvgMaxMacInactiveIndex.Value = tempInt1;
            m_sresAvgMaxMacInactiveAxis.Value = tempInt3;
            // The flag is set only after all three MAC result groups have been written.
            m_MacAveragedAtLeastOneTime = true;
            /////
            // Data only
            /////
            if (measSlotTypeIsActive)
            {
                // Scales the data results by the share of 1600 not taken by the latest preamble
                // length. For example, a length of 64 gives (1600 - 64) / 1600 = 0.96, a length of
                // 0 gives 1.0, and a length of 1600 gives 0.
                double pcgFactor = (1600.0 - m_TmpLatestPreambleLen) / 1600.0;
                m_sresAvgEvmRms_data.Value = m_TmpAvgEvmRmsData;
                m_sresAvgEvmPeak_data.Value = m_TmpAvgEvmPeakData;
                m_sresAvgMagError_data.Value = m_TmpAvgMagErrorData;
                m_sresAvgPhaseError_data.Value = m_TmpAvgPhaseErrorData;
                m_sresAvgIqOffset_data.Value = m_TmpAvgIqOffsetData;
                m_sresAvgFrequencyError_data.Value = m_TmpAvgFrequencyErrorData;
                // Numerator and denominator are scaled alike, so for any non-zero factor the rho
                // ratio is unchanged (0.96a / 0.96b = a / b); only the stored fields carry the
                // scaling. A factor of 0 makes the ratio 0/0, which is NaN.
                m_avgRhoNumerator_Data = m_TmpAvgRhoNumeratorData * pcgFactor;
                m_avgRhoDenominator_Data = m_TmpAvgRhoDenominatorData * pcgFactor;
                m_sresAvgRho_data.Value = m_avgRhoNumerator_Data / m_avgRhoDenominator_Data;
                // Data reuses the pilot time offset, as MAC does.
                m_sresAvgTimeOffset_data.Value = m_avgTimeOffset_pilot;
                if (!double.IsNaN(m_TmpAvgMaxChTimingOffsetData))
                {
                    m_sresAvgMaxChTimingOffset_data.Value = m_TmpAvgMaxChTimingOffsetData;
                    m_TimingDataAveragedAtLeastOneTime = true;
                }
                if (!double.IsNaN(m_TmpAvgMaxChPhaseOffsetData))
                {
                    m_sresAvgMaxChPhaseOffset_data.Value = m_TmpAvgMaxChPhaseOffsetData;
                    m_PhaseDataAveragedAtLeastOneTime = true;
                }
                // Update the data CDE
                m_avgPeakCdeData_I.SetNewResult(m_CdeITraceForAverageData, null, pcgFactor, m_TmpAvgPkCdeDenominatorData);
                m_avgPeakCdeData_Q.SetNewResult(m_CdeQTraceForAverageData, null, pcgFactor, m_TmpAvgPkCdeDenominatorData);
                GrabMaxInactivePowerFromCdpResultStats(m_avgPeakCdeData_I, m_avgPeakCdeData_Q, maxPeakRelative, maxPeakInDb,
                    ref tempVal, ref tempInt1, ref tempInt2, ref tempInt3);
                m_sresAvgPkCDE_data.Value = tempVal;
                m_sresAvgPkCDECodeLevel_data.Value = tempInt2;
                m_sresAvgPkCDECodeIndex_data.Value = tempInt1;
                m_sresAvgPkCDECodeAxis_data.Value = tempInt3;
                // Update the data CDP
                double tempMaxVal = 0.0;
                double tempMinVal = 0.0;
                int tempInt4 = 0;
                int tempInt5 = 0;
                int tempInt6 = 0;
                int tempInt7 = 0;
                int tempInt8 = 0;
                int tempInt9 = 0;
                // As with MAC CDP, both the full and the active-channel traces are passed, here
                // scaled by pcgFactor and divided by the data max CD power denominator.
                m_avgPeakCdpData_I.SetNewResult(m_CdpITraceForAverageData, m_CdpIActiveTraceForAverageData, pcgFactor, m_TmpAvgMaxDataCdPowerDenominator);
                m_avgPeakCdpData_Q.SetNewResult(m_CdpQTraceForAverageData, m_CdpQActiveTraceForAverageData, pcgFactor, m_TmpAvgMaxDataCdPowerDenominator);
                GrabMaxMinActiveCdpFromCdpResultStats(m_avgPeakCdpData_I, m_avgPeakCdpData_Q, maxPeakRelative, maxPeakInDb,
                    ref tempMaxVal, ref tempInt4, ref tempInt5, ref tempInt6, ref tempMinVal, ref tempInt7, ref tempInt8, ref tempInt9);
                m_sresAvgMaxDataActivePower.Value = tempMaxVal;
                m_sresAvgMaxDataActiveLevel.Value = tempInt5;
                m_sresAvgMaxDataActiveIndex.Value = tempInt4;
                m_sresAvgMaxDataActiveAxis.Value = tempInt6;
                m_sresAvgMinDataActivePower.Value = tempMinVal;
                m_sresAvgMinDataActiveLevel.Value = tempInt8;
                m_sresAvgMinDataActiveIndex.Value = tempInt7;
                m_sresAvgMinDataActiveAxis.Value = tempInt9;
                m_DataAveragedAtLeastOneTime = true;
                // The active-channel count and the two preamble values below are copied straight
                // from the MAC measurement object's latest results, not from the averaged fields.
                m_sresLatestNumActiveCh_data.Value = m_MacMeas.DataNumActiveChSr;
                /////
                // Preamble
                /////
                // Note: these results are per-timeslot (not CCS or MAC) dimensioned
                // so don't really belong in either the pilot or MAC area
                m_sresLatestPreambleLen.Value = m_MacMeas.PreambleLengthSr;
                m_sresLatestPreambleMacIndex.Value = m_MacMeas.PreambleIndexSr;
                // If we measure preamble make sure the number of averages are OK and produce results
                if ((bool)m_MacMeas.Variables["PreambleMeasured"].Value)
                {
                    // When averaging is on and the preamble count is still below the configured
                    // average number, the count is set back to 1. Otherwise it is left as it is.
                    if (m_averageState.Value && m_avgNumForPreamble < m_averageNumber.Value) m_avgNumForPreamble = 1;
                    // Preamble CDE is scaled by the preamble length over 1024. For example, a
                    // length of 64 gives 0.0625 and a length of 1024 gives 1.0.
                    double preamblePcgFactor = m_TmpLatestPreambleLen / 1024.0;
                    m_sresAvgEvmRms_preamble.Value = m_TmpAvgEvmRmsPreamble;
                    m_sresAvgEvmPeak_preamble.Value = m_TmpAvgEvmPeakPreamble;
                    m_sresAvgMagError_preamble.Value = m_TmpAvgMagErrorPreamble;
                    m_sresAvgPhaseError_preamble.Value = m_TmpAvgPhaseErrorPreamble;
                    m_sresAvgIqOffset_preamble.Value = m_TmpAvgIqOffsetPreamble;
                    m_sresAvgFrequencyError_preamble.Value = m_TmpAvgFrequencyErrorPreamble;
                    // Unlike the data group, the preamble rho terms are stored without scaling.
                    m_avgRhoNumerator_Preamble = m_TmpAvgRhoNumeratorPreamble;
                    m_avgRhoDenominator_Preamble = m_TmpAvgRhoDenominatorPreamble;
                    m_sresAvgRho_preamble.Value = m_avgRhoNumerator_Preamble / m_avgRhoDenominator_Preamble;
                    m_sresAvgTimeOffset_preamble.Value = m_avgTimeOffset_pilot;
                    // The preamble raises no timing or phase flags. A NaN average just keeps the
                    // earlier published value.
                    if (!double.IsNaN(m_TmpAvgMaxChTimingOffsetPreamble))
                    {
                        m_sresAvgMaxChTimingOffset_preamble.Value = m_TmpAvgMaxChTimingOffsetPreamble;
                    }
                    if (!double.IsNaN(m_TmpAvgMaxChPhaseOffsetPreamble))
                    {
                        m_sresAvgMaxChPhaseOffset_preamble.Value = m_TmpAvgMaxChPhaseOffsetPreamble;
                    }
                    // Update the preamble CDE
                    m_avgPeakCdePreamble_I.SetNewResult(m_CdeITraceForAveragePreamble, null, preamblePcgFactor, m_tmpAvgPkCDEDenominator_preamble);
                    m_avgPeakCdePreamble_Q.SetNewResult(m_CdeQTraceForAveragePreamble, null, preamblePcgFactor, m_tmpAvgPkCDEDenominator_preamble);
                    GrabMaxInactivePowerFromCdpResultStats(m_avgPeakCdePreamble_I, m_avgPeakCdePreamble_Q, maxPeakRelative, maxPeakInDb,
                        ref tempVal, ref tempInt1, ref tempInt2, ref tempInt3);
                    m_sresAvgPkCDE_preamble.Value = tempVal;
                    m_sresAvgPkCDECodeLevel_preamble.Value = tempInt2;
                    m_sresAvgPkCDECodeIndex_preamble.Value = tempInt1;
                    m_sresAvgPkCDECodeAxis_preamble.Value = tempInt3;
                    m_PreambleAveragedAtLeastOneTime = true;
                }
                else
                {
                    // The preamble was not measured, so every preamble double is set to negative
                    // infinity and each integer code result to int.MinValue as a no-result marker.
                    // m_PreambleAveragedAtLeastOneTime is left unchanged.
                    m_sresAvgEvmRms_preamble.Value = double.NegativeInfinity;
                    m_sresAvgEvmPeak_preamble.Value = double.NegativeInfinity;
                    m_sresAvgMagError_preamble.Value = double.NegativeInfinity;
                    m_sresAvgPhaseError_preamble.Value = double.NegativeInfinity;
                    m_sresAvgIqOffset_preamble.Value = double.NegativeInfinity;
                    m_sresAvgFrequencyError_preamble.Value = double.NegativeInfinity;
                    m_sresAvgRho_preamble.Value = double.NegativeInfinity;
                    m_sresAvgTimeOffset_preamble.Value = double.NegativeInfinity;
                    m_sresAvgMaxChTimingOffset_preamble.Value = double.NegativeInfinity;
                    m_sresAvgMaxChPhaseOffset_preamble.Value = double.NegativeInfinity;
                    m_sresAvgPkCDE_preamble.Value = double.NegativeInfinity;
                    m_sresAvgPkCDECodeIndex_preamble.Value = int.MinValue;
                    m_sresAvgPkCDECodeLevel_preamble.Value = int.MinValue;
                    m_sresAvgPkCDECodeAxis_preamble.Value = int.MinValue;
                }
                /////
                // Overall
                /////
                if (m_RhoOverallState.Value == OnOffValue.On)
                {
                    m_sresAvgEvmRms_all1.Value = m_TmpAvgEvmRmsAll1;
                    m_sresAvgEvmPeak_all1.Value = m_TmpAvgEvmPeakAll1;
                    m_sresAvgMagError_all1.Value = m_TmpAvgMagErrorAll1;
                    m_sresAvgPhaseError_all1.Value = m_TmpAvgPhaseErrorAll1;
                    m_sresAvgIqOffset_all1.Value = m_TmpAvgIqOffsetAll1;
                    m_sresAvgFrequencyError_all1.Value = m_TmpAvgFrequencyErrorAll1;
                    m_avgRhoNumerator_Overall1 = m_TmpAvgRhoNumeratorAll1;
                    m_avgRhoDenominator_Overall1 = m_TmpAvgRhoDenominatorAll1;
                    m_sresAvgRho_all1.Value = m_avgRhoNumerator_Overall1 / m_avgRhoDenominator_Overall1;
                    m_sresAvgTimeOffset_all1.Value = m_avgTimeOffset_pilot;
                    m_sresAvgEvmRms_all2.Value = m_TmpAvgEvmRmsAll2;
                    m_sresAvgEvmPeak_all2.Value = m_TmpAvgEvmPeakAll2;
                    m_sresAvgMagError_all2.Value = m_TmpAvgMagErrorAll2;
                    m_sresAvgPhaseError_all2.Value = m_TmpAvgPhaseErrorAll2;
                    m_sresAvgIqOffset_all2.Value = m_TmpAvgIqOffsetAll2;
                    m_sresAvgFrequencyError_all2.Value = m_TmpAvgFrequencyErrorAll2;
                    m_avgRhoNumerator_Overall2 = m_TmpAvgRhoNumeratorAll2;
                    m_avgRhoDenominator_Overall2 = m_TmpAvgRhoDenominatorAll2;
                    m_sresAvgRho_all2.Value = m_avgRhoNumerator_Overall2 / m_avgRhoDenominator_Overall2;
                    m_sresAvgTimeOffset_all2.Value = m_avgTimeOffset_pilot;
                    m_OverallAveragedAtLeastOneTime = true;
                }
                else
                {
                    // With the overall state Off, both sets get the no-result markers and the
                    // overall flag is left as it was.
                    m_sresAvgEvmRms_all1.Value = double.NegativeInfinity;
                    m_sresAvgEvmPeak_all1.Value = double.NegativeInfinity;
                    m_sresAvgMagError_all1.Value = double.NegativeInfinity;
                    m_sresAvgPhaseError_all1.Value = double.NegativeInfinity;
                    m_sresAvgIqOffset_all1.Value = double.NegativeInfinity;
                    m_sresAvgFrequencyError_all1.Value = double.NegativeInfinity;
                    m_sresAvgRho_all1.Value = double.NegativeInfinity;
                    m_sresAvgTimeOffset_all1.Value = double.NegativeInfinity;
                    m_sresAvgEvmRms_all2.Value = double.NegativeInfinity;
                    m_sresAvgEvmPeak_all2.Value = double.NegativeInfinity;
                    m_sresAvgMagError_all2.Value = double.NegativeInfinity;
                    m_sresAvgPhaseError_all2.Value = double.NegativeInfinity;
                    m_sresAvgIqOffset_all2.Value = double.NegativeInfinity;
                    m_sresAvgFrequencyError_all2.Value = double.NegativeInfinity;
                    m_sresAvgRho_all2.Value = double.NegativeInfinity;
                    m_sresAvgTimeOffset_all2.Value = double.NegativeInfinity;
                }
            }
            else
            {
                // Data
                m_sresAvgEvmRms_data.Value = double.NegativeInfinity;
                m_sresAvgEvmPeak_data.Value = double.NegativeInfinity;
                m_sresAvgMagError_data.Value = double.NegativeInfinity;
                m_sresAvgPhaseError_data.Value = double.NegativeInfinity;
                m_sresAvgIqOffset_data.Value = double.NegativeInfinity;
                m_sresAvgFrequencyError_data.Value = double.NegativeInfinity;
                m_sresAvgRho_data.Value = double.NegativeInfinity;
                m_sresAvgTimeOffset_data.Value = double.NegativeInfinity;
                m_sresAvgMaxChTimingOffset_data.Value = double.NegativeInfinity;
                m_sresAvgMaxChPhaseOffset_data.Value = double.NegativeInfinity;
                m_sresAvgPkCDE_data.Value = double.NegativeInfinity;
                m_sresAvgPkCDECodeIndex_data.Value = int.MinValue;
                m_sresAvgPkCDECodeLevel_data.Value = int.MinValue;
                m_sresAvgPkCDECodeAxis_data.Value = int.MinValue;
                // The data max and min active CDP results take the markers too, covering the same
                // power, level, index and axis set that the max/min helper fills in the active
                // branch.
                m_sresAvgMaxDataActivePower.Value = double.NegativeInfinity;
                m_sresAvgMaxDataActiveLevel.Value = int.MinValue;
                m_sresAvgMaxDataActiveIndex.Value = int.MinValue;
                m_sresAvgMaxDataActiveAxis.Value = int.MinValue;
                m_sresAvgMinDataActivePower.Value = double.NegativeInfinity;
                m_sresAvgMinDataActiveLevel.Value = int.MinValue;
                m_sresAvgMinDataActiveIndex.Value = int.MinValue;
                m_sresAvgMinDataActiveAxis.Value = int.MinValue;
                // Preamble
                m_sresAvgEvmRms_preamble.Value = double.NegativeInfinity;
                m_sresAvgEvmPeak_preamble.Value = double.NegativeInfinity;
                m_sresAvgMagError_preamble.Value = double.NegativeInfinity;
                m_sresAvgPhaseError_preamble.Value = double.NegativeInfinity;
                m_sresAvgIqOffset_preamble.Value = double.NegativeInfinity;
                m_sresAvgFrequencyError_preamble.Value = double.NegativeInfinity;
                m_sresAvgRho_preamble.Value = double.NegativeInfinity;
                m_sresAvgTimeOffset_preamble.Value = double.NegativeInfinity;
                m_sresAvgMaxChTimingOffset_preamble.Value = double.NegativeInfinity;
                m_sresAvgMaxChPhaseOffset_preamble.Value = double.NegativeInfinity;
                m_sresAvgPkCDE_preamble.Value = double.NegativeInfinity;
                m_sresAvgPkCDECodeIndex_preamble.Value = int.MinValue;
                m_sresAvgPkCDECodeLevel_preamble.Value = int.MinValue;
                m_sresAvgPkCDECodeAxis_preamble.Value = int.MinValue;
                // Overall
                m_sresAvgEvmRms_all1.Value = double.NegativeInfinity;
                m_sresAvgEvmPeak_all1.Value = double.NegativeInfinity;
                m_sresAvgMagError_all1.Value = double.NegativeInfinity;
                m_sresAvgPhaseError_all1.Value = double.NegativeInfinity;
                m_sresAvgIqOffset_all1.Value = double.NegativeInfinity;
                m_sresAvgFrequencyError_all1.Value = double.NegativeInfinity;
                m_sresAvgRho_all1.Value = double.NegativeInfinity;
                m_sresAvgTimeOffset_all1.Value = double.NegativeInfinity;
                m_sresAvgEvmRms_all2.Value = double.NegativeInfinity;
                m_sresAvgEvmPeak_all2.Value = double.NegativeInfinity;
                m_sresAvgMagError_all2.Value = double.NegativeInfinity;
                m_sresAvgPhaseError_all2.Value = double.NegativeInfinity;
                m_sresAvgIqOffset_all2.Value = double.NegativeInfinity;
                m_sresAvgFrequencyError_all2.Value = double.NegativeInfinity;
                m_sresAvgRho_all2.Value = double.NegativeInfinity;
                m_sresAvgTimeOffset_all2.Value = double.NegativeInfinity;
            }
        }
        #endregion
    }
}
