/*
 * Builds per-point upper and lower limit masks for a GSM power-versus-time result from per-burst
 * reference powers, region settings and measured neighbour power. CalcGsmLimitMaskLevel first
 * works out, for each found burst, whether a neighbouring slot also holds a burst, how many
 * enabled regions it has and its highest upper relative start. It also gets each burst's absolute
 * reference power from calcGsmAbsRefPower and publishes the selected burst's value to
 * m_GsmAbsRefPwr. It then computes slot-based merge bounds, a noise floor in volts squared and the
 * averaged power just before and after the capture. A final loop over acquisition points combines
 * absolute and relative limits per region, with separate single-mask and multi-burst branches. It
 * reads, and so needs already filled, fields such as m_BurstFoundArray, m_NumOfBurstsFound,
 * m_RegionOfEachPointArray and the per-point dBm and dB limit arrays.
 */
#region Using directives

using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using System;
using System.Collections;

#endregion

namespace BriroDor.Measurements.PvT
{
    public partial class ResultsGenerator
    {
        /// <summary>
        /// Writes m_AbsRefPwrArray, m_NumOfRegions, m_GsmAbsRefPwr and one entry of each limit mask
        /// for every acquisition point that lies in a region; points whose region index is negative
        /// are not written. Indexes taken from m_BurstFoundIndexMap, m_BurstIndexOfEachPointArray
        /// and m_RegionOfEachPointArray are used directly on other arrays, so these must agree with
        /// each other.
        /// </summary>
        private void CalcGsmLimitMaskLevel()
        {
            // One reference power entry per found burst, indexed by compact burst order (0 is the
            // first found burst), not by time slot.
            Utilities.AllocateArray(ref m_AbsRefPwrArray, m_NumOfBurstsFound);

            // This is the same array reference as m_BurstFoundArray, not a copy; it decides
            // whether a point's burst gets relative limits in the single-mask loop.
            bool[] bBurstFoundForUpperLimit = m_BurstFoundArray;
            if ((GsmPvtLimitMaskMode)m_gsmPvtLimitMaskMode.Value == GsmPvtLimitMaskMode.LatestActives)
            {
                bBurstFoundForUpperLimit = m_BurstFoundArray;
            }

            // Both masks hold one value per acquisition point and are indexed by point number in
            // the final loops.
            m_UpperLimitMaskArray.Resize(m_AcqPoints.Value);
            m_LowerLimitMaskArray.Resize(m_AcqPoints.Value);

            // The flag arrays are sized to the largest possible frame count so that j, which
            // counts found bursts, stays in range.
            int maxFrames = m_CaptureNumFrames.MaxValue;
            bool[] bBurstFoundBefore = new bool[maxFrames];
            bool[] bBurstFoundNext = new bool[maxFrames];

            // Check for bursts before and after each burst found
            for (int i = 0; i < maxFrames; i++)
            {
                bBurstFoundBefore[i] = false;
                bBurstFoundNext[i] = false;
            }
            // j is the compact index of the current found burst, so the flags are stored per found
            // burst, not per slot. Trace with m_BurstFoundArray = [F,T,T,F] and maxFrames 4: at
            // i=1 (j=0) slot 2 holds a burst, so bBurstFoundBefore[0] is set; at i=2 (j=1) slot 1
            // holds a burst, so bBurstFoundNext[1] is set.
            int j = 0;
            for (int i = 0; i < m_BurstFoundArray.Length; i++)
            {
                if (m_BurstFoundArray[i])
                {
                    int nextIndex;
                    // Wraps to slot 0 only when the found array covers every frame and this is its
                    // last slot; otherwise nextIndex can equal the array length, which the bound
                    // test below catches.
                    if (i == m_BurstFoundArray.Length - 1 && i == maxFrames - 1)
                    {
                        nextIndex = 0;
                    }
                    else
                    {
                        nextIndex = i + 1;
                    }

                    // An unwrapped nextIndex equal to the array length fails the first test, so
                    // the array is not read past its end.
                    if (nextIndex < m_BurstFoundArray.Length && m_BurstFoundArray[nextIndex])
                    {
                        bBurstFoundBefore[j] = true;
                    }

                    int prevIndex;
                    // For the first slot the previous slot wraps to the last frame only when the
                    // array covers all frames. If it does not, the previous-slot test is skipped,
                    // but j must still advance so that later bursts keep their compact index.
                    if (i == 0)
                    {
                        if (m_BurstFoundArray.Length != maxFrames)
                        {
                            j++;
                            continue;
                        }

                        prevIndex = maxFrames - 1;
                    }
                    else
                    {
                        prevIndex = i - 1;
                    }
                    // prevIndex is in range here: it is either i - 1 or the last frame, and the
                    // last frame exists because the array length equals maxFrames.
                    if (m_BurstFoundArray[prevIndex])
                    {
                        bBurstFoundNext[j] = true;
                    }
                    j++;
                }
            }

            // Obtain index of first and last burst
            int nFirstBurstAcq = 0;
            // Ends holding the slot of the m_NumOfBurstsFound-th found burst, i.e. the last one
            // found; with [F,T,T,F] and two bursts found it is 2. If fewer flags are set than that
            // count, it stays 0.
            int burstCount = 0;
            for (int i = 0; i < m_BurstFoundArray.Length; i++)
            {
                if (m_BurstFoundArray[i])
                {
                    burstCount++;
                    if (burstCount == m_NumOfBurstsFound)
                    {
                        nFirstBurstAcq = i;
                        break;
                    }
                }
            }

            // Holds the slot of the first found burst (1 for [F,T,T,F]), or 0 if none is found;
            // the merge bounds below are offset from this slot.
            int nLastBurstAcq = 0;
            for (int i = 0; i < m_BurstFoundArray.Length; i++)
            {
                if (m_BurstFoundArray[i])
                {
                    nLastBurstAcq = i;
                    break;
                }
            }

            // Calculate number of regions
            m_NumOfRegions = new int[m_NumOfBurstsFound];
            // Starts at -999 so that any enabled region's UpperRelLimitStart replaces it; a burst
            // with no enabled regions keeps -999, and that value then feeds into upperLimitMask
            // below.
            double[] maxRelLimitStart = new double[m_NumOfBurstsFound];
            for (int i = 0; i < m_NumOfBurstsFound; i++)
            {
                m_NumOfRegions[i] = 0;
                maxRelLimitStart[i] = -999;

                ArrayList regionParamList;
                // Modulation-specific region lists are chosen only for a single mask with
                // BurstPart sync; every other combination uses m_RegionParameterList for all
                // bursts.
                if (((LimitMaskType)m_LimitMaskType.Value == LimitMaskType.Single)
                    && ((GsmBurstSyncType)m_BurstSyncType.Value == GsmBurstSyncType.BurstPart))
                {
                    // Maps the i-th found burst to the position used in m_BurstModeArray.
                    int index = (int)m_BurstFoundIndexMap[i];

                    if (m_BurstModeArray != null
                        && m_BurstModeArray[index] == (int)GsmBurstMode.GmskNormal)
                    {
                        regionParamList = m_RegionParameterListForGmsk;
                    }
                    else if (m_BurstModeArray != null
                             && m_BurstModeArray[index] == (int)GsmBurstMode.EdgeNormal)
                    {
                        regionParamList = m_RegionParameterListForEdge;
                    }
                    else if (m_BurstModeArray != null
                             && m_BurstModeArray[index] == (int)GsmBurstMode.Qam16Normal)
                    {
                        regionParamList = m_RegionParameterListForQam16Normal;
                    }
                    else if (m_BurstModeArray != null
                             && m_BurstModeArray[index] == (int)GsmBurstMode.Qam32Normal)
                    {
                        regionParamList = m_RegionParameterListForQam32Normal;
                    }
                    else if (m_BurstModeArray != null
                             && m_BurstModeArray[index] == (int)GsmBurstMode.AqpskNormal)
                    {
                        regionParamList = m_RegionParameterListForAQpskNormal;
                    }
                    else if (m_BurstModeArray != null
                             && m_BurstModeArray[index] == (int)GsmBurstMode.QpskNormal)
                    {
                        regionParamList = m_RegionParameterListForQpsk;
                    }
                    else if (m_BurstModeArray != null
                             && m_BurstModeArray[index] == (int)GsmBurstMode.Ordinary
                             || m_BurstModeArray[index] == (int)GsmBurstMode.Access)
                    {
                        regionParamList = m_RegionParameterList;
                    }
                    else if (m_BurstModeArray != null
                             && m_BurstModeArray[index] == (int)GsmBurstMode.Qam16Hsr)
                    {
                        regionParamList = m_RegionParameterListForQam16Hsr;
                    }
                    else if (m_BurstModeArray != null
                             && m_BurstModeArray[index] == (int)GsmBurstMode.Qam32Hsr)
                    {
                        regionParamList = m_RegionParameterListForQam32Hsr;
                    }
                    else
                    {
                        // Modes not matched above use the list kept for unknown modes.
                        regionParamList = m_RegionParameterListForUnknown;
                    }
                }
                else
                {
                    regionParamList = m_RegionParameterList;
                }

                // A null list leaves the burst with zero regions and the -999 start.
                if (regionParamList != null)
                {
                    for (int i2 = 0; i2 < regionParamList.Count; i2++)
                    {
                        // Entries that are not RegionParameters, or are disabled, are neither
                        // counted nor used for the maximum.
                        RegionParameters regionParameters = regionParamList[i2] as RegionParameters;

                        if (regionParameters != null && regionParameters.IsEnable)
                        {
                            m_NumOfRegions[i]++;

                            if (maxRelLimitStart[i] < regionParameters.UpperRelLimitStart)
                            {
                                maxRelLimitStart[i] = regionParameters.UpperRelLimitStart;
                            }
                        }
                    }
                }
            } // end of i-loop

            // Mask reference settings are read once by name from m_data and passed unchanged to
            // calcGsmAbsRefPower for every burst.
            bool isAutoRefPower =
                (DicUtil.SafeBind(m_data, "PvT_MaskRefPowerAuto", typeof(IBooleanParameter)) as IBooleanParameter).Value;
            GsmMaskRefPowerType gsmMaskRefPowerType =
                (GsmMaskRefPowerType)(DicUtil.SafeBind(m_data, "PvT_MaskRefPowerType", typeof(IEnumParameter)) as IEnumParameter).Value;
            double dRefValue =
                (DicUtil.SafeBind(m_data, "PvT_MaskRefPower", typeof(IAmplitudeParameter)) as IAmplitudeParameter).Value;
            double dRefOffset =
                (DicUtil.SafeBind(m_data, "PvT_MaskRefOffset", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter).Value;

            // calculate absolute reference power of each burst
            for (int i = 0; i < m_AbsPwrInReferenceRegionValidArray.Length; i++)
            {
                // Bursts without a valid reference region keep the values from the allocation.
                if (!m_AbsPwrInReferenceRegionValidArray[i])
                {
                    continue;
                }

                // Each burst's own index selects its data; the result is stored per burst and, for
                // the selected burst, also published.
                float refPower = calcGsmAbsRefPower(
                    i, gsmMaskRefPowerType, dRefValue, dRefOffset, isAutoRefPower);

                m_AbsRefPwrArray[i] = refPower;

                // m_SelectedBurstIndex is compared with the compact burst index. If no burst with
                // a valid reference region matches, m_GsmAbsRefPwr is not written here.
                if (i == m_SelectedBurstIndex.Value)
                {
                    m_GsmAbsRefPwr.Value = (double)refPower;
                }
            }

            // get burst power of forwarding and backwarding burst
            double[] fowardBurstPwr = null;
            double[] backBurstPwr = null;
            // With one burst or none, both arrays stay null. The single-mask loop reads forward
            // levels only for a burst that is not last and backward levels only for one that is
            // not first; with one burst, index 0 is both first and last, so the arrays are never
            // read.
            if (m_NumOfBurstsFound > 1)
            {
                double[] upperLimitMask = new double[m_NumOfBurstsFound];

                fowardBurstPwr = new double[m_NumOfBurstsFound];
                backBurstPwr = new double[m_NumOfBurstsFound];
                for (int i = 0; i < m_NumOfBurstsFound; i++)
                {
                    double dRefPwr = m_AbsRefPwrArray[i];
                    // Upper mask level at the start of each burst's highest region; for example,
                    // reference -10 dBm and maximum start 4 dB give -6.
                    upperLimitMask[i] = dRefPwr + maxRelLimitStart[i];
                }
                for (int i = 0; i < m_NumOfBurstsFound; i++)
                {
                    if (i != (m_NumOfBurstsFound - 1))
                    {
                        // Each entry takes the higher of a burst's level and its neighbour's. For
                        // levels [-6, -3, -8], forward is [-3, -3, 0] and backward is [0, -3, -3];
                        // the last forward and first backward entries keep their default 0 and are
                        // not read.
                        fowardBurstPwr[i] = System.Math.Max(upperLimitMask[i], upperLimitMask[i + 1]);
                    }
                    if (i != 0)
                    {
                        backBurstPwr[i] = System.Math.Max(upperLimitMask[i], upperLimitMask[i - 1]);
                    }
                }
            }

            // Get timeslot sample size (15/26 ms)
            int nSymbMarginTime = Convert.ToInt32(0.000576923076923077 / m_SampleInterval.Value);

            // get RF sync delay
            double rfSyncDelaySec = 0;
            // The delay stays 0 without burst sync; any nonzero delay turns off both overlap
            // checks in the single-mask loop.
            if (m_MacMeas.BurstSync != MAC.PvT.BurstSyncType.None)
            {
                rfSyncDelaySec =
                    (DicUtil.SafeBind(m_data, "RFSyncDelay", typeof(ITimeParameter)) as ITimeParameter).Value;
            }

            // get selected slot index
            int selectedSlotIndex = 0;
            if (m_MacMeas.BurstSync != MAC.PvT.BurstSyncType.None)
            {
                // && binds tighter than ||. The selected slot is therefore used when time slots
                // are on and the selected burst is above 0, or under ramp sync when any of the
                // three auto-detect settings is off; otherwise it stays 0.
                if ((m_TimeSlotStateOn.Value && m_SelectedBurstIndex.Value > 0) || m_MacMeas.BurstSync == MAC.PvT.BurstSyncType.RampSync && (!m_ModSchemeAuto.Value || !m_ModSchemeHsrAuto.Value || !m_TscStateAutoDet.Value))
                {
                    selectedSlotIndex = m_SelectedSlotIndex.Value;
                }
            }

            // Without burst sync the selected slot is always taken.
            if (m_MacMeas.BurstSync == MAC.PvT.BurstSyncType.None)
            {
                selectedSlotIndex = m_SelectedSlotIndex.Value;
            }

            int mergeBound = -1;
            // The as cast yields null when the entry is absent or of another type; mergeBound then
            // stays -1, which the forward overlap test rejects.
            IIntParameter macMergeBound = m_data["PVT_FirstBurstStopPoint"] as IIntParameter;
            // Not undefined point
            if (macMergeBound != null)
            {
                // Counts every slot in the found array, including slots without a burst.
                int totalSlots = m_BurstFoundArray.Length;

                // An invalid last slot is left out of the count unless it is the only slot.
                if (!m_GsmIsLastSlotValid.Value && totalSlots > 1)
                {
                    totalSlots--;
                }

                if (selectedSlotIndex == 0)
                {
                    // Moves the first burst's stop point forward by the whole slots after the
                    // first found burst. Stop point 1000, four slots, first burst in slot 1 and
                    // 577 samples per slot give 1000 + 2 * 577 = 2154.
                    mergeBound = macMergeBound.Value
                                 + (totalSlots - 1 - nLastBurstAcq) * nSymbMarginTime;
                }
                else if (nLastBurstAcq <= selectedSlotIndex && selectedSlotIndex < totalSlots)
                {
                    mergeBound = macMergeBound.Value + (totalSlots - 1
                                                                      - selectedSlotIndex) * nSymbMarginTime;
                }
            }

            int mergeBound2 = -1;
            // Same lookup for the first burst's start point; an absent or mistyped entry leaves
            // mergeBound2 at -1.
            IIntParameter macMergeBound2 = m_data["PVT_FirstBurstStartPoint"] as IIntParameter;
            // Not undefined point
            if (macMergeBound2 != null)
            {
                if (selectedSlotIndex == 0)
                {
                    // Moves the start point back by the slots before the first found burst: 3000 -
                    // 1 * 577 = 2423. If it stays -1, the test i < mergeBound2 is never true, so
                    // no point counts as overlapping the previous burst.
                    mergeBound2 = macMergeBound2.Value - nLastBurstAcq * nSymbMarginTime;
                }
                else if (nLastBurstAcq <= selectedSlotIndex)
                {
                    mergeBound2 = macMergeBound2.Value - selectedSlotIndex * nSymbMarginTime;
                }
            }

            GsmBurstMode burstMode;
            if ((GsmBurstSyncType)m_BurstSyncType.Value == GsmBurstSyncType.BurstPart
                && m_BurstModeArray != null)
            {
                // This indexes by m_SelectedSlotIndex.Value directly, not by the local
                // selectedSlotIndex worked out above.
                burstMode = (GsmBurstMode)m_BurstModeArray[m_SelectedSlotIndex.Value];
            }
            else
            {
                burstMode = GsmLimitMask.GetBurstMode(
                    (GsmBurstType)m_BurstType.Value,
                    (GsmModSchemeType)m_ModScheme.Value,
                    (GsmHsrModSchemeType)m_ModSchemeHsr.Value);
            }

            // Converts the noise floor from dBm by removing external gain, adding both
            // attenuations, subtracting the volts-squared conversion and taking 10^(x/10); an
            // exponent of -80 gives 1e-8. The result is compared directly with averaged
            // magnitude-squared samples in the overlap checks.
            double dExtGainDB = InputOutputUtility.GetExtGainValue(m_data, true);
            double dNoiseFloorDBm =
                (DicUtil.SafeBind(m_data, "PvT_NoiseFloor", typeof(IAmplitudeParameter)) as IAmplitudeParameter).Value;
            double dConversion = IoUtils.GetVoltsSqToDbmForInput();
            double fNoiseFloorVoltsSq =
                System.Math.Pow(
                    10, (dNoiseFloorDBm
                         - dExtGainDB
                         + m_MechAtten.Value
                         + m_ElecAtten.Value
                         - dConversion) / 10.0);

            // MinValue lets any sample replace these. If m_IQ_MagSqr_Avg is null they stay
            // MinValue, never exceed the noise floor, and so turn off both overlap checks.
            double fPvtBackBurstPwr = double.MinValue;
            double fPvtFowardBurstPwr = double.MinValue;
            if (m_IQ_MagSqr_Avg != null)
            {
                // calculate backward and forward power
                double TC = 0.000576923076923077;
                double tOnPower = GsmDefs.GetUsefulTimeFromBurstMode(burstMode);
                // Quiet time is the slot time left after the burst mode's useful time.
                double BackTargetQuietTime = TC - tOnPower;
                double marginTime =
                    (DicUtil.SafeBind(m_data, "PvT_DisplayMarginTime", typeof(ITimeParameter)) as ITimeParameter).Value;
                double startOfQuietTime = marginTime - BackTargetQuietTime;
                // This reduces to marginTime + TC * m_CaptureNumFrames.Value, because the quiet
                // time is added back to startOfQuietTime.
                double FowardTargetQuietTime = startOfQuietTime + BackTargetQuietTime + TC * m_CaptureNumFrames.Value;

                // start of quiet time - 5.0 us
                int tempIndex1 = Convert.ToInt32((startOfQuietTime - 5e-6) / m_SampleInterval.Value);

                // start of quiet time + 5.0 us
                int tempIndex2 = Convert.ToInt32((startOfQuietTime + 5e-6) / m_SampleInterval.Value);
                
                // end of capture - 5.0 us
                int tempIndex3 = Convert.ToInt32((FowardTargetQuietTime - 5e-6) / m_SampleInterval.Value);
                
                // end of capture + 5.0 us
                int tempIndex4 = Convert.ToInt32((FowardTargetQuietTime + 5e-6) / m_SampleInterval.Value);

                // Both windows are searched only when the earliest and latest indexes fall inside
                // the averaged trace; each keeps the highest sample found.
                if (tempIndex1 >= 0 && tempIndex4 < m_IQ_MagSqr_Avg.Length)
                {
                    // calculate backward power
                    for (int i = tempIndex1; i < tempIndex2; i++)
                    {
                        double avgPower = m_IQ_MagSqr_Avg[i];

                        if (fPvtBackBurstPwr < avgPower)
                        {
                            fPvtBackBurstPwr = avgPower;
                        }
                    }

                    // calculate forward power
                    for (int i = tempIndex3; i < tempIndex4; i++)
                    {
                        double avgPower = m_IQ_MagSqr_Avg[i];

                        if (fPvtFowardBurstPwr < avgPower)
                        {
                            fPvtFowardBurstPwr = avgPower;
                        }
                    }
                }
                else
                {
                    // Otherwise the last sample is taken as forward power and the first as
                    // backward power.
                    fPvtFowardBurstPwr = m_IQ_MagSqr_Avg[m_IQ_MagSqr_Avg.Length - 1];
                    fPvtBackBurstPwr = m_IQ_MagSqr_Avg[0];
                }
            }

            int[] normalStartRegionIndex = null;
            int[] edgeStartRegionIndex = null;
            int[] qpskStartRegionIndex = null;
            int[] qam16NormalStartRegionIndex = null;
            int[] qam32NormalStartRegionIndex = null;
            int[] aqpskStartRegionIndex = null;
            int[] qam16HsrStartRegionIndex = null;
            int[] qam32HsrStartRegionIndex = null;
            int[] unknownStartRegionIndex = null;
            if ((GsmBurstSyncType)m_BurstSyncType.Value == GsmBurstSyncType.BurstPart)
            {
                // For every slot's mode, precomputes the first useful-part region index in each
                // modulation list, so the point loop can read whichever table matches that slot.
                // The fallback table is built from m_RegionParameterList. m_BurstModeArray must be
                // non-null whenever BurstPart sync is set, because its length is read here without
                // a check.
                normalStartRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    normalStartRegionIndex[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(m_RegionParameterListForGmsk, (GsmBurstMode)m_BurstModeArray[i]);
                }
                edgeStartRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    edgeStartRegionIndex[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(m_RegionParameterListForEdge, (GsmBurstMode)m_BurstModeArray[i]);
                }
                qpskStartRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    qpskStartRegionIndex[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(m_RegionParameterListForQpsk, (GsmBurstMode)m_BurstModeArray[i]);
                }
                qam16NormalStartRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    qam16NormalStartRegionIndex[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(m_RegionParameterListForQam16Normal, (GsmBurstMode)m_BurstModeArray[i]);
                }
                qam32NormalStartRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    qam32NormalStartRegionIndex[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(m_RegionParameterListForQam32Normal, (GsmBurstMode)m_BurstModeArray[i]);
                }
                aqpskStartRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    aqpskStartRegionIndex[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(m_RegionParameterListForAQpskNormal, (GsmBurstMode)m_BurstModeArray[i]);
                }
                qam16HsrStartRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    qam16HsrStartRegionIndex[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(m_RegionParameterListForQam16Hsr, (GsmBurstMode)m_BurstModeArray[i]);
                }
                qam32HsrStartRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    qam32HsrStartRegionIndex[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(m_RegionParameterListForQam32Hsr, (GsmBurstMode)m_BurstModeArray[i]);
                }
                unknownStartRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    unknownStartRegionIndex[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(m_RegionParameterList, (GsmBurstMode)m_BurstModeArray[i]);
                }
            }
            int[] normalStopRegionIndex = null;
            int[] edgeStopRegionIndex = null;
            int[] qpskStopRegionIndex = null;
            int[] qam16NormalStopRegionIndex = null;
            int[] qam32NormalStopRegionIndex = null;
            int[] aqpskStopRegionIndex = null;
            int[] qam16HsrStopRegionIndex = null;
            int[] qam32HsrStopRegionIndex = null;
            int[] unknownStopRegionIndex = null;
            if ((GsmBurstSyncType)m_BurstSyncType.Value == GsmBurstSyncType.BurstPart)
            {
                // Same layout for the last useful-part region index. When a neighbour exists,
                // regions past this index take the forward level and regions before the start
                // index take the backward level.
                normalStopRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    normalStopRegionIndex[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(m_RegionParameterListForGmsk, (GsmBurstMode)m_BurstModeArray[i]);
                }
                edgeStopRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    edgeStopRegionIndex[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(m_RegionParameterListForEdge, (GsmBurstMode)m_BurstModeArray[i]);
                }
                qpskStopRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    qpskStopRegionIndex[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(m_RegionParameterListForQpsk, (GsmBurstMode)m_BurstModeArray[i]);
                }
                qam16NormalStopRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    qam16NormalStopRegionIndex[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(m_RegionParameterListForQam16Normal, (GsmBurstMode)m_BurstModeArray[i]);
                }
                qam32NormalStopRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    qam32NormalStopRegionIndex[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(m_RegionParameterListForQam32Normal, (GsmBurstMode)m_BurstModeArray[i]);
                }
                aqpskStopRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    aqpskStopRegionIndex[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(m_RegionParameterListForAQpskNormal, (GsmBurstMode)m_BurstModeArray[i]);
                }
                qam16HsrStopRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    qam16HsrStopRegionIndex[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(m_RegionParameterListForQam16Hsr, (GsmBurstMode)m_BurstModeArray[i]);
                }
                qam32HsrStopRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    qam32HsrStopRegionIndex[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(m_RegionParameterListForQam32Hsr, (GsmBurstMode)m_BurstModeArray[i]);
                }
                unknownStopRegionIndex = new int[m_BurstModeArray.Length];
                for (int i = 0; i < m_BurstModeArray.Length; i++)
                {
                    unknownStopRegionIndex[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(m_RegionParameterList, (GsmBurstMode)m_BurstModeArray[i]);
                }
            }
            // Declared outside the point loop, so a fail condition that matches none of the four
            // cases reuses the previous written point's value (0 for the first).
            float upperLimit = 0f;
            float lowerLimit = 0f;
            // Defaults for the selected burst mode from the general list; they are used as they
            // are when sync is not BurstPart, and with BurstPart sync each point overwrites them
            // with its own slot's values.
            int startRegionIndexOfUsefulPart = GsmLimitMask.GetStartRegionIndexOfUsefulPart(m_RegionParameterList, burstMode);
            int stopRegionIndexOfUsefulPart = GsmLimitMask.GetStopRegionIndexOfUsefulPart(m_RegionParameterList, burstMode);
            if ((LimitMaskType)m_LimitMaskType.Value == LimitMaskType.Single)
            {
                // Points are handled one at a time; only points with a region index of 0 or more
                // are written.
                for (int i = 0; i < m_AcqPoints.Value; i++)
                {
                    // get index of the burst in which the measurement point is available
                    int burstIndex = m_BurstIndexOfEachPointArray[i];
                    // Translates the point's compact burst index to the slot position used by
                    // m_BurstModeArray and the per-slot tables.
                    int burstIndex2 = (int)m_BurstFoundIndexMap[burstIndex];
                    // get index of the region in which the measurement point is available
                    // if the measurement point is eclipsed, no region exist.
                    int regionIndex = m_RegionOfEachPointArray[i];
                    if (regionIndex >= 0)
                    {
                        RegionParameters regionPrms;
                        // The region index is looked up in the list for the slot's mode, so it
                        // must be in range for that list, not only for m_RegionParameterList.
                        if ((GsmBurstSyncType)m_BurstSyncType.Value == GsmBurstSyncType.BurstPart)
                        {
                            if (m_BurstModeArray[burstIndex2] == (int)GsmBurstMode.EdgeNormal)
                            {
                                regionPrms = (RegionParameters)m_RegionParameterListForEdge[regionIndex];
                                startRegionIndexOfUsefulPart = edgeStartRegionIndex[burstIndex2];
                                stopRegionIndexOfUsefulPart = edgeStopRegionIndex[burstIndex2];
                            }
                            else if (m_BurstModeArray[burstIndex2] == (int)GsmBurstMode.Qam16Normal)
                            {
                                regionPrms = (RegionParameters)m_RegionParameterListForQam16Normal[regionIndex];
                                startRegionIndexOfUsefulPart = qam16NormalStartRegionIndex[burstIndex2];
                                stopRegionIndexOfUsefulPart = qam16NormalStopRegionIndex[burstIndex2];
                            }
                            else if (m_BurstModeArray[burstIndex2] == (int)GsmBurstMode.Qam32Normal)
                            {
                                regionPrms = (RegionParameters)m_RegionParameterListForQam32Normal[regionIndex];
                                startRegionIndexOfUsefulPart = qam32NormalStartRegionIndex[burstIndex2];
                                stopRegionIndexOfUsefulPart = qam32NormalStopRegionIndex[burstIndex2];
                            }
                            else if (m_BurstModeArray[burstIndex2] == (int)GsmBurstMode.AqpskNormal)
                            {
                                regionPrms = (RegionParameters)m_RegionParameterListForAQpskNormal[regionIndex];
                                startRegionIndexOfUsefulPart = aqpskStartRegionIndex[burstIndex2];
                                stopRegionIndexOfUsefulPart = aqpskStopRegionIndex[burstIndex2];
                            }
                            else if (m_BurstModeArray[burstIndex2] == (int)GsmBurstMode.QpskNormal)
                            {
                                regionPrms = (RegionParameters)m_RegionParameterListForQpsk[regionIndex];
                                startRegionIndexOfUsefulPart = qpskStartRegionIndex[burstIndex2];
                                stopRegionIndexOfUsefulPart = qpskStopRegionIndex[burstIndex2];
                            }
                            else if (m_BurstModeArray[burstIndex2] == (int)GsmBurstMode.Qam16Hsr)
                            {
                                regionPrms = (RegionParameters)m_RegionParameterListForQam16Hsr[regionIndex];
                                startRegionIndexOfUsefulPart = qam16HsrStartRegionIndex[burstIndex2];
                                stopRegionIndexOfUsefulPart = qam16HsrStopRegionIndex[burstIndex2];
                            }
                            else if (m_BurstModeArray[burstIndex2] == (int)GsmBurstMode.Qam32Hsr)
                            {
                                regionPrms = (RegionParameters)m_RegionParameterListForQam32Hsr[regionIndex];
                                startRegionIndexOfUsefulPart = qam32HsrStartRegionIndex[burstIndex2];
                                stopRegionIndexOfUsefulPart = qam32HsrStopRegionIndex[burstIndex2];
                            }
                            else if (m_BurstModeArray[burstIndex2] == (int)GsmBurstMode.GmskNormal)
                            {
                                regionPrms = (RegionParameters)m_RegionParameterListForGmsk[regionIndex];
                                startRegionIndexOfUsefulPart = normalStartRegionIndex[burstIndex2];
                                stopRegionIndexOfUsefulPart = normalStopRegionIndex[burstIndex2];
                            }
                            else
                            {
                                // Ordinary, Access and every other unmatched mode read the general
                                // list.
                                regionPrms = (RegionParameters)m_RegionParameterList[regionIndex];
                                if (unknownStartRegionIndex != null && unknownStopRegionIndex != null)
                                {
                                    startRegionIndexOfUsefulPart = unknownStartRegionIndex[burstIndex2];
                                    stopRegionIndexOfUsefulPart = unknownStopRegionIndex[burstIndex2];
                                }
                            }
                        }
                        else
                        {
                            regionPrms = (RegionParameters)m_RegionParameterList[regionIndex];
                        }

                        // single burst mode
                        float upperAbsLimit = m_UpperAbsLimitMaskArrayInDbm[i];
                        float lowerAbsLimit = m_LowerAbsLimitMaskArrayInDbm[i];
                        // The ±200 defaults stay when the burst is not marked as found or the
                        // point overlaps a neighbour. With a Rel condition the limit then becomes
                        // 200 or -200; with Or the upper limit becomes 200, and with And the
                        // absolute upper limit wins.
                        float upperRelLimit = 200f;
                        float lowerRelLimit = -200f;

                        // The found flag is tested by slot position burstIndex2, while the
                        // reference power and neighbour flags are read by compact index
                        // burstIndex.
                        if (burstIndex2 < bBurstFoundForUpperLimit.Length
                            && bBurstFoundForUpperLimit[burstIndex2])
                        {
                            float refPower = (float)m_AbsRefPwrArray[burstIndex];
                            // A point after the useful part of a non-last burst whose next slot
                            // holds a burst gets the higher start level of the two bursts as its
                            // upper limit, e.g. -3 rather than -6 in the trace above; the lower
                            // limit stays relative.
                            if (burstIndex != m_NumOfBurstsFound - 1
                                && bBurstFoundBefore[burstIndex]
                                && regionIndex > stopRegionIndexOfUsefulPart)
                            {
                                upperRelLimit = (float)fowardBurstPwr[burstIndex];
                                lowerRelLimit = refPower + m_LowerRelLimitMaskArrayInDb[i];
                            }
                            else if (burstIndex != 0
                                     && bBurstFoundNext[burstIndex]
                                     && regionIndex < startRegionIndexOfUsefulPart)
                            {
                                upperRelLimit = (float)backBurstPwr[burstIndex];
                                lowerRelLimit = refPower + m_LowerRelLimitMaskArrayInDb[i];
                            }
                            else
                            {
                                // points reached by a neighbouring burst above the noise floor keep the default limits
                                bool overlapsForwardBurst = burstIndex == m_NumOfBurstsFound - 1
                                    && fPvtFowardBurstPwr > fNoiseFloorVoltsSq
                                    && mergeBound >= 0 && i >= mergeBound && rfSyncDelaySec == 0;
                                // For the last burst, a point at or past mergeBound overlaps when
                                // the measured forward power is above the noise floor and there is
                                // no RF sync delay; with mergeBound 2154, point 2200 overlaps and
                                // point 2100 does not. The first burst is tested the same way for
                                // points before mergeBound2.
                                bool overlapsBackBurst = burstIndex == 0
                                    && fPvtBackBurstPwr > fNoiseFloorVoltsSq
                                    && i < mergeBound2 && rfSyncDelaySec == 0;
                                // Only when neither overlap holds does the point get ordinary
                                // relative limits from its burst's reference power.
                                if (!overlapsForwardBurst && !overlapsBackBurst)
                                {
                                    upperRelLimit = refPower + m_UpperRelLimitMaskArrayInDb[i];
                                    lowerRelLimit = refPower + m_LowerRelLimitMaskArrayInDb[i];
                                }
                            }
                        }

                        // Combines the limits according to the region's fail condition; an
                        // absolute limit of -20 and a relative limit of -6 give -6 for Or and -20
                        // for And.
                        switch (regionPrms.UpperLimitFailCondition)
                        {
                            case AbsRelAndOrType.Abs:
                                upperLimit = upperAbsLimit;
                                break;
                            case AbsRelAndOrType.Rel:
                                upperLimit = upperRelLimit;
                                break;
                            case AbsRelAndOrType.Or:
                                upperLimit = System.Math.Max(upperAbsLimit, upperRelLimit);
                                break;
                            case AbsRelAndOrType.And:
                                upperLimit = System.Math.Min(upperAbsLimit, upperRelLimit);
                                break;
                        }
                        // Lower limits also take Max for Or and Min for And: absolute -60 and
                        // relative -40 give -40 for Or and -60 for And.
                        switch (regionPrms.LowerLimitFailCondition)
                        {
                            case AbsRelAndOrType.Abs:
                                lowerLimit = lowerAbsLimit;
                                break;
                            case AbsRelAndOrType.Rel:
                                lowerLimit = lowerRelLimit;
                                break;
                            case AbsRelAndOrType.Or:
                                lowerLimit = System.Math.Max(lowerAbsLimit, lowerRelLimit);
                                break;
                            case AbsRelAndOrType.And:
                                lowerLimit = System.Math.Min(lowerAbsLimit, lowerRelLimit);
                                break;
                        }
                        m_UpperLimitMaskArray[i] = upperLimit;
                        m_LowerLimitMaskArray[i] = lowerLimit;
                    }// if (regionIndex >= 0)
                }// i-loop
                // Returning here stops the multi-burst loop below from overwriting the single-mask
                // results.
                return;
            }

            // multi burst mode
            for (int i = 0; i < m_AcqPoints.Value; i++)
            {
                // Multi-burst masks have no neighbour or overlap handling; each point uses its own
                // burst's reference power and m_RegionParameterList, whatever the modulation.
                int burstIndex = m_BurstIndexOfEachPointArray[i];
                int burstIndex2 = (int)m_BurstFoundIndexMap[burstIndex];
                int regionIndex = m_RegionOfEachPointArray[i];
                if (regionIndex >= 0)
                {
                    float upperAbsLimit = m_UpperAbsLimitMaskArrayInDbm[i];
                    float lowerAbsLimit = m_LowerAbsLimitMaskArrayInDbm[i];
                    float upperRelLimit = 200f;
                    float lowerRelLimit = -200f;

                    // Both the validity check and the reference lookup use the compact index. A
                    // burst without a valid reference region keeps the ±200 defaults.
                    if (burstIndex < m_AbsPwrInReferenceRegionValidArray.Length
                        && m_AbsPwrInReferenceRegionValidArray[burstIndex])
                    {
                        float refPower = (float)m_AbsRefPwrArray[burstIndex];

                        upperRelLimit = refPower + m_UpperRelLimitMaskArrayInDb[i];
                        lowerRelLimit = refPower + m_LowerRelLimitMaskArrayInDb[i];
                    }
                    // The region index must be in range for m_RegionParameterList.
                    RegionParameters regionParams = (RegionParameters)m_RegionParameterList[regionIndex];

                    // Same combination rules as in the single-mask branch, applied to the general
                    // region list.
                    switch (regionParams.UpperLimitFailCondition)
                    {
                        case AbsRelAndOrType.Abs:
                            upperLimit = upperAbsLimit;
                            break;
                        case AbsRelAndOrType.Rel:
                            upperLimit = upperRelLimit;
                            break;
                        case AbsRelAndOrType.Or:
                            upperLimit = System.Math.Max(upperAbsLimit, upperRelLimit);
                            break;
                        case AbsRelAndOrType.And:
                            upperLimit = System.Math.Min(upperAbsLimit, upperRelLimit);
                            break;
                    }
                    switch (regionParams.LowerLimitFailCondition)
                    {
                        case AbsRelAndOrType.Abs:
                            lowerLimit = lowerAbsLimit;
                            break;
                        case AbsRelAndOrType.Rel:
                            lowerLimit = lowerRelLimit;
                            break;
                        case AbsRelAndOrType.Or:
                            lowerLimit = System.Math.Max(lowerAbsLimit, lowerRelLimit);
                            break;
                        case AbsRelAndOrType.And:
                            lowerLimit = System.Math.Min(lowerAbsLimit, lowerRelLimit);
                            break;
                    }
                    m_UpperLimitMaskArray[i] = upperLimit;
                    m_LowerLimitMaskArray[i] = lowerLimit;
                }// if (regionIndex >= 0)
            }// i-loop
        }
    }
}
