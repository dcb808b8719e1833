/*
 * Turns the carrier layout, the intermod product frequencies and the lower/upper exception tables
 * into per-offset resolution-bandwidth decisions for the ORFS measurement. GetImOffsetFreqList
 * converts the 3rd-order intermod frequencies, and the 5th-order ones when the order is at least
 * 5, into sorted offset distances from the outer carrier edges. Those lists then feed
 * IsOffsetRbwDifferent and CalcModCarrRbw. IsOffsetRbwDifferent splits at CLOSE_FAR_BOUNDARY into
 * a narrow and a wide variant, and both consult the exception tables through GetExceptionInfo and
 * IsFreqException when multi-carrier limit exceptions are enabled. SetModOffsetInfo stores the
 * chosen side and exception data per offset index, and GetPointFrequency maps a signed offset to
 * an absolute frequency.
 */
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using System;
using System.Collections.Generic;
#region Keysight Using directives
using Keysight.Ccl.Api.UI;
#endregion
using Keysight.SA.Data;
using Keysight.Dca.Hooks;

#region Agilent Using directives
#endregion
using BriroDor.Application;

using static BriroDor.MAC.Orfs;

namespace BriroDor.Measurements.Orfs
{
	public partial class OrfsMeasurement : MeasurementBase
	{
		#region Compute Helper Methods
        /// <summary>
        /// Flags which sides of offsetFreq appear in listValue, where each entry is a signed offset
        /// (negative for lower, positive for upper). The flags are only ever set to true here and
        /// never cleared, so the caller must initialise them to false before the call.
        /// </summary>
        private void CheckOffsetSelection(double offsetFreq, ListValue listValue,
            ref bool isLowerOffsetSelected, ref bool isUpperOffsetSelected)
        {
            for (int i = 0; i < listValue.Length; i++)
            {
                double value = (double)listValue[i];
                // Exact floating-point equality is used, so a list entry of -400000 matches an
                // offsetFreq of 400000, but a value that differs by any rounding does not.
                if (offsetFreq == Math.Abs(value))
                {
                    // An entry of exactly 0.0 matches an offsetFreq of 0 but sets neither flag.
                    if (value < 0.0)
                    {
                        isLowerOffsetSelected = true;
                    }
                    if (value > 0.0)
                    {
                        isUpperOffsetSelected = true;
                    }
                }            
            }
        }

        private void GetImOffsetFreqList(ref double[] imLowerOffsetFreqList,
            ref double[] imUpperOffsetFreqList, ref double[] imBothOffsetFreqList)
        {
            // The outer carrier edges are absolute frequencies: a carrier's frequency relative to
            // the reference carrier, shifted by the center frequency.
            double lowerCarrV;
            double upperCarrV;

            if ((GsmCarrFreqAllocation)m_carrFreqAllocation.Value == GsmCarrFreqAllocation.NonContiguous &&
                (NonContiguousRegion)m_nonContiguousRegion.Value == NonContiguousRegion.InterCarrier)
            {

                // m_refCarrier is 1-based, hence the "- 1". In the inter-carrier region, the
                // "lower" edge comes from the entry at the break point and the "upper" edge from
                // the entry before it, so m_carrFreqAllocBreakPoint must be at least 1.
                lowerCarrV = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                upperCarrV = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
            }

            else
            {
                // In every other layout, the first and last carrier entries define the two edges.
                lowerCarrV = m_refCarrierFreqArray[0].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                upperCarrV = m_refCarrierFreqArray[m_numOfCarriers.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
            }
            
            double freq_lower = lowerCarrV;
            double freq_upper = upperCarrV;

            IFrequencyParameterArray[] imFreqArray = new IFrequencyParameterArray[] { m_interMod3rdOrderFreqArray, m_interMod5thOrderFreqArray };

            List<double> imOffsetFreqLowerList = new List<double>();
            List<double> imOffsetFreqUpperList = new List<double>();
            List<double> imOffsetFreqBothList = new List<double>();    // used to check the 10-position limit

            // The 3rd-order array is always processed, and the 5th-order array is processed only
            // when the intermod order is 5 or higher.
            int imLimitChkCount = (m_orderOfIntermodProducts.Value >= 5 ? 2 : 1);

            for (int j = 0; j < imLimitChkCount; j++)
            {
                // A null or empty intermod array is skipped without touching the lists or the
                // 10-entry check.
                if (imFreqArray[j] != null && imFreqArray[j].Size > 0)
                {
                    int countLimitChk;

                    if (((GsmCarrFreqAllocation)m_carrFreqAllocation.Value) == GsmCarrFreqAllocation.NonContiguous &&
                        ((NonContiguousRegion)m_nonContiguousRegion.Value) == NonContiguousRegion.InterCarrier)
                    {
                        // The gap between the two edges is split at its midpoint. A product
                        // exactly at baseFreq satisfies both range tests below and is recorded on
                        // both sides.
                        double baseFreq = (lowerCarrV + upperCarrV) / 2.0;
                        for (int i = 0; i < imFreqArray[j].Size; i++)
                        {
                            // A product in the half of the gap next to upperCarrV is stored as its
                            // distance above upperCarrV, and in this layout that distance goes to
                            // the lower list.
                            if ((imFreqArray[j][i].Value >= freq_upper) && (imFreqArray[j][i].Value <= baseFreq))
                            {
                                double imOffset = imFreqArray[j][i].Value - upperCarrV;

                                if (!imOffsetFreqLowerList.Contains(imOffset))
                                {
                                    imOffsetFreqLowerList.Add(imOffset);
                                }

                                // The combined list rejects offsets inside CLOSE_FAR_BOUNDARY and
                                // exact duplicates, so its count reflects distinct far offsets
                                // only.
                                if ((!imOffsetFreqBothList.Contains(imOffset)) && (Math.Abs(imOffset) >= CLOSE_FAR_BOUNDARY))
                                {
                                    // for swp case. All im points are thrown when close offset, no regarding border condition.
                                    imOffsetFreqBothList.Add(imOffset);
                                }
                            }

                            // A product in the half next to lowerCarrV is stored as its distance
                            // below lowerCarrV, and it goes to the upper list.
                            if ((imFreqArray[j][i].Value >= baseFreq) && (imFreqArray[j][i].Value <= lowerCarrV))
                            {
                                double imOffset = lowerCarrV - imFreqArray[j][i].Value;

                                if (!imOffsetFreqUpperList.Contains(imOffset))
                                {
                                    imOffsetFreqUpperList.Add(imOffset);
                                }

                                if ((!imOffsetFreqBothList.Contains(imOffset)) && (Math.Abs(imOffset) >= CLOSE_FAR_BOUNDARY))
                                {
                                    imOffsetFreqBothList.Add(imOffset);
                                }
                            }
                        }
                    }

                    else
                    {
                        for (int i = 0; i < imFreqArray[j].Size; i++)
                        {
                            // In the outer layout, a product at or above the upper edge becomes a
                            // positive distance above it, added to the upper list once per exact
                            // value.
                            if (imFreqArray[j][i].Value >= freq_upper)
                            {
                                double imOffset = imFreqArray[j][i].Value - upperCarrV;
                                if (!imOffsetFreqUpperList.Contains(imOffset))
                                {
                                    imOffsetFreqUpperList.Add(imOffset);
                                }

                                if ((!imOffsetFreqBothList.Contains(imOffset)) && (Math.Abs(imOffset) >= CLOSE_FAR_BOUNDARY))
                                {
                                    imOffsetFreqBothList.Add(imOffset);
                                }
                            }

                            // A product at or below the lower edge becomes its distance below that
                            // edge and goes to the lower list. If the two edges coincide, a
                            // product at exactly that frequency lands in both lists.
                            if (imFreqArray[j][i].Value <= lowerCarrV)
                            {
                                double imOffset = lowerCarrV - imFreqArray[j][i].Value;
                                if (!imOffsetFreqLowerList.Contains(imOffset))
                                {
                                    imOffsetFreqLowerList.Add(imOffset);
                                }

                                if ((!imOffsetFreqBothList.Contains(imOffset)) && (Math.Abs(imOffset) >= CLOSE_FAR_BOUNDARY))
                                {
                                    imOffsetFreqBothList.Add(imOffset);
                                }
                            }
                        }
                    }

                    // added contents loop ending condition
                    countLimitChk = imOffsetFreqBothList.Count;

                    // The count is checked only after a whole intermod array has been processed,
                    // so the combined list can hold more than 10 entries. Reaching 10 only
                    // prevents the 5th-order array from being added.
                    if (countLimitChk >= 10)
                    {
                        break;
                    }
                }
            }


            // All three outputs are sorted ascending distances, which is the form passed on to the
            // RBW helpers as the lower and upper lists.
            imOffsetFreqLowerList.Sort();
            imLowerOffsetFreqList = imOffsetFreqLowerList.ToArray();

            imOffsetFreqUpperList.Sort();
            imUpperOffsetFreqList = imOffsetFreqUpperList.ToArray();

            imOffsetFreqBothList.Sort();
            imBothOffsetFreqList = imOffsetFreqBothList.ToArray();
        }

        /// <summary>
        /// Records which side(s) of offset index the RBW target covers, together with that side's
        /// exception flag. A target that is neither Lower, Upper nor Both stores only the target.
        /// </summary>
        private void SetModOffsetInfo(int index, TargetOffset target, bool isLowerException, int excepLowerMode, bool isUpperException, int excepUpperMode)
        {
            m_modOffsetRbwTarget[index].Value = target;
            if (target == TargetOffset.Lower || target == TargetOffset.Both)
            {
                m_isModOffsetException[index].Value = isLowerException;
                // The exception mode is written only when the flag is true, so a previously stored
                // mode stays in the array when the flag is cleared.
                if (isLowerException)
                {
                    m_modOffsetExceptionMode[index].Value = excepLowerMode;
                }
            }
            if (target == TargetOffset.Upper || target == TargetOffset.Both)
            {
                m_isModOffsetUpperException[index].Value = isUpperException;
                if (isUpperException)
                {
                    m_modOffsetUpperExceptionMode[index].Value = excepUpperMode;
                }
            }
        }
                
        /// <summary>
        /// Returns true for the first exception entry whose absolute value lies within 100000 of
        /// the absolute offset, inclusive, and writes that entry's position to index. On no match
        /// or a null array, index is left unchanged.
        /// </summary>
        private bool IsFreqException(double offsetFreq, IFrequencyParameterArray exceptionFreqArray, ref int index)
        {
            bool isException = false;
            if (exceptionFreqArray != null)
            {
                double absOffsetFreq = Math.Abs(offsetFreq);
                for (int i = 0; i < exceptionFreqArray.Value.Count; i++)
                {
                    double absExceptionFreq = Math.Abs(exceptionFreqArray[i].Value);
                    // Signs are ignored on both sides. For example, an offset of -1.2e6 against an
                    // entry of 1.25e6 gives 1.2e6 within [1.15e6, 1.35e6], so it matches.
                    if (absOffsetFreq >= absExceptionFreq - 100000 &&
                        absOffsetFreq <= absExceptionFreq + 100000)
                    {
                        isException = true;
                        index = i;
                        break;
                    }
                }
            }
            return isException;
        }

        private bool IsOffsetRbwDifferent(double offsetFreq,
            double[] imLowerOffsetFreqList, double[] imUpperOffsetFreqList,
            ref bool isLowerException, ref bool isUpperException,
            ref int lowerExcepMode, ref int upperExcepMode)
        {
            // NOTE: offsetFreq can be both + / - frequency.
            double absOffsetFreq = Math.Abs(offsetFreq);
            // The sign is dropped before routing, so both variants only ever see a non-negative
            // offset. An offset exactly at CLOSE_FAR_BOUNDARY takes the wide path.
            if (absOffsetFreq < CLOSE_FAR_BOUNDARY)
            {
                return IsOffsetRbwDifferentForNarrow(absOffsetFreq, imLowerOffsetFreqList, imUpperOffsetFreqList,
                    ref isLowerException, ref isUpperException, ref lowerExcepMode, ref upperExcepMode);
            }
            else
            {
                return IsOffsetRbwDifferentForWide(absOffsetFreq, imLowerOffsetFreqList, imUpperOffsetFreqList,
                    ref isLowerException, ref isUpperException, ref lowerExcepMode, ref upperExcepMode);
            }
        }

        /// <summary>
        /// For close offsets, each side uses the close RBW unless it is an exception, in which case
        /// it uses the far RBW. The result is true when the two sides end up with different RBWs.
        /// </summary>
        private bool IsOffsetRbwDifferentForNarrow(double offsetFreq,
            double[] imLowerOffsetFreqList, double[] imUpperOffsetFreqList,
            ref bool isLowerException, ref bool isUpperException,
            ref int lowerExcepMode, ref int upperExcepMode)
        {
            bool isLowerExcep = false;
            bool isUpperExcep = false;
            // With exceptions disabled, both local flags stay false and the mode arguments are
            // left as the caller passed them. Both sides then get the close RBW, and the method
            // returns false.
            if (m_multiCarrierLimitException.Value)
            {
                GetExceptionInfo(offsetFreq, imLowerOffsetFreqList, imUpperOffsetFreqList,
                    ref isLowerExcep, ref isUpperExcep, ref lowerExcepMode, ref upperExcepMode);
            }

            double myCloseOffsetRbw;
            if (isLowerExcep)
            {
                myCloseOffsetRbw = m_modFarOffsetRbw.Value;
                isLowerException = true;
            }
            else
            {
                myCloseOffsetRbw = m_modCloseOffsetRbw.Value;
                isLowerException = false;
            }

            double myFarOffsetRbw;
            if (isUpperExcep)
            {
                myFarOffsetRbw = m_modFarOffsetRbw.Value;
                isUpperException = true;
            }
            else
            {
                myFarOffsetRbw = m_modCloseOffsetRbw.Value;
                isUpperException = false;
            }

            // This is true only when exactly one side is an exception and the far and close RBW
            // values differ.
            return (myCloseOffsetRbw != myFarOffsetRbw);

        }

        /// <summary>
        /// For far offsets, an exception side uses the far RBW. Otherwise a side switches to the
        /// far-2 RBW when the offset is beyond CLOSE_FAR2_BOUNDARY and lies within the 600000-wide
        /// band around one of that side's intermod offsets.
        /// </summary>
        private bool IsOffsetRbwDifferentForWide(double offsetFreq,
            double[] imLowerOffsetFreqList, double[] imUpperOffsetFreqList,
            ref bool isLowerException, ref bool isUpperException,
            ref int lowerExcepMode, ref int upperExcepMode)
        {
            bool isLowerExcep = false;
            bool isUpperExcep = false;
            if (m_multiCarrierLimitException.Value)
            {
                GetExceptionInfo(offsetFreq, imLowerOffsetFreqList, imUpperOffsetFreqList,
                    ref isLowerExcep, ref isUpperExcep, ref lowerExcepMode, ref upperExcepMode);
            }

            double myCloseOffsetRbw;
            if (isLowerExcep)
            {
                myCloseOffsetRbw = m_modFarOffsetRbw.Value;
                isLowerException = true;
            }
            else
            {
                // The lower side checks only the lower intermod list and the upper side only the
                // upper list, so an intermod product present on one side alone can make the two
                // RBWs differ.
                if (Math.Abs(offsetFreq) > CLOSE_FAR2_BOUNDARY &&
                    OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(offsetFreq, 600000.0, imLowerOffsetFreqList))
                {
                    myCloseOffsetRbw = m_modFar2OffsetRbw.Value;
                }
                else
                {
                    myCloseOffsetRbw = m_modFarOffsetRbw.Value;
                }
                isLowerException = false;
            }

            double myFarOffsetRbw;
            if (isUpperExcep)
            {
                myFarOffsetRbw = m_modFarOffsetRbw.Value;
                isUpperException = true;
            }
            else
            {
                if (Math.Abs(offsetFreq) > CLOSE_FAR2_BOUNDARY &&
                    OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(offsetFreq, 600000.0, imUpperOffsetFreqList))
                {
                    myFarOffsetRbw = m_modFar2OffsetRbw.Value;
                }
                else
                {
                    myFarOffsetRbw = m_modFarOffsetRbw.Value;
                }
                isUpperException = false;
            }
            // As in the narrow case, the result is true when the chosen lower and upper RBWs are
            // unequal.
            return (myCloseOffsetRbw != myFarOffsetRbw);
        }

        /// <summary>
        /// Resets both modes to 0 and then looks up the offset separately in the lower and upper
        /// exception tables. On a match, it copies the band mode stored at the same position.
        /// </summary>
        private void GetExceptionInfo(double offsetFreq,
            double[] imLowerOffsetFreqList, double[] imUpperOffsetFreqList,
            ref bool isLowerOffsetException, ref bool isUpperOffsetException,
            ref int lowerExcepMode, ref int upperExcepMode)
        {
            int index = -1;
            int index2 = -1;
            bool isException = false;
            lowerExcepMode = 0;
            upperExcepMode = 0;

            // The index starts at -1 and IsFreqException leaves it unchanged when nothing matches.
            // The range guard therefore stops the band-mode array from being read at -1.
            isException = IsFreqException(offsetFreq, m_exceptionLowerFreqArray, ref index);
            if (isException &&
                index >= 0 &&
                index < m_exceptionLowerFreqArray.Value.Count)
            {
                lowerExcepMode = m_exceptionLowerFreqBandModeArray[index].Value;
            }
            isLowerOffsetException = isException;

            isException = IsFreqException(offsetFreq, m_exceptionUpperFreqArray, ref index2);
            if (isException &&
                index2 >= 0 &&
                index2 < m_exceptionUpperFreqArray.Value.Count)
            {
                upperExcepMode = m_exceptionUpperFreqBandModeArray[index2].Value;
            }
            isUpperOffsetException = isException;
        }

        /// <summary>
        /// This single-table form of the lookup resets the outputs to false and 0 first, so a
        /// failed or null lookup always reports "no exception, mode 0".
        /// </summary>
        private void GetExceptionInfo(double offsetFreq,
            IFrequencyParameterArray exceptionFreqArray, IIntParameterArray exceptionFreqBandModeArray,
            ref bool isException, ref int excepMode)
        {
            int index = -1;

            isException = false;
            excepMode = 0;

            isException = IsFreqException(offsetFreq, exceptionFreqArray, ref index);
            if (isException &&
                index >= 0 &&
                index < exceptionFreqArray.Value.Count)
            {
                excepMode = exceptionFreqBandModeArray[index].Value;
            }
        }

        /// <summary>
        /// Picks the carrier-side RBW for an offset. With auto off, or in the
        /// ModFilterSweep-with-Custom case, the value comes directly from a parameter. Otherwise it
        /// is derived from the offset distance and the nearness of an intermod product.
        /// </summary>
        private double CalcModCarrRbw(double offsetFreq, double[] imOffsetFreqList)
        {
            double modCarrRbwValue;

            if (m_modCarrierRbwAuto.Value)
            {
                if ((MeasMethod)m_measMethod.Value != MeasMethod.ModFilterSweep ||
                    (MultiOffsetFreqencyList)m_multiOffsetFreqList.Value != MultiOffsetFreqencyList.Custom)
                {
                    // ModCarr RBW Auto = ON
                    // IBW Auto = ON
                    // carrier offset includes im freq -> 100 kHz
                    // carrier offset does not include im freq -> 30 kHz
                    // IBW Auto = OFF
                    // -> 30 kHz
                    double absOffsetFreq = Math.Abs(offsetFreq);
                    // The outer test is strict (>) and the middle test is inclusive (>=). For
                    // example, an offset of exactly CLOSE_FAR_BOUNDARY near an intermod offset
                    // gets 100e3, while anything below that boundary always gets 30e3.
                    if (absOffsetFreq > OrfsMeasurement.CLOSE_FAR2_BOUNDARY)
                    {
                        if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(offsetFreq, 600000.0, imOffsetFreqList))
                        {
                            modCarrRbwValue = 0.3e6;
                        }
                        else
                        {
                            modCarrRbwValue = 30e3;
                        }
                    }
                    else if (absOffsetFreq >= OrfsMeasurement.CLOSE_FAR_BOUNDARY)
                    {
                        if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(offsetFreq, 600000.0, imOffsetFreqList))
                        {
                            modCarrRbwValue = 100e3;
                        }
                        else
                        {
                            modCarrRbwValue = 30e3;
                        }
                    }
                    else
                    {
                        modCarrRbwValue = 30e3;
                    }
                }
                else // (MeasMethod)m_measMethod.Value == MeasMethod.ModFilterSweep &&
                     // (MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.Custom
                {
                    // ModCarr RBW Auto ON
                    // IBW ON
                    // RBW value
                    modCarrRbwValue = (double)(m_customModResBwList.Value[0]);
                }
            }
            else // Auto is OFF
            {
                // In the ModFilterSweep-with-Custom case, the first entry of the custom RBW list
                // is used whether auto is on or off, so that list must contain at least one entry.
                if ((MeasMethod)m_measMethod.Value == MeasMethod.ModFilterSweep &&
                    (MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.Custom)
                {
                    // ModCarr RBW Auto OFF
                    // IBW ON
                    //  ignore raw, ModCarrResBw
                    modCarrRbwValue = (double)(m_customModResBwList.Value[0]);
                }
                else
                {
                    // ModCarr RBW Auto OFF
                    // IBW OFF
                    //  Raw value
                    modCarrRbwValue = m_modCarrierRbw.Value;
                }
            }
            return modCarrRbwValue;
        }

        /// <summary>
        /// Converts a signed offset into an absolute frequency by adding it to one carrier edge,
        /// computed the same way as in GetImOffsetFreqList but with its own choice of edge per
        /// sign.
        /// </summary>
        private double GetPointFrequency(double offsetFrequency)
        {
            double pointFreq;
            double lowerCarrV;
            double upperCarrV;

            if ((GsmCarrFreqAllocation)m_carrFreqAllocation.Value == GsmCarrFreqAllocation.NonContiguous &&
                (NonContiguousRegion)m_nonContiguousRegion.Value == NonContiguousRegion.InterCarrier)
            {
                lowerCarrV = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                upperCarrV = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;

                // In the inter-carrier region, zero and positive offsets are measured from
                // upperCarrV and negative offsets from lowerCarrV.
                if (offsetFrequency >= 0.0)
                {
                    pointFreq = upperCarrV + offsetFrequency;
                }
                else
                {
                    pointFreq = lowerCarrV + offsetFrequency;
                }
            }

            else
            {
                // Here lowerCarrV comes from the last carrier entry and upperCarrV from the first.
                // For example, with relative carriers 0, 200e3 and 400e3, reference carrier 2 and
                // center 900e6, lowerCarrV is 900.2e6 and upperCarrV is 899.8e6.
                lowerCarrV = m_refCarrierFreqArray[m_numOfCarriers.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                upperCarrV = m_refCarrierFreqArray[0].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;

                // Zero and negative offsets use upperCarrV and positive offsets use lowerCarrV. In
                // the example, +400e3 gives 900.6e6 and -400e3 gives 899.4e6.
                if (offsetFrequency <= 0.0)
                {
                    pointFreq = upperCarrV + offsetFrequency;
                }
                else
                {
                    pointFreq = lowerCarrV + offsetFrequency;
                }
            }
            return pointFreq;
        }
		#endregion
	}
}
