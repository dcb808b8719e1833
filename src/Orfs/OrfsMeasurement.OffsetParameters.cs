/*
 * Rebuilds the per-slot modulation and transmit offset setup for the ORFS measurement. For each
 * slot it sets the offset frequency, the carrier side it targets (Lower, Upper, Both or None),
 * exception flags, carrier RBWs and the RBW per offset. ResetOffsetParameters first picks a slot
 * budget, then branches on the offset-list mode. The table-driven modes merge fixed tables, user
 * offsets, exception bands and product frequencies into one sorted list, then walk it and split
 * far offsets into separate Lower and Upper slots when IsOffsetRbwDifferent reports differing
 * RBWs; Custom mode compacts the user's enabled entries. Two final passes assign each slot's RBW
 * from its frequency and target, reading the targets and exception flags written earlier. Results
 * go into the class's slot-indexed parameter arrays, bounded by m_actualMaxOffset, and
 * m_numModOffsets and m_numTransOffsets count the slots in use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Dsp;
using BriroDor.GpsaTypes;
using BriroDor.Types;
using static BriroDor.MAC.Orfs;
using Keysight.SA.Data;
using SiBase = BriroDor.InstInterfaces;
using BriroDor.MAC;


using Keysight.Ccl.Api.UI;

    namespace BriroDor.Measurements.Orfs
    {
        public partial class OrfsMeasurement : MeasurementBase
        {
            /// <summary>
            /// Fills the slots in a fixed order: frequencies first, then targets and exception data
            /// through SetModOffsetInfo, then lower and upper carrier RBWs, then per-offset RBWs.
            /// The last pass reads m_modOffsetRbwTarget and the exception flags set by the earlier
            /// steps, so the order must be kept.
            /// </summary>
            private void ResetOffsetParameters()
            {
                // The three product-frequency tables stay null unless GetImOffsetFreqList fills
                // them. Later code passes them on even when they may still be null, and the
                // contiguous merge loop guards its read with a null check for this reason.
                double[] centreFreqOfIntermodProductRbwTable = null;
                double[] centreFreqOfAdjacentModProductRbwTable = null;
                double[] centreFreqOfAdjacentTransProductRbwTable = null;

                // True for the Extended and Custom limit exception types. It feeds only the
                // slot-budget test below; later branches recompute the same test as
                // isLimitExceptionInRange.
                bool bTestLimitExceptionType = (TestLimitExceptionType)m_testLimitExceptionType.Value == TestLimitExceptionType.Extended || (TestLimitExceptionType)m_testLimitExceptionType.Value == TestLimitExceptionType.Custom;
                // Result of GsmDefs.IsMultiCarrier for the current BTS class and carrier count. It
                // decides whether the product tables are fetched and whether the non-contiguous
                // insensitive path can be taken.
                bool hasAdditionalCarriers = GsmDefs.IsMultiCarrier((GsmBtsClass)m_btsClass.Value, m_numOfCarriers.Value);

                // The budget is 41 slots only when four things hold: the multi-carrier limit
                // exception is on, the class is GsmBtsFrsEdgeX, the exception type is Extended or
                // Custom, and the list mode is LimitedCustom. Every other combination uses
                // NUM_OF_SCPI_TRACES. All loops, copies and splits below are bounded by
                // m_actualMaxOffset.
                if (!(m_multiCarrierLimitException.Value &&
                      (GsmBtsClass)m_btsClass.Value == GsmBtsClass.GsmBtsFrsEdgeX &&
                      bTestLimitExceptionType &&
                      (MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.LimitedCustom))
                {
                    m_actualMaxOffset = NUM_OF_SCPI_TRACES;
                }
                else
                {
                    m_actualMaxOffset = 41;
                }

                int rbwTablePos;
                // Auto, Extended, LimitedCustom and any unlisted value share the table-driven
                // case; only Custom takes the user-list case further down.
                switch ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value)
                {
                    case MultiOffsetFreqencyList.Auto:
                    case MultiOffsetFreqencyList.Extended:
                    case MultiOffsetFreqencyList.LimitedCustom:
                    default:
                        // rbwTablePos picks the column read from the two-column offset tables:
                        // column 0 for Extended and any unlisted mode, column 1 for Auto and
                        // LimitedCustom.
                        rbwTablePos = 0;
                        if ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.Auto ||
                            (MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.LimitedCustom)
                        {
                            rbwTablePos = 1;
                        }
                        int i, j;
                        double maxOffsetFreq1, minOffsetFreq1;
                        double minOffsetFreqForOutsideTx;
                        double maxOffsetFreqForOutsideTx;
                        // The list building, exception handling and side splitting below apply
                        // only to GsmBtsFrsEdgeX with StandardOrfs. FrsEdgeX with another method
                        // takes the simpler table copy further down, and other classes go straight
                        // to the counting pass.
                        if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.GsmBtsFrsEdgeX &&
                       ((MeasMethod)m_measMethod.Value == MeasMethod.StandardOrfs))
                        {
                            

                            // minOffsetFreq1 and maxOffsetFreq1 are carrier frequencies moved into
                            // a frame where the reference carrier sits on m_centerFreq;
                            // m_refCarrier is 1-based. Here they come from the carriers at
                            // m_carrFreqAllocBreakPoint - 1 and m_carrFreqAllocBreakPoint, so the
                            // break point must be at least 1. Example: reference carrier at 900.0
                            // MHz, centre 901.0 MHz and a carrier at 899.6 MHz give 899.6 - 900.0
                            // + 901.0 = 900.6 MHz.
                            if (hasAdditionalCarriers &&
                                (GsmCarrFreqAllocation)m_carrFreqAllocation.Value == GsmCarrFreqAllocation.NonContiguous &&
                                (NonContiguousRegion)m_nonContiguousRegion.Value == NonContiguousRegion.Insensitive)
                            {
                                maxOffsetFreq1 = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value].Value -
                                m_refCarrierFreqArray[m_refCarrier.Value - 1].Value +
                                m_centerFreq.Value;
                                minOffsetFreq1 = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value - 1].Value -
                               m_refCarrierFreqArray[m_refCarrier.Value - 1].Value +
                               m_centerFreq.Value;
                            }
                            else
                            {
                                // Otherwise the first carrier (index 0) and the last configured
                                // carrier (index m_numOfCarriers - 1) are used, in the same
                                // reference-carrier frame.
                                maxOffsetFreq1 = m_refCarrierFreqArray[0].Value -
                                m_refCarrierFreqArray[m_refCarrier.Value - 1].Value +
                                m_centerFreq.Value;
                                minOffsetFreq1 = m_refCarrierFreqArray[m_numOfCarriers.Value - 1].Value -
                               m_refCarrierFreqArray[m_refCarrier.Value - 1].Value +
                               m_centerFreq.Value;
                            }

                            // Fetches the intermod, adjacent-mod and adjacent-trans product
                            // frequency tables by ref. When hasAdditionalCarriers is false the
                            // call is skipped and all three stay null.
                            if (hasAdditionalCarriers)
                            {
                                GetImOffsetFreqList(ref centreFreqOfIntermodProductRbwTable, ref centreFreqOfAdjacentModProductRbwTable, ref centreFreqOfAdjacentTransProductRbwTable);
                            }

                            // Auto and LimitedCustom build a merged, sorted list and may split
                            // slots. Extended on this class skips the whole block, so its slot
                            // frequencies keep whatever they held before, and the counting pass
                            // works on those.
                            if ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.Auto ||
                                (MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.LimitedCustom)
                            {
                                // Non-contiguous allocation with an insensitive region: each side
                                // is kept or dropped by comparing against the midpoint between the
                                // two carriers either side of the break point.
                                if (hasAdditionalCarriers &&
                                   (GsmCarrFreqAllocation)m_carrFreqAllocation.Value == GsmCarrFreqAllocation.NonContiguous &&
                                   (NonContiguousRegion)m_nonContiguousRegion.Value == NonContiguousRegion.Insensitive)
                                {
                                    List<double> modOffsetList = new List<double>();

                                    // In LimitedCustom, slot 0 is the carrier at offset 0,
                                    // followed by the absolute value of each user offset, so -400
                                    // kHz and +400 kHz collapse to one 400 kHz entry. Contains
                                    // uses exact double equality, so only identical values are
                                    // dropped.
                                    if ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.LimitedCustom)
                                    {
                                        modOffsetList.Add(0);

                                        int customCount = m_limitedCustomOffsetList.Value.Length;
                                        for (int k = 0; k < customCount; k++)
                                        {
                                            double offsetFreq = Math.Abs((double)m_limitedCustomOffsetList.Value[k]);
                                            if (!modOffsetList.Contains(offsetFreq))
                                            {
                                                modOffsetList.Add(offsetFreq);
                                            }
                                        }

                                        modOffsetList.Sort();
                                    }
                                    else
                                    {
                                        // Copies one column of the non-contiguous table. Row 0 is
                                        // always taken, the first zero in a later row ends the
                                        // list, and at most m_actualMaxOffset rows are read.
                                        for (int m = 0; m < m_actualMaxOffset; m++)
                                        {
                                            if (m != 0 && m_modOffsetFrequencyTableForMCBTS_NonContiguous[m, rbwTablePos] == 0)
                                            {
                                                // End of list.
                                                break;
                                            }
                                            modOffsetList.Add(m_modOffsetFrequencyTableForMCBTS_NonContiguous[m, rbwTablePos]);
                                        }

                                        // With the limit exception on, the absolute values of the
                                        // custom exception bands are merged in, skipping exact
                                        // duplicates.
                                        if (m_multiCarrierLimitException.Value)
                                        {
                                            for (int k = 0; k < m_customExceptionBandList.Value.Length; k++)
                                            {
                                                double exceptionFreq = Math.Abs((double)m_customExceptionBandList.Value[k]);
                                                if (!modOffsetList.Contains(exceptionFreq))
                                                {
                                                    modOffsetList.Add(exceptionFreq);
                                                }
                                            }
                                        }

                                        // Merges the adjacent-trans product frequencies. In this
                                        // branch hasAdditionalCarriers is true, so
                                        // GetImOffsetFreqList has been called. Entries are added
                                        // as given, without Math.Abs.
                                        foreach (double interModOffsetFreq in centreFreqOfAdjacentTransProductRbwTable)
                                        {
                                            if (!modOffsetList.Contains(interModOffsetFreq))
                                            {
                                                modOffsetList.Add(interModOffsetFreq);
                                            }
                                        }

                                        // One sort after all merges puts table rows, exception
                                        // bands and product frequencies into a single ascending
                                        // order. The 0 entry stays first as long as no merged
                                        // value is negative.
                                        modOffsetList.Sort();
                                    }



                                    // Writes the list into the slot arrays, padding with zeros
                                    // past its end and dropping entries beyond m_actualMaxOffset.
                                    // Every slot is reset to Both with no exception and exception
                                    // mode 0, so SetModOffsetInfo below only has to mark the slots
                                    // that change.
                                    for (int n = 0; n < m_actualMaxOffset; n++)
                                    {
                                        if (n < modOffsetList.Count)
                                            m_modOffsetFrequency[n].Value = modOffsetList[n];
                                        else
                                            m_modOffsetFrequency[n].Value = 0;

                                        m_modOffsetRbwTarget[n].Value = TargetOffset.Both;
                                        m_isModOffsetException[n].Value = false;
                                        m_isModOffsetUpperException[n].Value = false;
                                        m_modOffsetExceptionMode[n].Value = 0;
                                        m_modOffsetUpperExceptionMode[n].Value = 0;
                                    }

                                    // These exception outputs are declared once for the whole
                                    // loop. Each IsOffsetRbwDifferent call therefore receives by
                                    // ref whatever the previous offset left in them.
                                    bool bExceptionForCentreFreqOfIntermodProducts = false;
                                    bool bExceptionForCentreFreqOfAdjacentModProducts = false;
                                    int exceptionTypeForCentreFreqOfIntermodProducts = 0;
                                    int exceptionTypeForCentreFreqOfadjacentModProducts = 0;

                                    // iTotal reads the snapshot one entry per iteration, while iC
                                    // advances two when a slot is split, so later entries shift
                                    // right. Example: with snapshot [0, 400 kHz, 1.8 MHz, 6 MHz],
                                    // if 1.8 MHz splits into slots 2 and 3, the next iteration has
                                    // iC = 4 and reads 6 MHz. Entries pushed past
                                    // m_actualMaxOffset are lost.
                                    int iTotal = 1;

                                    // Midpoint of minOffsetFreq1 and maxOffsetFreq1. Example:
                                    // 900.0 MHz and 910.0 MHz give 905.0 MHz. A 3 MHz offset
                                    // passes the Lower test (903.0 <= 905.0) and the Upper test
                                    // (907.0 >= 905.0). A 6 MHz offset fails both (906.0 and
                                    // 904.0), so with differing RBWs it ends up None.
                                    double maxCarrierFreq = (minOffsetFreq1 + maxOffsetFreq1) / 2;

                                    // The snapshot is needed because a split writes slot iC + 1
                                    // before that slot's original value has been read.
                                    double[] orgOffsetList = new double[m_actualMaxOffset];
                                    for (int ii = 0; ii < m_actualMaxOffset; ii++)
                                    {
                                        orgOffsetList[ii] = m_modOffsetFrequency[ii].Value;
                                    }

                                    // Slot 0 is the carrier and is never reassigned; each later
                                    // slot takes the next snapshot value.
                                    for (int iC = 1; iC < m_actualMaxOffset; iC++)
                                    {
                                        m_modOffsetFrequency[iC].Value = orgOffsetList[iTotal++];

                                        // Zero entries are padding and keep their reset values:
                                        // Both, with no exception.
                                        if (m_modOffsetFrequency[iC].Value != 0)
                                        {
                                            // Offsets above CLOSE_FAR2_BOUNDARY go through the
                                            // midpoint side tests. Offsets at or below it are
                                            // split or marked without any side test.
                                            if (m_modOffsetFrequency[iC].Value > CLOSE_FAR2_BOUNDARY)
                                            {
                                                // Check the operating mode.
                                                bool isLimitExceptionInRange = ((TestLimitExceptionType)m_testLimitExceptionType.Value == TestLimitExceptionType.Extended ||
                                                                                (TestLimitExceptionType)m_testLimitExceptionType.Value == TestLimitExceptionType.Custom);

                                                // Within this branch, this is the same combination
                                                // that set m_actualMaxOffset to 41: limit exception
                                                // on, LimitedCustom, and an Extended or Custom
                                                // exception type.
                                                if (m_multiCarrierLimitException.Value &&
                                                    (MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.LimitedCustom &&
                                                    isLimitExceptionInRange)
                                                {
                                                    bool bIsAdjChannelExpection = false;
                                                    bool bIsOffsetCheck = false;

                                                    // CheckOffsetSelection sets two flags from the
                                                    // user's limited custom offsets. Below, both flags
                                                    // true means both sides, only bIsAdjChannelExpection
                                                    // means Lower, and only bIsOffsetCheck means Upper.
                                                    // With neither set, the slot keeps its reset values.
                                                    CheckOffsetSelection(m_modOffsetFrequency[iC].Value,
                                                        m_limitedCustomOffsetList.Value,
                                                        ref bIsAdjChannelExpection,
                                                        ref bIsOffsetCheck);

                                                    // IsOffsetRbwDifferent reports whether this offset
                                                    // needs different RBWs on each side. It also fills
                                                    // the exception flags and types that every
                                                    // SetModOffsetInfo call below receives.
                                                    bool bIsRbwDifferent = IsOffsetRbwDifferent(m_modOffsetFrequency[iC].Value,
                                                        centreFreqOfIntermodProductRbwTable,
                                                        centreFreqOfAdjacentModProductRbwTable,
                                                        ref bExceptionForCentreFreqOfIntermodProducts,
                                                        ref bExceptionForCentreFreqOfAdjacentModProducts,
                                                        ref exceptionTypeForCentreFreqOfIntermodProducts,
                                                        ref exceptionTypeForCentreFreqOfadjacentModProducts);

                                                    // When the RBWs differ and both sides are selected,
                                                    // the slot is split into a Lower slot and an Upper
                                                    // copy in the next slot, each side only if its
                                                    // midpoint test passes.
                                                    if (bIsRbwDifferent  && bIsAdjChannelExpection && bIsOffsetCheck )
                                                    {
                                                        // A split needs slot iC + 1. On the last slot there
                                                        // is no room, so the offset is zeroed and drops out
                                                        // of the count.
                                                        if (iC < m_actualMaxOffset - 1)
                                                        {
                                                            if (minOffsetFreq1 + m_modOffsetFrequency[iC].Value <= maxCarrierFreq)
                                                            {
                                                                SetModOffsetInfo(iC, TargetOffset.Lower, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);

                                                                if (maxOffsetFreq1 - m_modOffsetFrequency[iC].Value >= maxCarrierFreq)
                                                                {
                                                                    // Copies the frequency into the next slot as the
                                                                    // Upper half, then skips that slot so the loop's
                                                                    // next write lands after it.
                                                                    m_modOffsetFrequency[iC + 1].Value = m_modOffsetFrequency[iC].Value;
                                                                    SetModOffsetInfo(iC + 1, TargetOffset.Upper, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                                    iC++;
                                                                }
                                                            }
                                                            else if (maxOffsetFreq1 - m_modOffsetFrequency[iC].Value >= maxCarrierFreq)
                                                            {
                                                                // Only the upper side passes its midpoint test, so
                                                                // the slot stays single and targets Upper.
                                                                SetModOffsetInfo(iC, TargetOffset.Upper, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                            }
                                                            else
                                                            {
                                                                // Neither side passes its midpoint test, so the
                                                                // frequency stays in place but the slot is marked
                                                                // None.
                                                                m_modOffsetRbwTarget[iC].Value = TargetOffset.None;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            m_modOffsetFrequency[iC].Value = 0;
                                                        }
                                                    }
                                                    else if (bIsAdjChannelExpection && bIsOffsetCheck)
                                                    {
                                                        // When the RBWs are the same, the slot is marked
                                                        // Both only if both midpoint tests pass. Otherwise
                                                        // it keeps the reset Both target with no exception
                                                        // info written.
                                                        if (minOffsetFreq1 + m_modOffsetFrequency[iC].Value <= maxCarrierFreq && maxOffsetFreq1 - m_modOffsetFrequency[iC].Value >= maxCarrierFreq)
                                                        {
                                                            SetModOffsetInfo(iC, TargetOffset.Both, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                        }
                                                    }
                                                    else if (bIsAdjChannelExpection)
                                                    {
                                                        // Only the lower side is selected: the slot is
                                                        // marked Lower when its midpoint test passes, and
                                                        // otherwise left at its reset values.
                                                        if (minOffsetFreq1 + m_modOffsetFrequency[iC].Value <= maxCarrierFreq)
                                                        {
                                                            SetModOffsetInfo(iC, TargetOffset.Lower, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                        }


                                                    }
                                                    else if (bIsOffsetCheck)
                                                    {
                                                        // Only the upper side is selected: the slot is
                                                        // marked Upper when its midpoint test passes, and
                                                        // otherwise left at its reset values.
                                                        if (maxOffsetFreq1 - m_modOffsetFrequency[iC].Value >= maxCarrierFreq)
                                                        {
                                                            SetModOffsetInfo(iC, TargetOffset.Upper, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Outside the LimitedCustom exception mode, only the
                                                    // RBW comparison drives splitting. It uses the same
                                                    // midpoint tests and the same last-slot zeroing as
                                                    // above.
                                                    bool bIsRbwDifferent = IsOffsetRbwDifferent(m_modOffsetFrequency[iC].Value,
                                                        centreFreqOfIntermodProductRbwTable,
                                                        centreFreqOfAdjacentModProductRbwTable,
                                                        ref bExceptionForCentreFreqOfIntermodProducts,
                                                        ref bExceptionForCentreFreqOfAdjacentModProducts,
                                                        ref exceptionTypeForCentreFreqOfIntermodProducts,
                                                        ref exceptionTypeForCentreFreqOfadjacentModProducts);

                                                    if (bIsRbwDifferent)
                                                    {
                                                        if (iC < m_actualMaxOffset - 1)
                                                        {
                                                            if (minOffsetFreq1 + m_modOffsetFrequency[iC].Value <= maxCarrierFreq)
                                                            {
                                                                SetModOffsetInfo(iC, TargetOffset.Lower, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);

                                                                if (maxOffsetFreq1 - m_modOffsetFrequency[iC].Value >= maxCarrierFreq)
                                                                {
                                                                    m_modOffsetFrequency[iC + 1].Value = m_modOffsetFrequency[iC].Value;
                                                                    SetModOffsetInfo(iC + 1, TargetOffset.Upper, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                                    iC++;
                                                                }
                                                            }
                                                            else if (maxOffsetFreq1 - m_modOffsetFrequency[iC].Value >= maxCarrierFreq)
                                                            {
                                                                SetModOffsetInfo(iC, TargetOffset.Upper, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                            }
                                                            else
                                                            {
                                                                m_modOffsetRbwTarget[iC].Value = TargetOffset.None;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            m_modOffsetFrequency[iC].Value = 0;
                                                        }
                                                    }
                                                    else if (m_multiCarrierLimitException.Value)
                                                    {
                                                        // Same RBW with the limit exception on: the slot
                                                        // stays a single Both slot carrying the exception
                                                        // info. With the exception off, the slot keeps its
                                                        // reset values.
                                                        SetModOffsetInfo(iC, TargetOffset.Both, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Offsets at or below CLOSE_FAR2_BOUNDARY use the
                                                // same selection flags but no midpoint tests.
                                                bool isLimitExceptionInRange = ((TestLimitExceptionType)m_testLimitExceptionType.Value == TestLimitExceptionType.Extended ||
                                                                                (TestLimitExceptionType)m_testLimitExceptionType.Value == TestLimitExceptionType.Custom);

                                                if (m_multiCarrierLimitException.Value &&
                                                    (MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.LimitedCustom &&
                                                    isLimitExceptionInRange)
                                                {
                                                    bool bIsAdjChannelExpection = false;
                                                    bool bIsOffsetCheck = false;

                                                    CheckOffsetSelection(m_modOffsetFrequency[iC].Value,
                                                        m_limitedCustomOffsetList.Value,
                                                        ref bIsAdjChannelExpection,
                                                        ref bIsOffsetCheck);

                                                    bool bIsRbwDifferent = IsOffsetRbwDifferent(m_modOffsetFrequency[iC].Value,
                                                        centreFreqOfIntermodProductRbwTable,
                                                        centreFreqOfAdjacentModProductRbwTable,
                                                        ref bExceptionForCentreFreqOfIntermodProducts,
                                                        ref bExceptionForCentreFreqOfAdjacentModProducts,
                                                        ref exceptionTypeForCentreFreqOfIntermodProducts,
                                                        ref exceptionTypeForCentreFreqOfadjacentModProducts);

                                                    // Splits only when the RBWs differ, both sides are
                                                    // selected and slot iC + 1 exists. Unlike the far
                                                    // path, the last slot is not zeroed; it falls
                                                    // through to the single-slot cases below.
                                                    if (bIsRbwDifferent && iC < m_actualMaxOffset - 1 && bIsAdjChannelExpection && bIsOffsetCheck )
                                                    {
                                                        SetModOffsetInfo(iC, TargetOffset.Lower, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);

                                                        m_modOffsetFrequency[iC + 1].Value = m_modOffsetFrequency[iC].Value;
                                                        SetModOffsetInfo(iC + 1, TargetOffset.Upper, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                        iC++;
                                                    }
                                                    else if (bIsAdjChannelExpection && bIsOffsetCheck)
                                                    {
                                                        SetModOffsetInfo(iC, TargetOffset.Both, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);

                                                    }
                                                    else if (bIsAdjChannelExpection)
                                                    {
                                                        SetModOffsetInfo(iC, TargetOffset.Lower, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);

                                                    }
                                                    else if (bIsOffsetCheck)
                                                    {
                                                        SetModOffsetInfo(iC, TargetOffset.Upper, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);

                                                    }
                                                }
                                                else
                                                {
                                                    // Outside the LimitedCustom exception mode, a close
                                                    // offset is split whenever the RBWs differ and a
                                                    // next slot exists. Otherwise it becomes one Both
                                                    // slot with the exception info.
                                                    bool bIsRbwDifferent = IsOffsetRbwDifferent(m_modOffsetFrequency[iC].Value,
                                                        centreFreqOfIntermodProductRbwTable,
                                                        centreFreqOfAdjacentModProductRbwTable,
                                                        ref bExceptionForCentreFreqOfIntermodProducts,
                                                        ref bExceptionForCentreFreqOfAdjacentModProducts,
                                                        ref exceptionTypeForCentreFreqOfIntermodProducts,
                                                        ref exceptionTypeForCentreFreqOfadjacentModProducts);

                                                    if (bIsRbwDifferent && iC < m_actualMaxOffset - 1)
                                                    {
                                                        SetModOffsetInfo(iC, TargetOffset.Lower, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);

                                                        m_modOffsetFrequency[iC + 1].Value = m_modOffsetFrequency[iC].Value;
                                                        SetModOffsetInfo(iC + 1, TargetOffset.Upper, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                        iC++;

                                                    }
                                                    else
                                                    {
                                                        SetModOffsetInfo(iC, TargetOffset.Both, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfAdjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                { // End of nonContiguous = InSensitive
                                    // Taken for every other case on this class and method: no
                                    // additional carriers, contiguous allocation, or a region
                                    // other than Insensitive. The list is built the same way, but
                                    // each side is tested against the radio band's Tx range
                                    // instead of a carrier midpoint.
                                    List<double> modOffsetList = new List<double>();

                                    // The LimitedCustom list is 0, then the absolute user offsets
                                    // without exact duplicates, sorted ascending.
                                    if ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.LimitedCustom)
                                    {
                                        modOffsetList.Add(0);

                                        int customCount = m_limitedCustomOffsetList.Value.Length;
                                        for (int k = 0; k < customCount; k++)
                                        {
                                            double offsetFreq = Math.Abs((double)m_limitedCustomOffsetList.Value[k]);
                                            if (!modOffsetList.Contains(offsetFreq))
                                            {
                                                modOffsetList.Add(offsetFreq);
                                            }
                                        }
                                        modOffsetList.Sort();
                                    }
                                    else
                                    {
                                        // Contiguous mode.
                                        if (m_numOfCarriers.Value == 1)
                                        {
                                            // Reads one column of the one-carrier or
                                            // multiple-carrier table, chosen by carrier count. Row
                                            // 0 is always taken and the first later zero ends the
                                            // list.
                                            for (int m = 0; m < m_actualMaxOffset; m++)
                                            {
                                                if (m != 0 && m_modOffsetFrequencyTableForMcWithOneCarrier[m, rbwTablePos] == 0)
                                                {
                                                    break;
                                                }
                                                modOffsetList.Add(m_modOffsetFrequencyTableForMcWithOneCarrier[m, rbwTablePos]);
                                            }
                                        }
                                        else
                                        {
                                            for (int m = 0; m < m_actualMaxOffset; m++)
                                            {
                                                if (m != 0 && m_modOffsetFrequencyTableForMcWithMultipleCarriers[m, rbwTablePos] == 0)
                                                {
                                                    break;
                                                }
                                                modOffsetList.Add(m_modOffsetFrequencyTableForMcWithMultipleCarriers[m, rbwTablePos]);
                                            }
                                        }

                                        // Exception bands are merged in as absolute values when
                                        // the limit exception is on.
                                        if (m_multiCarrierLimitException.Value)
                                        {
                                            for (int k = 0; k < m_customExceptionBandList.Value.Length; k++)
                                            {
                                                double exceptionFreq = Math.Abs((double)m_customExceptionBandList.Value[k]);
                                                if (!modOffsetList.Contains(exceptionFreq))
                                                {
                                                    modOffsetList.Add(exceptionFreq);
                                                }
                                            }
                                        }

                                        // The null check matters because this path is also reached
                                        // when hasAdditionalCarriers is false, in which case
                                        // GetImOffsetFreqList was not called.
                                        if (centreFreqOfAdjacentTransProductRbwTable != null)
                                        {
                                            foreach (double interModOffsetFreq in centreFreqOfAdjacentTransProductRbwTable)
                                            {
                                                if (!modOffsetList.Contains(interModOffsetFreq))
                                                {
                                                    modOffsetList.Add(interModOffsetFreq);
                                                }
                                            }
                                        }
                                        modOffsetList.Sort();
                                    }

                                    // Copies the list into the slots with zero padding and resets
                                    // the target and both exception flags. The two exception mode
                                    // fields are not reset on this path, so they keep their
                                    // previous values.
                                    for (int n = 0; n < m_actualMaxOffset; n++)
                                    {
                                        if (n < modOffsetList.Count)
                                            m_modOffsetFrequency[n].Value = modOffsetList[n];
                                        else
                                            m_modOffsetFrequency[n].Value = 0;

                                        m_modOffsetRbwTarget[n].Value = TargetOffset.Both;
                                        m_isModOffsetException[n].Value = false;
                                        m_isModOffsetUpperException[n].Value = false;
                                    }

                                    // Uses the same snapshot and read cursor as the insensitive
                                    // path: iTotal moves one entry per iteration, while iC moves
                                    // two on a split.
                                    int iC = 1;
                                    int iTotal = 1;
                                    double[] orgOffsetList = new double[m_actualMaxOffset];
                                    for (int ii = 0; ii < m_actualMaxOffset; ii++)
                                    {
                                        orgOffsetList[ii] = m_modOffsetFrequency[ii].Value;
                                    }

                                    for (iC = 1; iC < m_actualMaxOffset; iC++)
                                    {
                                        m_modOffsetFrequency[iC].Value = orgOffsetList[iTotal++];
                                        if (m_modOffsetFrequency[iC].Value != 0)
                                        {
                                            // Exception outputs are fresh for each offset on this
                                            // path, so one offset's exception info does not carry
                                            // into the next.
                                            bool bExceptionForCentreFreqOfIntermodProducts = false;
                                            bool bExceptionForCentreFreqOfadjacentModProducts = false;
                                            int exceptionTypeForCentreFreqOfIntermodProducts = 0;
                                            int exceptionTypeForCentreFreqOfadjacentModProducts = 0;

                                            // Far offsets keep a side only when the shifted edge
                                            // frequency stays within the radio band's Tx range,
                                            // widened by m_txBandExtensionForMC.
                                            if (m_modOffsetFrequency[iC].Value > CLOSE_FAR2_BOUNDARY)
                                            {
                                                // Check the operating mode.
                                                bool isLimitExceptionInRange = ((TestLimitExceptionType)m_testLimitExceptionType.Value == TestLimitExceptionType.Extended ||
                                                                                (TestLimitExceptionType)m_testLimitExceptionType.Value == TestLimitExceptionType.Custom);

                                                if (m_multiCarrierLimitException.Value &&
                                                    (MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.LimitedCustom &&
                                                    isLimitExceptionInRange)
                                                {
                                                    bool bIsAdjChannelExpection = false;
                                                    bool bIsOffsetCheck = false;

                                                    CheckOffsetSelection(m_modOffsetFrequency[iC].Value,
                                                        m_limitedCustomOffsetList.Value,
                                                        ref bIsAdjChannelExpection,
                                                        ref bIsOffsetCheck);

                                                    bool bIsRbwDifferent = IsOffsetRbwDifferent(m_modOffsetFrequency[iC].Value,
                                                        centreFreqOfIntermodProductRbwTable,
                                                        centreFreqOfAdjacentModProductRbwTable,
                                                        ref bExceptionForCentreFreqOfIntermodProducts,
                                                        ref bExceptionForCentreFreqOfadjacentModProducts,
                                                        ref exceptionTypeForCentreFreqOfIntermodProducts,
                                                        ref exceptionTypeForCentreFreqOfadjacentModProducts);

                                                    if (bIsRbwDifferent && bIsAdjChannelExpection && bIsOffsetCheck)
                                                    {
                                                        if (iC < m_actualMaxOffset - 1)
                                                        {
                                                            // Lower is kept when maxOffsetFreq1 - offset >=
                                                            // lowest Tx frequency - m_txBandExtensionForMC, and
                                                            // Upper when minOffsetFreq1 + offset <= highest Tx
                                                            // frequency + m_txBandExtensionForMC. Example:
                                                            // maxOffsetFreq1 = 935.0 MHz, a 12 MHz offset,
                                                            // lowest 925.0 MHz and extension 5 MHz give 923.0 >=
                                                            // 920.0, so the Lower slot is set.
                                                            minOffsetFreqForOutsideTx = GsmDefs.GetLowestFreqInTxBand((GsmRadioBand)m_radioBand.Value);
                                                            maxOffsetFreqForOutsideTx = GsmDefs.GetHighestFreqInTxBand((GsmRadioBand)m_radioBand.Value);

                                                            if (maxOffsetFreq1 - m_modOffsetFrequency[iC].Value >= minOffsetFreqForOutsideTx - m_txBandExtensionForMC.Value)
                                                            {
                                                                SetModOffsetInfo(iC, TargetOffset.Lower, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);

                                                                if (minOffsetFreq1 + m_modOffsetFrequency[iC].Value <= maxOffsetFreqForOutsideTx + m_txBandExtensionForMC.Value)
                                                                {
                                                                    // Copies the frequency into the next slot for the
                                                                    // Upper side, then advances iC past it.
                                                                    m_modOffsetFrequency[iC + 1].Value = m_modOffsetFrequency[iC].Value;
                                                                    SetModOffsetInfo(iC + 1, TargetOffset.Upper, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                                    iC++;
                                                                }
                                                            }
                                                            else if (minOffsetFreq1 + m_modOffsetFrequency[iC].Value <= maxOffsetFreqForOutsideTx + m_txBandExtensionForMC.Value)
                                                            {
                                                                SetModOffsetInfo(iC, TargetOffset.Upper, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                            }
                                                            else
                                                            {
                                                                // Both sides fall outside the widened Tx range, so
                                                                // the slot keeps its frequency but is marked None.
                                                                m_modOffsetRbwTarget[iC].Value = TargetOffset.None;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // On the last slot there is no room for the Upper
                                                            // copy, so the offset is zeroed.
                                                            m_modOffsetFrequency[iC].Value = 0;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // No split here. When both sides are selected, both
                                                        // Tx-range tests must pass; a single selected side
                                                        // needs only its own test. A slot that fails keeps
                                                        // its reset values.
                                                        minOffsetFreqForOutsideTx = GsmDefs.GetLowestFreqInTxBand((GsmRadioBand)m_radioBand.Value);
                                                        maxOffsetFreqForOutsideTx = GsmDefs.GetHighestFreqInTxBand((GsmRadioBand)m_radioBand.Value);

                                                        if (bIsOffsetCheck && bIsAdjChannelExpection)
                                                        {
                                                            if (maxOffsetFreq1 - m_modOffsetFrequency[iC].Value >= minOffsetFreqForOutsideTx - m_txBandExtensionForMC.Value &&
                                                                minOffsetFreq1 + m_modOffsetFrequency[iC].Value <= maxOffsetFreqForOutsideTx + m_txBandExtensionForMC.Value)
                                                                SetModOffsetInfo(iC, TargetOffset.Both, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                        }
                                                        else if (bIsAdjChannelExpection)
                                                        {
                                                            if (maxOffsetFreq1 - m_modOffsetFrequency[iC].Value >= minOffsetFreqForOutsideTx - m_txBandExtensionForMC.Value)
                                                                SetModOffsetInfo(iC, TargetOffset.Lower, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                        }
                                                        else if (bIsOffsetCheck &&
                                                                 minOffsetFreq1 + m_modOffsetFrequency[iC].Value <= maxOffsetFreqForOutsideTx + m_txBandExtensionForMC.Value)
                                                            SetModOffsetInfo(iC, TargetOffset.Upper, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);

                                                    }
                                                }
                                                else
                                                {
                                                    // Outside the LimitedCustom exception mode, the RBW
                                                    // comparison alone drives splitting, with the same
                                                    // Tx-range tests and last-slot zeroing.
                                                    bool bIsRbwDifferent = IsOffsetRbwDifferent(m_modOffsetFrequency[iC].Value,
                                                        centreFreqOfIntermodProductRbwTable,
                                                        centreFreqOfAdjacentModProductRbwTable,
                                                        ref bExceptionForCentreFreqOfIntermodProducts,
                                                        ref bExceptionForCentreFreqOfadjacentModProducts,
                                                        ref exceptionTypeForCentreFreqOfIntermodProducts,
                                                        ref exceptionTypeForCentreFreqOfadjacentModProducts);

                                                    if (bIsRbwDifferent)
                                                    {
                                                        if (iC < m_actualMaxOffset - 1)
                                                        {
                                                            minOffsetFreqForOutsideTx = GsmDefs.GetLowestFreqInTxBand((GsmRadioBand)m_radioBand.Value);
                                                            maxOffsetFreqForOutsideTx = GsmDefs.GetHighestFreqInTxBand((GsmRadioBand)m_radioBand.Value);

                                                            if (maxOffsetFreq1 - m_modOffsetFrequency[iC].Value >= minOffsetFreqForOutsideTx - m_txBandExtensionForMC.Value)
                                                            {
                                                                SetModOffsetInfo(iC, TargetOffset.Lower, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);

                                                                if (minOffsetFreq1 + m_modOffsetFrequency[iC].Value <= maxOffsetFreqForOutsideTx + m_txBandExtensionForMC.Value)
                                                                {
                                                                    m_modOffsetFrequency[iC + 1].Value = m_modOffsetFrequency[iC].Value;
                                                                    SetModOffsetInfo(iC + 1, TargetOffset.Upper, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                                    iC++;
                                                                }
                                                            }
                                                            else if (minOffsetFreq1 + m_modOffsetFrequency[iC].Value <= maxOffsetFreqForOutsideTx + m_txBandExtensionForMC.Value)
                                                            {
                                                                SetModOffsetInfo(iC, TargetOffset.Upper, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                            }
                                                            else
                                                            {
                                                                m_modOffsetRbwTarget[iC].Value = TargetOffset.None;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            m_modOffsetFrequency[iC].Value = 0;
                                                        }
                                                    }
                                                    else if (m_multiCarrierLimitException.Value)
                                                    {
                                                        // Same RBW with the limit exception on: one Both
                                                        // slot carrying exception info. With the exception
                                                        // off, the reset values stay.
                                                        SetModOffsetInfo(iC, TargetOffset.Both, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                    }
                                                }
                                            }
                                            else if (m_multiCarrierLimitException.Value)
                                            {
                                                bool isLimitExceptionInRange = ((TestLimitExceptionType)m_testLimitExceptionType.Value == TestLimitExceptionType.Extended ||
                                                                                (TestLimitExceptionType)m_testLimitExceptionType.Value == TestLimitExceptionType.Custom);

                                                // In the LimitedCustom exception mode, the slot is
                                                // split on differing RBWs when both sides are
                                                // selected and a next slot exists. Otherwise it
                                                // becomes Both, Lower or Upper from the selection
                                                // flags, with no range test.
                                                if ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.LimitedCustom &&
                                                    isLimitExceptionInRange)
                                                {
                                                    bool bIsAdjChannelExpection = false;
                                                    bool bIsOffsetCheck = false;

                                                    CheckOffsetSelection(m_modOffsetFrequency[iC].Value,
                                                        m_limitedCustomOffsetList.Value,
                                                        ref bIsAdjChannelExpection,
                                                        ref bIsOffsetCheck);

                                                    bool bIsRbwDifferent = IsOffsetRbwDifferent(m_modOffsetFrequency[iC].Value,
                                                        centreFreqOfIntermodProductRbwTable,
                                                        centreFreqOfAdjacentModProductRbwTable,
                                                        ref bExceptionForCentreFreqOfIntermodProducts,
                                                        ref bExceptionForCentreFreqOfadjacentModProducts,
                                                        ref exceptionTypeForCentreFreqOfIntermodProducts,
                                                        ref exceptionTypeForCentreFreqOfadjacentModProducts);

                                                    if (bIsRbwDifferent && iC < m_actualMaxOffset - 1 && bIsOffsetCheck && bIsAdjChannelExpection)
                                                    {
                                                        SetModOffsetInfo(iC, TargetOffset.Lower, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);

                                                        m_modOffsetFrequency[iC + 1].Value = m_modOffsetFrequency[iC].Value;
                                                        SetModOffsetInfo(iC + 1, TargetOffset.Upper, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                        iC++;
                                                    }
                                                    else if (bIsOffsetCheck && bIsAdjChannelExpection)
                                                        SetModOffsetInfo(iC, TargetOffset.Both, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                    else if (bIsAdjChannelExpection)
                                                        SetModOffsetInfo(iC, TargetOffset.Lower, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                    else if (bIsOffsetCheck)
                                                        SetModOffsetInfo(iC, TargetOffset.Upper, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);

                                                }
                                                else
                                                {
                                                    // Otherwise the slot is split on differing RBWs when
                                                    // a next slot exists, and is one Both slot if not.
                                                    bool bIsRbwDifferent = IsOffsetRbwDifferent(m_modOffsetFrequency[iC].Value,
                                                        centreFreqOfIntermodProductRbwTable,
                                                        centreFreqOfAdjacentModProductRbwTable,
                                                        ref bExceptionForCentreFreqOfIntermodProducts,
                                                        ref bExceptionForCentreFreqOfadjacentModProducts,
                                                        ref exceptionTypeForCentreFreqOfIntermodProducts,
                                                        ref exceptionTypeForCentreFreqOfadjacentModProducts);

                                                    if (bIsRbwDifferent && iC < m_actualMaxOffset - 1)
                                                    {
                                                        SetModOffsetInfo(iC, TargetOffset.Lower, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);

                                                        m_modOffsetFrequency[iC + 1].Value = m_modOffsetFrequency[iC].Value;
                                                        SetModOffsetInfo(iC + 1, TargetOffset.Upper, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                        iC++;
                                                    }
                                                    else
                                                        SetModOffsetInfo(iC, TargetOffset.Both, bExceptionForCentreFreqOfIntermodProducts, exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.GsmBtsFrsEdgeX)
                            {
                                // GsmBtsFrsEdgeX with a method other than StandardOrfs: copies the
                                // one-carrier or multiple-carrier table column straight into every
                                // slot and resets targets and exception data.
                                for (int iC = 0; iC < m_actualMaxOffset; iC++)
                                {
                                    if (m_numOfCarriers.Value == 1)
                                        m_modOffsetFrequency[iC].Value = m_modOffsetFrequencyTableForMcWithOneCarrier[iC, rbwTablePos];
                                    else
                                        m_modOffsetFrequency[iC].Value = m_modOffsetFrequencyTableForMcWithMultipleCarriers[iC, rbwTablePos];

                                    m_modOffsetRbwTarget[iC].Value = TargetOffset.Both;
                                    m_isModOffsetException[iC].Value = false;
                                    m_isModOffsetUpperException[iC].Value = false;
                                    m_modOffsetExceptionMode[iC].Value = 0;
                                    m_modOffsetUpperExceptionMode[iC].Value = 0;
                                }
                                // pos is the next slot to write as table rows 1 to 4 are laid out
                                // again with exception info.
                                int pos = 1;
                                if (m_multiCarrierLimitException.Value)
                                {
                                    // Declared outside the row loop, so each IsOffsetRbwDifferent
                                    // call receives the previous row's outputs by ref.
                                    bool bExceptionForCentreFreqOfIntermodProducts = false;
                                    bool bExceptionForCentreFreqOfadjacentModProducts = false;
                                    int exceptionTypeForCentreFreqOfIntermodProducts = 0;
                                    int exceptionTypeForCentreFreqOfadjacentModProducts = 0;
                                    // A row whose RBWs differ takes two slots (Lower, then Upper)
                                    // and pushes the later rows along, so up to eight slots from
                                    // slot 1 are rewritten. Slots from pos onward keep the table
                                    // values copied above. Example: if only row 2 splits, rows 1
                                    // to 4 fill slots 1 to 5 and pos ends at 6.
                                    for (int iC = 1; iC < 5; iC++)
                                    {
                                        double modFreq;
                                        if (m_numOfCarriers.Value == 1)
                                            modFreq = m_modOffsetFrequencyTableForMcWithOneCarrier[iC, rbwTablePos];
                                        else
                                            modFreq = m_modOffsetFrequencyTableForMcWithMultipleCarriers[iC, rbwTablePos];

                                        bool bIsRbwDifferent = IsOffsetRbwDifferent(modFreq,
                                                                                    centreFreqOfIntermodProductRbwTable,
                                                                                    centreFreqOfAdjacentModProductRbwTable,
                                                                                    ref bExceptionForCentreFreqOfIntermodProducts,
                                                                                    ref bExceptionForCentreFreqOfadjacentModProducts,
                                                                                    ref exceptionTypeForCentreFreqOfIntermodProducts,
                                                                                    ref exceptionTypeForCentreFreqOfadjacentModProducts);

                                        if (bIsRbwDifferent)
                                        {
                                            m_modOffsetFrequency[pos].Value = modFreq;
                                            SetModOffsetInfo(pos, TargetOffset.Lower, bExceptionForCentreFreqOfIntermodProducts,
                                                exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts,
                                                exceptionTypeForCentreFreqOfadjacentModProducts);
                                            pos++;

                                            m_modOffsetFrequency[pos].Value = modFreq;
                                            SetModOffsetInfo(pos, TargetOffset.Upper, bExceptionForCentreFreqOfIntermodProducts,
                                                exceptionTypeForCentreFreqOfIntermodProducts,
                                                bExceptionForCentreFreqOfadjacentModProducts, exceptionTypeForCentreFreqOfadjacentModProducts);
                                            pos++;
                                        }
                                        else
                                        {
                                            m_modOffsetFrequency[pos].Value = modFreq;
                                            SetModOffsetInfo(pos, TargetOffset.Both, bExceptionForCentreFreqOfIntermodProducts,
                                                exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts,
                                                exceptionTypeForCentreFreqOfadjacentModProducts);
                                            pos++;
                                        }
                                    }
                                }
                            }
                        }

                        // In the counting pass, FrsEdgeX with StandardOrfs derives each slot's
                        // lower and upper carrier RBW from the frequencies built above. Every
                        // other combination reloads its frequencies from tables.
                        m_numModOffsets.Value = 0;
                        for (int iC = 0; iC < m_actualMaxOffset; iC++)
                        {
                            // Cleared for every slot first, so only the StandardOrfs branch can
                            // set it.
                            m_isCarrRbwDifferent[iC].Value = false;

                            if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.GsmBtsFrsEdgeX &&
                                (MeasMethod)m_measMethod.Value == MeasMethod.StandardOrfs)
                            {

                                bool bExceptionModOffset = false;
                                bool bExceptionModUpperOffset = false;
                                // Exception flags count only when the limit exception is on;
                                // otherwise both sides get the computed RBW.
                                if (m_multiCarrierLimitException.Value)
                                {
                                    bExceptionModOffset = m_isModOffsetException[iC].Value;
                                    bExceptionModUpperOffset = m_isModOffsetUpperException[iC].Value;
                                }
                                // For modOffsetFreq
                                if (m_modCarrierRbwAuto.Value && bExceptionModOffset)
                                {
                                    // With auto carrier RBW and an exception on the lower side,
                                    // the lower RBW is fixed at 1e5 instead of CalcModCarrRbw
                                    // against the intermod table.
                                    m_modCarrRbw[iC].Value = 1e5;
                                }
                                else
                                {
                                    m_modCarrRbw[iC].Value = CalcModCarrRbw(m_modOffsetFrequency[iC].Value, centreFreqOfIntermodProductRbwTable);
                                }

                                // For modUpperOffsetFreq
                                if (m_modCarrierRbwAuto.Value && bExceptionModUpperOffset)
                                {
                                    m_modUpperCarrRbw[iC].Value = 1e5;
                                }
                                else
                                {
                                    // The upper RBW uses the adjacent-mod product table, while the
                                    // lower one uses the intermod table. Either table may be null
                                    // when no product tables were fetched.
                                    m_modUpperCarrRbw[iC].Value = CalcModCarrRbw(m_modOffsetFrequency[iC].Value, centreFreqOfAdjacentModProductRbwTable);
                                }

                                // Slots whose lower and upper carrier RBWs differ are flagged
                                // here.
                                if (m_modCarrRbw[iC].Value != m_modUpperCarrRbw[iC].Value)
                                {
                                    m_isCarrRbwDifferent[iC].Value = true;
                                }
                            }
                            else if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.GsmBtsFrsEdgeX && m_numOfCarriers.Value == 1)
                            {
                                m_modOffsetFrequency[iC].Value = m_modOffsetFrequencyTableForMcWithOneCarrier[iC, rbwTablePos];
                            }
                            else
                            {
                                m_modOffsetFrequency[iC].Value = m_modOffsetFrequencyTable[iC, rbwTablePos];
                            }

                            // Slot 0 always counts, and any other slot counts when nonzero. Zeroed
                            // slots are not removed, so the count is not the index of the last
                            // used slot when a zero sits in the middle.
                            if (iC == 0 || m_modOffsetFrequency[iC].Value != 0)
                                m_numModOffsets.Value++;
                        }

                        // Transmit offsets always come from m_transOffsetFrequencyTable in the
                        // chosen column and are counted the same way.
                        m_numTransOffsets.Value = 0;

                        for (int iC = 0; iC < m_actualMaxOffset; iC++)
                        {
                            // Set the values using the table of BTS.
                            m_transOffsetFrequency[iC].Value = m_transOffsetFrequencyTable[iC, rbwTablePos];
                            if (iC == 0 || m_transOffsetFrequency[iC].Value != 0)
                                m_numTransOffsets.Value++;
                        }
                        break;

                    // In Custom mode, slot 0 is the carrier, and its RBW comes from the first
                    // custom RBW entry, so that list must not be empty.
                    case MultiOffsetFreqencyList.Custom:
                        j = 1;
                        m_numModOffsets.Value = 1;
                        m_modOffsetFrequency[0].Value = 0;
                        m_modCarrRbw[0].Value = (double)m_customModResBwList.Value[0];

                        // Product tables are fetched only when exception info is needed for the
                        // custom offsets.
                        if (hasAdditionalCarriers && m_multiCarrierLimitException.Value)
                        {
                            GetImOffsetFreqList(ref centreFreqOfIntermodProductRbwTable, ref centreFreqOfAdjacentModProductRbwTable, ref centreFreqOfAdjacentTransProductRbwTable);
                        }
                        // Setting custom modulation offset list.
                        if (m_customModStateList.Value.Length > m_customModFreqList.Value.Length)
                            i = m_customModFreqList.Value.Length;
                        else
                            i = m_customModStateList.Value.Length;

                        // Reads only indices present in both the state and frequency lists.
                        // Enabled nonzero entries are compacted into consecutive slots from 1,
                        // keeping the user's sign. Example: frequencies [0, 200 kHz, 0, 400 kHz]
                        // with states [on, on, on, off] fill only slot 1 with 200 kHz, and
                        // m_numModOffsets ends at 2.
                        for (int iC = 1; iC < i; iC++)
                        {
                            if ((double)m_customModFreqList.Value[iC] != 0 &&
                                 (bool)m_customModStateList.Value[iC])
                            {
                                m_modOffsetFrequency[j].Value = (double)m_customModFreqList.Value[iC];

                                if (hasAdditionalCarriers && m_multiCarrierLimitException.Value)
                                {
                                    bool bExceptionForCentreFreqOfIntermodProducts = false;
                                    bool bExceptionForCentreFreqOfadjacentModProducts = false;
                                    int exceptionTypeForCentreFreqOfIntermodProducts = 0;
                                    int exceptionTypeForCentreFreqOfadjacentModProducts = 0;

                                    // With extra carriers and the limit exception on,
                                    // GetExceptionInfo supplies the exception data and the slot is
                                    // always marked Both; custom slots are never split.
                                    GetExceptionInfo(m_modOffsetFrequency[j].Value,
                                        centreFreqOfIntermodProductRbwTable, centreFreqOfAdjacentModProductRbwTable,
                                        ref bExceptionForCentreFreqOfIntermodProducts, ref bExceptionForCentreFreqOfadjacentModProducts,
                                        ref exceptionTypeForCentreFreqOfIntermodProducts, ref exceptionTypeForCentreFreqOfadjacentModProducts);

                                    SetModOffsetInfo(j, TargetOffset.Both, bExceptionForCentreFreqOfIntermodProducts,
                                        exceptionTypeForCentreFreqOfIntermodProducts, bExceptionForCentreFreqOfadjacentModProducts,
                                        exceptionTypeForCentreFreqOfadjacentModProducts);

                                }

                                // The carrier RBW for custom slots is computed against the
                                // m_interModOffsetFreqList field, not the local tables.
                                m_modCarrRbw[j].Value = CalcModCarrRbw(m_modOffsetFrequency[j].Value, m_interModOffsetFreqList);

                                m_numModOffsets.Value++;
                                // Slots from j onward are not cleared and keep earlier values;
                                // only the first m_numModOffsets slots are filled by this loop.
                                j++;
                            }
                        }

                        // Transmit offsets are compacted the same way, over indices present in
                        // both the trans state and trans frequency lists.
                        j = 1;
                        m_numTransOffsets.Value = 1;
                        m_transOffsetFrequency[0].Value = 0;


                        if (m_customTransStateList.Value.Length > m_customTransFreqList.Value.Length)
                            i = m_customTransFreqList.Value.Length;
                        else
                            i = m_customTransStateList.Value.Length;

                        for (int iC = 1; iC < i; iC++)
                        {
                            if ((double)m_customTransFreqList.Value[iC] != 0 &&
                                 (bool)m_customTransStateList.Value[iC])
                            {
                                m_transOffsetFrequency[j].Value = (double)m_customTransFreqList.Value[iC];
                                m_numTransOffsets.Value++;
                                j++;
                            }
                        }
                        break;
                }

                // Set the actual rbw where user can input
                int position = 0;
                // Assigns the per-offset modulation RBW. Table-driven modes pick the close, far or
                // far2 RBW from the slot's frequency and target. Custom copies the user's RBWs
                // with the same compaction as the frequency list, so each RBW slot lines up with
                // its frequency slot.
                for (int iC = 0; iC < m_actualMaxOffset; iC++)
                {
                    if ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value != MultiOffsetFreqencyList.Custom)
                    {
                        if (iC == 0)
                        {
                            // Slot 0 takes the carrier RBW setting.
                            m_modOffsetRbw[0].Value = m_modCarrierRbw.Value;
                        }
                        else
                        {
                            if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.GsmBtsFrsEdgeX &&
                                (MeasMethod)m_measMethod.Value == MeasMethod.StandardOrfs)
                            {
                                // An exception on either side forces the far RBW, ahead of any
                                // frequency test.
                                if (m_multiCarrierLimitException.Value &&
                                    (m_isModOffsetException[iC].Value ||
                                     m_isModOffsetUpperException[iC].Value))
                                {
                                    m_modOffsetRbw[iC].Value = m_modFarOffsetRbw.Value;
                                }
                                else
                                {
                                    // Below CLOSE_FAR_BOUNDARY the slot gets the close RBW, and
                                    // from CLOSE_FAR_BOUNDARY to CLOSE_FAR2_BOUNDARY inclusive it
                                    // gets the far RBW. Above that, the side decides between far2
                                    // and far.
                                    if (m_modOffsetFrequency[iC].Value < CLOSE_FAR_BOUNDARY)
                                    {
                                        m_modOffsetRbw[iC].Value = m_modCloseOffsetRbw.Value;
                                    }
                                    else
                                    {
                                        if (m_modOffsetFrequency[iC].Value <= CLOSE_FAR2_BOUNDARY &&
                                        m_modOffsetFrequency[iC].Value >= CLOSE_FAR_BOUNDARY)
                                        {
                                            m_modOffsetRbw[iC].Value = m_modFarOffsetRbw.Value;
                                        }
                                        else
                                        {
                                            if (m_modOffsetFrequency[iC].Value > CLOSE_FAR2_BOUNDARY)
                                            {
                                                // Far2 is chosen when
                                                // IsWithinGivenBandCenteredAtCentreFreqOfIntermod,
                                                // called with 600000, returns true for the offset.
                                                // Lower checks the intermod table, Upper the
                                                // adjacent-mod table, and Both or any other target
                                                // the m_interModOffsetFreqList field.
                                                switch ((TargetOffset)m_modOffsetRbwTarget[iC].Value)
                                                {
                                                    case TargetOffset.Lower:
                                                        {
                                                            if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(m_modOffsetFrequency[iC].Value,
                                                                                                    600000,
                                                                                                    centreFreqOfIntermodProductRbwTable))
                                                            {
                                                                m_modOffsetRbw[iC].Value = m_modFar2OffsetRbw.Value;
                                                            }
                                                            else
                                                            {
                                                                m_modOffsetRbw[iC].Value = m_modFarOffsetRbw.Value;
                                                            }
                                                            break;
                                                        }
                                                    case TargetOffset.Upper:
                                                        {
                                                            if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(m_modOffsetFrequency[iC].Value,
                                                                                                    600000,
                                                                                                    centreFreqOfAdjacentModProductRbwTable))
                                                            {
                                                                m_modOffsetRbw[iC].Value = m_modFar2OffsetRbw.Value;
                                                            }
                                                            else
                                                            {
                                                                m_modOffsetRbw[iC].Value = m_modFarOffsetRbw.Value;
                                                            }
                                                            break;
                                                        }
                                                    case TargetOffset.Both:
                                                    default:

                                                        if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(m_modOffsetFrequency[iC].Value,
                                                                                                    600000,
                                                                                                    m_interModOffsetFreqList))
                                                        {
                                                            m_modOffsetRbw[iC].Value = m_modFar2OffsetRbw.Value;
                                                        }
                                                        else
                                                        {
                                                            m_modOffsetRbw[iC].Value = m_modFarOffsetRbw.Value;
                                                        }
                                                        break;
                                                }
                                            }
                                            else
                                            {
                                                m_modOffsetRbw[iC].Value = 0;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Other classes and methods use the close RBW below
                                // CLOSE_FAR_BOUNDARY and the far RBW at or above it.
                                if (m_modOffsetFrequency[iC].Value < CLOSE_FAR_BOUNDARY)
                                {
                                    m_modOffsetRbw[iC].Value = m_modCloseOffsetRbw.Value;
                                }
                                else if (m_modOffsetFrequency[iC].Value >= CLOSE_FAR_BOUNDARY)
                                {
                                    m_modOffsetRbw[iC].Value = m_modFarOffsetRbw.Value;
                                }
                                else
                                {
                                    m_modOffsetRbw[iC].Value = 0;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Custom indices inside the RBW list are compacted by the same
                        // enabled-and-nonzero rule as the frequencies. Past the list's end, zero
                        // is written at the next position. Example: frequencies [0, 200 kHz, 0,
                        // 400 kHz], all enabled, with RBWs [30k, 30k, 30k, 100k] give slots 30k,
                        // 30k, 100k, then zeros.
                        if (iC < m_customModResBwList.Value.Length)
                        {
                            if (iC == 0)
                            {
                                m_modOffsetRbw[position].Value = (double)m_customModResBwList.Value[position];
                                ++position;
                            }
                            else
                            {
                                if (((double)m_customModFreqList.Value[iC] != 0) &&
                                     ((bool)m_customModStateList.Value[iC]))
                                {
                                    m_modOffsetRbw[position].Value = (double)m_customModResBwList.Value[iC];
                                    ++position;
                                }
                            }
                        }
                        else
                        {
                            m_modOffsetRbw[position].Value = 0;
                            ++position;
                        }
                    }
                }

                position = 0;
                // Transmit RBWs follow the same pattern: the carrier RBW in slot 0, then close or
                // far by CLOSE_FAR_BOUNDARY, or the compacted custom list.
                for (int iC = 0; iC < m_actualMaxOffset; iC++)
                {
                    if ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value != MultiOffsetFreqencyList.Custom)
                    {
                        if (iC == 0)
                        {
                            m_transOffsetRbw[0].Value = m_transCarrierRbw.Value;
                        }
                        else
                        {
                            if (m_transOffsetFrequency[iC].Value < CLOSE_FAR_BOUNDARY)
                            {
                                m_transOffsetRbw[iC].Value = m_transCloseOffsetRbw.Value;
                            }
                            else if (m_transOffsetFrequency[iC].Value >= CLOSE_FAR_BOUNDARY)
                            {
                                m_transOffsetRbw[iC].Value = m_transFarOffsetRbw.Value;
                            }
                            else
                            {
                                m_transOffsetRbw[iC].Value = 0;
                            }
                        }
                    }
                    else
                    {
                        // Custom transmit RBWs are compacted using the trans frequency and state
                        // lists, padding with zeros once iC passes the RBW list's length.
                        if (iC < m_customTransResBwList.Value.Length)
                        {
                            if (iC == 0)
                            {
                                m_transOffsetRbw[position].Value = (double)m_customTransResBwList.Value[position];
                                ++position;
                            }
                            else
                            {
                                if (((double)m_customTransFreqList.Value[iC] != 0) &&
                                     ((bool)m_customTransStateList.Value[iC]))
                                {
                                    m_transOffsetRbw[position].Value = (double)m_customTransResBwList.Value[iC];
                                    ++position;
                                }
                            }
                        }
                        else
                        {
                            m_transOffsetRbw[position].Value = 0;
                            ++position;
                        }
                    }
                }
            }

        }
    }
