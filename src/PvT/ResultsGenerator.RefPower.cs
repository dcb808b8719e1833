/*
 * Turns burst-detection results into two timing figures and a set of power figures.
 * CalcTriggerToT0 picks a reference sample point on the first or selected burst and computes the
 * time from the trigger to T0. CalcRefPower averages the power over the samples that fall in the
 * chosen reference region, for each burst found, and converts the averages to dBm. Both methods
 * read per-point and per-burst arrays filled earlier, and both mark a missing result with -999.
 */
using System;
using BriroDor.MAC;
using BriroDor.Utils;
using BriroDor.Types;
using Keysight.SA.Data;

using Convert=System.Convert;

namespace BriroDor.Measurements.PvT
{
    public partial class ResultsGenerator
    {
        private void CalcTriggerToT0()
        {
            // Only WiMAX OFDMA and the two GSM modes set anything here; any other mode leaves both
            // results as they were.
            switch (m_MeasMode)
            {
                // Calc Trigger to T0 for WiMAX OFDMA
                case MeasMode.WiMAXOFDMA:
                    if (m_NumOfBurstsFound > 0)
                    {
                        // Converts the first burst's reference time into a sample index, rounded
                        // to the nearest sample.
                        m_1stBurstTimeRefPoint = Convert.ToInt32(m_BurstTimeRefTimeArray[0] / m_SampleInterval.Value);

                        double firstBurstStartTime = m_LatestDisplayStartTime + m_BurstTimeRefTimeArray[0];
                        double displayMarginTime = (DicUtil.SafeBind(m_data, "PvT_DisplayMarginTime", typeof(ITimeParameter)) as ITimeParameter).Value;
                        double extraHeadingCaptureTime = (DicUtil.SafeBind(m_data, "PvT_ExtraHeadingCaptureTime", typeof(ITimeParameter)) as ITimeParameter).Value;
                        double extraTime = displayMarginTime + extraHeadingCaptureTime;
                        double totalTriggerDelayTime = m_FinalTriggerDelayTime + extraTime;

                        // extraTime is part of totalTriggerDelayTime and is also subtracted on its
                        // own, so it comes off twice. Example: start 1.5 ms, final delay 0.2 ms,
                        // extra 0.1 ms gives 1.5 − 0.3 − 0.1 = 1.1 ms, plus the interpolation.
                        m_TriggerToT0Time = firstBurstStartTime - totalTriggerDelayTime - extraTime + m_TriggerInterpolation;
                    }
                    else
                    {
                        // -999 marks that no burst was found.
                        m_TriggerToT0Time = -999;
                        m_1stBurstTimeRefPoint = -999;
                    }
                    break;
                case MeasMode.GSM8:
                case MeasMode.GSM:
                    // The reference point is the middle of the burst's useful portion. Example:
                    // start 100 and stop 250 give 100 + 75 = 175.
                    if (m_LastValidBurstFound == true)
                    {
                        // for GSM, this is the average of the useful portion of the burst
                        // in points.  all bursts examined should have the same number of
                        // points.
                        if (m_TimeSlotStateOn != null)
                        {
                            // With time-slot selection off, the burst to sync on depends on the
                            // burst sync type and on the auto-detection flags.
                            if (!m_TimeSlotStateOn.Value)
                            {
                                // In 5632 Burst Sync,If Auto Mod and Auto TSC are ON, syncronised with the 1st detected burst
                                if ((GsmBurstSyncType)m_BurstSyncType.Value == GsmBurstSyncType.Standard)
                                {
                                    // All three auto flags must be on to use the first detected
                                    // burst. If any is off, the selected burst is used instead.
                                    if ((m_ModSchemeAuto.Value == true) && (m_ModSchemeHsrAuto.Value == true) && (m_TscStateAutoDet.Value == true))
                                    {
                                        // syncronised with the 1st detected burst
                                        m_1stBurstTimeRefPoint = m_GsmBurstUsefulStartPointArray[0] +
                                            ((m_GsmBurstUsefulStopPointArray[0] - m_GsmBurstUsefulStartPointArray[0]) / 2);
                                    }
                                    else
                                    {
                                        // syncronised with the selected burst
                                        if (m_SelectedBurstIndex.Value != -1)
                                        {
                                            // If no burst is selected (index -1), the reference
                                            // point keeps its earlier value.
                                            m_1stBurstTimeRefPoint = (m_GsmBurstUsefulStartPointArray[m_SelectedBurstIndex.Value] +
                                                ((m_GsmBurstUsefulStopPointArray[m_SelectedBurstIndex.Value] - m_GsmBurstUsefulStartPointArray[m_SelectedBurstIndex.Value]) / 2));
                                        }
                                    }
                                }
                                else
                                {
                                    // syncronised with the 1st detected burst
                                    m_1stBurstTimeRefPoint = m_GsmBurstUsefulStartPointArray[0] +
                                        ((m_GsmBurstUsefulStopPointArray[0] - m_GsmBurstUsefulStartPointArray[0]) / 2);
                                }
                            }
                            else
                            {
                                // With time-slot selection on, this finds the position of the
                                // chosen slot among the found bursts only, because the useful
                                // start/stop arrays hold found bursts in order.
                                int selectedBurstSlotSynclIndex = -1;
                                {
                                    int j = 0;
                                    for (int i = 0; i < m_BurstFoundArray.Length; i++)
                                    {
                                        if (m_BurstFoundArray[i])
                                        {
                                            // Example: found flags [false, true, false, true] and
                                            // slot 3 give index 1. If the slot has no burst, the
                                            // index stays -1.
                                            if (i == m_TimeSlot.Value) { selectedBurstSlotSynclIndex = j; break; }
                                            else { j += 1; }
                                        }
                                    }
                                }
                                // If the selected slot had no burst, the reference point is left
                                // unchanged.
                                if (selectedBurstSlotSynclIndex != -1) // Synclonize with The DPCH burst selected
                                {
                                    m_1stBurstTimeRefPoint = (m_GsmBurstUsefulStartPointArray[selectedBurstSlotSynclIndex + 0] +
                                     ((m_GsmBurstUsefulStopPointArray[selectedBurstSlotSynclIndex + 0] - m_GsmBurstUsefulStartPointArray[selectedBurstSlotSynclIndex + 0]) / 2));
                                }
                            }
                        }

                        // Uses the same timing formula as WiMAX, always based on the first entry
                        // of the burst reference times.
                        double firstBurstStartTime = m_LatestDisplayStartTime + m_BurstTimeRefTimeArray[0];
                        double displayMarginTime = (DicUtil.SafeBind(m_data, "PvT_DisplayMarginTime", typeof(ITimeParameter)) as ITimeParameter).Value;
                        double extraHeadingCaptureTime = (DicUtil.SafeBind(m_data, "PvT_ExtraHeadingCaptureTime", typeof(ITimeParameter)) as ITimeParameter).Value;
                        double extraTime = displayMarginTime + extraHeadingCaptureTime;
                        double totalTriggerDelayTime = m_FinalTriggerDelayTime + extraTime;

                        m_TriggerToT0Time = firstBurstStartTime - totalTriggerDelayTime - extraTime + m_TriggerInterpolation;
                    }
                    else
                    {
                        // -999 marks that no valid burst was found.
                        m_TriggerToT0Time = -999;
                        m_1stBurstTimeRefPoint = -999;
                    }
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Fills three per-burst arrays and the current reference power. The arrays are indexed by
        /// the burst index stored for each acquisition point.
        /// </summary>
        private void CalcRefPower()
        {
            // alocate arrays to legth of number of bursts found
            BriroDor.MAC.Utilities.AllocateArray(ref m_AbsPwrInReferenceRegionValidArray, m_NumOfBurstsFound);
            // All three arrays are sized to m_NumOfBurstsFound.
            BriroDor.MAC.Utilities.AllocateArray(ref m_AbsPwrInReferenceRegionArray, m_NumOfBurstsFound);
            BriroDor.MAC.Utilities.AllocateArray(ref m_NumOfPointsInReferenceRegionArray, m_NumOfBurstsFound);

            // get radio device (DUT or Cal)
            RadioDevice radioDevice = (DicUtil.SafeBind(m_data, "Radio Device", typeof(IEnumParameter<RadioDevice>)) as IEnumParameter<RadioDevice>).Value;

            // get the selected power reference based on radio device
            m_PowerRef.Value = (int)(PvTRegion)(DicUtil.SafeBind(m_data, "PvT_PowerRefArray", typeof(IEnumParameterArray)) as IEnumParameterArray)[(int)radioDevice].Value;

            // average the power samples in the reference region
            double pwrInRefTemp = 0.0;
            // Clears the per-burst sums, counts and validity flags before accumulating.
            for (int i = 0; i < m_NumOfBurstsFound; i++)
            {
                m_AbsPwrInReferenceRegionValidArray[i] = false;
                m_AbsPwrInReferenceRegionArray[i] = 0.0;
                m_NumOfPointsInReferenceRegionArray[i] = 0;
            }
            // A point counts only when its region equals the reference region chosen for the
            // current radio device.
            for (int i = 0; i < m_AcqPoints.Value; i++)
            {
                if (m_RegionOfEachPointArray[i] == m_PowerRef.Value)
                {
                    // The overall reference power sums IQ_Data_MagSqr for burst 0, while the
                    // per-burst sums below use m_IQ_MagSqr_Avg.
                    if (m_BurstIndexOfEachPointArray[i] == 0)
                        pwrInRefTemp = pwrInRefTemp + m_MacMeas.IQ_Data_MagSqr[i];
                }
                if (m_RegionOfEachPointArray[i] == m_PowerRef.Value)
                {
                    int burstIndex = m_BurstIndexOfEachPointArray[i];
                    // Points with a negative burst index are not counted toward any burst.
                    if (burstIndex >= 0)
                    {
                        m_AbsPwrInReferenceRegionArray[burstIndex] += m_IQ_MagSqr_Avg[i];
                        m_NumOfPointsInReferenceRegionArray[burstIndex]++;
                    }
                }
            }

            {
                // defining reference power
                if (m_NumOfPointsInReferenceRegionArray[0] > 0)
                    m_CurrentRefPwr.Value = (10.0 * Math.Log10(pwrInRefTemp / m_NumOfPointsInReferenceRegionArray[0])) + IoUtils.GetVoltsSqToDbmForInput();
                else
                    m_CurrentRefPwr.Value = -999.0;

                // Each burst's mean V² is converted to dBm. Example: a sum of 0.01 over 10 points
                // gives a mean of 0.001, which is −30 dB plus this conversion offset.
                double voltsSqToDb = IoUtils.GetVoltsSqToDbmForInput();
                for (int burstIndex = 0; burstIndex < m_NumOfBurstsFound; burstIndex++)
                {
                    if (m_NumOfPointsInReferenceRegionArray[burstIndex] > 0)
                    {
                        double volts2 = m_AbsPwrInReferenceRegionArray[burstIndex] / m_NumOfPointsInReferenceRegionArray[burstIndex];
                        m_AbsPwrInReferenceRegionArray[burstIndex] = (10.0 * Math.Log10(volts2)) + voltsSqToDb;
                        m_AbsPwrInReferenceRegionValidArray[burstIndex] = true;
                    }
                    else
                    {
                        // A burst with no points in the reference region gets -999 and is flagged
                        // as not valid.
                        m_AbsPwrInReferenceRegionArray[burstIndex] = -999.0;
                        m_AbsPwrInReferenceRegionValidArray[burstIndex] = false;
                    }
                }
            }
        }
    }
}
