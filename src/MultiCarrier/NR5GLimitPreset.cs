/*
 * Builds the file names of the spectrum emission mask and adjacent channel power limit masks for a
 * multi-carrier setup by overriding two name hooks of McLimitPreset. Both methods branch first on
 * the link direction read from _paramsAdapter, then on whether the inner or outer mask is wanted,
 * and append segments to a StringBuilder in a fixed order: prefix, carrier bandwidth part, then an
 * adjacent-channel, gap or frequency-range part, then a category or RF bandwidth part, and finally
 * MaskFileExt. Carrier bandwidths and frequencies come from the static LteAdvEntireCarrierInfo, so
 * its carrier state must be current before either method runs. When a needed carrier is missing,
 * or an inner mask is asked for without non-contiguous allocation, the methods return null instead
 * of a name, in most cases after calling PostInvalidMsg.
 */
namespace BriroDor.Measurements.MultiCarrier
{
    using System.Text;

    using BriroDor.Application;
    using BriroDor.BackusDsp;
    using BriroDor.Dsp;
    using BriroDor.InstInterfaces;
    using BriroDor.MacUtilities;
    using BriroDor.Measurements;
    using BriroDor.Measurements.Acpr;
    using BriroDor.Measurements.LteAdvCommon;
    using BriroDor.Types;

    using Keysight.SA.Data;

    /// <summary>
    /// Adds no state of its own; it relies on the inherited _paramsAdapter, _dataDic, MaskFileExt,
    /// BsAcpFilePrefixStr and PostInvalidMsg.
    /// </summary>
    public class NR5GLimitPreset : McLimitPreset
    {
        public NR5GLimitPreset(IApplication parent, IDataDictionary dataDic) : base(parent, dataDic)
        {
        }

        /// <summary>
        /// Get the emission mask file.
        /// </summary>
        protected override string SemMaskFileName(IDataDictionary dic, bool isInner)
        {
            // The name is assembled piecewise and returned only when every step succeeds, so
            // callers never receive a partial name.
            StringBuilder sb = new StringBuilder();
            // The link direction comes from _paramsAdapter, not from dic; Downlink builds
            // base-station names, and every other value falls to the uplink branch.
            if (((LteLinkType)_paramsAdapter.LinkDirection.Value) == LteLinkType.Downlink)
            {
                //get the mask name. Download mask: SEM_BS_Carr_LTE_based_filename_CatA/B.mask
                sb.Append("SEM_BS_Carr_");
                // Inner masks need non-contiguous allocation; a contiguous setting returns null at
                // the else below without calling PostInvalidMsg, unlike the other failure paths of
                // this method.
                if (isInner)
                {
                    // The allocation is read from the dic argument; the outer and uplink branches
                    // use nothing from dic.
                    IEnumParameter carrierAllocataion = dic.SafeGet<IEnumParameter>("CarrierAllocation");
                    LteAdvCarrierAllocType carrierAllocstaionType = (LteAdvCarrierAllocType)carrierAllocataion.Value;
                    if (carrierAllocstaionType == LteAdvCarrierAllocType.NonContiguous)
                    {
                        //get carrier info
                        var leftCarrier = LteAdvEntireCarrierInfo.GetSubblockHighestActiveCarrierInfo(1);
                        // The inner edge pair is the highest active carrier of sub-block 1 and the
                        // lowest active carrier of sub-block 2; either lookup returning null makes
                        // the settings invalid.
                        var rightCarrier = LteAdvEntireCarrierInfo.GetSubblockLowestActiveCarrierInfo(2);
                        bool valid = leftCarrier != null && rightCarrier != null;
                        if (valid)
                        {
                            //if both inner carriers are same
                            if (rightCarrier.LteBw == leftCarrier.LteBw)
                            {
                                // Equal bandwidths collapse to one segment, giving
                                // Inner_both_<bw>_, where <bw> is whatever ConvertLteBwValue4Mask
                                // returns for that bandwidth.
                                sb.Append("Inner_both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw) + "_");
                            }
                            else //if left and right inner carriers are different
                            {
                                // Here the left segment is sub-block 1's carrier and the right
                                // segment is sub-block 2's carrier.
                                sb.Append("Inner_left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(leftCarrier.LteBw) + "_right_"
                                    + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw) + "_");
                            }
                        }
                        else
                        {
                            // A failed sub-block lookup stops the build, so nothing of the partly
                            // built name escapes.
                            PostInvalidMsg("Invalid settings for downlink inner mask");
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    // For the outer mask, leftCarrier holds the highest active carrier and
                    // rightCarrier the lowest, taken across all carriers rather than per
                    // sub-block.
                    var leftCarrier = LteAdvEntireCarrierInfo.GetHighestActiveCarrierInfo();
                    var rightCarrier = LteAdvEntireCarrierInfo.GetLowestActiveCarrierInfo();
                    bool valid = leftCarrier != null && rightCarrier != null;
                    if (valid)
                    {
                        //if both outer carriers are same
                        if (rightCarrier.LteBw == leftCarrier.LteBw)
                        {
                            sb.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw) + "_");
                        }
                        else //if left and right outer carriers are different
                        {
                            // The left_ segment takes the bandwidth of rightCarrier (the lowest
                            // active carrier) and right_ takes that of leftCarrier (the highest);
                            // the uplink and ACP outer branches use the same order.
                            sb.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw) + "_right_"
                                + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(leftCarrier.LteBw) + "_");
                        }
                    }
                    else
                    {
                        PostInvalidMsg("Invalid settings for downlink outer mask");
                        return null;
                    }
                }
                // The occupied range spans half the RF bandwidth on each side of its centre, e.g.
                // centre 3.5e9 Hz with RFBW 100e6 Hz gives 3.45e9 to 3.55e9 Hz, which selects
                // GreaterThan3GHz_.
                double lowerFreq = LteAdvEntireCarrierInfo.RFBWCenterFrequency - (LteAdvEntireCarrierInfo.RFBW / 2.0);
                double upperFreq = LteAdvEntireCarrierInfo.RFBWCenterFrequency + (LteAdvEntireCarrierInfo.RFBW / 2.0);
                // Branch order matters: the fully-inside cases are tested first, then the ranges
                // that cross a boundary.
                if (upperFreq < 1e9) // all frequency are below 1 GHz
                {
                    sb.Append("LessThan1GHz_");
                }
                else if (lowerFreq >= 3e9) // all frequency are greater 3 GHz
                {
                    sb.Append("GreaterThan3GHz_");
                }
                else if ((upperFreq < 3e9) && (lowerFreq >= 1e9))
                {
                    sb.Append("1GHzTo3GHz_");
                }
                else if ((upperFreq >= 1e9) && (lowerFreq < 1e9))
                {
                    // A range crossing 1 GHz is named as below 1 GHz, e.g. 0.99e9 to 1.01e9 Hz
                    // lands here; because this test comes before the 3 GHz one, a range reaching
                    // from under 1 GHz to 3 GHz or above is also named LessThan1GHz_.
                    sb.Append("LessThan1GHz_");
                }
                else if ((upperFreq >= 3e9) && (lowerFreq < 3e9))
                {
                    // What remains is a lower edge from 1 up to 3 GHz with an upper edge at or
                    // above 3 GHz, so for finite edges one of the five branches always matches and
                    // a band segment is always written.
                    sb.Append("GreaterThan3GHz_");
                }
                // Downlink SEM names always end in CatB, whatever the frequency band.
                sb.Append("CatB");
                sb.Append(MaskFileExt);
            }
            else
            {
                // The uplink branch ignores isInner and builds the same outer-style name for inner
                // and outer requests.
                sb.Append("SPUR_MS_Carr_");
                var leftCarrier = LteAdvEntireCarrierInfo.GetHighestActiveCarrierInfo();
                var rightCarrier = LteAdvEntireCarrierInfo.GetLowestActiveCarrierInfo();
                bool valid = leftCarrier != null && rightCarrier != null;
                if (valid)
                {
                    //if both outer carriers are same
                    if (rightCarrier.LteBw == leftCarrier.LteBw)
                    {
                        sb.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw) + "_");
                    }
                    else //if left and right outer carriers are different
                    {
                        sb.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw) + "_right_"
                            + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(leftCarrier.LteBw) + "_");
                    }
                }
                else
                {
                    PostInvalidMsg("Invalid settings for uplink mask");
                    return null;
                }

                // The RF bandwidth in MHz closes the uplink name, e.g.
                // SPUR_MS_Carr_both_<bw>_CA_<RFBWMHz> followed by MaskFileExt.
                sb.Append("CA_" + LteAdvEntireCarrierInfo.RFBWMHz);
                sb.Append(MaskFileExt);
            }
            // Reached only on the success paths of both link directions.
            return sb.ToString();
        }

        /// <summary>
        /// Get the adjacent channel power mask file.
        /// </summary>
        protected override string AcpMaskFileName(IDataDictionary dic, bool isInner)
        {
            StringBuilder sb = new StringBuilder();
            if (((LteLinkType)_paramsAdapter.LinkDirection.Value) == LteLinkType.Downlink)
            {
                //get the mask name according to the downlink settings

                sb.Append(BsAcpFilePrefixStr);
                // The inner name has no Carr_ segment after the prefix, unlike the outer downlink
                // name.
                if (isInner)
                {
                    IEnumParameter carrierAllocataion = dic.SafeGet<IEnumParameter>("CarrierAllocation");
                    LteAdvCarrierAllocType carrierAllocstaionType = (LteAdvCarrierAllocType)carrierAllocataion.Value;
                    // Non-contiguous allocation is required here as in SemMaskFileName, but here a
                    // contiguous setting also calls PostInvalidMsg before returning null.
                    if (carrierAllocstaionType == LteAdvCarrierAllocType.NonContiguous)
                    {
                        //get carrier info
                        var leftCarrier = LteAdvEntireCarrierInfo.GetSubblockHighestActiveCarrierInfo(1);
                        var rightCarrier = LteAdvEntireCarrierInfo.GetSubblockLowestActiveCarrierInfo(2);
                        bool valid = leftCarrier != null && rightCarrier != null;
                        if (valid)
                        {
                            //who adjacent channel
                            var neighbourCarrier = _dataDic.SafeGet<IEnumParameter>("AssumedAdjChannels");
                            // The adjacent channel choice is read from the _dataDic field rather
                            // than the dic argument; LTE gives the E-UTRA pair, and every other
                            // value gives the UTRA pair with no chip-rate detail.
                            if ((LteAdvTDDAcprStateFactory.AssumedAdjChannels)neighbourCarrier.Value == LteAdvTDDAcprStateFactory.AssumedAdjChannels.LTE) //eUTRA
                            {
                                sb.Append("Inner_pairE-UTRA_");
                            }
                            else //UTRA
                            {
                                sb.Append("Inner_pairUTRA_");
                            }
                            // The gap in Hz runs from the stop of sub-block 1's top carrier to the
                            // start of sub-block 2's bottom carrier.
                            double gapFreq = rightCarrier.CarrierFreqStart - leftCarrier.CarrierFreqStop;

                            // Gaps fall into 5 MHz buckets rounded down and capped at 20 MHz: 12e6
                            // Hz gives Gap10MHz_, 25e6 Hz gives Gap20MHz_, and anything under 5e6,
                            // including zero or a negative overlap, gives GapXMHz_.
                            if (gapFreq < 5e6)
                            {
                                sb.Append("GapXMHz_");
                            }
                            else if (gapFreq < 10e6 && gapFreq >= 5e6)
                            {
                                sb.Append("Gap5MHz_");
                            }
                            else if (gapFreq < 15e6 && gapFreq >= 10e6)
                            {
                                sb.Append("Gap10MHz_");
                            }
                            else if (gapFreq < 20e6 && gapFreq >= 15e6)
                            {
                                sb.Append("Gap15MHz_");
                            }
                            else if (gapFreq >= 20e6)
                            {
                                sb.Append("Gap20MHz_");
                            }
                            // Downlink ACP names end in CatB for inner and outer masks alike.
                            sb.Append("CatB");
                            sb.Append(MaskFileExt);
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
                }
                else
                {
                    // Outer downlink names put Carr_ after BsAcpFilePrefixStr, ahead of the
                    // bandwidth part.
                    sb.Append("Carr_");
                    //set the outer name
                    //get carrier info
                    var leftCarrier = LteAdvEntireCarrierInfo.GetHighestActiveCarrierInfo();
                    var rightCarrier = LteAdvEntireCarrierInfo.GetLowestActiveCarrierInfo();
                    bool valid = leftCarrier != null && rightCarrier != null;
                    if (valid)
                    {
                        // Read once and compared in both bandwidth branches below; it is fetched
                        // only after both carriers are found.
                        var neighbourCarrier = _dataDic.SafeGet<IEnumParameter>("AssumedAdjChannels");
                        //if both outer carriers are same
                        if (rightCarrier.LteBw == leftCarrier.LteBw)
                        {
                            if ((LteAdvTDDAcprStateFactory.AssumedAdjChannels)neighbourCarrier.Value == LteAdvTDDAcprStateFactory.AssumedAdjChannels.LTE)
                            {
                                sb.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw) + "_pairE-UTRA_");
                            }
                            else if ((LteAdvTDDAcprStateFactory.AssumedAdjChannels)neighbourCarrier.Value == LteAdvTDDAcprStateFactory.AssumedAdjChannels.TD1M28)
                            {
                                sb.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw) + "_pairUTRA_1M28Hz_");
                            }
                            else if ((LteAdvTDDAcprStateFactory.AssumedAdjChannels)neighbourCarrier.Value == LteAdvTDDAcprStateFactory.AssumedAdjChannels.TD3M84)
                            {
                                sb.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw) + "_pairUTRA_3M84Hz_");
                            }
                            else
                            {
                                // Any adjacent channel value other than LTE, TD1M28 and TD3M84
                                // falls through to the 7M68Hz name.
                                sb.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw) + "_pairUTRA_7M68Hz_");
                            }
                        }
                        else //if left and right outer carriers are different
                        {
                            // Same left/right order as the SEM outer name: left_ holds the lowest
                            // carrier's bandwidth and right_ the highest's.
                            if ((LteAdvTDDAcprStateFactory.AssumedAdjChannels)neighbourCarrier.Value == LteAdvTDDAcprStateFactory.AssumedAdjChannels.LTE)
                            {
                                sb.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw)
                                    + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(leftCarrier.LteBw) + "_pairE-UTRA_");
                            }
                            else if ((LteAdvTDDAcprStateFactory.AssumedAdjChannels)neighbourCarrier.Value == LteAdvTDDAcprStateFactory.AssumedAdjChannels.TD1M28)
                            {
                                sb.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw)
                                    + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(leftCarrier.LteBw) + "_pairUTRA_1M28Hz_");
                            }
                            else if ((LteAdvTDDAcprStateFactory.AssumedAdjChannels)neighbourCarrier.Value == LteAdvTDDAcprStateFactory.AssumedAdjChannels.TD3M84)
                            {
                                sb.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw)
                                    + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(leftCarrier.LteBw) + "_pairUTRA_3M84Hz_");
                            }
                            else
                            {
                                sb.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw)
                                    + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(leftCarrier.LteBw) + "_pairUTRA_7M68Hz_");
                            }
                        }
                        // The suffix follows the pair segment's trailing underscore, e.g.
                        // BsAcpFilePrefixStr + Carr_both_<bw>_pairUTRA_3M84Hz_CatB + MaskFileExt.
                        sb.Append("CatB");
                        sb.Append(MaskFileExt);
                    }
                    else
                    {
                        // A missing highest or lowest carrier makes the whole downlink outer
                        // request invalid.
                        PostInvalidMsg("Invalid settings for downlink outer mask");
                        return null;
                    }
                }
            }
            else
            {
                // Uplink ignores isInner and dic, as in SemMaskFileName, and uses a fixed prefix
                // instead of BsAcpFilePrefixStr.
                sb.Append("ACP_MS_Carr_");
                //set the outer name
                //get carrier info
                var leftCarrier = LteAdvEntireCarrierInfo.GetHighestActiveCarrierInfo();
                var rightCarrier = LteAdvEntireCarrierInfo.GetLowestActiveCarrierInfo();
                bool valid = leftCarrier != null && rightCarrier != null;
                if (valid)
                {
                    // Taken from _dataDic, the same source used by the downlink branches.
                    var neighbourCarrier = _dataDic.SafeGet<IEnumParameter>("AssumedAdjChannels");
                    //if both outer carriers are same
                    if (rightCarrier.LteBw == leftCarrier.LteBw)
                    {
                        if ((LteAdvTDDAcprStateFactory.AssumedAdjChannels)neighbourCarrier.Value == LteAdvTDDAcprStateFactory.AssumedAdjChannels.LTE)
                        {
                            // In uplink only the E-UTRA names carry the RF bandwidth in MHz,
                            // appended right after pairE-UTRA_; the UTRA names end at the
                            // chip-rate segment with no trailing underscore.
                            sb.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw)
                                + "_pairE-UTRA_" + LteAdvEntireCarrierInfo.RFBWMHz);
                        }
                        else if ((LteAdvTDDAcprStateFactory.AssumedAdjChannels)neighbourCarrier.Value == LteAdvTDDAcprStateFactory.AssumedAdjChannels.TD1M28)
                        {
                            sb.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw)
                                + "_pairUTRA_1M28Hz");
                        }
                        else if ((LteAdvTDDAcprStateFactory.AssumedAdjChannels)neighbourCarrier.Value == LteAdvTDDAcprStateFactory.AssumedAdjChannels.TD3M84)
                        {
                            sb.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw)
                                + "_pairUTRA_3M84Hz");
                        }
                        else
                        {
                            sb.Append("both_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw)
                                + "_pairUTRA_7M68Hz");
                        }
                    }
                    else //if left and right outer carriers are different
                    {
                        if ((LteAdvTDDAcprStateFactory.AssumedAdjChannels)neighbourCarrier.Value == LteAdvTDDAcprStateFactory.AssumedAdjChannels.LTE)
                        {
                            sb.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw)
                            + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(leftCarrier.LteBw) + "_pairE-UTRA_" + LteAdvEntireCarrierInfo.RFBWMHz);
                        }
                        else if ((LteAdvTDDAcprStateFactory.AssumedAdjChannels)neighbourCarrier.Value == LteAdvTDDAcprStateFactory.AssumedAdjChannels.TD1M28)
                        {
                            sb.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw)
                            + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(leftCarrier.LteBw) + "_pairUTRA_1M28Hz");
                        }
                        else if ((LteAdvTDDAcprStateFactory.AssumedAdjChannels)neighbourCarrier.Value == LteAdvTDDAcprStateFactory.AssumedAdjChannels.TD3M84)
                        {
                            sb.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw)
                            + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(leftCarrier.LteBw) + "_pairUTRA_3M84Hz");
                        }
                        else
                        {
                            sb.Append("left_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(rightCarrier.LteBw)
                            + "_right_" + LteAdvSingleCarrierInfo.ConvertLteBwValue4Mask(leftCarrier.LteBw) + "_pairUTRA_7M68Hz");
                        }
                    }
                    // Uplink ACP names have no CatB, so the extension follows directly, e.g.
                    // ACP_MS_Carr_both_<bw>_pairUTRA_3M84Hz plus MaskFileExt.
                    sb.Append(MaskFileExt);
                }
                else
                {
                    // A missing carrier fails the whole uplink request, whatever the adjacent
                    // channel setting.
                    PostInvalidMsg("Invalid settings for uplink mask");
                    return null;
                }
            }
            return sb.ToString();
        }
    }
}
