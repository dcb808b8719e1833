/*
 * Copies the measurement's computed averages and peaks into the published scalar results, then
 * grades those results against user limits to produce an overall pass/fail flag and two per-test
 * flag traces. SetupScalarResults fills each m_sres result from the m_avg and m_peak fields. It
 * stores Double.NegativeInfinity for any channel result that the subtype, trigger source or
 * need... checks rule out. CheckLimit then reads those same m_sres values back, so it grades
 * whatever SetupScalarResults last wrote. It uses the ST23 limit set for subtype ONE and the ST01
 * set for every other subtype. convertPkCDECodeIndexToIndexWithIq folds the peak CDE code's I/Q
 * side into a single index.
 */
using System;

using Keysight.SA.Data;

using BriroDor.MacUtilities;
using BriroDor.Plugin;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public partial class ResultsGenerator
    {
        /// <summary>
        /// Setup value of all scalar results
        /// </summary>
        private void SetupScalarResults()
        {
            // Average results.
            m_sresAvgRmsEvm.Value = m_avgRmsEvm;
            m_sresAvgPeakEvm.Value = m_avgPeakEvm;
            m_sresAvgRmsMagError.Value = m_avgRmsMagError;
            m_sresAvgRmsPhaseError.Value = m_avgRmsPhaseError;
            m_sresAvgIqOffset.Value = m_avgIqOffset;
            m_sresAvgFrequencyError.Value = m_avgFrequencyError;
            m_sresAvgRho.Value = m_avgRho;
            m_sresAvgPeakCde.Value = m_avgPeakCde;
            // The combined I/Q code index is only derived for the peak result; the average slot
            // always receives Int32.MinValue instead of a computed index.
            m_sresAvgPeakCdeCodeIndexIq.Value = Int32.MinValue;
            m_sresAvgActiveChannels.Value = m_avgNumActiveChannels;
            // With no trigger source the time offset is stored as -infinity, and CheckLimit skips
            // both time-offset checks in that same case.
            if (m_TriggerSource.Value != TriggerSource.NONE)
                m_sresAvgTimeOffset.Value = m_avgTimeOffset;
            else
                m_sresAvgTimeOffset.Value = Double.NegativeInfinity;
            // Max inactive power has no average here and is always -infinity; only the peak value,
            // with its code level, index and I/Q side, is filled in below.
            m_sresAvgMaxInactivePower.Value = Double.NegativeInfinity;
            m_sresAvgPilotPower.Value = m_avgPilotRelPowerLog;
            // Each channel guarded by a need... check gets its averaged value only when that check
            // is true and -infinity otherwise, so a channel the current configuration does not
            // carry reads as absent rather than as a leftover number.
            if (needPeakAvgRRIPilot()) 
                m_sresAvgRRIPilotPower.Value = m_avgRRIPilotRelPowerLog;
            else
                m_sresAvgRRIPilotPower.Value = Double.NegativeInfinity;
            if (needPeakAvgRRI())
                m_sresAvgRRIPower.Value = m_avgRRIRelPowerLog;
            else
                m_sresAvgRRIPower.Value = Double.NegativeInfinity;
            // DRC power has no guard and is always reported, unlike the RRI, ACK, DSC, Data and
            // auxiliary pilot channels around it.
            m_sresAvgDRCPower.Value = m_avgDRCRelPowerLog;
            if (needPeakAvgACK())
                m_sresAvgACKPower.Value = m_avgACKRelPowerLog;
            else
                m_sresAvgACKPower.Value = Double.NegativeInfinity;
            if (needPeakAvgDSC())
                m_sresAvgDSCPower.Value = m_avgDSCRelPowerLog;
            else
                m_sresAvgDSCPower.Value = Double.NegativeInfinity;
            if (needPeakAvgData())
                m_sresAvgDataPower.Value = m_avgDataRelPowerLog;
            else
                m_sresAvgDataPower.Value = Double.NegativeInfinity;
            if (needPeakAvgAuxPilot()) 
                m_sresAvgAuxPilotPower.Value = m_avgAuxPilotRelPowerLog;
            else
                m_sresAvgAuxPilotPower.Value = Double.NegativeInfinity;
            // Unlike the relative results below, the RRI relative power is not derived from
            // refValue here; it is taken from the separately computed m_avgRRIPilotRatioLog.
            if (needPeakAvgRRI()) 
                m_sresAvgRRIRelPower.Value = m_avgRRIPilotRatioLog;
            else
                m_sresAvgRRIRelPower.Value = Double.NegativeInfinity;
            // The reference is the pilot for subtype ONE and the RRI/pilot value for other
            // subtypes. Because the inputs are log-scale, subtracting the reference gives a ratio
            // in the same log units. Example: DRC at -12 with a reference of -3 gives -9.
            double refValue = (m_PlSubType.Value == Keysight.Cdma1xev.Subtype.ONE) ? m_avgPilotRelPowerLog : m_avgRRIPilotRelPowerLog;
            m_sresAvgDRCRelPower.Value = m_avgDRCRelPowerLog - refValue;
            if (needPeakAvgACK()) 
                m_sresAvgACKRelPower.Value = m_avgACKRelPowerLog - refValue;
            else
                m_sresAvgACKRelPower.Value = Double.NegativeInfinity;
            if (needPeakAvgDSC()) 
                m_sresAvgDSCRelPower.Value = m_avgDSCRelPowerLog - refValue;
            else
                m_sresAvgDSCRelPower.Value = Double.NegativeInfinity;
            if (needPeakAvgData()) 
                m_sresAvgDataRelPower.Value = m_avgDataRelPowerLog - refValue;
            else
                m_sresAvgDataRelPower.Value = Double.NegativeInfinity;
            // The auxiliary pilot relative power exists only for subtype ONE and only when
            // needPeakAvgAuxPilot holds; every other case gets -infinity. The first else belongs
            // to the inner if and the second to the outer if.
            if (m_PlSubType.Value == Keysight.Cdma1xev.Subtype.ONE)
                if (needPeakAvgAuxPilot())
                    m_sresAvgAuxPilotRelPower.Value = m_avgAuxPilotRelPowerLog - refValue;
                else
                    m_sresAvgAuxPilotRelPower.Value = Double.NegativeInfinity;
            else
                m_sresAvgAuxPilotRelPower.Value = Double.NegativeInfinity;

            // Total power is taken as an absolute value in dBm, with no reference subtracted.
            m_sresAvgTotalPower.Value = m_avgTotalAbsPowerInDBm;

            // Peak results.
            m_sresPeakRmsEvm.Value = m_peakRmsEvm;
            m_sresPeakPeakEvm.Value = m_peakPeakEvm;
            m_sresPeakRmsMagError.Value = m_peakRmsMagError;
            m_sresPeakRmsPhaseError.Value = m_peakRmsPhaseError;
            m_sresPeakIqOffset.Value = m_peakIqOffset;
            m_sresPeakFrequencyError.Value = m_peakFrequencyError;
            m_sresPeakRho.Value = m_peakRho;
            m_sresPeakPeakCde.Value = m_peakPeakCde;
            m_sresPeakPeakCdeCodeLevel.Value = m_peakPeakCdeCodeLevel;
            // The separate code level, index and I/Q side are published as well as the combined
            // index built from them just below.
            m_sresPeakPeakCdeCodeIndex.Value = m_peakPeakCdeCodeIndex;
            m_sresPeakPeakCdeCodeIq.Value = m_peakPeakCdeCodeIq;
            // The combined index moves Q-side codes past all I-side codes; iq values other than 0
            // or 1 yield -999.
            m_sresPeakPeakCdeCodeIndexIq.Value = convertPkCDECodeIndexToIndexWithIq(m_peakPeakCdeCodeLevel,
                m_peakPeakCdeCodeIndex, m_peakPeakCdeCodeIq);
            m_sresPeakActiveChannels.Value = m_peakNumActiveChannels;
            if (m_TriggerSource.Value != TriggerSource.NONE)
                m_sresPeakTimeOffset.Value = m_avgTimeOffset;
            else
                m_sresPeakTimeOffset.Value = Double.NegativeInfinity;
            // The max inactive channel is reported only as separate level, index and I/Q results;
            // no combined index is built for it.
            m_sresPeakMaxInactivePower.Value = m_peakMaxInactiveChanPower;
            m_sresPeakMaxInactiveCodeLevel.Value = m_peakMaxInactiveChanCodeLevel;
            m_sresPeakMaxInactiveCodeIndex.Value = m_peakMaxInactiveChanCodeIndex;
            m_sresPeakMaxInactiveCodeIq.Value = m_peakMaxInactiveChanCodeIq;

            m_sresPeakPilotPower.Value = m_peakPilotPower;
            // The peak channel results follow the same guard-or-negative-infinity rule as the
            // averages, using the same need... check for each channel.
            if (needPeakAvgRRIPilot())
                m_sresPeakRRIPilotPower.Value = m_peakRRIPilotRelPowerLog;
            else
                m_sresPeakRRIPilotPower.Value = Double.NegativeInfinity;
            if (needPeakAvgRRI())
                m_sresPeakRRIPower.Value = m_peakRRIPower;
            else
                m_sresPeakRRIPower.Value = Double.NegativeInfinity;
            m_sresPeakDRCPower.Value = m_peakDRCPower;
            if (needPeakAvgACK())
                m_sresPeakACKPower.Value = m_peakACKPower;
            else
                m_sresPeakACKPower.Value = Double.NegativeInfinity;
            if (needPeakAvgDSC())
                m_sresPeakDSCPower.Value = m_peakDSCPower;
            else
                m_sresPeakDSCPower.Value = Double.NegativeInfinity;
            if (needPeakAvgData())
                m_sresPeakDataPower.Value = m_peakDataPower;
            else
                m_sresPeakDataPower.Value = Double.NegativeInfinity;
            if (needPeakAvgAuxPilot())
                m_sresPeakAuxPilotPower.Value = m_peakAuxPilotPower;
            else
                m_sresPeakAuxPilotPower.Value = Double.NegativeInfinity;
            if (needPeakAvgRRI()) 
                m_sresPeakRRIRelPower.Value = m_peakRRIRelativePower;
            else
                m_sresPeakRRIRelPower.Value = Double.NegativeInfinity;
            // DRC, ACK and Data relative peaks are assigned the same way in both branches. The
            // subtype only decides whether the auxiliary pilot and DSC relative peaks can be
            // reported, and outside subtype ONE both are forced to -infinity.
            if (m_PlSubType.Value == Keysight.Cdma1xev.Subtype.ONE)
            {
                m_sresPeakDRCRelPower.Value = m_peakDRCRelativePower;
                if (needPeakAvgACK())
                    m_sresPeakACKRelPower.Value = m_peakACKRelativePower;
                else
                    m_sresPeakACKRelPower.Value = Double.NegativeInfinity;
                if (needPeakAvgData())
                    m_sresPeakDataRelPower.Value = m_peakDataRelativePower;
                else
                    m_sresPeakDataRelPower.Value = Double.NegativeInfinity;
                if (needPeakAvgAuxPilot()) 
                    m_sresPeakAuxPilotRelPower.Value = m_peakAuxPilotRelativePower;
                else
                    m_sresPeakAuxPilotRelPower.Value = Double.NegativeInfinity;
                if (needPeakAvgDSC()) 
                    m_sresPeakDSCRelPower.Value = m_peakDSCRelativePower;
                else
                    m_sresPeakDSCRelPower.Value = Double.NegativeInfinity;                
            }
            else
            {
                m_sresPeakDRCRelPower.Value = m_peakDRCRelativePower;
                if (needPeakAvgACK())
                    m_sresPeakACKRelPower.Value = m_peakACKRelativePower;
                else
                    m_sresPeakACKRelPower.Value = Double.NegativeInfinity;
                if (needPeakAvgData())
                    m_sresPeakDataRelPower.Value = m_peakDataRelativePower;
                else
                    m_sresPeakDataRelPower.Value = Double.NegativeInfinity;
                m_sresPeakAuxPilotRelPower.Value = Double.NegativeInfinity;
                m_sresPeakDSCRelPower.Value = Double.NegativeInfinity;
            }
            m_sresPeakTotalPower.Value = m_peakTotalAbsPowerInDBm;

            // Info results.
            m_sresDataInfoStr.Value = m_pDataInfoStr;
        }

        /// <summary>
        /// Convert the fromBebop value of IQ to true index ,which distinguish
        /// index belongs to I and Q channel.
        /// </summary>
        /// <param name="level">Code level used.</param>
        /// <param name="index">Code index used.</param>
        /// <param name="iqFromBebop">scalar indicated by which channel peak code at.</param>
        /// <returns>true index combined with IQ information.</returns>
        private int convertPkCDECodeIndexToIndexWithIq(int level, int index, int iqFromBebop)
        {
            // The switch has no default, so this value is what comes back when iqFromBebop is
            // neither 0 nor 1.
            int result = -999; // set an invalidate value.
            // The assertion expects the level to equal getMaxCodeLevel(); the computation below
            // still uses the level that was passed in.
            AssertUtil.DebugAssert("ResultsGenerator", level == getMaxCodeLevel(), "level = " + level + "convertPkCDECodeIndexToIndexWithIq", "", null);
            int numCodesOneChannel = (int)Math.Pow(2, level);
            // return the true index(applicable to the channel arrangement) of Peak CDE Code
            switch (iqFromBebop)
            {
                case 0: // pk CDE code at I(in-phase) channel
                    result = index;
                    break;
                case 1: // pk CDE code at Q(orthogonal) channel
                    result = index + numCodesOneChannel;
                    break;
            } // switch
            return result;
        }

        /// <summary>
        /// check if scalar pass/fail results of those measurement
        /// exceed limit threshold.
        /// </summary>
        private void CheckLimit()
        {
            // These temporaries hold limits, not measurements. They are read from the ST23
            // parameters for subtype ONE and from the ST01 parameters for every other subtype.
            double rmsEVMTemp, peakEVMTemp, rhoTemp, peakCDETemp, freqErrTemp, pilotOffsetTemp, inActiveCDPTemp;
            if (m_PlSubType.Value == Keysight.Cdma1xev.Subtype.ONE)
            {
                rmsEVMTemp = m_RMSEVMST23.Value;
                peakEVMTemp = m_PeakEvmST23.Value;
                rhoTemp = m_RhoST23.Value;
                peakCDETemp = m_PeakCDEST23.Value;
                freqErrTemp = m_FreqErrorST23.Value;
                pilotOffsetTemp = m_PilotOffsetST23.Value;
                inActiveCDPTemp = m_InactiveCDPST23.Value;
            }
            else
            {
                rmsEVMTemp = m_RMSEVMST01.Value;
                peakEVMTemp = m_PeakEvmST01.Value;
                rhoTemp = m_RhoST01.Value;
                peakCDETemp = m_PeakCDEST01.Value;
                freqErrTemp = m_FreqErrorST01.Value;
                pilotOffsetTemp = m_PilotOffsetST01.Value;
                inActiveCDPTemp = m_InactiveCDPST01.Value;
            }
            // The pilot offset limit is scaled by SEC_TO_USEC_RATE before it is compared with the
            // time-offset results below.
            double timeOffsetTemp = pilotOffsetTemp * SEC_TO_USEC_RATE;
            // The meas-offset flags compare each limit with the matching meas-offset result. For
            // rho the flag is set when the limit is above the result; for the others it is set
            // when the limit is below. Frequency and time compare against the magnitude of the
            // result.
            bool measOffsetRho = rhoTemp > m_sresMeasOffsetRho.Value;
            bool measOffsetRmsEvm = rmsEVMTemp < m_sresMeasOffsetRmsEvm.Value;
            bool measOffsetPeakEvm = peakEVMTemp < m_sresMeasOffsetPeakEvm.Value;
            bool measOffsetPeakCde = peakCDETemp < m_sresMeasOffsetPeakCde.Value;
            bool measOffsetFreqErr = freqErrTemp < Math.Abs(m_sresMeasOffsetFreqError.Value);
            // The time-offset flag stays false when there is no trigger source, matching the
            // -infinity stored for the time-offset results in that case.
            bool measOffsetTimeOffset = false;
            if (m_TriggerSource.Value != TriggerSource.NONE)
                measOffsetTimeOffset = timeOffsetTemp < Math.Abs(m_sresMeasOffsetTimeOffset.Value);
            // Each error flag is true when the result lies on the failing side of its limit: above
            // the limit for RMS EVM, peak EVM, peak CDE and max inactive power, below it for rho.
            bool isRmsEvmError = rmsEVMTemp < m_sresAvgRmsEvm.Value;
            bool isPeakEvmError = peakEVMTemp < m_sresPeakPeakEvm.Value;
            bool isRhoError = rhoTemp > m_sresAvgRho.Value;
            bool isPeakCdeError = peakCDETemp < m_sresPeakPeakCde.Value;
            // Frequency error fails outside the window from -limit to +limit. Example: with limit
            // 100, result -150 fails because -100 > -150, while result 50 passes both tests.
            bool isFreqError = freqErrTemp < m_sresAvgFrequencyError.Value ||
                (-freqErrTemp) > m_sresAvgFrequencyError.Value;
            bool isTimeOffsetError = false;
            // Time offset uses the same symmetric window as frequency error, using the scaled
            // limit, and is only checked when a trigger source is set.
            if (m_TriggerSource.Value != TriggerSource.NONE)
                isTimeOffsetError = timeOffsetTemp < m_sresAvgTimeOffset.Value ||
                    (-timeOffsetTemp) > m_sresAvgTimeOffset.Value;
            bool isInActiveChanError = inActiveCDPTemp < m_sresPeakMaxInactivePower.Value;
            bool isActiveChanErrorRRIPilot = false;
            bool isActiveChanErrorRRI = false;
            bool isActiveChanErrorDRC = false;
            bool isActiveChanErrorData = false;
            bool isActiveChanErrorACK = false;
            bool isActiveChanErrorDSC = false;
            bool isActiveChanErrorAuxPilot = false;
            // Continuous mode decides whether channels the configuration does not carry are still
            // graded. Each guarded channel check below runs when its need... test is true or when
            // continuous mode is off; otherwise its flag is false.
            IBooleanParameter bContMode = m_data.SafeGet<IBooleanParameter>("Continuous Mode");
            bool isContinuousMode = bContMode.Value;
            if (m_PlSubType.Value == Keysight.Cdma1xev.Subtype.ONE)
            {
                // For subtype ONE each active channel's relative power minus its expected gain
                // must lie within ±m_ActiveCDPToleranceST23. Example: relative -9, gain -10 and
                // tolerance 0.5 give a difference of 1, which fails. DRC is checked with no guard.
                double temp = m_sresAvgDRCRelPower.Value - m_DRCChanGainST23.Value;
                isActiveChanErrorDRC = (m_ActiveCDPToleranceST23.Value < temp) ||
                    (-m_ActiveCDPToleranceST23.Value > temp);
                if (needPeakAvgRRI() || !isContinuousMode)
                {
                    temp = m_sresAvgRRIRelPower.Value - m_RRIChanGainST23.Value;
                    isActiveChanErrorRRI = (m_ActiveCDPToleranceST23.Value < temp) ||
                        (-m_ActiveCDPToleranceST23.Value > temp);
                }
                else
                {
                    isActiveChanErrorRRI = false;
                }
                if (needPeakAvgACK() || !isContinuousMode)
                {
                    temp = m_sresAvgACKRelPower.Value - m_ACKChanGainST23.Value;
                    isActiveChanErrorACK = (m_ActiveCDPToleranceST23.Value < temp) ||
                        (-m_ActiveCDPToleranceST23.Value > temp);
                }
                else
                {
                    isActiveChanErrorACK = false;
                }
                if (needPeakAvgDSC() || !isContinuousMode)
                {
                    temp = m_sresAvgDSCRelPower.Value - m_DSCChanGainST23.Value;
                    isActiveChanErrorDSC = (m_ActiveCDPToleranceST23.Value < temp) ||
                        (-m_ActiveCDPToleranceST23.Value > temp);
                }
                else
                {
                    isActiveChanErrorDSC = false;
                }
                if (needPeakAvgData() || !isContinuousMode)
                {
                    // The Data channel is compared with m_T2PTotalST23 instead of a per-channel
                    // gain parameter.
                    temp = m_sresAvgDataRelPower.Value - m_T2PTotalST23.Value;
                    isActiveChanErrorData = (m_ActiveCDPToleranceST23.Value < temp) ||
                        (-m_ActiveCDPToleranceST23.Value > temp);
                }
                else
                {
                    isActiveChanErrorData = false;
                }
                if (needPeakAvgAuxPilot() || !isContinuousMode)
                {
                    temp = m_sresAvgAuxPilotRelPower.Value - m_AuxPilotGainST23.Value;
                    isActiveChanErrorAuxPilot = (m_ActiveCDPToleranceST23.Value < temp) ||
                        (-m_ActiveCDPToleranceST23.Value > temp);
                }
                else
                {
                    isActiveChanErrorAuxPilot = false;
                }
            }
            else
            {
                // For other subtypes, the RRI relative power is itself checked against
                // ±m_RRIPltPwrToleranceST01 with no gain subtracted. DSC and auxiliary pilot are
                // not graded here, so their flags keep their false initial values.
                if (needPeakAvgRRI() || !isContinuousMode)
                {
                    isActiveChanErrorRRI = m_RRIPltPwrToleranceST01.Value < m_sresAvgRRIRelPower.Value ||
                        (-m_RRIPltPwrToleranceST01.Value) > m_sresAvgRRIRelPower.Value;
                }
                else
                {
                    isActiveChanErrorRRI = false;
                }
                if (needPeakAvgACK() || !isContinuousMode)
                {
                    double temp = m_sresAvgACKRelPower.Value - m_ACKChanGainST01.Value;
                    isActiveChanErrorACK = (m_ActiveCDPToleranceST01.Value < temp) ||
                        (-m_ActiveCDPToleranceST01.Value > temp);
                }
                else
                {
                    isActiveChanErrorACK = false;
                }
                {
                    // DRC is graded without any guard, as in the subtype ONE branch.
                    double temp = m_sresAvgDRCRelPower.Value - m_DRCChanGainST01.Value;
                    isActiveChanErrorDRC = (m_ActiveCDPToleranceST01.Value < temp) ||
                        (-m_ActiveCDPToleranceST01.Value > temp);
                }
                if (needPeakAvgData() || !isContinuousMode)
                {
                    double temp = m_sresAvgDataRelPower.Value - m_DataChanGainST01.Value;
                    isActiveChanErrorData = (m_ActiveCDPToleranceST01.Value < temp) ||
                        (-m_ActiveCDPToleranceST01.Value > temp);
                }
                else
                {
                    isActiveChanErrorData = false;
                }
            }
            // When averaging is on, an average count of zero is treated as a failure.
            bool isCounterError = m_averageCounter.Value == 0 && m_averageState.Value;
            if (m_PlSubType.Value == Keysight.Cdma1xev.Subtype.ONE)
            {
                // Subtype ONE includes the DSC and auxiliary pilot flags; the other branch leaves
                // them out, and they are always false for that subtype anyway.
                if (isRmsEvmError || isPeakEvmError || isRhoError || isPeakCdeError ||
                    isFreqError || isTimeOffsetError || isInActiveChanError ||
                    isActiveChanErrorRRI || isActiveChanErrorACK ||
                    isActiveChanErrorDRC || isActiveChanErrorData || isActiveChanErrorDSC ||
                    isActiveChanErrorAuxPilot ||
                    isCounterError)
                    m_PassFail.Value = false;
                else
                    m_PassFail.Value = true;
            }
            else
            {
                if (isRmsEvmError || isPeakEvmError || isRhoError || isPeakCdeError ||
                    isFreqError || isTimeOffsetError || isInActiveChanError ||
                    isActiveChanErrorRRI || isActiveChanErrorACK ||
                    isActiveChanErrorDRC || isActiveChanErrorData || 
                    isCounterError)
                    m_PassFail.Value = false;
                else
                    m_PassFail.Value = true;
            }
            // The Climits fail parameter may be absent. When present, it is set to the inverse of
            // m_PassFail, so it is true exactly when the overall result fails.
            IBooleanParameter climitfail = m_data.SafeGet<IBooleanParameter>("Calculate Climits Fail");

            if (climitfail != null)
            {
                climitfail.Value = !m_PassFail.Value;
            }
            
            // m_passFailV receives 13 flags in a fixed order, 1.0 for a failed test and 0.0
            // otherwise. The order is RMS EVM, peak EVM, rho, peak CDE, frequency error, time
            // offset and inactive channel, then RRI, ACK, DRC, Data, DSC and auxiliary pilot.
            int passFailVIndex = 0;
            if (m_PlSubType.Value == Keysight.Cdma1xev.Subtype.ONE)
            {
                m_passFailV[passFailVIndex++] = isRmsEvmError ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isPeakEvmError ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isRhoError ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isPeakCdeError ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isFreqError ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isTimeOffsetError ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isInActiveChanError ? 1.0 : 0.0;

                m_passFailV[passFailVIndex++] = isActiveChanErrorRRI ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isActiveChanErrorACK ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isActiveChanErrorDRC ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isActiveChanErrorData ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isActiveChanErrorDSC ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isActiveChanErrorAuxPilot ? 1.0 : 0.0;
            }
            else
            {
                m_passFailV[passFailVIndex++] = isRmsEvmError ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isPeakEvmError ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isRhoError ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isPeakCdeError ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isFreqError ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isTimeOffsetError ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isInActiveChanError ? 1.0 : 0.0;

                m_passFailV[passFailVIndex++] = isActiveChanErrorRRI ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isActiveChanErrorACK ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isActiveChanErrorDRC ? 1.0 : 0.0;
                m_passFailV[passFailVIndex++] = isActiveChanErrorData ? 1.0 : 0.0;
                // Outside subtype ONE, the DSC and auxiliary pilot slots are written as 0.0 so
                // every entry keeps the same position for both subtypes.
                m_passFailV[passFailVIndex++] = 0.0;
                m_passFailV[passFailVIndex++] = 0.0;
            }
            
            // The pass/fail trace is published from the array only after all 13 slots have been
            // written for this call.
            m_vresPassFailTrace.Value = new SAListValue<double>(m_passFailV);

            // The index restarts at zero for the six-entry meas-offset array. The order is RMS
            // EVM, peak EVM, rho, peak CDE, frequency error, then time offset, which differs from
            // the order the flags were computed in.
            passFailVIndex = 0;
            m_passFailMeasOffsetV[passFailVIndex++] = measOffsetRmsEvm ? 1.0 : 0.0;
            m_passFailMeasOffsetV[passFailVIndex++] = measOffsetPeakEvm ? 1.0 : 0.0;
            m_passFailMeasOffsetV[passFailVIndex++] = measOffsetRho ? 1.0 : 0.0;
            m_passFailMeasOffsetV[passFailVIndex++] = measOffsetPeakCde ? 1.0 : 0.0;
            m_passFailMeasOffsetV[passFailVIndex++] = measOffsetFreqErr ? 1.0 : 0.0;
            m_passFailMeasOffsetV[passFailVIndex++] = measOffsetTimeOffset ? 1.0 : 0.0;

            // The meas-offset trace is published separately from the pass/fail trace and does not
            // affect m_PassFail.
            m_vresPassFailTraceMeasOffset.Value = new SAListValue<double>(m_passFailMeasOffsetV);
        }
    }
}
