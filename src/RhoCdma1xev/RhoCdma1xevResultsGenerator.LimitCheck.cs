/*
 * Turns demodulated rho measurements into limit-test results and clears measurement buffers.
 * CalcMeasOffsetMetrics runs the demodulator on one slot and republishes the slot results.
 * CheckLimit compares averaged and peak-hold scalars with the user limits. It writes a 15-entry
 * summary vector and a 15-entry display vector, plus an overall pass/fail flag. In every check a
 * "meet" flag is true when its result breaks the limit, so true means failure. ReleaseArray calls
 * FreeTraces, then shrinks or nulls the shared buffers, including both pass/fail vectors. For that
 * reason CheckLimit must resize them again before it writes into them.
 */
using System;
using System.Diagnostics;

using Agilent.Common.MemoryManager;
using BriroDor.Data;

using BriroDor.GpsaEngine;

using BriroDor.Types;
using Trace = BriroDor.GpsaEngine.Trace;

using BriroDor.MAC.EVDO;
using BriroDor.MAC;

using BriroDor.Measurements.RhoCdma1xev;

#region     Import Type Replacement

using SAInstrument = BriroDor.Instrument.Shared.SAInstrument;

#endregion

namespace BriroDor.Measurements.RhoCdma1xev
{
    public partial class RhoCdma1xevResultsGenerator
    {
        #region Methodes

        /// <summary>
        /// Sets the demodulator to offset-detect mode with normal flow, targeting the slot given by
        /// m_MeasOffset. It then runs it and publishes the slot scalars first and the slot traces
        /// second. The mode, flow and slot index must all be set before Execute, or the run uses
        /// whatever settings the previous call left behind.
        /// </summary>
        private void CalcMeasOffsetMetrics()
        {
            m_MacMeas.DemodExecutionMode = DemodExecutionMode.CmasOffsetDetect;
            m_MacMeas.DemodFlowMode = DemodFlowModeType.Normal;
            m_MacMeas.EvmSlotIndex = m_MeasOffset.Value;
            m_MacMeas.Execute();

            SetSlotScalarResults();
            SetSlotTraceResults();
        }

        /// <summary>
        /// Works out every limit verdict from the averaged results and publishes the summary
        /// vector, the display vector and the overall pass flag. A check can only fail if its
        /// channel has been averaged at least once. Channels that have no averaged data are forced
        /// to "not failed" rather than tested.
        /// </summary>
        private void CheckLimit()
        {
            bool meetPilotRho = false;
            bool meetFreqError = false;
            bool meetMacInactivePower = false;
            bool meetDataActivePower = false;
            bool meetDataMinPower = false;
            bool meetPilotTimingOff = false;
            bool meetMACRho = false;
            bool meetDataRho = false;
            bool meetPreambleRho = false;
            bool meetOverallRho = false;

            // The averaged flags are copied into locals so that the extra data and overall
            // conditions below narrow only this evaluation and leave the stored fields unchanged.
            bool pilotAveragedAtLeastOneTime = m_PilotAveragedAtLeastOneTime;
            bool macAveragedAtLeastOneTime = m_MacAveragedAtLeastOneTime;
            bool dataAveragedAtLeastOneTime = m_DataAveragedAtLeastOneTime;
            bool preambleAveragedAtLeastOneTime = m_PreambleAveragedAtLeastOneTime;
            bool overallAveragedAtLeastOneTime = m_OverallAveragedAtLeastOneTime;

            // Both vectors are sized to exactly 15 because each branch below writes 15 entries.
            // ReleaseArray shrinks them to zero, so without this resize the indexed writes would
            // land outside the vectors.
            m_PassFailV.Resize(15);
            m_PassFailVDisp.Resize(15);

            // With nothing averaged yet, the measurement is reported as failed, and every entry of
            // both vectors is set to 1, the failure code used in both.
            if (m_AveragedAtLeastOneTime == false)
            {
                m_PassFail.Value = false;

                // The fail-result parameter is written here only when it exists.
                if (m_calcClimitsFailResult != null)
                {
                    m_calcClimitsFailResult.Value = true;
                }

                for (int i = 0; i < m_PassFailV.Length; i++)
                {
                    m_PassFailV[i] = 1;
                }

                // The summary vector is published as a list value before the display vector is
                // filled and published the same way.
                m_vresPassFailTrace.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_PassFailV);
                for (int i = 0; i < m_PassFailVDisp.Length; i++)
                {
                    m_PassFailVDisp[i] = 1;
                }

                m_vresPassFailTrace_disp.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_PassFailVDisp);

                // Returning early skips every individual limit comparison.
                return;
            }
            else
            {
                // Data results take part only in Active slots, and overall results only when
                // overall rho is switched On. In any other case their checks below can never fail.
                dataAveragedAtLeastOneTime = (dataAveragedAtLeastOneTime && (MeasSlotTypeEnum)this.m_MeasSlotType.Value == MeasSlotTypeEnum.Active);
                overallAveragedAtLeastOneTime = (overallAveragedAtLeastOneTime && (this.m_RhoOverallState.Value == Keysight.SA.Data.OnOffValue.On));

                // Rho fails when the averaged value is below its limit. Both overall results, all1
                // and all2, are compared with the same overall limit, and the combined overall
                // flag fails if either one fails.
                meetPilotRho = m_sresAvgRho_pilot.Value < m_rhoPilotLimit.Value;
                meetMACRho = m_sresAvgRho_MAC.Value < m_rhoMACLimit.Value;
                meetDataRho = m_sresAvgRho_data.Value < m_rhoDataLimit.Value;
                meetPreambleRho = m_sresAvgRho_preamble.Value < m_rhoPreambleLimit.Value;
                meetOverallRho = m_sresAvgRho_all1.Value < m_rhoOverallLimit.Value;
                bool meetOverallRho_2 = m_sresAvgRho_all2.Value < m_rhoOverallLimit.Value;
                bool meetOverallRho_Total = meetOverallRho || meetOverallRho_2;

                // A channel that was never averaged cannot fail rho, whatever its stale scalar
                // holds.
                meetPilotRho = pilotAveragedAtLeastOneTime ? meetPilotRho : false;
                meetMACRho = macAveragedAtLeastOneTime ? meetMACRho : false;
                meetDataRho = dataAveragedAtLeastOneTime ? meetDataRho : false;
                meetPreambleRho = preambleAveragedAtLeastOneTime ? meetPreambleRho : false;
                meetOverallRho = overallAveragedAtLeastOneTime ? meetOverallRho : false;
                meetOverallRho_2 = overallAveragedAtLeastOneTime ? meetOverallRho_2 : false;
                meetOverallRho_Total = overallAveragedAtLeastOneTime ? meetOverallRho_Total : false;

                // Combines the pilot, MAC, data, preamble and combined overall rho failures into
                // the single rho entry of the summary vector.
                bool meetPilotRho_1 = meetPilotRho || meetMACRho || meetDataRho || meetPreambleRho || meetOverallRho_Total;

                bool meetPilotEvm_1 = false;
                bool meetMacEvm_1 = false;
                bool meetDataEvm_1 = false;
                bool meetPreEvm_1 = false;
                bool meetAll1Evm_1 = false;
                bool meetAll2Evm_1 = false;

                // RMS EVM fails when the averaged RMS value is above the shared RMS EVM limit.
                // Each channel is tested only if it has been averaged, and the overall check
                // covers both all1 and all2.
                if (pilotAveragedAtLeastOneTime)
                    meetPilotEvm_1 = m_rmsEVMLimit.Value < m_sresAvgEvmRms_pilot.Value;
                if (macAveragedAtLeastOneTime)
                    meetMacEvm_1 = m_rmsEVMLimit.Value < m_sresAvgEvmRms_MAC.Value;
                if (dataAveragedAtLeastOneTime)
                    meetDataEvm_1 = m_rmsEVMLimit.Value < m_sresAvgEvmRms_data.Value;
                if (preambleAveragedAtLeastOneTime)
                    meetPreEvm_1 = m_rmsEVMLimit.Value < m_sresAvgEvmRms_preamble.Value;
                if (overallAveragedAtLeastOneTime)
                {
                    meetAll1Evm_1 = m_rmsEVMLimit.Value < m_sresAvgEvmRms_all1.Value;
                    meetAll2Evm_1 = m_rmsEVMLimit.Value < m_sresAvgEvmRms_all2.Value;
                }

                // One EVM failure on any channel fails the summary EVM entry.
                bool meetAvgEVM = meetPilotEvm_1 || meetMacEvm_1 || meetDataEvm_1 || meetPreEvm_1 || meetAll1Evm_1 || meetAll2Evm_1;


                // Peak EVM follows the same per-channel pattern as RMS EVM, but uses peak-hold
                // values against the peak EVM limit.
                bool meetPilotPkEvm_1 = false;
                bool meetMacPkEvm_1 = false;
                bool meetDataPkEvm_1 = false;
                bool meetPrePkEvm_1 = false;
                bool meetAll1PkEvm_1 = false;
                bool meetAll2PkEvm_1 = false;
                if (pilotAveragedAtLeastOneTime)
                    meetPilotPkEvm_1 = m_peakEVMLimit.Value < m_sresPkHoldEvmPeak_pilot.Value;
                if (macAveragedAtLeastOneTime)
                    meetMacPkEvm_1 = m_peakEVMLimit.Value < m_sresPkHoldEvmPeak_MAC.Value;
                if (dataAveragedAtLeastOneTime)
                    meetDataPkEvm_1 = m_peakEVMLimit.Value < m_sresPkHoldEvmPeak_data.Value;
                if (preambleAveragedAtLeastOneTime)
                    meetPrePkEvm_1 = m_peakEVMLimit.Value < m_sresPkHoldEvmPeak_preamble.Value;
                if (overallAveragedAtLeastOneTime)
                {
                    meetAll1PkEvm_1 = m_peakEVMLimit.Value < m_sresPkHoldEvmPeak_all1.Value;
                    meetAll2PkEvm_1 = m_peakEVMLimit.Value < m_sresPkHoldEvmPeak_all2.Value;
                }

                bool meetPeakEVM = meetPilotPkEvm_1 || meetMacPkEvm_1 || meetDataPkEvm_1 || meetPrePkEvm_1 || meetAll1PkEvm_1 || meetAll2PkEvm_1;

                // The pilot peak-hold frequency error is turned into an absolute ppm value
                // relative to the center frequency. For example, a -50 Hz error at a 1e9 Hz center
                // gives |-50 / 1e9 * 1e6| = 0.05 ppm.
                Keysight.SA.Data.IFrequencyParameter centerFreqParam = m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency");
                double pilotFrequencyErrorPPM = Math.Abs(m_sresPkHoldFrequencyError_pilot.Value / (double)centerFreqParam.Value * 1.0e6);

                // Frequency error fails when the ppm value is above the limit, and only once the
                // pilot has been averaged.
                meetFreqError = m_freqErrorLimit.Value < (pilotFrequencyErrorPPM);
                meetFreqError = pilotAveragedAtLeastOneTime ? meetFreqError : false;

                // On the Aux input, frequency error is never reported as a failure.
                if (Utils.IoUtils.InputPortValue == SignalInput.Aux)
                {
                    meetFreqError = false;
                }

                // MAC inactive power fails when the averaged maximum inactive power is above its
                // maximum limit.
                if (macAveragedAtLeastOneTime)
                {
                    meetMacInactivePower = m_maxMACInactivePwrLimit.Value < m_sresAvgMaxMacInactivePower.Value;
                }
                else
                {
                    meetMacInactivePower = false;
                }

                // Data active power can fail in two directions: the averaged maximum above the
                // maximum limit, or the averaged minimum below the minimum limit.
                if (dataAveragedAtLeastOneTime)
                {
                    meetDataActivePower = m_maxDataActivePwrLimit.Value < m_sresAvgMaxDataActivePower.Value;
                    meetDataMinPower = m_minDataActivePwrLimit.Value > m_sresAvgMinDataActivePower.Value;
                }
                else
                {
                    meetDataActivePower = meetDataMinPower = false;
                }

                meetPilotTimingOff = false;
                // The pilot timing check is skipped, and so never fails, when the trigger source
                // is AssetFile.
                if ((TriggerSource)m_TriggerSource.Value != TriggerSource.AssetFile)
                {
                    // The limit is multiplied by 1e6 before it is compared with the absolute
                    // averaged offset. A limit of 3e-6 therefore becomes 3, and the check fails
                    // when |offset| is greater than 3.
                    double pilotTimeOffValue = m_pilotOffsetLimit.Value * 1e6;
                    meetPilotTimingOff = pilotTimeOffValue < Math.Abs(m_sresAvgTimeOffset_pilot.Value);
                    meetPilotTimingOff = pilotAveragedAtLeastOneTime ? meetPilotTimingOff : false;
                }

                bool meetChTimingM = false;
                bool meetChTimingD = false;
                bool meetChPhaseM = false;
                bool meetChPhaseD = false;

                bool meetChTiming_1 = false;
                bool meetChPhase_1 = false;

                // Channel timing and phase are checked only while the multi-channel estimator is
                // On. Each of the four checks is gated by its own averaged flag rather than the
                // channel flags used above.
                if (this.m_multiChannelEstimator.Value == Keysight.SA.Data.OnOffValue.On)
                {
                    if (this.m_TimingMacAveragedAtLeastOneTime)
                        meetChTimingM = m_timingLimit.Value * 1e9 < m_sresAvgMaxChTimingOffset_MAC.Value;
                    if (this.m_TimingDataAveragedAtLeastOneTime)
                        meetChTimingD = m_timingLimit.Value * 1e9 < m_sresAvgMaxChTimingOffset_data.Value;

                    if (this.m_PhaseMacAveragedAtLeastOneTime)
                        meetChPhaseM = m_phaseLimit.Value < m_sresAvgMaxChPhaseOffset_MAC.Value;
                    if (this.m_PhaseDataAveragedAtLeastOneTime)
                        meetChPhaseD = m_phaseLimit.Value < m_sresAvgMaxChPhaseOffset_data.Value;

                    meetChTiming_1 = meetChTimingM || meetChTimingD;
                    meetChPhase_1 = meetChPhaseM || meetChPhaseD;
                }
                else
                {
                    meetChTiming_1 = meetChPhase_1 = false;
                }

                // Also fails when averaging is on but the average counter is still zero.
                bool meetRestartCountLimit = (m_averageCounter.Value == 0) && (m_averageState.Value);

                // A single failed check fails the whole measurement. The fail-result parameter
                // always holds the opposite of the pass flag.
                if (meetAvgEVM || meetPeakEVM || meetPilotRho_1 || meetFreqError || meetChTiming_1 || meetChPhase_1 || meetPilotTimingOff || meetMacInactivePower || meetDataActivePower || meetDataMinPower || meetRestartCountLimit)
                {
                    m_calcClimitsFailResult.Value = true;
                    m_PassFail.Value = false;
                }
                else
                {
                    m_calcClimitsFailResult.Value = false;
                    m_PassFail.Value = true;
                }

                // Summary vector layout, with 1 for fail and 0 otherwise. Indexes 0 to 9 hold RMS
                // EVM, peak EVM, combined rho, frequency error, channel timing, channel phase,
                // pilot timing, MAC inactive power, data max power and data min power. Indexes 10
                // to 14 hold pilot, MAC, data, preamble and combined overall rho.
                int svIdx = 0;
                m_PassFailV[svIdx++] = meetAvgEVM ? 1 : 0;
                m_PassFailV[svIdx++] = meetPeakEVM ? 1 : 0;
                m_PassFailV[svIdx++] = meetPilotRho_1 ? 1 : 0;
                m_PassFailV[svIdx++] = meetFreqError ? 1 : 0;
                m_PassFailV[svIdx++] = meetChTiming_1 ? 1 : 0;
                m_PassFailV[svIdx++] = meetChPhase_1 ? 1 : 0;
                m_PassFailV[svIdx++] = meetPilotTimingOff ? 1 : 0;
                m_PassFailV[svIdx++] = meetMacInactivePower ? 1 : 0;
                m_PassFailV[svIdx++] = meetDataActivePower ? 1 : 0;
                m_PassFailV[svIdx++] = meetDataMinPower ? 1 : 0;
                m_PassFailV[svIdx++] = meetPilotRho ? 1 : 0;
                m_PassFailV[svIdx++] = meetMACRho ? 1 : 0;
                m_PassFailV[svIdx++] = meetDataRho ? 1 : 0;
                m_PassFailV[svIdx++] = meetPreambleRho ? 1 : 0;
                m_PassFailV[svIdx++] = meetOverallRho_Total ? 1 : 0;

                m_vresPassFailTrace.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_PassFailV);

                // For the first three display entries, the rho, EVM and peak EVM verdicts come
                // from the channel chosen for display. Channel timing and phase are shown only for
                // MAC and Data. Any other selection falls to default and leaves all five as not
                // failed.
                bool dispRho = false;
                bool dispEvm = false;
                bool dispPkEvm = false;
                bool dispMACChTiming = false;
                bool dispMACChPhase = false;
                switch ((Enum_RhoCdma1xev_Disp_DiaplayChannelType)m_DisplayChType.Value)
                {
                    case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Pilot:
                        dispRho = meetPilotRho;
                        dispEvm = meetPilotEvm_1;
                        dispPkEvm = meetPilotPkEvm_1;
                        dispMACChTiming = false;
                        dispMACChPhase = false;
                        break;
                    case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall1:
                        dispRho = meetOverallRho;
                        dispEvm = meetAll1Evm_1;
                        dispPkEvm = meetAll1PkEvm_1;
                        dispMACChTiming = false;
                        dispMACChPhase = false;
                        break;
                    case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall2:
                        dispRho = meetOverallRho_2;
                        dispEvm = meetAll2Evm_1;
                        dispPkEvm = meetAll2PkEvm_1;
                        dispMACChTiming = false;
                        dispMACChPhase = false;
                        break;
                    case Enum_RhoCdma1xev_Disp_DiaplayChannelType.MAC:
                        dispRho = meetMACRho;
                        dispEvm = meetMacEvm_1;
                        dispPkEvm = meetMacPkEvm_1;
                        dispMACChTiming = meetChTimingM;
                        dispMACChPhase = meetChPhaseM;
                        break;
                    case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Data:
                        dispRho = meetDataRho;
                        dispEvm = meetDataEvm_1;
                        dispPkEvm = meetDataPkEvm_1;
                        dispMACChTiming = meetChTimingD;
                        dispMACChPhase = meetChPhaseD;
                        break;
                    case Enum_RhoCdma1xev_Disp_DiaplayChannelType.Preamble:
                        dispRho = meetPreambleRho;
                        dispEvm = meetPreEvm_1;
                        dispPkEvm = meetPrePkEvm_1;
                        dispMACChTiming = false;
                        dispMACChPhase = false;
                        break;
                    default:
                        break;
                }

                // The display vector uses 1 for fail and -1 otherwise, unlike the 0 used in the
                // summary vector. It also has its own order: selected rho, EVM, peak EVM,
                // frequency error, pilot timing, channel timing, channel phase, MAC inactive
                // power, data max power, data min power, then pilot, MAC, data, overall1 and
                // overall2 rho.
                int svIdx2 = 0;
                m_PassFailVDisp[svIdx2++] = dispRho ? 1 : -1;
                m_PassFailVDisp[svIdx2++] = dispEvm ? 1 : -1;
                m_PassFailVDisp[svIdx2++] = dispPkEvm ? 1 : -1;
                m_PassFailVDisp[svIdx2++] = meetFreqError ? 1 : -1;
                m_PassFailVDisp[svIdx2++] = meetPilotTimingOff ? 1 : -1;
                m_PassFailVDisp[svIdx2++] = dispMACChTiming ? 1 : -1;
                m_PassFailVDisp[svIdx2++] = dispMACChPhase ? 1 : -1;
                m_PassFailVDisp[svIdx2++] = meetMacInactivePower ? 1 : -1;
                m_PassFailVDisp[svIdx2++] = meetDataActivePower ? 1 : -1;
                m_PassFailVDisp[svIdx2++] = meetDataMinPower ? 1 : -1;
                m_PassFailVDisp[svIdx2++] = meetPilotRho ? 1 : -1;
                m_PassFailVDisp[svIdx2++] = meetMACRho ? 1 : -1;
                m_PassFailVDisp[svIdx2++] = meetDataRho ? 1 : -1;
                m_PassFailVDisp[svIdx2++] = meetOverallRho ? 1 : -1;
                m_PassFailVDisp[svIdx2++] = meetOverallRho_2 ? 1 : -1;

                m_vresPassFailTrace_disp.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_PassFailVDisp);
            }


        }

        /// <summary>
        /// First resets the published display vectors through FreeTraces, then shrinks every
        /// working buffer to zero length and drops the per-channel average trace references. After
        /// this call, CheckLimit and the other writers must resize a buffer again before indexing
        /// into it.
        /// </summary>
        private void ReleaseArray()
        {
            FreeTraces();

            m_IqTrace.Resize(0);
            m_ITrace.Resize(0);
            m_QTrace.Resize(0);
            m_IFullTrace.Resize(0);
            m_QFullTrace.Resize(0);
            m_IqDispTrace.Resize(0);
            m_IqFullDispTrace.Resize(0);
            m_RetArray.Resize(0);
            m_ITraceArray.Resize(0);
            m_QTraceArray.Resize(0);
            m_DescrambledIqTraceV.Resize(0);
            m_ChipPowerTraceV.Resize(0);
            m_ChipPowerTraceInWv.Resize(0);
            m_IqWaveformTraceV.Resize(0);
            m_EvmPilot.Resize(0);
            m_MagErrPilot.Resize(0);
            m_PhaseErrPilot.Resize(0);
            m_MeasIqPilot.Resize(0);
            m_MeasDscrmblIqPilot.Resize(0);
            m_EvmMac.Resize(0);
            m_MagErrMac.Resize(0);
            m_PhaseErrMac.Resize(0);
            m_MeasIqMac.Resize(0);
            m_MeasDscrmblIqMac.Resize(0);
            m_EvmData.Resize(0);
            m_MagErrData.Resize(0);
            m_PhaseErrData.Resize(0);
            m_MeasIqData.Resize(0);
            m_MeasDscrmblIqData.Resize(0);
            m_EvmPreamble.Resize(0);
            m_MagErrPreamble.Resize(0);
            m_PhaseErrPreamble.Resize(0);
            m_MeasIqPreamble.Resize(0);
            m_MeasDscrmblIqPreamble.Resize(0);
            m_EvmAll1.Resize(0);
            m_MagErrAll1.Resize(0);
            m_PhaseErrAll1.Resize(0);
            m_MeasIqAll1.Resize(0);
            m_MeasDscrmblIqAll1.Resize(0);
            m_EvmAll2.Resize(0);
            m_MagErrAll2.Resize(0);
            m_PhaseErrAll2.Resize(0);
            m_MeasIqAll2.Resize(0);
            m_MeasDscrmblIqAll2.Resize(0);
            m_PreparedcdpVPilot.Resize(0);
            m_PreparedcdpActivePilot.Resize(0);
            m_PreparedcdpVMac.Resize(0);
            m_PreparedcdpActiveMac.Resize(0);
            m_PreparedcdpVData.Resize(0);
            m_PreparedcdpActiveData.Resize(0);
            m_PreparedcdpVPreamble.Resize(0);
            m_PreparedcdpActivePreamble.Resize(0);
            m_CdpVDisp.Resize(0);
            m_CdpActiveDisp.Resize(0);
            m_CdpowerV.Resize(0);
            m_CdpActiveV.Resize(0);
            m_CdpBarWidthV.Resize(0);
            m_CdpSymbolRateV.Resize(0);
            m_ActChPilot.Resize(0);
            m_ActChMac.Resize(0);
            m_ActChData.Resize(0);
            m_ActChPreamble.Resize(0);
            m_ActChOverall.Resize(0);
            m_ActChDisp.Resize(0);
            // These average and code-domain trace fields are set to null rather than resized. Any
            // code that reads them afterward has to rebuild or reassign them first.
            m_CdpVPilot = null;
            m_CdpActivePilot = null;
            m_CdpVMac = null;
            m_CdpActiveMac = null;
            m_CdpVData = null;
            m_CdpActiveData = null;
            m_CdpVPreamble = null;
            m_CdpActivePreamble = null;
            m_CdpVOverall = null;
            m_CdpActiveOverall = null;
            m_CdeITraceForAveragePilot = null;
            m_CdeQTraceForAveragePilot = null;
            m_CdeITraceForAverageMac = null;
            m_CdeQTraceForAverageMac = null;
            m_CdeITraceForAverageData = null;
            m_CdeQTraceForAverageData = null;
            m_CdeITraceForAveragePreamble = null;
            m_CdeQTraceForAveragePreamble = null;
            m_CdpIActiveTraceForAverageData = null;
            m_CdpIActiveTraceForAverageMac = null;
            m_CdpITraceForAverageData = null;
            m_CdpITraceForAverageMac = null;
            m_CdpQActiveTraceForAverageData = null;
            m_CdpQActiveTraceForAverageMac = null;
            m_CdpQTraceForAverageData = null;
            m_CdpQTraceForAverageMac = null;
            m_ScalarResults.Resize(0);
            m_AvgScalarSummary.Resize(0);
            m_PkScalarSummary.Resize(0);
            m_AvgScalarPilot.Resize(0);
            m_AvgScalarMac.Resize(0);
            m_AvgScalarData.Resize(0);
            m_AvgScalarPreamble.Resize(0);
            m_AvgScalarAll1.Resize(0);
            m_AvgScalarAll2.Resize(0);
            m_PkScalarPilot.Resize(0);
            m_PkScalarMac.Resize(0);
            m_PkScalarData.Resize(0);
            m_PkScalarPreamble.Resize(0);
            m_PkScalarAll1.Resize(0);
            m_PkScalarAll2.Resize(0);
            m_SlotScalarPilot.Resize(0);
            m_SlotScalarMac.Resize(0);
            m_SlotScalarData.Resize(0);
            m_SlotScalarPreamble.Resize(0);
            m_SlotScalarAll1.Resize(0);
            m_SlotScalarAll2.Resize(0);

            // The pass/fail vectors are emptied as well, which is why CheckLimit resizes both of
            // them to 15 on entry.
            m_PassFailV.Resize(0);
            m_PassFailVDisp.Resize(0);
        }

        /// <summary>
        /// Replaces each published IQ and polar vector with the same one-element list. The list is
        /// built from a segment of length 1 that the array manager allocates over a fresh
        /// one-element array, so the previous, possibly large, trace data is no longer published.
        /// </summary>
        private void FreeTraces()
        {
            double[] doubleArray = new double[1];
            ArrayManager<double> test = new ArrayManager<double>(doubleArray);
            ArraySegmentEx<double> tmp = new ArraySegmentEx<double>();
            test.AllocSegment(tmp, doubleArray.Length);

            m_vresIqDispTrace.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(tmp);

            m_vresIqCompensatedVector.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(tmp);
            m_IPolarVector.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(tmp);
            m_QPolarVector.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(tmp);
            m_IFullPolarVector.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(tmp);
            m_QFullPolarVector.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(tmp);
        }
        #endregion
    }
}
