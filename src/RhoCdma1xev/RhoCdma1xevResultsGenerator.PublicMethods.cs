using System;
using Agilent.Common.MemoryManager;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.MAC;
using BriroDor.Utils;
using BriroDor.Vsa;

using Keysight.SA.Data;

namespace BriroDor.Measurements.RhoCdma1xev
{
    /// <summary>
    /// This class generates and manages the Rho measurement results
    /// </summary>
    public partial class RhoCdma1xevResultsGenerator
    {    
        #region Filter

        /// <summary>
        /// Gets the impulse response of a root raised cosine filter
        /// </summary>
        /// <returns></returns>
        private double[] GetImpulseResponse()
        {
            // Half-width of the filter in samples; the response holds 2 * 24 + 1 = 49 taps so that
            // one tap sits at the centre.
            int filterLength = 24;
            int length = filterLength * 2 + 1;
            double[] impulseData = new double[length];
            // InterpolatedTrace reads tap (points per chip) * (6 + t), so the taps run from
            // t = -6 chips in steps of 1 / (points per chip) and its centre tap lands on t = 0.
            double ot = 1.0 / m_PointsPerChip.Value;
            double t = -6.0;
            for (int i = 0; i < length; i++)
            {
                // The 0.22 passed with t is the roll-off factor of the root raised cosine shape.
                impulseData[i] = MathUtilities.sinc(t, 0.22);
                t += ot;
            }

            return impulseData;
        }

        #endregion

        #region Public Methods & Properties

        /// <summary>
        /// Gets and sets the IsAborted flag.
        /// </summary>
        public bool IsAborted
        {
            get
            {
                return m_IsAborted;
            }
            set
            {
                m_IsAborted = value;
            }
        }

        /// <summary>
        /// Gets and sets the sync error flag.
        /// </summary>
        /// 
        public bool IsSyncError
        {
            get
            {
                return m_IsSyncError;
            }
            set
            {
                m_IsSyncError = value;
            }
        }

        /// <summary>
        /// Gets the Pass On Post Process flag. 
        /// The Layout will wait until this flag returns 'true' to reschedule the Mac for the next capture.
        /// </summary>
        public bool IsPassOnPostProcess
        {            
            get { return m_IsPassOnPostProcess; }          
        }

        /// <summary>
        /// Restarts measurement go on results.
        /// </summary>
        /// <param name="forceReset">
        /// Whether or not to force the 'reset go' on results.
        /// </param>
        public void RestartGo(bool forceReset)
        {
            // When forceReset is true, averageCounter is cleared
            if (!m_averageState.Value || forceReset)
            {
                // If averaging is off or a reset is forced, the counter is zeroed, and the block
                // below then clears every accumulated average and peak result.
                m_averageCounter.Value = 0;
            }

            // A zero counter marks the start of a new averaging run, whether it was zeroed just
            // above or was already zero, so the preamble average count and the average/peak
            // accumulators restart together.
            if (m_averageCounter.Value == 0)
            {
                m_avgNumForPreamble = 0;
                ResetAvgPkResults();
            }

            // get coefficient to convert volts squared to mW, for EVM normalization to
            // reference level target power
            double voltsSqToDbmCoefficient = IoUtils.GetVoltsSqToDbmForInput();
            // This converts the dB coefficient into a linear factor, 10^(dB/10). For example, a
            // value of 13 dB gives about 19.95.
            m_CoefficientVoltSqrToMilliW = Math.Pow(10, voltsSqToDbmCoefficient / 10.0);
        }

        /// <summary>
        /// Performs First Slot Go steps.
        /// </summary>
        public void FirstSlotGo()
        {
            // The first-slot index is copied from the MAC scalar result before any check is made,
            // so it must be validated on the next step.
            m_sresFirstSlotNum.Value = m_MacMeas.PilotFirstPcgIndexSr;

            // clear the value when scalar result to estimate the first slot is wrong... 
            if (m_sresFirstSlotNum.Value < 0)
            {
                // A negative index is replaced with int.MinValue, which is the value that marks
                // the first-slot result as invalid rather than leaving a misleading small
                // negative.
                m_sresFirstSlotNum.Value = int.MinValue;
            }

            // set ChipPower Result to pass to the ListResult array since layout is going to search through the array
            //    We need to convert it into the measurement parameter unit because it is not OUT_ENG anmore.
            PutChipPowerResultToListArrayManager(
                m_vresChipPowerTrace,
                m_ChipPowerTraceV,
                m_ChipPowerTraceInWv,
                m_MacMeas.ChipPowerTraceV,
                2048);
        }
        /// <summary>
        /// Performs result go steps.
        /// </summary>
        public void ResultsGo(bool measDesiredSlot, bool isMacExecuted)
        {
            // Just finish reset (pass through) the acquisition processing.
            if (m_IsAborted)
            {
                // After an abort, all post-processing is skipped, including setting the
                // pass-on-post-process flag, so the layout does not reschedule from this call.
                return;
            }

            // calculation func. is executed only when pass (calcResultAvgPk() internally checks averaging counter)
            if (m_MacMeas.PassFail)
            {
                // Average and peak values only accumulate when the MAC actually ran on this pass.
                // A passing result with no new MAC run still clears the sync error.
                if (isMacExecuted)
                {
                    CalcResultAvgPk();
                }
                m_IsSyncError = false;
            }
            else
            {
                // we need to reset transient MAC results (peak hold/scalar results/evm related)
                ResetAvgPkScalerResults();
                // for single status monitor: we need to reset it. for drawing trace, this is not necessary.
                InitLatestScalarResults();
                // When the MAC fails, the transient scalar results are cleared before they are
                // published below, so the SCPI query and the limit check see reset values rather
                // than stale ones.
                m_IsSyncError = true;
            }

            // Update scalar measurement results to be returned to the VISA Client
            SetResultsToScpiCommand();

            // The limit check runs after the SCPI results are set and before the display update,
            // so the display reflects this pass's pass/fail state.
            CheckLimit();

            // if desired MAC results are avilable, calculate time/phase offset (meas-spec)
            // Calculate MeasTime/PhaseOffsets Statistics (avg and PkPk)
            if (measDesiredSlot)
            {
                // Time and phase offset statistics are computed only for the desired slot; on
                // other slots they keep their previous values.
                CalcMeasOffsetMetrics();
            }

            // Update Display Results
            SetDisplayResults();

            // This is set last so the layout reschedules the MAC only after every result of this
            // pass has been published.
            m_IsPassOnPostProcess = true;
        }

        public void PrepareResources()
        {
            // Both preparing and releasing resources start by releasing the arrays, so any earlier
            // allocation is dropped first.
            ReleaseArray();
        }

        public void ReleaseResources()
        {
            ReleaseArray();
        }

        /// <summary>
        /// This function is to allocate segment array(s) that the instance of this class use
        /// </summary>
        private void OnAllocateArraySegments(object sender, EventArgs e)
        {
            int maxSymbols = 2048 * m_PointsPerChip.Value;

            AllocSegment(m_IqTrace, 4096);
            AllocSegment(m_ITrace, maxSymbols);
            AllocSegment(m_QTrace, maxSymbols);
            AllocSegment(m_IFullTrace, maxSymbols);
            AllocSegment(m_QFullTrace, maxSymbols);
            AllocSegment(m_IqDispTrace, maxSymbols * 2);
            AllocSegment(m_IqFullDispTrace, maxSymbols * 2);
            AllocSegment(m_RetArray, maxSymbols * 2);
            AllocSegment(m_ITraceArray, maxSymbols);
            AllocSegment(m_QTraceArray, maxSymbols);
           
            // The fixed sizes here run 10 above the nominal length, as in 2048 + 10 = 2058 and
            // 4096 + 10 = 4106; these 2058 and 4106 sizes must match what the MAC copies into
            // them.
            AllocSegment(m_DescrambledIqTraceV, 4106);
            AllocSegment(m_ChipPowerTraceV, 2058);
            AllocSegment(m_ChipPowerTraceInWv, 2058);
            AllocSegment(m_IqWaveformTraceV, 4106);
            

            AllocSegment(m_EvmPilot, 2058);
            AllocSegment(m_MagErrPilot, 2058);
            AllocSegment(m_PhaseErrPilot, 2058);
            AllocSegment(m_MeasIqPilot, 4106);
            AllocSegment(m_MeasDscrmblIqPilot, 4106);
           
            AllocSegment(m_EvmMac, 2058);
            AllocSegment(m_MagErrMac, 2058);
            AllocSegment(m_PhaseErrMac, 2058);
            AllocSegment(m_MeasIqMac, 4106);
            AllocSegment(m_MeasDscrmblIqMac, 4106);
            
            AllocSegment(m_EvmData, 2058);
            AllocSegment(m_MagErrData, 2058);
            AllocSegment(m_PhaseErrData, 2058);
            AllocSegment(m_MeasIqData, 4106);
            AllocSegment(m_MeasDscrmblIqData, 4106);
            
            AllocSegment(m_EvmPreamble, 2058);
            AllocSegment(m_MagErrPreamble, 2058);
            AllocSegment(m_PhaseErrPreamble, 2058);
            AllocSegment(m_MeasIqPreamble, 4106);
            AllocSegment(m_MeasDscrmblIqPreamble, 4106);
            
            AllocSegment(m_EvmAll1, 2058);
            AllocSegment(m_MagErrAll1, 2058);
            AllocSegment(m_PhaseErrAll1, 2058);
            AllocSegment(m_MeasIqAll1, 4106);
            AllocSegment(m_MeasDscrmblIqAll1, 4106);
            
            AllocSegment(m_EvmAll2, 2058);
            AllocSegment(m_MagErrAll2, 2058);
            AllocSegment(m_PhaseErrAll2, 2058);
            AllocSegment(m_MeasIqAll2, 4106);
            AllocSegment(m_MeasDscrmblIqAll2, 4106);
            
            AllocSegment(m_PreparedcdpVPilot, 64);
            AllocSegment(m_PreparedcdpActivePilot, 64);
            AllocSegment(m_PreparedcdpVMac, 256);
            AllocSegment(m_PreparedcdpActiveMac, 256);
            AllocSegment(m_PreparedcdpVData, 32);
            AllocSegment(m_PreparedcdpActiveData, 32);
            AllocSegment(m_PreparedcdpVPreamble, 256);
            AllocSegment(m_PreparedcdpActivePreamble, 256);
            AllocSegment(m_CdpVDisp, 256);
            AllocSegment(m_CdpActiveDisp, 256);
            AllocSegment(m_CdpowerV, 256);
            AllocSegment(m_CdpActiveV, 256);
            AllocSegment(m_CdpBarWidthV, 256);
            AllocSegment(m_CdpSymbolRateV, 256);
            
            AllocSegment(m_ActChPilot, 512);
            AllocSegment(m_ActChMac, 2048);
            AllocSegment(m_ActChData, 256);
            AllocSegment(m_ActChPreamble, 2048);
            AllocSegment(m_ActChOverall, 2048);
            AllocSegment(m_ActChDisp, 2048);
            
            AllocSegment(m_ScalarResults, 32);
            AllocSegment(m_AvgScalarSummary, 14);
            AllocSegment(m_PkScalarSummary, 14);

            // Each scalar block has a fixed number of entries per channel part, and the average
            // and peak blocks must keep the same size as each other for the same part.
            AllocSegment(m_AvgScalarPilot, 9);
            AllocSegment(m_AvgScalarMac, 13);
            AllocSegment(m_AvgScalarData, 15);
            AllocSegment(m_AvgScalarPreamble, 9);
            AllocSegment(m_AvgScalarAll1, 7);
            AllocSegment(m_AvgScalarAll2, 7);

            AllocSegment(m_PkScalarPilot, 9);
            AllocSegment(m_PkScalarMac, 13);
            AllocSegment(m_PkScalarData, 15);
            AllocSegment(m_PkScalarPreamble, 9);
            AllocSegment(m_PkScalarAll1, 7);
            AllocSegment(m_PkScalarAll2, 7);

            AllocSegment(m_SlotScalarPilot, 11);
            AllocSegment(m_SlotScalarMac, 15);
            AllocSegment(m_SlotScalarData, 18);
            AllocSegment(m_SlotScalarPreamble, 12);
            AllocSegment(m_SlotScalarAll1, 19);
            AllocSegment(m_SlotScalarAll2, 19);

            AllocSegment(m_PassFailV, 15);
            AllocSegment(m_PassFailVDisp, 15);
        }

        /// <summary>
        /// Every segment starts at length 0 after allocation, so a reader can tell that no valid
        /// result exists until data is written.
        /// </summary>
        protected void AllocSegment<T>(ArraySegmentEx<T> segmentToAllocate, int maxLength)
        {
            // We are resetting to 0 after allocation to denote no valid result data
            m_arrManObserver.AllocSegment(segmentToAllocate, maxLength).Resize(0);
        }

        /// <summary>
        /// Adding the parent ArrayManagerObserver when available
        /// </summary>
        /// <param name="parentArrManObserver"></param>
        public void AddParentArrayManagerObserver(IArrayManagerObserver parentArrManObserver)
        {
            m_arrManObserver.AddParentArrayManagerObserver(parentArrManObserver);
        }

        #region peak hold related functions (ref Phoenix 1xA measurement result generator for these funcs...)

        /// <summary>
        /// Resets Avg and Pk results
        /// </summary>
        private void ResetAvgPkResults()
        {
            InitTempResults(); // for pilot pn offest

            m_AccPkHoldAbsPkCdePilot.ClearCdpResult();
            m_AccPkHoldAbsPkCdeMac.ClearCdpResult();
            m_AccPkHoldAbsPkCdeData.ClearCdpResult();
            m_AccPkHoldAbsPkCdePreamble.ClearCdpResult();
            m_AccPkHoldAbsMaxMacInactivePower.ClearCdpResult();
            m_AccPkHoldAbsMaxDataActivePower.ClearCdpResult();
            m_AccPkHoldAbsMinDataActivePower.ClearCdpResult();

            m_AccPkHoldRelPkCdePilot.ClearCdpResult();
            m_AccPkHoldRelPkCdeMac.ClearCdpResult();
            m_AccPkHoldRelPkCdeData.ClearCdpResult();
            m_AccPkHoldRelPkCdePreamble.ClearCdpResult();
            m_AccPkHoldRelMaxMacInactivePower.ClearCdpResult();
            m_AccPkHoldRelMaxDataActivePower.ClearCdpResult();
            m_AccPkHoldRelMinDataActivePower.ClearCdpResult();

            bool repeatInTrace = false;
            // Exponential averaging does not repeat within the trace; every other averaging mode
            // does.
            if (m_averageMode.Value == ExpRepeatParameter.ExpRepeat.Exponential)
            {
                repeatInTrace = false;
            }
            else
            {
                repeatInTrace = true;
            }

            int type = (int)m_SubType.Value;

            // -----------------------------------------
            // pilot channel
            // -----------------------------------------
            int numMetricParts = 5;
            m_avgPeakCdePilot_I.Initializer(repeatInTrace, m_averageNumber.Value, numMetricParts);
            m_avgPeakCdePilot_Q.Initializer(repeatInTrace, m_averageNumber.Value, numMetricParts);

            // -----------------------------------------
            // MAC channel
            // -----------------------------------------
            numMetricParts = 6;
            // The MAC part has 7 metric parts for Forward or Auto link direction and 6 otherwise,
            // and the CDE and CDP accumulators share that count.
            if (type == (int)RhoCdma1xevLinkDirection.Forward || type == (int)RhoCdma1xevLinkDirection.Auto)
            {
                numMetricParts = 7;
            }

            // CDE
            m_avgPeakCdeMac_I.Initializer(repeatInTrace, m_averageNumber.Value, numMetricParts);
            m_avgPeakCdeMac_Q.Initializer(repeatInTrace, m_averageNumber.Value, numMetricParts);

            // CDP
            m_avgPeakCdpMac_I.Initializer(repeatInTrace, m_averageNumber.Value, numMetricParts);
            m_avgPeakCdpMac_Q.Initializer(repeatInTrace, m_averageNumber.Value, numMetricParts);

            // -----------------------------------------
            // data channel
            // -----------------------------------------
            numMetricParts = 4;

            // CDE
            m_avgPeakCdeData_I.Initializer(repeatInTrace, m_averageNumber.Value, numMetricParts);
            m_avgPeakCdeData_Q.Initializer(repeatInTrace, m_averageNumber.Value, numMetricParts);

            // CDP
            m_avgPeakCdpData_I.Initializer(repeatInTrace, m_averageNumber.Value, numMetricParts);
            m_avgPeakCdpData_Q.Initializer(repeatInTrace, m_averageNumber.Value, numMetricParts);
            
            // -----------------------------------------
            // preamble channel
            // -----------------------------------------
            numMetricParts = 5;
            // The preamble part has 6 metric parts for Forward, 7 for Auto and 5 otherwise.
            if (type == (int)RhoCdma1xevLinkDirection.Forward)
            {
                numMetricParts = 6;
            }
            else if (type == (int)RhoCdma1xevLinkDirection.Auto)
            {
                numMetricParts = 7;
            }

            // CDE
            m_avgPeakCdePreamble_I.Initializer(repeatInTrace, m_averageNumber.Value, numMetricParts);
            m_avgPeakCdePreamble_Q.Initializer(repeatInTrace, m_averageNumber.Value, numMetricParts);

        
            //flags are cleared
            m_AveragedAtLeastOneTime = false;
            // Clearing these flags makes the next pass treat each channel part as not yet
            // averaged, so its accumulation starts fresh.
            m_PilotAveragedAtLeastOneTime = false;
            m_MacAveragedAtLeastOneTime = false;
            m_DataAveragedAtLeastOneTime = false;
            m_PreambleAveragedAtLeastOneTime = false;
            m_OverallAveragedAtLeastOneTime = false;
            m_TimingMacAveragedAtLeastOneTime = false;
            m_TimingDataAveragedAtLeastOneTime = false;

            m_PhaseMacAveragedAtLeastOneTime = false;
            m_PhaseDataAveragedAtLeastOneTime = false;

            m_ExpMetAverageNumber = false;

        }

        #endregion peak hold end

        #endregion
    }
}
