using System;
using BriroDor.Application.CDMA1XEVDO;
using BriroDor.Dsp;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public partial class ResultsGenerator
    {
        /// <summary>
        /// Gets the MAC's results at the end of the capture and saves them to the slot variables
        /// that Average reads. BebopTraces holds one entry per half slot. The chip traces cover
        /// every half slot of the capture; the other values cover the half slots that Avg Slots
        /// selects: their mean (slotAvg), their worst value (slotPeak) and, for the powers, their
        /// mean in V^2 (slotAcc), so that each channel's sum and its total-power sum share one
        /// scale.
        /// </summary>
        private void CalcCaptureTimeSummaryTrace(int averageCount)
        {
            int numHalfSlots = Math.Min(m_CapInterval.Value * 2, m_MacMeas.BebopTraces.Length);
            // Half slots are 0 and 1, full slot 2: half slot i is taken when i % 2 equals the
            // setting, or always for the full slot.
            int avgSlots = (int)(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots)m_AvgSlots.Value;
            int fullSlot = (int)RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.Fullslot;
            int numAveraged = 0;
            for (int i = 0; i < numHalfSlots; i++)
            {
                if (avgSlots == fullSlot || i % 2 == avgSlots) numAveraged++;
            }
            double weight = (numAveraged > 0) ? 1.0 / numAveraged : 0.0;
            bool isSubType01 = Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01 == (Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_PlSubType.Value;
            int maxCodeLevel = getMaxCodeLevel();
            int numMaxLevelCodes = 1 << maxCodeLevel;
            double numActiveChannelsSum = 0.0;

            // The subtype 0/1 pilot and RRI share one code in time, so they are read from the
            // despread symbol powers of the capture.
            CopyArraySegmentFloatResult(m_MacMeas.ChannelAnalysisDespreadSymbolPowerV, m_channelAnalysisDespreadSymbolPowerV);

            m_slotAvgRmsEvm = m_slotAvgPeakEvm = m_slotAvgRmsMagError = m_slotAvgRmsPhaseError = 0.0;
            m_slotAvgIqOffset = m_slotAvgFrequencyError = m_slotAvgRho = m_slotAvgPeakCde = 0.0;
            m_slotPeakRmsEvm = m_slotPeakPeakEvm = m_slotPeakRmsMagError = m_slotPeakRmsPhaseError = double.NegativeInfinity;
            m_slotPeakIqOffset = m_slotPeakPeakCde = double.NegativeInfinity;
            m_slotPeakFrequencyError = 0.0;
            m_slotPeakRho = double.PositiveInfinity;
            m_slotPeakPeakCdeCodeLevel = m_slotPeakPeakCdeCodeIndex = m_slotPeakPeakCdeCodeIq = 0;
            m_slotPeakNumActiveChannels = 0;
            double maxInactivePower = 0.0;
            m_slotPeakMaxInactiveChanCodeLevel = m_slotPeakMaxInactiveChanCodeIndex = m_slotPeakMaxInactiveChanCodeIq = 0;

            m_slotAccTotalPowerInVSqr = 0.0;
            m_slotAccPilotPowerInVSqr = m_slotAccTotalPowerInVSqrForPilot = 0.0;
            m_slotAccRRIPowerInVSqr = m_slotAccTotalPowerInVSqrForRRI = 0.0;
            m_slotAccRRIPilotPowerInVSqr = m_slotAccTotalPowerInVSqrForRRIPilot = 0.0;
            m_slotAccDRCPowerInVSqr = m_slotAccTotalPowerInVSqrForDRC = 0.0;
            m_slotAccACKPowerInVSqr = m_slotAccTotalPowerInVSqrForACK = 0.0;
            m_slotAccDSCPowerInVSqr = m_slotAccTotalPowerInVSqrForDSC = 0.0;
            m_slotAccDataPowerInVSqr = m_slotAccTotalPowerInVSqrForData = 0.0;
            m_slotAccAuxPilotPowerInVSqr = m_slotAccTotalPowerInVSqrForAuxPilot = 0.0;
            m_slotAccUnnormalizedPilotPowerInVSqr = m_slotAccUnnormalizedRRIPowerInVSqr = 0.0;
            m_DataChannelPowerCalcValid = false;

            // Resizing to zero first clears the chips of the previous capture.
            m_chipEvm.Resize(0);
            m_chipMagError.Resize(0);
            m_chipPhaseError.Resize(0);
            m_chipEvm.Resize(numHalfSlots * Constants.NumChipsOfHalfSlot);
            m_chipMagError.Resize(numHalfSlots * Constants.NumChipsOfHalfSlot);
            m_chipPhaseError.Resize(numHalfSlots * Constants.NumChipsOfHalfSlot);

            for (int i = 0; i < numHalfSlots; i++)
            {
                DemodBebopTrace trace = m_MacMeas.BebopTraces[i];
                int chipOffset = i * Constants.NumChipsOfHalfSlot;
                trace.GlobalEVMV.CopyTo(m_chipEvm, 0, chipOffset, Math.Min(trace.GlobalEVMV.Length, Constants.NumChipsOfHalfSlot));
                trace.GlobalMagnitudeErrorV.CopyTo(m_chipMagError, 0, chipOffset, Math.Min(trace.GlobalMagnitudeErrorV.Length, Constants.NumChipsOfHalfSlot));
                trace.GlobalPhaseErrorV.CopyTo(m_chipPhaseError, 0, chipOffset, Math.Min(trace.GlobalPhaseErrorV.Length, Constants.NumChipsOfHalfSlot));

                if (avgSlots != fullSlot && i % 2 != avgSlots)
                {
                    continue;
                }

                // Modulation quality: mean and worst value. Rho is worst at its smallest and the
                // frequency error at its largest magnitude.
                m_slotAvgRmsEvm += trace.GlobalRmsEVM * weight;
                m_slotPeakRmsEvm = Math.Max(m_slotPeakRmsEvm, trace.GlobalRmsEVM);
                m_slotAvgPeakEvm += trace.GlobalPeakEVM * weight;
                m_slotPeakPeakEvm = Math.Max(m_slotPeakPeakEvm, trace.GlobalPeakEVM);
                m_slotAvgRmsMagError += trace.GlobalRmsMagnitudeError * weight;
                m_slotPeakRmsMagError = Math.Max(m_slotPeakRmsMagError, trace.GlobalRmsMagnitudeError);
                m_slotAvgRmsPhaseError += trace.GlobalRmsPhaseError * weight;
                m_slotPeakRmsPhaseError = Math.Max(m_slotPeakRmsPhaseError, trace.GlobalRmsPhaseError);
                m_slotAvgIqOffset += trace.GlobalIQOffset * weight;
                m_slotPeakIqOffset = Math.Max(m_slotPeakIqOffset, trace.GlobalIQOffset);
                m_slotAvgFrequencyError += trace.GlobalRmsFrequencyError * weight;
                if (Math.Abs(trace.GlobalRmsFrequencyError) > Math.Abs(m_slotPeakFrequencyError))
                {
                    m_slotPeakFrequencyError = trace.GlobalRmsFrequencyError;
                }
                m_slotAvgRho += trace.GlobalRho * weight;
                m_slotPeakRho = Math.Min(m_slotPeakRho, trace.GlobalRho);
                numActiveChannelsSum += trace.NumActiveChannels * weight;
                m_slotPeakNumActiveChannels = Math.Max(m_slotPeakNumActiveChannels, trace.NumActiveChannels);

                // Peak code domain error in dB, with the code of the worst half slot.
                double peakCde = MathUtilities.LinearPowerToDb(trace.PeakCdeValue);
                m_slotAvgPeakCde += peakCde * weight;
                if (peakCde > m_slotPeakPeakCde)
                {
                    m_slotPeakPeakCde = peakCde;
                    m_slotPeakPeakCdeCodeLevel = trace.PeakCdeCodeLevel;
                    m_slotPeakPeakCdeCodeIndex = trace.PeakCdeCodeIndex;
                    m_slotPeakPeakCdeCodeIq = (int)trace.PeakCdeIQPart;
                }

                // The active channel list holds seven values per channel: code level, code index
                // and I/Q (BEBOP_I, BEBOP_Q or BEBOP_IQ) first; the modulation format list one
                // value per channel.
                float[] activeChannelListV = trace.ActiveChannelListV ?? new float[0];
                float[] modFormatListV = trace.ModFormatListV ?? new float[0];
                m_numActiveChannels = Math.Min(trace.NumActiveChannels, activeChannelListV.Length / 7);
                m_activeCodeLevel = new int[m_numActiveChannels];
                m_activeCodeIndex = new int[m_numActiveChannels];
                m_activeCodeIQ = new int[m_numActiveChannels];
                m_activeCodeModFormat = new int[m_numActiveChannels];
                for (int c = 0; c < m_numActiveChannels; c++)
                {
                    m_activeCodeLevel[c] = (int)activeChannelListV[c * 7];
                    m_activeCodeIndex[c] = (int)activeChannelListV[c * 7 + 1];
                    m_activeCodeIQ[c] = (int)activeChannelListV[c * 7 + 2];
                    m_activeCodeModFormat[c] = (c < modFormatListV.Length) ? (int)modFormatListV[c] : 0;
                }
                getDataST2ActiveStatus(out m_W4_2_I_active, out m_W4_2_Q_active, out m_W2_1_IQ_active, out m_pDataInfoStr);

                // Channel powers in V^2 from the half slot's code domain powers (relative to its
                // total power) and its total power.
                CopyArraySegmentFloatResult(trace.NormalizedCDPV, m_normalizedCDPV);
                double totalPower = getSlotTotalPwrInVSqr(i);
                m_slotAccTotalPowerInVSqr += totalPower * weight;
                double pilotPower, rriPower, dscPower, auxPilotPower;
                if (isSubType01)
                {
                    pilotPower = getSlotPilotChannelPowerST01InVSqr(i);
                    rriPower = getSlotRRIChannelPowerST01InVSqr(i);
                    dscPower = auxPilotPower = double.NegativeInfinity;
                    // The symbol sums (not means) that the RRI over pilot ratio of this subtype takes.
                    double unnormalizedPilotPower = getSlotUnnormalizedPilotChannelPowerST01InVSqr(i);
                    double unnormalizedRRIPower = getSlotUnnormalizedRRIChannelPowerST01InVSqr(i);
                    if (!double.IsNegativeInfinity(unnormalizedPilotPower)) m_slotAccUnnormalizedPilotPowerInVSqr += unnormalizedPilotPower * weight;
                    if (!double.IsNegativeInfinity(unnormalizedRRIPower)) m_slotAccUnnormalizedRRIPowerInVSqr += unnormalizedRRIPower * weight;
                }
                else
                {
                    pilotPower = getSlotCodePowerInVSqr(PILOT_CHANNEL_LEVEL, PILOT_CHANNEL_INDEX, PILOT_CHANNEL_AXIS, totalPower);
                    rriPower = getSlotCodePowerInVSqr(RRI_CHANNEL_LEVEL, RRI_CHANNEL_INDEX, RRI_CHANNEL_AXIS, totalPower);
                    dscPower = getSlotCodePowerInVSqr(ACK_DSC_CHANNEL_LEVEL, ACK_DSC_CHANNEL_INDEX, ACK_DSC_CHANNEL_AXIS, totalPower);
                    auxPilotPower = getSlotCodePowerInVSqr(AUX_PILOT_CHANNEL_LEVEL, AUX_PILOT_CHANNEL_INDEX, AUX_PILOT_CHANNEL_AXIS, totalPower);
                }
                // Data is the power of its active codes; a half slot without one adds no data.
                double dataPower = 0.0;
                if (m_W4_2_I_active) dataPower += getSlotCodePowerInVSqr(DATA_W4_2_CHANNEL_LEVEL, DATA_W4_2_CHANNEL_INDEX, BEBOP_I, totalPower);
                if (m_W4_2_Q_active) dataPower += getSlotCodePowerInVSqr(DATA_W4_2_CHANNEL_LEVEL, DATA_W4_2_CHANNEL_INDEX, BEBOP_Q, totalPower);
                if (m_W2_1_IQ_active) dataPower += getSlotCodePowerInVSqr(DATA_W2_1_CHANNEL_LEVEL, DATA_W2_1_CHANNEL_INDEX, DATA_W2_1_CHANNEL_AXIS, totalPower);
                if (m_W4_2_I_active || m_W4_2_Q_active || m_W2_1_IQ_active)
                {
                    m_DataChannelPowerCalcValid = true;
                }
                else
                {
                    dataPower = double.NegativeInfinity;
                }
                accumulateChannelPower(pilotPower, totalPower, weight, ref m_slotAccPilotPowerInVSqr, ref m_slotAccTotalPowerInVSqrForPilot);
                accumulateChannelPower(rriPower, totalPower, weight, ref m_slotAccRRIPowerInVSqr, ref m_slotAccTotalPowerInVSqrForRRI);
                accumulateChannelPower(getSlotCodePowerInVSqr(RRI_PILOT_CHANNEL_LEVEL, RRI_PILOT_CHANNEL_INDEX, RRI_PILOT_CHANNEL_AXIS, totalPower), totalPower, weight, ref m_slotAccRRIPilotPowerInVSqr, ref m_slotAccTotalPowerInVSqrForRRIPilot);
                accumulateChannelPower(getSlotCodePowerInVSqr(DRC_CHANNEL_LEVEL, DRC_CHANNEL_INDEX, DRC_CHANNEL_AXIS, totalPower), totalPower, weight, ref m_slotAccDRCPowerInVSqr, ref m_slotAccTotalPowerInVSqrForDRC);
                accumulateChannelPower(getSlotCodePowerInVSqr(ACK_CHANNEL_LEVEL, ACK_CHANNEL_INDEX, ACK_CHANNEL_AXIS, totalPower), totalPower, weight, ref m_slotAccACKPowerInVSqr, ref m_slotAccTotalPowerInVSqrForACK);
                accumulateChannelPower(dscPower, totalPower, weight, ref m_slotAccDSCPowerInVSqr, ref m_slotAccTotalPowerInVSqrForDSC);
                accumulateChannelPower(dataPower, totalPower, weight, ref m_slotAccDataPowerInVSqr, ref m_slotAccTotalPowerInVSqrForData);
                accumulateChannelPower(auxPilotPower, totalPower, weight, ref m_slotAccAuxPilotPowerInVSqr, ref m_slotAccTotalPowerInVSqrForAuxPilot);

                // Inactive codes are the codes of the highest code level, on each branch, that no
                // active channel takes: a channel of level L and index k takes the codes
                // k + j * 2^L of that level.
                m_activeStateData = new int[2 * numMaxLevelCodes];
                for (int c = 0; c < m_numActiveChannels; c++)
                {
                    for (int code = m_activeCodeIndex[c]; code >= 0 && code < numMaxLevelCodes; code += 1 << m_activeCodeLevel[c])
                    {
                        if (m_activeCodeIQ[c] != BEBOP_Q) m_activeStateData[code] = CODE_CHANNEL_ACTIVE;
                        if (m_activeCodeIQ[c] != BEBOP_I) m_activeStateData[numMaxLevelCodes + code] = CODE_CHANNEL_ACTIVE;
                    }
                }
                for (int iq = BEBOP_I; iq <= BEBOP_Q; iq++)
                {
                    for (int code = 0; code < numMaxLevelCodes; code++)
                    {
                        if (m_activeStateData[iq * numMaxLevelCodes + code] != CODE_CHANNEL_INACTIVE) continue;
                        double codePower = getSlotCodePowerInVSqr(maxCodeLevel, code, iq, 1.0);
                        if (codePower > maxInactivePower)
                        {
                            maxInactivePower = codePower;
                            m_slotPeakMaxInactiveChanCodeLevel = maxCodeLevel;
                            m_slotPeakMaxInactiveChanCodeIndex = code;
                            m_slotPeakMaxInactiveChanCodeIq = iq;
                        }
                    }
                }
            }

            m_slotAvgNumActiveChannels = (int)numActiveChannelsSum;
            m_slotPeakMaxInactiveChanPower = MathUtilities.LinearPowerToDb(maxInactivePower);

            m_vresEvmTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_chipEvm, m_chipEvm_Copy);
            m_vresMagErrTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_chipMagError, m_chipMagError_Copy);
            m_vresPhaseErrTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_chipPhaseError, m_chipPhaseError_Copy);

            // With the multi-channel estimator on, the time offset is kept over the captures of
            // the average (its mean, and its largest magnitude as the peak); with it off, each
            // capture gives its own.
            double timeOffset = CalcAdjustedTimeOffset(m_MacMeas.TimeOffset);
            if (m_MultiChannelEstimator.Value == OnOffValue.On && averageCount > 1)
            {
                m_slotAvgTimeOffset = Averaging.DoAverage(timeOffset, m_slotAvgTimeOffset, averageCount, Averaging.AverageType.Scalar);
                m_slotPeakTimeOffset = Averaging.DoAbsAverage(timeOffset, m_slotPeakTimeOffset, averageCount, Averaging.AverageType.AbsMax);
            }
            else
            {
                m_slotAvgTimeOffset = timeOffset;
                m_slotPeakTimeOffset = timeOffset;
            }
        }

        /// <summary>
        /// The power in V^2 of one code of the half slot in m_normalizedCDPV, given the half
        /// slot's total power: the vector holds the I branch and then the Q branch, each with the
        /// codes of every code level from the lowest to the highest (getLevelOffset). A code on
        /// both branches (BEBOP_IQ) has the power of the two. NegativeInfinity when the vector does
        /// not hold the code.
        /// </summary>
        private double getSlotCodePowerInVSqr(int level, int index, int axis, double totalPowerInVSqr)
        {
            int numCodesOneBranch = getLevelOffset(getMaxCodeLevel()) + (1 << getMaxCodeLevel());
            int codeIndex = getLevelOffset(level) + index;
            if (m_normalizedCDPV.Length < 2 * numCodesOneBranch)
            {
                return double.NegativeInfinity;
            }
            double power = 0.0;
            if (axis != BEBOP_Q) power += m_normalizedCDPV[codeIndex];
            if (axis != BEBOP_I) power += m_normalizedCDPV[numCodesOneBranch + codeIndex];
            return power * totalPowerInVSqr;
        }

        /// <summary>
        /// Adds one half slot's channel power and total power, weighted, to the channel's sums. A
        /// channel with no data in the half slot (NegativeInfinity) adds to neither.
        /// </summary>
        private static void accumulateChannelPower(double channelPowerInVSqr, double totalPowerInVSqr, double weight, ref double accChannelPowerInVSqr, ref double accTotalPowerInVSqr)
        {
            if (double.IsNegativeInfinity(channelPowerInVSqr))
            {
                return;
            }
            accChannelPowerInVSqr += channelPowerInVSqr * weight;
            accTotalPowerInVSqr += totalPowerInVSqr * weight;
        }
    }
}
