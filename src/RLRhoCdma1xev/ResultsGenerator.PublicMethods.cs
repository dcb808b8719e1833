/*
 * Resolves named parameter handles from a data proxy and then runs the post-processing pipeline
 * for a reverse-link rho measurement on each acquisition. Initialize must run before Go, because
 * Go and its helpers read the handles it stores (for example m_averageCounter.Value).
 * PrepareResources empties the working segments and resets per-run arrays. Go runs the MAC
 * calculation through RunBebop, and only if that succeeds and no abort is flagged does it go on to
 * averaging, offset metrics, code domain, scalar results and limit checks. IsAborted and
 * IsSyncError are flags shared between the caller and Go and RunBebop. OnAllocateArraySegments
 * reserves each segment's maximum capacity through the array manager observer.
 */
using System;
using Agilent.Common.MemoryManager;
using BriroDor.MAC;
using BriroDor.MAC.EVDO;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public partial class ResultsGenerator
    {
        /// <summary>
        /// Looks up every parameter handle by its exact string key and caches it in a field, so a
        /// key must match the name registered in the data proxy. It only reads handles; it reads no
        /// values. Call it again only if the proxy's parameter objects are replaced.
        /// </summary>
        public void Initialize()
        {
            // Get parameters from data proxy object.

            // Summary parameters
            m_averageState = m_data.SafeGet<IBooleanParameter>("Average State");
            m_averageCounter = m_data.SafeGet<IIntParameter>("Average Counter");
            // The physical layer subtype is read from the mode parameters rather than the
            // measurement parameters. It sits beside the ST0_1 and ST2_3 limit groups below.
            m_PlSubType = m_data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType"); 

            // Measurement setup parameters: averaging slots, capture interval, chip rate,
            // estimator switch and the measurement offset. The offset also has a separate LastLook
            // copy.
            m_AvgSlots = m_data.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Avg Slots");
            m_CapInterval = m_data.SafeGet<IIntParameter>("RLRhoCdma1xev_Meas_Capture Intvl");
            m_ChipRate = m_data.SafeGet<IFrequencyParameter>("RLRhoCdma1xev_Meas_Chip Rate");
            m_MultiChannelEstimator = m_data.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_Multi Channel Estimator");
            m_MeasOffset = m_data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Meas Offset");
            m_MeasOffsetLastLook = m_data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Meas Offset LastLook");
 
            // Limit set for subtypes 0 and 1. It has an RRI/pilot power tolerance and a data
            // channel gain that the ST2_3 set lacks.
            m_RMSEVMST01 = m_data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_RMS EVM ST0_1");
            m_PeakEvmST01 = m_data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Peak Evm ST0_1");
            m_RhoST01 = m_data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Rho ST0_1");
            m_PeakCDEST01 = m_data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Peak CDE ST0_1");
            m_FreqErrorST01 = m_data.SafeGet<IFrequencyParameter>("RLRhoCdma1xev_Meas_Freq Error ST0_1");                     
            m_PilotOffsetST01 = m_data.SafeGet<ITimeParameter>("RLRhoCdma1xev_Meas_Pilot Offset ST0_1");                      
            m_InactiveCDPST01 = m_data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Inactive CDP ST0_1");
            m_RRIPltPwrToleranceST01 = m_data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_RRI/Plt Pwr Tolerance ST0_1");
            m_ActiveCDPToleranceST01 = m_data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Active CDP Tolerance ST0_1");
            m_DRCChanGainST01 = m_data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_DRC Chan Gain ST0_1");
            m_ACKChanGainST01 = m_data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_ACK Chan Gain ST0_1");
            m_DataChanGainST01 = m_data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Data Chan Gain ST0_1");

            // Limit set for subtypes 2 and 3. Unlike ST0_1, it adds RRI, DSC, T2P total and aux
            // pilot gains and has no RRI/pilot tolerance. Code that picks a set by subtype cannot
            // treat the two groups as the same shape.
            m_RMSEVMST23 = m_data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_RMS EVM ST2_3");
            m_PeakEvmST23 = m_data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Peak Evm ST2_3");
            m_RhoST23 = m_data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Rho ST2_3");
            m_PeakCDEST23 = m_data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Peak CDE ST2_3");
            m_FreqErrorST23 = m_data.SafeGet<IFrequencyParameter>("RLRhoCdma1xev_Meas_Freq Error ST2_3");
            m_PilotOffsetST23 = m_data.SafeGet<ITimeParameter>("RLRhoCdma1xev_Meas_Pilot Offset ST2_3");
            m_InactiveCDPST23 = m_data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Inactive CDP ST2_3");
            m_ActiveCDPToleranceST23 = m_data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Active CDP Tolerance ST2_3");
            m_DRCChanGainST23 = m_data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_DRC Chan Gain ST2_3");            
            m_RRIChanGainST23 = m_data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_RRI Chan Gain ST2_3");
            m_ACKChanGainST23 = m_data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_ACK Chan Gain ST2_3");
            m_DSCChanGainST23 = m_data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_DSC Chan Gain ST2_3");
            m_T2PTotalST23 = m_data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_T2P Total ST2_3");
            m_AuxPilotGainST23 = m_data.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Aux Pilot Gain ST2_3");

            // Scalar results
            m_TriggerSource = m_data.SafeGet<IEnumParameter>("TriggerSource");
            // A single list parameter that carries the first block of scalar results as doubles.
            m_ScalarResults1 = m_data.SafeGet<SAListParameter<double>>("RLRHO_SCALAR1");

            // Scalar results - Average
            m_sresAvgRmsEvm = m_data.SafeGet<IDoubleParameter>("AVG_RMS_EVM");
            // This "Average" group also holds several peak-hold keys (peak EVM, peak CDE and its
            // IQ code index, max inactive CDP, RRI/pilot power). Their values come from PkHold_
            // entries even though they sit among the AVG_ ones.
            m_sresPeakPeakEvm = m_data.SafeGet<IDoubleParameter>("PkHold_PEAK_EVM");
            m_sresAvgRmsMagError = m_data.SafeGet<IDoubleParameter>("AVG_RMS_MAG_ERR");
            m_sresAvgRmsPhaseError = m_data.SafeGet<IDoubleParameter>("AVG_RMS_PHASE_ERR");
            m_sresAvgIqOffset = m_data.SafeGet<IRelativeAmplitudeParameter>("AVG_IQ_OFFSET");
            m_sresAvgFrequencyError = m_data.SafeGet<IFrequencyParameter>("AVG_FREQ_ERR");
            m_sresAvgRho = m_data.SafeGet<IDoubleParameter>("AVG_RHO");
            m_sresPeakPeakCde = m_data.SafeGet<IDoubleParameter>("PkHold_PEAK_CDE");
            m_sresPeakPeakCdeCodeIndexIq = m_data.SafeGet<IIntParameter>("PkHold_PEAK_CDE_CODE_INDEX_IQ");
            m_sresAvgActiveChannels = m_data.SafeGet<IIntParameter>("AVG_ACTIVE_CHANNELS");
            m_sresAvgTimeOffset = m_data.SafeGet<IDoubleParameter>("AVG_TIME_OFFSET");
            m_sresPeakMaxInactivePower = m_data.SafeGet<IDoubleParameter>("PkHold_MAX_INACTIVE_CHANNEL_CDP");
            m_sresAvgRRIRelPower = m_data.SafeGet<IDoubleParameter>("AVG_RRI_REL_POWER");
            m_sresAvgDRCRelPower = m_data.SafeGet<IDoubleParameter>("AVG_DRC_REL_POWER");
            m_sresAvgACKRelPower = m_data.SafeGet<IDoubleParameter>("AVG_ACK_REL_POWER");
            m_sresAvgDataRelPower = m_data.SafeGet<IDoubleParameter>("AVG_DATA_REL_POWER");
            m_sresAvgAuxPilotRelPower = m_data.SafeGet<IDoubleParameter>("AVG_AUX_PILOT_REL_POWER");
            m_sresFirstSlotIndex = m_data.SafeGet<IIntParameter>("FIRST_SLOT_INDEX");
            m_sresAvgTotalPower = m_data.SafeGet<IDoubleParameter>("AVG_TOTAL_POWER");
            m_sresAvgDSCRelPower = m_data.SafeGet<IDoubleParameter>("AVG_DSC_REL_POWER");
            m_sresAvgRRIPilotPower = m_data.SafeGet<IDoubleParameter>("AVG_RRIPILOT_POWER");
            m_sresPeakRRIPilotPower = m_data.SafeGet<IDoubleParameter>("PkHold_RRIPILOT_POWER");

            // Vector Results
            m_vresEvmTrace = m_data.SafeGet<SAListParameter<double>>("RLRHO_EVM");
            // Vector results published as double lists: the per-chip error traces, corrected IQ,
            // the pass/fail vector, active channels and the per-code power, width, state and rate
            // lists.
            m_vresMagErrTrace = m_data.SafeGet<SAListParameter<double>>("RLRHO_MAG_ERR");
            m_vresPhaseErrTrace = m_data.SafeGet<SAListParameter<double>>("RLRHO_PHASE_ERR");
            m_vresIqTrace = m_data.SafeGet<SAListParameter<double>>("RLRHO_CORRECTED_IQ");
            m_vresPassFailTrace = m_data.SafeGet<SAListParameter<double>>("RLRHO_PASS_FAIL");
            m_vresActiveChannel = m_data.SafeGet<SAListParameter<double>>("RLRHO_ACTIVE_CHANNEL");
            m_vresSingleSlotCdpVector = m_data.SafeGet<SAListParameter<double>>("RLRHO_CODE_POWERS");
            m_vresSingleSlotSymbolWidth = m_data.SafeGet<SAListParameter<double>>("RLRHO_CODE_SYMBOL_WIDTH");
            m_vresSingleSlotActiveStates = m_data.SafeGet<SAListParameter<double>>("RLRHO_CODE_ACTIVE_STATES");
            m_vresSingleSlotSymbolRate = m_data.SafeGet<SAListParameter<double>>("RLRHO_CODE_SYMBOL_RATE");
            m_vresAvgMetrics = m_data.SafeGet<SAListParameter<double>>("RLRHO_AVG_METRICS");

            // Scalar Results - Peak
            m_sresAvgPeakEvm = m_data.SafeGet<IDoubleParameter>("AVG_PEAK_EVM");
            m_sresAvgPeakCde = m_data.SafeGet<IDoubleParameter>("AVG_PEAK_CDE");
            m_sresAvgPeakCdeCodeIndexIq = m_data.SafeGet<IIntParameter>("AVG_PEAK_CDE_CODE_INDEX_IQ");
            m_sresAvgMaxInactivePower = m_data.SafeGet<IDoubleParameter>("AVG_MAX_INACTIVE_CHANNEL_CDP");
            m_sresAvgPilotPower = m_data.SafeGet<IDoubleParameter>("AVG_PILOT_POWER");
            m_sresAvgRRIPower = m_data.SafeGet<IDoubleParameter>("AVG_RRI_POWER");
            m_sresAvgDRCPower = m_data.SafeGet<IDoubleParameter>("AVG_DRC_POWER");
            m_sresAvgACKPower = m_data.SafeGet<IDoubleParameter>("AVG_ACK_POWER");
            m_sresAvgDataPower = m_data.SafeGet<IDoubleParameter>("AVG_DATA_POWER");
            m_sresAvgAuxPilotPower = m_data.SafeGet<IDoubleParameter>("AVG_AUX_PILOT_POWER");
            m_sresAvgDSCPower = m_data.SafeGet<IDoubleParameter>("AVG_DSC_POWER");
            m_vresPeakMetrics = m_data.SafeGet<SAListParameter<double>>("RLRHO_PEAK_METRICS");
            // Peak-hold counterparts of the averaged results. For CDE and max inactive channel
            // they add separate code level, index and IQ parts as integers.
            m_sresPeakRmsEvm = m_data.SafeGet<IDoubleParameter>("PkHold_RMS_EVM");
            m_sresPeakRmsMagError = m_data.SafeGet<IDoubleParameter>("PkHold_RMS_MAG_ERR");
            m_sresPeakRmsPhaseError = m_data.SafeGet<IDoubleParameter>("PkHold_RMS_PHASE_ERR");
            m_sresPeakIqOffset = m_data.SafeGet<IRelativeAmplitudeParameter>("PkHold_IQ_OFFSET");
            m_sresPeakFrequencyError = m_data.SafeGet<IFrequencyParameter>("PkHold_FREQ_ERR");
            m_sresPeakRho = m_data.SafeGet<IDoubleParameter>("PkHold_RHO");
            m_sresPeakPeakCdeCodeLevel = m_data.SafeGet<IIntParameter>("PkHold_PEAK_CDE_CODE_LEVEL");
            m_sresPeakPeakCdeCodeIndex = m_data.SafeGet<IIntParameter>("PkHold_PEAK_CDE_CODE_INDEX");
            m_sresPeakPeakCdeCodeIq = m_data.SafeGet<IIntParameter>("PkHold_PEAK_CDE_CODE_IQ");
            m_sresPeakActiveChannels = m_data.SafeGet<IIntParameter>("PkHold_ACTIVE_CHANNELS");
            m_sresPeakTimeOffset = m_data.SafeGet<IDoubleParameter>("PkHold_TIME_OFFSET");
            m_sresPeakMaxInactiveCodeLevel = m_data.SafeGet<IIntParameter>("PkHold_MAX_INACTIVE_CHANNEL_LEVEL");
            m_sresPeakMaxInactiveCodeIndex = m_data.SafeGet<IIntParameter>("PkHold_MAX_INACTIVE_CHANNEL_INDEX");
            m_sresPeakMaxInactiveCodeIq = m_data.SafeGet<IIntParameter>("PkHold_MAX_INACTIVE_CHANNEL_IQ");
            m_sresPeakPilotPower = m_data.SafeGet<IDoubleParameter>("PkHold_PILOT_POWER");
            m_sresPeakRRIPower = m_data.SafeGet<IDoubleParameter>("PkHold_RRI_POWER");
            m_sresPeakRRIRelPower = m_data.SafeGet<IDoubleParameter>("PkHold_RRI_REL_POWER");
            m_sresPeakDRCPower = m_data.SafeGet<IDoubleParameter>("PkHold_DRC_POWER");
            m_sresPeakDRCRelPower = m_data.SafeGet<IDoubleParameter>("PkHold_DRC_REL_POWER");
            m_sresPeakACKPower = m_data.SafeGet<IDoubleParameter>("PkHold_ACK_POWER");
            m_sresPeakACKRelPower = m_data.SafeGet<IDoubleParameter>("PkHold_ACK_REL_POWER");
            m_sresPeakDataPower = m_data.SafeGet<IDoubleParameter>("PkHold_DATA_POWER");
            m_sresPeakDataRelPower = m_data.SafeGet<IDoubleParameter>("PkHold_DATA_REL_POWER");
            m_sresPeakAuxPilotPower = m_data.SafeGet<IDoubleParameter>("PkHold_AUX_PILOT_POWER");
            m_sresPeakAuxPilotRelPower = m_data.SafeGet<IDoubleParameter>("PkHold_AUX_PILOT_REL_POWER");
            m_sresPeakTotalPower = m_data.SafeGet<IDoubleParameter>("PkHold_TOTAL_POWER");
            m_sresPeakDSCPower = m_data.SafeGet<IDoubleParameter>("PkHold_DSC_POWER");
            m_sresPeakDSCRelPower = m_data.SafeGet<IDoubleParameter>("PkHold_DSC_REL_POWER");

            // MeasOffset
            m_vresMeasOffsetMetrics = m_data.SafeGet<SAListParameter<double>>("m_sresMeasOffsetFreqError");
            // Metrics computed at the measurement offset. They are filled after averaging by
            // CalcMeasOffsetMetrics in Go.
            m_sresMeasOffsetRho = m_data.SafeGet<IDoubleParameter>("MEASOFFSET_RHO");
            m_sresMeasOffsetRmsEvm = m_data.SafeGet<IDoubleParameter>("MEASOFFSET_RMSEVM");
            m_sresMeasOffsetPeakEvm = m_data.SafeGet<IDoubleParameter>("MEASOFFSET_PEAKEVM");
            m_sresMeasOffsetFreqError = m_data.SafeGet<IFrequencyParameter>("MEASOFFSET_FREQ_ERROR");
            m_sresMeasOffsetMagError = m_data.SafeGet<IDoubleParameter>("MEASOFFSET_MAG_ERROR");
            m_sresMeasOffsetPhaseError = m_data.SafeGet<IDoubleParameter>("MEASOFFSET_PHASE_ERROR");
            m_sresMeasOffsetIqOffset = m_data.SafeGet<IRelativeAmplitudeParameter>("MEASOFFSET_IQ_OFFSET");
            m_sresMeasOffsetTimeOffset = m_data.SafeGet<IDoubleParameter>("MEASOFFSET_TIME_OFFSET");
            m_sresMeasOffsetNumOfActiveChannels = m_data.SafeGet<IIntParameter>("MEASOFFSET_NUM_OF_ACTIVE_CHANNELS");
            m_sresMeasOffsetPeakCde = m_data.SafeGet<IRelativeAmplitudeParameter>("MEASOFFSET_PEAK_CDE");
            m_sresMeasOffsetPeakCdeCodeLevel = m_data.SafeGet<IIntParameter>("MEASOFFSET_PEAK_CDE_CODE_LEVEL");
            m_sresMeasOffsetPeakCdeCodeIndex = m_data.SafeGet<IIntParameter>("MEASOFFSET_PEAK_CDE_CODE_INDEX");
            m_sresMeasOffsetPeakCdeIqPart = m_data.SafeGet<IIntParameter>("MEASOFFSET_PEAK_CDE_IQPART");
            m_sresMeasOffsetPeakCdeCodeIndexIq = m_data.SafeGet<IIntParameter>("MEASOFFSET_PEAK_CDE_INDEX_IQPART");
            m_sresMeasOffsetTotalPower = m_data.SafeGet<IDoubleParameter>("MEASOFFSET_TOTAL_POWER");

            // A free-text info string published with the results.
            m_sresDataInfoStr = m_data.SafeGet<IStringParameter>("DATA_INFO_STR");

            m_vresActiveChannelDisp = m_data.SafeGet<SAListParameter<double>>("RLRHO_ACTIVE_CHANNEL_DISP");
            m_IPolarVector = m_data.SafeGet<SAListParameter<double>>("RHRHO_I_POLAR");
            m_QPolarVector = m_data.SafeGet<SAListParameter<double>>("RHRHO_Q_POLAR");
            m_IFullPolarVector = m_data.SafeGet<SAListParameter<double>>("RHRHO_I_FULL_POLAR");
            m_QFullPolarVector = m_data.SafeGet<SAListParameter<double>>("RHRHO_Q_FULL_POLAR");
            // A boolean overall pass/fail result. It is kept separate from the numeric pass/fail
            // trace lists fetched next to it.
            m_PassFail = m_data.SafeGet<IBooleanParameter>("EVDO RL EVM Pass/Fail Result");
            m_vresPassFailTraceMeasOffset = m_data.SafeGet<SAListParameter<double>>("RLRHO_PASS_FAIL_MEASOFFSET");

            // Parameters used for Post Process
            // RLRho
            m_Alpha = m_data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Filter Alpha");

            // Rho
            m_IqChips = m_data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_IQ Chips");
            // Display settings for the IQ and code-domain views: chip count and offset,
            // interpolation, 45-degree rotation, full-vector mode, combined I/Q bars and code
            // order.
            m_ChipOffset = m_data.SafeGet<IIntParameter>("RhoCdma1xev_Disp_Chip Offset");
            m_Interpolation = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Interpolation");
            m_FortyfiveDegRot = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Rot 45 degree");
            m_FullVector = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Full Vector");
            m_IQCombined = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar");
            m_CodeOrder = m_data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");

            // LastLook copies of the combined-bar and code-order settings, held in their own
            // parameters.
            m_IQCombinedLastLook = m_data.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar LastLook");
            m_CodeOrderLastLook = m_data.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order LastLook");
        }

        // For Average Function
        public bool IsAborted
        {
            // Set from outside to cut processing short. Go checks it after the MAC step, and
            // RunBebop checks it at the start of each recalculation pass.
            get { return m_isAborted; }
            set { m_isAborted = value; }
        }

        /// <summary>
        /// RunBebop sets this to true when the MAC result fails or has zero active slots, and to
        /// false after the recalculation loop ends normally. A failed post-process run leaves it
        /// unchanged.
        /// </summary>
        public bool IsSyncError
        {
            get { return m_isSyncError; }
            set { m_isSyncError = value; }
        }

        /// <summary>
        /// Read-only. RunBebop sets it to true before its loop and then copies the MAC's
        /// post-process result after each run.
        /// </summary>
        public bool IsPassOnPostProcess
        {
            get { return m_isPassOnPostProcess; }
        }

        /// <summary>
        /// Clears only the average state. Setup parameters and allocated segments are left as they
        /// are.
        /// </summary>
        public void RestartGo()
        {
            ResetAverage();
        }

        /// <summary>
        /// Runs the pipeline in a fixed order. Averaging must come before the offset metrics, code
        /// domain and scalar results, which then read the updated data. Limits are checked only
        /// after all values exist, followed by auto-scaling and trigger updates.
        /// </summary>
        public void Go(bool isAcquisitionExecuted)
        {
            // Run Mac Modulation Calc
            bool isMacCalcOk = RunBebop();

            // A false result covers a sync error (results already cleared), an abort during
            // recalculation, and a failed post-process (results not cleared). In all three cases
            // nothing after this point runs.
            if (!isMacCalcOk)
            {
                return;
            }

            // set up checkpoint to get out of measCore fast if display object was destroyed (being changed or application is closing)
            if (m_isAborted)
            {
                return;
            }

            // Calculate the cumulative capture time trace for display
            CalcCaptureTimeSummaryTrace(m_averageCounter.Value);

            // Peform Average Calc
            if (isAcquisitionExecuted)
            {
                // Averaging is skipped when no new acquisition ran. The steps below then work from
                // the data as it already stands, so the average counter does not move.
                Average();
            }

            // Runs after averaging so that the offset metrics see this pass's data.
            CalcMeasOffsetMetrics();

            // Calc Code Domain 
            CalcCodeDomain();

            // Calc scalar results.
            CalcScalarResults();

            // Check Limit. if any value is out of limit then Pass/Fail result parameter is "FAIL" 
            CheckLimit();
            // Auto-scaling and the relative RF burst trigger update run last, after limits, on the
            // final results.
            FireAutoScalingEvent();
            UpdateRelRfBurstTrig();
        }

        // Prepare all memory
        public void PrepareResources()
        {
            // Each call refills the inactive chip trace, then sets every working and copy segment
            // back to zero length while keeping the capacity reserved in OnAllocateArraySegments.
            // Per-run arrays are dropped so that later steps rebuild them.
            InitializeInactiveChipTrace();
            m_iqTrace.Resize(0);
            m_chipEvm.Resize(0);
            m_chipMagError.Resize(0);
            m_chipPhaseError.Resize(0);
            m_iqTrace_Copy.Resize(0);
            m_chipEvm_Copy.Resize(0);
            m_chipMagError_Copy.Resize(0);
            m_chipPhaseError_Copy.Resize(0);
            m_iqTraceInterpolatedPartial.Resize(0);
            m_iPartialTrace.Resize(0);
            m_qPartialTrace.Resize(0);
            m_iqTraceInterpolatedFull.Resize(0);
            m_iFullTrace.Resize(0);
            m_qFullTrace.Resize(0);
            m_iPartialTrace_Copy.Resize(0);
            m_qPartialTrace_Copy.Resize(0);
            m_iFullTrace_Copy.Resize(0);
            m_qFullTrace_Copy.Resize(0);
            m_ActiveChannelListSCPI.Resize(0);
            m_ActiveChannelListDISP.Resize(0);
            m_ActiveChannelListSCPI_Copy.Resize(0);
            m_ActiveChannelListDISP_Copy.Resize(0);
            m_unnormalizedCDPV.Resize(0);
            m_unnormalizedCDEV.Resize(0);
            m_normalizedCDPV.Resize(0);
            m_normalizedCDEV.Resize(0);
            m_channelAnalysisDespreadSymbolPowerV.Resize(0);

            m_CalcActiveChannelList = null;
            m_activeChannelListV = null;
            m_modFormatListV = null;
            m_correctedActiveChannelListV = null;
            m_activeStateData = null;
            m_activeCodeLevel = null;
            m_activeCodeIndex = null;
            m_activeCodeIQ = null;
            m_activeCodeModFormat = null;
            // New zero-filled pass/fail arrays are made on every call, so no verdict from a
            // previous run carries over.
            m_passFailV = new double[13];
            m_passFailMeasOffsetV = new double[6];
        }


        /// <summary>
        /// Drops the same per-run references as PrepareResources and also nulls both pass/fail
        /// arrays. PrepareResources must run again before any code that indexes m_passFailV or
        /// m_passFailMeasOffsetV. Segments are not resized here.
        /// </summary>
        public void ReleaseResources()
        {
            m_CalcActiveChannelList = null;
            m_activeChannelListV = null;
            m_modFormatListV = null;
            m_correctedActiveChannelListV = null;
            m_activeStateData = null;
            m_activeCodeLevel = null;
            m_activeCodeIndex = null;
            m_activeCodeIQ = null;
            m_activeCodeModFormat = null;
            m_passFailV = null;
            m_passFailMeasOffsetV = null;
        }

        private void OnAllocateArraySegments(object sender, EventArgs e)
        {
            AllocSegment<float>(m_inactiveChipTrace, 2048).Resize(0);
            AllocSegment<float>(m_iqTrace, 4096).Resize(0);
            AllocSegment<float>(m_chipEvm, NUM_OF_CHIPS_PER_FRAME).Resize(0);
            AllocSegment<float>(m_chipMagError, NUM_OF_CHIPS_PER_FRAME).Resize(0);
            AllocSegment<float>(m_chipPhaseError, NUM_OF_CHIPS_PER_FRAME).Resize(0);
            AllocSegment<float>(m_unnormalizedCDPV, 256).Resize(0);
            AllocSegment<float>(m_unnormalizedCDEV, 256).Resize(0);
            AllocSegment<float>(m_normalizedCDPV, 256).Resize(0);
            AllocSegment<float>(m_normalizedCDEV, 256).Resize(0);

            AllocSegment<double>(m_iqTrace_Copy, 4096).Resize(0);
            AllocSegment<double>(m_chipEvm_Copy, NUM_OF_CHIPS_PER_FRAME).Resize(0);
            AllocSegment<double>(m_chipMagError_Copy, NUM_OF_CHIPS_PER_FRAME).Resize(0);
            AllocSegment<double>(m_chipPhaseError_Copy, NUM_OF_CHIPS_PER_FRAME).Resize(0);

            AllocSegment<float>(m_iqTraceInterpolatedPartial, 524288).Resize(0);
            AllocSegment<float>(m_iPartialTrace, 262144).Resize(0);
            AllocSegment<float>(m_qPartialTrace, 262144).Resize(0);
            AllocSegment<float>(m_iqTraceInterpolatedFull, 524288).Resize(0);
            AllocSegment<float>(m_iFullTrace, 262144).Resize(0);
            AllocSegment<float>(m_qFullTrace, 262144).Resize(0);

            AllocSegment<double>(m_iPartialTrace_Copy, 262144).Resize(0);
            AllocSegment<double>(m_qPartialTrace_Copy, 262144).Resize(0);
            AllocSegment<double>(m_iFullTrace_Copy, 262144).Resize(0);
            AllocSegment<double>(m_qFullTrace_Copy, 262144).Resize(0);

            AllocSegment<double>(m_ActiveChannelListSCPI, 1792).Resize(0);
            AllocSegment<double>(m_ActiveChannelListDISP, 2048).Resize(0);
            AllocSegment<double>(m_ActiveChannelListSCPI_Copy, 1792).Resize(0);
            AllocSegment<double>(m_ActiveChannelListDISP_Copy, 2048).Resize(0);


            AllocSegment<float>(m_channelAnalysisDespreadSymbolPowerV, 65536).Resize(0);
        }

        /// <summary>
        /// Forwards to the array manager observer and returns the allocated segment, so callers can
        /// chain Resize directly on the result.
        /// </summary>
        protected ArraySegmentEx<T> AllocSegment<T>(ArraySegmentEx<T> segmentToAllocate, int maxLength)
        {
            return m_arrManObserver.AllocSegment(segmentToAllocate, maxLength);
        }

        /// <summary>
        /// Links this generator's observer to a parent observer. It is expected to run before
        /// allocation events arrive.
        /// </summary>
        public void AddParentArrayManagerObserver(BriroDor.MAC.IArrayManagerObserver parentArrManObserver)
        {
            m_arrManObserver.AddParentArrayManagerObserver(parentArrManObserver);
        }

        /// <summary>
        /// Returns true only when the MAC result passed with active slots and every required
        /// recalculation pass completed. On the first failing check it clears results and flags a
        /// sync error without running the MAC. It then loops while the MAC asks for a
        /// recalculation: each pass checks for an abort, sets parameters, runs in Capture mode and
        /// reads the post-process verdict.
        /// </summary>
        private bool RunBebop()
        {
            if (!m_MacMeas.PassFail || m_MacMeas.NumOfActiveSlotsSr == 0)
            {
                ClearResults();
                m_isSyncError = true;
                // m_isSyncError was just set to true, so this always returns false.
                return !m_isSyncError;
            }

            // Execute Mac

            m_isPassOnPostProcess = true;
            // If no recalculation is needed, the loop body never runs. m_isPassOnPostProcess then
            // stays true and the method ends with no sync error.
            while (IsReCalcRequiredByMac())
            {
                if (m_isAborted)
                {
                    // An abort exits here without changing the sync or pass flags.
                    return false;
                }

                SetupRecalcParametersForMac();
                // The demodulation mode is set to Capture before every Execute, so each pass runs
                // in the same mode.
                m_MacMeas.DemodExecutionMode = DemodExecutionMode.Capture;
                m_MacMeas.Execute();        // Execute PC side calc.

                // because the sync isn't available if MAC pc calc is failed, we needs pass fail result at a post process.
                m_isPassOnPostProcess = m_MacMeas.IsPassOnPostProcess;
                // A failed post-process returns false and leaves m_isSyncError at its previous
                // value. IsPassOnPostProcess then reports false to the caller.
                if (!m_isPassOnPostProcess)
                {
                    return false;
                }

                // Records the current values after a successful pass, before the loop condition is
                // checked again.
                TakeSnapshotValueForReCalc();
            }

            // Reached only when every pass succeeded or none was needed.
            m_isSyncError = false;        // No PC side MAC error because Sync pass.

            // Always true here, because m_isSyncError was just cleared.
            return !m_isSyncError;
        }
    }
}
