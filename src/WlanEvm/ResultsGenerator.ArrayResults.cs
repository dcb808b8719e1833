/*
 * Turns the latest demodulator output in m_macMeas into the array results this class publishes,
 * each as an SAListValue<float> assigned to a result field's Value. GetArrayResults uses
 * m_radioStd to pick a DSSS path or an OFDM path. It copies each source vector into a reusable
 * ...Copy buffer, resized only when its length changes, then publishes it, sometimes after
 * averaging, smoothing, DC removal or edits in place. Results that do not apply to the chosen
 * standard, or whose source is null, empty or marked by a header status other than OK, get a
 * placeholder list of WLAN_INVALID_DATA_VALUE. The method then always finishes with the flatness
 * and FFT/SEM helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Instrument.Shared.Utils;
using Agilent.Common.MemoryManager;
using Keysight.NativeMemory.Arrays;

namespace BriroDor.Measurements.WlanEvm
{
    public partial class ResultsGenerator
    {
        // The float placeholder written into a trace or result that has no data.
        protected const float WLAN_INVALID_DATA_VALUE = Constants.INVALID_RESULT_FVALUE;
        /// <summary>
        /// Same value under a second name, so a value compared against either constant matches the
        /// same placeholder.
        /// </summary>
        protected const float InvalidData = WLAN_INVALID_DATA_VALUE;

        /// <summary>
        /// Refreshes every array result in one pass. Single-value results get a one-element
        /// placeholder list. The raw IQ and IQ polar results get a two-element one, matching their
        /// paired layout. A few results have no else branch and keep whatever an earlier call left
        /// in them.
        /// </summary>
        protected virtual void GetArrayResults()
        {
            // Only the missing raw IQ case below clears this flag. Every other missing vector is
            // handled with placeholders and leaves the flag true.
            m_validData = true;

            int tempSize = 0;

            // Raw IQ is refreshed only for a new acquisition. Otherwise m_iqRawDataV keeps the
            // value from the last call that saw one.
            if (((WlanEvmMeasurement)m_meas).IsNewAcqisition)
            {
                if (m_macMeas.IqRawDataVr != null && m_macMeas.IqRawDataVr.Length > 0)
                {
                    tempSize = m_macMeas.IqRawDataVr.Length;
                    // The buffer is resized only on a length change, so repeated acquisitions of
                    // the same size reuse its storage.
                    if (m_iqRawDataVCopy.Length != tempSize)
                    {
                        m_iqRawDataVCopy.Resize(tempSize);
                    }
                    m_iqRawDataV.Value = m_macMeas.IqRawDataVr.CopyAndGetSAListValue<float, float>(m_iqRawDataVCopy);
                }
                else
                {
                    m_iqRawDataV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE , WLAN_INVALID_DATA_VALUE });
                    m_validData = false;
                }
            }



            // Any standard other than DSSS takes the else branch, so all OFDM families share that
            // code.
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.RadioStdDsss)
            {
                if (m_macMeas.DsssEvmMeasuredDataV != null && m_macMeas.DsssEvmMeasuredDataV.Length > 0)
                {
                    tempSize = m_macMeas.DsssEvmMeasuredDataV.Length;

                    // m_iqPolarVCopy is shared by both branches and is resized to whichever
                    // measured trace arrives.
                    if (m_iqPolarVCopy.Length != tempSize)
                    {
                        m_iqPolarVCopy.Resize(tempSize);
                    }
                    m_macMeas.DsssEvmMeasuredDataV.CopyTo(m_iqPolarVCopy);

                    // The rotation step runs on the copy before it is published, so the published
                    // trace and the I/Q split below both see the rotated points.
                    if (m_degreeRotationState.Value)
                    {
                        CalculateFullTrace(m_iqPolarVCopy);
                    }

                    m_iqPolarV.Value = m_iqPolarVCopy.GetSAListValue<float>();

                    // Passing true selects the DSSS split, which fills all four buffers. The OFDM
                    // branch passes false and publishes placeholders for the full I/Q results
                    // instead.
                    CalculateIQTrace(m_iqPolarVCopy, true,
                                     m_iPolarVCopy, m_qPolarVCopy, m_iFullPolarVCopy, m_qFullPolarVCopy);

                    m_iPolarV.Value = m_iPolarVCopy.GetSAListValue<float>();
                    m_qPolarV.Value = m_qPolarVCopy.GetSAListValue<float>();
                    m_iFullPolarV.Value = m_iFullPolarVCopy.GetSAListValue<float>();
                    m_qFullPolarV.Value = m_qFullPolarVCopy.GetSAListValue<float>();
                }
                else
                {
                    m_iqPolarV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE , WLAN_INVALID_DATA_VALUE });
                    m_iPolarV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                    m_qPolarV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                    m_iFullPolarV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                    m_qFullPolarV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                }


                // GetArrayFromMac pairs a source vector with its scratch buffer and the result
                // field it fills. These are the DSSS-only chip and bit results.
                GetArrayFromMac(m_macMeas.DsssMagErrV, m_magErrorVCopy, m_magErrorV);
                GetArrayFromMac(m_macMeas.DsssPhaseErrV, m_phaseErrorVCopy, m_phaseErrorV);
                GetArrayFromMac(m_macMeas.DsssEvmV, m_evmChipVCopy, m_evmChipV);
                // Only this call passes the placeholder value as an extra argument.
                GetArrayFromMac(m_macMeas.DsssTotalDemodBitsV, m_demodBitsVCopy, m_demodBitsV, WLAN_INVALID_DATA_VALUE);
                GetArrayFromMac(m_macMeas.DsssPreambleDemodBitsV, m_dsssPreambleBitsVCopy, m_dsssPreambleBitsV);
                GetArrayFromMac(m_macMeas.DsssHeaderDemodBitsV, m_dsssHeaderBitsVCopy, m_dsssHeaderBitsV);
                GetArrayFromMac(m_macMeas.DsssDataUnitDemodBitsV, m_dsssDataBitsVCopy, m_dsssDataBitsV);


                // The OFDM-only results below get single-element placeholders so that a query on a
                // DSSS measurement does not return data from an earlier OFDM run.
                m_evmSymbolV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_smoothedEvmSymbolV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_evmCarrierV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });


                m_ofdm11nHtSigBitV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_ofdm11acVhtSigBitV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_ofdm11nLSigBitV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_ofdm11NBurstInfoV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_ofdm11acUserInfoV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_ofdmPreFreqErrV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_ofdmIqGainImbV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_ofdmIqQuarErrorV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_ofdmIqTimeSkewV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });


                m_ofdm11axPowerVsSubCarrier.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_ofdm11axUnusedToneErrorVsRu.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_unusedToneErrorLimitMask.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_unusedToneErrorDistanceV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_sigBitsVector.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_macHeaderVector.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_ofdm11ahSigAplusBBitV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_ofdm11ahSigBitV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_ofdm11axSigABitV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_ofdm11axSigBCommonBitV1.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_ofdm11axSigBCommonBitV2.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_ofdm11axSigBBitV1.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_ofdm11axSigBBitV2.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
            }
            else
            {
                // Same copy-and-rotate sequence as the DSSS branch, with an added DC-point removal
                // step.
                if (m_macMeas.OfdmEvmMeasuredDataV != null && m_macMeas.OfdmEvmMeasuredDataV.Length > 0)
                {
                    tempSize = m_macMeas.OfdmEvmMeasuredDataV.Length;

                    if (m_iqPolarVCopy.Length != tempSize)
                    {
                        m_iqPolarVCopy.Resize(tempSize);
                    }
                    m_macMeas.OfdmEvmMeasuredDataV.CopyTo(m_iqPolarVCopy);

                    if(m_degreeRotationState.Value)
                    {
                        CalculateFullTrace(m_iqPolarVCopy);
                    }
                    // DC points are removed after the optional rotation and before publishing, so
                    // the published trace and the I/Q split both exclude them.
                    RemoveDcPoints(m_iqPolarVCopy, false);

                    m_iqPolarV.Value = m_iqPolarVCopy.GetSAListValue<float>();


                    CalculateIQTrace(m_iqPolarVCopy, false,
                                     m_iPolarVCopy, m_qPolarVCopy, m_iFullPolarVCopy, m_qFullPolarVCopy);

                    m_iPolarV.Value = m_iPolarVCopy.GetSAListValue<float>();
                    m_qPolarV.Value = m_qPolarVCopy.GetSAListValue<float>();
                    m_iFullPolarV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                    m_qFullPolarV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });

                    // The zero check guards the integer division below. When it is zero,
                    // m_acturalCarriewNum keeps its earlier value.
                    if (m_acturalResultLen.Value != 0)
                    {
                        // Halving tempSize counts the floats as pairs, then divides by the result
                        // length using integer division. For example, 10400 floats are 5200 pairs,
                        // and 5200 / 100 gives 52. A remainder is dropped.
                        m_acturalCarriewNum.Value = tempSize / 2 / m_acturalResultLen.Value;
                    }
                }
                else
                {
                    m_iqPolarV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE, WLAN_INVALID_DATA_VALUE });
                    m_iPolarV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                    m_qPolarV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                    m_iFullPolarV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                    m_qFullPolarV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                }

                //get statePosition array
                var ofdm11nStatePosVr = m_macMeas.Ofdm11nStatePos;
                // There is no else branch, so a missing or empty state-position vector leaves
                // m_statePositionV as it was.
                if (ofdm11nStatePosVr != null && ofdm11nStatePosVr.Length > 0)
                {
                    m_statePositionV.Value = ofdm11nStatePosVr.GetSAListValue<float>();
                }

                // Averaging writes into the m_averagedEvmSymbol field, which persists across
                // calls. That field is then published.
                AverageTrace(m_macMeas.OfdmEvmVsSymbolV, ref m_averagedEvmSymbol);
                GetArrayFromMac(m_averagedEvmSymbol, m_evmSymbolVCopy, m_evmSymbolV);




                // Smoothing takes the averaged trace, not the raw one, so it must follow
                // AverageTrace. Both results are published through the same scratch buffer
                // m_evmSymbolVCopy.
                SmoothTrace(m_averagedEvmSymbol, ref m_smoothedEvmSymbol);
                GetArrayFromMac(m_smoothedEvmSymbol, m_evmSymbolVCopy, m_smoothedEvmSymbolV);

                // The carrier trace is averaged, published, and then reordered in place on the
                // published result by ReArrangeSubcarrier, so the reorder must come after
                // GetArrayFromMac.
                AverageTrace(m_macMeas.OfdmEvmVsCarrierV, ref m_averagedEvmCarrier);
                GetArrayFromMac(m_averagedEvmCarrier, m_evmCarrierVCopy, m_evmCarrierV);
                ReArrangeSubcarrier(m_evmCarrierV);


                GetArrayFromMac(m_macMeas.OfdmDemodBitsV, m_demodBitsVCopy, m_demodBitsV);

                // 11a/g uses one DC-removal helper for the demod bits. Every other OFDM standard
                // uses the other. Both receive the published result and its scratch buffer.
                if (Utilities.Is11ag_OFDM(m_radioStd))
                {
                    RemoveDemodbitsDC(m_demodBitsV, m_demodBitsVCopy);
                }
                else
                {
                    RemoveFofdmDemodbitsDC(m_demodBitsV, m_demodBitsVCopy);
                }
                GetArrayFromMac(m_macMeas.OfdmPreFreqErrV, m_ofdmPreFreqErrVCopy, m_ofdmPreFreqErrV);

                // This range test depends on the WLANRadioStandard declaration order. Standards
                // from 11ng20 through 11ah16M, plus 11af and 11ax, get IQ impairment and SIG
                // results. The else branch covers the remaining OFDM standards, including 11a/g.
                if (((WLANRadioStandard)m_radioStd.Value >= WLANRadioStandard.RadioStd11ng20 &&
                    (WLANRadioStandard)m_radioStd.Value <= WLANRadioStandard.RadioStd11ah16M) || Utilities.Is11af(m_radioStd) || Utilities.Is11ax(m_radioStd))
                {
                    GetArrayFromMac(m_macMeas.OfdmIqGainImbV, m_ofdmIqGainImbVCopy, m_ofdmIqGainImbV);
                    GetArrayFromMac(m_macMeas.OfdmIqQuarErrorV, m_ofdmIqQuarErrorVCopy, m_ofdmIqQuarErrorV);
                    GetArrayFromMac(m_macMeas.OfdmIqTimeSkewV, m_ofdmIqTimeSkewVCopy, m_ofdmIqTimeSkewV);


                    // Inside the range, standards up to 11ac80p80, plus 11af and 11ax, take the
                    // HT/VHT/HE path. Everything above 11ac80p80 that is neither 11af nor 11ax
                    // falls to the 11ah else branch.
                    if ((WLANRadioStandard)m_radioStd.Value <= WLANRadioStandard.RadioStd11ac80p80 || Utilities.Is11af(m_radioStd) || Utilities.Is11ax(m_radioStd))
                    {
                        //sig bits depends on HT mixed or HT Greenfield
                        if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.RadioStd11ng20
                            || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.RadioStd11ng40)
                        {
                            // HT-SIG bits are published only when the vector is present and the
                            // HT-SIG header status is OK. Otherwise a placeholder is published, so
                            // bits from a failed decode are not shown.
                            if (m_macMeas.Ofdm11nHtSigBitV != null && m_macMeas.Ofdm11nHtSigBitV.Length > 0
                                && (HdrState11nHTSig)m_ofdm11nHtsigStat.Value == HdrState11nHTSig.HdrStatOK)
                            {
                                tempSize = m_macMeas.Ofdm11nHtSigBitV.Length;
                                if (m_ofdm11nHtSigBitVCopy.Length != tempSize)
                                {
                                    m_ofdm11nHtSigBitVCopy.Resize(tempSize);
                                }

                                m_ofdm11nHtSigBitV.Value = m_macMeas.Ofdm11nHtSigBitV.CopyAndGetSAListValue<float, float>(m_ofdm11nHtSigBitVCopy);

                            }
                            else
                            {

                                m_ofdm11nHtSigBitV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                            }
                        }

                        if (Utilities.Is11ac(m_radioStd) || Utilities.Is11af(m_radioStd))
                        {
                            // Both the SIG-A and SIG-B copies are gated on the SIG-A status. When
                            // a condition fails, the buffer is resized to 0, as in the 11ah path.
                            // The join below then never carries bits from an earlier burst.
                            if (m_macMeas.Ofdm11acVhtSigABitV != null && m_macMeas.Ofdm11acVhtSigABitV.Length > 0
                                && (HdrState11nHTSig)m_ofdm11acVhtSigAStat.Value == HdrState11nHTSig.HdrStatOK)
                            {
                                tempSize = m_macMeas.Ofdm11acVhtSigABitV.Length;
                                if (m_ofdm11acVhtSigABitVCopy.Length != tempSize)
                                {
                                    m_ofdm11acVhtSigABitVCopy.Resize(tempSize);
                                }
                                m_ofdm11acVhtSigABitVCopy.CopyFrom(m_macMeas.Ofdm11acVhtSigABitV);
                            }
                            else
                            {
                                m_ofdm11acVhtSigABitVCopy.Resize(0);
                            }

                            if (m_macMeas.Ofdm11acVhtSigBBitV != null && m_macMeas.Ofdm11acVhtSigBBitV.Length > 0
                                 && (HdrState11nHTSig)m_ofdm11acVhtSigAStat.Value == HdrState11nHTSig.HdrStatOK)
                            {
                                tempSize = m_macMeas.Ofdm11acVhtSigBBitV.Length;
                                if (m_ofdm11acVhtSigBBitVCopy.Length != tempSize)
                                {
                                    m_ofdm11acVhtSigBBitVCopy.Resize(tempSize);
                                }
                                m_ofdm11acVhtSigBBitVCopy.CopyFrom(m_macMeas.Ofdm11acVhtSigBBitV);
                            }
                            else
                            {
                                m_ofdm11acVhtSigBBitVCopy.Resize(0);
                            }

                            // The combined vector is SIG-A followed by SIG-B. For example, with 48
                            // SIG-A values and 26 SIG-B values, it holds 74 values and SIG-B
                            // starts at index 48.
                            tempSize = m_ofdm11acVhtSigBBitVCopy.Length + m_ofdm11acVhtSigABitVCopy.Length;

                            // A zero total means both parts were rejected above. The result then
                            // gets a placeholder instead of an empty list.
                            if (tempSize != 0)
                            {
                                m_ofdm11acVhtSigBitVCopy.Resize(tempSize);
                                m_ofdm11acVhtSigBitVCopy.CopyFrom(m_ofdm11acVhtSigABitVCopy, 0, 0, m_ofdm11acVhtSigABitVCopy.Length, false);
                                m_ofdm11acVhtSigBitVCopy.CopyFrom(m_ofdm11acVhtSigBBitVCopy, 0, m_ofdm11acVhtSigABitVCopy.Length, m_ofdm11acVhtSigBBitVCopy.Length, false);
                                m_ofdm11acVhtSigBitV.Value = m_ofdm11acVhtSigBitVCopy.GetSAListValue<float>();
                            }
                            else
                            {
                                m_ofdm11acVhtSigBitV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                            }

                        }



                        // L-SIG uses its own status field, m_ofdm11nLsigStat, which has a
                        // different enum type from the HT and VHT checks.
                        if (m_macMeas.Ofdm11nLSigBitV != null && m_macMeas.Ofdm11nLSigBitV.Length > 0
                            && (HdrState11nLSig)m_ofdm11nLsigStat.Value == HdrState11nLSig.HdrStatOK)
                        {
                            tempSize = m_macMeas.Ofdm11nLSigBitV.Length;
                            if (m_ofdm11nLSigBitVCopy.Length != tempSize)
                            {
                                m_ofdm11nLSigBitVCopy.Resize(tempSize);
                            }
                            m_ofdm11nLSigBitV.Value = m_macMeas.Ofdm11nLSigBitV.CopyAndGetSAListValue<float, float>(m_ofdm11nLSigBitVCopy);
                        }
                        else
                        {

                            m_ofdm11nLSigBitV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                        }

                        // Burst info is handled as records of five values. The loops below step by
                        // 5 and edit the first and second value of each record in the copy buffer.
                        // These edits happen after m_ofdm11NBurstInfoV.Value has been taken from
                        // that buffer.
                        if (m_macMeas.Ofdm11NBurstInfoV != null && m_macMeas.Ofdm11NBurstInfoV.Length > 0)
                        {
                            tempSize = m_macMeas.Ofdm11NBurstInfoV.Length;
                            if (m_ofdm11NBurstInfoVCopy.Length != tempSize)
                            {
                                m_ofdm11NBurstInfoVCopy.Resize(tempSize);
                            }
                            m_ofdm11NBurstInfoV.Value = m_macMeas.Ofdm11NBurstInfoV.CopyAndGetSAListValue<float, float>(m_ofdm11NBurstInfoVCopy);

                            int totalNum = m_ofdm11NBurstInfoVCopy.Length;
                            // The 0-to-16 replacement applies only when m_ofdm11NStd is one of the
                            // two GF settings.
                            if ((Ofdm11nStd)m_ofdm11NStd.Value == Ofdm11nStd.Std80211n20GF || (Ofdm11nStd)m_ofdm11NStd.Value == Ofdm11nStd.Std80211n40GF)
                            {
                                for (int m = 0; m < totalNum; m = m + 5)
                                {
                                    if (m_ofdm11NBurstInfoVCopy[m] == 0)
                                    {
                                        m_ofdm11NBurstInfoVCopy[m] = 16;//1st copy is HT Greenfiled, 2nd copy is none-legacy
                                    }
                                }
                            }
                            // Records whose first value is 9 or 8 have their second value forced
                            // to 8. This runs for every standard on this path.
                            for (int i = 0; i < totalNum; i = i + 5)
                            {
                                if (m_ofdm11NBurstInfoVCopy[i] == 9 || m_ofdm11NBurstInfoVCopy[i] == 8)
                                {//VHT Nss 1 Mode 0            VHT Nss 1 Mode 1       
                                    m_ofdm11NBurstInfoVCopy[i + 1] = 8;//8 means 80MHz

                                }
                            }


                        }
                        else
                        {

                            m_ofdm11NBurstInfoV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                        }


                        // The user-info, HE-SIG and trigger-based results below apply only to
                        // 11ax.
                        if (Utilities.Is11ax(m_radioStd))
                        {
                            // ComputeUserPowerStatistics runs only when user info is present, and
                            // after m_ofdm11acUserInfoV has been updated.
                            if (m_macMeas.Ofdm11acUserInfoV != null && m_macMeas.Ofdm11acUserInfoV.Length > 0)
                            {
                                tempSize = m_macMeas.Ofdm11acUserInfoV.Length;
                                if (m_ofdm11acUserInfoVCopy.Length != tempSize)
                                {
                                    m_ofdm11acUserInfoVCopy.Resize(tempSize);
                                }
                                m_ofdm11acUserInfoV.Value = m_macMeas.Ofdm11acUserInfoV.CopyAndGetSAListValue<float, float>(m_ofdm11acUserInfoVCopy);

                                //compute RuPowerStatistics:
                                ComputeUserPowerStatistics();
                            }
                            else
                            {
                                m_ofdm11acUserInfoV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                            }

                            //sig bits 80211 ax :
                            if (m_macMeas.Ofdm11axHESigABitV != null && m_macMeas.Ofdm11axHESigABitV.Length >= 52
                                && (HdrState11nHTSig)m_ofdm11axHESigAStat.Value == HdrState11nHTSig.HdrStatOK)
                            {
                                tempSize = m_macMeas.Ofdm11axHESigABitV.Length;
                                if (m_ofdm11axSigABitVCopy.Length != tempSize)
                                {
                                    m_ofdm11axSigABitVCopy.Resize(tempSize);
                                }
                                m_ofdm11axSigABitV.Value = m_macMeas.Ofdm11axHESigABitV.CopyAndGetSAListValue<float, float>(m_ofdm11axSigABitVCopy);
                                m_bandwidthFromSigA = Utilities.GetBandwidthFromHESigA(m_ofdm11axSigABitV.Value, (StdModeEnum)m_Ofdm11acStdMode.Value);
                            }
                            else
                            {
                                m_ofdm11axSigABitV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                            }

                            // This requires the published SIG-A result to have at least 52 values.
                            // When SIG-A fails above, the result is a one-element placeholder, so
                            // SIG-B is skipped whenever SIG-A failed in this same pass. HE MU mode
                            // is also required.
                            if (m_macMeas.Ofdm11axHESigBBitV1 != null && m_macMeas.Ofdm11axHESigBBitV1.Length >= SEM_OFFSET_NUMBER_TWO80M
                                && m_ofdm11axSigABitV.Value.Length >= 52
                                && (HdrState11nHTSig)m_ofdm11axHESigBStat.Value == HdrState11nHTSig.HdrStatOK
                                && (StdModeEnum)m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_MU)
                            {

                                // The bandwidth from SIG-A sets how many leading SIG-B values form
                                // the common part and the RU count. Below 40e6 and below 80e6 both
                                // use SEM_OFFSET_NUMBER_TWO80M values, with counts 1 and 2. Below
                                // 160e6 uses 27 values and count 4. Anything higher uses 43 and 8.
                                // For example, 80e6 gives 27 and 4.
                                int commonRuLength = 1;
                                if (m_bandwidthFromSigA < 40e6)
                                {
                                    commonRuLength = SEM_OFFSET_NUMBER_TWO80M;
                                    m_RuCountFromSIGBCommonPart.Value = 1;
                                }
                                else if (m_bandwidthFromSigA < 80e6)
                                {
                                    commonRuLength = SEM_OFFSET_NUMBER_TWO80M;
                                    m_RuCountFromSIGBCommonPart.Value = 2;
                                }
                                else if (m_bandwidthFromSigA < 160e6)
                                {
                                    commonRuLength = 27;
                                    m_RuCountFromSIGBCommonPart.Value = 4;
                                }
                                else
                                {
                                    commonRuLength = 43;
                                    m_RuCountFromSIGBCommonPart.Value = 8;
                                }
                                // The common-part result is the first commonRuLength values of the
                                // first SIG-B vector. The full SIG-B result is the whole vector.
                                m_ofdm11axSigBCommonBitV1Copy.CopyFrom(m_macMeas.Ofdm11axHESigBBitV1, 0, 0, commonRuLength, true);
                                m_ofdm11axSigBCommonBitV1.Value = new SAListValue<float>(m_ofdm11axSigBCommonBitV1Copy);
                                m_ofdm11axSigBBitV1Copy.CopyFrom(m_macMeas.Ofdm11axHESigBBitV1, 0, 0, m_macMeas.Ofdm11axHESigBBitV1.Length, true);
                                m_ofdm11axSigBBitV1.Value = new SAListValue<float>(m_ofdm11axSigBBitV1Copy);

                                // The second SIG-B vector is optional. When it is absent, only the
                                // second common-part result is set to a placeholder here.
                                // m_ofdm11axSigBBitV2 is not assigned in that case.
                                if (m_macMeas.Ofdm11axHESigBBitV2 != null && m_macMeas.Ofdm11axHESigBBitV2.Length > 0)
                                {//for 2x80M BW case,one is empty:
                                    m_ofdm11axSigBCommonBitV2Copy.CopyFrom(m_macMeas.Ofdm11axHESigBBitV2, 0, 0, commonRuLength, true);
                                    m_ofdm11axSigBCommonBitV2.Value = new SAListValue<float>(m_ofdm11axSigBCommonBitV2Copy);
                                    m_ofdm11axSigBBitV2Copy.CopyFrom(m_macMeas.Ofdm11axHESigBBitV2, 0, 0, m_macMeas.Ofdm11axHESigBBitV2.Length, true);
                                    m_ofdm11axSigBBitV2.Value = new SAListValue<float>(m_ofdm11axSigBBitV2Copy);
                                }
                                else
                                {
                                    m_ofdm11axSigBCommonBitV2.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                                }
                            }
                            else
                            {
                                // Resetting the RU count to 0 marks that no SIG-B common part was
                                // decoded in this pass.
                                m_ofdm11axSigBCommonBitV1.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                                m_ofdm11axSigBCommonBitV2.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                                m_RuCountFromSIGBCommonPart.Value = 0;
                            }

                            // In-band emission and unused-tone results are built only for
                            // trigger-based HE frames. Other HE modes get the placeholders in the
                            // else branch.
                            if ((StdModeEnum)m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_TRIG_BASED)
                            {
                                m_activeRuIndex.Value = m_macMeas.ActiveRuIndex;
                                if (m_macMeas.Ofdm11axInbandEmissionV != null)
                                {
                                    // The power-versus-subcarrier and unused-tone buffers each
                                    // follow their own source length. Either source is skipped
                                    // when it is null.
                                    tempSize = m_macMeas.Ofdm11axInbandEmissionV.Length;
                                    if (tempSize != m_ofdm11axPowerVsSubCarrierCopy.Length)
                                    {
                                        m_ofdm11axPowerVsSubCarrierCopy.Resize(tempSize);
                                    }
                                    m_ofdm11axPowerVsSubCarrier.Value = m_macMeas.Ofdm11axInbandEmissionV.CopyAndGetSAListValue<float, float>(m_ofdm11axPowerVsSubCarrierCopy);
                                }
                                if (m_macMeas.Ofdm11axUnusedToneErrorV != null)
                                {
                                    tempSize = m_macMeas.Ofdm11axUnusedToneErrorV.Length;
                                    if (tempSize != m_ofdm11axUnusedToneErrorVsRuCopy.Length)
                                    {
                                        m_ofdm11axUnusedToneErrorVsRuCopy.Resize(tempSize);
                                    }
                                    m_ofdm11axUnusedToneErrorVsRu.Value = m_macMeas.Ofdm11axUnusedToneErrorV.CopyAndGetSAListValue<float, float>(m_ofdm11axUnusedToneErrorVsRuCopy);
                                }

                                // tempSize is the length assigned most recently above. That is the
                                // unused tone error length when that vector exists, and the mask
                                // and distance arrays are sized to it.
                                float[] unusedErrorMask = new float[tempSize];
                                float[] unusedDistanceV = new float[tempSize];
                                //for RMSEVM mask of unused tone error
                                if (m_activeRuIndex.Value < m_ofdm11acUserInfoV.Value.Length / 20 && m_activeRuIndex.Value >= 0)
                                {
                                    // The RU size is the value at offset 6 of the active record.
                                    // For index 2, that is element 46.
                                    int ruSize = (int)m_ofdm11acUserInfoV.Value[m_activeRuIndex.Value * 20 + 6];
                                    int ruBandwidth = GetRuBandWidth(ruSize);
                                    m_unusedToneError_R.Value = ruBandwidth;
                                    double[] rmsLimitArray = GetAxRmsEvmLimit();
                                    // The RMS EVM limit array is indexed by the active RU index,
                                    // as the user-info records are.
                                    double rmsAvgEvmLimit = rmsLimitArray[m_activeRuIndex.Value];
                                    m_UsedToneErrorRms.Value = rmsAvgEvmLimit;


                                    // Each position's distance from the active index picks a mask
                                    // tier. Distance 0 falls to the last branch and gets -35. With
                                    // ruBandwidth 2 and a limit of -20: distances 1 to 2 give -22,
                                    // distances 3 to 4 give -32, distances 5 to 6 give max(-35,
                                    // -42) = -35, and distance 7 or more gives -35.
                                    for (int i = 0; i < tempSize; i++)
                                    {
                                        int unusedDistance = Math.Abs(i - m_activeRuIndex.Value);
                                        unusedDistanceV[i] = unusedDistance;
                                        // When ruBandwidth is 0, none of the three tiers can
                                        // match, so every position gets -35.
                                        if (unusedDistance > 0 && unusedDistance <= ruBandwidth)
                                        {//RU-SIZE
                                            unusedErrorMask[i] = (float)Math.Max(-35d,
                                                rmsAvgEvmLimit - 2d);
                                        }
                                        else if (unusedDistance > ruBandwidth && unusedDistance <= 2 * ruBandwidth)
                                        {
                                            unusedErrorMask[i] = (float)Math.Max(-35d,
                                                rmsAvgEvmLimit - 12d);
                                        }
                                        else if (unusedDistance > 2 * ruBandwidth && unusedDistance <= 3 * ruBandwidth)
                                        {
                                            unusedErrorMask[i] = (float)Math.Max(-35d,
                                                rmsAvgEvmLimit - 22d);
                                        }
                                        else
                                        {
                                            unusedErrorMask[i] = -35f;
                                        }

                                    }

                                    m_unusedToneErrorLimitMask.Value = new SAListValue<float>(unusedErrorMask);
                                    m_unusedToneErrorDistanceV.Value = new SAListValue<float>(unusedDistanceV);
                                }

                            }
                            else
                            {
                                m_ofdm11axUnusedToneErrorVsRu.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                                m_ofdm11axPowerVsSubCarrier.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                                m_unusedToneErrorLimitMask.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                                m_unusedToneErrorDistanceV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });

                            }
                        }

                    }
                    else
                    {

                        // 11ah path. The SIG bits are published directly when their status is OK.
                        // SIG-A and SIG-B are collected separately and joined below.
                        if (m_macMeas.Ofdm11ahSigBitV != null && m_macMeas.Ofdm11ahSigBitV.Length > 0
                                && (HdrState11nHTSig)m_ofdm11ahSigStat.Value == HdrState11nHTSig.HdrStatOK)
                        {
                            tempSize = m_macMeas.Ofdm11ahSigBitV.Length;
                            if (m_ofdm11ahSigBitVCopy.Length != tempSize)
                            {
                                m_ofdm11ahSigBitVCopy.Resize(tempSize);
                            }
                            m_ofdm11ahSigBitV.Value = m_macMeas.Ofdm11ahSigBitV.CopyAndGetSAListValue<float, float>(m_ofdm11ahSigBitVCopy);
                        }
                        else
                        {

                            m_ofdm11ahSigBitV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                        }


                        // SIG-A and SIG-B each have their own status field here. The 11ac path
                        // gates both on the SIG-A status.
                        if (m_macMeas.Ofdm11ahSigABitV != null && m_macMeas.Ofdm11ahSigABitV.Length > 0
                          && (HdrState11nHTSig)m_ofdm11ahSigAStat.Value == HdrState11nHTSig.HdrStatOK)
                        {
                            tempSize = m_macMeas.Ofdm11ahSigABitV.Length;
                            if (m_ofdm11ahSigABitVCopy.Length != tempSize)
                            {
                                m_ofdm11ahSigABitVCopy.Resize(tempSize);
                            }
                            m_ofdm11ahSigABitVCopy.CopyFrom(m_macMeas.Ofdm11ahSigABitV);
                        }
                        else
                        {
                            m_ofdm11ahSigABitVCopy.Resize(0);
                        }


                        if (m_macMeas.Ofdm11ahSigBBitV != null && m_macMeas.Ofdm11ahSigBBitV.Length > 0
                          && (HdrState11nHTSig)m_ofdm11ahSigBStat.Value == HdrState11nHTSig.HdrStatOK)
                        {
                            tempSize = m_macMeas.Ofdm11ahSigBBitV.Length;
                            if (m_ofdm11ahSigBBitVCopy.Length != tempSize)
                            {
                                m_ofdm11ahSigBBitVCopy.Resize(tempSize);
                            }
                            m_ofdm11ahSigBBitVCopy.CopyFrom(m_macMeas.Ofdm11ahSigBBitV);
                        }
                        else
                        {
                            m_ofdm11ahSigBBitVCopy.Resize(0);
                        }

                        // As in the 11ac path, the joined vector is SIG-A followed by SIG-B. A
                        // part that was rejected has been resized to 0, so it adds nothing to the
                        // join.
                        tempSize = m_ofdm11ahSigABitVCopy.Length + m_ofdm11ahSigBBitVCopy.Length;

                        if (tempSize != 0)
                        {
                            m_ofdm11ahSigAplusBBitVCopy.Resize(tempSize);
                            m_ofdm11ahSigAplusBBitVCopy.CopyFrom(m_ofdm11ahSigABitVCopy, 0, 0, m_ofdm11ahSigABitVCopy.Length, false);
                            m_ofdm11ahSigAplusBBitVCopy.CopyFrom(m_ofdm11ahSigBBitVCopy, 0, m_ofdm11ahSigABitVCopy.Length, m_ofdm11ahSigBBitVCopy.Length, false);
                            m_ofdm11ahSigAplusBBitV.Value = m_ofdm11ahSigAplusBBitVCopy.GetSAListValue<float>();
                        }
                        else
                        {
                            m_ofdm11ahSigAplusBBitV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                        }

                        // Same five-value burst records as the 11n/11ac path, but with no GF
                        // replacement. Here, records whose first value is 10 or 11 have their
                        // second value forced to 8.
                        if (m_macMeas.Ofdm11NBurstInfoV != null && m_macMeas.Ofdm11NBurstInfoV.Length > 0)
                        {
                            tempSize = m_macMeas.Ofdm11NBurstInfoV.Length;
                            if (m_ofdm11NBurstInfoVCopy.Length != tempSize)
                            {
                                m_ofdm11NBurstInfoVCopy.Resize(tempSize);
                            }
                            m_ofdm11NBurstInfoV.Value = m_macMeas.Ofdm11NBurstInfoV.CopyAndGetSAListValue<float, float>(m_ofdm11NBurstInfoVCopy);
                            int totalNum = m_ofdm11NBurstInfoVCopy.Length;

                            for (int i = 0; i < totalNum; i = i + 5)
                            {
                                if (m_ofdm11NBurstInfoVCopy[i] == 10 || m_ofdm11NBurstInfoVCopy[i] == 11)
                                {//VHT Nss 1 Mode 0            VHT Nss 1 Mode 1       
                                    m_ofdm11NBurstInfoVCopy[i + 1] = 8;//8 means 80MHz

                                }
                            }
                        }
                        else
                        {
                            m_ofdm11NBurstInfoV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                        }

                    }
                }
                else
                {
                    //none-legacy not supported for this standard select
                    m_ofdmIqGainImbV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                    // Standards outside the range above get IQ impairment placeholders. Only 11a/g
                    // then publishes SIG and MAC header vectors.
                    m_ofdmIqQuarErrorV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                    m_ofdmIqTimeSkewV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });



                    // Other standards reaching this branch get no SIG or MAC header assignment, so
                    // those results keep their earlier values.
                    if (Utilities.Is11ag_OFDM(m_radioStd))
                    {
                        //11A/G has HFAT Service and HFAT MAC header data defined
                        if (m_macMeas.SIGBitsVector != null && m_macMeas.SIGBitsVector.Length > 0)
                        {
                            tempSize = m_macMeas.SIGBitsVector.Length;
                            if (m_sigBitsVectorCopy.Length != tempSize)
                            {
                                m_sigBitsVectorCopy.Resize(tempSize);
                            }
                            m_sigBitsVector.Value = m_macMeas.SIGBitsVector.CopyAndGetSAListValue<float, float>(m_sigBitsVectorCopy);
                        }
                        else
                        {
                            m_sigBitsVector.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                        }

                        // The MAC header needs more than 2 values. ComposeMacHeader runs only
                        // after the vector has been published.
                        if (m_macMeas.MACHEADERVector != null && m_macMeas.MACHEADERVector.Length > 2)
                        {
                            tempSize = m_macMeas.MACHEADERVector.Length;
                            if (m_macHeaderVectorCopy.Length != tempSize)
                            {
                                m_macHeaderVectorCopy.Resize(tempSize);
                            }
                            m_macHeaderVector.Value = m_macMeas.MACHEADERVector.CopyAndGetSAListValue<float, float>(m_macHeaderVectorCopy);

                            //compose mac header string
                            ComposeMacHeader();
                        }
                        else
                        {
                            m_macHeaderVector.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                            // With no header, the string result becomes seven empty quoted fields
                            // separated by commas, keeping the same field count as a composed
                            // header.
                            m_macHeaderVectorString.Value = "\"\",\"\",\"\",\"\",\"\",\"\",\"\"";
                        }
                    }
                }

                //results  are not supported  for OFDM standard
                m_magErrorV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                // The OFDM path still resets the DSSS-only error results so that they do not carry
                // values from an earlier DSSS measurement.
                m_phaseErrorV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
                m_evmChipV.Value = new SAListValue<float>(new float[] { WLAN_INVALID_DATA_VALUE });
            }

            // Both helpers run after either branch and whatever the value of m_validData.
            GetFlatnessArrays();

            GetFFTSemResults();

        }
    }
}
