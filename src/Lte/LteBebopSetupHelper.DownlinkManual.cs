/*
 * Turns the manual downlink user and allocation settings in the data dictionary into float vectors
 * stored under string keys in bebopVar. SetupDownlinkManual first calls AdjustVectorLenDL, which
 * counts allocations and slot-by-RB cells per frame and reallocates any vector whose length no
 * longer fits; only then does it write into those vectors by index. Per-user vectors are indexed
 * by user number, per-burst vectors by a running allocation counter, and per-RB vectors by a
 * running cell counter. When two-frame TDD analysis is on, the second frame has its own counters
 * and vectors. Both methods clamp RB indices to the same bound, so the counts used for sizing
 * match the number of entries written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements.Common;
using BriroDor.Physics;
using Keysight.SA.Physics;
using BriroDor.Vsa.LTE.UI;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Lte
{

    public partial class LteBebopSetupHelper
    {
        /// <summary>
        /// Fills the per-user, per-burst and per-RB vectors in bebopVar from the manual downlink
        /// user table. dlUserCount must not exceed the length of any user parameter array, because
        /// each one is indexed by UserRef with no bounds check of its own. Every vector is cast
        /// with (float[]) when it is accessed, so AdjustVectorLenDL has to create and size them
        /// first. Writing past a vector's end would throw IndexOutOfRangeException.
        /// </summary>
        private void SetupDownlinkManual(IDataDictionary data, IDictionary bebopVar, int dlUserCount, int numTxAntIndex, bool usePerAntennaEpre)
        {
            // Two-frame analysis is read only for TDD. Outside TDD, v2FrameAnalysis is false, so
            // every allocation goes to the first frame.
            bool v2FrameAnalysis = IsTdd ? 
                data.SafeGet<IBooleanParameter>("DemodLTETwoFrameAnalysisEnabled").Value : false;
            // Upper bound for RB indices. Allocation ends beyond it are clamped to this value
            // rather than dropped.
            int maxRb = data.SafeGet<IIntParameter>("MaxRbIndex").Value;

            // Must run before any write below. Passing false for isAutoRB makes the burst vectors
            // follow the allocation count and the RB vectors follow the total slot-by-RB cells,
            // rather than one entry per user. v2FrameAnalysis decides whether the second-frame
            // vectors are sized as well.
            AdjustVectorLenDL(data, bebopVar, dlUserCount, false, v2FrameAnalysis);

            // Each plain array holds one entry per user, while each Alloc_ array holds, for each
            // user, a list with one value per allocation.
            var DL_U_Precoding_Array = data.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_Precoding_Array");
            var DL_U_CodebookIdx_Array = data.SafeGet<IIntParameterArray>("DemodLTE_DL_U_CodebookIdx_Array");
            var DL_U_CW0_Enabled_Array = data.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_CW0_Enabled_Array");
            var DL_U_CW1_Enabled_Array = data.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_CW1_Enabled_Array");

            var DL_U_Include_Array = data.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_Include_Array");
            var DL_U_ModType_Array = data.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_ModType_Array");
            var DL_U_ModTypeCpl_Array = data.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_ModTypeCpl_Array");
            var DL_U_Alloc_ModType_Array = data.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_ModType_Array");
            var DL_U_CW1_ModType_Array = data.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_CW1_ModType_Array");
            var DL_U_CW1_ModTypeCpl_Array = data.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_CW1_ModTypeCpl_Array");
            var DL_U_Alloc_CW1_ModType_Array = data.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_CW1_ModType_Array");
            var DL_U_Boost_Array = data.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_DL_U_Boost_Array");
            var DL_U_BoostCpl_Array = data.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_BoostCpl_Array");
            var DL_U_Alloc_Boost_Array = data.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_Boost_Array");
            var DL_U_CW1_Boost_Array = data.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_DL_U_CW1_Boost_Array");
            var DL_U_CW1_BoostCpl_Array = data.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_CW1_BoostCpl_Array");
            var DL_U_Alloc_CW1_Boost_Array = data.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_CW1_Boost_Array");

            // With per-antenna EPRE, the boost sources are replaced and CW0 and CW1 point at the
            // same three arrays. Both codeword scale factors therefore come out equal for every
            // allocation.
            if (usePerAntennaEpre)
            {
                DL_U_Boost_Array = data.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_DL_U_PerAntennaEPRE_Array");
                DL_U_CW1_Boost_Array = DL_U_Boost_Array;
                DL_U_BoostCpl_Array = data.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_PerAntennaEPRECpl_Array");
                DL_U_CW1_BoostCpl_Array = DL_U_BoostCpl_Array;
                DL_U_Alloc_Boost_Array = data.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_PerAntennaEPRE_Array");
                DL_U_Alloc_CW1_Boost_Array = DL_U_Alloc_Boost_Array;
            }

            // These stay null outside TDD. They are read only when v2FrameAnalysis is true, and
            // that can happen only when IsTdd is set.
            IEnumParameterArray DL_U_FrameIndex_Array = null;
            IBooleanParameterArray DL_U_FrameIndexCpl_Array = null;
            IListParameterArray DL_U_Alloc_FrameIndex_Array = null;

            if (IsTdd)
            {
                DL_U_FrameIndex_Array = data.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_FrameIndex_Array");
                DL_U_FrameIndexCpl_Array = data.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_FrameIndexCpl_Array");
                DL_U_Alloc_FrameIndex_Array = data.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_FrameIndex_Array");
            }

            var DL_U_RNTI_Array = data.SafeGet<IIntParameterArray>("DemodLTE_DL_U_RNTI_Array");
            var DL_U_UERSInclude_Array = data.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_UERSInclude_Array");
            var DL_U_UERSActive_Array = data.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_UERSActive_Array");
            var DL_U_UERSBoost_Array = data.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_DL_U_UERSBoost_Array");
            var DL_U_UERSTxPortNo_Array = data.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_UERSTxPortNo_Array");
            var DL_U_UERSNScId_Array = data.SafeGet<IIntParameterArray>("DemodLTE_DL_U_UERSNScId_Array");
            // Start and end may be entered in either order for both RBs and slots; the pairs are
            // normalised inside the allocation loop.
            var DL_U_Alloc_RbStart_Array = data.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_RbStart_Array");
            var DL_U_Alloc_RbEnd_Array = data.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_RbEnd_Array");
            var DL_U_Alloc_SlotStart_Array = data.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_SlotStart_Array");
            var DL_U_Alloc_SlotEnd_Array = data.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_SlotEnd_Array");

            // Both flags are ORed over all users and stored once after the loop. includePXSCH
            // becomes true if any user is included, and use_UESpecificRS if any user has its
            // UE-specific RS active.
            bool includePXSCH = false;
            bool use_UESpecificRS = false;

            var DL_U_Count_Array = data.SafeGet<IIntParameterArray>("DemodLTE_DL_U_Count_Array");

            // ind and rbInd keep running across users, so each user's bursts follow the previous
            // user's in the flat vectors. For example, if user 0 has two allocations it fills
            // bursts 0 and 1, and user 1 starts at burst 2.
            int ind = 0;//burst index first frame
            int rbInd = 0;//resource block index first frame
            int ind2 = 0;//burst index second frame
            int rbInd2 = 0;//resource block index second frame

            // Per-user vectors are written at UserRef, while burst and RB vectors are written at
            // the shared running counters.
            for (int UserRef = 0; UserRef < dlUserCount; UserRef++)//User / preset number
            {
                // A user that is not included is still written out: its bursts occupy entries but
                // are flagged as disabled.
                bool combinedUserUse = (LteInclude)DL_U_Include_Array[UserRef].Value == LteInclude.Include;
                // AdjustVectorLenDL creates this key with dlUserCount entries, so after that call
                // this check holds.
                if (bebopVar.Contains("LocalLteUserEnbaledV"))
                {
                    ((float[])bebopVar["LocalLteUserEnbaledV"])[UserRef] = combinedUserUse ? 1 : 0;
                }
                includePXSCH |= combinedUserUse;

                // First handle the precoding
                int cwCount = 1;
                // When numTxAntIndex is 1 or less, the precoding setting is ignored and cwCount
                // stays 1. A precoding type not listed in the switch also leaves it at 1.
                if (numTxAntIndex > 1)
                {
                    switch ((LteUserPrecodingType)DL_U_Precoding_Array[UserRef].Value)
                    {
                        case LteUserPrecodingType.Off:
                            cwCount = 1;
                            break;
                        case LteUserPrecodingType.TxDiversity:
                            cwCount = 2;
                            break;
                        case LteUserPrecodingType.SpatialMultiplexing:
                            cwCount = 4;
                            break;
                    }
                }
                ((float[])bebopVar["lteDataBurstPrecodingV"])[UserRef] = cwCount;
                // layerCount is 1 only for spatial multiplexing (cwCount 4) and 0 for off or
                // transmit diversity. It is written to the layers vector and passed to
                // GetCodebookIndex. The codeword count and CDD are written as 1 for every user.
                int layerCount = (cwCount > 2 ? 1 : 0);
                ((float[])bebopVar["lteDataBurstNumLayersV"])[UserRef] = layerCount;
                ((float[])bebopVar["lteDataBurstCodewordsV"])[UserRef] = 1;
                ((float[])bebopVar["lteDataBurstCDDV"])[UserRef] = 1;
                ((float[])bebopVar["lteDataBurstCodebookIdxV"])[UserRef] = GetCodebookIndex(DL_U_CodebookIdx_Array[UserRef].Value, numTxAntIndex, layerCount);
                ((float[])bebopVar["lteDataBurstCW0EnabledV"])[UserRef] = DL_U_CW0_Enabled_Array[UserRef].Value ? 1 : 0;
                ((float[])bebopVar["lteDataBurstCW1EnabledV"])[UserRef] = DL_U_CW1_Enabled_Array[UserRef].Value ? 1 : 0;

                // Each user's active flag is stored and also ORed into the overall
                // use_UESpecificRS flag.
                use_UESpecificRS |= DL_U_UERSActive_Array[UserRef].Value;
                ((float[])bebopVar["lteUserSpecificRSActiveV"])[UserRef] = DL_U_UERSActive_Array[UserRef].Value ? 1 : 0;

                ((float[])bebopVar["lteUserRNTIV"])[UserRef] = DL_U_RNTI_Array[UserRef].Value;
                ((float[])bebopVar["lteUserSpecificRSIncludeV"])[UserRef] = (LteInclude)DL_U_UERSInclude_Array[UserRef].Value == LteInclude.Include ? 1 : 0;
                ((float[])bebopVar["lteUserSpecificRSAntennaPortIndexV"])[UserRef] = (int)DL_U_UERSTxPortNo_Array[UserRef].Value;
                ((float[])bebopVar["lteUserNscidV"])[UserRef] = DL_U_UERSNScId_Array[UserRef].Value;

                // Number of allocations for this user. Every per-allocation list read below needs
                // an entry at each AllocRef up to this count.
                int userAllocationCount = DL_U_Count_Array[UserRef].Value;
                // Each Cpl flag picks the source: if it is true, the user-level value applies to
                // all of this user's allocations; otherwise the per-allocation list value at
                // AllocRef is used.
                var modTypeCpl = DL_U_ModTypeCpl_Array[UserRef].Value;
                var modTypeCW1Cpl = DL_U_CW1_ModTypeCpl_Array[UserRef].Value;
                var boostCpl = DL_U_BoostCpl_Array[UserRef].Value;
                var boostCW1Cpl = DL_U_CW1_BoostCpl_Array[UserRef].Value;
                int frameIndex = 0;
                for (int AllocRef = 0; AllocRef < userAllocationCount; AllocRef++)//Allocation Number
                {
                    // Reset for each allocation so that each one picks its own frame.
                    frameIndex = 0;
                    if (v2FrameAnalysis)
                    {
                        // If the user's FrameIndexCpl flag is set, one frame index applies to all
                        // of the user's allocations; otherwise each allocation uses its own. Any
                        // index above 1 is folded into the second frame, so 2 becomes 1, matching
                        // the count in AdjustVectorLenDL.
                        frameIndex = DL_U_FrameIndexCpl_Array[UserRef].Value ? (int)DL_U_FrameIndex_Array[UserRef].Value : (int)DL_U_Alloc_FrameIndex_Array[UserRef].Value[AllocRef];
                        if (frameIndex > 1) frameIndex = 1;
                    }
                    int prbStart = (int)DL_U_Alloc_RbStart_Array[UserRef].Value[AllocRef];
                    int prbEnd = (int)DL_U_Alloc_RbEnd_Array[UserRef].Value[AllocRef];

                    int slotStart = (int)DL_U_Alloc_SlotStart_Array[UserRef].Value[AllocRef];
                    int slotEnd = (int)DL_U_Alloc_SlotEnd_Array[UserRef].Value[AllocRef];

                    // Reversed ranges are swapped, so RB start 10 with end 4 becomes 4..10.
                    // AdjustVectorLenDL counts the same span with Math.Abs, so the two sizes
                    // agree.
                    int tempSwap;
                    if (prbStart > prbEnd)
                    {
                        tempSwap = prbStart;
                        prbStart = prbEnd;
                        prbEnd = tempSwap;
                    }
                    if (slotStart > slotEnd)
                    {
                        tempSwap = slotStart;
                        slotStart = slotEnd;
                        slotEnd = tempSwap;
                    }

                    // Clamping happens after the swap. With maxRb 99, start 5 and end 120 become
                    // 5..99, which is 95 RBs; start 110 and end 120 become 99..99, a single RB.
                    // The clamp-then-Abs count in AdjustVectorLenDL gives the same numbers.
                    if (prbStart > maxRb)
                    {
                        prbStart = maxRb;
                    }
                    if (prbEnd > maxRb)
                    {
                        prbEnd = maxRb;
                    }

                    // Number of slot-by-RB cells in this allocation. For example, slots 2..3 with
                    // RBs 0..4 give 2*5 = 10, and rbInd advances by exactly this much below.
                    int len = (slotEnd - slotStart + 1) * (prbEnd - prbStart + 1);

                    // First-frame burst. The three layer enable flags are cleared for every burst.
                    if (frameIndex == 0)
                    {
                        ((float[])bebopVar["lteDataBurstEnabledV"])[ind] = combinedUserUse ? 1 : 0;
                        ((float[])bebopVar["lteDataBurstLayer1EnabledV"])[ind] = 0;
                        ((float[])bebopVar["lteDataBurstLayer2EnabledV"])[ind] = 0;
                        ((float[])bebopVar["lteDataBurstLayer3EnabledV"])[ind] = 0;

                        ((float[])bebopVar["lteDataBurstUserAllocV"])[ind] = UserRef + 1;
                        ((float[])bebopVar["lteDataBurstLengthV"])[ind] = len;

                        // The user number is stored 1-based as UserRef + 1. Cells are written
                        // slot-major, with the RB varying fastest: slots 0..1 with RBs 3..4 give
                        // (0,3), (0,4), (1,3), (1,4).
                        for (int SlotRef = slotStart; SlotRef <= slotEnd; SlotRef++)
                        {
                            for (int RBRef = prbStart; RBRef <= prbEnd; RBRef++)
                            {
                                ((float[])bebopVar["lteDataBurstSlotV"])[rbInd] = SlotRef;
                                ((float[])bebopVar["lteDataBurstRBV"])[rbInd++] = RBRef;
                            }
                        }

                        ((float[])bebopVar["lteDataBurstModFormatV"])[ind] = LteEnumConvertExtensions.BebopCast(modTypeCpl ?
                            (LteModFmt)DL_U_ModType_Array[UserRef].Value : (LteModFmt)DL_U_Alloc_ModType_Array[UserRef].Value[AllocRef]);
                        ((float[])bebopVar["lteDataBurstModFormatCW1V"])[ind] = LteEnumConvertExtensions.BebopCast(modTypeCW1Cpl ?
                            (LteModFmt)DL_U_CW1_ModType_Array[UserRef].Value : (LteModFmt)DL_U_Alloc_CW1_ModType_Array[UserRef].Value[AllocRef]);
                        // A boost in dB becomes a linear amplitude factor 10^(dB/20): 0 dB gives
                        // 1, 6 dB about 1.995 and -3 dB about 0.708.
                        double curBoost = boostCpl ?
                            DL_U_Boost_Array[UserRef].Value : (double)DL_U_Alloc_Boost_Array[UserRef].Value[AllocRef];
                        ((float[])bebopVar["lteDataBurstScaleFactorV"])[ind] = (float)Math.Pow(10, curBoost / 20);

                        // CW1 has its own Cpl flag. Its boost can therefore follow the user value
                        // while CW0 follows the allocation value, or the other way round.
                        curBoost = boostCW1Cpl ?
                            DL_U_CW1_Boost_Array[UserRef].Value : (double)DL_U_Alloc_CW1_Boost_Array[UserRef].Value[AllocRef];
                        ((float[])bebopVar["lteDataBurstScaleFactorCW1V"])[ind] = (float)Math.Pow(10, curBoost / 20);

                        // The UE-specific RS boost exists only per user, so every allocation of a
                        // user gets the same RS scale factor.
                        curBoost = (double)DL_U_UERSBoost_Array[UserRef].Value;
                        ((float[])bebopVar["lteDataBurstScaleFactorUESpecificRSV"])[ind] = (float)Math.Pow(10, curBoost / 20);
                        // One burst entry per allocation, so the final value of ind equals the
                        // first-frame allocation count used for sizing.
                        ind++;
                    }
                    else
                    {
                        ((float[])bebopVar["lteDataBurstEnabledSecondFrameV"])[ind2] = combinedUserUse ? 1 : 0;

                        ((float[])bebopVar["lteDataBurstUserAllocSecondFrameV"])[ind2] = UserRef + 1;
                        ((float[])bebopVar["lteDataBurstLengthSecondFrameV"])[ind2] = len;

                        // Second-frame bursts use their own counters, ind2 and rbInd2. They write
                        // only the enabled flag, user, length, RB/slot pairs, CW0 modulation, CW0
                        // scale and RS scale, which are exactly the second-frame vectors that
                        // AdjustVectorLenDL sizes.
                        for (int SlotRef = slotStart; SlotRef <= slotEnd; SlotRef++)
                        {
                            for (int RBRef = prbStart; RBRef <= prbEnd; RBRef++)
                            {
                                ((float[])bebopVar["lteDataBurstSlotSecondFrameV"])[rbInd2] = SlotRef;
                                ((float[])bebopVar["lteDataBurstRBSecondFrameV"])[rbInd2++] = RBRef;
                            }
                        }

                        ((float[])bebopVar["lteDataBurstModFormatSecondFrameV"])[ind2] = LteEnumConvertExtensions.BebopCast(modTypeCpl ?
                            (LteModFmt)DL_U_ModType_Array[UserRef].Value : (LteModFmt)DL_U_Alloc_ModType_Array[UserRef].Value[AllocRef]);
                        // Same dB-to-linear conversion as the first frame, using the CW0 boost
                        // source chosen by boostCpl.
                        double curBoost = boostCpl ?
                            DL_U_Boost_Array[UserRef].Value : (double)DL_U_Alloc_Boost_Array[UserRef].Value[AllocRef];
                        ((float[])bebopVar["lteDataBurstScaleFactorSecondFrameV"])[ind2] = (float)Math.Pow(10, curBoost / 20);

                        curBoost = (double)DL_U_UERSBoost_Array[UserRef].Value;
                        ((float[])bebopVar["lteDataBurstScaleFactorUESpecificRSSecondFrameV"])[ind2] = (float)Math.Pow(10, curBoost / 20);

                        // After the loop, ind2 equals the second-frame allocation count that was
                        // used to size these vectors.
                        ind2++;
                    }
                }
            }
            // Stored as bool rather than float, unlike the vectors. With zero users, both flags
            // stay false.
            bebopVar["lteEVMIncludePXSCH"] = includePXSCH;
            bebopVar["lteUseUESpecificRS"] = use_UESpecificRS;
        }

        /// <summary>
        /// Makes sure every vector that SetupDownlinkManual writes holds a float[] of the length it
        /// needs, replacing any that is not a float[] or has the wrong length with a new
        /// zero-filled array. Each group is checked through one representative key and reallocated
        /// as a whole, so the other keys in a group are taken to share its length. Arrays whose
        /// length already fits are kept along with their old contents.
        /// </summary>
        private void AdjustVectorLenDL(IDataDictionary data, IDictionary bebopVar, int userLen, bool isAutoRB, bool isTddMultiFrame)
        {
            // No need to check layers or codeword, since
            // they are the same for every user, and they will
            // get set next time we setup bebop.  Lengths are
            // different for every user, so we need to make sure
            // we're ok.
            float[] bebopArray = bebopVar["lteDataBurstPrecodingV"] as float[];
            // Per-user precoding group, with one entry per user.
            if (bebopArray == null || bebopArray.Length != userLen)
            {
                bebopVar["lteDataBurstPrecodingV"] = new float[userLen];
                bebopVar["lteDataBurstNumLayersV"] = new float[userLen];
                bebopVar["lteDataBurstCodewordsV"] = new float[userLen];
                bebopVar["lteDataBurstCDDV"] = new float[userLen];
                bebopVar["lteDataBurstCodebookIdxV"] = new float[userLen];
                bebopVar["lteDataBurstCW0EnabledV"] = new float[userLen];
                bebopVar["lteDataBurstCW1EnabledV"] = new float[userLen];
            }

            // Sized on its own, which also guarantees that the key exists for the Contains check
            // in SetupDownlinkManual.
            bebopArray = bebopVar["LocalLteUserEnbaledV"] as float[];
            if (bebopArray == null || bebopArray.Length != userLen)
            {
                bebopVar["LocalLteUserEnbaledV"] = new float[userLen];
            }

            // Per-user UE-specific RS group, sized to userLen.
            bebopArray = bebopVar["lteUserSpecificRSActiveV"] as float[];
            if (bebopArray == null || bebopArray.Length != userLen)
            {
                bebopVar["lteUserSpecificRSActiveV"] = new float[userLen];
                bebopVar["lteUserRNTIV"] = new float[userLen];
                bebopVar["lteUserSpecificRSIncludeV"] = new float[userLen];
                bebopVar["lteUserSpecificRSAntennaPortIndexV"] = new float[userLen];
                bebopVar["lteUserNscidV"] = new float[userLen];
            }

            // With isAutoRB, every burst and RB vector gets one entry per user.
            // SetupDownlinkManual passes false, so its sizing comes from the else branch.
            if (isAutoRB)
            {
                bebopArray = bebopVar["lteDataBurstEnabledV"] as float[];
                if (bebopArray == null || bebopArray.Length != userLen)
                {
                    bebopVar["lteDataBurstEnabledV"] = new float[userLen];
                    bebopVar["lteDataBurstLengthV"] = new float[userLen];
                    bebopVar["lteDataBurstUserAllocV"] = new float[userLen];
                    bebopVar["lteDataBurstLayer1EnabledV"] = new float[userLen];
                    bebopVar["lteDataBurstLayer2EnabledV"] = new float[userLen];
                    bebopVar["lteDataBurstLayer3EnabledV"] = new float[userLen];
                    bebopVar["lteDataBurstScaleFactorV"] = new float[userLen];
                    bebopVar["lteDataBurstScaleFactorCW1V"] = new float[userLen];
                    bebopVar["lteDataBurstModFormatV"] = new float[userLen];
                    bebopVar["lteDataBurstModFormatCW1V"] = new float[userLen];
                }

                bebopArray = bebopVar["lteDataBurstRBV"] as float[];
                if (bebopArray == null || bebopArray.Length != userLen)
                {
                    bebopVar["lteDataBurstRBV"] = new float[userLen];
                    bebopVar["lteDataBurstSlotV"] = new float[userLen];
                }

                bebopArray = bebopVar["lteDataBurstScaleFactorUESpecificRSV"] as float[];
                if (bebopArray == null || bebopArray.Length != userLen)
                {
                    bebopVar["lteDataBurstScaleFactorUESpecificRSV"] = new float[userLen];
                }
            }
            else
            {
                // Index 0 holds first-frame counts and index 1 second-frame counts. subframeLen
                // counts allocations (bursts), and subframeRB counts slot-by-RB cells.
                int[] subframeLen = new int[2];
                int[] subframeRB = new int[2];
                int maxRb = data.SafeGet<IIntParameter>("MaxRbIndex").Value;
                int frameIndex = 0;

                var dlUAllocCount = data.SafeGet<IIntParameterArray>("DemodLTE_DL_U_Count_Array");
                var dlUAllocRbStart = data.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_RbStart_Array");
                var dlUAllocRbEnd = data.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_RbEnd_Array");
                var dlUAllocSlotStart = data.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_SlotStart_Array");
                var dlUAllocSlotEnd = data.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_SlotEnd_Array");
                IEnumParameterArray DL_U_FrameIndex_Array = null;
                IBooleanParameterArray DL_U_FrameIndexCpl_Array = null;
                IListParameterArray DL_U_Alloc_FrameIndex_Array = null;

                // The frame-index arrays are read only for two-frame TDD; otherwise every
                // allocation is counted in frame 0.
                if (isTddMultiFrame)
                {
                    DL_U_FrameIndex_Array = data.SafeGet<IEnumParameterArray>("DemodLTE_DL_U_FrameIndex_Array");
                    DL_U_FrameIndexCpl_Array = data.SafeGet<IBooleanParameterArray>("DemodLTE_DL_U_FrameIndexCpl_Array");
                    DL_U_Alloc_FrameIndex_Array = data.SafeGet<IListParameterArray>("DemodLTE_DL_U_Alloc_FrameIndex_Array");
                }

                for (int userRef = 0; userRef < userLen; userRef++)//User / preset number
                {
                    int allocationsCount = dlUAllocCount[userRef].Value;
                    for (int AllocRef = 0; AllocRef < allocationsCount; AllocRef++)//Allocation Number
                    {
                        frameIndex = 0;
                        if (isTddMultiFrame)
                        {
                            frameIndex = DL_U_FrameIndexCpl_Array[userRef].Value ? (int)DL_U_FrameIndex_Array[userRef].Value : (int)DL_U_Alloc_FrameIndex_Array[userRef].Value[AllocRef];
                            if (frameIndex > 1) frameIndex = 1;
                        }
                        // Counted before the range is read, so each allocation adds exactly one
                        // burst whatever its span.
                        subframeLen[frameIndex]++;
                        int prbStart = (int)dlUAllocRbStart[userRef].Value[AllocRef];
                        int prbEnd = (int)dlUAllocRbEnd[userRef].Value[AllocRef];
                        int slotStart = (int)dlUAllocSlotStart[userRef].Value[AllocRef];
                        int slotEnd = (int)dlUAllocSlotEnd[userRef].Value[AllocRef];

                        // Clamped without swapping. The Math.Abs below makes a reversed range
                        // count the same as the swapped range in SetupDownlinkManual.
                        if (prbStart > maxRb)
                        {
                            prbStart = maxRb;
                        }

                        if (prbEnd > maxRb)
                        {
                            prbEnd = maxRb;
                        }

                        // For example, slots 3..1 with RBs 0..9 add (2+1)*(9+1) = 30 cells. With
                        // maxRb 5, the RB part becomes 6 and the total 18.
                        subframeRB[frameIndex] += ((Math.Abs(slotEnd - slotStart) + 1) * ((Math.Abs(prbEnd - prbStart) + 1)));
                    }//For allocation
                }//For user
                // At least one burst entry is kept. With no first-frame allocations the vectors
                // have length 1, and SetupDownlinkManual does not write that entry.
                if (subframeLen[0] == 0)
                {
                    subframeLen[0] = 1;
                }
                
                // The first-frame burst vectors are split into three groups, each keyed on its
                // first member and all sized to the allocation count.
                bebopArray = bebopVar["lteDataBurstEnabledV"] as float[];
                if (bebopArray == null || bebopArray.Length != subframeLen[0])
                {
                    bebopVar["lteDataBurstEnabledV"] = new float[subframeLen[0]];
                    bebopVar["lteDataBurstLengthV"] = new float[subframeLen[0]];
                    bebopVar["lteDataBurstUserAllocV"] = new float[subframeLen[0]];
                    bebopVar["lteDataBurstScaleFactorV"] = new float[subframeLen[0]];
                    bebopVar["lteDataBurstModFormatV"] = new float[subframeLen[0]];
                }

                bebopArray = bebopVar["lteDataBurstScaleFactorUESpecificRSV"] as float[];
                if (bebopArray == null || bebopArray.Length != subframeLen[0])
                {
                    bebopVar["lteDataBurstScaleFactorUESpecificRSV"] = new float[subframeLen[0]];
                }

                bebopArray = bebopVar["lteDataBurstLayer1EnabledV"] as float[];
                if (bebopArray == null || bebopArray.Length != subframeLen[0])
                {
                    bebopVar["lteDataBurstLayer1EnabledV"] = new float[subframeLen[0]];
                    bebopVar["lteDataBurstLayer2EnabledV"] = new float[subframeLen[0]];
                    bebopVar["lteDataBurstLayer3EnabledV"] = new float[subframeLen[0]];
                    bebopVar["lteDataBurstScaleFactorCW1V"] = new float[subframeLen[0]];
                    bebopVar["lteDataBurstModFormatCW1V"] = new float[subframeLen[0]];
                }

                // protection against an array of zero length
                if (subframeRB[0] == 0)
                {
                    subframeRB[0] = 1;
                }

                // RB and slot vectors share the cell count: two allocations of 10 and 6 cells give
                // a length of 16.
                bebopArray = bebopVar["lteDataBurstRBV"] as float[];
                if (bebopArray == null || bebopArray.Length != subframeRB[0])
                {
                    bebopVar["lteDataBurstRBV"] = new float[subframeRB[0]];
                    bebopVar["lteDataBurstSlotV"] = new float[subframeRB[0]];
                }

                // second frame
                if (isTddMultiFrame)
                {
                    // protection against an array of zero length
                    if (subframeLen[1] == 0)
                    {
                        subframeLen[1] = 1;
                    }
                    
                    // Second-frame vectors are handled only for two-frame TDD. With it off they
                    // are neither created nor resized here, and SetupDownlinkManual never writes
                    // them.
                    bebopArray = bebopVar["lteDataBurstEnabledSecondFrameV"] as float[];
                    if (bebopArray == null || bebopArray.Length != subframeLen[1])
                    {
                        bebopVar["lteDataBurstEnabledSecondFrameV"] = new float[subframeLen[1]];
                        bebopVar["lteDataBurstLengthSecondFrameV"] = new float[subframeLen[1]];
                        bebopVar["lteDataBurstUserAllocSecondFrameV"] = new float[subframeLen[1]];
                        bebopVar["lteDataBurstScaleFactorSecondFrameV"] = new float[subframeLen[1]];
                        bebopVar["lteDataBurstModFormatSecondFrameV"] = new float[subframeLen[1]];
                        bebopVar["lteDataBurstScaleFactorUESpecificRSSecondFrameV"] = new float[subframeLen[1]];
                    }
                   
                    // protection against an array of zero length
                    if (subframeRB[1] == 0)
                    {
                        subframeRB[1] = 1;
                    }

                    // Second-frame RB and slot vectors are sized to the second-frame cell count,
                    // which is at least 1.
                    bebopArray = bebopVar["lteDataBurstRBSecondFrameV"] as float[];
                    if (bebopArray == null || bebopArray.Length != subframeRB[1])
                    {
                        bebopVar["lteDataBurstRBSecondFrameV"] = new float[subframeRB[1]];
                        bebopVar["lteDataBurstSlotSecondFrameV"] = new float[subframeRB[1]];
                    }
                }
            }
        }
    }
}
