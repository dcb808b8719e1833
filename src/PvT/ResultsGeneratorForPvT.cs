
/*
 * Turns MAC measurement results into the arrays and scalars the PvT display reads, and resets or
 * drops that state between runs. GetMacResults runs after an acquisition and reads m_MacMeas. In
 * BT_BASIC and GSM modes it builds per-slot "found" and "hold" arrays, maps found-burst ordinals
 * to slot indexes, picks the selected slot and posts or clears messages. It then spreads the
 * compact per-burst times over slot-indexed arrays. ClearResults resets scalars to sentinels and
 * empties buffers; ReleaseResources sets array references to null. m_MeasMode decides which of
 * these arrays each method touches, and ClearResults must run after ReleaseResources because it
 * recreates the hold index map that GetMacResults clears.
 */
namespace BriroDor.Measurements.PvT
{
    /// <summary>
    /// Implements the ResultsGenerator for the PvT Measurement.
    /// </summary>
    /// <remarks>
    /// It gets MAC-generated results and converts these result into the format requird to display in the PvT application.
    /// </remarks>
	public partial class ResultsGenerator
	{
    #region Release resources
        /// <summary>
        /// Releases resources, including data used to store results, currently being held.
        /// </summary>
        public void ReleaseResources()
        {
            // Only drops references so the arrays can be collected. Nothing here reallocates them,
            // so any method that reads them by index needs them refilled first (GetMacResults does
            // so through GetMacResultArray and AllocateArray).
            m_BurstStartTimeArray = null;
            m_BurstWidthTimeArray = null;
            m_BurstTimeRefTimeArray = null;
            m_BurstIndexOfEachPointArray = null;
            m_RegionOfEachPointArray = null;
            m_UpperAbsLimitMaskArrayInDbm = null;
            m_UpperRelLimitMaskArrayInDb = null;
            m_LowerAbsLimitMaskArrayInDbm = null;
            m_LowerRelLimitMaskArrayInDb = null;
            m_AbsPwrInReferenceRegionValidArray = null;
            m_AbsPwrInReferenceRegionArray = null;
            m_AbsMidamblePwrInReferenceRegionArray = null;
            m_EstiCarrierPwrInReferenceRegionArray = null;
            m_AbsTailBitsPwrInReferenceRegionArray = null;
            m_NumOfPointsInReferenceRegionArray = null;
            m_AbsPwrInReferenceRegionAvgCountArray = null;
            m_AbsMidamblePwrInReferenceRegionAvgCountArray = null;
            m_EstiCarrierPwrInReferenceRegionAvgCountArray = null;
            m_AbsTailBitsPwrInReferenceRegionAvgCountArray = null;
            m_AbsRefPwrArray = null;
            m_BurstIndexArray = null;
            m_RegionIndexArray = null;
            m_EnableStateArray = null;
            m_AvgPwrAbsArray = null;
            m_AvgPwrRelArray = null;
            m_MaxPkPwrAbsArray = null;
            m_MaxPkPwrRelArray = null;
            m_MinPkPwrAbsArray = null;
            m_MinPkPwrRelArray = null;
            m_RelToUpperLimitArray = null;
            m_RelToLowerLimitArray = null;

            // The m_calc_ working buffers are dropped too; they are not touched by ClearResults or
            // GetMacResults.
            m_calc_numOfPointsInRegions = null;
            m_calc_sumMagSqr = null;
            m_calc_maxMagSqrLog = null;
            m_calc_minMagSqrLog = null;
            m_calc_relToUpperLimit = null;
            m_calc_relToLowerLimit = null;

            // The slot-based burst arrays are used only in BT_BASIC and GSM modes, so in other
            // modes they are left as they are.
            if (m_MeasMode == MeasMode.BT_BASIC ||
                m_MeasMode == MeasMode.GSM)
            {
                m_BurstFoundArray = null;
                m_ValidBurstForMaskArray = null;
                m_ValidBurstForMaskHoldArray = null;
                m_BurstFoundHoldArray = null;
                m_BurstModeArray = null;
                m_BurstModeHoldArray = null;

                m_BurstUsefulMagSqArray = null;
                m_BurstMidambleMagSqArray = null;
                m_BurstTailMagSqArray = null;
                m_BurstAveragePower = null;
                m_EstimatedMagSqArray = null;
                m_EstimatedMagSqAvgArray = null;

                m_GsmBurstUsefulStartPointArray = null;
                m_GsmBurstUsefulStopPointArray = null;
                m_GsmBurstMidambleStartPointArray = null;
                m_GsmBurstMidambleStopPointArray = null;
                m_GsmDetectedModSchemeArray = null;
                m_GsmDetectedTscArray = null;

                // ReleaseResources leaves this hold map null, while m_BurstFoundIndexMap is left
                // alone. ClearResults builds a new Hashtable for the hold map, which GetMacResults
                // needs before it calls Clear on it.
                m_BurstFoundHoldIndexMap = null;

                m_gsmSlotUsefulPowerRmsAvgArray = null;
                m_gsmSlotUsefulPowerLogAvgArray = null;
                m_gsmSlotMidamblePowerRmsAvgArray = null;
                m_gsmSlotMidamblePowerLogAvgArray = null;
                m_gsmSlotTailPowerRmsAvgArray = null;
                m_gsmSlotTailPowerLogAvgArray = null;
                m_gsmSlotEstimatedPowerRmsAvgArray = null;
                m_gsmSlotEstimatedPowerLogAvgArray = null;

                m_AbsPwrInReferenceRegionValidSlotBaseArray = null;
                m_AbsPwrInReferenceRegionSlotBaseArray = null;
                m_AbsMidamblePwrInReferenceRegionSlotBaseArray = null;
                m_EstiCarrierPwrInReferenceRegionSlotBaseArray = null;
                m_AbsTailBitsPwrInReferenceRegionSlotBaseArray = null;
                m_AbsPwrInReferenceRegionAvgCountSlotBaseArray = null;
                m_AbsMidamblePwrInReferenceRegionAvgCountSlotBaseArray = null;
                m_EstiCarrierPwrInReferenceRegionAvgCountSlotBaseArray = null;
                m_AbsTailBitsPwrInReferenceRegionAvgCountSlotBaseArray = null;
                m_NumOfPointsInReferenceRegionSlotBaseArray = null;
            }
       }
    #endregion Release resources

    #region Clear results
        /// <summary>
        /// Clears results
        /// </summary>
        /// <remarks>
        /// Resets most results, such as absolute power reference level, and, for GSM, various results.
        /// </remarks>
        public void ClearResults()
        {
            // No burst counts as valid after a clear, until GetMacResults sets this again from the
            // MAC results.
            m_LastValidBurstFound = false;

            // Only WiMAXOFDMA zeroes the acquisition scalars. In other modes they keep the values
            // from the last GetMacResults, so the stop time set below returns to the last capture
            // time rather than to zero.
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                m_SampleInterval.Value = 0.0;
                m_AcqPoints.Value = 0;
                m_ResultCaptureTime.Value = 0.0;
            }
            m_StartTime.Value = 0.0;
            m_StopTime.Value = m_ResultCaptureTime.Value;
            // RESET_POWER is the sentinel used throughout for "no power value yet"; the broadcast
            // outputs below use the same constants.
            m_CurrentRefPwr.Value = MeasResultConstants.RESET_POWER;


            // Resize(0) empties each buffer but keeps the object, so later code can resize and
            // refill it without checking for null.
            m_IQRawData_Copy.Resize(0);
            m_IQ_Volts.Resize(0);
            m_IQ_Volts_Avg.Resize(0);
            m_IQ_MagSqr_Avg.Resize(0);
            m_IQ_dBm.Resize(0);
            m_IQ_dBm_Avg.Resize(0);
            m_IQ_dBm_Avg_Copy.Resize(0);

            m_MaxHold_IQ_dBm.Resize(0);
            m_MinHold_IQ_dBm.Resize(0);
            m_MaxHold_IQ_dBm_Copy.Resize(0);
            m_MinHold_IQ_dBm_Copy.Resize(0);

            m_UpperLimitMaskArray.Resize(0);
            m_LowerLimitMaskArray.Resize(0);
            m_UpperLimitMaskArray_Copy.Resize(0);
            m_LowerLimitMaskArray_Copy.Resize(0);


            // Zero-length arrays are used here, not null, so the Length-bounded loops in
            // GetMacResults run zero times instead of failing. Emptying the Hold arrays restarts
            // max-hold accumulation of found slots, mask validity and burst modes.
            if (m_MeasMode == MeasMode.BT_BASIC ||
                m_MeasMode == MeasMode.GSM)
            {
                m_BurstFoundArray = new bool[0];
                m_ValidBurstForMaskArray = new bool[0];
                m_ValidBurstForMaskHoldArray = new bool[0];
                m_BurstFoundHoldArray = new bool[0];
                m_BurstModeArray = new int[0];
                m_BurstModeHoldArray = new int[0];

                m_BurstUsefulMagSqArray = new double[0];
                m_BurstMidambleMagSqArray = new double[0];
                m_BurstTailMagSqArray = new double[0];
                m_BurstAveragePower = new double[0];
                m_EstimatedMagSqArray = new double[0];
                m_EstimatedMagSqAvgArray = new double[0];

                m_GsmBurstUsefulStartPointArray = new int[0];
                m_GsmBurstUsefulStopPointArray = new int[0];
                m_GsmBurstMidambleStartPointArray = new int[0];
                m_GsmBurstMidambleStopPointArray = new int[0];
                m_GsmDetectedModSchemeArray = new int[0];
                m_GsmDetectedTscArray = new int[0];


                // The per-acquisition map is cleared in place. The hold map is replaced by a new
                // Hashtable, which also restores it after ReleaseResources set it to null.
                m_BurstFoundIndexMap.Clear();
                m_BurstFoundHoldIndexMap = new System.Collections.Hashtable();
                m_BurstFoundHoldIndexMap.Clear();

                m_gsmSlotUsefulPowerRmsAvgArray = new AvgValue[0];
                m_gsmSlotUsefulPowerLogAvgArray = new AvgValue[0];
                m_gsmSlotMidamblePowerRmsAvgArray = new AvgValue[0];
                m_gsmSlotMidamblePowerLogAvgArray = new AvgValue[0];
                m_gsmSlotTailPowerRmsAvgArray = new AvgValue[0];
                m_gsmSlotTailPowerLogAvgArray = new AvgValue[0];
                m_gsmSlotEstimatedPowerRmsAvgArray = new AvgValue[0];
                m_gsmSlotEstimatedPowerLogAvgArray = new AvgValue[0];

                m_AbsPwrInReferenceRegionValidSlotBaseArray = new bool[0];
                m_AbsPwrInReferenceRegionSlotBaseArray = new double[0];
                m_AbsMidamblePwrInReferenceRegionSlotBaseArray = new double[0];
                m_EstiCarrierPwrInReferenceRegionSlotBaseArray = new double[0];
                m_AbsTailBitsPwrInReferenceRegionSlotBaseArray = new double[0];
                m_AbsPwrInReferenceRegionAvgCountSlotBaseArray = new int[0];
                m_AbsMidamblePwrInReferenceRegionAvgCountSlotBaseArray = new int[0];
                m_EstiCarrierPwrInReferenceRegionAvgCountSlotBaseArray = new int[0];
                m_AbsTailBitsPwrInReferenceRegionAvgCountSlotBaseArray = new int[0];
                m_NumOfPointsInReferenceRegionSlotBaseArray = new int[0];

                // The selective-average and selected-slot traces exist only for BT_BASIC and GSM,
                // so they are emptied only in these modes.
                m_IQ_MagSqr_Selective_Avg.Resize(0);
                m_IQ_dBm_Selective_Avg.Resize(0);
                m_IQ_dBm_Avg_Selective_Copy.Resize(0);
                m_Selective_Avg_ActiveCount.Resize(0);
                m_MaxHold_ActiveFlags.Resize(0);
                m_MinHold_ActiveFlags.Resize(0);

                m_SelectedIQ_dBm_Avg.Resize(0);
                m_SelectedIQ_dBm_Avg_Copy.Resize(0);
                m_SelectedMaxHold_IQ_dBm.Resize(0);
                m_SelectedMinHold_IQ_dBm.Resize(0);
                m_SelectedMaxHold_IQ_dBm_Copy.Resize(0);
                m_SelectedMinHold_IQ_dBm_Copy.Resize(0);

                m_SelectedUpperLimitMaskArray.Resize(0);
                m_SelectedLowerLimitMaskArray.Resize(0);
                m_SelectedUpperLimitMaskArray_Copy.Resize(0);
                m_SelectedLowerLimitMaskArray_Copy.Resize(0);

                //Burst start time and width time in each slot(slot base)
                m_BurstStartTimeSlotBaseArray = new double[0];
                // Emptying the slot-based hold arrays means GetMacResults re-allocates them with
                // zeros and then fills only the slots found afterwards.
                m_BurstWidthTimeSlotBaseArray = new double[0];
                m_BurstStartTimeSlotBaseHoldArray = new double[0];
                m_BurstWidthTimeSlotBaseHoldArray = new double[0];

                m_BurstTimeRefTimeSlotBaseArray = new double[0];
                m_BurstTimeRefTimeSlotBaseHoldArray = new double[0];


                // One trace region set per burst the MAC may find; for example 8 bursts to find
                // with 5 regions per burst gives 40 regions.
                m_NumOfRegionsInTrace.Value = m_MacMeas.MaxNumOfBurstsToFind * m_NumOfRegionsInBurst;


                m_AbsPwrInReferenceRegionAvgCountArray = new int[0];
                m_AbsMidamblePwrInReferenceRegionAvgCountArray = new int[0];
                m_EstiCarrierPwrInReferenceRegionAvgCountArray = new int[0];
                m_AbsTailBitsPwrInReferenceRegionAvgCountArray = new int[0];
            }

            // For WiMAX OFDMA
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                // WiMAX OFDMA starts with no regions; GetMacResults later overwrites this with the
                // same bursts × regions product it uses for every mode.
                m_NumOfRegionsInTrace.Value = 0;
            }

            //Initialize output broadcast variables
            m_PowerRef.Value = MeasResultConstants.RESET_POWER_INT;
            // m_1stBurstTimeRefPoint and m_TriggerToT0Time are plain fields assigned directly,
            // while the others are broadcast values set through Value.
            m_1stBurstStartPoint.Value = MeasResultConstants.RESET_POINT;
            m_1stBurstStopPoint.Value = MeasResultConstants.RESET_POINT;
            m_1stBurstTimeRefPoint = MeasResultConstants.RESET_TIME;
            m_1stBurstWidthTime.Value = MeasResultConstants.RESET_TIME;
            m_MaxPwrInLastAcq.Value = MeasResultConstants.RESET_POWER;
            m_MinPwrInLastAcq.Value = MeasResultConstants.RESET_POWER;

            m_1stBurstThresholdLvl.Value = MeasResultConstants.RESET_POWER;
            m_DisplayStartPoint.Value = MeasResultConstants.RESET_POINT;
            m_1stErrorPoint.Value = MeasResultConstants.RESET_POINT;
            m_1stErrorTime.Value = MeasResultConstants.RESET_TIME;
            m_TriggerToT0Time = MeasResultConstants.RESET_TIME;

            // Index traces follow the region count just set. That is bursts × regions for GSM and
            // BT_BASIC, 0 for WiMAX OFDMA, and whatever m_NumOfRegionsInTrace last held in any
            // other mode.
            m_BurstIndexTrace.Size = m_NumOfRegionsInTrace.Value;
            m_RegionIndexTrace.Size = m_NumOfRegionsInTrace.Value;
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                m_EnableStateTrace.Size = m_NumOfRegionsInTrace.Value;

                // The per-region result lists are replaced by empty lists, so a display reading
                // them sees no regions until new results arrive.
                m_AvgPwrAbsTrace.Value = new Keysight.SA.Data.SAListValue<double>(new double[0]);
                m_AvgPwrRelTrace.Value = new Keysight.SA.Data.SAListValue<double>(new double[0]);
                m_MaxPkPwrAbsTrace.Value = new Keysight.SA.Data.SAListValue<double>(new double[0]);
                m_MaxPkPwrRelTrace.Value = new Keysight.SA.Data.SAListValue<double>(new double[0]);
                m_MinPkPwrAbsTrace.Value = new Keysight.SA.Data.SAListValue<double>(new double[0]);
                m_MinPkPwrRelTrace.Value = new Keysight.SA.Data.SAListValue<double>(new double[0]);
                m_RelToUpperLimitTrace.Value = new Keysight.SA.Data.SAListValue<double>(new double[0]);
                m_RelToLowerLimitTrace.Value = new Keysight.SA.Data.SAListValue<double>(new double[0]);
            }
        }
    #endregion Clear results

    #region Get MAC results
        /// <summary>
        /// Gets the MAC measurement results.
        /// </summary>
        public void GetMacResults()
        {
            // Max/min hold data is restarted when either the hold logic asks for it or
            // m_NeedToInitMaxMin is set; the found-hold, mask-valid-hold and mode-hold arrays are
            // emptied here so the resize below starts them fresh.
            bool needToInitialize = NeedToInitializeMaxMinHold() || m_NeedToInitMaxMin;

            // WiMAX OFDMA only takes the MAC's burst-found flag; it skips all slot-based
            // processing.
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                m_LastValidBurstFound = m_MacMeas.BurstFound;
            }
            else if (m_MeasMode == MeasMode.BT_BASIC ||
                     m_MeasMode == MeasMode.GSM)
            {
                if (needToInitialize)
                {
                    m_BurstFoundHoldArray = new bool[0];
                    m_ValidBurstForMaskHoldArray = new bool[0];
                    m_BurstModeHoldArray = new int[0];
                }

                // Save results from MAC
                GetMacResultArray(((BriroDor.MAC.GmskEdgePvT)m_MacMeas).BurstFoundArray, ref m_BurstFoundArray);
                GetMacResultArray(((BriroDor.MAC.GmskEdgePvT)m_MacMeas).GsmValidBurstForMaskArray, ref m_ValidBurstForMaskArray);


                // The hold arrays grow to the current slot count. Entries are only ever set to
                // true below, so an earlier true entry is cleared only when the arrays are emptied
                // above on re-initialization.
                BriroDor.MAC.Utilities.AllocateArray(ref m_BurstFoundHoldArray, m_BurstFoundArray.Length);
                BriroDor.MAC.Utilities.AllocateArray(ref m_ValidBurstForMaskHoldArray, m_BurstFoundArray.Length);

                m_BurstFoundIndexMap.Clear();

                int burstCount = 0;
                // i walks every slot while burstCount numbers only the found ones, giving a map
                // from found-burst ordinal to slot. For example, found flags
                // {false,true,false,true} give {0→1, 1→3}. m_ValidBurstForMaskArray is indexed
                // with the same i, so it must be at least as long as m_BurstFoundArray.
                for (int i = 0; i < m_BurstFoundArray.Length; i++)
                {
                    if (m_BurstFoundArray[i] == true)
                    {
                        m_BurstFoundHoldArray[i] = true;
                        // Build the GsmBurstFoundIndex to burst/slot index map
                        m_BurstFoundIndexMap.Add(burstCount++, i);
                    }

                    if (m_ValidBurstForMaskArray[i] == true)
                    { m_ValidBurstForMaskHoldArray[i] = true; }
                }
                // The hold map is rebuilt from scratch on every call from the accumulated hold
                // flags. For example, hold flags {true,true,false,true} give {0→0, 1→1, 2→3} and
                // m_NumOfBurstsFoundHold = 3.
                m_BurstFoundHoldIndexMap.Clear();
                burstCount = 0;
                m_NumOfBurstsFoundHold = 0;
                for (int i = 0; i < m_BurstFoundHoldArray.Length; i++)
                {
                    if (m_BurstFoundHoldArray[i] == true)
                    {
                        m_BurstFoundHoldIndexMap.Add(burstCount++, i);
                        m_NumOfBurstsFoundHold++;
                    }
                }

                // The remaining MAC arrays are copied per slot; the useful, midamble and tail
                // magnitude-squared arrays feed the later power calculations.
                GetMacResultArray(((BriroDor.MAC.GmskEdgePvT)m_MacMeas).BurstModeArray, ref m_BurstModeArray);
                GetMacResultArray(((BriroDor.MAC.GmskEdgePvT)m_MacMeas).BurstUsefulMaqSqArray, ref m_BurstUsefulMagSqArray);
                GetMacResultArray(((BriroDor.MAC.GmskEdgePvT)m_MacMeas).BurstMidambleMaqSqArray, ref m_BurstMidambleMagSqArray);
                GetMacResultArray(((BriroDor.MAC.GmskEdgePvT)m_MacMeas).BurstTailMaqSqArray, ref m_BurstTailMagSqArray);
                GetMacResultArray(((BriroDor.MAC.GmskEdgePvT)m_MacMeas).EstimatedMagSqArray, ref m_EstimatedMagSqArray);

                GetMacResultArray(((BriroDor.MAC.GmskEdgePvT)m_MacMeas).GsmBurstUsefulStartPointArray, ref m_GsmBurstUsefulStartPointArray);
                GetMacResultArray(((BriroDor.MAC.GmskEdgePvT)m_MacMeas).GsmBurstUsefulStopPointArray, ref m_GsmBurstUsefulStopPointArray);
                GetMacResultArray(((BriroDor.MAC.GmskEdgePvT)m_MacMeas).GsmBurstMidambleStartPointArray, ref m_GsmBurstMidambleStartPointArray);
                GetMacResultArray(((BriroDor.MAC.GmskEdgePvT)m_MacMeas).GsmBurstMidambleStopPointArray, ref m_GsmBurstMidambleStopPointArray);
                GetMacResultArray(((BriroDor.MAC.GmskEdgePvT)m_MacMeas).GsmDetectedModSchemeArray, ref m_GsmDetectedModSchemeArray);
                GetMacResultArray(((BriroDor.MAC.GmskEdgePvT)m_MacMeas).GsmDetectedTscArray, ref m_GsmDetectedTscArray);
                m_Gsm1stBurstWidthTime = ((BriroDor.MAC.GmskEdgePvT)m_MacMeas).Gsm1stBurstWidthTime;
                m_DetectedTsc.Value = ((BriroDor.MAC.GmskEdgePvT)m_MacMeas).DetectedTsc;

                m_GsmSelectedSlotStartPoint = ((BriroDor.MAC.GmskEdgePvT)m_MacMeas).GsmSelectedSlotStartPoint;
                m_GsmSelectedSlotStopPoint = ((BriroDor.MAC.GmskEdgePvT)m_MacMeas).GsmSelectedSlotStopPoint;


                // Only slots found in this acquisition update the held mode, so other slots keep
                // their last known mode. m_BurstModeArray is indexed up to
                // m_BurstFoundArray.Length, so it must be at least that long.
                BriroDor.MAC.Utilities.AllocateArray(ref m_BurstModeHoldArray, m_BurstModeArray.Length);
                for (int i = 0; i < m_BurstFoundArray.Length; i++)
                {
                    if (m_BurstFoundArray[i])
                    {
                        m_BurstModeHoldArray[i] = m_BurstModeArray[i];
                    }
                }

                // A local copy of the error id is taken so it can be downgraded or upgraded below
                // without changing the MAC object.
                BriroDor.MAC.GmskEdgePvT.EventErrorEnum eventErrorId = ((BriroDor.MAC.GmskEdgePvT)m_MacMeas).EventErrorId;

                // Display appropriate message in case of an error condition
                if (eventErrorId == BriroDor.MAC.GmskEdgePvT.EventErrorEnum.Warning)
                {
                    BriroDor.InstInterfaces.IMessageService messageService;
                    messageService = (BriroDor.InstInterfaces.IMessageService)BriroDor.InstInterfaces
                                     .InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                    // It should be posted as a warning.
                    messageService.PostWarningMsg
                        ((Keysight.Ccl.Api.ScpiStatusNumber)MeasResultConstants.BURST_SYNC_TIME_CLOSE_BUT_NOT_FOUND_WARNING,
                        BriroDor.Application.ApplicationResourceHelper.GetResourceManager(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.BurstSyncTimeCloseButNotFoundWarning),
                        BriroDor.Application.ResourceCatalog.files.Common.CommonResources.BurstSyncTimeCloseButNotFoundWarning);
                    // After the warning is posted it is treated as no error, so the slot selection
                    // below still runs and the burst counts as valid.
                    eventErrorId = BriroDor.MAC.GmskEdgePvT.EventErrorEnum.None;
                }

                // First slot is always selected.
                // For curosr based BurstSyncType, selected slot is the one selected.
                // For Next Burst based BurstSyncType, selected slot is the frist burst/slot found.
                if (eventErrorId == BriroDor.MAC.GmskEdgePvT.EventErrorEnum.None)
                {
                    //First slot is always selected. This may be changed later depending on BurstSync type or Time slot state 
                    m_SelectedSlotIndex.Value = 0;
                    // For CurrentSignal and NextSignal sync, the MAC reports the selected burst as
                    // an ordinal among found bursts. It is turned into a slot index through
                    // m_BurstFoundIndexMap; for example, ordinal 1 with map {0→1, 1→3} selects
                    // slot 3. The value -1 means no found burst matched and becomes
                    // BurstSyncTypeCurrentSignalError.
                    if ((BriroDor.Types.GsmBurstSyncType)m_BurstSyncType.Value == BriroDor.Types.GsmBurstSyncType.CurrentSignal ||
                        (BriroDor.Types.GsmBurstSyncType)m_BurstSyncType.Value == BriroDor.Types.GsmBurstSyncType.NextSignal)
                    {
                        m_SelectedBurstIndex.Value = ((BriroDor.MAC.GmskEdgePvT)m_MacMeas).GsmSelectedBurstIndex;


                        // For curosr based BurstSyncType or Next Burst based BurstSyncType  
                        // If BurstFoundArray doesn't have corresponding bit is TRUE, it means "Current Signal" isn't found 
                        if (m_SelectedBurstIndex.Value == -1)
                        {
                            eventErrorId = BriroDor.MAC.GmskEdgePvT.EventErrorEnum.BurstSyncTypeCurrentSignalError;
                        }
                        else
                        {
                            // Get the true burst index found in the raw
                            m_SelectedSlotIndex.Value = (int)m_BurstFoundIndexMap[m_SelectedBurstIndex.Value];
                        }

                    }
                    else if (m_MacMeas.BurstSync == BriroDor.MAC.PvT.BurstSyncType.TimeSlotEnable)
                    {
                        // With TimeSlotEnable sync the user's time slot is selected only while its
                        // state is on; otherwise slot 0 stays selected.
                        if (m_TimeSlotStateOn.Value)
                        {
                            m_SelectedSlotIndex.Value = m_TimeSlot.Value;
                        }
                    }
                }

                // A burst is valid only when the error id is None after the warning downgrade and
                // the -1 check above.
                m_LastValidBurstFound = eventErrorId == BriroDor.MAC.GmskEdgePvT.EventErrorEnum.None;
                m_GsmValidBurstFound.Value = m_LastValidBurstFound;
                m_GsmIsLastSlotValid.Value = ((BriroDor.MAC.GmskEdgePvT)m_MacMeas).IsLastSlotValid;

                if (m_LastValidBurstFound)
                {
                    int index;
                    // With time slot state on, the reported mode comes from m_TimeSlot even when
                    // another slot was selected by sync. That index must lie inside
                    // m_BurstModeArray.
                    if (m_TimeSlotStateOn.Value)
                    {
                        index = m_BurstModeArray[m_TimeSlot.Value];
                    }
                    else
                    {
                        index = m_BurstModeArray[m_SelectedSlotIndex.Value];
                    }
                    m_GsmBurstMode.Value = (BriroDor.Types.GsmBurstMode)index;


                    // All entries are reset to Unknown first, so slots beyond
                    // m_BurstModeArray.Length show Unknown instead of a stale mode. This requires
                    // m_BurstModeArray to be no longer than m_GsmBurstModeArray.
                    for (int i = 0; i < MeasResultConstants.MAX_NUM_OF_BURSTS; i++)   // Clear
                    {
                        m_GsmBurstModeArray[i].Value = BriroDor.Types.GsmBurstMode.Unknown;
                    }

                    for (int i = 0; i < m_BurstModeArray.Length; i++)    // Set the mode
                    {
                        m_GsmBurstModeArray[i].Value = (BriroDor.Types.GsmBurstMode)m_BurstModeArray[i];
                    }
                }

                // BurstSyncTimeNotProvidedError and DetectedSyncTimeOutsideSlotError are never
                // posted here. Of the other errors, only BurstSyncTypeCurrentSignalError has a
                // message text; the rest leave messageLine empty and post nothing.
                if (eventErrorId != BriroDor.MAC.GmskEdgePvT.EventErrorEnum.None &&
                    eventErrorId != BriroDor.MAC.GmskEdgePvT.EventErrorEnum.BurstSyncTimeNotProvidedError &&
                    eventErrorId != BriroDor.MAC.GmskEdgePvT.EventErrorEnum.DetectedSyncTimeOutsideSlotError)
                {
                    BriroDor.InstInterfaces.IMessageService messageService = (BriroDor.InstInterfaces.IMessageService)BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();

                    string messageLine = "";
                    if (eventErrorId == BriroDor.MAC.GmskEdgePvT.EventErrorEnum.BurstSyncTypeCurrentSignalError)
                    {
                        messageLine = BriroDor.Application.ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.BurstSyncTypeCurrentSignalError);
                    }

                    if (messageLine != "")
                    {
                        messageService.PostErrorMsg((Keysight.Ccl.Api.ScpiStatusNumber)MeasResultConstants.MEAS_ERROR_CONDITION, messageLine);
                        // This flag makes the next error-free call clear the message line exactly
                        // once.
                        m_needToClearMsgLineOnNextNoError = true;
                    }
                }
                else if (m_needToClearMsgLineOnNextNoError && eventErrorId == BriroDor.MAC.GmskEdgePvT.EventErrorEnum.None)
                {
                    // Runs only after an error message was posted; resetting the flag makes later
                    // error-free calls skip the clear.
                    BriroDor.InstInterfaces.IMessageService messageService = (BriroDor.InstInterfaces.IMessageService)BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
                    messageService.ClearMsgLine();	// Always clears out whatever error is on the message line.
                    m_needToClearMsgLineOnNextNoError = false;
                }
            }

            // These acquisition scalars are taken on every call in every mode, whether or not a
            // burst was found. The display window is reset to span the whole capture.
            m_SampleInterval.Value = m_MacMeas.Decimated_SampleInterval;
            m_AcqPoints.Value = m_MacMeas.Decimated_AcquisitionPoints;
            m_ResultCaptureTime.Value = m_MacMeas.Decimated_AcquisitionTime;
            m_StartTime.Value = 0.0;
            m_StopTime.Value = m_ResultCaptureTime.Value;
            m_IFBW.Value = m_MacMeas.Actual_IFBW;
            m_IFFilterShape.Value = m_MacMeas.FilterShape;
            m_DisplayStartPoint.Value = 0;
            m_FinalTriggerDelayTime = m_MacMeas.FinalTriggerDelay;

            // Recomputed on every call, which also replaces the 0 that ClearResults sets for WiMAX
            // OFDMA.
            m_NumOfRegionsInTrace.Value = m_MacMeas.MaxNumOfBurstsToFind * m_NumOfRegionsInBurst;

            // Burst times are read only when a valid burst exists. Otherwise the count drops to 0
            // and the time arrays keep their previous contents.
            if (m_LastValidBurstFound)
            {
                m_NumOfBurstsFound = m_MacMeas.NumOfBurstsFound;

                GetMacResultArray(m_MacMeas.BurstStartTime, ref m_BurstStartTimeArray);
                GetMacResultArray(m_MacMeas.BurstWidthTime, ref m_BurstWidthTimeArray);
                GetMacResultArray(m_MacMeas.BurstThresholdResult, ref m_BurstThresholdResultArray);

                m_LatestDisplayStartTime = m_MacMeas.LatestDisplayStartTime;
                m_TriggerInterpolation = m_MacMeas.TriggerInterpolatorTime;

                if (m_MeasMode == MeasMode.BT_BASIC ||
                    m_MeasMode == MeasMode.GSM)
                {
                    // On re-initialization the slot-based hold times are emptied so only slots
                    // found from now on carry held values.
                    if (needToInitialize)
                    {
                        m_BurstStartTimeSlotBaseHoldArray = new double[0];
                        m_BurstWidthTimeSlotBaseHoldArray = new double[0];
                    }
                    // Slot-based arrays are sized by slot count, while the MAC time arrays hold
                    // one entry per found burst.
                    int tempArraySize = m_BurstFoundArray.Length;

                    BriroDor.MAC.Utilities.AllocateArray(ref m_BurstStartTimeSlotBaseArray, tempArraySize);
                    BriroDor.MAC.Utilities.AllocateArray(ref m_BurstWidthTimeSlotBaseArray, tempArraySize);
                    BriroDor.MAC.Utilities.AllocateArray(ref m_BurstStartTimeSlotBaseHoldArray, tempArraySize);
                    BriroDor.MAC.Utilities.AllocateArray(ref m_BurstWidthTimeSlotBaseHoldArray, tempArraySize);

                    // arrayIndex steps through the compact MAC arrays only when a slot is found.
                    // For example, flags {false,true,true} give slot 0 → 0.0, slot 1 → entry 0 and
                    // slot 2 → entry 1. The MAC arrays must have at least as many entries as found
                    // slots.
                    int arrayIndex = -1;
                    for (int i = 0; i < tempArraySize; i++)
                    {
                        m_BurstStartTimeSlotBaseArray[i] = 0.0;
                        m_BurstWidthTimeSlotBaseArray[i] = 0.0;

                        if (m_BurstFoundArray[i] == true)
                        {
                            ++arrayIndex;
                            m_BurstStartTimeSlotBaseArray[i] = m_BurstStartTimeArray[arrayIndex];
                            m_BurstWidthTimeSlotBaseArray[i] = m_BurstWidthTimeArray[arrayIndex];
                            // Hold times are written only for found slots, so slots missed in this
                            // acquisition keep their last held start and width.
                            m_BurstStartTimeSlotBaseHoldArray[i] = m_BurstStartTimeArray[arrayIndex];
                            m_BurstWidthTimeSlotBaseHoldArray[i] = m_BurstWidthTimeArray[arrayIndex];
                        }
                    }
                }
            }
            else
            {
                // Without a valid burst no bursts are counted, even if the MAC reported some.
                m_NumOfBurstsFound = 0;
            }
        }
    #endregion Get MAC results
    }
}
