/*
 * Computes per-region power statistics and limit-test outcomes from the averaged and current IQ
 * power traces, and packs the measured values into fixed-layout double arrays for result queries.
 * CalcRegionPower walks every acquisition point once and maps each point to a flat burst/region
 * slot. For each slot it tracks the worst excursion against the upper and lower limit masks and,
 * in WiMAX OFDMA mode, the power sum and extremes; it also latches where the limit test first
 * failed. It then turns the per-slot sums into averages and relative powers. Fields it writes,
 * such as m_1stErrorTime, m_MaxPwrInLastAcq and m_MinPwrInLastAcq, are read by the result-array
 * getters, so it has to run first for those arrays to reflect the current acquisition. The
 * remaining helpers convert traces between watt, volt and dBm using one input-dependent offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Measurements.PvT;
using BriroDor.InstInterfaces;
using static BriroDor.MAC.PvT;
using Agilent.Common.MemoryManager;
using static BriroDor.MAC.Utilities;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;

namespace BriroDor.Measurements.PvT
{
    public partial class ResultsGenerator
    {
        /// <summary>
        /// Each region slot is addressed by the flat index burst * m_NumOfRegionsInBurst + region,
        /// and every per-region buffer is sized to m_NumOfRegionsInTrace. A point whose region
        /// index is negative only feeds the trace-wide maximum and minimum. The method runs the
        /// points loop first, then a finalize loop over slots, then the RF burst relative trigger
        /// adjustment.
        /// </summary>
        private void CalcRegionPower()
        {
            Utilities.AllocateArray(ref m_BurstIndexArray, m_NumOfRegionsInTrace.Value);
            Utilities.AllocateArray(ref m_RegionIndexArray, m_NumOfRegionsInTrace.Value);
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                Utilities.AllocateArray(ref m_EnableStateArray, m_NumOfRegionsInTrace.Value);
            }

            // allocate memory space and initialization for averaging
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                Utilities.AllocateArray(ref m_AvgPwrAbsArray, m_NumOfRegionsInTrace.Value);
                Utilities.AllocateArray(ref m_AvgPwrRelArray, m_NumOfRegionsInTrace.Value);
                Utilities.AllocateArray(ref m_MaxPkPwrAbsArray, m_NumOfRegionsInTrace.Value);
                Utilities.AllocateArray(ref m_MaxPkPwrRelArray, m_NumOfRegionsInTrace.Value);
                Utilities.AllocateArray(ref m_MinPkPwrAbsArray, m_NumOfRegionsInTrace.Value);
                Utilities.AllocateArray(ref m_MinPkPwrRelArray, m_NumOfRegionsInTrace.Value);
                Utilities.AllocateArray(ref m_RelToUpperLimitArray, m_NumOfRegionsInTrace.Value);
                Utilities.AllocateArray(ref m_RelToLowerLimitArray, m_NumOfRegionsInTrace.Value);

                // Accumulators used only in OFDMA mode: a running sum of linear magnitude-squared
                // for the average, and the largest and smallest averaged dBm value seen in each
                // slot.
                Utilities.AllocateArray(ref m_calc_sumMagSqr, m_NumOfRegionsInTrace.Value);
                Utilities.AllocateArray(ref m_calc_maxMagSqrLog, m_NumOfRegionsInTrace.Value);
                Utilities.AllocateArray(ref m_calc_minMagSqrLog, m_NumOfRegionsInTrace.Value);
            }
            // These three buffers are used in every mode. A count of zero also tells the points
            // loop that a slot has not been seeded yet.
            Utilities.AllocateArray(ref m_calc_numOfPointsInRegions, m_NumOfRegionsInTrace.Value);
            Utilities.AllocateArray(ref m_calc_relToUpperLimit, m_NumOfRegionsInTrace.Value);
            Utilities.AllocateArray(ref m_calc_relToLowerLimit, m_NumOfRegionsInTrace.Value);

            // The counts are reset on every call because the seeding test below relies on them
            // starting at zero for each acquisition.
            for (int i = 0; i < m_NumOfRegionsInTrace.Value; i++)
            {
                m_calc_numOfPointsInRegions[i] = 0;
            }

            // Latch for the first error. Once it is true, no later point can overwrite
            // m_1stErrorPoint or m_1stErrorTime. It is also set true in cases where the error
            // values are deliberately left at -999, which blocks any later recording.
            m_ClimitsFail = false;

            // initialize the 1st Error time and index
            m_1stErrorPoint.Value = -999;
            m_1stErrorTime.Value = -999.0;

            // These are seeded from point 0 inside the loop, so the 0.0 starting values survive
            // only when m_AcqPoints is zero.
            double maxIQdBmAvg = 0.0;
            double maxIQdBmAll = 0.0;
            double minIQdBmAll = 0.0;

            bool getMaxHold = false;
            bool getMinHold = false;

            // The hold states are read only in the GSM modes because only the GSM limit path
            // consults them. In other modes both stay false.
            if ((m_MeasMode == MeasMode.GsmSignal) || (m_MeasMode == MeasMode.GsmSpectrogram))
            {
                getMaxHold = (DicUtil.SafeBind((System.Collections.IDictionary)m_data, "PVT_MaxHoldState", typeof(IBooleanParameter)) as IBooleanParameter).Value;
                getMinHold = (DicUtil.SafeBind((System.Collections.IDictionary)m_data, "PVT_MinHoldState", typeof(IBooleanParameter)) as IBooleanParameter).Value;
            }

            for (int i = 0; i < m_AcqPoints.Value; i++)
            {
                // IQdBmCurr comes from the latest acquisition and feeds only the last-acquisition
                // extremes. The averaged values IQmagSqrCurr (linear) and IQdBmAvg (dB) drive the
                // region statistics and limit checks.
                float IQdBmCurr = m_IQ_dBm[i];
                float IQmagSqrCurr = m_IQ_MagSqr_Avg[i];
                float IQdBmAvg = m_IQ_dBm_Avg[i];
                float upperLimitCurr = m_UpperLimitMaskArray[i];
                float lowerLimitCurr = m_LowerLimitMaskArray[i];
                // Point 0 seeds all three extremes and later points only widen them, so the
                // results do not depend on the initial values above.
                if (i == 0)
                {
                    maxIQdBmAvg = IQdBmAvg;

                    maxIQdBmAll = IQdBmCurr;
                    minIQdBmAll = IQdBmCurr;
                }
                else
                {
                    if (maxIQdBmAvg < IQdBmAvg)
                    {
                        maxIQdBmAvg = IQdBmAvg;
                    }
                    if (maxIQdBmAll < IQdBmCurr)
                    {
                        maxIQdBmAll = IQdBmCurr;
                    }
                    if (minIQdBmAll > IQdBmCurr)
                    {
                        minIQdBmAll = IQdBmCurr;
                    }
                }

                int burstIndex = m_BurstIndexOfEachPointArray[i];
                int regionIndex = m_RegionOfEachPointArray[i];
                // A negative region index marks a point outside every region. It skips all
                // per-region work and every limit test.
                if (regionIndex >= 0)
                {
                    // Example: with 4 regions per burst, burst 2 region 1 lands in slot 2 * 4 + 1
                    // = 9.
                    int indexOfRegions = burstIndex * m_NumOfRegionsInBurst + regionIndex;
                    // On the first point of a slot the values are assigned rather than compared,
                    // because the buffers may still hold values from an earlier acquisition.
                    if (m_calc_numOfPointsInRegions[indexOfRegions] == 0)
                    {
                        if (m_MeasMode == MeasMode.WiMAXOFDMA)
                        {
                            m_calc_sumMagSqr[indexOfRegions] = IQmagSqrCurr;

                            m_calc_maxMagSqrLog[indexOfRegions] = IQdBmAvg;
                            m_calc_minMagSqrLog[indexOfRegions] = IQdBmAvg;
                        }

                        // A positive value relative to the upper mask means the point is above it,
                        // and a negative value relative to the lower mask means it is below.
                        // Example: an average of -10 dBm against an upper mask of -12 gives +2.
                        m_calc_relToUpperLimit[indexOfRegions] = IQdBmAvg - upperLimitCurr;
                        m_calc_relToLowerLimit[indexOfRegions] = IQdBmAvg - lowerLimitCurr;
                    }
                    else
                    {
                        if (m_MeasMode == MeasMode.WiMAXOFDMA)
                        {
                            m_calc_sumMagSqr[indexOfRegions] += IQmagSqrCurr;

                            if (m_calc_maxMagSqrLog[indexOfRegions] < IQdBmAvg)
                            {
                                m_calc_maxMagSqrLog[indexOfRegions] = IQdBmAvg;
                            }

                            if (m_calc_minMagSqrLog[indexOfRegions] > IQdBmAvg)
                            {
                                m_calc_minMagSqrLog[indexOfRegions] = IQdBmAvg;
                            }
                        }

                        // The slot keeps its largest excursion above the upper mask and its
                        // smallest margin over the lower mask, so each holds the worst case seen
                        // so far in the slot.
                        if (m_calc_relToUpperLimit[indexOfRegions] < (IQdBmAvg - upperLimitCurr))
                        {
                            m_calc_relToUpperLimit[indexOfRegions] = IQdBmAvg - upperLimitCurr;
                        }
                        if (m_calc_relToLowerLimit[indexOfRegions] > (IQdBmAvg - lowerLimitCurr))
                        {
                            m_calc_relToLowerLimit[indexOfRegions] = IQdBmAvg - lowerLimitCurr;
                        }
                    }

                    // Outside OFDMA mode the limit test runs only in the GSM modes with the limit
                    // test switched on; other modes reach the count increment with no test. OFDMA
                    // mode always tests.
                    if (m_MeasMode != MeasMode.WiMAXOFDMA)
                    {
                        if (((m_MeasMode == MeasMode.GsmSignal) || (m_MeasMode == MeasMode.GsmSpectrogram)) && m_LimitTestOnOff.Value)
                        {
                            // With time slots on and burst sync other than Trig, only the selected
                            // burst is tested, and some of its regions are excluded.
                            if ((m_TimeSlotStateOn.Value) && (m_MacMeas.BurstSync != BurstSyncType.Trig))
                            {
                                LimitMaskType maskType = (LimitMaskType)(DicUtil.SafeBind((System.Collections.IDictionary)m_data, "PvT_LimitMaskType", typeof(IEnumParameter)) as IEnumParameter).Value;
                                int preSelectedBurstIndex = m_SelectedBurstIndex.Value;

                                // Points of any other burst are counted but not tested. If
                                // m_SelectedBurstIndex is -1, the first such point latches
                                // m_ClimitsFail with the error values still at -999, which blocks
                                // error recording for the rest of the trace.
                                if (preSelectedBurstIndex != burstIndex)
                                {
                                    if ((preSelectedBurstIndex == -1) && (!m_ClimitsFail))
                                    {
                                        m_ClimitsFail = true;

                                        m_1stErrorPoint.Value = -999;
                                        m_1stErrorTime.Value = -999.0;
                                    }

                                    // The continue bypasses the shared increment at the end of the
                                    // loop body, so the count is bumped here to keep region point
                                    // counts complete.
                                    m_calc_numOfPointsInRegions[indexOfRegions]++;

                                    continue;
                                }
                                else if (((maskType == LimitMaskType.Origin) && (regionIndex == 0)) || (regionIndex == 1) || (regionIndex == (m_NumOfRegions[preSelectedBurstIndex] - 1)) || (regionIndex == (m_NumOfRegions[preSelectedBurstIndex] - 2)))
                                {
                                    // Within the selected burst, the test skips region 1, the last
                                    // two regions of that burst, and region 0 when the mask type
                                    // is Origin. Example: with 7 regions, regions 1, 5 and 6 are
                                    // skipped, plus region 0 for Origin.
                                    m_calc_numOfPointsInRegions[indexOfRegions]++;

                                    continue;
                                }
                            }

                            // The check depends on the hold states. With neither hold, the slot's
                            // running extremes are compared against 0. With max hold only, the
                            // max-hold trace at this point is compared against the upper mask.
                            // With min hold only, the min-hold trace is compared against the lower
                            // mask. With both holds, either comparison fails the point.
                            bool isLimitFail = false;

                            if ((!getMaxHold) && (!getMinHold))
                            {
                                if ((m_calc_relToUpperLimit[indexOfRegions] > 0.0) || (m_calc_relToLowerLimit[indexOfRegions] < 0.0))
                                {
                                    isLimitFail = true;
                                }
                            }
                            else if ((getMaxHold) && (!getMinHold))
                            {
                                if (m_MaxHold_IQ_dBm[i] > upperLimitCurr)
                                {
                                    isLimitFail = true;
                                }
                            }
                            else if ((!getMaxHold) && (getMinHold))
                            {
                                if (m_MinHold_IQ_dBm[i] < lowerLimitCurr)
                                {
                                    isLimitFail = true;
                                }
                            }
                            else if ((m_MaxHold_IQ_dBm[i] > upperLimitCurr) || (m_MinHold_IQ_dBm[i] < lowerLimitCurr))
                            {
                                isLimitFail = true;
                            }

                            // Only the first failure is kept. Its time is measured from the first
                            // burst start, so it is negative when the point precedes that start.
                            // Example: i = 150, start = 100 and an interval of 0.5 µs give 25 µs.
                            if ((isLimitFail) && (!m_ClimitsFail))
                            {
                                m_ClimitsFail = true;

                                m_1stErrorPoint.Value = i;
                                // 1st Error Relative Time
                                int controlIndex = i - m_1stBurstStartPoint.Value;
                                m_1stErrorTime.Value = controlIndex * m_SampleInterval.Value;

                                double modelRfSyncDelay = (DicUtil.SafeBind((System.Collections.IDictionary)m_data, "RFSyncDelay", typeof(ITimeParameter)) as ITimeParameter).Value;
                            }
                        }
                    }
                    else
                    {
                        // Here the slot's running extremes are tested on every point. Unlike the
                        // GSM path, the error time counts from the start of the trace (i *
                        // interval).
                        if ((m_calc_relToUpperLimit[indexOfRegions] > 0.0) || (m_calc_relToLowerLimit[indexOfRegions] < 0.0))
                        {
                            if (!m_ClimitsFail)
                            {
                                m_ClimitsFail = true;

                                // 1st Error Point
                                m_1stErrorPoint.Value = i;
                                // 1st Error Relative Time
                                m_1stErrorTime.Value = i * m_SampleInterval.Value;
                            }
                        }
                    }

                    // The count is incremented after the seeding check, so the next point of this
                    // slot takes the compare branch.
                    m_calc_numOfPointsInRegions[indexOfRegions]++;
                }
            }

            // When the GSM limit test is off, the error values are cleared and the latch is set
            // after the loop, which overrides anything recorded above.
            if (((m_MeasMode == MeasMode.GsmSignal) || (m_MeasMode == MeasMode.GsmSpectrogram)) && (!m_LimitTestOnOff.Value))
            {
                m_1stErrorPoint.Value = -999;
                m_1stErrorTime.Value = -999.0;
                m_ClimitsFail = true;
            }

            m_MaxPwrInAvgTrace.Value = maxIQdBmAvg;

            // The maximum of the latest acquisition is also written to the
            // DetectedPeakPowerLevelRFBurstRel parameter below.
            m_MaxPwrInLastAcq.Value = maxIQdBmAll;
            m_MinPwrInLastAcq.Value = minIQdBmAll;

            (m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel")).Value = m_MaxPwrInLastAcq.Value;

            // One offset turns linear magnitude-squared into dBm: dBm = 10 * log10(magSq) +
            // offset.
            double offset = IoUtils.GetVoltsSqToDbmForInput();
            // Each slot is mapped back to its burst and region. Example: slot 9 with 4 regions per
            // burst gives burst 9 / 4 = 2 and region 9 % 4 = 1.
            for (int i = 0; i < m_NumOfRegionsInTrace.Value; i++)
            {
                int burstIndexCurr = (int)Math.Floor((double)(i / m_NumOfRegionsInBurst));
                int regionIndexCurr = i % m_NumOfRegionsInBurst;
                m_BurstIndexArray[i] = burstIndexCurr;
                m_RegionIndexArray[i] = regionIndexCurr;
                if (m_MeasMode == MeasMode.WiMAXOFDMA)
                {
                    // The average is taken in the linear domain before converting to dB. Example:
                    // two points of 1e-3 and 3e-3 give a mean of 2e-3, which is about -26.99 dB
                    // plus the offset. Relative values subtract the absolute power of the burst's
                    // reference region.
                    if (m_calc_numOfPointsInRegions[i] > 0)
                    {
                        m_EnableStateArray[i] = true;

                        m_calc_sumMagSqr[i] = m_calc_sumMagSqr[i] / m_calc_numOfPointsInRegions[i];
                        m_AvgPwrAbsArray[i] = 10 * Math.Log10(m_calc_sumMagSqr[i]) + offset;

                        m_AvgPwrRelArray[i] = m_AvgPwrAbsArray[i] - m_AbsPwrInReferenceRegionArray[burstIndexCurr];

                        // Peak values come straight from the averaged dBm trace, which is already
                        // in dB, so no offset is added.
                        m_MaxPkPwrAbsArray[i] = m_calc_maxMagSqrLog[i];

                        m_MaxPkPwrRelArray[i] = m_MaxPkPwrAbsArray[i] - m_AbsPwrInReferenceRegionArray[burstIndexCurr];

                        m_MinPkPwrAbsArray[i] = m_calc_minMagSqrLog[i];

                        m_MinPkPwrRelArray[i] = m_MinPkPwrAbsArray[i] - m_AbsPwrInReferenceRegionArray[burstIndexCurr];

                        m_RelToUpperLimitArray[i] = m_calc_relToUpperLimit[i];
                        m_RelToLowerLimitArray[i] = m_calc_relToLowerLimit[i];
                    }
                    else
                    {
                        // Slots that received no points are disabled and filled with -999, which
                        // also avoids dividing by a zero count.
                        m_EnableStateArray[i] = false;

                        m_AvgPwrAbsArray[i] = -999.0;
                        m_AvgPwrRelArray[i] = -999.0;
                        m_MaxPkPwrAbsArray[i] = -999.0;
                        m_MaxPkPwrRelArray[i] = -999.0;
                        m_MinPkPwrAbsArray[i] = -999.0;
                        m_MinPkPwrRelArray[i] = -999.0;

                        m_RelToUpperLimitArray[i] = -999.0;
                        m_RelToLowerLimitArray[i] = -999.0;
                    }
                }
            }

            // For an RF burst relative trigger, the trigger is adjusted to the last acquisition's
            // peak and the detected peak parameter is rewritten. If the entry is not a double
            // parameter, the as cast yields null and the write is skipped.
            if (TriggerUtils.IsRfBurstRel(m_data))
            {
                TriggerUtils.AdjustRfBurstRel(m_MacMeas, m_data,
                    m_MaxPwrInLastAcq.Value);

                IDoubleParameter parmDetectedPk =
                    m_data["DetectedPeakPowerLevelRFBurstRel"]
                        as IDoubleParameter;
                if (parmDetectedPk != null)
                    parmDetectedPk.Value = m_MaxPwrInLastAcq.Value;
            }
        }

        /// <summary>
        /// Publishes both full limit masks as trace values through their copy buffers. In GSM modes
        /// it also cuts out the selected slot window, whose start and stop points are both
        /// inclusive. Example: a start of 100 and a stop of 199 give 100 points. An empty window, a
        /// start below 0, a stop past the mask, or masks of different lengths invalidate the
        /// selected-mask traces instead.
        /// </summary>
        private void UpdateLimitMaskTraces()
        {
            m_UpperLimitMaskTrace.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue<float, float>(m_UpperLimitMaskArray, m_UpperLimitMaskArray_Copy);
            m_LowerLimitMaskTrace.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue<float, float>(m_LowerLimitMaskArray, m_LowerLimitMaskArray_Copy);

            if ((m_MeasMode == MeasMode.GsmSignal) || (m_MeasMode == MeasMode.GsmSpectrogram))
            {
                int numPnts = (m_GsmSelectedSlotStopPoint - m_GsmSelectedSlotStartPoint) + 1;
                if ((numPnts > 0) && (m_GsmSelectedSlotStartPoint >= 0) && (m_GsmSelectedSlotStopPoint < m_UpperLimitMaskArray.Count) && (m_LowerLimitMaskArray.Count == m_UpperLimitMaskArray.Count))
                {
                    m_SelectedUpperLimitMaskArray.Resize(numPnts);
                    m_SelectedLowerLimitMaskArray.Resize(numPnts);

                    for (int i = 0; i < numPnts; i++)
                    {
                        m_SelectedUpperLimitMaskArray[i] = m_UpperLimitMaskArray[m_GsmSelectedSlotStartPoint + i];
                        m_SelectedLowerLimitMaskArray[i] = m_LowerLimitMaskArray[m_GsmSelectedSlotStartPoint + i];
                    }

                    m_SelectedUpperLimitMaskTrace.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue<float, float>(m_SelectedUpperLimitMaskArray, m_SelectedUpperLimitMaskArray_Copy);
                    m_SelectedLowerLimitMaskTrace.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue<float, float>(m_SelectedLowerLimitMaskArray, m_SelectedLowerLimitMaskArray_Copy);
                }
                else
                {
                    SetInvalidSelectedLimitMaskTrace();
                }
            }
        }

        /// <summary>
        /// Builds 12 values in a fixed order: sample interval, reference power, average burst
        /// power, point count, first burst start, stop, time reference and width, last-acquisition
        /// max and min, threshold, and display start. Outside the GSM modes, two more values are
        /// appended: the first error time and the trigger-to-T0 time, giving 14 values.
        /// </summary>
        private double[] GetScpiIndex1Result()
        {
            // The average burst power stays -999 when no burst was found. Otherwise GSM modes use
            // the averaged power, and other modes use the region slot chosen by m_PowerRef.
            double averageBurstPwr = -999.0;

            if ((m_MeasMode == MeasMode.GsmSignal) || (m_MeasMode == MeasMode.GsmSpectrogram))
            {
                if (m_NumOfBurstsFound > 0)
                {
                    averageBurstPwr = m_AveragedPwr.Value;
                }
            }
            else
            {
                if (m_NumOfBurstsFound > 0)
                {
                    averageBurstPwr = m_AvgPwrAbsArray[m_PowerRef.Value];
                }
            }

            double[] result = new double[12];
            result[0] = m_SampleInterval.Value;
            result[1] = m_CurrentRefPwr.Value;
            result[2] = averageBurstPwr;
            result[3] = m_AcqPoints.Value;
            result[4] = m_1stBurstStartPoint.Value;
            result[5] = m_1stBurstStopPoint.Value;
            result[6] = m_1stBurstTimeRefPoint;
            result[7] = m_1stBurstWidthTime.Value;
            result[8] = m_MaxPwrInLastAcq.Value;
            result[9] = m_MinPwrInLastAcq.Value;
            result[10] = m_1stBurstThresholdLvl.Value;
            result[11] = m_DisplayStartPoint.Value;

            if ((m_MeasMode != MeasMode.GsmSignal) && (m_MeasMode != MeasMode.GsmSpectrogram))
            {
                // The base array is copied into a longer one so the first 12 positions keep the
                // same meaning in every mode.
                double[] resultExt = new double[result.Length + 2];
                Array.Copy(result, resultExt, result.Length);
                resultExt[result.Length] = m_1stErrorTime.Value;
                resultExt[result.Length + 1] = m_TriggerToT0Time;
                result = resultExt;
            }

            return result;
        }

        /// <summary>
        /// Returns one value per possible capture frame, with -999 meaning no value. Non-zero
        /// useful magnitude-squared entries are converted to dBm, and the zero check avoids
        /// log10(0), which is negative infinity. m_BurstUsefulMagSqArray must be no longer than
        /// m_CaptureNumFrames.MaxValue for the writes to stay in range.
        /// </summary>
        private double[] GetGsmScpiIndex7Result()
        {
            double[] retArray = new double[m_CaptureNumFrames.MaxValue];
            for (int i = 0; i < m_CaptureNumFrames.MaxValue; i++)
            {
                retArray[i] = -999.0;
            }

            if (m_LastValidBurstFound)
            {
                double offset = IoUtils.GetVoltsSqToDbmForInput();
                for (int i = 0; i < m_BurstUsefulMagSqArray.Length; i++)
                {
                    if (m_BurstUsefulMagSqArray[i] != 0.0)
                    {
                        retArray[i] = 10 * Math.Log10(m_BurstUsefulMagSqArray[i]) + offset;
                    }
                }
            }

            return retArray;
        }

        /// <summary>
        /// Builds 19 values. The first 12 follow the layout of the first result array, followed by
        /// the error time, detected TSC and GSM power items. When no burst was found, every
        /// GSM-specific item and the average power stay -999. The estimated carrier power is filled
        /// only when the mask reference power type is MaskRefModPower.
        /// </summary>
        private double[] GetGsmScpiIndex10Result()
        {
            double averageBurstPwr = -999.0;
            double gsmAbsRefPwr = -999.0;
            double gsmDetectedModScheme = -999.0;
            double gsmEstCarrierPwr = -999.0;
            double gsmMaskRefBurstPwr = -999.0;
            double gsmMaskRefModPwr = -999.0;
            if (m_NumOfBurstsFound > 0)
            {
                averageBurstPwr = m_AveragedPwr.Value;
                gsmAbsRefPwr = m_GsmAbsRefPwr.Value;
                gsmDetectedModScheme = GsmDefs.TranslateToModScheme((GsmBurstMode)m_GsmBurstMode.Value);
                gsmMaskRefModPwr = m_MaskRefPwrMidamble.Value;

                GsmMaskRefPowerType gsmMaskRefPowerType = (GsmMaskRefPowerType)(DicUtil.SafeBind((System.Collections.IDictionary)m_data, "PvT_MaskRefPowerType", typeof(IEnumParameter)) as IEnumParameter).Value;
                if (gsmMaskRefPowerType == GsmMaskRefPowerType.MaskRefModPower)
                {
                    gsmEstCarrierPwr = m_EstimatedCarrierPwr.Value;
                }
            }

            double[] result = new double[19];
            result[0] = m_SampleInterval.Value;
            result[1] = m_CurrentRefPwr.Value;
            result[2] = averageBurstPwr;
            result[3] = m_AcqPoints.Value;
            result[4] = m_1stBurstStartPoint.Value;
            result[5] = m_1stBurstStopPoint.Value;
            result[6] = m_1stBurstTimeRefPoint;
            result[7] = m_1stBurstWidthTime.Value;
            result[8] = m_MaxPwrInLastAcq.Value;
            result[9] = m_MinPwrInLastAcq.Value;
            result[10] = m_1stBurstThresholdLvl.Value;
            result[11] = m_DisplayStartPoint.Value;
            result[12] = m_1stErrorTime.Value;
            result[13] = m_DetectedTsc.Value;
            result[14] = gsmDetectedModScheme;
            result[15] = gsmEstCarrierPwr;
            result[16] = gsmMaskRefModPwr;
            result[17] = gsmAbsRefPwr;
            result[18] = gsmMaskRefBurstPwr;

            return result;
        }

        /// <summary>
        /// Per-frame estimated power in dBm, with NaN rather than -999 marking frames without a
        /// value. The &gt; 0 test rejects zero and negative entries, either of which would make
        /// log10 non-finite.
        /// </summary>
        private double[] GetGsmScpiIndex17Result()
        {
            double[] retArray = new double[m_CaptureNumFrames.MaxValue];
            for (int i = 0; i < m_CaptureNumFrames.MaxValue; i++)
            {
                retArray[i] = double.NaN;
            }

            if (m_LastValidBurstFound)
            {
                double offset = IoUtils.GetVoltsSqToDbmForInput();
                for (int i = 0; i < m_EstimatedMagSqArray.Length; i++)
                {
                    if (m_EstimatedMagSqArray[i] > 0.0)
                    {
                        retArray[i] = 10 * Math.Log10(m_EstimatedMagSqArray[i]) + offset;
                    }
                }
            }

            return retArray;
        }

        /// <summary>
        /// Found burst i is placed at frame slot m_BurstFoundIndexMap[i]. Example: bursts in frames
        /// 0, 2 and 5 fill slots 0, 2 and 5, and slots 1, 3 and 4 stay NaN. Negative modulation
        /// scheme entries are left as NaN.
        /// </summary>
        private double[] GetGsmScpiIndex20Result()
        {
            double[] retArray = new double[m_CaptureNumFrames.MaxValue];
            for (int i = 0; i < m_CaptureNumFrames.MaxValue; i++)
            {
                retArray[i] = double.NaN;
            }

            if (m_LastValidBurstFound)
            {
                for (int i = 0; i < m_NumOfBurstsFound; i++)
                {
                    int indx = (int)m_BurstFoundIndexMap[i];
                    if (m_GsmDetectedModSchemeArray[i] >= 0)
                    {
                        retArray[indx] = m_GsmDetectedModSchemeArray[i];
                    }
                }
            }

            return retArray;
        }

        /// <summary>
        /// Uses the same burst-to-frame mapping as the modulation scheme array, with negative TSC
        /// entries left as NaN.
        /// </summary>
        private double[] GetGsmScpiIndex21Result()
        {
            double[] retArray = new double[m_CaptureNumFrames.MaxValue];
            for (int i = 0; i < m_CaptureNumFrames.MaxValue; i++)
            {
                retArray[i] = double.NaN;
            }

            if (m_LastValidBurstFound)
            {
                for (int i = 0; i < m_NumOfBurstsFound; i++)
                {
                    int indx = (int)m_BurstFoundIndexMap[i];
                    if (m_GsmDetectedTscArray[i] >= 0)
                    {
                        retArray[indx] = m_GsmDetectedTscArray[i];
                    }
                }
            }

            return retArray;
        }

        /// <summary>
        /// Per-frame midamble power in dBm. Zero entries are skipped to avoid log10(0) and stay
        /// NaN.
        /// </summary>
        private double[] GetGsmScpiIndex22Result()
        {
            double[] retArray = new double[m_CaptureNumFrames.MaxValue];
            for (int i = 0; i < m_CaptureNumFrames.MaxValue; i++)
            {
                retArray[i] = double.NaN;
            }

            if (m_LastValidBurstFound)
            {
                double offset = IoUtils.GetVoltsSqToDbmForInput();
                for (int i = 0; i < m_BurstMidambleMagSqArray.Length; i++)
                {
                    if (m_BurstMidambleMagSqArray[i] != 0.0)
                    {
                        retArray[i] = 10 * Math.Log10(m_BurstMidambleMagSqArray[i]) + offset;
                    }
                }
            }

            return retArray;
        }

        /// <summary>
        /// Every found burst writes its absolute reference power to its mapped frame slot, and no
        /// value is filtered out.
        /// </summary>
        private double[] GetGsmScpiIndex23Result()
        {
            double[] retArray = new double[m_CaptureNumFrames.MaxValue];
            for (int i = 0; i < m_CaptureNumFrames.MaxValue; i++)
            {
                retArray[i] = double.NaN;
            }

            if (m_LastValidBurstFound)
            {
                for (int i = 0; i < m_NumOfBurstsFound; i++)
                {
                    int indx = (int)m_BurstFoundIndexMap[i];
                    retArray[indx] = m_AbsRefPwrArray[i];
                }
            }

            return retArray;
        }

        private double[] GetGsmScpiIndex24Result()
        {
            double[] retArray = new double[2];

            retArray[0] = 0;
            retArray[1] = 0;

            return retArray;
        }

        /// <summary>
        /// Copies a result array into a local buffer. The buffer is reused when its length matches
        /// and replaced by a clone otherwise; the ref parameter lets the caller's field receive the
        /// new array. A null source throws when its Length is read.
        /// </summary>
        private void GetMacResultArray(double[] arrayFromMac, ref double[] arrayLocal)
        {
            if ((arrayLocal == null) || (arrayLocal.Length != arrayFromMac.Length))
            {
                arrayLocal = (double[])arrayFromMac.Clone();
            }
            else
            {
                Array.Copy(arrayFromMac, arrayLocal, arrayFromMac.Length);
            }
        }

        /// <summary>
        /// Integer variant with the same reuse-or-clone rule.
        /// </summary>
        private void GetMacResultArray(int[] arrayFromMac, ref int[] arrayLocal)
        {
            if ((arrayLocal == null) || (arrayLocal.Length != arrayFromMac.Length))
            {
                arrayLocal = (int[])arrayFromMac.Clone();
            }
            else
            {
                Array.Copy(arrayFromMac, arrayLocal, arrayFromMac.Length);
            }
        }

        /// <summary>
        /// Boolean variant with the same reuse-or-clone rule.
        /// </summary>
        private void GetMacResultArray(bool[] arrayFromMac, ref bool[] arrayLocal)
        {
            if ((arrayLocal == null) || (arrayLocal.Length != arrayFromMac.Length))
            {
                arrayLocal = (bool[])arrayFromMac.Clone();
            }
            else
            {
                Array.Copy(arrayFromMac, arrayLocal, arrayFromMac.Length);
            }
        }

        /// <summary>
        /// Returns the first index of the largest value, because the strict &gt; comparison keeps
        /// the earliest index on ties. An empty array returns 0. NaN entries never compare greater,
        /// so an array holding only NaN or negative infinity also returns 0.
        /// </summary>
        private int FindPeakIndex(double[] input)
        {
            int pointNum = input.Length;

            double maximum = double.MinValue;
            int maxIndex = 0;

            for (int i = 0; i < pointNum; i++)
            {
                if (input[i] > maximum)
                {
                    maximum = input[i];
                    maxIndex = i;
                }
            }
            return maxIndex;
        }

        /// <summary>
        /// Enables Y auto-scale for the RF envelope when averaging is off, or while the average
        /// counter is below 2. Once averaging has accumulated past that, auto-scale is turned off
        /// so the scale holds steady.
        /// </summary>
        private void DoYAutoScale()
        {
            if (m_averageState.Value)
            {
                if (m_averageCounter.Value < 2)
                {
                    m_DoYAutoScale_RfEnv.Value = true;
                }
                else
                {
                    m_DoYAutoScale_RfEnv.Value = false;
                }
            }
            else
            {
                m_DoYAutoScale_RfEnv.Value = true;
            }
        }

        // Converts output Watt trace values to dBm trace values
        private void ConvertWattToDBm(ArraySegmentEx<float> input, ArraySegmentEx<float> output, bool checkZeroMag)
        {
            // With the zero check, zero points are filled from their neighbours. Without it, a
            // zero point converts to negative infinity.
            if (checkZeroMag)
            {
                // Perform the conversion.
                ConvertWattToDBmWithZeroCheck(input, output);
            }
            else
            {
                ConvertWattToDBm(input, output);
            }
        }

        /// <summary>
        /// The output is resized to the input length, and each point becomes 10 * log10(x) +
        /// offset. Example: 0.01 gives -20 plus the offset.
        /// </summary>
        private void ConvertWattToDBm(ArraySegmentEx<float> input, ArraySegmentEx<float> output)
        {
            int sweepPoints = input.Length;
            output.Resize(sweepPoints);
            double base2Offset = IoUtils.GetVoltsSqToDbmForInput();
            for (int i = 0; i < sweepPoints; ++i)
            {
                output[i] = (float)(10.0 * Math.Log10(input[i]) + base2Offset);
            }
        }

        /// <summary>
        /// Only exactly-zero points are filled. A zero run takes the mean of the nearest non-zero
        /// points on both sides, or the single side that exists. Example: [2, 0, 0, 4] converts
        /// both zeros from (2 + 4) / 2 = 3. Negative inputs are not handled and give NaN.
        /// </summary>
        private void ConvertWattToDBmWithZeroCheck(ArraySegmentEx<float> input, ArraySegmentEx<float> output)
        {
            int sweepPoints = input.Length;
            output.Resize(sweepPoints);
            double base2Offset = IoUtils.GetVoltsSqToDbmForInput();
            for (int i = 0; i < sweepPoints; ++i)
            {
                // Ignore zero-mag points
                if (input[i] == 0.0)
                {
                    // Find neighboring non-zero points
                    int left = i - 1;
                    int right = i + 1;

                    while (left >= 0 && input[left] == 0.0)
                    { --left; }

                    while (right < input.Length && input[right] == 0.0)
                    { ++right; }

                    // Average non-zero points
                    double mag = 0.0;
                    // An all-zero input leaves mag at 0, so every point converts to negative
                    // infinity.
                    if (left < 0 && right >= sweepPoints)
                    { mag = 0.0; }
                    else if (left < 0 && right < sweepPoints)
                    { mag = input[right]; }
                    else if (right >= sweepPoints && left >= 0)
                    { mag = input[left]; }
                    else
                    { mag = (input[left] + input[right]) * 0.5; }
                    output[i] = (float)(10.0 * Math.Log10(mag) + base2Offset);
                }
                else
                {
                    output[i] = (float)(10.0 * Math.Log10(input[i]) + base2Offset);
                }
            }
        }

        // Converts input volt trace values to dBm trace values
        private void ConvertVoltToDBm(ArraySegmentEx<float> input, ArraySegmentEx<float> output)
        {
            // Squares each amplitude before the log so the same offset applies as for
            // magnitude-squared input. Example: 0.1 becomes 0.01, which gives -20 plus the offset.
            int sweepPoints = input.Length;
            output.Resize(sweepPoints);

            // Below math is dB equivalent of W = mag * mag / R / 1000.0
            double base2Offset = IoUtils.GetVoltsSqToDbmForInput();
            for (int i = 0; i < sweepPoints; ++i)
            {
                double mag = input[i] * input[i];
                output[i] = (float)(10.0 * Math.Log10(mag) + base2Offset);
            }
        }

        // Converts input dBm trace values to output watt trace values
        private void ConvertDbmToWatt(ArraySegmentEx<float> input, ArraySegmentEx<float> output)
        {
            // Inverse of the watt-to-dBm conversion: the offset is subtracted, the result is
            // divided by 10, and 10 is raised to that power. A round trip returns the input within
            // float precision.
            int sweepPoints = input.Length;
            output.Resize(sweepPoints);

            double base2Offset = IoUtils.GetVoltsSqToDbmForInput();

            for (int i = 0; i < sweepPoints; ++i)
            {
                output[i] = (float)Math.Pow(10.0, (input[i] - base2Offset) / 10.0);
            }
        }
    }
}
