/*
 * Converts per-carrier multi-standard radio settings into numbers and names that other measurement
 * code uses: channel bandwidths, channel spacings, centre-to-carrier frequency offsets, per-band
 * frequency limits in Hz, band categories and predefined parameter-set file names. Several lookups
 * read carrier settings from an IDataDictionary, and the LTE carrier bandwidth is read from the
 * shared static MsrEntireCarrierInfo list, so both must already hold entries for the requested
 * carrier. The preset channel-spacing methods start from a fixed per-format width and add a
 * per-format delta stored in the dictionary. The remaining methods register dependency-resolver
 * entries and restart instigators using two private key arrays, so the resolver entries and the
 * instigator list come from the same keys.
 */
using System;
using System.Text;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.Msr;
using BriroDor.MacUtilities;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements.VSA;

namespace BriroDor.Msr
{
    /// <summary>
    /// Stateless static helpers; the only data kept here are constants and the two read-only
    /// restart key arrays at the end of the class.
    /// </summary>
    public static class MsrUtils
    {
        /// <summary>
        /// NoneのCarrier BW
        /// </summary>
        public const double NONE_BW = 5E6;
        /// <summary>
        /// WCDMAのCarrier BW
        /// </summary>
        public const double WCDMA_BW = 5E6;
        /// <summary>
        /// GSMのCarrier BW
        /// </summary>
        public const double GSM_BW = 600E3;
        /// <summary>
        /// CDMA2000のCarrier BW
        /// </summary>
        public const double CDMA2K_BW = 1.25E6;
        /// <summary>
        /// EV-DOのCarrier BW
        /// </summary>
        public const double EVDO_BW = 1.25E6;
        /// <summary>
        /// TD-SCDMAのCarrier BW
        /// </summary>
        public const double TDSCDMA_BW = 5E6;
        /// <summary>
        /// ソフトウェア(MSR では8)やPC の Memory が許す限りのキャリア数。必要に応じて変更する。CK00119732
        /// キャリア数が併設で600個を超えると、やはり動作が停止してしまう(原因はわからない)。CK00227197
        /// </summary>
        public const int NumCarriersMax = 100;
        /// <summary>
        /// NumCarriersMaxの文字列表現
        /// </summary>
        public const string NumCarriersMaxString = "100";
        /// <summary>
        /// このクラスで定義されているRadioFormatをIDataDictionaryから読み込む前提で使用すること
        /// </summary>
        /// <param name="carrierNum"></param>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static string GetFormatName(int carrierNum, IDataDictionary dic)
        {
            // Reads the per-carrier radio format array from the dictionary; each element's Value
            // holds a MsrRadioFormat.
            IEnumParameterArray cRadioFormatArray = dic.SafeGet<IEnumParameterArray>(BriroDor.Measurements.Msr.MsrRadioFormatKeyConstants.CarrierRadioFormat);
            // carrierNum is 1-based, so carrier 1 reads element 0; a carrierNum of 0 or one past
            // the array length goes outside the array.
            MsrRadioFormat radioFormat = (MsrRadioFormat)cRadioFormatArray[carrierNum - 1].Value;
            // Returns the enum's display name rather than the ToString text.
            return EnumUtils.GetGuiName(radioFormat);
        }
        /// <summary>
        /// このクラスで定義されているRadioFormatをIDataDictionaryから読み込む前提で使用すること
        /// </summary>
        /// <param name="carrierNum"></param>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static double GetCarrierBW(int carrierNum, IDataDictionary dic)
        {
            IEnumParameterArray cRadioFormatArray = dic.SafeGet<IEnumParameterArray>(BriroDor.Measurements.Msr.MsrRadioFormatKeyConstants.CarrierRadioFormat);
            // Uses the same 1-based lookup as GetFormatName, so both methods agree on which
            // carrier a number refers to.
            MsrRadioFormat radioFormat = (MsrRadioFormat)cRadioFormatArray[carrierNum - 1].Value;

            // The WCDMA width is also the result for None and for any format that has no case
            // below.
            double BW = WCDMA_BW;

            switch (radioFormat)
            {
                case MsrRadioFormat.GSM:
                    BW = GSM_BW;
                    break;
                case MsrRadioFormat.LteFdd:
                    // The LTE width is not a constant; it is the ChannelSpacing already stored for
                    // this carrier in the shared static carrier list, so that list must have at
                    // least carrierNum entries.
                    BW = MsrEntireCarrierInfo.MsrCarrierInfoList[carrierNum - 1].ChannelSpacing;
                    break;
                case MsrRadioFormat.WCDMA:
                    BW = WCDMA_BW;
                    break;
                case MsrRadioFormat.Cdma2k:
                    BW = CDMA2K_BW;
                    break;
                case MsrRadioFormat.Evdo:
                    BW = EVDO_BW;
                    break;
                case MsrRadioFormat.LteTdd:
                    // LTE TDD takes its width from the same shared carrier list as LTE FDD.
                    BW = MsrEntireCarrierInfo.MsrCarrierInfoList[carrierNum - 1].ChannelSpacing;
                    break;
                case MsrRadioFormat.TDSCDMA:
                    BW = TDSCDMA_BW;
                    break;
                // None falls through to the default branch and keeps the 5 MHz starting value.
                case MsrRadioFormat.None:
                default:
                    break;
            }
            return BW;
        }

        #region ユーティリティメソッド ----------------------------------------------------------------------
        /// <summary>
        /// ラジオフォーマット情報抽出
        /// </summary>
        /// <param name="formatAndParamSet"></param>
        /// <returns></returns>
        public static MsrRadioFormat GetRadioFormat(MsrRadioFormatAndPSet formatAndParamSet)
        {
            // Collapses the combined format-plus-parameter-set value into the radio format alone;
            // for example WCDMA2 gives WCDMA, and the parameter set is dropped.
            switch (formatAndParamSet)
            {
                case MsrRadioFormatAndPSet.None:
                    return MsrRadioFormat.None;

                case MsrRadioFormatAndPSet.LteFdd1:
                case MsrRadioFormatAndPSet.LteFdd2:
                case MsrRadioFormatAndPSet.LteFdd3:
                    return MsrRadioFormat.LteFdd;

                case MsrRadioFormatAndPSet.WCDMA1:
                case MsrRadioFormatAndPSet.WCDMA2:
                case MsrRadioFormatAndPSet.WCDMA3:
                    return MsrRadioFormat.WCDMA;

                case MsrRadioFormatAndPSet.GSM1:
                case MsrRadioFormatAndPSet.GSM2:
                case MsrRadioFormatAndPSet.GSM3:
                    return MsrRadioFormat.GSM;

                case MsrRadioFormatAndPSet.Cdma2k1:
                case MsrRadioFormatAndPSet.Cdma2k2:
                case MsrRadioFormatAndPSet.Cdma2k3:
                    return MsrRadioFormat.Cdma2k;

                case MsrRadioFormatAndPSet.Evdo1:
                case MsrRadioFormatAndPSet.Evdo2:
                case MsrRadioFormatAndPSet.Evdo3:
                    return MsrRadioFormat.Evdo;

                case MsrRadioFormatAndPSet.LteTdd1:
                case MsrRadioFormatAndPSet.LteTdd2:
                case MsrRadioFormatAndPSet.LteTdd3:
                    return MsrRadioFormat.LteTdd;

                case MsrRadioFormatAndPSet.TDSCDMA1:
                case MsrRadioFormatAndPSet.TDSCDMA2:
                case MsrRadioFormatAndPSet.TDSCDMA3:
                    return MsrRadioFormat.TDSCDMA;

                // Any value without a case is reported as None instead of throwing.
                default:
                    return MsrRadioFormat.None;
            }
        }
        /// <summary>
        /// パラメータセット情報抽出
        /// </summary>
        /// <param name="formatAndParamSet"></param>
        /// <returns></returns>
        public static MsrFormatParamSet GetParamSet(MsrRadioFormatAndPSet formatAndParamSet)
        {
            // Takes the other half of the combined value; for example GSM3 gives Set3, so
            // GetRadioFormat and GetParamSet together split one MsrRadioFormatAndPSet.
            switch (formatAndParamSet)
            {
                // None has no parameter-set number of its own and is mapped to Set1.
                case MsrRadioFormatAndPSet.None:
                case MsrRadioFormatAndPSet.LteFdd1:
                case MsrRadioFormatAndPSet.WCDMA1:
                case MsrRadioFormatAndPSet.GSM1:
                case MsrRadioFormatAndPSet.Cdma2k1:
                case MsrRadioFormatAndPSet.Evdo1:
                case MsrRadioFormatAndPSet.LteTdd1:
                case MsrRadioFormatAndPSet.TDSCDMA1:
                    return MsrFormatParamSet.Set1;

                case MsrRadioFormatAndPSet.LteFdd2:
                case MsrRadioFormatAndPSet.WCDMA2:
                case MsrRadioFormatAndPSet.GSM2:
                case MsrRadioFormatAndPSet.Cdma2k2:
                case MsrRadioFormatAndPSet.Evdo2:
                case MsrRadioFormatAndPSet.LteTdd2:
                case MsrRadioFormatAndPSet.TDSCDMA2:
                    return MsrFormatParamSet.Set2;

                case MsrRadioFormatAndPSet.LteFdd3:
                case MsrRadioFormatAndPSet.WCDMA3:
                case MsrRadioFormatAndPSet.GSM3:
                case MsrRadioFormatAndPSet.Cdma2k3:
                case MsrRadioFormatAndPSet.Evdo3:
                case MsrRadioFormatAndPSet.LteTdd3:
                case MsrRadioFormatAndPSet.TDSCDMA3:
                    return MsrFormatParamSet.Set3;

                // Values without a case also give Set1, which matches the None case.
                default:
                    return MsrFormatParamSet.Set1;
            }
        }
        #endregion

        /// <summary>
        /// LTE BW毎のCH間隔取得
        /// </summary>
        /// <param name="lteBwType"></param>
        /// <returns></returns>
        public static double GetChanSpacingLte(LteBWType lteBwType)
        {
            // Maps each LTE bandwidth choice to its nominal width in Hz; for example BW15MHz gives
            // 15E6.
            double chanSpacing;
            switch (lteBwType)
            {
                case LteBWType.BW1p4MHz:
                    chanSpacing = 1.4E6;
                    break;
                case LteBWType.BW3MHz:
                    chanSpacing = 3E6;
                    break;
                case LteBWType.BW5MHz:
                    chanSpacing = 5E6;
                    break;
                case LteBWType.BW10MHz:
                    chanSpacing = 10E6;
                    break;
                case LteBWType.BW15MHz:
                    chanSpacing = 15E6;
                    break;
                case LteBWType.BW20MHz:
                    chanSpacing = 20E6;
                    break;
                default:
                    // Any other bandwidth value throws, and so does every caller that passes the
                    // value through, including GetFreqOffsetRat for LTE FDD.
                    throw new ArgumentOutOfRangeException("lteBwType");
            }
            return chanSpacing;
        }
        /// <summary>
        /// CH間隔取得(LTE FDD)
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static double GetChanSpacingForCarrierConfPresetLteFdd(IDataDictionary dic)
        {
            // Reads the bandwidth chosen in the carrier-configuration preset, then hands it to the
            // overload that adds the LTE FDD spacing delta.
            IEnumParameter lteBwParam = dic.SafeGet<IEnumParameter>(MsrPresetCarrierConstants.CarrConfPresetLteFddBw);
            LteBWType lteBwType = (LteBWType)lteBwParam.Value;

            return GetChanSpacingForCarrierConfPresetLteFdd(dic, lteBwType);
        }
        /// <summary>
        /// Works like the method above but reads the bandwidth from the narrow preset key; both
        /// variants add the same LTE FDD delta.
        /// </summary>
        public static double GetChanSpacingForCarrierConfPresetLteFddNarrow(IDataDictionary dic)
        {
            IEnumParameter lteBwParam = dic.SafeGet<IEnumParameter>(MsrPresetCarrierConstants.CarrConfPresetLteFddBwNarrow);
            LteBWType lteBwType = (LteBWType)lteBwParam.Value;

            return GetChanSpacingForCarrierConfPresetLteFdd(dic, lteBwType);
        }
        /// <summary>
        /// CH間隔取得(LTE FDD)
        /// </summary>
        /// <param name="lteBwType"></param>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static double GetChanSpacingForCarrierConfPresetLteFdd(IDataDictionary dic, LteBWType lteBwType)
        {
            // Starts from the nominal width and throws for an unknown bandwidth before the
            // dictionary is read.
            double chanSpacing = GetChanSpacingLte(lteBwType);

            // オフセット込みCH間隔取得
            if (dic != null)
            {
                // The delta is added in Hz; for example BW10MHz with a delta of 0.1E6 gives
                // 10.1E6, and a negative delta narrows the spacing.
                double offset = dic.SafeGet<IDoubleParameter>(MsrPresetCarrierConstants.ChanSpacingDeltaLteFdd).Value;
                chanSpacing += offset;
            }

            return chanSpacing;
        }
        /// <summary>
        /// CH間隔取得(WCDMA)
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static double GetChanSpacingForCarrierConfPresetWcdma(IDataDictionary dic)
        {
            // WCDMA spacing is the fixed 5 MHz carrier width plus the WCDMA delta; with a null
            // dictionary it stays 5E6.
            double chanSpacing = WCDMA_BW;

            // オフセット込みCH間隔取得
            if (dic != null)
            {
                double offset = dic.SafeGet<IDoubleParameter>(MsrPresetCarrierConstants.ChanSpacingDeltaWcdma).Value;
                chanSpacing += offset;
            }

            return chanSpacing;
        }
        /// <summary>
        /// CH間隔取得(GSM)
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static double GetChanSpacingForCarrierConfPresetGsm(IDataDictionary dic)
        {
            // GSM spacing starts at 600E3; a delta of -200E3 would give 400E3.
            double chanSpacing = GSM_BW;

            if (dic != null)
            {
                double offset = dic.SafeGet<IDoubleParameter>(MsrPresetCarrierConstants.ChanSpacingDeltaGsm).Value;
                chanSpacing += offset;
            }

            return chanSpacing;
        }
        /// <summary>
        /// CH間隔取得(CDMA2000)
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static double GetChanSpacingForCarrierConfPresetCdma2k(IDataDictionary dic)
        {
            // CDMA2000 spacing starts at 1.25E6 and adds its own delta key.
            double chanSpacing = CDMA2K_BW;

            if (dic != null)
            {
                double offset = dic.SafeGet<IDoubleParameter>(MsrPresetCarrierConstants.ChanSpacingDeltaCdma2k).Value;
                chanSpacing += offset;
            }

            return chanSpacing;
        }
        /// <summary>
        /// CH間隔取得(EV-DO)
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static double GetChanSpacingForCarrierConfPresetEvdo(IDataDictionary dic)
        {
            // EV-DO spacing starts at 1.25E6 and uses a delta key separate from CDMA2000, so the
            // two can differ even though their base widths are equal.
            double chanSpacing = EVDO_BW;

            if (dic != null)
            {
                double offset = dic.SafeGet<IDoubleParameter>(MsrPresetCarrierConstants.ChanSpacingDeltaEvdo).Value;
                chanSpacing += offset;
            }

            return chanSpacing;
        }
        /// <summary>
        /// キャリアのch間隔取得
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="formatAndPSet"></param>
        /// <param name="lteBwType"></param>
        /// <returns></returns>
        public static double GetChanSpacingForCarrierConfPreset(IDataDictionary dic, MsrRadioFormatAndPSet formatAndPSet, LteBWType lteBwType = LteBWType.BW5MHz)
        {
            // Drops the parameter-set part and applies the format-only dispatch below; the
            // parameter set does not affect the spacing.
            MsrRadioFormat format = GetRadioFormat(formatAndPSet);

            return GetChanSpacingForCarrierConfPreset(dic, format, lteBwType);
        }
        /// <summary>
        /// キャリアのch間隔取得
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="format"></param>
        /// <param name="lteBwType"></param>
        /// <returns></returns>
        public static double GetChanSpacingForCarrierConfPreset(IDataDictionary dic, MsrRadioFormat format, LteBWType lteBwType = LteBWType.BW5MHz)
        {
            // None returns this starting value of 5E6 with no delta added.
            double chBw = WCDMA_BW;
            switch (format)
            {
                case MsrRadioFormat.LteFdd:
                    // lteBwType is used only in this branch; it defaults to 5 MHz when the caller
                    // leaves it out.
                    chBw = GetChanSpacingForCarrierConfPresetLteFdd(dic, lteBwType);
                    break;
                case MsrRadioFormat.WCDMA:
                    chBw = GetChanSpacingForCarrierConfPresetWcdma(dic);
                    break;
                case MsrRadioFormat.GSM:
                    chBw = GetChanSpacingForCarrierConfPresetGsm(dic);
                    break;
                case MsrRadioFormat.Cdma2k:
                    chBw = GetChanSpacingForCarrierConfPresetCdma2k(dic);
                    break;
                case MsrRadioFormat.Evdo:
                    chBw = GetChanSpacingForCarrierConfPresetEvdo(dic);
                    break;
                case MsrRadioFormat.None:
                    break;
                case MsrRadioFormat.TDSCDMA:
                // TDSCDMA and any format without a case, LteTdd included, throw instead of
                // returning a spacing.
                default:
                    throw new ArgumentOutOfRangeException("format");
            }

            return chBw;            
        }
        /// <summary>
        /// 中心周波数-Carrier0周波数の間隔(ドキュメント?.htmlにあるcarrierFreqAplloc.csを参照)
        /// </summary>
        /// <param name="format"></param>
        /// <param name="bandCategory">LTE FDDのRating Selectorで選ばれたBandを分類した番号。Table10.6-1 [3GPP TS 36.521-1]参照。初期選択されているBand1のCategoryは1。</param>
        /// <param name="lteBwType">LTE FDDのRating SelectorのBandWidthで選択された値</param>
        /// <returns></returns>
        public static double GetFreqOffsetRat(BriroDor.Measurements.Msr.MsrRadioFormat format, int bandCategory = 1, LteBWType lteBwType = LteBWType.BW5MHz)
        {
            // Returns the distance from the centre frequency to the first carrier's frequency, in
            // Hz.
            double freqOffset = 5.0E6;

            switch (format)
            {
                case MsrRadioFormat.None:
                    // None is treated like WCDMA and gives 2.5E6.
                    freqOffset = WCDMA_BW / 2;
                    break;
                case MsrRadioFormat.LteFdd:
                    // For LTE FDD the offset is half the nominal bandwidth; for example BW10MHz
                    // gives 5E6.
                    freqOffset = GetChanSpacingLte(lteBwType) * 0.5;
                    // The extra 200 kHz applies only when the band category is 1 or 3 and the
                    // bandwidth is 1.4 or 3 MHz; for example BW1p4MHz in category 1 gives 0.7E6 +
                    // 0.2E6 = 0.9E6, while the same bandwidth in category 2 stays at 0.7E6.
                    if ((bandCategory == 1)|| (bandCategory == 3))
                    {
                        if ((lteBwType == LteBWType.BW1p4MHz) || (lteBwType == LteBWType.BW3MHz))
                        {
                            freqOffset += 0.200E6;     // 5M/2では足りないのでLTEの仕様に合わせて「200kHz」足す
                        }
                    }

                    break;
                case MsrRadioFormat.WCDMA:
                    freqOffset = WCDMA_BW / 2;
                    break;
                case MsrRadioFormat.GSM:
                    // GSM uses a fixed 200 kHz instead of half of GSM_BW.
                    freqOffset = 0.200E6;
                    break;
                case MsrRadioFormat.Cdma2k:
                    freqOffset = CDMA2K_BW / 2;
                    break;
                case MsrRadioFormat.Evdo:
                    freqOffset = EVDO_BW / 2;
                    break;                
                // LteTdd, TDSCDMA and any other format without a case throw.
                default:
                    throw new ArgumentOutOfRangeException("format");
            }
            return freqOffset;
        }

        /// <summary>
        /// 各BandNumberに対応したBasestation OBW計測開始周波数を返す
        /// </summary>
        /// <returns>計測開始周波数 [Hz], OperatingBand.Noneの場合は0を返す</returns>
        public static double GetBsObStartFreq(OperatingBand band)
        {
            // The table values are in MHz and are scaled to Hz on return; for example Band1 gives
            // 2110.0 × 1.0e6 = 2.11E9 Hz.
            double freq = 0.0;
            switch (band)
            {
                case OperatingBand.Band1:   freq = 2110.0; break;
                case OperatingBand.Band2:   freq = 1930.0; break;
                case OperatingBand.Band3:   freq = 1805.0; break;
                case OperatingBand.Band4:   freq = 2110.0; break;
                case OperatingBand.Band5:   freq = 869.0; break;
                case OperatingBand.Band6:   freq = 875.0; break;
                case OperatingBand.Band7:   freq = 2620.0; break;
                case OperatingBand.Band8:   freq = 925.0; break;
                case OperatingBand.Band9:   freq = 1844.9; break;
                case OperatingBand.Band10:  freq = 2110.0; break;
                case OperatingBand.Band11:  freq = 1475.9; break;
                case OperatingBand.Band12:  freq = 729.0; break;
                case OperatingBand.Band13:  freq = 746.0; break;
                case OperatingBand.Band14:  freq = 758.0; break;
                case OperatingBand.Band17:  freq = 734.0; break;
                case OperatingBand.Band18:  freq = 860.0; break;
                case OperatingBand.Band19:  freq = 875.0; break;
                case OperatingBand.Band20:  freq = 791.0; break;
                case OperatingBand.Band21:  freq = 1495.9; break;
                case OperatingBand.Band22:  freq = 3510.0; break;
                case OperatingBand.Band23:  freq = 2180.0; break;
                case OperatingBand.Band24:  freq = 1525.0; break;
                case OperatingBand.Band25:  freq = 1930.0; break;
                // None leaves freq at 0, so the result is 0 Hz; any band value without a case
                // throws.
                case OperatingBand.None:    break;
                default:
                    throw new ArgumentOutOfRangeException("band");
            }
            // The same MHz-to-Hz scaling is applied in GetBsObStopFreq, so a start and stop pair
            // for one band is in consistent units.
            return freq * 1.0e6;
        }
        /// <summary>
        /// 各BandNumberに対応したBasestation OBW計測終了周波数を返す。
        /// </summary>
        /// <returns>計測終了周波数 [Hz], OperatingBand.Noneの場合は0を返す</returns>
        public static double GetBsObStopFreq(OperatingBand band)
        {
            // Shares its band list with GetBsObStartFreq, so a band accepted by one is accepted by
            // the other; for example Band1 gives 2.17E9 Hz.
            double freq = 0.0;
            switch (band)
            {
                case OperatingBand.Band1:   freq = 2170.0; break;
                case OperatingBand.Band2:   freq = 1990.0; break;
                case OperatingBand.Band3:   freq = 1880.0; break;
                case OperatingBand.Band4:   freq = 2155.0; break;
                case OperatingBand.Band5:   freq = 894.0; break;
                case OperatingBand.Band6:   freq = 885.0; break;
                case OperatingBand.Band7:   freq = 2690.0; break;
                case OperatingBand.Band8:   freq = 960.0; break;
                case OperatingBand.Band9:   freq = 1879.9; break;
                case OperatingBand.Band10:  freq = 2170.0; break;
                case OperatingBand.Band11:  freq = 1495.9; break;
                case OperatingBand.Band12:  freq = 746.0; break;
                case OperatingBand.Band13:  freq = 756.0; break;
                case OperatingBand.Band14:  freq = 768.0; break;
                case OperatingBand.Band17:  freq = 746.0; break;
                case OperatingBand.Band18:  freq = 875.0; break;
                case OperatingBand.Band19:  freq = 890.0; break;
                case OperatingBand.Band20:  freq = 821.0; break;
                case OperatingBand.Band21:  freq = 1510.9; break;
                case OperatingBand.Band22:  freq = 3590.0; break;
                case OperatingBand.Band23:  freq = 2200.0; break;
                case OperatingBand.Band24:  freq = 1559.0; break;
                case OperatingBand.Band25:  freq = 1995.0; break;
                // None returns 0 Hz, as in the start-frequency method.
                case OperatingBand.None:    break;
                default:
                    throw new ArgumentOutOfRangeException("band");
            }
            return freq * 1.0e6;
        }
        /// <summary>
        /// 各BandNumberに対応したBandCategoryを返す
        /// </summary>
        /// <remarks>
        /// Table10.6-1 [3GPP TS 36.521-1]参照。まとめられたバンド群が同じ数字
        /// </remarks>
        /// <returns>BandNumberに対応したBandCategory、それ以外は1</returns>
        public static int GetBandCategory(OperatingBand band)
        {
            // Only bands 2, 3, 5 and 8 give category 2; every other value, including None, keeps
            // the default of 1. This method never returns 3.
            int resValue = 1;
            switch (band)
            {
                case OperatingBand.Band2:  resValue = 2; break;
                case OperatingBand.Band3:  resValue = 2; break;
                case OperatingBand.Band5:  resValue = 2; break;
                case OperatingBand.Band8:  resValue = 2; break;
                case OperatingBand.None:
                case OperatingBand.Band1:
                default: break;
            }
            return resValue;
        }
        /// <summary>
        /// パラメータセットのファイル名取得
        /// </summary>
        /// <param name="testModelType">パラメータセットの動作モデル</param>
        /// <returns>パラメータセットのファイル名</returns>
        public static string GetPredefParamSetFileNameLteFdd(LteTestModelType testModelType, LteBWType lteBw)
        {
            // The bandwidth is checked first, so an unknown bandwidth throws before the test model
            // is looked at.
            string bwStr = "";
            switch (lteBw)
            {
                case LteBWType.BW1p4MHz:
                    bwStr = "BW1.4MHz";
                    break;
                case LteBWType.BW3MHz:
                    bwStr = "BW3MHz";
                    break;
                case LteBWType.BW5MHz:
                    bwStr = "BW5MHz";
                    break;
                case LteBWType.BW10MHz:
                    bwStr = "BW10MHz";
                    break;
                case LteBWType.BW15MHz:
                    bwStr = "BW15MHz";
                    break;
                case LteBWType.BW20MHz:
                    bwStr = "BW20MHz";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("lteBw");
            }
            // Test-model names use dots where the enum names use underscores; for example TM3_1
            // becomes "TM3.1".
            string tmStr = "";
            switch (testModelType)
            {
                case LteTestModelType.TM1_1:
                    tmStr = "TM1.1";
                    break;
                case LteTestModelType.TM1_2:
                    tmStr = "TM1.2";
                    break;
                case LteTestModelType.TM2:
                    tmStr = "TM2";
                    break;
                case LteTestModelType.TM3_1:
                    tmStr = "TM3.1";
                    break;
                case LteTestModelType.TM3_2:
                    tmStr = "TM3.2";
                    break;
                case LteTestModelType.TM3_3:
                    tmStr = "TM3.3";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("testModelType");
            }
            // Builds "LTEFDD-<model>-<bandwidth>.fps"; for example TM3_1 with BW10MHz gives
            // "LTEFDD-TM3.1-BW10MHz.fps".
            StringBuilder name = new StringBuilder();
            name.Append("LTEFDD-");
            name.Append(tmStr);
            name.Append("-");
            name.Append(bwStr);
            name.Append(".fps");

            return name.ToString();
        }
        /// <summary>
        /// WCDMAパラメータセットのファイル名取得
        /// </summary>
        /// <returns>パラメータセットのファイル名</returns>
        public static string GetPredefParamSetFileNameWcdma()
        {
            // WCDMA has a single predefined file name, with no test-model or bandwidth choice.
            return "WCDMA-Defaults.fps";
        }
        /// <summary>
        /// 測定モード共通のLTE BW依存性情報をDRに追加する
        /// </summary>
        /// <param name="dependencyResolver"></param>
        /// <param name="dataDictionary"></param>
        /// <param name="abortAndRestartInstigators"></param>
        public static void AddLteBwParamDepinfoToDR(DependencyResolver dependencyResolver, IDataDictionary dataDictionary, List<string> abortAndRestartInstigators)
        {
            // Every LTE parameter-set dictionary is made dependent on the single
            // demodulation-bandwidth key.
            string[] instigators = { MsrKeyStrings.DemodLteBw };

            // FDD/TDDに依存するパラメトリック値：LTEディメンジョン無しに直接依存
            foreach (string pSetStr in MsrKeyStrings.LteFddParamSet)
            {
                // Each parameter-set key must already exist in dataDictionary as a nested
                // dictionary.
                IDataDictionary pSetDic = dataDictionary.SafeGet<IDataDictionary>(pSetStr);
                dependencyResolver.Add(new PureSuperiorDictionaryDepInfo(pSetDic, pSetStr, instigators));
                // Appends to the caller's list, which therefore gains one entry per FDD and TDD
                // parameter-set key; calling this twice adds duplicates.
                abortAndRestartInstigators.Add(pSetStr);
            }
            // The TDD sets are registered the same way and against the same instigator as the FDD
            // sets.
            foreach (string pSetStr in MsrKeyStrings.LteTddParamSet)
            {
                IDataDictionary pSetDic = dataDictionary.SafeGet<IDataDictionary>(pSetStr);
                dependencyResolver.Add(new PureSuperiorDictionaryDepInfo(pSetDic, pSetStr, instigators));
                abortAndRestartInstigators.Add(pSetStr);
            }
        }
        /// <summary>
        /// 測定モード共通のModeSetupParam変更に伴うRestart作動のDepInfoを追加
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="resolver"></param>
        public static void AddModeSetupParamRestartDepInfos(IDataDictionary dic, DependencyResolver resolver)
        {
            // Scalar mode-setup keys get a PureSuperiorDepInfo each, passing false as the third
            // argument.
            foreach (string key in ModeSetupParamRestartKeys)
            {
                resolver.Add(new PureSuperiorDepInfo(dic, key, false));
            }
            // Array-valued keys need the array variant of the dependency info.
            foreach (string key in ModeSetupArrayParamRestartKeys)
            {
                resolver.Add(new PureSuperiorArrayDepInfo(dic, key));
            }
        }
        /// <summary>
        /// 測定モード共通のModeSetupParam変更に伴うRestart作動対象DepInfoリストを追加
        /// </summary>
        /// <param name="list"></param>
        public static void AddModeSetupParamRestartInstigators(List<string> list)
        {
            // Adds the same keys that AddModeSetupParamRestartDepInfos registers, in the same
            // order, so the instigator list matches the resolver entries; each call appends again,
            // without checking for duplicates.
            list.AddRange(ModeSetupParamRestartKeys);
            list.AddRange(ModeSetupArrayParamRestartKeys);
        }
        /// <summary>
        /// LteFdd測定帯域積分チャンネルパワー設定のDepInfo名作成
        /// </summary>
        /// <param name="suffixStr">測定モード毎のアクセサ要素</param>
        /// <returns></returns>
        public static string CreateChpIntegBwLteFddDepInfoName(string suffixStr)
        {
            // Appends the mode-specific suffix directly with no separator; for example a suffix
            // "X" gives the base name followed by "X".
            return DepInfoStrings.ChpIntegBwLteFddDepInfo + suffixStr;
        }
        /// <summary>
        /// LteTdd測定帯域積分チャンネルパワー設定のDepInfo名作成
        /// </summary>
        /// <param name="suffixStr">測定モード毎のアクセサ要素</param>
        /// <returns></returns>
        public static string CreateChpIntegBwLteTddDepInfoName(string suffixStr)
        {
            // Works the same way as the FDD variant, but uses the TDD base name.
            return DepInfoStrings.ChpIntegBwLteTddDepInfo + suffixStr;
        }
        #region Privateメンバ変数---------------------------------------------------------
        /// <summary>
        /// Scalar mode-setup keys whose change triggers a restart; this array is read by both
        /// restart helpers above.
        /// </summary>
        private static readonly string[] ModeSetupParamRestartKeys = new string[]{ModeSetupParamStrings.InterferencePwrPresent,
                                                        ModeSetupParamStrings.InterferenceFreqOffset,
                                                        ModeSetupParamStrings.InterferenceSpan,
                                                        ModeSetupParamStrings.InterferenceOffsetSide,
                                                        ModeSetupParamStrings.InterferenceRegion,
                                                        ModeSetupParamStrings.CarrierRefFreq,
                                                        ModeSetupParamStrings.NumOfCarriers,
                                                        ModeSetupParamStrings.AllocationBreakPoint,
                                                        ModeSetupParamStrings.CarrierAllocation};
        /// <summary>
        /// Per-carrier array keys whose change triggers a restart; they are kept apart from the
        /// scalar keys because they need PureSuperiorArrayDepInfo.
        /// </summary>
        private static readonly string[] ModeSetupArrayParamRestartKeys = new string[]{ModeSetupParamStrings.CarrierFreqOffset,
                                                        ModeSetupParamStrings.MeasureCarrier,
                                                        ModeSetupParamStrings.CarrierRadioFormat
                                                        };
        #endregion
    }
}
