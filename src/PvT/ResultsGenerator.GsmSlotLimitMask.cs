/*
 * Builds the per-point upper and lower limit mask traces for a multi-slot power-versus-time
 * result. CalcGsmLimitMaskLevel_SlotBasis reads the slot detection state (live or held), finds the
 * first, last and neighbouring burst slots, and then, for each acquired point, combines an
 * absolute limit in dBm with a limit relative to that slot's reference power, as the region's fail
 * condition directs. GetRegionParameterList picks the region table for a slot's burst mode, and
 * CalcLimitMaskSlope gives a per-point slope between two mask points. Results go into
 * m_UpperLimitMaskArray and m_LowerLimitMaskArray, which are resized to m_AcqPoints before any
 * point is written.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using BriroDor.Graph.DrawEngine;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.SAPhysics;
using Agilent.TMFramework.DataAnalysis;
using ccl = Agilent.Common.CommonLog;
using fr = Agilent.TMFramework;
using Agilent.TMFramework.DataVisualization;
using Keysight.SA.Data;
using ErrorCategories = BriroDor.InstInterfaces.ErrorCategories;
using ErrorCodes = BriroDor.InstInterfaces.ErrorCodes;
using GsmDefsGpsaVsa = BriroDor.MAC.GsmDefsGpsaVsa;
using BurstSyncType = BriroDor.MAC.PvT.BurstSyncType;

namespace BriroDor.Measurements.PvT
{
    public partial class ResultsGenerator
    {
        /// <summary>
        /// Fills m_UpperLimitMaskArray and m_LowerLimitMaskArray point by point and recounts
        /// m_NumOfRegions per slot. It reads m_GsmSlotIndexOfEachPointArray,
        /// m_RegionOfEachPointArray and the absolute and relative limit arrays at every index below
        /// m_AcqPoints.Value, and m_AbsRefPwrSlotBaseArray by slot, so those must already be filled
        /// to those lengths before the call.
        /// </summary>
        private void CalcGsmLimitMaskLevel_SlotBasis()
        {
            int numOfBurstsFound;
            Hashtable burstFoundIndexMap;
            bool[] burstFoundArray;
            int[] burstModeArray;
            bool[] validBurstForMaskArray;
            // LatestActives takes the detection results of the current acquisition. Any other mode
            // takes the held set, so the mask follows the held burst pattern instead of the latest
            // one.
            if ((GsmPvtLimitMaskMode)m_gsmPvtLimitMaskMode.Value == GsmPvtLimitMaskMode.LatestActives)
            {
                numOfBurstsFound = m_NumOfBurstsFound;
                burstFoundIndexMap = m_BurstFoundIndexMap;
                burstFoundArray = m_BurstFoundArray;
                burstModeArray = m_BurstModeArray;
                validBurstForMaskArray = m_ValidBurstForMaskArray;
            }
            else
            {
                numOfBurstsFound = m_NumOfBurstsFoundHold;
                burstFoundIndexMap = m_BurstFoundHoldIndexMap;
                burstFoundArray = m_BurstFoundHoldArray;
                burstModeArray = m_BurstModeHoldArray;
                validBurstForMaskArray = m_ValidBurstForMaskHoldArray;
            }

            // The slot count comes from the live m_BurstFoundArray in both modes. It sizes
            // m_NumOfRegions and the per-slot level arrays below.
            int numOfSlots = m_BurstFoundArray.Length;
            
            m_UpperLimitMaskArray.Resize(m_AcqPoints.Value);
            m_LowerLimitMaskArray.Resize(m_AcqPoints.Value);
            // Neighbour flag and index arrays are sized to the largest frame count, so the wrap
            // from slot 0 back to the last slot uses size - 1 and not the current array length.
            int size = m_CaptureNumFrames.MaxValue;
            bool[] isPreviousBurstFoundArray = new bool[size];
            bool[] isPreviousBurstValidForMaskArray = new bool[size];
            bool[] isNextBurstFoundArray = new bool[size];
            bool[] isNextBurstValidForMaskArray = new bool[size];
            for (int i = 0; i < size; i++)
            {
                isPreviousBurstFoundArray[i] = false;
                isPreviousBurstValidForMaskArray[i] = false;
                isNextBurstFoundArray[i] = false;
                isNextBurstValidForMaskArray[i] = false;
            }
            int index = -1;
            // For slot i, isPreviousBurstFoundArray[i] is set when slot i + 1 holds a burst, and
            // isNextBurstFoundArray[i] is set when slot i - 1 holds a burst. The wrap happens only
            // when the array length equals size: the last slot then looks at slot 0 and slot 0
            // looks at the last slot. Example with size 8, length 8 and bursts in slots 0, 2 and
            // 3: isPreviousBurstFoundArray is set for slots 1, 2 and 7, and isNextBurstFoundArray
            // for slots 1, 3 and 4.
            for (int i = 0; i < burstFoundArray.Length; i++)
            {
                if (burstFoundArray[i])
                {
                    index++;
                }
                int next;
                if (i == burstFoundArray.Length - 1 && i == size - 1)
                {
                    next = 0;
                }
                else
                {
                    next = i + 1;
                }
                if (next < burstFoundArray.Length && burstFoundArray[next])
                {
                    isPreviousBurstFoundArray[i] = true;
                }
                int previous;
                if (i == 0)
                {
                    if (burstFoundArray.Length != size)
                    {
                        // When the array is shorter than size there is no wrap, so slot 0 gets no
                        // flag from a preceding slot.
                        continue;
                    }
                    previous = size - 1;
                }
                else
                {
                    previous = i - 1;
                }
                if (burstFoundArray[previous])
                {
                    isNextBurstFoundArray[i] = true;
                }
            }
            index = -1;
            // Same neighbour flags as above, built from the valid-for-mask flags. The wrap test
            // still uses burstFoundArray.Length, so both passes wrap under the same condition.
            for (int i = 0; i < validBurstForMaskArray.Length; i++)
            {
                if (validBurstForMaskArray[i])
                {
                    index++;
                }
                int next;
                if (i == burstFoundArray.Length - 1 && i == size - 1)
                {
                    next = 0;
                }
                else
                {
                    next = i + 1;
                }
                if (next < validBurstForMaskArray.Length && validBurstForMaskArray[next])
                {
                    isPreviousBurstValidForMaskArray[i] = true;
                }
                int previous;
                if (i == 0)
                {
                    if (burstFoundArray.Length != size)
                    {
                        continue;
                    }
                    previous = size - 1;
                }
                else
                {
                    previous = i - 1;
                }
                if (validBurstForMaskArray[previous])
                {
                    isNextBurstValidForMaskArray[i] = true;
                }
            }
            
            int firstBurstFoundSlotIndex = 0;
            int lastBurstFoundSlotIndex = 0;

            int firstValidBurstForMaskSlotIndex = 0;
            int lastValidBurstForMaskSlotIndex = 0;

            int[] previousBurstFoundSlotIndex = new int[size];
            int[] nextBurstFoundSlotIndex = new int[size];
            int[] previousValidBurstForMaskSlotIndex = new int[size];
            int[] nextValidBurstForMaskSlotIndex = new int[size];


            // previousBurstFoundSlotIndex[i] holds the nearest slot before i that has a burst,
            // with no wrap, or -1 if there is none. Example with bursts in slots 0, 2 and 3 of
            // five: [-1, 0, 0, 2, 3].
            index = -1;
            previousBurstFoundSlotIndex[0] = -1;
            for (int i = 1; i < burstFoundArray.Length; i++)
            {
                if (burstFoundArray[i - 1])
                {
                    index = i - 1;
                }
                previousBurstFoundSlotIndex[i] = index;
            }
            // Same nearest-preceding lookup over the valid-for-mask flags, bounded by the
            // burst-found array length.
            index = -1;
            previousValidBurstForMaskSlotIndex[0] = -1;
            for (int i = 1; i < burstFoundArray.Length; i++)
            {
                if (validBurstForMaskArray[i - 1])
                {
                    index = i - 1;
                }
                previousValidBurstForMaskSlotIndex[i] = index;
            }
            // nextBurstFoundSlotIndex[i] holds the nearest slot after i that has a burst, with no
            // wrap, or -1. Example with bursts in slots 0, 2 and 3 of five: [2, 2, 3, -1, -1].
            index = -1;
            nextBurstFoundSlotIndex[burstFoundArray.Length - 1] = -1;
            for (int i = burstFoundArray.Length - 1 - 1; i >= 0; i--)
            {
                if (burstFoundArray[i + 1])
                {
                    index = i + 1;
                }
                nextBurstFoundSlotIndex[i] = index;
            }
            // Same nearest-following lookup over the valid-for-mask flags.
            index = -1;
            nextValidBurstForMaskSlotIndex[burstFoundArray.Length - 1] = -1;
            for (int i = burstFoundArray.Length - 1 - 1; i >= 0; i--)
            {
                if (validBurstForMaskArray[i + 1])
                {
                    index = i + 1;
                }
                nextValidBurstForMaskSlotIndex[i] = index;
            }
            index = 0;
            {
                // The last burst slot is the slot that holds the numOfBurstsFound-th found burst.
                // With bursts in slots 0, 2 and 3 and numOfBurstsFound = 2 it is slot 2. If fewer
                // bursts are flagged than the count, it stays 0.
                int count = 0;
                for (int i = 0; i < burstFoundArray.Length; i++)
                {
                    if (burstFoundArray[i])
                    {
                        count++;
                        if (count == numOfBurstsFound)
                        {
                            lastBurstFoundSlotIndex = i;
                            break;
                        }
                    }
                }
            }
            // The first found slot stays 0 when no slot is flagged, so with no bursts both first
            // and last fall on slot 0.
            for (int i = 0; i < burstFoundArray.Length; i++)
            {
                if (burstFoundArray[i])
                {
                    firstBurstFoundSlotIndex = i;
                    break;
                }
            }
            {
                // The valid-for-mask count is compared with numOfBurstsFound as well, not with its
                // own count of valid slots.
                int count = 0;
                for (int i = 0; i < burstFoundArray.Length; i++)
                {
                    if (validBurstForMaskArray[i])
                    {
                        count++;
                        if (count == numOfBurstsFound)
                        {
                            lastValidBurstForMaskSlotIndex = i;
                            break;
                        }
                    }
                }
            }
            for (int i = 0; i < burstFoundArray.Length; i++)
            {
                if (validBurstForMaskArray[i])
                {
                    firstValidBurstForMaskSlotIndex = i;
                    break;
                }
            }

            // For each slot this counts the enabled regions and keeps the largest
            // UpperRelLimitStart among them. The -999 sentinel remains when a slot has no table or
            // no enabled region.
            m_NumOfRegions = new int[numOfSlots];
            double[] maxAbsRelLimitMaskLevelArray = new double[numOfSlots];
            for (int i = 0; i < numOfSlots; i++)
            {
                m_NumOfRegions[i] = 0;
                maxAbsRelLimitMaskLevelArray[i] = -999;
                ArrayList regionList = GetRegionParameterList(i, burstModeArray);
                if (regionList != null)
                {
                    for (int j = 0; j < regionList.Count; j++)
                    {
                        RegionParameters region = regionList[j] as RegionParameters;
                        if (region != null && region.IsEnable)
                        {
                            m_NumOfRegions[i]++;
                            if (maxAbsRelLimitMaskLevelArray[i] < region.UpperRelLimitStart)
                            {
                                maxAbsRelLimitMaskLevelArray[i] = region.UpperRelLimitStart;
                            }
                        }
                    }
                }
            }

            double[] nextSlotStartMaskedPowerLevel = null;
            double[] previousSlotStopMaskedPowerLevel = null;
            // Neighbour-aware levels exist only when more than one burst was found. Otherwise both
            // arrays stay null.
            if (numOfBurstsFound > 1)
            {
                // absRelLimitMaskLevel is the slot's reference power plus its highest relative
                // upper start, so it is an absolute level. Slots without a burst keep 0.
                double[] absRelLimitMaskLevel = new double[numOfSlots];
                nextSlotStartMaskedPowerLevel = new double[numOfSlots];
                previousSlotStopMaskedPowerLevel = new double[numOfSlots];
                for (int i = 0; i < numOfSlots; i++)
                {
                    if (burstFoundArray[i])
                    {
                        double absRefPwrSlotBaseDbm = m_AbsRefPwrSlotBaseArray[i];
                        absRelLimitMaskLevel[i] = absRefPwrSlotBaseDbm + maxAbsRelLimitMaskLevelArray[i];
                    }
                }
                // nextSlotStartMaskedPowerLevel[i] is the higher of this slot's level and the
                // level of the next found slot, and previousSlotStopMaskedPowerLevel[i] is the
                // higher of this slot's level and the level of the previous found slot. Example:
                // slot 2 at -10 dBm with a relative start of 4 gives -6, and slot 3 at -20 dBm
                // with 4 gives -16, so nextSlotStartMaskedPowerLevel[2] = max(-6, -16) = -6. The
                // last slot gets no next level and the first slot gets no previous level.
                for (int i = 0; i < numOfSlots; i++)
                {
                    if (burstFoundArray[i])
                    {
                        if (i != lastBurstFoundSlotIndex)
                        {
                            if (nextBurstFoundSlotIndex[i] >= 0)
                            {
                                nextSlotStartMaskedPowerLevel[i] = Math.Max(
                                    absRelLimitMaskLevel[i], absRelLimitMaskLevel[nextBurstFoundSlotIndex[i]]
                                    );
                            }
                            else
                            {
                                nextSlotStartMaskedPowerLevel[i] = absRelLimitMaskLevel[i];
                            }
                        }
                        if (i != firstBurstFoundSlotIndex)
                        {
                            if (previousBurstFoundSlotIndex[i] >= 0)
                            {
                                previousSlotStopMaskedPowerLevel[i] = Math.Max(
                                    absRelLimitMaskLevel[i], absRelLimitMaskLevel[previousBurstFoundSlotIndex[i]]
                                    );
                            }
                            else
                            {
                                previousSlotStopMaskedPowerLevel[i] = absRelLimitMaskLevel[i];
                            }
                        }
                    }
                }
            }

            // Sample count of one burst period, using the same constant later used as
            // burstTotalTime. Convert.ToInt32 rounds to the nearest integer, with halves going to
            // even. At a 1 µs sample interval, 576.92 becomes 577.
            int burstSamples = Convert.ToInt32(0.000576923076923077 / m_SampleInterval.Value);

            // The RF sync delay is read only for sync types other than RfPowerSync. A nonzero
            // value turns off both noise-floor exceptions further down.
            double offsetForRfSyncDelay = 0.0;
            if (m_MacMeas.BurstSync != BurstSyncType.RfPowerSync)
            {
                offsetForRfSyncDelay = (m_data.SafeBind("RFSyncDelay", typeof(ITimeParameter))
                                       as ITimeParameter).Value;
            }
            // With RF power sync the selected slot always applies. With other sync types it
            // applies only when a burst above 0 is selected with time slot on, or when GMSK-basis
            // mod sync runs with any of the modulation, HSR modulation or TSC auto-detection
            // turned off. Otherwise it stays 0.
            int selectedSlotIndex = 0;
            if (m_MacMeas.BurstSync != BurstSyncType.RfPowerSync)
            {
                if ((m_TimeSlotStateOn.Value && m_SelectedBurstIndex.Value > 0) ||
                    (m_MacMeas.BurstSync == BurstSyncType.ModSyncWithGMSKBasis &&
                     (!m_ModSchemeAuto.Value || !m_ModSchemeHsrAuto.Value || !m_TscStateAutoDet.Value))
                    )
                {
                    selectedSlotIndex = m_SelectedSlotIndex.Value;
                }
            }
            if (m_MacMeas.BurstSync == BurstSyncType.RfPowerSync)
            {
                selectedSlotIndex = m_SelectedSlotIndex.Value;
            }
            // firstBurstStopPoint stays -1 when the parameter is absent or the selected slot lies
            // outside the usable range. The count excludes the final slot when it is flagged
            // invalid.
            int firstBurstStopPoint = -1;
            IIntParameter firstBurstStopPointPara = m_data["PVT_FirstBurstStopPoint"] as IIntParameter;
            if (firstBurstStopPointPara != null)
            {
                int numOfSlotsTemp = burstFoundArray.Length;
                if (!m_GsmIsLastSlotValid.Value && numOfSlotsTemp > 1)
                {
                    numOfSlotsTemp--;
                }
                // The stored stop point is shifted one burst for each slot after the reference
                // slot. Example: a parameter of 1000, eight slots with the last one invalid (so
                // 7), first found slot 1 and 577 samples per burst give 1000 + (7 - 1 - 1) * 577 =
                // 3885.
                if (selectedSlotIndex == 0)
                {
                    firstBurstStopPoint = firstBurstStopPointPara.Value
                        + (numOfSlotsTemp - 1 - firstBurstFoundSlotIndex)*burstSamples;
                }
                else if (firstBurstFoundSlotIndex <= selectedSlotIndex && selectedSlotIndex < numOfSlotsTemp)
                {
                    firstBurstStopPoint = firstBurstStopPointPara.Value
                        + (numOfSlotsTemp - 1 - selectedSlotIndex)*burstSamples;
                }
            }
            // firstBurstStartPoint moves back one burst for each slot before the reference slot.
            // Example: a parameter of 5000 with first found slot 1 gives 5000 - 577 = 4423. It
            // stays -1 when the parameter is missing or the selected slot lies before the first
            // found slot.
            int firstBurstStartPoint = -1;
            IIntParameter firstBurstStartPointPara = m_data["PVT_FirstBurstStartPoint"] as IIntParameter;
            if (firstBurstStartPointPara != null)
            {
                if (selectedSlotIndex == 0)
                {
                    firstBurstStartPoint = firstBurstStartPointPara.Value
                        - firstBurstFoundSlotIndex*burstSamples;
                }
                else if (firstBurstFoundSlotIndex <= selectedSlotIndex)
                {
                    firstBurstStartPoint = firstBurstStartPointPara.Value
                        - selectedSlotIndex*burstSamples;
                }
            }

            // With automatic sync the burst mode of the selected slot is used. Otherwise the mode
            // is derived from the configured burst type and modulation schemes.
            GsmBurstMode burstMode;
            if ((GsmBurstSyncType) m_BurstSyncType.Value == GsmBurstSyncType.Auto && burstModeArray != null)
            {
                burstMode = (GsmBurstMode) burstModeArray[m_SelectedSlotIndex.Value];
            }
            else
            {
                burstMode = GsmLimitMask.GetBurstMode((GsmBurstType) m_BurstType.Value,
                                                      (GsmModSchemeType) m_ModScheme.Value,
                                                      (GsmHsrModSchemeType) m_ModSchemeHsr.Value);
            }

            // Burst start and stop peaks are computed here for comparison with the noise floor
            double extGain = InputOutputUtility.GetExtGainValue(m_data, true);
            // The noise floor in dBm is taken back to the detector input: external gain is
            // removed, mechanical and electronic attenuation are added, the volts-squared-to-dBm
            // offset is removed, and the result goes from dB to linear with 10^(x/10). The result
            // is in the same units as m_IQ_MagSqr_Avg.
            double noiseFloorDbm
                = (m_data.SafeBind("PvT_NoiseFloor", typeof (IAmplitudeParameter)) as IAmplitudeParameter).Value;
            double VoltsSqToDbmForInput = IoUtils.GetVoltsSqToDbmForInput();
            double NoiseFloorVs2BeforeDetector
                = Math.Pow(10, (noiseFloorDbm - extGain + this.m_MechAtten.Value + this.m_ElecAtten.Value
                                - VoltsSqToDbmForInput)/10);
            // When no averaged magnitude trace exists, both peaks stay at double.MinValue, so
            // neither noise-floor exception below can fire.
            double peakDuringStart = double.MinValue;
            double peakDuringStop = double.MinValue;
            if (m_IQ_MagSqr_Avg != null)
            {
                // The margin is the part of the burst period outside the useful time. The earlier
                // search window is centred on displayMarginTime - marginTime, and the later one on
                // displayMarginTime + burstTotalTime * m_CaptureNumFrames.Value.
                double burstTotalTime = 0.000576923076923077;
                double usefulTimeInBurst = GsmDefs.GetUsefulTimeFromBurstMode(burstMode);
                double marginTime = burstTotalTime - usefulTimeInBurst;
                double displayMarginTime 
                    = (m_data.SafeBind("PvT_DisplayMarginTime", typeof (ITimeParameter)) as ITimeParameter).Value;
                double burst1RelStartTimeInitial = displayMarginTime - marginTime;
                double burst1AbsStartTime = burst1RelStartTimeInitial + marginTime + burstTotalTime*m_CaptureNumFrames.Value;
                // Each window spans ±5 µs around its centre, converted to sample indices. The end
                // index is exclusive in the loops below.
                int burst1AbsStartTimeStartIndex
                    = Convert.ToInt32((burst1RelStartTimeInitial - (0.5e-6 * 10))/m_SampleInterval.Value);
                int burst1AbsStartTimeEndIndex
                    = Convert.ToInt32((burst1RelStartTimeInitial + (0.5e-6 * 10))/m_SampleInterval.Value);
                int burstBaseAbsStartTimeStartIndex
                    = Convert.ToInt32((burst1AbsStartTime - (0.5e-6 * 10))/m_SampleInterval.Value);
                int burstBaseAbsStartTimeEndIndex
                    = Convert.ToInt32((burst1AbsStartTime + (0.5e-6 * 10))/m_SampleInterval.Value);
                // Only the start of the earlier window and the end of the later window are
                // bounds-checked, because these are the outermost indices of the two searches.
                if ((burst1AbsStartTimeStartIndex >= 0) &&
                    (burstBaseAbsStartTimeEndIndex < m_IQ_MagSqr_Avg.Length))
                {
                    // The earlier window feeds peakDuringStop and the later window feeds
                    // peakDuringStart.
                    for (int trindex = burst1AbsStartTimeStartIndex; trindex < burst1AbsStartTimeEndIndex; trindex++)
                    {
                        float trace = m_IQ_MagSqr_Avg[trindex];
                        if (peakDuringStop < trace)
                        {
                            peakDuringStop = trace;
                        }
                    }
                    for (int trindex = burstBaseAbsStartTimeStartIndex; trindex < burstBaseAbsStartTimeEndIndex; trindex++)
                    {
                        float trace = m_IQ_MagSqr_Avg[trindex];
                        if (peakDuringStart < trace)
                        {
                            peakDuringStart = trace;
                        }
                    }
                }
                else
                {
                    // When a window falls outside the trace, its peak is replaced by the last
                    // sample (for the start peak) or the first sample (for the stop peak).
                    peakDuringStart = m_IQ_MagSqr_Avg[m_IQ_MagSqr_Avg.Length-1];
                    peakDuringStop = m_IQ_MagSqr_Avg[0];
                }
            }

            int[] staetRegionOfUsefulPartArrayForGmsk = null;
            int[] staetRegionOfUsefulPartArrayForEdge = null;
            int[] staetRegionOfUsefulPartArrayForQpsk = null;
            int[] staetRegionOfUsefulPartArrayForQam16Normal = null;
            int[] staetRegionOfUsefulPartArrayForQam32Normal = null;
            int[] staetRegionOfUsefulPartArrayForAQpskNormal = null;
            int[] staetRegionOfUsefulPartArrayForQam16Hsr = null;
            int[] staetRegionOfUsefulPartArrayForQam32Hsr = null;
            int[] staetRegionOfUsefulPartArrayForBurstTypeSelected = null;
            // With automatic sync, the start region of the useful part is computed once per slot
            // for every modulation table, so the per-point loop below only indexes these arrays.
            // With other sync types they stay null and are never read.
            if ((GsmBurstSyncType)m_BurstSyncType.Value == GsmBurstSyncType.Auto)
            {
                staetRegionOfUsefulPartArrayForGmsk = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    staetRegionOfUsefulPartArrayForGmsk[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(
                        m_RegionParameterListForGmsk, (GsmBurstMode) burstModeArray[i]
                        );
                }
                staetRegionOfUsefulPartArrayForEdge = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    staetRegionOfUsefulPartArrayForEdge[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(
                        m_RegionParameterListForEdge, (GsmBurstMode)burstModeArray[i]
                        );
                }
                staetRegionOfUsefulPartArrayForQpsk = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    staetRegionOfUsefulPartArrayForQpsk[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(
                        m_RegionParameterListForQpsk, (GsmBurstMode)burstModeArray[i]
                        );
                }
                staetRegionOfUsefulPartArrayForQam16Normal = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    staetRegionOfUsefulPartArrayForQam16Normal[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(
                        m_RegionParameterListForQam16Normal, (GsmBurstMode)burstModeArray[i]
                        );
                }
                staetRegionOfUsefulPartArrayForQam32Normal = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    staetRegionOfUsefulPartArrayForQam32Normal[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(
                        m_RegionParameterListForQam32Normal, (GsmBurstMode)burstModeArray[i]
                        );
                }
                staetRegionOfUsefulPartArrayForAQpskNormal = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    staetRegionOfUsefulPartArrayForAQpskNormal[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(
                        m_RegionParameterListForAQpskNormal, (GsmBurstMode)burstModeArray[i]
                        );
                }
                staetRegionOfUsefulPartArrayForQam16Hsr = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    staetRegionOfUsefulPartArrayForQam16Hsr[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(
                        m_RegionParameterListForQam16Hsr, (GsmBurstMode)burstModeArray[i]
                        );
                }
                staetRegionOfUsefulPartArrayForQam32Hsr = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    staetRegionOfUsefulPartArrayForQam32Hsr[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(
                        m_RegionParameterListForQam32Hsr, (GsmBurstMode)burstModeArray[i]
                        );
                }
                staetRegionOfUsefulPartArrayForBurstTypeSelected = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    staetRegionOfUsefulPartArrayForBurstTypeSelected[i] = GsmLimitMask.GetStartRegionIndexOfUsefulPart(
                        m_RegionParameterList, (GsmBurstMode)burstModeArray[i]
                        );
                }
            }

            int[] stopRegionOfUsefulPartArrayForGmsk = null;
            int[] stopRegionOfUsefulPartArrayForEdge = null;
            int[] stopRegionOfUsefulPartArrayForQpsk = null;
            int[] stopRegionOfUsefulPartArrayForQam16Normal = null;
            int[] stopRegionOfUsefulPartArrayForQam32Normal = null;
            int[] stopRegionOfUsefulPartArrayForAQpskNormal = null;
            int[] stopRegionOfUsefulPartArrayForQam16Hsr = null;
            int[] stopRegionOfUsefulPartArrayForQam32Hsr = null;
            int[] stopRegionOfUsefulPartArrayForBurstTypeSelected = null;
            // Per-slot stop region of the useful part for each modulation table, built under the
            // same automatic-sync condition as the start arrays.
            if ((GsmBurstSyncType)m_BurstSyncType.Value == GsmBurstSyncType.Auto)
            {
                stopRegionOfUsefulPartArrayForGmsk = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    stopRegionOfUsefulPartArrayForGmsk[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(
                        m_RegionParameterListForGmsk, (GsmBurstMode)burstModeArray[i]
                        );
                }
                stopRegionOfUsefulPartArrayForEdge = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    stopRegionOfUsefulPartArrayForEdge[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(
                        m_RegionParameterListForEdge, (GsmBurstMode)burstModeArray[i]
                        );
                }
                stopRegionOfUsefulPartArrayForQpsk = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    stopRegionOfUsefulPartArrayForQpsk[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(
                        m_RegionParameterListForQpsk, (GsmBurstMode)burstModeArray[i]
                        );
                }
                stopRegionOfUsefulPartArrayForQam16Normal = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    stopRegionOfUsefulPartArrayForQam16Normal[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(
                        m_RegionParameterListForQam16Normal, (GsmBurstMode)burstModeArray[i]
                        );
                }
                stopRegionOfUsefulPartArrayForQam32Normal = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    stopRegionOfUsefulPartArrayForQam32Normal[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(
                        m_RegionParameterListForQam32Normal, (GsmBurstMode)burstModeArray[i]
                        );
                }
                stopRegionOfUsefulPartArrayForAQpskNormal = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    stopRegionOfUsefulPartArrayForAQpskNormal[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(
                        m_RegionParameterListForAQpskNormal, (GsmBurstMode)burstModeArray[i]
                        );
                }
                stopRegionOfUsefulPartArrayForQam16Hsr = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    stopRegionOfUsefulPartArrayForQam16Hsr[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(
                        m_RegionParameterListForQam16Hsr, (GsmBurstMode)burstModeArray[i]
                        );
                }
                stopRegionOfUsefulPartArrayForQam32Hsr = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    stopRegionOfUsefulPartArrayForQam32Hsr[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(
                        m_RegionParameterListForQam32Hsr, (GsmBurstMode)burstModeArray[i]
                        );
                }
                stopRegionOfUsefulPartArrayForBurstTypeSelected = new int[burstModeArray.Length];
                for (int i = 0; i < burstModeArray.Length; i++)
                {
                    stopRegionOfUsefulPartArrayForBurstTypeSelected[i] = GsmLimitMask.GetStopRegionIndexOfUsefulPart(
                        m_RegionParameterList, (GsmBurstMode)burstModeArray[i]
                        );
                }
            }

            // Declared outside the point loops, so a fail condition outside the four handled cases
            // reuses the value from the previous point.
            float upperLimitMask = 0;
            float lowerLimitMask = 0;

            // Useful-part bounds for the single burst mode chosen above. They apply under
            // non-automatic sync, and for unmatched modes when the selected-type arrays are null.
            int stateRegionOfUsefulPart
                = GsmLimitMask.GetStartRegionIndexOfUsefulPart(this.m_RegionParameterList, burstMode);
            int stopRegionOfUsefulPart
                = GsmLimitMask.GetStopRegionIndexOfUsefulPart(this.m_RegionParameterList, burstMode);
            // The Auto mask type adds neighbour-slot and noise-floor handling. The other branch
            // applies plain per-slot relative limits.
            if ((LimitMaskType)m_LimitMaskType.Value == LimitMaskType.Auto)
            {
                for (int i = 0; i < m_AcqPoints.Value; i++)
                {
                    int slotIndex = m_GsmSlotIndexOfEachPointArray[i];
                    int region = m_RegionOfEachPointArray[i];
                    // Points with a negative region are skipped, so their mask entries keep
                    // whatever the resized arrays hold.
                    if (region >= 0)
                    {
                        RegionParameters selectedRegion;
                        // Under automatic sync, the slot's burst mode picks both the region entry
                        // and that table's useful-part bounds. Any mode not listed falls back to
                        // the default table, and keeps the earlier bounds if the selected-type
                        // arrays are null.
                        if ((GsmBurstSyncType)m_BurstSyncType.Value == GsmBurstSyncType.Auto)
                        {
                            if (burstModeArray[slotIndex] == (int)GsmBurstMode.EdgeNormal)
                            {
                                selectedRegion = (RegionParameters)m_RegionParameterListForEdge[region];
                                stateRegionOfUsefulPart = staetRegionOfUsefulPartArrayForEdge[slotIndex];
                                stopRegionOfUsefulPart = stopRegionOfUsefulPartArrayForEdge[slotIndex];
                            }
                            else if (burstModeArray[slotIndex] == (int)GsmBurstMode.Qam16)
                            {
                                selectedRegion = (RegionParameters)m_RegionParameterListForQam16Normal[region];
                                stateRegionOfUsefulPart = staetRegionOfUsefulPartArrayForQam16Normal[slotIndex];
                                stopRegionOfUsefulPart = stopRegionOfUsefulPartArrayForQam16Normal[slotIndex];
                            }
                            else if (burstModeArray[slotIndex] == (int)GsmBurstMode.Qam32)
                            {
                                selectedRegion = (RegionParameters)m_RegionParameterListForQam32Normal[region];
                                stateRegionOfUsefulPart = staetRegionOfUsefulPartArrayForQam32Normal[slotIndex];
                                stopRegionOfUsefulPart = stopRegionOfUsefulPartArrayForQam32Normal[slotIndex];
                            }
                            else if (burstModeArray[slotIndex] == (int)GsmBurstMode.AQpsk)
                            {
                                selectedRegion = (RegionParameters)m_RegionParameterListForAQpskNormal[region];
                                stateRegionOfUsefulPart = staetRegionOfUsefulPartArrayForAQpskNormal[slotIndex];
                                stopRegionOfUsefulPart = stopRegionOfUsefulPartArrayForAQpskNormal[slotIndex];
                            }
                            else if (burstModeArray[slotIndex] == (int)GsmBurstMode.Qpsk)
                            {
                                selectedRegion = (RegionParameters)m_RegionParameterListForQpsk[region];
                                stateRegionOfUsefulPart = staetRegionOfUsefulPartArrayForQpsk[slotIndex];
                                stopRegionOfUsefulPart = stopRegionOfUsefulPartArrayForQpsk[slotIndex];
                            }
                            else if (burstModeArray[slotIndex] == (int)GsmBurstMode.Qam16Hsr)
                            {
                                selectedRegion = (RegionParameters)m_RegionParameterListForQam16Hsr[region];
                                stateRegionOfUsefulPart = staetRegionOfUsefulPartArrayForQam16Hsr[slotIndex];
                                stopRegionOfUsefulPart = stopRegionOfUsefulPartArrayForQam16Hsr[slotIndex];
                            }
                            else if (burstModeArray[slotIndex] == (int)GsmBurstMode.Qam32Hsr)
                            {
                                selectedRegion = (RegionParameters)m_RegionParameterListForQam32Hsr[region];
                                stateRegionOfUsefulPart = staetRegionOfUsefulPartArrayForQam32Hsr[slotIndex];
                                stopRegionOfUsefulPart = stopRegionOfUsefulPartArrayForQam32Hsr[slotIndex];
                            }
                            else if (burstModeArray[slotIndex] == (int)GsmBurstMode.Gmsk)
                            {
                                selectedRegion = (RegionParameters)m_RegionParameterListForGmsk[region];
                                stateRegionOfUsefulPart = staetRegionOfUsefulPartArrayForGmsk[slotIndex];
                                stopRegionOfUsefulPart = stopRegionOfUsefulPartArrayForGmsk[slotIndex];
                            }
                            else
                            {
                                selectedRegion = (RegionParameters)m_RegionParameterList[region];
                                if (staetRegionOfUsefulPartArrayForBurstTypeSelected != null && stopRegionOfUsefulPartArrayForBurstTypeSelected != null)
                                {
                                    stateRegionOfUsefulPart = staetRegionOfUsefulPartArrayForBurstTypeSelected[slotIndex];
                                    stopRegionOfUsefulPart = stopRegionOfUsefulPartArrayForBurstTypeSelected[slotIndex];
                                }
                            }
                        }
                        else
                        {
                            selectedRegion = (RegionParameters)m_RegionParameterList[region];
                        }
                        float upperLimitMaskInDbm = m_UpperAbsLimitMaskArrayInDbm[i];
                        float lowerLimitMaskInDbm = m_LowerAbsLimitMaskArrayInDbm[i];

                        // ±200 acts as an open relative limit. It stays in place when the slot has
                        // no burst, is not valid for the mask, or meets one of the exceptions
                        // below.
                        float upperLimitMaskInDb = 200;
                        float lowerLimitMaskInDb = -200;
                        if ((slotIndex < burstFoundArray.Length)
                            && (burstFoundArray[slotIndex])
                            && (validBurstForMaskArray[slotIndex])
                            )
                        {
                            double absRefPwrSlotBaseDbm = m_AbsRefPwrSlotBaseArray[slotIndex];
                            // After the useful part of a slot whose following slot is found and
                            // valid, the upper relative limit is raised to the shared level with
                            // the next burst. This keeps the ramp into the neighbour from failing.
                            // The lower limit stays relative to this slot.
                            if (slotIndex != lastBurstFoundSlotIndex
                                && isPreviousBurstFoundArray[slotIndex]
                                && isPreviousBurstValidForMaskArray[slotIndex]
                                && region > stopRegionOfUsefulPart)
                            {
                                upperLimitMaskInDb = (float)nextSlotStartMaskedPowerLevel[slotIndex];
                                lowerLimitMaskInDb = (float)absRefPwrSlotBaseDbm + m_LowerRelLimitMaskArrayInDb[i];
                            }
                            else if (slotIndex != firstBurstFoundSlotIndex
                                     && isNextBurstFoundArray[slotIndex]
                                     && isNextBurstValidForMaskArray[slotIndex]
                                     && region < stateRegionOfUsefulPart)
                            {
                                // Before the useful part of a slot whose preceding slot is found
                                // and valid, the upper limit uses the level shared with the
                                // previous burst.
                                upperLimitMaskInDb = (float)previousSlotStopMaskedPowerLevel[slotIndex];
                                lowerLimitMaskInDb = (float)absRefPwrSlotBaseDbm + m_LowerRelLimitMaskArrayInDb[i];
                            }
                            else
                            {
                                // Points on a ramp toward a neighbour that has a burst but is not
                                // valid for the mask fail this test and keep the open ±200 limits.
                                // All other points fall through to the slot's own relative limits.
                                if ((slotIndex == lastBurstFoundSlotIndex || !isPreviousBurstFoundArray[slotIndex] || 
                                    isPreviousBurstValidForMaskArray[slotIndex]
                                    || region <= stopRegionOfUsefulPart)
                                    &&
                                    (slotIndex == firstBurstFoundSlotIndex || !isNextBurstFoundArray[slotIndex] 
                                    || isNextBurstValidForMaskArray[slotIndex]
                                    || region >= stateRegionOfUsefulPart)
                                    )
                                {
                                    // On the last found slot, from firstBurstStopPoint onward, the
                                    // relative limits stay open when the later peak is above the
                                    // noise floor and there is no RF sync delay offset.
                                    if (!((slotIndex == lastBurstFoundSlotIndex) && (peakDuringStart > NoiseFloorVs2BeforeDetector) &&
                                          (i >= firstBurstStopPoint) && (offsetForRfSyncDelay == 0.0)))
                                    {
                                        // On the first found slot, before firstBurstStartPoint,
                                        // the relative limits stay open when the earlier peak is
                                        // above the noise floor and there is no RF sync delay
                                        // offset.
                                        if (!((slotIndex == firstBurstFoundSlotIndex) && (peakDuringStop > NoiseFloorVs2BeforeDetector) &&
                                              (i < firstBurstStartPoint) && (offsetForRfSyncDelay == 0.0)))
                                        {

                                        upperLimitMaskInDb = (float)absRefPwrSlotBaseDbm +
                                                             m_UpperRelLimitMaskArrayInDb[i];
                                        lowerLimitMaskInDb = (float)absRefPwrSlotBaseDbm +
                                                             m_LowerRelLimitMaskArrayInDb[i];
                                        }
                                    }
                                }
                            }
                        }
                        // Abs uses the dBm limit alone and Rel uses the relative one alone. And
                        // takes the higher of the two, and Or takes the lower. Example: an
                        // absolute upper limit of -30 with an open relative limit of 200 gives
                        // -30, 200, 200 and -30 respectively.
                        switch (selectedRegion.UpperLimitFailCondition)
                        {
                            case AbsRelAndOrType.Abs:
                                upperLimitMask = upperLimitMaskInDbm;
                                break;
                            case AbsRelAndOrType.Rel:
                                upperLimitMask = upperLimitMaskInDb;
                                break;
                            case AbsRelAndOrType.And:
                                upperLimitMask = Math.Max(upperLimitMaskInDbm, upperLimitMaskInDb);
                                break;
                            case AbsRelAndOrType.Or:
                                upperLimitMask = Math.Min(upperLimitMaskInDbm, upperLimitMaskInDb);
                                break;
                        }
                        // The lower limit is combined the same way: And takes the maximum and Or
                        // the minimum of the two lower bounds.
                        switch (selectedRegion.LowerLimitFailCondition)
                        {
                            case AbsRelAndOrType.Abs:
                                lowerLimitMask = lowerLimitMaskInDbm;
                                break;
                            case AbsRelAndOrType.Rel:
                                lowerLimitMask = lowerLimitMaskInDb;
                                break;
                            case AbsRelAndOrType.And:
                                lowerLimitMask = Math.Max(lowerLimitMaskInDbm, lowerLimitMaskInDb);
                                break;
                            case AbsRelAndOrType.Or:
                                lowerLimitMask = Math.Min(lowerLimitMaskInDbm, lowerLimitMaskInDb);
                                break;
                        }
                        m_UpperLimitMaskArray[i] = upperLimitMask;
                        m_LowerLimitMaskArray[i] = lowerLimitMask;
                    }
                }
            }
            else
            {
                // Without the Auto mask type there is no neighbour, validity or noise-floor logic.
                // Every slot with a burst gets reference power plus relative limit, and the region
                // always comes from the default table.
                for (int i = 0; i < m_AcqPoints.Value; i++)
                {
                    int slotIndex = m_GsmSlotIndexOfEachPointArray[i];
                    int region = m_RegionOfEachPointArray[i];
                    if (region >= 0)
                    {
                        float upperLimitMaskInDbm = m_UpperAbsLimitMaskArrayInDbm[i];
                        float lowerLimitMaskInDbm = m_LowerAbsLimitMaskArrayInDbm[i];
                        float upperLimitMaskInDb = 200;
                        float lowerLimitMaskInDb = -200;
                        // The slot index is checked against the array length, because per-point
                        // slot indices can exceed the detected slots; those points keep the open
                        // ±200 relative limits.
                        if ((slotIndex < burstFoundArray.Length) && (burstFoundArray[slotIndex]))
                        {
                            double absRefPwrSlotBaseDbm = m_AbsRefPwrSlotBaseArray[slotIndex];
                            upperLimitMaskInDb = (float)absRefPwrSlotBaseDbm + m_UpperRelLimitMaskArrayInDb[i];
                            lowerLimitMaskInDb = (float)absRefPwrSlotBaseDbm + m_LowerRelLimitMaskArrayInDb[i];
                        }
                        RegionParameters selectedRegion = (RegionParameters)m_RegionParameterList[region];
                        switch (selectedRegion.UpperLimitFailCondition)
                        {
                            case AbsRelAndOrType.Abs:
                                upperLimitMask = upperLimitMaskInDbm;
                                break;
                            case AbsRelAndOrType.Rel:
                                upperLimitMask = upperLimitMaskInDb;
                                break;
                            case AbsRelAndOrType.And:
                                upperLimitMask = Math.Max(upperLimitMaskInDbm, upperLimitMaskInDb);
                                break;
                            case AbsRelAndOrType.Or:
                                upperLimitMask = Math.Min(upperLimitMaskInDbm, upperLimitMaskInDb);
                                break;
                        }
                        switch (selectedRegion.LowerLimitFailCondition)
                        {
                            case AbsRelAndOrType.Abs:
                                lowerLimitMask = lowerLimitMaskInDbm;
                                break;
                            case AbsRelAndOrType.Rel:
                                lowerLimitMask = lowerLimitMaskInDb;
                                break;
                            case AbsRelAndOrType.And:
                                lowerLimitMask = Math.Max(lowerLimitMaskInDbm, lowerLimitMaskInDb);
                                break;
                            case AbsRelAndOrType.Or:
                                lowerLimitMask = Math.Min(lowerLimitMaskInDbm, lowerLimitMaskInDb);
                                break;
                        }
                        m_UpperLimitMaskArray[i] = upperLimitMask;
                        m_LowerLimitMaskArray[i] = lowerLimitMask;
                    }
                }
            }
        }


        /// <summary>
        /// Returns the region table for one slot. Per-mode tables apply only when both the mask
        /// type and the sync type are Auto; otherwise the default table is returned for every slot.
        /// </summary>
        private ArrayList GetRegionParameterList(int slotIndex, int[] burstModeArray)
        {
            ArrayList regionParameterList;
            if ((LimitMaskType)m_LimitMaskType.Value == LimitMaskType.Auto
                && (GsmBurstSyncType)m_BurstSyncType.Value == GsmBurstSyncType.Auto)
            {
                if (burstModeArray != null && burstModeArray[slotIndex] == (int)GsmBurstMode.Gmsk)
                {
                    regionParameterList = m_RegionParameterListForGmsk;
                }
                else if (burstModeArray != null && burstModeArray[slotIndex] == (int)GsmBurstMode.EdgeNormal)
                {
                    regionParameterList = m_RegionParameterListForEdge;
                }
                else if (burstModeArray != null && burstModeArray[slotIndex] == (int)GsmBurstMode.Qam16)
                {
                    regionParameterList = m_RegionParameterListForQam16Normal;
                }
                else if (burstModeArray != null && burstModeArray[slotIndex] == (int)GsmBurstMode.Qam32)
                {
                    regionParameterList = m_RegionParameterListForQam32Normal;
                }
                else if (burstModeArray != null && burstModeArray[slotIndex] == (int)GsmBurstMode.AQpsk)
                {
                    regionParameterList = m_RegionParameterListForAQpskNormal;
                }
                else if (burstModeArray != null && burstModeArray[slotIndex] == (int)GsmBurstMode.Qpsk)
                {
                    regionParameterList = m_RegionParameterListForQpsk;
                }
                else if (burstModeArray != null 
                    && (burstModeArray[slotIndex] == (int)GsmBurstMode.Dpch
                    || burstModeArray[slotIndex] == (int)GsmBurstMode.SeventeenSpare))
                {
                    // Dpch and SeventeenSpare bursts share the default region table.
                    regionParameterList = m_RegionParameterList;
                }
                else if (burstModeArray != null && burstModeArray[slotIndex] == (int)GsmBurstMode.Qam16Hsr)
                {
                    regionParameterList = m_RegionParameterListForQam16Hsr;
                }
                else if (burstModeArray != null && burstModeArray[slotIndex] == (int)GsmBurstMode.Qam32Hsr)
                {
                    regionParameterList = m_RegionParameterListForQam32Hsr;
                }
                else
                {
                    // A null mode array or any unlisted mode value selects the unknown-mode table.
                    regionParameterList = m_RegionParameterListForUnknown;
                }
            }
            else
            {
                regionParameterList = m_RegionParameterList;
            }
            return regionParameterList;
        }

        /// <summary>
        /// Returns the change in mask value per sample point between two points. Example: from
        /// point 0 at -30 to point 10 at -10 the slope is 2 per point.
        /// </summary>
        private double CalcLimitMaskSlope(int startPoint, int stopPoint, double startValue, bool isStopValueSame,
                                          double stopValue)
        {
            double slope;
            // When the flag is set the segment is flat, and the points are not divided, so equal
            // start and stop points are allowed in that case.
            if (isStopValueSame)
            {
                slope = 0;
            }
            else
            {
                slope = (stopValue - startValue)/(stopPoint - startPoint);
            }
            return slope;
        }
    }
}
