/*
 * Builds the spectrum emission mask file name for LTE-Advanced multi-carrier setups and is the
 * base that LteAdvFDDLimitPreset extends with ACP names. McLimitPreset.LimitPresetSem calls
 * GetSemMaskFileName, which calls this override for the outer and the inner mask, then loads each
 * non-null name from the SEM_BS or SEM_MS folder. Carrier bandwidths, RF bandwidth and its centre
 * come from the static LteAdvEntireCarrierInfo. Downlink names encode the bordering carriers'
 * bandwidths, the frequency region of the RF band and category B; uplink names encode the edge
 * bandwidths and RFBWMHz.
 */
using System.Text;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Acpr;
using BriroDor.Measurements.LteAdvCommon;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MultiCarrier
{
    /// <summary>
    /// Only SemMaskFileName is overridden here; AcpMaskFileName keeps the base behaviour of
    /// throwing NotSupportedException unless a subclass supplies it.
    /// </summary>
    public class LteAdvLimitPreset : McLimitPreset
    {
        public LteAdvLimitPreset(Application.IApplication parent, IDataDictionary dataDic)
            : base(parent, dataDic)
        {
        }

        /// <summary>
        /// Returns the outer (isInner false) or inner (isInner true) mask name, or null when that
        /// mask does not apply or the carriers it needs are missing.
        /// </summary>
        protected override string SemMaskFileName(IDataDictionary dic, bool isInner)
        {
            StringBuilder mask_file_sb = new StringBuilder();

            if (_paramsAdapter.LinkDirection.Value == Types.LteLinkType.Downlink)
            {
                mask_file_sb.Append(BsSemFilePrefixStr + "Carr_");
                if (isInner)
                {
                    var ica = dic.SafeGet<IEnumParameter>("CarrierAllocation");
                    var inst_type = (LteAdvCarrierAllocType) ica.Value;
                    if (inst_type == LteAdvCarrierAllocType.NonContiguous)
                    {
                        LteAdvSingleCarrierInfo highest_carrier_sb1 = LteAdvEntireCarrierInfo.GetSubblockHighestActiveCarrierInfo(1);
                        LteAdvSingleCarrierInfo lowest_carrier_sb2 = LteAdvEntireCarrierInfo.GetSubblockLowestActiveCarrierInfo(2);
                        bool is_adv_parameters_ok = (highest_carrier_sb1 != null && lowest_carrier_sb2 != null);

                        if (is_adv_parameters_ok)
                        {
                            // Inner names use the two carriers bordering the gap: sub-block 1's
                            // highest carrier on the left and sub-block 2's lowest carrier on the
                            // right. Equal bandwidths collapse to Inner_both_<bw>_.
                            if (lowest_carrier_sb2.LteBw == highest_carrier_sb1.LteBw)
                            {
                                mask_file_sb.Append("Inner_both_"
                                    + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowest_carrier_sb2.LteBw) + "_");
                            }
                            else
                            {
                                mask_file_sb.Append("Inner_left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(highest_carrier_sb1.LteBw)
                                    + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowest_carrier_sb2.LteBw) + "_");
                            }
                        }
                        else 
                        {
                            PostInvalidMsg("Invalid settings for downlink inner mask");
                            return null;
                        }
                    }
                    else
                    {
                        // Any allocation other than NonContiguous has no inner mask. Null is
                        // returned here without posting an error, so LimitPresetSem loads just the
                        // outer file.
                        return null;
                    }
                }
                else
                {
                    LteAdvSingleCarrierInfo highest_carrier = LteAdvEntireCarrierInfo.GetHighestActiveCarrierInfo();
                    LteAdvSingleCarrierInfo lowest_carrier = LteAdvEntireCarrierInfo.GetLowestActiveCarrierInfo();
                    bool is_adv_parameters_ok = (highest_carrier != null && lowest_carrier != null);

                    if (is_adv_parameters_ok)
                    {
                        // The outer name uses the carriers at both ends of the whole allocation:
                        // both_<bw>_ when their bandwidths match, otherwise
                        // left_<lowest>_right_<highest>_.
                        if (lowest_carrier.LteBw == highest_carrier.LteBw)
                        {
                            mask_file_sb.Append("both_"
                                + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowest_carrier.LteBw) + "_");
                        }
                        else
                        {
                            mask_file_sb.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowest_carrier.LteBw)
                                + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(highest_carrier.LteBw) + "_");
                        }
                    }
                    else 
                    {
                        PostInvalidMsg("Invalid settings for downlink outer mask");
                        return null;
                    }
                }

                // Get start or stop frequency, which are further away from the center of DUT carriers.
                double duts_rf_band_start_freq = LteAdvEntireCarrierInfo.RFBWCenterFrequency - (LteAdvEntireCarrierInfo.RFBW / 2.0);
                // Example: RFBWCenterFrequency 2140e6 Hz and RFBW 20e6 Hz give a band from 2130e6
                // to 2150e6 Hz, which lands in 1GHzTo3GHz_. The tests below run in order: a band
                // wholly under 1 GHz gives LessThan1GHz_, a start at or above 3 GHz gives
                // GreaterThan3GHz_, a band within [1, 3) GHz gives 1GHzTo3GHz_, a band crossing 1
                // GHz gives LessThan1GHz_, and a band crossing 3 GHz gives GreaterThan3GHz_. A
                // band spanning both 1 and 3 GHz matches the 1 GHz crossing first.
                double duts_rf_band_stop_freq = LteAdvEntireCarrierInfo.RFBWCenterFrequency + (LteAdvEntireCarrierInfo.RFBW / 2.0);
                // Compare the frequency and choose the frequency region.
                if (duts_rf_band_stop_freq < (1.0 * 1e3 * 1e6))  // MHz
                    mask_file_sb.Append("LessThan1GHz_");
                else if (duts_rf_band_start_freq >= (3.0 * 1e3 * 1e6))  // MHz
                    mask_file_sb.Append("GreaterThan3GHz_");
                else if (duts_rf_band_stop_freq < (3.0 * 1e3 * 1e6)
                        && duts_rf_band_start_freq >= (1.0 * 1e3 * 1e6))  // MHz
                    mask_file_sb.Append("1GHzTo3GHz_");
                else if (duts_rf_band_stop_freq >= (1.0 * 1e3 * 1e6)
                        && duts_rf_band_start_freq < (1.0 * 1e3 * 1e6))  // MHz
                    mask_file_sb.Append("LessThan1GHz_");
                else if (duts_rf_band_stop_freq >= (3.0 * 1e3 * 1e6)
                        && duts_rf_band_start_freq < (3.0 * 1e3 * 1e6))  // MHz
                    mask_file_sb.Append("GreaterThan3GHz_");

                // Downlink SEM masks always use category B, followed by the extension.
                mask_file_sb.Append("CatB");

                mask_file_sb.Append(MaskFileExt);
            }
            else
            {
                // The uplink name never depends on isInner, so both slots returned by
                // GetSemMaskFileName hold the same name.
                mask_file_sb.Append(MsSpurFilePrefixStr + "Carr_");

                LteAdvSingleCarrierInfo highest_carrier = LteAdvEntireCarrierInfo.GetHighestActiveCarrierInfo();
                LteAdvSingleCarrierInfo lowest_carrier = LteAdvEntireCarrierInfo.GetLowestActiveCarrierInfo();

                bool is_adv_parameters_ok = (highest_carrier != null && lowest_carrier != null);

                if (is_adv_parameters_ok)
                {
                    if (lowest_carrier.LteBw == highest_carrier.LteBw)
                    {
                        mask_file_sb.Append("both_"
                            + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowest_carrier.LteBw) + "_");
                    }
                    else
                    {
                        mask_file_sb.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowest_carrier.LteBw)
                            + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(highest_carrier.LteBw) + "_");
                    }
                }
                else 
                {
                    PostInvalidMsg("Invalid settings for uplink mask");
                    return null;
                }

                // Uplink names end with CA_ and the RFBWMHz value of the whole allocation instead
                // of a frequency region or category.
                mask_file_sb.Append("CA_" + LteAdvEntireCarrierInfo.RFBWMHz);
                mask_file_sb.Append(MaskFileExt);
            }
            return mask_file_sb.ToString();
        }
    }
}
