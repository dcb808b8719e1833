/*
 * Turns one component carrier's downlink decoder output into lines of readable summary text,
 * stored in a trace's state. UpdateDownlinkDecodeInfo takes include flags from bebopParam, counts
 * and per-frame, per-slot or per-entry vectors from bebopOutput, and measurement offsets from the
 * carrier's parameter set. It then walks radio frames and their ten subframes, formatting PBCH,
 * PCFICH, PHICH and PDCCH results. One running counter numbers every stored line, and the name and
 * unit lists grow in the same order. Once the loop ends, the index array, name list and unit list
 * are written from that counter's final value, and a two-float placeholder goes into the data
 * vector.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Linq;

using BriroDor.Interfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.VSA;
using BriroDor.Measurements.Lte;
using BriroDor.Types;
using Agilent.Vsa.Assets;
using Agilent.Vsa.Util;
using Agilent.Common.MemoryManager;
using BriroDor.Instrument;
using BriroDor.InstInterfaces;
using BriroDor.Infrastructure;
using AgtVsaDataLib;

using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvm
{
    public partial class TraceDataHelper
    {
        /// <summary>
        /// Builds the per-carrier downlink decode summary. For each radio frame it writes one PBCH
        /// line, then an optional PCFICH line, then PHICH lines and PDCCH lines. Each line is
        /// stored in the trace state under a running 1-based section index, together with its
        /// layout attribute, data width and label width. A name and a unit entry are appended for
        /// each line too.
        /// </summary>
        public void UpdateDownlinkDecodeInfo(ITraceView trace, IDataDictionary dataDictionary,
                                                    IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            // ccIndex must be a valid index into _ccConfigInfos and LteAdvParamSet; the code never
            // checks it.
            ComponentCarrierConfgInfo ccInfo = _ccConfigInfos[ccIndex];
            // The parameter set is chosen by the same carrier index as ccInfo. It is the only
            // source of the measurement offset and interval values read further down, so a set
            // from another carrier would shift every index computed below.
            IDataDictionary paramSet
                = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);

            IDataVector vector = trace.DataVector; 

            // Every stored line, its attribute, data width and label width, and the final index,
            // name and unit lists are written through this state object, using SubKey entries
            // under the SummaryValue family of keys.
            IState state = trace.DataState;

            // These counts stay 0 unless some decoder flag on ccInfo is set. numDecodedPhich and
            // numDecodedPdcch become the exclusive upper bounds for the PHICH and PDCCH data
            // indices further down.
            int numDecodedFrames = 0;
            int numDecodedSlots = 0;
            int numDecodedPhich = 0;
            int numDecodedPdcch = 0;

            // Each flag is unboxed straight to bool, so bebopParam must hold all four keys as
            // booleans. The flags only decide whether a section is shown. Whether the matching
            // decoder ran is taken from ccInfo instead, which is why a section can appear with an
            // Off text.
            bool includePBCH = (bool)bebopParam["lteEVMIncludePBCH"];
            bool includePCFICH = (bool)bebopParam["lteEVMIncludePCFICH"];
            bool includePHICH = (bool)bebopParam["lteEVMIncludePHICH"];
            bool includePDCCH = (bool)bebopParam["lteEVMIncludePXCCH"];

            // multiUserFormat is reassigned for every PDCCH entry before it is read, so no value
            // carries over from one entry to the next.
            bool multiUserFormat = false;
            bool isFDD = false;
            // isFDD stays false when the allocation key is missing. It becomes true only when the
            // key holds exactly 0. Its only use is to label the assignment index of format 0 as
            // ULI instead of DAI.
            if (bebopParam.Contains("lteTDDLinkAllocation"))
            {
                isFDD = ((int)bebopParam["lteTDDLinkAllocation"]) == 0;
            }

            // A null start slot leaves startSlotIdx at 0. Any other value must be a boxed int or
            // the cast throws.
            object temp = bebopOutput["lteAnalysisStartSlotIdx"];
            int startSlotIdx = 0;
            if (temp != null)
            {
                startSlotIdx = (int)temp;
            }

            // The cyclic prefix length sets the symbols per slot: 7 for normal and 6 for extended.
            // Every symbol-based count below depends on this choice.
            bool isNormalPrefix = DecideIfCpLengthNormal(bebopOutput, paramSet);
            // There are two slots per subframe, so slot 5 falls in subframe 2 (5 / 2 = 2 with
            // integer division).
            int startSubFrameIdx = startSlotIdx / 2;

            // Each offset and the interval come as whole slots plus extra symbols. They are merged
            // into symbol counts below using the slot length chosen above. For example, offsetSlot
            // 1 and offsetSym 2 with a normal prefix are 1*7+2 = 9 symbols.
            int offsetSlot = paramSet.SafeGetValue<int>("DemodLTEMeasOffsetSlot");
            int offsetSym = paramSet.SafeGetValue<int>("DemodLTEMeasOffsetSym");
            int intSlot = paramSet.SafeGetValue<int>("DemodLTEMeasIntSlot");
            int intSym = paramSet.SafeGetValue<int>("DemodLTEMeasIntSym");
            // numSym is scratch storage, reused to unbox both per-subframe maxima below.
            int numSym = 0;
            int symPerSlot = isNormalPrefix ? 7 : 6;
            // symPerFrame spans two slots, 14 symbols with a normal prefix or 12 with extended.
            // symPerRadioFrame spans 20 slots, 140 or 120 symbols.
            int symPerFrame = symPerSlot * 2;
            int symPerRadioFrame = symPerSlot * 20;

            // This is the analysis length in symbols. For example, 20 slots plus 3 symbols with a
            // normal prefix gives 20*7+3 = 143.
            int inputLenInSym = intSlot * symPerSlot + intSym;

            // This is a ceiling division of (offset + length) by the slot length. For example,
            // offsetSym 0 and length 143 with 7 symbols per slot gives 1 + 142/7 = 21. It later
            // caps how many PCFICH entries are read.
            int numSfPerRadioFrame = 1 + (offsetSym + inputLenInSym - 1) / symPerSlot;
            // The measurement offset is reduced to a position inside a two-slot span. For example,
            // offsetSlot 3 and offsetSym 2 with 7 symbols per slot give (21+2) % 14 = 9.
            int radioFrameOffsetSym = ((offsetSlot * symPerSlot) + offsetSym) % symPerFrame;
            // This is a ceiling division of position plus length by the two-slot span. With
            // position 9 and length 143 it gives 1 + 151/14 = 11. It only scales the per-subframe
            // maxima in the entry estimate below.
            int numRadioFrames = 1 + (radioFrameOffsetSym + inputLenInSym - 1) / symPerFrame;
            // This is the symbol position of the analysis start inside a 20-slot period, taken
            // modulo symPerRadioFrame.
            int subFrameIdx = ((startSlotIdx + offsetSlot) * symPerSlot + offsetSym) % symPerRadioFrame;
            // This is the number of 20-slot periods the analysis spans. It is a ceiling of (start
            // position + length) / symPerRadioFrame. For example, start 0 and length 143 with 140
            // symbols per period gives 1 + 142/140 = 2. This count drives the main per-frame loop.
            int numSubFrames = 1 + (subFrameIdx + inputLenInSym - 1) / symPerRadioFrame;

            // Without the PHICH-per-subframe count there is no decode output, so the method
            // returns before writing anything to the state.
            if (!bebopOutput.Contains("lteMaxDecodedPhichPerSF"))
            {
                return;
            }

            temp = bebopOutput["lteMaxDecodedPhichPerSF"];

            // A double here is treated as "no value", and the per-subframe maximum becomes 0. Only
            // an int count is used.
            if (temp is double)
            {
                numSym = 0;
            }
            else
            {
                // A value that is neither a double nor a boxed int throws at this cast. A null
                // value throws as well.
                numSym = (int)temp;
            }

            // This maximum is the stride of the ACK/NACK vector: each subframe owns this many
            // consecutive entries. With 0, no PHICH values are ever printed, because the group
            // loop below never runs.
            int maxDecodedPhichPerSf = numSym;

            // This key is read without a Contains check. It is assumed to be present whenever the
            // PHICH count above is present.
            temp = bebopOutput["lteMaxDecodedPdcchPerSF"];

            // The same rule as for PHICH applies here: a double means 0, and anything else must be
            // a boxed int.
            if (temp is double)
            {
                numSym = 0;
            }
            else
            {
                numSym = (int)temp;
            }

            // This maximum is the stride of every PDCCH vector and the bound of the inner PDCCH
            // loop. With 0, the loop never runs and no PDCCH lines appear, though the Off line can
            // still appear.
            int maxDecodedPdcchPerSf = numSym;

            // This estimates the number of output entries: two per subframe period plus the PHICH
            // and PDCCH maxima for each radio frame.
            int numDecodedPerRadioFrame = (2 * numSubFrames) + ((maxDecodedPhichPerSf + maxDecodedPdcchPerSf) * numRadioFrames);
            // fdetect is read once and applies to every frame alike. It gates the PBCH frame
            // number and every later section, each using the threshold noted at its own check.
            temp = bebopOutput["fofdmSyncCorr"];
            double fdetect = 1.0;
            // The sync correlation defaults to 1.0 when the value is not a double. That default
            // lies below the 60 threshold, so PBCH shows as invalid and the PCFICH, PHICH and
            // PDCCH sections are hidden.
            if (temp is double)
            {
                fdetect = (double)temp;
            }
           
            // The decoded counts are read only when at least one decoder is on. Otherwise they
            // stay 0, which suppresses all PHICH and PDCCH entries through the bounds checks
            // below.
            if (ccInfo.IsPbchDecoded || ccInfo.IsPcfichDecoded || ccInfo.IsPhichDecoded
                                  || ccInfo.IsPdcchDecoded || ccInfo.IsPdschDecoded)
            {
                // These four keys are unboxed as int with no type check. When any decoder flag is
                // set, bebopOutput must therefore hold them as ints, or the cast throws.
                numDecodedFrames = (int)bebopOutput["lteNumDecodedFrames"];
                numDecodedSlots = (int)bebopOutput["lteNumDecodedSlots"];
                numDecodedPhich = (int)bebopOutput["lteMaxDecodedPhich"];
                numDecodedPdcch = (int)bebopOutput["lteMaxDecodedPdcch"];                
            }

            int dataLength = numDecodedPerRadioFrame + 4;
            // sectionCount is always pre-incremented before a write, so the first line gets index
            // 1. After the loop it equals the number of stored lines, which the index array at the
            // end relies on.
            int sectionCount = 0;

            // Sections 1 to 4 are the On/Off states of the PBCH, PCFICH, PDCCH and PDSCH decoders.
            // The per-frame lines start at section 5. This order must match the static names and
            // units from ccInfo.
            state[state.get_SubKey("SummaryValue", "Idx", ++sectionCount)] = ccInfo.IsPbchDecoded ? "On" : "Off";
            state[state.get_SubKey("SummaryValue", "Idx", ++sectionCount)] = ccInfo.IsPcfichDecoded ? "On" : "Off";           
            state[state.get_SubKey("SummaryValue", "Idx", ++sectionCount)] = ccInfo.IsPdcchDecoded ? "On" : "Off";            
            state[state.get_SubKey("SummaryValue", "Idx", ++sectionCount)] = ccInfo.IsPdschDecoded ? "On" : "Off";

            // Both lists start from the carrier's static text. Every later line appends one
            // comma-prefixed name and one lone comma, so the per-frame entries follow the static
            // ones in section order.
            string auxNames = ccInfo.DownlinkDecodeInfoStaticNames;
            string auxUnits = ccInfo.DownlinkDecodeInfoStaticUnits;

            int arrayLength = (numDecodedPerRadioFrame * 7) + 1 + 4;
            int dataMeasureSourceEnum = numDecodedPerRadioFrame + 5 + 4;
            // This is the subframe within the radio frame where the analysis starts. Slots wrap
            // every 20, and two slots make one subframe. For example, start 3 with offset 4 gives
            // (7 % 20) / 2 = 3.
            int radioFrameOffsetSf = ((startSlotIdx + offsetSlot) % 20) / 2;
            int radioFrameOffsetRb = 0;
            // numDecodedPhichDataSet is the starting offset into the ACK/NACK vector. It stays 0
            // unless the slot offset is odd.
            int numDecodedPhichDataSet = 0;
            // An odd slot offset starts mid-subframe, so the first, partial subframe is skipped.
            if (offsetSlot % 2 == 1)
            {
                // Before this step the value is at most 9, so it can reach 10. Then all ten PCFICH
                // entries of frame 0 print as dashes. For example, start 2 with offset 1 gives (3
                // % 20) / 2 = 1, which becomes 2, so subframes 0 and 1 of frame 0 are dashed.
                radioFrameOffsetSf = (radioFrameOffsetSf + 1) % 20;
                radioFrameOffsetRb++;
            }

            // This subframe is both the first PDCCH subframe printed in frame 0 and the zero point
            // of the PDCCH data index. For example, start 3 with offset 4 gives (7 % 20) / 2 = 3,
            // so frame 0 prints from subframe 3 and that subframe reads from entry 0.
            int subFrameIdxPdcch = ((startSlotIdx + offsetSlot) % 20) / 2;
            // numDecodedPhichSF is the exclusive upper bound for ACK/NACK indices. After an
            // odd-offset shift it is reduced by one stride, as shown next.
            int numDecodedPhichSF = numDecodedPhich;
            int subFrameIdxPhich = ((startSlotIdx + offsetSlot) % 20) / 2;
            // For an odd offset, the PHICH reading skips one subframe's worth of entries at the
            // front. The usable count shrinks by the same amount so the upper bound still holds.
            if (offsetSlot % 2 == 1)
            {
                subFrameIdxPhich = (subFrameIdxPhich + 1) % 20;
                numDecodedPhichDataSet += maxDecodedPhichPerSf;
                numDecodedPhichSF -= maxDecodedPhichPerSf;
            }

            // Each local holds one decoder output vector as floats. Integer codes are recovered by
            // casting to int, and the -999 marker is compared directly as a float.
            ArraySegmentEx<float> lteDetNumTxAntennaPerFrameCA = null;
            ArraySegmentEx<float> lteDetTransmissionBWPerFrameCA = null;
            ArraySegmentEx<float> lteDetPhichAllocPerFrameCA = null;
            ArraySegmentEx<float> lteDetPhichDurationModePerFrameCA = null;
            ArraySegmentEx<float> lteDetSystemFrameNumberPerFrameCA = null;
            ArraySegmentEx<float> lteDetNumPDCCHSymPerSlotCA = null;
            ArraySegmentEx<float> lteDetPdcchRntiCA = null;
            ArraySegmentEx<float> lteDetPdcchPayloadLenCA = null;
            ArraySegmentEx<float> lteDetPdcchCceAggLevCA = null;
            ArraySegmentEx<float> lteDetPdcchCceOffsetCA = null;
            ArraySegmentEx<float> lteDetPdcchDciFormatCA = null;
            ArraySegmentEx<float> lteDetPdcchRbAssignTypeCA = null;
            ArraySegmentEx<float> lteDetPdcchRbAssignWord0CA = null;
            ArraySegmentEx<float> lteDetPdcchRbAssignWord1CA = null;
            ArraySegmentEx<float> lteDetPdcchTb1ModCodingCA = null;
            ArraySegmentEx<float> lteDetPdcchTb1NewDataCA = null;
            ArraySegmentEx<float> lteDetPdcchTb1RedundVerCA = null;
            ArraySegmentEx<float> lteDetPdcchTb2ModCodingCA = null;
            ArraySegmentEx<float> lteDetPdcchTb2NewDataCA = null;
            ArraySegmentEx<float> lteDetPdcchTb2RedundVerCA = null;
            ArraySegmentEx<float> lteDetPdcchHarqProcessCA = null;
            ArraySegmentEx<float> lteDetPdcchTPCCA = null;
            ArraySegmentEx<float> lteDetPdcchFmt3TPCWord0CA = null;
            ArraySegmentEx<float> lteDetPdcchFmt3TPCWord1CA = null;
            ArraySegmentEx<float> lteDetPdcchUlCyclicShiftCA = null;
            ArraySegmentEx<float> lteDetPdcchTddAssignIndexCA = null;
            ArraySegmentEx<float> lteDetPdcchUlCqiRequestCA = null;
            ArraySegmentEx<float> lteDetPdcchTPMICA = null;
            ArraySegmentEx<float> lteDetPdcchFmtSpecificFlagCA = null;
            ArraySegmentEx<float> lteDetPdcchNumPrbCA = null;
            ArraySegmentEx<float> lteDetPdcchTb1TbsCA = null;
            ArraySegmentEx<float> lteDetPdcchTb2TbsCA = null;
            ArraySegmentEx<float> lteDetPdcchTb1CrcCA = null;
            ArraySegmentEx<float> lteDetPdcchTb2CrcCA = null;
            ArraySegmentEx<float> lteDetPdcchTb1PwrPaDbCA = null;
            ArraySegmentEx<float> lteDetPdcchTb2PwrPaDbCA = null;
            ArraySegmentEx<float> lteDetPdcchPwrBoostDbCA = null;
            ArraySegmentEx<float> lteDetPdcchScramblingIdentityCA = null;
            ArraySegmentEx<float> lteDetPdcchCarrierIndicatorCA = null;
            ArraySegmentEx<float> lteDetPhichAckNackCA = null;
            ArraySegmentEx<float> lteDetPdcchSrsRequestCA = null;
            ArraySegmentEx<float> lteDetPdcchResourceAllocTypeCA = null;

            // Each decoder output vector is copied into a local segment. The indexing below
            // assumes these segments are non-null and long enough for every index it reaches.
            CheckAndCopy(bebopOutput, "lteDetNumTxAntennaPerFrameV", ref lteDetNumTxAntennaPerFrameCA);
            CheckAndCopy(bebopOutput, "lteDetTransmissionBWPerFrameV", ref lteDetTransmissionBWPerFrameCA);
            CheckAndCopy(bebopOutput, "lteDetPhichAllocPerFrameV", ref lteDetPhichAllocPerFrameCA);
            CheckAndCopy(bebopOutput, "lteDetPhichDurationModePerFrameV", ref lteDetPhichDurationModePerFrameCA);
            // This is the only vector whose length is checked before it is indexed. Every other
            // vector is indexed on the assumption that it is long enough.
            CheckAndCopy(bebopOutput, "lteDetSystemFrameNumberPerFrameV", ref lteDetSystemFrameNumberPerFrameCA);           
            // Although named per slot, this vector is read in steps of 2 by the PCFICH line, so
            // only every other entry is shown.
            CheckAndCopy(bebopOutput, "lteDetNumPDCCHSymPerSlotV", ref lteDetNumPDCCHSymPerSlotCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchRntiV", ref lteDetPdcchRntiCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchPayloadLenV", ref lteDetPdcchPayloadLenCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchCceAggLevV", ref lteDetPdcchCceAggLevCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchCceOffsetV", ref lteDetPdcchCceOffsetCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchDciFormatV", ref lteDetPdcchDciFormatCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchRbAssignTypeV", ref lteDetPdcchRbAssignTypeCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchRbAssignWord0V", ref lteDetPdcchRbAssignWord0CA);
            CheckAndCopy(bebopOutput, "lteDetPdcchRbAssignWord1V", ref lteDetPdcchRbAssignWord1CA);
            CheckAndCopy(bebopOutput, "lteDetPdcchTb1ModCodingV", ref lteDetPdcchTb1ModCodingCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchTb1NewDataV", ref lteDetPdcchTb1NewDataCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchTb1RedundVerV", ref lteDetPdcchTb1RedundVerCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchTb2ModCodingV", ref lteDetPdcchTb2ModCodingCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchTb2NewDataV", ref lteDetPdcchTb2NewDataCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchTb2RedundVerV", ref lteDetPdcchTb2RedundVerCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchHarqProcessV", ref lteDetPdcchHarqProcessCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchTPCV", ref lteDetPdcchTPCCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchFmt3TPCWord0V", ref lteDetPdcchFmt3TPCWord0CA);
            CheckAndCopy(bebopOutput, "lteDetPdcchFmt3TPCWord1V", ref lteDetPdcchFmt3TPCWord1CA);
            CheckAndCopy(bebopOutput, "lteDetPdcchUlCyclicShiftV", ref lteDetPdcchUlCyclicShiftCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchTddAssignIndexV", ref lteDetPdcchTddAssignIndexCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchUlCqiRequestV", ref lteDetPdcchUlCqiRequestCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchTPMIV", ref lteDetPdcchTPMICA);
            CheckAndCopy(bebopOutput, "lteDetPdcchFmtSpecificFlagV", ref lteDetPdcchFmtSpecificFlagCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchNumPrbV", ref lteDetPdcchNumPrbCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchTb1TbsV", ref lteDetPdcchTb1TbsCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchTb2TbsV", ref lteDetPdcchTb2TbsCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchTb1CrcV", ref lteDetPdcchTb1CrcCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchTb2CrcV", ref lteDetPdcchTb2CrcCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchTb1PwrPaDbV", ref lteDetPdcchTb1PwrPaDbCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchTb2PwrPaDbV", ref lteDetPdcchTb2PwrPaDbCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchPwrBoostDbV", ref lteDetPdcchPwrBoostDbCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchScramblingIdentityV", ref lteDetPdcchScramblingIdentityCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchCarrierIndicatorV", ref lteDetPdcchCarrierIndicatorCA);
            // The ACK/NACK vector is indexed with the PHICH stride. The PDCCH vectors share the
            // PDCCH stride, so each must line up entry for entry with the RNTI vector.
            CheckAndCopy(bebopOutput, "lteDetPhichAckNackV", ref lteDetPhichAckNackCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchSrsRequestV", ref lteDetPdcchSrsRequestCA);
            CheckAndCopy(bebopOutput, "lteDetPdcchResourceAllocTypeV", ref lteDetPdcchResourceAllocTypeCA);

            // These enum locals only hold the latest cast value for the switches below. Each is
            // assigned before its switch, so the initial values are never printed.
            LteBWType lteBwType = LteBWType.LteBW_1_4MHZ;
            LteNumTxAntenna lteNumTxAntenna = LteNumTxAntenna.One;
            LtePhichAlloc ltePhichAlloc = LtePhichAlloc.Type1;
            LtePhichDuration ltePhichDuration = LtePhichDuration.Normal;

            // symCount indexes the PDCCH-symbol vector from 0 at the first analysed subframe,
            // whatever radioFrameOffsetSf is. Leading dashed subframes do not advance it.
            int symCount = 0;
            // Once symCount passes this bound, every remaining PCFICH entry prints a dash. With
            // numSfPerRadioFrame 21 the bound is 20, which allows reads at 0, 2, ..., 20, so 11
            // subframes in total.
            int maxSubFrameIdx = numSfPerRadioFrame - 1;
            // An empty system frame number vector means PBCH gave no frame numbers. Every frame is
            // then reported as CRC invalid, without indexing the vector.
            bool isSfNumberValueNotAvailable = lteDetSystemFrameNumberPerFrameCA.Length == 0;
            string summaryLine;

            // Despite its name, ant counts radio frames, bounded by numSubFrames. Each pass writes
            // one block of lines for one frame.
            for (int ant = 0; ant < numSubFrames; ant++)
            {
                // Both strings are reset at the start of each frame, so no text from the previous
                // frame's last section leaks into this frame's header.
                summaryLine = string.Empty;
                string summaryLineCcInfo = string.Empty;

                // Only the first matching branch runs: decoder off, then no frame numbers at all,
                // then a -999 frame number or a weak sync, and only otherwise the decoded fields.
                if (!ccInfo.IsPbchDecoded)
                {
                    summaryLineCcInfo += "FrameNum 0x------ :  <PBCH Decoder = Off>";
                }
                else if (isSfNumberValueNotAvailable)
                {
                    summaryLineCcInfo += "FrameNum 0x------ :  <PBCH CRC = Invalid>";
                }
                else if (MathUtil.IsDoubleEqual(lteDetSystemFrameNumberPerFrameCA[ant], -999) || fdetect < 60)
                {
                    // A sync value below 60 makes even a readable frame number print as CRC
                    // invalid, so the header carries no decoded fields in that case.
                    summaryLineCcInfo += "FrameNum 0x------ :  <PBCH CRC = Invalid>";
                }
                else
                {
                    // The frame number is printed as at least three hex digits, so 0x0A5 stays
                    // aligned with the dashed placeholder lines.
                    summaryLineCcInfo += string.Format("FrameNum 0x{0:X3} :     ", (int)lteDetSystemFrameNumberPerFrameCA[ant]);
                    if (includePBCH)
                    {
                        // The bandwidth is shown only when PBCH EVM is included. The antenna count
                        // and the PHICH fields are shown whenever PBCH decoded.
                        lteBwType = (LteBWType)(int)lteDetTransmissionBWPerFrameCA[ant];
                        // A bandwidth code with no matching case adds no text. The antenna field
                        // that follows then starts directly with its comma.
                        switch (lteBwType)
                        {
                            case LteBWType.LteBW_1_4MHZ:
                                summaryLineCcInfo += "Bandwidth= 1.4MHz (6RB)";
                                break;
                            case LteBWType.LteBW_3MHZ:
                                summaryLineCcInfo += "Bandwidth= 3MHz (15RB)";
                                break;
                            case LteBWType.LteBW_5MHZ:
                                summaryLineCcInfo += "Bandwidth= 5MHz (25RB)";
                                break;
                            case LteBWType.LteBW_10MHZ:
                                summaryLineCcInfo += "Bandwidth= 10MHz (50RB)";
                                break;
                            case LteBWType.LteBW_15MHZ:
                                summaryLineCcInfo += "Bandwidth= 15MHz (75RB)";
                                break;
                            case LteBWType.LteBW_20MHZ:
                                summaryLineCcInfo += "Bandwidth= 20MHz (100RB)";
                                break;
                        }
                    }

                    // Each vector here is indexed by the frame counter ant, so it needs one entry
                    // for every frame that reaches this branch. As with bandwidth, a code outside
                    // the listed cases adds nothing.
                    lteNumTxAntenna = (LteNumTxAntenna)(int)lteDetNumTxAntennaPerFrameCA[ant];
                    switch (lteNumTxAntenna)
                    {
                        case LteNumTxAntenna.One:
                            summaryLineCcInfo += ", NumTxAnt=1";
                            break;
                        case LteNumTxAntenna.Two:
                            summaryLineCcInfo += ", NumTxAnt=2";
                            break;
                        case LteNumTxAntenna.Four:
                            summaryLineCcInfo += ", NumTxAnt=4";
                            break;
                    }

                    ltePhichAlloc = (LtePhichAlloc)(int)lteDetPhichAllocPerFrameCA[ant];
                    switch (ltePhichAlloc)
                    {
                        case LtePhichAlloc.Type1by6:
                            summaryLineCcInfo += ", PHICH=Resource 1/6";
                            break;
                        case LtePhichAlloc.Type1by2:
                            summaryLineCcInfo += ", PHICH=Resource 1/2";
                            break;
                        case LtePhichAlloc.Type1:
                            summaryLineCcInfo += ", PHICH=Resource 1";
                            break;
                        case LtePhichAlloc.Type2:
                            summaryLineCcInfo += ", PHICH=Resource 2";
                            break;
                    }

                    // A duration code other than Normal or Extended adds nothing, so the header
                    // ends with the PHICH resource field.
                    ltePhichDuration = (LtePhichDuration)(int)lteDetPhichDurationModePerFrameCA[ant];
                    switch (ltePhichDuration)
                    {
                        case LtePhichDuration.Normal:
                            summaryLineCcInfo += ", Normal";
                            break;
                        case LtePhichDuration.Extended:
                            summaryLineCcInfo += ", Extended";
                            break;
                    }
                }

                // The header line is stored for every frame, whichever branch built it, so each
                // frame adds at least one section.
                state[state.get_SubKey("SummaryValue", "Idx", ++sectionCount)] = summaryLineCcInfo;
                // This layout attribute string is written as it is. Its leading control characters
                // mark the frame header line apart from the indented detail lines.
                state[state.get_SubKey("SummaryValueAttrib", "Idx", sectionCount)] = "\u0007\u0010,,0,8,6,2";
                // The data width is the actual string length, so it differs from line to line with
                // the content.
                state[state.get_SubKey("SummaryValueDataWidth", "Idx", sectionCount)] = summaryLineCcInfo.Length;
                state[state.get_SubKey("SummaryValueLblWidth", "Idx", sectionCount)] = 1;
                // The name carries the frame counter. For example, frame 2 appends ,PBCH_F2_IE.
                auxNames += string.Format(",PBCH_F{0}_IE", ant);
                auxUnits += ",";

                // PCFICH
                summaryLine = string.Empty;

                // PCFICH uses >= 60, while PDCCH below uses > 60. A value of exactly 60 shows
                // PCFICH and PHICH but not PDCCH.
                if (includePCFICH && (fdetect >= 60))	// Hiding PCFICH decoded info. if Fdetect<60% at step boundary
                {
                    if (!ccInfo.IsPcfichDecoded)
                    {
                        summaryLine += "        <PCFICH Decoder = Off>";
                    }
                    else
                    {
                        // The bracketed list always holds 10 entries, one per subframe of the
                        // frame, separated by ", ". The first entry has no leading separator.
                        summaryLine += "        # PDCCH SymPerSubframe = [";
                        // One entry is printed for each of the 10 subframes. A "-" marks a
                        // subframe before the start of the first frame or past the analysed range.
                        // A "U" marks a reported count of 0.
                        for (int subFrameIndex = 0; subFrameIndex < 10; subFrameIndex++)
                        {
                            // The first test only applies to frame 0. The second test applies to
                            // every frame, so a later frame can be cut short once the vector's
                            // range is used up.
                            if ((ant == 0 && subFrameIndex < radioFrameOffsetSf)
                                || symCount > maxSubFrameIdx)
                            {
                                summaryLine += subFrameIndex == 0 ? "-" : ", -";
                            }
                            else if ((int)lteDetNumPDCCHSymPerSlotCA[symCount] == 0)
                            {
                                summaryLine += subFrameIndex == 0 ? "U" : ", U";
                                // Per-slot values are stored for every slot, so moving by 2 takes
                                // the first slot of the next subframe. symCount carries over
                                // between frames.
                                symCount += 2;//skip rest symbol in sub-frame
                            }
                            else
                            {
                                // The stored float is cast to int before printing, so 3.0 prints
                                // as 3.
                                summaryLine += subFrameIndex == 0 ? string.Format("{0}", (int)lteDetNumPDCCHSymPerSlotCA[symCount])
                                                                    : string.Format(", {0}", (int)lteDetNumPDCCHSymPerSlotCA[symCount]);
                                symCount += 2;//skip rest symbol in sub-frame
                            }
                        }
                        summaryLine += "]";
                        // The PCFICH line is stored once per frame, after all ten entries are
                        // built. Its attribute differs from the header attribute.
                        state[state.get_SubKey("SummaryValue", "Idx", ++sectionCount)] = summaryLine;
                        state[state.get_SubKey("SummaryValueAttrib", "Idx", sectionCount)] = ",,0,8,12,2";
                        state[state.get_SubKey("SummaryValueDataWidth", "Idx", sectionCount)] = summaryLine.Length;
                        state[state.get_SubKey("SummaryValueLblWidth", "Idx", sectionCount)] = 1;
                        // For example, frame 0 appends ,PCFICH_F0_IE.
                        auxNames += string.Format(",PCFICH_F{0}_IE", ant);
                        auxUnits += ",";
                    }
                }

                // PHICH
                if (includePHICH && (fdetect >= 60))	// Hiding PHICH decoded info. if Fdetect<60% at step boundary
                {
                    if (!ccInfo.IsPhichDecoded)
                    {
                        // With the PHICH decoder off, this single line per frame takes the place
                        // of all per-subframe ACK/NACK lines.
                        summaryLine = string.Empty;
                        summaryLine += "        <PHICH Decoder = Off>";
                        state[state.get_SubKey("SummaryValue", "Idx", ++sectionCount)] = summaryLine;
                        state[state.get_SubKey("SummaryValueAttrib", "Idx", sectionCount)] = ",,0,8,10,2";
                        state[state.get_SubKey("SummaryValueDataWidth", "Idx", sectionCount)] = summaryLine.Length;
                        state[state.get_SubKey("SummaryValueLblWidth", "Idx", sectionCount)] = 1;
                        auxNames += string.Format(",PHICH_F{0}_IE", ant);
                        auxUnits += ",";
                    }
                    else
                    {
                        // Extended prefix carries half as many PHICH groups per subframe, 2
                        // instead of 4. Each group prints 2*groups values: 8 for normal and 4 for
                        // extended.
                        int groupPerSf = isNormalPrefix ? 4 : 2;
                        int bitPerSf = 2 * groupPerSf;
                        // Frame 0 starts at the analysis start subframe. Later frames start at
                        // subframe 0, continuing the flat index from where the previous frame
                        // ended.
                        int startSfBitIndex = ant == 0 ? subFrameIdxPhich : 0;
                        for (int subFrameIndex = startSfBitIndex; subFrameIndex < 10; subFrameIndex++)
                        {
                            // This is a flat index into the ACK/NACK vector, with
                            // maxDecodedPhichPerSf entries per subframe counted from the first
                            // analysed subframe. For example, ant 1, subframe 2, start 3, max 16
                            // and no odd offset gives (10+2-3)*16 = 144.
                            int dataSetIndex = ((ant * 10) + subFrameIndex - subFrameIdxPhich) * maxDecodedPhichPerSf + (numDecodedPhichDataSet);
                            // A subframe before the analysed range gives a negative index, and one
                            // past it reaches the bound. Either way the subframe is skipped and no
                            // line is written for it.
                            if (dataSetIndex < 0 || dataSetIndex >= numDecodedPhichSF)//no data
                            {
                                continue;
                            }

                            summaryLine = string.Empty;
                            // The subframe number is 0 to 9 here, so {0:D1} always prints one
                            // digit.
                            summaryLine += string.Format("        Sf{0:D1} : HARQ Ack/Nack/Off = ", subFrameIndex);
                            bool newLine = false;
                            // Values are printed in groups of bitPerSf, with a gap between groups.
                            // For example, a maximum of 16 with a normal prefix gives two groups
                            // of 8.
                            for (int group = 0; group < maxDecodedPhichPerSf; group += bitPerSf)
                            {
                                // dataSetIndex only advances when a value is printed, so it walks
                                // the subframe's entries in order, independent of the group
                                // arithmetic.
                                for (int bitCount = group; bitCount < (group + bitPerSf); bitCount++)
                                {
                                    // The loop stops at the first -999 entry or at the end of the
                                    // decoded range, so a short subframe prints only its leading
                                    // values.
                                    if (dataSetIndex >= numDecodedPhichSF
                                        || lteDetPhichAckNackCA[dataSetIndex] == -999)
                                    {
                                        break;
                                    }
                                    // 0 prints N (NACK), 1 prints A (ACK), and any other value
                                    // prints O (off).
                                    if ((int)lteDetPhichAckNackCA[dataSetIndex] == 0)
                                    {
                                        summaryLine += "N";
                                    }
                                    else if ((int)lteDetPhichAckNackCA[dataSetIndex] == 1)
                                    {
                                        summaryLine += "A";
                                    }
                                    else
                                    {
                                        summaryLine += "O";
                                    }
                                    // newLine turns true on the first printed value and stays true
                                    // for the rest of this subframe.
                                    newLine = true;
                                    dataSetIndex++;
                                }
                                // The index check comes before the lookup, so nothing past the
                                // decoded range is read.
                                if (dataSetIndex >= numDecodedPhichSF
                                    || lteDetPhichAckNackCA[dataSetIndex] == -999)
                                {
                                    // Leaving the group loop here means no gap is appended after
                                    // the last printed group, so the line ends on a value.
                                    break;
                                }
                                // Both choices are the same five spaces, so groups are separated
                                // equally for either prefix length.
                                summaryLine += bitPerSf == 8 ? "     " : "     ";
                            }

                            // A line is stored only if at least one value was printed. A subframe
                            // whose first entry is -999 produces no line.
                            if (newLine)
                            {
                                state[state.get_SubKey("SummaryValue", "Idx", ++sectionCount)] = summaryLine;
                                state[state.get_SubKey("SummaryValueAttrib", "Idx", sectionCount)] = ",,0,8,10,2";
                                state[state.get_SubKey("SummaryValueDataWidth", "Idx", sectionCount)] = summaryLine.Length;
                                state[state.get_SubKey("SummaryValueLblWidth", "Idx", sectionCount)] = 1;
                                // For example, frame 1, subframe 4 appends ,PHICH_F1_SF4IE.
                                auxNames += string.Format(",PHICH_F{0}_SF{1}IE", ant, subFrameIndex);
                                auxUnits += ",";
                            }
                        }
                    }
                }

                // PDCCH
                if (includePDCCH && (fdetect > 60))	// Hiding PDCCH decoded info. if Fdetect<60% at step boundary
                {
                    if (!ccInfo.IsPdcchDecoded)
                    {
                        // With the PDCCH decoder off, this single line stands for every PDCCH
                        // entry of the frame.
                        summaryLine = string.Empty;
                        summaryLine += "        <PDCCH Decoder = Off>";
                        state[state.get_SubKey("SummaryValue", "Idx", ++sectionCount)] = summaryLine;
                        state[state.get_SubKey("SummaryValueAttrib", "Idx", sectionCount)] = ",,0,8,7,2";
                        state[state.get_SubKey("SummaryValueDataWidth", "Idx", sectionCount)] = summaryLine.Length;
                        state[state.get_SubKey("SummaryValueLblWidth", "Idx", sectionCount)] = 1;
                        auxNames += string.Format(",PDCCH_F{0}_IE", ant);
                        auxUnits += ",";
                    }
                    else
                    {
                        // As with PHICH, frame 0 starts at its start subframe and later frames
                        // start at 0, so the flat index stays continuous across frames.
                        int startSfBitIndex = ant == 0 ? subFrameIdxPdcch : 0;
                        for (int subFrameIndex = startSfBitIndex; subFrameIndex < 10; subFrameIndex++)
                        {
                            // Each subframe reserves maxDecodedPdcchPerSf slots in the PDCCH
                            // vectors, counted from the first analysed subframe. Unlike PHICH, no
                            // odd-offset shift is added here.
                            int dataSetIndex = ((ant * 10) + subFrameIndex - subFrameIdxPdcch) * maxDecodedPdcchPerSf;
                            // Only the first entry of the subframe's block is checked against
                            // numDecodedPdcch. The inner loop then reads up to
                            // maxDecodedPdcchPerSf entries from that point.
                            if (dataSetIndex < 0 || dataSetIndex >= numDecodedPdcch)//no data
                            {
                                continue;
                            }

                            // pdcchCount numbers the entries within the subframe's block and also
                            // becomes the # suffix of each line's name.
                            for (int pdcchCount = 0; pdcchCount < maxDecodedPdcchPerSf; pdcchCount++)
                            {
                                // An RNTI of -999 marks an unused PDCCH slot. Decoded entries are
                                // packed first, so the first -999 ends the subframe.
                                if (lteDetPdcchRntiCA[dataSetIndex] == -999)
                                {
                                    break;
                                }

                                summaryLine = string.Empty;
                                // The power boost text comes from ConvertToPowerBoost and is
                                // placed unchanged into the PBoost field. The same helper later
                                // formats EPRE.
                                string strPwrBoost = ConvertToPowerBoost(lteDetPdcchPwrBoostDbCA[dataSetIndex]);
                                // RNTI prints as at least 4 hex digits, and the CCE offset and
                                // payload length are zero-padded to 2 digits. For example, RNTI
                                // 65535 prints as 0xFFFF, and CCE offset 4 prints as 04.
                                string strTemp = string.Format("        Sf{0:D1} : RNTI 0x{1:X4} : PBoost={2}dB, CCEOffst={3:D2}, L={4:D}, A={5:D2}", subFrameIndex,
                                    (int)lteDetPdcchRntiCA[dataSetIndex], strPwrBoost, (int)lteDetPdcchCceOffsetCA[dataSetIndex], (int)lteDetPdcchCceAggLevCA[dataSetIndex],
                                    (int)lteDetPdcchPayloadLenCA[dataSetIndex]);
                                summaryLine += strTemp;

                                // A carrier indicator other than -999 means cross-carrier
                                // scheduling is present, and the CIF field is added to the line.
                                multiUserFormat = (!MathUtil.IsDoubleEqual(lteDetPdcchCarrierIndicatorCA[dataSetIndex], -999));
                                if (multiUserFormat)
                                {
                                    // The carrier indicator is printed as one digit after the cast
                                    // to int.
                                    strTemp = string.Format(", CIF={0:D1}", (int)lteDetPdcchCarrierIndicatorCA[dataSetIndex]);
                                    summaryLine += strTemp;
                                }
                                switch ((DigDemodLTEPdcchDciFormat)(int)lteDetPdcchDciFormatCA[dataSetIndex])
                                {
                                    // Unknown format codes fall through to the default case and
                                    // are labelled as format 0. The labels are padded to a fixed
                                    // width so the fields that follow line up.
                                    case DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat0:
                                    default:
                                        strTemp = ", DCIFmt=0   ";
                                        break;
                                    case DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1:
                                        strTemp = ", DCIFmt=1   ";
                                        break;
                                    case DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1a:
                                    case DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1aRaInit:
                                        strTemp = ", DCIFmt=1A  ";
                                        break;
                                    case DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1b:
                                        strTemp = ", DCIFmt=1B  ";
                                        break;
                                    case DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1d:
                                        strTemp = ", DCIFmt=1D  ";
                                        break;
                                    case DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1c:
                                        strTemp = ", DCIFmt=1C  ";
                                        break;
                                    case DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2:
                                        strTemp = ", DCIFmt=2   ";
                                        break;
                                    case DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2a:
                                        strTemp = ", DCIFmt=2A  ";
                                        break;
                                    case DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2b:
                                        strTemp = ", DCIFmt=2B  ";
                                        break;
                                    case DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2c:
                                        strTemp = ", DCIFmt=2C  ";
                                        break;
                                    case DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3:
                                    case DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3a:
                                        strTemp = ", DCIFmt=3/3A";
                                        break;
                                    case DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat4:
                                        strTemp = ", DCIFmt=4   ";
                                        break;
                                }
                                summaryLine += strTemp;

                                // For format 1A random access initiation, the two assignment words
                                // hold the preamble and PRACH mask indices instead of a resource
                                // block assignment.
                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1aRaInit)
                                {
                                    strTemp = string.Format(": PreambleIdx={0:D2}", (int)lteDetPdcchRbAssignWord0CA[dataSetIndex]);
                                    summaryLine += strTemp;
                                }
                                // This check repeats the same format test, so a random access line
                                // prints PreambleIdx and then PrachMaskIdx, each zero-padded to
                                // two digits.
                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1aRaInit)
                                {
                                    strTemp = string.Format(": PrachMaskIdx={0:D2}", (int)lteDetPdcchRbAssignWord1CA[dataSetIndex]);
                                    summaryLine += strTemp;
                                }

                                // The 1A random access case and formats 3 and 3A skip the
                                // assignment, PRB count, MCS, RV and TBS fields. Formats 3 and 3A
                                // instead print their joined TPC words at the end of the line.
                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1aRaInit
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3a)
                                {
                                    // The two assignment words are combined by shifting word1 left
                                    // 23 bits and adding word0. For example, word0 = 5 and word1 =
                                    // 1 give 0x800005.
                                    int digDemodLtePdcchDciAssignSgl = 23;
                                    // X7 pads to at least seven hex digits. A larger sum prints in
                                    // full and is not cut.
                                    strTemp = string.Format(": RBAssign=0x{0:X7}", (int)lteDetPdcchRbAssignWord0CA[dataSetIndex]
                                        + ((int)lteDetPdcchRbAssignWord1CA[dataSetIndex] << digDemodLtePdcchDciAssignSgl));
                                    summaryLine += strTemp;
                                }

                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1aRaInit
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3a)
                                {
                                    // Nprb is zero-padded to three digits, so 6 prints as 006.
                                    strTemp = string.Format(", Nprb={0:D3}", (int)lteDetPdcchNumPrbCA[dataSetIndex]);
                                    summaryLine += strTemp;
                                }

                                // The resource block assignment type is shown only when it is
                                // reported, not -999. Unknown codes print as hopping off.
                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1aRaInit
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3a
                                    && lteDetPdcchRbAssignTypeCA[dataSetIndex] != -999)
                                {
                                    // The switch runs on the casted code. Codes not listed fall
                                    // into the first case, together with PUSCH hopping off.
                                    switch ((DigDemodLTERbAssignType)(int)lteDetPdcchRbAssignTypeCA[dataSetIndex])
                                    {
                                        case DigDemodLTERbAssignType.DigDemodLTERbAssignTypePuschHoppingOff:
                                        default:
                                            strTemp = ", Hop=Off   ";
                                            break;
                                        case DigDemodLTERbAssignType.DigDemodLTERbAssignTypePuschHoppingOn:
                                            strTemp = ", Hop=On    ";
                                            break;
                                        case DigDemodLTERbAssignType.DigDemodLTERbAssignTypePdschType0:
                                            strTemp = ", Type=0    ";
                                            break;
                                        case DigDemodLTERbAssignType.DigDemodLTERbAssignTypePdschType1:
                                            strTemp = ", Type=1    ";
                                            break;
                                        case DigDemodLTERbAssignType.DigDemodLTERbAssignTypePdschLocalized:
                                            strTemp = ", Type=2(L) ";
                                            break;
                                        case DigDemodLTERbAssignType.DigDemodLTERbAssignTypePdschDistributedNgap1:
                                            strTemp = ", Type=2(D1)";
                                            break;
                                        case DigDemodLTERbAssignType.DigDemodLTERbAssignTypePdschDistributedNgap2:
                                            strTemp = ", Type=2(D2)";
                                            break;
                                    }
                                    summaryLine += strTemp;
                                }

                                // Every format that reaches this block, 1C included, prints
                                // Imcs(1) zero-padded to two digits. Both inner branches build the
                                // same text.
                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1aRaInit
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3a)
                                {
                                    if ((int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1c)
                                    {
                                        strTemp = string.Format(", Imcs(1)={0:D2}", (int)lteDetPdcchTb1ModCodingCA[dataSetIndex]);
                                    }
                                    else
                                    {
                                        strTemp = string.Format(", Imcs(1)={0:D2}", (int)lteDetPdcchTb1ModCodingCA[dataSetIndex]);
                                    }
                                    summaryLine += strTemp;
                                }

                                // NDI(1) is omitted for 1C, as well as for the random access and
                                // format 3 and 3A cases.
                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1aRaInit
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1c
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3a)
                                {
                                    strTemp = string.Format(", NDI(1)={0:D1}", (int)lteDetPdcchTb1NewDataCA[dataSetIndex]);
                                    summaryLine += strTemp;
                                }

                                // A -999 redundancy version prints as a single dash, so every
                                // eligible line still shows the RV(1) field.
                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1aRaInit
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3a)
                                {
                                    if (lteDetPdcchTb1RedundVerCA[dataSetIndex] != -999)
                                    {
                                        strTemp = string.Format(", RV(1)={0:D1}", (int)lteDetPdcchTb1RedundVerCA[dataSetIndex]);
                                    }
                                    else
                                    {
                                        strTemp = ", RV(1)=-";
                                    }
                                    summaryLine += strTemp;
                                }

                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1aRaInit
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3a
                                    && lteDetPdcchTb1TbsCA[dataSetIndex] != -999)
                                {
                                    // TBS is zero-padded to six digits, so 1000 prints as 001000.
                                    strTemp = string.Format(", TBS(1)={0:D6}", (int)lteDetPdcchTb1TbsCA[dataSetIndex]);
                                    summaryLine += strTemp;
                                }
                                else if ((int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1aRaInit
                                        && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3
                                        && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3a
                                        && lteDetPdcchTb1TbsCA[dataSetIndex] == -999)
                                {
                                    // This branch repeats the format test for the -999 case. For
                                    // the excluded formats, neither branch adds a TBS field, and
                                    // for the rest one of them always does. The six dashes match
                                    // the padded width.
                                    strTemp = string.Format(", TBS(1)=------");
                                    summaryLine += strTemp;
                                }

                                // The CRC result is shown only when PDSCH decoding is on, and
                                // never for uplink format 0. A value above 0 means fail, 0 means
                                // pass, and -999 prints dashes.
                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat0
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1aRaInit
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3a
                                    && ccInfo.IsPdschDecoded)
                                {
                                    if (lteDetPdcchTb1CrcCA[dataSetIndex] != -999)
                                    {
                                        strTemp = (int)lteDetPdcchTb1CrcCA[dataSetIndex] > 0 ? ", CRC(1)=Fail" : ", CRC(1)=Pass";
                                    }
                                    else
                                    {
                                        strTemp = ", CRC(1)=----";
                                    }
                                    summaryLine += strTemp;
                                }

                                // EPRE is shown only when ccInfo reports valid PA values. The
                                // field still prints dashes when its value is -999.
                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat0
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1aRaInit
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3a
                                    && ccInfo.IsPwrPaDbValid)
                                {
                                    if (lteDetPdcchTb1PwrPaDbCA[dataSetIndex] != -999)
                                    {
                                        // The PA value is cast to float before it reaches
                                        // ConvertToPowerBoost, the same helper used for PBoost.
                                        strTemp = string.Format(", EPRE={0}dB", ConvertToPowerBoost((float)lteDetPdcchTb1PwrPaDbCA[dataSetIndex]));
                                    }
                                    else
                                    {
                                        // The dashed text keeps the EPRE field on the line when
                                        // this entry has no PA value.
                                        strTemp = ", EPRE=-----dB";
                                    }
                                    summaryLine += strTemp;
                                }

                                // The second transport block fields apply only to the two-codeword
                                // formats 2, 2A, 2B, 2C and 4.
                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2a
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2b
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2c
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat4)
                                {
                                    strTemp = string.Format(", Imcs(2)={0:D2}", (int)lteDetPdcchTb2ModCodingCA[dataSetIndex]);
                                    summaryLine += strTemp;
                                }

                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2a
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2b
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2c
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat4)
                                {
                                    strTemp = string.Format(", NDI(2)={0:D1}", (int)lteDetPdcchTb2NewDataCA[dataSetIndex]);
                                    summaryLine += strTemp;
                                }

                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2a
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2b
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2c
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat4)
                                {
                                    // A -999 second redundancy version prints as a single dash,
                                    // matching RV(1).
                                    if (lteDetPdcchTb2RedundVerCA[dataSetIndex] != -999)
                                    {
                                        strTemp = string.Format(", RV(2)={0:D1}", (int)lteDetPdcchTb2RedundVerCA[dataSetIndex]);
                                    }
                                    else
                                    {
                                        strTemp = ", RV(2)=-";
                                    }
                                    summaryLine += strTemp;
                                }

                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2a
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2b
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2c
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat4)
                                {
                                    // TBS(2) is padded to six digits like TBS(1), with six dashes
                                    // for -999. Its -999 value is also what format 2C uses to tell
                                    // one codeword from two.
                                    if (lteDetPdcchTb2TbsCA[dataSetIndex] != -999)
                                    {
                                        strTemp = string.Format(", TBS(2)={0:D6}", (int)lteDetPdcchTb2TbsCA[dataSetIndex]);
                                    }
                                    else
                                    {
                                        strTemp = ", TBS(2)=------";
                                    }
                                    summaryLine += strTemp;
                                }

                                // CRC(2) leaves out format 4 because it carries an uplink grant,
                                // so there is no downlink CRC to show.
                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2a
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2b
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2c)
                                {
                                    // Like CRC(1), CRC(2) also needs PDSCH decoding on. With the
                                    // decoder off, the field is left out entirely rather than
                                    // shown as dashes.
                                    if (ccInfo.IsPdschDecoded)
                                    {
                                        if (lteDetPdcchTb2CrcCA[dataSetIndex] != -999)
                                        {
                                            strTemp = (int)lteDetPdcchTb2CrcCA[dataSetIndex] > 0 ? ", CRC(2)=Fail" : ", CRC(2)=Pass";
                                        }
                                        else
                                        {
                                            strTemp = ", CRC(2)=----";
                                        }
                                        summaryLine += strTemp;
                                    }
                                }

                                // TBSwap is printed only for formats 2 and 2A, even though 2B and
                                // 2C also carry a second transport block.
                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2a)
                                {
                                    // A format-specific flag value of 5 means the transport blocks
                                    // are swapped.
                                    bool isSwap = (int)lteDetPdcchFmtSpecificFlagCA[dataSetIndex] == 5;
                                    // The flag value 5 prints 1, and any other value prints 0.
                                    strTemp = string.Format(", TBSwap={0:D1}", isSwap ? 1 : 0);
                                    summaryLine += strTemp;
                                }

                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat0
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat4)
                                {
                                    // CShift is printed only for formats 0 and 4, as one digit.
                                    strTemp = string.Format(", CShift={0:D1}", (int)lteDetPdcchUlCyclicShiftCA[dataSetIndex]);
                                    summaryLine += strTemp;
                                }

                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1aRaInit
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1c
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3a)
                                {
                                    // TPC is printed for every format except 1C, 3, 3A and the 1A
                                    // random access case. Formats 3 and 3A show theirs as joined
                                    // words instead.
                                    strTemp = string.Format(", TPC={0:D1}", (int)lteDetPdcchTPCCA[dataSetIndex]);
                                    summaryLine += strTemp;
                                }

                                // HARQ is left out for formats 0 and 4 as well as for every format
                                // excluded from TPC.
                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat0
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1aRaInit
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1c
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3a
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat4)
                                {
                                    // The HARQ field keeps a trailing space that the other fields
                                    // do not have.
                                    strTemp = string.Format(", HARQ={0:D2} ", (int)lteDetPdcchHarqProcessCA[dataSetIndex]);
                                    summaryLine += strTemp;
                                }

                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1aRaInit
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1c
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3
                                    && (int)lteDetPdcchDciFormatCA[dataSetIndex] != (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3a
                                    && lteDetPdcchTddAssignIndexCA[dataSetIndex] != -999)
                                {
                                    // For format 0 in FDD mode this field is labelled ULI; in all
                                    // other cases it is labelled DAI.
                                    if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat0 && isFDD)// In FDD mode, key it as Uplink Index(ULI)
                                    {
                                        // For example, format 0 with a link allocation of 0 and an
                                        // index of 2 prints ULI=2. With TDD allocation values, or
                                        // with no allocation key, it prints DAI=2 instead.
                                        strTemp = string.Format(", ULI={0:D1}", (int)lteDetPdcchTddAssignIndexCA[dataSetIndex]);
                                    }
                                    else//DAI for downlink allocation in FDD mode or DAI for TDD mode
                                    {
                                        strTemp = string.Format(", DAI={0:D1}", (int)lteDetPdcchTddAssignIndexCA[dataSetIndex]);
                                    }
                                    summaryLine += strTemp;
                                }

                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat4
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1d
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1b
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2a
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2)
                                {
                                    // TPMI is printed for formats 1B, 1D, 2, 2A and 4, zero-padded
                                    // to two digits.
                                    strTemp = string.Format(", TPMI={0:D2}", (int)lteDetPdcchTPMICA[dataSetIndex]);
                                    summaryLine += strTemp;
                                }

                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1b)
                                {
                                    // For format 1B a flag of 1 selects precoding by PMI;
                                    // otherwise TPMI is used.
                                    if ((int)lteDetPdcchFmtSpecificFlagCA[dataSetIndex] == 1)
                                    {
                                        strTemp = ", PMI=UsePMI";
                                    }
                                    else
                                    {
                                        strTemp = ", PMI=UseTPMI";
                                    }
                                    summaryLine += strTemp;
                                }

                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1d)
                                {
                                    // For format 1D a flag of 3 means a 0 dB power offset;
                                    // anything else means -3 dB.
                                    if ((int)lteDetPdcchFmtSpecificFlagCA[dataSetIndex] == 3)
                                    {
                                        strTemp = ", PwrOffst=0dB";
                                    }
                                    else
                                    {
                                        strTemp = ", PwrOffst=-3dB";
                                    }
                                    summaryLine += strTemp;
                                }

                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2b)
                                {
                                    // For format 2B the scrambling identity is printed directly as
                                    // one digit. Format 2C instead maps it through the table
                                    // below.
                                    strTemp = string.Format(", ScID={0:D1}", (int)lteDetPdcchScramblingIdentityCA[dataSetIndex]);
                                    summaryLine += strTemp;
                                }

                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2c)
                                {
                                    // For format 2C the scrambling identity value selects the
                                    // layer and port combination. Whether the second transport
                                    // block is present (its TBS is not -999) chooses between the
                                    // one-codeword row and the two-codeword row. For value 7 only
                                    // a two-codeword entry exists, and a single codeword adds
                                    // nothing.
                                    switch ((int)lteDetPdcchScramblingIdentityCA[dataSetIndex])
                                    {
                                        case 0:
                                            if (lteDetPdcchTb2TbsCA[dataSetIndex] == -999)
                                            {
                                                strTemp = ", Layers=1, Port(s)=7, ScID=0";
                                            }
                                            else
                                            {
                                                strTemp = ", Layers=2, Port(s)=7-8, ScID=0";
                                            }
                                            summaryLine += strTemp;
                                            break;
                                        case 1:
                                            if (lteDetPdcchTb2TbsCA[dataSetIndex] == -999)
                                            {
                                                strTemp = ", Layers=1, Port(s)=7, ScID=1";
                                            }
                                            else
                                            {
                                                strTemp = ", Layers=2, Port(s)=7-8, ScID=1";
                                            }
                                            summaryLine += strTemp;
                                            break;
                                        case 2:
                                            if (lteDetPdcchTb2TbsCA[dataSetIndex] == -999)
                                            {
                                                strTemp = ", Layers=1, Port(s)=8, ScID=0";
                                            }
                                            else
                                            {
                                                strTemp = ", Layers=3, Port(s)=7-9";
                                            }
                                            summaryLine += strTemp;
                                            break;
                                        case 3:
                                            if (lteDetPdcchTb2TbsCA[dataSetIndex] == -999)
                                            {
                                                strTemp = ", Layers=1, Port(s)=8, ScID=1";
                                            }
                                            else
                                            {
                                                strTemp = ", Layers=4, Port(s)=7-10";
                                            }
                                            summaryLine += strTemp;
                                            break;
                                        case 4:
                                            if (lteDetPdcchTb2TbsCA[dataSetIndex] == -999)
                                            {
                                                strTemp = ", Layers=2, Port(s)=7-8";
                                            }
                                            else
                                            {
                                                strTemp = ", Layers=5, Port(s)=7-11";
                                            }
                                            summaryLine += strTemp;
                                            break;
                                        case 5:
                                            if (lteDetPdcchTb2TbsCA[dataSetIndex] == -999)
                                            {
                                                strTemp = ", Layers=3, Port(s)=7-9";
                                            }
                                            else
                                            {
                                                strTemp = ", Layers=6, Port(s)=7-12";
                                            }
                                            summaryLine += strTemp;
                                            break;
                                        case 6:
                                            if (lteDetPdcchTb2TbsCA[dataSetIndex] == -999)
                                            {
                                                strTemp = ", Layers=4, Port(s)=7-10";
                                            }
                                            else
                                            {
                                                strTemp = ", Layers=7, Port(s)=7-13";
                                            }
                                            summaryLine += strTemp;
                                            break;
                                        case 7:
                                            if (lteDetPdcchTb2TbsCA[dataSetIndex] != -999)
                                            {
                                                strTemp = ", Layers=8, Port(s)=7-14";
                                                summaryLine += strTemp;
                                            }
                                            break;
                                    }
                                }

                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat0
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat4)
                                {
                                    // CSIReq is printed only for formats 0 and 4, as one digit.
                                    strTemp = string.Format(", CSIReq={0:D1}", (int)lteDetPdcchUlCqiRequestCA[dataSetIndex]);
                                    summaryLine += strTemp;
                                }

                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat0
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat1a
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2b
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat2c
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat4)
                                {
                                    // This applies to formats 0, 1A, 2B, 2C and 4, and only when
                                    // the value is not -999. Plain 1A qualifies, but the 1A random
                                    // access code is a separate value and does not.
                                    if (lteDetPdcchSrsRequestCA[dataSetIndex] != -999)
                                    {
                                        strTemp = string.Format(", SRSReq={0:D1}", (int)lteDetPdcchSrsRequestCA[dataSetIndex]);
                                        summaryLine += strTemp;
                                    }
                                }

                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat0
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat4)
                                {
                                    // RAType is printed only for formats 0 and 4, and is left out
                                    // when the value is -999.
                                    if (lteDetPdcchResourceAllocTypeCA[dataSetIndex] != -999)
                                    {
                                        strTemp = string.Format(", RAType={0:D1}", (int)lteDetPdcchResourceAllocTypeCA[dataSetIndex]);
                                        summaryLine += strTemp;
                                    }
                                }

                                if ((int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3
                                    || (int)lteDetPdcchDciFormatCA[dataSetIndex] == (int)DigDemodLTEPdcchDciFormat.DigDemodLTEPdcchDciFormat3a)
                                {
                                    // The format 3 and 3A TPC bits are joined the same way as the
                                    // resource block words: word1 is shifted left 23 bits and
                                    // word0 is added. The result is printed as 8 hex digits.
                                    int digDemodLtepdcchDciTpcSgl = 23;
                                    // For example, word0 = 3 and word1 = 2 give 3 + (2 << 23) =
                                    // 0x1000003, which X8 pads to 01000003.
                                    strTemp = string.Format(": TPC=0x{0:X8}", (int)lteDetPdcchFmt3TPCWord0CA[dataSetIndex]
                                        + ((int)lteDetPdcchFmt3TPCWord1CA[dataSetIndex] << digDemodLtepdcchDciTpcSgl));
                                    summaryLine += strTemp;
                                }

                                // Every PDCCH entry becomes its own section, so a subframe with
                                // several decoded grants adds several lines, each with the PDCCH
                                // attribute.
                                state[state.get_SubKey("SummaryValue", "Idx", ++sectionCount)] = summaryLine;
                                state[state.get_SubKey("SummaryValueAttrib", "Idx", sectionCount)] = ",,0,8,7,2";
                                state[state.get_SubKey("SummaryValueDataWidth", "Idx", sectionCount)] = summaryLine.Length;
                                state[state.get_SubKey("SummaryValueLblWidth", "Idx", sectionCount)] = 1;
                                // For example, the second entry of subframe 3 in frame 0 appends
                                // ,PDCCH_F0_SF3IE#1.
                                auxNames += string.Format(",PDCCH_F{0}_SF{1}IE#{2}", ant, subFrameIndex, pdcchCount);
                                auxUnits += ",";
                                // dataSetIndex moves along with pdcchCount so that each PDCCH slot
                                // in the subframe is read in order.
                                dataSetIndex++;
                            }
                        }
                    }
                }
               
            }

            // Section indices are 1-based and contiguous, so the index list runs from 1 to
            // sectionCount. A short can hold at most 32767 entries.
            short[] idx = new short[sectionCount];
            // idx[k] holds k + 1, so the array reads 1, 2, ..., sectionCount, matching the indices
            // used in the keys above.
            for (short idxCount = 1; idxCount <= sectionCount; idxCount++)
                idx[idxCount - 1] = idxCount;
            // The index, name and unit lists are written only after the loop, once sectionCount
            // and both strings are final.
            state["SummaryValueIdxs"] = idx;
            state["SummaryValueNames"] = auxNames;
            state["SummaryValueUnits"] = auxUnits;

            // Two zero floats are placed in the data vector as a placeholder. The summary content
            // lives entirely in the state keys written above.
            float[] aux = new float[2];
            aux[0] = 0.0f;
            aux[1] = 0.0f;
            // DataSet is called with aux.Length / 2, which is 1 here, before the two zero floats
            // are handed over through DataCopy.
            vector.DataSet(4, aux.Length / 2, true);
            vector.DataCopy = aux;
        }
    }
}
