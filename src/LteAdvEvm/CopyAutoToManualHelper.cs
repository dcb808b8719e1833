/*
 * Copies the results of an LTE auto-detection run into the manual demodulation settings of one
 * carrier, reading configuration from the carrier's data dictionary and detected vectors from the
 * bebopOutput dictionary. Nothing is written, and the method returns false, when the sync
 * correlation is absent, NaN or below 60, or RB auto-detect is off. For power-based downlink and
 * for uplink, the detected channel types are first painted into a slot-by-RB grid, which is then
 * scanned into rectangular allocations; decode-based downlink takes its allocations from the
 * flattened per-user and per-allocation vectors instead. The downlink branch then fills the
 * per-user manual arrays and per-allocation lists, while the uplink branch fills the PUSCH, PUCCH,
 * SRS and PRACH arrays. CheckAndCopy only assigns a vector whose key is present, so every vector
 * that the chosen branch indexes must be supplied in bebopOutput.
 */
using System.Collections;
using Agilent.Common.MemoryManager;
using Agilent.Vsa.Util;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Lte;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvm
{
    /// <summary>
    /// Copies the auto detected allocations into the manual demodulation settings.
    /// </summary>
    internal static class CopyAutoToManualHelper
    {      
        /// <summary>
        /// The flags for decode based vs power based autodetect are updated and this function updates the corresponding manual values in the dataDictionary.
        /// </summary>
        /// <param name="dataDictionary">dataDictionary for each carrier</param>
        /// <param name="bebopOutput">Output from bebop</param>
        /// <param name="bebopParam">Parameters given to bebop</param>
        /// <param name="carrierIndex">Index of the carrier whose settings are updated</param>
        /// <returns>false if nothing was copied</returns>
        public static bool CopyAutoToManual(IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int carrierIndex)
        {
            // All per-carrier settings are read from and written to this nested dictionary, keyed
            // by the carrierIndex entry of LteAdvParamSet, so carrierIndex must lie inside that
            // table. Only the link type is read from the outer dictionary.
            IDataDictionary curCarrierDataDict = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[carrierIndex]);

            // Is this a FDD or TDD design ?
            bool isFddDuplexMode = ((int)bebopParam["lteDuplexMode"] == 2) ? true : false;

            // DL or UL ?
            bool isDlLink = ((LteLinkType)((IDataObject)dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType")).Value == LteLinkType.DownLink) ? true : false;

            // Doubles the grid height below from 20 to 40 slots, and in power-based downlink
            // selects the two-pass scan that keeps the allocations of each frame apart.
            bool twoFrameAnalysis = curCarrierDataDict.SafeGetValue<bool>("DemodLTETwoFrameAnalysisEnabled");
            // When this is false the method returns false at the sync check, before anything is
            // written, so every later branch can assume RB auto-detect is on.
            bool rbAutoDetect = curCarrierDataDict.SafeGetValue<bool>("DemodLTERbAutoDetectEnabled");
            // Downlink and uplink keep this flag under different keys. Only the uplink writes
            // below consult it, to choose between per-slot detected scalers and the fixed auto
            // boost settings.
            bool autoDetectBoost;
            if (isDlLink)
            {
                autoDetectBoost = curCarrierDataDict.SafeGetValue<bool>("DemodLTEAutoDetectPowerLevels");
            }
            else
            {
                autoDetectBoost = curCarrierDataDict.SafeGetValue<bool>("DemodLTEAutoDetectULPowerLevels");
            }

            // Stays false on the uplink. A true value on the downlink means power-based mode whose
            // allocations come from the decode vectors rather than from the grid scan, which is
            // skipped in that case.
            bool mixedState = false;
            if (isDlLink)
            {
                mixedState = curCarrierDataDict.SafeGetValue<bool>("DemodLTEAutoDetectPowerLevelsInPowerMode");
            }
            // Read for both links, but only the downlink code branches on it, between grid-derived
            // (PowerBased) and decoded (DecodeBased) allocations.
            LteDLAutoDetectMode autoDetectMode = curCarrierDataDict.SafeGetValue<LteDLAutoDetectMode>("DemodLTERbAutoDetectMode");
            // In power-based downlink this chooses 4 user rows instead of 3, and therefore how
            // many DemodLTE_Auto_DL_U keys are copied.
            bool homEnabled = ((IParameter<bool>)curCarrierDataDict.SafeGetValue<IBooleanParameter>("DemodLTEHOMEnabled")).Value;

            // Starting at 0.0 means a missing fofdmSyncCorr entry fails the threshold test below,
            // the same as a weak correlation would.
            double fofdmSyncCorr = 0.0;
            if (bebopOutput.Contains("fofdmSyncCorr"))
            {
                // This is an unboxing cast, so the stored value must be a boxed double.
                fofdmSyncCorr = (double)(bebopOutput["fofdmSyncCorr"]);
            }

            // Gate for the whole copy: for example 59.9 or NaN returns false, while 60.0 passes.
            // The return happens before any dictionary write, so a refused call leaves the manual
            // settings untouched.
            if (global::System.Double.IsNaN(fofdmSyncCorr) || (fofdmSyncCorr < 60.0) || (!rbAutoDetect))
            {
                return false;
            }

            // Both stay null unless CheckAndCopy finds their keys. Downlink grid mapping and
            // uplink grid mapping each test chanTypeLayer0 for null before using it.
            ArraySegmentEx<float> chanTypeLayer0 = null;
            ArraySegmentEx<float> precodingPerUser = null;

            CheckAndCopy(bebopOutput, "lteChanTypeLayer0V", ref chanTypeLayer0);
            // Runs after the LTE key, so when both keys are present the NB-IoT vector replaces the
            // LTE one.
            CheckAndCopy(bebopOutput, "nbiotChanTypeLayer0V", ref chanTypeLayer0);
            // In decode-based downlink the length of this vector sets the number of user rows, and
            // its entries become the precoding values, so that mode needs it present.
            CheckAndCopy(bebopOutput, "LteDetectedPrecodingPerUserV", ref precodingPerUser);

            // The bandwidth enum only chooses the RB count of the grid in the switch below.
            LteBWType bw = (LteBWType)((IDataObject)curCarrierDataDict.SafeGet<IEnumParameter>("DemodLTEBW")).Value;

            // Picks the symbols per slot used to turn symbol positions into slot numbers in the
            // grid mapping.
            bool isNormalCP = true;
            // When the detector reports the CP mode as a boxed double, normal CP is assumed
            // whatever the value; any other type is unboxed as int.
            if (bebopOutput["lteDetCpLengthMode"].GetType() == typeof(double))
            {
                isNormalCP = true;
            }
            else
            {
                // Only the value 1 means normal CP; any other integer selects extended CP. A boxed
                // type other than int or double would make this cast throw.
                isNormalCP = ((int)bebopOutput["lteDetCpLengthMode"] == 1) ? true : false;
            }
            // For example, symbol index 13 falls in slot 1 with normal CP (13/7) but in slot 2
            // with extended CP (13/6).
            int numSymbolPerSlot = isNormalCP ? 7 : 6;
            // Both measurement offsets shift the slot computed for each detected entry, and
            // bebopParam must hold them as boxed ints.
            int measOffsetInSlots = (int)bebopParam["lteMeasOffsetInSlots"];
            int measOffsetInSymbols = (int)bebopParam["lteMeasOffsetInSymbols"];
            int measIntervalInSlots = (int)bebopParam["lteMeasIntInSlots"];
            // A null entry leaves the analysis start at slot 0; any other value must be a boxed
            // int.
            object varTemp = bebopOutput["lteAnalysisStartSlotIdx"];
            int analysisStartSlotIdx = 0;
            if (varTemp != null)
            {
                analysisStartSlotIdx = (int)varTemp;
            }

            // The allocations are mapped onto a two-dimensional grid (slots x RB) that represents
            // one frame (or two frames for two-frame analysis).
            int NuPerLink = 100;
            // One frame of 20 slots per grid; it also sets the modulo that wraps offset slot
            // numbers back into the grid.
            int numSubframe = 20;

            // Two-frame analysis
            if (twoFrameAnalysis)
            {
                // Two-frame analysis stacks the second frame as rows 20 to 39 of the same grid.
                numSubframe = 40;
            }

            // The number of Rbs depends on the bandwidth
            switch (bw)
            {
                // Each case gives the RB count for the bandwidth; the same count sets the grid
                // width and the entries per symbol in the detected vector (12 subcarriers per RB).
                case LteBWType.Bw1_4_MHz: NuPerLink = 6; break;
                case LteBWType.Bw3_MHz: NuPerLink = 15; break;
                case LteBWType.Bw5_MHz: NuPerLink = 25; break;
                case LteBWType.Bw10_MHz: NuPerLink = 50; break;
                case LteBWType.Bw15_MHz: NuPerLink = 75; break;
                case LteBWType.Bw20_MHz:
                // Any bandwidth not listed, including 20 MHz, is treated as 100 RBs.
                default:
                    NuPerLink = 100;
                    break;
            }

            //Figure out how many users are used for autodetect.
            int numSlots;

            // Caps the allocations recorded per user row: 250 on the downlink and 20 on the
            // uplink.
            int maxNumUserDetected;
            if (isDlLink)
            {
                // Power-based detection yields one grid value per user type (1 to 3, or 1 to 4
                // when HOM is enabled), and numSlots is the count of user rows in the per-link
                // tables.
                if (autoDetectMode == LteDLAutoDetectMode.PowerBased)
                {
                    if (homEnabled)
                        numSlots = 4;
                    else
                        numSlots = 3;
                }
                else
                    numSlots = precodingPerUser.Length;


                // Every per-link table below is sized numSlots by this cap, so allocation indices
                // never reach it.
                maxNumUserDetected = 250;
            }
            else
            {
                // The uplink scan stores all PUSCH allocations in row 0 and all PUCCH allocations
                // in row 0 of their own tables, so a single row is enough.
                numSlots = 1;
                maxNumUserDetected = 20;
            }

            // Shared by the grid painting and the scans; each scan resets them in its own for
            // headers.
            int subframeIter, rbIter;

            // define map structures for autodetect
            int[,] ltePwrPerLinkPerEntryMap = new int[numSubframe, NuPerLink];   // slots: 40/20  Rb: [6][15][25][50][75][100]
            // Allocation count per user row, used both as the next free column in the tables below
            // and, later, as each user's allocation count in the manual settings.
            int[] numPerLink = new int[numSlots];
            int[] numPucchPerLink = new int[numSlots];
            // For each user row and allocation: first and last RB (both inclusive), first and last
            // slot in perLinkRow and perLinkRow2, a mod-type code, and the frame number 0 or 1.
            int[,] perLinkCol0 = new int[numSlots, maxNumUserDetected];//array[user,allocIndex]
            int[,] perLinkCol1 = new int[numSlots, maxNumUserDetected];
            int[,] perLinkRow = new int[numSlots, maxNumUserDetected];
            int[,] perLinkRow2 = new int[numSlots, maxNumUserDetected];
            int[,] perLinkModType = new int[numSlots, maxNumUserDetected];
            // PUCCH allocations keep only their first RB and slot; no end RB or end slot is
            // recorded for them.
            int[,] pucchCol0 = new int[numSlots, maxNumUserDetected];
            int[,] pucchRow = new int[numSlots, maxNumUserDetected];
            int[,] perLinkFrameIndex = new int[numSlots, maxNumUserDetected];

            // Upper bound of grid cells' worth of entries; for example 10 MHz with normal CP and
            // one frame gives 50 * 12 * 20 * 7 = 84000 entries.
            int numEntriesDetected = NuPerLink * 12 * numSubframe * numSymbolPerSlot;
            int numEntriesCopied = 0;

            ArraySegmentEx<float> ltePowerPerUser = null;

            if (isDlLink)
            {
                // Grid mapping runs only for pure power-based detection with a channel-type
                // vector. In mixed or decode-based mode the grid stays empty and all allocation
                // data comes from the decode vectors instead.
                if ((autoDetectMode == LteDLAutoDetectMode.PowerBased) && (!mixedState) && (chanTypeLayer0 != null))
                {
                    // Now, map the detected chanTypes into the grid
                    numEntriesCopied = (numEntriesDetected > chanTypeLayer0.Length) ? chanTypeLayer0.Length : numEntriesDetected;
                    // Stops at the shorter of the vector length and the computed bound, so a short
                    // vector fills only part of the grid.
                    for (int iter = 0; iter < numEntriesCopied; iter++)
                    {
                        // Each downlink symbol holds NuPerLink * 12 + 1 entries, so dividing gives
                        // the symbol index, which is offset, turned into a slot and wrapped into
                        // the grid. Example with 50 RBs (601 entries per symbol), normal CP and
                        // zero offsets: iter 4300 is symbol 7, which is slot 1.
                        subframeIter = (((((iter / (NuPerLink * 12 + 1)) + measOffsetInSymbols) / numSymbolPerSlot) + analysisStartSlotIdx + measOffsetInSlots) % numSubframe);

                        // The position inside the symbol is split around its midpoint, and
                        // positions past the first half are shifted down by one to step over the
                        // extra entry. With 50 RBs, position 93 gives RB 7 and position 301 gives
                        // (301 - 1) / 12 = RB 25.
                        rbIter = ((iter % (NuPerLink * 12 + 1)) < (NuPerLink * 12 / 2)) ? ((int)(iter % (NuPerLink * 12 + 1)) / 12) : ((int)(iter % (NuPerLink * 12 + 1)) - 1) / 12;

                        // Now get the chan type we've detected for this (slot, rb)
                        IntChannelTypeEnum channelType = (IntChannelTypeEnum)(int)chanTypeLayer0[iter];

                        // Only the three PDSCH user codes mark the grid; other channel types leave
                        // the cell as it was, so a cell keeps the last PDSCH code seen among its
                        // entries.
                        switch (channelType)
                        {
                            case IntChannelTypeEnum.PdschUser1:
                                ltePwrPerLinkPerEntryMap[subframeIter, rbIter] = 1;
                                break;

                            case IntChannelTypeEnum.PdschUser2:
                                ltePwrPerLinkPerEntryMap[subframeIter, rbIter] = 2;
                                break;

                            case IntChannelTypeEnum.PdschUser3:
                                ltePwrPerLinkPerEntryMap[subframeIter, rbIter] = 3;
                                break;
                            default:
                                break;
                        }
                    }

                    // The two frames are scanned separately, each over its own 20 rows, so a new
                    // allocation is not started across the frame boundary and each one records
                    // which frame it came from.
                    if (twoFrameAnalysis)
                    {
                        // Loop through the 20 slots in the first frame.
                        for (subframeIter = 0; subframeIter < 20; subframeIter++)
                        {
                            // The scan goes row by row and left to right; the first non-empty cell
                            // it meets becomes the top-left corner of a candidate rectangle.
                            for (rbIter = 0; rbIter < NuPerLink; rbIter++)
                            {
                                // The grid value 1 to 3 selects the user row, at index userType -
                                // 1, in every per-link table.
                                int userType = ltePwrPerLinkPerEntryMap[subframeIter, rbIter];

                                // Once a user row is full, its remaining cells are left in the
                                // grid and not recorded.
                                if ((userType != 0) && (numPerLink[userType - 1] < maxNumUserDetected))
                                {
                                    // endRbIter walks right along each row, while curSubframeIter
                                    // walks down the slots below the starting cell.
                                    int endRbIter = rbIter;
                                    int curSubframeIter = subframeIter;

                                    // The rectangle keeps growing downward while the cell under
                                    // the starting RB still has the same user code.
                                    while ((curSubframeIter < 20) && (ltePwrPerLinkPerEntryMap[curSubframeIter, endRbIter] == userType))
                                    {
                                        // From the current position, look along this row for the number of consecutive RBs
                                        // that have the same user type, and clear them.
                                        while ((endRbIter < NuPerLink) && (ltePwrPerLinkPerEntryMap[curSubframeIter, endRbIter] == userType))
                                        {
                                            // Clearing cells as they are consumed keeps the outer
                                            // scan from starting a second allocation on cells
                                            // already recorded.
                                            ltePwrPerLinkPerEntryMap[curSubframeIter, endRbIter] = 0;
                                            endRbIter++;
                                        }

                                        // A user that already has allocations may get this run
                                        // merged into its most recent one rather than recorded
                                        // anew.
                                        if (numPerLink[userType - 1] != 0)
                                        {
                                            // Merging needs the same last RB and a last allocation
                                            // ending in the slot just above. Example: a user's
                                            // last allocation covers RBs 10 to 19 in slot 4; a run
                                            // from RB 10 in slot 5 ends with endRbIter = 20, both
                                            // tests hold, and perLinkRow2 becomes 5. Only the end
                                            // RB is compared, not the start RB.
                                            if ((perLinkCol1[userType - 1, numPerLink[userType - 1] - 1] == endRbIter - 1) && (perLinkRow2[userType - 1, numPerLink[userType - 1] - 1] == curSubframeIter - 1))
                                            {
                                                // Extend the last allocation to this slot
                                                perLinkRow2[userType - 1, numPerLink[userType - 1] - 1] = curSubframeIter;
                                            }
                                            else if ((numPerLink[userType - 1] < maxNumUserDetected) && (curSubframeIter == subframeIter))
                                            {
                                                // Now, add the corresponding parameters for the detected allocation
                                                perLinkCol0[userType - 1, numPerLink[userType - 1]] = rbIter;
                                                // A new allocation is only started in the scan's
                                                // first row; a non-matching run in a lower row ends
                                                // the rectangle instead.
                                                perLinkCol1[userType - 1, numPerLink[userType - 1]] = endRbIter - 1;
                                                perLinkRow[userType - 1, numPerLink[userType - 1]] = curSubframeIter;
                                                perLinkRow2[userType - 1, numPerLink[userType - 1]] = curSubframeIter;
                                                perLinkFrameIndex[userType - 1, numPerLink[userType - 1]] = 0;   // 1 if it is located in second frame
                                                // Advancing the count both records the allocation
                                                // and moves the next write to the following column.
                                                numPerLink[userType - 1]++;
                                            }
                                            else
                                            {
                                                // Put the RBs back in the map, they don't belong to the current allocation.
                                                for (int tempRb = rbIter; tempRb < endRbIter; tempRb++)
                                                {
                                                    // The cleared run is restored so that the outer scan
                                                    // can later start a new allocation at this row.
                                                    ltePwrPerLinkPerEntryMap[curSubframeIter, tempRb] = userType;
                                                }
                                                // Leaves the downward loop; the rectangle ends at
                                                // the previous slot.
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // Now, add the corresponding parameters for the detected allocation
                                            perLinkCol0[userType - 1, numPerLink[userType - 1]] = rbIter;
                                            // The user's first allocation is always recorded, with
                                            // no merge test, since there is nothing to merge with.
                                            perLinkCol1[userType - 1, numPerLink[userType - 1]] = endRbIter - 1;
                                            perLinkRow[userType - 1, numPerLink[userType - 1]] = curSubframeIter;
                                            perLinkRow2[userType - 1, numPerLink[userType - 1]] = curSubframeIter;
                                            perLinkFrameIndex[userType - 1, numPerLink[userType - 1]] = 0;   // 1 if it is located in second frame
                                            // After this the user row has one allocation, so the
                                            // next run for this user goes through the merge test
                                            // above.
                                            numPerLink[userType - 1]++;
                                        }

                                        // Go on with the same RBs in the next slot.
                                        endRbIter = rbIter;
                                        // Moves down one slot, with the row search restarting from
                                        // the rectangle's first RB.
                                        curSubframeIter++;
                                    }
                                }
                            }
                        }

                        // Loop through the 20 slots in the second frame.
                        for (subframeIter = 0; subframeIter < 20; subframeIter++)
                        {
                            // Second frame: grid rows 20 to 39, addressed as subframeIter + 20
                            // while the recorded slots stay 0 to 19.
                            for (rbIter = 0; rbIter < NuPerLink; rbIter++)
                            {
                                // The grid offset of 20 applies to every read and write in this
                                // pass, while the per-link tables store the slot inside the frame.
                                int userType = ltePwrPerLinkPerEntryMap[subframeIter + 20, rbIter];

                                if ((userType != 0) && (numPerLink[userType - 1] < maxNumUserDetected))
                                {
                                    int endRbIter = rbIter;
                                    int curSubframeIter = subframeIter;

                                    // The bound of 20 stops the rectangle at the end of the second
                                    // frame.
                                    while ((curSubframeIter < 20) && (ltePwrPerLinkPerEntryMap[curSubframeIter + 20, endRbIter] == userType))
                                    {
                                        // From the current position, look along this row for the number of consecutive RBs
                                        // that have the same user type, and clear them.
                                        while ((endRbIter < NuPerLink) && (ltePwrPerLinkPerEntryMap[curSubframeIter + 20, endRbIter] == userType))
                                        {
                                            // Clears cells of the second frame only, through the
                                            // same + 20 offset.
                                            ltePwrPerLinkPerEntryMap[curSubframeIter + 20, endRbIter] = 0;
                                            endRbIter++;
                                        }

                                        // Same merge rule as the first frame, working on the
                                        // user's most recently recorded allocation.
                                        if (numPerLink[userType - 1] != 0)
                                        {
                                            // Adds a third test that the last allocation does not
                                            // end at slot 19, the final slot of a frame.
                                            if ((perLinkCol1[userType - 1, numPerLink[userType - 1] - 1] == endRbIter - 1) && (perLinkRow2[userType - 1, numPerLink[userType - 1] - 1] == curSubframeIter - 1) && (perLinkRow2[userType - 1, numPerLink[userType - 1] - 1] != 19))
                                            {
                                                // Extend the last allocation to this slot
                                                perLinkRow2[userType - 1, numPerLink[userType - 1] - 1] = curSubframeIter;
                                            }
                                            else if ((numPerLink[userType - 1] < maxNumUserDetected) && (curSubframeIter == subframeIter))
                                            {
                                                // Now, add the corresponding parameters for the detected allocation
                                                perLinkCol0[userType - 1, numPerLink[userType - 1]] = rbIter;
                                                perLinkCol1[userType - 1, numPerLink[userType - 1]] = endRbIter - 1;
                                                perLinkRow[userType - 1, numPerLink[userType - 1]] = curSubframeIter;
                                                perLinkRow2[userType - 1, numPerLink[userType - 1]] = curSubframeIter;
                                                // Marks allocations found in this pass as belonging
                                                // to the second frame.
                                                perLinkFrameIndex[userType - 1, numPerLink[userType - 1]] = 1;   // 1 if it is located in second frame
                                                numPerLink[userType - 1]++;
                                            }
                                            else
                                            {
                                                // Put the RBs back in the map, they don't belong to the current allocation.
                                                for (int tempRb = rbIter; tempRb < endRbIter; tempRb++)
                                                {
                                                    // Restores the cleared run in the second-frame rows
                                                    // so that a later scan point can use it.
                                                    ltePwrPerLinkPerEntryMap[curSubframeIter + 20, tempRb] = userType;
                                                }
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // Now, add the corresponding parameters for the detected allocation
                                            perLinkCol0[userType - 1, numPerLink[userType - 1]] = rbIter;
                                            // First allocation of this user found in the second
                                            // frame; its frame index is written as 1 below.
                                            perLinkCol1[userType - 1, numPerLink[userType - 1]] = endRbIter - 1;
                                            perLinkRow[userType - 1, numPerLink[userType - 1]] = curSubframeIter;
                                            perLinkRow2[userType - 1, numPerLink[userType - 1]] = curSubframeIter;
                                            perLinkFrameIndex[userType - 1, numPerLink[userType - 1]] = 1;   // 1 if it is located in second frame
                                            numPerLink[userType - 1]++;
                                        }

                                        // Go on with the same RBs in the next slot.
                                        endRbIter = rbIter;
                                        // Moves down one slot inside the second frame.
                                        curSubframeIter++;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Loop through the 20 slots in the frame.
                        for (subframeIter = 0; subframeIter < 20; subframeIter++)
                        {
                            // Single-frame case: the same rectangle scan over all rows of the
                            // grid, each allocation tagged frame 0.
                            for (rbIter = 0; rbIter < NuPerLink; rbIter++)
                            {
                                // numSubframe is 20 here, so this pass covers the whole grid.
                                int userType = ltePwrPerLinkPerEntryMap[subframeIter, rbIter];

                                if ((userType != 0) && (numPerLink[userType - 1] < maxNumUserDetected))
                                {
                                    int endRbIter = rbIter;
                                    int curSubframeIter = subframeIter;

                                    // The downward bound is numSubframe, which equals 20 here
                                    // because two-frame analysis is off.
                                    while ((curSubframeIter < numSubframe) && (ltePwrPerLinkPerEntryMap[curSubframeIter, endRbIter] == userType))
                                    {
                                        // From the current position, look along this row for the number of consecutive RBs
                                        // that have the same user type, and clear them.
                                        while ((endRbIter < NuPerLink) && (ltePwrPerLinkPerEntryMap[curSubframeIter, endRbIter] == userType))
                                        {
                                            // Clears each consumed cell so the scan does not
                                            // record it twice.
                                            ltePwrPerLinkPerEntryMap[curSubframeIter, endRbIter] = 0;
                                            endRbIter++;
                                        }

                                        if (numPerLink[userType - 1] != 0)
                                        {
                                            // Same merge test as the two-frame passes: same last
                                            // RB, and the last allocation ends in the slot just
                                            // above.
                                            if ((perLinkCol1[userType - 1, numPerLink[userType - 1] - 1] == endRbIter - 1) && (perLinkRow2[userType - 1, numPerLink[userType - 1] - 1] == curSubframeIter - 1))
                                            {
                                                // Extend the last allocation to this slot
                                                perLinkRow2[userType - 1, numPerLink[userType - 1] - 1] = curSubframeIter;
                                            }
                                            else if ((numPerLink[userType - 1] < maxNumUserDetected) && (curSubframeIter == subframeIter))
                                            {
                                                // Now, add the corresponding parameters for the detected allocation
                                                perLinkCol0[userType - 1, numPerLink[userType - 1]] = rbIter;
                                                perLinkCol1[userType - 1, numPerLink[userType - 1]] = endRbIter - 1;
                                                perLinkRow[userType - 1, numPerLink[userType - 1]] = curSubframeIter;
                                                perLinkRow2[userType - 1, numPerLink[userType - 1]] = curSubframeIter;
                                                perLinkFrameIndex[userType - 1, numPerLink[userType - 1]] = 0;
                                                numPerLink[userType - 1]++;
                                            }
                                            else
                                            {
                                                // Put the RBs back in the map, they don't belong to the current allocation.
                                                for (int tempRb = rbIter; tempRb < endRbIter; tempRb++)
                                                {
                                                    // Restores the cells that did not join the
                                                    // rectangle, then ends it.
                                                    ltePwrPerLinkPerEntryMap[curSubframeIter, tempRb] = userType;
                                                }
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // Now, add the corresponding parameters for the detected allocation
                                            perLinkCol0[userType - 1, numPerLink[userType - 1]] = rbIter;
                                            perLinkCol1[userType - 1, numPerLink[userType - 1]] = endRbIter - 1;
                                            perLinkRow[userType - 1, numPerLink[userType - 1]] = curSubframeIter;
                                            perLinkRow2[userType - 1, numPerLink[userType - 1]] = curSubframeIter;
                                            perLinkFrameIndex[userType - 1, numPerLink[userType - 1]] = 0;
                                            numPerLink[userType - 1]++;
                                        }

                                        // Go on with the same RBs in the next slot.
                                        endRbIter = rbIter;
                                        // Continues the rectangle into the next slot, starting
                                        // again from its first RB.
                                        curSubframeIter++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else //LTE UpLink
            {
                // Classifies a cell: 1 for PUSCH (grid values 1 to 3), 2 for PUCCH (grid value 4),
                // 0 for anything else.
                int allocType;
                // Uplink mapping only needs the channel-type vector; unlike the downlink it does
                // not check the detection mode, and without the vector the grid stays empty and no
                // allocations are found.
                if (chanTypeLayer0 != null)
                {
                    // Walks the whole vector; the modulo in the slot formula wraps entries past
                    // the grid height back into it.
                    for (int iter = 0; iter < chanTypeLayer0.Length; iter++)
                    {
                        // Uplink symbols hold exactly NuPerLink * 12 entries, with no extra one.
                        // Example at 5 MHz (300 entries per symbol), normal CP and zero offsets:
                        // iter 2150 is symbol 7, which is slot 1.
                        subframeIter = (((((iter / (NuPerLink * 12) + measOffsetInSymbols) / numSymbolPerSlot) + analysisStartSlotIdx + measOffsetInSlots) % numSubframe));

                        // Continuing the example, 2150 % 300 = 50, which gives RB 4.
                        rbIter = ((int)iter % (NuPerLink * 12)) / 12;

                        // Now get the chan type we've detected for this (slot, rb)
                        IntChannelTypeEnum channelType = (IntChannelTypeEnum)(int)chanTypeLayer0[iter];

                        // Four codes are mapped here; the passes below treat 1 to 3 as PUSCH, with
                        // the value kept as its mod-type code, and 4 as PUCCH.
                        switch (channelType)
                        {
                            case IntChannelTypeEnum.PdschUser1:
                                ltePwrPerLinkPerEntryMap[subframeIter, rbIter] = 1;
                                break;
                            case IntChannelTypeEnum.PdschUser2:
                                ltePwrPerLinkPerEntryMap[subframeIter, rbIter] = 2;
                                break;
                            case IntChannelTypeEnum.PdschUser3:
                                ltePwrPerLinkPerEntryMap[subframeIter, rbIter] = 3;
                                break;
                            case IntChannelTypeEnum.PdschUser4:
                                ltePwrPerLinkPerEntryMap[subframeIter, rbIter] = 4;
                                break;
                            default:
                                break;
                        }
                    }
                }

                // First PUSCH allocation (map values 1 to 3) of each slot
                for (subframeIter = 0; subframeIter < numSubframe; subframeIter++)
                {
                    // PUSCH pass: each slot row contributes at most its first PUSCH run.
                    for (rbIter = 0; rbIter < NuPerLink; rbIter++)
                    {
                        int mapValue = ltePwrPerLinkPerEntryMap[subframeIter, rbIter];
                        // Values 1 to 3 share allocation type 1, so all PUSCH runs land in user
                        // row 0 whatever their value.
                        if (mapValue >= 1 && mapValue <= 3)
                        {
                            allocType = 1;
                        }
                        else if (mapValue == 4)
                        {
                            allocType = 2;
                        }
                        else
                        {
                            allocType = 0;
                        }

                        // allocType - 1 is 0 here, so every PUSCH allocation goes into row 0,
                        // which is limited to maxNumUserDetected (20) entries.
                        if (allocType == 1 && numPerLink[allocType - 1] < maxNumUserDetected)
                        {
                            int endRbIter = rbIter;
                            // The run continues only over cells with exactly the same value, so a
                            // change of mod-type code inside a row ends it.
                            int userType = ltePwrPerLinkPerEntryMap[subframeIter, endRbIter];
                            // Clears the run so that the PUCCH pass below does not see those cells
                            // again.
                            for (; endRbIter < NuPerLink && ltePwrPerLinkPerEntryMap[subframeIter, endRbIter] == userType; endRbIter++)
                            {
                                ltePwrPerLinkPerEntryMap[subframeIter, endRbIter] = 0;
                            }

                            if (numPerLink[allocType - 1] >= maxNumUserDetected)
                            {
                                break;
                            }

                            // Each uplink PUSCH allocation spans a single slot, so its start and
                            // end slot are the same.
                            perLinkCol0[allocType - 1, numPerLink[allocType - 1]] = rbIter;
                            perLinkCol1[allocType - 1, numPerLink[allocType - 1]] = endRbIter - 1;
                            perLinkRow[allocType - 1, numPerLink[allocType - 1]] = subframeIter;
                            perLinkRow2[allocType - 1, numPerLink[allocType - 1]] = subframeIter;
                            // Keeps the grid value 1 to 3, which the PUSCH writes later cast to
                            // LteModFmt.
                            perLinkModType[allocType - 1, numPerLink[allocType - 1]] = userType;
                            numPerLink[allocType - 1]++;
                            // Stops after the first PUSCH run of the row; later PUSCH cells in
                            // that row stay in the grid and are not recorded.
                            break;
                        }
                    }
                }

                // First PUCCH allocation (map value 4) of each slot
                for (subframeIter = 0; subframeIter < numSubframe; subframeIter++)
                {
                    // PUCCH pass over the same grid; the first PUSCH run of each row has already
                    // been cleared.
                    for (rbIter = 0; rbIter < NuPerLink; rbIter++)
                    {
                        int mapValue = ltePwrPerLinkPerEntryMap[subframeIter, rbIter];
                        // Remaining PUSCH cells are still classified as type 1 here, and the test
                        // below skips them.
                        if (mapValue >= 1 && mapValue <= 3)
                        {
                            allocType = 1;
                        }
                        else if (mapValue == 4)
                        {
                            allocType = 2;
                        }
                        else
                        {
                            allocType = 0;
                        }

                        // allocType - 2 is 0 here, so all PUCCH allocations share row 0 of the
                        // PUCCH tables.
                        if (allocType == 2 && numPucchPerLink[allocType - 2] < maxNumUserDetected)
                        {
                            int endRbIter = rbIter;
                            // The run length is measured and the cells cleared, but only the
                            // starting RB is stored below.
                            for (int userType = ltePwrPerLinkPerEntryMap[subframeIter, endRbIter]; endRbIter < NuPerLink && ltePwrPerLinkPerEntryMap[subframeIter, endRbIter] == userType; endRbIter++)
                            {
                                ltePwrPerLinkPerEntryMap[subframeIter, endRbIter] = 0;
                            }

                            if (numPucchPerLink[allocType - 2] >= maxNumUserDetected)
                            {
                                break;
                            }

                            // Records the first RB and slot of the PUCCH run; slot-indexed
                            // detected vectors are read with this slot later.
                            pucchCol0[allocType - 2, numPucchPerLink[allocType - 2]] = rbIter;
                            pucchRow[allocType - 2, numPucchPerLink[allocType - 2]] = subframeIter;
                            numPucchPerLink[allocType - 2]++;
                            // One PUCCH allocation per slot row at most.
                            break;
                        }
                    }
                }
            }

            // Writes the detected allocations into the manual settings, choosing between grid
            // results and decoded vectors according to autoDetectMode and mixedState.
            if (isDlLink)
            {
                // Each vector stays null unless bebopOutput has its key; decode-based mode indexes
                // the per-user vectors, and decode-based or mixed mode indexes the per-allocation
                // vectors.
                ArraySegmentEx<float> vectorLteRnti = null;
                ArraySegmentEx<float> vectorLteDetectedRnti = null;
                ArraySegmentEx<float> vectorLteDetActivePerUESpecificRS = null;
                ArraySegmentEx<float> vectorLteDetectedNumLayersPerUser = null;
                ArraySegmentEx<float> vectorLteDetectedNumCodewordsPerUser = null;
                ArraySegmentEx<float> vectorLteDetectedCDDPerUser = null;
                ArraySegmentEx<float> vectorLteDetectedCodebookIdxPerUser = null;
                ArraySegmentEx<float> vectorLteDetectedCW0EnabledPerUser = null;
                ArraySegmentEx<float> vectorLteDetectedCW1EnabledPerUser = null;
                ArraySegmentEx<float> vectorLteDetectedNumAllocsPerUser = null;
                ArraySegmentEx<float> vectorLteDetectedRbStartPerAlloc = null;
                ArraySegmentEx<float> vectorLteDetectedRbEndPerAlloc = null;
                ArraySegmentEx<float> vectorLteDetectedSlotStartPerAlloc = null;
                ArraySegmentEx<float> vectorLteDetectedSlotEndPerAlloc = null;
                ArraySegmentEx<float> vectorLteDetectedModTypePerAlloc = null;
                ArraySegmentEx<float> vectorLteDetectedCW1ModTypePerAlloc = null;
                ArraySegmentEx<float> vectorLteDetectedPowerPerAlloc = null;
                ArraySegmentEx<float> vectorLteDetectedPowerCW1PerAlloc = null;
                ArraySegmentEx<float> vectorLteDetectedFrameIndexPerAlloc = null;
                ArraySegmentEx<float> vectorLteDetUserSpecificRSPower = null;
                ArraySegmentEx<float> vectorLteDetUserSpecificRSAntennaPortIndex = null;
                ArraySegmentEx<float> vectorLteDetNscid = null;
                ArraySegmentEx<float> vectorLteDetPmchActive = null;
                ArraySegmentEx<float> vectorLteDetPmchModType = null;

                // The per-allocation vectors are flattened over users, with each user's
                // allocations following those of the users before it.
                CheckAndCopy(bebopOutput, "ltePowerPerUserV", ref ltePowerPerUser);
                CheckAndCopy(bebopOutput, "lteRntiPerUserV", ref vectorLteRnti);
                CheckAndCopy(bebopOutput, "LteDetectedRNTIPerUserV", ref vectorLteDetectedRnti);
                CheckAndCopy(bebopOutput, "lteDetActivePerUESpecificRSV", ref vectorLteDetActivePerUESpecificRS);
                CheckAndCopy(bebopOutput, "LteDetectedNumLayersPerUserV", ref vectorLteDetectedNumLayersPerUser);
                CheckAndCopy(bebopOutput, "LteDetectedNumCodewordsPerUserV", ref vectorLteDetectedNumCodewordsPerUser);
                CheckAndCopy(bebopOutput, "LteDetectedCDDPerUserV", ref vectorLteDetectedCDDPerUser);
                CheckAndCopy(bebopOutput, "LteDetectedCodebookIdxPerUserV", ref vectorLteDetectedCodebookIdxPerUser);
                CheckAndCopy(bebopOutput, "LteDetectedCW0EnabledPerUserV", ref vectorLteDetectedCW0EnabledPerUser);
                CheckAndCopy(bebopOutput, "LteDetectedCW1EnabledPerUserV", ref vectorLteDetectedCW1EnabledPerUser);
                CheckAndCopy(bebopOutput, "LteDetectedNumAllocsPerUserV", ref vectorLteDetectedNumAllocsPerUser);
                CheckAndCopy(bebopOutput, "LteDetectedRbStartPerAllocV", ref vectorLteDetectedRbStartPerAlloc);
                CheckAndCopy(bebopOutput, "LteDetectedRbEndPerAllocV", ref vectorLteDetectedRbEndPerAlloc);
                CheckAndCopy(bebopOutput, "LteDetectedSlotStartPerAllocV", ref vectorLteDetectedSlotStartPerAlloc);
                CheckAndCopy(bebopOutput, "LteDetectedSlotEndPerAllocV", ref vectorLteDetectedSlotEndPerAlloc);
                CheckAndCopy(bebopOutput, "LteDetectedModTypePerAllocV", ref vectorLteDetectedModTypePerAlloc);
                CheckAndCopy(bebopOutput, "LteDetectedCW1ModTypePerAllocV", ref vectorLteDetectedCW1ModTypePerAlloc);
                CheckAndCopy(bebopOutput, "LteDetectedPowerPerAllocV", ref vectorLteDetectedPowerPerAlloc);
                CheckAndCopy(bebopOutput, "LteDetectedPowerCW1PerAllocV", ref vectorLteDetectedPowerCW1PerAlloc);
                CheckAndCopy(bebopOutput, "LteDetectedFrameIndexPerAllocV", ref vectorLteDetectedFrameIndexPerAlloc);
                CheckAndCopy(bebopOutput, "lteDetUserSpecificRSPowerV", ref vectorLteDetUserSpecificRSPower);
                CheckAndCopy(bebopOutput, "lteDetUserSpecificRSAntennaPortIndexV", ref vectorLteDetUserSpecificRSAntennaPortIndex);
                CheckAndCopy(bebopOutput, "lteDetNscidV", ref vectorLteDetNscid);
                CheckAndCopy(bebopOutput, "lteDetPmchActiveV", ref vectorLteDetPmchActive);
                CheckAndCopy(bebopOutput, "lteDetPmchModTypeV", ref vectorLteDetPmchModType);

                // numAlloc counts users that have at least one allocation and is the compact index
                // into the manual per-user arrays, so users without allocations leave no gaps.
                int numAlloc = 0;
                // Holds the RNTI written for the current user, whether decoded or copied from the
                // auto settings.
                int foundRnti = 0;
                string tempStr = string.Empty;
                IListParameterArray tempVecDlBeginSym, tempVecDlEndSym, tempVecDlRbStart, tempVecDlRbEnd, tempVecDlModType, tempVecDlBoost, tempVecDlPerRePower;

                // tempVecDlBeginSym receives the RB start list, tempVecDlEndSym the RB end list,
                // tempVecDlRbStart the slot start list and tempVecDlRbEnd the slot end list.
                tempVecDlBeginSym = curCarrierDataDict.SafeGet<IListParameterArray>(NameStringLte.GetAllocListArrayKey("_RbStart"));
                tempVecDlEndSym = curCarrierDataDict.SafeGet<IListParameterArray>(NameStringLte.GetAllocListArrayKey("_RbEnd"));
                tempVecDlRbStart = curCarrierDataDict.SafeGet<IListParameterArray>(NameStringLte.GetAllocListArrayKey("_SlotStart"));
                tempVecDlRbEnd = curCarrierDataDict.SafeGet<IListParameterArray>(NameStringLte.GetAllocListArrayKey("_SlotEnd"));
                tempVecDlModType = curCarrierDataDict.SafeGet<IListParameterArray>(NameStringLte.GetAllocListArrayKey("_ModType"));
                // These two lists hold per-allocation boost and per-antenna EPRE, which are filled
                // from the per-user values or from the decoded powers.
                tempVecDlBoost = curCarrierDataDict.SafeGet<IListParameterArray>(NameStringLte.GetAllocListArrayKey("_Boost"));
                tempVecDlPerRePower = curCarrierDataDict.SafeGet<IListParameterArray>(NameStringLte.GetAllocListArrayKey("_PerAntennaEPRE"));

                // Added for Dual Codeword MIMO 4x4 detection
                IListParameterArray tempVecDlCw1ModType = curCarrierDataDict.SafeGet<IListParameterArray>(NameStringLte.GetAllocListArrayKey("_CW1_ModType"));
                // Codeword 1 boost list per allocation, filled alongside the codeword 0 boost.
                IListParameterArray tempVecDlCw1Boost = curCarrierDataDict.SafeGet<IListParameterArray>(NameStringLte.GetAllocListArrayKey("_CW1_Boost"));
                // Added for frame index detection
                IListParameterArray tempVecDlFrameIndex = curCarrierDataDict.SafeGet<IListParameterArray>(NameStringLte.GetAllocListArrayKey("_FrameIndex"));
                // PMCH arrays are only fetched after the user loop and only written when the PMCH
                // active vector is present.
                IBooleanParameterArray tempPdschPmchPresentFlagArray;
                IEnumParameterArray tempPdschPmchModTypeArray;
                IRelativeAmplitudeParameterArray tempPdschPmchScaleFactorArray;

                // One pass per user row: 3 or 4 in power-based mode, or the precoding vector
                // length in decode-based mode.
                for (int ueIndex = 1; ueIndex <= numSlots; ueIndex++)
                {
                    // Names the auto-settings prefix for this row; it is only read in the
                    // power-based branches below.
                    string userStr = "DemodLTE_Auto_DL_U1";

                    if (ueIndex == 1)
                    {
                        userStr = "DemodLTE_Auto_DL_U1";
                    }
                    else if (ueIndex == 2)
                    {
                        userStr = "DemodLTE_Auto_DL_U2";
                    }
                    else if (ueIndex == 3)
                    {
                        userStr = "DemodLTE_Auto_DL_U3";
                    }
                    else
                    {
                        // Every row from the fourth on reads the U4 auto settings.
                        userStr = "DemodLTE_Auto_DL_U4";
                    }

                    // In mixed or decode-based mode the allocation count comes from the decoded
                    // per-user counts, replacing the zeros left by the skipped grid scan.
                    if ((mixedState) || (autoDetectMode == LteDLAutoDetectMode.DecodeBased))
                    {
                        if ((vectorLteDetectedNumAllocsPerUser != null) && (vectorLteDetectedNumAllocsPerUser.Length > 0))
                        {
                            // The float count is truncated to int; the vector must have an entry
                            // for every user row.
                            numPerLink[ueIndex - 1] = (int)vectorLteDetectedNumAllocsPerUser[ueIndex - 1];
                        }
                    }

                    ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameter>("DemodLTE_DL_Count")).Value = numAlloc;

                    // Users without allocations are skipped, so neither numAlloc nor any manual
                    // array entry is touched for them.
                    if (numPerLink[ueIndex - 1] != 0)
                    {
                        // Incremented before the writes so that numAlloc - 1 is this user's index
                        // in every per-user manual array.
                        numAlloc++;
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameter>("DemodLTE_DL_Count")).Value = numAlloc;

                        // Only decode-based mode takes the RNTI from the detector; the power-based
                        // path copies the auto RNTI inside the UERS branch below.
                        if (autoDetectMode == LteDLAutoDetectMode.DecodeBased)
                        {
                            foundRnti = (int)vectorLteDetectedRnti[ueIndex - 1];
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_DL_U_RNTI_Array")[numAlloc - 1]).Value = foundRnti;
                        }

                        // Decoded UE-specific RS settings: the active flag and the include enum
                        // follow whether the detected value equals 1.0, the boost is converted
                        // with MathUtil.PowerToDB, and the port and nSCID are truncated to ints.
                        if (autoDetectMode == LteDLAutoDetectMode.DecodeBased)
                        {
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_UERSActive_Array")[numAlloc - 1]).Value = MathUtil.IsDoubleEqual(vectorLteDetActivePerUESpecificRS[ueIndex - 1], 1.0);
                            ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_UERSInclude_Array")[numAlloc - 1]).Value = (LteInclude)((MathUtil.IsDoubleEqual(vectorLteDetActivePerUESpecificRS[ueIndex - 1], 1.0) ? 1 : 0));
                            ((IParameter<double>)curCarrierDataDict.SafeGet<IDoubleParameterArray>("DemodLTE_DL_U_UERSBoost_Array")[numAlloc - 1]).Value = MathUtil.PowerToDB(vectorLteDetUserSpecificRSPower[ueIndex - 1]);
                            ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_UERSTxPortNo_Array")[numAlloc - 1]).Value = (LteUersAntennaPort)(int)vectorLteDetUserSpecificRSAntennaPortIndex[ueIndex - 1];
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_DL_U_UERSNScId_Array")[numAlloc - 1]).Value = (int)vectorLteDetNscid[ueIndex - 1];
                        }
                        else
                        {
                            // Power-based mode copies the user's own auto UERS and RNTI settings,
                            // built from the userStr prefix, into the manual arrays.
                            string active = userStr + "_UERSActive";
                            string include = userStr + "_UERSInclude";
                            string boost = userStr + "_UERSBoost";
                            string txPortNo = userStr + "_UERSTxPortNo";
                            string nScId = userStr + "_UERSNScId";
                            string rntiRef = userStr + "_RNTI";

                            // Each auto setting read here is written to the manual array entry
                            // numAlloc - 1.
                            bool tempUersActive = ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameter>(active)).Value;
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_UERSActive_Array")[numAlloc - 1]).Value = tempUersActive;

                            LteInclude tempValueLteUersInclude = curCarrierDataDict.SafeGetValue<LteInclude>(include);
                            ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_UERSInclude_Array")[numAlloc - 1]).Value = tempValueLteUersInclude;

                            foundRnti = curCarrierDataDict.SafeGetValue<int>(rntiRef);
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_DL_U_RNTI_Array")[numAlloc - 1]).Value = foundRnti;

                            double tempValueBoost = curCarrierDataDict.SafeGetValue<double>(boost);
                            ((IParameter<double>)curCarrierDataDict.SafeGet<IDoubleParameterArray>("DemodLTE_DL_U_UERSBoost_Array")[numAlloc - 1]).Value = tempValueBoost;

                            LteUersAntennaPort tempValueLteUersTxPortNo = curCarrierDataDict.SafeGetValue<LteUersAntennaPort>(txPortNo);
                            ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_UERSTxPortNo_Array")[numAlloc - 1]).Value = tempValueLteUersTxPortNo;

                            int tempValueLteUersNScId = curCarrierDataDict.SafeGetValue<int>(nScId);
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_DL_U_UERSNScId_Array")[numAlloc - 1]).Value = tempValueLteUersNScId;
                        }

                        // Precoding comes from the user's auto setting in power-based mode, or
                        // from the detected per-user precoding vector, truncated to int, in
                        // decode-based mode.
                        if (autoDetectMode == LteDLAutoDetectMode.PowerBased)
                        {
                            string tempPrecoding = userStr + "_Precoding";
                            LteUserPrecodingType tempValuePrecoding = curCarrierDataDict.SafeGetValue<LteUserPrecodingType>(tempPrecoding);
                            ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_Precoding_Array")[numAlloc - 1]).Value = tempValuePrecoding;
                        }
                        else
                        {
                            ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_Precoding_Array")[numAlloc - 1]).Value = (LteUserPrecodingType)(int)precodingPerUser[ueIndex - 1];
                        }

                        // Same choice for the layer count: auto setting in power-based mode,
                        // decoded per-user value otherwise.
                        if (autoDetectMode == LteDLAutoDetectMode.PowerBased)
                        {
                            tempStr = userStr + "_NumLayers";
                            int tempValueNumLayers = curCarrierDataDict.SafeGetValue<int>(tempStr);
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_DL_U_NumLayers_Array")[numAlloc - 1]).Value = tempValueNumLayers;
                        }
                        else
                        {
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_DL_U_NumLayers_Array")[numAlloc - 1]).Value = (int)vectorLteDetectedNumLayersPerUser[ueIndex - 1];
                        }

                        // Codeword count: auto setting in power-based mode, decoded per-user value
                        // otherwise.
                        if (autoDetectMode == LteDLAutoDetectMode.PowerBased)
                        {
                            string tempNumCodewords = userStr + "_NumCodewords";
                            int tempValueNumCW = curCarrierDataDict.SafeGetValue<int>(tempNumCodewords);
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_DL_U_NumCodewords_Array")[numAlloc - 1]).Value = tempValueNumCW;
                        }
                        else
                        {
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_DL_U_NumCodewords_Array")[numAlloc - 1]).Value = (int)vectorLteDetectedNumCodewordsPerUser[ueIndex - 1];
                        }

                        // Cyclic delay diversity: auto setting in power-based mode, decoded
                        // per-user value otherwise.
                        if (autoDetectMode == LteDLAutoDetectMode.PowerBased)
                        {
                            tempStr = userStr + "_CDD";
                            LteCyclicDelayDiversity tempValueCDD = curCarrierDataDict.SafeGetValue<LteCyclicDelayDiversity>(tempStr);
                            ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_CDD_Array")[numAlloc - 1]).Value = tempValueCDD;
                        }
                        else
                        {
                            ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_CDD_Array")[numAlloc - 1]).Value = (LteCyclicDelayDiversity)(int)vectorLteDetectedCDDPerUser[ueIndex - 1];
                        }

                        // Codebook index: auto setting in power-based mode, decoded per-user value
                        // otherwise.
                        if (autoDetectMode == LteDLAutoDetectMode.PowerBased)
                        {
                            tempStr = userStr + "_CodebookIdx";
                            int tempValueCodebookIdx = curCarrierDataDict.SafeGetValue<int>(tempStr);
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_DL_U_CodebookIdx_Array")[numAlloc - 1]).Value = tempValueCodebookIdx;
                        }
                        else
                        {
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_DL_U_CodebookIdx_Array")[numAlloc - 1]).Value = (int)vectorLteDetectedCodebookIdxPerUser[ueIndex - 1];
                        }

                        ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_Include_Array")[numAlloc - 1]).Value = (LteInclude)LteInclude.Include;
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_DL_U_Count_Array")[numAlloc - 1]).Value = numPerLink[ueIndex - 1];
                        ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_ModTypeCpl_Array")[numAlloc - 1]).Value = false;
                        ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_CW1_ModTypeCpl_Array")[numAlloc - 1]).Value = false;

                        // Per-user power values, chosen below; per-allocation values may later
                        // replace them in decode-based or mixed mode.
                        double tempBoost = 0.0;
                        double tempCw1Boost = 0.0;
                        double tempPerRePower = 0.0;
                        bool tempCW0Enabled = false;
                        bool tempCW1Enabled = false;

                        // In power-based mode the three coupling flags are written as !mixedState,
                        // true for pure power detection and false in mixed state, and the values
                        // come from the user's auto settings.
                        if (autoDetectMode == LteDLAutoDetectMode.PowerBased)
                        {
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_BoostCpl_Array")[numAlloc - 1]).Value = !mixedState;// ! is for inverse effect checkbox
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_CW1_BoostCpl_Array")[numAlloc - 1]).Value = !mixedState;
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_PerAntennaEPRECpl_Array")[numAlloc - 1]).Value = !mixedState;

                            tempStr = userStr + "_Boost";
                            tempBoost = curCarrierDataDict.SafeGetValue<double>(tempStr);

                            // Added for Dual Codeword MIMO 4x4 detection
                            tempStr = userStr + "_CW1_Boost";
                            tempCw1Boost = curCarrierDataDict.SafeGetValue<double>(tempStr);

                            tempStr = userStr + "_PerAntennaEPRE";
                            tempPerRePower = curCarrierDataDict.SafeGetValue<double>(tempStr);

                            // Enable/Disable CW0 if no allocation
                            tempStr = userStr + "_CW0_Enabled";
                            // Codeword enables come from the user's auto settings in power-based
                            // mode.
                            tempCW0Enabled = curCarrierDataDict.SafeGetValue<bool>(tempStr);

                            // Enable/Disable CW1 if no allocation
                            tempStr = userStr + "_CW1_Enabled";
                            tempCW1Enabled = curCarrierDataDict.SafeGetValue<bool>(tempStr);
                        }
                        else
                        {
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_BoostCpl_Array")[numAlloc - 1]).Value = !rbAutoDetect;
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_CW1_BoostCpl_Array")[numAlloc - 1]).Value = !rbAutoDetect;
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_PerAntennaEPRECpl_Array")[numAlloc - 1]).Value = !rbAutoDetect;

                            // The method has already returned when rbAutoDetect is false, so the
                            // coupling flags written just above are always false here. The boost
                            // values come from the auto-decode arrays indexed by user row, not by
                            // numAlloc.
                            tempBoost = ((IParameter<double>)curCarrierDataDict.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_Auto_Decode_DL_U_Boost_Array")[ueIndex - 1]).Value;
                            tempCw1Boost = ((IParameter<double>)curCarrierDataDict.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_Auto_Decode_DL_U_CW1_Boost_Array")[ueIndex - 1]).Value;
                            tempPerRePower = ((IParameter<double>)curCarrierDataDict.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_Auto_Decode_DL_U_PerAntennaEPRE_Array")[ueIndex - 1]).Value;

                            // Enable/Disable CW0 and CW1 if no allocation
                            tempCW0Enabled = MathUtil.IsDoubleEqual(vectorLteDetectedCW0EnabledPerUser[ueIndex - 1], 1.0);
                            // A codeword counts as enabled only when its decoded flag equals 1.0.
                            tempCW1Enabled = MathUtil.IsDoubleEqual(vectorLteDetectedCW1EnabledPerUser[ueIndex - 1], 1.0);
                        }

                        ((IParameter<double>)curCarrierDataDict.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_DL_U_Boost_Array")[numAlloc - 1]).Value = tempBoost;
                        ((IParameter<double>)curCarrierDataDict.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_DL_U_CW1_Boost_Array")[numAlloc - 1]).Value = tempCw1Boost;
                        ((IParameter<double>)curCarrierDataDict.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_DL_U_PerAntennaEPRE_Array")[numAlloc - 1]).Value = tempPerRePower;
                        ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_CW0_Enabled_Array")[numAlloc - 1]).Value = tempCW0Enabled;
                        ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_CW1_Enabled_Array")[numAlloc - 1]).Value = tempCW1Enabled;

                        // Each list starts from its parameter's default value, so entries past
                        // this user's allocation count keep their defaults. The casts need the
                        // default lists to hold int or double elements, and enough of them for
                        // every allocation.
                        int[] valueLteDemodDLURbStartArrayTemp = (int[])((IParameter<ListValue>)tempVecDlBeginSym[numAlloc]).DefaultValue.ToArray();
                        int[] valueLteDemodDLURbEndArrayTemp = (int[])((IParameter<ListValue>)tempVecDlEndSym[numAlloc]).DefaultValue.ToArray();
                        int[] valueLteDemodDLUSlotStartArrayTemp = (int[])((IParameter<ListValue>)tempVecDlRbStart[numAlloc]).DefaultValue.ToArray();
                        int[] valueLteDemodDLULotEndArrayTemp = (int[])((IParameter<ListValue>)tempVecDlRbEnd[numAlloc]).DefaultValue.ToArray();
                        System.Array valueLteDemodDLUModTypeArrayTemp = ((IParameter<ListValue>)tempVecDlModType[numAlloc]).DefaultValue.ToArray();
                        double[] valueLteDemodDLUBoostArrayTemp = (double[])((IParameter<ListValue>)tempVecDlBoost[numAlloc]).DefaultValue.ToArray();
                        double[] valueLteDemodDLUPerReArrayTemp  = (double[])((IParameter<ListValue>)tempVecDlPerRePower[numAlloc]).DefaultValue.ToArray();
                        System.Array valueLteDemodDLUCw1ModTypeArrayTemp = ((IParameter<ListValue>)tempVecDlCw1ModType[numAlloc]).DefaultValue.ToArray();
                        double[] valueLteDemodDLUCw1BoostArrayTemp  = (double[])((IParameter<ListValue>)tempVecDlCw1Boost[numAlloc]).DefaultValue.ToArray();
                        System.Array valueLteDemodDLUFrameIndexArrayTemp = ((IParameter<ListValue>)tempVecDlFrameIndex[numAlloc]).DefaultValue.ToArray();
                        // Fills one list entry per allocation of this user, at index allocIndex -
                        // 1.
                        for (int allocIndex = 1; allocIndex <= numPerLink[ueIndex - 1]; allocIndex++)
                        {
                            // tempPerUserCount is this user's offset into the flattened
                            // per-allocation vectors, the sum of the earlier users' decoded
                            // counts. Example: counts 3 and 2 put user 2's first allocation at
                            // index 3.
                            int tempPerUserCount = 0;
                            int valueLteDemodDLURbStartArray, valueLteDemodDLURbEndArray, valueLteDemodDLUSlotStartArray, valueLteDemodDLULotEndArray, valueLteDemodDLUModType;

                            // Pure power-based mode takes the RB and slot bounds from the grid
                            // tables; otherwise the offset is computed and the decoded
                            // per-allocation vectors are used.
                            if ((autoDetectMode == LteDLAutoDetectMode.PowerBased) && (!mixedState))
                            {
                                valueLteDemodDLURbStartArray = perLinkCol0[ueIndex - 1, allocIndex - 1];
                            }
                            else
                            {
                                for (int ueIndex2 = 1; ueIndex2 < ueIndex; ueIndex2++)
                                {
                                    // Recomputed from zero for each allocation, since
                                    // tempPerUserCount is reset at the top of the loop body.
                                    tempPerUserCount = tempPerUserCount + (int)vectorLteDetectedNumAllocsPerUser[ueIndex2 - 1];
                                }

                                valueLteDemodDLURbStartArray = (int)vectorLteDetectedRbStartPerAlloc[tempPerUserCount + allocIndex - 1];
                            }

                            // Written into the RB start list (held in tempVecDlBeginSym).
                            valueLteDemodDLURbStartArrayTemp[allocIndex - 1] = valueLteDemodDLURbStartArray;

                            if ((autoDetectMode == LteDLAutoDetectMode.PowerBased) && (!mixedState))
                            {
                                // Last RB of the rectangle found by the grid scan (inclusive).
                                valueLteDemodDLURbEndArray = perLinkCol1[ueIndex - 1, allocIndex - 1];
                            }
                            else
                            {
                                valueLteDemodDLURbEndArray = (int)vectorLteDetectedRbEndPerAlloc[tempPerUserCount + allocIndex - 1];
                            }

                            // Written into the RB end list (held in tempVecDlEndSym).
                            valueLteDemodDLURbEndArrayTemp[allocIndex - 1] = valueLteDemodDLURbEndArray;

                            if ((autoDetectMode == LteDLAutoDetectMode.PowerBased) && (!mixedState))
                            {
                                // First slot of the rectangle, within its frame.
                                valueLteDemodDLUSlotStartArray = perLinkRow[ueIndex - 1, allocIndex - 1];
                            }
                            else
                            {
                                valueLteDemodDLUSlotStartArray = (int)vectorLteDetectedSlotStartPerAlloc[tempPerUserCount + allocIndex - 1];
                            }

                            // Written into the slot start list (held in tempVecDlRbStart).
                            valueLteDemodDLUSlotStartArrayTemp[allocIndex - 1] = valueLteDemodDLUSlotStartArray;

                            if ((autoDetectMode == LteDLAutoDetectMode.PowerBased) && (!mixedState))
                            {
                                // Last slot of the rectangle, as extended by the merge steps of
                                // the scan.
                                valueLteDemodDLULotEndArray = perLinkRow2[ueIndex - 1, allocIndex - 1];
                            }
                            else
                            {
                                valueLteDemodDLULotEndArray = (int)vectorLteDetectedSlotEndPerAlloc[tempPerUserCount + allocIndex - 1];
                            }

                            // Written into the slot end list (held in tempVecDlRbEnd).
                            valueLteDemodDLULotEndArrayTemp[allocIndex - 1] = valueLteDemodDLULotEndArray;

                            // Power-based mode derives the mod-type code from the user row: rows 1
                            // to 3 give 1 to 3 and row 4 gives 20. Example: ueIndex 2 gives code
                            // 2.
                            if ((autoDetectMode == LteDLAutoDetectMode.PowerBased) && (!mixedState))
                            {
                                //Bebop given int using the same order as LteModFmt.
                                valueLteDemodDLUModType = (ueIndex == 4) ? 20 : ueIndex;
                            }
                            else
                            {
                                // Decoded codeword 0 mod type of this allocation, truncated to
                                // int.
                                valueLteDemodDLUModType = (int)vectorLteDetectedModTypePerAlloc[tempPerUserCount + allocIndex - 1];
                            }

                            // SetValue stores the enum into the untyped array, which must accept
                            // LteModFmt elements.
                            valueLteDemodDLUModTypeArrayTemp.SetValue((LteModFmt)valueLteDemodDLUModType, allocIndex - 1);

                            // The codeword 1 code swaps in 20 for row 1 and keeps the row number
                            // for the others; for example ueIndex 3 gives 3.
                            if ((autoDetectMode == LteDLAutoDetectMode.PowerBased) && (!mixedState))
                            {
                                // Assign CW1 Mod Type to help MIMO 4x4 Dual Codeword detection.
                                valueLteDemodDLUModType = (ueIndex == 1) ? 20 : ueIndex;
                            }
                            else
                            {
                                valueLteDemodDLUModType = (int)vectorLteDetectedCW1ModTypePerAlloc[tempPerUserCount + allocIndex - 1];
                            }

                            // '-999' is considered 'No Allocation'
                            if (valueLteDemodDLUModType == -999)
                            {
                                valueLteDemodDLUModType = 1;        // default
                            }

                            // A -999 has already been replaced by 1 above, so the enum cast here
                            // never sees the no-allocation marker.
                            valueLteDemodDLUCw1ModTypeArrayTemp.SetValue((LteModFmt)valueLteDemodDLUModType, allocIndex - 1);

                            // In decode-based or mixed mode the per-allocation decoded powers
                            // replace the per-user values; the per-antenna EPRE takes the same
                            // codeword 0 power as the boost.
                            if ((autoDetectMode == LteDLAutoDetectMode.DecodeBased) || mixedState)
                            {
                                tempBoost = vectorLteDetectedPowerPerAlloc[tempPerUserCount + allocIndex - 1];
                                tempCw1Boost = vectorLteDetectedPowerCW1PerAlloc[tempPerUserCount + allocIndex - 1];
                                tempPerRePower = vectorLteDetectedPowerPerAlloc[tempPerUserCount + allocIndex - 1];
                            }

                            // In pure power-based mode every allocation of the user gets the same
                            // per-user boost values chosen above.
                            valueLteDemodDLUBoostArrayTemp[allocIndex - 1] = tempBoost;
                            valueLteDemodDLUCw1BoostArrayTemp[allocIndex - 1] = tempCw1Boost;
                            valueLteDemodDLUPerReArrayTemp[allocIndex - 1] = tempPerRePower;

                            // Frame indices are written only when lteDuplexMode is 2; otherwise
                            // the frame index list keeps its default entries.
                            if (isFddDuplexMode)
                            {
                                int valueLteDemodDLUFrameIndexArray;
                                // Power-based mode, mixed or not, uses the grid frame index. In
                                // mixed state the grid was never scanned, so these entries are
                                // still 0.
                                if (autoDetectMode == LteDLAutoDetectMode.PowerBased)
                                {
                                    valueLteDemodDLUFrameIndexArray = perLinkFrameIndex[ueIndex - 1, allocIndex - 1];
                                }
                                else
                                {
                                    valueLteDemodDLUFrameIndexArray = (int)vectorLteDetectedFrameIndexPerAlloc[tempPerUserCount + allocIndex - 1];
                                }

                                // Cast to LteFrameIndexNum before being stored in the untyped list
                                // array.
                                valueLteDemodDLUFrameIndexArrayTemp.SetValue((LteFrameIndexNum)valueLteDemodDLUFrameIndexArray, allocIndex - 1);
                            }
                        }

                        ((IParameter<ListValue>)tempVecDlBeginSym[numAlloc - 1]).Value = new ListValue((System.Array)valueLteDemodDLURbStartArrayTemp);
                        ((IParameter<ListValue>)tempVecDlEndSym[numAlloc - 1]).Value = new ListValue((System.Array)valueLteDemodDLURbEndArrayTemp);
                        ((IParameter<ListValue>)tempVecDlRbStart[numAlloc - 1]).Value = new ListValue((System.Array)valueLteDemodDLUSlotStartArrayTemp);
                        ((IParameter<ListValue>)tempVecDlRbEnd[numAlloc - 1]).Value = new ListValue((System.Array)valueLteDemodDLULotEndArrayTemp);
                        ((IParameter<ListValue>)tempVecDlModType[numAlloc - 1]).Value = new ListValue(valueLteDemodDLUModTypeArrayTemp);
                        ((IParameter<ListValue>)tempVecDlBoost[numAlloc - 1]).Value = new ListValue((System.Array)valueLteDemodDLUBoostArrayTemp);
                        ((IParameter<ListValue>)tempVecDlPerRePower[numAlloc - 1]).Value = new ListValue((System.Array)valueLteDemodDLUPerReArrayTemp);

                        // Added for Dual Codeword MIMO 4x4 detection
                        ((IParameter<ListValue>)tempVecDlCw1ModType[numAlloc - 1]).Value = new ListValue(valueLteDemodDLUCw1ModTypeArrayTemp);
                        ((IParameter<ListValue>)tempVecDlCw1Boost[numAlloc - 1]).Value = new ListValue((System.Array)valueLteDemodDLUCw1BoostArrayTemp);

                        // Added for frame index detection
                        ((IParameter<ListValue>)tempVecDlFrameIndex[numAlloc - 1]).Value = new ListValue(valueLteDemodDLUFrameIndexArrayTemp);
                    }
                }
                // PMCH arrays for this carrier, written only when the detector supplied its PMCH
                // active vector.
                tempPdschPmchPresentFlagArray = curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTEPMCHPresentV");
                tempPdschPmchModTypeArray = curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTEPMCHModTypeV");
                tempPdschPmchScaleFactorArray = curCarrierDataDict.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTEPMCHScaleFactorV");

                // Without a PMCH active vector all PMCH settings keep their current values.
                if ((vectorLteDetPmchActive != null) && (vectorLteDetPmchActive.Length > 0))
                {
                    // The first scale factor is read once and written to all ten entries, so they
                    // all end up equal to entry 0.
                    double tempValueRef = ((IParameter<double>)tempPdschPmchScaleFactorArray[0]).Value;
                    // Exactly ten entries are processed, so the PMCH vectors and arrays must each
                    // hold at least ten.
                    for (int i = 0; i < 10; i++)
                    {
                        ((IParameter<bool>)tempPdschPmchPresentFlagArray[i]).Value = MathUtil.IsDoubleEqual(vectorLteDetPmchActive[i], 1.0);
                        // The mod type is only updated where PMCH is detected as present; other
                        // entries keep their previous mod type.
                        if (((IParameter<bool>)tempPdschPmchPresentFlagArray[i]).Value)
                        {
                            ((IDataObject)tempPdschPmchModTypeArray[i]).Value = (LteModFmt)((int)vectorLteDetPmchModType[i]);
                        }

                        ((IParameter<double>)tempPdschPmchScaleFactorArray[i]).Value = tempValueRef;
                    }
                }
            }
            else //Uplink
            {
                // Uplink counterpart: numAlloc counts user rows, and the cell ID and RNTI come
                // from the user 1 auto settings.
                int numAlloc = 0;
                int cellId = 0;
                int rnti = 0;

                // Per-slot detected vectors, each indexed by a slot number from the grid scan; the
                // RB start/end vector holds two entries per slot.
                ArraySegmentEx<float> vectorLtePuschMirror = null;
                ArraySegmentEx<float> vectorLteCurTxNbPerSlot = null;
                ArraySegmentEx<float> vectorLteRbStartEndPerSlot = null;
                ArraySegmentEx<float> vectorLtePuschScalerPerSlot = null;
                ArraySegmentEx<float> vectorLtePuschDmrsScalerPerSlot = null;
                ArraySegmentEx<float> vectorLtePucchFormatPerSlot = null;
                ArraySegmentEx<float> vectorLtePucchN1PerSlot = null;
                ArraySegmentEx<float> vectorLtePucchScalerPerSlot = null;
                ArraySegmentEx<float> vectorLtePucchDmrsScalerPerSlot = null;
                ArraySegmentEx<float> vectorLtePucchN3PerSlot = null;
                ArraySegmentEx<float> vectorLteSrsScalerPerSlot = null;

                // Each CheckAndCopy leaves its vector null when the key is absent; the vectors
                // indexed below depend on which of the hopping, boost and PUCCH parameter flags
                // are set.
                CheckAndCopy(bebopOutput, "ltePowerPerUserV", ref ltePowerPerUser);
                CheckAndCopy(bebopOutput, "ltePuschMirrorV", ref vectorLtePuschMirror);
                CheckAndCopy(bebopOutput, "ltedetCurTxNBPerSlotV", ref vectorLteCurTxNbPerSlot);
                CheckAndCopy(bebopOutput, "ltedetRbStartEndPerSlotV", ref vectorLteRbStartEndPerSlot);
                CheckAndCopy(bebopOutput, "ltedetPuschScalerPerSlotV", ref vectorLtePuschScalerPerSlot);
                CheckAndCopy(bebopOutput, "ltedetPuschDmrsScalerPerSlotV", ref vectorLtePuschDmrsScalerPerSlot);
                CheckAndCopy(bebopOutput, "ltedetPucchFormatPerSlotV", ref vectorLtePucchFormatPerSlot);
                CheckAndCopy(bebopOutput, "ltedetPucchN1PerSlotV", ref vectorLtePucchN1PerSlot);
                CheckAndCopy(bebopOutput, "ltedetPucchScalerPerSlotV", ref vectorLtePucchScalerPerSlot);
                CheckAndCopy(bebopOutput, "ltedetPucchDmrsScalerPerSlotV", ref vectorLtePucchDmrsScalerPerSlot);
                CheckAndCopy(bebopOutput, "ltedetPucchN3PerSlotV", ref vectorLtePucchN3PerSlot);
                CheckAndCopy(bebopOutput, "ltedetSrsScalerPerSlotV", ref vectorLteSrsScalerPerSlot);

                // Counts as true only when the entry is non-null and a boxed true; any other
                // non-null type would make the cast throw.
                object copyAutoToManualPrbObject = bebopOutput["lteCopyAutoToManualPRB"];
                bool copyAutoToManualPrb = (copyAutoToManualPrbObject != null) && (bool)copyAutoToManualPrbObject;

                //Set up the arrays that apply to all users here		
                for (int ueIndex = 1; ueIndex <= numSlots; ueIndex++)
                {
                    // numSlots is 1 on the uplink, so UL_Count ends up as 1.
                    ++numAlloc;

                    ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameter>("DemodLTE_UL_Count")).Value = numAlloc;
                    // Each row takes the user 1 auto settings, since the uplink has one user row.
                    cellId = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_CellID");
                    ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_CellID_Array")[ueIndex - 1]).Value = cellId;

                    rnti = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_RNTI");
                    ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_RNTI_Array")[ueIndex - 1]).Value = rnti;

                    bool tempValueGroupHop = curCarrierDataDict.SafeGetValue<bool>("DemodLTE_Auto_UL_U1_GroupHop");
                    ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_GroupHop_Array")[ueIndex - 1]).Value = tempValueGroupHop;

                    bool tempValueSeqHop = curCarrierDataDict.SafeGetValue<bool>("DemodLTE_Auto_UL_U1_SeqHop");
                    ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_SeqHop_Array")[ueIndex - 1]).Value = tempValueSeqHop;
                }

                // Counts PUCCH allocations across the PUCCH loop and stops copying once
                // maxNumUserDetected (20) is passed.
                int tempPucchPerUserIndex = 0;

                //Autodetect True/False
                bool prachActive = (bool)bebopParam["ltePRACHActive"];
                // These activity flags come from the detector parameters and must be boxed bools;
                // the variable pdschActive holds the PUSCH flag.
                bool pdschActive = (bool)bebopParam["ltePUSCHActive"];
                bool pucchActive = (bool)bebopParam["ltePUCCHActive"];
                bool srsActive = (bool)bebopParam["lteSRSActive"];

                // The PUSCH list arrays keep Pdsch in their variable names while holding the UL
                // PUSCH list parameters fetched below.
                IListParameterArray demodUlRbStartPdsch, demodUlRbEndPdsch, demodUlSlotStartPdsch, demodUlModTypePdsch,
                    demodUlBoostPdsch, demodUlDmrsPowerPdsch, demodUlMirroringPdsch,
                    demodUlRbStartPucch, demodUlSlotStartPucch, demodUlPucchFormatPucch, demodUlAlphaPucch,
                    demodUlOsPucch, demodUlBoostPucch, demodUlDmrsGroupPucch, demodUlDmrsPowerPucch, demodUlN1Pucch, demodUlN3Pucch;


                // Each list array has one entry per user, and each entry is a per-allocation list.
                demodUlRbStartPdsch = curCarrierDataDict.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_RbStart_Array");
                demodUlRbEndPdsch = curCarrierDataDict.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_RbEnd_Array");
                demodUlSlotStartPdsch = curCarrierDataDict.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_SlotStart_Array");
                demodUlModTypePdsch = curCarrierDataDict.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_ModType_Array");
                demodUlBoostPdsch = curCarrierDataDict.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_Boost_Array");
                demodUlDmrsPowerPdsch = curCarrierDataDict.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_DmrsPower_Array");
                demodUlMirroringPdsch = curCarrierDataDict.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_Mirroring_Array");
                demodUlRbStartPucch = curCarrierDataDict.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_RbStart_Array");
                demodUlSlotStartPucch = curCarrierDataDict.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_SlotStart_Array");
                demodUlPucchFormatPucch = curCarrierDataDict.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_PucchFormat_Array");
                demodUlAlphaPucch = curCarrierDataDict.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_Alpha_Array");
                demodUlOsPucch = curCarrierDataDict.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_Os_Array");
                demodUlBoostPucch = curCarrierDataDict.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_Boost_Array");
                demodUlDmrsGroupPucch = curCarrierDataDict.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_DmrsGroup_Array");
                demodUlDmrsPowerPucch = curCarrierDataDict.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_DmrsPower_Array");
                demodUlN1Pucch = curCarrierDataDict.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_N1_Array");
                demodUlN3Pucch = curCarrierDataDict.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_N3_Array");
                

                // With PUSCH inactive, only the active flag and count of entry 0 are cleared.
                if (pdschActive)
                {
                    // Runs once on the uplink, with ueIndex 1 addressing entry 0.
                    for (int ueIndex = 1; ueIndex <= numSlots; ueIndex++)
                    {
                        ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_Active_Array")[ueIndex - 1]).Value = true;
                        // pdschInclude is reused for the DMRS include read right after it.
                        LteInclude pdschInclude = curCarrierDataDict.SafeGetValue<LteInclude>("PuschAutoInclude");
                        ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUSCH_Include_Array")[ueIndex - 1]).Value = pdschInclude;
                        pdschInclude = curCarrierDataDict.SafeGetValue<LteInclude>("PuschDmrsAutoInclude");
                        ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUSCH_IncludeDmrs_Array")[ueIndex - 1]).Value = pdschInclude;
                        // Sync settings are copied unchanged from the user 1 auto settings.
                        bool tempValueAutoSync = curCarrierDataDict.SafeGetValue<bool>("DemodLTE_Auto_UL_U1_PUSCH_AutoSync");
                        ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_AutoSync_Array")[ueIndex - 1]).Value = tempValueAutoSync;
                        int tempValueSyncSlot = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUSCH_SyncSlot");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_SyncSlot_Array")[ueIndex - 1]).Value = tempValueSyncSlot;

                        // The hopping setting also chooses below where the RB bounds and the
                        // mirroring values come from.
                        LtePUSCHFreqHopping tempValuePuschFreqHopping = curCarrierDataDict.SafeGetValue<LtePUSCHFreqHopping>("DemodLTE_Auto_UL_U1_PUSCH_FreqHopping");
                        // When copyAutoToManualPrb is set, hopping is forced off, so the RB bounds
                        // come from the grid runs instead of the per-slot start/end vector.
                        if (tempValuePuschFreqHopping != LtePUSCHFreqHopping.PUSCHFreqHoppingOff && copyAutoToManualPrb)
                        {
                            tempValuePuschFreqHopping = LtePUSCHFreqHopping.PUSCHFreqHoppingOff;
                        }

                        ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUSCH_FreqHopping_Array")[ueIndex - 1]).Value = tempValuePuschFreqHopping;

                        // Hop offset and subband count are copied as configured even when hopping
                        // was forced off above.
                        int tempValuePuschFreqHopOffset = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUSCH_FreqHopOffset");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_FreqHopOffset_Array")[ueIndex - 1]).Value = tempValuePuschFreqHopOffset;

                        int tempValuePuschFreqHopNsb = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUSCH_FreqHopNsb");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_FreqHopNsb_Array")[ueIndex - 1]).Value = tempValuePuschFreqHopNsb;


                        // With channel parameters, the nDMRS, delta_ss, DCI cyclic shift, layer
                        // index and OCC settings are copied; without them, the DMRS group,
                        // sequence and alpha are copied and coupled instead.
                        bool tempValuePuschSeqUseChannel = curCarrierDataDict.SafeGetValue<bool>("DemodLTE_Auto_UL_U1_PUSCH_UseChParams");
                        if (tempValuePuschSeqUseChannel)
                        {
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_UseChParams_Array")[ueIndex - 1]).Value = true;
                            // Each of these values is copied one to one from the U1 auto setting
                            // into the same-named manual array entry.
                            int tempValuePuschNdmrs1 = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUSCH_nDMRS1");
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_nDMRS1_Array")[ueIndex - 1]).Value = tempValuePuschNdmrs1;

                            int tempValuePuschNdmrs2 = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUSCH_nDMRS2");
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_nDMRS2_Array")[ueIndex - 1]).Value = tempValuePuschNdmrs2;

                            int tempValuePuschDeltaSS = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUSCH_Delta_ss");
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_Delta_ss_Array")[ueIndex - 1]).Value = tempValuePuschDeltaSS;

                            bool tempValuePuchUseCSFromDCI = curCarrierDataDict.SafeGetValue<bool>("DemodLTE_Auto_UL_U1_PUSCH_UseCSFromDCI");
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_UseCSFromDCI_Array")[ueIndex - 1]).Value = tempValuePuchUseCSFromDCI;

                            int tempValueCSFieldFromDCI = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUSCH_CSFieldFromDCI");
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_CSFieldFromDCI_Array")[ueIndex - 1]).Value = tempValueCSFieldFromDCI;


                            int tempValuePuchLayerIndex = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUSCH_PuschLayerIdx");
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_PuschLayerIdx_Array")[ueIndex - 1]).Value = tempValuePuchLayerIndex;

                            LteOcc tempValueOCC = curCarrierDataDict.SafeGetValue<LteOcc>("DemodLTE_Auto_UL_U1_PUSCH_OCC");
                            ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUSCH_OCC_Array")[ueIndex - 1]).Value = tempValueOCC;

                        }
                        else
                        {
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_UseChParams_Array")[ueIndex - 1]).Value = false;

                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_DmrsGroupCpl_Array")[ueIndex - 1]).Value = true;
                            // Sets the DMRS group coupling to true and copies the group number.
                            int pschUseDmrsGroup = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUSCH_DmrsGroup");
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_DmrsGroup_Array")[ueIndex - 1]).Value = pschUseDmrsGroup;


                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_DmrsSeqCpl_Array")[ueIndex - 1]).Value = true;
                            // Sets the DMRS sequence coupling to true and copies the sequence
                            // number.
                            int pschDmrsSeq = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUSCH_DmrsSeq");
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_DmrsSeq_Array")[ueIndex - 1]).Value = pschDmrsSeq;

                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_DmrsAlphaCpl_Array")[ueIndex - 1]).Value = true;
                            // Sets the DMRS alpha coupling to true and copies the alpha value.
                            int pschDmrsAlpha = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUSCH_DmrsAlpha");
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_DmrsAlpha_Array")[ueIndex - 1]).Value = pschDmrsAlpha;

                        }

                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_Count_Array")[ueIndex - 1]).Value = numPerLink[ueIndex - 1];

                        ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_RbStartCpl_Array")[ueIndex - 1]).Value = false;
                        ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_RbEndCpl_Array")[ueIndex - 1]).Value = false;
                        ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_ModTypeCpl_Array")[ueIndex - 1]).Value = false;

                        // These stay 0.0 when boost auto-detect is on, because the per-allocation
                        // values then come from the per-slot scalers instead.
                        double tempPuschDmrsPower = 0.0;
                        double tempPuschBoost = 0.0;
                        // Auto-detected boost leaves both couplings false; otherwise the couplings
                        // are set and the fixed auto boost and DMRS power are copied into both the
                        // per-user and the per-allocation values.
                        if (autoDetectBoost)
                        {
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_DmrsPowerCpl_Array")[ueIndex - 1]).Value = false;
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_BoostCpl_Array")[ueIndex - 1]).Value = false;
                        }
                        else
                        {
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_DmrsPowerCpl_Array")[ueIndex - 1]).Value = true;
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_BoostCpl_Array")[ueIndex - 1]).Value = true;
                            tempPuschDmrsPower = curCarrierDataDict.SafeGetValue<double>("DemodLTE_Auto_UL_U1_PUSCH_DmrsPower");
                            tempPuschBoost = curCarrierDataDict.SafeGetValue<double>("DemodLTE_Auto_UL_U1_PUSCH_Boost");
                            ((IParameter<double>)curCarrierDataDict.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_UL_U_PUSCH_DmrsPower_Array")[ueIndex - 1]).Value = tempPuschDmrsPower;
                            ((IParameter<double>)curCarrierDataDict.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_UL_U_PUSCH_Boost_Array")[ueIndex - 1]).Value = tempPuschBoost;
                        }

                        ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_MirroringCpl_Array")[ueIndex - 1]).Value = false;
                        // The per-user mirroring starts as Even; the per-allocation mirroring list
                        // below takes its values from the detected vectors.
                        LteCurrentTxNbType txNbType = LteCurrentTxNbType.Even;//Set to TxNbEven initially.
                        ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUSCH_Mirroring_Array")[ueIndex - 1]).Value = txNbType;


                        /*These are the arrays that will be updated according to what we've detected*/
                        int[] valueLteDemodULSlotPuschRbStartArray = (int[])((IParameter<ListValue>)demodUlRbStartPdsch[ueIndex - 1]).DefaultValue.ToArray();
                        // Like the downlink lists, these start from the parameter defaults, so
                        // entries past the allocation count keep their defaults.
                        int[] valueLteDemodULSlotPuschRbEndArray = (int[])((IParameter<ListValue>)demodUlRbEndPdsch[ueIndex - 1]).DefaultValue.ToArray();
                        int[] valueLteDemodULPuschSlotStartArray = (int[])((IParameter<ListValue>)demodUlSlotStartPdsch[ueIndex - 1]).DefaultValue.ToArray();
                        System.Array valueLteDemodULPuschModTypeArray = ((IParameter<ListValue>)demodUlModTypePdsch[ueIndex - 1]).DefaultValue.ToArray();
                        double[] valueLteDemodULPuschBoostArray = (double[])((IParameter<ListValue>)demodUlBoostPdsch[ueIndex - 1]).DefaultValue.ToArray();
                        double[] valueLteDemodULPuschPerReArray = (double[])((IParameter<ListValue>)demodUlDmrsPowerPdsch[ueIndex - 1]).DefaultValue.ToArray();
                        System.Array valueLteDemodULPuschMirroringArray = ((IParameter<ListValue>)demodUlMirroringPdsch[ueIndex - 1]).DefaultValue.ToArray();

                        //Loop through all detected allocations and update these arrays
                        for (int allocIndex = 1; allocIndex <= numPerLink[ueIndex - 1]; allocIndex++)
                        {
                            // The slot of the allocation, which indexes every per-slot detected
                            // vector used below.
                            int allocRow = perLinkRow[ueIndex - 1, allocIndex - 1];
                            // With hopping off, the RB bounds are those of the grid run; with
                            // hopping on they come from the per-slot start/end pair.
                            if (tempValuePuschFreqHopping == LtePUSCHFreqHopping.PUSCHFreqHoppingOff)
                            {
                                valueLteDemodULSlotPuschRbStartArray[allocIndex - 1] = perLinkCol0[ueIndex - 1, allocIndex - 1];
                                valueLteDemodULSlotPuschRbEndArray[allocIndex - 1] = perLinkCol1[ueIndex - 1, allocIndex - 1];
                            }
                            else
                            {
                                // The vector holds a start and end pair per slot; for example slot
                                // 3 reads entries 6 and 7.
                                valueLteDemodULSlotPuschRbStartArray[allocIndex - 1] = (int)vectorLteRbStartEndPerSlot[2 * allocRow];
                                valueLteDemodULSlotPuschRbEndArray[allocIndex - 1] = (int)vectorLteRbStartEndPerSlot[2 * allocRow + 1];
                            }

                            // Uplink allocations cover one slot, so only the start slot is stored.
                            valueLteDemodULPuschSlotStartArray[allocIndex - 1] = perLinkRow[ueIndex - 1, allocIndex - 1];

                            // The grid value 1 to 3 kept by the PUSCH pass, stored as an LteModFmt
                            // element.
                            int tempModType = perLinkModType[ueIndex - 1, allocIndex - 1];
                            valueLteDemodULPuschModTypeArray.SetValue((LteModFmt)tempModType, allocIndex - 1);

                            //Power Boosting
                            if (autoDetectBoost)
                            {
                                // The same slot as allocRow; it picks the scaler entries for this
                                // allocation.
                                int boostRow = perLinkRow[ueIndex - 1, allocIndex - 1];

                                // Both detected scalers are converted to dB with
                                // MathUtil.MagnitudeToDB.
                                valueLteDemodULPuschBoostArray[allocIndex - 1] = MathUtil.MagnitudeToDB(vectorLtePuschScalerPerSlot[boostRow]);
                                valueLteDemodULPuschPerReArray[allocIndex - 1] = MathUtil.MagnitudeToDB(vectorLtePuschDmrsScalerPerSlot[boostRow]);
                            }
                            else
                            {
                                // Without boost auto-detect every allocation gets the fixed auto
                                // boost and DMRS power read above.
                                valueLteDemodULPuschBoostArray[allocIndex - 1] = tempPuschBoost;
                                valueLteDemodULPuschPerReArray[allocIndex - 1] = tempPuschDmrsPower;
                            }

                            //Mirroring
                            if (tempValuePuschFreqHopping == LtePUSCHFreqHopping.PUSCHFreqHoppingOff)
                            {
                                // With hopping off the per-slot mirror vector gives the mirroring
                                // value; with hopping on the per-slot current TX_NB vector does.
                                int tempValue = (int)vectorLtePuschMirror[allocRow];
                                valueLteDemodULPuschMirroringArray.SetValue((LteCurrentTxNbType)tempValue, allocIndex - 1);
                            }
                            else
                            {
                                int tempValue = (int)vectorLteCurTxNbPerSlot[allocRow];
                                valueLteDemodULPuschMirroringArray.SetValue((LteCurrentTxNbType)tempValue, allocIndex - 1);
                            }
                        }

                        ((IParameter<ListValue>)demodUlRbStartPdsch[ueIndex - 1]).Value = new ListValue((System.Array)valueLteDemodULSlotPuschRbStartArray);
                        ((IParameter<ListValue>)demodUlRbEndPdsch[ueIndex - 1]).Value = new ListValue((System.Array)valueLteDemodULSlotPuschRbEndArray);
                        ((IParameter<ListValue>)demodUlSlotStartPdsch[ueIndex - 1]).Value = new ListValue((System.Array)valueLteDemodULPuschSlotStartArray);
                        ((IParameter<ListValue>)demodUlModTypePdsch[ueIndex - 1]).Value = new ListValue(valueLteDemodULPuschModTypeArray);
                        ((IParameter<ListValue>)demodUlBoostPdsch[ueIndex - 1]).Value = new ListValue((System.Array)valueLteDemodULPuschBoostArray);
                        ((IParameter<ListValue>)demodUlDmrsPowerPdsch[ueIndex - 1]).Value = new ListValue((System.Array)valueLteDemodULPuschPerReArray);
                        ((IParameter<ListValue>)demodUlMirroringPdsch[ueIndex - 1]).Value = new ListValue(valueLteDemodULPuschMirroringArray);
                    }
                }
                else
                {
                    ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_Active_Array")[0]).Value = false;
                    ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_Count_Array")[0]).Value = 0;
                }

                //Repeat for the PUCCH
                if (pucchActive)
                {
                    // Single uplink user, so only entry 0 of each PUCCH array is written.
                    for (int ueIndex = 1; ueIndex <= 1; ueIndex++)
                    {
                        ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_Active_Array")[ueIndex - 1]).Value = true;

                        // pucchInclude is reused: the second read writes the PUSCH DMRS include
                        // array, which the PUSCH block also writes.
                        LteInclude pucchInclude = curCarrierDataDict.SafeGetValue<LteInclude>("PucchAutoInclude");
                        ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUCCH_Include_Array")[ueIndex - 1]).Value = pucchInclude;
                        pucchInclude = curCarrierDataDict.SafeGetValue<LteInclude>("PuschDmrsAutoInclude");
                        ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUSCH_IncludeDmrs_Array")[ueIndex - 1]).Value = pucchInclude;
                        // Sync settings are copied from the user 1 PUCCH auto settings.
                        bool tempValueAutoSync = curCarrierDataDict.SafeGetValue<bool>("DemodLTE_Auto_UL_U1_PUCCH_AutoSync");
                        ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_AutoSync_Array")[ueIndex - 1]).Value = tempValueAutoSync;
                        int tempValueSyncSlot = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUCCH_SyncSlot");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_SyncSlot_Array")[ueIndex - 1]).Value = tempValueSyncSlot;

                        // With channel parameters, the N_RB2, N_CS1, delta shift, N1/N3 and N2
                        // settings are handled; without them, the orthogonal sequence and the DMRS
                        // group are copied and coupled.
                        bool tempValuePucchFormatUseChannel = curCarrierDataDict.SafeGetValue<bool>("DemodLTE_Auto_UL_U1_PUCCH_UseChParams");
                        if (tempValuePucchFormatUseChannel)
                        {
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_UseChParams_Array")[ueIndex - 1]).Value = true;
                            // Channel parameters copied one to one from the user 1 auto settings.
                            int tempValuePucchN_RB2 = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUCCH_N_RB2");
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_N_RB2_Array")[ueIndex - 1]).Value = tempValuePucchN_RB2;
                            int tempValuePucchN_CS1 = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUCCH_N_CS1");
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_N_CS1_Array")[ueIndex - 1]).Value = tempValuePucchN_CS1;
                            int tempValuePUCCHDeltaShift = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUCCH_Delta_shift");
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_Delta_shift_Array")[ueIndex - 1]).Value = tempValuePUCCHDeltaShift;

                            // When PUCCH parameters are auto-detected, the N1 and N3 couplings are
                            // cleared and their values are filled per slot in the allocation loop;
                            // otherwise both are coupled to the fixed auto values.
                            bool tempValueAutoDetectPUCCHParams = curCarrierDataDict.SafeGetValue<bool>("DemodLTE_Auto_UL_U1_PUCCH_AutoDetectParams");
                            if (tempValueAutoDetectPUCCHParams)
                            {
                                ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_N1Cpl_Array")[ueIndex - 1]).Value = false;
                                ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_N3Cpl_Array")[ueIndex - 1]).Value = false;
                            }
                            else
                            {
                                ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_N1Cpl_Array")[ueIndex - 1]).Value = true;
                                int tempValuePUCCH_n1 = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUCCH_N1");
                                ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_N1_Array")[ueIndex - 1]).Value = tempValuePUCCH_n1;

                                ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_N3Cpl_Array")[ueIndex - 1]).Value = true;
                                int tempValuePUCCH_n3 = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUCCH_N3");
                                ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_N3_Array")[ueIndex - 1]).Value = tempValuePUCCH_n3;
                            }

                            // N2 is copied whenever channel parameters are used, whichever way N1
                            // and N3 are handled.
                            int tempValuePUCCH_n2 = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUCCH_N2");
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_N2_Array")[ueIndex - 1]).Value = tempValuePUCCH_n2;
                        }
                        else
                        {
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_UseChParams_Array")[ueIndex - 1]).Value = false;
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_OsCpl_Array")[ueIndex - 1]).Value = true;
                            // Without channel parameters the orthogonal sequence value is coupled
                            // and copied.
                            int tempValuePUCCHOs = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUCCH_Os");
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_Os_Array")[ueIndex - 1]).Value = tempValuePUCCHOs;

                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_DmrsGroupCpl_Array")[ueIndex - 1]).Value = true;
                            int pucchUseDmrsGroup = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PUCCH_DmrsGroup");
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_DmrsGroup_Array")[ueIndex - 1]).Value = pucchUseDmrsGroup;
                        }

                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_Count_Array")[ueIndex - 1]).Value = numPucchPerLink[ueIndex - 1];
                        ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_RbStartCpl_Array")[ueIndex - 1]).Value = false;

                        // Re-reads the same auto-detect flag to choose how the PUCCH format is
                        // set: per slot in the loop below, or fixed from the auto setting.
                        bool tempValueAutoDetectPUCCHParams1 = curCarrierDataDict.SafeGetValue<bool>("DemodLTE_Auto_UL_U1_PUCCH_AutoDetectParams");
                        if (tempValueAutoDetectPUCCHParams1)
                        {
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_PucchFormatCpl_Array")[ueIndex - 1]).Value = false;
                        }
                        else
                        {
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_PucchFormatCpl_Array")[ueIndex - 1]).Value = true;
                            // Fixed format, copied from the auto setting when formats are not
                            // auto-detected.
                            LteAFormatType tempValuePucchFormat = curCarrierDataDict.SafeGetValue<LteAFormatType>("DemodLTE_Auto_UL_U1_PUCCH_PucchFormat");
                            ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUCCH_PucchFormat_Array")[ueIndex - 1]).Value = tempValuePucchFormat;
                        }
                        // Same boost rule as PUSCH: couplings cleared when boost is auto-detected,
                        // otherwise set together with the fixed auto boost and DMRS power.
                        if (autoDetectBoost)
                        {
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_BoostCpl_Array")[ueIndex - 1]).Value = false;
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_DmrsPowerCpl_Array")[ueIndex - 1]).Value = false;
                        }
                        else
                        {
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_BoostCpl_Array")[ueIndex - 1]).Value = true;
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_DmrsPowerCpl_Array")[ueIndex - 1]).Value = true;
                            double tempValuePucchBoost = curCarrierDataDict.SafeGetValue<double>("DemodLTE_Auto_UL_U1_PUCCH_Boost");
                            double tempValuePucchDmrsPower = curCarrierDataDict.SafeGetValue<double>("DemodLTE_Auto_UL_U1_PUCCH_DmrsPower");
                            ((IParameter<double>)curCarrierDataDict.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_UL_U_PUCCH_Boost_Array")[ueIndex - 1]).Value = tempValuePucchBoost;
                            ((IParameter<double>)curCarrierDataDict.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_UL_U_PUCCH_DmrsPower_Array")[ueIndex - 1]).Value = tempValuePucchDmrsPower;
                        }

                        // The lists start from their defaults; entries not written by the loop,
                        // including the format, boost and N1/N3 entries whose flags are off, keep
                        // them.
                        int[] valueLteDemodULSlotPucchRbStart = (int[])((IParameter<ListValue>)demodUlRbStartPucch[ueIndex - 1]).DefaultValue.ToArray();
                        int[] valueLteDemodULSlotPucchSlotStart = (int[])((IParameter<ListValue>)demodUlSlotStartPucch[ueIndex - 1]).DefaultValue.ToArray();
                        System.Array valueLteDemodULSlotPucchPucchFormat = ((IParameter<ListValue>)demodUlPucchFormatPucch[ueIndex - 1]).DefaultValue.ToArray();

                        double[] valueLteDemodULSlotPucchBoost = (double[])((IParameter<ListValue>)demodUlBoostPucch[ueIndex - 1]).DefaultValue.ToArray();
                        double[] valueLteDemodULSlotPucchDmrsPower = (double[])((IParameter<ListValue>)demodUlDmrsPowerPucch[ueIndex - 1]).DefaultValue.ToArray();
                        int[] valueLteDemodULSlotPucchN1 = (int[])((IParameter<ListValue>)demodUlN1Pucch[ueIndex - 1]).DefaultValue.ToArray();
                        int[] valueLteDemodULSlotPucchN3 = (int[])((IParameter<ListValue>)demodUlN3Pucch[ueIndex - 1]).DefaultValue.ToArray();

                        // One entry per recorded PUCCH allocation, with allocIndex - 1 as the list
                        // index.
                        for (long allocIndex = 1; allocIndex <= numPucchPerLink[ueIndex - 1]; allocIndex++)
                        {
                            tempPucchPerUserIndex += 1;
                            // tempPucchPerUserIndex counts across the loop, so at most
                            // maxNumUserDetected entries are written.
                            if (tempPucchPerUserIndex > maxNumUserDetected) break;

                            // First RB and slot of the PUCCH run found in the grid.
                            valueLteDemodULSlotPucchRbStart[allocIndex - 1] = pucchCol0[ueIndex - 1, allocIndex - 1];
                            valueLteDemodULSlotPucchSlotStart[allocIndex - 1] = pucchRow[ueIndex - 1, allocIndex - 1];

                            // The flag is read again for each allocation; when it is set, the
                            // format is taken from the per-slot vector.
                            bool tempValueAutoDetectPUCCHParams = curCarrierDataDict.SafeGetValue<bool>("DemodLTE_Auto_UL_U1_PUCCH_AutoDetectParams");
                            if (tempValueAutoDetectPUCCHParams)
                            {
                                int tempValueRow = pucchRow[ueIndex - 1, allocIndex - 1];
                                // The per-slot format vector is indexed by the allocation's slot
                                // and truncated to int.
                                int tempPucchFormat = (int)vectorLtePucchFormatPerSlot[tempValueRow];
                                // The format is stored at the allocation index, like the other
                                // lists.
                                valueLteDemodULSlotPucchPucchFormat.SetValue((LteAFormatType)tempPucchFormat, allocIndex - 1);

                                // N1 and N3 are only taken per slot when channel parameters are
                                // also enabled.
                                tempValuePucchFormatUseChannel = curCarrierDataDict.SafeGetValue<bool>("DemodLTE_Auto_UL_U1_PUCCH_UseChParams");
                                if (tempValuePucchFormatUseChannel)
                                {
                                    // The per-slot N1 and N3 values are written at the
                                    // allocation's index in their lists.
                                    int tempPucchFormatN1_ANCS = (int)vectorLtePucchN1PerSlot[tempValueRow];
                                    valueLteDemodULSlotPucchN1[allocIndex - 1] = tempPucchFormatN1_ANCS;
                                    int tempPucchFormatN3_PRI = (int)vectorLtePucchN3PerSlot[tempValueRow];
                                    valueLteDemodULSlotPucchN3[allocIndex - 1] = tempPucchFormatN3_PRI;
                                }
                            }

                            //Power Boosting
                            if (autoDetectBoost)
                            {
                                // The per-slot PUCCH scalers at the allocation's slot, converted
                                // with MathUtil.MagnitudeToDB.
                                int tempValueRow3 = pucchRow[ueIndex - 1, allocIndex - 1];
                                valueLteDemodULSlotPucchBoost[allocIndex - 1] = MathUtil.MagnitudeToDB(vectorLtePucchScalerPerSlot[tempValueRow3]);
                                valueLteDemodULSlotPucchDmrsPower[allocIndex - 1] = MathUtil.MagnitudeToDB(vectorLtePucchDmrsScalerPerSlot[tempValueRow3]);
                            }

                        }

                        ((IParameter<ListValue>)demodUlRbStartPucch[ueIndex - 1]).Value = new ListValue((System.Array)valueLteDemodULSlotPucchRbStart);
                        ((IParameter<ListValue>)demodUlSlotStartPucch[ueIndex - 1]).Value = new ListValue((System.Array)valueLteDemodULSlotPucchSlotStart);
                        ((IParameter<ListValue>)demodUlPucchFormatPucch[ueIndex - 1]).Value = new ListValue(valueLteDemodULSlotPucchPucchFormat);
                        ((IParameter<ListValue>)demodUlBoostPucch[ueIndex - 1]).Value = new ListValue((System.Array)valueLteDemodULSlotPucchBoost);
                        ((IParameter<ListValue>)demodUlDmrsPowerPucch[ueIndex - 1]).Value = new ListValue((System.Array)valueLteDemodULSlotPucchDmrsPower);
                        ((IParameter<ListValue>)demodUlN1Pucch[ueIndex - 1]).Value = new ListValue((System.Array)valueLteDemodULSlotPucchN1);
                        ((IParameter<ListValue>)demodUlN3Pucch[ueIndex - 1]).Value = new ListValue((System.Array)valueLteDemodULSlotPucchN3);
                    }
                }
                else
                {
                    ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_Active_Array")[0]).Value = false;
                    ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_Count_Array")[0]).Value = 0;

                }

                //Now check SRS
                if (srsActive)
                {
                    // Single uplink user for SRS, so only entry 0 is written.
                    for (int ueIndex = 1; ueIndex <= 1; ueIndex++)
                    {
                        ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_SRS_Active_Array")[ueIndex - 1]).Value = true;
                        // The include value comes from the SrsAutoInclude setting rather than from
                        // a per-user auto key.
                        LteInclude srsInclude = curCarrierDataDict.SafeGetValue<LteInclude>("SrsAutoInclude");
                        ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_SRS_Include_Array")[ueIndex - 1]).Value = srsInclude;


                        // Sync and configuration values are copied one to one from the user 1 SRS
                        // auto settings.
                        bool tempValueAutoSync = curCarrierDataDict.SafeGetValue<bool>("DemodLTE_Auto_UL_U1_SRS_AutoSync");
                        ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_SRS_AutoSync_Array")[ueIndex - 1]).Value = tempValueAutoSync;
                        int tempValueSyncSlot = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_SRS_SyncSlot");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_SyncSlot_Array")[ueIndex - 1]).Value = tempValueSyncSlot;

                        int tempValueCyclicShift = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_SRS_CyclicShift");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_CyclicShift_Array")[ueIndex - 1]).Value = tempValueCyclicShift;
                        int tempValueBWConfig = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_SRS_BWConfig");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_BWConfig_Array")[ueIndex - 1]).Value = tempValueBWConfig;
                        int tempValueSrsBW = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_SRS_BW");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_BW_Array")[ueIndex - 1]).Value = tempValueSrsBW;
                        int tempValueSrsSubcarOffset = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_SRS_SubcarOffset");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_SubcarOffset_Array")[ueIndex - 1]).Value = tempValueSrsSubcarOffset;
                        int tempValueSrsHoppingBW = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_SRS_HoppingBW");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_HoppingBW_Array")[ueIndex - 1]).Value = tempValueSrsHoppingBW;
                        int tempValueSrsFreqDomainPos = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_SRS_FreqDomainPos");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_FreqDomainPos_Array")[ueIndex - 1]).Value = tempValueSrsFreqDomainPos;
                        int tempValueSrsSubframeConfig = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_SRS_SubframeConfig");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_SubframeConfig_Array")[ueIndex - 1]).Value = tempValueSrsSubframeConfig;

                        // Assigned on every path below before it is written to the SRS boost
                        // array.
                        double tempPowerBoost;

                        // Power Boosting (use the first detected value)
                        if (autoDetectBoost)
                        {
                            // Finds the first of the first 20 per-slot SRS scalers that is not the
                            // -999 marker; the vector must hold at least 20 entries, even in
                            // two-frame analysis.
                            int i = 0;
                            for (i = 0; i < 20; i++)
                            {
                                if (!MathUtil.IsDoubleEqual(vectorLteSrsScalerPerSlot[i], -999))
                                {
                                    break;
                                }
                            }

                            // i equals 20 only when all 20 entries are -999, in which case the
                            // fixed auto boost is used instead.
                            if (i < 20)
                            {
                                // The first real scaler, converted with MathUtil.MagnitudeToDB,
                                // becomes the single SRS boost.
                                tempPowerBoost = MathUtil.MagnitudeToDB(vectorLteSrsScalerPerSlot[i]);
                            }
                            else
                            {
                                tempPowerBoost = curCarrierDataDict.SafeGetValue<double>("DemodLTE_Auto_UL_U1_SRS_Boost");
                            }
                        }
                        else
                        {
                            // Without boost auto-detect the fixed auto SRS boost is always used.
                            tempPowerBoost = curCarrierDataDict.SafeGetValue<double>("DemodLTE_Auto_UL_U1_SRS_Boost");
                        }

                        ((IParameter<double>)curCarrierDataDict.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_UL_U_SRS_Boost_Array")[ueIndex - 1]).Value = tempPowerBoost;

                        int tempValueSrsConfigIndex = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_SRS_ConfigIdx");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_ConfigIdx_Array")[ueIndex - 1]).Value = tempValueSrsConfigIndex;

                        // These three SRS values are copied only when lteDuplexMode is 2;
                        // otherwise they keep their current manual values.
                        if (isFddDuplexMode)
                        {
                            int tempValueSrsNraS1 = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_SRS_NraS1");
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_NraS1_Array")[ueIndex - 1]).Value = tempValueSrsNraS1;
                            int tempValueSrsNraS6 = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_SRS_NraS6");
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_NraS6_Array")[ueIndex - 1]).Value = tempValueSrsNraS6;
                            bool tempValueSrsMaxUpPTS = curCarrierDataDict.SafeGetValue<bool>("DemodLTE_Auto_UL_U1_SRS_MaxUpPTS");
                            ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_SRS_MaxUpPTS_Array")[ueIndex - 1]).Value = tempValueSrsMaxUpPTS;
                        }
                    }
                }
                else
                {
                    ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_SRS_Active_Array")[0]).Value = false;
                }

                // With PRACH inactive, only the active flag of entry 0 is cleared.
                if (prachActive)
                {
                    for (int ueIndex = 1; ueIndex <= 1; ueIndex++)
                    {
                        ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PRACH_Active_Array")[ueIndex - 1]).Value = true;
                        // The include value comes from the PrachAutoInclude setting; the values
                        // that follow are copied one to one from the U1 PRACH auto settings.
                        LteInclude prachInclude = curCarrierDataDict.SafeGetValue<LteInclude>("PrachAutoInclude");
                        ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PRACH_Include_Array")[ueIndex - 1]).Value = prachInclude;

                        int tempValueFirstRb = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PRACH_FirstRB");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PRACH_FirstRB_Array")[ueIndex - 1]).Value = tempValueFirstRb;


                        int tempValueConfigIdx = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PRACH_ConfigIdx");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PRACH_ConfigIdx_Array")[ueIndex - 1]).Value = tempValueConfigIdx;

                        int tempValueRootSeqIndex = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PRACH_RootSeqIdx");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PRACH_RootSeqIdx_Array")[ueIndex - 1]).Value = tempValueRootSeqIndex;

                        LtePrachCyclicShiftSet tempValuePrachCSSet = curCarrierDataDict.SafeGetValue<LtePrachCyclicShiftSet>("DemodLTE_Auto_UL_U1_PRACH_CSSet");
                        ((IDataObject)curCarrierDataDict.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PRACH_CSSet_Array")[ueIndex - 1]).Value = tempValuePrachCSSet;


                        int tempValuePrachCSConfigIdx = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PRACH_CSConfig");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PRACH_CSConfig_Array")[ueIndex - 1]).Value = tempValuePrachCSConfigIdx;


                        int tempValuePrachPreambleID = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PRACH_PreambleID");
                        ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PRACH_PreambleID_Array")[ueIndex - 1]).Value = tempValuePrachPreambleID;

                        double tempValuePrachBoost = curCarrierDataDict.SafeGetValue<double>("DemodLTE_Auto_UL_U1_PRACH_Boost");
                        ((IParameter<double>)curCarrierDataDict.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_UL_U_PRACH_Boost_Array")[ueIndex - 1]).Value = tempValuePrachBoost;

                        // The sync resource is copied only when lteDuplexMode is 2.
                        if (isFddDuplexMode)
                        {
                            int tempValuePrachSyncResource = curCarrierDataDict.SafeGetValue<int>("DemodLTE_Auto_UL_U1_PRACH_SyncResource");
                            ((IParameter<int>)curCarrierDataDict.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PRACH_SyncResource_Array")[ueIndex - 1]).Value = tempValuePrachSyncResource;
                        }
                    }
                }
                else
                {
                    ((IParameter<bool>)curCarrierDataDict.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PRACH_Active_Array")[0]).Value = false;
                }
            }
            // True means the sync gate was passed and the copy ran, even when no allocation was
            // detected and the counts written were zero.
            return true;
        }

        /// <summary>
        /// Check bebop output for the desired goodies.
        /// </summary>
        /// <param name="bebopOutput">Output from bebop</param>
        /// <param name="bebopKey">Key of the vector in the bebop output</param>
        /// <param name="vector">Receives the vector if the key is present</param>
        private static void CheckAndCopy(IDictionary bebopOutput, string bebopKey, ref ArraySegmentEx<float> vector)
        {
            // When the key is absent the caller's vector is left as it was, which is why the
            // callers start every vector as null.
            if (bebopOutput.Contains(bebopKey))
            {
                // The stored value must be an ArraySegmentEx<float> or null, or this cast throws.
                vector = (ArraySegmentEx<float>)bebopOutput[bebopKey];
            }
        }
    }
}
