/*
 * Post-processes WLAN EVM per-subcarrier traces according to the subcarrier selection (all, pilot
 * or single) and the radio standard. GetDCArray builds a table of signed offsets from the centre
 * subcarrier for each standard and its subcarrier setting. RemoveDcPoints and
 * RemoveFofdmDemodbitsDC use those offsets to blank DC points. ReArrangeSubcarrier and its two
 * helpers spread a short pilot or single-carrier result across a full-width array and fill every
 * other slot with -999f. The same -999f value, alone in a trace, marks a trace with no data, and
 * every trace-rewriting method returns early on it.
 */
using System.Linq;

using Keysight.SA.Data;

using BriroDor.Infrastructure;
using BriroDor.MAC;
using BriroDor.Measurements.Vsa;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using Agilent.Common.MemoryManager;

namespace BriroDor.Measurements.WlanEvm
{
    public partial class ResultsGenerator
    {
        #region Remove DC
        /// <summary>
        /// Get dc array position
        /// </summary>
        /// <returns></returns>
        private int[] GetDCArray()
        {
            // Picks the DC offsets from the radio standard and, for some standards, the 11n or
            // 11ah subcarrier setting. Each list holds signed offsets from the centre subcarrier,
            // in ascending order and symmetric about 0. Callers add the half-width to turn them
            // into array indices.
            switch ((WLANRadioStandard)(m_radioStd.Value))
            {
                case WLANRadioStandard.WLANRadioStandard802_11n40:
                case WLANRadioStandard.WLANRadioStandard802_11ac40:
                case WLANRadioStandard.WLANRadioStandard802_11ad:
                case WLANRadioStandard.WLANRadioStandard802_11adOfdm:
                case WLANRadioStandard.WLANRadioStandard802_11ay:
                    {
                        // MCS 32 or the 40D subcarrier setting gives the wider list, which reaches
                        // out to ±32. Any other setting gives only the three centre points.
                        if (m_mcsIndex.Value == 32 ||
                            (SubCarStd11n)m_subCarrierStd11N.Value == SubCarStd11n.SubcarStd80211n40D)
                        {
                            return new int[] { -32, -5, -4, -3, -2, -1, 0, 1, 2, 3, 4, 5, 32 };
                        }
                        else
                        {
                            // With the usual setting, only the centre point and its two neighbours
                            // count as DC.
                            return new int[] { -1, 0, 1 };
                        }
                    }
                case WLANRadioStandard.WLANRadioStandard802_11ah2M:
                    {
                        if ((SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd2M_D1M)
                        {
                            return new int[] { -16, -2, -1, 0, 1, 2, 16 };
                        }
                        else
                        {
                            return new int[] { 0 };
                        }
                    }
                case WLANRadioStandard.WLANRadioStandard802_11ac80:
                case WLANRadioStandard.WLANRadioStandard802_11ac80Plus80:
                    {
                        // Any setting other than 80D falls back to the three centre points. The
                        // 80D list below covers the centre group and two groups around ±64.
                        if ((SubCarStd11n)m_subCarrierStd11N.Value != SubCarStd11n.SubcarStd80211ac80D)
                        {
                            return new int[] { -1, 0, 1 };
                        }
                        return new int[] { -96, -69, -68, -67, -66, -65, -64, -63, -62, -61, -60, -59, -32, -5, -4, -3, -2, -1, 0, 1, 2, 3, 4, 5, 32, 59, 60, 61, 62, 63, 64, 65, 66, 67, 68, 69, 96 };
                    }
                case WLANRadioStandard.WLANRadioStandard802_11ah4M:
                    {
                        if ((SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd4M_D2M)
                        {
                            return new int[] { -32, -3, -2, -1, 0, 1, 2, 3, 32 };
                        }
                        else if ((SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd4M_D1M)
                        {
                            return new int[] { -48, -34, -33, -32, -31, -30, -16, -2, -1, 0, 1, 2, 16, 30, 31, 32, 33, 34, 48 };
                        }
                        else
                        {
                            return new int[] { -1, 0, 1 };
                        }
                    }
                case WLANRadioStandard.WLANRadioStandard802_11ah8M:
                    {
                        if ((SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd8M_D2M)
                        {
                            return new int[] { -96, -67, -66, -65, -64, -63, -62, -61, -32, -3, -2, -1, 0, 1, 2, 3, 32, 61, 62, 63, 64, 65, 66, 67, 96 };
                        }
                        else if ((SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd8M_D1M)
                        {
                            return new int[] { -112, -98, -97, -96, -95, -94, -80, -66, -65, -64, -63, -62, -48, -34, -33, -32, -31, -30, -16, -2, -1, 0, 1, 2, 16, 30, 31, 32, 33, 34, 48, 62, 63, 64, 65, 66, 80, 94, 95, 96, 97, 98, 112 };
                        }
                        else
                        {
                            return new int[] { -1, 0, 1 };
                        }
                    }
                case WLANRadioStandard.WLANRadioStandard802_11ac160:
                    {
                        // Outside the 160D setting, the list covers ±5 around the centre and ±1
                        // around ±128. The 160D list extends that pattern to four groups across
                        // the band.
                        if ((SubCarStd11n)m_subCarrierStd11N.Value != SubCarStd11n.SubcarStd80211ac160D)
                        {
                            return new int[] { -129, -128, -127, -5, -4, -3, -2, -1, 0, 1, 2, 3, 4, 5, 127, 128, 129 };
                        }
                        return new int[] { -224, -197, -196, -195, -194, -193, -192, -191, -190, -189, -188, -187, -160, -133, -132, -131, -130, -129, -128, -127, -126, -125, -124, -123, -96, -69, -68, -67, -66, -65, -64, -63, -62, -61, -60, -59, -32, -5, -4, -3, -2, -1, 0, 1, 2, 3, 4, 5, 32, 59, 60, 61, 62, 63, 64, 65, 66, 67, 68, 69, 96, 123, 124, 125, 126, 127, 128, 129, 130, 131, 132, 133, 160, 187, 188, 189, 190, 191, 192, 193, 194, 195, 196, 197, 224 };
                    }
                case WLANRadioStandard.WLANRadioStandard802_11ah16M:
                    {
                        // 11ah widths choose among three lists: a D2M list, a D1M list or a
                        // default. The D1M lists hold more and narrower groups than the D2M lists.
                        if ((SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd16M_D2M)
                        {
                            return new int[] { -224, -195, -194, -193, -192, -191, -190, -189, -160, -131, -130, -129, -128, -127, -126, -125, -96, -67, -66, -65, -64, -63, -62, -61, -32, -3, -2, -1, 0, 1, 2, 3, 32, 61, 62, 63, 64, 65, 66, 67, 96, 125, 126, 127, 128, 129, 130, 131, 160, 189, 190, 191, 192, 193, 194, 195, 224 };
                        }
                        else if ((SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd16M_D1M)
                        {
                            return new int[] { -240, -226, -225, -224, -223, -222, -208, -194, -193, -192, -191, -190, -176, -162, -161, -160, -159, -158, -144, -130, -129, -128, -127, -126, -112, -98, -97, -96, -95, -94, -80, -66, -65, -64, -63, -62, -48, -34, -33, -32, -31, -30, -16, -2, -1, 0, 1, 2, 16, 30, 31, 32, 33, 34, 48, 62, 63, 64, 65, 66, 80, 94, 95, 96, 97, 98, 112, 126, 127, 128, 129, 130, 144, 158, 159, 160, 161, 162, 176, 190, 191, 192, 193, 194, 208, 222, 223, 224, 225, 226, 240 };
                        }
                        else
                        {
                            // This default is identical to the non-160D list for 11ac160.
                            return new int[] { -129, -128, -127, -5, -4, -3, -2, -1, 0, 1, 2, 3, 4, 5, 127, 128, 129 };
                        }
                    }
                // The 11ax widths use only the fixed centre run of three or five points, whatever
                // the subcarrier setting.
                case WLANRadioStandard.WLANRadioStandard802_11ax20:
                    return new int[] { -1, 0, 1 };
                case WLANRadioStandard.WLANRadioStandard802_11ax40:
                case WLANRadioStandard.WLANRadioStandard802_11ax80:
                case WLANRadioStandard.WLANRadioStandard802_11ax160:
                case WLANRadioStandard.WLANRadioStandard802_11ax80Plus80:
                    return new int[] { -2, -1, 0, 1, 2 };
                default:
                    // Any standard not listed here has a single DC point at the centre.
                    return new int[] { 0 };
            }
        }

        /// <summary>
        /// Remove DC
        /// </summary>
        /// <param name="array"></param>
        /// <param name="isRef"></param>
        protected void RemoveDcPoints(ArraySegmentEx<float> array, bool isRef)
        {
            // DC blanking applies only when all subcarriers are shown. Pilot and single selections
            // leave the array unchanged.
            if ((SubCarrier)m_sucCarrierType.Value != SubCarrier.ALL)
            {
                return;
            }
            // The offset list is used only in the non-11ax branch. ResetZeroPoints receives just
            // the array, not the offsets or isRef.
            int[] someSubCarrier = GetDCArray();
            if (!Utilities.Is11ax(m_radioStd))
            {
                ResetDC(array, isRef, someSubCarrier);
            }
            else
            {
                ResetZeroPoints(array);
            }
        }
        #endregion

        #region Remove subcarrier
        //capture the pilot

        private void PilotOnly(float[] array, int[] pilot, float[] allCarr)
        {
            // Needs exactly one measured value per pilot index. This is only a debug check, so
            // release builds go on with mismatched lengths.
            AssertUtil.DebugAssert("array length does't match", array.Length == pilot.Length);
            int arrayLength = array.Length;
            int allLength = allCarr.Length;
            int idx = 0;

            // Assumes pilot holds ascending indices within [0, allLength). The loop matches them
            // in order as i walks the full array.
            for (int i = 0; i < allLength; i++)
            {
                //pilot

                if (i == pilot[idx])
                {
                    // idx stops at the last pilot, so pilot[idx] never runs past the end. Once i
                    // passes the last pilot index, no later i can match it, and the rest of the
                    // slots become -999f.
                    if (idx < pilot.Length)
                    {
                        allCarr[i] = array[idx];
                        if (idx < pilot.Length - 1)
                        {
                            idx++;
                        }
                    }
                }
                //not pilot
                else
                {
                    // Non-pilot slots get -999f rather than 0, the same marker ReArrangeSubcarrier
                    // tests to detect a trace with no data.
                    allCarr[i] = -999f;
                }
            }
        }

        //capture the signle carriers
        private void SignleCarrier(float[] array, int signle, int subcarrierCount, float[] allCarr)
        {
            // Turns the signed subcarrier number into an index. For example, signle = -7 with 53
            // subcarriers gives -7 + 26 = 19, so only allCarr[19] gets array[0]. This uses
            // count/2, while the pilot path uses (count-1)/2, so the two differ for even counts.
            int pos = signle + subcarrierCount / 2;
            for (int i = 0; i < subcarrierCount; i++)
            {
                if (i == pos)
                {
                    allCarr[i] = array[0];
                }
                else
                {
                    allCarr[i] = -999f;
                }
            }
        }
        //rearrange sub carrier according the selection(All, Pilot, Signle)
        protected void ReArrangeSubcarrier(SAListParameter<float> traceArray)
        {
            // Works on a copy. The parameter is replaced only when a rearranged array has been
            // built.
            float[] v = (float[])traceArray.Value.ToArray();
            // A one-element trace holding -999f means no result, so it is left as it is. An empty
            // trace would fail on v[0].
            if (v.Length < 2 && v[0] == -999f)
            {
                return;
            }

            // The output always spans the full subcarrier count. Only the selected positions get
            // real values.
            int subcarrierNum = m_totalSubCarrierNum.Value;
            float[] arrangedArray = new float[subcarrierNum];

            // With ALL selected, neither branch runs and the trace keeps its measured layout.
            if ((SubCarrier)m_sucCarrierType.Value == SubCarrier.SINGLE)
            {
                SignleCarrier(v, m_subCarrierNum.Value, subcarrierNum, arrangedArray);
                traceArray.Value = new SAListValue<float>(arrangedArray);
            }
            else if ((SubCarrier)m_sucCarrierType.Value == SubCarrier.PILOT)
            {
                //no need capture pilot in 11ah
                if (Utilities.Is11ah(m_radioStd) && !m_ofdm11ahFixPilot.Value)
                {
                    // 11ah traces are rearranged only when the fixed-pilot option is on.
                    return;
                }
                if (Utilities.Is11ax(m_radioStd))
                {
                    // 11ax pilot traces are never rearranged here.
                    return;
                }
                int[] pilotArray;
                // The pilot lists are signed offsets from the centre in ascending order, as
                // PilotOnly requires. As with the DC table, some standards pick a list from the
                // 11n or 11ah subcarrier setting.
                switch ((WLANRadioStandard)m_radioStd.Value)
                {
                    case WLANRadioStandard.WLANRadioStandard802_11a:
                    case WLANRadioStandard.WLANRadioStandard802_11p:
                    case WLANRadioStandard.WLANRadioStandard802_11j:
                        {
                            pilotArray = new int[] { -21, -7, 7, 21 };
                            break;
                        }
                    case WLANRadioStandard.WLANRadioStandard802_11n:
                    case WLANRadioStandard.WLANRadioStandard802_11ac:
                        {
                            pilotArray = new int[] { -21, -7, 7, 21 };
                            break;
                        }
                    case WLANRadioStandard.WLANRadioStandard802_11n40:
                    case WLANRadioStandard.WLANRadioStandard802_11ac40:
                    case WLANRadioStandard.WLANRadioStandard802_11ad:
                    case WLANRadioStandard.WLANRadioStandard802_11adOfdm:
                    case WLANRadioStandard.WLANRadioStandard802_11ay:
                        {

                            if (m_mcsIndex.Value == 32 ||
                                (SubCarStd11n)m_subCarrierStd11N.Value == SubCarStd11n.SubcarStd80211n40D)
                            {
                                pilotArray = new int[]{ -53, -39, -25, -11, 11, 25, 39, 53 };
                            }
                            else
                            {
                                pilotArray = new int[]{ -53, -25, -11, 11, 25, 53 };
                            }
                            break;
                        }
                    case WLANRadioStandard.WLANRadioStandard802_11ac80:
                    case WLANRadioStandard.WLANRadioStandard802_11ac80Plus80:
                        {
                            if ((SubCarStd11n)m_subCarrierStd11N.Value != SubCarStd11n.SubcarStd80211ac80D)
                            {
                                pilotArray = new int[]{ -103, -75, -39, -11, 11, 39, 75, 103 };
                            }
                            else
                            {
                                pilotArray = new int[]{ -117, -103, -89, -75, -53, -39, -25, -11, 11, 25, 39, 53, 75, 89, 103, 117 };
                            }
                            break;
                        }
                    case WLANRadioStandard.WLANRadioStandard802_11ac160:
                        {
                            if ((SubCarStd11n)m_subCarrierStd11N.Value != SubCarStd11n.SubcarStd80211ac160D)
                            {
                                pilotArray = new int[] { -231, -203, -167, -139, -117, -89, -53, -25, 25, 53, 89, 117, 139, 167, 203, 231 };
                            }
                            else
                            {
                                pilotArray = new int[] { -245, -231, -217, -203, -181, -167, -153, -139, -117, -103, -89, -75, -53, -39, -25, -11, 11, 25, 39, 53, 75, 89, 103, 117, 139, 153, 167, 181, 203, 217, 231, 245 };
                            }
                            break;
                        }
                    case WLANRadioStandard.WLANRadioStandard802_11ah1M:
                        {
                            pilotArray = new int[] { -7, 7 };
                            break;
                        }
                    case WLANRadioStandard.WLANRadioStandard802_11ah2M:
                        {
                            if ((SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd2M_D1M)
                            {
                                pilotArray = new int[] { -23, -9, 9, 23 };
                            }
                            else
                            {
                                pilotArray = new int[] { -21, -7, 7, 21 };
                            }
                            break;
                        }
                    case WLANRadioStandard.WLANRadioStandard802_11ah4M:
                        {
                            if ((SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd4M_D1M)
                            {
                                pilotArray = new int[] { -55, -41, -23, -9, 9, 23, 41, 55 };
                            }
                            else if ((SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd4M_D2M)
                            {
                                pilotArray = new int[] { -53, -39, -25, -11, 11, 25, 39, 53 };
                            }
                            else
                            {
                                pilotArray = new int[] { -53, -25, -11, 11, 25, 53 };
                            }
                            break;
                        }
                    case WLANRadioStandard.WLANRadioStandard802_11ah8M:
                        {
                            if ((SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd8M_D1M)
                            {
                                pilotArray = new int[] { -119, -105, -87, -73, -55, -41, -23, -9, 9, 23, 41, 55, 73, 87, 105, 119 };
                            }
                            else if ((SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd8M_D2M)
                            {
                                pilotArray = new int[] { -117, -103, -89, -75, -53, -39, -25, -11, 11, 25, 39, 53, 75, 89, 103, 117 };
                            }
                            else
                            {
                                pilotArray = new int[] { -103, -75, -39, -11, 11, 39, 75, 103 };
                            }
                            break;
                        }
                    case WLANRadioStandard.WLANRadioStandard802_11ah16M:
                        {
                            if ((SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd16M_D1M)
                            {
                                pilotArray = new int[] { -247, -233, -215, -201, -183, -169, -151, -137, -119, -105, -87, -73, -55, -41, -23, -9, 9, 23, 41, 55, 73, 87, 105, 119, 137, 151, 169, 183, 201, 215, 233, 247 };
                            }
                            else if ((SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd16M_D2M)
                            {
                                pilotArray = new int[] { -245, -231, -217, -203, -181, -167, -153, -139, -117, -103, -89, -75, -53, -39, -25, -11, 11, 25, 39, 53, 75, 89, 103, 117, 139, 153, 167, 181, 203, 217, 231, 245 };
                            }
                            else
                            {
                                pilotArray = new int[] { -231, -203, -167, -139, -117, -89, -53, -25, 25, 53, 89, 117, 139, 167, 203, 231 };
                            }
                            break;
                        }
                    default:
                        {
                            // Unlisted standards use the same four-pilot list as 11a.
                            pilotArray = new int[] { -21, -7, 7, 21 };
                            break;
                        }
                }
                // Shifts each offset into an array index. With 53 subcarriers the shift is 26, so
                // {-21, -7, 7, 21} becomes {5, 19, 33, 47}.
                for (int i = 0; i < pilotArray.Length; i++)
                {
                    pilotArray[i] += (subcarrierNum - 1) / 2;
                }
                // v must hold exactly one value per pilot, in the same ascending order as
                // pilotArray.
                PilotOnly(v, pilotArray, arrangedArray);
                traceArray.Value = new SAListValue<float>(arrangedArray);
            }
        }
        //remove dc from demodBits
        private void RemoveDemodbitsDC(SAListParameter<float> traceArray, ArraySegmentEx<float> traceArray_Copy)
        {
            // Same no-data check as ReArrangeSubcarrier. traceArray is only read here, and all
            // edits go to traceArray_Copy.
            float[] v = (float[])traceArray.Value.ToArray();
            if (v.Length < 2 && v[0] == -999f)
            {
                return;
            }

            // Defaults of 1 point per subcarrier and 53 points per row apply when the counts are
            // zero. They also prevent division by zero.
            int symbolNumber = 1;
            int actualResultLen = m_acturalResultLen.Value;
            int actualSubcarrier = m_acturalCarriewNum.Value;
            int halfSubcarrier = m_acturalCarriewNum.Value / 2;
            int subcarrier = 53;

            if (actualResultLen != 0 && actualSubcarrier != 0)
            {
                // Integer division gives the points stored per subcarrier. For example, 16 points
                // with 2 results and 4 subcarriers gives symbolNumber = 2.
                symbolNumber = traceArray_Copy.Length / actualResultLen / actualSubcarrier;
            }

            // Offset of the centre subcarrier's first point within a row. In the example, half =
            // 2, so begin = 4.
            int begin = symbolNumber * halfSubcarrier;

            if (actualResultLen != 0)
            {
                // Row length is the copy length divided by the result count. In the example this
                // is 8, which matches actualSubcarrier × symbolNumber.
                subcarrier = traceArray_Copy.Length / actualResultLen;
            }
            if ((SubCarrier)m_sucCarrierType.Value == SubCarrier.ALL)
            {
                //first make all the symbol's DC to limitation, then remove all the DC.
                if (m_measOffset.Value >= 1)
                {
                    // Sets to NaN the symbolNumber points of the centre subcarrier in each row. In
                    // the example these are indices 4–5 and 12–13, and the length stays the same.
                    for (int i = 0; i < actualResultLen; i++)
                    {
                        int start = i * subcarrier + begin;
                        int end = start + symbolNumber;
                        for (int j = start; j < end; j++)
                        {
                            traceArray_Copy[j] = float.NaN;
                        }
                    }
                }
                else
                {
                    // The same NaN blanking as above, followed by the compaction below.
                    for (int i = 0; i < actualResultLen; i++)
                    {
                        int start = i * subcarrier + begin;
                        int end = start + symbolNumber;
                        for (int j = start; j < end; j++)
                        {
                            traceArray_Copy[j] = float.NaN;
                        }
                    }

                    // Reduces the first row to one value per subcarrier. In the example copy[1] =
                    // copy[2], copy[2] = copy[4] (NaN) and copy[3] = copy[6]. The source index
                    // i*symbolNumber is never below i, so each value is read before its slot is
                    // overwritten.
                    for (int i = 0; i < actualSubcarrier; i++)
                    {
                        traceArray_Copy[i] = traceArray_Copy[i * symbolNumber];
                    }

                    int copyDCLimit = actualSubcarrier;
                    // Moves every row after the first down to sit after the compacted first row.
                    // In the example, indices 8–15 move to 4–11. Writes stay behind reads because
                    // subcarrier ≥ actualSubcarrier.
                    for (int i = subcarrier; i < traceArray_Copy.Length; i++)
                    {
                        traceArray_Copy[copyDCLimit++] = traceArray_Copy[i];
                    }
                    // Shrinks the segment to the compacted length, 12 in the example, so the
                    // removed points are dropped.
                    traceArray_Copy.Resize(copyDCLimit);
                }
                
            }
            else
            {
                // Without ALL, no NaN is written. The first-row compaction runs only when the
                // offset is below 1.
                if (m_measOffset.Value < 1)
                {
                    for (int i = 0; i < actualSubcarrier; i++)
                    {
                        traceArray_Copy[i] = traceArray_Copy[i * symbolNumber];
                    }

                    int copyDCLimit = actualSubcarrier;
                    for (int i = subcarrier; i < traceArray_Copy.Length; i++)
                    {
                        traceArray_Copy[copyDCLimit++] = traceArray_Copy[i];
                    }
                    traceArray_Copy.Resize(copyDCLimit);
                }
            }
            // Publishes the edited copy, in whatever length it now has, as the trace value.
            traceArray.Value = ListValueUtil.GetSAListValue(traceArray_Copy);
        }

        // remove the DC data points from ofdm DemodBits. The DC data will be NaN

        private void RemoveFofdmDemodbitsDC(SAListParameter<float> traceArray, ArraySegmentEx<float> traceArray_Copy)
        {
            // Same no-data check as the other trace methods. The copy is edited, and traceArray is
            // overwritten only at the end.
            float[] v = (float[])traceArray.Value.ToArray();
            if (v.Length < 2 && v[0] == -999f)
            {
                return;
            }

            int symbolNumber = 1;
            int actualResultLen = m_acturalResultLen.Value;
            int actualSubcarrier = m_acturalCarriewNum.Value;

            // Points per subcarrier, found as in RemoveDemodbitsDC. It stays 1 when either count
            // is zero.
            if (actualResultLen != 0 && actualSubcarrier != 0)
            {
                symbolNumber = traceArray_Copy.Length / actualResultLen / actualSubcarrier;
            }

            // Only the ALL selection blanks DC. Otherwise the trace and the copy are left
            // unchanged.
            if ((SubCarrier)m_sucCarrierType.Value != SubCarrier.ALL)
            {
                    return;
            }

            //get the DC position
            int[] dcPosition = GetDCArray();
                // The centre index uses (n-1)/2, as the pilot path does. For 53 subcarriers it is
                // 26, so offsets {-1, 0, 1} give positions 25, 26 and 27.
                int halfSub = (actualSubcarrier-1) / 2;

                for (int i = 0; i < actualResultLen; i++)
                {
                    for(int j=0;j<dcPosition.Length;j++)
                    {
                    // Assumes the offsets stay within the actual subcarrier count. An offset
                    // outside it would land in a neighbouring row or past the end.
                    int dcPos = halfSub + dcPosition[j];

                    // The layout is result-major, then subcarrier, then symbolNumber points. With
                    // symbolNumber 2, position 25 in row 0 covers indices 50–51.
                    int start = (i * actualSubcarrier + dcPos) * symbolNumber;
                    int end = start + symbolNumber;
                    for (int k = start; k < end; k++)
                    {
                        traceArray_Copy[k] = float.NaN;
                    }
                    }
                }

            // Unlike RemoveDemodbitsDC, nothing is removed: DC points become NaN and the length is
            // unchanged.
            traceArray.Value = ListValueUtil.GetSAListValue(traceArray_Copy);
        }
        #endregion

        #region  array manager
         /// <summary>
         /// Delegates allocation to m_arrManObserver, which grows or replaces the segment up to
         /// maxLength. Use the returned segment.
         /// </summary>
         protected ArraySegmentEx<T> AllocSegment<T> ( ArraySegmentEx<T> segmentToAllocate, int maxLength)
            {
                return m_arrManObserver.AllocSegment<T>(segmentToAllocate, maxLength);
            }
        /// <summary>
        /// Links this generator's array manager observer to a parent observer, forwarding the call
        /// without changes.
        /// </summary>
        public void AddParentArrayManagerObserver(IArrayManagerObserver parentArrManObserver)
            {
                m_arrManObserver.AddParentArrayManagerObserver(parentArrManObserver);
            }
        #endregion
    }
}
