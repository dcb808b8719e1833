/*
 * Builds the file names of limit mask presets for SEM, ACP and spurious-emission measurements, and
 * edits the on/off state of spurious-emission ranges in place. Each name getter reads parameters
 * from the data dictionary and the shared static carrier state in MsrEntireCarrierInfo. It picks
 * enum choices, turns them into tokens through the private GetStr extensions, and joins them
 * between a fixed prefix and ".mask". The range editors copy parameter arrays into plain arrays
 * and compute the new states in one pure helper. They then write those states back, so the
 * spurious limits must already be loaded into the dictionary before they are called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using BriroDor.Measurements.Msr;
using BriroDor.Measurements.SpuriousEmission;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Msr
{
    /// <summary>
    /// This class determines how to select SEM-related signal standard limit. 
    /// (This can also be seen as generating the signal standard limit filenames.) 
    /// [Ver 0.5]It does not perform the actual preset loading because it may require 
    /// physics specific knowhow. So the calling method should call "LoadPreset" method 
    /// by using the limit filename obtained from this class.
    /// </summary>
    public static class MeasLimitPresetUtil
    {

        /// <summary>
        /// Each SEM, ACP and spurious name starts with one of these prefixes and ends with
        /// MaskFileExt, so changing a value renames every preset the caller will try to load.
        /// </summary>
        private const string SemFilePrefixStr = "SEM_BS_MSR_";
        private const string AcpFilePrefixStr = "ACP_BS_MSR_";
        private const string SpurFilePrefixStr = "SPUR_BS_MSR_";
        private const string MaskFileExt = ".mask";
        private const string CarrierStr = "Carr_";
        private const string InnerStr = "Inner_";
        private const string SpurFileHasGsmStr = "wGSM_";
        private const string SpurBandCatStr = "BC";

        /// <summary>
        /// Maps a side to its file-name token ("both", "neg", "pos", "none"); any value outside the
        /// four named members, such as a cast integer, throws ArgumentOutOfRangeException.
        /// </summary>
        private static string GetStr(this MeasSide measSide)
        {
            var str = "";
            switch (measSide)
            {
                case MeasSide.Both:
                    str = "both";
                    break;
                case MeasSide.Negative:
                    str = "neg";
                    break;
                case MeasSide.Positive:
                    str = "pos";
                    break;
                case MeasSide.None:
                    str = "none";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("measSide");
            }
            return str;
        }

        /// <summary>
        /// Maps a bandwidth class to the token used in ACP names, e.g. BW_1p4MHz gives "1_4MHz"; an
        /// unnamed value throws.
        /// </summary>
        private static string GetStr(this CarrierBw carrierBw)
        {
            var str = "";
            switch (carrierBw)
            {
                case CarrierBw.BW_0p6MHz:
                    str = "0_6MHz";
                    break;
                case CarrierBw.BW_1p4MHz:
                    str = "1_4MHz";
                    break;
                case CarrierBw.BW_3MHz:
                    str = "3MHz";
                    break;
                case CarrierBw.BW_5MHz:
                    str = "5MHz";
                    break;
                case CarrierBw.BW_10MHz:
                    str = "10MHz";
                    break;
                case CarrierBw.BW_15MHz:
                    str = "15MHz";
                    break;
                case CarrierBw.BW_20MHz:
                    str = "20MHz";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("carrierBw");
            }
            return str;
        }

        /// <summary>
        /// Selects the adjacent-channel token for ACP names: LTE gives "pairE-UTRA" and WCDMA gives
        /// "pairUTRA"; any other value throws.
        /// </summary>
        private static string GetStr(this AssumedAdjChan chan)
        {
            var str = "";
            switch (chan)
            {
                case AssumedAdjChan.LTE:
                    str = "pairE-UTRA";
                    break;
                case AssumedAdjChan.WCDMA:
                    str = "pairUTRA";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("chan");
            }
            return str;
        }

        /// <summary>
        /// Category token appended at the end of ACP and spurious names.
        /// </summary>
        private static string GetStr(this SpurCategory cat)
        {
            var str = "";
            switch (cat)
            {
                case SpurCategory.A:
                    str = "CatA";
                    break;
                case SpurCategory.B:
                    str = "CatB";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("cat");
            }
            return str;
        }

        /// <summary>
        /// Produces the same gap tokens ("Gap0", "Gap5MHz" … "Gap20MHz") that
        /// GetAcpMaskFileNameForInnerOffsets builds from a numeric gap.
        /// </summary>
        private static string GetStr(this SubblockGapCategory subblockGapCategory)
        {
            var str = "";
            switch (subblockGapCategory)
            {
                case SubblockGapCategory.Gap0To5MHz:
                    str = "Gap0";
                    break;
                case SubblockGapCategory.Gap5MHzTo10MHz:
                    str = "Gap5MHz";
                    break;
                case SubblockGapCategory.Gap10MHzTo15MHz:
                    str = "Gap10MHz";
                    break;
                case SubblockGapCategory.Gap15MHzTo20MHz:
                    str = "Gap15MHz";
                    break;
                case SubblockGapCategory.GapMoreThan20MHz:
                    str = "Gap20MHz";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("subblockGapCategory");
            }
            return str;
        }

        /// <summary>
        /// Outputs the SEM mask file name.
        /// </summary>
        /// <param name="dic"> The inputs of this method are the current emission mask and the list of configured carriers. </param>
        /// <returns> The return of the SEM file generation is the filename of the limit being selected. </returns>
        /// <remarks>  This method does not perform the actual preset loading because it may require physics specific knowhow.
        /// So the calling method should call "LoadPreset" method by using the limit filename obtained from this class. </remarks>
        public static string GetSemMaskFileNameForInnerOffsets(IDataDictionary dic)
        {
            return SemMaskFileName(dic, true);
        }

        /// <summary>
        /// Outer variant: the narrow-carrier flags come from the overall lowermost and uppermost
        /// carriers, and no "_Inner" token is added.
        /// </summary>
        public static string GetSemMaskFileNameForOuterOffsets(IDataDictionary dic)
        {
            return SemMaskFileName(dic, false);
        }

        /// <summary>
        /// Decides the band category, then, for BC2 only, which sides hold a narrow-bandwidth
        /// carrier; these two choices plus isInner and, for BC1_3, the OBStartFreq value fully
        /// determine the name.
        /// </summary>
        private static string SemMaskFileName(IDataDictionary dic, bool isInner)
        {
            var bandCatIntParam = dic.SafeGet<IIntParameter>("BandCategory");
            var bandCat = BandCat.BC1_3;

            var bandCatNum = bandCatIntParam.Value;
            // A BandCategory value of 2, or any GSM carrier in the shared carrier state, selects
            // BC2; every other number, including 1 and 3, keeps BC1_3.
            if (bandCatNum == 2 || (MsrEntireCarrierInfo.GsmCarrierIncluded))
            {
                bandCat = BandCat.BC2;
            }

            var side = MeasSide.None;

            if (bandCat == BandCat.BC2)
            {
                var narrowCarrierUppermostDefined = false;
                var narrowCarrierLowermostDefined = false;

                // For inner offsets only the carriers around the subblock gap matter, so the flags
                // are read per subblock rather than from the overall edges.
                if (isInner)
                {
                    var carrierAllocationEnumParam = dic.SafeGet<IEnumParameter>("CarrierAllocation");
                    var carrierAllocation =
                        (CarrierAllocationType)carrierAllocationEnumParam.Value;
                    // With contiguous allocation both flags stay false, so side stays None and no
                    // narrow suffix is written.
                    if (carrierAllocation == CarrierAllocationType.NonContiguous)
                    {
                        const int localCarrierIndex = 1;
                        const int localCarrierIndexBelow = 2;

                        // Subblock 1's highest carrier sets the uppermost flag and subblock 2's
                        // lowest carrier sets the lowermost flag; if either lookup returns null
                        // both flags stay false.
                        var localCarrier = MsrEntireCarrierInfo.GetSubblockHighestCarrierInfo(localCarrierIndex);
                        var localCarrierBelow = MsrEntireCarrierInfo.GetSubblockLowestCarrierInfo(localCarrierIndexBelow);

                        var localNarrowCarrierDefined = (localCarrier != null) && (localCarrierBelow != null);
                        if (localNarrowCarrierDefined)
                        {
                            narrowCarrierUppermostDefined = localCarrier.NarrowBwCarrier;
                            narrowCarrierLowermostDefined = localCarrierBelow.NarrowBwCarrier;
                        }
                    }
                }
                else
                {
                    narrowCarrierLowermostDefined = MsrEntireCarrierInfo.NarrowCarrierLowermost;
                    narrowCarrierUppermostDefined = MsrEntireCarrierInfo.NarrowCarrierUppermost;
                }

                // Both flags set gives Both, one flag gives Negative or Positive, and neither
                // leaves None. Example: an outer call with only the lowermost carrier narrow
                // yields "SEM_BS_MSR_BC2_withNarrowCarr_neg.mask".
                if ((narrowCarrierLowermostDefined) & (narrowCarrierUppermostDefined))
                {
                    side = MeasSide.Both;
                }
                else if (narrowCarrierLowermostDefined)
                {
                    side = MeasSide.Negative;
                }
                else if (narrowCarrierUppermostDefined)
                {
                    side = MeasSide.Positive;
                }
            }

            var sb = new StringBuilder();
            // Enum.GetName returns "BC1_3" or "BC2", so renaming the BandCat members changes the
            // generated file names.
            var bandCatStr = Enum.GetName(typeof(BandCat), bandCat);
            sb.Append(SemFilePrefixStr);
            sb.Append(bandCatStr);
            if (isInner)
            {
                sb.Append("_Inner");
            }

            if (bandCat == BandCat.BC1_3)
            {
                var objectFreqStartParam = dic.SafeGet<IFrequencyParameter>("OBStartFreq");
                var objectFreqStart = objectFreqStartParam.Value;
                // The comparison is strict and in Hz, so an OBStartFreq of exactly 3e9 adds no
                // suffix. Example: an inner call with BC1_3 and 3.5e9 gives
                // "SEM_BS_MSR_BC1_3_Inner_HigherThan3GHz.mask".
                if (objectFreqStart > 3e9)
                {
                    sb.Append("_HigherThan3GHz");
                }
            }

            // Side is always None for BC1_3, so the narrow-carrier suffix appears only in BC2
            // names.
            if (side != MeasSide.None)
            {
                var sideStr = side.GetStr();
                sb.Append("_withNarrowCarr_");
                sb.Append(sideStr);
            }

            sb.Append(MaskFileExt);
            return sb.ToString();
        }

        /// <summary>
        /// Outputs the ACP mask file name.
        /// </summary>
        /// <param name="dic"> The inputs of this method are the current emission mask and the list of configured carriers. </param>
        /// <returns> The return of the ACP preset loading is the filename of the limit being selected. </returns>
        /// <remarks>  This method does not perform the actual preset loading because it may require physics specific knowhow.
        /// So the calling method should call "LoadPreset" method by using the limit filename obtained from this class. </remarks>
        public static string GetAcpMaskFileName(IDataDictionary dic)
        {
            var assumedAdjChanEnumParam = dic.SafeGet<IEnumParameter>("AssumedAdjChan");
            var assumedAdjChan = (AssumedAdjChan)assumedAdjChanEnumParam.Value;

            var sb = new StringBuilder();
            // upperCarr is read at LowerCarrierIndex and lowerCarr at UpperCarrierIndex. In the
            // PosNeg branch upperCarr's spacing feeds the "neg" token and lowerCarr's feeds the
            // "pos" token.
            var upperCarr = MsrEntireCarrierInfo.MsrCarrierInfoList[MsrEntireCarrierInfo.LowerCarrierIndex];
            var lowerCarr = MsrEntireCarrierInfo.MsrCarrierInfoList[MsrEntireCarrierInfo.UpperCarrierIndex];
            var measSideType =
                MeasSideType.PosNeg;
            // Different radio formats keep PosNeg. The same non-LTE format gives Both whatever the
            // bandwidths. Two LteFdd carriers give Both only when their LteBw values are equal.
            if (upperCarr.RadioFormat == lowerCarr.RadioFormat)
            {
                if (upperCarr.RadioFormat == MsrRadioFormat.LteFdd)
                {
                    if (upperCarr.LteBw == lowerCarr.LteBw)
                        measSideType = MeasSideType.Both;
                }
                else
                {
                    measSideType = MeasSideType.Both;
                }
            }



            sb.Append(AcpFilePrefixStr);
            sb.Append(CarrierStr);
            // Both writes one bandwidth for both sides. Example: equal LTE FDD carriers with 5e6
            // spacing and WCDMA assumed give
            // "ACP_BS_MSR_Carr_both_5MHz_pairUTRA_both_5MHz_CatB.mask".
            if (measSideType == MeasSideType.Both)
            {
                // Only upperCarr's spacing is used here because Both implies the two edge carriers
                // are treated alike.
                var bw = upperCarr.ChannelSpacing;

                var bwType = CalcCarrierBwType(bw);
                var bwTypeStr = bwType.GetStr();

                sb.Append(MeasSide.Both.GetStr());
                sb.Append("_");
                sb.Append(bwTypeStr);
                sb.Append("_");
                sb.Append(assumedAdjChan.GetStr());
                sb.Append("_");

                if (assumedAdjChan == AssumedAdjChan.WCDMA)
                {
                    sb.Append(MeasSide.Both.GetStr());
                    sb.Append("_");
                    // For the WCDMA-adjacent part a 0.6 MHz class is written as 5MHz; all other
                    // classes pass through unchanged.
                    var adjBwTypeInWb = bwType == CarrierBw.BW_0p6MHz ? CarrierBw.BW_5MHz : bwType;
                    sb.Append(adjBwTypeInWb.GetStr());
                    sb.Append("_");
                }
            }
            else
            {
                // Each side gets its own class. Example: LTE assumed with spacings 10e6 and 20e6
                // gives "ACP_BS_MSR_Carr_neg_10MHz_pos_20MHz_pairE-UTRA_CatB.mask".
                var bwLower = upperCarr.ChannelSpacing;
                var bwUpper = lowerCarr.ChannelSpacing;

                var bwTypeLower = CalcCarrierBwType(bwLower);
                var bwTypeUpper = CalcCarrierBwType(bwUpper);

                var bwTypeLowerStr = bwTypeLower.GetStr();
                var bwTypeUpperStr = bwTypeUpper.GetStr();

                sb.Append(MeasSide.Negative.GetStr());
                sb.Append("_");
                sb.Append(bwTypeLowerStr);
                sb.Append("_");
                sb.Append(MeasSide.Positive.GetStr());
                sb.Append("_");
                sb.Append(bwTypeUpperStr);
                sb.Append("_");
                sb.Append(assumedAdjChan.GetStr());
                sb.Append("_");

                if (assumedAdjChan == AssumedAdjChan.WCDMA)
                {
                    var adjBwTypeLowerInWb = bwTypeLower == CarrierBw.BW_0p6MHz ? CarrierBw.BW_5MHz : bwTypeLower;
                    var adjBwTypeUpperInWb = bwTypeUpper == CarrierBw.BW_0p6MHz ? CarrierBw.BW_5MHz : bwTypeUpper;

                    sb.Append(MeasSide.Negative.GetStr());
                    sb.Append("_");
                    sb.Append(adjBwTypeLowerInWb.GetStr());
                    sb.Append("_");
                    sb.Append(MeasSide.Positive.GetStr());
                    sb.Append("_");
                    sb.Append(adjBwTypeUpperInWb.GetStr());
                    sb.Append("_");
                }
            }

            // Every ACP name ends with the CatB token, whatever the carriers.
            sb.Append(SpurCategory.B.GetStr());
            sb.Append(MaskFileExt);
            return sb.ToString();
        }

        /// <summary>
        /// Names the inner-offset ACP mask from the adjacent-channel assumption and the width of
        /// the gap after subblock 1, rounded down to 0, 5, 10, 15 or 20 MHz.
        /// </summary>
        public static string GetAcpMaskFileNameForInnerOffsets(IDataDictionary dic)
        {
            var sb = new StringBuilder();
            var assumedAdjChanEnumParam = dic.SafeGet<IEnumParameter>("AssumedAdjChan");
            var assumedAdjChan = (AssumedAdjChan)assumedAdjChanEnumParam.Value;
            var adjChanStr = assumedAdjChan.GetStr();

            var carrierSpacingParam = MsrEntireCarrierInfo.SubBlockGap(1);
            // SubBlockGap is taken as Hz and converted to MHz. A NaN result, for example when
            // there is no gap, falls into the 0 class.
            var carrierSpacing = carrierSpacingParam / 1e6;
            int gapNMHz;
            if (double.IsNaN(carrierSpacing) || carrierSpacing < 5)
            { gapNMHz = 0; }
            else
            {
                // Lower bounds are inclusive: 12.3 MHz gives 10 and exactly 20 MHz gives 20.
                // Example: "ACP_BS_MSR_Inner_pairUTRA_Gap10MHz_CatB.mask".
                if (carrierSpacing < 10)
                {
                    gapNMHz = 5;
                }
                else if (carrierSpacing < 15)
                {
                    gapNMHz = 10;
                }
                else if (carrierSpacing < 20)
                {
                    gapNMHz = 15;
                }
                else
                {
                    gapNMHz = 20;
                }
            }

            // The zero class is written as "Gap0" without a unit; the invariant culture keeps the
            // digits free of locale formatting.
            var gapNMHzStr = (gapNMHz == 0 ? "0" : gapNMHz.ToString(CultureInfo.InvariantCulture) + "MHz");
            gapNMHzStr = "Gap" + gapNMHzStr;

            sb.Append(AcpFilePrefixStr);
            sb.Append(InnerStr);
            sb.Append(adjChanStr);
            sb.Append("_");
            sb.Append(gapNMHzStr);
            sb.Append("_");
            sb.Append(SpurCategory.B.GetStr());
            sb.Append(MaskFileExt);
            return sb.ToString();
        }

        /// <summary>
        /// Returns true only when allocation is not Contiguous and both the highest carrier of
        /// subblock 1 and the lowest of subblock 2 exist.
        /// </summary>
        private static bool DoesGapExist(IDataDictionary dic)
        {
            var ret = true;

            var carrierAllocationEnumParam = dic.SafeGet<IEnumParameter>("CarrierAllocation");
            var carrierAllocation =
                (CarrierAllocationType)carrierAllocationEnumParam.Value;
            if (carrierAllocation == CarrierAllocationType.Contiguous)
            {
                ret = false;
            }

            var localCarrierBelow = MsrEntireCarrierInfo.GetSubblockLowestCarrierInfo(2);
            var localCarrier = MsrEntireCarrierInfo.GetSubblockHighestCarrierInfo(1);

            if (localCarrierBelow == null || localCarrier == null)
                ret = false;

            return ret;
        }

        /// <summary>
        /// Rounds a Hz value to the nearest named bandwidth by comparing it in MHz against the
        /// midpoints between neighbours; bws and bwTypes are parallel arrays and must stay in the
        /// same order.
        /// </summary>
        private static CarrierBw CalcCarrierBwType(double bwVal)
        {
            var wbType = CarrierBw.BW_5MHz;
            var bws = new[] { 0.6, 1.4, 3, 5, 10, 15, 20 };
            var bwTypes = new[]
            {
                CarrierBw.BW_0p6MHz,
                CarrierBw.BW_1p4MHz,
                CarrierBw.BW_3MHz,
                CarrierBw.BW_5MHz,
                CarrierBw.BW_10MHz,
                CarrierBw.BW_15MHz,
                CarrierBw.BW_20MHz
            };

            var len = bws.Length;
            var spanUnitMHz = bwVal * 1e-6;
            // Midpoints are 1.0, 2.2, 4.0, 7.5, 12.5 and 17.5 MHz. Example: 4.2e6 fails the first
            // three, passes 7.5 at ii=4, and returns BW_5MHz. A value exactly on a midpoint goes
            // to the upper class.
            for (var ii = 1; ii < len; ii++)
            {
                var halfValBetween = (bws[ii - 1] + bws[ii]) * 0.5;
                if (spanUnitMHz < halfValBetween)
                {
                    wbType = bwTypes[ii - 1];
                    return wbType;
                }
            }
            // Reached for 17.5 MHz and above, and also for NaN, since every comparison with NaN is
            // false.
            wbType = bwTypes[len - 1];
            return wbType;
        }

        public static string GetSpurMaskFileName(IDataDictionary dic)
        {
            // The only variation in the spurious name is GSM presence:
            // "SPUR_BS_MSR_withGsm_CatB.mask" or "SPUR_BS_MSR_CatB.mask".
            var gsmStr = (MsrEntireCarrierInfo.GsmCarrierIncluded) ? "withGsm_" : "";


            var sb = new StringBuilder();
            sb.Append(SpurFilePrefixStr);
            sb.Append(gsmStr);
            sb.Append(SpurCategory.B.GetStr());
            sb.Append(MaskFileExt);
            return sb.ToString();
        }

        /// <summary>
        /// Maps an operating band to its name token; members not listed in the switch throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string GetStr(this OperatingBand opb)
        {
            string str = "";
            switch (opb)
            {
                case OperatingBand.None:
                    str = "None";
                    break;
                case OperatingBand.Band1:
                    str = "Band1";
                    break;
                case OperatingBand.Band2:
                    str = "Band2";
                    break;
                case OperatingBand.Band3:
                    str = "Band3";
                    break;
                case OperatingBand.Band4:
                    str = "Band4";
                    break;
                case OperatingBand.Band5:
                    str = "Band5";
                    break;
                case OperatingBand.Band6:
                    str = "Band6";
                    break;
                case OperatingBand.Band7:
                    str = "Band7";
                    break;
                case OperatingBand.Band8:
                    str = "Band8";
                    break;
                case OperatingBand.Band9:
                    str = "Band9";
                    break;
                case OperatingBand.Band10:
                    str = "Band10";
                    break;
                case OperatingBand.Band11:
                    str = "Band11";
                    break;
                case OperatingBand.Band12:
                    str = "Band12";
                    break;
                case OperatingBand.Band13:
                    str = "Band13";
                    break;
                case OperatingBand.Band14:
                    str = "Band14";
                    break;
                case OperatingBand.Band17:
                    str = "Band17";
                    break;
                case OperatingBand.Band18:
                    str = "Band18";
                    break;
                case OperatingBand.Band19:
                    str = "Band19";
                    break;
                case OperatingBand.Band20:
                    str = "Band20";
                    break;
                case OperatingBand.Band21:
                    str = "Band21";
                    break;
                case OperatingBand.Band22:
                    str = "Band22";
                    break;
                case OperatingBand.Band23:
                    str = "Band23";
                    break;
                case OperatingBand.Band24:
                    str = "Band24";
                    break;
                case OperatingBand.Band25:
                    str = "Band25";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("opb");
            }
            return str;
        }

        /// <summary>
        /// The inputs of this method are the current emission mask and the list of configured range.
        /// It turns off range-state of all offset ranges whose start is above 1.0GHz if GSM is included.
        /// (if GSM is not included, no change at all)
        /// The caller can check dic's range state by getting the matched enum value in each range's start frequency.
        /// </summary>
        /// <param name="modeDic"> dic may be CurrentMode or ModeSpecData. "PlatformDatabase" and "SPUR" should be visible. </param>
        /// (The emission masks should have been loaded in advance.)
        public static void SpurTurnOffBc2OffsetRangesAbove1GHz(IDataDictionary modeDic)
        {
            // Uses a fresh wrapper over the shared carrier state; the two-argument overload lets a
            // caller supply its own carrier source.
            SpurTurnOffBc2OffsetRangesAbove1GHz(modeDic, new MsrEntireCarrierInfoWrapper());
        }

        public static void SpurTurnOffBc2OffsetRangesAbove1GHz(IDataDictionary modeDic, IMsrEntireCarrierInfoWrapper eci)
        {
            var gsmIncluded = eci.GsmCarrierIncluded;
            if (!gsmIncluded)
            {
                return;
            }
            // Only ranges of type Offset whose start lies above 1 GHz are switched off; Absolute
            // ranges are left as they are.
            SpurTurnOffAboveAbsThresholdFreq(modeDic, 1.0e9, FrequencyType.Offset);

            return;
        }

        /// <summary>
        /// The inputs of this method are the current emission mask and the list of configured range.
        /// It turns off range-state of all ranges whose start is above MaxFREQ.
        /// "at the return of the method all spur mask ranges whose start is above MaxFREQ" are turned off.
        /// The caller can check dic's range state by getting the matched enum value in each range's start frequency.
        /// </summary>
        /// <param name="modeDic"> dic may be CurrentMode or ModeSpecData. "PlatformDatabase" and "SPUR" should be visible. </param>
        /// (The emission masks should have been loaded in advance.)
        public static void SpurTurnOffRangesAboveMaxFreq(IDataDictionary modeDic)
        {
            var maxFreq = GetMaxFreq(modeDic);
            SpurTurnOffRangesAboveMaxFreq(modeDic, maxFreq);
        }

        /// <summary>
        /// The Hashtable value is unboxed directly, so it must be stored as a double; a missing key
        /// returns null and the unboxing throws.
        /// </summary>
        private static double GetMaxFreq(IDataDictionary modeDic)
        {
            var platFormDatabase = modeDic.SafeGet<Hashtable>("PlatformDatabase");
            return (double)platFormDatabase["FreqMax"];
        }

        public static void SpurTurnOffRangesAboveMaxFreq(IDataDictionary modeDic, double maxFreq)
        {
            // Same pure rule as the offset case, but applied to Absolute ranges against the
            // platform maximum.
            SpurTurnOffAboveAbsThresholdFreq(modeDic, maxFreq, FrequencyType.Absolute);
        }

        /// <summary>
        /// Variant for a plain dictionary whose arrays are object[] rather than parameter arrays;
        /// the maximum still comes from modeDic.
        /// </summary>
        public static void SpurTurnOffRangesInDicWhoseStartIsAboveMaxFreq(IDictionary spurMeasDic, IDataDictionary modeDic)
        {
            var maxFreq = GetMaxFreq(modeDic);
            SpurTurnOffAboveAbsThresholdFreq(spurMeasDic, maxFreq, FrequencyType.Absolute);
        }

        /// <summary>
        /// Copies the four SPUR parameter arrays into plain arrays, computes the new states, then
        /// writes them back into the same boolean parameters.
        /// </summary>
        private static void SpurTurnOffAboveAbsThresholdFreq(IDataDictionary modeDic, double thresholdAbsFreq, FrequencyType rangeFrequencyTypeToTurnOff)
        {
            var spurDic = modeDic.SafeGet<IDataDictionary>("SPUR");
            var freqTypeParamArray = spurDic.SafeGet<IEnumParameterArray>("MsrSpurFrequencyTypeArray");
            var rangeStates = spurDic.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeStateArray);
            var freqStarts = spurDic.SafeGet<IFrequencyParameterArray>(
                SpuriousEmissionNameStrings.RangeStartFrequencyArray);
            var freqStops = spurDic.SafeGet<IFrequencyParameterArray>(
                SpuriousEmissionNameStrings.RangeStopFrequencyArray);

            var freqTypes = freqTypeParamArray.Cast<IEnumParameter>().Select(
                (IEnumParameter elem) => (FrequencyType)elem.Value).ToArray();
            var rangeStateArray = rangeStates.Cast<IBooleanParameter>().Select((elem) => elem.Value).ToArray();
            var absFreqStartsArray = freqStarts.Cast<IFrequencyParameter>().Select((elem) => elem.Value).ToArray();
            var absFreqStopsArray = freqStops.Cast<IFrequencyParameter>().Select((elem) => elem.Value).ToArray();
            var turnedOffArray = SpurTurnOffRangesAboveAbsThresholdFreq(thresholdAbsFreq, rangeStateArray, freqTypes, rangeFrequencyTypeToTurnOff, absFreqStartsArray, absFreqStopsArray);

            // Only the Value of each existing parameter is changed, so the dictionary keeps its
            // parameter objects.
            CopyBoolArrayToBoolParamArray(turnedOffArray, rangeStates);
        }

        private static void SpurTurnOffAboveAbsThresholdFreq(IDictionary spurMeasDic, double thresholdAbsFreq, FrequencyType rangeFrequencyTypeToTurnOff)
        {
            var freqTypes =
                ((object[])spurMeasDic["MsrSpurFrequencyTypeArray"]).Cast<FrequencyType>().ToArray();
            // Each array must be an object[] whose elements unbox to the named type, or the cast
            // throws.
            var rangeStateArray = ((object[])spurMeasDic[SpuriousEmissionNameStrings.RangeStateArray]).Cast<bool>().ToArray();
            var absFreqStartsArray = ((object[])spurMeasDic[SpuriousEmissionNameStrings.RangeStartFrequencyArray]).Cast<double>().ToArray();
            var absFreqStopsArray = ((object[])spurMeasDic[SpuriousEmissionNameStrings.RangeStopFrequencyArray]).Cast<double>().ToArray();
            var shouldBePanelOnArray = SpurTurnOffRangesAboveAbsThresholdFreq(thresholdAbsFreq, rangeStateArray, freqTypes, rangeFrequencyTypeToTurnOff, absFreqStartsArray, absFreqStopsArray);

            var newRangeStateArray = (object[])spurMeasDic[SpuriousEmissionNameStrings.RangeStateArray];

            // Copies into the object[] already stored in the dictionary, so the new states take
            // effect without reassigning the key.
            Array.Copy(shouldBePanelOnArray.ToArray(), newRangeStateArray, newRangeStateArray.Length);
        }

        private static void CopyBoolArrayToBoolParamArray(IEnumerable<bool> srcArray,
                                                          IBooleanParameterArray destParamArray)
        {
            var destParamArrayList = destParamArray.Cast<IBooleanParameter>();
            // Zip stops at the shorter sequence, so any extra parameters keep their old values.
            var zipped = destParamArrayList.Zip(srcArray, (destParam, srcVal) => new { destParam, srcVal });
            foreach (var pam in zipped)
            {
                pam.destParam.Value = pam.srcVal;
            }
        }

        /// <summary>
        /// Pure rule: a range is switched off only if it is on, has the chosen frequency type, does
        /// not contain the threshold and starts above it. Every other range keeps its state.
        /// </summary>
        private static IEnumerable<bool> SpurTurnOffRangesAboveAbsThresholdFreq(
            double thresholdAbsFreq, bool[] rangeStates, FrequencyType[] freqTypes, FrequencyType rangeFrequencyTypeToTurnOff, double[] absFreqStarts, double[] absFreqStops)
        {
            // The loop runs over rangeStates; the other three arrays must be at least as long, or
            // indexing throws.
            var len = rangeStates.Length;
            var shouldBePanelOnArray = new bool[len];
            for (var ii = 0; ii < len; ii++)
            {
                var rangeState = rangeStates[ii];
                shouldBePanelOnArray[ii] = rangeState;
                // Example with threshold 1e9: an on Offset range of 1.5e9–3e9 is switched off,
                // while 0.5e9–2e9 stays on because it straddles the threshold.
                if ((rangeState) &&
                    (freqTypes[ii] == rangeFrequencyTypeToTurnOff) &&
                    (!thresholdAbsFreq.IsInRangeOf(absFreqStarts[ii], absFreqStops[ii])) &&
                    (absFreqStarts[ii] > thresholdAbsFreq))
                {
                    shouldBePanelOnArray[ii] = false;
                }
            }
            return shouldBePanelOnArray;
        }

        /// <summary>
        /// Both ends are inclusive, so a threshold equal to the start or stop counts as inside.
        /// </summary>
        private static bool IsInRangeOf(this double value, double rangeStart, double rangeStop)
        {
            return ((rangeStart <= value) && (value <= rangeStop));
        }

        /// <summary>
        /// Finds on, Absolute ranges whose start is exactly 12.75e9 and either stretches their stop
        /// to five times OBStopFreq or switches them off.
        /// </summary>
        public static void SpurAdjustRagnesToThe5thHarmonic(IDataDictionary modeDic)
        {
            var objectFreqStopParam = modeDic.SafeGet<IFrequencyParameter>("OBStopFreq");
            var spurDic = modeDic.SafeGet<IDataDictionary>("SPUR");
            var freqTypeParamArray = spurDic.SafeGet<IEnumParameterArray>("MsrSpurFrequencyTypeArray");
            var rangeStates = spurDic.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeStateArray);
            var freqStarts = spurDic.SafeGet<IFrequencyParameterArray>(
                SpuriousEmissionNameStrings.RangeStartFrequencyArray);
            var freqStops = spurDic.SafeGet<IFrequencyParameterArray>(
                SpuriousEmissionNameStrings.RangeStopFrequencyArray);
            var hmxfreq = objectFreqStopParam.Value * 5d;
            for (var ii = 0; ii < rangeStates.Size; ii++)
            {
                if (rangeStates[ii].Value && (FrequencyType)freqTypeParamArray[ii].Value == FrequencyType.Absolute)
                {
                    var startFreq = freqStarts[ii].Value;
                    // Exact floating equality: only a start stored as precisely 12.75e9 is
                    // matched.
                    if (startFreq == 12.75e9)
                    {
                        // Example: OBStopFreq 2e9 gives 10e9, below the start, so the range is
                        // turned off; 2.69e9 gives 13.45e9, which becomes the new stop.
                        if (hmxfreq < startFreq)
                        {
                            rangeStates[ii].Value = false;
                        }
                        else
                        { freqStops[ii].Value = hmxfreq; }
                    }
                }
            }
        }

        /// <summary>
        /// Member names are written into SEM file names through Enum.GetName.
        /// </summary>
        private enum BandCat
        {
            BC1_3 = 0,
            BC2 = 1,
        }

        /// <summary>
        /// Order must match the bws and bwTypes arrays in CalcCarrierBwType.
        /// </summary>
        private enum CarrierBw
        {
            BW_0p6MHz = 0,
            BW_1p4MHz = 1,
            BW_3MHz = 2,
            BW_5MHz = 3,
            BW_10MHz = 4,
            BW_15MHz = 5,
            BW_20MHz = 6,
        }

        /// <summary>
        /// None means no narrow-carrier suffix in SEM names.
        /// </summary>
        private enum MeasSide
        {
            Both = 0,
            Negative = 1,
            Positive = 2,
            None = 3,
        }

        /// <summary>
        /// Both writes one shared bandwidth in ACP names; PosNeg writes separate negative and
        /// positive bandwidths.
        /// </summary>
        private enum MeasSideType
        {
            Both = 0,
            PosNeg = 1,
        }

        /// <summary>
        /// Category tokens appended to ACP and spurious names.
        /// </summary>
        private enum SpurCategory
        {
            A = 0,
            B = 1,
        }

        /// <summary>
        /// Gap classes that GetStr turns into "Gap…" tokens.
        /// </summary>
        private enum SubblockGapCategory
        {
            Gap0To5MHz = 0,
            Gap5MHzTo10MHz = 1,
            Gap10MHzTo15MHz = 2,
            Gap15MHzTo20MHz = 3,
            GapMoreThan20MHz = 4,
        }
    }
}
