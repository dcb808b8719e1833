/*
 * Builds the file name of the adjacent-channel power limit mask for an LTE-Advanced FDD setup. The
 * name depends on the link direction, the active carriers at the allocation edges or around the
 * sub-block gap, and the assumed adjacent channel type. McLimitPreset.LimitPresetAcp calls
 * GetAcpMaskFileName, which calls this override once for the outer mask and once for the inner
 * one. It then joins each non-null name to the ACP_BS or ACP_MS mask folder and loads it. Carrier
 * data is read from the static LteAdvEntireCarrierInfo, so it must be current before a preset
 * runs.
 */
using System.Text;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Acpr;
using BriroDor.Measurements.Interfaces.MultiCarrier;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MultiCarrier
{
    /// <summary>
    /// Adds the ACP naming rules to the SEM rules inherited from LteAdvLimitPreset; fields, error
    /// posting and file loading all come from McLimitPreset.
    /// </summary>
    public class LteAdvFDDLimitPreset : LteAdvLimitPreset
    {
        public LteAdvFDDLimitPreset(IApplication parent, IDataDictionary dataDic)
            : base(parent, dataDic)
        {
        }

        /// <summary>
        /// Returns the outer mask name when isInner is false and the inner mask name when it is
        /// true. A name is assembled from a prefix, a bandwidth or gap part, an adjacent-channel
        /// part, a category and the extension. Every failure posts a settings-conflict error and
        /// returns null, which LimitPresetAcp treats as "no file for this slot".
        /// </summary>
        protected override string AcpMaskFileName(IDataDictionary dic, bool isInner)
        {
            StringBuilder mask_file_sb = new StringBuilder();

            // Downlink names start with the base-station prefix; every other link direction takes
            // the uplink branch at the end.
            if (_paramsAdapter.LinkDirection.Value == LteLinkType.Downlink)
            {
                mask_file_sb.Append(BsAcpFilePrefixStr);
                // An inner mask describes the gap between two sub-blocks, so it is built only for
                // a NonContiguous allocation; any other allocation posts an error and yields no
                // inner file.
                if (isInner)
                {
                    var ica = dic.SafeGet<IEnumParameter>("CarrierAllocation");
                    var inst_type = (LteAdvCarrierAllocType)ica.Value;
                    if (inst_type == LteAdvCarrierAllocType.NonContiguous)
                    {
                        // The two carriers bordering the gap are the highest active carrier of
                        // sub-block 1 and the lowest active carrier of sub-block 2; either is null
                        // when the lookup finds no such carrier, which is checked next.
                        LteAdvSingleCarrierInfo highest_carrier_sb1 = LteAdvEntireCarrierInfo.GetSubblockHighestActiveCarrierInfo(1);
                        LteAdvSingleCarrierInfo lowest_carrier_sb2 = LteAdvEntireCarrierInfo.GetSubblockLowestActiveCarrierInfo(2);
                        bool is_adv_parameters_ok = (highest_carrier_sb1 != null && lowest_carrier_sb2 != null);

                        if (is_adv_parameters_ok)
                        {
                            // An LTE value of AssumedAdjChannels selects the E-UTRA pair segment;
                            // any other value selects the UTRA segment.
                            var adj_channel_ecpr = _dataDic.SafeGet<IEnumParameter>("AssumedAdjChannels");
                            if (((LteAdvFDDAcprStateFactory.AssumedAdjChannels)adj_channel_ecpr.Value) == LteAdvFDDAcprStateFactory.AssumedAdjChannels.LTE)
                            {
                                mask_file_sb.Append("Inner_pairE-UTRA_");
                            }
                            else
                            {
                                mask_file_sb.Append("Inner_pairUTRA_");
                            }

                            // Gap in Hz from the top edge of sub-block 1 to the bottom edge of
                            // sub-block 2. Example: a stop at 2110 MHz and a start at 2122.5 MHz
                            // give 12.5e6 Hz, which lies in [10, 15) MHz and appends Gap10MHz_. A
                            // gap under 5 MHz, including zero or a negative value, appends
                            // GapXMHz_, and 20 MHz or more appends Gap20MHz_.
                            double gap_hz = (lowest_carrier_sb2.CarrierFreqStart - highest_carrier_sb1.CarrierFreqStop);
                            if (gap_hz < (5.0 * 1e3 * 1e3))
                                mask_file_sb.Append("GapXMHz_");
                            else if (gap_hz < (10.0 * 1e3 * 1e3) && gap_hz >= (5.0 * 1e3 * 1e3))
                                mask_file_sb.Append("Gap5MHz_");
                            else if (gap_hz < (15.0 * 1e3 * 1e3) && gap_hz >= (10.0 * 1e3 * 1e3))
                                mask_file_sb.Append("Gap10MHz_");
                            else if (gap_hz < (20.0 * 1e3 * 1e3) && gap_hz >= (15.0 * 1e3 * 1e3))
                                mask_file_sb.Append("Gap15MHz_");
                            else if (gap_hz >= (20.0 * 1e3 * 1e3))
                                mask_file_sb.Append("Gap20MHz_");

                            mask_file_sb.Append("CatB.");
                        }
                        else 
                        {
                            PostInvalidMsg("Invalid settings for downlink inner mask");
                            return null;
                        }
                    }
                    else
                    {
                        PostInvalidMsg("Invalid settings for downlink inner mask");
                        return null;
                    }

                    // Only the successful non-contiguous path reaches this point, because the
                    // other inner paths have already returned null.
                    mask_file_sb.Append(MaskFileExt);
                }
                else
                {
                    // The outer mask is shaped by the carriers at both ends of the whole
                    // allocation, whatever the allocation type.
                    LteAdvSingleCarrierInfo highest_carrier = LteAdvEntireCarrierInfo.GetHighestActiveCarrierInfo();
                    LteAdvSingleCarrierInfo lowest_carrier = LteAdvEntireCarrierInfo.GetLowestActiveCarrierInfo();

                    bool is_adv_parameters_ok = (highest_carrier != null && lowest_carrier != null);

                    if (is_adv_parameters_ok)
                    {
                        var adj_channel_ecpr = _dataDic.SafeGet<IEnumParameter>("AssumedAdjChannels");

                        // Equal bandwidths at both ends collapse to a single both_<bw> segment.
                        // Otherwise the lowest carrier's bandwidth goes on the left and the
                        // highest carrier's on the right, each written through
                        // ConvertLteBwValue4Mask. With UTRA neighbours the pair segment is fixed
                        // at 5MHz.
                        if (lowest_carrier.LteBw == highest_carrier.LteBw)
                        {
                            if (((LteAdvFDDAcprStateFactory.AssumedAdjChannels)adj_channel_ecpr.Value) == LteAdvFDDAcprStateFactory.AssumedAdjChannels.LTE)
                            {
                                mask_file_sb.Append("both_"
                                    + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowest_carrier.LteBw) + "_pairE-UTRA_");
                            }
                            else
                            {
                                mask_file_sb.Append("both_"
                                    + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowest_carrier.LteBw) + "_pairUTRA_5MHz_");
                            }
                        }
                        else
                        {
                            if (((LteAdvFDDAcprStateFactory.AssumedAdjChannels)adj_channel_ecpr.Value) == LteAdvFDDAcprStateFactory.AssumedAdjChannels.LTE)
                            {
                                mask_file_sb.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowest_carrier.LteBw)
                                + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(highest_carrier.LteBw) + "_pairE-UTRA_");
                            }
                            else
                            {
                                mask_file_sb.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowest_carrier.LteBw)
                                                    + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(highest_carrier.LteBw) + "_pairUTRA_5MHz_");
                            }
                        }
                        
                        // Downlink outer masks always carry category B; no other category is
                        // chosen in this method.
                        mask_file_sb.Append("CatB");

                        mask_file_sb.Append(MaskFileExt);
                    }
                    else 
                    {
                        PostInvalidMsg("Invalid settings for downlink outer mask");
                        return null;
                    }
                }
            }
            else
            {
                // Uplink names use the mobile-station prefix plus Carr_ and never consult isInner.
                // The outer and inner calls therefore return the same name, and LimitPresetAcp
                // passes that file in both slots.
                mask_file_sb.Append(MsAcpFilePrefixStr + "Carr_");

                LteAdvSingleCarrierInfo highest_carrier = LteAdvEntireCarrierInfo.GetHighestActiveCarrierInfo();
                LteAdvSingleCarrierInfo lowest_carrier = LteAdvEntireCarrierInfo.GetLowestActiveCarrierInfo();

                bool is_adv_parameters_ok = (highest_carrier != null && lowest_carrier != null);

                if (is_adv_parameters_ok)
                {
                    var adj_channel_ecpr = _dataDic.SafeGet<IEnumParameter>("AssumedAdjChannels");
                    if (lowest_carrier.LteBw == highest_carrier.LteBw)
                    {
                        // With LTE neighbours the name ends in the RFBWMHz value of the whole
                        // allocation; with UTRA neighbours it ends in the fixed 5MHz segment.
                        // Unlike downlink names, no category part is added.
                        if (((LteAdvFDDAcprStateFactory.AssumedAdjChannels)adj_channel_ecpr.Value) == LteAdvFDDAcprStateFactory.AssumedAdjChannels.LTE)
                        {
                            mask_file_sb.Append("both_"
                            + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowest_carrier.LteBw)
                            + "_pairE-UTRA_" + LteAdvEntireCarrierInfo.RFBWMHz);
                        }
                        else
                        {
                            mask_file_sb.Append("both_"
                            + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowest_carrier.LteBw)
                            + "_pairUTRA_5MHz");
                        }
                    }
                    else
                    {
                        if (((LteAdvFDDAcprStateFactory.AssumedAdjChannels)adj_channel_ecpr.Value) == LteAdvFDDAcprStateFactory.AssumedAdjChannels.LTE)
                        {
                            mask_file_sb.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowest_carrier.LteBw)
                                + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(highest_carrier.LteBw)
                            + "_pairE-UTRA_" + LteAdvEntireCarrierInfo.RFBWMHz);
                        }
                        else
                        {
                            mask_file_sb.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowest_carrier.LteBw)
                                + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(highest_carrier.LteBw)
                            + "_pairUTRA_5MHz");
                        }
                    }

                    mask_file_sb.Append(MaskFileExt);
                }
                else 
                {
                    PostInvalidMsg("Invalid settings for uplink mask");
                    return null;
                }
            }
            // Reached only after one of the name-building branches completes, since every invalid
            // case has already returned null.
            return mask_file_sb.ToString();
        }
    }
}
