/*
 * Turns the analyzer's uplink LTE settings in an IDataDictionary into entries of the engine
 * dictionary bebopVar, and picks the uplink sync channel. SetupUplink first has AdjustVectorLenUL
 * size the float vectors. That sizing counts users, PUSCH instances, PUSCH resource blocks and
 * PUCCH instances with the same clamping the writes use. SetupUplink then fills the vectors for
 * the one auto-detected user or for every manual user, with counters that pack instance entries
 * across users. Last, it sets overall channel flags, settles syncTypeIndex (PRACH first, then
 * channel activity) and writes equalizer, channel-condition, frequency and decode settings that
 * apply whatever the user count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Agilent.Physics;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.Lte;
using BriroDor.Vsa.Assets;
using Keysight.SA.Data;
using Agilent.TMFrameworkInternal;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Lte
{
    public partial class LteBebopSetupHelper
    {
        /// <summary>
        /// Fills the engine's uplink entries in bebopVar from the analyzer settings, in either
        /// auto-detect mode or manual per-user mode. It also decides the sync channel through
        /// syncTypeIndex. Vector entries are written into float arrays that must already exist in
        /// bebopVar and be large enough, so AdjustVectorLenUL has to run before any of those
        /// writes.
        /// </summary>
        private void SetupUplink(IDataDictionary data, IDictionary bebopVar, bool rbAutoDetectEnabled,ref int syncTypeIndex)
        {
            // The engine gets one of only two modes here. A true rbAutoDetectEnabled gives
            // FullAutoDetect, and false gives Off. Other LteRbAutoDetectMode values are never
            // produced by this method.
            bebopVar["lteRbAutoDetectMode"] = rbAutoDetectEnabled?(int)LteRbAutoDetectMode.FullAutoDetect : (int)LteRbAutoDetectMode.Off;

            // These two booleans are copied straight through with no Contains check, unlike the
            // eMTC analysis flag below. They are written in both auto-detect and manual mode, and
            // whether any user exists makes no difference.
            bebopVar["lteULHalfSubcarShift"] = data.SafeGet<IBooleanParameter>("DemodLTEULHalfSubcarShift").Value;
            bebopVar["ltePuschDftSwap"] = data.SafeGet<IBooleanParameter>("DemodLTEPuschDftSwap").Value;

            // When the key is absent, this reads as false instead of failing. The other eMTC reads
            // below have no such guard and expect their keys to exist.
            bebopVar["lteMTCAnalysis"] = data.Contains("DemodEMTCAnalysis") ? data.SafeGet<IBooleanParameter>("DemodEMTCAnalysis").Value : false;
            // The four eMTC values are written whether or not lteMTCAnalysis came out true. Their
            // keys are read unconditionally, so each must be present in data even when eMTC
            // analysis is off.
            bebopVar["lteULNNBch"] = data.SafeGet<IIntParameter>("DemodEmtcConsecutiveSubframeNum").Value;
            bebopVar["ltePUSCHNabs"] = data.SafeGet<IIntParameter>("DemodEmtcPuschTxSpan").Value;
            bebopVar["lteCEMode"] = data.SafeGet<IEnumParameter>("DemodEmtcCeModeUplink").Value;
            bebopVar["lteAbsoluteSubframeNumber"] = data.SafeGet<IIntParameter>("DemodEmtcPuschAbsSubFrameNum").Value;

            // Auto-detect always describes exactly one user, so the configured manual user count
            // only matters when auto-detect is off.
            int ulUserCount = rbAutoDetectEnabled ? 1 : data.SafeGet<IIntParameter>("DemodLTE_UL_Count").Value;
            // A count of zero or less skips all channel setup. The else branch then turns every
            // channel off and falls back to PUSCH sync.
            if (ulUserCount > 0)
            {

                // This flag is true whenever at least one user is configured. The else branch at
                // the end of this block sets it false, so the engine only runs data-burst analysis
                // with users present.
                bebopVar["lteUseDataBurstAnalysis"] = true;
                // Resizes the per-user vectors for ulUserCount before the indexed writes below.
                // Moving it after them would index arrays of the old length.
                AdjustVectorLenUL(data, bebopVar, ulUserCount, rbAutoDetectEnabled);
                // These four flags end up true when the channel is active for any user. In
                // auto-detect they come from user 1 alone, and in manual mode each user's active
                // flag is ORed in. Both branches leave them for the shared code after the
                // branches, which writes ltePUSCHActive and the others and chooses the sync type.
                bool prachFlag = false;
                bool puschFlag = false;
                bool pucchFlag = false;
                bool srsFlag = false;

                // In auto-detect every per-user and per-burst vector is written only at index 0,
                // and the RB and slot vectors from index 0 up. This matches AdjustVectorLenUL,
                // which in this mode sizes per-user and burst groups to 1 and the PUSCH RB group
                // to the clamped range width.
                if (rbAutoDetectEnabled)
                {
                    // Power-level auto-detection is only written in this branch. In manual mode
                    // the lteAutoDetectPowerLevels entry keeps whatever value bebopVar already
                    // held.
                    bebopVar["lteAutoDetectPowerLevels"] = data.SafeGet<IBooleanParameter>("DemodLTEAutoDetectULPowerLevels").Value;
                    // The PUSCH include flags start false and are read only when PUSCH is active
                    // for user 1. An inactive PUSCH therefore never adds its data or DMRS to the
                    // EVM, even if its include settings say Include.
                    bool includeDataRs = false;
                    bool includeDataBurst = false;
                    puschFlag = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_Active").Value;
                    if (puschFlag == true)
                    {
                        // Each include setting is an enum parameter compared against
                        // LteInclude.Include. Any other value of that enum counts as not included.
                        includeDataBurst = data.SafeGet<IEnumParameter>("PuschAutoInclude").Value == (EnumValue<LteInclude>)LteInclude.Include;
                        includeDataRs = data.SafeGet<IEnumParameter>("PuschDmrsAutoInclude").Value == (EnumValue<LteInclude>)LteInclude.Include;
                    }

                    bool includeCtlRs = false;
                    bool includeCtlBurst = false;
                    // PUCCH follows the same pattern as PUSCH. Its burst and DMRS include flags
                    // are only read when PUCCH is active, and otherwise stay false.
                    pucchFlag = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_Active").Value;
                    if (pucchFlag == true)
                    {
                        includeCtlBurst = data.SafeGet<IEnumParameter>("PucchAutoInclude").Value == (EnumValue<LteInclude>)LteInclude.Include;
                        includeCtlRs = data.SafeGet<IEnumParameter>("PucchDmrsAutoInclude").Value == (EnumValue<LteInclude>)LteInclude.Include;
                    }

                    // SRS and PRACH use a ternary for the same guard. When the channel is
                    // inactive, its include flag is false without reading the include parameter.
                    srsFlag = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_SRS_Active").Value;
                    bool includeSrs = srsFlag ? data.SafeGet<IEnumParameter>("SrsAutoInclude").Value == (EnumValue<LteInclude>)LteInclude.Include : false;
                    prachFlag = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PRACH_Active").Value;

                    bool includePRACH = prachFlag ? data.SafeGet<IEnumParameter>("PrachAutoInclude").Value == (EnumValue<LteInclude>)LteInclude.Include : false;

                    // An active PRACH takes over the EVM, so every other channel's include flag is
                    // cleared even if the user asked to include it. Only includePRACH can stay
                    // true here.
                    if (prachFlag == true)
                    {
                        includeDataBurst = false;
                        includeDataRs = false;
                        includeCtlBurst = false;
                        includeCtlRs = false;
                        includeSrs = false;
                    }

                    // User numbers sent to the engine are 1-based. Auto-detect only has one user,
                    // so the selection is fixed at 1, while manual mode writes ulUser + 1 for the
                    // chosen user.
                    bebopVar["lteUlSelectedUser"] = 1;
                    // These six EVM include entries are plain booleans, not vectors. After the
                    // PRACH override above, either includePRACH is the only one that can be true,
                    // or PRACH is inactive and the other five follow their own include settings.
                    bebopVar["lteEVMIncludePXSCH"] = includeDataBurst;
                    bebopVar["lteEVMIncludeRS"] = includeDataRs;
                    bebopVar["lteEVMIncludePXCCH"] = includeCtlBurst;
                    bebopVar["lteEVMIncludePUCCHRS"] = includeCtlRs;
                    bebopVar["lteEVMIncludePRACH"] = includePRACH;
                    bebopVar["lteEVMIncludeSRS"] = includeSrs;

                    ((float[])bebopVar["lteULUserCellIDV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_CellID").Value;
                    ((float[])bebopVar["lteULUserRntiV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_RNTI").Value;
                    ((float[])bebopVar["lteULUserSystemFrameNumberV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SysFrameNo").Value;
                    ((float[])bebopVar["lteULUserGrpHopV"])[0] = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_GroupHop").Value ? 1 : 0;
                    ((float[])bebopVar["lteULUserSeqHopV"])[0] = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_SeqHop").Value ? 1 : 0;

                    ((float[])bebopVar["ltePUSCHUseChannelParamsV"])[0] = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_UseChParams").Value ? 1 : 0;
                    ((float[])bebopVar["ltePUSCHnDMRS1V"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_nDMRS1").Value;
                    ((float[])bebopVar["ltePUSCHnDMRS2V"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_nDMRS2").Value;
                    ((float[])bebopVar["ltePUSCHDeltaSSV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_Delta_ss").Value;
                    // The advanced-only DMRS and cyclic-shift fields are written only when IsAdv
                    // is set. Otherwise those vector slots keep whatever they held before.
                    if (IsAdv)
                    {
                        ((float[])bebopVar["ltePUSCHUseCSFieldIndexV"])[0] = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_UseCSFromDCI").Value ? 1 : 0;
                        ((float[])bebopVar["ltePUSCHCSFieldIndexV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_CSFieldFromDCI").Value;
                        ((float[])bebopVar["ltePUSCHDmrsLayerV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_PuschLayerIdx").Value;
                        ((float[])bebopVar["ltePUSCHDMRSOCCV"])[0] = data.SafeGetValue<LteOcc>("DemodLTE_Auto_UL_U1_PUSCH_OCC").BebopCast();
                    }

                    // The hopping enum is mapped to engine codes 1 to 9 in the order the cases are
                    // listed. Off gives 1, the first Type1 inter-subframe setting gives 2, and the
                    // two Type2 settings give 8 and 9.
                    int freqHop = 1;
                    LtePUSCHFreqHopping freqHopType = (LtePUSCHFreqHopping)data.SafeGet<IEnumParameter>("DemodLTE_Auto_UL_U1_PUSCH_FreqHopping").Value;
                    // Any hopping value not listed keeps the default of 1, the same code as
                    // hopping off.
                    switch (freqHopType)
                    {
                        case LtePUSCHFreqHopping.PUSCHFreqHoppingOff:
                            freqHop = 1;
                            break;
                        case LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1InterSF00:
                            freqHop = 2;
                            break;
                        case LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1IntraInterSF00:
                            freqHop = 3;
                            break;
                        case LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1InterSF01:
                            freqHop = 4;
                            break;
                        case LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1IntraInterSF01:
                            freqHop = 5;
                            break;
                        case LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1InterSF10:
                            freqHop = 6;
                            break;
                        case LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1IntraInterSF10:
                            freqHop = 7;
                            break;
                        case LtePUSCHFreqHopping.PUSCHFreqHoppingOffType2InterSF:
                            freqHop = 8;
                            break;
                        case LtePUSCHFreqHopping.PUSCHFreqHoppingOffType2IntraInterSF:
                            freqHop = 9;
                            break;
                    }
                    ((float[])bebopVar["ltePUSCHFreqHoppingV"])[0] = freqHop;

                    // rbMax is the upper bound for every RB value below. RB start and end are
                    // capped at rbMax, while hopping offset and N_sb are capped at rbMax + 1. The
                    // PUCCH resource-index cap is also derived from rbMax.
                    int rbMax = data.SafeGet<IIntParameter>("MaxRbIndex").Value;
                    int rbOffset = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_FreqHopOffset").Value;
                    // The hopping offset may equal rbMax + 1 but not go above it. For example,
                    // with rbMax 99, an offset of 120 becomes 100.
                    if (rbOffset > (rbMax + 1))
                        rbOffset = rbMax + 1;
                    ((float[])bebopVar["ltePUSCHFreqHoppingOffsetV"])[0] = rbOffset;

                    // N_sb is read from the auto-detect user 1 key and, like the offset, is only
                    // limited from above.
                    int rbNsb = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_FreqHopNsb").Value;
                    // N_sb uses the same rbMax + 1 ceiling as the hopping offset.
                    if (rbNsb > (rbMax + 1))
                        rbNsb = rbMax + 1;
                    ((float[])bebopVar["ltePUSCHFreqHoppingNsbV"])[0] = rbNsb;

                    ((float[])bebopVar["ltePUSCHSyncSlotModeV"])[0] =
                        data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_AutoSync").Value ? 1 : 2;
                    ((float[])bebopVar["ltePUSCHSyncSlotV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_SyncSlot").Value;

                    ((float[])bebopVar["lteDataBurstActiveV"])[0] = puschFlag ? 1 : 0;
                    ((float[])bebopVar["lteDataBurstEnabledV"])[0] = (includeDataRs || includeDataBurst) ? 1 : 0;


                    ////////////////////////////////////////////
                    // RB & ModType & gain & alpha & seq & cycl
                    ////////////////////////////////////////////
                    int rbStart = 0;
                    // rbStart and rbEnd are reused later for PUCCH, so they are declared here at
                    // branch scope and not inside the PUSCH block.
                    int rbEnd = 0;
                    // With PUSCH inactive, the range stays at 0..0. The loop below then still
                    // writes one entry, RB 0 with length 1.
                    if (puschFlag == true)
                    {
                        // Each end is capped at rbMax before the swap. For example, with rbMax 49,
                        // a start of 60 and an end of 40 become 49 and 40, then swap to 40..49,
                        // giving 10 RBs.
                        rbStart = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_RbStart").Value;
                        rbEnd = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_RbEnd").Value;
                        if (rbStart > rbMax)
                            rbStart = rbMax;
                        if (rbEnd > rbMax)
                            rbEnd = rbMax;
                        // A reversed range is swapped so the loop runs upward. For example, a
                        // start of 10 and end of 4 become 4..10, giving a length of 7.
                        if (rbStart > rbEnd)
                        {
                            // A plain three-step swap through n; afterwards rbStart is never
                            // greater than rbEnd, so the loop below runs at least once.
                            int n = rbStart;
                            rbStart = rbEnd;
                            rbEnd = n;
                        }
                    }
                    // cnt indexes lteDataBurstRBV and lteDataBurstSlotV. AdjustVectorLenUL sized
                    // them to the absolute difference of the same clamped ends plus one, so the
                    // loop fills exactly that many entries. With PUSCH inactive, one entry is
                    // written into a vector of length 1.
                    int cnt = 0;
                    // Auto-detect always uses slot 0 for every data-burst RB. The RB and slot
                    // vectors grow with the range width, while the length vector holds one count
                    // at index 0.
                    for (int rb = rbStart; rb <= rbEnd; rb++)
                    {
                        ((float[])bebopVar["lteDataBurstRBV"])[cnt] = rb;
                        ((float[])bebopVar["lteDataBurstSlotV"])[cnt++] = 0;
                    }
                    ((float[])bebopVar["lteDataBurstLengthV"])[0] = rbEnd - rbStart + 1;

                    ((float[])bebopVar["lteDataBurstModFormatV"])[0] = 1;
                    // Converts a dB boost to a linear amplitude ratio as 10^(dB/20). For example,
                    // 6 dB gives about 1.995 and 0 dB gives 1.
                    double ampLinear = Math.Pow(10.0, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_PUSCH_Boost").Value / 20.0);
                    ((float[])bebopVar["lteDataBurstScaleFactorV"])[0] = (float)ampLinear;
                    ((float[])bebopVar["ltePUSCHDmrsAlphaV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_DmrsAlpha").Value;
                    ((float[])bebopVar["ltePUSCHDmrsGroupNumberV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_DmrsGroup").Value;
                    ((float[])bebopVar["ltePUSCHDmrsSeqNumberV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_DmrsSeq").Value;
                    // ampLinear is reused for each dB-to-linear conversion in this branch. Each
                    // write reads it right after it is recomputed, so no earlier value leaks into
                    // a later scale factor.
                    ampLinear = Math.Pow(10.0, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_PUSCH_DmrsPower").Value / 20.0);
                    ((float[])bebopVar["ltePUSCHDmrsScaleFactorV"])[0] = (float)ampLinear;
                    ((float[])bebopVar["ltePUSCHMirroringV"])[0] = 0;
                    ((float[])bebopVar["lteDataBurstUserAllocV"])[0] = 1;

                    ////////////////////////////////////////////
                    // PUCCH setup
                    ////////////////////////////////////////////
                    ((float[])bebopVar["ltePUCCHUseChannelParamsV"])[0] = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_UseChParams").Value ? 1 : 0;
                    ((float[])bebopVar["lteAutoDetectPUCCHV"])[0] = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_AutoDetectParams").Value ? 1 : 0;
                    ((float[])bebopVar["ltePUCCHNRB2V"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_N_RB2").Value;
                    ((float[])bebopVar["ltePUCCHNCS1V"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_N_CS1").Value;
                    ((float[])bebopVar["ltePUCCHDeltaShiftV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_Delta_shift").Value;

                    // The PUCCH resource index is capped at 12 per RB across all RBs, minus one.
                    // For example, rbMax 99 gives a cap of 1199. N2 below uses the same cap.
                    int n1Idx_Max = ((rbMax + 1) * 12) - 1;
                    // N1 and N2 are only capped from above against n1Idx_Max. A value at or below
                    // the cap passes through unchanged.
                    int n1value = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_N1").Value;
                    if (n1value > n1Idx_Max)
                        n1value = n1Idx_Max;

                    ((float[])bebopVar["ltePUCCHN1V"])[0] = n1value;

                    int n2value = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_N2").Value;
                    if (n2value > n1Idx_Max)
                        n2value = n1Idx_Max;
                    ((float[])bebopVar["ltePUCCHN2V"])[0] = n2value;

                    // N3 is only sent for the advanced variant. In other variants the ltePUCCHN3V
                    // slot keeps its previous content, and AdjustVectorLen keeps that content when
                    // the length is unchanged.
                    if (IsAdv)
                    {
                        int n3value = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_N3").Value;
                        // N3 has a fixed cap of 549 that does not depend on the RB count.
                        if (n3value > 549)
                            n3value = 549;
                        ((float[])bebopVar["ltePUCCHN3V"])[0] = n3value;
                    }

                    ((float[])bebopVar["ltePUCCHSyncSlotModeV"])[0] = (data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_AutoSync").Value) ? 1 : 2;
                    // The PUCCH sync slot is read once and used twice: as the sync-slot vector
                    // entry, and as the slot tag for every PUCCH RB entry written by the loop
                    // below.
                    int syncSlot = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_SyncSlot").Value;
                    ((float[])bebopVar["ltePUCCHSyncSlotV"])[0] = syncSlot;

                    ((float[])bebopVar["ltePUCCHActiveV"])[0] = pucchFlag ? 1 : 0;
                    ((float[])bebopVar["ltePUCCHEnabledV"])[0] = (includeCtlRs || includeCtlBurst) ? 1 : 0;
                    // The RB range is reset after the PUSCH loop so that PUCCH starts from 0..0
                    // when PUCCH is inactive.
                    rbStart = 0;
                    rbEnd = 0;
                    // PUCCH in auto-detect reads only a start RB. No end RB parameter is used,
                    // because the range is forced to a single RB.
                    if (pucchFlag == true)
                    {
                        rbStart = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_RbStart").Value;
                        if (rbStart > rbMax)
                            rbStart = rbMax;
                        // PUCCH takes a single RB in auto-detect, so the loop below writes exactly
                        // one entry, tagged with the PUCCH sync slot.
                        rbEnd = rbStart;
                    }
                    // cnt is restarted because the PUCCH RB and slot vectors are separate from the
                    // PUSCH ones and are filled from index 0. AdjustVectorLenUL gives them one
                    // entry in auto-detect, which is what this loop writes.
                    cnt = 0;
                    for (int rb = rbStart; rb <= rbEnd; rb++)
                    {
                        ((float[])bebopVar["ltePUCCHRBV"])[cnt] = rb;
                        ((float[])bebopVar["ltePUCCHSlotV"])[cnt++] = syncSlot;
                    }
                    ((float[])bebopVar["ltePUCCHLengthV"])[0] = rbEnd - rbStart + 1;

                    ((float[])bebopVar["ltePUCCHFormatV"])[0] = ((LteAFormatType)data.SafeGet<IEnumParameter>("DemodLTE_Auto_UL_U1_PUCCH_PucchFormat").Value).BebopCast();
                    ((float[])bebopVar["ltePUCCHAlphaV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_Alpha").Value;
                    ((float[])bebopVar["ltePUCCHOSIdxV"])[0] = ((LteOsIndexType)data.SafeGet<IEnumParameter>("DemodLTE_Auto_UL_U1_PUCCH_Os").Value).BebopCast();
                    // The PUCCH boost and DMRS power use the same 10^(dB/20) conversion as PUSCH.
                    // For example, -3 dB gives about 0.708.
                    ampLinear = Math.Pow(10.0, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_PUCCH_Boost").Value / 20.0);
                    ((float[])bebopVar["ltePUCCHScaleFactorV"])[0] = (float)ampLinear;
                    ((float[])bebopVar["ltePUCCHDmrsGroupNumberV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_DmrsGroup").Value;
                    ampLinear = Math.Pow(10.0, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_PUCCH_DmrsPower").Value / 20.0);
                    ((float[])bebopVar["ltePUCCHDmrsScaleFactorV"])[0] = (float)ampLinear;
                    ((float[])bebopVar["ltePUCCHUserAllocV"])[0] = 1;


                    ////////////////////////////////////////////
                    // PRACH setup
                    ////////////////////////////////////////////

                    ((float[])bebopVar["ltePRACHActiveV"])[0] = prachFlag ? 1 : 0;
                    ((float[])bebopVar["ltePRACHFirstRBV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PRACH_FirstRB").Value;
                    ((float[])bebopVar["ltePRACHConfigIdxV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PRACH_ConfigIdx").Value;
                    ((float[])bebopVar["ltePRACHLogicalRootSeqIdxV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PRACH_RootSeqIdx").Value;
                    ((float[])bebopVar["ltePRACHCyclicShiftSetV"])[0] = ((LtePrachCyclicShiftSet)data.SafeGet<IEnumParameter>("DemodLTE_Auto_UL_U1_PRACH_CSSet").Value) == LtePrachCyclicShiftSet.Unrestrict ? 1 : 2;
                    ((float[])bebopVar["ltePRACHCyclicShiftConfigV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PRACH_CSConfig").Value;
                    ((float[])bebopVar["ltePRACHPreambleIDV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PRACH_PreambleID").Value;
                    // PRACH has a single boost and no DMRS power, so only one scale factor is
                    // written for it.
                    ampLinear = Math.Pow(10.0, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_PRACH_Boost").Value / 20.0);
                    ((float[])bebopVar["ltePRACHScaleFactorV"])[0] = (float)ampLinear;

                    ////////////////////////////////////////////
                    // SRS setup
                    ////////////////////////////////////////////

                    ((float[])bebopVar["lteSRSActiveV"])[0] = srsFlag ? 1 : 0;
                    ((float[])bebopVar["lteSRSSyncSlotModeV"])[0] =
                        data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_SRS_AutoSync").Value ? 1 : 2;
                    ((float[])bebopVar["lteSRSSyncSlotV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_SyncSlot").Value;
                    ((float[])bebopVar["lteSRSCyclicShiftV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_CyclicShift").Value;
                    ((float[])bebopVar["lteSRSBandwidthConfigV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_BWConfig").Value;
                    ((float[])bebopVar["lteSRSBandwidthV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_BW").Value;
                    ((float[])bebopVar["lteSRSSubcarOffsetV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_SubcarOffset").Value;
                    ((float[])bebopVar["lteSRSHoppingBandwidthV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_HoppingBW").Value;
                    ((float[])bebopVar["lteSRSFreqDomainPositionV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_FreqDomainPos").Value;
                    ((float[])bebopVar["lteSRSSubframeConfigV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_SubframeConfig").Value;
                    // The SRS boost is converted like the others. The SRS fields are written
                    // whether or not SRS is active, and lteSRSActiveV carries the active state
                    // separately.
                    ampLinear = Math.Pow(10.0, data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_SRS_Boost").Value / 20.0);
                    ((float[])bebopVar["lteSRSScaleFactorV"])[0] = (float)ampLinear;
                    ((float[])bebopVar["lteSRSConfigurationIndexV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_ConfigIdx").Value;
                    // The TDD-only PRACH and SRS fields are written only for TDD. In FDD those
                    // slots are left untouched.
                    if (IsTdd)
                    {
                        ((float[])bebopVar["ltePRACHSyncResourceV"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PRACH_SyncResource").Value;
                        ((float[])bebopVar["lteSRSMaxUpPtsV"])[0] = data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_SRS_MaxUpPTS").Value ? 1 : 0;
                        ((float[])bebopVar["lteSRSNraS1V"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_NraS1").Value;
                        ((float[])bebopVar["lteSRSNraS6V"])[0] = data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_NraS6").Value;
                    }
                }// auto detect
                else
                {
                    // Manual mode walks every configured user. The four counters below index
                    // flattened vectors shared by all users, so their entries are packed back to
                    // back in user order.
                    int rbMax = data.SafeGet<IIntParameter>("MaxRbIndex").Value;
                    // The V-suffixed booleans hold the include flags of the user chosen for the
                    // EVM. prachSelectedV becomes true as soon as any user is chosen, not only for
                    // PRACH. From then on it blocks every later user's include reads.
                    bool includeDataBurstV = false,
                        includeDataRsV = false,
                        includeCtlBurstV = false,
                        includeCtlRsV = false,
                        includePRACHV = false,
                        includeSrsV = false,
                        prachSelectedV = false;
                    // dataBurstCnt counts PUSCH instances and dataBurstRBCnt counts PUSCH RB/slot
                    // pairs. ctlRbCnt counts PUCCH instances and possibleCtrlRbCnt counts PUCCH
                    // RB/slot pairs. None of them is reset between users, so user 2's entries
                    // follow directly after user 1's. This is the layout AdjustVectorLenUL sizes
                    // for.
                    int dataBurstCnt = 0,
                        dataBurstRBCnt = 0,
                        ctlRbCnt = 0,
                        possibleCtrlRbCnt = 0;

                    // The loop also ORs each user's active flags into puschFlag, pucchFlag,
                    // srsFlag and prachFlag, and it chooses the single user whose include flags
                    // drive the EVM.
                    for (int ulUser = 0; ulUser < ulUserCount; ulUser++)
                    {
                        // include collects whether this user qualifies for selection. PUSCH sets
                        // it with plain assignment, and later channels OR into it. It starts false
                        // so an unselected user with nothing active stays out.
                        bool include = false;
                        bool ctlBurstFlag = false;
                        bool ctlRsFlag = false;
                        ((float[])bebopVar["lteULUserCellIDV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_CellID_Array")[ulUser].Value;
                        ((float[])bebopVar["lteULUserRntiV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_RNTI_Array")[ulUser].Value;
                        ((float[])bebopVar["lteULUserSystemFrameNumberV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SysFrameNo_Array")[ulUser].Value;
                        ((float[])bebopVar["lteULUserGrpHopV"])[ulUser] = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_GroupHop_Array")[ulUser].Value ? 1 : 0;
                        ((float[])bebopVar["lteULUserSeqHopV"])[ulUser] = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_SeqHop_Array")[ulUser].Value ? 1 : 0;

                        ///////////////////////////////
                        // PUSCH Setup
                        ///////////////////////////////
                        bool includeDataRs = false;
                        // The PUSCH include flags and includeAny are fresh per user. They are only
                        // read when the user's PUSCH is active and no user has been selected yet.
                        bool includeDataBurst = false;
                        bool puschActive = false;
                        bool includeAny = false;
                        puschActive = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_Active_Array")[ulUser].Value;
                        // The overall PUSCH flag becomes true if any user's PUSCH is active. This
                        // holds even for a user whose instance count is zero, and even after
                        // another user was selected.
                        puschFlag |= puschActive;
                        // Once a user has been selected (prachSelectedV), later users' include
                        // flags stay false. Their vectors are still filled in.
                        if (puschActive && !prachSelectedV)
                        {
                            // includeAny starts from the burst include and is then ORed with the
                            // DMRS include. The user qualifies through PUSCH if either is set.
                            includeDataBurst = data.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUSCH_Include_Array")[ulUser].Value == (EnumValue<LteInclude>)LteInclude.Include;
                            includeAny = includeDataBurst;
                            includeDataRs = data.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUSCH_IncludeDmrs_Array")[ulUser].Value == (EnumValue<LteInclude>)LteInclude.Include;
                            includeAny |= includeDataRs;
                            // A lone user counts as included even when none of its channels are
                            // marked Include.
                            include = ulUserCount == 1 || includeAny;
                        }
                        ((float[])bebopVar["ltePUSCHUseChannelParamsV"])[ulUser] = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_UseChParams_Array")[ulUser].Value ? 1 : 0;
                        ((float[])bebopVar["ltePUSCHnDMRS1V"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_nDMRS1_Array")[ulUser].Value;
                        ((float[])bebopVar["ltePUSCHnDMRS2V"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_nDMRS2_Array")[ulUser].Value;
                        ((float[])bebopVar["ltePUSCHDeltaSSV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_Delta_ss_Array")[ulUser].Value;
                        // Advanced-only PUSCH fields are written per user. In other variants those
                        // slots keep their previous values.
                        if (IsAdv)
                        {
                            ((float[])bebopVar["ltePUSCHUseCSFieldIndexV"])[ulUser] = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_UseCSFromDCI_Array")[ulUser].Value ? 1 : 0;
                            ((float[])bebopVar["ltePUSCHCSFieldIndexV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_CSFieldFromDCI_Array")[ulUser].Value;
                            ((float[])bebopVar["ltePUSCHDmrsLayerV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_PuschLayerIdx_Array")[ulUser].Value;
                            ((float[])bebopVar["ltePUSCHDeltaSSV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_Delta_ss_Array")[ulUser].Value;

                            // The OCC is mapped explicitly instead of through BebopCast as in
                            // auto-detect. +1+1 gives 1 and +1-1 gives 2, and any other value
                            // leaves the default of 1.
                            var locl = data.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUSCH_OCC_Array")[ulUser];
                            int occ = 1;
                            switch ((LteOcc)locl.Value)
                            {
                                case LteOcc.OCCPlus1Plus1:
                                    occ = 1;
                                    break;
                                case LteOcc.OCCPlus1Minus1:
                                    occ = 2;
                                    break;
                                default:
                                    break;
                            }
                            ((float[])bebopVar["ltePUSCHDMRSOCCV"])[ulUser] = occ;
                        }
                        // This uses the same hopping-code table as auto-detect, applied to this
                        // user's entry. A value not listed gives 1.
                        int freqHop = 1;
                        LtePUSCHFreqHopping freqHopType = (LtePUSCHFreqHopping)data.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUSCH_FreqHopping_Array")[ulUser].Value;
                        switch (freqHopType)
                        {
                            case LtePUSCHFreqHopping.PUSCHFreqHoppingOff:
                                freqHop = 1;
                                break;
                            case LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1InterSF00:
                                freqHop = 2;
                                break;
                            case LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1IntraInterSF00:
                                freqHop = 3;
                                break;
                            case LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1InterSF01:
                                freqHop = 4;
                                break;
                            case LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1IntraInterSF01:
                                freqHop = 5;
                                break;
                            case LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1InterSF10:
                                freqHop = 6;
                                break;
                            case LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1IntraInterSF10:
                                freqHop = 7;
                                break;
                            case LtePUSCHFreqHopping.PUSCHFreqHoppingOffType2InterSF:
                                freqHop = 8;
                                break;
                            case LtePUSCHFreqHopping.PUSCHFreqHoppingOffType2IntraInterSF:
                                freqHop = 9;
                                break;
                        }
                        ((float[])bebopVar["ltePUSCHFreqHoppingV"])[ulUser] = freqHop;

                        // The per-user hopping offset and N_sb use the same rbMax + 1 ceiling as
                        // auto-detect. For example, rbMax 24 caps 30 to 25.
                        int rbOffset = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_FreqHopOffset_Array")[ulUser].Value;
                        if (rbOffset > (rbMax + 1))
                            rbOffset = rbMax + 1;
                        ((float[])bebopVar["ltePUSCHFreqHoppingOffsetV"])[ulUser] = rbOffset;

                        int rbNsb = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_FreqHopNsb_Array")[ulUser].Value;
                        if (rbNsb > (rbMax + 1))
                            rbNsb = rbMax + 1;
                        ((float[])bebopVar["ltePUSCHFreqHoppingNsbV"])[ulUser] = rbNsb;

                        ((float[])bebopVar["ltePUSCHSyncSlotModeV"])[ulUser] = (data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_AutoSync_Array")[ulUser].Value ? 1 : 2);
                        ((float[])bebopVar["ltePUSCHSyncSlotV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_SyncSlot_Array")[ulUser].Value;
                        // An instance count of zero marks the burst inactive even when the user's
                        // PUSCH is active, and the instance loop below then writes nothing.
                        int pxschCnt = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_Count_Array")[ulUser].Value;

                        ((float[])bebopVar["lteDataBurstActiveV"])[ulUser] = puschActive && pxschCnt != 0 ? 1 : 0;
                        // This vector is optional and is written only when the caller has created
                        // it.
                        if (bebopVar.Contains("LocalLteUserEnbaledV"))
                        {
                            ((float[])bebopVar["LocalLteUserEnbaledV"])[ulUser] = data.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUSCH_Include_Array")[ulUser].Value == (EnumValue<LteInclude>)LteInclude.Include ? 1 : 0;
                        }

                        // Burst entries are only produced for users with PUSCH active. This
                        // matches AdjustVectorLenUL, which counts instances only for active users,
                        // so the packed vectors never run past their sized length.
                        if (puschActive)
                        {
                            ////////////////////////////////////////////
                            // Picking first instance of RB & ModType & gain & alpha & seq & cycl
                            ////////////////////////////////////////////
                            int rbStart = 0;
                            // Each "Cpl" flag picks one user-wide value for every instance. When
                            // the flag is off, the value is read from that instance's entry in the
                            // per-slot list inside the loop.
                            bool rbStartC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_RbStartCpl_Array")[ulUser].Value;
                            // A user-wide start RB is capped once here and then shared by every
                            // instance. When rbStartC is off, rbStart stays 0 until the instance
                            // loop reads the per-slot list.
                            if (rbStartC)
                            {
                                rbStart = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_RbStart_Array")[ulUser].Value;
                                if (rbStart > rbMax)
                                    rbStart = rbMax;
                            }
                            // The end RB follows the same pattern as the start. A user-wide value
                            // is capped once, and otherwise each instance reads its own entry.
                            int rbEnd = 0;
                            bool rbEndC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_RbEndCpl_Array")[ulUser].Value;
                            if (rbEndC)
                            {
                                rbEnd = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_RbEnd_Array")[ulUser].Value;
                                if (rbEnd > rbMax)
                                    rbEnd = rbMax;
                            }

                            // Each of the following pairs reads a "Cpl" flag and then either the
                            // user-wide value or a placeholder default. Defaults exist only to
                            // give the variable a value before the loop overwrites it.
                            bool modTypeC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_ModTypeCpl_Array")[ulUser].Value;
                            // When the flag is off, these defaults (a placeholder modulation,
                            // gain 1, alpha 1, group and sequence 0, a placeholder mirroring) are
                            // replaced by per-slot list values on the first instance.
                            LteModFmt modType = modTypeC ? (LteModFmt)data.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUSCH_ModType_Array")[ulUser].Value : default(LteModFmt);

                            // A default gain of 1 is a linear 0 dB. It is only used as-is when the
                            // boost flag is on, since otherwise the first instance replaces it.
                            bool boostC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_BoostCpl_Array")[ulUser].Value;
                            float ampLinear1 = boostC ? (float)Math.Pow(10.0, data.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_UL_U_PUSCH_Boost_Array")[ulUser].Value / 20.0) : 1;

                            bool alphaC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_DmrsAlphaCpl_Array")[ulUser].Value;
                            int dmrsAlpha = alphaC ? data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_DmrsAlpha_Array")[ulUser].Value : 1;

                            // The DMRS group and sequence each have their own flag, with default
                            // 0. The sequence value is sent as ltePUSCHDmrsSeqNumberV.
                            bool seqNoC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_DmrsGroupCpl_Array")[ulUser].Value;
                            int dmrsGrp = seqNoC ? data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_DmrsGroup_Array")[ulUser].Value : 0;
                            bool cycC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_DmrsSeqCpl_Array")[ulUser].Value; //JIRA HALO-3616
                            int dmrsSeq = cycC ? data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_DmrsSeq_Array")[ulUser].Value : 0;

                            bool powC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_DmrsPowerCpl_Array")[ulUser].Value;
                            float ampLinear2 = powC ? (float)Math.Pow(10.0, data.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_UL_U_PUSCH_DmrsPower_Array")[ulUser].Value / 20.0) : 1;

                            bool alpC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_MirroringCpl_Array")[ulUser].Value;
                            LteCurrentTxNbType mirroring = alpC ? (LteCurrentTxNbType)data.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUSCH_Mirroring_Array")[ulUser].Value : default(LteCurrentTxNbType);

                            // Each PUSCH instance adds one entry to the per-burst vectors at
                            // dataBurstCnt. It also adds one RB/slot pair per RB at
                            // dataBurstRBCnt, and both counters continue across users.
                            for (int i = 0; i < pxschCnt; i++)
                            {
                                ////////////////////////////////////////////
                                // Override with current user insance
                                ////////////////////////////////////////////
                                ((float[])bebopVar["lteDataBurstEnabledV"])[dataBurstCnt] = (includeDataRs || includeDataBurst) ? 1 : 0;
                                // rbLen starts again at zero for each instance, so the length
                                // vector holds this instance's RB count only.
                                int rbLen = 0;
                                // Per-slot lists are indexed by instance number i. Each list for
                                // this user must hold at least pxschCnt entries.
                                if (!rbStartC)
                                {
                                    rbStart = (int)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_RbStart_Array")[ulUser].Value[i];
                                    if (rbStart > rbMax)
                                        rbStart = rbMax;
                                }
                                if (!rbEndC)
                                {
                                    rbEnd = (int)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_RbEnd_Array")[ulUser].Value[i];
                                    if (rbEnd > rbMax)
                                        rbEnd = rbMax;
                                }
                                // The swap uses copies, so a user-wide rbStart or rbEnd is not
                                // changed for the next instance. For example, 12 and 5 give 5..12,
                                // with rbLen 8.
                                int tmp = rbStart;
                                // tmp and rbFinal are the ordered bounds used for this instance
                                // only. This keeps the swap from leaking into the next instance
                                // when the bounds are user-wide.
                                int rbFinal = rbEnd;
                                if (tmp > rbFinal)
                                {
                                    tmp = rbEnd;
                                    rbFinal = rbStart;
                                }

                                // The start slot is always read from the per-slot list. There is
                                // no user-wide slot, and every RB of the instance is tagged with
                                // this slot.
                                int slot = (int)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_SlotStart_Array")[ulUser].Value[i];
                                // rbLen starts at 0, so this is just the RB count of the instance.
                                // For example, 5..12 gives 8.
                                rbLen += rbFinal - tmp + 1;
                                // Every RB of the instance gets its own RB/slot pair at
                                // dataBurstRBCnt. An instance of width 8 therefore advances the
                                // counter by 8, while dataBurstCnt advances by 1.
                                for (int rb = tmp; rb <= rbFinal; rb++)
                                {
                                    ((float[])bebopVar["lteDataBurstRBV"])[dataBurstRBCnt] = rb;
                                    ((float[])bebopVar["lteDataBurstSlotV"])[dataBurstRBCnt++] = slot;
                                }
                                ((float[])bebopVar["lteDataBurstLengthV"])[dataBurstCnt] = rbLen;

                                // Per-slot values overwrite the user-wide variable. With the flag
                                // off, each instance reads its own entry and never reuses the
                                // previous instance's value.
                                if (!modTypeC)
                                {
                                    modType = (LteModFmt)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_ModType_Array")[ulUser].Value[i];
                                }
                                ((float[])bebopVar["lteDataBurstModFormatV"])[dataBurstCnt] = modType.BebopCast();

                                // The per-slot boost list holds dB values. They are cast to double
                                // and converted with the same 10^(dB/20) rule before being stored
                                // as a float.
                                if (!boostC)
                                {
                                    ampLinear1 = (float)Math.Pow(10.0, (double)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_Boost_Array")[ulUser].Value[i] / 20.0);
                                }
                                ((float[])bebopVar["lteDataBurstScaleFactorV"])[dataBurstCnt] = ampLinear1;
                                // The DMRS alpha, group and sequence follow the same override
                                // pattern, cast from the list's values to int.
                                if (!alphaC)
                                {
                                    dmrsAlpha = (int)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_DmrsAlpha_Array")[ulUser].Value[i];
                                }
                                ((float[])bebopVar["ltePUSCHDmrsAlphaV"])[dataBurstCnt] = dmrsAlpha;
                                if (!seqNoC)
                                {
                                    dmrsGrp = (int)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_DmrsGroup_Array")[ulUser].Value[i];
                                }
                                ((float[])bebopVar["ltePUSCHDmrsGroupNumberV"])[dataBurstCnt] = dmrsGrp;
                                if (!cycC)
                                {
                                    dmrsSeq = (int)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_DmrsSeq_Array")[ulUser].Value[i];
                                }
                                ((float[])bebopVar["ltePUSCHDmrsSeqNumberV"])[dataBurstCnt] = dmrsSeq;
                                // The per-slot DMRS power is converted like the boost. With powC
                                // on, the user-wide linear value computed before the loop is
                                // written for every instance.
                                if (!powC)
                                {
                                    ampLinear2 = (float)Math.Pow(10.0, (double)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_DmrsPower_Array")[ulUser].Value[i] / 20.0);
                                }
                                ((float[])bebopVar["ltePUSCHDmrsScaleFactorV"])[dataBurstCnt] = ampLinear2;
                                if (!alpC)
                                {
                                    mirroring = (LteCurrentTxNbType)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_Mirroring_Array")[ulUser].Value[i];
                                }
                                ((float[])bebopVar["ltePUSCHMirroringV"])[dataBurstCnt] = 0;
                                ((float[])bebopVar["lteDataBurstUserAllocV"])[dataBurstCnt] = ulUser + 1;
                                // dataBurstCnt advances only after every per-burst vector has been
                                // written at the current index, so all of them stay aligned. The
                                // user-alloc entry just written stores the 1-based user number, so
                                // bursts of user index 0 show as 1.
                                dataBurstCnt++;
                            }
                        }

                        ///////////////////////////////
                        // PUCCH Setup
                        ///////////////////////////////
                        ctlBurstFlag = false;
                        ctlRsFlag = false;
                        includeAny = false;
                        bool pucchActive = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_Active_Array")[ulUser].Value;
                        // The overall PUCCH flag ORs in this user, like PUSCH. This happens before
                        // the selection guard, so it also covers users after the selected one.
                        pucchFlag |= pucchActive;
                        if (pucchActive && !prachSelectedV)
                        {
                            ctlBurstFlag = data.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUCCH_Include_Array")[ulUser].Value == (EnumValue<LteInclude>)LteInclude.Include;
                            includeAny = ctlBurstFlag;
                            ctlRsFlag = data.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUCCH_IncludeDmrs_Array")[ulUser].Value == (EnumValue<LteInclude>)LteInclude.Include;
                            includeAny |= ctlRsFlag;
                            // include uses OR here so a user that already qualified through PUSCH
                            // stays qualified. A lone user qualifies whenever PUCCH is active.
                            include |= ulUserCount == 1 || includeAny;
                        }

                        ((float[])bebopVar["ltePUCCHUseChannelParamsV"])[ulUser] = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_UseChParams_Array")[ulUser].Value ? 1 : 0;
                        ((float[])bebopVar["lteAutoDetectPUCCHV"])[ulUser] = 0;
                        ((float[])bebopVar["ltePUCCHNRB2V"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_N_RB2_Array")[ulUser].Value;
                        ((float[])bebopVar["ltePUCCHNCS1V"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_N_CS1_Array")[ulUser].Value;
                        ((float[])bebopVar["ltePUCCHDeltaShiftV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_Delta_shift_Array")[ulUser].Value;

                        // This is the same 12-per-RB cap as in auto-detect, applied to N2 and then
                        // to N1 per instance.
                        int n1Idx_Max = ((rbMax + 1) * 12) - 1;
                        // N2 is per user and capped once. N1 is capped per instance inside the
                        // loop or once when user-wide.
                        int value = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_N2_Array")[ulUser].Value;
                        if (value > n1Idx_Max)
                            value = n1Idx_Max;
                        ((float[])bebopVar["ltePUCCHN2V"])[ulUser] = value;
                    
                        ((float[])bebopVar["ltePUCCHSyncSlotModeV"])[ulUser] = (data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_AutoSync_Array")[ulUser].Value) ? 1 : 2;
                        ((float[])bebopVar["ltePUCCHSyncSlotV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_SyncSlot_Array")[ulUser].Value;
                        // When the PUCCH count is zero, PUCCH is flagged inactive even if it is
                        // enabled, and no instances are written.
                        int pucchCount = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_Count_Array")[ulUser].Value;

                        ((float[])bebopVar["ltePUCCHActiveV"])[ulUser] = pucchActive && pucchCount != 0 ? 1 : 0;

                        // PUCCH instance entries are only produced for users with PUCCH active.
                        // This matches the PUCCH count in AdjustVectorLenUL.
                        if (pucchActive)
                        {
                            // With rbStartC off, rbStart keeps 0 and is not used, because every
                            // instance then reads its own start RB from the slot list.
                            int rbStart = 0;
                            bool rbStartC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_RbStartCpl_Array")[ulUser].Value;
                            if (rbStartC)
                            {
                                rbStart = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_RbStart_Array")[ulUser].Value;
                                if (rbStart > rbMax)
                                    rbStart = rbMax;
                            }
                            // The PUCCH format defaults to Type1 when no user-wide format is set.
                            // Each instance then reads its own format from the list.
                            bool pucchFormatC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_PucchFormatCpl_Array")[ulUser].Value;
                            // When the flag is off, these defaults (Format1, alpha 1, a placeholder
                            // OS index, gain 1, DMRS group 1, N1 and N3 of 0) are replaced per
                            // instance from the slot lists.
                            LteAFormatType pucchFormat = pucchFormatC ? (LteAFormatType)data.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUCCH_PucchFormat_Array")[ulUser].Value : LteAFormatType.Type1;
                            // The PUCCH alpha defaults to 1, the OS index to its enum default and
                            // the DMRS group to 1. Each is replaced per instance when its flag is
                            // off.
                            bool alphaC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_AlphaCpl_Array")[ulUser].Value;
                            int alpha = alphaC ? data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_Alpha_Array")[ulUser].Value : 1;
                            bool osIdxC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_OsCpl_Array")[ulUser].Value;
                            LteOsIndexType osIdx = osIdxC ? (LteOsIndexType)data.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PUCCH_Os_Array")[ulUser].Value : default(LteOsIndexType);
                            bool boostC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_BoostCpl_Array")[ulUser].Value;
                            // Both gains start at linear 1 and are only converted from dB when the
                            // user-wide flag is on.
                            float ampLinear1 = 1;
                            if (boostC)
                                ampLinear1 = (float)Math.Pow(10.0, data.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_UL_U_PUCCH_Boost_Array")[ulUser].Value / 20.0);
                            bool dmrsC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_DmrsGroupCpl_Array")[ulUser].Value;
                            int dmrsGroup = dmrsC ? data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_DmrsGroup_Array")[ulUser].Value : 1;
                            bool dmrsPowerC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_DmrsPowerCpl_Array")[ulUser].Value;
                            float ampLinear2 = 1;
                            if (dmrsPowerC)
                                ampLinear2 = (float)Math.Pow(10.0, data.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_UL_U_PUCCH_DmrsPower_Array")[ulUser].Value / 20.0);

                            // N1 defaults to 0. A user-wide value is capped at n1Idx_Max once, and
                            // a per-slot value is capped per instance below.
                            int n1 = 0;
                            bool n1C = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_N1Cpl_Array")[ulUser].Value;
                            if (n1C)
                            {
                                n1 = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_N1_Array")[ulUser].Value;
                                if (n1 > n1Idx_Max)
                                    n1 = n1Idx_Max;
                            }

                            // N3 defaults to 0 and is replaced by the user-wide or per-slot value.
                            // It is only written into the vector for the advanced variant.
                            int n3 = 0;
                            bool n3C = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_N3Cpl_Array")[ulUser].Value;
                            if (n3C)
                            {
                                n3 = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_N3_Array")[ulUser].Value;
                                if (n3 > n1Idx_Max)
                                    n3 = n1Idx_Max;
                            }

                            // Each PUCCH instance writes one entry at ctlRbCnt and one RB/slot
                            // pair at possibleCtrlRbCnt. Both counters advance once per instance
                            // and persist across users.
                            for (int i = 0; i < pucchCount; i++)
                            {
                                ((float[])bebopVar["ltePUCCHEnabledV"])[ctlRbCnt] = (ctlRsFlag || ctlBurstFlag) ? 1 : 0;

                                //Tc5546 : Dig Harq
                                //slot 0 ->  RBA
                                //slot 1 ->  RBB
                                int rbFormat;
                                // Every PUCCH instance occupies exactly one RB.
                                int rbLengthForDigHarq = 1;
                                // A per-slot start RB is capped at rbMax but not mirrored. Only
                                // the user-wide path alternates between the two band edges.
                                if (!rbStartC)
                                {
                                    rbFormat = (int)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_RbStart_Array")[ulUser].Value[i];
                                    if (rbFormat > rbMax)
                                        rbFormat = rbMax;
                                }
                                else
                                {
                                    // With a user-wide start RB, even instances use rbStart and
                                    // odd instances use the mirrored RB rbMax - rbStart. For
                                    // example, rbMax 49 and rbStart 3 give 3, 46, 3, 46.
                                    if (i % 2 == 1)
                                    {
                                        rbFormat = rbMax - rbStart;
                                    }
                                    else
                                    {
                                        rbFormat = rbStart;
                                    }
                                }

                                // Each PUCCH instance writes exactly one RB/slot pair and advances
                                // possibleCtrlRbCnt by one. It also records a length of 1 at
                                // ctlRbCnt, so the two counters move together.
                                int slot = (int)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_SlotStart_Array")[ulUser].Value[i];
                                ((float[])bebopVar["ltePUCCHRBV"])[possibleCtrlRbCnt] = rbFormat;
                                ((float[])bebopVar["ltePUCCHSlotV"])[possibleCtrlRbCnt++] = slot;
                                ((float[])bebopVar["ltePUCCHLengthV"])[ctlRbCnt] = rbLengthForDigHarq;

                                // The per-slot PUCCH format, OS index and other values follow the
                                // same override pattern as PUSCH. They are converted through
                                // BebopCast where the vector expects an engine code.
                                if (!pucchFormatC)
                                {
                                    pucchFormat = (LteAFormatType)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_PucchFormat_Array")[ulUser].Value[i];
                                }
                                ((float[])bebopVar["ltePUCCHFormatV"])[ctlRbCnt] = pucchFormat.BebopCast();

                                if (!alphaC)
                                {
                                    alpha = (int)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_Alpha_Array")[ulUser].Value[i];
                                }
                                ((float[])bebopVar["ltePUCCHAlphaV"])[ctlRbCnt] = alpha;

                                if (!osIdxC)
                                {
                                    osIdx = (LteOsIndexType)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_Os_Array")[ulUser].Value[i];
                                }
                                ((float[])bebopVar["ltePUCCHOSIdxV"])[ctlRbCnt] = (osIdx.BebopCast());

                                // The per-slot boost and DMRS power lists hold dB values and are
                                // converted with 10^(dB/20). For example, 3 dB gives about 1.413.
                                if (!boostC)
                                {
                                    ampLinear1 = (float)Math.Pow(10.0, (double)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_Boost_Array")[ulUser].Value[i] / 20.0);
                                }
                                ((float[])bebopVar["ltePUCCHScaleFactorV"])[ctlRbCnt] = ampLinear1;
                                if (!dmrsC)
                                {
                                    dmrsGroup = (int)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_DmrsGroup_Array")[ulUser].Value[i];
                                }
                                ((float[])bebopVar["ltePUCCHDmrsGroupNumberV"])[ctlRbCnt] = (dmrsGroup);

                                if (!dmrsPowerC)
                                {
                                    ampLinear2 = (float)Math.Pow(10.0, (double)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_DmrsPower_Array")[ulUser].Value[i] / 20.0);
                                }
                                ((float[])bebopVar["ltePUCCHDmrsScaleFactorV"])[ctlRbCnt] = (ampLinear2);

                                // A per-slot N1 is capped at the same n1Idx_Max as the user-wide
                                // value. For example, rbMax 24 gives a cap of 299.
                                if (!n1C)
                                {
                                    n1 = (int)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_N1_Array")[ulUser].Value[i];
                                    if (n1 > n1Idx_Max)
                                        n1 = n1Idx_Max;
                                }
                                ((float[])bebopVar["ltePUCCHN1V"])[ctlRbCnt] = n1;

                                // Advanced-only N3 entries are written per instance. In other
                                // variants the ltePUCCHN3V entries keep their previous content.
                                if (IsAdv)
                                {
                                    if (!n3C)
                                    {
                                        n3 = (int)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUCCH_N3_Array")[ulUser].Value[i];
                                        // The per-slot N3 uses the fixed cap of 549, and it is
                                        // written only for the advanced variant.
                                        if (n3 > 549)
                                            n3 = 549;
                                    }
                                    ((float[])bebopVar["ltePUCCHN3V"])[ctlRbCnt] = n3;
                                }
                                ((float[])bebopVar["ltePUCCHUserAllocV"])[ctlRbCnt] = ulUser + 1;
                                // ctlRbCnt advances once per PUCCH instance, after the instance's
                                // entries and its 1-based user number are written.
                                ctlRbCnt++;
                            }
                        }

                        ///////////////////////////////
                        // SRS Setup
                        ///////////////////////////////
                        bool includeSrs = false;
                        bool srsActive = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_SRS_Active_Array")[ulUser].Value;
                        // The overall SRS flag ORs in this user before the selection guard, like
                        // the other channels.
                        srsFlag |= srsActive;
                        // SRS has a single include setting. A lone user with active SRS qualifies
                        // even when SRS is not marked Include.
                        if (srsActive && !prachSelectedV)
                        {
                            includeSrs = data.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_SRS_Include_Array")[ulUser].Value == (EnumValue<LteInclude>)LteInclude.Include;
                            include |= ulUserCount == 1 || includeSrs;
                        }

                        ((float[])bebopVar["lteSRSActiveV"])[ulUser] = (data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_SRS_Active_Array")[ulUser].Value) ? 1 : 0;
                        ((float[])bebopVar["lteSRSSyncSlotModeV"])[ulUser] = (data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_SRS_AutoSync_Array")[ulUser].Value) ? 1 : 2;
                        ((float[])bebopVar["lteSRSSyncSlotV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_SyncSlot_Array")[ulUser].Value;
                        ((float[])bebopVar["lteSRSCyclicShiftV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_CyclicShift_Array")[ulUser].Value;
                        ((float[])bebopVar["lteSRSBandwidthConfigV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_BWConfig_Array")[ulUser].Value;
                        ((float[])bebopVar["lteSRSBandwidthV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_BW_Array")[ulUser].Value;
                        ((float[])bebopVar["lteSRSSubcarOffsetV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_SubcarOffset_Array")[ulUser].Value;
                        ((float[])bebopVar["lteSRSHoppingBandwidthV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_HoppingBW_Array")[ulUser].Value;
                        ((float[])bebopVar["lteSRSFreqDomainPositionV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_FreqDomainPos_Array")[ulUser].Value;
                        ((float[])bebopVar["lteSRSSubframeConfigV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_SubframeConfig_Array")[ulUser].Value;
                        ((float[])bebopVar["lteSRSScaleFactorV"])[ulUser] = (float)Math.Pow(10.0, (double)data.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_UL_U_SRS_Boost_Array")[ulUser].Value / 20.0);
                        ((float[])bebopVar["lteSRSConfigurationIndexV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_ConfigIdx_Array")[ulUser].Value;
                        // The TDD-only fields are per user, as in auto-detect.
                        if (IsTdd)
                        {
                            ((float[])bebopVar["ltePRACHSyncResourceV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PRACH_SyncResource_Array")[ulUser].Value;
                            ((float[])bebopVar["lteSRSMaxUpPtsV"])[ulUser] = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_SRS_MaxUpPTS_Array")[ulUser].Value ? 1 : 0;
                            ((float[])bebopVar["lteSRSNraS1V"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_NraS1_Array")[ulUser].Value;
                            ((float[])bebopVar["lteSRSNraS6V"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_SRS_NraS6_Array")[ulUser].Value;
                        }
                        ///////////////////////////////
                        // PRACH Setup
                        ///////////////////////////////
                        bool includePrach = false;
                        // The PRACH active flag is read here and ORed into prachFlag. Any active
                        // PRACH in any user later forces the sync type to PRACH.
                        bool prachActive = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PRACH_Active_Array")[ulUser].Value;
                        prachFlag |= prachActive;
                        // This block runs last among the channels for the user, so its reset of
                        // the other include flags covers everything set above. Only includePrach
                        // can survive when this user's PRACH is active.
                        if (prachActive && !prachSelectedV)
                        {
                            includePrach = data.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PRACH_Include_Array")[ulUser].Value == (EnumValue<LteInclude>)LteInclude.Include;
                            include |= ulUserCount == 1 || includePrach;
                            // An active PRACH for this user clears the user's other include flags,
                            // matching the auto-detect rule. Because includeAny was set earlier,
                            // the user can still be selected here with only PRACH in the EVM.
                            includeDataBurst = false;
                            // The user's DMRS, PUCCH and SRS include flags are cleared together
                            // with the data-burst flag. Only includePrach can reach the EVM flags
                            // for this user.
                            includeDataRs = false;
                            ctlBurstFlag = false;
                            ctlRsFlag = false;
                            includeSrs = false;
                        }
                        ((float[])bebopVar["ltePRACHActiveV"])[ulUser] = (data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PRACH_Active_Array")[ulUser].Value) ? 1 : 0;
                        ((float[])bebopVar["ltePRACHFirstRBV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PRACH_FirstRB_Array")[ulUser].Value;
                        ((float[])bebopVar["ltePRACHConfigIdxV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PRACH_ConfigIdx_Array")[ulUser].Value;
                        ((float[])bebopVar["ltePRACHLogicalRootSeqIdxV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PRACH_RootSeqIdx_Array")[ulUser].Value;
                        ((float[])bebopVar["ltePRACHCyclicShiftSetV"])[ulUser] = ((LtePrachCyclicShiftSet)data.SafeGet<IEnumParameterArray>("DemodLTE_UL_U_PRACH_CSSet_Array")[ulUser].Value) == LtePrachCyclicShiftSet.Unrestrict ? 1 : 2;
                        ((float[])bebopVar["ltePRACHCyclicShiftConfigV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PRACH_CSConfig_Array")[ulUser].Value;
                        ((float[])bebopVar["ltePRACHPreambleIDV"])[ulUser] = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PRACH_PreambleID_Array")[ulUser].Value;
                        ((float[])bebopVar["ltePRACHScaleFactorV"])[ulUser] = (float)Math.Pow(10.0, (double)data.SafeGet<IRelativeAmplitudeParameterArray>("DemodLTE_UL_U_PRACH_Boost_Array")[ulUser].Value / 20.0);

                        // The first included user becomes the selected user, and its include flags
                        // become the EVM flags. prachSelectedV then blocks later users from
                        // replacing it.
                        if (include && !prachSelectedV)
                        {
                            // The first qualifying user in index order wins. For example, with
                            // three users where only user index 1 qualifies, lteUlSelectedUser
                            // becomes 2.
                            bebopVar["lteUlSelectedUser"] = ulUser + 1;
                            includeDataBurstV = includeDataBurst;
                            includeDataRsV = includeDataRs;
                            includeCtlBurstV = ctlBurstFlag;
                            includeCtlRsV = ctlRsFlag;
                            includePRACHV = includePrach;
                            includeSrsV = includeSrs;
                            // Setting this flag ends selection. Later users still have their
                            // vectors written, and their active flags still feed the overall
                            // flags.
                            prachSelectedV = true;
                        }
                    }
                    // If no user qualifies, user 1 is selected with PUSCH sync and PUSCH forced
                    // active. PRACH is cleared, so the PRACH branch below does not override the
                    // sync type, and all EVM include flags stay false.
                    if (!prachSelectedV)
                    {
                        // The fallback sets the sync type directly and then clears prachFlag. The
                        // shared sync logic below then keeps PUSCH, because puschFlag is forced
                        // true.
                        bebopVar["lteUlSelectedUser"] = 1;
                        syncTypeIndex = (int)LteULSyncType.PUSCH;
                        puschFlag = true;
                        prachFlag = false;
                    }
                    // The EVM include entries are written from the selected user's flags. All stay
                    // false when no user was selected.
                    bebopVar["lteEVMIncludePXSCH"] = includeDataBurstV;
                    bebopVar["lteEVMIncludeRS"] = includeDataRsV;
                    bebopVar["lteEVMIncludePXCCH"] = includeCtlBurstV;
                    bebopVar["lteEVMIncludePUCCHRS"] = includeCtlRsV;
                    bebopVar["lteEVMIncludePRACH"] = includePRACHV;
                    bebopVar["lteEVMIncludeSRS"] = includeSrsV;

                }// manual detect
                // These overall flags are true when any user has the channel active, and they
                // drive the sync-type choice below.
                bebopVar["ltePUSCHActive"] = puschFlag;
                // The overall PUCCH, SRS and PRACH flags are written as booleans next to
                // ltePUSCHActive. They reflect any active user, not only the selected one.
                bebopVar["ltePUCCHActive"] = pucchFlag;
                bebopVar["lteSRSActive"] = srsFlag;
                bebopVar["ltePRACHActive"] = prachFlag;

                // PRACH takes priority over the caller's sync choice. Whenever prachFlag is true,
                // the boundary and the sync type are both adjusted here.
                if (prachFlag == true)
                {
                    // PRACH analysis cannot use the RefSync boundary, so it is moved to NoRefSync.
                    // Other boundary values are left unchanged.
                    if ((int)bebopVar["lteAnalysisBoundary"] == (int)LteAnalysisBoundary.RefSync)
                    {
                        // lteAnalysisBoundary must already hold a boxed int in bebopVar. The
                        // unboxing cast in the comparison above throws if the entry is missing or
                        // of another type.
                        bebopVar["lteAnalysisBoundary"] = (int)LteAnalysisBoundary.NoRefSync;
                    }
                    // Whenever any PRACH is active, sync is forced to PRACH.
                    if (syncTypeIndex != (int)LteULSyncType.PRACH)
                    {
                        // The guard only avoids a redundant write. The result is PRACH either way.
                        syncTypeIndex = (int)LteULSyncType.PRACH;
                    }
                }
                else
                {
                    // The caller's sync type is kept if its channel is active. Otherwise the first
                    // active channel is chosen in the order PUSCH, PUCCH, SRS, with PUSCH as the
                    // choice when none is active.
                    if (!((puschFlag == true && syncTypeIndex == (int)LteULSyncType.PUSCH) || (pucchFlag == true && syncTypeIndex == (int)LteULSyncType.PUCCH) || (srsFlag == true && syncTypeIndex == (int)LteULSyncType.SRS)))
                    {

                        // For example, if the caller passed SRS with SRS inactive and PUCCH
                        // active, PUSCH is checked first. With PUSCH inactive, the result is
                        // PUCCH.
                        if (puschFlag == true)
                        {
                            syncTypeIndex = (int)LteULSyncType.PUSCH;
                        }
                        else if (pucchFlag == true)
                        {
                            syncTypeIndex = (int)LteULSyncType.PUCCH;
                        }
                        else if (srsFlag == true)
                        {
                            syncTypeIndex = (int)LteULSyncType.SRS;
                        }
                        else
                        {
                            // With no channel active, PUSCH is chosen, the same as the no-users
                            // branch.
                            syncTypeIndex = (int)LteULSyncType.PUSCH;
                        }
                    }
                }
            }// ulUserCount != 0
            else
            {
                // With no users, the sync type is PUSCH and all channel flags are false.
                // AdjustVectorLenUL is not called, and neither the vectors nor the EVM include
                // entries nor lteUlSelectedUser are written.
                syncTypeIndex = (int)LteULSyncType.PUSCH;
                bebopVar["lteUseDataBurstAnalysis"] = false;
                bebopVar["ltePUSCHActive"] = false;
                bebopVar["ltePUCCHActive"] = false;
                bebopVar["lteSRSActive"] = false;
                bebopVar["ltePRACHActive"] = false;
            }
            // Bit-vector decoding defaults to none unless PUSCH decoding is enabled. The advanced
            // decode block below may overwrite this value.
            bebopVar["ltePUSCHBitVectorSelect"] = IsPuschDecodeEnabled ? (int)data.SafeVGetEnum<LtePUSCHDecodeType>("DemodLTEPUSCHBitVectorSelect").BebopCast() : (int)LtePUSCHDecodeType.None;

            // The equalizer, transition-time, channel-condition and frequency settings below are
            // written regardless of user count or mode.
            LteULEqTrainingMode eqTrainingMode = (LteULEqTrainingMode)data.SafeGet<IEnumParameter>("DemodLTEEqTrainingMode").Value;
            // Any training mode other than LeastSquares maps to the pilots method.
            int eqMethod = eqTrainingMode == LteULEqTrainingMode.LeastSquares ? (int)LteEQMethod.LeastSquares : (int)LteEQMethod.Pilots;
            // The equalizer method is stored as the int value of LteEQMethod. Only LeastSquares
            // training gives LeastSquares, and every other mode gives Pilots.
            bebopVar["lteEqMethod"] = eqMethod;

            bebopVar["lteULUserEvmExcludeTranTime"] = data.SafeGet<IBooleanParameter>("DemodLTEEvmTransTimeExclude").Value;

            // The channel condition is written as the int of the framework's ChannelConditions
            // value.
            LteChannelCondition channelCondition = (LteChannelCondition)data.SafeGet<IEnumParameter>("DemodLTEChannelCondition").Value;
            // Only Extreme maps to the extreme condition, and every other setting is treated as
            // Normal.
            int lcc = channelCondition == LteChannelCondition.Extreme ? (int)(Agilent.TMFramework.Lte.ChannelConditions.Extreme) : (int)(Agilent.TMFramework.Lte.ChannelConditions.Normal);
            bebopVar["lteChannelCondition"] = lcc;
            // The centre, low and high uplink frequencies are copied straight from their frequency
            // parameters with no range check.
            bebopVar["lteFreqCenter"] = data.SafeGet<IFrequencyParameter>("DemodLTEFreqULCenter").Value;
            bebopVar["lteFreqULLow"] = data.SafeGet<IFrequencyParameter>("DemodLTEFreqULLow").Value;
            bebopVar["lteFreqULHigh"] = data.SafeGet<IFrequencyParameter>("DemodLTEFreqULHigh").Value;

            // The UCI decode settings are sent only when both the advanced variant and uplink
            // decoding are enabled. This block overrides the PUSCH bit-vector selection made
            // above.
            if (IsAdv && IsUlDecodeEnabled)
            {
                // This overrides the earlier bit-vector selection unconditionally. Inside this
                // block the PUSCH selection always comes from the parameter, even when
                // IsPuschDecodeEnabled is false.
                bebopVar["ltePUSCHBitVectorSelect"] = data.SafeVGetEnum<LtePUSCHDecodeType>("DemodLTEPUSCHBitVectorSelect").BebopCast();
                bebopVar["ltePUCCHBitVectorSelect"] = data.SafeVGetEnum<LtePUCCHDecodeType>("DemodLTEPUCCHBitVectorSelect").BebopCast();

                // Each UCI kind is sent as an info size, an auto-size flag and, for PUSCH, an
                // offset index. All are copied through without range checks.
                bebopVar["ltePuschHarqAckInfoSize"] = data.SafeGet<IIntParameter>("DemodLTEPuschHarqAckInfoSize").Value;
                bebopVar["ltePuschHarqAckInfoSizeAuto"] = data.SafeGet<IBooleanParameter>("DemodLTEPuschHarqAckInfoSizeAuto").Value;
                bebopVar["ltePuschHarqAckOffsetIndex"] = data.SafeGet<IIntParameter>("DemodLTEPuschHarqAckOffsetIndex").Value;

                bebopVar["ltePuschRiInfoSize"] = data.SafeGet<IIntParameter>("DemodLTEPuschRiInfoSize").Value;
                bebopVar["ltePuschRiInfoSizeAuto"] = data.SafeGet<IBooleanParameter>("DemodLTEPuschRiInfoSizeAuto").Value;
                bebopVar["ltePuschRiOffsetIndex"] = data.SafeGet<IIntParameter>("DemodLTEPuschRiOffsetIndex").Value;

                bebopVar["ltePuschCqiPmiInfoSize"] = data.SafeGet<IIntParameter>("DemodLTEPuschCqiPmiInfoSize").Value;
                bebopVar["ltePuschCqiPmiInfoSizeAuto"] = data.SafeGet<IBooleanParameter>("DemodLTEPuschCqiPmiInfoSizeAuto").Value;
                bebopVar["ltePuschCqiPmiOffsetIndex"] = data.SafeGet<IIntParameter>("DemodLTEPuschCqiPmiOffsetIndex").Value;

                // The PUCCH HARQ-ACK and CQI/PMI settings have a size and an auto flag but no
                // offset index.
                bebopVar["ltePucchHarqAckInfoSize"] = data.SafeGet<IIntParameter>("DemodLTEPucchHarqAckInfoSize").Value;
                bebopVar["ltePucchHarqAckInfoSizeAuto"] = data.SafeGet<IBooleanParameter>("DemodLTEPucchHarqAckInfoSizeAuto").Value;

                bebopVar["ltePucchCqiPmiInfoSize"] = data.SafeGet<IIntParameter>("DemodLTEPucchCqiPmiInfoSize").Value;
                bebopVar["ltePucchCqiPmiInfoSizeAuto"] = data.SafeGet<IBooleanParameter>("DemodLTEPucchCqiPmiInfoSizeAuto").Value;
            }
        }

        /// <summary>
        /// Sizes the uplink vectors of bebopVar before SetupUplink writes them. The per-user
        /// vectors hold one entry a user; the data-burst and PUCCH vectors one entry a PUSCH or
        /// PUCCH instance; the RB and slot vectors one entry a resource block. The counts follow
        /// the rules of the writes (an inactive channel writes nothing, RBs are held at
        /// MaxRbIndex), and every vector keeps at least one entry. A vector of the right length
        /// is kept as it is.
        /// </summary>
        private void AdjustVectorLenUL(IDataDictionary data, IDictionary bebopVar, int userLen, bool isAutoRB)
        {
            // numUsers is at least 1, so the per-user group always has one entry. A userLen of 0
            // or less still produces length-1 vectors, which also matches the single auto-detect
            // user.
            int numUsers = Math.Max(userLen, 1);
            int numDataBurst = 0, numDataBurstRb = 0, numCtlBurst = 0;
            // rbMax clamps RB values the same way SetupUplink does. The sizes computed here then
            // equal the number of entries its loops write.
            int rbMax = data.SafeGet<IIntParameter>("MaxRbIndex").Value;
            // Auto-detect gives one PUSCH burst and one PUCCH instance. The PUSCH RB count starts
            // at 1 for the inactive case, where SetupUplink still writes RB 0.
            if (isAutoRB)
            {
                // Auto-detect writes one burst of each kind; PUCCH takes a single RB.
                numDataBurst = 1;
                numCtlBurst = 1;
                numDataBurstRb = 1;
                // With PUSCH active, the RB count is the width of the clamped range. For example,
                // rbMax 99, start 10 and end 4 give |4 - 10| + 1 = 7, the same 7 entries the
                // swapped loop writes.
                if (data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_Active").Value)
                {
                    int rbStart = Math.Min(data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_RbStart").Value, rbMax);
                    int rbEnd = Math.Min(data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_RbEnd").Value, rbMax);
                    numDataBurstRb = Math.Abs(rbEnd - rbStart) + 1;
                }
            }
            else
            {
                // The manual count visits every configured user. It only counts channels that are
                // active, as SetupUplink only writes instance entries for those.
                for (int ulUser = 0; ulUser < userLen; ulUser++)
                {
                    if (data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_Active_Array")[ulUser].Value)
                    {
                        int pxschCnt = data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_Count_Array")[ulUser].Value;
                        bool rbStartC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_RbStartCpl_Array")[ulUser].Value;
                        bool rbEndC = data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUSCH_RbEndCpl_Array")[ulUser].Value;
                        // As in SetupUplink, a user-wide bound is clamped once. Otherwise the
                        // bound is 0 here and replaced per instance from the slot list.
                        int rbStart = rbStartC ? Math.Min(data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_RbStart_Array")[ulUser].Value, rbMax) : 0;
                        int rbEnd = rbEndC ? Math.Min(data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUSCH_RbEnd_Array")[ulUser].Value, rbMax) : 0;
                        for (int i = 0; i < pxschCnt; i++)
                        {
                            if (!rbStartC)
                                rbStart = Math.Min((int)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_RbStart_Array")[ulUser].Value[i], rbMax);
                            if (!rbEndC)
                                rbEnd = Math.Min((int)data.SafeGet<IListParameterArray>("DemodLTE_UL_U_Slot_PUSCH_RbEnd_Array")[ulUser].Value[i], rbMax);
                            // Math.Abs stands in for the swap SetupUplink performs. For example,
                            // bounds 12 and 5 count 8 RBs either way round.
                            numDataBurstRb += Math.Abs(rbEnd - rbStart) + 1;
                        }
                        // A negative instance count adds nothing. The matching write loop also
                        // runs zero times for it.
                        numDataBurst += Math.Max(pxschCnt, 0);
                    }
                    // Each PUCCH instance writes one entry in every PUCCH vector, including the RB
                    // and slot vectors. One count sizes the whole PUCCH group.
                    if (data.SafeGet<IBooleanParameterArray>("DemodLTE_UL_U_PUCCH_Active_Array")[ulUser].Value)
                    {
                        numCtlBurst += Math.Max(data.SafeGet<IIntParameterArray>("DemodLTE_UL_U_PUCCH_Count_Array")[ulUser].Value, 0);
                    }
                }
                // Each count is raised to at least 1 so that no vector ends up empty, even when no
                // user has an active channel.
                numDataBurst = Math.Max(numDataBurst, 1);
                numDataBurstRb = Math.Max(numDataBurstRb, 1);
                numCtlBurst = Math.Max(numCtlBurst, 1);
            }

            // This per-user group is indexed by ulUser in manual mode and by 0 in auto-detect. It
            // includes the TDD-only and advanced-only fields, which are sized even when they are
            // not written.
            AdjustVectorLen(bebopVar, numUsers, "lteULUserCellIDV", "lteULUserRntiV", "lteULUserSystemFrameNumberV", "lteULUserGrpHopV", "lteULUserSeqHopV",
                "ltePUSCHUseChannelParamsV", "ltePUSCHnDMRS1V", "ltePUSCHnDMRS2V", "ltePUSCHDeltaSSV", "ltePUSCHUseCSFieldIndexV", "ltePUSCHCSFieldIndexV",
                "ltePUSCHDmrsLayerV", "ltePUSCHDMRSOCCV", "ltePUSCHFreqHoppingV", "ltePUSCHFreqHoppingOffsetV", "ltePUSCHFreqHoppingNsbV",
                "ltePUSCHSyncSlotModeV", "ltePUSCHSyncSlotV", "lteDataBurstActiveV",
                "ltePUCCHUseChannelParamsV", "lteAutoDetectPUCCHV", "ltePUCCHNRB2V", "ltePUCCHNCS1V", "ltePUCCHDeltaShiftV", "ltePUCCHN2V",
                "ltePUCCHSyncSlotModeV", "ltePUCCHSyncSlotV", "ltePUCCHActiveV",
                "lteSRSActiveV", "lteSRSBandwidthConfigV", "lteSRSBandwidthV", "lteSRSConfigurationIndexV", "lteSRSCyclicShiftV", "lteSRSFreqDomainPositionV",
                "lteSRSHoppingBandwidthV", "lteSRSMaxUpPtsV", "lteSRSNraS1V", "lteSRSNraS6V", "lteSRSScaleFactorV", "lteSRSSubcarOffsetV",
                "lteSRSSubframeConfigV", "lteSRSSyncSlotModeV", "lteSRSSyncSlotV",
                "ltePRACHActiveV", "ltePRACHConfigIdxV", "ltePRACHCyclicShiftConfigV", "ltePRACHCyclicShiftSetV", "ltePRACHFirstRBV",
                "ltePRACHLogicalRootSeqIdxV", "ltePRACHPreambleIDV", "ltePRACHScaleFactorV", "ltePRACHSyncResourceV");
            // This group holds one entry per PUSCH instance, indexed by dataBurstCnt in manual
            // mode.
            AdjustVectorLen(bebopVar, numDataBurst, "lteDataBurstEnabledV", "lteDataBurstLengthV", "lteDataBurstModFormatV", "lteDataBurstScaleFactorV",
                "lteDataBurstUserAllocV", "ltePUSCHDmrsAlphaV", "ltePUSCHDmrsGroupNumberV", "ltePUSCHDmrsSeqNumberV", "ltePUSCHDmrsScaleFactorV", "ltePUSCHMirroringV");
            // The RB and slot vectors are sized to the total RB count across all PUSCH instances,
            // indexed by dataBurstRBCnt.
            AdjustVectorLen(bebopVar, numDataBurstRb, "lteDataBurstRBV", "lteDataBurstSlotV");
            // The PUCCH RB and slot vectors sit in the per-instance group because every PUCCH
            // instance takes exactly one RB.
            AdjustVectorLen(bebopVar, numCtlBurst, "ltePUCCHEnabledV", "ltePUCCHLengthV", "ltePUCCHFormatV", "ltePUCCHAlphaV", "ltePUCCHOSIdxV",
                "ltePUCCHScaleFactorV", "ltePUCCHDmrsGroupNumberV", "ltePUCCHDmrsScaleFactorV", "ltePUCCHN1V", "ltePUCCHN3V", "ltePUCCHUserAllocV",
                "ltePUCCHRBV", "ltePUCCHSlotV");
        }

        /// <summary>
        /// Ensures each named bebopVar entry is a float array of exactly length. It replaces the
        /// entry with a new array when that is not already so.
        /// </summary>
        private static void AdjustVectorLen(IDictionary bebopVar, int length, params string[] keys)
        {
            foreach (string key in keys)
            {
                // The as cast gives null when the entry is absent or is not a float array. Both
                // cases lead to a new array.
                float[] vector = bebopVar[key] as float[];
                if (vector == null || vector.Length != length)
                {
                    // A new array is zero-filled, so any previous contents are dropped. An array
                    // already of the right length is kept with its old values, and entries the
                    // setup does not write keep those values.
                    bebopVar[key] = new float[length];
                }
            }
        }
    }
}
