/*
 * Fills the frame summary table of an NB-IoT trace for one component carrier by writing keyed
 * entries into the trace's data state. UpdateFrameSummaryTraceNBIoT makes two passes over one
 * running slot counter. First the Setup helpers lay out each row's label, widths and color
 * attributes and hand back its value names and units through a shared FrameSummaryRowInfo. Then
 * the counter is reset and the Update helpers write the column headers and each row's EVM, power,
 * format and count values in the same order. Between the passes it builds the flat index list that
 * maps each row's value columns to slot numbers, so both passes must visit the same rows in the
 * same order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using BriroDor.MAC;

using Agilent.Vsa.Util;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvm
{
    public partial class TraceDataHelper
    {
        #region Public

        /// <summary>
        /// Builds the whole summary for carrier ccIndex. Downlink rows are NPSS, NSSS, NPBCH,
        /// NPDCCH and NRS, then NPDSCH rows when data-burst analysis is on. Uplink gets one NPRACH
        /// row, or a heading per user followed by NPUSCH and DMRS rows for active users. A
        /// non-allocated row always closes the table. The y data is only two zero points; every
        /// summary figure goes into dataState.
        /// </summary>
        public void UpdateFrameSummaryTraceNBIoT(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            // Every later setting comes from this carrier's own parameter set, chosen by ccIndex
            // from LteAdvParamSet.
            IDataDictionary dictLte = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);

            //---------- Some frequently used common values

            bool bIsEvmReportedInDb = dictLte.SafeGet<IBooleanParameter>("DemodLTEReportEvmInDb").Value;
            bool bIsUseRelPowerLevels = dictLte.SafeGet<IBooleanParameter>("DemodLTEUseRelPowerLvls").Value;

            //---------- Some frequently used common values

            bool isDownlink = IsDownlink(bebopParam);
            double lambdaLteOrOffDlTimeScaleFactor = dictLte.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor").Value;
            bool isNprach = dictLte.SafeGet<IBooleanParameter>("DemodNBIoT_PRACH_Active").Value;

            float[] summaryTraceData = null; // for trace y values

            bool summaryIsOkToDraw = true;

            short[] colorIdx = new short[100]; // Array of color index for each row, so this number of elements is greater than the number of rows

            int colorIdx_ctr = 0; // number of counter

            AgtVsaDataLib.IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState dataState = trace.DataState;

            // rowSummaryCtr is the running slot number used by both passes; each table row takes
            // several consecutive slots, and uplink user headings take one more.
            int rowSummaryCtr = 1;

            bool bIsPowBoostedNormalized = dictLte.SafeGet<IBooleanParameter>("DemodLTEPowerBoostNormalize").Value;

            // RB auto detect is enabled
            bool rbAutoDetectMode = (bool)bebopParam["nbiotUseDataBurstAnalysis"]; // UI

            bool bIsCoLocationEnabled = dictLte.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value;

            // Show Co-location
            bool bIsLetAutoDetectPowWhileRbAutoDetect = false;

            // Rb auto detect
            int rb_auto_detect_mode = bebopParam.Contains("lteRbAutoDetectMode") ? SafegetBebopParamOutput<int>(bebopParam, "lteRbAutoDetectMode", (int)-1) : 2; // UI

            bool bIsRbAutoDetectDecodeBased = false;

            // Mode 3 selects decode-based detection, which adds an RNTI column. Layout therefore
            // starts at slot 7 instead of 6, matching the extra RNTI header the value pass writes
            // at slot 6. When the mode key is missing, the default 2 takes the else branch.
            if (rb_auto_detect_mode == 3)
            {
                rowSummaryCtr = 7;
                bIsRbAutoDetectDecodeBased = true;
            }
            else
            {
                rowSummaryCtr = 6;

                // Power-based automatic user naming applies only outside mode 3, and only when the
                // DemodLTERbAutoDetectEnabled flag is set.
                if (bIsCoLocationEnabled)
                {
                    bIsLetAutoDetectPowWhileRbAutoDetect = true;
                }
            }

            // Set the rows to display in the summary

            int gSummaryAllocationCount = 0;
            bool NormalActive = false;
            bool PssActive = false;
            bool SssActive = false;
            bool PbchActive = false;
            bool NPDCCHActive = false;

            // Stays 1 for downlink and for NPRACH; only the uplink data path replaces it, with the
            // configured user count or with 1 under co-location.
            int gUsersCount = 1; //Uplink has always one user by default

            float[] nprachActiveGroup = null;
            List<int> userHeadingRows = new List<int>(); // counted rows before each uplink user heading
            string summaryRowNameStrings = string.Empty;

            string summaryRowUnitStrings = string.Empty;

            // rowInfo is shared by all Setup and Update helpers. Its flags pick the units and the
            // optional RNTI column. Each Setup call overwrites Names and Units, so the caller
            // appends them straight after every call.
            FrameSummaryRowInfo rowInfo = new FrameSummaryRowInfo();
            // Index 0 is the label column width, 1 to 4 the value columns, and 5 the RNTI column
            // used only in decode-based layout.
            rowInfo.ColumnWidths = new int[6];
            rowInfo.ColumnWidths[0] = 15;
            rowInfo.ColumnWidths[1] = 10;
            rowInfo.ColumnWidths[2] = 10;
            rowInfo.ColumnWidths[3] = 10;
            rowInfo.ColumnWidths[4] = 12;
            rowInfo.ColumnWidths[5] = 10;
            rowInfo.FirstValue_DataWidth = 1;
            rowInfo.IsEvmReportedInDb = bIsEvmReportedInDb;
            rowInfo.IsUseRelPowerLevels = bIsUseRelPowerLevels;
            rowInfo.IsPowerBoostNormalized = bIsPowBoostedNormalized;
            rowInfo.IsRbAutoDetectDecodeBased = bIsRbAutoDetectDecodeBased;
            rowInfo.IsRbAutoDetectPowerBased = bIsLetAutoDetectPowWhileRbAutoDetect;

            // Downlink and uplink lay out different row sets, but both fall through to the shared
            // non-allocated row below.
            if (isDownlink) // DL NBIoT
            {
                #region Normal

                // Normal
                if (bebopParam.Contains("nbiotEVMIncludeV"))
                {
                    // The include vector may arrive as a managed float array or as another vector
                    // type that is converted first. In both cases entries 1 to 5 set the Normal,
                    // Pss, Sss, Pbch and NPDCCH flags, each true when its entry equals 1.0 within
                    // 1e-9.
                    if (bebopParam["nbiotEVMIncludeV"] is float[])
                    {
                        NormalActive = Math.Abs(SafegetBebopParamOutput<float[]>(bebopParam, "nbiotEVMIncludeV", ccIndex)[1] - (double)1.0f) < 1e-9;
                        PssActive = Math.Abs(SafegetBebopParamOutput<float[]>(bebopParam, "nbiotEVMIncludeV", ccIndex)[2] - (double)1.0f) < 1e-9;
                        SssActive = Math.Abs(SafegetBebopParamOutput<float[]>(bebopParam, "nbiotEVMIncludeV", ccIndex)[3] - (double)1.0f) < 1e-9;
                        PbchActive = Math.Abs(SafegetBebopParamOutput<float[]>(bebopParam, "nbiotEVMIncludeV", ccIndex)[4] - (double)1.0f) < 1e-9;
                        NPDCCHActive = Math.Abs(SafegetBebopParamOutput<float[]>(bebopParam, "nbiotEVMIncludeV", ccIndex)[5] - (double)1.0f) < 1e-9;
                    }
                    else
                    {
                        float[] tempData = _meas.MacMeas.ConvertManagedVectorToArray(bebopParam["nbiotEVMIncludeV"], new float[6]);
                        // A converted vector shorter than six entries leaves all five flags false.
                        if (tempData.Length >= 6)
                        {
                            NormalActive = Math.Abs(tempData[1] - (double)1.0f) < 1e-9;
                            PssActive = Math.Abs(tempData[2] - (double)1.0f) < 1e-9;
                            SssActive = Math.Abs(tempData[3] - (double)1.0f) < 1e-9;
                            PbchActive = Math.Abs(tempData[4] - (double)1.0f) < 1e-9;
                            NPDCCHActive = Math.Abs(tempData[5] - (double)1.0f) < 1e-9;
                        }
                    }
                }

                #region PSS
                colorIdx[colorIdx_ctr] = 3; // color
                colorIdx_ctr++;
                // Each of the five fixed downlink rows adds exactly one to gSummaryAllocationCount
                // whatever its flag, so these rows are always in the downlink table.
                gSummaryAllocationCount += PssActive ? 1 : 1;
                // The color is read from colorIdx_ctr - 1 because the counter was just advanced;
                // the first row stores 3 at index 0, the counter becomes 1, and index 0 is passed.
                SetupOneRowInFrameSummary(dataState, rowInfo, ref rowSummaryCtr, colorIdx[colorIdx_ctr - 1], "PSS", "NPSS");
                summaryRowNameStrings += rowInfo.Names;
                summaryRowUnitStrings += rowInfo.Units;
                #endregion

                #region SSS
                colorIdx[colorIdx_ctr] = 5; // color
                colorIdx_ctr++;
                gSummaryAllocationCount += SssActive ? 1 : 1; //for SSS
                SetupOneRowInFrameSummary(dataState, rowInfo, ref rowSummaryCtr, colorIdx[colorIdx_ctr - 1], "SSS", "NSSS");
                summaryRowNameStrings += rowInfo.Names;
                summaryRowUnitStrings += rowInfo.Units;
                #endregion

                #region PBCH
                colorIdx[colorIdx_ctr] = 6; // color
                colorIdx_ctr++;
                gSummaryAllocationCount += PbchActive ? 1 : 1;//for PBCH
                SetupOneRowInFrameSummary(dataState, rowInfo, ref rowSummaryCtr, colorIdx[colorIdx_ctr - 1], "PBCH", "NPBCH");
                summaryRowNameStrings += rowInfo.Names;
                summaryRowUnitStrings += rowInfo.Units;
                #endregion

                #region PDCCH
                colorIdx[colorIdx_ctr] = 7; // color
                colorIdx_ctr++;
                gSummaryAllocationCount += NPDCCHActive ? 1 : 1; //for PDCCH
                SetupOneRowInFrameSummary(dataState, rowInfo, ref rowSummaryCtr, colorIdx[colorIdx_ctr - 1], "PDCCH", "NPDCCH");
                summaryRowNameStrings += rowInfo.Names;
                summaryRowUnitStrings += rowInfo.Units;
                #endregion

                #region RS
                colorIdx[colorIdx_ctr] = 8; // color
                colorIdx_ctr++;
                gSummaryAllocationCount += NormalActive ? 1 : 1;
                SetupOneRowInFrameSummary(dataState, rowInfo, ref rowSummaryCtr, colorIdx[colorIdx_ctr - 1], "RS", "NRS");
                summaryRowNameStrings += rowInfo.Names;
                summaryRowUnitStrings += rowInfo.Units;
                #endregion

                #region NPDSCH
                // NPDSCH rows are laid out only with data-burst analysis on; the value pass tests
                // the same flag before filling them.
                if (rbAutoDetectMode)
                {
                    // With co-location a single row is shown; otherwise there is one candidate row
                    // per configured downlink user.
                    int npdschCount = bIsCoLocationEnabled ? 1 : dictLte.SafeGet<IIntParameter>("DemodNBIoT_DL_Count").Value;

                    var intParameterArray = dictLte.SafeGet<IIntParameterArray>("DemodNBIoT_DL_U_Count_Array");

                    for (int iUser = 0; iUser < npdschCount; iUser++)
                    {
                        if (!bIsCoLocationEnabled)
                        {
                            // A user whose entry in the per-user count array is 0 gets no row, and
                            // the value pass skips exactly the same users so the slots stay
                            // aligned. With co-location the array is not consulted.
                            if(intParameterArray[iUser].Value == 0)
                            {
                                continue;
                            }
                        }
                        gSummaryAllocationCount += 1;
                        // Colors start at 33 and step by user index, so the third user gets 35
                        // even when the second was skipped.
                        colorIdx[colorIdx_ctr] = (short)(33 + iUser); // 1st user's color
                        colorIdx_ctr++;

                        // Decode-based mode, or no power-based detection, labels users from
                        // UserNames; only power-based detection uses AutoUserNames.
                        if (bIsRbAutoDetectDecodeBased || !bIsLetAutoDetectPowWhileRbAutoDetect)
                        {
                            SetupOneRowInFrameSummary(dataState, rowInfo, ref rowSummaryCtr, colorIdx[colorIdx_ctr - 1], "PDSCH" + UserNames[iUser], "NPDSCH_" + UserNames[iUser]);

                            summaryRowNameStrings += rowInfo.Names;
                            summaryRowUnitStrings += rowInfo.Units;
                        }
                        else
                        {
                            SetupOneRowInFrameSummary(dataState, rowInfo, ref rowSummaryCtr, colorIdx[colorIdx_ctr - 1], "PDSCH" + AutoUserNames[iUser], "NPDSCH_" + AutoUserNames[iUser]);

                            summaryRowNameStrings += rowInfo.Names;
                            summaryRowUnitStrings += rowInfo.Units;

                        }
                    }
                }
                #endregion
            }
            else // UL
            {
                // Uplink rows use a wider label column. The decode-based flag in rowInfo is
                // cleared, so every uplink row has four value columns and no RNTI slot.
                rowInfo.ColumnWidths[0] = 25;

                rowInfo.IsRbAutoDetectDecodeBased = false;
                rowInfo.IsRbAutoDetectPowerBased = bIsLetAutoDetectPowWhileRbAutoDetect;

                // NPRACH replaces all data users with one row. colorIdx_ctr is not advanced here,
                // so the non-allocated row's color later goes into the same colorIdx entry.
                if (isNprach)
                {
                    colorIdx[colorIdx_ctr] = 5;
                    // The NPRACH row is counted in gSummaryAllocationCount, followed by the
                    // inactive row.
                    gSummaryAllocationCount++;
                    SetupOneRowInFrameSummaryUplink(dataState, rowInfo, ref rowSummaryCtr, colorIdx[colorIdx_ctr], "NPRACHUser", "  - NPRACH");
                    summaryRowNameStrings += rowInfo.Names;
                    summaryRowUnitStrings += rowInfo.Units;
                }
                else
                {
                    // Co-location forces one user; otherwise the count comes from
                    // DemodNBIoT_UL_Count, and each index below must exist in UserNames and in the
                    // data-burst vector.
                    gUsersCount = !bIsCoLocationEnabled ? dictLte.SafeGet<IIntParameter>("DemodNBIoT_UL_Count").Value : 1;

                    // An entry equal to 1.0 marks that user active; a null vector leaves every
                    // user with only its heading.
                    nprachActiveGroup = SafegetBebopParamOutput<float[]>(bebopParam, "nbiotDataBurstActiveV", ccIndex);

                    for (int iUser = 0; iUser < gUsersCount; iUser++)
                    {
                        // Each user first gets a heading slot holding only an attribute string. It
                        // uses a slot number but is not a table row, so it is not counted in
                        // gSummaryAllocationCount.
                        dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowSummaryCtr++)] = UserNames[iUser] + ",,0,8,2";
                        // Records how many rows come before this heading. For example, user A is
                        // recorded at 0, and after A's two rows user B is recorded at 2.
                        userHeadingRows.Add(gSummaryAllocationCount);

                        if (nprachActiveGroup != null && MathUtil.IsDoubleEqual(nprachActiveGroup[iUser], 1.0))
                        {
                            // Both branches add two rows per active user, data then DMRS. With
                            // co-location the rows use generic PUSCH and PUSCHRS names and color
                            // 33; otherwise the names carry the user name.
                            if (bIsCoLocationEnabled)
                            {
                                gSummaryAllocationCount++;
                                colorIdx[colorIdx_ctr] = 33; // 1st user's color
                                SetupOneRowInFrameSummaryUplink(dataState, rowInfo, ref rowSummaryCtr, colorIdx[colorIdx_ctr], "PUSCH", "  - NPUSCH");
                                summaryRowNameStrings += rowInfo.Names;
                                summaryRowUnitStrings += rowInfo.Units;
                                colorIdx_ctr++;

                                gSummaryAllocationCount++;
                                colorIdx[colorIdx_ctr] = 8;
                                SetupOneRowInFrameSummaryUplink(dataState, rowInfo, ref rowSummaryCtr, colorIdx[colorIdx_ctr], "PUSCHRS", "  - NPUSCH_DMRS");
                                summaryRowNameStrings += rowInfo.Names;
                                summaryRowUnitStrings += rowInfo.Units;
                            }
                            else
                            {
                                colorIdx[colorIdx_ctr] = (short)(33 + iUser); // 1st user's color
                                gSummaryAllocationCount++;
                                SetupOneRowInFrameSummaryUplink(dataState, rowInfo, ref rowSummaryCtr, colorIdx[colorIdx_ctr], "PUSCH" + UserNames[iUser], "  - NPUSCH_" + UserNames[iUser]);
                                summaryRowNameStrings += rowInfo.Names;
                                summaryRowUnitStrings += rowInfo.Units;
                                colorIdx_ctr++;

                                // The DMRS color is fixed at 8 for every user. The counter is not
                                // advanced after it, so the next user's data row writes its color
                                // into this same entry.
                                colorIdx[colorIdx_ctr] = 8;
                                gSummaryAllocationCount++;
                                SetupOneRowInFrameSummaryUplink(dataState, rowInfo, ref rowSummaryCtr, colorIdx[colorIdx_ctr], "PUSCH" + UserNames[iUser] + "RS", "  - NPUSCH_DMRS" + UserNames[iUser]);
                                summaryRowNameStrings += rowInfo.Names;
                                summaryRowUnitStrings += rowInfo.Units;

                            }
                        }
                    }
                    #endregion
                }
            }

            // Common
            #region inactive

            gSummaryAllocationCount += 1;
            // The non-allocated row closes every table and always uses the general Setup overload.
            colorIdx[colorIdx_ctr] = 15; // Inactive
            colorIdx_ctr++;
            SetupOneRowInFrameSummary(dataState, rowInfo, ref rowSummaryCtr, colorIdx[colorIdx_ctr - 1], "Inactive", "Non-alloc");

            // Trim(',') removes the trailing separators of the last row so the joined lists do not
            // end in commas; units '%rms,dBm,,,' become '%rms,dBm'.
            string summaryRowNameStringsTemp = rowInfo.Names.Trim(',');
            string summaryRowUnitStringsTemp = rowInfo.Units.Trim(',');
            summaryRowNameStrings += summaryRowNameStringsTemp;
            summaryRowUnitStrings += summaryRowUnitStringsTemp;
            #endregion

            // One flat index per value column, 5 per row in decode-based layout and 4 otherwise;
            // seven rows in plain layout give 28 indices.
            int nNValues = rowInfo.IsRbAutoDetectDecodeBased ? 5 * gSummaryAllocationCount : 4 * gSummaryAllocationCount;
            short[] summaryValueIdxs = new short[nNValues]; // 4 or 5 items for each row
            int pCtr = 0;
            
            // The first value index depends on how many header slots were written before the rows.
            // It is 7, or 8 when the RNTI header column is shown. Uplink user heading slots are
            // added per row below.
            int start = bIsRbAutoDetectDecodeBased ? 8 : 7;

            // offset is the slot stride of one row: its blank label slot plus its 4 or 5 value
            // columns.
            int offset = rowInfo.IsRbAutoDetectDecodeBased ? 6 : 5;

            int count = rowInfo.IsRbAutoDetectDecodeBased ? 5 : 4;

            // The values are flattened row by row. Row i covers indices i*offset+start through
            // i*offset+start+count-1, plus one for each uplink user heading slot before it.
            for (short i = 0; i < gSummaryAllocationCount; i++)
            {
                // headings counts the uplink heading slots at or before row i. In plain layout
                // with user A's heading recorded at 0, row 0 maps to 0*5+7+1 = 8 through 11 and
                // row 1 to 13 through 16, the slots after each row's label.
                int headings = 0;
                foreach (int h in userHeadingRows)
                    if (h <= i) headings++;
                for (short j = 0; j < count; j++)
                    summaryValueIdxs[pCtr++] = (short)(i * offset + start + headings + j);
            }

            // Names and units are listed in the same row order as summaryValueIdxs, one name per
            // flat index.
            dataState["SummaryValueIdxs"] = summaryValueIdxs;
            dataState["SummaryValueNames"] = summaryRowNameStrings;
            dataState["SummaryValueUnits"] = summaryRowUnitStrings;
            dataState["XDelta"] = 0.000001;
            dataState["XDomain"] = 2; // Time domain
            dataState["XStart"] = 0.0;
            dataState["XUnit"] = "Sec";
            dataState["YUnit"] = "V";
            // The value pass restarts at slot 1 and must write, row by row, as many slots as the
            // layout pass reserved.
            rowSummaryCtr = 1; // back to first column

            dataState[dataState.get_SubKey("SummaryValue", "Idx", rowSummaryCtr++)] = " "; //ColumnLabelMode 
            dataState[dataState.get_SubKey("SummaryValue", "Idx", rowSummaryCtr++)] = bIsEvmReportedInDb ? "EVM(dB)" : "EVM(%rms)";
            dataState[dataState.get_SubKey("SummaryValue", "Idx", rowSummaryCtr++)] = bIsUseRelPowerLevels ? "Power(dB)" : "Power(dBm)";
            dataState[dataState.get_SubKey("SummaryValue", "Idx", rowSummaryCtr++)] = "Mod.Fmt";
            // Slots 1 to 5 are the column headers; the count column reads Num.SymGroups for
            // NPRACH.
            dataState[dataState.get_SubKey("SummaryValue", "Idx", rowSummaryCtr++)] = isNprach ? "Num.SymGroups" : "Num.Slots";

            // RefPower is the reference for relative powers. When relative levels are on, a NaN
            // here makes every relative power read '---'. The entry must be a boxed double, or the
            // cast throws.
            rowInfo.RefPower = (double)bebopOutput["nbiotRefPower"];

            // Adds 10·log10(2), about 3.01 dB, to the input's volts-squared-to-dBm factor; the
            // result is used for absolute powers.
            rowInfo.VoltsSqRmsToDbmForInput = ActiveInput.GetVoltsSqToDbm() + 10.0 * Math.Log10(2.0);

            if (bIsRbAutoDetectDecodeBased)
            {
                dataState[dataState.get_SubKey("SummaryValue", "Idx", rowSummaryCtr++)] = "RNTI";
            }

            // Downlink gives relative powers an RS offset; a scale factor of 2.0 adds about 6.02
            // dB.
            if (isDownlink)
            {
                // RsScaleFactor is a linear amplitude factor converted to dB and is added to
                // relative power in dB. A factor of 1.0 adds 0.
                rowInfo.RsScaleFactor = 20.0 * Math.Log10(SafegetBebopParamOutput(bebopParam, "lteDLRSScaleFactor", (double)1.0, ccIndex));

                #region SYNCH

                #region PSS
                // Each call writes one fixed row: a blank label slot, then EVM, power, the given
                // format text and a count. This follows the layout order above, and the power and
                // count keys are derived from the EVM key.
                UpdateOneRowInFrameSummary(dataState, rowInfo, bebopOutput, "nbiotNpssEVM", ref rowSummaryCtr, "Z-Chu", ccIndex);
                #endregion

                #region SSS
                UpdateOneRowInFrameSummary(dataState, rowInfo, bebopOutput, "nbiotNsssEVM", ref rowSummaryCtr, "Z-Chu", ccIndex);
                #endregion

                #region PBCH
                UpdateOneRowInFrameSummary(dataState, rowInfo, bebopOutput, "nbiotNpbchEVM", ref rowSummaryCtr, "QPSK", ccIndex);
                #endregion

                #region PDCCH
                UpdateOneRowInFrameSummary(dataState, rowInfo, bebopOutput, "nbiotNpdcchEVM", ref rowSummaryCtr, "QPSK", ccIndex);
                #endregion

                #region RS

                // The pilot key is handled inside the helper, which reads NB-IoT or LTE RS power
                // depending on the carrier type.
                UpdateOneRowInFrameSummary(dataState, rowInfo, bebopOutput, "fofdmPilotEVM", ref rowSummaryCtr, "QPSK", ccIndex);

                #endregion
                #endregion

                #region NPDSCH
                if (rbAutoDetectMode)
                {
                    // Uses the same count and skip rules as the layout pass; any difference would
                    // shift all later values.
                    int npdschCount = bIsCoLocationEnabled ? 1 : dictLte.SafeGet<IIntParameter>("DemodNBIoT_DL_Count").Value;

                    // The per-user vectors are indexed by user number, so a skipped user leaves a
                    // gap rather than shifting the later users.
                    var evmNpdsch = (Agilent.Common.MemoryManager.ArraySegmentEx<float>)bebopOutput["nbiotEvmPerUserV"];
                    var powerNpdsch = (Agilent.Common.MemoryManager.ArraySegmentEx<float>)bebopOutput["nbiotPowerPerUserV"];
                    var modFmtNpdsch = (Agilent.Common.MemoryManager.ArraySegmentEx<float>)bebopOutput["nbiotModFormatPerUserV"];
                    var numRbNpdsch = (Agilent.Common.MemoryManager.ArraySegmentEx<float>)bebopOutput["nbiotNumRbPerUserV"];

                    var intParameterArray = dictLte.SafeGet<IIntParameterArray>("DemodNBIoT_DL_U_Count_Array");

                    for (int iUser = 0; iUser < npdschCount; iUser++)
                    {
                        if (!bIsCoLocationEnabled)
                        {
                            if (intParameterArray[iUser].Value == 0)
                            {
                                continue;
                            }
                        }

                        if (bIsCoLocationEnabled)
                        {
                            // With co-location only index 0 of each vector is read, and the format
                            // argument is iUser + 1, which is 1 for the single row.
                            UpdateOneRowInFrameSummary(dataState, rowInfo, evmNpdsch[0], powerNpdsch[0], (float)(iUser + 1), numRbNpdsch[0], 0f, ref rowSummaryCtr);
                        }
                        else
                        {
                            UpdateOneRowInFrameSummary(dataState, rowInfo, evmNpdsch[iUser], powerNpdsch[iUser], modFmtNpdsch[iUser], numRbNpdsch[iUser], 0f, ref rowSummaryCtr);
                        }
                    }
                }
                #endregion
            }
            else if (isNprach) // UL NPRACH
            {
                // NPRACH fills its one row with '--' as the format text.
                UpdateOneRowInFrameSummary(dataState, rowInfo, bebopOutput, "nbiotNprachEVM", ref rowSummaryCtr, "--", ccIndex);
            }
            else if (rbAutoDetectMode) // UL
            {
                var evmAllDataUsers = (Agilent.Common.MemoryManager.ArraySegmentEx<float>)bebopOutput["nbiotEvmPerUserV"];
                var powerAllDataUsers = (Agilent.Common.MemoryManager.ArraySegmentEx<float>)bebopOutput["nbiotPowerPerUserV"];
                var modFormatAllDataUsers = (Agilent.Common.MemoryManager.ArraySegmentEx<float>)bebopOutput["nbiotModFormatPerUserV"];
                var numRbsAllDataUsers = (Agilent.Common.MemoryManager.ArraySegmentEx<float>)bebopOutput["nbiotNumRbPerUserV"];

                // Uplink relative powers get no RS offset.
                rowInfo.RsScaleFactor = 0.0;

                for (int iUser = 0; iUser < gUsersCount; iUser++)
                {
                    // Fills the heading slot that the layout pass reserved for each user.
                    dataState[dataState.get_SubKey("SummaryValue", "Idx", rowSummaryCtr++)] = " ";

                    // An active user gets its data row from the per-user vectors, then a DMRS row
                    // from the shared pilot results with BPSK as the format text.
                    if (nprachActiveGroup != null && MathUtil.IsDoubleEqual(nprachActiveGroup[iUser], 1.0))
                    {
                        if (bIsCoLocationEnabled)
                        {
                            UpdateOneRowInFrameSummary(dataState, rowInfo, evmAllDataUsers[0], powerAllDataUsers[0], modFormatAllDataUsers[0], numRbsAllDataUsers[0], 0f, ref rowSummaryCtr);
                            UpdateOneRowInFrameSummary(dataState, rowInfo, bebopOutput, "fofdmPilotEVM", ref rowSummaryCtr, "BPSK", ccIndex);

                        }
                        else
                        {
                            UpdateOneRowInFrameSummary(dataState, rowInfo, evmAllDataUsers[iUser], powerAllDataUsers[iUser], modFormatAllDataUsers[iUser], numRbsAllDataUsers[iUser], 0f, ref rowSummaryCtr);
                            UpdateOneRowInFrameSummary(dataState, rowInfo, bebopOutput, "fofdmPilotEVM", ref rowSummaryCtr, "BPSK", ccIndex);
                        }
                    }
                }
            }

            #region inactive
            // The non-allocated row's first value comes from nbiotInactiveEVM. NaN is passed for
            // the power, count and last arguments, and 88 as the format argument.
            float inactivePower = (float)(double)bebopOutput["nbiotInactiveEVM"];
            UpdateOneRowInFrameSummary(dataState, rowInfo, inactivePower, float.NaN, 88f, float.NaN, float.NaN, ref rowSummaryCtr);
            #endregion

            summaryTraceData = new float[2]; // float for each of the anchor

            summaryTraceData[0] = 0F;
            summaryTraceData[1] = 0F;

            // summaryTraceData.Length / 2 is 1 here.
            dataVector.DataSet(4, summaryTraceData.Length / 2, summaryIsOkToDraw);
            dataVector.DataCopy = summaryTraceData;

            dataState["TrcLedBits"] = 32; // reposition markers to top of window

        }

        /// <summary>
        /// The float code is truncated to int before matching, so 2.7 reads as 2 and gives BPSK.
        /// Every code from 1 to 11 is mapped, and anything else gives '---'.
        /// </summary>
        private static string ParsePUCCHModFormat(float formatFor0thAlloc)
        {
            switch ((int)formatFor0thAlloc)
            {
                case 1:
                case 7:
                    return "On/Off";
                case 2:
                case 8:
                    return "BPSK";
                case 3:
                case 4:
                case 9:
                case 10:
                case 11:
                    return "QPSK";
                case 5:
                    return "QPSK/BPSK";
                case 6:
                    return "QPSK/QPSK";
            }
            return "---";
        }
        /// <summary>
        /// Groups the same codes as ParsePUCCHModFormat into 0 to 4, in the order On/Off, BPSK,
        /// QPSK, QPSK/BPSK, QPSK/QPSK. Unmatched codes give -1, so the two switches must be edited
        /// together.
        /// </summary>
        private static int ParsePUCCHFormatGroup(float formatFor0thAlloc)
        {
            switch ((int)formatFor0thAlloc)
            {
                case 1:
                case 7:
                    return 0;
                case 2:
                case 8:
                    return 1;
                case 3:
                case 4:
                case 9:
                case 10:
                case 11:
                    return 2;
                case 5:
                    return 3;
                case 6:
                    return 4;
            }
            return -1;
        }


        /// <summary>
        /// Reserves one table row in the layout pass. It writes a label slot with the label width,
        /// the first data width and an attribute built from title and color, then four value slots,
        /// plus an RNTI slot in decode-based layout, and moves idx past all of them. It writes no
        /// values and leaves the row's names and units in rowInfo for the caller.
        /// </summary>
        private void SetupOneRowInFrameSummary(AgtVsaDataLib.IState state, FrameSummaryRowInfo rowInfo, ref int idx, short color, string header, string title)
        {
            state[state.get_SubKey("SummaryValueLblWidth", "Idx", idx)] = rowInfo.ColumnWidths[0];
            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.FirstValue_DataWidth;
            // With title NPSS and color 3 the attribute reads 'NPSS,,0,8,3,2'; the value slots use
            // the same pattern with 11 and no title.
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = title + string.Format(",,0,8,{0:D},2", color);

            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.ColumnWidths[1];
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = string.Format(",,0,11,{0:D},2", color);

            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.ColumnWidths[2];
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = string.Format(",,0,11,{0:D},2", color);

            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.ColumnWidths[3];
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = string.Format(",,0,11,{0:D},2", color);

            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.ColumnWidths[4];
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = string.Format(",,0,11,{0:D},2", color);


            if (rowInfo.IsRbAutoDetectDecodeBased)
            {
                state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.ColumnWidths[5];
                state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = string.Format(",,0,11,{0:D},2", color);
            }

            // Gives four names per row, each ending in a comma so rows can be concatenated; header
            // PSS yields 'PSSEVM,PSSPower,PSSModFmt,PSSNumRb,'.
            rowInfo.Names = header + "EVM," + header + "Power," + header + "ModFmt," + header + "NumRb,";
            // Units follow the same positions: the EVM unit, the power unit, then empty units for
            // format and count.
            rowInfo.Units = rowInfo.IsEvmReportedInDb ? "dB," : "%rms,";
            rowInfo.Units += rowInfo.IsUseRelPowerLevels ? "dB," : "dBm,";
            rowInfo.Units += ",,";

            if (rowInfo.IsRbAutoDetectDecodeBased)
            {
                rowInfo.Names += header + "RNTI,";
                rowInfo.Units += ",";
            }
        }

        /// <summary>
        /// Same layout as the general overload but never reserves an RNTI slot, so an uplink row
        /// always spans five slots and lists four names.
        /// </summary>
        private void SetupOneRowInFrameSummaryUplink(AgtVsaDataLib.IState state, FrameSummaryRowInfo rowInfo, ref int idx, short color, string header, string title)
        {
            state[state.get_SubKey("SummaryValueLblWidth", "Idx", idx)] = rowInfo.ColumnWidths[0];
            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.FirstValue_DataWidth;
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = title + string.Format(",,0,8,{0:D},2", color);
            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.ColumnWidths[1];
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = string.Format(",,0,11,{0:D},2", color);
            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.ColumnWidths[2];
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = string.Format(",,0,11,{0:D},2", color);
            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.ColumnWidths[3];
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = string.Format(",,0,11,{0:D},2", color);
            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.ColumnWidths[4];
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = string.Format(",,0,11,{0:D},2", color);

            rowInfo.Names = header + "EVM," + header + "Power," + header + "ModFmt," + header + "NumRb,";
            rowInfo.Units = rowInfo.IsEvmReportedInDb ? "dB," : "%rms,";
            rowInfo.Units += rowInfo.IsUseRelPowerLevels ? "dB," : "dBm,";
            rowInfo.Units += ",,";
        }

        /// <summary>
        /// Appends headersuffix to every value name; header PSS with suffix _2 gives
        /// 'PSSEVM_2,PSSPower_2,PSSModFmt_2,PSSNumRb_2,'.
        /// </summary>
        private void SetupOneRowInFrameSummary(AgtVsaDataLib.IState state, FrameSummaryRowInfo rowInfo, ref int idx, short color, string header, string title, string headersuffix)
        {
            state[state.get_SubKey("SummaryValueLblWidth", "Idx", idx)] = rowInfo.ColumnWidths[0];
            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.FirstValue_DataWidth;
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = title + string.Format(",,0,8,{0:D},2", color);
            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.ColumnWidths[1];
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = string.Format(",,0,11,{0:D},2", color);
            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.ColumnWidths[2];
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = string.Format(",,0,11,{0:D},2", color);
            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.ColumnWidths[3];
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = string.Format(",,0,11,{0:D},2", color);
            state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.ColumnWidths[4];
            state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = string.Format(",,0,11,{0:D},2", color);

            if (rowInfo.IsRbAutoDetectDecodeBased)
            {
                state[state.get_SubKey("SummaryValueDataWidth", "Idx", idx)] = rowInfo.ColumnWidths[5];
                state[state.get_SubKey("SummaryValueAttrib", "Idx", idx++)] = string.Format(",,0,11,{0:D},2", color);
            }

            rowInfo.Names = header + "EVM" + headersuffix + "," + header + "Power" + headersuffix + "," + header + "ModFmt" + headersuffix + "," + header + "NumRb" + headersuffix + ",";
            rowInfo.Units = rowInfo.IsEvmReportedInDb ? "dB," : "%rms,";
            rowInfo.Units += rowInfo.IsUseRelPowerLevels ? "dB," : "dBm,";
            rowInfo.Units += ",,";

            if (rowInfo.IsRbAutoDetectDecodeBased)
            {
                rowInfo.Names += header + "RNTI" + headersuffix + ",";
                rowInfo.Units += ",";
            }
        }

        /// <summary>
        /// Fills one row's values from a result dictionary and advances idx by 5, or by 6 in
        /// decode-based layout, to match the layout pass. EVM comes from key, power from a key
        /// derived from it, and the count from a key derived from the power key.
        /// </summary>
        private void UpdateOneRowInFrameSummary(AgtVsaDataLib.IState state, FrameSummaryRowInfo rowInfo, IDictionary output, string key, ref int idx, string modFmt, int ccIndex)
        {
            state[state.get_SubKey("SummaryValue", "Idx", idx++)] = " ";

            // A missing or null EVM entry shows '---' instead of throwing. In dB mode, percent EVM
            // is converted as 20·log10(evm/100), so 1 % gives -40 dB.
            double tempValue = output[key] != null ? (double)output[key] : Double.NaN;
            if (Double.IsNaN(tempValue))
            {
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] = "---";
            }
            else
            {
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] = (rowInfo.IsEvmReportedInDb ? 20.0 * Math.Log10(tempValue / 100.0) : tempValue);
            }

            // nbiotNpssEVM becomes nbiotNpssPower; the pilot key instead selects NB-IoT or LTE RS
            // power by carrier type.
            string powerKey = key.Replace("EVM", "Power");

            if (key == "fofdmPilotEVM")
            {
                powerKey = IsNBIoTCarriers[ccIndex] ? "nbiotRSPower" : "lteRSPower";
            }
            // Unlike the EVM read, this cast needs a boxed double under powerKey, and a null entry
            // throws. Zero or NaN power shows '---', which also keeps Log10 away from 0.
            tempValue = (double)output[powerKey];
            if (Double.IsNaN(tempValue) || MathUtil.IsDoubleEqual(tempValue, 0.0))
            {
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] = "---";
            }
            else if (rowInfo.IsUseRelPowerLevels)
            {
                if (Double.IsNaN(rowInfo.RefPower))
                {
                    state[state.get_SubKey("SummaryValue", "Idx", idx++)] = "---";
                }
                else
                {
                    // Relative power is the RS offset plus the ratio to the reference in dB; a
                    // power ten times RefPower gives RsScaleFactor + 10.
                    state[state.get_SubKey("SummaryValue", "Idx", idx++)] = (rowInfo.RsScaleFactor + 10 * Math.Log10(tempValue / rowInfo.RefPower));
                }
            }
            else
            {
                // Absolute power in dBm from mean-square volts; a value of 1.0 gives 0 plus the
                // input offset.
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] = (10 * Math.Log10(tempValue) + rowInfo.VoltsSqRmsToDbmForInput);
            }

            state[state.get_SubKey("SummaryValue", "Idx", idx++)] = modFmt;

            // For LTE carriers the count key is the power key with Power replaced by NumRb, so
            // lteRSPower becomes lteRSNumRb. NB-IoT carriers look it up in _evm2RBTable, which
            // needs an entry for every power key used.
            if (!IsNBIoTCarriers[ccIndex])
            {
                powerKey = powerKey.Replace("Power", "NumRb");
            }
            else
            {
                powerKey = (string) _evm2RBTable[powerKey];
            }

            tempValue = (double)output[powerKey];
            if (Double.IsNaN(tempValue) || MathUtil.IsDoubleEqual(tempValue, 0.0))
            {
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] = "---";
            }
            else
            {
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] = tempValue;
            }

            // This overload has no RNTI value, so that slot is always '---'.
            if (rowInfo.IsRbAutoDetectDecodeBased)
            {
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] = "---";
            }
        }

        /// <summary>
        /// Same slot pattern as the dictionary overload of UpdateOneRowInFrameSummary, with three
        /// differences. A false isActive forces '---' for EVM, power and format. The count slot is
        /// always '---'. The power key is only the EVM key with EVM replaced by Power, with no
        /// pilot case.
        /// </summary>
        private void UpdateMpdcchInFrameSummary(AgtVsaDataLib.IState state, FrameSummaryRowInfo rowInfo, IDictionary output, string key, ref int idx, string modFmt, int ccIndex, bool isActive = true)
        {
            state[state.get_SubKey("SummaryValue", "Idx", idx++)] = " ";

            double tempValue = output[key] != null ? (double)output[key] : Double.NaN;
            if (Double.IsNaN(tempValue) || !isActive)
            {
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] = "---";
            }
            else
            {
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] = (rowInfo.IsEvmReportedInDb ? 20.0 * Math.Log10(tempValue / 100.0) : tempValue);
            }

            string powerKey = key.Replace("EVM", "Power");
            tempValue = (double)output[powerKey];
            if (Double.IsNaN(tempValue) || MathUtil.IsDoubleEqual(tempValue, 0.0) || !isActive)
            {
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] = "---";
            }
            else if (rowInfo.IsUseRelPowerLevels)
            {
                if (Double.IsNaN(rowInfo.RefPower))
                {
                    state[state.get_SubKey("SummaryValue", "Idx", idx++)] = "---";
                }
                else
                {
                    state[state.get_SubKey("SummaryValue", "Idx", idx++)] = (rowInfo.RsScaleFactor + 10 * Math.Log10(tempValue / rowInfo.RefPower));
                }
            }
            else
            {
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] = (10 * Math.Log10(tempValue) + rowInfo.VoltsSqRmsToDbmForInput);
            }

            state[state.get_SubKey("SummaryValue", "Idx", idx++)] = isActive ? modFmt : "---";
            state[state.get_SubKey("SummaryValue", "Idx", idx++)] = "---";

            if (rowInfo.IsRbAutoDetectDecodeBased)
            {
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] = "---";
            }
        }
        #endregion
    }

}
