/*
 * Chooses the ACP limit mask file for LTE-Advanced TDD multi-carrier measurements. It assembles a
 * file name from the link direction, the inner or outer request, the active carrier layout and the
 * assumed adjacent channel type. Carrier layout comes from static LteAdvEntireCarrierInfo lookups,
 * and settings come from the data dictionaries. Downlink names start with the base-station prefix
 * and end in CatB plus the mask extension; uplink names start with ACP_MS_Carr_. When a needed
 * carrier is missing or the settings do not fit, an invalid-settings message is posted and null is
 * returned instead of a name.
 */
using System.Linq;
using System.Text;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using AssumedAdjChannels = BriroDor.Measurements.Acpr.LteAdvTDDAcprStateFactory.AssumedAdjChannels;

namespace BriroDor.Measurements.MultiCarrier
{
    /// <summary>
    /// TDD variant of the LTE-Advanced limit preset; only ACP mask file naming is overridden here.
    /// </summary>
    public class LteAdvTDDLimitPreset : LteAdvLimitPreset
    {
        public LteAdvTDDLimitPreset(IApplication parent, IDataDictionary dataDic)
            : base(parent, dataDic) { }

        #region Mask File Name

        /// <summary>
        /// Appends name segments to one StringBuilder in a fixed order. Each invalid path posts a
        /// message and returns null rather than a partial name, so callers must handle null.
        /// </summary>
        protected override string AcpMaskFileName(IDataDictionary dic, bool isInner)
        {
            StringBuilder fileName = new StringBuilder();
            // Downlink selects base-station naming; any other link direction takes the UE branch.
            if ((LteLinkType)((IDataObject)_paramsAdapter.LinkDirection).Value == LteLinkType.Downlink)
            {
                // Base Station
                fileName.Append(BsAcpFilePrefixStr);

                // Inner masks cover the gap between subblocks, so they are only built for
                // non-contiguous allocation.
                if (isInner)
                {
                    // inner
                    IEnumParameter catgry = dic.SafeGet<IEnumParameter>("CarrierAllocation");
                    LteAdvCarrierAllocType allocType = (LteAdvCarrierAllocType)((IDataObject)catgry).Value;
                    if (allocType == LteAdvCarrierAllocType.NonContiguous)
                    {
                        // The inner edges are the highest active carrier of subblock 1 and the
                        // lowest active carrier of subblock 2; the naming needs both to be
                        // non-null.
                        LteAdvSingleCarrierInfo subBlock0CenterCarrier = LteAdvEntireCarrierInfo.GetSubblockHighestActiveCarrierInfo(1);
                        LteAdvSingleCarrierInfo subBlock1CenterCarrier = LteAdvEntireCarrierInfo.GetSubblockLowestActiveCarrierInfo(2);
                        var condition1 = subBlock0CenterCarrier != null;
                        var condition2 = subBlock1CenterCarrier != null;
                        if (condition1 && condition2)
                        {
                            // LTE adjacent channels select the E-UTRA pair segment; any other
                            // assumption uses the UTRA segment.
                            AssumedAdjChannels assumedAdjChannels = (AssumedAdjChannels)((IDataObject)_dataDic.SafeGet<IEnumParameter>("AssumedAdjChannels")).Value;
                            if (assumedAdjChannels == AssumedAdjChannels.LTE) fileName.Append("Inner_pairE-UTRA_");
                            else fileName.Append("Inner_pairUTRA_");
                            // Gap in Hz between the two inner edges, bucketed in 5 MHz steps. For
                            // example, a stop at 1850e6 and a start at 1862e6 give 12e6, which
                            // lands in the 10 to 15 MHz bucket and appends Gap10MHz_. Gaps under
                            // 5e6 use the GapXMHz_ segment.
                            double GapXMHz = subBlock1CenterCarrier.CarrierFreqStart - subBlock0CenterCarrier.CarrierFreqStop;
                            if (GapXMHz < 5000000) // <5M
                                fileName.Append("GapXMHz_");
                            else if (GapXMHz < 10000000 && GapXMHz >= 5000000) // 5 <= x < 10M
                                fileName.Append("Gap5MHz_");
                            else if (GapXMHz < 15000000 && GapXMHz >= 10000000) // 10 <= x < 15M
                                fileName.Append("Gap10MHz_");
                            else if (GapXMHz < 20000000 && GapXMHz >= 15000000) // 15 <= x < 20M
                                fileName.Append("Gap15MHz_");
                            else if (GapXMHz >= 20000000) // >= 20M
                                fileName.Append("Gap20MHz_");
                            // A full inner name reads, for example, prefix +
                            // Inner_pairE-UTRA_Gap10MHz_CatB + extension.
                            fileName.Append("CatB");
                            fileName.Append(MaskFileExt);
                        }
                        else
                        {
                            PostInvalidMsg("Invalid settings for downlink inner mask");
                            return null;
                        }
                    }
                    else
                    {
                        // Contiguous allocation has no gap between subblocks, so an inner mask
                        // request is rejected.
                        PostInvalidMsg("Invalid settings for downlink inner mask");
                        return null;
                    }
                }
                else
                {
                    // outer
                    fileName.Append("Carr_");

                    LteAdvSingleCarrierInfo highestActiveCarrier = LteAdvEntireCarrierInfo.GetHighestActiveCarrierInfo();
                    LteAdvSingleCarrierInfo lowestActiveCarrier = LteAdvEntireCarrierInfo.GetLowestActiveCarrierInfo();

                    var condition1 = highestActiveCarrier != null;
                    var condition2 = lowestActiveCarrier != null;
                    if (condition1 && condition2)
                    {
                        AssumedAdjChannels assumedAdjChannels = (AssumedAdjChannels)((IDataObject)_dataDic.SafeGet<IEnumParameter>("AssumedAdjChannels")).Value;
                        // Equal edge bandwidths give a single both_<bw> segment; different ones
                        // give left_<lowest carrier bw>_right_<highest carrier bw>. The adjacent
                        // channel assumption then picks the pair suffix: LTE gives pairE-UTRA,
                        // TD1M28 and TD3M84 give their matching UTRA suffixes, and any other value
                        // falls back to the 7M68Hz suffix.
                        if (highestActiveCarrier.LteBw == lowestActiveCarrier.LteBw)
                        {
                            if (assumedAdjChannels == AssumedAdjChannels.LTE)
                                fileName.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowestActiveCarrier.LteBw) + "_pairE-UTRA_");
                            else if (assumedAdjChannels == AssumedAdjChannels.TD1M28)
                                fileName.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowestActiveCarrier.LteBw) + "_pairUTRA_1M28Hz_");
                            else if (assumedAdjChannels == AssumedAdjChannels.TD3M84)
                                fileName.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowestActiveCarrier.LteBw) + "_pairUTRA_3M84Hz_");
                            else
                                fileName.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowestActiveCarrier.LteBw) + "_pairUTRA_7M68Hz_");
                        }
                        else
                        {
                            if (assumedAdjChannels == AssumedAdjChannels.LTE)
                                fileName.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowestActiveCarrier.LteBw) + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(highestActiveCarrier.LteBw) + "_pairE-UTRA_");
                            else if (assumedAdjChannels == AssumedAdjChannels.TD1M28)
                                fileName.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowestActiveCarrier.LteBw) + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(highestActiveCarrier.LteBw) + "_pairUTRA_1M28Hz_");
                            else if (assumedAdjChannels == AssumedAdjChannels.TD3M84)
                                fileName.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowestActiveCarrier.LteBw) + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(highestActiveCarrier.LteBw) + "_pairUTRA_3M84Hz_");
                            else
                                fileName.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowestActiveCarrier.LteBw) + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(highestActiveCarrier.LteBw) + "_pairUTRA_7M68Hz_");
                        }
                        // Every downlink outer name ends with its category and extension after the
                        // trailing underscore of the pair segment.
                        fileName.Append("CatB");
                        fileName.Append(MaskFileExt);
                    }
                    else
                    {
                        // Reached when no active carrier is found at either edge.
                        PostInvalidMsg("Invalid settings for downlink outer mask");
                        return null;
                    }
                }
            }
            else  // UE
            {
                // UE names reuse the both or left_right and pair segments of the downlink outer
                // mask, but carry no CatB category.
                fileName.Append("ACP_MS_Carr_");

                LteAdvSingleCarrierInfo highestActiveCarrier = LteAdvEntireCarrierInfo.GetHighestActiveCarrierInfo();
                LteAdvSingleCarrierInfo lowestActiveCarrier = LteAdvEntireCarrierInfo.GetLowestActiveCarrierInfo();

                var condition1 = highestActiveCarrier != null;
                var condition2 = lowestActiveCarrier != null;
                if (condition1 && condition2)
                {
                    AssumedAdjChannels assumedAdjChannels = (AssumedAdjChannels)((IDataObject)_dataDic.SafeGet<IEnumParameter>("AssumedAdjChannels")).Value;
                    if (lowestActiveCarrier.LteBw == highestActiveCarrier.LteBw)
                    {
                        // Only the LTE case appends the total RF bandwidth in MHz. No UE segment
                        // ends with an underscore, so the extension follows directly, e.g.
                        // ACP_MS_Carr_both_<bw>_pairE-UTRA_<RF bw> plus the extension.
                        if (assumedAdjChannels == AssumedAdjChannels.LTE) fileName.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowestActiveCarrier.LteBw) + "_pairE-UTRA_" + LteAdvEntireCarrierInfo.RFBWMHz);
                        else if (assumedAdjChannels == AssumedAdjChannels.TD1M28) fileName.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowestActiveCarrier.LteBw) + "_pairUTRA_1M28Hz");
                        else if (assumedAdjChannels == AssumedAdjChannels.TD3M84) fileName.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowestActiveCarrier.LteBw) + "_pairUTRA_3M84Hz");
                        else fileName.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowestActiveCarrier.LteBw) + "_pairUTRA_7M68Hz");
                    }
                    else
                    {
                        // Same suffix rules as the equal-bandwidth case, with the lowest carrier's
                        // bandwidth on the left and the highest carrier's on the right.
                        if (assumedAdjChannels == AssumedAdjChannels.LTE) fileName.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowestActiveCarrier.LteBw) + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(highestActiveCarrier.LteBw) + "_pairE-UTRA_" + LteAdvEntireCarrierInfo.RFBWMHz);
                        else if (assumedAdjChannels == AssumedAdjChannels.TD1M28) fileName.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowestActiveCarrier.LteBw) + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(highestActiveCarrier.LteBw) + "_pairUTRA_1M28Hz");
                        else if (assumedAdjChannels == AssumedAdjChannels.TD3M84) fileName.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowestActiveCarrier.LteBw) + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(highestActiveCarrier.LteBw) + "_pairUTRA_3M84Hz");
                        else fileName.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(lowestActiveCarrier.LteBw) + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(highestActiveCarrier.LteBw) + "_pairUTRA_7M68Hz");
                    }
                    fileName.Append(MaskFileExt);
                }
                else
                {
                    // Reached when no active carrier is found at either edge of the uplink
                    // allocation.
                    PostInvalidMsg("Invalid settings for uplink mask");
                    return null;
                }
            }

            return fileName.ToString();
        }

        #endregion
    }
}
