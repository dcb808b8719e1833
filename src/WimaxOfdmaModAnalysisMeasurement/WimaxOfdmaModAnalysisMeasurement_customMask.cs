/*
 * Builds the four spectral flatness limit masks (absolute and differential, each upper and lower)
 * from six-segment setup lists in the data dictionary and publishes them as float result vectors.
 * CreateSpectralFlatnessLimitMask reads one entry from each setup list-array and passes each
 * mask's settings to CreateMask. It then writes the four filled arrays into the result parameters.
 * CreateMask sizes a symmetric array around a center subcarrier and fills it with a sentinel. It
 * linearly interpolates each enabled segment into the shared scratch fields m_negMaskArray and
 * m_posMaskArray, then mirrors those into the output. The scratch fields are refilled on every
 * call, so the four sequential calls do not carry values over.
 */
using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Instrument.Shared.Utils;
using Agilent.Common.MemoryManager;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public partial class WimaxOfdmaModAnalysisMeasurement
    {
        #region Custom Mask process functions

        /// <summary>
        /// Create custom Limit and mask. Update the absolute and differential spectral flatness mask results according to new mask.
        /// </summary>
        private void CreateSpectralFlatnessLimitMask(bool isBase)
        {
            // Selects which entry of every IListParameterArray is used: 0 when isBase is true, 1
            // otherwise. All the setup lists below are read with this same index, so the states,
            // bounds, sides and mask values stay paired.
            int index = 1;
            if (isBase)
            {
                index = 0;
            }

            //// process Abs Spec Upper Mask
            var absSpecStatesLst = base.DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecState");
            var absSpecStartSubCarrier = base.DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecStartSubCarrier");
            var absSpecStopSubCarrier = base.DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecStopSubCarrier");
            var absSideLst = base.DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecSide");
            var absSpecUpperMaskStart = base.DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecUpperMaskStart");
            var absSpecUpperMaskStop = base.DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecUpperMaskStop");
            var absSpecUpperMaskStates = base.DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecUpperMaskState");
            var absSpecStates = absSpecStatesLst[index];
            var absSpecStart = absSpecStartSubCarrier[index];
            var absSpecStop = absSpecStopSubCarrier[index];
            var absSpecSides = absSideLst[index];
            var absMaskStart = absSpecUpperMaskStart[index];
            var absMaskStop = absSpecUpperMaskStop[index];
            var absMaskStates = absSpecUpperMaskStates[index];
            // The upper and lower absolute masks share the segment states, start/stop subcarriers
            // and sides. Only the mask start/stop values and mask states differ, which is why the
            // lower pass below reassigns just those three variables.
            CreateMask(m_AbsSpecUpperMaskDoubleArray, true, absSpecStates.Value, absSpecStart.Value, absSpecStop.Value, absSpecSides.Value, absMaskStart.Value, absMaskStop.Value, absMaskStates.Value);

            //// process Abs Spec Lower Mask
            var absSpecLowerMaskStart = base.DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecLowerMaskStart");
            var absSpecLowerMaskStop = base.DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecLowerMaskStop");
            var absSpecLowerMaskStates = base.DataDictionary.SafeGet<IListParameterArray>("SetupAbsSpecLowerMaskState");
            absMaskStart = absSpecLowerMaskStart[index];
            absMaskStop = absSpecLowerMaskStop[index];
            absMaskStates = absSpecLowerMaskStates[index];
            CreateMask(m_AbsSpecLowerMaskDoubleArray, false, absSpecStates.Value, absSpecStart.Value, absSpecStop.Value, absSpecSides.Value, absMaskStart.Value, absMaskStop.Value, absMaskStates.Value);

            //// process Diff Spec Upper Mask
            var diffSpecStatesLst = base.DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecState");
            var diffSpecStartSubCarrier = base.DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecStartSubCarrier");
            var diffSpecStopSubCarrier = base.DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecStopSubCarrier");
            var diffSideLst = base.DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecSide");
            var diffSpecUpperMaskStart = base.DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecUpperMaskStart");
            var diffSpecUpperMaskStop = base.DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecUpperMaskStop");
            var diffSpecUpperMaskStates = base.DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecUpperMaskState");
            var diffSpecStates = diffSpecStatesLst[index];
            var diffSpecStart = diffSpecStartSubCarrier[index];
            var diffSpecStop = diffSpecStopSubCarrier[index];
            var diffSpecSides = diffSideLst[index];
            var diffMaskStart = diffSpecUpperMaskStart[index];
            var diffMaskStop = diffSpecUpperMaskStop[index];
            var diffMaskStates = diffSpecUpperMaskStates[index];
            CreateMask(m_DiffSpecUpperMaskDoubleArray, true, diffSpecStates.Value, diffSpecStart.Value, diffSpecStop.Value, diffSpecSides.Value, diffMaskStart.Value, diffMaskStop.Value, diffMaskStates.Value);

            //// process Diff Spec Lower Mask
            var diffSpecLowerMaskStart = base.DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecLowerMaskStart");
            var diffSpecLowerMaskStop = base.DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecLowerMaskStop");
            var diffSpecLowerMaskStates = base.DataDictionary.SafeGet<IListParameterArray>("SetupDiffSpecLowerMaskState");
            diffMaskStart = diffSpecLowerMaskStart[index];
            diffMaskStop = diffSpecLowerMaskStop[index];
            diffMaskStates = diffSpecLowerMaskStates[index];
            // Each CreateMask call reuses m_negMaskArray and m_posMaskArray, so these calls must
            // not be interleaved with another CreateMask call on the same instance.
            CreateMask(m_DiffSpecLowerMaskDoubleArray, false, diffSpecStates.Value, diffSpecStart.Value, diffSpecStop.Value, diffSpecSides.Value, diffMaskStart.Value, diffMaskStop.Value, diffMaskStates.Value);

            //// Update ResAbsSpecFlatnesUpperMaskVec
            var resMaskAbsSpecUpperList = base.DataDictionary.SafeGet<SAListParameter<float>>("ResAbsSpecFlatnesUpperMaskVec");
            var resMaskAbsSpecLowerList = base.DataDictionary.SafeGet<SAListParameter<float>>("ResAbsSpecFlatnessLowerMaskVec");
            var resMaskDiffSpecUpperList = base.DataDictionary.SafeGet<SAListParameter<float>>("ResDiffSpecFlatnessUpperMaskVec");
            var resMaskDiffSpecLowerList = base.DataDictionary.SafeGet<SAListParameter<float>>("ResDiffSpecFlatnessLowerMaskVec");

            // The result lists are set only after all four arrays are complete, so each vector
            // reflects the mask built in this call.
            resMaskAbsSpecUpperList.Value = ListValueUtil.GetSAListValue<float>(m_AbsSpecUpperMaskDoubleArray);
            resMaskAbsSpecLowerList.Value = ListValueUtil.GetSAListValue<float>(m_AbsSpecLowerMaskDoubleArray);
            resMaskDiffSpecUpperList.Value = ListValueUtil.GetSAListValue<float>(m_DiffSpecUpperMaskDoubleArray);
            resMaskDiffSpecLowerList.Value = ListValueUtil.GetSAListValue<float>(m_DiffSpecLowerMaskDoubleArray);
        }

        /// <summary>
        /// Fills mask with a limit line indexed by subcarrier offset from a center element, using
        /// six segments described position by position across the ListValue arguments. The upper
        /// flag chooses the sentinel fill value.
        /// </summary>
        private void CreateMask(ArraySegmentEx<float> mask, bool upper, ListValue state, ListValue startIndex, ListValue stopIndex, ListValue side, ListValue maskStart, ListValue maskStop, ListValue maskState)
        {
            int NegMaskLen = 0;
            int PosMaskLen = 0;
            int MaskLen = 0;
            // get mask length
            for (int i = 0; i < 6; i++)
            {
                // A segment counts toward the length only if it is enabled and state, side and
                // stopIndex each hold at least six entries. If nothing qualifies, both
                // half-lengths stay 0, and after the increment below the mask has length 1.
                if (state.Length >= 6 && (bool)state[i] && side.Length >= 6 && stopIndex.Length >= 6)
                {
                    switch ((LimitOffsetSide)side[i])
                    {
                        case LimitOffsetSide.Both:
                            {
                                // Both extends the negative and positive halves to the segment's
                                // stop subcarrier. Neg and Pos extend only their own half.
                                if (NegMaskLen < (int)stopIndex[i])
                                {
                                    NegMaskLen = (int)stopIndex[i];
                                }
                                if (PosMaskLen < (int)stopIndex[i])
                                {
                                    PosMaskLen = (int)stopIndex[i];
                                }
                            }
                            break;
                        case LimitOffsetSide.Neg:
                            {
                                if (NegMaskLen < (int)stopIndex[i])
                                {
                                    NegMaskLen = (int)stopIndex[i];
                                }
                            }
                            break;
                        case LimitOffsetSide.Pos:
                            {
                                if (PosMaskLen < (int)stopIndex[i])
                                {
                                    PosMaskLen = (int)stopIndex[i];
                                }
                            }
                            break;
                    }
                }
            }

            // +1 for 0
            NegMaskLen++;
            PosMaskLen++;

            // Mask array length is the bigger one time 2 substract 1.
            if (NegMaskLen > PosMaskLen)
            {
                // The center element is shared by both halves, hence the minus 1. Example: a Both
                // segment stopping at 10 and a Neg segment stopping at 20 give NegMaskLen 21 and
                // PosMaskLen 11, so MaskLen = 21*2-1 = 41.
                MaskLen = (NegMaskLen * 2) - 1;
            }
            else
            {
                MaskLen = (PosMaskLen * 2) - 1;
            }

            // resize Mask array length
            if (mask == null || mask.Length != MaskLen)
            {
                // Resizing happens only when the length changes. Every element is overwritten just
                // below either way, so old contents never survive.
                mask.Resize(MaskLen);
            }

            float fInit = 0;

            if (upper)
            {
                // Positions not covered by an enabled segment keep 999 in an upper mask or -999 in
                // a lower mask.
                fInit = 999;
            }
            else
            {
                fInit = -999;
            }

            // reset mask
            for (int i = 0; i < mask.Length; i++)
            {
                mask[i] = fInit;

            }

            // The scratch halves are shared fields, sized to this mask's half-lengths and refilled
            // with the same sentinel. This clears values left by the previous mask.
            if (m_negMaskArray == null || m_negMaskArray.Length != NegMaskLen)
            {
                m_negMaskArray.Resize(NegMaskLen);
            }

            for (int i = 0; i < m_negMaskArray.Length; i++)
            {
                m_negMaskArray[i] = fInit;
            }

            if (m_posMaskArray == null || m_posMaskArray.Length != PosMaskLen)
            {
                m_posMaskArray.Resize(PosMaskLen);
            }

            for (int i = 0; i < m_posMaskArray.Length; i++)
            {
                m_posMaskArray[i] = fInit;
            }

            float stepLinear = 0;
            float curUpper = 0;

            // create custom mask
            for (int i = 0; i < 6; i++)
            {
                // Writing also needs maskState on and all six lists to have at least six entries.
                // A segment whose state is on but whose maskState is off still widens the array
                // above, yet leaves its positions at the sentinel.
                if (state.Length >= 6 && maskState.Length >= 6 && maskStart.Length >= 6 && maskStop.Length >= 6 && startIndex.Length >= 6 && stopIndex.Length >= 6 && (bool)state[i] && (bool)maskState[i])
                {
                    // Slope per subcarrier across the segment. Example: start 5, stop 10,
                    // maskStart -2, maskStop 3 gives (3-(-2))/(10-5) = 1, so subcarrier 7 gets 0.
                    // A single-subcarrier segment gets slope 0 and just maskStart.
                    stepLinear = (int)stopIndex[i] == (int)startIndex[i] ? 0 : (Convert.ToSingle(maskStop[i])
                        - Convert.ToSingle(maskStart[i]))
                        / ((int)stopIndex[i]
                        - (int)startIndex[i]);

                    // j is the offset from the center. Stop subcarriers never exceed the
                    // half-lengths computed above. Where segments overlap, the later segment index
                    // overwrites the earlier one.
                    for (int j = (int)startIndex[i]; j <= (int)stopIndex[i]; j++)
                    {
                        curUpper = Convert.ToSingle(maskStart[i])
                            + (stepLinear
                            * (j - (int)startIndex[i]));

                        // The same side rule as the length pass decides which half or halves
                        // receive the interpolated value.
                        switch ((LimitOffsetSide)side[i])
                        {
                            case LimitOffsetSide.Both:
                                {
                                    m_posMaskArray[j] = curUpper;
                                    m_negMaskArray[j] = curUpper;
                                }
                                break;
                            case LimitOffsetSide.Neg:
                                {
                                    m_negMaskArray[j] = curUpper;
                                }
                                break;
                            case LimitOffsetSide.Pos:
                                {
                                    m_posMaskArray[j] = curUpper;
                                }
                                break;
                        }

                    }
                }
            }

            // With MaskLen 41, centerIndex is 20: positive offsets land at 20..30 and negative
            // offsets at 20 down to 0. The center is written by both loops, and the negative
            // half's value at offset 0 is the one that stays.
            int centerIndex = mask.Length / 2;
            for (int i = 0; i < PosMaskLen; i++)
            {
                mask[i + centerIndex] = m_posMaskArray[i];
            }

            for (int i = 0; i < NegMaskLen; i++)
            {
                // The negative half is mirrored, so offset i lands i elements below the center.
                mask[centerIndex - i] = m_negMaskArray[i];
            }
        }

        #endregion
    }
}
