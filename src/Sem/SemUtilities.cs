/*
 * Static helpers for spectrum emission mask offsets. They copy offset settings between list
 * parameters and per-offset parameter arrays, and keep each offset's start and stop frequencies a
 * minimum gap apart. They turn offset frequencies into distances from a center, size sweeps, and
 * look up per-device parameters by dictionary key. The frequency helpers are layered: each
 * "WithMeasBw" variant calls its base conversion and then widens the pair. Each skirt-margin
 * method calls a conversion with stop set to 0. Each filter-type method compares a skirt margin
 * against the RBW. The Msr and Mc variants read carrier data from the static MsrEntireCarrierInfo
 * and LteAdvEntireCarrierInfo objects, so those must be filled before they are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BriroDor;
using BriroDor.BackusDsp;
using BriroDor.InstConfiguration;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.Measurements;
using BriroDor.Measurements.Msr;
using BriroDor.MAC;
using static BriroDor.MAC.Sem;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

using Agilent.TMFramework.DataAnalysis;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Has no fields and only static members, so every method works only on its arguments and on
    /// the static carrier info objects.
    /// </summary>
    public class SemUtilities
    {
        /// <summary>
        /// Copies the list's current value into the array's parameters by index, casting each
        /// element to T. Only the first min(list length, array size) entries are written. A
        /// 3-element list into a 5-entry array leaves entries 3 and 4 as they were, and a longer
        /// list is cut off at the array size.
        /// </summary>
        public static void GetOffsetList<T>(IParameterArray distOffsetArray, IListParameter srcOffsetList)
        {

            ListValue offsetListValue = srcOffsetList.Value;
            int minCount = Math.Min(offsetListValue.Length, distOffsetArray.Size);
            for (int i = 0; i < minCount; i++)
            {
                distOffsetArray[i].Value = (T)offsetListValue[i];
            }

        }

        // Copies the array into the list's current value, as values of the type its parameters hold.
        public static void SetOffsetList(IListParameter distOffsetList, IParameterArray srcOffsetArray)
        {
            // Values are gathered first so the array's element type can be taken from the first
            // value before the array is built.
            List<object> values = new List<object>();
            foreach (IParameter con in srcOffsetArray)
            {
                values.Add(con.Value);
            }
            // The element type is the runtime type of the first value. An empty source, or a null
            // first value, falls back to double, so an empty array gives a zero-length double
            // list.
            Array offsetArray = Array.CreateInstance(values.Count > 0 && values[0] != null ? values[0].GetType() : typeof(double), values.Count);
            for (int i = 0; i < values.Count; i++)
            {
                // Array.SetValue throws InvalidCastException when a later value cannot be stored
                // in the element type chosen from the first value.
                offsetArray.SetValue(values[i], i);
            }
            distOffsetList.Value = new ListValue(offsetArray);
        }

        // Copies the array into the list's current value only; the default stays.
        public static void SetOffsetList<T>(IListParameter distOffsetList, IParameterArray srcOffsetArray)
        {
            SetOffsetList<T>(distOffsetList, srcOffsetArray, false);
        }

        /// <summary>
        /// Builds a T[] from the array and assigns it to Value, and also to DefaultValue first when
        /// setDefault is true. The list then always ends up with as many elements as the source
        /// array has parameters.
        /// </summary>
        public static void SetOffsetList<T>(IListParameter distOffsetList, IParameterArray srcOffsetArray, bool setDefault)
        {
            List<T> offsetList = new List<T>();
            foreach (IParameter con in srcOffsetArray)
            {
                // All casts run inside this loop, before either assignment below. If one throws,
                // neither the default nor the current value of the list has been changed.
                offsetList.Add((T)con.Value);
            }
            T[] offsetArray = offsetList.ToArray();
            if (setDefault)
            {
                distOffsetList.DefaultValue = new ListValue(offsetArray);
            }

            distOffsetList.Value = new ListValue(offsetArray);

        }


        public static void CopyOffsetList<T>(IListParameter distOffsetList, IListParameter srcOffsetList)
        {
            // This cast succeeds only when the runtime type of the array returned by ToArray is
            // compatible with T[]. The destination takes the source's full length, whatever length
            // it had before.
            T[] offsetArray = (T[])srcOffsetList.Value.ToArray();
            distOffsetList.Value = new ListValue(offsetArray);

        }

        /// <summary>
        /// Copies values by index over the whole source size. The destination needs at least that
        /// many entries, and any extra destination entries are left alone. No cast is made, so
        /// values go across as they are.
        /// </summary>
        public static void CopyOffsetArray(IParameterArray distOffsetArray, IParameterArray srcOffsetArray)
        {
            for (int i = 0; i < srcOffsetArray.Size; i++)
            {
                distOffsetArray[i].Value = srcOffsetArray[i].Value;
            }
        }

        /// <summary>
        /// Loads the list into the double array like GetOffsetList, and clears the matching auto
        /// flag for each index whose value actually changes. Example: array {1e6, 2e6} and list
        /// {1e6, 3e6} leave auto[0] untouched, set auto[1] to false, and give the array {1e6, 3e6}.
        /// The auto array must have at least min(list length, array size) entries.
        /// </summary>
        public static void GetOffsetDoubleList(IDoubleParameterArray offsetArray, IListParameter offsetList, IBooleanParameterArray autoArray)
        {

            ListValue offsetListValue = offsetList.Value;
            int minCount = Math.Min(offsetListValue.Length, offsetArray.Size);
            for (int i = 0; i < minCount; i++)
            {
                // The comparison must come before the assignment; once the value is written the
                // two would always match. Equality is exact, so any tiny difference counts as a
                // change.
                if (offsetArray[i].Value != (double)offsetListValue[i])
                {
                    autoArray[i].Value = false;
                }
                offsetArray[i].Value = (double)offsetListValue[i];
            }


        }

        /// <summary>
        /// Replaces the whole list with the first numOfData values of the array. A numOfData of
        /// zero or less, or one at or above the array size, means the whole array. With 6 entries,
        /// numOfData 4 gives a 4-element list, while 0 or 9 gives all 6.
        /// </summary>
        public static void DoubleListPartialUpdate(IListParameter offsetList, IDoubleParameterArray offsetArray, int numOfData)
        {
            int size;
            if (numOfData < offsetArray.Size && numOfData > 0)
            {
                size = numOfData;
            }
            else
            {
                size = offsetArray.Size;
            }

            double[] doubleArray = new double[size];
            for (int i = 0; i < size; i++)
            {
                doubleArray[i] = offsetArray[i].Value;
            }

            // The list always becomes a double list, whatever element type it held before.
            offsetList.Value = new ListValue(doubleArray);
            return;
        }

        /// <summary>
        /// Fills every entry of the target array from refArray by index. When refArray is shorter,
        /// its last element repeats for the rest, so {a, b} into five entries gives a, b, b, b, b.
        /// An empty refArray makes the index -1 and throws IndexOutOfRangeException as soon as the
        /// target has at least one entry.
        /// </summary>
        public static void SetOffsetPreset<Type>(Type[] refArray, IParameterArray tgtArray, bool doDefaultChanges)
        {
            for (int i = 0; i < tgtArray.Size; i++)
            {
                Type tem;
                if (i < refArray.Length)
                {
                    tem = refArray[i];
                }
                else
                {
                    tem = refArray[refArray.Length - 1];
                }

                // With doDefaultChanges true, DefaultValue is written before Value and both get
                // the same preset; otherwise only the current value moves.
                if (doDefaultChanges)
                {
                    tgtArray[i].DefaultValue = tem;
                }
                tgtArray[i].Value = tem;
            }
        }

        /// <summary>
        /// Keeps stop at or above start plus startAndStopOffsetFreq for the first numOfData offsets
        /// by raising the stop value; start values are never touched. Returns false when any stop
        /// was moved. Example: start 1 MHz, stop 1.05 MHz and gap 100 kHz give a stop of 1.1 MHz
        /// and false. numOfData must not exceed either array's size.
        /// </summary>
        public static bool CheckStartFreq(IDoubleParameterArray offsetStartFreqArray, IDoubleParameterArray offsetStopFreqArray, IDoubleParameter startAndStopOffsetFreq, int numOfData)
        {
            bool ret = true;
            for (int i = 0; i < numOfData; i++)
            {
                if (offsetStopFreqArray[i].Value < offsetStartFreqArray[i].Value + startAndStopOffsetFreq.Value)
                {
                    offsetStopFreqArray[i].Value = offsetStartFreqArray[i].Value + startAndStopOffsetFreq.Value;
                    // The loop does not stop at the first correction, so one call corrects every
                    // offset in range.
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Mirror of CheckStartFreq: it keeps start at or below stop minus startAndStopOffsetFreq
        /// by lowering the start value and never moves stop. Example: start 2 MHz, stop 2.05 MHz
        /// and gap 100 kHz give a start of 1.95 MHz and false.
        /// </summary>
        public static bool CheckStopFreq(IDoubleParameterArray offsetStartFreqArray, IDoubleParameterArray offsetStopFreqArray, IDoubleParameter startAndStopOffsetFreq, int numOfData)
        {
            bool ret = true;
            for (int i = 0; i < numOfData; i++)
            {
                if (offsetStartFreqArray[i].Value > offsetStopFreqArray[i].Value - startAndStopOffsetFreq.Value)
                {
                    offsetStartFreqArray[i].Value = offsetStopFreqArray[i].Value - startAndStopOffsetFreq.Value;
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Compares the list with the array over the shorter of their lengths and writes nothing.
        /// Returns true only if every compared pair is exactly equal, and an empty list gives true.
        /// Elements past the array size are not checked.
        /// </summary>
        public static bool CheckDoubleValueLimitAndQuantize(IListParameter listParam, IDoubleParameterArray paramArray)
        {
            bool ret = true;

            int length = listParam.Value.Length;
            if (length > paramArray.Size)
            {
                length = paramArray.Size;
            }
            for (int i = 0; i < length; i++)
            {
                // The compound AND keeps false once set but still visits every pair. The double
                // cast needs each list element to be stored as a double.
                ret &= (double)listParam.Value[i] == paramArray[i].Value;
            }
            return ret;
        }

        /// <summary>
        /// Returns false if any list element lies outside minValue..maxValue, both ends included,
        /// and true for an empty list. Example: {3, 10, 12} with min 1 and max 10 gives false
        /// because of 12. Each element is cast to int, so the list must hold ints.
        /// </summary>
        public static bool CheckIntValueLimit(IListParameter listParam, int maxValue, int minValue)
        {
            bool ret = true;

            int length = listParam.Value.Length;
            for (int i = 0; i < length; i++)
            {
                if ((int)listParam.Value[i] > maxValue || (int)listParam.Value[i] < minValue)
                {
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Spanの最大値、最大Stop周波数（上側／下側）を求める
        /// </summary>
        /// <param name="displaySpan"></param>
        /// <param name="maxActiveStopFreqInLowerSide"></param>
        /// <param name="maxSpanUpperSide"></param>
        /// <param name="offsetStopFreqArray"></param>
        /// <param name="offsetStateArray"></param>
        /// <param name="offsetSideArray"></param>
        /// <param name="offsetMeasBWArray"></param>
        /// <param name="offsetResBWArray"></param>
        /// <param name="offsetFreqDefine"></param>
        /// <param name="refChanSpan"></param>
        /// <param name="isActiveRadioDevice"></param>
        public static void CalcVariousSpans(IDoubleParameter displaySpan,
                                             IDoubleParameter maxActiveStopFreqInLowerSide,
                                             IDoubleParameter maxSpanUpperSide,
                                             IDoubleParameterArray offsetStopFreqArray,
                                             IBooleanParameterArray offsetStateArray,
                                             IEnumParameterArray offsetSideArray,
                                             IIntParameterArray offsetMeasBWArray,
                                             IDoubleParameterArray offsetResBWArray,
                                             IEnumParameter offsetFreqDefine,
                                             IDoubleParameter refChanSpan,
                                             bool isActiveRadioDevice)
        {
            // When the device is not active the method returns at once, and all three outputs keep
            // their earlier values.
            if (!isActiveRadioDevice)
            {
                return;
            }
            // Distances here are one-sided from center and begin at half the reference channel
            // span, the channel's own edge. Active offsets can only raise them, never lower them
            // below that half span.
            double maxSpan = refChanSpan.Value / 2;
            double maxSpanLowerSide = maxSpan;
            double upperSideSpan = maxSpan;
            for (int i = 0; i < offsetStopFreqArray.Size; i++)
            {
                if (offsetStateArray[i].Value)
                {
                    double startFreq;        //ダミー
                    double stopFreq;
                    // Start is passed as 0 and discarded; the stop output is the offset's outer
                    // edge, moved out by the distance its frequency definition gives.
                    CalcRelativeStartAndStopFreq(0,
                                                 offsetStopFreqArray[i].Value,
                                                 refChanSpan.Value,
                                                 offsetMeasBWArray[i].Value,
                                                 offsetResBWArray[i].Value,
                                                 (OffsetFreqDefineType)offsetFreqDefine.Value,
                                                 out startFreq,
                                                 out stopFreq
                                                );

                    // maxSpan is a running maximum over every active offset seen so far, whatever
                    // its side.
                    if (maxSpan < stopFreq)
                    {
                        maxSpan = stopFreq;
                    }

                    // Each side is set to the running maximum, which can include edges of earlier
                    // active offsets on other sides. A side value other than Both, Down or Up
                    // still raises maxSpan but updates neither side.
                    if (offsetSideArray[i].Value == OffsetSide.Both)
                    {
                        maxSpanLowerSide = maxSpan;
                        upperSideSpan = maxSpan;
                    }
                    else if (offsetSideArray[i].Value == OffsetSide.Down)
                    {
                        maxSpanLowerSide = maxSpan;
                    }
                    else if (offsetSideArray[i].Value == OffsetSide.Up)
                    {
                        upperSideSpan = maxSpan;
                    }
                }
            }
            // The lower side is reported as a one-sided distance, while display span and upper
            // side are doubled into full widths. Example: a 10 MHz reference span and one active
            // Both offset with an edge at 12 MHz give lower 12 MHz, display 24 MHz and upper 24
            // MHz.
            maxActiveStopFreqInLowerSide.Value = maxSpanLowerSide;
            displaySpan.Value = maxSpan * 2;
            maxSpanUpperSide.Value = upperSideSpan * 2;
        }

        /// <summary>
        /// Shifts both frequencies out by one distance chosen by ofdType: half of measBW*rbw, half
        /// the reference span, or half their sum. Types without a case, Rbw3 and Rbw4 among them,
        /// return the inputs unchanged. Example: start 0, stop 1 MHz, refSpan 5 MHz, measBW 2, rbw
        /// 30 kHz with ReferenceSpanAndRbw gives a distance of 2.53 MHz, so the outputs are 2.53
        /// MHz and 3.53 MHz.
        /// </summary>
        public static void CalcRelativeStartAndStopFreq(double startFreq, double stopFreq, double refSpan, int measBW,
                                                            double rbw, OffsetFreqDefineType ofdType,
                                                            out double outStartFreq, out double outStopFreq)
        {
            // Outputs start as copies of the inputs, which is what the default branch hands back.
            outStartFreq = startFreq;
            outStopFreq = stopFreq;

            double distance;

            switch (ofdType)
            {
                case OffsetFreqDefineType.Rbw:
                    // measBW is a count multiplied by rbw, so measBW 4 at rbw 30 kHz adds 60 kHz.
                    distance = (double)measBW * rbw * 0.5;
                    outStartFreq += distance;
                    outStopFreq += distance;
                    break;
                case OffsetFreqDefineType.ReferenceSpan:
                    distance = refSpan * 0.5;
                    outStartFreq += distance;
                    outStopFreq += distance;
                    break;
                case OffsetFreqDefineType.ReferenceSpanAndRbw:
                    distance = (refSpan + (double)measBW * rbw) * 0.5;
                    outStartFreq += distance;
                    outStopFreq += distance;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// After the base shift, spreads the pair apart by (measBW-1)*rbw/2 on each side: start
        /// moves down and stop moves up. Example: measBW 3 and rbw 30 kHz subtract 30 kHz from
        /// start and add 30 kHz to stop. A measBW of 1 or less adds nothing.
        /// </summary>
        public static void CalcRelativeStartAndStopFreqWithMeasBW(double startFreq, double stopFreq, double refSpan, int measBW,
                                                            double rbw, OffsetFreqDefineType ofdType,
                                                            out double outStartFreq, out double outStopFreq)
        {
            CalcRelativeStartAndStopFreq(startFreq, stopFreq, refSpan, measBW, rbw, ofdType,
                out outStartFreq, out outStopFreq);

            if (measBW > 1)
            {
                double distance = (double)(measBW - 1) * rbw * 0.5;
                outStartFreq -= distance;
                outStopFreq += distance;
            }
        }

        /// <summary>
        /// 相対値から絶対値へ変換 Msr用
        /// </summary>
        /// <param name="startFreq">開始周波数</param>
        /// <param name="stopFreq">終了周波数</param>
        /// <param name="refSpan">未使用</param>
        /// <param name="measBW">MBW</param>
        /// <param name="rbw">RBW</param>
        /// <param name="ofdType">周波数定義</param>
        /// <param name="outStartFreq">出力用開始周波数</param>
        /// <param name="outStopFreq">出力用終了周波数</param>
        /// <param name="currentCarrierIndex">使用するキャリアのインデックス（負の値は、上側の隣接チャネルのキャリアを使用）</param>
        /// <param name="rfbwCenter">RFBWの中心周波数（省略の場合SADataより取得）</param>
        /// <param name="rfbw">RFBW（省略の場合SADataより取得）</param>
        public static void CalcRelativeStartAndStopFreqMsr(double startFreq, double stopFreq, int measBW,
                                                            double rbw, OffsetFreqDefineType ofdType,
                                                            out double outStartFreq, out double outStopFreq, int carrierIndex = -1,
                                                            double rfbwCenter = double.NaN, double rfbw = double.NaN)
        {
            // Msr conversion. For Rbw3 and Rbw4 the distance depends only on the RF bandwidth, and
            // no carrier is looked up. All other types start from the distance between one carrier
            // and the RF bandwidth center, then add the same half-width terms as
            // CalcRelativeStartAndStopFreq. The carrier's channel spacing takes the place of a
            // reference span.
            outStartFreq = startFreq;
            outStopFreq = stopFreq;

            double distance;

            if (ofdType == OffsetFreqDefineType.Rbw3 || ofdType == OffsetFreqDefineType.Rbw4)
            {
                if (double.IsNaN(rfbw))
                {
                    // A NaN rfbw, the default, means the value is read from the shared Msr carrier
                    // info; any other value is used as given.
                    rfbw = MsrEntireCarrierInfo.RFBW;
                }
                if(ofdType == OffsetFreqDefineType.Rbw3)
                {
                    distance = rfbw * 0.5;
                }
                else
                {
                    // Rbw4 adds half of measBW*rbw on top of half the RF bandwidth; Rbw3 uses half
                    // the RF bandwidth alone.
                    distance = (rfbw + (double)measBW * rbw) * 0.5;
                }
                outStartFreq += distance;
                outStopFreq += distance;
                // Returning here skips the carrier list entirely for these two types, so
                // carrierIndex and rfbwCenter have no effect on them.
                return;
            }

            if (carrierIndex < 0)
            {
                carrierIndex = MsrEntireCarrierInfo.UpperCarrierIndex;
            }
            // Any non-negative carrierIndex is used directly and must be a valid position in
            // MsrCarrierInfoList.
            MsrSingleCarrierInfo carrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[carrierIndex];
            if (double.IsNaN(rfbwCenter))
            {
                rfbwCenter = MsrEntireCarrierInfo.RFBWCenterFrequency;
            }
            // Math.Abs gives the same distance for a carrier below or above the center. Example: a
            // carrier at 2.115 GHz and a center at 2.110 GHz give 5 MHz. With ReferenceSpan and a
            // 5 MHz channel spacing, another 2.5 MHz is added, for 7.5 MHz in total.
            distance = Math.Abs(carrierInfo.CarrierFrequency - rfbwCenter);

            switch (ofdType)
            {
                case OffsetFreqDefineType.Rbw:
                    distance += (double)measBW * rbw * 0.5;
                    break;
                case OffsetFreqDefineType.ReferenceSpan:
                    distance += carrierInfo.ChannelSpacing * 0.5;
                    break;
                case OffsetFreqDefineType.ReferenceSpanAndRbw:
                    distance += (carrierInfo.ChannelSpacing + (double)measBW * rbw) * 0.5;
                    break;
                // Types without a case add only the carrier-to-center distance.
                default:
                    break;
            }
            outStartFreq += distance;
            outStopFreq += distance;
        }

        /// <summary>
        /// 相対値から絶対値へ変換 Msr用(MBW補正あり)
        /// </summary>
        /// <param name="startFreq">開始周波数</param>
        /// <param name="stopFreq">終了周波数</param>
        /// <param name="refSpan">未使用</param>
        /// <param name="measBW">MBW</param>
        /// <param name="rbw">RBW</param>
        /// <param name="ofdType">周波数定義</param>
        /// <param name="outStartFreq">出力用開始周波数</param>
        /// <param name="outStopFreq">出力用終了周波数</param>
        /// <param name="currentCarrierIndex">使用するキャリアのインデックス（負の値は、上側の隣接チャネルのキャリアを使用）</param>
        /// <param name="rfbwCenter">RFBWの中心周波数（省略の場合SADataより取得）</param>
        /// <param name="rfbw">RFBW（省略の場合SADataより取得）</param>
        public static void CalcRelativeStartAndStopFreqWithMeasBwMsr(double startFreq, double stopFreq, int measBW,
                                                            double rbw, OffsetFreqDefineType ofdType,
                                                            out double outStartFreq, out double outStopFreq, int carrierIndex = -1,
                                                            double rfbwCenter = double.NaN, double rfbw = double.NaN)
        {
            // Same widening as CalcRelativeStartAndStopFreqWithMeasBW, applied after the Msr
            // conversion, with the optional carrier and bandwidth arguments passed through
            // unchanged. The defaults therefore still resolve from the shared Msr info.
            CalcRelativeStartAndStopFreqMsr(startFreq, stopFreq, measBW,
                   rbw, ofdType, out outStartFreq, out outStopFreq, carrierIndex, rfbwCenter, rfbw);

            if (measBW > 1)
            {
                double distance = (double)(measBW - 1) * rbw * 0.5;
                outStartFreq -= distance;
                outStopFreq += distance;
            }
        }

        /// <summary>
        /// 隣接チャネルからの相対値を指定したサブブロックの中心周波数からの相対値に変更する。 Msr用(Measオフセット定義の場合）
        /// </summary>
        /// <param name="startFreq"></param>
        /// <param name="stopFreq"></param>
        /// <param name="measBW"></param>
        /// <param name="rbw"></param>
        /// <param name="refSpan">未使用</param>
        /// <param name="ofdType"></param>
        /// <param name="currentCarrierIndex"></param>
        /// <param name="rfbwCenter"></param>
        /// <returns></returns>
        public static void CalcRelativeInnerStartAndStopFreqMsr(double startFreq, double stopFreq, int measBW,
                                                          double rbw, InnerOffsetFreqDefineType ofdType,
                                                          out double outStartFreq, out double outStopFreq, double subblcokCenter, double subblockBW, int carrierIndex)
        {
            // Like the Msr conversion, but distances are measured from the subblock center and
            // bandwidth given by the caller. Rbw3 and Rbw4 use subblockBW where the Msr version
            // uses the RF bandwidth, and they read no shared state.
            outStartFreq = startFreq;
            outStopFreq = stopFreq;

            double distance;

            if (ofdType == InnerOffsetFreqDefineType.Rbw3 || ofdType == InnerOffsetFreqDefineType.Rbw4)
            {
                if (ofdType == InnerOffsetFreqDefineType.Rbw3)
                {
                    distance = subblockBW * 0.5;
                }
                else
                {
                    distance = (subblockBW + (double)measBW * rbw) * 0.5;
                }
                outStartFreq += distance;
                outStopFreq += distance;
                return;
            }

            // carrierIndex is used as given, with no fallback for negative values, so it must be a
            // valid position in MsrCarrierInfoList.
            MsrSingleCarrierInfo carrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[carrierIndex];
            // The carrier's distance from the subblock center becomes the base distance, to which
            // the ofdType term below is added.
            distance = Math.Abs(carrierInfo.CarrierFrequency - subblcokCenter);

            switch (ofdType)
            {
                case InnerOffsetFreqDefineType.Rbw:
                    distance += (double)measBW * rbw * 0.5;
                    break;
                case InnerOffsetFreqDefineType.ReferenceSpan:
                    distance += carrierInfo.ChannelSpacing * 0.5;
                    break;
                case InnerOffsetFreqDefineType.ReferenceSpanAndRbw:
                    distance += (carrierInfo.ChannelSpacing + (double)measBW * rbw) * 0.5;
                    break;
                default:
                    break;
            }
            outStartFreq += distance;
            outStopFreq += distance;
        }

        /// <summary>
        /// 隣接チャネルからの相対値を指定したサブブロックの中心周波数からの相対値に変更する。  Msr用(Measオフセット定義の場合) MBW補正a
        /// </summary>
        /// <param name="startFreq"></param>
        /// <param name="stopFreq"></param>
        /// <param name="measBW"></param>
        /// <param name="rbw"></param>
        /// <param name="refSpan">未使用</param>
        /// <param name="ofdType"></param>
        /// <param name="currentCarrierIndex"></param>
        /// <param name="rfbwCenter"></param>
        /// <returns></returns>
        public static void CalcRelativeInnerStartAndStopFreqWithMeasBwMsr(double startFreq, double stopFreq, int measBW,
                                                          double rbw, InnerOffsetFreqDefineType ofdType,
                                                          out double outStartFreq, out double outStopFreq, double subblcokCenter, double subblockBW, int carrierIndex)
        {
            // Inner Msr conversion followed by the usual measBW widening of (measBW-1)*rbw/2 on
            // each side.
            CalcRelativeInnerStartAndStopFreqMsr(startFreq, stopFreq, measBW,
                   rbw, ofdType, out outStartFreq, out outStopFreq, subblcokCenter, subblockBW, carrierIndex);

            if (measBW > 1)
            {
                double distance = (double)(measBW - 1) * rbw * 0.5;
                outStartFreq -= distance;
                outStopFreq += distance;
            }

        }


        /// <summary>
        /// 相対値から絶対値へ変換 Mc用
        /// </summary>
        /// <param name="startFreq">開始周波数</param>
        /// <param name="stopFreq">終了周波数</param>
        /// <param name="refSpan">REF Span</param>
        /// <param name="measBW">MBW</param>
        /// <param name="rbw">RBW</param>
        /// <param name="ofdType">周波数定義</param>
        /// <param name="outStartFreq">出力用開始周波数</param>
        /// <param name="outStopFreq">出力用終了周波数</param>
        /// <param name="currentCarrierIndex">未使用</param>
        /// <param name="rfbwCenter">未使用</param>
        /// <param name="rfbw">RFBW（省略の場合SADataより取得）</param>
        public static void CalcRelativeStartAndStopFreqMc(double startFreq, double stopFreq, int measBW,
                                                            double rbw, OffsetFreqDefineType ofdType, double refSpan,
                                                            out double outStartFreq, out double outStopFreq, int carrierIndex = -1,
                                                            double rfbwCenter = double.NaN, double rfbw = double.NaN)
        {
            // Mc conversion: only Rbw3 and Rbw4 are handled here, with the RF bandwidth taken from
            // LteAdvEntireCarrierInfo when rfbw is NaN. Every other type goes to
            // CalcRelativeStartAndStopFreq with refSpan. Unlike the Msr version, no
            // carrier-to-center distance is added, so carrierIndex and rfbwCenter do not change
            // the result.
            outStartFreq = startFreq;
            outStopFreq = stopFreq;

            if (ofdType == OffsetFreqDefineType.Rbw3 || ofdType == OffsetFreqDefineType.Rbw4)
            {
                if (double.IsNaN(rfbw))
                {
                    rfbw = LteAdvEntireCarrierInfo.RFBW;
                }
                double distance;
                if (ofdType == OffsetFreqDefineType.Rbw3)
                {
                    distance = rfbw * 0.5;
                }
                else
                {
                    distance = (rfbw + (double)measBW * rbw) * 0.5;
                }
                outStartFreq += distance;
                outStopFreq += distance;
                return;
            }
            // Starts again from the original inputs and overwrites both outputs set at the top of
            // the method.
            CalcRelativeStartAndStopFreq(startFreq, stopFreq, refSpan, measBW,
                   rbw, ofdType, out outStartFreq, out outStopFreq);
        }

        /// <summary>
        /// 相対値から絶対値へ変換 Mc用(MBW補正あり)
        /// </summary>
        /// <param name="startFreq">開始周波数</param>
        /// <param name="stopFreq">終了周波数</param>
        /// <param name="refSpan">REF Span</param>
        /// <param name="measBW">MBW</param>
        /// <param name="rbw">RBW</param>
        /// <param name="ofdType">周波数定義</param>
        /// <param name="outStartFreq">出力用開始周波数</param>
        /// <param name="outStopFreq">出力用終了周波数</param>
        /// <param name="currentCarrierIndex">未使用</param>
        /// <param name="rfbwCenter">未使用</param>
        /// <param name="rfbw">RFBW（省略の場合SADataより取得）</param>
        public static void CalcRelativeStartAndStopFreqWithMeasBwMc(double startFreq, double stopFreq, int measBW,
                                                            double rbw, OffsetFreqDefineType ofdType, double refSpan,
                                                            out double outStartFreq, out double outStopFreq,int carrierIndex = -1,
                                                            double rfbwCenter = double.NaN, double rfbw = double.NaN)
        {
            // Mc conversion followed by the same measBW widening as the other "WithMeasBw"
            // variants; measBW 1 or less leaves the converted pair as it is.
            CalcRelativeStartAndStopFreqMc(startFreq, stopFreq, measBW, rbw, ofdType, refSpan, out outStartFreq, out outStopFreq,
                                       carrierIndex, rfbwCenter, rfbw);

            if (measBW > 1)
            {
                double distance = (double)(measBW - 1) * rbw * 0.5;
                outStartFreq -= distance;
                outStopFreq += distance;
            }
        }

        /// <summary>
        /// 隣接チャネルからの相対値を指定したサブブロックの中心周波数からの相対値に変更する。（Mcオフセット定義用)
        /// </summary>
        /// <param name="startFreq"></param>
        /// <param name="stopFreq"></param>
        /// <param name="measBW"></param>
        /// <param name="rbw"></param>
        /// <param name="refSpan">未使用</param>
        /// <param name="ofdType"></param>
        /// <param name="currentCarrierIndex">使用するキャリアのインデックス（省略の場合SADataより取得）</param>
        /// <param name="rfbwCenter">RFBWの中心周波数（省略の場合SADataより取得）</param>
        /// <returns></returns>
        public static void CalcRelativeInnerStartAndStopFreqMc(double startFreq, double stopFreq, int measBW,
                                                          double rbw, InnerOffsetFreqDefineType ofdType,
                                                          out double outStartFreq, out double outStopFreq, double subblcokCenter, double subblockBW, int carrierIndex)
        {
            // Mc counterpart of CalcRelativeInnerStartAndStopFreqMsr, with the same arithmetic but
            // carriers taken from LteAdvCarrierInfoList.
            outStartFreq = startFreq;
            outStopFreq = stopFreq;

            double distance;

            if (ofdType == InnerOffsetFreqDefineType.Rbw3 || ofdType == InnerOffsetFreqDefineType.Rbw4)
            {
                if (ofdType == InnerOffsetFreqDefineType.Rbw3)
                {
                    distance = subblockBW * 0.5;
                }
                else
                {
                    distance = (subblockBW + (double)measBW * rbw) * 0.5;
                }
                outStartFreq += distance;
                outStopFreq += distance;
                return;
            }

            // carrierIndex must be a valid position in LteAdvCarrierInfoList; no negative-index
            // fallback is applied.
            LteAdvSingleCarrierInfo carrierInfo = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[carrierIndex];
            distance = Math.Abs(carrierInfo.CarrierFrequency - subblcokCenter);

            switch (ofdType)
            {
                case InnerOffsetFreqDefineType.Rbw:
                    distance += (double)measBW * rbw * 0.5;
                    break;
                case InnerOffsetFreqDefineType.ReferenceSpan:
                    distance += carrierInfo.ChannelSpacing * 0.5;
                    break;
                case InnerOffsetFreqDefineType.ReferenceSpanAndRbw:
                    distance += (carrierInfo.ChannelSpacing + (double)measBW * rbw) * 0.5;
                    break;
                default:
                    break;
            }
            outStartFreq += distance;
            outStopFreq += distance;
        }

        /// <summary>
        /// 隣接チャネルからの相対値を指定したサブブロックの中心周波数からの相対値に変更する。（Mcオフセット定義用) MBW補正あり
        /// </summary>
        /// <param name="startFreq"></param>
        /// <param name="stopFreq"></param>
        /// <param name="measBW"></param>
        /// <param name="rbw"></param>
        /// <param name="refSpan">未使用</param>
        /// <param name="ofdType"></param>
        /// <param name="currentCarrierIndex">使用するキャリアのインデックス（省略の場合SADataより取得）</param>
        /// <param name="rfbwCenter">RFBWの中心周波数（省略の場合SADataより取得）</param>
        /// <returns></returns>
        public static void CalcRelativeInnerStartAndStopFreqWithMeasBwMc(double startFreq, double stopFreq, int measBW,
                                                          double rbw, InnerOffsetFreqDefineType ofdType,
                                                          out double outStartFreq, out double outStopFreq, double subblcokCenter, double subblockBW, int carrierIndex)
        {
            // Inner Mc conversion followed by the measBW widening, so start drops and stop rises
            // by (measBW-1)*rbw/2.
            CalcRelativeInnerStartAndStopFreqMc(startFreq, stopFreq, measBW,
                   rbw, ofdType, out outStartFreq, out outStopFreq, subblcokCenter, subblockBW, carrierIndex);

            if (measBW > 1)
            {
                double distance = (double)(measBW - 1) * rbw * 0.5;
                outStartFreq -= distance;
                outStopFreq += distance;
            }
        }

        /// <summary>
        /// スカートマージンを計算する（MBWは考慮しない、IBWを中央として負の値 |<------>| のように見える）
        /// </summary>
        /// <param name="startFreq">隣接チャネル距離からの相対開始周波数（オフセットの左端）Hz</param>
        /// <param name="refSpan">REF Span</param>
        /// <param name="refIntegBW">REF IBW</param>
        /// <param name="measBW">MBW</param>
        /// <param name="rbw">RBW</param>
        /// <param name="ofdType">オフセット周波数定義ロケーション</param>
        /// <returns></returns>
        public static double CalcSkirtMargin(double startFreq, double refSpan, double refIntegBW, int measBW,
                                                            double rbw, OffsetFreqDefineType ofdType)
        {
            double outStartFreq, outStopFreq;
            // Stop is passed as 0 and its output discarded; only the shifted start is needed.
            CalcRelativeStartAndStopFreq(startFreq, 0, refSpan, measBW, rbw, ofdType, out outStartFreq, out outStopFreq);

            // The margin is the shifted start minus half the reference IBW. Example: start 0 with
            // ReferenceSpan, refSpan 5 MHz and IBW 3.84 MHz give 2.5 MHz minus 1.92 MHz, which is
            // 0.58 MHz. A negative result means the offset starts inside the integration edge.
            return outStartFreq - refIntegBW * 0.5;
        }

        /// <summary>
        /// スカートマージンを計算する Msr用（MBWは考慮しない、IBWを中央として負の値 |<------>| のように見える）
        /// </summary>
        /// <param name="startFreq">隣接チャネル距離からの相対開始周波数（オフセットの左端）Hz</param>
        /// <param name="measBW">MBW</param>
        /// <param name="rbw">RBW</param>
        /// <param name="ofdType">オフセット周波数定義ロケーション</param>
        /// <returns></returns>
        public static double CalcSkirtMarginMsr(double startFreq, int measBW, double rbw, OffsetFreqDefineType ofdType)
        {
            double outStartFreq, outStopFreq;
            // The upper carrier index, RF bandwidth center and RF bandwidth are read once from the
            // shared Msr info and passed in explicitly, so the conversion and the subtraction
            // below use the same carrier.
            int upperCarrierIndex = MsrEntireCarrierInfo.UpperCarrierIndex;
            double rfbwCenter = MsrEntireCarrierInfo.RFBWCenterFrequency;
            CalcRelativeStartAndStopFreqMsr(startFreq, 0, measBW, rbw, ofdType, out outStartFreq, out outStopFreq, upperCarrierIndex, rfbwCenter ,MsrEntireCarrierInfo.RFBW);
            MsrSingleCarrierInfo carrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[upperCarrierIndex];
            double distance = Math.Abs(carrierInfo.CarrierFrequency - rfbwCenter);

            // Result: converted start, minus that carrier's distance from the RF bandwidth center,
            // minus half the carrier's SEM integration bandwidth.
            return outStartFreq - distance - carrierInfo.SEM_IntegBW * 0.5;
        }

        /// <summary>
        /// スカートマージンを計算する Msr用（MBWは考慮しない、IBWを中央として負の値 |<------>| のように見える）
        /// </summary>
        /// <param name="startFreq">隣接チャネル距離からの相対開始周波数（オフセットの左端）Hz</param>
        /// <param name="measBW">MBW</param>
        /// <param name="rbw">RBW</param>
        /// <param name="ofdType">オフセット周波数定義ロケーション</param>
        /// <returns></returns>
        public static double CalcInnerSkirtMarginMsr(double startFreq, int measBW, double rbw, InnerOffsetFreqDefineType ofdType,double subblcokCenter, double subblockBW, int carrierIndex)
        {
            double outStartFreq, outStopFreq;
            // Same pattern as CalcSkirtMarginMsr, but measured from the caller's subblock center
            // and carrier. The inner conversion shifts the start, and the subtraction below works
            // from that carrier.
            CalcRelativeInnerStartAndStopFreqMsr(startFreq, 0, measBW, rbw, ofdType, out outStartFreq, out outStopFreq, subblcokCenter, subblockBW, carrierIndex);

            MsrSingleCarrierInfo carrierInfo = MsrEntireCarrierInfo.MsrCarrierInfoList[carrierIndex];
            double distance = Math.Abs(carrierInfo.CarrierFrequency - subblcokCenter);

            // The carrier-to-subblock-center distance is recomputed the same way as inside the
            // inner conversion, then subtracted together with half the carrier's integration
            // bandwidth.
            return outStartFreq - distance - carrierInfo.SEM_IntegBW * 0.5;
        }

        /// <summary>
        /// スカートマージンを計算する Mc用（MBWは考慮しない、IBWを中央として負の値 |<------>| のように見える）
        /// </summary>
        /// <param name="startFreq">隣接チャネル距離からの相対開始周波数（オフセットの左端）Hz</param>
        /// <param name="refSpan">REF Span</param>
        /// <param name="refIntegBW">REF IBW</param>
        /// <param name="measBW">MBW</param>
        /// <param name="rbw">RBW</param>
        /// <param name="ofdType">オフセット周波数定義ロケーション</param>
        /// <returns></returns>
        public static double CalcSkirtMarginMc(double startFreq, int measBW, double rbw, OffsetFreqDefineType ofdType,double refSpan)
        {
            double outStartFreq, outStopFreq;
            // Reads the upper carrier and RF bandwidth center from LteAdvEntireCarrierInfo;
            // channelSpan from the caller arrives here as refSpan.
            int upperCarrierIndex = LteAdvEntireCarrierInfo.UpperCarrierIndex;
            double rfbwCenter = LteAdvEntireCarrierInfo.RFBWCenterFrequency;
            CalcRelativeStartAndStopFreqMc(startFreq, 0, measBW, rbw, ofdType, refSpan,out outStartFreq, out outStopFreq, carrierIndex:upperCarrierIndex, rfbwCenter:rfbwCenter,rfbw:LteAdvEntireCarrierInfo.RFBW);
            LteAdvSingleCarrierInfo carrierInfo = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[upperCarrierIndex];
            double distance = Math.Abs(carrierInfo.CarrierFrequency - rfbwCenter);

            // Result: converted start, minus the upper carrier's distance from the RF bandwidth
            // center, minus half that carrier's SEM integration bandwidth.
            return outStartFreq - distance - carrierInfo.SEM_IntegBW * 0.5;
        }

        /// <summary>
        /// スカートマージンを計算する Mc用（MBWは考慮しない、IBWを中央として負の値 |<------>| のように見える）
        /// </summary>
        /// <param name="startFreq">隣接チャネル距離からの相対開始周波数（オフセットの左端）Hz</param>
        /// <param name="refSpan">REF Span</param>
        /// <param name="refIntegBW">REF IBW</param>
        /// <param name="measBW">MBW</param>
        /// <param name="rbw">RBW</param>
        /// <param name="ofdType">オフセット周波数定義ロケーション</param>
        /// <returns></returns>
        public static double CalcInnerSkirtMarginMc(double startFreq, int measBW, double rbw, InnerOffsetFreqDefineType ofdType, double subblcokCenter, double subblockBW, int carrierIndex)
        {
            double outStartFreq, outStopFreq;
            // Inner Mc conversion with stop 0; only the shifted start is used below.
            CalcRelativeInnerStartAndStopFreqMc(startFreq, 0, measBW, rbw, ofdType, out outStartFreq, out outStopFreq, subblcokCenter, subblockBW, carrierIndex);
            LteAdvSingleCarrierInfo carrierInfo = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[carrierIndex];
            double distance = Math.Abs(carrierInfo.CarrierFrequency - subblcokCenter);

            // Subtracts the carrier's distance from the subblock center and half its integration
            // bandwidth, mirroring CalcInnerSkirtMarginMsr for LteAdv carriers.
            return outStartFreq - distance - carrierInfo.SEM_IntegBW * 0.5;
        }

        /// <summary>
        /// Chooses the filter used for one offset. Gaussian and Flattop pass straight through.
        /// AutoSense gives Gaussian outright when rbwFilterAutoSenseToGaussian is true; otherwise
        /// the skirt margin decides. Any other value throws InvalidOperationException.
        /// </summary>
        internal static FilterType GetOffsetFilterType(
            SemFilterType filterType,
            OffsetFreqDefineType offsetFrequencyDefinition,
            double startFrequency,
            double channelSpan,
            double channelIBW,
            int measBw,
            double offsetRbw,
            bool rbwFilterAutoSenseToGaussian,
            bool isMsr)
        {
            switch (filterType)
            {
                case SemFilterType.AutoSense:
                    if (rbwFilterAutoSenseToGaussian)
                    {
                        return FilterType.Gaussian;
                    }
                    double skirtMargin = 0;
                    if (isMsr)
                    {
                        // The Msr margin reads the shared Msr carrier info and does not take
                        // channelSpan or channelIBW.
                        skirtMargin = CalcSkirtMarginMsr(startFrequency, measBw, offsetRbw, offsetFrequencyDefinition);
                    }
                    else
                    {
                        skirtMargin = CalcSkirtMargin(startFrequency, channelSpan, channelIBW, measBw, offsetRbw, offsetFrequencyDefinition);
                    }
                    double sfr = 0;
                    // A margin of zero or less leaves the value at 0, below 60, so an offset
                    // starting at or inside the integration edge always gets Flattop.
                    if (skirtMargin > 0)
                    {
                        // The value is 3*(margin/rbw)^2, and Gaussian needs at least 60, so
                        // margin/rbw must reach about 4.47. Example: a 150 kHz margin at rbw 30
                        // kHz gives a ratio of 5 and 75, so Gaussian; 120 kHz gives 48, so
                        // Flattop. An offsetRbw of 0 with a positive margin gives infinity, so
                        // Gaussian.
                        sfr = 3 * Math.Pow(skirtMargin / offsetRbw, 2);
                    }
                    if (sfr < 60)
                    {
                        return FilterType.Flattop;
                    }
                    else
                    {
                        return FilterType.Gaussian;
                    }
                case SemFilterType.Gaussian:
                    return FilterType.Gaussian;
                case SemFilterType.Flattop:
                    return FilterType.Flattop;
                default:
                    throw new InvalidOperationException("Unknown FilterType");
            }
        }

        /// <summary>
        /// RbwFilter = AutoSense時のフィルタ種別（Msr, Measオフセット定義の場合）
        /// </summary>
        internal static FilterType GetOffsetFilterTypeMsrInner(
            SemFilterType filterType,
            InnerOffsetFreqDefineType offsetFrequencyDefinition,
            double startFrequency,
            int measBw,
            double offsetRbw,
            bool rbwFilterAutoSenseToGaussian)
        {
            // Gaussian is the starting value, which is also what AutoSense returns when
            // rbwFilterAutoSenseToGaussian is true, since that path changes nothing.
            FilterType ret = FilterType.Gaussian;

            switch (filterType)
            {
                case SemFilterType.AutoSense:
                    if (rbwFilterAutoSenseToGaussian == false)
                    {
                        // The margin is always measured against subblock 1: its center, its
                        // bandwidth and the index of its highest carrier come from the shared Msr
                        // info.
                        double centerFreq = MsrEntireCarrierInfo.SubBlockCenterFreq(1);
                        double subblockBw = MsrEntireCarrierInfo.SubBlockBw(1);
                        int carrierIndex = MsrEntireCarrierInfo.GetSubblockHighestCarrierInfo(1).Index;
                        double sfr = 0;
                        double legMargin = CalcInnerSkirtMarginMsr(startFrequency, measBw, offsetRbw, offsetFrequencyDefinition,
                                                                               centerFreq, subblockBw, carrierIndex);
                        // Same rule as GetOffsetFilterType: a non-positive margin forces Flattop,
                        // and 3*(margin/rbw)^2 of 60 or more gives Gaussian.
                        if (legMargin > 0)
                        {
                            sfr = 3 * Math.Pow(legMargin / offsetRbw, 2);
                        }
                        if (sfr < 60)
                        {
                            ret = FilterType.Flattop;
                        }
                        else
                        {
                            ret = FilterType.Gaussian;
                        }
                    }
                    break;
                case SemFilterType.Gaussian:
                    ret = FilterType.Gaussian;
                    break;
                case SemFilterType.Flattop:
                    ret = FilterType.Flattop;
                    break;
                default:
                    throw new InvalidOperationException("Unknown FilterType");
            }
            return ret;
        }


        /// <summary>
        /// 一つのREF CHのサブブロックはサブブロック数が何個可能かを指しだす
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static int MaxNumOfSubblock(IDataDictionary dic)
        {
            // Returns 2 only when CarrierAllocation is NonContiguous and the shared Msr info gives
            // a real, non-NaN lower edge for subblock 2; every other case gives 1.
            int subblockNum = 1;
            CarrierAllocationType carrierAllocateType = (CarrierAllocationType)dic.SafeGet<IEnumParameter>("CarrierAllocation").Value;
            if (carrierAllocateType == CarrierAllocationType.NonContiguous)
            {
                if (!double.IsNaN(MsrEntireCarrierInfo.SubBlockLowerEdge(2)))
                {
                    subblockNum = 2;
                }
            }
            return subblockNum;
        }

        /// <summary>
        /// サーベイ時のSweepポイント数計算（Msr用）
        /// </summary>
        /// <param name="dict"></param>
        /// <param name="carrierIndex"></param>
        /// <param name="radioDeviceIndex"></param>
        /// <returns></returns>
        public static int CalculateSweepPointsMsr(IDataDictionary dict, int carrierIndex, int radioDeviceIndex)
        {
            // Looks up the carrier by position in MsrCarrierInfoList and sizes the sweep from that
            // carrier's channel spacing.
            return CalculateSweepPointsMsr(dict, MsrEntireCarrierInfo.MsrCarrierInfoList[carrierIndex], radioDeviceIndex);
        }

        public static int CalculateSweepPointsMsr(IDataDictionary dict, MsrSingleCarrierInfo carrierInfo, int radioDeviceIndex)
        {
            return CalculateSweepPoints(dict, carrierInfo.ChannelSpacing, radioDeviceIndex);
        }

        public static int CalculateSweepPoints(IDataDictionary dict, double channelSpan, int radioDeviceIndex)
        {
            // The point count is the larger of two estimates for channelSpan, clamped to
            // 201..8192. One estimate steps by the Span parameter divided by 2000, plus one point.
            // The other steps by half the device's ChanResBW entry.
            double activeChannelSpan = dict.SafeGet<IDoubleParameter>("Span").Value;
            double frequencyStep = activeChannelSpan / 2000;
            // Example: Span 20 MHz gives a 10 kHz step, so a 5 MHz channel needs 500 steps plus
            // one, 501 points. Math.Round uses banker's rounding by default, so an exact .5 goes
            // to the even integer.
            int sweepPoints = (int)Math.Round(channelSpan / frequencyStep) + 1;
            IFrequencyParameterArray resRbwArray = dict.SafeGet<IFrequencyParameterArray>("ChanResBW");
            // radioDeviceIndex selects the ChanResBW entry. Example: 30 kHz gives a 15 kHz step,
            // and 5 MHz / 15 kHz rounds to 333, so the 501 above wins.
            int sweepPointsRBW = (int)Math.Round(channelSpan / (resRbwArray[radioDeviceIndex].Value / 2));
            int sweepPointsMax = Math.Max(sweepPoints, sweepPointsRBW);
            // The clamps run after the maximum, so a very narrow channel still gets 201 points and
            // a very wide one at most 8192.
            if (sweepPointsMax > 8192)
            {
                sweepPointsMax = 8192;
            }
            if (sweepPointsMax < 201)
            {
                sweepPointsMax = 201;
            }
            return sweepPointsMax;
        }

        /// <summary>
        /// Same decision as GetOffsetFilterType for Mc. The AutoSense margin comes from
        /// CalcSkirtMarginMc, which takes channelSpan as its reference span and the integration
        /// bandwidth from the upper LteAdv carrier. Unknown filter types throw
        /// InvalidOperationException.
        /// </summary>
        internal static FilterType GetOffsetFilterTypeMc(
            SemFilterType filterType,
            OffsetFreqDefineType offsetFrequencyDefinition,
            double startFrequency,
            double channelSpan,
            double channelIBW,
            int measBw,
            double offsetRbw,
            bool rbwFilterAutoSenseToGaussian)
        {
            switch (filterType)
            {
                case SemFilterType.AutoSense:
                    if (rbwFilterAutoSenseToGaussian)
                    {
                        return FilterType.Gaussian;
                    }
                    double skirtMargin = CalcSkirtMarginMc(startFrequency, measBw, offsetRbw, offsetFrequencyDefinition, channelSpan);
                    double sfr = 0;
                    // A non-positive margin leaves 0 and gives Flattop; otherwise 3*(margin/rbw)^2
                    // is compared with 60 exactly as in the other variants.
                    if (skirtMargin > 0)
                    {
                        sfr = 3 * Math.Pow(skirtMargin / offsetRbw, 2);
                    }
                    if (sfr < 60)
                    {
                        return FilterType.Flattop;
                    }
                    else
                    {
                        return FilterType.Gaussian;
                    }
                case SemFilterType.Gaussian:
                    return FilterType.Gaussian;
                case SemFilterType.Flattop:
                    return FilterType.Flattop;
                default:
                    throw new InvalidOperationException("Unknown FilterType");
            }
        }

        /// <summary>
        /// RbwFilter = AutoSense時のフィルタ種別（Mcの場合）
        /// </summary>
        internal static FilterType GetOffsetFilterTypeMcInner(
                SemFilterType filterType,
                InnerOffsetFreqDefineType offsetFrequencyDefinition,
                double startFrequency,
                int measBw,
                double offsetRbw,
                bool rbwFilterAutoSenseToGaussian)
        {
            // Mc counterpart of GetOffsetFilterTypeMsrInner: Gaussian unless AutoSense with
            // rbwFilterAutoSenseToGaussian false computes a margin that falls below the threshold.
            FilterType ret = FilterType.Gaussian;

            switch (filterType)
            {
                case SemFilterType.AutoSense:
                    if (rbwFilterAutoSenseToGaussian == false)
                    {
                        // Subblock 1's center, its bandwidth and its highest carrier's index are
                        // read from LteAdvEntireCarrierInfo, so that data must already be set.
                        double centerFreq = LteAdvEntireCarrierInfo.SubBlockCenterFreq(1);
                        double subblockBw = LteAdvEntireCarrierInfo.SubBlockBw(1);
                        int carrierIndex = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(1).Index;
                        double sfr = 0;
                        double legMargin = CalcInnerSkirtMarginMc(startFrequency, measBw, offsetRbw, offsetFrequencyDefinition,
                                                                               centerFreq, subblockBw, carrierIndex);
                        if (legMargin > 0)
                        {
                            sfr = 3 * Math.Pow(legMargin / offsetRbw, 2);
                        }
                        if (sfr < 60)
                        {
                            ret = FilterType.Flattop;
                        }
                        else
                        {
                            ret = FilterType.Gaussian;
                        }
                    }
                    break;
                case SemFilterType.Gaussian:
                    ret = FilterType.Gaussian;
                    break;
                case SemFilterType.Flattop:
                    ret = FilterType.Flattop;
                    break;
                default:
                    throw new InvalidOperationException("Unknown FilterType");
            }
            return ret;
        }

        /// <summary>
        /// 一つのREF CHのサブブロックはサブブロック数が何個可能かを指しだす
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static int MaxNumOfSubblockMc(IDataDictionary dic)
        {
            // Returns 2 only for NonContiguous allocation with a non-NaN lower edge for LteAdv
            // subblock 2; otherwise 1.
            int subblockNum = 1;
            LteAdvCarrierAllocType carrierAllocateType = (LteAdvCarrierAllocType)dic.SafeGet<IEnumParameter>("CarrierAllocation").Value;
            if (carrierAllocateType == LteAdvCarrierAllocType.NonContiguous)
            {
                if (!double.IsNaN(LteAdvEntireCarrierInfo.SubBlockLowerEdge(2)))
                {
                    subblockNum = 2;
                }
            }
            return subblockNum;
        }

        /// <summary>
        /// サーベイ時のSweepポイント数計算（Mc用)
        /// </summary>
        /// <param name="dict"></param>
        /// <param name="carrierIndex"></param>
        /// <param name="radioDeviceIndex"></param>
        /// <returns></returns>
        public static int CalculateSweepPointsMc(IDataDictionary dict, int carrierIndex, int radioDeviceIndex)
        {
            // Looks up the carrier by position in LteAdvCarrierInfoList and sizes the sweep from
            // its channel spacing through the shared CalculateSweepPoints.
            return CalculateSweepPointsMc(dict, LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[carrierIndex], radioDeviceIndex);
        }

        public static int CalculateSweepPointsMc(IDataDictionary dict, LteAdvSingleCarrierInfo carrierInfo, int radioDeviceIndex)
        {
            return CalculateSweepPoints(dict, carrierInfo.ChannelSpacing, radioDeviceIndex);
        }


        public static void GetOffsetDataObjects(
                IDataDictionary dict, RadioDevice radioDeviceValue,
                 out IBooleanParameterArray offsetStateArray, out IFrequencyParameterArray offsetRbwArray,
                    out IEnumParameterArray offsetRbwTypeArray, bool isInner = false)
        {
            // Keys are built as optional "Inner" prefix plus base name plus device suffix. For
            // example, isInner with BTS reads "InnerOffsetStateBTS".
            string innerStr = "";
            if (isInner)
            {
                innerStr = "Inner";
            }
            // Only BTS and MS are mapped; each fills all three out arrays from the dictionary.
            switch (radioDeviceValue)
            {
                case RadioDevice.BTS:
                    offsetStateArray = dict.SafeGet<IBooleanParameterArray>(innerStr + "OffsetStateBTS");
                    offsetRbwArray = dict.SafeGet<IFrequencyParameterArray>(innerStr + "OffsetResolutionBWBTS");
                    offsetRbwTypeArray = dict.SafeGet<IEnumParameterArray>(innerStr + "OffsetResolutionBWFilterTypeBTS");
                    break;

                case RadioDevice.MS:
                    offsetStateArray = dict.SafeGet<IBooleanParameterArray>(innerStr + "OffsetStateMS");
                    offsetRbwArray = dict.SafeGet<IFrequencyParameterArray>(innerStr + "OffsetResolutionBWMS");
                    offsetRbwTypeArray = dict.SafeGet<IEnumParameterArray>(innerStr + "OffsetResolutionBWFilterTypeMS");
                    break;

                default:
                    // Any other device first raises a debug assertion and then throws, so a normal
                    // return always has all three outputs assigned.
                    AssertUtil.DebugAssert("GetOffsetDataObjects.GetOffsetDataObjects", false,
                        "Unknown RadioDevice: " + radioDeviceValue);
                    throw new InvalidOperationException("Unknown RadioDevice: " + radioDeviceValue);
            }
        }

        public static bool SupportNonContiguous(MeasMode measMode)
        {
            // True for MSR, TDDLTEADV and FDDLTEADV only; every other mode returns false.
            return measMode == MeasMode.MSR||
                measMode == MeasMode.TDDLTEADV||
                measMode == MeasMode.FDDLTEADV;
        }

        public static bool IsInnerMsr(IDataDictionary dict)
        {
            bool ret = false;
            // True only when CarrierAllocation is NonContiguous and NonContiguousMeasRegion is
            // Inner, with both values read from the dictionary and cast to the enums shown.
            CarrierAllocationType carrierAllocType = (CarrierAllocationType)dict.SafeGet<IEnumParameter>("CarrierAllocation").Value;
            InterferenceRegionType interRegionType = (InterferenceRegionType)dict.SafeGet<IEnumParameter>("NonContiguousMeasRegion").Value;
            if (carrierAllocType == CarrierAllocationType.NonContiguous && interRegionType == InterferenceRegionType.Inner)
            {
                ret = true;
            }

            return ret;
        }

        public static bool IsInnerMc(IDataDictionary dict)
        {
            bool ret = false;
            // Reads the same two keys with the same enum casts as IsInnerMsr, so for a given
            // dictionary both methods return the same result.
            CarrierAllocationType carrierAllocType = (CarrierAllocationType)dict.SafeGet<IEnumParameter>("CarrierAllocation").Value;
            InterferenceRegionType interRegionType = (InterferenceRegionType)dict.SafeGet<IEnumParameter>("NonContiguousMeasRegion").Value;
            if (carrierAllocType == CarrierAllocationType.NonContiguous && interRegionType == InterferenceRegionType.Inner)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// ParamArrayの情報を元にparamArray用のインスティゲーターを作成する
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="dictionary"></param>
        /// <param name="paramArrayKeyName"></param>
        /// <param name="depInfoName"></param>
        public static void CreateAtomicParamArrayInstigator(global::Common.DR.DependencyResolver dr, IDataDictionary dictionary, string paramArrayKeyName, string depInfoName)
        {
            // Registers one dependency entry per array element, keyed by depInfoName plus the
            // element index (for example depInfoName0, depInfoName1). It then registers one
            // integrated entry under depInfoName itself that lists all those keys in index order.
            IParameterArray paramArray = dictionary.SafeGet<IParameterArray>(paramArrayKeyName);
            List<string> booleanParamKeys = new List<string>(paramArray.Size);
            for (int i = 0; i < paramArray.Size; i++)
            {
                string depInfoKeyName = depInfoName + i;
                dr.Add(new Measurements.InstigationDepInfo(paramArray[i], depInfoKeyName));
                booleanParamKeys.Add(depInfoKeyName);
            }
            // The integrated entry is added after all per-element entries and carries their keys
            // as an array.
            dr.Add(new BriroDor.MAC.IntegratedParamArrayInstigatorDepInfo(booleanParamKeys.ToArray(), depInfoName));
        }

        public static AcquisitionTech ConvertToAcquisitionTech(SemSweepType sweepType)
        {
            // Only Fft maps to Fast; every other sweep type becomes Swept.
            AcquisitionTech acqTech = AcquisitionTech.Swept;
            if (sweepType == SemSweepType.Fft)
            {
                acqTech = AcquisitionTech.Fast;
            }
            return acqTech;
        }

        public static SemSweepType ConvertToSweepType(AcquisitionTech acqTech)
        {
            // Only Fast maps to Fft; anything else becomes Swept. Together with
            // ConvertToAcquisitionTech, the pairs Swept/Swept and Fft/Fast convert both ways.
            SemSweepType sweepType = SemSweepType.Swept;
            if (acqTech == AcquisitionTech.Fast)
            {
                sweepType = SemSweepType.Fft;
            }
            return sweepType;
        }

    }
}
