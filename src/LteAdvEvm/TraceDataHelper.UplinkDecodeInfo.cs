/*
 * Turns one component carrier's decoded uplink results from the analysis output dictionary into
 * rows of text in the trace state's summary table. The measurement offset and interval from the
 * carrier's parameter set, together with the analysis start slot, fix how many frames the rows
 * cover and at which subframe the first frame begins. Each per-entry vector is copied out of the
 * output dictionary by key. Frames, subframes and decoded entries are then walked in that order.
 * Every row goes under a running one-based index with its value, attribute, width and label-width
 * keys, and adds one entry to the comma-separated name and unit lists. Those lists and the full
 * index array are stored once every row is written.
 */
using AgtVsaDataLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Agilent.Common.MemoryManager;
using BriroDor.Measurements.Lte;
using BriroDor.Measurements.VSA;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.LteAdvEvm
{
    public partial class TraceDataHelper
    {
        /// <summary>
        /// Builds the summary rows for the carrier at ccIndex. That index selects both the
        /// parameter-set name and the entry in _ccConfigInfos, so the two must line up. bebopOutput
        /// supplies the decoded vectors and counts, and bebopParam supplies the user frame numbers,
        /// the selected user and the include flags. The method returns before writing anything if
        /// the output lacks the maximum-per-subframe key.
        /// </summary>
        public void UpdateUplinkDecodeInfo(ITraceView trace,
            IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            // Hard-set to true, so the larger limits are chosen below: RI 15, PUSCH HARQ 20, PUSCH
            // CQI 256 and PUCCH HARQ 21 bits.
            bool isDebugOn = true;

            // The carrier's parameter set is looked up by the name stored at ccIndex and supplies
            // the measurement offset and interval read below.
            IDataDictionary paramSet =
                dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);

            IDataVector traceVector = trace.DataVector;
            IState traceState = trace.DataState;
            // Supplies the decode-on flags, the TDD bundling flag and the starting name and unit
            // strings that the loop extends.
            ComponentCarrierConfgInfo configInfo = _ccConfigInfos[ccIndex];

            // Both counts keep the value zero unless PUCCH or PUSCH decoding is on, and they are
            // the upper bounds that startIndex is checked against.
            int nDecodedFrames = 0;
            int nPucchSf = 0;


            int maxMumberOfDecodedPucchPerSF = 0;
            int nPuschSf = 0;
            int maxMumberOfDecodedPuschPerSF = 0;

            // Bit-count limits for PUSCH fields. Each one sets how many hex digits a rendered
            // field is padded to, at four bits per digit.
            int maxPuschRi = isDebugOn ? 15 : 2;
            int maxPuschHarq = isDebugOn ? 20 : 11;
            int maxPuschCqi = isDebugOn ? 256 : 144;
            // Decoded CQI bits are packed 23 per float element, which stays within the 24-bit
            // significand of a float, so each element converts back to an exact integer.
            const int decodedElements = 23;
            // Ceiling division gives the number of float elements per PUSCH CQI entry: (256 + 22)
            // / 23 = 12, which matches the 12-slot buffer used when rendering.
            int procCqiVecSize = (maxPuschCqi + decodedElements - 1) / decodedElements;

            int maxPucchSr = 1;
            int maxPucchHarq = isDebugOn ? 21 : 2;
            int maxPucchCqi = 11;
            // This is computed from the value 11 before the merge below, so (11 + 22) / 23 = 1
            // element per PUCCH CQI entry, even though maxPucchCqi later becomes 256.
            int procPucchCqiVecSize = (maxPucchCqi + decodedElements - 1) / decodedElements;

            bool useMaxList = true;
            // With the merge, both HARQ limits become max(20, 21) = 21 and both CQI limits become
            // max(256, 11) = 256. The HARQ fields are then padded to (21 + 3) / 4 = 6 digits and
            // the CQI fields to 64 digits, so PUCCH and PUSCH rows line up.
            if (useMaxList)
            {
                maxPuschHarq = Math.Max(maxPuschHarq, maxPucchHarq);
                maxPucchHarq = maxPuschHarq;
                maxPuschCqi = Math.Max(maxPuschCqi, maxPucchCqi);
                maxPucchCqi = maxPuschCqi;
            }

            // The analysis start slot defaults to 0 when the key yields null, and it shifts both
            // the frame count and the first subframe shown.
            object objTmp = bebopOutput["lteAnalysisStartSlotIdx"];
            int lteAnalysisStartSlotIdx = 0;
            if (objTmp != null)
            {
                lteAnalysisStartSlotIdx = (int)objTmp;
            }

            // The cyclic-prefix choice sets the symbols per slot below: 7 when normal, 6
            // otherwise.
            bool isNormalCp = DecideIfCpLengthNormal(bebopOutput, paramSet);

            // Two slots per subframe, so slot 5 gives subframe 2.
            int startSubFrame = lteAnalysisStartSlotIdx / 2;

            // The offset and the interval are each given as whole slots plus extra symbols. The
            // lines below convert them to symbol counts.
            int measOffsetSlot = paramSet.SafeGetValue<int>("DemodLTEMeasOffsetSlot");
            int measOffsetSym = paramSet.SafeGetValue<int>("DemodLTEMeasOffsetSym");
            int measIntSlot = paramSet.SafeGetValue<int>("DemodLTEMeasIntSlot");
            int measIntSym = paramSet.SafeGetValue<int>("DemodLTEMeasIntSym");

            // slotToSymMultix2 is one subframe in symbols, 14 with normal CP. slotToSymMultix10
            // holds 20 slots' worth, 140 symbols, which is one frame of 10 subframes.
            int slotToSymMulti = isNormalCp ? 7 : 6;
            int slotToSymMultix2 = slotToSymMulti*2;
            int slotToSymMultix10 = slotToSymMulti*20;

            // Despite the name, this is the interval length in symbols. For example, 20 slots and
            // 0 symbols with normal CP gives 140.
            int numMeasSlot = measIntSlot*slotToSymMulti + measIntSym;

            // Counts the slots the interval touches when it begins at the symbol offset. With
            // offset symbol 0 and 140 symbols this is 1 + 139 / 7 = 20.
            int subFrameCountInMeasFromOffsetSym =
                1 + ((measOffsetSym + numMeasSlot - 1)/slotToSymMulti);

            // Symbol position of the measurement start inside its subframe. Offset slot 1 and
            // symbol 3 give (7 + 3) % 14 = 10.
            int subFrameOffsetSlotInMeasFromOffsetSym = ((measOffsetSlot * slotToSymMulti)+ measOffsetSym) % (slotToSymMulti * 2);

            // Subframes touched by the interval from that position. Continuing the example, 1 +
            // (10 + 139) / 14 = 11.
            int subFrameCountInMeas =
                1 + ((subFrameOffsetSlotInMeasFromOffsetSym+numMeasSlot - 1) / (slotToSymMulti * 2));

            // Symbol position of the measurement start inside its frame, counted from the analysis
            // start slot and taken modulo 140 symbols with normal CP.
            int startOfSubframeOffsetSlotInMeasFromAnalysis = (((lteAnalysisStartSlotIdx + measOffsetSlot) * slotToSymMulti) + measOffsetSym) % (slotToSymMultix10);

            // Frames touched, which is the outer loop count. With start slot 0 and offset 0 this
            // is 1 + 139 / 140 = 1. An offset of 10 slots gives position 70 and 1 + 209 / 140 = 2
            // frames.
            int subFrameCountFromAnalysis =
                1 + ((startOfSubframeOffsetSlotInMeasFromAnalysis + numMeasSlot - 1) / (slotToSymMulti * 20));

            // Without this key no summary rows or index lists are written for this call.
            if (!bebopOutput.Contains("lteMaxDecodedPucchPerSF"))
                return;

            // SpecAn uses -999 for missing value
            maxMumberOfDecodedPucchPerSF = (int)bebopOutput["lteMaxDecodedPucchPerSF"]; // max magnitude of pucch decoded -- 5*3 = 15
            maxMumberOfDecodedPuschPerSF = (int)bebopOutput["lteMaxDecodedPuschPerSF"]; // max magnitude of pusch decoded -- 1*20 = 20.

            // Row budget: per frame, one header row plus the per-subframe maxima. For 2 frames
            // with 15 and 20 this is 2 + 30 + 40 = 72.
            int curZeroRow = subFrameCountFromAnalysis;
            curZeroRow += maxMumberOfDecodedPucchPerSF* subFrameCountFromAnalysis;
            curZeroRow += maxMumberOfDecodedPuschPerSF* subFrameCountFromAnalysis;

            if (configInfo.IsPucchDecoded || configInfo.IsPuschDecoded)
            {
                // nPucchSf and nPuschSf bound the absolute entry index, so entries past the
                // decoded count are never read.
                nDecodedFrames = (int)bebopOutput["lteNumDecodedFrames"];
                nPucchSf = (int)bebopOutput["lteMaxDecodedPucch"];
                nPuschSf = (int)bebopOutput["lteMaxDecodedPusch"];
            }

            // The frame-number vector is indexed by selectedUser - 1, so the selected user is
            // one-based. It is read only when a decoded header row is built.
            float[] frameIndexArr = (float[])bebopParam["lteULUserSystemFrameNumberV"];
            int selectedUser = (int)bebopParam["lteUlSelectedUser"];

            // +2 because Summary value includes 2 extra PDSCH related infomations      
            int extraSummaryValueInfoRowsCount = 2;
            // With the example above, 72 + 2 gives 74 value pairs.
            int nValuePairs = curZeroRow + extraSummaryValueInfoRowsCount;

            // idxValue is pre-incremented at each write, so rows are numbered from 1. The two
            // On/Off rows get only a SummaryValue, with no attribute or width keys.
            int idxValue = 0;
            string strTmp = configInfo.IsPucchDecoded ? "On" : "Off";
            traceState[traceState.get_SubKey("SummaryValue", "Idx", ++idxValue)] = strTmp;
            strTmp = configInfo.IsPuschDecoded ? "On" : "Off";
            traceState[traceState.get_SubKey("SummaryValue", "Idx", ++idxValue)] = strTmp;

            // These start from the carrier's fixed entries and gain one comma-prefixed name and
            // one empty unit per row added in the loop, keeping both lists in step with idxValue.
            string uplinkDecodeInfoStaticNames = configInfo.UplinkDecodeInfoStaticNames;
            string uplinkDecodeInfoStaticUnits = configInfo.UplinkDecodeInfoStaticUnits;

            ArraySegmentEx<float> pucchRnti = null;
            ArraySegmentEx<float> pucchChannelType = null;
            ArraySegmentEx<float> nPrbPucch = null;
            ArraySegmentEx<float> pucchPowerdBm = null;
            ArraySegmentEx<float> nPucchResourceIndex = null;
            ArraySegmentEx<float> pucchCrc = null;
            ArraySegmentEx<float> pucchHarqAckInfo = null;
            ArraySegmentEx<float> pucchHarqAckInfoSize = null;
            ArraySegmentEx<float> pucchSrInfo = null;
            ArraySegmentEx<float> pucchSrInfoSize = null;
            ArraySegmentEx<float> pucchCqiPmiInfo = null;
            ArraySegmentEx<float> pucchCqiPmiInfoSize = null;
            ArraySegmentEx<float> puschRnti = null;
            ArraySegmentEx<float> puschChannelType = null;
            ArraySegmentEx<float> nPrbPusch = null;
            ArraySegmentEx<float> puschPowerdBm = null;
            ArraySegmentEx<float> puschUlCyclicShift = null;
            ArraySegmentEx<float> puschTb1ModCoding = null;
            ArraySegmentEx<float> puschTb1RedundVer = null;
            ArraySegmentEx<float> puschTb1Tbs = null;
            ArraySegmentEx<float> puschTb1Crc = null;
            ArraySegmentEx<float> puschHarqAckInfo = null;
            ArraySegmentEx<float> puschHarqAckInfoSize = null;
            ArraySegmentEx<float> puschHarqAckOffsetIndex = null;
            ArraySegmentEx<float> puschRiInfo = null;
            ArraySegmentEx<float> puschRiInfoSize = null;
            ArraySegmentEx<float> puschRiInfoOffsetIndex = null;
            ArraySegmentEx<float> puschCqiPmiInfo = null;
            ArraySegmentEx<float> puschCqiPmiInfoSize = null;
            ArraySegmentEx<float> puschCqiPmiOffsetIndex = null;
            ArraySegmentEx<float> puschTddHarqAckBundScrambleSeq = null;
            // Each vector is filled by key through a ref argument. The loops below index the PUCCH
            // and PUSCH segments by absolute entry number without null checks, so every segment a
            // running block reads must have been assigned.
            CheckAndCopy(bebopOutput, "lteDetPucchRntiV", ref pucchRnti);
            CheckAndCopy(bebopOutput, "lteDetPucchChanTypeV", ref pucchChannelType);
            CheckAndCopy(bebopOutput, "lteDetPucchNumPrbV", ref nPrbPucch);
            CheckAndCopy(bebopOutput, "lteDetPucchPwrV", ref pucchPowerdBm);
            CheckAndCopy(bebopOutput, "lteDetPucchNPucchResourceIndexV", ref nPucchResourceIndex);
            CheckAndCopy(bebopOutput, "lteDetPucchCrcV", ref pucchCrc);
            CheckAndCopy(bebopOutput, "lteDetPucchHarqAckInfoV", ref pucchHarqAckInfo);
            CheckAndCopy(bebopOutput, "lteDetPucchHarqAckInfoSizeV", ref pucchHarqAckInfoSize);
            CheckAndCopy(bebopOutput, "lteDetPucchSrInfoV", ref pucchSrInfo);
            CheckAndCopy(bebopOutput, "lteDetPucchSrInfoSizeV", ref pucchSrInfoSize);
            CheckAndCopy(bebopOutput, "lteDetPucchCqiPmiInfoV", ref pucchCqiPmiInfo);
            CheckAndCopy(bebopOutput, "lteDetPucchCqiPmiInfoSizeV", ref pucchCqiPmiInfoSize);
            CheckAndCopy(bebopOutput, "lteDetPuschRntiV", ref puschRnti);
            CheckAndCopy(bebopOutput, "lteDetPuschChanTypeV", ref puschChannelType);
            CheckAndCopy(bebopOutput, "lteDetPuschNumPrbV", ref nPrbPusch);
            CheckAndCopy(bebopOutput, "lteDetPuschPwrV", ref puschPowerdBm);
            CheckAndCopy(bebopOutput, "lteDetPuschUlCyclicShiftV", ref puschUlCyclicShift);
            CheckAndCopy(bebopOutput, "lteDetPuschTb1ModCodingV", ref puschTb1ModCoding);
            CheckAndCopy(bebopOutput, "lteDetPuschTb1RedundVerV", ref puschTb1RedundVer);
            CheckAndCopy(bebopOutput, "lteDetPuschTb1TbsV", ref puschTb1Tbs);
            CheckAndCopy(bebopOutput, "lteDetPuschTb1CrcV", ref puschTb1Crc);
            CheckAndCopy(bebopOutput, "lteDetPuschHarqAckInfoV", ref puschHarqAckInfo);
            CheckAndCopy(bebopOutput, "lteDetPuschHarqAckInfoSizeV", ref puschHarqAckInfoSize);
            CheckAndCopy(bebopOutput, "lteDetPuschHarqAckOffsetIndexV", ref puschHarqAckOffsetIndex);
            CheckAndCopy(bebopOutput, "lteDetPuschRiInfoV", ref puschRiInfo);
            CheckAndCopy(bebopOutput, "lteDetPuschRiInfoSizeV", ref puschRiInfoSize);
            CheckAndCopy(bebopOutput, "lteDetPuschRiOffsetIndexV", ref puschRiInfoOffsetIndex);
            CheckAndCopy(bebopOutput, "lteDetPuschCqiPmiInfoV", ref puschCqiPmiInfo);
            CheckAndCopy(bebopOutput, "lteDetPuschCqiPmiInfoSizeV", ref puschCqiPmiInfoSize);
            CheckAndCopy(bebopOutput, "lteDetPuschCqiPmiOffsetIndexV", ref puschCqiPmiOffsetIndex);
            CheckAndCopy(bebopOutput, "lteDetPuschTddHarqBundScramSeqV", ref puschTddHarqAckBundScrambleSeq);
            // Subframe inside the frame where the measurement starts. With start slot 3 and offset
            // slot 4 this is 7 % 20 / 2 = 3, so the first frame's rows begin at Sf3.
            int pucchStart = (lteAnalysisStartSlotIdx + measOffsetSlot) % 20 / 2; // starting point in slot difference between meas offset slot and decoded frame
            // Worked out the same way as pucchStart, so both channels use the same zero point for
            // their absolute entry index.
            int puschStart = (lteAnalysisStartSlotIdx + measOffsetSlot) % 20 / 2; // starting point in slot difference between meas offset slot and decoded frame

            // If the value is missing or not a double, the default 1.0 stays below the 60.0
            // threshold used below. Header rows then show dashes and both decode blocks are
            // skipped.
            objTmp = bebopOutput["fofdmSyncCorr"];
            double fofdmSyncCorr = 1.0;
            if (objTmp is double)
            {
                fofdmSyncCorr = (double) objTmp;
            }

            string strRow1 = string.Empty;

            // These flags gate the PUCCH and PUSCH blocks in addition to the decode-on flags and
            // the sync threshold.
            bool includePXCCH = (bool)bebopParam["lteEVMIncludePXCCH"];
            bool includePXSCH = (bool)bebopParam["lteEVMIncludePXSCH"];

            // Subtracted from the PUSCH channel-type value when building that row's attribute
            // column.
            const int ackVerShift = 100;

            // One pass per frame touched by the measurement. Each pass writes a header row, then
            // the decoded entries of each remaining subframe.
            for (int i = 0; i < subFrameCountFromAnalysis; i++)
            {
                strRow1 = string.Empty;

                // Dummy traces
                if ((!configInfo.IsPucchDecoded && !configInfo.IsPuschDecoded) || fofdmSyncCorr < 60.0)  
                {
                    strRow1 += @"FrameNum  0x------ :     ";
                }
                else
                {
                    // The user's system frame number plus the frame offset, printed as three hex
                    // digits. For example, 0x1FF with i = 1 prints 0x200.
                    strRow1 += string.Format(@"FrameNum  0x{0:X3} :     ", (int) frameIndexArr[selectedUser - 1] + i);
                }

                // Each row writes four keys under the same index. The data width is the actual
                // string length, because optional fields such as Nprb make rows vary in length.
                traceState[traceState.get_SubKey("SummaryValue", "Idx", ++idxValue)] = strRow1;
                traceState[traceState.get_SubKey("SummaryValueAttrib", "Idx", idxValue)] =
                    "\u0007\u0010,,0,8,6,2";
                traceState[traceState.get_SubKey("SummaryValueDataWidth", "Idx", idxValue)] =
                    strRow1.Length;
                traceState[traceState.get_SubKey("SummaryValueLblWidth", "Idx", idxValue)] = 1;
                // Frame header names take the form SFN_F0_IE, SFN_F1_IE and so on, one per frame,
                // matching the header row just written.
                uplinkDecodeInfoStaticNames += string.Format(@",SFN_F{0}_IE", i);
                uplinkDecodeInfoStaticUnits += @",";

                // PUCCH decoding result
                int idxSubFrameStart = (i == 0) ? pucchStart : 0;
                // Only the first frame skips subframes before the measurement start. Later frames
                // run from 0 to 9, and both the PUCCH and PUSCH blocks share this subframe loop.
                for (int sfn = idxSubFrameStart; sfn < 10; sfn++)
                {
                    // PUCCH Decode
                    if (includePXCCH && configInfo.IsPucchDecoded && fofdmSyncCorr >= 60.0)  
                    {
                        // sfn is relative unit. following computation using index is aligned into absolute index. 
                        int startIndex = ((i * 10) + sfn - pucchStart) * maxMumberOfDecodedPucchPerSF;


                        // With one CQI element per PUCCH entry, this equals startIndex. It
                        // advances in step with startIndex for each entry.
                        int iStartCqi = startIndex * procPucchCqiVecSize;

                        // A negative index (before the measurement start) or one past the decoded
                        // count skips the PUCCH entries. The PUSCH part for this subframe still
                        // runs.
                        if (startIndex >= 0 && startIndex < nPucchSf)
                        for (int j = 0; j < maxMumberOfDecodedPucchPerSF; j++)
                        {
                            // An RNTI of -999 ends this subframe's entries. Entries already
                            // written stay.
                            if (pucchRnti[startIndex] == -999)
                            {
                                break;
                            }

                            // Bits of the per-entry CRC value are status flags: 1 HARQ valid, 2
                            // HARQ verify fail, 4 CQI valid, 8 CQI verify fail, 16 SR valid, 32 SR
                            // verify fail, 64 RI verify fail. A value of 5 sets HARQ valid and CQI
                            // valid.
                            bool isValidHarqAckInfo = ((int) pucchCrc[startIndex] & 1) > 0;
                            bool isVerifyFailHarqAckInfo = ((int)pucchCrc[startIndex] & 2) > 0;
                            bool isValidCqiInfo = ((int)pucchCrc[startIndex] & 4) > 0;
                            bool isVerifyFailCqiInfo = ((int)pucchCrc[startIndex] & 8) > 0;
                            bool isValidSrInfo = ((int)pucchCrc[startIndex] & 16) > 0;
                            bool isVerifyFailSrInfo = ((int)pucchCrc[startIndex] & 32) > 0;
                            bool isVerifyFailRiInfo = ((int)pucchCrc[startIndex] & 64) > 0;

                            strRow1 = string.Empty;
                            // An eight-space indent sets entry rows below their frame header.
                            strRow1 += @"        ";

                            // The subframe prints as one digit and the RNTI as four hex digits.
                            strRow1 += string.Format(@"Sf{0:D1} : RNTI 0x{1:X4} : ", sfn, (int)pucchRnti[startIndex]);
                            // Nprb is left out entirely when missing, with no placeholder, so the
                            // row length changes.
                            if (nPrbPucch[startIndex] != -999)
                            {
                                strRow1 += string.Format(" Nprb={0:D3}", (int) nPrbPucch[startIndex]);
                            }

                            // The short variants print the same label as their base format, and
                            // any unlisted value prints as format (1).
                            switch ((LteAFormatType)(int) pucchChannelType[startIndex])
                            {
                                case LteAFormatType.Type1:
                                    strRow1 += @", Chan=PUCCH   (1) ";
                                    break;
                                case LteAFormatType.Type1a:
                                    strRow1 += @", Chan=PUCCH   (1a)";
                                    break;
                                case LteAFormatType.Type1b:
                                    strRow1 += @", Chan=PUCCH   (1b)";
                                    break;
                                case LteAFormatType.Type2:
                                    strRow1 += @", Chan=PUCCH   (2) ";
                                    break;
                                case LteAFormatType.Type2a:
                                    strRow1 += @", Chan=PUCCH   (2a)";
                                    break;
                                case LteAFormatType.Type2b:
                                    strRow1 += @", Chan=PUCCH   (2b)";
                                    break;
                                case LteAFormatType.Type1Short:
                                default:
                                    strRow1 += @", Chan=PUCCH   (1) ";
                                    break;
                                case LteAFormatType.Type1aShort:
                                    strRow1 += @", Chan=PUCCH   (1a)";
                                    break;
                                case LteAFormatType.Type1bShort:
                                    strRow1 += @", Chan=PUCCH   (1b)";
                                    break;
                                case LteAFormatType.Type3:
                                case LteAFormatType.Type3Short:
                                    strRow1 += @", Chan=PUCCH   (3)";
                                    break;
                            }

                            // Both branches add three characters, so the columns after the format
                            // label stay aligned.
                            if (isVerifyFailRiInfo)
                            {
                                strRow1 += " ?,"; // UNSETs
                            }
                            else
                            {
                                strRow1 += ",  ";
                            }


                            // The HARQ size is two digits, or two dashes of the same width when
                            // missing.
                            if (pucchHarqAckInfoSize[startIndex] != -999)
                            {
                                strRow1 += string.Format(" HARQ  Size={0:D2}",
                                    (int) pucchHarqAckInfoSize[startIndex]);
                            }
                            else
                            {
                                strRow1 += " HARQ  Size=--";
                            }

                            // HARQ bits are read from bit 0 upward. Each group of four forms one
                            // hex digit, with the first bit read as the digit's top bit. Size 5
                            // and value 22 (binary 10110) give digits 6 and 8. The output is then
                            // padded to 68-- --.
                            if (pucchHarqAckInfo[startIndex] != -999)
                            {
                                strRow1 += @", HARQ  Info=0x";

                                // The field width comes from the merged HARQ limit, (21 + 3) / 4 =
                                // 6 digits, so every HARQ field in the table has the same length.
                                int vecLen = (maxPucchHarq + 3)/4;
                                // The number of digits actually rendered is the ceiling of size /
                                // 4. Any extra bits in the last digit are cut off by the size
                                // check below.
                                int nn = ((int) pucchHarqAckInfoSize[startIndex] + 3)/4;
                                uint s;
                                uint[] v =
                                {
                                    (uint) pucchHarqAckInfo[startIndex]
                                };
                                int u = 0; // bit index in 32bit number
                                int k = 0; // decoded bit index
                                for (int w = 0; w < nn; w++)
                                {
                                    s = 0;
                                    for (int p = 3; p >= 0; p--)
                                    {
                                        if (k >= (int) pucchHarqAckInfoSize[startIndex])
                                        {
                                            break;
                                        }

                                        if ((v[0] & (1 << u)) != 0)
                                        {
                                            s = s + (uint) (1 << p);
                                        }

                                        u++;
                                        k++;
                                    }

                                    // A space goes before digits 4, 8 and so on, grouping the
                                    // digits in fours after the first.
                                    if (w%4 == 0 && w != 0)
                                    {
                                        strRow1 += string.Format(" {0:X1}", s);
                                    }
                                    else
                                    {
                                        strRow1 += string.Format(@"{0:X1}", s);
                                    }
                                }

                                // Dashes, with the same grouping spaces, fill the field to vecLen
                                // digits so columns line up whatever the decoded size.
                                for (int w = nn; w < vecLen; w++)
                                {
                                    if (w % 4 == 0 && w != 0) strRow1 += @" -";
                                    else strRow1 += @"-";
                                }

                                // The valid bit wins over the verify-fail bit. Each suffix is
                                // three characters wide.
                                if (isValidHarqAckInfo)
                                {
                                    strRow1 += " F,";
                                }
                                else if (isVerifyFailHarqAckInfo)
                                {
                                    strRow1 += " ?,"; // UNSETs
                                }
                                else
                                {
                                    strRow1 += ",  ";
                                }
                            }
                            else
                            {
                                // The placeholder has the same width as six digits plus the
                                // grouping space and suffix.
                                strRow1 += @", HARQ  Info=------ --,  ";
                            }

                            // The CQI size is three digits, or three dashes when missing.
                            if (pucchCqiPmiInfoSize[startIndex] != -999)
                            {
                                strRow1 += string.Format(" CQI/PMI  Size={0:D3}",
                                    (int) pucchCqiPmiInfoSize[startIndex]);
                            }
                            else
                            {
                                strRow1 += " CQI/PMI  Size=---";
                            }
                            // The CQI info is checked at its own element index, iStartCqi, not
                            // startIndex, because CQI vectors store several elements per entry.
                            if (pucchCqiPmiInfo[iStartCqi] != -999)
                            {
                                strRow1 += @", CQI/PMI  Info=0x";
                                // The merged limit of 256 bits gives a 64-digit field, matching
                                // the PUSCH CQI width.
                                int vecLen = (maxPucchCqi + 3) / 4;
                                int nn = ((int)pucchCqiPmiInfoSize[startIndex] + 3) / 4;
                                uint s;
                                uint[] v = new uint[7];
                                int j1 = 0;
                                int j2 = 0;
                                int k = 0; // decoded bit index

                                // Copies this entry's packed elements, procPucchCqiVecSize of
                                // them, into the bit buffer.
                                for (int m = 0; m < procPucchCqiVecSize; m++)
                                {
                                    v[m] = (uint) pucchCqiPmiInfo[iStartCqi + m];
                                }

                                for (int w = 0; w < nn; w++)
                                {
                                    s = 0;
                                    for (int p = 3; p >= 0; p--)
                                    {
                                        if (k >= (int) pucchCqiPmiInfoSize[startIndex])
                                        {
                                            break;
                                        }

                                        // Bits are read 23 per element. After bit 22 of one
                                        // element, reading moves to bit 0 of the next, matching
                                        // the packing width.
                                        if ((v[j1] & (1 << j2)) != 0)
                                        {
                                            s = s + (uint) (1 << p);
                                        }

                                        j2++;
                                        if (j2 == decodedElements)
                                        {
                                            // Number of vector should be advanced
                                            j1++;
                                            j2 = 0;
                                        }

                                        k++;
                                    }

                                    if (w % 4 == 0 && w != 0)
                                    {
                                        strRow1 += string.Format(" {0:X1}", s);
                                    }
                                    else
                                    {
                                        strRow1 += string.Format(@"{0:X1}", s);
                                    }
                                }

                                for (int w = nn; w < vecLen; w++)
                                {
                                    if (w % 4 == 0 && w != 0) strRow1 += @" -";
                                    else strRow1 += @"-";
                                }

                                // The suffix comes from the CQI valid and verify-fail bits, and
                                // valid takes precedence.
                                if (isValidCqiInfo)
                                {
                                    strRow1 += " F,";
                                }
                                else if (isVerifyFailCqiInfo)
                                {
                                    strRow1 += " ?,"; // UNSETs
                                }
                                else
                                {
                                    strRow1 += ",  ";
                                }
                            }
                            else
                            {
                                // The short placeholder applies only when maxPucchCqi is still 11.
                                // After the merge above it is 256, so the 64-digit placeholder is
                                // used.
                                if (maxPucchCqi == 11)
                                {
                                    strRow1 += @", CQI/PMI  Info=------,  ";
                                }
                                else
                                {
                                    strRow1 +=
                                        @", CQI/PMI  Info=------ ---- ---- ---- ---- ---- ---- ----,  ";
                                }
                            }

                            // The SR size is two digits, or two dashes when missing.
                            if (pucchSrInfoSize[startIndex] != -999)
                            {
                                strRow1 += string.Format(" SR Size={0:D2}",
                                    (int) pucchSrInfoSize[startIndex]);
                            }
                            else
                            {
                                strRow1 += " SR Size=--";
                            }
                            // The SR field is one digit wide, because (1 + 3) / 4 = 1. A one-bit
                            // SR of value 1 puts its bit in the top position and prints 0x8.
                            if (pucchSrInfo[startIndex] != -999)
                            {
                                strRow1 += @", SR Info=0x";

                                int vecLen = (maxPucchSr + 3)/4;
                                int nn = ((int)pucchSrInfoSize[startIndex] + 3) / 4;
                                uint s;
                                uint[] v =
                                {
                                    (uint) pucchSrInfo[startIndex]
                                };
                                int u = 0; // bit index in 32bit number
                                int k = 0; // decoded bit index
                                for (int w = 0; w < nn; w++)
                                {
                                    s = 0;
                                    for (int p = 3; p >= 0; p--)
                                    {
                                        if (k >= (int)pucchSrInfoSize[startIndex])
                                        {
                                            break;
                                        }

                                        if ((v[0] & (1 << u)) != 0)
                                        {
                                            s = s + (uint) (1 << p);
                                        }

                                        u++;
                                        k++;
                                    }

                                    if (w % 4 == 0 && w != 0)
                                    {
                                        strRow1 += string.Format(" {0:X1}", s);
                                    }
                                    else
                                    {
                                        strRow1 += string.Format(@"{0:X1}", s);
                                    }
                                }

                                for (int w = nn; w < vecLen; w++)
                                {
                                    if (w % 4 == 0 && w != 0) strRow1 += @" -";
                                    else strRow1 += @"-";
                                }

                                // The suffix comes from the SR valid and verify-fail bits.
                                if (isValidSrInfo)
                                {
                                    strRow1 += " F,";
                                }
                                else if (isVerifyFailSrInfo)
                                {
                                    strRow1 += " ?,"; // UNSETs
                                }
                                else
                                {
                                    strRow1 += ",  ";
                                }
                            }
                            else
                            {
                                strRow1 += @", SR Info=---,  ";
                            }

                            // The resource index label follows the format group: (1) for format 1
                            // variants and unlisted values, (2) for format 2 variants, (3) for
                            // format 3. Each prints four digits or four dashes.
                            switch ((LteAFormatType) (int) pucchChannelType[startIndex])
                            {
                                case LteAFormatType.Type1:
                                case LteAFormatType.Type1a:
                                case LteAFormatType.Type1b:
                                case LteAFormatType.Type1Short:
                                case LteAFormatType.Type1aShort:
                                case LteAFormatType.Type1bShort:
                                default:
                                    if (nPucchResourceIndex[startIndex] != -999)
                                        strRow1 += string.Format(" nPUCCH(1)={0:D4}", (int) nPucchResourceIndex[startIndex]);
                                    else
                                        strRow1 += " nPUCCH(1)=----";
                                    break;
                                case LteAFormatType.Type2:
                                case LteAFormatType.Type2a:
                                case LteAFormatType.Type2b:
                                    if (nPucchResourceIndex[startIndex] != -999)
                                        strRow1 += string.Format(" nPUCCH(2)={0:D4}", (int)nPucchResourceIndex[startIndex]);
                                    else
                                        strRow1 += " nPUCCH(2)=----";
                                    break;
                                case LteAFormatType.Type3:
                                case LteAFormatType.Type3Short:
                                    if (nPucchResourceIndex[startIndex] != -999)
                                        strRow1 += string.Format(" nPUCCH(3)={0:D4}", (int)nPucchResourceIndex[startIndex]);
                                    else
                                        strRow1 += " nPUCCH(3)=----";
                                    break;
                            }

                            // The entry row gets its own attribute string, apart from the frame
                            // header's, and the same width and label-width keys.
                            traceState[traceState.get_SubKey("SummaryValue", "Idx", ++idxValue)] = strRow1;
                            traceState[traceState.get_SubKey("SummaryValueAttrib", "Idx", idxValue)] = @",,0,8,7,2";
                            traceState[traceState.get_SubKey("SummaryValueDataWidth", "Idx", idxValue)] = strRow1.Length;
                            traceState[traceState.get_SubKey("SummaryValueLblWidth", "Idx", idxValue)] = 1;
                            // The entry name records frame, subframe and slot, for example
                            // PUCCH_F0_SF3IE#0.
                            uplinkDecodeInfoStaticNames += string.Format(@",PUCCH_F{0}_SF{1}IE#{2}", i, sfn, j);
                            uplinkDecodeInfoStaticUnits += @",";
                            // Moves to the next entry slot of this subframe. The CQI index steps
                            // by one entry's element count.
                            startIndex++;
                            iStartCqi += procPucchCqiVecSize;
                        }
                    }

                    // PUSCH Decode
                    if (includePXSCH && configInfo.IsPuschDecoded && fofdmSyncCorr >= 60.0)
                    {
                        // sfn is relative unit. following computation using index is aligned into absolute index. 
                        int startIndex = ((i * 10) + sfn - puschStart) * maxMumberOfDecodedPuschPerSF;

                        // Twelve elements per PUSCH entry, so entry 20's CQI starts at element
                        // 240.
                        int iStartCqi = startIndex * procCqiVecSize;

                        // Unlike the PUCCH block, an out-of-range index moves on to the next
                        // subframe with continue. Nothing after this block in the subframe loop is
                        // skipped by it.
                        if (startIndex < 0 || startIndex >= nPuschSf)
                        {
                            continue;
                        }

                        for (int j = 0; j < maxMumberOfDecodedPuschPerSF; j++)
                        {
                            if (puschRnti[startIndex] == -999)
                            {
                                break;
                            }

                            // These flags read the same bit positions as the PUCCH ones, plus bit
                            // 128, from the Tb1 CRC value. A value of -999 makes every flag true.
                            bool isValidHarqAckInfo = (((int)puschTb1Crc[startIndex] & 1) != 0) || (puschTb1Crc[startIndex] == -999);
                            bool isVerifyFailHarqAckInfo = (((int)puschTb1Crc[startIndex] & 2) != 0) || (puschTb1Crc[startIndex] == -999);
                            bool isValidCqiInfo = (((int)puschTb1Crc[startIndex] & 4) != 0) || (puschTb1Crc[startIndex] == -999);
                            bool isVerifyFailCqiInfo = (((int)puschTb1Crc[startIndex] & 8) != 0) || (puschTb1Crc[startIndex] == -999);
                            bool isValidSrInfo = (((int)puschTb1Crc[startIndex] & 16) != 0) || (puschTb1Crc[startIndex] == -999);
                            bool isVerifyFailSrInfo = (((int)puschTb1Crc[startIndex] & 32) != 0) || (puschTb1Crc[startIndex] == -999);
                            bool isVerifyFailRiInfo = (((int)puschTb1Crc[startIndex] & 64) != 0) || (puschTb1Crc[startIndex] == -999);
                            bool isValidTransportBlock = (((int)puschTb1Crc[startIndex] & 128) != 0) || (puschTb1Crc[startIndex] == -999);

                            strRow1 = string.Empty;
                            strRow1 += @"        ";
                            strRow1 += string.Format(@"Sf{0:D1} : RNTI 0x{1:X4} : ", sfn, (int)puschRnti[startIndex]);

                            if (nPrbPusch[startIndex] != -999)
                            {
                                strRow1 += string.Format(" Nprb={0:D3}", (int) nPrbPusch[startIndex]);
                            }
                            
                            // PUSCH rows have no format suffix. The fixed label keeps the
                            // following fields in step with the PUCCH column layout.
                            strRow1 += @", Chan=PUSCH,         ";
                            
                            if (puschHarqAckInfoSize[startIndex] != -999)
                            {
                                strRow1 += string.Format(" HARQ  Size={0:D2}",
                                    (int) puschHarqAckInfoSize[startIndex]);
                            }
                            else
                            {
                                strRow1 += " HARQ  Size=--";
                            }

                            if (puschHarqAckInfo[startIndex] != -999)
                            {
                                strRow1 += @", HARQ  Info=0x";

                                // The merged HARQ limit gives six digits here too, the same width
                                // as the PUCCH HARQ field.
                                int vecLen = (maxPuschHarq + 3) / 4;
                                int nn = ((int) puschHarqAckInfoSize[startIndex] + 3) / 4;
                                uint s;
                                uint[] v ={ (uint)puschHarqAckInfo[startIndex] };
                                int u = 0; // bit index in 32bit number
                                int k = 0; // decoded bit index
                                for (int w = 0; w < nn; w++)
                                {
                                    s = 0;
                                    for (int p = 3; p >= 0; p--)
                                    {
                                        if (k >= (int) puschHarqAckInfoSize[startIndex])
                                        {
                                            break;
                                        }

                                        if ((v[0] & (1 << u)) != 0)
                                        {
                                            s = s + (uint) (1 << p);
                                        }

                                        u++;
                                        k++;
                                    }

                                    if (w % 4 == 0 && w != 0)
                                    {
                                        strRow1 += string.Format(" {0:X1}", s);
                                    }
                                    else
                                    {
                                        strRow1 += string.Format(@"{0:X1}", s);
                                    }
                                }

                                for (int w = nn; w < vecLen; w++)
                                {
                                    if (w % 4 == 0 && w != 0) strRow1 += @" -";
                                    else strRow1 += @"-";
                                }

                                // The suffix after the HARQ digits is chosen from bits 4 and 8 of
                                // the Tb1 CRC value.
                                if (isValidCqiInfo)
                                {
                                    strRow1 += " F,";
                                }
                                else if (isVerifyFailCqiInfo)
                                {
                                    strRow1 += " ?,"; // UNSETs
                                }
                                else
                                {
                                    strRow1 += ",  ";
                                }
                            }
                            else
                            {
                                strRow1 += @", HARQ  Info=------ --,  ";
                            }

                            if (puschCqiPmiInfoSize[startIndex] != -999)
                            {
                                strRow1 += string.Format(" CQI/PMI  Size={0:D3}",
                                    (int) puschCqiPmiInfoSize[startIndex]);
                            }
                            else
                            {
                                strRow1 += " CQI/PMI  Size=---";
                            }
                            if (puschCqiPmiInfo[iStartCqi] != -999)
                            {
                                strRow1 += @", CQI/PMI  Info=0x";

                                // A 64-digit field. The buffer holds the 12 elements of one PUSCH
                                // CQI entry.
                                int vecLen = (maxPuschCqi + 3) / 4;
                                int nn = ((int) puschCqiPmiInfoSize[startIndex] + 3) / 4;
                                uint s;
                                uint[] v = new uint[12];
                                int jj1 = 0;
                                int jj2 = 0;
                                int k = 0; // decoded bit index

                                for (int m = 0; m < procCqiVecSize; m++)
                                {
                                    v[m] = (uint) puschCqiPmiInfo[iStartCqi + m];
                                }

                                // With size 30, eight digits are rendered. Bits 0 to 22 come from
                                // the first element and bits 23 to 29 from bits 0 to 6 of the
                                // second.
                                for (int w = 0; w < nn; w++)
                                {
                                    s = 0;
                                    for (int p = 3; p >= 0; p--)
                                    {
                                        if (k >= (int) puschCqiPmiInfoSize[startIndex])
                                        {
                                            break;
                                        }

                                        if ((v[jj1] & (1 << jj2)) != 0)
                                        {
                                            s = s + (uint) (1 << p);
                                        }

                                        jj2++;
                                        if (jj2 == decodedElements)
                                        {
                                            // Number of vector should be advanced
                                            jj1++;
                                            jj2 = 0;
                                        }

                                        k++;
                                    }

                                    if (w % 4 == 0 && w != 0)
                                    {
                                        strRow1 += string.Format(" {0:X1}", s);
                                    }
                                    else
                                    {
                                        strRow1 += string.Format(@"{0:X1}", s);
                                    }
                                }

                                for (int w = nn; w < vecLen; w++)
                                {
                                    if (w % 4 == 0 && w != 0) strRow1 += @" -";
                                    else strRow1 += @"-";
                                }

                                // This suffix is chosen from bit 64, then bit 128, of the Tb1 CRC
                                // value. Both branches and the default add three characters.
                                if (isVerifyFailRiInfo)
                                {
                                    strRow1 += " F,";
                                }
                                else if (isValidTransportBlock)
                                {
                                    strRow1 += " ?,"; // UNSETs
                                }
                                else
                                {
                                    strRow1 += ",  ";
                                }
                            }
                            else
                            {
                                // The placeholder has the same width as the 64-digit field with
                                // its grouping spaces and suffix.
                                strRow1 +=
                                    @", CQI/PMI  Info=------ ---- ---- ---- ---- ---- ---- ----,  ";
                            }

                            // The RI size is two digits, or two dashes when missing.
                            if (puschRiInfoSize[startIndex] != -999)
                            {
                                strRow1 += string.Format(" RI Size={0:D2}",
                                    (int) puschRiInfoSize[startIndex]);
                            }
                            else
                            {
                                strRow1 += " RI Size=--";
                            }

                            // The RI field is four digits wide, because (15 + 3) / 4 = 4. Size 2
                            // with value 1 prints 0x8 followed by three dashes.
                            if (puschRiInfo[startIndex] != -999)
                            {
                                strRow1 += @", RI Info=0x";

                                int vecLen = (maxPuschRi + 3)/4;
                                int nn = ((int) puschRiInfoSize[startIndex] + 3)/4;
                                uint s;
                                uint[] v =
                                {
                                    (uint) puschRiInfo[startIndex]
                                };
                                int u = 0; // bit index in 32bit number
                                int k = 0; // decoded bit index
                                for (int w = 0; w < nn; w++)
                                {
                                    s = 0;
                                    for (int p = 3; p >= 0; p--)
                                    {
                                        if (k >= (int) puschRiInfoSize[startIndex])
                                        {
                                            break;
                                        }

                                        if ((v[0] & (1 << u)) != 0)
                                        {
                                            s = s + (uint) (1 << p);
                                        }

                                        u++;
                                        k++;
                                    }

                                    if (w % 4 == 0 && w != 0)
                                    {
                                        strRow1 += string.Format(" {0:X1}", s);
                                    }
                                    else
                                    {
                                        strRow1 += string.Format(@"{0:X1}", s);
                                    }
                                }

                                for (int w = nn; w < vecLen; w++)
                                {
                                    if (w % 4 == 0 && w != 0) strRow1 += @" -";
                                    else strRow1 += @"-";
                                }

                                // The suffix after the RI digits is chosen from bits 16 and 32 of
                                // the Tb1 CRC value.
                                if (isValidSrInfo)
                                {
                                    strRow1 += " F,";
                                }
                                else if (isVerifyFailSrInfo)
                                {
                                    strRow1 += " ?,"; // UNSETs
                                }
                                else
                                {
                                    strRow1 += ",  ";
                                }
                            }
                            else
                            {
                                strRow1 += @", RI Info=---,  ";
                            }

                            // The MCS index, redundancy version and transport block size print as
                            // two, one and six digits. Missing values get dashes of the same
                            // width.
                            if (puschTb1ModCoding[startIndex] != -999)
                            {
                                strRow1 += string.Format(" Imcs(1)={0:D2}",
                                    (int) puschTb1ModCoding[startIndex]);
                            }
                            else
                            {
                                strRow1 += " Imcs(1)=--";
                            }

                            if (puschTb1RedundVer[startIndex] != -999)
                            {
                                strRow1 += string.Format(", RV(1)={0:D1}",
                                    (int) puschTb1RedundVer[startIndex]);
                            }
                            else
                            {
                                strRow1 += ", RV(1)=-";
                            }

                            if (puschTb1Tbs[startIndex] != -999)
                            {
                                strRow1 += string.Format(", TBS(1)={0:D6}",
                                    (int) puschTb1Tbs[startIndex]);
                            }
                            else
                            {
                                strRow1 += ", TBS(1)=------";
                            }

                            // The CRC is shown only when the CRC value is present and the TBS is
                            // nonzero. A missing TBS of -999 still passes the nonzero test. Bit 1
                            // set prints Fail, so a value of 1 gives Fail and 0 gives Pass.
                            if (puschTb1Crc[startIndex] != -999 && (int) puschTb1Tbs[startIndex] != 0)
                            {
                                if (isValidHarqAckInfo)
                                {
                                    strRow1 += ", CRC(1)=Fail";
                                }
                                else
                                {
                                    strRow1 += ", CRC(1)=Pass";
                                }
                            }
                            else
                            {
                                strRow1 += ", CRC(1)=----";
                            }

                            // The bundling scramble field is added only for carriers with TDD HARQ
                            // bundling, so other carriers' rows are shorter.
                            if (configInfo.IsPuxchTddHarqAckBundling)
                            {
                                if (puschTddHarqAckBundScrambleSeq[startIndex] != -999)
                                    strRow1 += string.Format(@", BundlingScramSeq={0:D1}",
                                        (int) puschTddHarqAckBundScrambleSeq[startIndex]);
                                else
                                    strRow1 += @", BundlingScramSeq=-";
                            }

                            traceState[traceState.get_SubKey("SummaryValue", "Idx", ++idxValue)] = strRow1;
                            // The channel-type value is offset by 33 - 100 into the attribute
                            // string. A channel type of 100 gives 33.
                            int pufApplied = 33 + (int) puschChannelType[startIndex] - ackVerShift;
                            traceState[traceState.get_SubKey("SummaryValueAttrib", "Idx", idxValue)] = @",,0,8," + pufApplied + ",2";
                            traceState[traceState.get_SubKey("SummaryValueDataWidth", "Idx", idxValue)] = strRow1.Length;
                            traceState[traceState.get_SubKey("SummaryValueLblWidth", "Idx", idxValue)] = 1;
                            // The entry name follows the same frame, subframe and slot pattern,
                            // for example PUSCH_F0_SF3IE#0.
                            uplinkDecodeInfoStaticNames += string.Format(@",PUSCH_F{0}_SF{1}IE#{2}", i, sfn, j);
                            uplinkDecodeInfoStaticUnits += @",";
                            startIndex++;
                            iStartCqi += procCqiVecSize;
                        }
                    }
                }
            }

            // The final count is the number of rows actually written, including the two On/Off
            // rows, not the nValuePairs budget.
            int newNValuePairs = idxValue;
            short[] idxs = new short[newNValuePairs];
            // The index array runs from 1 to the row count, matching the pre-incremented indices
            // used for every row.
            for (short i = 1; i <= newNValuePairs; i++) idxs[i-1] = i;
            traceState["SummaryValueIdxs"] = idxs;
            // Names and units are written last, once every row has added its comma-prefixed entry.
            traceState["SummaryValueNames"] = uplinkDecodeInfoStaticNames;
            traceState["SummaryValueUnits"] = uplinkDecodeInfoStaticUnits;
        }
    }
}
