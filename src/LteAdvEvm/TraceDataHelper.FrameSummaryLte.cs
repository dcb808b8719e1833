/*
 * Builds the frame summary table of one LTE component carrier in two passes that walk the same row
 * layout. The first pass decides which rows exist. These are the fixed downlink channel rows,
 * optional reference signal rows, per-user PDSCH rows with UE-RS and layer rows, and MTC rows; on
 * uplink they are per-user PUSCH, PUCCH, PRACH and SRS rows. For each row it writes an attribute
 * entry into the trace state, collects the name and unit strings, and counts the row. That count
 * sizes the index array of visible summary values. The second pass resets the row counter and
 * writes header labels and measured values in the same order, so both passes must add rows under
 * identical conditions. Last, the trace gets a one-point placeholder data vector.
 */
using System;
using AgtVsaDataLib;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.VSA;
using Keysight.SA.Data;
using Agilent.Vsa.Util;
using Agilent.Common.MemoryManager;

namespace BriroDor.Measurements.LteAdvEvm
{
	public partial class TraceDataHelper
    {
        /// -------------------------------------------------------------------
        /// <summary>
        /// Update frame summary trace for LTE
        /// </summary>
        /// -------------------------------------------------------------------
        public void UpdateFrameSummaryTraceLte(
            ITraceView trace,
            IDataDictionary dataDictionary,
            System.Collections.IDictionary bebopOutput,
            System.Collections.IDictionary bebopParam,
            int ccIndex)
        {
            // Selects this carrier's parameter set by ccIndex, so every later pDataDict lookup
            // reads this carrier's settings. ccIndex must be a valid index into LteAdvParamSet.
            IDataDictionary pDataDict = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            bool isEvmDb = pDataDict.SafeGet<IBooleanParameter>("DemodLTEReportEvmInDb").Value;
            bool isRelPower = pDataDict.SafeGet<IBooleanParameter>("DemodLTEUseRelPowerLvls").Value;
            bool isDownlink = IsDownlink(bebopParam);
            double timeScaleFactor;
            // The time scale factor is read here but nothing in this method uses it afterwards.
            timeScaleFactor = pDataDict.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor").Value;
            const bool bZeroNo = true;
            const short subSize = 100;
            // Records the sub-index passed to each row setup call, with subIdx as the current
            // slot. The array is fixed at 100 entries, so the rows added in one call must keep
            // subIdx below 100 or the write throws IndexOutOfRangeException.
            short[] subIdxArray = new short[subSize];
            int subIdx = 0;
            IDataVector xArrayTrc0 = trace.DataVector;
            IState xState = trace.DataState;
            int idxRow = 1;
            bool isPboostOn = pDataDict.SafeGet<IBooleanParameter>("DemodLTEPowerBoostNormalize").Value;
            bool isRbAutoDetectAll = (bool)bebopParam["lteUseDataBurstAnalysis"];
            bool isRbAutoDetectPowerBased = pDataDict.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value;
            bool isRbAutoDetectDecodeBased = false;
            // When the parameter dictionary has no auto-detect mode entry, the mode defaults to 2,
            // which takes the non-DCI path below.
            int rbAutoDetectMode = bebopParam.Contains("lteRbAutoDetectMode") ? SafegetBebopParamOutput<int>(bebopParam, "lteRbAutoDetectMode", -1) : 2;
            bool isUseRecDci = false;
            // idxRow is the first attribute row after the header labels that the second pass
            // writes from row 1. Those are five labels (blank, EVM, Power, Mod.Fmt, Num.RB), plus
            // RNTI as a sixth in mode 3, so attribute rows start at 7 in mode 3 and at 6
            // otherwise.
            if (rbAutoDetectMode == 3)
            {
                idxRow = 7;
                isUseRecDci = true;
            }
            else
            {
                idxRow = 6;

                if (isRbAutoDetectPowerBased)
                {
                    isRbAutoDetectDecodeBased = true;
                }
            }
            // Counts every data row the setup pass adds, and later sizes newIndex at four or five
            // entries per row. Each added row must be counted exactly once or the index array and
            // the rows drift apart.
            int userCount = 0;
            bool okToIncludeVoidBufferPSS = false;
            bool okToIncludeVoidBufferSSS = false;
            bool okToIncludeVoidBufferPBCH = false;
            bool okToIncludeVoidBufferPCFICH = false;
            bool okToIncludeVoidBufferPHICH = false;
            bool okToIncludeVoidBufferPDCCH = false;
            bool okToIncludeVoidBufferRS = false;
            bool okToIncludeVoidBufferPRS = false;
            bool okToIncludeVoidBufferCSIRS = false;
            bool okToIncludeVoidBufferMBSFN = false;

            // Only the uplink path replaces this default of one user.
            int maxUlUsers = 1;
            ArraySegmentEx<float> rnti = null;
            ArraySegmentEx<float> uesRS = null;
            ArraySegmentEx<float> detSecondayPrecodingArray = null;
            ArraySegmentEx<float> detNumLayersArray = null;
            ArraySegmentEx<float> detSecondayRntiArray = null;
            float[] ueRS = null;
            float[] dataNumLayers = null;
            float[] dataBurstActive = null;
            float[] pucchActive = null;
            float[] prachActive = null;
            float[] srsActive = null;

            // After each setup call these strings collect the Names and Units currently held by
            // frame_summary_row_info. At the end they become the SummaryValueNames and
            // SummaryValueUnits state entries.
            string changingSummaryValueNames = string.Empty;
            string changingSummaryValueUnits = string.Empty;
            FrameSummaryRowInfo frame_summary_row_info = new FrameSummaryRowInfo();
			frame_summary_row_info.ColumnWidths = new int[6];
			frame_summary_row_info.ColumnWidths[0] = 15;
			frame_summary_row_info.ColumnWidths[1] = 10;
			frame_summary_row_info.ColumnWidths[2] = 10;
			frame_summary_row_info.ColumnWidths[3] = 10;
			frame_summary_row_info.ColumnWidths[4] = 12;
			frame_summary_row_info.ColumnWidths[5] = 10;
			frame_summary_row_info.FirstValue_DataWidth = 1;
			frame_summary_row_info.IsEvmReportedInDb = isEvmDb;
			frame_summary_row_info.IsUseRelPowerLevels = isRelPower;
		    frame_summary_row_info.IsPowerBoostNormalized = isPboostOn;
			// The mode-3 flag goes into IsRbAutoDetectDecodeBased, which the value pass tests to
			// decide whether real RNTI values are passed for PDSCH rows.
			frame_summary_row_info.IsRbAutoDetectDecodeBased = isUseRecDci;
			frame_summary_row_info.IsRbAutoDetectPowerBased = isRbAutoDetectDecodeBased;

			bool isHoM = pDataDict.SafeGet<IBooleanParameter>("DemodLTEHOMEnabled").Value;
			// MTC analysis matters only together with downlink. It adds the MPDCCH rows and the
			// SIB1-BR repetition rows and enlarges the index array by three.
			bool isMtcAnalysis = SafegetBebopParamOutput<bool>(bebopParam, "lteMTCAnalysis", ccIndex);

            if (isDownlink)
            {
                okToIncludeVoidBufferPSS = SafegetBebopParamOutput<bool>(bebopParam, "lteEVMIncludePSCH", ccIndex);
                okToIncludeVoidBufferSSS = SafegetBebopParamOutput<bool>(bebopParam, "lteEVMIncludeSSCH", ccIndex);
                okToIncludeVoidBufferPBCH = SafegetBebopParamOutput<bool>(bebopParam, "lteEVMIncludePBCH", ccIndex);
                okToIncludeVoidBufferPCFICH = SafegetBebopParamOutput<bool>(bebopParam, "lteEVMIncludePCFICH", ccIndex);
                okToIncludeVoidBufferPHICH = SafegetBebopParamOutput<bool>(bebopParam, "lteEVMIncludePHICH", ccIndex);
                okToIncludeVoidBufferPDCCH = SafegetBebopParamOutput<bool>(bebopParam, "lteEVMIncludePXCCH", ccIndex);
                okToIncludeVoidBufferRS = SafegetBebopParamOutput<bool>(bebopParam, "lteEVMIncludeRS", ccIndex);
                okToIncludeVoidBufferPRS = SafegetBebopParamOutput<bool>(bebopParam, "ltePositioningRsActive", ccIndex);
                okToIncludeVoidBufferCSIRS = SafegetBebopParamOutput<bool>(bebopParam, "lteCSIActive", ccIndex);
                okToIncludeVoidBufferMBSFN = SafegetBebopParamOutput<bool>(bebopParam, "lteMbsfnActive", ccIndex);
                // The per-user RNTI vector and the detected precoding, layer and RNTI vectors are
                // read on every downlink call. The detected vectors feed only the mode-3 layer
                // search, while rnti also sets the mode-3 user count and supplies RNTI values in
                // the value pass.
                rnti = ((ArraySegmentEx<float>)bebopOutput["lteRntiPerUserV"]);
                uesRS = ((ArraySegmentEx<float>)bebopOutput["lteDetActivePerUESpecificRSV"]);
                detSecondayPrecodingArray = ((ArraySegmentEx<float>)bebopOutput["LteDetectedPrecodingPerUserV"]);
                detNumLayersArray = ((ArraySegmentEx<float>)bebopOutput["LteDetectedNumLayersPerUserV"]);
                detSecondayRntiArray = ((ArraySegmentEx<float>)bebopOutput["LteDetectedRNTIPerUserV"]);
                ueRS = SafegetBebopParamOutput<float[]>(bebopParam, "lteUserSpecificRSActiveV", ccIndex);
                if (isUseRecDci)
                {
                    ueRS = (float[])uesRS.ToArray();
                }
                dataNumLayers = SafegetBebopParamOutput<float[]>(bebopParam, "lteDataBurstNumLayersV", ccIndex);
                // Each of the seven fixed downlink rows is counted once whatever its include flag,
                // so the fixed rows always contribute seven to userCount.
                userCount += okToIncludeVoidBufferPSS ? 1 : 1;
				subIdxArray[subIdx] = 3;
				SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PSS", "P-SS");
				changingSummaryValueNames += frame_summary_row_info.Names;
				changingSummaryValueUnits += frame_summary_row_info.Units;
				subIdx++;

				subIdxArray[subIdx] = 5;
                userCount += okToIncludeVoidBufferSSS ? 1 : 1;
				SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "SSS", "S-SS");
				changingSummaryValueNames += frame_summary_row_info.Names;
				changingSummaryValueUnits += frame_summary_row_info.Units;
				subIdx++;

				subIdxArray[subIdx] = 6;
                userCount += okToIncludeVoidBufferPBCH ? 1 : 1;
				SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PBCH", "PBCH");
				changingSummaryValueNames += frame_summary_row_info.Names;
				changingSummaryValueUnits += frame_summary_row_info.Units;
				subIdx++;

				subIdxArray[subIdx] = 12;
                userCount += okToIncludeVoidBufferPCFICH ? 1 : 1;
				SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PCFICH", "PCFICH");
				changingSummaryValueNames += frame_summary_row_info.Names;
				changingSummaryValueUnits += frame_summary_row_info.Units;
				subIdx++;

				subIdxArray[subIdx] = 10;
                userCount += okToIncludeVoidBufferPHICH ? 1 : 1;
				SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PHICH", "PHICH");
				changingSummaryValueNames += frame_summary_row_info.Names;
				changingSummaryValueUnits += frame_summary_row_info.Units;
				subIdx++;

				subIdxArray[subIdx] = 7;
                userCount += okToIncludeVoidBufferPDCCH ? 1 : 1;
				SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PDCCH", "PDCCH");
				changingSummaryValueNames += frame_summary_row_info.Names;
				changingSummaryValueUnits += frame_summary_row_info.Units;
				subIdx++;

				subIdxArray[subIdx] = 8;
                userCount += okToIncludeVoidBufferRS ? 1 : 1;
				SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "RS", "C-RS");
				changingSummaryValueNames += frame_summary_row_info.Names;
				// subIdx is not advanced after the C-RS row. Every optional row below advances it
				// before writing, so from here on subIdx points at the slot last written. Trace:
				// PSS through PDCCH fill slots 0–5 and C-RS fills slot 6, so the first optional
				// row lands in slot 7.
				changingSummaryValueUnits += frame_summary_row_info.Units;

                // PRS, CSI-RS and MBSFN rows exist only when their active flags are set, and the
                // value pass tests the same flags so the rows line up.
                if (okToIncludeVoidBufferPRS)
                {
                    userCount += 1;
                    subIdx++;
                    subIdxArray[subIdx] = 4;
                    SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PRS", "P-RS");
                    changingSummaryValueNames += frame_summary_row_info.Names;
                    changingSummaryValueUnits += frame_summary_row_info.Units;
                }
                if (okToIncludeVoidBufferCSIRS)
                {
                    userCount += 1;
                    subIdx++;
                    subIdxArray[subIdx] = 17;
                    SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "CSIRS", "CSI-RS");
                    changingSummaryValueNames += frame_summary_row_info.Names;
                    changingSummaryValueUnits += frame_summary_row_info.Units;
                }
                // An active MBSFN adds two rows, MBSFN-RS followed by PMCH-RS, and the value pass
                // also writes two values for it.
                if (okToIncludeVoidBufferMBSFN)
                {
                    userCount += 1;
                    subIdx++;
                    subIdxArray[subIdx] = 13;
                    SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "MBSFNRS", "MBSFN-RS");
                    changingSummaryValueNames += frame_summary_row_info.Names;
                    changingSummaryValueUnits += frame_summary_row_info.Units;

                    userCount += 1;
                    subIdx++;
                    subIdxArray[subIdx] = 16;
                    SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PMCHRS", "PMCH-RS");
                    changingSummaryValueNames += frame_summary_row_info.Names;
                    changingSummaryValueUnits += frame_summary_row_info.Units;
                }

                // PDSCH rows are added only with data burst analysis. maxUsers is 4 with HoM and 3
                // otherwise. Mode 3 takes the length of the per-user RNTI vector, and the
                // configured non-power-based case takes DemodLTE_DL_Count. Example: mode 2,
                // power-based off, DL count 5 gives five candidate users, each then filtered
                // below.
                if (isRbAutoDetectAll)
                {
                    int maxUsers = isHoM
                        ? 4 : 3;
                    if (isUseRecDci)
                    {
                        if (bebopOutput.Contains("lteRntiPerUserV"))
                        {
                            maxUsers = rnti.Length;
                        }
                    }
                    else if (!isRbAutoDetectPowerBased)
                    {
                        maxUsers = (int)pDataDict.SafeGet<IIntParameter>("DemodLTE_DL_Count").Value;
                    }
                    IIntParameterArray lteDL_Users = pDataDict.SafeGet<IIntParameterArray>("DemodLTE_DL_U_Count_Array");
                    for (int ii = 0; ii < maxUsers; ii++)
                    {
                        // Power-based detection keeps every candidate user. Otherwise a user whose
                        // entry in DemodLTE_DL_U_Count_Array is zero gets no rows. That array must
                        // have at least maxUsers entries.
                        if (isRbAutoDetectPowerBased || lteDL_Users[ii].Value != 0)
                        {
                            userCount += 1;
                            subIdx++;
                            // PDSCH rows take sub-index 33 plus the user index, so user 0 gets 33
                            // and user 2 gets 35.
                            subIdxArray[subIdx] = (short)(33 + ii);
                            // Mode 3 and the configured mode label rows with UserNames, and
                            // power-based detection uses AutoUserNames. The chosen array must have
                            // at least maxUsers entries.
                            if (isUseRecDci || !isRbAutoDetectPowerBased)
                            {
                                SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PDSCH" + UserNames[ii], "PDSCH_" + UserNames[ii]);
                                changingSummaryValueNames += frame_summary_row_info.Names;
                                changingSummaryValueUnits += frame_summary_row_info.Units;
                            }
                            else
                            {
                                SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PDSCH" + AutoUserNames[ii], "PDSCH_" + AutoUserNames[ii]);
                                changingSummaryValueNames += frame_summary_row_info.Names;
                                changingSummaryValueUnits += frame_summary_row_info.Units;
                            }
                            // A UE-RS row with fixed sub-index 11 follows the PDSCH row when the
                            // user's UE-RS entry equals 1.0. ueRS must cover index ii.
                            if (MathUtil.IsDoubleEqual(ueRS[ii], (double)1.00))
                            {
                                userCount += 1;
                                if (isUseRecDci || !isRbAutoDetectPowerBased)
                                {
                                    SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, (short)11, "PDSCH" + UserNames[ii] + "UERS", " UE-RS");
                                    changingSummaryValueNames += frame_summary_row_info.Names;
                                    changingSummaryValueUnits += frame_summary_row_info.Units;
                                }
                                else
                                {
                                    SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, (short)11, "PDSCH" + AutoUserNames[ii] + "UERS", " UE-RS");
                                    changingSummaryValueNames += frame_summary_row_info.Names;
                                    changingSummaryValueUnits += frame_summary_row_info.Units;

                                }
                            }
                            // In mode 3 the layer count is the largest detected count among
                            // detected entries whose RNTI equals this user's RNTI and whose
                            // precoding value equals 4.0, and zero if none match. Example: RNTIs
                            // [100,100,200], precoding [4,4,4], layers [2,4,1], user RNTI 100
                            // gives 4. Otherwise it is the configured per-user count truncated to
                            // short.
                            int numLayers = 0;
                            if (isUseRecDci)
                            {
                                for (int kk = 0; kk < detSecondayRntiArray.Length; kk++)
                                {
                                    if (MathUtil.IsDoubleEqual(detSecondayRntiArray[kk], rnti[ii])
                                        && MathUtil.IsDoubleEqual(detSecondayPrecodingArray[kk], (double)4.0)
                                        && detNumLayersArray[kk] > numLayers)
                                    {
                                        numLayers = (short)detNumLayersArray[kk];
                                    }
                                }
                            }
                            else
                            {
                                numLayers = (short)dataNumLayers[ii];
                            }
                            // One row per layer, labelled "  - Layer0", "  - Layer1" and so on.
                            // Each layer row reuses the user's PDSCH sub-index and passes the
                            // layer number as the extra argument.
                            for (int kk = 0; kk < numLayers; kk++)
                            {
                                userCount += 1;
                                string layerString = String.Format("  - Layer{0}", kk);
                                if (isUseRecDci || !isRbAutoDetectPowerBased)
                                {
                                    SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PDSCH" + UserNames[ii], layerString, kk.ToString());
                                    changingSummaryValueNames += frame_summary_row_info.Names;
                                    changingSummaryValueUnits += frame_summary_row_info.Units;
                                }
                                else
                                {
                                    SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PDSCH" + AutoUserNames[ii], layerString, kk.ToString());
                                    changingSummaryValueNames += frame_summary_row_info.Names;
                                    changingSummaryValueUnits += frame_summary_row_info.Units;
                                }
                            }
                        }
                    }
                }
                // MTC adds MPDCCH with sub-index 34 and MPDCCH-RS with 35 after all PDSCH rows.
                // The value pass writes both rows whether or not MPDCCH data was detected.
                if (isMtcAnalysis)
                {
                    userCount += 1;

                    // increment index
                    subIdx++;
                    subIdxArray[subIdx] = 34;
                    SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx],
                        "MPDCCH", "MPDCCH");
                    changingSummaryValueNames += frame_summary_row_info.Names;
                    changingSummaryValueUnits += frame_summary_row_info.Units;

                    userCount += 1;

                    // increment index
                    subIdx++;
                    subIdxArray[subIdx] = 35;
                    SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx],
                        "MPDCCHRS", "MPDCCH-RS");
                    changingSummaryValueNames += frame_summary_row_info.Names;
                    changingSummaryValueUnits += frame_summary_row_info.Units;
                }
            }
            else
            {
                frame_summary_row_info.ColumnWidths[0] = 25;
				frame_summary_row_info.IsRbAutoDetectDecodeBased = false;
				frame_summary_row_info.IsRbAutoDetectPowerBased = isRbAutoDetectDecodeBased;

                // Power-based detection analyses a single uplink user; otherwise the configured
                // uplink user count applies. Each activity vector may be null, which skips that
                // row type here, and otherwise must have at least maxUlUsers entries.
                maxUlUsers = isRbAutoDetectPowerBased
                    ? 1 : (int)pDataDict.SafeGet<IIntParameter>("DemodLTE_UL_Count").Value;
                dataBurstActive = SafegetBebopParamOutput<float[]>(bebopParam, "lteDataBurstActiveV", ccIndex);
                pucchActive = SafegetBebopParamOutput<float[]>(bebopParam, "ltePUCCHActiveV", ccIndex);
                prachActive = SafegetBebopParamOutput<float[]>(bebopParam, "ltePRACHActiveV", ccIndex);
                srsActive = SafegetBebopParamOutput<float[]>(bebopParam, "lteSRSActiveV", ccIndex);
                for (int kk = 0; kk < maxUlUsers; kk++)
                {
                    xState.set_Item(xState.get_SubKey("SummaryValueAttrib", "Idx", idxRow++), UserNames[kk] + ",,0,8,2");
                    if (dataBurstActive != null && MathUtil.IsDoubleEqual(dataBurstActive[kk], (double)1.00))
                    {
                        if (isRbAutoDetectPowerBased)
                        {
                            userCount += 1;
                            subIdxArray[subIdx] = (short)33;
                            SetupOneRowInFrameSummaryUplink(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PUSCH" + AutoUserNames[0], "  - PUSCH_" + AutoUserNames[0]);
                            changingSummaryValueNames += frame_summary_row_info.Names;
                            changingSummaryValueUnits += frame_summary_row_info.Units;

                            subIdx += 1;
                            userCount += 1;
                            subIdxArray[subIdx] = (short)34;
                            SetupOneRowInFrameSummaryUplink(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PUSCH" + AutoUserNames[1], "  - PUSCH_" + AutoUserNames[1]);
                            changingSummaryValueNames += frame_summary_row_info.Names;
                            changingSummaryValueUnits += frame_summary_row_info.Units;

                            subIdx += 1;
                            userCount += 1;
                            subIdxArray[subIdx] = (short)35;
                            SetupOneRowInFrameSummaryUplink(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PUSCH" + AutoUserNames[2], "  - PUSCH_" + AutoUserNames[2]);
                            changingSummaryValueNames += frame_summary_row_info.Names;
                            changingSummaryValueUnits += frame_summary_row_info.Units;

                            if (isHoM)
                            {
                                subIdx += 1;
                                userCount += 1;
                                subIdxArray[subIdx] = (short)36;
                                SetupOneRowInFrameSummaryUplink(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PUSCH" + AutoUserNames[3], "  - PUSCH_" + AutoUserNames[3]);
                                changingSummaryValueNames += frame_summary_row_info.Names;
                                changingSummaryValueUnits += frame_summary_row_info.Units;
                            }

                            subIdx += 1;
                            userCount += 1;
                            subIdxArray[subIdx] = (short)8;
                            SetupOneRowInFrameSummaryUplink(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PUSCHRS", "  - PUSCH_DMRS");
                            changingSummaryValueNames += frame_summary_row_info.Names;
                            changingSummaryValueUnits += frame_summary_row_info.Units;
                        }
                        else
                        {
                            // In configured mode each active user gets one PUSCH row with
                            // sub-index 33 plus the user index, followed by its own DMRS row with
                            // sub-index 8.
                            subIdxArray[subIdx] = (short)(33 + kk);
                            userCount += 1;
                            SetupOneRowInFrameSummaryUplink(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PUSCH" + UserNames[kk], "  - PUSCH_" + UserNames[kk]);
                            changingSummaryValueNames += frame_summary_row_info.Names;
                            changingSummaryValueUnits += frame_summary_row_info.Units;

                            subIdx += 1;
                            userCount += 1;
                            subIdxArray[subIdx] = (short)8;
                            SetupOneRowInFrameSummaryUplink(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PUSCH" + UserNames[kk] + "RS", "  - PUSCH_DMRS" + UserNames[kk]);
                            changingSummaryValueNames += frame_summary_row_info.Names;
                            changingSummaryValueUnits += frame_summary_row_info.Units;
                        }
                    }
                    // An active PUCCH adds two rows, PUCCH with sub-index 7 and PUCCH DMRS with
                    // sub-index 3. Power-based detection uses fixed row names instead of per-user
                    // ones.
                    if (pucchActive != null && MathUtil.IsDoubleEqual(pucchActive[kk], (double)1.00))
                    {
                        subIdx += 1;
                        userCount += 1;
                        subIdxArray[subIdx] = (short)7;
                        if (isRbAutoDetectPowerBased)
                            SetupOneRowInFrameSummaryUplink(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PUCCHUser01", "  - PUCCH");
                        else
                            SetupOneRowInFrameSummaryUplink(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PUCCH" + UserNames[kk], "  - PUCCH");
                        changingSummaryValueNames += frame_summary_row_info.Names;
                        changingSummaryValueUnits += frame_summary_row_info.Units;

                        subIdx += 1;
                        userCount += 1;
                        subIdxArray[subIdx] = (short)3;
                        if (isRbAutoDetectPowerBased)
                            SetupOneRowInFrameSummaryUplink(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PUCCHRS", "  - PUCCH_DMRS");
                        else
                            SetupOneRowInFrameSummaryUplink(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PUCCHRS" + UserNames[kk], "  - PUCCH_DMRS");
                        changingSummaryValueNames += frame_summary_row_info.Names;
                        changingSummaryValueUnits += frame_summary_row_info.Units;
                    }
                    // An active PRACH adds one row with sub-index 5, and the value pass writes one
                    // value for it.
                    if (prachActive != null && MathUtil.IsDoubleEqual(prachActive[kk], (double)1.00))
                    {
                        subIdx += 1;
                        userCount += 1;
                        subIdxArray[subIdx] = (short)5;
                        if (isRbAutoDetectPowerBased)
                            SetupOneRowInFrameSummaryUplink(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PRACHUser01", "  - PRACH");
                        else
                            SetupOneRowInFrameSummaryUplink(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "PRACH" + UserNames[kk], "  - PRACH");
                        changingSummaryValueNames += frame_summary_row_info.Names;
                        changingSummaryValueUnits += frame_summary_row_info.Units;
                    }
                    // An active SRS adds one row with sub-index 6, and the value pass writes one
                    // value for it.
                    if (srsActive != null && MathUtil.IsDoubleEqual(srsActive[kk], (double)1.00))
                    {
                        subIdx += 1;
                        userCount += 1;
                        subIdxArray[subIdx] = (short)(6);
                        if (isRbAutoDetectPowerBased)
                            SetupOneRowInFrameSummaryUplink(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "SRSUser01", "  - SRS");
                        else
                            SetupOneRowInFrameSummaryUplink(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "SRS" + UserNames[kk], "  - SRS");
                        changingSummaryValueNames += frame_summary_row_info.Names;
                        changingSummaryValueUnits += frame_summary_row_info.Units;
                    }
                }
            }
			userCount++;
			subIdx++;
			subIdxArray[subIdx] = 15;
			SetupOneRowInFrameSummary(xState, frame_summary_row_info, ref idxRow, subIdxArray[subIdx], "Inactive"
				, "Non-alloc");

            if (isDownlink && isMtcAnalysis)
            {
                ArraySegmentEx<float> detSib1BrRepNumPerFrameArray =
                    ((ArraySegmentEx<float>)bebopOutput["lteDetSIB1BRRepetitionNumPerFrameV"]);
                int arrayLength = detSib1BrRepNumPerFrameArray.Count;

                if (arrayLength >= 1)
                {
                    xState.set_Item(xState.get_SubKey("SummaryValueAttrib", "Idx", idxRow++),
                        "\x07\x08" + string.Format("Num. of SIB1-BR repetitions,,0,8,1", subIdxArray[++subIdx]));
                    xState.set_Item(xState.get_SubKey("SummaryValueAttrib", "Idx", idxRow++),
                        String.Format("-Frame #0,,0,7,1", subIdxArray[++subIdx]));
                    changingSummaryValueNames += "Sib1BrRepNumFrame0";
                    changingSummaryValueUnits = changingSummaryValueUnits ?? "";
                }
                if (arrayLength >= 2)
                {
                    xState.set_Item(xState.get_SubKey("SummaryValueAttrib", "Idx", idxRow++),
                        String.Format("-Frame #1,,0,7,1", subIdxArray[subIdx]));
                    changingSummaryValueNames += "Sib1BrRepNumFrame1";
                    changingSummaryValueUnits = changingSummaryValueUnits ?? "";
                }
                if (arrayLength >= 3)
                {
                    xState.set_Item(xState.get_SubKey("SummaryValueAttrib", "Idx", idxRow++),
                        String.Format("-Frame #2,,0,7,1", subIdxArray[subIdx]));
                    changingSummaryValueNames += "Sib1BrRepNumFrame2";
                    changingSummaryValueUnits = changingSummaryValueUnits ?? "";
                }
            }

            var trimch = new char[1];
            trimch[0] = ',';
            // Remove the trailing commas
            string trimmedNames = frame_summary_row_info.Names.Trim(trimch);
            string trimmedUnits = frame_summary_row_info.Units.Trim(trimch);
            changingSummaryValueNames += trimmedNames;
            changingSummaryValueUnits += trimmedUnits;

            // Create an array which indexes all the trace entries; then set the summary's subset attribute to this.
			int indexCount = isUseRecDci ? 5 * userCount : 4 * userCount;
            if (isDownlink && isMtcAnalysis)
            {
                indexCount += 3;
            }

            short[] newIndex = new short[indexCount];
            short iT = 0;
            // j is the first indexed entry, userColumns is the stride per row, and userPrefix is
            // how many entries of each row are shown. Downlink mode 2: row 0 gives 7–10 and row 1
            // gives 12–15. Mode 3: row 0 gives 8–12 and row 1 gives 14–18. Uplink: row 0 gives
            // 8–11 and row 1 gives 13–16.
            int j = 8;
            if (isDownlink)
            {
                j = isUseRecDci ? 8 : 7;
            }
            int userColumns = isUseRecDci ? 6 : 5;
            int userPrefix = isUseRecDci ? 5 : 4;
            for (short i = 0; i < userCount; i++)
            {
				for (short jj = 0; jj < userPrefix; jj++)
				{
					newIndex[iT++] = (short)(i * userColumns + j + jj);
				}
            }
            if (isDownlink && isMtcAnalysis)
            {
                var detSib1BrRepNumPerFrameArray =
                    ((ArraySegmentEx<float>)bebopOutput["lteDetSIB1BRRepetitionNumPerFrameV"]);
                var maxSib1Frames = detSib1BrRepNumPerFrameArray.Count;

                // SIB1 frame indexes continue after the last row's entries, skipping one. A last
                // index of 47 gives 49, 50 and 51. iT is positive here because downlink always
                // counts at least eight rows.
                var lastValidFrameSummaryKpiIdx = newIndex[iT - 1];

                for (int frameId = 0; frameId < maxSib1Frames; frameId++)
                {
                    newIndex[iT++] = (short)(lastValidFrameSummaryKpiIdx + frameId + 2);
                }
            }

            // Publishes the index subset together with the collected names and units, so the
            // display shows only the listed entries.
            xState.set_Item("SummaryValueIdxs", newIndex); // Indexes of the subset

            xState.set_Item("SummaryValueNames", changingSummaryValueNames);
            xState.set_Item("SummaryValueUnits", changingSummaryValueUnits);
            xState.set_Item("XDelta", (double)1e-06);
            xState.set_Item("XDomain", (int)2);
            xState.set_Item("XStart", (double)0.0);
            xState.set_Item("XUnit", "Sec");
            xState.set_Item("YUnit", "V");

            // The value pass restarts at row 1 for SummaryValue entries. It writes the header
            // labels first, so data values begin at row 6, or at row 7 when RNTI is added.
            idxRow = 1;
            xState.set_Item(xState.get_SubKey("SummaryValue", "Idx", idxRow++), " ");
            // Header text follows the EVM-in-dB and relative-power settings, matching the flags
            // copied into the row info.
            xState.set_Item(xState.get_SubKey("SummaryValue", "Idx", idxRow++), isEvmDb ? "EVM(dB)" : "EVM(%rms)");
            xState.set_Item(xState.get_SubKey("SummaryValue", "Idx", idxRow++), isRelPower ? "Power(dB)" : "Power(dBm)");
            xState.set_Item(xState.get_SubKey("SummaryValue", "Idx", idxRow++), "Mod.Fmt");
            xState.set_Item(xState.get_SubKey("SummaryValue", "Idx", idxRow++), "Num.RB");
			// Reference power and the input conversion must be set before any value row is
			// written. The conversion adds 10·log10(2), about 3.01 dB, to the input's V² to dBm
			// factor. lteRefPower must be a boxed double or the cast throws InvalidCastException.
			frame_summary_row_info.RefPower = (double)bebopOutput["lteRefPower"];
			frame_summary_row_info.VoltsSqRmsToDbmForInput = ActiveInput.GetVoltsSqToDbm() + (10.0 * Math.Log10(2));
            if (isUseRecDci)
            {
                xState.set_Item(xState.get_SubKey("SummaryValue", "Idx", idxRow++), "RNTI");
            }
            if (isDownlink)
            {
				// The downlink RS scale factor in dB is 20·log10 of lteDLRSScaleFactor. The
				// default 1.0 gives 0 dB and 2.0 gives about 6.02 dB.
				frame_summary_row_info.RsScaleFactor = 20.0 * Math.Log10(SafegetBebopParamOutput<double>(bebopParam, "lteDLRSScaleFactor", 1.00, ccIndex));
                UpdateOneRowInFrameSummary(xState, frame_summary_row_info, bebopOutput, "ltePSCHEVM", ref idxRow, "Z-Chu", ccIndex);
				UpdateOneRowInFrameSummary(xState, frame_summary_row_info, bebopOutput, "lteSSCHEVM", ref idxRow, "BPSK", ccIndex);
				UpdateOneRowInFrameSummary(xState, frame_summary_row_info, bebopOutput, "ltePBCHEVM", ref idxRow, "QPSK", ccIndex);
				UpdateOneRowInFrameSummary(xState, frame_summary_row_info, bebopOutput, "ltePCFICHEVM", ref idxRow, "QPSK", ccIndex);
				UpdateOneRowInFrameSummary(xState, frame_summary_row_info, bebopOutput, "ltePHICHEVM", ref idxRow, "BPSK (CDM)", ccIndex);
				UpdateOneRowInFrameSummary(xState, frame_summary_row_info, bebopOutput, "ltePXCCHEVM", ref idxRow, "QPSK", ccIndex);
				UpdateOneRowInFrameSummary(xState, frame_summary_row_info, bebopOutput, "fofdmPilotEVM", ref idxRow, "QPSK", ccIndex);
				if (okToIncludeVoidBufferPRS) UpdateOneRowInFrameSummary(xState, frame_summary_row_info, bebopOutput, "ltePositioningRSEVM", ref idxRow, "QPSK", ccIndex);
				if (okToIncludeVoidBufferCSIRS) UpdateOneRowInFrameSummary(xState, frame_summary_row_info, bebopOutput, "lteCSIRSEVM", ref idxRow, "QPSK", ccIndex);
				if (okToIncludeVoidBufferMBSFN)
                {
					UpdateOneRowInFrameSummary(xState, frame_summary_row_info, bebopOutput, "lteMBSFNRSEVM", ref idxRow, "QPSK", ccIndex);
                    UpdateOneRowInFrameSummary(xState, frame_summary_row_info, bebopOutput, "ltePMCHEVM", ref idxRow, "QPSK", ccIndex);
                }
                // Changes for Display PDSCH meas by UE
                if (isRbAutoDetectAll)
                {
                    // Repeats the setup's maxUsers choice and its per-user filter exactly. A
                    // difference would put values on the wrong rows.
                    int maxUsers = isHoM ? 4 : 3;
                    if (isUseRecDci)
                    {
                        if (bebopOutput.Contains("lteRntiPerUserV"))
                        {
                            maxUsers = rnti.Length;
                        }
                    }
                    else if (!isRbAutoDetectPowerBased)
                    {
                        maxUsers = (int)pDataDict.SafeGet<IIntParameter>("DemodLTE_DL_Count").Value;
                    }
                    // These per-user output vectors are indexed by user and must hold at least
                    // maxUsers entries.
                    var evmArray = ((ArraySegmentEx<float>)bebopOutput["lteEvmPerUserV"]);
                    var evmUeRSArray = (ArraySegmentEx<float>)bebopOutput["lteEvmPerUESpecificRSV"];
                    var evmPerUserLayer0V = (ArraySegmentEx<float>)bebopOutput["lteEvmPerUserLayer0V"];
                    var powerArray = ((ArraySegmentEx<float>)bebopOutput["ltePowerPerUserV"]);
                    var powerUeRSArray = (ArraySegmentEx<float>)bebopOutput["ltePwrPerUESpecificRSV"];
                    var powerPerUserLayer0V = (ArraySegmentEx<float>)bebopOutput["ltePowerPerUserLayer0V"];
                    var ueModFormat = (ArraySegmentEx<float>)bebopOutput["lteModFormatPerUserV"];
                    var modFormatPerUserLayer0V = (ArraySegmentEx<float>)bebopOutput["lteModFormatPerUserLayer0V"];
                    var numRBsArray = (ArraySegmentEx<float>)bebopOutput["lteNumRbPerUserV"];
                    var numRBsPerUserLayer0V = (ArraySegmentEx<float>)bebopOutput["lteNumRbPerUserLayer0V"];
                    var numRBsPerLayerV = (ArraySegmentEx<float>)bebopOutput["lteNumRbPerUserLayer0V"];
                    IIntParameterArray lteDL_Users = pDataDict.SafeGet<IIntParameterArray>("DemodLTE_DL_U_Count_Array");
                    for (int ii = 0; ii < maxUsers; ii++)
                    {
                        if (isRbAutoDetectPowerBased || lteDL_Users[ii].Value != 0)
                        {
                            // Decode-based detection passes the user's mod format and RNTI.
                            // Power-based detection passes the user number (ii+1) in the
                            // mod-format slot and 0 as RNTI. Configured mode passes the mod format
                            // with RNTI 0.
                            if (frame_summary_row_info.IsRbAutoDetectDecodeBased)
                            {
                                UpdateOneRowInFrameSummary(
                                    xState, frame_summary_row_info, evmArray[ii], powerArray[ii],
                                    ueModFormat[ii], numRBsArray[ii], rnti[ii], ref idxRow);
                            }
							else if (isRbAutoDetectPowerBased)
							{
								UpdateOneRowInFrameSummary(
									xState, frame_summary_row_info, evmArray[ii], powerArray[ii],
									(float)(ii + 1), numRBsArray[ii], 0f, ref idxRow);
							}
							else
							{
                                UpdateOneRowInFrameSummary(
                                    xState, frame_summary_row_info, evmArray[ii], powerArray[ii],
									ueModFormat[ii], numRBsArray[ii], 0f, ref idxRow);
							}
                            // The UE-RS value row uses fixed mod-format value 1 and the layer-0 RB
                            // count. It is written under the same 1.0 test that created the row.
                            if (MathUtil.IsDoubleEqual(ueRS[ii], (double)1.00))
                            {
                                if (frame_summary_row_info.IsRbAutoDetectDecodeBased)
                                {
									UpdateOneRowInFrameSummary(
										xState, frame_summary_row_info, evmUeRSArray[ii],
										powerUeRSArray[ii], 1f, numRBsPerUserLayer0V[ii],
										rnti[ii], ref idxRow);
                                }
                                else
                                {
									UpdateOneRowInFrameSummary(
										xState, frame_summary_row_info, evmUeRSArray[ii],
										powerUeRSArray[ii], 1f, numRBsPerUserLayer0V[ii],
										0f, ref idxRow);
                                }
                            }
                            // Repeats the setup's layer-count search so the same number of layer
                            // rows receive values.
                            var numLayers = 0;
                            if (isUseRecDci)
                            {
                                for (int kk = 0; kk < detSecondayRntiArray.Length; kk++)
                                {
                                    if (MathUtil.IsDoubleEqual(detSecondayRntiArray[kk], rnti[ii])
                                        && MathUtil.IsDoubleEqual(detSecondayPrecodingArray[kk], (double)4.0)
                                        && detNumLayersArray[kk] > numLayers)
                                    {
                                        numLayers = (short)detNumLayersArray[kk];
                                    }
                                }
                            }
                            else
                            {
                                numLayers = (short)dataNumLayers[ii];
                            }
                            // Every layer row is filled from the layer-0 per-user vectors. RNTI is
                            // passed when decode-based or not power-based; power-based detection
                            // passes the user number and 0 instead.
                            for (int kk = 0; kk < numLayers; kk++)
                            {
                                if (frame_summary_row_info.IsRbAutoDetectDecodeBased || !isRbAutoDetectPowerBased)
                                {
                                    UpdateOneRowInFrameSummary(
                                        xState, frame_summary_row_info, evmPerUserLayer0V[ii],
                                        powerPerUserLayer0V[ii], modFormatPerUserLayer0V[ii],
                                        (float)numRBsPerLayerV[ii], rnti[ii], ref idxRow);
                                }
                                else
                                {
                                    UpdateOneRowInFrameSummary(
										xState, frame_summary_row_info, evmPerUserLayer0V[ii],
											powerPerUserLayer0V[ii], (float)(ii + 1),
											numRBsPerLayerV[ii], 0f, ref idxRow);
                                }
                            }
                        }
                    }
                }

                // Scans the MPDCCH active flags for any true entry. The result is passed as the
                // last argument of both MPDCCH calls, and either branch writes two rows to match
                // the two setup rows.
                var mpdcchActiveFlagArray = SafegetBebopParamOutput<bool[]>(bebopParam, "lteMPDCCHActiveFlagV", ccIndex);
                bool isMpdcchDataDetected = false;
                foreach (bool item in mpdcchActiveFlagArray)
                {
                    if (item)
                    {
                        isMpdcchDataDetected = true;
                        break;
                    }
                }
                if (isMtcAnalysis && isMpdcchDataDetected)
                {
					UpdateMpdcchInFrameSummary(xState, frame_summary_row_info, bebopOutput, "lteMPDCCHEVM",
						ref idxRow, "QPSK", ccIndex, true);
					UpdateMpdcchInFrameSummary(xState, frame_summary_row_info, bebopOutput, "lteMPDCCHRSEVM",
						ref idxRow, "QPSK", ccIndex, true);
                }
                else if (isMtcAnalysis && !isMpdcchDataDetected)
                {
					UpdateMpdcchInFrameSummary(xState, frame_summary_row_info, bebopOutput, "lteMPDCCHEVM",
						ref idxRow, "QPSK", ccIndex, false);
					UpdateMpdcchInFrameSummary(xState, frame_summary_row_info, bebopOutput, "lteMPDCCHRSEVM",
						ref idxRow, "QPSK", ccIndex, false);
                }
            } // isDownlink
            else
            {
                if (isRbAutoDetectAll)
                {
                    ArraySegmentEx<float> evmArray = ((ArraySegmentEx<float>)bebopOutput["lteEvmPerUserV"]);
                    ArraySegmentEx<float> powerArray = ((ArraySegmentEx<float>)bebopOutput["ltePowerPerUserV"]);
                    ArraySegmentEx<float> ueModFormat = ((ArraySegmentEx<float>)bebopOutput["lteModFormatPerUserV"]);
                    ArraySegmentEx<float> numRBsArray = ((ArraySegmentEx<float>)bebopOutput["lteNumRbPerUserV"]);
                    ArraySegmentEx<float> detPucchFormatPerSlotArray = ((ArraySegmentEx<float>)bebopOutput["ltedetPucchFormatPerSlotV"]);
                    // selectedUser is 1-based with default 1. Only that user's rows receive
                    // measured values; the others get NaN placeholders so the row count stays the
                    // same.
                    int selectedUser = SafegetBebopParamOutput<int>(bebopParam, "lteUlSelectedUser", 1, ccIndex);
                    float[] dmrsScale = null;
                    int syncType = SafegetBebopParamOutput<int>(bebopParam, "lteSyncType", ccIndex);
                    switch (syncType)
                    {
                        case 2:
                            dmrsScale = SafegetBebopParamOutput<float[]>(bebopParam, "ltePUSCHDmrsScaleFactorV", ccIndex);
                            break;
                        case 3:
                            dmrsScale = SafegetBebopParamOutput<float[]>(bebopParam, "ltePUCCHDmrsScaleFactorV", ccIndex);
                            break;
                        case 4:
                            dmrsScale = SafegetBebopParamOutput<float[]>(bebopParam, "lteSRSScaleFactorV", ccIndex);
                            break;
                        case 5:
                            dmrsScale = SafegetBebopParamOutput<float[]>(bebopParam, "ltePRACHScaleFactorV", ccIndex);
                            break;
                    }
					// 10·log10(s²) equals 20·log10|s|, so a scale of 0.5 gives about −6.02 dB.
					// selectedUser − 1 converts the 1-based user to an array index.
					frame_summary_row_info.RsScaleFactor = 10 * Math.Log10(Math.Pow((double)dmrsScale[selectedUser - 1], 2));
					for (int userIdx = 0; userIdx < maxUlUsers; userIdx++)
                    {
                        bool isSelectedUser = selectedUser == userIdx + 1;
                        xState.set_Item(xState.get_SubKey("SummaryValue", "Idx", idxRow++), " ");
                        if (MathUtil.IsDoubleEqual(dataBurstActive[userIdx], (double)1.00))
                        {
                            // Power-based detection writes values for auto users 0–2, plus 3 with
                            // HoM, with fixed mod-format values. The pilot EVM then fills the
                            // shared DMRS row, matching the setup's count.
                            if (isRbAutoDetectPowerBased)
                            {
								UpdateOneRowInFrameSummary(xState, frame_summary_row_info, evmArray[0],
									powerArray[0], 1.0f, numRBsArray[0], 0f, ref idxRow);
								UpdateOneRowInFrameSummary(xState, frame_summary_row_info, evmArray[1],
									powerArray[1], 2.0f, numRBsArray[1], 0f, ref idxRow);
								UpdateOneRowInFrameSummary(xState, frame_summary_row_info, evmArray[2],
									powerArray[2], 3.0f, numRBsArray[2], 0f, ref idxRow);
								if (isHoM)
								{
									UpdateOneRowInFrameSummary(xState, frame_summary_row_info, evmArray[3],
										powerArray[3], 20.0f, numRBsArray[3], 0f, ref idxRow);
								}
								UpdateOneRowInFrameSummary(xState, frame_summary_row_info, bebopOutput,
									"fofdmPilotEVM", ref idxRow, "Z-Chu", ccIndex);
							}
                            else
							{
								UpdateOneRowInFrameSummary(xState, frame_summary_row_info, evmArray[userIdx],
									powerArray[userIdx], ueModFormat[userIdx], numRBsArray[userIdx],
									0f, ref idxRow);
								// Only the selected user's DMRS row takes the pilot EVM. Other
								// users get a NaN row with a fixed mod-format value so the later
								// rows stay aligned.
								if (isSelectedUser)
								{
									UpdateOneRowInFrameSummary(xState, frame_summary_row_info, bebopOutput,
										"fofdmPilotEVM", ref idxRow, "Z-Chu", ccIndex);
								}
								else
								{
									UpdateOneRowInFrameSummary(xState, frame_summary_row_info, float.NaN, float.NaN,
										186f, float.NaN, 0f /*chan num*/, ref idxRow);
								}
							}
						}
                        if (MathUtil.IsDoubleEqual(pucchActive[userIdx], (double)1.00))
                        {
                            float[] userAlloc = null;
                            float[] format = null;
                            float[] allocFlag = null;

                            userAlloc = SafegetBebopParamOutput<float[]>(bebopParam, "ltePUCCHUserAllocV", ccIndex);
                            format = SafegetBebopParamOutput<float[]>(bebopParam, "ltePUCCHFormatV", ccIndex);
                            allocFlag = SafegetBebopParamOutput<float[]>(bebopParam, "lteAutoDetectPUCCHV", ccIndex);
                            if (isSelectedUser)
                            {
                                string pucchModStr = String.Empty;
                                bool formatMatched = true;
                                int checkNums = 0;

                                // With power-based detection and this user's auto-detect flag set,
                                // the per-slot detected formats decide the text, with −999 marking
                                // a slot with no format. Example: [−999, a, a] makes a the first
                                // format, so the text comes from a. Formats of different groups,
                                // or an empty vector, give "---".
                                if (isRbAutoDetectPowerBased && MathUtil.IsDoubleEqual(allocFlag[userIdx], (double)1.00))
                                {
                                    checkNums = detPucchFormatPerSlotArray.Count;
                                    float firstFormat = checkNums > 0 ? detPucchFormatPerSlotArray[0] : -999f;
                                    for (int ik = 1; ik < checkNums; ik++)
                                    {
                                        if (!MathUtil.IsDoubleEqual(detPucchFormatPerSlotArray[ik], (double)-999))
                                        {
                                            if (MathUtil.IsDoubleEqual(firstFormat, (double)-999))
                                            {
                                                firstFormat = detPucchFormatPerSlotArray[ik];
                                            }
                                            if (!MathUtil.IsDoubleEqual(firstFormat, detPucchFormatPerSlotArray[ik]))
                                            {
                                                int formatGroup1 = -1;
                                                int formatGroup2 = -2;
                                                formatGroup1 = ParsePUCCHFormatGroup(firstFormat);
                                                formatGroup2 = ParsePUCCHFormatGroup(detPucchFormatPerSlotArray[ik]);
                                                if (formatGroup2 != formatGroup1)
                                                {
                                                    formatMatched = false;
                                                }
                                            }
                                        }
                                    }
                                    if ((formatMatched) && (checkNums != 0))
                                    {
                                        pucchModStr = ParsePUCCHModFormat(firstFormat);
                                    }
                                    else
                                    {
                                        pucchModStr = "---";
                                    }

                                }
                                else
                                {
                                    // Otherwise checkNums counts userAlloc entries equal to this
                                    // user's 1-based number. Consecutive entries among the first
                                    // checkNums format values are then compared by group. Example:
                                    // userAlloc [1,2,1] for user 1 gives 2, so format[1] is
                                    // compared with format[0]. No allocation gives "---".
                                    for (int ik = 0; ik < userAlloc.Length; ik++)
                                    {
                                        if ((int)userAlloc[ik] == (userIdx + 1))
                                        {
                                            checkNums++;
                                        }
                                    }
                                    for (int ik = 1; ik < checkNums; ik++)
                                    {
                                        if (format[ik] != format[ik - 1])
                                        {
                                            int formatGroup1 = -1;
                                            int formatGroup2 = -2;
                                            formatGroup1 = ParsePUCCHFormatGroup(format[ik - 1]);
                                            formatGroup2 = ParsePUCCHFormatGroup(format[ik]);
                                            if (formatGroup2 != formatGroup1)
                                            {
                                                formatMatched = false;
                                            }
                                        }
                                    }

                                    if ((formatMatched) && (checkNums != 0))
                                    {
                                        pucchModStr = ParsePUCCHModFormat(format[0]);
                                    }
                                    else
                                    {
                                        pucchModStr = "---";
                                    }
                                }
								// The selected user's two PUCCH rows take the control-channel EVM
								// with the derived format text, then the PUCCH DMRS EVM.
								UpdateOneRowInFrameSummary(xState, frame_summary_row_info, bebopOutput, "ltePXCCHEVM", ref idxRow, pucchModStr, ccIndex);
								UpdateOneRowInFrameSummary(xState, frame_summary_row_info, bebopOutput, "ltePUCCHRSEVM", ref idxRow, "QPSK*", ccIndex);
							}
							else
							{
								// A non-selected user still fills both PUCCH rows, with NaN
								// values, to match the two setup rows.
								UpdateOneRowInFrameSummary(xState, frame_summary_row_info, float.NaN, float.NaN,
									88f, float.NaN, 0f, ref idxRow);
								UpdateOneRowInFrameSummary(xState, frame_summary_row_info, float.NaN, float.NaN,
									1f, float.NaN, 0f, ref idxRow);
							}
						}
                        // PRACH writes one row: the PRACH EVM for the selected user, or a NaN
                        // placeholder for others.
                        if (MathUtil.IsDoubleEqual(prachActive[userIdx], (double)1.00))
                        {
                            if (isSelectedUser)
                            {
								UpdateOneRowInFrameSummary(xState, frame_summary_row_info, bebopOutput, "ltePRACHEVM", ref idxRow, "Z-Chu", ccIndex);
							}
                            else
							{
								UpdateOneRowInFrameSummary(xState, frame_summary_row_info, float.NaN, float.NaN,
									186f, float.NaN, 0f, ref idxRow);
							}
                        }
                        // SRS writes one row: the SRS EVM for the selected user, or a NaN
                        // placeholder for others.
                        if (MathUtil.IsDoubleEqual(srsActive[userIdx], (double)1.00))
                        {
                            if (isSelectedUser)
                            {
								UpdateOneRowInFrameSummary(xState, frame_summary_row_info, bebopOutput, "lteSRSEVM", ref idxRow, "Z-Chu", ccIndex);
							}
                            else
							{
								UpdateOneRowInFrameSummary(xState, frame_summary_row_info, float.NaN, float.NaN,
									186f, float.NaN, 0f, ref idxRow);
							}
						}
					}
				}
			} // isDownlink

            // Fills the Non-alloc row with the inactive EVM. lteInactiveEVM must be a boxed double
            // because it is unboxed as double before narrowing to float.
            float inactiveEVM = (float)((double)bebopOutput["lteInactiveEVM"]);
			UpdateOneRowInFrameSummary(xState, frame_summary_row_info, inactiveEVM, float.NaN, 88f, float.NaN, float.NaN, ref idxRow);
            if (isDownlink && isMtcAnalysis)
            {
                var detSib1BrRepNumPerFrameArray =
                    (ArraySegmentEx<float>)bebopOutput["lteDetSIB1BRRepetitionNumPerFrameV"];
                if (detSib1BrRepNumPerFrameArray != null)
                {
                    int arrayLength = detSib1BrRepNumPerFrameArray.Count;
                    // Skips the SIB1-BR heading row, then writes one value per frame: "---" for
                    // NaN, otherwise the count truncated to int, so 2.0 shows as 2.
                    idxRow++;
                    for (int kk = 0; kk < arrayLength; kk++)
                    {
                        float sib1BrRepNumFrame = detSib1BrRepNumPerFrameArray[kk];
                        if (float.IsNaN(sib1BrRepNumFrame))
                        {
                            xState.set_Item(xState.get_SubKey("SummaryValue", "Idx", idxRow++),
                                "---");
                        }
                        else
                        {
                            xState.set_Item(xState.get_SubKey("SummaryValue", "Idx", idxRow++),
                                (int)(sib1BrRepNumFrame));
                        }
                    }
                }
            }

            // The summary content lives in the state entries. The trace vector gets two zero
            // floats, and the count argument works out to 2 / 2 = 1.
            float[] emptyTmpBuffer = new[] { (float)0.0, (float)0.0 };
            xArrayTrc0.DataSet((short)4, (emptyTmpBuffer.Length / 2), bZeroNo);
            xArrayTrc0.DataCopy = emptyTmpBuffer;
            xState.set_Item("TrcLedBits", (object)0x20);
        }

    }
}
