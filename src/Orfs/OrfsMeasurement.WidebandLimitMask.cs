/*
 * Builds the modulation limit-mask trace for the wideband swept spectrum in m_limitMaskTrace, one
 * value per swept trace point, then merges narrowband adaptive masks and exception limits into it.
 * GenerateWidebandSweptLimitMask walks the trace from m_sweptStartFrequency in steps of
 * span/(points-1). For each point it picks the carrier to measure the offset from and looks up
 * GetTestLimit. It blanks points near intermod products and inside the carrier region, and hands
 * multi-carrier points to SetLimitMaskForBtsClass2 and SetLimitMaskForException.
 * IntegrateNarrowbandwithWideband, its ForCont variant and
 * SetWidebandSweptLimitMaskForExceptionForNonCont each rebuild the same frequency grid and carrier
 * mapping, so their indexes address the same points of the shared trace.
 */
using System;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.UI;
using Keysight.SA.Data;
using Agilent.Common.MemoryManager;
using BriroDor.Dsp;
using BriroDor.Application;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using BriroDor.Hooks;
using System.Resources;
using System.Windows.Forms;

namespace BriroDor.Measurements.Orfs {
    public partial class OrfsMeasurement : MeasurementBase {

        /// <summary>
        /// Generate limit mask trace for wideband swept spectrum
        /// </summary>
        private void GenerateWidebandSweptLimitMask(GsmCarrFreqAllocation carrFreqAllocation, MAC.Orfs.NonContiguousRegion nonContiguousRegion, bool isNoLimitSet = true, bool isApplied = false) {
            // Every limit is looked up in the modulation table. Element 0 of the GetTestLimit
            // result is added to a reference power, while element 1 is used as it stands as an
            // exception level.
            LimitTableMeasType limitMeasType = LimitTableMeasType.Modulation;
            var swepFreqTable20kHz = m_modSweptFrequencyTable;
            var offsetElements = this.m_ModOffsetElements;
            // The trace length sets the number of mask points. m_limitMaskTrace is written with
            // the same index, so it must hold at least this many entries.
            int tracePoints = m_macMeas.SweptSpectrumTrace.Length;

            // Reference power added to the relative limit at points away from intermod products.
            // Points near them use the 100k or 300k RBW reference power of m_actualRefCarrier
            // (1-based) instead.
            double power = m_sweptReferencePower.Value;  // dBm
            // Multi-carrier allowance added to the mask passed to SetLimitMaskForBtsClass2. It
            // stays 0 unless there is more than one active carrier.
            double ioiSuppressionByteRate = 0;
            int index = 0;
            // Ends each iteration as the higher of the relative limit (lefthandLimitMask) and the
            // exception limit for the current point.
            double limitMask = 0;
            double lefthandLimitMask = 0;
            double exceptionLimit = 0;

            // Carrier frequencies are mapped onto the trace by their distance from the reference
            // carrier plus m_centerFreq, so the reference carrier sits at m_centerFreq. The
            // boundaries enclose the region whose handling differs from the rest of the trace in
            // the write stage below.
            double lowerGhostBoundary, upperGhostBoundary, ghostCenterFreq, notGhostCenterFreq;
            // The carrier-choice branches use IsSingleCarrier, while the ioi allowance and the
            // write stage use isMultiCarrier together with the active carrier count.
            bool isMultiCarrier = GsmDefs.IsMultiCarrier((GsmBtsClass)m_btsClass.Value, m_numOfCarriers.Value);

            // With a single carrier both centres are m_centerFreq, so the region between the
            // boundaries is m_centerFreq ± CLOSE_FAR_BOUNDARY.
            if (GsmDefs.IsSingleCarrier((GsmBtsClass)m_btsClass.Value, m_numOfCarriers.Value)) {
                ghostCenterFreq = m_centerFreq.Value;
                notGhostCenterFreq = m_centerFreq.Value;
                lowerGhostBoundary = ghostCenterFreq - CLOSE_FAR_BOUNDARY;
                upperGhostBoundary = notGhostCenterFreq + CLOSE_FAR_BOUNDARY;
            } else if (carrFreqAllocation == GsmCarrFreqAllocation.NonContiguous 
                && nonContiguousRegion == MAC.Orfs.NonContiguousRegion.Inner) {
                // For the inner region of a non-contiguous allocation, notGhostCenterFreq is the
                // last carrier before the 1-based break point and ghostCenterFreq is the first
                // carrier after it. The boundaries move inward by CLOSE_FAR_BOUNDARY, so they
                // enclose the gap between the two carrier blocks. Example: carriers 935.2, 935.4,
                // 937.0 and 937.2 MHz, break point 2, reference carrier 1 and centre 935.2 MHz
                // give notGhost 935.4 MHz and ghost 937.0 MHz.
                notGhostCenterFreq = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                ghostCenterFreq = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                lowerGhostBoundary = notGhostCenterFreq + CLOSE_FAR_BOUNDARY;
                upperGhostBoundary = ghostCenterFreq - CLOSE_FAR_BOUNDARY;
            } else {
                // Otherwise ghostCenterFreq is the first carrier and notGhostCenterFreq the last,
                // with boundaries CLOSE_FAR_BOUNDARY outside them, enclosing the whole carrier
                // block. Example: first carrier 2 MHz below the reference carrier and last carrier
                // 2 MHz above it, with m_centerFreq 900 MHz, give centres of 898 and 902 MHz.
                ghostCenterFreq = m_refCarrierFreqArray[0].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                notGhostCenterFreq = m_refCarrierFreqArray[m_numOfCarriers.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                lowerGhostBoundary = ghostCenterFreq - CLOSE_FAR_BOUNDARY;
                upperGhostBoundary = notGhostCenterFreq + CLOSE_FAR_BOUNDARY;
            }

            if (isMultiCarrier && m_numOfActiveCarriers > 1) {
                // 10·log10 of the active carrier count: 4 active carriers give about 6.02, and 8
                // give about 9.03.
                ioiSuppressionByteRate = 10 * Math.Log10(m_numOfActiveCarriers);
            }

            // freq is accumulated step by step instead of being computed from index, so point n
            // lies at start + n × spacing up to rounding. Example: a 10 MHz span over 1001 points
            // gives a 10 kHz step.
            double freq = m_sweptStartFrequency.Value;
            index = 0;
            double spacing = m_span.Value / (tracePoints - 1);
            while (index < tracePoints) {
                // Offset from the carrier chosen below. Points for which no carrier is chosen keep
                // 0.
                double offsetFreq = 0;
                // Single carrier: every point takes its offset from m_centerFreq with no intermod
                // checks. GetTestLimit is called twice, once for each element.
                if (GsmDefs.IsSingleCarrier((GsmBtsClass)m_btsClass.Value, m_numOfCarriers.Value)) {
                    offsetFreq = freq - m_centerFreq.Value;
                    lefthandLimitMask = power + GetTestLimit(limitMeasType, offsetFreq)[0];
                    exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                } else if (carrFreqAllocation == GsmCarrFreqAllocation.NonContiguous
                && nonContiguousRegion == MAC.Orfs.NonContiguousRegion.Inner) {
                    // Inner region: the gap is split at the midpoint of the two centres. The lower
                    // half measures offsets from the top carrier of the lower block, and the upper
                    // half from the bottom carrier of the upper block. Points outside the gap get
                    // NO_LIMIT.
                    if (lowerGhostBoundary <= freq && freq <= (ghostCenterFreq + notGhostCenterFreq) / 2) {
                        offsetFreq = freq - notGhostCenterFreq;
                        // Offsets beyond CLOSE_FAR2_BOUNDARY are tested first. The
                        // CLOSE_FAR_BOUNDARY branch therefore only sees offsets not beyond
                        // CLOSE_FAR2_BOUNDARY but at least CLOSE_FAR_BOUNDARY, and all smaller
                        // offsets get the plain limit.
                        if (Math.Abs(offsetFreq) > CLOSE_FAR2_BOUNDARY) {
                            // Near an intermod product, when the 600e3 band test passes, the 300e3
                            // test decides between the 300k RBW reference power and NO_LIMIT. If
                            // the 600e3 test fails but the 7 × 100e3 test passes, the point is
                            // also NO_LIMIT. Only points outside both bands use the swept
                            // reference power.
                            if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 600e3, m_interModFreqList)) {
                                if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 300e3, m_interModFreqList)) {
                                    lefthandLimitMask = m_sweptReferencePowerFor300kRbwArray[m_actualRefCarrier.Value - 1].Value + GetTestLimit(limitMeasType, offsetFreq)[0];
                                    exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                                } else {
                                    lefthandLimitMask = NO_LIMIT;
                                    exceptionLimit = NO_LIMIT;
                                }
                            } else if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 7 * 100e3, m_interModFreqList)) {
                                lefthandLimitMask = NO_LIMIT;
                                exceptionLimit = NO_LIMIT;
                            } else {
                                lefthandLimitMask = power + GetTestLimit(limitMeasType, offsetFreq)[0];
                                exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                            }
                        } else if (Math.Abs(offsetFreq) >= CLOSE_FAR_BOUNDARY) {
                            // Between the two boundaries the same scheme applies, but with the 5 ×
                            // 100e3 band and the 100k RBW reference power in place of 300e3 and
                            // the 300k RBW power.
                            if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 600e3, m_interModFreqList)) {
                                if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 5 * 100e3, m_interModFreqList)) {
                                    lefthandLimitMask = m_sweptReferencePowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value + GetTestLimit(limitMeasType, offsetFreq)[0];
                                    exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                                } else {
                                    lefthandLimitMask = NO_LIMIT;
                                    exceptionLimit = NO_LIMIT;
                                }
                            } else if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 7 * 100e3, m_interModFreqList)) {
                                lefthandLimitMask = NO_LIMIT;
                                exceptionLimit = NO_LIMIT;
                            } else {
                                lefthandLimitMask = power + GetTestLimit(limitMeasType, offsetFreq)[0];
                                exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                            }
                        } else {
                            // Offsets closer than CLOSE_FAR_BOUNDARY skip the intermod checks and
                            // always use the swept reference power.
                            lefthandLimitMask = power + GetTestLimit(limitMeasType, offsetFreq)[0];
                            exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                        }
                    } else if ((ghostCenterFreq + notGhostCenterFreq) / 2 < freq && freq <= upperGhostBoundary) {
                        offsetFreq = freq - ghostCenterFreq;
                        if (Math.Abs(offsetFreq) > CLOSE_FAR2_BOUNDARY) {
                            if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 600e3, m_interModFreqList)) {
                                if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 300e3, m_interModFreqList)) {
                                    lefthandLimitMask = m_sweptReferencePowerFor300kRbwArray[m_actualRefCarrier.Value - 1].Value + GetTestLimit(limitMeasType, offsetFreq)[0];
                                    exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                                } else {
                                    lefthandLimitMask = NO_LIMIT;
                                    exceptionLimit = NO_LIMIT;
                                }
                            } else if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 7 * 100e3, m_interModFreqList)) {
                                lefthandLimitMask = NO_LIMIT;
                                exceptionLimit = NO_LIMIT;
                            } else {
                                lefthandLimitMask = power + GetTestLimit(limitMeasType, offsetFreq)[0];
                                exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                            }
                        } else if (Math.Abs(offsetFreq) >= CLOSE_FAR_BOUNDARY) {
                            if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 600e3, m_interModFreqList)) {
                                if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 5 * 100e3, m_interModFreqList)) {
                                    lefthandLimitMask = m_sweptReferencePowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value + GetTestLimit(limitMeasType, offsetFreq)[0];
                                    exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                                } else {
                                    lefthandLimitMask = NO_LIMIT;
                                    exceptionLimit = NO_LIMIT;
                                }
                            } else if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 7 * 100e3, m_interModFreqList)) {
                                lefthandLimitMask = NO_LIMIT;
                                exceptionLimit = NO_LIMIT;
                            } else {
                                lefthandLimitMask = power + GetTestLimit(limitMeasType, offsetFreq)[0];
                                exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                            }
                        } else {
                            lefthandLimitMask = power + GetTestLimit(limitMeasType, offsetFreq)[0];
                            exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                        }
                    } else {
                        // Outside the gap neither limit applies. The write stage also sets these
                        // points to NO_LIMIT when isNoLimitSet is true.
                        lefthandLimitMask = NO_LIMIT;
                        exceptionLimit = NO_LIMIT;
                    }
                } else {
                    // Contiguous or outer region: points below the first carrier take a negative
                    // offset from it, and points above the last carrier take a positive offset
                    // from it. Both sides use the same intermod scheme as the inner region.
                    if (freq < ghostCenterFreq) {
                        offsetFreq = freq - ghostCenterFreq;
                        if (Math.Abs(offsetFreq) > CLOSE_FAR2_BOUNDARY) {
                            if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 600e3, m_interModFreqList)) {
                                if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 300e3, m_interModFreqList)) {
                                    lefthandLimitMask = m_sweptReferencePowerFor300kRbwArray[m_actualRefCarrier.Value - 1].Value + GetTestLimit(limitMeasType, offsetFreq)[0];
                                    exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                                } else {
                                    lefthandLimitMask = NO_LIMIT;
                                    exceptionLimit = NO_LIMIT;
                                }
                            } else if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 7 * 100e3, m_interModFreqList)) {
                                lefthandLimitMask = NO_LIMIT;
                                exceptionLimit = NO_LIMIT;
                            } else {
                                lefthandLimitMask = power + GetTestLimit(limitMeasType, offsetFreq)[0];
                                exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                            }
                        } else if (Math.Abs(offsetFreq) >= CLOSE_FAR_BOUNDARY) {
                            if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 600e3, m_interModFreqList)) {
                                if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 5 * 100e3, m_interModFreqList)) {
                                    lefthandLimitMask = m_sweptReferencePowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value + GetTestLimit(limitMeasType, offsetFreq)[0];
                                    exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                                } else {
                                    lefthandLimitMask = NO_LIMIT;
                                    exceptionLimit = NO_LIMIT;
                                }
                            } else if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 7 * 100e3, m_interModFreqList)) {
                                lefthandLimitMask = NO_LIMIT;
                                exceptionLimit = NO_LIMIT;
                            } else {
                                lefthandLimitMask = power + GetTestLimit(limitMeasType, offsetFreq)[0];
                                exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                            }
                        } else {
                            lefthandLimitMask = power + GetTestLimit(limitMeasType, offsetFreq)[0];
                            exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                        }
                    } else if (freq > notGhostCenterFreq) {
                        offsetFreq = freq - notGhostCenterFreq;
                        if (Math.Abs(offsetFreq) > CLOSE_FAR2_BOUNDARY) {
                            if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 600e3, m_interModFreqList)) {
                                if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 300e3, m_interModFreqList)) {
                                    lefthandLimitMask = m_sweptReferencePowerFor300kRbwArray[m_actualRefCarrier.Value - 1].Value + GetTestLimit(limitMeasType, offsetFreq)[0];
                                    exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                                } else {
                                    lefthandLimitMask = NO_LIMIT;
                                    exceptionLimit = NO_LIMIT;
                                }
                            } else if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 7 * 100e3, m_interModFreqList)) {
                                lefthandLimitMask = NO_LIMIT;
                                exceptionLimit = NO_LIMIT;
                            } else {
                                lefthandLimitMask = power + GetTestLimit(limitMeasType, offsetFreq)[0];
                                exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                            }
                        } else if (Math.Abs(offsetFreq) >= CLOSE_FAR_BOUNDARY) {
                            if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 600e3, m_interModFreqList)) {
                                if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 5 * 100e3, m_interModFreqList)) {
                                    lefthandLimitMask = m_sweptReferencePowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value + GetTestLimit(limitMeasType, offsetFreq)[0];
                                    exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                                } else {
                                    lefthandLimitMask = NO_LIMIT;
                                    exceptionLimit = NO_LIMIT;
                                }
                            } else if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(freq, 7 * 100e3, m_interModFreqList)) {
                                lefthandLimitMask = NO_LIMIT;
                                exceptionLimit = NO_LIMIT;
                            } else {
                                lefthandLimitMask = power + GetTestLimit(limitMeasType, offsetFreq)[0];
                                exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                            }
                        } else {
                            lefthandLimitMask = power + GetTestLimit(limitMeasType, offsetFreq)[0];
                            exceptionLimit = GetTestLimit(limitMeasType, offsetFreq)[1];
                        }
                    } else {
                        // Points from the first to the last carrier get NO_LIMIT. They also lie
                        // within the boundaries handled separately by the write stage.
                        lefthandLimitMask = NO_LIMIT;
                        exceptionLimit = NO_LIMIT;
                    }

                }

                // Keeps the higher value. Example: reference power -10 dBm with a relative limit
                // of -60 gives -70, and an exception limit of -65 raises the point to -65. Two
                // NO_LIMIT values leave NO_LIMIT.
                if (exceptionLimit > lefthandLimitMask) {
                    limitMask = exceptionLimit;
                } else {
                    limitMask = lefthandLimitMask;
                }

                // Inner non-contiguous multi-carrier: only points inside the gap, both boundaries
                // included, get a mask. Points outside it are set to NO_LIMIT when isNoLimitSet is
                // true, and otherwise keep whatever the trace already holds.
                if (isMultiCarrier 
                    && carrFreqAllocation == GsmCarrFreqAllocation.NonContiguous 
                    && nonContiguousRegion == MAC.Orfs.NonContiguousRegion.Inner) {
                    if (lowerGhostBoundary <= freq && freq <= upperGhostBoundary) {
                        if (m_numOfActiveCarriers > 1) {

                            // With more than one active carrier, the point goes to
                            // SetLimitMaskForBtsClass2 with the mask raised by
                            // ioiSuppressionByteRate, along with both intermod frequency lists.
                            // limitMask itself is not written directly on this path.
                            SetLimitMaskForBtsClass2(index, m_limitMaskTrace, power, limitMask + ioiSuppressionByteRate, freq, offsetFreq, limitMeasType, m_interModFreqList, m_interMod3rdOrderFreqList);

                            // Exceptions use the 100k RBW reference power of m_actualRefCarrier,
                            // with the lower or upper arrays chosen by the half of the gap.
                            // Adaptive exceptions are applied only when isApplied is true; any
                            // other exception type is always applied.
                            if (m_multiCarrierLimitException.Value) {
                                double refPower = m_sweptReferencePowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value;
                                if (lowerGhostBoundary <= freq && freq <= (ghostCenterFreq + notGhostCenterFreq) / 2) {
                                    if ((MAC.Orfs.TestLimitExceptionType)m_testLimitExceptionType.Value == MAC.Orfs.TestLimitExceptionType.Adaptive) {
                                        if (isApplied) {
                                            SetLimitMaskForException(index, m_limitMaskTrace, refPower, offsetFreq, m_exceptionLowerFreqArrayForAdaptive, m_exceptionLowerFreqBandModeArrayForAdaptive);
                                        }
                                    } else {
                                        SetLimitMaskForException(index, m_limitMaskTrace, refPower, offsetFreq, m_exceptionLowerFreqArray, m_exceptionLowerFreqBandModeArray);
                                    }
                                } else {
                                    if ((MAC.Orfs.TestLimitExceptionType)m_testLimitExceptionType.Value == MAC.Orfs.TestLimitExceptionType.Adaptive) {
                                        if (isApplied) {
                                            SetLimitMaskForException(index, m_limitMaskTrace, refPower, offsetFreq, m_exceptionUpperFreqArrayForAdaptive, m_exceptionUpperFreqBandModeArrayForAdaptive);
                                        }
                                    } else {
                                        SetLimitMaskForException(index, m_limitMaskTrace, refPower, offsetFreq, m_exceptionUpperFreqArray, m_exceptionUpperFreqBandModeArray);
                                    }
                                }
                            }
                        } else {
                            // A single active carrier writes the mask as it is, with no ioi
                            // allowance and no exceptions.
                            m_limitMaskTrace[index] = limitMask;
                        }
                    } else {
                        if (isNoLimitSet) {
                            m_limitMaskTrace[index] = NO_LIMIT;
                        }
                    }
                } else if (lowerGhostBoundary < freq && freq < upperGhostBoundary) {
                    if (isNoLimitSet) {
                        m_limitMaskTrace[index] = NO_LIMIT;
                    }
                } else {
                    // Outside the carrier region, a multi-carrier point goes through
                    // SetLimitMaskForBtsClass2 as in the gap. Exceptions are then chosen by side:
                    // points at or below lowerGhostBoundary use the lower arrays, and all others
                    // use the upper arrays.
                    if (isMultiCarrier && m_numOfActiveCarriers > 1) {

                        SetLimitMaskForBtsClass2(index, m_limitMaskTrace, power, limitMask + ioiSuppressionByteRate, freq, offsetFreq, limitMeasType, m_interModFreqList, m_interMod3rdOrderFreqList);

                        if (m_multiCarrierLimitException.Value) {
                            double refPower = m_sweptReferencePowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value;

                            if (freq <= lowerGhostBoundary) {
                                if ((MAC.Orfs.TestLimitExceptionType)m_testLimitExceptionType.Value == MAC.Orfs.TestLimitExceptionType.Adaptive) {
                                    if (isApplied) {
                                        SetLimitMaskForException(index, m_limitMaskTrace, refPower, offsetFreq, m_exceptionLowerFreqArrayForAdaptive, m_exceptionLowerFreqBandModeArrayForAdaptive);
                                    }
                                } else {
                                    SetLimitMaskForException(index, m_limitMaskTrace, refPower, offsetFreq, m_exceptionLowerFreqArray, m_exceptionLowerFreqBandModeArray);
                                }
                            } else {
                                if ((MAC.Orfs.TestLimitExceptionType)m_testLimitExceptionType.Value == MAC.Orfs.TestLimitExceptionType.Adaptive) {
                                    if (isApplied) {
                                        SetLimitMaskForException(index, m_limitMaskTrace, refPower, offsetFreq, m_exceptionUpperFreqArrayForAdaptive, m_exceptionUpperFreqBandModeArrayForAdaptive);
                                    }
                                } else {
                                    SetLimitMaskForException(index, m_limitMaskTrace, refPower, offsetFreq, m_exceptionUpperFreqArray, m_exceptionUpperFreqBandModeArray);
                                }
                            }
                        }
                    } else {
                        // Otherwise the mask is written directly. Exceptions are added only for
                        // BTS Class3 with multi-carrier exceptions on, using the same side,
                        // Adaptive and isApplied rules as above.
                        m_limitMaskTrace[index] = limitMask;

                        if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.Class3 && m_multiCarrierLimitException.Value) {
                            double refPower = m_sweptReferencePowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value;

                            if (freq <= lowerGhostBoundary) {
                                if ((MAC.Orfs.TestLimitExceptionType)m_testLimitExceptionType.Value == MAC.Orfs.TestLimitExceptionType.Adaptive) {
                                    if (isApplied) {
                                        SetLimitMaskForException(index, m_limitMaskTrace, refPower, offsetFreq, m_exceptionLowerFreqArrayForAdaptive, m_exceptionLowerFreqBandModeArrayForAdaptive);
                                    }
                                } else {
                                    SetLimitMaskForException(index, m_limitMaskTrace, refPower, offsetFreq, m_exceptionLowerFreqArray, m_exceptionLowerFreqBandModeArray);
                                }
                            } else {
                                if ((MAC.Orfs.TestLimitExceptionType)m_testLimitExceptionType.Value == MAC.Orfs.TestLimitExceptionType.Adaptive) {
                                    if (isApplied) {
                                        SetLimitMaskForException(index, m_limitMaskTrace, refPower, offsetFreq, m_exceptionUpperFreqArrayForAdaptive, m_exceptionUpperFreqBandModeArrayForAdaptive);
                                    }
                                } else {
                                    SetLimitMaskForException(index, m_limitMaskTrace, refPower, offsetFreq, m_exceptionUpperFreqArray, m_exceptionUpperFreqBandModeArray);
                                }
                            }

                        }
                    }
                }

                freq = freq + spacing;
                index++;
            }


        }

        /// <summary>
        /// Non-contiguous case: overwrites the trace points strictly inside each widened carrier
        /// block with narrowband adaptive values. m_limitMaskTrace2ForAdaptive feeds the block up
        /// to the break point and m_limitMaskTrace3ForAdaptive the block after it. Source values
        /// are taken in order, one per matching point, regardless of their own frequencies. Copying
        /// stops for a block once its source runs out, and points outside both blocks keep their
        /// wideband value.
        /// </summary>
        private void IntegrateNarrowbandwithWideband() {
            int tracePoints = m_macMeas.SweptSpectrumTrace.Length;
            double spacing = 0.0;
            int index = 0;
            // Both source indexes start at 1, so element 0 of each narrowband trace is never
            // copied. Example: a block covering 5 trace points with a source of length 4 copies
            // elements 1 to 3 into its first three points and leaves the other two unchanged.
            int boundrayIndex = 1;
            int boundrayIndex2 = 1;

            // The first pair bounds the block from the first carrier to the last carrier before
            // the break point. The second pair bounds the block from the first carrier after the
            // break point to the last carrier. Each edge is mapped onto the trace and widened by
            // CLOSE_FAR_BOUNDARY.
            double lowerGhostBoundary = m_refCarrierFreqArray[0].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value - CLOSE_FAR_BOUNDARY;
            double upperGhostBoundary = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value + CLOSE_FAR_BOUNDARY;
            double notGhostLowerBoundary = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value - CLOSE_FAR_BOUNDARY;
            double notGhostUpperBoundary = m_refCarrierFreqArray[m_numOfCarriers.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value + CLOSE_FAR_BOUNDARY;

            double freq = m_sweptStartFrequency.Value;  // Start frequency, Hz
            // Same grid as GenerateWidebandSweptLimitMask, so index addresses the same frequencies
            // there and here.
            spacing = m_span.Value / (tracePoints - 1);

            while (index < tracePoints) {
                // The lower block is tested first, so if the widened blocks overlap, the shared
                // points take values from m_limitMaskTrace2ForAdaptive.
                if (lowerGhostBoundary < freq && freq < upperGhostBoundary && boundrayIndex < m_limitMaskTrace2ForAdaptive.Length) {
                    m_limitMaskTrace[index] = this.m_limitMaskTrace2ForAdaptive[boundrayIndex++];
                } else if (notGhostLowerBoundary < freq && freq < notGhostUpperBoundary && boundrayIndex2 < m_limitMaskTrace3ForAdaptive.Length) {
                    m_limitMaskTrace[index] = this.m_limitMaskTrace3ForAdaptive[boundrayIndex2++];
                }
                freq = freq + spacing;
                index++;
            }
        }

        /// <summary>
        /// Contiguous counterpart: a single block from the first to the last carrier, widened by
        /// CLOSE_FAR_BOUNDARY, is filled in order from m_limitMaskTrace2ForAdaptive starting at
        /// element 1. Points outside the block, or past the end of the source, keep their wideband
        /// value.
        /// </summary>
        private void IntegrateNarrowbandwithWidebandForCont() {
            int tracePoints = m_macMeas.SweptSpectrumTrace.Length;
            double spacing = 0.0;
            int index = 0;
            int boundrayIndex = 1;

            double lowerGhostBoundary = m_refCarrierFreqArray[0].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value - CLOSE_FAR_BOUNDARY;
            double upperGhostBoundary = m_refCarrierFreqArray[m_numOfCarriers.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value + CLOSE_FAR_BOUNDARY;
            double freq = m_sweptStartFrequency.Value;  // Start frequency, Hz
            spacing = m_span.Value / (tracePoints - 1);

            while (index < tracePoints) {
                if (lowerGhostBoundary < freq && freq < upperGhostBoundary && boundrayIndex < m_limitMaskTrace2ForAdaptive.Length) {
                    m_limitMaskTrace[index] = this.m_limitMaskTrace2ForAdaptive[boundrayIndex++];
                }
                freq = freq + spacing;
                index++;
            }
        }

        /// <summary>
        /// Applies the adaptive exception arrays to the existing mask trace for a non-contiguous
        /// allocation. It uses a fixed 600e3 margin around the carriers in place of
        /// CLOSE_FAR_BOUNDARY. It does not check the exception type or an isApplied flag: it uses
        /// only the ForAdaptive arrays, and only while m_multiCarrierLimitException is set.
        /// </summary>
        private void SetWidebandSweptLimitMaskForExceptionForNonCont(bool isInner) {
            int tracePoints = m_macMeas.SweptSpectrumTrace.Length;
            double spacing = 0.0;
            int index = 0;

            double lowerGhostBoundary;
            double upperGhostBoundary;
            double ghostCenterFreq;
            double notGhostCenterFreq;
            // Inner: the region runs from 600e3 above the top carrier of the lower block to 600e3
            // below the bottom carrier of the upper block. Example: carriers at 935.4 and 937.0
            // MHz give a region from 936.0 to 936.4 MHz. Outer: the centres are the first and last
            // carriers, with boundaries 600e3 outside them.
            if (isInner) {
                notGhostCenterFreq = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                ghostCenterFreq = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                lowerGhostBoundary = notGhostCenterFreq + 600e3;
                upperGhostBoundary = ghostCenterFreq - 600e3;
            } else {
                ghostCenterFreq = m_refCarrierFreqArray[0].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                notGhostCenterFreq = m_refCarrierFreqArray[m_numOfCarriers.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                lowerGhostBoundary = ghostCenterFreq - 600e3;
                upperGhostBoundary = notGhostCenterFreq + 600e3;
            }

            double freq = m_sweptStartFrequency.Value;  // Start frequency, Hz
            spacing = m_span.Value / (tracePoints - 1);

            while (index < tracePoints) {
                double freqOffset = 0;
                if (isInner) {
                    // Only points inside the gap, both ends included, are changed. The midpoint
                    // split picks the carrier for the offset and the lower or upper arrays, the
                    // same way as the wideband pass.
                    if (lowerGhostBoundary <= freq && freq <= upperGhostBoundary && m_multiCarrierLimitException.Value) {
                        // The exception base is the 100k RBW reference power of m_actualRefCarrier
                        // (1-based), matching the wideband pass.
                        double refPower = m_sweptReferencePowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value;
                        if (lowerGhostBoundary <= freq && freq <= (ghostCenterFreq + notGhostCenterFreq) / 2) {
                            freqOffset = freq - notGhostCenterFreq;
                            SetLimitMaskForException(index, m_limitMaskTrace, refPower, freqOffset, m_exceptionLowerFreqArrayForAdaptive, m_exceptionLowerFreqBandModeArrayForAdaptive);
                        } else {
                            freqOffset = freq - ghostCenterFreq;
                            SetLimitMaskForException(index, m_limitMaskTrace, refPower, freqOffset, m_exceptionUpperFreqArrayForAdaptive, m_exceptionUpperFreqBandModeArrayForAdaptive);
                        }
                    }
                } else {
                    // Outer: only points outside the open interval between the boundaries are
                    // changed. Offsets are negative from the first carrier below it and positive
                    // from the last carrier above it.
                    if (!(lowerGhostBoundary < freq && freq < upperGhostBoundary)) {
                        if (m_multiCarrierLimitException.Value) {
                            double refPower = m_sweptReferencePowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value;

                            if (freq < ghostCenterFreq) {
                                freqOffset = freq - ghostCenterFreq;
                                SetLimitMaskForException(index, m_limitMaskTrace, refPower, freqOffset, m_exceptionLowerFreqArrayForAdaptive, m_exceptionLowerFreqBandModeArrayForAdaptive);
                            } else if (freq > notGhostCenterFreq) {
                                freqOffset = freq - notGhostCenterFreq;
                                SetLimitMaskForException(index, m_limitMaskTrace, refPower, freqOffset, m_exceptionUpperFreqArrayForAdaptive, m_exceptionUpperFreqBandModeArrayForAdaptive);

                            }
                        }
                    }
                }
                freq = freq + spacing;
                index++;
            }


        }

    }


}
