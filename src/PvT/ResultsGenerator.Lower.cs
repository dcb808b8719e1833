/*
 * Builds per-burst time reference points and per-sample-point limit-mask tables for a
 * power-versus-time measurement, then fills the first-burst summary results. The time-reference
 * methods run first and fill m_BurstTimeRefTimeArray, plus slot-indexed reference arrays for GSM.
 * The limit-mask methods then read those arrays to place each enabled region on the sample grid.
 * The limit-mask methods give each burst one contiguous range of points, split at the midpoint
 * between neighbouring burst centres. For every point they record the burst and region index and
 * four limit values interpolated along a straight line. The GSM variants read either the
 * latest-active arrays or their Hold counterparts, chosen by m_gsmPvtLimitMaskMode, and the metric
 * methods write -999 when no burst is available.
 */
namespace BriroDor.Measurements.PvT
{
    using System;
    using System.Collections;
    using System.Linq;

    using BriroDor.MAC;
    using static BriroDor.MAC.PvT;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Keysight.SA.Data;

    public partial class ResultsGenerator
    {
        /// <summary>
        /// Calculate some time and time references
        /// </summary>
        private void CalcTimeRefPoint()
        {
           // One reference entry per found burst; the loop below writes every entry from 0 to
           // m_NumOfBurstsFound - 1.
           MAC.Utilities.AllocateArray(ref this.m_BurstTimeRefTimeArray, this.m_NumOfBurstsFound);
           // The bound objects must be ITimeParameter; otherwise the as cast yields null and
           // reading Value throws a NullReferenceException.
           double marginTime = (this.m_data.SafeBind("PvT_DisplayMarginTime", typeof(ITimeParameter)) as ITimeParameter).Value;
           double headingCaptureTime = (this.m_data.SafeBind("PvT_ExtraHeadingCaptureTime", typeof(ITimeParameter)) as ITimeParameter).Value;
           // Stays 0 for modes other than WiMAX OFDMA, GSM and EDGE. In those modes a Rising
           // reference works out to marginTime for every burst.
           double burstPeriodTime = 0.0;
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
                // The WiMAX OFDMA period comes from the application-level data set m_appData, not
                // from the measurement data m_data used for the other parameters.
                burstPeriodTime = (this.m_appData.SafeBind("WimaxOfdmaFrameDuration",
                                typeof(ITimeParameter)) as ITimeParameter).Value;
            }
            else if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
            {
                // GSM and EDGE use a fixed period constant instead of a bound parameter.
                burstPeriodTime = 0.000576923076923077;
            }

           // Convert.ToInt32(double) rounds to the nearest integer, with ties going to the even
           // one, so 2.5 gives 2 and 3.5 gives 4. It throws OverflowException when the quotient is
           // outside the Int32 range, for example with a zero or tiny sample interval.
           int marginPoints = Convert.ToInt32(marginTime / this.m_SampleInterval.Value);
           int headingCapturePoints = Convert.ToInt32(headingCaptureTime / this.m_SampleInterval.Value);
           int burstPeriodPoints = Convert.ToInt32(burstPeriodTime / this.m_SampleInterval.Value);

            // The reference type is chosen per radio device. The device enum value is used as an
            // index into the PvT_TimeRefArray parameter array, so that array needs an entry for
            // every device value.
            RadioDevice device = (this.m_data.SafeBind("Radio Device", typeof(IEnumParameter<RadioDevice>)) as IEnumParameter<RadioDevice>).Value;
            TimeRefType refType = (TimeRefType)(this.m_data.SafeBind("PvT_TimeRefArray", 
                                        typeof(IEnumParameterArray)) as IEnumParameterArray)[(int)device].Value;
 
            // timeSlot here is the ordinal of a found burst, not a physical slot number, and it
            // indexes the burst start and width arrays directly.
            for (int timeSlot = 0; timeSlot < this.m_NumOfBurstsFound; timeSlot++)
            {
                double TimeRefTime = 0.0;

                // A reference type not listed here leaves TimeRefTime at 0, so only the offset is
                // applied.
                switch (refType)
                {
                    case TimeRefType.BurstStart:
                        {
                            TimeRefTime = this.m_BurstStartTimeArray[timeSlot];
                            break;
                        }
                    case TimeRefType.BurstMid:
                        {
                           double burstWidthTime = this.m_BurstWidthTimeArray[timeSlot];
                           // The reference sits at the burst centre: a start of 100 µs and a width
                           // of 500 µs give 350 µs.
                           TimeRefTime = this.m_BurstStartTimeArray[timeSlot] + (burstWidthTime / 2.0);
                            break;
                        }

                    case TimeRefType.Rising:
                        {
                            // Rising ignores the detected bursts and spaces the references evenly
                            // from the margin. For example, burst 2 with a 10 µs margin and period
                            // P gives 10 µs + 2P.
                            TimeRefTime = marginTime + (timeSlot * burstPeriodTime);
                            break;
                        }
                }

                // The offset is read again on each pass but is the same value for each burst. It
                // is added after the switch, so it shifts every reference type alike.
                double timeRefOffset = (this.m_data.SafeBind("PvT_TimeRefOffset", typeof(ITimeParameter)) as ITimeParameter).Value;
                TimeRefTime = TimeRefTime + timeRefOffset;

                this.m_BurstTimeRefTimeArray[timeSlot] = TimeRefTime;
            }

        }

        /// <summary>
        /// Calculate some time and time references
        /// </summary>
        private void CalcGsmTimeRefPoint()
        {
            // One entry per physical slot. This count sizes the slot-based arrays and limits which
            // slot numbers the index map may return.
            int numOfTimeSlot = this.m_BurstFoundArray.Length;
            int numOfBursts;
            Hashtable slotIndexMap;
            double[] burstStartTimeSlotBase;
            double[] burstWidthTimeSlotBase;
            // LatestActives reads the arrays of the current acquisition; any other mode reads the
            // Hold arrays and map. CalcGsmLimitMaskTime makes the same choice.
            if ((GsmPvtLimitMaskMode)this.m_gsmPvtLimitMaskMode.Value == GsmPvtLimitMaskMode.LatestActives)
            {
                numOfBursts = this.m_NumOfBurstsFound;
                burstStartTimeSlotBase = this.m_BurstStartTimeSlotBaseArray;
                burstWidthTimeSlotBase = this.m_BurstWidthTimeSlotBaseArray;
                slotIndexMap = this.m_BurstFoundIndexMap;
            }
            else
            {
                numOfBursts = this.m_NumOfBurstsFoundHold;
                burstStartTimeSlotBase = this.m_BurstStartTimeSlotBaseHoldArray;
                burstWidthTimeSlotBase = this.m_BurstWidthTimeSlotBaseHoldArray;
                slotIndexMap = this.m_BurstFoundHoldIndexMap;
            }

            var varNumBurst = numOfTimeSlot;

            // The ordinal-indexed array is sized by burst count, while both slot-based arrays are
            // sized by slot count and indexed by the physical slot.
            MAC.Utilities.AllocateArray(ref this.m_BurstTimeRefTimeArray, numOfBursts);
            MAC.Utilities.AllocateArray(ref this.m_BurstTimeRefTimeSlotBaseArray, varNumBurst);
            MAC.Utilities.AllocateArray(ref this.m_BurstTimeRefTimeSlotBaseHoldArray, varNumBurst);

            double marginTime = (this.m_data.SafeBind("PvT_DisplayMarginTime", typeof(ITimeParameter)) as ITimeParameter).Value;
            double headingCaptureTime = (this.m_data.SafeBind("PvT_ExtraHeadingCaptureTime", typeof(ITimeParameter)) as ITimeParameter).Value;
            double burstPeriodTime = 0.000576923076923077;

            int marginPoints = Convert.ToInt32(marginTime / this.m_SampleInterval.Value);
            int headingCapturePoints = Convert.ToInt32(headingCaptureTime / this.m_SampleInterval.Value);
            int burstPeriodPoints = Convert.ToInt32(burstPeriodTime / this.m_SampleInterval.Value);

            RadioDevice device = (this.m_data.SafeBind("Radio Device", typeof(IEnumParameter<RadioDevice>)) as IEnumParameter<RadioDevice>).Value;
            TimeRefType refType = (TimeRefType)(this.m_data.SafeBind("PvT_TimeRefArray",
                                        typeof(IEnumParameterArray)) as IEnumParameterArray)[(int)device].Value;

            // burst is the ordinal of an active burst. slotIndexMap turns it into a physical slot.
            for (int burst = 0; burst < numOfBursts; burst++)
            {
                // Unboxing a missing Hashtable key (null) throws. Every ordinal from 0 to
                // numOfBursts - 1 must therefore be a key in the selected map.
                int timeSlot = (int)slotIndexMap[burst]; // time slot for active burst

                double TimeRefTime = 0.0;

                // Only BurstMid computes a position here. BurstStart, Rising and any other type
                // keep 0, so their reference equals the offset alone.
                switch (refType)
                {
                    case TimeRefType.BurstMid:
                        {
                            double burstWidthTimeSlot = burstWidthTimeSlotBase[timeSlot];
                            // The centre of the burst in this slot: a start of 1200 µs and a width
                            // of 540 µs give 1470 µs.
                            TimeRefTime = burstStartTimeSlotBase[timeSlot] + (burstWidthTimeSlot / 2.0);
                            break;
                        }

                    case TimeRefType.BurstStart:
                        { break; }

                    case TimeRefType.Rising:
                        { break; }
                }

                double timeRefOffset = (this.m_data.SafeBind("PvT_TimeRefOffset", typeof(ITimeParameter)) as ITimeParameter).Value;
                TimeRefTime = TimeRefTime + timeRefOffset;

                // Only the first active burst's entry of the ordinal-indexed array is written
                // here. The per-slot values go to the slot-based arrays below.
                if (burst == 0)
                {
                    this.m_BurstTimeRefTimeArray[burst] = TimeRefTime;
                }

                // Both the live and the Hold slot-based arrays get the same value, whichever
                // source set was chosen above. Slots without an active burst are not written.
                this.m_BurstTimeRefTimeSlotBaseArray[timeSlot] = TimeRefTime;
                this.m_BurstTimeRefTimeSlotBaseHoldArray[timeSlot] = TimeRefTime;
            }
        }

        /// <summary>
        /// Calculate the table of time sample point and corresponding position in limit mask.
        /// </summary>
        private void CalcLimitMaskTime()
        {
           // Six per-point tables, each as long as the acquisition. They are filled burst by burst
           // and region by region below.
           MAC.Utilities.AllocateArray(ref this.m_BurstIndexOfEachPointArray, this.m_AcqPoints.Value);
           MAC.Utilities.AllocateArray(ref this.m_RegionOfEachPointArray, this.m_AcqPoints.Value);
           MAC.Utilities.AllocateArray(ref this.m_UpperAbsLimitMaskArrayInDbm, this.m_AcqPoints.Value);
           MAC.Utilities.AllocateArray(ref this.m_UpperRelLimitMaskArrayInDb, this.m_AcqPoints.Value);
           MAC.Utilities.AllocateArray(ref this.m_LowerAbsLimitMaskArrayInDbm, this.m_AcqPoints.Value);
           MAC.Utilities.AllocateArray(ref this.m_LowerRelLimitMaskArrayInDb, this.m_AcqPoints.Value);

            // clean up burst index table
            if (m_MeasMode == MeasMode.WiMAXOFDMA)
            {
               // Only WiMAX OFDMA resets the burst and region index tables to -1 here, so points
               // no range or region claims read as -1. GSM and EDGE do not reset them in this
               // method.
               for (int point = 0; point < this.m_AcqPoints.Value; point++)
               {
                  this.m_BurstIndexOfEachPointArray[point] = -1;
                  this.m_RegionOfEachPointArray[point] = -1;
               }
            }

            /* lastStopPoint will exam the stop point between each burst.If the gap is larger than one, then it means
             * burst is not continous and discrete points are needed.
             */
            int lastStopPoint = 0;

            // Bursts are handled in found order. Each burst's range begins one point after the
            // previous burst's stop point, so the ranges tile the acquisition without overlap.
            for (int burst = 0; burst < this.m_NumOfBurstsFound; burst++)
            {
               int burstIndex = 0;
               if (m_MeasMode == MeasMode.GSM || m_MeasMode == MeasMode.EDGE)
               {
                   // For GSM and EDGE the ordinal is mapped to its physical slot to look up the
                   // burst mode. In other modes burstIndex stays 0.
                   burstIndex = (int)this.m_BurstFoundIndexMap[burst];
               }

                int startPoint;
                if (burst == 0)
                {
                    // The first burst also takes every point before it, starting at sample 0.
                    startPoint = 0;
                }
                else
                {
                    // Start from the mid-point from previous burst and present burst

                    startPoint = lastStopPoint + 1;
                }
                int stopPoint;
                if (burst == (this.m_NumOfBurstsFound - 1))
                {
                    // The last burst takes every remaining point up to the end of the acquisition.
                    stopPoint = this.m_AcqPoints.Value - 1;
                }
                else
                {
                    // The boundary is the midpoint between the centres of this burst and the next,
                    // less one point. Centres of 300 µs and 877 µs give 588.5 µs; with a 1 µs
                    // interval, 587.5 rounds to 588, and the next burst starts at 589.
                    double midBurst2 = this.m_BurstStartTimeArray[burst] + (this.m_BurstWidthTimeArray[burst] / 2);
                    double midBurst1 = this.m_BurstStartTimeArray[burst + 1] + (this.m_BurstWidthTimeArray[burst + 1] / 2);
                    double mid = (midBurst2 + midBurst1) / 2;

                    stopPoint = Convert.ToInt32((mid / this.m_SampleInterval.Value) - 1.0);

                }

                switch (this.m_MeasMode)
                {
                    case MeasMode.WiMAXOFDMA:
                        {
                            // WiMAX checks each point against the array bounds, while GSM and EDGE
                            // clamp the range first. Either way a stop point outside the
                            // acquisition writes nothing past the end.
                            for (int point = startPoint; point <= stopPoint; point++)
                            {
                                if (0 <= point && point < this.m_AcqPoints.Value)
                                {
                                    this.m_BurstIndexOfEachPointArray[point] = burst;
                                }
                            }

                            break;
                        }

                    case MeasMode.GSM:
                        {
                            int zstartPoint = Math.Max(startPoint, 0);
                            int zstopPoint = Math.Min(stopPoint, this.m_AcqPoints.Value - 1);

                            for (int point = zstartPoint; point <= zstopPoint; point++)
                            {
                                this.m_BurstIndexOfEachPointArray[point] = burst;
                            }

                            break;
                        }

                    case MeasMode.EDGE:
                    {
                       int zstartPoint = Math.Max(startPoint, 0);
                       int zstopPoint = Math.Min(stopPoint, m_AcqPoints.Value - 1);

                       for (int point = zstartPoint; point <= zstopPoint; point++)
                       {
                          this.m_BurstIndexOfEachPointArray[point] = burst;
                       }

                       break;
                    }
                }

                // Each enabled region of the burst writes limit values into the part of the
                // burst's range it covers. A later region overwrites an earlier one where they
                // overlap.
                for (int region = 0; region < this.m_NumOfRegionsInBurst; region++)
                {
                    RegionParameters regionParams;

                    // select upper limit mask for the specific waveform
                    switch (this.m_MeasMode)
                    {
                        case MeasMode.GSM:
                        case MeasMode.EDGE:
                        {
                            var burstMode = this.m_BurstModeArray[burstIndex];
                            // GSM and EDGE region parameters depend on the slot's burst mode, the
                            // limit mask type and the sync type. Other modes take the shared list
                            // entry in region order.
                            regionParams = this.getGsmRegionParams(region, burstMode,
                                                        (LimitMaskType)this.m_LimitMaskType.Value,
                                                        (GsmBurstSyncType)this.m_BurstSyncType.Value);
                            break;
                        }
                        default:
                            {
                                regionParams = (RegionParameters)this.m_RegionParameterList[region];
                                break;
                            }
                    }

                    // Disabled regions are skipped, and their points keep whatever values were
                    // already written.
                    if (regionParams.IsEnable == false)
                    {
                        continue;
                    }
                    // Region start and stop times are relative to the burst's time reference.
                    // m_BurstTimeRefTimeArray must hold an entry for every burst ordinal before
                    // this runs.
                    double t1 = this.m_BurstTimeRefTimeArray[burst] + regionParams.StartTime;
                    double t2 = this.m_BurstTimeRefTimeArray[burst] + regionParams.StopTime;

                    // With a reference of 350 µs, a region from -28 µs to 10 µs and a 1 µs
                    // interval, the region gives x1 = 322 and x2 = 360.
                    int x1 = Convert.ToInt32(t1 / this.m_SampleInterval.Value);
                    int x2 = Convert.ToInt32(t2 / this.m_SampleInterval.Value);

                    // Regions that round to zero or negative width on the sample grid are skipped
                    // before any slope is computed.
                    if ((x2 - x1) <= 0)
                    {
                        continue;
                    }

                    double y1_UpperAbsLimitInDbm = regionParams.UpperAbsLimitStart;
                    double y1_UpperRelLimitInDb = regionParams.UpperRelLimitStart;
                    double y1_LowerAbsLimitInDbm = regionParams.LowerAbsLimitStart;
                    double y1_LowerRelLimitInDb = regionParams.LowerRelLimitStart;

                    // The per-point slope for each of the four limits comes from the start value,
                    // the stop value and the flag for whether the stop value equals the start,
                    // spread over x2 - x1 points.
                    double slopeOfUpperAbsLimitMask = this.CalcLimitMaskSlope(x1, 
                        x2, 
                        regionParams.UpperAbsLimitStart, 
                        regionParams.IsUpperAbsLimitStopSame, 
                        regionParams.UpperAbsLimitStop);

                    double slopeOfUpperRelLimitMask = this.CalcLimitMaskSlope(x1,
                        x2, 
                        regionParams.UpperRelLimitStart, 
                        regionParams.IsUpperRelLimitStopSame, 
                        regionParams.UpperRelLimitStop);

                    double slopeOfLowerAbsLimitMask = this.CalcLimitMaskSlope(x1, 
                        x2, 
                        regionParams.LowerAbsLimitStart, 
                        regionParams.IsLowerAbsLimitStopSame, 
                        regionParams.LowerAbsLimitStop);

                    double slopeOfLowerRelLimitMask = this.CalcLimitMaskSlope(x1, 
                        x2,
                        regionParams.LowerRelLimitStart, 
                        regionParams.IsLowerRelLimitStopSame,
                        regionParams.LowerRelLimitStop);

                    // The region is clipped to this burst's own range so it cannot overwrite
                    // points owned by a neighbouring burst.
                    int start = Math.Max(x1, startPoint);
                    int end = Math.Min(x2, stopPoint);

                    // An overlap of zero or negative length is skipped, and so is a one-point
                    // overlap where end equals start.
                    if ((end - start) <= 0)
                    {
                        continue;
                    }

                    switch (this.m_MeasMode)
                    {
                        case MeasMode.WiMAXOFDMA:
                            {
                                for (int point = start; point <= end; point++)
                                {
                                    if (0 <= point && point < this.m_AcqPoints.Value)
                                    {
                                        this.m_RegionOfEachPointArray[point] = region;
                                        // The value is the start value plus slope times the
                                        // distance from x1, not from the clipped start, so a
                                        // clipped region stays on its original line. Start -10,
                                        // slope 0.5 and point x1 + 4 give -8.
                                        this.m_UpperAbsLimitMaskArrayInDbm[point] = (float)(y1_UpperAbsLimitInDbm 
                                            + (slopeOfUpperAbsLimitMask * (point - x1)));
                                        this.m_UpperRelLimitMaskArrayInDb[point] = (float)(y1_UpperRelLimitInDb 
                                            + (slopeOfUpperRelLimitMask * (point - x1)));
                                        this.m_LowerAbsLimitMaskArrayInDbm[point] = (float)(y1_LowerAbsLimitInDbm 
                                            + (slopeOfLowerAbsLimitMask * (point - x1)));
                                        this.m_LowerRelLimitMaskArrayInDb[point] = (float)(y1_LowerRelLimitInDb 
                                            + (slopeOfLowerRelLimitMask * (point - x1)));
                                    }
                                }

                                break;
                            }

                        case MeasMode.GSM:
                        case MeasMode.EDGE:
                            {
                                var zstart = Math.Max(start, 0);
                                var zend = Math.Min(end, this.m_AcqPoints.Value - 1);

                                for (int point = zstart; point <= zend; point++)
                                {
                                    this.m_RegionOfEachPointArray[point] = region;
                                    // The offset is measured from the unclipped region start x1,
                                    // as in the WiMAX branch, so clipping does not shift the line.
                                    var lidx = point - x1;
                                    this.m_UpperAbsLimitMaskArrayInDbm[point] = (float)(y1_UpperAbsLimitInDbm 
                                            + (slopeOfUpperAbsLimitMask * lidx));
                                    this.m_UpperRelLimitMaskArrayInDb[point] = (float)(y1_UpperRelLimitInDb 
                                            + (slopeOfUpperRelLimitMask * lidx));
                                    this.m_LowerAbsLimitMaskArrayInDbm[point] = (float)(y1_LowerAbsLimitInDbm 
                                            + (slopeOfLowerAbsLimitMask * lidx));
                                    this.m_LowerRelLimitMaskArrayInDb[point] = (float)(y1_LowerRelLimitInDb 
                                            + (slopeOfLowerRelLimitMask * lidx));
                                }
                                break;
                            }//end of case:MeasMode.GSM
                    }//end of switch(m_MeasMode)
                }//end of region loop

                // Carried forward so the next burst's range begins one point after this stop
                // point.
                lastStopPoint = stopPoint;
            }//end of burst loop
        }

        /// <summary>
        /// Calculate the table of time sample point and corresponding position in limit mask.
        /// </summary>
        private void CalcGsmLimitMaskTime()
        {
            int numOfBursts;
            Hashtable slotIndexMap;
            double[] burstStartTimeSlotBase;
            double[] burstWidthTimeSlotBase;
            double[] burstTimeRefTiemSlotBase;
            bool[] burstFound;
            int[] burstMode;
            // The same LatestActives/Hold choice as in CalcGsmTimeRefPoint, so the reference
            // arrays read below come from the matching set.
            if ((GsmPvtLimitMaskMode)this.m_gsmPvtLimitMaskMode.Value == GsmPvtLimitMaskMode.LatestActives)
            {
                numOfBursts = this.m_NumOfBurstsFound;
                slotIndexMap = this.m_BurstFoundIndexMap;
                burstStartTimeSlotBase = this.m_BurstStartTimeSlotBaseArray;
                burstWidthTimeSlotBase = this.m_BurstWidthTimeSlotBaseArray;
                burstTimeRefTiemSlotBase = this.m_BurstTimeRefTimeSlotBaseArray;
                burstFound = this.m_BurstFoundArray;
                burstMode = this.m_BurstModeArray;
            }
            else
            {
                numOfBursts = this.m_NumOfBurstsFoundHold;
                slotIndexMap = this.m_BurstFoundHoldIndexMap;
                burstStartTimeSlotBase = this.m_BurstStartTimeSlotBaseHoldArray;
                burstWidthTimeSlotBase = this.m_BurstWidthTimeSlotBaseHoldArray;
                burstTimeRefTiemSlotBase = this.m_BurstTimeRefTimeSlotBaseHoldArray;
                burstFound = this.m_BurstFoundHoldArray;
                burstMode = this.m_BurstModeHoldArray;
            }

            // Besides the six tables used in the generic method, this one also records the
            // physical slot owning each point.
            MAC.Utilities.AllocateArray(ref this.m_BurstIndexOfEachPointArray, this.m_AcqPoints.Value);
            MAC.Utilities.AllocateArray(ref this.m_GsmSlotIndexOfEachPointArray, this.m_AcqPoints.Value);
            MAC.Utilities.AllocateArray(ref this.m_RegionOfEachPointArray, this.m_AcqPoints.Value);
            MAC.Utilities.AllocateArray(ref this.m_UpperAbsLimitMaskArrayInDbm, this.m_AcqPoints.Value);
            MAC.Utilities.AllocateArray(ref this.m_UpperRelLimitMaskArrayInDb, this.m_AcqPoints.Value);
            MAC.Utilities.AllocateArray(ref this.m_LowerAbsLimitMaskArrayInDbm, this.m_AcqPoints.Value);
            MAC.Utilities.AllocateArray(ref this.m_LowerRelLimitMaskArrayInDb, this.m_AcqPoints.Value);

            // clean up burst index table
            if (!this.m_averageState.Value || this.m_averageCounter.Value == 1)
            {
                for (int point = 0; point < this.m_AcqPoints.Value; point++)
                {
                    this.m_GsmSlotIndexOfEachPointArray[point] = -1;
                }
            }

            int numOfTimeSlot = this.m_BurstFoundArray.Length;
            // curBurst[i] holds the next slot after i with a found burst, or -1 if there is none.
            // It is sized by the live array but filled from burstFound, so the two lengths must
            // match. At least one slot is needed.
            int[] curBurst = new int[numOfTimeSlot];

            int burst = -1;
            curBurst[numOfTimeSlot - 1] = -1;
            // Walks backwards so burst always holds the nearest later found slot. With burstFound
            // {T,F,T,F,F,F,F,F}, curBurst[0] and curBurst[1] are 2, and entries 2 to 7 are -1.
            for (int i = (burstFound.Length - 2); 0 <= i; i--)
            {
                if (burstFound[i + 1] == true)
                {
                    burst = i + 1;
                }

                curBurst[i] = burst;
            }

            int zburst = numOfBursts;
            // A custom mask set to a specific time slot draws at most one burst. That single burst
            // is also the last, so its range covers the whole acquisition.
            if ((LimitMaskType)this.m_LimitMaskType.Value == LimitMaskType.Custom && this.m_AppalyCustomMask != null
                && (GsmPvtCustomMaskType)this.m_AppalyCustomMask.Value == GsmPvtCustomMaskType.SpecificTimeSlot)
            {
                zburst = Math.Min(1, zburst);
            }

            // The reference-power settings are read once and used for every slot.
            bool modSchemeAuto = (this.m_data.SafeBind("PvT_MaskRefPowerAuto", typeof(IBooleanParameter)) as IBooleanParameter).Value;
            double customMaskRefPower = (this.m_data.SafeBind("PvT_MaskRefPower", typeof(IAmplitudeParameter)) as IAmplitudeParameter).Value;
            double customMaskRefOffset = (this.m_data.SafeBind("PvT_MaskRefOffset", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter).Value;
            GsmMaskRefPowerType customMaskRefPowerType = (GsmMaskRefPowerType)(this.m_data.SafeBind("PvT_MaskRefPowerType", typeof(IEnumParameter)) as IEnumParameter).Value;

            // Reference powers are stored twice: by burst ordinal in m_AbsRefPwrArray and by
            // physical slot in m_AbsRefPwrSlotBaseArray. The slot array is not sized here, and the
            // number of true entries in burstFound must not exceed numOfBursts.
            MAC.Utilities.AllocateArray(ref this.m_AbsRefPwrArray, numOfBursts);
            int abursts = 0;
            int burstIndex = -1;
            for (int i = 0; i < burstFound.Length; i++)
            {
                if (burstFound[i])
                {
                    // burstIndex counts found slots, so it is the ordinal of the burst in slot i.
                    burstIndex++;
                    double absRefPwr = this.calcGsmAbsRefPowerSlotBasis(
                                                            i,
                                                            customMaskRefPowerType,
                                                            customMaskRefPower,
                                                            customMaskRefOffset,
                                                            modSchemeAuto);
                    this.m_AbsRefPwrSlotBaseArray[i] = absRefPwr;
                    this.m_AbsRefPwrArray[burstIndex] = absRefPwr;
                    // The reference power of the selected burst ordinal is also published in
                    // m_GsmAbsRefPwr.
                    if (burstIndex == this.m_SelectedBurstIndex.Value)
                    {
                        this.m_GsmAbsRefPwr.Value = absRefPwr;
                    }
                }
            }

            // lastStopPoint will examine the stop point between each burst.If the gap is larger than one, then it means
            // burst is not continuous and discrete points are needed.
            int lastStopPoint = 0;
            // x is the ordinal of an active burst, and slotIndexMap turns it into a physical slot,
            // as in CalcGsmTimeRefPoint.
            for (int x = 0; x < zburst; x++)
            {
                int timeSlotISxistBurstOrNot = 0;
                // Unboxing requires every ordinal below zburst to be a key in the selected map.
                timeSlotISxistBurstOrNot = (int)slotIndexMap[x]; // time slot of the active burst
                int startPoint;
                if (x == 0)
                {
                    startPoint = 0;
                }
                else
                {
                    // Start from the mid-point from previous burst and present burst
                    startPoint = lastStopPoint + 1;
                }

                int stopPoint;
                if (x == (zburst - 1))
                {
                    stopPoint = this.m_AcqPoints.Value - 1;
                }
                else
                {
                    // For every burst except the last, a later found slot must exist. Otherwise
                    // nextBurst is -1 and the array access throws.
                    int nextBurst = curBurst[timeSlotISxistBurstOrNot];
                    double midBurst2 = burstStartTimeSlotBase[timeSlotISxistBurstOrNot] + (burstWidthTimeSlotBase[timeSlotISxistBurstOrNot] / 2);
                    double midBurst1 = burstStartTimeSlotBase[nextBurst] + (burstWidthTimeSlotBase[nextBurst] / 2);
                    // The boundary is the midpoint between this slot's burst centre and the next
                    // active slot's centre, computed from slot-based times. The same rounding as
                    // the generic method applies.
                    double mid = (midBurst2 + midBurst1) / 2;

                    stopPoint = Convert.ToInt32((mid / this.m_SampleInterval.Value) - 1.0);
                }

                // Clamping keeps the loop inside the acquisition when the midpoint falls outside
                // it.
                int zstartPoint = Math.Max(startPoint, 0);
                int zstopPoint = Math.Min(stopPoint, this.m_AcqPoints.Value - 1);

                for (int point = zstartPoint; point <= zstopPoint; point++)
                {
                    // Each point records both the burst ordinal and its physical slot.
                    this.m_BurstIndexOfEachPointArray[point] = x;
                    this.m_GsmSlotIndexOfEachPointArray[point] = timeSlotISxistBurstOrNot;
                }

                // For a BTS with power control level enabled, the slot's region list is passed to
                // SetUpperRelLimitWithPcl together with a PCL derived from the slot's reference
                // power. The reference powers must therefore be filled by the loop above first.
                if ((this.m_RadioDevice.Value == RadioDevice.BTS) && this.m_PowerCtrlLvlState.Value)
                {
                    var regionList = GetRegionParameterList(timeSlotISxistBurstOrNot, burstMode);
                    GsmLimitMask.SetUpperRelLimitWithPcl((GsmRadioBand)this.m_RadioBand.Value, (GsmBurstMode)burstMode[timeSlotISxistBurstOrNot], GsmCommonUtilities.GetPclFromPower(this.m_data, m_AbsRefPwrSlotBaseArray[timeSlotISxistBurstOrNot]), regionList);
                }
                for (int region = 0; region < this.m_NumOfRegionsInBurst; region++)
                {
                    // select upper limit mask for the specific waveform

                    var burstModeTimeSlot = burstMode[timeSlotISxistBurstOrNot];
                    // Region parameters depend on the burst mode of this physical slot, the limit
                    // mask type and the sync type.
                    var regionParams = this.getGsmRegionParams(region, burstModeTimeSlot,
                                                        (LimitMaskType)this.m_LimitMaskType.Value,
                                                        (GsmBurstSyncType)this.m_BurstSyncType.Value);

                    if (regionParams.IsEnable == false)
                    {
                        continue;
                    }

                    // Region times are relative to the slot-based reference, indexed by physical
                    // slot, from the matching live or Hold array filled by CalcGsmTimeRefPoint.
                    double t1 = burstTimeRefTiemSlotBase[timeSlotISxistBurstOrNot] + regionParams.StartTime;
                    double t2 = burstTimeRefTiemSlotBase[timeSlotISxistBurstOrNot] + regionParams.StopTime;

                    int x1 = Convert.ToInt32(t1 / this.m_SampleInterval.Value);
                    int x2 = Convert.ToInt32(t2 / this.m_SampleInterval.Value);

                    // Regions that round to zero or negative width are skipped.
                    if ((x2 - x1) <= 0)
                    {
                        continue;
                    }

                    double y1_UpperAbsLimitInDbm = regionParams.UpperAbsLimitStart;
                    double y1_UpperRelLimitInDb = regionParams.UpperRelLimitStart;
                    double y1_LowerAbsLimitInDbm = regionParams.LowerAbsLimitStart;
                    double y1_LowerRelLimitInDb = regionParams.LowerRelLimitStart;

                    double slopeOfUpperAbsLimitMask = this.CalcLimitMaskSlope(
                                                                x1,
                                                                x2,
                                                                regionParams.UpperAbsLimitStart,
                                                                regionParams.IsUpperAbsLimitStopSame,
                                                                regionParams.UpperAbsLimitStop);

                    double slopeOfUpperRelLimitMask = this.CalcLimitMaskSlope(
                                                                x1,
                                                                x2,
                                                                regionParams.UpperRelLimitStart,
                                                                regionParams.IsUpperRelLimitStopSame,
                                                                regionParams.UpperRelLimitStop);

                    double slopeOfLowerAbsLimitMask = this.CalcLimitMaskSlope(
                                                                x1,
                                                                x2,
                                                                regionParams.LowerAbsLimitStart,
                                                                regionParams.IsLowerAbsLimitStopSame,
                                                                regionParams.LowerAbsLimitStop);

                    double slopeOfLowerRelLimitMask = this.CalcLimitMaskSlope(
                                                                x1,
                                                                x2,
                                                                regionParams.LowerRelLimitStart,
                                                                regionParams.IsLowerRelLimitStopSame,
                                                                regionParams.LowerRelLimitStop);

                    // The region is clipped to this burst's range; a zero-length or one-point
                    // overlap is skipped.
                    int start = Math.Max(x1, startPoint);
                    int end = Math.Min(x2, stopPoint);

                    if ((end - start) <= 0)
                    {
                        continue;
                    }

                    var zstart = Math.Max(start, 0);
                    var zend = Math.Min(end, this.m_AcqPoints.Value - 1);

                    for (int point = zstart; point <= zend; point++)
                    {
                        this.m_RegionOfEachPointArray[point] = region;
                        // The offset from the unclipped x1 keeps a clipped region on its original
                        // line.
                        var lidx = point - x1;
                        this.m_UpperAbsLimitMaskArrayInDbm[point] = (float)(y1_UpperAbsLimitInDbm 
                                                            + (slopeOfUpperAbsLimitMask * lidx));
                        this.m_UpperRelLimitMaskArrayInDb[point] = (float)(y1_UpperRelLimitInDb 
                                                            + (slopeOfUpperRelLimitMask * lidx));
                        this.m_LowerAbsLimitMaskArrayInDbm[point] = (float)(y1_LowerAbsLimitInDbm 
                                                            + (slopeOfLowerAbsLimitMask * lidx));
                        this.m_LowerRelLimitMaskArrayInDb[point] = (float)(y1_LowerRelLimitInDb 
                                                            + (slopeOfLowerRelLimitMask * lidx));
                    }
                }

                // Carried forward so the next active burst begins one point after this stop point.
                lastStopPoint = stopPoint;
            }
        }

        /// <summary>
        /// Calculate the burst metrics of first burst found.
        /// </summary>
        private void CalcFirstBurstMetrics()
        {
            if (this.m_NumOfBurstsFound > 0)
            {
               // Start and stop are sample indices, with the stop being the last point inside the
               // burst. A start of 100 µs, a width of 500 µs and a 1 µs interval give 100 and 599.
               this.m_1stBurstStartPoint.Value = Convert.ToInt32(this.m_BurstStartTimeArray[0] / this.m_SampleInterval.Value);
               this.m_1stBurstStopPoint.Value = Convert.ToInt32(((this.m_BurstStartTimeArray[0] + this.m_BurstWidthTimeArray[0]) / this.m_SampleInterval.Value) - 1.0);
               this.m_1stBurstWidthTime.Value = this.m_BurstWidthTimeArray[0];
               this.m_1stBurstThresholdLvl.Value = this.m_BurstThresholdResultArray[0];
            }
            else
            {
               // -999 marks every first-burst result as unavailable when no burst was found.
               this.m_1stBurstStartPoint.Value = -999;
               this.m_1stBurstStopPoint.Value = -999;
               this.m_1stBurstWidthTime.Value = -999.0;
               this.m_1stBurstThresholdLvl.Value = -999.0;
            }
        }

        /// <summary>
        /// Calculate the burst metrics of first burst found.
        /// </summary>
        private void CalcGsmFirstBurstMetrics()
        {
            // The results are filled only when the last valid burst was found; otherwise all four
            // get the -999 marker.
            if (this.m_LastValidBurstFound)
            {
                // With the time-slot state off, the selected burst is used when sync is VTScf and
                // any of the three auto-detect flags is off. In every other case the first burst
                // is used.
                if (this.m_TimeSlotStateOn.Value == false)
                {
                    if (((GsmBurstSyncType)this.m_BurstSyncType.Value == GsmBurstSyncType.VTScf)
                        && (this.m_ModSchemeAuto.Value == false
                        || this.m_ModSchemeHsrAuto.Value == false
                        || this.m_TscStateAutoDet.Value == false))
                    {
                        if (this.m_SelectedBurstIndex.Value == -1)
                        {
                            // A selected index of -1 returns without writing, so the four results
                            // keep their previous values.
                            return;
                        }

                        this.m_1stBurstStartPoint.Value = this.m_GsmBurstUsefulStartPointArray[this.m_SelectedBurstIndex.Value];
                        this.m_1stBurstStopPoint.Value = this.m_GsmBurstUsefulStopPointArray[this.m_SelectedBurstIndex.Value];
                        // The width always comes from m_Gsm1stBurstWidthTime, whichever burst
                        // supplies the start and stop points.
                        this.m_1stBurstWidthTime.Value = this.m_Gsm1stBurstWidthTime;
                        this.m_1stBurstThresholdLvl.Value = this.m_BurstThresholdResultArray[this.m_SelectedBurstIndex.Value];
                        return;
                    }
                    this.m_1stBurstStartPoint.Value = this.m_GsmBurstUsefulStartPointArray[0];
                    this.m_1stBurstStopPoint.Value = this.m_GsmBurstUsefulStopPointArray[0];
                    this.m_1stBurstWidthTime.Value = this.m_Gsm1stBurstWidthTime;
                    this.m_1stBurstThresholdLvl.Value = this.m_BurstThresholdResultArray[0];
                    return;
                }

                // With the time-slot state on, the physical slot m_TimeSlot is converted to a
                // burst ordinal by counting the found slots before it. With found {F,T,T,F,T} and
                // slot 4, the ordinal is 2.
                int index = -1;
                int count = 0;

                for (int i = 0; i < this.m_BurstFoundArray.Length; i++)
                {
                    if (this.m_BurstFoundArray[i])
                    {
                        if (i == this.m_TimeSlot.Value)
                        {
                            index = count;
                            break;
                        }

                        count++;
                    }
                }

                // If the chosen slot has no found burst, index stays -1 and nothing is written, so
                // earlier values remain.
                if (index != -1)
                {
                    this.m_1stBurstStartPoint.Value = this.m_GsmBurstUsefulStartPointArray[index];
                    this.m_1stBurstStopPoint.Value = this.m_GsmBurstUsefulStopPointArray[index];
                    this.m_1stBurstWidthTime.Value = this.m_Gsm1stBurstWidthTime;
                    this.m_1stBurstThresholdLvl.Value = this.m_BurstThresholdResultArray[index];
                    return;
                }
            }
            else
            {
                this.m_1stBurstStartPoint.Value = -999;
                this.m_1stBurstStopPoint.Value = -999;
                this.m_1stBurstWidthTime.Value = -999.0;
                this.m_1stBurstThresholdLvl.Value = -999.0;
            }
        }
    }
}
