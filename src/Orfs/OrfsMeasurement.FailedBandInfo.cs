/*
 * Compares a swept spectrum trace against a limit mask trace and gathers the frequency bands where
 * the spectrum is above the mask. Each variant first turns entries of the carrier frequency array
 * into reference frequencies, using the reference carrier and the center frequency. It then walks
 * the trace, converts each failing point into an offset from the nearest relevant carrier edge,
 * and snaps that offset to a 200 kHz band with GetBandFreq. Consecutive failures in one band merge
 * into the last BandInfo, which keeps the largest excess and where it occurred; a new band opens a
 * new entry. When the cutoff parameter is set, a scan loop stops once the list holds 40 entries.
 */
using System;
using System.Collections.Generic;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
    public partial class OrfsMeasurement : MeasurementBase
    {
        /// <summary>
        /// Wide-span scan that reads the allocation and region from the instance parameters. Unlike
        /// the overload below, a failing point that matches none of the offset branches keeps
        /// offset 0 and is still recorded, under band 0.
        /// </summary>
        private System.Collections.Generic.List<BriroDor.MAC.Orfs.BandInfo> GetFailedbandInfoListForWide()
        {
            // Entries are appended in sweep order, lowest frequency first.
            System.Collections.Generic.List<BriroDor.MAC.Orfs.BandInfo> failedBands = new System.Collections.Generic.List<BriroDor.MAC.Orfs.BandInfo>();
            // The point count comes from the swept trace held by m_macMeas, while values are read
            // from m_spectrumTrace and m_limitMaskTrace, so both of those must hold at least this
            // many points.
            int length = this.m_macMeas.SweptSpectrumTrace.Length;
            int index = 0;
            double startEdgeFreq;
            double stopEdgeFreq;
            double closeStartFreq;
            double closeStopFreq;
            // Inner region of a non-contiguous allocation: the edges are the carriers on either
            // side of the gap. Index arithmetic treats m_refCarrier and m_carrFreqAllocBreakPoint
            // as 1-based, so entry breakpoint-1 gives stopEdgeFreq and entry breakpoint gives
            // startEdgeFreq. Each entry is shifted by subtracting the reference carrier's entry
            // and adding the center frequency, which places the reference carrier at the center
            // frequency.
            if ((BriroDor.Types.GsmCarrFreqAllocation)((IDataObject)this.m_carrFreqAllocation).Value == BriroDor.Types.GsmCarrFreqAllocation.NonContiguous && (BriroDor.MAC.Orfs.NonContiguousRegion)((IDataObject)this.m_nonContiguousRegion).Value == BriroDor.MAC.Orfs.NonContiguousRegion.Inner)
            {
                stopEdgeFreq = ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value - 1]).Value - ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_refCarrier).Value - 1]).Value + ((IParameter<double>)this.m_centerFreq).Value;
                startEdgeFreq = ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value]).Value - ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_refCarrier).Value - 1]).Value + ((IParameter<double>)this.m_centerFreq).Value;
                // The close window runs from CLOSE_FAR_BOUNDARY above the lower gap edge to
                // CLOSE_FAR_BOUNDARY below the upper one; only failing points inside it get a
                // nonzero offset.
                closeStartFreq = stopEdgeFreq + CLOSE_FAR_BOUNDARY;
                closeStopFreq = startEdgeFreq - CLOSE_FAR_BOUNDARY;
            }
            else
            {
                // Outer or contiguous case: the edges are the first carrier and entry
                // numOfCarriers-1. Example: entries of -600 kHz, 0 and +600 kHz with reference
                // carrier 2 and center 900 MHz give startEdgeFreq 899.4 MHz and stopEdgeFreq 900.6
                // MHz.
                startEdgeFreq = ((IParameter<double>)this.m_refCarrierFreqArray[0]).Value - ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_refCarrier).Value - 1]).Value + ((IParameter<double>)this.m_centerFreq).Value;
                stopEdgeFreq = ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_numOfCarriers).Value - 1]).Value - ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_refCarrier).Value - 1]).Value + ((IParameter<double>)this.m_centerFreq).Value;
                closeStartFreq = startEdgeFreq - CLOSE_FAR_BOUNDARY;
                closeStopFreq = stopEdgeFreq + CLOSE_FAR_BOUNDARY;
            }
            double freq = ((IParameter<double>)this.m_sweptStartFrequency).Value;
            // Point spacing assumes the trace covers m_span evenly from m_sweptStartFrequency; for
            // example, 10 MHz over 1001 points gives 10 kHz per point. A one-point trace divides
            // by zero in double arithmetic, which gives an infinite or NaN step.
            double freqStep = ((IParameter<double>)this.m_span).Value / (double)(length - 1);
            // Holds the largest excess of the current band only; it is reset whenever a new entry
            // is started.
            double worstDelta = double.MinValue;
            // Holds the most recently added entry. Merging compares only against it, so a band
            // that recurs after a different band has intervened gets a fresh entry.
            BriroDor.MAC.Orfs.BandInfo bandInfo = (BriroDor.MAC.Orfs.BandInfo)null;
            // freq advances by freqStep at the bottom of each pass, which keeps it matched to
            // index; a break leaves before that advance.
            for (; index < length; ++index)
            {
                // Reset for every point so that an offset from an earlier point never carries
                // over.
                double offset = 0.0;
                if ((BriroDor.Types.GsmCarrFreqAllocation)((IDataObject)this.m_carrFreqAllocation).Value == BriroDor.Types.GsmCarrFreqAllocation.NonContiguous && (BriroDor.MAC.Orfs.NonContiguousRegion)((IDataObject)this.m_nonContiguousRegion).Value == BriroDor.MAC.Orfs.NonContiguousRegion.Inner)
                {
                    // A positive delta means the trace is above the mask. Points at or below the
                    // mask leave the current entry untouched.
                    double delta = this.m_spectrumTrace[index] - this.m_limitMaskTrace[index];
                    if (delta > 0.0)
                    {
                        // Points up to the gap midpoint are measured from the lower gap edge and
                        // get positive offsets. Points past the midpoint are measured from the
                        // upper gap edge and get negative offsets.
                        if (closeStartFreq <= freq && freq <= (stopEdgeFreq + startEdgeFreq) / 2.0)
                            offset = freq - stopEdgeFreq;
                        else if ((stopEdgeFreq + startEdgeFreq) / 2.0 < freq && freq <= closeStopFreq)
                            offset = freq - startEdgeFreq;
                        // Example: a point 530 kHz above the lower gap edge gives
                        // floor(2.65+0.5)=3, which is band 600 kHz.
                        double bandFreq = this.GetBandFreq(offset);
                        // Exact == on doubles works here because GetBandFreq yields integer
                        // multiples of 200 kHz computed the same way each time.
                        if (bandInfo != null && bandInfo.OffsetFreq == bandFreq)
                        {
                            // Only a strictly larger excess replaces the stored worst point, so on
                            // ties the earliest and lowest-frequency point is kept.
                            if (delta > worstDelta)
                            {
                                worstDelta = delta;
                                bandInfo.DeltaPower = delta;
                                // The worst frequency is converted back from the point's offset by
                                // GetPointFrequency rather than taken from freq.
                                bandInfo.WorstAbsFreq = this.GetPointFrequency(offset);
                            }
                        }
                        else
                        {
                            // AbsFreq is computed from the snapped band offset and WorstAbsFreq
                            // from the point's own offset, both through GetPointFrequency.
                            double absFreq = this.GetPointFrequency(bandFreq);
                            double worstAbsFreq = this.GetPointFrequency(offset);
                            worstDelta = delta;
                            bandInfo = new BriroDor.MAC.Orfs.BandInfo()
                            {
                                OffsetFreq = bandFreq,
                                AbsFreq = absFreq,
                                DeltaPower = delta,
                                WorstAbsFreq = worstAbsFreq,
                                IsInner = true
                            };
                            failedBands.Add(bandInfo);
                            // With the cutoff on, the for loop ends when the list reaches 40
                            // entries and the remaining points are not examined. Merges into an
                            // existing entry never reach this check.
                            if (((IParameter<bool>)this.m_multiCarrierLimitExceptionCutOff).Value && failedBands.Count >= 40)
                                break;
                        }
                    }
                }
                else
                {
                    // Covers contiguous allocations and any non-contiguous region other than
                    // Inner.
                    double delta = this.m_spectrumTrace[index] - this.m_limitMaskTrace[index];
                    if (delta > 0.0)
                    {
                        // Below the first carrier the offset is negative, and above the last
                        // carrier it is positive. Failing points between the edges keep offset 0
                        // and land in band 0.
                        if (freq < startEdgeFreq)
                            offset = freq - startEdgeFreq;
                        else if (freq > stopEdgeFreq)
                            offset = freq - stopEdgeFreq;
                        double bandFreq = this.GetBandFreq(offset);
                        if (bandInfo != null && bandInfo.OffsetFreq == bandFreq)
                        {
                            if (delta > worstDelta)
                            {
                                worstDelta = delta;
                                bandInfo.DeltaPower = delta;
                                bandInfo.WorstAbsFreq = this.GetPointFrequency(offset);
                            }
                        }
                        else
                        {
                            double absFreq = this.GetPointFrequency(bandFreq);
                            double worstAbsFreq = this.GetPointFrequency(offset);
                            worstDelta = delta;
                            bandInfo = new BriroDor.MAC.Orfs.BandInfo()
                            {
                                OffsetFreq = bandFreq,
                                AbsFreq = absFreq,
                                DeltaPower = delta,
                                WorstAbsFreq = worstAbsFreq,
                                IsInner = false
                            };
                            failedBands.Add(bandInfo);
                            if (((IParameter<bool>)this.m_multiCarrierLimitExceptionCutOff).Value && failedBands.Count >= 40)
                                break;
                        }
                    }
                }
                freq += freqStep;
            }
            // An empty list means that no point exceeded the mask.
            return failedBands;
        }

        /// <summary>
        /// The same wide scan, but the allocation and region come from the arguments. Absolute
        /// frequencies are computed by OrfsUtil.GetPointFrequency from those arguments and the
        /// carrier parameters. Failing points outside every offset branch are skipped rather than
        /// recorded under band 0, which is why this version uses a while loop with explicit
        /// advances.
        /// </summary>
        private System.Collections.Generic.List<BriroDor.MAC.Orfs.BandInfo> GetFailedbandInfoListForWide(BriroDor.Types.GsmCarrFreqAllocation carrFreqAllocation, BriroDor.MAC.Orfs.NonContiguousRegion nonContiguousRegion)
        {
            System.Collections.Generic.List<BriroDor.MAC.Orfs.BandInfo> failedBands = new System.Collections.Generic.List<BriroDor.MAC.Orfs.BandInfo>();
            int length = this.m_macMeas.SweptSpectrumTrace.Length;
            int index = 0;
            double startEdgeFreq;
            double stopEdgeFreq;
            double closeStartFreq;
            double closeStopFreq;
            if (carrFreqAllocation == BriroDor.Types.GsmCarrFreqAllocation.NonContiguous && nonContiguousRegion == BriroDor.MAC.Orfs.NonContiguousRegion.Inner)
            {
                // Same edge arithmetic as the parameterless overload, chosen by the arguments
                // instead of the stored allocation and region.
                stopEdgeFreq = ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value - 1]).Value - ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_refCarrier).Value - 1]).Value + ((IParameter<double>)this.m_centerFreq).Value;
                startEdgeFreq = ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value]).Value - ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_refCarrier).Value - 1]).Value + ((IParameter<double>)this.m_centerFreq).Value;
                closeStartFreq = stopEdgeFreq + CLOSE_FAR_BOUNDARY;
                closeStopFreq = startEdgeFreq - CLOSE_FAR_BOUNDARY;
            }
            else
            {
                startEdgeFreq = ((IParameter<double>)this.m_refCarrierFreqArray[0]).Value - ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_refCarrier).Value - 1]).Value + ((IParameter<double>)this.m_centerFreq).Value;
                stopEdgeFreq = ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_numOfCarriers).Value - 1]).Value - ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_refCarrier).Value - 1]).Value + ((IParameter<double>)this.m_centerFreq).Value;
                closeStartFreq = startEdgeFreq - CLOSE_FAR_BOUNDARY;
                closeStopFreq = stopEdgeFreq + CLOSE_FAR_BOUNDARY;
            }
            double freq = ((IParameter<double>)this.m_sweptStartFrequency).Value;
            double freqStep = ((IParameter<double>)this.m_span).Value / (double)(length - 1);
            double worstDelta = double.MinValue;
            BriroDor.MAC.Orfs.BandInfo bandInfo = (BriroDor.MAC.Orfs.BandInfo)null;
            while (index < length)
            {
                double offset = 0.0;
                if (carrFreqAllocation == BriroDor.Types.GsmCarrFreqAllocation.NonContiguous && nonContiguousRegion == BriroDor.MAC.Orfs.NonContiguousRegion.Inner)
                {
                    // Only a strictly positive excess counts as a failure.
                    double delta = this.m_spectrumTrace[index] - this.m_limitMaskTrace[index];
                    if (delta > 0.0)
                    {
                        if (closeStartFreq <= freq && freq <= (stopEdgeFreq + startEdgeFreq) / 2.0)
                            offset = freq - stopEdgeFreq;
                        else if ((stopEdgeFreq + startEdgeFreq) / 2.0 < freq && freq <= closeStopFreq)
                            offset = freq - startEdgeFreq;
                        else
                        {
                            // A failing point outside both windows is skipped. freq and index must
                            // both advance before continue, or the loop would revisit the same
                            // point forever.
                            freq += freqStep;
                            ++index;
                            continue;
                        }
                        double bandFreq = this.GetBandFreq(offset);
                        if (bandInfo != null && bandInfo.OffsetFreq == bandFreq)
                        {
                            if (delta > worstDelta)
                            {
                                worstDelta = delta;
                                bandInfo.DeltaPower = delta;
                                bandInfo.WorstAbsFreq = OrfsUtil.GetPointFrequency(offset, carrFreqAllocation, nonContiguousRegion, this.m_refCarrierFreqArray, ((IParameter<int>)this.m_numOfCarriers).Value, ((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value, ((IParameter<int>)this.m_refCarrier).Value, ((IParameter<double>)this.m_centerFreq).Value);
                            }
                        }
                        else
                        {
                            double absFreq = OrfsUtil.GetPointFrequency(bandFreq, carrFreqAllocation, nonContiguousRegion, this.m_refCarrierFreqArray, ((IParameter<int>)this.m_numOfCarriers).Value, ((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value, ((IParameter<int>)this.m_refCarrier).Value, ((IParameter<double>)this.m_centerFreq).Value);
                            double worstAbsFreq = OrfsUtil.GetPointFrequency(offset, carrFreqAllocation, nonContiguousRegion, this.m_refCarrierFreqArray, ((IParameter<int>)this.m_numOfCarriers).Value, ((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value, ((IParameter<int>)this.m_refCarrier).Value, ((IParameter<double>)this.m_centerFreq).Value);
                            worstDelta = delta;
                            bandInfo = new BriroDor.MAC.Orfs.BandInfo()
                            {
                                OffsetFreq = bandFreq,
                                AbsFreq = absFreq,
                                DeltaPower = delta,
                                WorstAbsFreq = worstAbsFreq,
                                IsInner = true
                            };
                            failedBands.Add(bandInfo);
                            // The break leaves the while loop directly, so the trailing advance is
                            // not needed.
                            if (((IParameter<bool>)this.m_multiCarrierLimitExceptionCutOff).Value && failedBands.Count >= 40)
                                break;
                        }
                    }
                }
                else
                {
                    double delta = this.m_spectrumTrace[index] - this.m_limitMaskTrace[index];
                    if (delta > 0.0)
                    {
                        if (freq < startEdgeFreq)
                            offset = freq - startEdgeFreq;
                        else if (freq > stopEdgeFreq)
                            offset = freq - stopEdgeFreq;
                        else
                        {
                            // Failing points between the first and last carrier edges are inside
                            // the occupied block and are not reported.
                            freq += freqStep;
                            ++index;
                            continue;
                        }
                        double bandFreq = this.GetBandFreq(offset);
                        if (bandInfo != null && bandInfo.OffsetFreq == bandFreq)
                        {
                            if (delta > worstDelta)
                            {
                                worstDelta = delta;
                                bandInfo.DeltaPower = delta;
                                bandInfo.WorstAbsFreq = OrfsUtil.GetPointFrequency(offset, carrFreqAllocation, nonContiguousRegion, this.m_refCarrierFreqArray, ((IParameter<int>)this.m_numOfCarriers).Value, ((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value, ((IParameter<int>)this.m_refCarrier).Value, ((IParameter<double>)this.m_centerFreq).Value);
                            }
                        }
                        else
                        {
                            double absFreq = OrfsUtil.GetPointFrequency(bandFreq, carrFreqAllocation, nonContiguousRegion, this.m_refCarrierFreqArray, ((IParameter<int>)this.m_numOfCarriers).Value, ((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value, ((IParameter<int>)this.m_refCarrier).Value, ((IParameter<double>)this.m_centerFreq).Value);
                            double worstAbsFreq = OrfsUtil.GetPointFrequency(offset, carrFreqAllocation, nonContiguousRegion, this.m_refCarrierFreqArray, ((IParameter<int>)this.m_numOfCarriers).Value, ((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value, ((IParameter<int>)this.m_refCarrier).Value, ((IParameter<double>)this.m_centerFreq).Value);
                            worstDelta = delta;
                            bandInfo = new BriroDor.MAC.Orfs.BandInfo()
                            {
                                OffsetFreq = bandFreq,
                                AbsFreq = absFreq,
                                DeltaPower = delta,
                                WorstAbsFreq = worstAbsFreq,
                                IsInner = false
                            };
                            failedBands.Add(bandInfo);
                            if (((IParameter<bool>)this.m_multiCarrierLimitExceptionCutOff).Value && failedBands.Count >= 40)
                                break;
                        }
                    }
                }
                // Normal advance for points that passed the mask or that were recorded or merged.
                freq += freqStep;
                ++index;
            }
            return failedBands;
        }

        /// <summary>
        /// Non-contiguous scan that sorts every failing point into one of four regions itself, so a
        /// single pass reports both outer and inner failures. The allocation stays NonContiguous,
        /// while the region variable is updated for each point and passed to
        /// OrfsUtil.GetPointFrequency. This keeps the absolute-frequency conversion matched to the
        /// region of the point being recorded.
        /// </summary>
        private System.Collections.Generic.List<BriroDor.MAC.Orfs.BandInfo> GetFailedbandInfoListForNonCont()
        {
            System.Collections.Generic.List<BriroDor.MAC.Orfs.BandInfo> failedBands = new System.Collections.Generic.List<BriroDor.MAC.Orfs.BandInfo>();
            int length = this.m_macMeas.SweptSpectrumTrace.Length;
            int index = 0;
            double gapHighFreq;
            double gapLowFreq;
            BriroDor.Types.GsmCarrFreqAllocation carrFreqAllocation = BriroDor.Types.GsmCarrFreqAllocation.NonContiguous;
            // Starting value only; each failing point sets the region before it is used.
            BriroDor.MAC.Orfs.NonContiguousRegion nonContiguousRegion = BriroDor.MAC.Orfs.NonContiguousRegion.Outer;
            // The gap edges are the carriers at entries breakpoint-1 and breakpoint, and the outer
            // edges are entry 0 and entry numOfCarriers-1. All are shifted so that the reference
            // carrier sits at the center frequency.
            gapLowFreq = ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value - 1]).Value - ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_refCarrier).Value - 1]).Value + ((IParameter<double>)this.m_centerFreq).Value;
            gapHighFreq = ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value]).Value - ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_refCarrier).Value - 1]).Value + ((IParameter<double>)this.m_centerFreq).Value;
            double firstCarrierFreq = ((IParameter<double>)this.m_refCarrierFreqArray[0]).Value - ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_refCarrier).Value - 1]).Value + ((IParameter<double>)this.m_centerFreq).Value;
            double lastCarrierFreq = ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_numOfCarriers).Value - 1]).Value - ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_refCarrier).Value - 1]).Value + ((IParameter<double>)this.m_centerFreq).Value;
            double freq = ((IParameter<double>)this.m_sweptStartFrequency).Value;
            double freqStep = ((IParameter<double>)this.m_span).Value / (double)(length - 1);
            // Reset together with each new entry, as in the wide scans.
            double worstDelta = double.MinValue;
            BriroDor.MAC.Orfs.BandInfo bandInfo = (BriroDor.MAC.Orfs.BandInfo)null;
            while (index < length)
            {
                double offset = 0.0;
                double delta = this.m_spectrumTrace[index] - this.m_limitMaskTrace[index];
                if (delta > 0.0)
                {
                    // Regions in order are: below the first carrier (outer), up to the gap
                    // midpoint (inner, measured from gapLowFreq), up to the last carrier (inner,
                    // measured from gapHighFreq), and above the last carrier (outer). The second
                    // test has no lower bound beyond the first test, so failures inside the lower
                    // carrier group get negative offsets from gapLowFreq. Likewise, failures
                    // inside the upper group get positive offsets from gapHighFreq.
                    if (freq < firstCarrierFreq)
                    {
                        offset = freq - firstCarrierFreq;
                        nonContiguousRegion = BriroDor.MAC.Orfs.NonContiguousRegion.Outer;
                    }
                    else if (freq <= (gapLowFreq + gapHighFreq) / 2.0)
                    {
                        // Example: with gap edges at 900.2 and 901.8 MHz the midpoint is 901.0
                        // MHz. A failure at 900.9 MHz gets offset +700 kHz, and floor(3.5+0.5)=4
                        // gives band 800 kHz.
                        offset = freq - gapLowFreq;
                        nonContiguousRegion = BriroDor.MAC.Orfs.NonContiguousRegion.Inner;
                    }
                    else if ((gapLowFreq + gapHighFreq) / 2.0 < freq && freq <= lastCarrierFreq)
                    {
                        offset = freq - gapHighFreq;
                        nonContiguousRegion = BriroDor.MAC.Orfs.NonContiguousRegion.Inner;
                    }
                    else if (freq > lastCarrierFreq)
                    {
                        offset = freq - lastCarrierFreq;
                        nonContiguousRegion = BriroDor.MAC.Orfs.NonContiguousRegion.Outer;
                    }
                    else
                    {
                        freq += freqStep;
                        ++index;
                        continue;
                    }
                    // Snapping happens before the comparison, so neighbouring failing points a few
                    // kHz apart usually share a band and merge.
                    double bandFreq = this.GetBandFreq(offset);
                    if (bandInfo != null && bandInfo.OffsetFreq == bandFreq)
                    {
                        if (delta > worstDelta)
                        {
                            worstDelta = delta;
                            bandInfo.DeltaPower = delta;
                            // The worst frequency is converted using the region of the point that
                            // produced it.
                            bandInfo.WorstAbsFreq = OrfsUtil.GetPointFrequency(offset, carrFreqAllocation, nonContiguousRegion, this.m_refCarrierFreqArray, ((IParameter<int>)this.m_numOfCarriers).Value, ((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value, ((IParameter<int>)this.m_refCarrier).Value, ((IParameter<double>)this.m_centerFreq).Value);
                        }
                    }
                    else
                    {
                        double absFreq = OrfsUtil.GetPointFrequency(bandFreq, carrFreqAllocation, nonContiguousRegion, this.m_refCarrierFreqArray, ((IParameter<int>)this.m_numOfCarriers).Value, ((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value, ((IParameter<int>)this.m_refCarrier).Value, ((IParameter<double>)this.m_centerFreq).Value);
                        double worstAbsFreq = OrfsUtil.GetPointFrequency(offset, carrFreqAllocation, nonContiguousRegion, this.m_refCarrierFreqArray, ((IParameter<int>)this.m_numOfCarriers).Value, ((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value, ((IParameter<int>)this.m_refCarrier).Value, ((IParameter<double>)this.m_centerFreq).Value);
                        worstDelta = delta;
                        bandInfo = new BriroDor.MAC.Orfs.BandInfo()
                        {
                            OffsetFreq = bandFreq,
                            AbsFreq = absFreq,
                            DeltaPower = delta,
                            WorstAbsFreq = worstAbsFreq,
                            IsInner = nonContiguousRegion == BriroDor.MAC.Orfs.NonContiguousRegion.Inner
                        };
                        failedBands.Add(bandInfo);
                        if (((IParameter<bool>)this.m_multiCarrierLimitExceptionCutOff).Value && failedBands.Count >= 40)
                            break;
                    }
                }
                freq += freqStep;
                ++index;
            }
            return failedBands;
        }

        /// <summary>
        /// Contiguous scan: only failing points below the first carrier or above the last are
        /// reported, each measured from the nearer outer carrier. The region stays Outer throughout
        /// and every entry has IsInner false.
        /// </summary>
        private System.Collections.Generic.List<BriroDor.MAC.Orfs.BandInfo> GetFailedbandInfoListForCont()
        {
            System.Collections.Generic.List<BriroDor.MAC.Orfs.BandInfo> failedBands = new System.Collections.Generic.List<BriroDor.MAC.Orfs.BandInfo>();
            int length = this.m_macMeas.SweptSpectrumTrace.Length;
            int index = 0;
            double firstCarrierFreq;
            double lastCarrierFreq;
            BriroDor.Types.GsmCarrFreqAllocation carrFreqAllocation = BriroDor.Types.GsmCarrFreqAllocation.Contiguous;
            BriroDor.MAC.Orfs.NonContiguousRegion nonContiguousRegion = BriroDor.MAC.Orfs.NonContiguousRegion.Outer;
            firstCarrierFreq = ((IParameter<double>)this.m_refCarrierFreqArray[0]).Value - ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_refCarrier).Value - 1]).Value + ((IParameter<double>)this.m_centerFreq).Value;
            lastCarrierFreq = ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_numOfCarriers).Value - 1]).Value - ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_refCarrier).Value - 1]).Value + ((IParameter<double>)this.m_centerFreq).Value;
            double freq = ((IParameter<double>)this.m_sweptStartFrequency).Value;
            double freqStep = ((IParameter<double>)this.m_span).Value / (double)(length - 1);
            double worstDelta = double.MinValue;
            BriroDor.MAC.Orfs.BandInfo bandInfo = (BriroDor.MAC.Orfs.BandInfo)null;
            while (index < length)
            {
                double offset = 0.0;
                double delta = this.m_spectrumTrace[index] - this.m_limitMaskTrace[index];
                if (delta > 0.0)
                {
                    if (freq < firstCarrierFreq)
                        offset = freq - firstCarrierFreq;
                    else if (freq > lastCarrierFreq)
                        offset = freq - lastCarrierFreq;
                    else
                    {
                        // freq and index advance together here as well, which keeps freq the
                        // frequency of point index.
                        freq += freqStep;
                        ++index;
                        continue;
                    }
                    double bandFreq = this.GetBandFreq(offset);
                    if (bandInfo != null && bandInfo.OffsetFreq == bandFreq)
                    {
                        if (delta > worstDelta)
                        {
                            worstDelta = delta;
                            bandInfo.DeltaPower = delta;
                            bandInfo.WorstAbsFreq = OrfsUtil.GetPointFrequency(offset, carrFreqAllocation, nonContiguousRegion, this.m_refCarrierFreqArray, ((IParameter<int>)this.m_numOfCarriers).Value, ((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value, ((IParameter<int>)this.m_refCarrier).Value, ((IParameter<double>)this.m_centerFreq).Value);
                        }
                    }
                    else
                    {
                        double absFreq = OrfsUtil.GetPointFrequency(bandFreq, carrFreqAllocation, nonContiguousRegion, this.m_refCarrierFreqArray, ((IParameter<int>)this.m_numOfCarriers).Value, ((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value, ((IParameter<int>)this.m_refCarrier).Value, ((IParameter<double>)this.m_centerFreq).Value);
                        double worstAbsFreq = OrfsUtil.GetPointFrequency(offset, carrFreqAllocation, nonContiguousRegion, this.m_refCarrierFreqArray, ((IParameter<int>)this.m_numOfCarriers).Value, ((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value, ((IParameter<int>)this.m_refCarrier).Value, ((IParameter<double>)this.m_centerFreq).Value);
                        worstDelta = delta;
                        bandInfo = new BriroDor.MAC.Orfs.BandInfo()
                        {
                            OffsetFreq = bandFreq,
                            AbsFreq = absFreq,
                            DeltaPower = delta,
                            WorstAbsFreq = worstAbsFreq,
                            IsInner = false
                        };
                        failedBands.Add(bandInfo);
                        // Same cap as the other scans; the break skips the rest of the trace.
                        if (((IParameter<bool>)this.m_multiCarrierLimitExceptionCutOff).Value && failedBands.Count >= 40)
                            break;
                    }
                }
                freq += freqStep;
                ++index;
            }
            return failedBands;
        }

        /// <summary>
        /// Narrow-span scan that works on trace indexes rather than frequencies. The center point
        /// sweepPoints/2 is taken as the zero of the carrier frequency array, and each entry
        /// divided by the point spacing gives its index distance from there. The mask is checked
        /// only from 400 kHz beyond the relevant carrier outward, and offsets are built from the
        /// index distance plus or minus 400 kHz. The traces must hold at least sweepPoints values,
        /// and the derived indexes must fall inside them.
        /// </summary>
        private System.Collections.Generic.List<BriroDor.MAC.Orfs.BandInfo> GetFailedbandInfoListForNarrow(Agilent.Common.MemoryManager.ArraySegmentEx<double> spectrumTrace, Agilent.Common.MemoryManager.ArraySegmentEx<double> limitMaskTrace, double span, int sweepPoints)
        {
            // isMultiCarrier gates only the inner non-contiguous branch; every other case runs the
            // outer scan below.
            bool isMultiCarrier = BriroDor.MAC.GsmDefs.IsMultiCarrier((BriroDor.Types.GsmBtsClass)((IDataObject)this.m_btsClass).Value, ((IParameter<int>)this.m_numOfCarriers).Value);
            // For PrimaryAndSecondary only the first carrier entry is used, so both outer limits
            // come from entry 0.
            int carrierCount = (BriroDor.Types.GsmBtsClass)((IDataObject)this.m_btsClass).Value == BriroDor.Types.GsmBtsClass.PrimaryAndSecondary ? 1 : ((IParameter<int>)this.m_numOfCarriers).Value;
            System.Collections.Generic.List<BriroDor.MAC.Orfs.BandInfo> list = new System.Collections.Generic.List<BriroDor.MAC.Orfs.BandInfo>();
            int index = 0;
            int upperIndex = 0;
            int lowerIndex = 0;
            // Example: a 4 kHz spacing comes from a 4 MHz span over 1001 points.
            double freqStep = span / (double)(sweepPoints - 1);
            if (isMultiCarrier && (BriroDor.Types.GsmCarrFreqAllocation)((IDataObject)this.m_carrFreqAllocation).Value == BriroDor.Types.GsmCarrFreqAllocation.NonContiguous && (BriroDor.MAC.Orfs.NonContiguousRegion)((IDataObject)this.m_nonContiguousRegion).Value == BriroDor.MAC.Orfs.NonContiguousRegion.Inner)
            {
                // upperIndex sits 400 kHz below the carrier above the gap, and lowerIndex sits 400
                // kHz above the carrier below it. Floor(x+0.5) rounds halves up and Ceiling(x-0.5)
                // rounds halves down, so an exact half point rounds toward the neighbouring
                // carrier on both sides. Example with 1001 points at 4 kHz: carriers at 200 kHz
                // and 1.8 MHz give lowerIndex 500+150=650 and upperIndex 500+350=850.
                upperIndex = sweepPoints / 2 + (int)System.Math.Floor((((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value]).Value - 400000.0) / freqStep + 0.5);
                lowerIndex = sweepPoints / 2 + (int)System.Math.Ceiling((((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_carrFreqAllocBreakPoint).Value - 1]).Value + 400000.0) / freqStep - 0.5);
                index = 0;
                double worstDelta = double.MinValue;
                BriroDor.MAC.Orfs.BandInfo bandInfo = (BriroDor.MAC.Orfs.BandInfo)null;
                // The gap is split at the midpoint index, 750 in the example. The lower half is
                // measured from the carrier below the gap and the upper half from the carrier
                // above it.
                int midIndex = (upperIndex + lowerIndex) / 2;
                while (index <= midIndex)
                {
                    if (index >= lowerIndex)
                    {
                        // The values come from the trace arguments, not from the instance trace
                        // fields.
                        double delta = spectrumTrace[index] - limitMaskTrace[index];
                        if (delta > 0.0)
                        {
                            // The offset starts at +400 kHz at lowerIndex and grows by one spacing
                            // per point. In the example, index 700 gives 50×4 kHz+400 kHz = 600
                            // kHz.
                            double offset = (double)(index - lowerIndex) * freqStep + 400000.0;
                            double bandFreq = this.GetBandFreq(offset);
                            if (bandInfo != null && bandInfo.OffsetFreq == bandFreq)
                            {
                                if (delta > worstDelta)
                                {
                                    worstDelta = delta;
                                    bandInfo.DeltaPower = delta;
                                    bandInfo.WorstAbsFreq = this.GetPointFrequency(offset);
                                }
                            }
                            else
                            {
                                double absFreq = this.GetPointFrequency(bandFreq);
                                double worstAbsFreq = this.GetPointFrequency(offset);
                                worstDelta = delta;
                                bandInfo = new BriroDor.MAC.Orfs.BandInfo()
                                {
                                    OffsetFreq = bandFreq,
                                    AbsFreq = absFreq,
                                    DeltaPower = delta,
                                    WorstAbsFreq = worstAbsFreq,
                                    IsInner = true
                                };
                                list.Add(bandInfo);
                                // This break ends only the upward pass. The downward pass below
                                // still runs and checks the cap after its own additions, so with
                                // the cutoff set it can add one more entry after 40 is reached.
                                if (((IParameter<bool>)this.m_multiCarrierLimitExceptionCutOff).Value && list.Count >= 40)
                                    break;
                            }
                        }
                        ++index;
                    }
                    else
                        ++index;
                }
                // The second pass walks down from the last point and checks upperIndex down to
                // stopIndex, which equals midIndex, so both passes check the midpoint. bandInfo
                // and worstDelta carry over from the first pass.
                index = sweepPoints - 1;
                int stopIndex = (upperIndex + lowerIndex) / 2;
                while (index >= stopIndex)
                {
                    if (index > upperIndex)
                    {
                        // Points above upperIndex lie within 400 kHz of the carrier above the gap
                        // and are not checked.
                        --index;
                    }
                    else
                    {
                        double delta = spectrumTrace[index] - limitMaskTrace[index];
                        if (delta > 0.0)
                        {
                            // Offsets start at -400 kHz at upperIndex and become more negative
                            // toward the midpoint. In the example, index 800 gives -50×4 kHz-400
                            // kHz = -600 kHz.
                            double offset = (double)(index - upperIndex) * freqStep - 400000.0;
                            double bandFreq = this.GetBandFreq(offset);
                            if (bandInfo != null && bandInfo.OffsetFreq == bandFreq)
                            {
                                if (delta > worstDelta)
                                {
                                    worstDelta = delta;
                                    bandInfo.DeltaPower = delta;
                                    bandInfo.WorstAbsFreq = this.GetPointFrequency(offset);
                                }
                            }
                            else
                            {
                                double absFreq = this.GetPointFrequency(bandFreq);
                                double worstAbsFreq = this.GetPointFrequency(offset);
                                worstDelta = delta;
                                bandInfo = new BriroDor.MAC.Orfs.BandInfo()
                                {
                                    OffsetFreq = bandFreq,
                                    AbsFreq = absFreq,
                                    DeltaPower = delta,
                                    WorstAbsFreq = worstAbsFreq,
                                    IsInner = true
                                };
                                list.Add(bandInfo);
                                if (((IParameter<bool>)this.m_multiCarrierLimitExceptionCutOff).Value && list.Count >= 40)
                                    break;
                            }
                        }
                        --index;
                    }
                }
            }
            else
            {
                // upperIndex lies 400 kHz above the last used carrier and lowerIndex 400 kHz below
                // the first, with exact half points rounded away from the carriers. Example: a
                // single carrier at 0, with 1001 points at 4 kHz, gives upperIndex 500+100=600 and
                // lowerIndex 500-100=400.
                upperIndex = sweepPoints / 2 + (int)System.Math.Floor((((IParameter<double>)this.m_refCarrierFreqArray[carrierCount - 1]).Value + 400000.0) / freqStep + 0.5);
                lowerIndex = sweepPoints / 2 + (int)System.Math.Ceiling((((IParameter<double>)this.m_refCarrierFreqArray[0]).Value - 400000.0) / freqStep - 0.5);
                // The lower pass walks down from the center and checks lowerIndex down to 1,
                // because the loop condition stops before index 0.
                index = sweepPoints / 2;
                double worstDelta = double.MinValue;
                BriroDor.MAC.Orfs.BandInfo bandInfo = (BriroDor.MAC.Orfs.BandInfo)null;
                while (index > 0)
                {
                    if (index > lowerIndex)
                    {
                        // Points above lowerIndex lie within 400 kHz of the first carrier or
                        // inside the carrier block, so they are stepped over.
                        --index;
                    }
                    else
                    {
                        double delta = spectrumTrace[index] - limitMaskTrace[index];
                        if (delta > 0.0)
                        {
                            // The offset starts at -400 kHz at lowerIndex and grows more negative
                            // outward. In the example, index 350 gives -50×4 kHz-400 kHz = -600
                            // kHz.
                            double offset = (double)(index - lowerIndex) * freqStep - 400000.0;
                            double bandFreq = this.GetBandFreq(offset);
                            if (bandInfo != null && bandInfo.OffsetFreq == bandFreq)
                            {
                                if (delta > worstDelta)
                                {
                                    worstDelta = delta;
                                    bandInfo.DeltaPower = delta;
                                    bandInfo.WorstAbsFreq = this.GetPointFrequency(offset);
                                }
                            }
                            else
                            {
                                double absFreq = this.GetPointFrequency(bandFreq);
                                double worstAbsFreq = this.GetPointFrequency(offset);
                                worstDelta = delta;
                                bandInfo = new BriroDor.MAC.Orfs.BandInfo()
                                {
                                    OffsetFreq = bandFreq,
                                    AbsFreq = absFreq,
                                    DeltaPower = delta,
                                    WorstAbsFreq = worstAbsFreq,
                                    IsInner = false
                                };
                                list.Add(bandInfo);
                                // As in the inner branch, this break ends only the lower pass; the
                                // upper pass still runs and checks the cap after its own
                                // additions.
                                if (((IParameter<bool>)this.m_multiCarrierLimitExceptionCutOff).Value && list.Count >= 40)
                                    break;
                            }
                        }
                        --index;
                    }
                }
                // The upper pass restarts at the center and checks upperIndex through the last
                // point. bandInfo and worstDelta carry over from the lower pass.
                index = sweepPoints / 2;
                while (index < sweepPoints)
                {
                    if (index < upperIndex)
                    {
                        // Points below upperIndex lie within 400 kHz of the last used carrier or
                        // inside the carrier block and are skipped.
                        ++index;
                    }
                    else
                    {
                        double delta = spectrumTrace[index] - limitMaskTrace[index];
                        if (delta > 0.0)
                        {
                            // Offsets start at +400 kHz at upperIndex. In the example, index 650
                            // gives 50×4 kHz+400 kHz = 600 kHz.
                            double offset = (double)(index - upperIndex) * freqStep + 400000.0;
                            double bandFreq = this.GetBandFreq(offset);
                            if (bandInfo != null && bandInfo.OffsetFreq == bandFreq)
                            {
                                if (delta > worstDelta)
                                {
                                    worstDelta = delta;
                                    bandInfo.DeltaPower = delta;
                                    bandInfo.WorstAbsFreq = this.GetPointFrequency(offset);
                                }
                            }
                            else
                            {
                                double absFreq = this.GetPointFrequency(bandFreq);
                                double worstAbsFreq = this.GetPointFrequency(offset);
                                worstDelta = delta;
                                bandInfo = new BriroDor.MAC.Orfs.BandInfo()
                                {
                                    OffsetFreq = bandFreq,
                                    AbsFreq = absFreq,
                                    DeltaPower = delta,
                                    WorstAbsFreq = worstAbsFreq,
                                    IsInner = false
                                };
                                list.Add(bandInfo);
                                if (((IParameter<bool>)this.m_multiCarrierLimitExceptionCutOff).Value && list.Count >= 40)
                                    break;
                            }
                        }
                        ++index;
                    }
                }
            }
            // Entries follow scan order. In the outer case, the lower-side bands come first, from
            // the carrier outward, followed by the upper-side bands, also from the carrier
            // outward.
            return list;
        }

        /// <summary>
        /// Snaps an offset to the nearest multiple of 200 kHz, with exact halves rounding toward
        /// positive infinity. Examples: 250 kHz gives 200 kHz, 310 kHz gives 400 kHz, 700 kHz gives
        /// 800 kHz, and -300 kHz gives -200 kHz. The result is always an exact multiple, which lets
        /// the scans compare band offsets with ==.
        /// </summary>
        private double GetBandFreq(double freq)
        {
            return System.Math.Floor(freq / 200000.0 + 0.5) * 200000.0;
        }
    }
}
