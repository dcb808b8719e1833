/*
 * Packs the WLAN EVM measurement's stored results into flat double arrays, one layout per query
 * index, and works out the PSDU length, symbol count and spectrum-emission-mask (SEM)
 * relative-limit results. Each packing method reads the shared m_ fields and writes them in a
 * fixed order. It writes -999 where a slot has no value and 1/0 for booleans. GetPsduLength picks
 * its source for the byte and symbol counts from the radio standard and the header decode status.
 * GetOffsetRelResults calls GetFreqOffset and GetRelAmpOffset for each offset band, then fills the
 * relative-limit trace, the per-band worst points, the overall worst delta and the semFailed flag.
 */
using System;
using System.Windows.Forms;

using BriroDor.LogicalLicenseInterfaces;
using BriroDor.Types;
using BriroDor.Measurements.WlanEvm;
using BriroDor.Measurements.WLANMeasUtil;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.WlanEvm
{
    public partial class ResultsGenerator
    {
        #region Scalar results generator

        /// <summary>
        /// Returns 46 values for the 802.11b/g case. The zero-based positions are 40 for the
        /// mode-format index, 42 for the burst number, 44 for a fixed -999 and 45 for the scaled
        /// start offset. Fields such as m_peakEvmIndex and m_burstNumber are read directly, not
        /// through .Value, and integers widen to double.
        /// </summary>
        private double[] CreateScpiIndex1ResultsFor11bg()
        {
            // -999 marks "no value" and stays in place when the 11b/g license check fails.
            double startOffsetUs = -999;
            if (WLANMeasUtilities.CheckWLANLicense(WLANType.Std80211bg))
            {
                startOffsetUs = this.m_timeOffset.Value;
                // Only a real offset is scaled by 1/1,000,000, so 250 becomes 0.00025. The -999
                // marker is left as it is, so it is never turned into -0.000999.
                if (startOffsetUs != -999)
                {
                    startOffsetUs = startOffsetUs / 1000000;
                }
                else
                {
                    startOffsetUs = -999;
                }
            }

            int indexDsssActualModeFormat = 0;
            // An Unknown format is reported as -999.
            if (this.m_dsssActuralModeFormat.Value == WLAN11bgModFormat.Unknown)
            {
                indexDsssActualModeFormat = -999;
            }
            else
            {
                // Otherwise the enum's number is shifted down by 2, so a member numbered 2 reports
                // 0 and one numbered 3 reports 1.
                indexDsssActualModeFormat = (int)this.m_dsssActuralModeFormat.Value - 2;
            }

            double[] results11bg = new double[] 
				{ 
					this.m_rmsEvmMax.Value, this.m_rmsEvmAvg.Value, this.m_peakEvmMax.Value, 
					this.m_peakEvmAvg.Value, this.m_maxPeakEvmIndex.Value, this.m_peakEvmIndex, 
					this.m_freqErrorMaxHz.Value, this.m_freqErrorAvgHz.Value, this.m_freqErrorMaxPpm.Value, 
					this.m_freqErrorAvgPpm.Value, this.m_clockErrorMax.Value, this.m_clockErrorAvg.Value,
					this.m_iqOffsetMax.Value, this.m_iqOffsetAvg.Value, this.m_gainImbalanceMax.Value,
					this.m_gainImbalanceAvg.Value, this.m_quadrErrorMax.Value, this.m_quadrErrorAvg.Value, 
					this.m_chipPeakEvmMax.Value, this.m_chipPeakEvmAvg.Value, this.m_rmsMagErrorMax.Value, 
					this.m_rmsMagErrorAvg.Value, this.m_peakMagErrorMax.Value, this.m_peakMagErrorAvg.Value, 
					this.m_maxPeakMagErrorIndex.Value, this.m_peakMagErrorIndex, this.m_rmsPhaseErrorMax.Value, 
					this.m_rmsPhaseErrorAvg.Value, this.m_peakPhaseErrorMax.Value, this.m_peakPhaseErrorAvg.Value, 
					this.m_maxPeakPhaseErrorIndex.Value, this.m_peakPhaseErrorIndex, this.m_carrSupprMin.Value, 
					this.m_carrSupprAvg.Value, this.m_avgBurstPowerMax.Value, this.m_avgBurstPowerAvg.Value, 
					this.m_peakBurstPowerMax.Value, this.m_peakBurstPowerAvg.Value, this.m_peakToAvgRatioMax.Value, 
					this.m_peakToAvgRatioAvg.Value, indexDsssActualModeFormat, this.m_acturalDataRate.Value, 
					this.m_burstNumber, this.m_numPsduBytes.Value, -999, startOffsetUs 
				}; ;

            return results11bg;
        }
        /// <summary>
        /// Turns the limit-test flags into 1 (true) or 0 (false). The length depends on the
        /// standard, so callers must not assume a fixed size.
        /// </summary>
        private double[] GetScpiIndex9Result()
        {
            // For Std80211ofdm there are five entries, in order: RMS EVM, chips EVM, frequency
            // error, RF carrier suppression, clock error.
            if (this.m_radioStd.Value == WLANRadioStandard.Std80211ofdm)
            {
                double ofdm11gRmsEvmFailStatus = 0;
                if (this.m_rmsEvmFailStatus.Value)
                {
                    ofdm11gRmsEvmFailStatus = 1;
                }
                else
                {
                    ofdm11gRmsEvmFailStatus = 0;
                }

                double ofdm11gChipsEvmFailStatus = 0;
                if (this.m_chipsEvmFailStatus.Value)
                {
                    ofdm11gChipsEvmFailStatus = 1;
                }
                else
                {
                    ofdm11gChipsEvmFailStatus = 0;
                }

                double ofdm11gFreqErrorFailStatus = 0;
                if (this.m_freqErrorFailStatus.Value)
                {
                    ofdm11gFreqErrorFailStatus = 1;
                }
                else
                {
                    ofdm11gFreqErrorFailStatus = 0;
                }

                double ofdm11gRfCarrSuppFailStatus = 0;
                if (this.m_rfCarrSuppFailStatus.Value)
                {
                    ofdm11gRfCarrSuppFailStatus = 1;
                }
                else
                {
                    ofdm11gRfCarrSuppFailStatus = 0;
                }

                double ofdm11gClockErrorFailStatus = 0;
                if (this.m_clockErrorFailStatus.Value)
                {
                    ofdm11gClockErrorFailStatus = 1;
                }
                else
                {
                    ofdm11gClockErrorFailStatus = 0;
                }

                // The order of this array is the order the consumer reads, so reordering the
                // entries changes what each slot means.
                double[] results11g = new double[] { ofdm11gRmsEvmFailStatus, ofdm11gChipsEvmFailStatus, ofdm11gFreqErrorFailStatus, ofdm11gRfCarrSuppFailStatus, ofdm11gClockErrorFailStatus };
                return results11g;
            }
            else
            {
                // Every other standard gets four entries: RMS EVM, frequency error, clock error,
                // IQ offset. Chips EVM and carrier suppression are left out.
                double ofdmRmsEvmFailStatus = 0;
                if (this.m_rmsEvmFailStatus.Value)
                {
                    ofdmRmsEvmFailStatus = 1;
                }
                else
                {
                    ofdmRmsEvmFailStatus = 0;
                }

                double ofdmFreqErrorFailStatus = 0;
                if (this.m_freqErrorFailStatus.Value)
                {
                    ofdmFreqErrorFailStatus = 1;
                }
                else
                {
                    ofdmFreqErrorFailStatus = 0;
                }

                double ofdmClockErrorFailStatus = 0;
                if (this.m_clockErrorFailStatus.Value)
                {
                    ofdmClockErrorFailStatus = 1;
                }
                else
                {
                    ofdmClockErrorFailStatus = 0;
                }

                double ofdmIQOffsetFailStatus = 0;
                if (this.m_iqOffsetFailStatus.Value)
                {
                    ofdmIQOffsetFailStatus = 1;
                }
                else
                {
                    ofdmIQOffsetFailStatus = 0;
                }

                double[] resultsOFDM = new double[] { ofdmRmsEvmFailStatus, ofdmFreqErrorFailStatus, ofdmClockErrorFailStatus, ofdmIQOffsetFailStatus };
                return resultsOFDM;
            }
        }
        /// <summary>
        /// Returns 15 values: the flatness pass flag, then six A-side values (max, min, two deltas,
        /// two indexes), the same six for side B, and finally the worst margin and its index.
        /// </summary>
        private double[] GetScpiIndex16Result()
        {
            double flatnessPF = 0;
            // A true flatness result is written as 1 and false as 0.
            if (this.m_flatnessPassFail == true)
            {
                flatnessPF = 1;
            }
            else
            {
                flatnessPF = 0;
            }
            double[] flatReault = new double[] {            
                    
				 flatnessPF, //PF
                 this.m_maxValueInUpperA,
                 this.m_minValueInLowerA,
                 this.m_maxDeltaToUpperA,
                 this.m_minDeltaToLowerA,
                 this.m_maxIndexInUpperA,
				 this.m_minIndexInLowerA,
                 this.m_maxValueInUpperB,
				 this.m_minValueInLowerB,
				 this.m_maxDeltaToUpperB,
				 this.m_minDeltaToLowerB,
				 this.m_maxIndexInUpperB,
				 this.m_minIndexInLowerB,
                 this.m_worstMargin,
				 this.m_worstMarginIndex
                                           };
            return flatReault;
        }

        /// <summary>
        /// The layout is an 8-value header followed by 12 values for each RU. The RU count comes
        /// from the length of the unused-tone-error-vs-RU array. For 3 RUs the array holds 8 + 36 =
        /// 44 values, and the second RU (i = 1) starts at position 20.
        /// </summary>
        private double[] GetScpiIndex34Result()
        {
            // scpi specification required there is always 12 results 

            int len = this.m_ofdm11axUnusedToneErrorVsRu.Value.Length;
            // The other per-RU arrays must hold at least len entries. The user-info array must
            // hold at least 20*(len-1)+10 entries, or the loop indexes past their ends.
            double[] res = new double[len * 12 + 8];

            int index = 0;
            res[index++] = this.m_AxTriggerBasedMcs.Value;

            //Print the maximum power of all MCS7 symbols

            res[index++] = this.m_MaxPowerOfMcs7.Value;

            // Unused Tone Error data indicator
            res[index++] = this.m_unusedToneError_R.Value;

            // Unused Tone Error RMS averaged over all symbols for each RU
            res[index++] = this.m_UsedToneErrorRms.Value;

            // Avg Bust Power Average from general measurement
            res[index++] = this.m_avgBurstPowerAvg.Value;
            // Three -999 fillers bring the header to eight values, so the first RU block starts at
            // position 8.
            res[index++] = -999;
            res[index++] = -999;
            res[index++] = -999;
            for (int i = 0; i < len; i++)
            {
                // The RU number is written 1-based: the first RU is 1.
                res[index++] = i + 1;
                res[index++] = this.m_unusedToneErrorDistanceV.Value[i];
                // The user-info array holds 20 values per RU. Entries 8 and 9 of each RU's block
                // are copied; for RU i = 2 these are positions 48 and 49.
                res[index++] = this.m_ofdm11acUserInfoV.Value[i * 20 + 8];
                res[index++] = this.m_ofdm11acUserInfoV.Value[i * 20 + 9];
                double valVsRu = this.m_ofdm11axUnusedToneErrorVsRu.Value[i];
                // The active RU's own vs-RU value, pass/fail flag, limit mask and margin are all
                // replaced by -999. An active index outside 0..len-1 matches no RU, and then every
                // RU reports its real values.
                if (this.m_activeRuIndex.Value == i)
                {
                    valVsRu = -999;
                }

                res[index++] = valVsRu;   //unusedToneErrorVsRu 
                // A failing RU is written as 1 and a passing RU as 0.
                bool passFailInd = this.m_UnusedToneErrorFailIndicatorV.Value[i];
                if (this.m_activeRuIndex.Value == i)
                {
                    res[index++] = -999;
                }
                else if (passFailInd)
                {
                    res[index++] = 1; //failed
                }
                else
                {
                    res[index++] = 0; //passed
                }

                double valLimitMask = this.m_unusedToneErrorLimitMask.Value[i];
                if (this.m_activeRuIndex.Value == i)
                {
                    valLimitMask = -999;
                }

                res[index++] = valLimitMask;
                double valMarginV = this.m_UnusedToneErrorMarginV.Value[i];
                if (this.m_activeRuIndex.Value == i)
                {
                    valMarginV = -999; ;
                }

                res[index++] = valMarginV;
                // Four -999 fillers complete the 12-value block, so the next RU starts exactly 12
                // positions later.
                res[index++] = -999;
                res[index++] = -999;
                res[index++] = -999;
                res[index++] = -999; ;

            }

            return res;
        }

        /// <summary>
        /// The layout is 10 header values followed by the burst-info array, one 5-value group per
        /// RU. A 15-entry burst-info array gives 25 values holding 3 RU groups.
        /// </summary>
        private double[] GetScpiIndex35Result()
        {
            int len = this.m_ofdm11NBurstInfoV.Value.Length;
            double[] res = new double[10 + len];

            int index = 0;
            // Enum values are stored as their numeric codes.
            res[index++] = (int)this.m_radioStd.Value;
            res[index++] = (int)this.m_Ofdm11acStdMode.Value;
            // For 802.11ah the third slot holds the 11ah standard code, and for every other
            // standard it holds the 11n standard code.
            if (Utilities.Is11ah(this.m_radioStd))
            {
                res[index++] = (int)this.m_ofdm11ahStd.Value;
            }
            else
            {
                res[index++] = (int)this.m_ofdm11NStd.Value;
            }

            res[index++] = this.m_ofdm11NStreamsOut.Value;

            // Slots 4 and 5 hold the two signal-field statuses: the 11ah SIG and SIG-A pair, or
            // otherwise the HT-SIG and L-SIG pair.
            if (Utilities.Is11ah(this.m_radioStd))
            {
                res[index++] = (int)this.m_ofdm11ahSigStat.Value;
                res[index++] = (int)this.m_ofdm11ahSigAStat.Value;
            }
            else
            {
                res[index++] = (int)this.m_ofdm11nHtsigStat.Value;
                res[index++] = (int)this.m_ofdm11nLsigStat.Value;
            }

            // Slots 6 and 7 are -999 for 11ah and the HE-SIG-A/B statuses for 11ax. For every
            // other standard both slots take the VHT-SIG-A status.
            if (Utilities.Is11ah(this.m_radioStd))
            {
                res[index++] = -999;
                res[index++] = -999;
            }
            else if (Utilities.Is11ax(this.m_radioStd))
            {
                res[index++] = (int)this.m_ofdm11axHESigAStat.Value;
                res[index++] = (int)this.m_ofdm11axHESigBStat.Value;
            }
            else
            {
                res[index++] = (int)this.m_ofdm11acVhtSigAStat.Value;
                res[index++] = (int)this.m_ofdm11acVhtSigAStat.Value;
            }

            // Two -999 fillers close the header, leaving index at 10 for the per-RU loop.
            res[index++] = -999;
            res[index++] = -999;

            // Integer division drops any remainder. If the length is not a multiple of 5, the last
            // 1 to 4 slots of res keep their default value 0.
            int ruCount = len / 5;
            for (int i = 0; i < ruCount; i++)
            {
                // The first three values of each group are copied unchanged.
                res[index + 5 * i] = this.m_ofdm11NBurstInfoV.Value[5 * i];
                res[index + 5 * i + 1] = this.m_ofdm11NBurstInfoV.Value[5 * i + 1];
                res[index + 5 * i + 2] = this.m_ofdm11NBurstInfoV.Value[5 * i + 2];

                double p = -999;
                // The fourth value is turned into 10*log10(x)+10. For example, 100 gives 10*2+10 =
                // 30. Zero or a negative value has no logarithm and becomes -999.
                if (this.m_ofdm11NBurstInfoV.Value[i * 5 + 3] > 0)
                {
                    p = 10 * Math.Log10(this.m_ofdm11NBurstInfoV.Value[i * 5 + 3]) + 10;
                }
                else
                {
                    p = -999;
                }

                res[index + 5 * i + 3] = p;


                double c = -999;
                // The fifth value is turned into 20*log10(x)-40. For example, 1000 gives 20*3-40 =
                // 20. Zero or a negative value becomes -999.
                if (this.m_ofdm11NBurstInfoV.Value[i * 5 + 4] > 0)
                {
                    c = 20 * Math.Log10(this.m_ofdm11NBurstInfoV.Value[i * 5 + 4]) - 40;
                }
                else
                {
                    c = -999;
                }

                res[index + 5 * i + 4] = c;

            }

            return res;
        }
        #endregion

        /// <summary>
        /// Sets m_numPsduBytes and m_numSymbols from the radio standard. Any standard or header
        /// status that no branch below handles leaves both at -999.
        /// </summary>
        private void GetPsduLength()
        {
            // This reset runs first so that a value from an earlier burst never remains when this
            // burst gives none.
            this.m_numPsduBytes.Value = -999;
            this.m_numSymbols.Value = -999;

            // 802.11A/11J/11P
            if (this.m_radioStd.Value == WLANRadioStandard.Std80211a || this.m_radioStd.Value == WLANRadioStandard.Std80211j ||
                this.m_radioStd.Value == WLANRadioStandard.Std80211p || this.m_radioStd.Value == WLANRadioStandard.Std80211ofdm)
            {
                // length of PSDU is store in the 30st table element
                this.m_numPsduBytes.Value = (int)this.m_macMeas.ModScalerReslutsTable[29];
            }
            else if (Utilities.Is11n(this.m_radioStd) || Utilities.Is11ac(this.m_radioStd) || Utilities.Is11af(this.m_radioStd))
            {
                // The PSDU length is decoded from the VHT-SIG bits only when the VHT-SIG-A header
                // decoded OK. Otherwise it stays -999, unless the 11n branch below sets it.
                if (this.m_ofdm11acVhtSigAStat.Value == HdrState11nHTSig.HdrStatOK)
                {
                    bool isMsbSet = false;
                    if (Utilities.Is11ac(this.m_radioStd) || Utilities.Is11af(this.m_radioStd))
                    {
                        // A field is read from bits 4..9. The values 0 and 63 leave isMsbSet
                        // false, and any other value sets it. For 11n this step is skipped, so
                        // isMsbSet stays false.
                        int mcs = Utilities.BinToDec(this.m_ofdm11acVhtSigBitV.Value, 4, 9);
                        if ((mcs == 0) || (mcs == 63))
                        {
                            isMsbSet = false;
                        }
                        else
                        {
                            isMsbSet = true;
                        }
                    }

                    // The end bit of the length field depends on the standard and on isMsbSet. A
                    // set flag ends the field earlier: 63 instead of 64 for 11ac. An 11n standard
                    // matches none of these branches.
                    if (this.m_radioStd.Value == WLANRadioStandard.Std80211ac)
                    {
                        if (isMsbSet)
                        {
                            this.m_numPsduBytes.Value = Utilities.BinToDec(this.m_ofdm11acVhtSigBitV.Value, 48, 63);
                        }
                        else
                        {
                            this.m_numPsduBytes.Value = Utilities.BinToDec(this.m_ofdm11acVhtSigBitV.Value, 48, 64);
                        }
                    }
                    else if (this.m_radioStd.Value == WLANRadioStandard.Std80211af || Utilities.Is11af(this.m_radioStd))
                    {
                        if (isMsbSet)
                        {
                            this.m_numPsduBytes.Value = Utilities.BinToDec(this.m_ofdm11acVhtSigBitV.Value, 48, 64);
                        }
                        else
                        {
                            this.m_numPsduBytes.Value = Utilities.BinToDec(this.m_ofdm11acVhtSigBitV.Value, 48, 66);
                        }
                    }
                    else if ((this.m_radioStd.Value == WLANRadioStandard.Std80211ac80) || (this.m_radioStd.Value == WLANRadioStandard.Std80211ac160) ||
                             (this.m_radioStd.Value == WLANRadioStandard.Std80211ac8080))
                    {
                        if (isMsbSet)
                        {
                            this.m_numPsduBytes.Value = Utilities.BinToDec(this.m_ofdm11acVhtSigBitV.Value, 48, 66);
                        }
                        else
                        {
                            this.m_numPsduBytes.Value = Utilities.BinToDec(this.m_ofdm11acVhtSigBitV.Value, 48, 68);
                        }
                    }
                }

                // 802.11N
                if (this.m_ofdm11nHtsigStat.Value == HdrState11nHTSig.HdrStatOK && Utilities.Is11n(this.m_radioStd))
                {
                    // This runs after the VHT-SIG decode, so for 11n with a good HT-SIG header the
                    // HT data length is the final value.
                    this.m_numPsduBytes.Value = this.m_htDataLen.Value;
                }
            }

            // Std80211ofdm is not in this list even though the PSDU branch above reads its length
            // from the table, so its symbol count stays -999.
            if (this.m_radioStd.Value == WLANRadioStandard.Std80211a || this.m_radioStd.Value == WLANRadioStandard.Std80211j ||
                this.m_radioStd.Value == WLANRadioStandard.Std80211p)
            {
                // For 802.11a/j/p the symbol count is table element 31 (index 30), truncated to
                // int.
                this.m_numSymbols.Value = (int)this.m_macMeas.ModScalerReslutsTable[30]; ;
            }
            else
            {
                if (Utilities.Is11n(this.m_radioStd) || Utilities.Is11ac(this.m_radioStd) || Utilities.Is11af(this.m_radioStd))
                {
                    this.m_numSymbols.Value = this.m_acturalResultLen.Value;
                }
            }
        }

        /// <summary>
        /// Builds the SEM relative-limit trace and finds the worst margin. For offset 1 it sets a
        /// reference level from the inner band. For each offset band it draws a straight-line limit
        /// on both mirrored halves of the 5001-point trace and records the largest excess on each
        /// side. It then picks the worst excess overall and sets semFailed.
        /// </summary>
        private void GetOffsetRelResults()
        {
            double fromRelAmpLeft = 0;
            double toRelAmpLeft = 0;
            double fromFreqLeft = 0;
            double toFreqLeft = 0;
            double spanMHz = 0;

            int startIndex = 0;
            int endIndex = 0;
            double refValueDBm = -999;

            double deltaFreq = 0;
            // The trace has 5001 points (indexes 0..5000), and the mirror of index j is 5000-j.
            int traceNum = 5001;

            int lastFreqOffset = 4;

            // When the wide-span flag is set, a fourth offset band (freqIndex 4) is included, so
            // offsets 1..4 are processed instead of 1..3.
            if (m_fftSemWideSpanNonT80.Value)
            {
                lastFreqOffset += 1;
            }

            for (int i = 1; i < lastFreqOffset; i++)
            { // first calculate start/stop freq offset and start/stop index
                this.GetFreqOffset(i, ref spanMHz, ref deltaFreq, ref fromFreqLeft, ref toFreqLeft, ref startIndex, ref endIndex);
                this.GetRelAmpOffset(i, ref fromRelAmpLeft, ref toRelAmpLeft);

                //calculate 1st offset
                if (i == 1)
                {
                    // The reference region lies between the inner edges of offset 1 on each side.
                    // For 11b (span 60), offset 1 ends at trace index 1750, so the region is
                    // 1751..3249, the central ±9 MHz.
                    int refLevelLocation = endIndex + 1;
                    int fromIndexLocation = traceNum - 1 - refLevelLocation;

                    // using max of refermine level range to fine dBm
                    for (int j = refLevelLocation; j <= fromIndexLocation; j++)
                    {
                        // The reference level is the spectrum maximum over that region. It starts
                        // at -999 and is kept for every later offset, which is why offset 1 must
                        // be processed first.
                        if (refValueDBm < m_semSpectrumVCopy[j])
                            refValueDBm = m_semSpectrumVCopy[j];
                    }
                    // The limit trace is flat at the reference level across the whole reference
                    // region.
                    for (int j = refLevelLocation; j <= fromIndexLocation; j++)
                    {
                        m_semRelLimitVCopy[j] = (float)refValueDBm;
                    }
                }

                // -999 is the starting point. If no point exceeds it, the index stays -999 as
                // well.
                float maxDelta1 = -999;
                float maxDelta2 = -999;
                int deltaIndex1 = -999;
                int deltaIndex2 = -999;

                // The relative amplitude is interpolated linearly across the band. For example,
                // from -30 to -50 dB over 2 MHz gives a slope of -10 dB/MHz.
                double slope = (toRelAmpLeft - fromRelAmpLeft) / (toFreqLeft - fromFreqLeft);

                for (int j = startIndex; j <= endIndex; j++)
                {
                    // At the band's start frequency the limit is ref + fromRelAmp, and at its stop
                    // frequency it is ref + toRelAmp. j*deltaFreq is the distance from the trace's
                    // left edge.
                    double limit = refValueDBm + fromRelAmpLeft + slope * (j * deltaFreq - fromFreqLeft);
                    m_semRelLimitVCopy[j] = (float)limit;
                    double measureDelta = m_semSpectrumVCopy[j] - limit;
                    if (measureDelta > maxDelta1)
                    {
                        maxDelta1 = (float)measureDelta;
                        deltaIndex1 = j;
                    }
                    //traceNum = 5001
                    m_semRelLimitVCopy[traceNum - 1 - j] = (float)limit;
                    // The same limit is applied to the mirrored point on the right half, and that
                    // side's largest excess is tracked separately.
                    measureDelta = m_semSpectrumVCopy[traceNum - 1 - j] - limit;
                    if (measureDelta > maxDelta2)
                    {
                        maxDelta2 = (float)measureDelta;
                        deltaIndex2 = traceNum - 1 - j;
                    }
                }

                double halfSpan = spanMHz / 2;
                // Each band stores four values: left frequency, left delta, right frequency, right
                // delta. Frequencies are converted to Hz from the center. Index 1600 at 0.012 MHz
                // per point with span 60 gives (19.2-30)*1e6 = -10.8e6 Hz.
                m_semFailedPoints[(i - 1) * 4] = (float)((deltaIndex1 * deltaFreq - halfSpan) * 1e6);
                m_semFailedPoints[(i - 1) * 4 + 1] = maxDelta1;
                m_semFailedPoints[(i - 1) * 4 + 2] = (float)((deltaIndex2 * deltaFreq - halfSpan) * 1e6);
                m_semFailedPoints[(i - 1) * 4 + 3] = maxDelta2;
            }

            // The worst delta is searched over every stored frequency/delta pair: 6 pairs for
            // three offsets, 8 for four.
            semWorstDeltaLimit = -999;
            semWorstDeltaFreq = -999;
            for (int i = 0; i < ((lastFreqOffset - 1) * 2); i++)
            {
                // A pair whose frequency slot holds -999 is skipped.
                if (m_semFailedPoints[2 * i] != -999)
                {
                    if (semWorstDeltaLimit < m_semFailedPoints[2 * i + 1])
                    {
                        semWorstDeltaLimit = m_semFailedPoints[2 * i + 1];
                        semWorstDeltaFreq = m_semFailedPoints[2 * i];
                    }
                }
            }

            // Any delta above the limit (above 0) sets semFailed to 1. A delta of exactly 0
            // passes.
            if (semWorstDeltaLimit > 0)
            {
                semFailed = 1;
            }
            else
            {
                semFailed = 0;
            }
        }

        /// <summary>
        /// Gives the span and one band's edges as distances from the left edge of the trace, then
        /// maps them onto the 5000-interval trace. Index j is at j*delta - span/2 MHz from the
        /// center. freqIndex 0 is the inner band up to the center, 1..3 are successive bands
        /// further out, and 4 reaches the trace edge.
        /// </summary>
        protected void GetFreqOffset(int freqIndex, ref double spanMHz, ref double deltaFreqMHz, ref double startFreqMHz, ref double stopFreqMHz, ref int startTraceIndex, ref int stopTraceIndex)
        {
            // The wide-span flag widens every span by 4 MHz for standards that Is11af reports and
            // by 40 MHz otherwise.
            double sem80SpanOffset = 0;
            if (m_fftSemWideSpanNonT80.Value)
            {
                if (Utilities.Is11af(m_radioStd))
                {
                    sem80SpanOffset = 4;
                }
                else
                {
                    sem80SpanOffset = 40;
                }
            }

            switch (this.m_radioStd.Value)
            {
                case WLANRadioStandard.Std80211b:
                case WLANRadioStandard.Std80211ac:
                    // For 11b without widening, the span is 60. Band 2 runs from 30-20 = 10 to
                    // 30-11 = 19 MHz from the left edge, which is -20 to -11 MHz from the center.
                    spanMHz = 60.0f + sem80SpanOffset;
                    if (freqIndex == 0)
                    {
                        startFreqMHz = spanMHz / 2.0 - 9;
                        stopFreqMHz = spanMHz / 2.0;
                    }
                    else if (freqIndex == 1)
                    {
                        startFreqMHz = spanMHz / 2.0 - 11;
                        stopFreqMHz = spanMHz / 2.0 - 9;
                    }
                    else if (freqIndex == 2)
                    {
                        startFreqMHz = spanMHz / 2.0 - 20;
                        stopFreqMHz = spanMHz / 2.0 - 11;
                    }
                    else if (freqIndex == 3)
                    {
                        startFreqMHz = spanMHz / 2.0 - 30;
                        stopFreqMHz = spanMHz / 2.0 - 20;
                    }
                    else if (freqIndex == 4)
                    {
                        // The outer band starts at the trace edge. Without widening its stop is
                        // 60/2-30 = 0, so the band shrinks to the single point 0.
                        startFreqMHz = 0;
                        stopFreqMHz = spanMHz / 2.0 - 30;
                    }
                    break;
                case WLANRadioStandard.Std80211gOfdm:
                case WLANRadioStandard.Std80211af:
                    spanMHz = 120.0f + sem80SpanOffset;
                    if (freqIndex == 0)
                    {
                        startFreqMHz = spanMHz / 2.0 - 19;
                        stopFreqMHz = spanMHz / 2.0;
                    }
                    else if (freqIndex == 1)
                    {
                        startFreqMHz = spanMHz / 2.0 - 21;
                        stopFreqMHz = spanMHz / 2.0 - 19;
                    }
                    else if (freqIndex == 2)
                    {
                        startFreqMHz = spanMHz / 2.0 - 40;
                        stopFreqMHz = spanMHz / 2.0 - 21;
                    }
                    else if (freqIndex == 3)
                    {
                        startFreqMHz = spanMHz / 2.0 - 60;
                        stopFreqMHz = spanMHz / 2.0 - 40;
                    }
                    else if (freqIndex == 4)
                    {
                        startFreqMHz = 0;
                        stopFreqMHz = spanMHz / 2.0 - 60;
                    }
                    break;
                case WLANRadioStandard.Std80211ac80:
                    spanMHz = 240.0f + sem80SpanOffset;
                    if (freqIndex == 0)
                    {
                        startFreqMHz = spanMHz / 2.0 - 39;
                        stopFreqMHz = spanMHz / 2.0;
                    }
                    else if (freqIndex == 1)
                    {
                        startFreqMHz = spanMHz / 2.0 - 41;
                        stopFreqMHz = spanMHz / 2.0 - 39;
                    }
                    else if (freqIndex == 2)
                    {
                        startFreqMHz = spanMHz / 2.0 - 80;
                        stopFreqMHz = spanMHz / 2.0 - 41;
                    }
                    else if (freqIndex == 3)
                    {
                        startFreqMHz = spanMHz / 2.0 - 120;
                        stopFreqMHz = spanMHz / 2.0 - 80;
                    }
                    else if (freqIndex == 4)
                    {
                        startFreqMHz = 0;
                        stopFreqMHz = spanMHz / 2.0 - 120;
                    }
                    break;
                case WLANRadioStandard.Std80211ac160:
                    spanMHz = 480.0f + sem80SpanOffset;
                    if (freqIndex == 0)
                    {
                        startFreqMHz = spanMHz / 2.0 - 79;
                        stopFreqMHz = spanMHz / 2.0;
                    }
                    else if (freqIndex == 1)
                    {
                        startFreqMHz = spanMHz / 2.0 - 81;
                        stopFreqMHz = spanMHz / 2.0 - 79;
                    }
                    else if (freqIndex == 2)
                    {
                        startFreqMHz = spanMHz / 2.0 - 160;
                        stopFreqMHz = spanMHz / 2.0 - 81;
                    }
                    else if (freqIndex == 3)
                    {
                        startFreqMHz = spanMHz / 2.0 - 240;
                        stopFreqMHz = spanMHz / 2.0 - 160;
                    }
                    else if (freqIndex == 4)
                    {
                        startFreqMHz = 0;
                        stopFreqMHz = spanMHz / 2.0 - 240;
                    }
                    break;
                // This case is selected by the constant SEM_OFFSET_NUMBER_TWO80M cast to the
                // standard enum. Its band edges sit at fractional MHz distances, for example
                // 2.925.
                case (WLANRadioStandard)SEM_OFFSET_NUMBER_TWO80M:
                    spanMHz = 18.0f + sem80SpanOffset;
                    if (freqIndex == 0)
                    {
                        startFreqMHz = spanMHz / 2.0 - 2.925;
                        stopFreqMHz = spanMHz / 2.0;
                    }
                    else if (freqIndex == 1)
                    {
                        startFreqMHz = spanMHz / 2.0 - 3.075;
                        stopFreqMHz = spanMHz / 2.0 - 2.925;
                    }
                    else if (freqIndex == 2)
                    {
                        startFreqMHz = spanMHz / 2.0 - 6;
                        stopFreqMHz = spanMHz / 2.0 - 3.075;
                    }
                    else if (freqIndex == 3)
                    {
                        startFreqMHz = spanMHz / 2.0 - 9;
                        stopFreqMHz = spanMHz / 2.0 - 6;
                    }
                    else if (freqIndex == 4)
                    {
                        startFreqMHz = 0;
                        stopFreqMHz = spanMHz / 2.0 - 9;
                    }
                    break;
                case WLANRadioStandard.Std80211axTWO80M_80M:
                    spanMHz = 21.0f + sem80SpanOffset;

                    if (freqIndex == 0)
                    {
                        startFreqMHz = spanMHz / 2.0 - 3.325;
                        stopFreqMHz = spanMHz / 2.0;
                    }
                    else if (freqIndex == 1)
                    {
                        startFreqMHz = spanMHz / 2.0 - 3.675;
                        stopFreqMHz = spanMHz / 2.0 - 3.325;
                    }
                    else if (freqIndex == 2)
                    {
                        startFreqMHz = spanMHz / 2.0 - 7;
                        stopFreqMHz = spanMHz / 2.0 - 3.675;
                    }
                    else if (freqIndex == 3)
                    {
                        startFreqMHz = spanMHz / 2.0 - 10.5;
                        stopFreqMHz = spanMHz / 2.0 - 7;
                    }
                    else if (freqIndex == 4)
                    {
                        startFreqMHz = 0;
                        stopFreqMHz = spanMHz / 2.0 - 10.5;
                    }
                    break;
                case WLANRadioStandard.Std80211axQurt_80M:
                    spanMHz = 24.0f + sem80SpanOffset;

                    if (freqIndex == 0)
                    {
                        startFreqMHz = spanMHz / 2.0 - 3.8;
                        stopFreqMHz = spanMHz / 2.0;
                    }
                    else if (freqIndex == 1)
                    {
                        startFreqMHz = spanMHz / 2.0 - 4.2;
                        stopFreqMHz = spanMHz / 2.0 - 3.8;
                    }
                    else if (freqIndex == 2)
                    {
                        startFreqMHz = spanMHz / 2.0 - 8;
                        stopFreqMHz = spanMHz / 2.0 - 4.2;
                    }
                    else if (freqIndex == 3)
                    {
                        startFreqMHz = spanMHz / 2.0 - 12;
                        stopFreqMHz = spanMHz / 2.0 - 8;
                    }
                    else if (freqIndex == 4)
                    {
                        startFreqMHz = 0;
                        stopFreqMHz = spanMHz / 2.0 - 12;
                    }
                    break;
                case WLANRadioStandard.Std80211af_1M:
                    spanMHz = 60.0f + sem80SpanOffset;

                    if (freqIndex == 0)
                    {
                        startFreqMHz = spanMHz / 2.0 - 9.75;
                        stopFreqMHz = spanMHz / 2.0;
                    }
                    else if (freqIndex == 1)
                    {
                        startFreqMHz = spanMHz / 2.0 - 10.25;
                        stopFreqMHz = spanMHz / 2.0 - 9.75;
                    }
                    else if (freqIndex == 2)
                    {
                        startFreqMHz = spanMHz / 2.0 - 20;
                        stopFreqMHz = spanMHz / 2.0 - 10.25;
                    }
                    else if (freqIndex == 3)
                    {
                        startFreqMHz = spanMHz / 2.0 - 30;
                        stopFreqMHz = spanMHz / 2.0 - 20;
                    }
                    else if (freqIndex == 4)
                    {
                        startFreqMHz = 0;
                        stopFreqMHz = spanMHz / 2.0 - 30;
                    }
                    break;
                case WLANRadioStandard.Std80211af_2M:
                    spanMHz = 120.0f + sem80SpanOffset;

                    if (freqIndex == 0)
                    {
                        startFreqMHz = spanMHz / 2.0 - 19.5;
                        stopFreqMHz = spanMHz / 2.0;
                    }
                    else if (freqIndex == 1)
                    {
                        startFreqMHz = spanMHz / 2.0 - 20.5;
                        stopFreqMHz = spanMHz / 2.0 - 19.5;
                    }
                    else if (freqIndex == 2)
                    {
                        startFreqMHz = spanMHz / 2.0 - 40;
                        stopFreqMHz = spanMHz / 2.0 - 20.5;
                    }
                    else if (freqIndex == 3)
                    {
                        startFreqMHz = spanMHz / 2.0 - 60;
                        stopFreqMHz = spanMHz / 2.0 - 40;
                    }
                    else if (freqIndex == 4)
                    {
                        startFreqMHz = 0;
                        stopFreqMHz = spanMHz / 2.0 - 60;
                    }
                    break;
                case WLANRadioStandard.Std80211af_4M:
                    spanMHz = 240.0f + sem80SpanOffset;

                    if (freqIndex == 0)
                    {
                        startFreqMHz = spanMHz / 2.0 - 39.5;
                        stopFreqMHz = spanMHz / 2.0;
                    }
                    else if (freqIndex == 1)
                    {
                        startFreqMHz = spanMHz / 2.0 - 40.5;
                        stopFreqMHz = spanMHz / 2.0 - 39.5;
                    }
                    else if (freqIndex == 2)
                    {
                        startFreqMHz = spanMHz / 2.0 - 80;
                        stopFreqMHz = spanMHz / 2.0 - 40.5;
                    }
                    else if (freqIndex == 3)
                    {
                        startFreqMHz = spanMHz / 2.0 - 120;
                        stopFreqMHz = spanMHz / 2.0 - 80;
                    }
                    else if (freqIndex == 4)
                    {
                        startFreqMHz = 0;
                        stopFreqMHz = spanMHz / 2.0 - 120;
                    }
                    break;
                case WLANRadioStandard.Std80211af_8M:
                    spanMHz = 480.0f + sem80SpanOffset;

                    if (freqIndex == 0)
                    {
                        startFreqMHz = spanMHz / 2.0 - 79.5;
                        stopFreqMHz = spanMHz / 2.0;
                    }
                    else if (freqIndex == 1)
                    {
                        startFreqMHz = spanMHz / 2.0 - 80.5;
                        stopFreqMHz = spanMHz / 2.0 - 79.5;
                    }
                    else if (freqIndex == 2)
                    {
                        startFreqMHz = spanMHz / 2.0 - 160;
                        stopFreqMHz = spanMHz / 2.0 - 80.5;
                    }
                    else if (freqIndex == 3)
                    {
                        startFreqMHz = spanMHz / 2.0 - 240;
                        stopFreqMHz = spanMHz / 2.0 - 160;
                    }
                    else if (freqIndex == 4)
                    {
                        startFreqMHz = 0;
                        stopFreqMHz = spanMHz / 2.0 - 240;
                    }
                    break;
            }

            // Start rounds up and stop rounds down, so each band holds only points inside it. For
            // 11b band 2: ceil(5000*10/60) = 834, floor(5000*19/60) = 1583, and band 1 starts at
            // 1584. Standards not in the switch keep the values the caller passed in.
            startTraceIndex = (int)Math.Ceiling(5000 * (startFreqMHz / spanMHz));
            stopTraceIndex = (int)Math.Floor(5000 * (stopFreqMHz / spanMHz));
            // Trace spacing is span/5000, for example 0.012 MHz for a 60 MHz span.
            deltaFreqMHz = spanMHz / 5000;
        }
    }
}
