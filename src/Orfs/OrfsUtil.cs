/*
 * Builds and adjusts ORFS limit-mask traces and finds the bands where a measured trace goes above
 * its mask. It also works out sweep spans and start frequencies, and maps views to the current
 * measurement method. Carrier positions come either from cumulative intervals or from a
 * reference-carrier frequency array that is re-centred on the center frequency. Failed bands found
 * by GetFailedbandInfoListForNarrowNonCont feed GetExceptionBandList, which ranks them into
 * exception lists. Those lists, as offsets and modes, then drive the Compensate methods that
 * overwrite mask points around each exception. The class is static and keeps no shared state:
 * every result goes through return values, out parameters, or lists and traces owned by the
 * caller.
 */
using System;
using System.Collections.Generic;
using Agilent.Common.MemoryManager;
using BriroDor.Types;
using Keysight.SA.Data;
using BandInfo = BriroDor.MAC.Orfs.BandInfo;
using ModAverage = BriroDor.MAC.Orfs.ModAverage;
using NonContiguousRegion = BriroDor.MAC.Orfs.NonContiguousRegion;
using MeasMethod = BriroDor.MAC.Orfs.MeasMethod;

namespace BriroDor.Measurements.Orfs
{
    // ORFS limit mask, exception band and view helpers shared by the measurement and its dependency infos.
    internal static class OrfsUtil
    {
        // Half width of an exception band around its center.
        private const double EXCEPTION_HALF_BAND = 100e3;

        /// <summary>
        /// True when freq lies within half of bandWidth of any listed intermod frequency, with the
        /// boundary counted as inside; a null list gives false. For example, with bandWidth 600e3,
        /// a freq exactly 300e3 from an entry matches.
        /// </summary>
        public static bool IsWithinGivenBandCenteredAtCentreFreqOfIntermod(double freq, double bandWidth, IList<double> interModFreqList)
        {
            if (interModFreqList == null) return false;
            foreach (double im in interModFreqList)
            {
                if (Math.Abs(freq - im) <= bandWidth / 2.0) return true;
            }
            return false;
        }

        public static int GetIndexFromBandCenterFreq(double absFreq, double startFreq, double span, int length)
        {
            // With one point or less, or a span that is not positive, there is no scale to map
            // onto, so index 0 is returned.
            if (length <= 1 || span <= 0.0) return 0;
            // Maps the frequency linearly onto points 0..length-1 and rounds half up. For example,
            // start 0, span 1000, length 11: 340 gives 3.4+0.5 → 3, and 360 gives 4.1 → 4.
            int idx = (int)Math.Floor((absFreq - startFreq) / span * (length - 1) + 0.5);
            // Frequencies outside the span clamp to the first or last point, so callers can pass
            // band edges that fall past the trace.
            return Math.Max(0, Math.Min(length - 1, idx));
        }

        public static void SetLimitMaskTraceForException(ArraySegmentEx<double> limitMaskTrace, double refPower, int index, int bandMode, GsmMultiCarrierBtsClass btsClass)
        {
            // An index outside the trace is ignored silently, so callers may pass unclamped
            // indices.
            if (index < 0 || index >= limitMaskTrace.Length) return;
            double absLimit = GsmCommonUtilities.GetExceptionPowerLevel(btsClass);
            // Mode 1 sets the point to the absolute exception level. Modes 2 and 3 take the higher
            // of that level and 70 below refPower. Any other mode leaves the point as it is, and
            // so does an index that the guard rejects.
            switch (bandMode)
            {
                case 1:
                    limitMaskTrace[index] = absLimit;
                    break;
                case 2:
                case 3:
                    limitMaskTrace[index] = Math.Max(refPower - 70.0, absLimit);
                    break;
            }
        }

        // Limit at an offset from the carrier edge: the step table gives the probe frequency, a
        // segment flagged -1 in offsetElements is interpolated between its two ends.
        private static double GetMaskLimit(OrfsMeasurement.LimitTableMeasType measType, double relPowerLimit, double offset,
            double[] offsetFreqTable, double[,] offsetElements, OrfsMeasurement.GetRelLimitDelegate getRelLimit, OrfsMeasurement.GetAbsLimitDelegate getAbsLimit)
        {
            // The limit at a frequency is the looser (larger) of the relative limit, taken from
            // relPowerLimit, and the absolute limit.
            Func<double, double> limitAt = f => Math.Max(relPowerLimit + getRelLimit(measType, f), getAbsLimit(measType, f));
            if (offsetElements != null)
            {
                // Rows of offsetElements are read as segment starts. Row j with a negative second
                // column marks the segment up to row j+1 as interpolated.
                for (int j = 0; j + 1 < offsetElements.GetLength(0); j++)
                {
                    double lo = offsetElements[j, 0], hi = offsetElements[j + 1, 0];
                    if (offset >= lo && offset < hi && offsetElements[j, 1] < 0)
                    {
                        double a = limitAt(lo), b = limitAt(hi);
                        // Linear interpolation between the limits at the segment ends. For
                        // example, lo 200e3 and hi 400e3 with offset 300e3 gives the midpoint of
                        // the two limits. The segment check excludes hi, so hi itself falls to the
                        // next segment or to the step lookup.
                        return a + (b - a) * (offset - lo) / (hi - lo);
                    }
                }
            }
            // Without an interpolated segment the limit is stepwise: the probe is the largest
            // table entry at or below the offset. With no table the offset itself is probed.
            double probe = offset;
            if (offsetFreqTable != null && offsetFreqTable.Length > 0)
            {
                // Probing starts from the first entry, so an offset below every entry still uses
                // the first entry rather than the raw offset.
                probe = offsetFreqTable[0];
                foreach (double f in offsetFreqTable)
                {
                    if (f <= offset) probe = Math.Max(probe, f);
                }
            }
            return limitAt(probe);
        }

        private static void FillMask(ArraySegmentEx<double> limitMaskTrace, OrfsMeasurement.LimitTableMeasType measType, int sweepPoints, double relPowerLimit,
            double stepFreq, int startPoint, int endPoint, double[] offsetFreqTable, double[,] offsetElements,
            OrfsMeasurement.GetRelLimitDelegate getRelLimit, OrfsMeasurement.GetAbsLimitDelegate getAbsLimit)
        {
            // The direction comes from the end point. The right half walks up from the carrier
            // edge and the left half walks down toward point 0.
            int dir = endPoint >= startPoint ? 1 : -1;
            // The end is clamped to 0..sweepPoints. Walking up stops before it, and walking down
            // includes it. For example, start 50 and end 0 fill points 50..0, while start 50, end
            // 200 and sweepPoints 101 fill 50..100.
            int last = Math.Min(Math.Max(endPoint, 0), sweepPoints);
            for (int i = startPoint; dir > 0 ? i < last : i >= last; i += dir)
            {
                if (i < 0 || i >= limitMaskTrace.Length) continue;
                // The offset is counted from startPoint, so the start point itself gets the limit
                // for offset 0 and each step away adds stepFreq.
                double offset = Math.Abs(i - startPoint) * stepFreq;
                limitMaskTrace[i] = GetMaskLimit(measType, relPowerLimit, offset, offsetFreqTable, offsetElements, getRelLimit, getAbsLimit);
            }
        }

        public static void GenerateRightHalfOfSweptLimitMask(ArraySegmentEx<double> limitMaskTrace, OrfsMeasurement.LimitTableMeasType measType, int sweepPoints,
            double relPowerLimit, double stepFreq, int startPoint, int endPoint, double[] offsetFreqTable, double[,] offsetElements,
            GsmBtsClass btsClass, int numOfCarriers, OrfsMeasurement.GetRelLimitDelegate getRelLimit, OrfsMeasurement.GetAbsLimitDelegate getAbsLimit)
        {
            // Both swept halves share FillMask; only the direction from startPoint to endPoint
            // differs.
            FillMask(limitMaskTrace, measType, sweepPoints, relPowerLimit, stepFreq, startPoint, endPoint, offsetFreqTable, offsetElements, getRelLimit, getAbsLimit);
        }

        public static void GenerateLeftHalfOfSweptLimitMask(ArraySegmentEx<double> limitMaskTrace, OrfsMeasurement.LimitTableMeasType measType, int sweepPoints,
            double relPowerLimit, double stepFreq, int startPoint, int endPoint, double[] offsetFreqTable, double[,] offsetElements,
            GsmBtsClass btsClass, int numOfCarriers, OrfsMeasurement.GetRelLimitDelegate getRelLimit, OrfsMeasurement.GetAbsLimitDelegate getAbsLimit)
        {
            FillMask(limitMaskTrace, measType, sweepPoints, relPowerLimit, stepFreq, startPoint, endPoint, offsetFreqTable, offsetElements, getRelLimit, getAbsLimit);
        }

        // Non-contiguous: each half stops at the other sub-block's edge instead of the trace end.
        public static void GenerateRightHalfOfSweptLimitMaskForNonCont(ArraySegmentEx<double> limitMaskTrace, OrfsMeasurement.LimitTableMeasType measType, int sweepPoints,
            double relPowerLimit, double stepFreq, int startPoint, int endPoint, double[] offsetFreqTable, double[,] offsetElements,
            OrfsMeasurement.GetRelLimitDelegate getRelLimit, OrfsMeasurement.GetAbsLimitDelegate getAbsLimit)
        {
            // The fill runs from startPoint to the trace end, the clamped sweepPoints, whatever
            // endPoint is passed.
            FillMask(limitMaskTrace, measType, sweepPoints, relPowerLimit, stepFreq, startPoint, sweepPoints, offsetFreqTable, offsetElements, getRelLimit, getAbsLimit);
        }

        public static void GenerateLeftHalfOfSweptLimitMaskForNonCont(ArraySegmentEx<double> limitMaskTrace, OrfsMeasurement.LimitTableMeasType measType, int sweepPoints,
            double relPowerLimit, double stepFreq, int startPoint, int endPoint, double[] offsetFreqTable, double[,] offsetElements,
            OrfsMeasurement.GetRelLimitDelegate getRelLimit, OrfsMeasurement.GetAbsLimitDelegate getAbsLimit)
        {
            // The fill runs down from startPoint to point 0, the first trace point.
            FillMask(limitMaskTrace, measType, sweepPoints, relPowerLimit, stepFreq, startPoint, 0, offsetFreqTable, offsetElements, getRelLimit, getAbsLimit);
        }

        // Carrier positions from the first carrier, in Hz. In equal-interval allocation the interval
        // after the break-point carrier is the separation.
        private static double[] GetCarrierPositions(int numOfCarriers, GsmCarrFreqAllocation carrFreqAlloc, int breakPoint, double separation, double[] carrierInterval)
        {
            // At least one entry, so that with zero carriers the callers still get a position 0.
            double[] pos = new double[Math.Max(numOfCarriers, 1)];
            for (int k = 1; k < numOfCarriers; k++)
            {
                // The step into carrier k is the separation when the allocation is equal-interval
                // and k equals breakPoint. Otherwise it is carrierInterval[k-1], or 0 past its
                // end. For example, 4 carriers, breakPoint 2, separation 1e6 and intervals 200e3
                // give 0, 200e3, 1.2e6, 1.4e6.
                double step = carrFreqAlloc == GsmCarrFreqAllocation.EqualInterval && k - 1 == breakPoint - 1 ? separation
                    : carrierInterval != null && k - 1 < carrierInterval.Length ? carrierInterval[k - 1] : 0.0;
                pos[k] = pos[k - 1] + step;
            }
            return pos;
        }

        private static bool IsUpperBlock(NonContiguousRegion region)
        {
            // Future, Up and HighBand all mean the sub-block above the break point.
            return Equals(region, NonContiguousRegion.Future) || Equals(region, NonContiguousRegion.Up) || Equals(region, NonContiguousRegion.HighBand);
        }

        private static bool IsNonContiguous(GsmCarrFreqAllocation carrFreqAlloc)
        {
            return carrFreqAlloc == GsmCarrFreqAllocation.NonContiguous || carrFreqAlloc == GsmCarrFreqAllocation.NonEquiSpaced;
        }

        public static void GetSpanAndSweptStartFreq(GsmBtsClass btsClass, int numOfCarriers, GsmCarrFreqAllocation carrFreqAlloc, int breakPoint,
            double separation, double[] carrierInterval, NonContiguousRegion region, double centerFreq, double centerFreqOffset,
            out double span, out double sweptStartFreq)
        {
            double[] pos = GetCarrierPositions(numOfCarriers, carrFreqAlloc, breakPoint, separation, carrierInterval);
            int first = 0, last = pos.Length - 1;
            // Only a non-contiguous allocation with a break point strictly inside the carrier
            // range is cut down to one sub-block; otherwise the whole allocation is swept.
            if (IsNonContiguous(carrFreqAlloc) && breakPoint > 0 && breakPoint < numOfCarriers)
            {
                if (IsUpperBlock(region)) first = breakPoint;
                else last = breakPoint - 1;
            }
            // The whole allocation is centred on the center frequency.
            double blockLow = pos[first] - pos[pos.Length - 1] / 2.0;
            // The span covers the chosen carriers plus the TX band extension on both sides. In
            // either block of the example, 200e3 plus twice the extension.
            span = pos[last] - pos[first] + 2.0 * OrfsMeasurement.TX_BAND_EXTENSION;
            // The start is one extension below the lowest chosen carrier, shifted by the center
            // frequency offset.
            sweptStartFreq = centerFreq + centerFreqOffset + blockLow - OrfsMeasurement.TX_BAND_EXTENSION;
        }

        // Span of one sub-block plus the close/far boundary on each side; future is the upper sub-block.
        public static void GetSpanForNonContiguousAdaptive(bool isFuture, int numOfCarriers, int breakPoint, double separation, double[] carrierInterval, out double span)
        {
            // Positions are taken as non-contiguous, so every step comes from carrierInterval and
            // the separation is not used.
            double[] pos = GetCarrierPositions(numOfCarriers, GsmCarrFreqAllocation.NonContiguous, breakPoint, separation, carrierInterval);
            // The break point is clamped to 1..carrier count so the indexing below stays in range.
            int b = Math.Max(1, Math.Min(breakPoint, pos.Length));
            // The future block runs from the break-point carrier to the last one; the past block
            // runs from carrier 0 to breakPoint-1.
            double width = isFuture ? pos[pos.Length - 1] - pos[Math.Min(b, pos.Length - 1)] : pos[b - 1] - pos[0];
            span = width + 2.0 * OrfsMeasurement.CLOSE_FAR_BOUNDARY;
        }

        private static double GetAbsCarrierFreq(IFrequencyParameterArray refCarrierFreqArray, int carrier, int refCarrier, double centerFreq)
        {
            // carrier is zero-based and refCarrier one-based. Frequencies are shifted so the
            // reference carrier sits at centerFreq.
            return refCarrierFreqArray[carrier].Value - refCarrierFreqArray[refCarrier - 1].Value + centerFreq;
        }

        // Absolute frequency of a point at an offset from the edge carriers of the region: a
        // positive offset counts from the upper edge, a negative one from the lower edge.
        public static double GetPointFrequency(double offset, GsmCarrFreqAllocation carrFreqAlloc, NonContiguousRegion region, IFrequencyParameterArray refCarrierFreqArray,
            int numOfCarriers, int breakPoint, int refCarrier, double centerFreq)
        {
            // Without a non-contiguous split, offsets count from the first and last carriers of
            // the whole allocation.
            int lower = 0, upper = numOfCarriers - 1;
            if (IsNonContiguous(carrFreqAlloc) && breakPoint > 0 && breakPoint < numOfCarriers)
            {
                // For inner and inter-carrier regions the edges swap: a positive offset counts up
                // from the last carrier below the gap, and a negative one counts down from the
                // first carrier above it, so both land in the gap.
                if (Equals(region, NonContiguousRegion.Inner) || Equals(region, NonContiguousRegion.InnerAdaptiveOrfs) || Equals(region, NonContiguousRegion.InterCarrier))
                {
                    lower = breakPoint;
                    upper = breakPoint - 1;
                }
                else if (IsUpperBlock(region)) lower = breakPoint;
                else if (Equals(region, NonContiguousRegion.Past) || Equals(region, NonContiguousRegion.Lower)) upper = breakPoint - 1;
            }
            // An offset of exactly 0 uses the lower edge carrier.
            int edge = offset > 0.0 ? upper : lower;
            return GetAbsCarrierFreq(refCarrierFreqArray, edge, refCarrier, centerFreq) + offset;
        }

        // Failed bands of a sub-block trace against its mask: runs of points above the mask, each
        // reported at its worst point with the offset from the nearer edge carrier.
        public static List<BandInfo> GetFailedbandInfoListForNarrowNonCont(ArraySegmentEx<double> spectrumTrace, ArraySegmentEx<double> limitMaskTrace, double span, int tracePoints,
            int numOfCarriers, bool isFuture, int breakPoint, IFrequencyParameterArray refCarrierFreqArray, int refCarrier, double centerFreq, bool cutOff)
        {
            var result = new List<BandInfo>();
            // Only points held by all three, the trace, the mask and tracePoints, are scanned.
            // Fewer than two points give an empty list.
            int n = Math.Min(tracePoints, Math.Min(spectrumTrace.Length, limitMaskTrace.Length));
            if (n < 2) return result;
            int lowCarr = isFuture ? breakPoint : 0, highCarr = isFuture ? numOfCarriers - 1 : breakPoint - 1;
            double lowEdge = GetAbsCarrierFreq(refCarrierFreqArray, lowCarr, refCarrier, centerFreq);
            double highEdge = GetAbsCarrierFreq(refCarrierFreqArray, highCarr, refCarrier, centerFreq);
            // The trace starts one close/far boundary below the block's lowest carrier. The step
            // uses tracePoints, not the clamped n.
            double start = lowEdge - OrfsMeasurement.CLOSE_FAR_BOUNDARY, step = span / (tracePoints - 1);
            BandInfo band = null;
            int bandStart = 0;
            // The loop runs one step past the last point, where failed is false, so a run that
            // reaches the trace end is still closed and added.
            for (int i = 0; i <= n; i++)
            {
                // Points whose mask is at or above NO_LIMIT are never counted as failures.
                bool failed = i < n && limitMaskTrace[i] < OrfsMeasurement.NO_LIMIT && spectrumTrace[i] > limitMaskTrace[i];
                double freq = start + i * step;
                if (failed)
                {
                    double delta = spectrumTrace[i] - limitMaskTrace[i];
                    if (band == null)
                    {
                        // A new run starts at its first failing point. Its worst point is updated
                        // only on a strictly larger excess, so ties keep the earlier frequency.
                        band = new BandInfo { DeltaPower = delta, WorstAbsFreq = freq };
                        bandStart = i;
                    }
                    else if (delta > band.DeltaPower)
                    {
                        band.DeltaPower = delta;
                        band.WorstAbsFreq = freq;
                    }
                }
                else if (band != null)
                {
                    // The band frequency is the middle of the run. For example, failing points
                    // 10..14 close at i 15, giving start + 12 × step.
                    band.AbsFreq = start + (bandStart + i - 1) / 2.0 * step;
                    // A band counts as inner when it lies on the gap side of the block: below
                    // lowEdge for the future block, above highEdge for the past block.
                    band.IsInner = isFuture ? band.AbsFreq < lowEdge : band.AbsFreq > highEdge;
                    // A band above highEdge gets a positive offset from it; any other band gets
                    // its offset from lowEdge, which is negative below that edge.
                    band.OffsetFreq = band.AbsFreq > highEdge ? band.AbsFreq - highEdge : band.AbsFreq - lowEdge;
                    result.Add(band);
                    band = null;
                }
            }
            if (cutOff)
            {
                // With cutOff, bands are ranked by excess, largest first, and only the allowed
                // number for the carrier count is kept.
                result.Sort((x, y) => y.DeltaPower.CompareTo(x.DeltaPower));
                int max = GsmCommonUtilities.GetMaxNumOfExceptionBands(numOfCarriers);
                if (result.Count > max) result.RemoveRange(max, result.Count - max);
            }
            return result;
        }

        // Mode of an exception band: 2 near a third-order intermod product, 1 elsewhere.
        private static int GetExceptionMode(BandInfo band, double[] interMod3rdOrderFreqList)
        {
            // The 600e3 width makes the check accept intermod products up to 300e3 away from the
            // band center.
            return IsWithinGivenBandCenteredAtCentreFreqOfIntermod(band.AbsFreq, 600e3, interMod3rdOrderFreqList) ? 2 : 1;
        }

        // Every failed band goes to adaptiveExceptionBand; the worst ones, up to the allowed number
        // of exception bands, become exceptions, split into the lower and upper side.
        private static void SplitExceptionBands(int numOfActiveCarriers, double[] interMod3rdOrderFreqList, List<BandInfo> failed,
            List<OrfsMeasurement.FreqExcepModeStruct> adaptiveExceptionBand, List<OrfsMeasurement.FreqExcepModeStruct> lowerExceptions,
            List<OrfsMeasurement.FreqExcepModeStruct> upperExceptions)
        {
            // The sort works on the joined list that Join returns, so the caller's lists keep
            // their order.
            failed.Sort((x, y) => y.DeltaPower.CompareTo(x.DeltaPower));
            int max = GsmCommonUtilities.GetMaxNumOfExceptionBands(numOfActiveCarriers);
            for (int i = 0; i < failed.Count; i++)
            {
                BandInfo b = failed[i];
                var item = new OrfsMeasurement.FreqExcepModeStruct(b.OffsetFreq, GetExceptionMode(b, interMod3rdOrderFreqList), b.IsInner, b.DeltaPower);
                adaptiveExceptionBand.Add(item);
                // Bands past the allowed number stay in adaptiveExceptionBand only.
                if (i >= max) continue;
                // The sign of the offset picks the side; an offset of exactly 0 goes to the lower
                // list. All output lists are appended to and never cleared.
                if (b.OffsetFreq > 0.0) upperExceptions.Add(item);
                else lowerExceptions.Add(item);
            }
        }

        private static List<BandInfo> Join(params List<BandInfo>[] lists)
        {
            var all = new List<BandInfo>();
            foreach (var l in lists)
            {
                // Null lists are skipped, so any failed-band list may be missing.
                if (l != null) all.AddRange(l);
            }
            return all;
        }

        public static void GetExceptionBandList(int numOfCarriers, int numOfActiveCarriers, double[] interMod3rdOrderFreqList, GsmRadioBand radioBand,
            GsmCarrFreqAllocation carrFreqAlloc, NonContiguousRegion region, IFrequencyParameterArray refCarrierFreqArray, int breakPoint, int refCarrier, double centerFreq,
            List<BandInfo> failedForNarrow, List<BandInfo> failedForWide, List<OrfsMeasurement.FreqExcepModeStruct> adaptiveExceptionBand,
            List<OrfsMeasurement.FreqExcepModeStruct> lowerExceptions, List<OrfsMeasurement.FreqExcepModeStruct> upperExceptions)
        {
            // Narrow and wide failures are ranked together and share one limit on the number of
            // exceptions.
            SplitExceptionBands(numOfActiveCarriers, interMod3rdOrderFreqList, Join(failedForNarrow, failedForWide), adaptiveExceptionBand, lowerExceptions, upperExceptions);
        }

        public static void GetExceptionBandList(int numOfCarriers, int numOfActiveCarriers, double[] interMod3rdOrderFreqList, GsmRadioBand radioBand,
            IFrequencyParameterArray refCarrierFreqArray, int breakPoint, int refCarrier, double centerFreq,
            List<BandInfo> failedForNarrowFuture, List<BandInfo> failedForNarrowPast, List<BandInfo> failedForWideFuture, List<BandInfo> failedForWidePast,
            List<OrfsMeasurement.FreqExcepModeStruct> adaptiveExceptionBand, List<OrfsMeasurement.FreqExcepModeStruct> lowerExceptions,
            List<OrfsMeasurement.FreqExcepModeStruct> upperExceptions, List<OrfsMeasurement.FreqExcepModeStruct> lowerNarrowExceptions,
            List<OrfsMeasurement.FreqExcepModeStruct> upperNarrowExceptions)
        {
            SplitExceptionBands(numOfActiveCarriers, interMod3rdOrderFreqList, Join(failedForNarrowFuture, failedForNarrowPast, failedForWideFuture, failedForWidePast),
                adaptiveExceptionBand, lowerExceptions, upperExceptions);
            var narrow = new List<OrfsMeasurement.FreqExcepModeStruct>();
            // The narrow-only ranking fills the separate narrow lower and upper lists. Its
            // adaptive list is local, so adaptiveExceptionBand receives each band only once, from
            // the call above.
            SplitExceptionBands(numOfActiveCarriers, interMod3rdOrderFreqList, Join(failedForNarrowFuture, failedForNarrowPast), narrow, lowerNarrowExceptions, upperNarrowExceptions);
        }

        // Re-limits the mask points within an exception band around each exception: lower offsets
        // count from lowEdge, upper offsets from highEdge.
        private static void ApplyExceptions(ArraySegmentEx<double> limitMaskTrace, double startFreq, double span, double lowEdge, double highEdge,
            double[] lowerFreqs, double[] upperFreqs, int[] lowerModes, int[] upperModes, double refPower, GsmMultiCarrierBtsClass btsClass)
        {
            int len = limitMaskTrace.Length;
            // Without two points or a positive span, no frequency can be mapped to an index.
            if (len < 2 || span <= 0.0) return;
            for (int side = 0; side < 2; side++)
            {
                double[] freqs = side == 0 ? lowerFreqs : upperFreqs;
                int[] modes = side == 0 ? lowerModes : upperModes;
                if (freqs == null || modes == null) continue;
                for (int i = 0; i < freqs.Length && i < modes.Length; i++)
                {
                    // Lower-side offsets are added to lowEdge and upper-side offsets to highEdge.
                    // Lower offsets are normally negative, so both sides move away from their
                    // edge.
                    double center = (side == 0 ? lowEdge : highEdge) + freqs[i];
                    // The window spans EXCEPTION_HALF_BAND on each side of the center. Indices
                    // clamp to the trace, so a window partly off the trace is cut short.
                    int from = GetIndexFromBandCenterFreq(center - EXCEPTION_HALF_BAND, startFreq, span, len);
                    int to = GetIndexFromBandCenterFreq(center + EXCEPTION_HALF_BAND, startFreq, span, len);
                    for (int j = from; j <= to; j++)
                    {
                        // Points are overwritten, not combined with the mask value already there.
                        SetLimitMaskTraceForException(limitMaskTrace, refPower, j, modes[i], btsClass);
                    }
                }
            }
        }

        private static double Abs(double[] carrierFreqs, int carrier, int refCarrier, double centerFreq)
        {
            // Both indices are clamped into the array, so an out-of-range carrier or reference
            // number reads the nearest end instead of throwing.
            int c = Math.Max(0, Math.Min(carrierFreqs.Length - 1, carrier));
            int r = Math.Max(0, Math.Min(carrierFreqs.Length - 1, refCarrier - 1));
            return carrierFreqs[c] - carrierFreqs[r] + centerFreq;
        }

        public static void CompensateTraceForException(ArraySegmentEx<double> spectrumTrace, ArraySegmentEx<double> spectrumTrace2, ArraySegmentEx<double> limitMaskTrace,
            ArraySegmentEx<double> limitMaskTrace2, GsmBtsClass btsClass, double span, bool widebandNoise, GsmCarrFreqAllocation carrFreqAlloc, NonContiguousRegion region,
            int numOfCarriers, int breakPoint, int refCarrier, ModAverage averageMethod, double centerFreq, double sweptStartFreq, double[] carrierFreqs,
            double[] lowerFreqs, double[] upperFreqs, int[] lowerModes, int[] upperModes, double refPower, GsmMultiCarrierBtsClass mcBtsClass)
        {
            if (carrierFreqs == null || carrierFreqs.Length == 0) return;
            // Exceptions count from the first and last carriers of the whole allocation.
            ApplyExceptions(limitMaskTrace, sweptStartFreq, span, Abs(carrierFreqs, 0, refCarrier, centerFreq), Abs(carrierFreqs, numOfCarriers - 1, refCarrier, centerFreq),
                lowerFreqs, upperFreqs, lowerModes, upperModes, refPower, mcBtsClass);
        }

        public static void CompensateNonContTraceForException(ArraySegmentEx<double> spectrumTrace, ArraySegmentEx<double> spectrumTrace2, ArraySegmentEx<double> spectrumTrace3,
            ArraySegmentEx<double> limitMaskTrace, ArraySegmentEx<double> limitMaskTrace2, ArraySegmentEx<double> limitMaskTrace3, GsmBtsClass btsClass, double span,
            bool widebandNoise, GsmCarrFreqAllocation carrFreqAlloc, NonContiguousRegion region, int numOfCarriers, int breakPoint, int refCarrier, ModAverage averageMethod,
            double centerFreq, double sweptStartFreq, double[] carrierFreqs, double[] outerLowerFreqs, double[] outerUpperFreqs, int[] outerLowerModes, int[] outerUpperModes,
            double[] innerLowerFreqs, double[] innerUpperFreqs, int[] innerLowerModes, int[] innerUpperModes, double refPower, GsmMultiCarrierBtsClass mcBtsClass)
        {
            // The caller must supply carrier frequencies; with none the traces are left unchanged.
            if (carrierFreqs == null || carrierFreqs.Length == 0) return;
            // Outer exceptions count from the outermost carriers, inner ones from the edges of the gap.
            ApplyExceptions(limitMaskTrace, sweptStartFreq, span, Abs(carrierFreqs, 0, refCarrier, centerFreq), Abs(carrierFreqs, numOfCarriers - 1, refCarrier, centerFreq),
                outerLowerFreqs, outerUpperFreqs, outerLowerModes, outerUpperModes, refPower, mcBtsClass);
            // Inner lower offsets count from the first carrier above the break and inner upper
            // offsets from the last one below it, so both reach into the gap. This pass runs after
            // the outer one, so it wins where windows overlap.
            ApplyExceptions(limitMaskTrace, sweptStartFreq, span, Abs(carrierFreqs, breakPoint, refCarrier, centerFreq), Abs(carrierFreqs, breakPoint - 1, refCarrier, centerFreq),
                innerLowerFreqs, innerUpperFreqs, innerLowerModes, innerUpperModes, refPower, mcBtsClass);
        }

        public static bool IsResultSummary(OrfsMeasurement.ViewSelection view)
        {
            // All four summary views count, so a view already chosen for another method is still
            // recognised and can be remapped.
            return view == OrfsMeasurement.ViewSelection.ResultSummary || view == OrfsMeasurement.ViewSelection.MultiOfstResult
                || view == OrfsMeasurement.ViewSelection.SingleOfstResult || view == OrfsMeasurement.ViewSelection.SweptResult;
        }

        private static bool IsCarrierInfo(OrfsMeasurement.ViewSelection view)
        {
            return view == OrfsMeasurement.ViewSelection.CarrierInfo || view == OrfsMeasurement.ViewSelection.MultiOfstCarrInfo
                || view == OrfsMeasurement.ViewSelection.SingleOfstCarrInfo || view == OrfsMeasurement.ViewSelection.SweptCarrInfo;
        }

        // The summary and carrier info views of the current method; other views pass unchanged.
        private static OrfsMeasurement.ViewSelection GetViewForMethod(MeasMethod method, OrfsMeasurement.ViewSelection view)
        {
            bool summary = IsResultSummary(view);
            // Views other than the summary and carrier-info ones are returned as they are.
            if (!summary && !IsCarrierInfo(view)) return view;
            // For example, Swept with CarrierInfo gives SweptCarrInfo, and SingleOffset with
            // MultiOfstResult gives SingleOfstResult. Any method not listed falls back to the
            // generic views.
            switch (method)
            {
                case MeasMethod.MultiOffset:
                    return summary ? OrfsMeasurement.ViewSelection.MultiOfstResult : OrfsMeasurement.ViewSelection.MultiOfstCarrInfo;
                case MeasMethod.SingleOffset:
                    return summary ? OrfsMeasurement.ViewSelection.SingleOfstResult : OrfsMeasurement.ViewSelection.SingleOfstCarrInfo;
                case MeasMethod.Swept:
                case MeasMethod.SweptSwitching:
                    return summary ? OrfsMeasurement.ViewSelection.SweptResult : OrfsMeasurement.ViewSelection.SweptCarrInfo;
                default:
                    return summary ? OrfsMeasurement.ViewSelection.ResultSummary : OrfsMeasurement.ViewSelection.CarrierInfo;
            }
        }

        public static void SetViewSelectionData(IEnumParameter<MeasMethod> measMethod, IIntParameter viewNumSelection, OrfsMeasurement.ViewSelection viewSelection)
        {
            // The integer parameter receives the numeric value of the mapped view.
            viewNumSelection.Value = (int)GetViewForMethod(measMethod.Value, viewSelection);
        }

        public static void SetViewSelectionData(IEnumParameter<MeasMethod> measMethod, IEnumParameter<OrfsMeasurement.ViewSelection> viewSelectionParam, OrfsMeasurement.ViewSelection viewSelection)
        {
            // Same mapping as the integer overload, stored as the enum itself.
            viewSelectionParam.Value = GetViewForMethod(measMethod.Value, viewSelection);
        }
    }
}
