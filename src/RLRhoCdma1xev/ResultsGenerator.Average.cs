/*
 * Folds one shot's per-slot modulation and power results into running average and peak results
 * that live in fields of the partial ResultsGenerator class and carry over between calls. Average
 * takes one of two paths. With averaging on and the counter above 1, each average is combined with
 * its m_slot counterpart through Averaging.DoAverage, and peaks are kept with Maximum, Minimum or
 * AbsMax rules or explicit comparisons. Otherwise the results are simply overwritten with the
 * current slot values. Relative powers are held as separate numerator and denominator fields, and
 * dB forms are derived from the linear values last. The m_slot fields must already hold this
 * shot's data when the method runs, because both paths only read them.
 */
using Keysight.SA.Data;
using BriroDor.GpsaTypes;
using BriroDor.MAC;
using BriroDor.Physics;



namespace BriroDor.Measurements.RLRhoCdma1xev
{   
    public partial class ResultsGenerator
    {
        /// <summary>
        /// Takes no arguments and returns nothing. It reads the m_slot fields and the settings
        /// m_PlSubType, m_AvgSlots, m_averageState and m_averageCounter, and writes the m_avg,
        /// m_nume, m_deno and m_peak fields. The two branches mirror each other step for step: the
        /// averaging branch makes DoAverage calls where the other makes plain assignments. A
        /// formula changed in one branch and not the other therefore makes results differ between a
        /// single-shot call and later averaged calls.
        /// </summary>
        private void Average()
        {
            // Any non-zero m_PlSubType value counts as pilot data. The flag picks which
            // RRI-over-pilot formula is used and which channel serves as the dB reference for the
            // peak relative powers further down.
            bool isPilotData = ((int)(m_PlSubType as IDataObject).Value != 0);

            // Both conditions must hold: averaging switched on and a counter above 1. With
            // averaging on but the counter at 0 or 1, control falls to the else branch. That
            // branch overwrites the running fields with slot values, so later DoAverage calls read
            // those values back as their previous result.
            if ((m_averageState as IParameter<bool>).Value &&
                (m_averageCounter as IParameter<int>).Value > 1)
            {
                // Average Mode i.e. after some shots, this method is called the first time after a restart
                int averageCount = (m_averageCounter as IParameter<int>).Value;

                // Each scalar modulation result is combined with its own previous value in the
                // same field. averageCount, read once above, is passed unchanged to every
                // DoAverage call in this branch.
                m_avgRmsEvm = Averaging.DoAverage(m_slotAvgRmsEvm, m_avgRmsEvm, averageCount,
                    Averaging.AverageType.Scalar);
                m_avgPeakEvm = Averaging.DoAverage(m_slotAvgPeakEvm, m_avgPeakEvm, averageCount,
                    Averaging.AverageType.Scalar);
                m_avgRmsMagError = Averaging.DoAverage(m_slotAvgRmsMagError, m_avgRmsMagError, averageCount,
                    Averaging.AverageType.Scalar);
                m_avgRmsPhaseError = Averaging.DoAverage(m_slotAvgRmsPhaseError, m_avgRmsPhaseError,
                    averageCount, Averaging.AverageType.Scalar);
                m_avgIqOffset = Averaging.DoAverage(m_slotAvgIqOffset, m_avgIqOffset, averageCount,
                    Averaging.AverageType.Scalar);
                m_avgFrequencyError = Averaging.DoAverage(m_slotAvgFrequencyError, m_avgFrequencyError,
                    averageCount, Averaging.AverageType.Scalar);
                m_avgRho = Averaging.DoAverage(m_slotAvgRho, m_avgRho, averageCount, Averaging.AverageType.Scalar);
                m_avgPeakCde = Averaging.DoAverage(m_slotAvgPeakCde, m_avgPeakCde, averageCount,
                    Averaging.AverageType.Scalar);
                // The channel count is held as int, so it is widened to double for DoAverage and
                // the result is cast back. The cast truncates the fraction toward zero: an
                // averaged 3.6 active channels is stored as 3.
                m_avgNumActiveChannels = (int)Averaging.DoAverage(
                    (double)m_slotAvgNumActiveChannels, (double)m_avgNumActiveChannels,
                    averageCount, Averaging.AverageType.Scalar);
                m_avgTimeOffset = Averaging.DoAverage(m_slotAvgTimeOffset, m_avgTimeOffset, averageCount,
                    Averaging.AverageType.Scalar);

                /////
                // Power
                //
                // --- Total Power ---
                m_avgTotalAbsPowerInVSqr = Averaging.DoAverage(m_slotAccTotalPowerInVSqr,
                    m_avgTotalAbsPowerInVSqr, averageCount, Averaging.AverageType.Scalar);
                // --- Pilot Power ---
                m_avgPilotAbsPowerInVSqr = Averaging.DoAverage(m_slotAccPilotPowerInVSqr,
                    m_avgPilotAbsPowerInVSqr, averageCount, Averaging.AverageType.Scalar);
                // --- RRI power ---
                m_avgRRIAbsPowerInVSqr = Averaging.DoAverage(m_slotAccRRIPowerInVSqr,
                    m_avgRRIAbsPowerInVSqr, averageCount, Averaging.AverageType.Scalar);

                // RRI over pilot (ratio of 'total' powers) layer type specific
                int factorInRatio = 0;
                // RRI over pilot has two formulas. Without pilot data it uses the unnormalized
                // accumulated powers and scales the RRI part by factorInRatio. With pilot data it
                // uses the normalized RRI and pilot accumulators with no factor.
                if (!isPilotData)
                {
                    // factorInRatio depends only on the m_AvgSlots setting. SecondHalfSlot, and
                    // any value outside the three named cases, leaves it at 0, which zeroes the
                    // numerator and so the whole RRI-over-pilot ratio.
                    switch ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots)(m_AvgSlots as IDataObject).Value)
                    {
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FirstHalfSlot:
                            factorInRatio = 3;
                            break;
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.SecondHalfSlot:
                            factorInRatio = 0;
                            break;
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.Fullslot:
                            factorInRatio = 7;
                            break;
                        default:
                            break;
                    }
                    // Numerator and denominator are averaged separately and divided afterwards, so
                    // the averaged ratio is a ratio of averaged powers, not an average of per-slot
                    // ratios. For example, with Fullslot, an unnormalized RRI power of 0.02 enters
                    // the numerator as 0.14, and with a pilot power of 0.1 the per-slot ratio is
                    // 1.4.
                    m_numeRRIPilotRatioLinear = Averaging.DoAverage(
                        m_slotAccUnnormalizedRRIPowerInVSqr * factorInRatio,
                        m_numeRRIPilotRatioLinear, averageCount, Averaging.AverageType.Scalar);
                    m_denoRRIPilotRatioLinear = Averaging.DoAverage(m_slotAccUnnormalizedPilotPowerInVSqr,
                        m_denoRRIPilotRatioLinear, averageCount, Averaging.AverageType.Scalar);
                    // The peak instead tracks the per-slot ratio itself under the Maximum rule. It
                    // must apply the same factorInRatio as the numerator, or the peak and the
                    // average would be on different scales.
                    m_peakRRIPilotRatioLinear = Averaging.DoAverage(m_slotAccUnnormalizedRRIPowerInVSqr
                        * factorInRatio / m_slotAccUnnormalizedPilotPowerInVSqr,
                        m_peakRRIPilotRatioLinear, averageCount, Averaging.AverageType.Maximum);
                }
                else
                {
                    // With pilot data the normalized accumulators are used as they are, and the
                    // peak again takes the per-slot ratio under the Maximum rule.
                    m_numeRRIPilotRatioLinear = Averaging.DoAverage(
                        m_slotAccRRIPowerInVSqr,
                        m_numeRRIPilotRatioLinear, averageCount, Averaging.AverageType.Scalar);
                    m_denoRRIPilotRatioLinear = Averaging.DoAverage(m_slotAccPilotPowerInVSqr,
                        m_denoRRIPilotRatioLinear, averageCount, Averaging.AverageType.Scalar);
                    m_peakRRIPilotRatioLinear = Averaging.DoAverage(m_slotAccRRIPowerInVSqr
                        / m_slotAccPilotPowerInVSqr,
                        m_peakRRIPilotRatioLinear, averageCount, Averaging.AverageType.Maximum);
                }
                // Recomputed on every call from the running numerator and denominator, so
                // m_avgRRIPilotRatioLinear is never averaged by itself. Whichever if/else arm ran
                // above must have updated both parts before this division.
                m_avgRRIPilotRatioLinear = m_numeRRIPilotRatioLinear / m_denoRRIPilotRatioLinear;


                // Pilot (ratio of 'total' powers)
                m_numePilotRelPowerLinear = Averaging.DoAverage(m_slotAccPilotPowerInVSqr,
                    m_numePilotRelPowerLinear, averageCount, Averaging.AverageType.Scalar);
                // Each relative power has its own total-power accumulator as denominator, such as
                // m_slotAccTotalPowerInVSqrForPilot here, rather than the shared
                // m_slotAccTotalPowerInVSqr used for absolute total power.
                m_denoPilotRelPowerLinear = Averaging.DoAverage(m_slotAccTotalPowerInVSqrForPilot,
                    m_denoPilotRelPowerLinear, averageCount, Averaging.AverageType.Scalar);
                // The same three steps repeat for RRI, DRC, ACK, DSC, Data, Aux Pilot and RRI
                // Pilot: average the numerator, average the denominator, then divide the two
                // running values.
                m_avgPilotRelPowerLinear = m_numePilotRelPowerLinear / m_denoPilotRelPowerLinear;
                // RRI (ratio of 'total' powers)
                m_numeRRIRelPowerLinear = Averaging.DoAverage(
                    m_slotAccRRIPowerInVSqr,
                    m_numeRRIRelPowerLinear, averageCount, Averaging.AverageType.Scalar);
                m_denoRRIRelPowerLinear = Averaging.DoAverage(m_slotAccTotalPowerInVSqrForRRI,
                    m_denoRRIRelPowerLinear, averageCount, Averaging.AverageType.Scalar);
                m_avgRRIRelPowerLinear = m_numeRRIRelPowerLinear / m_denoRRIRelPowerLinear;
                // DRC (ratio of 'total' powers)
                m_numeDRCRelPowerLinear = Averaging.DoAverage(m_slotAccDRCPowerInVSqr,
                    m_numeDRCRelPowerLinear, averageCount, Averaging.AverageType.Scalar);
                m_denoDRCRelPowerLinear = Averaging.DoAverage(m_slotAccTotalPowerInVSqrForDRC,
                    m_denoDRCRelPowerLinear, averageCount, Averaging.AverageType.Scalar);
                m_avgDRCRelPowerLinear = m_numeDRCRelPowerLinear / m_denoDRCRelPowerLinear;
                // ACK (ratio of 'total' powers)
                int factor = 0;
                // The ACK numerator is scaled by factor according to m_AvgSlots. With
                // SecondHalfSlot or an unrecognized setting, the ACK relative power is zero in
                // linear terms. factor stays in scope for the rest of this branch, because the
                // peak ACK ratio and peakACKPowerLog below reuse it.
                switch ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots)(m_AvgSlots as IDataObject).Value)
                {
                    case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FirstHalfSlot:
                        factor = 1;
                        break;
                    case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.SecondHalfSlot:
                        factor = 0;
                        break;
                    case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.Fullslot:
                        factor = 2;
                        break;
                    default:
                        break;
                }
                // With Fullslot, an accumulated ACK power of 0.05 enters the numerator as 0.1. The
                // denominator m_slotAccTotalPowerInVSqrForACK is not scaled.
                m_numeACKRelPowerLinear = Averaging.DoAverage(m_slotAccACKPowerInVSqr
                    * factor, m_numeACKRelPowerLinear,
                    averageCount, Averaging.AverageType.Scalar);
                m_denoACKRelPowerLinear = Averaging.DoAverage(m_slotAccTotalPowerInVSqrForACK,
                    m_denoACKRelPowerLinear, averageCount, Averaging.AverageType.Scalar);
                m_avgACKRelPowerLinear = m_numeACKRelPowerLinear / m_denoACKRelPowerLinear;
                // DSC (ratio of 'total' powers)
                int dscFactor = 0;
                // DSC uses the opposite half-slot weighting to ACK: FirstHalfSlot drops it and
                // SecondHalfSlot keeps it once, while Fullslot doubles both. dscFactor is likewise
                // reused by the peak DSC calculations below.
                switch ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots)(m_AvgSlots as IDataObject).Value)
                {
                    case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FirstHalfSlot:
                        dscFactor = 0;
                        break;
                    case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.SecondHalfSlot:
                        dscFactor = 1;
                        break;
                    case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.Fullslot:
                        dscFactor = 2;
                        break;
                    default:
                        break;
                }
                // As with ACK, only the numerator is scaled, so an unrecognized m_AvgSlots value
                // zeroes the DSC ratio.
                m_numeDSCRelPowerLinear = Averaging.DoAverage(m_slotAccDSCPowerInVSqr
                    * dscFactor, m_numeDSCRelPowerLinear,
                    averageCount, Averaging.AverageType.Scalar);
                m_denoDSCRelPowerLinear = Averaging.DoAverage(m_slotAccTotalPowerInVSqrForDSC,
                    m_denoDSCRelPowerLinear, averageCount, Averaging.AverageType.Scalar);
                m_avgDSCRelPowerLinear = m_numeDSCRelPowerLinear / m_denoDSCRelPowerLinear;
                // Data (ratio of 'total' powers)
                m_numeDataRelPowerLinear = Averaging.DoAverage(m_slotAccDataPowerInVSqr,
                    m_numeDataRelPowerLinear, averageCount, Averaging.AverageType.Scalar);
                m_denoDataRelPowerLinear = Averaging.DoAverage(m_slotAccTotalPowerInVSqrForData,
                    m_denoDataRelPowerLinear, averageCount, Averaging.AverageType.Scalar);
                m_avgDataRelPowerLinear = m_numeDataRelPowerLinear / m_denoDataRelPowerLinear;
                // Aux Pilot
                m_numeAuxPilotRelPowerLinear = Averaging.DoAverage(m_slotAccAuxPilotPowerInVSqr,
                    m_numeAuxPilotRelPowerLinear, averageCount, Averaging.AverageType.Scalar);
                m_denoAuxPilotRelPowerLinear = Averaging.DoAverage(m_slotAccTotalPowerInVSqrForAuxPilot,
                    m_denoAuxPilotRelPowerLinear, averageCount, Averaging.AverageType.Scalar);
                m_avgAuxPilotRelPowerLinear = m_numeAuxPilotRelPowerLinear / m_denoAuxPilotRelPowerLinear;

                // RRI Pilot
                m_numeRRIPilotRelPowerLinear = Averaging.DoAverage(m_slotAccRRIPilotPowerInVSqr,
                    m_numeRRIPilotRelPowerLinear, averageCount, Averaging.AverageType.Scalar);
                m_denoRRIPilotRelPowerLinear = Averaging.DoAverage(m_slotAccTotalPowerInVSqrForRRIPilot,
                    m_denoRRIPilotRelPowerLinear, averageCount, Averaging.AverageType.Scalar);
                // The per-slot form of this RRI Pilot ratio also serves as the dB reference for
                // peak relative powers when the data is not pilot data.
                m_avgRRIPilotRelPowerLinear = m_numeRRIPilotRelPowerLinear / m_denoRRIPilotRelPowerLinear;

                // In part calculated from other averages
                m_avgTotalAbsPowerInDBm = Utilities.TranslateVoltSqrToDb(m_avgTotalAbsPowerInVSqr, false);
                // These relative ratios use the one-argument conversion, unlike the absolute total
                // power just above, which passes false. Each dB value is derived from an already
                // averaged linear ratio rather than averaged in dB, so it depends on all the
                // numerator and denominator updates before it.
                m_avgPilotRelPowerLog = Utilities.TranslateVoltSqrToDb(m_avgPilotRelPowerLinear);
                m_avgRRIPilotRatioLog = Utilities.TranslateVoltSqrToDb(m_avgRRIPilotRatioLinear);
                m_avgRRIRelPowerLog = Utilities.TranslateVoltSqrToDb(m_avgRRIRelPowerLinear);
                m_avgDRCRelPowerLog = Utilities.TranslateVoltSqrToDb(m_avgDRCRelPowerLinear);
                m_avgACKRelPowerLog = Utilities.TranslateVoltSqrToDb(m_avgACKRelPowerLinear);
                m_avgDSCRelPowerLog = Utilities.TranslateVoltSqrToDb(m_avgDSCRelPowerLinear);
                m_avgDataRelPowerLog = Utilities.TranslateVoltSqrToDb(m_avgDataRelPowerLinear);
                m_avgAuxPilotRelPowerLog = Utilities.TranslateVoltSqrToDb(m_avgAuxPilotRelPowerLinear);
                m_avgRRIPilotRelPowerLog = Utilities.TranslateVoltSqrToDb(m_avgRRIPilotRelPowerLinear);


                /////
                // Peak
                //
                m_peakRmsEvm = Averaging.DoAverage(m_slotPeakRmsEvm, m_peakRmsEvm, averageCount,
                    Averaging.AverageType.Maximum);
                // Peak results hold the extreme value seen while averaging. EVM, magnitude error,
                // phase error and IQ offset keep the largest value under the Maximum rule.
                m_peakPeakEvm = Averaging.DoAverage(m_slotPeakPeakEvm, m_peakPeakEvm, averageCount,
                    Averaging.AverageType.Maximum);
                m_peakRmsMagError = Averaging.DoAverage(m_slotPeakRmsMagError, m_peakRmsMagError, averageCount,
                    Averaging.AverageType.Maximum);
                m_peakRmsPhaseError = Averaging.DoAverage(m_slotPeakRmsPhaseError, m_peakRmsPhaseError,
                    averageCount, Averaging.AverageType.Maximum);
                m_peakIqOffset = Averaging.DoAverage(m_slotPeakIqOffset, m_peakIqOffset, averageCount,
                    Averaging.AverageType.Maximum);
                // Frequency error uses AbsMax rather than Maximum, as does time offset further
                // down.
                m_peakFrequencyError = Averaging.DoAverage(m_slotPeakFrequencyError, m_peakFrequencyError,
                    averageCount, Averaging.AverageType.AbsMax);
                // Rho is the one peak kept with the Minimum rule, so its peak is the lowest value
                // seen.
                m_peakRho = Averaging.DoAverage(m_slotPeakRho, m_peakRho, averageCount, Averaging.AverageType.Minimum);
                // Peak CDE is compared by hand rather than through DoAverage, so that the code
                // level, index and IQ fields are replaced only together with the value they
                // describe. The strict less-than keeps the stored code when a new slot only ties
                // the current peak.
                if (m_peakPeakCde < m_slotPeakPeakCde)
                {
                    // Remember meta data of worst code (i.e. peak)
                    m_peakPeakCde = m_slotPeakPeakCde;
                    m_peakPeakCdeCodeLevel = m_slotPeakPeakCdeCodeLevel;
                    m_peakPeakCdeCodeIndex = m_slotPeakPeakCdeCodeIndex;
                    m_peakPeakCdeCodeIq = m_slotPeakPeakCdeCodeIq;
                }
                // Uses the same int-to-double cast round trip as the averaged channel count, here
                // under the Maximum rule.
                m_peakNumActiveChannels = (int)Averaging.DoAverage(
                    (double)m_slotPeakNumActiveChannels, (double)m_peakNumActiveChannels, averageCount,
                    Averaging.AverageType.Maximum);
                m_peakTimeOffset = Averaging.DoAverage(m_slotPeakTimeOffset, m_peakTimeOffset, averageCount,
                    Averaging.AverageType.AbsMax);
                // Same paired update as for peak CDE: the inactive-channel power and its code
                // level, index and IQ change together, and a tie leaves the stored code unchanged.
                if (m_peakMaxInactiveChanPower < m_slotPeakMaxInactiveChanPower)
                {
                    // Remember meta data of worst code i.e. peak
                    m_peakMaxInactiveChanPower = m_slotPeakMaxInactiveChanPower;
                    m_peakMaxInactiveChanCodeLevel = m_slotPeakMaxInactiveChanCodeLevel;
                    m_peakMaxInactiveChanCodeIndex = m_slotPeakMaxInactiveChanCodeIndex;
                    m_peakMaxInactiveChanCodeIq = m_slotPeakMaxInactiveChanCodeIq;
                }

                /////
                // Power
                //
                // --- Total Power ---
                m_peakTotalAbsPowerInVSqr = Averaging.DoAverage(m_slotAccTotalPowerInVSqr,
                    m_peakTotalAbsPowerInVSqr, averageCount, Averaging.AverageType.Maximum);
                // Peak total power reads the same slot accumulator as the average total power but
                // keeps the maximum, and its dB form is recomputed at once from the updated linear
                // peak. The relative peaks that follow each take the slot's own ratio, with ACK
                // and DSC scaled by factor and dscFactor, and keep the largest.
                m_peakTotalAbsPowerInDBm = Utilities.TranslateVoltSqrToDb(m_peakTotalAbsPowerInVSqr, false);

                // --- Relative Powers ---
                // Pilot (ratio of 'total' powers)
                m_peakPilotRelPowerLinear = Averaging.DoAverage(
                    m_slotAccPilotPowerInVSqr / m_slotAccTotalPowerInVSqrForPilot, m_peakPilotRelPowerLinear,
                    averageCount, Averaging.AverageType.Maximum);
                // RRI (ratio of 'total' powers)
                m_peakRRIRelPowerLinear = Averaging.DoAverage(
                    m_slotAccRRIPowerInVSqr / m_slotAccTotalPowerInVSqrForRRI, m_peakRRIRelPowerLinear,
                    averageCount, Averaging.AverageType.Maximum);
                // DRC (ratio of 'total' powers)
                m_peakDRCRelPowerLinear = Averaging.DoAverage(m_slotAccDRCPowerInVSqr / m_slotAccTotalPowerInVSqrForDRC,
                    m_peakDRCRelPowerLinear, averageCount, Averaging.AverageType.Maximum);
                // ACK (ratio of 'total' powers)
                m_peakACKRelPowerLinear = Averaging.DoAverage(
                    m_slotAccACKPowerInVSqr
                        * factor / m_slotAccTotalPowerInVSqrForACK, m_peakACKRelPowerLinear, averageCount,
                    Averaging.AverageType.Maximum);
                // DSC (ratio of 'total' powers)
                m_peakDSCRelPowerLinear = Averaging.DoAverage(
                    m_slotAccDSCPowerInVSqr * dscFactor /
                    m_slotAccTotalPowerInVSqrForDSC, m_peakDSCRelPowerLinear, averageCount,
                    Averaging.AverageType.Maximum);
                // Data (ratio of 'total' powers)
                m_peakDataRelPowerLinear = Averaging.DoAverage(
                    m_slotAccDataPowerInVSqr / m_slotAccTotalPowerInVSqrForData, m_peakDataRelPowerLinear, averageCount,
                    Averaging.AverageType.Maximum);
                // Aux Pilot
                m_peakAuxPilotRelPowerLinear = Averaging.DoAverage(
                    m_slotAccAuxPilotPowerInVSqr / m_slotAccTotalPowerInVSqrForAuxPilot, m_peakAuxPilotRelPowerLinear,
                    averageCount, Averaging.AverageType.Maximum);
                // RRI Pilot
                m_peakRRIPilotRelPowerLinear = Averaging.DoAverage(
                    m_slotAccRRIPilotPowerInVSqr / m_slotAccTotalPowerInVSqrForRRIPilot,
                    m_peakRRIPilotRelPowerLinear, averageCount, Averaging.AverageType.Maximum);

                // In part calculated from other averages
                m_peakPilotRelPowerLog = Utilities.TranslateVoltSqrToDb(m_peakPilotRelPowerLinear);
                // Like the averages, each peak dB value comes from its linear peak, so it is the
                // dB form of the largest linear ratio seen.
                m_peakRRIRelPowerLog = Utilities.TranslateVoltSqrToDb(m_peakRRIRelPowerLinear);
                m_peakDRCRelPowerLog = Utilities.TranslateVoltSqrToDb(m_peakDRCRelPowerLinear);
                m_peakACKRelPowerLog = Utilities.TranslateVoltSqrToDb(m_peakACKRelPowerLinear);
                m_peakDSCRelPowerLog = Utilities.TranslateVoltSqrToDb(m_peakDSCRelPowerLinear);
                m_peakDataRelPowerLog = Utilities.TranslateVoltSqrToDb(m_peakDataRelPowerLinear);
                m_peakAuxPilotRelPowerLog = Utilities.TranslateVoltSqrToDb(m_peakAuxPilotRelPowerLinear);
                m_peakRRIPilotRelPowerLog = Utilities.TranslateVoltSqrToDb(m_peakRRIPilotRelPowerLinear);

                // The m_peak…Power fields are plain copies of the dB peaks just computed. There is
                // no such copy for RRI Pilot here.
                m_peakPilotPower = m_peakPilotRelPowerLog;
                m_peakRRIPower = m_peakRRIRelPowerLog;
                m_peakDRCPower = m_peakDRCRelPowerLog;
                m_peakACKPower = m_peakACKRelPowerLog;
                m_peakDSCPower = m_peakDSCRelPowerLog;
                m_peakDataPower = m_peakDataRelPowerLog;
                m_peakAuxPilotPower = m_peakAuxPilotRelPowerLog;

                // Peak reference
                double pilotReference;
                // The reference for the peak relative powers depends on the data type: pilot over
                // its own total with pilot data, otherwise RRI Pilot over its own total. It comes
                // from the current slot only, not from any running value.
                if (isPilotData)
                    pilotReference = Utilities.TranslateVoltSqrToDb(
                        m_slotAccPilotPowerInVSqr / m_slotAccTotalPowerInVSqrForPilot);
                else
                    pilotReference = Utilities.TranslateVoltSqrToDb(
                        m_slotAccRRIPilotPowerInVSqr / m_slotAccTotalPowerInVSqrForRRIPilot);
                // Each channel's current-slot ratio is converted to dB, with ACK and DSC scaled by
                // the same factor and dscFactor as before, so these locals describe this shot
                // alone.
                double peakRRIPowerLog = Utilities.TranslateVoltSqrToDb(
                    m_slotAccRRIPowerInVSqr / m_slotAccTotalPowerInVSqrForRRI);
                double peakDRCPowerLog = Utilities.TranslateVoltSqrToDb(
                    m_slotAccDRCPowerInVSqr / m_slotAccTotalPowerInVSqrForDRC);
                double peakACKPowerLog = Utilities.TranslateVoltSqrToDb(
                    m_slotAccACKPowerInVSqr * factor / m_slotAccTotalPowerInVSqrForACK);
                double peakDSCPowerLog = Utilities.TranslateVoltSqrToDb(
                    m_slotAccDSCPowerInVSqr * dscFactor / m_slotAccTotalPowerInVSqrForDSC);
                double peakDataPowerLog = Utilities.TranslateVoltSqrToDb(
                    m_slotAccDataPowerInVSqr / m_slotAccTotalPowerInVSqrForData);
                double peakAuxPilotPowerLog = Utilities.TranslateVoltSqrToDb(
                    m_slotAccAuxPilotPowerInVSqr / m_slotAccTotalPowerInVSqrForAuxPilot);
                // Subtracting the reference expresses each channel's dB value against the
                // reference channel of the same slot, and only then is the maximum taken across
                // shots. For example, an RRI value of -12 against a reference of -3 gives -9.
                // Under the Maximum rule that replaces a stored -10 but not a stored -8.
                m_peakRRIPowerLog = Averaging.DoAverage(peakRRIPowerLog - pilotReference, m_peakRRIPowerLog,
                    averageCount, Averaging.AverageType.Maximum);
                m_peakDRCPowerLog = Averaging.DoAverage(peakDRCPowerLog - pilotReference, m_peakDRCPowerLog,
                    averageCount, Averaging.AverageType.Maximum);
                m_peakACKPowerLog = Averaging.DoAverage(peakACKPowerLog - pilotReference, m_peakACKPowerLog,
                    averageCount, Averaging.AverageType.Maximum);
                m_peakDSCPowerLog = Averaging.DoAverage(peakDSCPowerLog - pilotReference, m_peakDSCPowerLog,
                    averageCount, Averaging.AverageType.Maximum);
                m_peakDataPowerLog = Averaging.DoAverage(peakDataPowerLog - pilotReference, m_peakDataPowerLog,
                    averageCount, Averaging.AverageType.Maximum);
                m_peakAuxPilotPowerLog = Averaging.DoAverage(peakAuxPilotPowerLog - pilotReference,
                    m_peakAuxPilotPowerLog, averageCount, Averaging.AverageType.Maximum);

                // Without pilot data, the RRI relative peak is the dB form of the peak linear
                // RRI-over-pilot ratio tracked earlier. With pilot data, it is the
                // reference-relative RRI peak just computed. The remaining channels take their
                // reference-relative peaks in both cases.
                if (!isPilotData) // RRI
                    m_peakRRIRelativePower = Utilities.TranslateVoltSqrToDb(m_peakRRIPilotRatioLinear);
                else
                    m_peakRRIRelativePower = m_peakRRIPowerLog;
                m_peakDRCRelativePower = m_peakDRCPowerLog;
                m_peakACKRelativePower = m_peakACKPowerLog;
                m_peakDSCRelativePower = m_peakDSCPowerLog;
                m_peakDataRelativePower = m_peakDataPowerLog;
                m_peakAuxPilotRelativePower = m_peakAuxPilotPowerLog;
            }
            else
            {
                // No Average Mode i.e. after every shot, this method is called
                m_avgRmsEvm = m_slotAvgRmsEvm;
                // Each average field takes the current slot value without DoAverage. This also
                // sets the previous values that the averaging branch reads on later calls.
                m_avgPeakEvm = m_slotAvgPeakEvm;
                m_avgRmsMagError = m_slotAvgRmsMagError;
                m_avgRmsPhaseError = m_slotAvgRmsPhaseError;
                m_avgIqOffset = m_slotAvgIqOffset;
                m_avgFrequencyError = m_slotAvgFrequencyError;
                m_avgRho = m_slotAvgRho;
                m_avgPeakCde = m_slotAvgPeakCde;
                // No cast round trip is needed here, unlike in the averaging branch, because the
                // channel count is assigned directly.
                m_avgNumActiveChannels = m_slotAvgNumActiveChannels;
                m_avgTimeOffset = m_slotAvgTimeOffset;

                /////
                // Power
                //
                // --- Total Power ---
                m_avgTotalAbsPowerInVSqr = m_slotAccTotalPowerInVSqr;
                // --- Pilot Power ---
                m_avgPilotAbsPowerInVSqr = m_slotAccPilotPowerInVSqr;
                // --- RRI power ---
                m_avgRRIAbsPowerInVSqr = m_slotAccRRIPowerInVSqr;
                
                // RRI over pilot (ratio of 'total' powers) layer type specific
                int factorInRatio = 0;
                // The RRI-over-pilot formula choice and the factorInRatio table match the
                // averaging branch, so a single shot and an averaged run use the same scaling. Any
                // change to the table has to be made in both places.
                if (!isPilotData)
                {
                    switch ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots)(m_AvgSlots as IDataObject).Value)
                    {
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FirstHalfSlot:
                            factorInRatio = 3;
                            break;
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.SecondHalfSlot:
                            factorInRatio = 0;
                            break;
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.Fullslot:
                            factorInRatio = 7;
                            break;
                        default:
                            break;
                    }
                    // Numerator and denominator are still stored separately without averaging,
                    // because a later call on the averaging path reads them back as its previous
                    // values.
                    m_numeRRIPilotRatioLinear =
                        m_slotAccUnnormalizedRRIPowerInVSqr * factorInRatio;
                    m_denoRRIPilotRatioLinear = m_slotAccUnnormalizedPilotPowerInVSqr;
                    // With a single shot the peak and average ratios come out equal. For example,
                    // a numerator of 0.14 over a denominator of 0.1 gives 1.4 for both.
                    m_peakRRIPilotRatioLinear =
                        m_slotAccUnnormalizedRRIPowerInVSqr * factorInRatio
                            / m_slotAccUnnormalizedPilotPowerInVSqr;
                }
                else
                {
                    m_numeRRIPilotRatioLinear = m_slotAccRRIPowerInVSqr;
                    m_denoRRIPilotRatioLinear = m_slotAccPilotPowerInVSqr;
                    m_peakRRIPilotRatioLinear =
                        m_slotAccRRIPowerInVSqr / m_slotAccPilotPowerInVSqr;
                }
                m_avgRRIPilotRatioLinear = m_numeRRIPilotRatioLinear / m_denoRRIPilotRatioLinear;

                // Pilot (ratio of 'total' powers)
                m_numePilotRelPowerLinear = m_slotAccPilotPowerInVSqr;
                m_denoPilotRelPowerLinear = m_slotAccTotalPowerInVSqrForPilot;
                // Each relative power on this path stores both parts and their quotient. As a
                // result, every m_avg relative ratio here equals the matching m_peak ratio set
                // further down.
                m_avgPilotRelPowerLinear = m_numePilotRelPowerLinear / m_denoPilotRelPowerLinear;
                // RRI (ratio of 'total' powers)
                m_numeRRIRelPowerLinear = m_slotAccRRIPowerInVSqr;
                m_denoRRIRelPowerLinear = m_slotAccTotalPowerInVSqrForRRI;
                m_avgRRIRelPowerLinear = m_numeRRIRelPowerLinear / m_denoRRIRelPowerLinear;
                // DRC (ratio of 'total' powers)
                m_numeDRCRelPowerLinear = m_slotAccDRCPowerInVSqr;
                m_denoDRCRelPowerLinear = m_slotAccTotalPowerInVSqrForDRC;
                m_avgDRCRelPowerLinear = m_numeDRCRelPowerLinear / m_denoDRCRelPowerLinear;
                // ACK (ratio of 'total' powers)
                int factor = 0;
                // Same ACK weighting as in the averaging branch. factor and dscFactor are declared
                // separately in each branch and must be set before the peak ACK and DSC lines
                // below use them.
                switch ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots)(m_AvgSlots as IDataObject).Value)
                {
                    case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FirstHalfSlot:
                        factor = 1;
                        break;
                    case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.SecondHalfSlot:
                        factor = 0;
                        break;
                    case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.Fullslot:
                        factor = 2;
                        break;
                    default:
                        break;
                }
                m_numeACKRelPowerLinear = m_slotAccACKPowerInVSqr * factor;
                m_denoACKRelPowerLinear = m_slotAccTotalPowerInVSqrForACK;
                m_avgACKRelPowerLinear = m_numeACKRelPowerLinear / m_denoACKRelPowerLinear;
                // DSC (ratio of 'total' powers)
                int dscFactor = 0;
                // Same DSC weighting as above: only SecondHalfSlot and Fullslot keep any DSC
                // power.
                switch ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots)(m_AvgSlots as IDataObject).Value)
                {
                    case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FirstHalfSlot:
                        dscFactor = 0;
                        break;
                    case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.SecondHalfSlot:
                        dscFactor = 1;
                        break;
                    case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.Fullslot:
                        dscFactor = 2;
                        break;
                    default:
                        break;
                }
                m_numeDSCRelPowerLinear = m_slotAccDSCPowerInVSqr * dscFactor;
                m_denoDSCRelPowerLinear = m_slotAccTotalPowerInVSqrForDSC;
                m_avgDSCRelPowerLinear = m_numeDSCRelPowerLinear / m_denoDSCRelPowerLinear;
                // Data (ratio of 'total' powers)
                m_numeDataRelPowerLinear = m_slotAccDataPowerInVSqr;
                m_denoDataRelPowerLinear = m_slotAccTotalPowerInVSqrForData;
                m_avgDataRelPowerLinear = m_numeDataRelPowerLinear / m_denoDataRelPowerLinear;
                // Aux Pilot
                m_numeAuxPilotRelPowerLinear = m_slotAccAuxPilotPowerInVSqr;
                m_denoAuxPilotRelPowerLinear = m_slotAccTotalPowerInVSqrForAuxPilot;
                m_avgAuxPilotRelPowerLinear = m_numeAuxPilotRelPowerLinear / m_denoAuxPilotRelPowerLinear;
                // RRI Pilot
                m_numeRRIPilotRelPowerLinear = m_slotAccRRIPilotPowerInVSqr;
                m_denoRRIPilotRelPowerLinear = m_slotAccTotalPowerInVSqrForRRIPilot;
                m_avgRRIPilotRelPowerLinear = m_numeRRIPilotRelPowerLinear / m_denoRRIPilotRelPowerLinear;

                // In part calculated from other averages
                m_avgTotalAbsPowerInDBm = Utilities.TranslateVoltSqrToDb(m_avgTotalAbsPowerInVSqr, false);
                // As in the averaging branch, the dB conversions run after all linear ratios are
                // set, and only total absolute power passes false.
                m_avgPilotRelPowerLog = Utilities.TranslateVoltSqrToDb(m_avgPilotRelPowerLinear);
                m_avgRRIPilotRatioLog = Utilities.TranslateVoltSqrToDb(m_avgRRIPilotRatioLinear);
                m_avgRRIRelPowerLog = Utilities.TranslateVoltSqrToDb(m_avgRRIRelPowerLinear);
                m_avgDRCRelPowerLog = Utilities.TranslateVoltSqrToDb(m_avgDRCRelPowerLinear);
                m_avgACKRelPowerLog = Utilities.TranslateVoltSqrToDb(m_avgACKRelPowerLinear);
                m_avgDSCRelPowerLog = Utilities.TranslateVoltSqrToDb(m_avgDSCRelPowerLinear);
                m_avgDataRelPowerLog = Utilities.TranslateVoltSqrToDb(m_avgDataRelPowerLinear);
                m_avgAuxPilotRelPowerLog = Utilities.TranslateVoltSqrToDb(m_avgAuxPilotRelPowerLinear);
                m_avgRRIPilotRelPowerLog = Utilities.TranslateVoltSqrToDb(m_avgRRIPilotRelPowerLinear);


                /////
                // Peak
                //
                m_peakRmsEvm = m_slotPeakRmsEvm;
                // Every peak modulation value is taken from the slot as it is, including rho,
                // which the averaging branch tracks as a minimum.
                m_peakPeakEvm = m_slotPeakPeakEvm;
                m_peakRmsMagError = m_slotPeakRmsMagError;
                m_peakRmsPhaseError = m_slotPeakRmsPhaseError;
                m_peakIqOffset = m_slotPeakIqOffset;
                m_peakFrequencyError = m_slotPeakFrequencyError;
                m_peakRho = m_slotPeakRho;
                // The peak CDE and its code metadata are copied without any comparison. This gives
                // the averaging branch's strict less-than test a starting value.
                m_peakPeakCde = m_slotPeakPeakCde;
                m_peakPeakCdeCodeLevel = m_slotPeakPeakCdeCodeLevel;
                m_peakPeakCdeCodeIndex = m_slotPeakPeakCdeCodeIndex;
                m_peakPeakCdeCodeIq = m_slotPeakPeakCdeCodeIq;
                m_peakNumActiveChannels = m_slotPeakNumActiveChannels;
                m_peakTimeOffset = m_slotPeakTimeOffset;
                // The inactive-channel peak and its code metadata are copied together in the same
                // way, which seeds the paired comparison on later averaged calls.
                m_peakMaxInactiveChanPower = m_slotPeakMaxInactiveChanPower;
                m_peakMaxInactiveChanCodeLevel = m_slotPeakMaxInactiveChanCodeLevel;
                m_peakMaxInactiveChanCodeIndex = m_slotPeakMaxInactiveChanCodeIndex;
                m_peakMaxInactiveChanCodeIq = m_slotPeakMaxInactiveChanCodeIq;

                /////
                // Power
                //
                // --- Total Power ---
                m_peakTotalAbsPowerInVSqr = m_slotAccTotalPowerInVSqr;
                // For a single shot, peak total power equals average total power, both linear and
                // in dB.
                m_peakTotalAbsPowerInDBm = Utilities.TranslateVoltSqrToDb(m_peakTotalAbsPowerInVSqr, false);
                
                // --- Relative Powers ---
                // Pilot (ratio of 'total' powers)
                m_peakPilotRelPowerLinear = m_slotAccPilotPowerInVSqr / m_slotAccTotalPowerInVSqrForPilot;
                // RRI (ratio of 'total' powers)
                m_peakRRIRelPowerLinear = m_slotAccRRIPowerInVSqr / m_slotAccTotalPowerInVSqrForRRI;
                // DRC (ratio of 'total' powers)
                m_peakDRCRelPowerLinear = m_slotAccDRCPowerInVSqr / m_slotAccTotalPowerInVSqrForDRC;
                // ACK (ratio of 'total' powers)
                m_peakACKRelPowerLinear = m_slotAccACKPowerInVSqr * factor / m_slotAccTotalPowerInVSqrForACK;
                // DSC (ratio of 'total' powers)
                m_peakDSCRelPowerLinear = m_slotAccDSCPowerInVSqr * dscFactor / m_slotAccTotalPowerInVSqrForDSC;
                // Data (ratio of 'total' powers)
                m_peakDataRelPowerLinear = m_slotAccDataPowerInVSqr / m_slotAccTotalPowerInVSqrForData;
                // Aux Pilot
                m_peakAuxPilotRelPowerLinear = m_slotAccAuxPilotPowerInVSqr / m_slotAccTotalPowerInVSqrForAuxPilot;
                // RRI Pilot
                m_peakRRIPilotRelPowerLinear = m_slotAccRRIPilotPowerInVSqr / m_slotAccTotalPowerInVSqrForRRIPilot;

                // In part calculated from other averages
                m_peakPilotRelPowerLog = Utilities.TranslateVoltSqrToDb(m_peakPilotRelPowerLinear);
                m_peakRRIRelPowerLog = Utilities.TranslateVoltSqrToDb(m_peakRRIRelPowerLinear);
                m_peakDRCRelPowerLog = Utilities.TranslateVoltSqrToDb(m_peakDRCRelPowerLinear);
                m_peakACKRelPowerLog = Utilities.TranslateVoltSqrToDb(m_peakACKRelPowerLinear);
                m_peakDSCRelPowerLog = Utilities.TranslateVoltSqrToDb(m_peakDSCRelPowerLinear);
                m_peakDataRelPowerLog = Utilities.TranslateVoltSqrToDb(m_peakDataRelPowerLinear);
                m_peakAuxPilotRelPowerLog = Utilities.TranslateVoltSqrToDb(m_peakAuxPilotRelPowerLinear);
                m_peakRRIPilotRelPowerLog = Utilities.TranslateVoltSqrToDb(m_peakRRIPilotRelPowerLinear);

                // Copies of the dB peaks, matching the averaging branch, again without an RRI
                // Pilot copy.
                m_peakPilotPower = m_peakPilotRelPowerLog;
                m_peakRRIPower = m_peakRRIRelPowerLog;
                m_peakDRCPower = m_peakDRCRelPowerLog;
                m_peakACKPower = m_peakACKRelPowerLog;
                m_peakDSCPower = m_peakDSCRelPowerLog;
                m_peakDataPower = m_peakDataRelPowerLog;
                m_peakAuxPilotPower = m_peakAuxPilotRelPowerLog;
                
                // Peak reference
                double pilotReference;
                // The dB reference follows the same pilot-data rule as in the averaging branch and
                // uses only this slot.
                if (isPilotData)
                    pilotReference = Utilities.TranslateVoltSqrToDb(
                        m_slotAccPilotPowerInVSqr / m_slotAccTotalPowerInVSqrForPilot);
                else
                    pilotReference = Utilities.TranslateVoltSqrToDb(
                        m_slotAccRRIPilotPowerInVSqr / m_slotAccTotalPowerInVSqrForRRIPilot);
                double peakRRIPowerLog = Utilities.TranslateVoltSqrToDb(
                    m_slotAccRRIPowerInVSqr / m_slotAccTotalPowerInVSqrForRRI);
                double peakDRCPowerLog = Utilities.TranslateVoltSqrToDb(
                    m_slotAccDRCPowerInVSqr / m_slotAccTotalPowerInVSqrForDRC);
                double peakACKPowerLog = Utilities.TranslateVoltSqrToDb(
                    m_slotAccACKPowerInVSqr * factor / m_slotAccTotalPowerInVSqrForACK);
                double peakDSCPowerLog = Utilities.TranslateVoltSqrToDb(
                    m_slotAccDSCPowerInVSqr * dscFactor / m_slotAccTotalPowerInVSqrForDSC);
                double peakDataPowerLog = Utilities.TranslateVoltSqrToDb(
                    m_slotAccDataPowerInVSqr / m_slotAccTotalPowerInVSqrForData);
                double peakAuxPilotPowerLog = Utilities.TranslateVoltSqrToDb(
                    m_slotAccAuxPilotPowerInVSqr / m_slotAccTotalPowerInVSqrForAuxPilot);
                // Without averaging, the reference-relative levels are stored directly, so a later
                // averaging call starts its Maximum from this shot's values.
                m_peakRRIPowerLog = peakRRIPowerLog - pilotReference;
                m_peakDRCPowerLog = peakDRCPowerLog - pilotReference;
                m_peakACKPowerLog = peakACKPowerLog - pilotReference;
                m_peakDSCPowerLog = peakDSCPowerLog - pilotReference;
                m_peakDataPowerLog = peakDataPowerLog - pilotReference;
                m_peakAuxPilotPowerLog = peakAuxPilotPowerLog - pilotReference;

                // Same RRI selection as in the averaging branch. Here m_peakRRIPilotRatioLinear
                // holds the single-shot ratio set above, so without pilot data this equals the dB
                // form of m_avgRRIPilotRatioLinear.
                if (!isPilotData) // RRI
                    m_peakRRIRelativePower = Utilities.TranslateVoltSqrToDb(m_peakRRIPilotRatioLinear);
                else
                    m_peakRRIRelativePower = m_peakRRIPowerLog;
                // The other channels take their reference-relative levels for this shot directly.
                m_peakDRCRelativePower = m_peakDRCPowerLog;
                m_peakACKRelativePower = m_peakACKPowerLog;
                m_peakDSCRelativePower = m_peakDSCPowerLog;
                m_peakDataRelativePower = m_peakDataPowerLog;
                m_peakAuxPilotRelativePower = m_peakAuxPilotPowerLog;

            }
        }
    }
}
