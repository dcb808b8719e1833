using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using BriroDor.MAC;
using static BriroDor.MAC.AcpReferencePowerKeeper;
using static BriroDor.Measurements.PowerRefTypeStateFactory;
using BriroDor.Utils;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements.Acpr {

    /// <summary>
    /// Has no fields, so one instance can serve any number of calls; every result goes into the
    /// caller's table, the two ref boundaries, or the channel object passed to the public static
    /// SetupChannelForPowerReferenceType, which can also be called on its own.
    /// </summary>
    public class AcpOffsetChannelParameterSetter {
        /// <summary>
        /// Forwards unchanged to the static DoSetupChannelParameters and appends twelve entries to
        /// channelParametersTable in the order A-Neg, A-Pos, B-Neg and so on up to F-Pos. Entries
        /// already in the table are kept. This path never calls SetupChannelForPowerReferenceType,
        /// so reference type, reference index lists and manual reference values stay as a new
        /// AcpChannelParameters starts them.
        /// </summary>
        public void SetupChannelParameters(IAcpOuterOffsetSetupValueProvider acpOuterOffsetSetupValueProvider,
                                           ArrayList channelParametersTable, ref double lowerOffsetBoundary,
                                           ref double upperOffsetBoundary) {
            // The ref arguments are passed straight through, so the caller sees the boundaries
            // after all six offsets have been checked.
            DoSetupChannelParameters(acpOuterOffsetSetupValueProvider, channelParametersTable, ref lowerOffsetBoundary,
                                     ref upperOffsetBoundary);
        }

        /// <summary>
        /// Fills one entry per offset and side by reading the provider's per-offset arrays at index
        /// 0 for A up to index 5 for F. The two sides of an offset share every array value and
        /// differ only in name, side flag, enable flag and center frequency. Every entry is added
        /// whether or not it is enabled, so readers of the table must check IsEnable. Each boundary
        /// update depends on OffsetFrequencyState and OffsetSide, never on IsEnable.
        /// </summary>
        [SuppressMessage("Gendarme.Rules.Exceptions", "DoNotSwallowErrorsCatchingNonSpecificExceptionsRule",
            Justification = "To avoid worse exceptions at XML file output")]
        protected static void DoSetupChannelParameters(IAcpOuterOffsetSetupValueProvider acpOuterOffsetSetupValueProvider,
                                                       ArrayList channelParametersTable, ref double lowerOffsetBoundary,
                                                       ref double upperOffsetBoundary) {
            //Offset lower -1st
            var lowerOffsetParameters1 = new AcpChannelParameters();
            // Offset A reads slot 0 of every per-offset array in this block and in the
            // positive-side block that follows.
            lowerOffsetParameters1.Name = AcprUtil.CreateOffsetName(Offset.A, OffsetSideSelection.Neg);
            // Only the left-side flag is set; IsRightSideOffset keeps the value a new
            // AcpChannelParameters starts with.
            lowerOffsetParameters1.IsLeftSideOffset = true;
            // Enable is asked per offset and per side, so one side of an offset can be off while
            // the other side is on.
            lowerOffsetParameters1.IsEnable = acpOuterOffsetSetupValueProvider.IsOffsetEnable(Offset.A,
                                                                                              OffsetSideSelection.Neg);
            // Offset entries are never marked as carrier or reference channels and never as having
            // carrier power present.
            lowerOffsetParameters1.IsCarrier = false;
            lowerOffsetParameters1.IsReference = false;
            lowerOffsetParameters1.IsCarrierPowerPresent = false;
            // The provider computes the center from the offset and side; the boundary step below
            // combines it with IntegBW.
            lowerOffsetParameters1.CenterFrequency =
                acpOuterOffsetSetupValueProvider.CalculateOffsetCenterFrequency(Offset.A, OffsetSideSelection.Neg);
            // IntegBW has to be assigned before the video bandwidth branch, because the Rbw method
            // derives VBW from it.
            lowerOffsetParameters1.IntegBW = acpOuterOffsetSetupValueProvider.OffsetIntegrationBandWidth[0].Value;
            // The RBW mode and hardware RBW are copied into the info bandwidth fields as stored,
            // with no conversion.
            lowerOffsetParameters1.InfoBwMode = acpOuterOffsetSetupValueProvider.OffsetRbwMode[0].Value;
            lowerOffsetParameters1.InfoBW = acpOuterOffsetSetupValueProvider.OffsetRbwHW[0].Value;
            //If in RBW method, VBW is DigitalRbw value * digitalRbwPointPerVbwPoint, else, it is ordinary VBW.
            if ((AclrEnum.MeasurementMethod) acpOuterOffsetSetupValueProvider.MeasurementMethod.Value ==
                AclrEnum.MeasurementMethod.Rbw) {
                // CalcVbw_RbwMethod receives this entry's integration bandwidth, and
                // OffsetVideoBandwidth is not read on this branch.
                lowerOffsetParameters1.VideoBW = acpOuterOffsetSetupValueProvider.CalcVbw_RbwMethod(lowerOffsetParameters1.IntegBW);
            }
            else {
                // Any measurement method other than Rbw takes the configured per-offset video
                // bandwidth as it is.
                lowerOffsetParameters1.VideoBW = acpOuterOffsetSetupValueProvider.OffsetVideoBandwidth[0].Value;
            }
            // The stored integer is cast straight to AclrEnum.FilterType, and no range check is
            // made here.
            lowerOffsetParameters1.FilterType = (AclrEnum.FilterType) acpOuterOffsetSetupValueProvider.OffsetFilterType[0].Value;
            // RrcFilterState is filled from the OffsetMethod array, and RrcFilterAlpha from the
            // alpha array at the same slot.
            lowerOffsetParameters1.RrcFilterState = acpOuterOffsetSetupValueProvider.OffsetMethod[0].Value;
            lowerOffsetParameters1.RrcFilterAlpha = acpOuterOffsetSetupValueProvider.OffsetFilterAlpha[0].Value;
            // The entry is added before the boundary check, so it is in the table even when it
            // moves no boundary.
            channelParametersTable.Add(lowerOffsetParameters1);

            // The lower boundary moves only if the offset's frequency state is on and its side is
            // Both or Neg. A Pos-only setting leaves the boundary alone, although the Neg entry
            // was still added.
            if (acpOuterOffsetSetupValueProvider.OffsetFrequencyState[0].Value) {
                if ((OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[0].Value == OffsetSideSelection.Both ||
                    (OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[0].Value == OffsetSideSelection.Neg) {
                    // Upper edge of this lower offset is the center plus half the integration
                    // bandwidth; a 995 MHz center with a 4 MHz IntegBW gives 997 MHz.
                    double freqOfThisChannelForReferenceFrequency = lowerOffsetParameters1.CenterFrequency +
                                                                    lowerOffsetParameters1.IntegBW/2;
                    // Keeps the larger value, so the lower boundary ends at the highest upper edge
                    // among the counted Neg entries, or at its starting value if none is higher.
                    // Starting at 990 MHz with the edge above, it becomes 997 MHz; starting at 998
                    // MHz, it stays.
                    if (lowerOffsetBoundary < freqOfThisChannelForReferenceFrequency)
                        lowerOffsetBoundary = freqOfThisChannelForReferenceFrequency;
                }
            }

            //Offset upper -1st
            var upperOffsetParameters1 = new AcpChannelParameters();
            // Mirrors the Offset A negative entry on the positive side, with the same slot-0
            // values.
            upperOffsetParameters1.Name = AcprUtil.CreateOffsetName(Offset.A, OffsetSideSelection.Pos);
            // Only the right-side flag is set; IsLeftSideOffset keeps its starting value.
            upperOffsetParameters1.IsRightSideOffset = true;
            upperOffsetParameters1.IsEnable = acpOuterOffsetSetupValueProvider.IsOffsetEnable(Offset.A,
                                                                                              OffsetSideSelection.Pos);
            upperOffsetParameters1.IsCarrier = false;
            upperOffsetParameters1.IsReference = false;
            upperOffsetParameters1.IsCarrierPowerPresent = false;
            // The positive-side center comes from the same provider call with Pos; the bandwidth
            // and filter values below are the slot-0 values already used for the negative side.
            upperOffsetParameters1.CenterFrequency =
                acpOuterOffsetSetupValueProvider.CalculateOffsetCenterFrequency(Offset.A, OffsetSideSelection.Pos);
            upperOffsetParameters1.IntegBW = acpOuterOffsetSetupValueProvider.OffsetIntegrationBandWidth[0].Value;
            upperOffsetParameters1.InfoBwMode = acpOuterOffsetSetupValueProvider.OffsetRbwMode[0].Value;
            upperOffsetParameters1.InfoBW = acpOuterOffsetSetupValueProvider.OffsetRbwHW[0].Value;
            if ((AclrEnum.MeasurementMethod) acpOuterOffsetSetupValueProvider.MeasurementMethod.Value ==
                AclrEnum.MeasurementMethod.Rbw) {
                // Uses the same VBW rule as the negative side, fed with this entry's IntegBW,
                // which equals the negative side's.
                upperOffsetParameters1.VideoBW = acpOuterOffsetSetupValueProvider.CalcVbw_RbwMethod(upperOffsetParameters1.IntegBW);
            }
            else {
                upperOffsetParameters1.VideoBW = acpOuterOffsetSetupValueProvider.OffsetVideoBandwidth[0].Value;
            }
            upperOffsetParameters1.FilterType = (AclrEnum.FilterType) acpOuterOffsetSetupValueProvider.OffsetFilterType[0].Value;
            upperOffsetParameters1.RrcFilterState = acpOuterOffsetSetupValueProvider.OffsetMethod[0].Value;
            upperOffsetParameters1.RrcFilterAlpha = acpOuterOffsetSetupValueProvider.OffsetFilterAlpha[0].Value;
            // The positive entry follows its negative partner directly, keeping pairs adjacent in
            // the table.
            channelParametersTable.Add(upperOffsetParameters1);

            // Mirrors the negative-side check, except that the side setting must be Both or Pos.
            if (acpOuterOffsetSetupValueProvider.OffsetFrequencyState[0].Value) {
                if ((OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[0].Value == OffsetSideSelection.Both ||
                    (OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[0].Value == OffsetSideSelection.Pos) {
                    // Lower edge of the upper offset is the center minus half the integration
                    // bandwidth; a 1005 MHz center with 4 MHz gives 1003 MHz.
                    double freqOfThisChannelForReferenceFrequency = upperOffsetParameters1.CenterFrequency -
                                                                    upperOffsetParameters1.IntegBW/2;
                    // Keeps the smaller value, so the upper boundary ends at the lowest lower edge
                    // among the counted Pos entries. Starting at 1010 MHz, it drops to 1003 MHz;
                    // starting at 1000 MHz, it stays.
                    if (upperOffsetBoundary > freqOfThisChannelForReferenceFrequency)
                        upperOffsetBoundary = freqOfThisChannelForReferenceFrequency;
                }
            }

            //Offset lower -2nd
            var lowerOffsetParameters2 = new AcpChannelParameters();
            // Offset B reads slot 1 of every per-offset array, for both of its sides.
            lowerOffsetParameters2.Name = AcprUtil.CreateOffsetName(Offset.B, OffsetSideSelection.Neg);
            lowerOffsetParameters2.IsLeftSideOffset = true;
            lowerOffsetParameters2.IsEnable = acpOuterOffsetSetupValueProvider.IsOffsetEnable(Offset.B,
                                                                                              OffsetSideSelection.Neg);
            lowerOffsetParameters2.IsCarrier = false;
            lowerOffsetParameters2.IsReference = false;
            lowerOffsetParameters2.IsCarrierPowerPresent = false;
            lowerOffsetParameters2.CenterFrequency =
                acpOuterOffsetSetupValueProvider.CalculateOffsetCenterFrequency(Offset.B, OffsetSideSelection.Neg);
            // Integration bandwidth for B comes from slot 1, and the boundary check below pairs it
            // with B's center frequency.
            lowerOffsetParameters2.IntegBW = acpOuterOffsetSetupValueProvider.OffsetIntegrationBandWidth[1].Value;
            lowerOffsetParameters2.InfoBwMode = acpOuterOffsetSetupValueProvider.OffsetRbwMode[1].Value;
            lowerOffsetParameters2.InfoBW = acpOuterOffsetSetupValueProvider.OffsetRbwHW[1].Value;
            //If in RBW method, VBW is DigitalRbw value * digitalRbwPointPerVbwPoint, else, it is ordinary VBW.
            if ((AclrEnum.MeasurementMethod) acpOuterOffsetSetupValueProvider.MeasurementMethod.Value ==
                AclrEnum.MeasurementMethod.Rbw) {
                // Under the Rbw method, B's video bandwidth also follows its own integration
                // bandwidth.
                lowerOffsetParameters2.VideoBW = acpOuterOffsetSetupValueProvider.CalcVbw_RbwMethod(lowerOffsetParameters2.IntegBW);
            }
            else {
                lowerOffsetParameters2.VideoBW = acpOuterOffsetSetupValueProvider.OffsetVideoBandwidth[1].Value;
            }
            lowerOffsetParameters2.FilterType = (AclrEnum.FilterType) acpOuterOffsetSetupValueProvider.OffsetFilterType[1].Value;
            lowerOffsetParameters2.RrcFilterState = acpOuterOffsetSetupValueProvider.OffsetMethod[1].Value;
            lowerOffsetParameters2.RrcFilterAlpha = acpOuterOffsetSetupValueProvider.OffsetFilterAlpha[1].Value;
            channelParametersTable.Add(lowerOffsetParameters2);

            // Frequency state and side for B are read from slot 1, the same slot as B's bandwidths
            // above.
            if (acpOuterOffsetSetupValueProvider.OffsetFrequencyState[1].Value) {
                if ((OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[1].Value == OffsetSideSelection.Both ||
                    (OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[1].Value == OffsetSideSelection.Neg) {
                    double freqOfThisChannelForReferenceFrequency = lowerOffsetParameters2.CenterFrequency +
                                                                    lowerOffsetParameters2.IntegBW/2;
                    // The same running maximum continues, so B can only raise a boundary already
                    // set by A.
                    if (lowerOffsetBoundary < freqOfThisChannelForReferenceFrequency)
                        lowerOffsetBoundary = freqOfThisChannelForReferenceFrequency;
                }
            }

            //Offset upper -2nd
            var upperOffsetParameters2 = new AcpChannelParameters();
            // Positive side of B, with the slot-1 values shared with the negative side.
            upperOffsetParameters2.Name = AcprUtil.CreateOffsetName(Offset.B, OffsetSideSelection.Pos);
            upperOffsetParameters2.IsRightSideOffset = true;
            upperOffsetParameters2.IsEnable = acpOuterOffsetSetupValueProvider.IsOffsetEnable(Offset.B,
                                                                                              OffsetSideSelection.Pos);
            upperOffsetParameters2.IsCarrier = false;
            upperOffsetParameters2.IsReference = false;
            upperOffsetParameters2.IsCarrierPowerPresent = false;
            upperOffsetParameters2.CenterFrequency =
                acpOuterOffsetSetupValueProvider.CalculateOffsetCenterFrequency(Offset.B, OffsetSideSelection.Pos);
            upperOffsetParameters2.IntegBW = acpOuterOffsetSetupValueProvider.OffsetIntegrationBandWidth[1].Value;
            upperOffsetParameters2.InfoBwMode = acpOuterOffsetSetupValueProvider.OffsetRbwMode[1].Value;
            upperOffsetParameters2.InfoBW = acpOuterOffsetSetupValueProvider.OffsetRbwHW[1].Value;
            if ((AclrEnum.MeasurementMethod) acpOuterOffsetSetupValueProvider.MeasurementMethod.Value ==
                AclrEnum.MeasurementMethod.Rbw) {
                upperOffsetParameters2.VideoBW = acpOuterOffsetSetupValueProvider.CalcVbw_RbwMethod(upperOffsetParameters2.IntegBW);
            }
            else {
                upperOffsetParameters2.VideoBW = acpOuterOffsetSetupValueProvider.OffsetVideoBandwidth[1].Value;
            }
            upperOffsetParameters2.FilterType = (AclrEnum.FilterType) acpOuterOffsetSetupValueProvider.OffsetFilterType[1].Value;
            upperOffsetParameters2.RrcFilterState = acpOuterOffsetSetupValueProvider.OffsetMethod[1].Value;
            upperOffsetParameters2.RrcFilterAlpha = acpOuterOffsetSetupValueProvider.OffsetFilterAlpha[1].Value;
            channelParametersTable.Add(upperOffsetParameters2);

            // B's positive side counts only when slot 1 has the frequency state on and a side of
            // Both or Pos.
            if (acpOuterOffsetSetupValueProvider.OffsetFrequencyState[1].Value) {
                if ((OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[1].Value == OffsetSideSelection.Both ||
                    (OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[1].Value == OffsetSideSelection.Pos) {
                    double freqOfThisChannelForReferenceFrequency = upperOffsetParameters2.CenterFrequency -
                                                                    upperOffsetParameters2.IntegBW/2;
                    // The running minimum continues, so B can only lower the boundary left by A.
                    if (upperOffsetBoundary > freqOfThisChannelForReferenceFrequency)
                        upperOffsetBoundary = freqOfThisChannelForReferenceFrequency;
                }
            }

            //Offset lower -3rd
            var lowerOffsetParameters3 = new AcpChannelParameters();
            // Offset C reads slot 2 of every per-offset array.
            lowerOffsetParameters3.Name = AcprUtil.CreateOffsetName(Offset.C, OffsetSideSelection.Neg);
            lowerOffsetParameters3.IsLeftSideOffset = true;
            lowerOffsetParameters3.IsEnable = acpOuterOffsetSetupValueProvider.IsOffsetEnable(Offset.C,
                                                                                              OffsetSideSelection.Neg);
            lowerOffsetParameters3.IsCarrier = false;
            lowerOffsetParameters3.IsReference = false;
            lowerOffsetParameters3.IsCarrierPowerPresent = false;
            lowerOffsetParameters3.CenterFrequency =
                acpOuterOffsetSetupValueProvider.CalculateOffsetCenterFrequency(Offset.C, OffsetSideSelection.Neg);
            lowerOffsetParameters3.IntegBW = acpOuterOffsetSetupValueProvider.OffsetIntegrationBandWidth[2].Value;
            lowerOffsetParameters3.InfoBwMode = acpOuterOffsetSetupValueProvider.OffsetRbwMode[2].Value;
            lowerOffsetParameters3.InfoBW = acpOuterOffsetSetupValueProvider.OffsetRbwHW[2].Value;
            //If in RBW method, VBW is DigitalRbw value * digitalRbwPointPerVbwPoint, else, it is ordinary VBW.
            if ((AclrEnum.MeasurementMethod) acpOuterOffsetSetupValueProvider.MeasurementMethod.Value ==
                AclrEnum.MeasurementMethod.Rbw) {
                // Video bandwidth for C follows the same Rbw rule, fed with C's integration
                // bandwidth.
                lowerOffsetParameters3.VideoBW = acpOuterOffsetSetupValueProvider.CalcVbw_RbwMethod(lowerOffsetParameters3.IntegBW);
            }
            else {
                lowerOffsetParameters3.VideoBW = acpOuterOffsetSetupValueProvider.OffsetVideoBandwidth[2].Value;
            }
            lowerOffsetParameters3.FilterType = (AclrEnum.FilterType) acpOuterOffsetSetupValueProvider.OffsetFilterType[2].Value;
            lowerOffsetParameters3.RrcFilterState = acpOuterOffsetSetupValueProvider.OffsetMethod[2].Value;
            lowerOffsetParameters3.RrcFilterAlpha = acpOuterOffsetSetupValueProvider.OffsetFilterAlpha[2].Value;
            channelParametersTable.Add(lowerOffsetParameters3);

            // C's negative side is counted only when slot 2 has the frequency state on and a side
            // of Both or Neg.
            if (acpOuterOffsetSetupValueProvider.OffsetFrequencyState[2].Value) {
                if ((OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[2].Value == OffsetSideSelection.Both ||
                    (OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[2].Value == OffsetSideSelection.Neg) {
                    double freqOfThisChannelForReferenceFrequency = lowerOffsetParameters3.CenterFrequency +
                                                                    lowerOffsetParameters3.IntegBW/2;
                    if (lowerOffsetBoundary < freqOfThisChannelForReferenceFrequency)
                        lowerOffsetBoundary = freqOfThisChannelForReferenceFrequency;
                }
            }

            //Offset upper -3rd
            var upperOffsetParameters3 = new AcpChannelParameters();
            // Positive side of C, sharing every slot-2 value with the negative side.
            upperOffsetParameters3.Name = AcprUtil.CreateOffsetName(Offset.C, OffsetSideSelection.Pos);
            upperOffsetParameters3.IsRightSideOffset = true;
            upperOffsetParameters3.IsEnable = acpOuterOffsetSetupValueProvider.IsOffsetEnable(Offset.C,
                                                                                              OffsetSideSelection.Pos);
            upperOffsetParameters3.IsCarrier = false;
            upperOffsetParameters3.IsReference = false;
            upperOffsetParameters3.IsCarrierPowerPresent = false;
            upperOffsetParameters3.CenterFrequency =
                acpOuterOffsetSetupValueProvider.CalculateOffsetCenterFrequency(Offset.C, OffsetSideSelection.Pos);
            upperOffsetParameters3.IntegBW = acpOuterOffsetSetupValueProvider.OffsetIntegrationBandWidth[2].Value;
            upperOffsetParameters3.InfoBwMode = acpOuterOffsetSetupValueProvider.OffsetRbwMode[2].Value;
            upperOffsetParameters3.InfoBW = acpOuterOffsetSetupValueProvider.OffsetRbwHW[2].Value;
            //If in RBW method, VBW is DigitalRbw value * digitalRbwPointPerVbwPoint, else, it is ordinary VBW.
            if ((AclrEnum.MeasurementMethod) acpOuterOffsetSetupValueProvider.MeasurementMethod.Value ==
                AclrEnum.MeasurementMethod.Rbw) {
                upperOffsetParameters3.VideoBW = acpOuterOffsetSetupValueProvider.CalcVbw_RbwMethod(upperOffsetParameters3.IntegBW);
            }
            else {
                upperOffsetParameters3.VideoBW = acpOuterOffsetSetupValueProvider.OffsetVideoBandwidth[2].Value;
            }
            upperOffsetParameters3.FilterType = (AclrEnum.FilterType) acpOuterOffsetSetupValueProvider.OffsetFilterType[2].Value;
            upperOffsetParameters3.RrcFilterState = acpOuterOffsetSetupValueProvider.OffsetMethod[2].Value;
            upperOffsetParameters3.RrcFilterAlpha = acpOuterOffsetSetupValueProvider.OffsetFilterAlpha[2].Value;
            channelParametersTable.Add(upperOffsetParameters3);

            // C's positive side is counted only when slot 2 has a side of Both or Pos.
            if (acpOuterOffsetSetupValueProvider.OffsetFrequencyState[2].Value) {
                if ((OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[2].Value == OffsetSideSelection.Both ||
                    (OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[2].Value == OffsetSideSelection.Pos) {
                    double freqOfThisChannelForReferenceFrequency = upperOffsetParameters3.CenterFrequency -
                                                                    upperOffsetParameters3.IntegBW/2;
                    if (upperOffsetBoundary > freqOfThisChannelForReferenceFrequency)
                        upperOffsetBoundary = freqOfThisChannelForReferenceFrequency;
                }
            }

            //Offset lower -4th
            var lowerOffsetParameters4 = new AcpChannelParameters();
            // Offset D reads slot 3 of every per-offset array.
            lowerOffsetParameters4.Name = AcprUtil.CreateOffsetName(Offset.D, OffsetSideSelection.Neg);
            lowerOffsetParameters4.IsLeftSideOffset = true;
            lowerOffsetParameters4.IsEnable = acpOuterOffsetSetupValueProvider.IsOffsetEnable(Offset.D,
                                                                                              OffsetSideSelection.Neg);
            lowerOffsetParameters4.IsCarrier = false;
            lowerOffsetParameters4.IsReference = false;
            lowerOffsetParameters4.IsCarrierPowerPresent = false;
            lowerOffsetParameters4.CenterFrequency =
                acpOuterOffsetSetupValueProvider.CalculateOffsetCenterFrequency(Offset.D, OffsetSideSelection.Neg);
            lowerOffsetParameters4.IntegBW = acpOuterOffsetSetupValueProvider.OffsetIntegrationBandWidth[3].Value;
            lowerOffsetParameters4.InfoBwMode = acpOuterOffsetSetupValueProvider.OffsetRbwMode[3].Value;
            lowerOffsetParameters4.InfoBW = acpOuterOffsetSetupValueProvider.OffsetRbwHW[3].Value;
            //If in RBW method, VBW is DigitalRbw value * digitalRbwPointPerVbwPoint, else, it is ordinary VBW.
            if ((AclrEnum.MeasurementMethod) acpOuterOffsetSetupValueProvider.MeasurementMethod.Value ==
                AclrEnum.MeasurementMethod.Rbw) {
                lowerOffsetParameters4.VideoBW = acpOuterOffsetSetupValueProvider.CalcVbw_RbwMethod(lowerOffsetParameters4.IntegBW);
            }
            else {
                lowerOffsetParameters4.VideoBW = acpOuterOffsetSetupValueProvider.OffsetVideoBandwidth[3].Value;
            }
            lowerOffsetParameters4.FilterType = (AclrEnum.FilterType) acpOuterOffsetSetupValueProvider.OffsetFilterType[3].Value;
            lowerOffsetParameters4.RrcFilterState = acpOuterOffsetSetupValueProvider.OffsetMethod[3].Value;
            lowerOffsetParameters4.RrcFilterAlpha = acpOuterOffsetSetupValueProvider.OffsetFilterAlpha[3].Value;
            channelParametersTable.Add(lowerOffsetParameters4);

            // D's negative side moves the lower boundary only under the same state and side rule,
            // read at slot 3.
            if (acpOuterOffsetSetupValueProvider.OffsetFrequencyState[3].Value) {
                if ((OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[3].Value == OffsetSideSelection.Both ||
                    (OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[3].Value == OffsetSideSelection.Neg) {
                    double freqOfThisChannelForReferenceFrequency = lowerOffsetParameters4.CenterFrequency +
                                                                    lowerOffsetParameters4.IntegBW/2;
                    if (lowerOffsetBoundary < freqOfThisChannelForReferenceFrequency)
                        lowerOffsetBoundary = freqOfThisChannelForReferenceFrequency;
                }
            }

            //Offset upper -4th
            var upperOffsetParameters4 = new AcpChannelParameters();
            // Positive side of D, sharing every slot-3 value with the negative side.
            upperOffsetParameters4.Name = AcprUtil.CreateOffsetName(Offset.D, OffsetSideSelection.Pos);
            upperOffsetParameters4.IsRightSideOffset = true;
            upperOffsetParameters4.IsEnable = acpOuterOffsetSetupValueProvider.IsOffsetEnable(Offset.D,
                                                                                              OffsetSideSelection.Pos);
            upperOffsetParameters4.IsCarrier = false;
            upperOffsetParameters4.IsReference = false;
            upperOffsetParameters4.IsCarrierPowerPresent = false;
            upperOffsetParameters4.CenterFrequency =
                acpOuterOffsetSetupValueProvider.CalculateOffsetCenterFrequency(Offset.D, OffsetSideSelection.Pos);
            upperOffsetParameters4.IntegBW = acpOuterOffsetSetupValueProvider.OffsetIntegrationBandWidth[3].Value;
            upperOffsetParameters4.InfoBwMode = acpOuterOffsetSetupValueProvider.OffsetRbwMode[3].Value;
            upperOffsetParameters4.InfoBW = acpOuterOffsetSetupValueProvider.OffsetRbwHW[3].Value;
            if ((AclrEnum.MeasurementMethod) acpOuterOffsetSetupValueProvider.MeasurementMethod.Value ==
                AclrEnum.MeasurementMethod.Rbw) {
                upperOffsetParameters4.VideoBW = acpOuterOffsetSetupValueProvider.CalcVbw_RbwMethod(upperOffsetParameters4.IntegBW);
            }
            else {
                upperOffsetParameters4.VideoBW = acpOuterOffsetSetupValueProvider.OffsetVideoBandwidth[3].Value;
            }
            upperOffsetParameters4.FilterType = (AclrEnum.FilterType) acpOuterOffsetSetupValueProvider.OffsetFilterType[3].Value;
            upperOffsetParameters4.RrcFilterState = acpOuterOffsetSetupValueProvider.OffsetMethod[3].Value;
            upperOffsetParameters4.RrcFilterAlpha = acpOuterOffsetSetupValueProvider.OffsetFilterAlpha[3].Value;
            channelParametersTable.Add(upperOffsetParameters4);

            // D's positive side can lower the upper boundary only if slot 3 allows the Pos side.
            if (acpOuterOffsetSetupValueProvider.OffsetFrequencyState[3].Value) {
                if ((OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[3].Value == OffsetSideSelection.Both ||
                    (OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[3].Value == OffsetSideSelection.Pos) {
                    double freqOfThisChannelForReferenceFrequency = upperOffsetParameters4.CenterFrequency -
                                                                    upperOffsetParameters4.IntegBW/2;
                    if (upperOffsetBoundary > freqOfThisChannelForReferenceFrequency)
                        upperOffsetBoundary = freqOfThisChannelForReferenceFrequency;
                }
            }

            //Offset lower -5th
            var lowerOffsetParameters5 = new AcpChannelParameters();
            // Offset E reads slot 4 of every per-offset array.
            lowerOffsetParameters5.Name = AcprUtil.CreateOffsetName(Offset.E, OffsetSideSelection.Neg);
            lowerOffsetParameters5.IsLeftSideOffset = true;
            lowerOffsetParameters5.IsEnable = acpOuterOffsetSetupValueProvider.IsOffsetEnable(Offset.E,
                                                                                              OffsetSideSelection.Neg);
            lowerOffsetParameters5.IsCarrier = false;
            lowerOffsetParameters5.IsReference = false;
            lowerOffsetParameters5.IsCarrierPowerPresent = false;
            lowerOffsetParameters5.CenterFrequency =
                acpOuterOffsetSetupValueProvider.CalculateOffsetCenterFrequency(Offset.E, OffsetSideSelection.Neg);
            lowerOffsetParameters5.IntegBW = acpOuterOffsetSetupValueProvider.OffsetIntegrationBandWidth[4].Value;
            lowerOffsetParameters5.InfoBwMode = acpOuterOffsetSetupValueProvider.OffsetRbwMode[4].Value;
            lowerOffsetParameters5.InfoBW = acpOuterOffsetSetupValueProvider.OffsetRbwHW[4].Value;
            //If in RBW method, VBW is DigitalRbw value * digitalRbwPointPerVbwPoint, else, it is ordinary VBW.
            if ((AclrEnum.MeasurementMethod) acpOuterOffsetSetupValueProvider.MeasurementMethod.Value ==
                AclrEnum.MeasurementMethod.Rbw) {
                lowerOffsetParameters5.VideoBW = acpOuterOffsetSetupValueProvider.CalcVbw_RbwMethod(lowerOffsetParameters5.IntegBW);
            }
            else {
                lowerOffsetParameters5.VideoBW = acpOuterOffsetSetupValueProvider.OffsetVideoBandwidth[4].Value;
            }
            lowerOffsetParameters5.FilterType = (AclrEnum.FilterType) acpOuterOffsetSetupValueProvider.OffsetFilterType[4].Value;
            lowerOffsetParameters5.RrcFilterState = acpOuterOffsetSetupValueProvider.OffsetMethod[4].Value;
            lowerOffsetParameters5.RrcFilterAlpha = acpOuterOffsetSetupValueProvider.OffsetFilterAlpha[4].Value;
            channelParametersTable.Add(lowerOffsetParameters5);

            // E's negative side is counted only when slot 4 has the frequency state on and a side
            // of Both or Neg.
            if (acpOuterOffsetSetupValueProvider.OffsetFrequencyState[4].Value) {
                if ((OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[4].Value == OffsetSideSelection.Both ||
                    (OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[4].Value == OffsetSideSelection.Neg) {
                    double freqOfThisChannelForReferenceFrequency = lowerOffsetParameters5.CenterFrequency +
                                                                    lowerOffsetParameters5.IntegBW/2;
                    if (lowerOffsetBoundary < freqOfThisChannelForReferenceFrequency)
                        lowerOffsetBoundary = freqOfThisChannelForReferenceFrequency;
                }
            }

            //Offset upper -5th
            var upperOffsetParameters5 = new AcpChannelParameters();
            // Positive side of E, sharing every slot-4 value with the negative side.
            upperOffsetParameters5.Name = AcprUtil.CreateOffsetName(Offset.E, OffsetSideSelection.Pos);
            upperOffsetParameters5.IsRightSideOffset = true;
            upperOffsetParameters5.IsEnable = acpOuterOffsetSetupValueProvider.IsOffsetEnable(Offset.E,
                                                                                              OffsetSideSelection.Pos);
            upperOffsetParameters5.IsCarrier = false;
            upperOffsetParameters5.IsReference = false;
            upperOffsetParameters5.IsCarrierPowerPresent = false;
            upperOffsetParameters5.CenterFrequency =
                acpOuterOffsetSetupValueProvider.CalculateOffsetCenterFrequency(Offset.E, OffsetSideSelection.Pos);
            upperOffsetParameters5.IntegBW = acpOuterOffsetSetupValueProvider.OffsetIntegrationBandWidth[4].Value;
            upperOffsetParameters5.InfoBwMode = acpOuterOffsetSetupValueProvider.OffsetRbwMode[4].Value;
            upperOffsetParameters5.InfoBW = acpOuterOffsetSetupValueProvider.OffsetRbwHW[4].Value;
            if ((AclrEnum.MeasurementMethod) acpOuterOffsetSetupValueProvider.MeasurementMethod.Value ==
                AclrEnum.MeasurementMethod.Rbw) {
                upperOffsetParameters5.VideoBW = acpOuterOffsetSetupValueProvider.CalcVbw_RbwMethod(upperOffsetParameters5.IntegBW);
            }
            else {
                upperOffsetParameters5.VideoBW = acpOuterOffsetSetupValueProvider.OffsetVideoBandwidth[4].Value;
            }
            upperOffsetParameters5.FilterType = (AclrEnum.FilterType) acpOuterOffsetSetupValueProvider.OffsetFilterType[4].Value;
            upperOffsetParameters5.RrcFilterState = acpOuterOffsetSetupValueProvider.OffsetMethod[4].Value;
            upperOffsetParameters5.RrcFilterAlpha = acpOuterOffsetSetupValueProvider.OffsetFilterAlpha[4].Value;
            channelParametersTable.Add(upperOffsetParameters5);

            // E's positive side can lower the upper boundary only if slot 4 allows the Pos side.
            if (acpOuterOffsetSetupValueProvider.OffsetFrequencyState[4].Value) {
                if ((OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[4].Value == OffsetSideSelection.Both ||
                    (OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[4].Value == OffsetSideSelection.Pos) {
                    double freqOfThisChannelForReferenceFrequency = upperOffsetParameters5.CenterFrequency -
                                                                    upperOffsetParameters5.IntegBW/2;
                    if (upperOffsetBoundary > freqOfThisChannelForReferenceFrequency)
                        upperOffsetBoundary = freqOfThisChannelForReferenceFrequency;
                }
            }

            //Offset lower -6th
            var lowerOffsetParameters6 = new AcpChannelParameters();
            // Offset F reads slot 5, the highest slot used, so every per-offset array the provider
            // exposes must hold at least six elements.
            lowerOffsetParameters6.Name = AcprUtil.CreateOffsetName(Offset.F, OffsetSideSelection.Neg);
            lowerOffsetParameters6.IsLeftSideOffset = true;
            lowerOffsetParameters6.IsEnable = acpOuterOffsetSetupValueProvider.IsOffsetEnable(Offset.F,
                                                                                              OffsetSideSelection.Neg);
            lowerOffsetParameters6.IsCarrier = false;
            lowerOffsetParameters6.IsReference = false;
            lowerOffsetParameters6.IsCarrierPowerPresent = false;
            lowerOffsetParameters6.CenterFrequency =
                acpOuterOffsetSetupValueProvider.CalculateOffsetCenterFrequency(Offset.F, OffsetSideSelection.Neg);
            lowerOffsetParameters6.IntegBW = acpOuterOffsetSetupValueProvider.OffsetIntegrationBandWidth[5].Value;
            lowerOffsetParameters6.InfoBwMode = acpOuterOffsetSetupValueProvider.OffsetRbwMode[5].Value;
            lowerOffsetParameters6.InfoBW = acpOuterOffsetSetupValueProvider.OffsetRbwHW[5].Value;
            //If in RBW method, VBW is DigitalRbw value * digitalRbwPointPerVbwPoint, else, it is ordinary VBW.
            if ((AclrEnum.MeasurementMethod) acpOuterOffsetSetupValueProvider.MeasurementMethod.Value ==
                AclrEnum.MeasurementMethod.Rbw) {
                lowerOffsetParameters6.VideoBW = acpOuterOffsetSetupValueProvider.CalcVbw_RbwMethod(lowerOffsetParameters6.IntegBW);
            }
            else {
                lowerOffsetParameters6.VideoBW = acpOuterOffsetSetupValueProvider.OffsetVideoBandwidth[5].Value;
            }
            lowerOffsetParameters6.FilterType = (AclrEnum.FilterType) acpOuterOffsetSetupValueProvider.OffsetFilterType[5].Value;
            lowerOffsetParameters6.RrcFilterState = acpOuterOffsetSetupValueProvider.OffsetMethod[5].Value;
            lowerOffsetParameters6.RrcFilterAlpha = acpOuterOffsetSetupValueProvider.OffsetFilterAlpha[5].Value;
            channelParametersTable.Add(lowerOffsetParameters6);

            // F's negative side is the last one that can raise the lower boundary.
            if (acpOuterOffsetSetupValueProvider.OffsetFrequencyState[5].Value) {
                if ((OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[5].Value == OffsetSideSelection.Both ||
                    (OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[5].Value == OffsetSideSelection.Neg) {
                    double freqOfThisChannelForReferenceFrequency = lowerOffsetParameters6.CenterFrequency +
                                                                    lowerOffsetParameters6.IntegBW/2;
                    if (lowerOffsetBoundary < freqOfThisChannelForReferenceFrequency)
                        lowerOffsetBoundary = freqOfThisChannelForReferenceFrequency;
                }
            }

            //Offset upper -6th
            var upperOffsetParameters6 = new AcpChannelParameters();
            // Positive side of F, the twelfth and last entry appended to the table.
            upperOffsetParameters6.Name = AcprUtil.CreateOffsetName(Offset.F, OffsetSideSelection.Pos);
            upperOffsetParameters6.IsRightSideOffset = true;
            upperOffsetParameters6.IsEnable = acpOuterOffsetSetupValueProvider.IsOffsetEnable(Offset.F,
                                                                                              OffsetSideSelection.Pos);
            upperOffsetParameters6.IsCarrier = false;
            upperOffsetParameters6.IsReference = false;
            upperOffsetParameters6.IsCarrierPowerPresent = false;
            upperOffsetParameters6.CenterFrequency =
                acpOuterOffsetSetupValueProvider.CalculateOffsetCenterFrequency(Offset.F, OffsetSideSelection.Pos);
            upperOffsetParameters6.IntegBW = acpOuterOffsetSetupValueProvider.OffsetIntegrationBandWidth[5].Value;
            upperOffsetParameters6.InfoBwMode = acpOuterOffsetSetupValueProvider.OffsetRbwMode[5].Value;
            upperOffsetParameters6.InfoBW = acpOuterOffsetSetupValueProvider.OffsetRbwHW[5].Value;
            if ((AclrEnum.MeasurementMethod) acpOuterOffsetSetupValueProvider.MeasurementMethod.Value ==
                AclrEnum.MeasurementMethod.Rbw) {
                upperOffsetParameters6.VideoBW = acpOuterOffsetSetupValueProvider.CalcVbw_RbwMethod(upperOffsetParameters6.IntegBW);
            }
            else {
                upperOffsetParameters6.VideoBW = acpOuterOffsetSetupValueProvider.OffsetVideoBandwidth[5].Value;
            }
            upperOffsetParameters6.FilterType = (AclrEnum.FilterType) acpOuterOffsetSetupValueProvider.OffsetFilterType[5].Value;
            upperOffsetParameters6.RrcFilterState = acpOuterOffsetSetupValueProvider.OffsetMethod[5].Value;
            upperOffsetParameters6.RrcFilterAlpha = acpOuterOffsetSetupValueProvider.OffsetFilterAlpha[5].Value;
            channelParametersTable.Add(upperOffsetParameters6);

            // After this last check, both boundaries reflect every counted offset; the method has
            // no other output.
            if (acpOuterOffsetSetupValueProvider.OffsetFrequencyState[5].Value) {
                if ((OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[5].Value == OffsetSideSelection.Both ||
                    (OffsetSideSelection) acpOuterOffsetSetupValueProvider.OffsetSide[5].Value == OffsetSideSelection.Pos) {
                    double freqOfThisChannelForReferenceFrequency = upperOffsetParameters6.CenterFrequency -
                                                                    upperOffsetParameters6.IntegBW/2;
                    if (upperOffsetBoundary > freqOfThisChannelForReferenceFrequency)
                        upperOffsetBoundary = freqOfThisChannelForReferenceFrequency;
                }
            }
        }

        /// <summary>
        /// A loop over the same six offsets that appends entries Neg then Pos, in the same table
        /// order as SetupChannelParameters. Unlike that path, each entry also gets a power
        /// reference through CreateChannelParameters. The boundary step runs once per offset, after
        /// both of its entries have been added.
        /// </summary>
        public void AddOffsetParametersToChannelParametersTable(
            IAcpOuterOffsetSetupValueProvider acpOuterOffsetSetupValueProvider, ArrayList channelParametersTable, ref double lowerOffsetBoundary, ref double upperOffsetBoundary) {
            // The order of this array fixes the table order; each value is also cast to int
            // further down to select the provider's array slots.
            Offset[] allOffsets = { Offset.A, Offset.B, Offset.C, Offset.D, Offset.E, Offset.F };
            foreach (Offset offsetIndex in allOffsets) {
                // The Neg-side object is held in upperOffsetParameters and the Pos-side object in
                // lowerOffsetParameters; the Neg one is added to the table first.
                AcpChannelParameters upperOffsetParameters =
                    CreateChannelParameters(acpOuterOffsetSetupValueProvider, offsetIndex, OffsetSideSelection.Neg);
                AcpChannelParameters lowerOffsetParameters =
                    CreateChannelParameters(acpOuterOffsetSetupValueProvider, offsetIndex, OffsetSideSelection.Pos);
                // Both entries go in unconditionally, whether or not they are enabled or counted
                // for the boundaries.
                channelParametersTable.Add(upperOffsetParameters);
                channelParametersTable.Add(lowerOffsetParameters);
                // By argument order, the Neg entry becomes the lowerOffsetParameters parameter of
                // CalculateEachOffsetBoundaries and the Pos entry its upperOffsetParameters
                // parameter. So the lower boundary is driven by the Neg side's upper edge.
                CalculateEachOffsetBoundaries(acpOuterOffsetSetupValueProvider, ref lowerOffsetBoundary, ref upperOffsetBoundary,
                                                upperOffsetParameters, lowerOffsetParameters, offsetIndex);
            }
        }

        /// <summary>
        /// Builds one offset entry for one side. The side flags come from offsetSide: Neg gives
        /// left only, Pos gives right only, and Both would set neither. Every per-offset array is
        /// indexed by the integer value of offset.
        /// </summary>
        private static AcpChannelParameters CreateChannelParameters(IAcpOuterOffsetSetupValueProvider acpOuterOffsetSetupValueProvider, Offset offset, OffsetSideSelection offsetSide) {
            AcpChannelParameters upperOffsetParameters = new AcpChannelParameters();
            // The name is built from the offset and side, the same way as in
            // DoSetupChannelParameters.
            upperOffsetParameters.Name = AcprUtil.CreateOffsetName(offset, offsetSide);
            upperOffsetParameters.IsRightSideOffset = offsetSide == OffsetSideSelection.Pos;
            upperOffsetParameters.IsLeftSideOffset = offsetSide == OffsetSideSelection.Neg;
            // IsEnable must be set before SetupChannelForPowerReferenceType runs below, because
            // that call returns early for disabled channels.
            upperOffsetParameters.IsEnable = acpOuterOffsetSetupValueProvider.IsOffsetEnable(offset, offsetSide);
            upperOffsetParameters.IsCarrier = false;
            upperOffsetParameters.IsReference = false;
            upperOffsetParameters.IsCarrierPowerPresent = false;
            // The center frequency depends on the side, while the bandwidth and filter values
            // below are the same for both sides of an offset.
            upperOffsetParameters.CenterFrequency =
                acpOuterOffsetSetupValueProvider.CalculateOffsetCenterFrequency(offset, offsetSide);
            upperOffsetParameters.IntegBW = acpOuterOffsetSetupValueProvider.OffsetIntegrationBandWidth[(int)offset].Value;
            upperOffsetParameters.InfoBwMode = acpOuterOffsetSetupValueProvider.OffsetRbwMode[(int)offset].Value;
            upperOffsetParameters.InfoBW = acpOuterOffsetSetupValueProvider.OffsetRbwHW[(int)offset].Value;
            if ((AclrEnum.MeasurementMethod) acpOuterOffsetSetupValueProvider.MeasurementMethod.Value ==
                AclrEnum.MeasurementMethod.Rbw) {
                // Under the Rbw method, VBW again derives from this entry's IntegBW, so IntegBW is
                // assigned first.
                upperOffsetParameters.VideoBW = acpOuterOffsetSetupValueProvider.CalcVbw_RbwMethod(upperOffsetParameters.IntegBW);
            }
            else {
                upperOffsetParameters.VideoBW = acpOuterOffsetSetupValueProvider.OffsetVideoBandwidth[(int)offset].Value;
            }
            // The stored filter integer is cast to AclrEnum.FilterType without a range check.
            upperOffsetParameters.FilterType =
                (AclrEnum.FilterType) acpOuterOffsetSetupValueProvider.OffsetFilterType[(int) offset].Value;
            upperOffsetParameters.RrcFilterState = acpOuterOffsetSetupValueProvider.OffsetMethod[(int)offset].Value;
            upperOffsetParameters.RrcFilterAlpha = acpOuterOffsetSetupValueProvider.OffsetFilterAlpha[(int)offset].Value;
            // Runs last so it sees the final IsEnable value. The side is passed on because the
            // left-and-right and sub-block references pick a carrier or block by side.
            SetupChannelForPowerReferenceType(acpOuterOffsetSetupValueProvider, upperOffsetParameters, offsetSide);
            return upperOffsetParameters;
        }

        /// <summary>
        /// Sets the power reference of one channel from the provider's ReferenceTypeSelection. Both
        /// index lists are replaced by new empty lists first, so a disabled channel leaves with
        /// empty lists and an unchanged reference type, and each handler starts from empty lists.
        /// offsetSide defaults to Both; with Both, the left-and-right handler adds no carrier and
        /// the sub-block handler picks a block only for carrier channels.
        /// </summary>
        public static void SetupChannelForPowerReferenceType(IAcpOuterOffsetSetupValueProvider acpOuterOffsetSetupValueProvider,
                                                              AcpChannelParameters channelParameters, OffsetSideSelection offsetSide = OffsetSideSelection.Both) {
            // The reset comes before the enable check. The block and left-and-right handlers call
            // Add on these lists, so they depend on the lists being present and empty.
            channelParameters.ReferenceBlockIndices = new List<int>();
            channelParameters.ReferenceCarrierIndices = new List<int?>();
            if (!channelParameters.IsEnable) {
                return;
            }
            // Each case sets ReferenceType through its handler; the manual case fills values
            // instead of index lists.
            switch (acpOuterOffsetSetupValueProvider.ReferenceTypeSelection) {
                case PowerRefType.LandRCarriers:
                    SetupChannelForLeftAndRight(acpOuterOffsetSetupValueProvider, channelParameters, offsetSide);
                    break;
                case PowerRefType.MaxPwrCarrier:
                    SetupChannelForMaxPowerInBlock(acpOuterOffsetSetupValueProvider, channelParameters);
                    break;
                case PowerRefType.CarrierIndex:
                    // The carrier setting is shifted down by one, so a setting of 1 becomes index
                    // 0 and a setting of 3 becomes index 2.
                    SetupChannelForCarrier(channelParameters, new List<int?>() { acpOuterOffsetSetupValueProvider.ReferenceCarrier.Value - 1 });
                    break;
                case PowerRefType.Manual:
                    SetupChannelForManual(acpOuterOffsetSetupValueProvider, channelParameters);
                    break;
                case PowerRefType.TotalMulticarriers:
                    // The reference set is the provider's list of carriers with power present,
                    // stored as the channel's carrier index list.
                    SetupChannelForCarrier(channelParameters, acpOuterOffsetSetupValueProvider.PowerPresentCarrierIndices);
                    break;
                case PowerRefType.ReferenceCarrier:
                    SetupChannelForReference(acpOuterOffsetSetupValueProvider, channelParameters);
                    break;
                case PowerRefType.MaxPwrCarrierInSubBlock:
                    SetupChannelForMaxPowerCarrierInSubBlock(acpOuterOffsetSetupValueProvider, channelParameters, offsetSide);
                    break;
                // Any other value throws ArgumentOutOfRangeException, leaving the channel with the
                // empty lists set above.
                default:
                    throw new ArgumentOutOfRangeException(
                        acpOuterOffsetSetupValueProvider.ReferenceTypeSelection + "is invalid.");
            }
        }

        /// <summary>
        /// If ReferenceCarrierMode is true, uses the same block setup as the MaxPwrCarrier case.
        /// Otherwise uses the single carrier from ReferenceCarrier, shifted down by one as in the
        /// CarrierIndex case.
        /// </summary>
        private static void SetupChannelForReference(IAcpOuterOffsetSetupValueProvider acpOuterOffsetSetupValueProvider, AcpChannelParameters channelParameters) {
            if (acpOuterOffsetSetupValueProvider.ReferenceCarrierMode.Value) {
                SetupChannelForMaxPowerInBlock(acpOuterOffsetSetupValueProvider, channelParameters);
            } else {
                SetupChannelForCarrier(channelParameters, new List<int?>() { acpOuterOffsetSetupValueProvider.ReferenceCarrier.Value - 1 });
            }    
        }

        /// <summary>
        /// Sets the reference to the channel's own carriers and replaces the reset index list with
        /// the one passed in. Since that list is stored by reference, later changes to it appear in
        /// the channel.
        /// </summary>
        private static void SetupChannelForCarrier(AcpChannelParameters channelParameters, List<int?> referenceCarrierIndices) {
            channelParameters.ReferenceType = SpecifyReferenceType.OwnCarriers;
            channelParameters.ReferenceCarrierIndices = referenceCarrierIndices;
        }

        /// <summary>
        /// Refers to block 0 and uses the provider's block information table. It relies on the list
        /// reset done by SetupChannelForPowerReferenceType; otherwise 0 would be appended to
        /// whatever the list already held.
        /// </summary>
        private static void SetupChannelForMaxPowerInBlock(IAcpOuterOffsetSetupValueProvider acpOuterOffsetSetupValueProvider, AcpChannelParameters channelParameters) {
            channelParameters.ReferenceType = SpecifyReferenceType.OwnBlock;
            channelParameters.ReferenceBlockIndices.Add(0);
            channelParameters.BlockInformationsTable = acpOuterOffsetSetupValueProvider.BlockInformationTable;
        }

        /// <summary>
        /// Picks one reference carrier by side. Neg takes the lowest carrier of the lower
        /// sub-block, and Pos the highest carrier of the upper sub-block. A stored -1 makes it fall
        /// back to the same extreme of the other sub-block: with LowestCarrierIndexInLowerSB at -1
        /// and LowestCarrierIndexInUpperSB at 4, a Neg offset refers to carrier 4. Both adds
        /// nothing.
        /// </summary>
        private static void SetupChannelForLeftAndRight(IAcpOuterOffsetSetupValueProvider acpOuterOffsetSetupValueProvider,
            AcpChannelParameters channelParameters, OffsetSideSelection offsetSideForLeftAndRight) {
            channelParameters.ReferenceType = SpecifyReferenceType.OwnCarriers;
            if (offsetSideForLeftAndRight == OffsetSideSelection.Neg) {
                if (acpOuterOffsetSetupValueProvider.AcprCarrierIndexInfoHolder.LowestCarrierIndexInLowerSB == -1) {
                    channelParameters.ReferenceCarrierIndices.Add(
                        acpOuterOffsetSetupValueProvider.AcprCarrierIndexInfoHolder.LowestCarrierIndexInUpperSB);
                }
                else {
                    channelParameters.ReferenceCarrierIndices.Add(
                    acpOuterOffsetSetupValueProvider.AcprCarrierIndexInfoHolder.LowestCarrierIndexInLowerSB);
                }
            }
            if (offsetSideForLeftAndRight == OffsetSideSelection.Pos) {
                // The positive side mirrors this: a -1 in the upper sub-block's highest index
                // selects the lower sub-block's highest index.
                if (acpOuterOffsetSetupValueProvider.AcprCarrierIndexInfoHolder.HighestCarrierIndexInUpperSB == -1) {
                    channelParameters.ReferenceCarrierIndices.Add(
                        acpOuterOffsetSetupValueProvider.AcprCarrierIndexInfoHolder.HighestCarrierIndexInLowerSB);
                } else {
                    channelParameters.ReferenceCarrierIndices.Add(
                        acpOuterOffsetSetupValueProvider.AcprCarrierIndexInfoHolder.HighestCarrierIndexInUpperSB);
                }
            }
        }

        /// <summary>
        /// Sets up a block reference over two sub-blocks, with the lower sub-block's carriers as
        /// block 0 and the upper sub-block's as block 1. Neg offsets refer to block 0 and Pos
        /// offsets to block 1. For a carrier channel, membership overrides the side: block 0 if the
        /// carrier index is in the lower list, otherwise block 1. With lower [0, 1] and upper [2,
        /// 3], carrier 2 refers to block 1, as does an index found in neither list.
        /// </summary>
        private static void SetupChannelForMaxPowerCarrierInSubBlock(IAcpOuterOffsetSetupValueProvider acpOuterOffsetSetupValueProvider,
            AcpChannelParameters channelParameters, OffsetSideSelection offsetSide) {
            channelParameters.ReferenceType = SpecifyReferenceType.OwnBlock;
            List<int?> lowerSubblockCarrierIndicies = acpOuterOffsetSetupValueProvider.AcprCarrierIndexInfoHolder.LowerSubblockCarrierIndicies;
            List<int?> upperSubblockCarrierIndicies = acpOuterOffsetSetupValueProvider.AcprCarrierIndexInfoHolder.UpperSubblockCarrierIndicies;
            // The order of the two lists fixes what block indices 0 and 1 mean in
            // ReferenceBlockIndices.
            channelParameters.BlockInformationsTable = new List<IList<int?>> { lowerSubblockCarrierIndicies, upperSubblockCarrierIndicies };
            if (offsetSide == OffsetSideSelection.Neg) {
                channelParameters.ReferenceBlockIndices = new List<int> { 0 };
            }
            if (offsetSide == OffsetSideSelection.Pos) {
                channelParameters.ReferenceBlockIndices = new List<int> { 1 };
            }
            
            // Entries built by CreateChannelParameters have IsCarrier false, so only channels set
            // up elsewhere take this branch.
            if (channelParameters.IsCarrier) {
                bool isIn0 = lowerSubblockCarrierIndicies.Contains(channelParameters.CarrierIndex);
                int refIndex = isIn0 ? 0 : 1;
                channelParameters.ReferenceBlockIndices = new List<int> { refIndex };
            } else {
                // For a non-carrier with side Both, neither side branch ran and the block list
                // stays empty; the debug assert reports that case.
                AssertUtil.DebugAssert("", !(offsetSide == OffsetSideSelection.Both), "OffsetSide should not be Both in offsets");
            }
        }

        /// <summary>
        /// Manual reference: copies both the power in dBm and the PSD in dBm per hertz from the
        /// provider, and leaves the reset index lists empty.
        /// </summary>
        private static void SetupChannelForManual(IAcpOuterOffsetSetupValueProvider acpOuterOffsetSetupValueProvider,
            AcpChannelParameters channelParameters) {
            channelParameters.ReferenceType = SpecifyReferenceType.ManualWithPower;
            channelParameters.ReferenceManualPowerInDbm = acpOuterOffsetSetupValueProvider.ManualPowerReference.Value;
            channelParameters.ReferenceManualPsdInDbmPerHz = acpOuterOffsetSetupValueProvider.ManualPsdReference.Value;
        }

        /// <summary>
        /// Per-offset boundary step of AddOffsetParametersToChannelParametersTable, using the same
        /// rule as the inline checks in DoSetupChannelParameters. Nothing changes when the offset's
        /// frequency state is off. The side setting is read once: Both can move either boundary,
        /// Neg only the lower one, Pos only the upper one, and any other value neither.
        /// </summary>
        private void CalculateEachOffsetBoundaries(IAcpOuterOffsetSetupValueProvider acpOuterOffsetSetupValueProvider, 
            ref double lowerOffsetBoundary, ref double upperOffsetBoundary, 
            AcpChannelParameters lowerOffsetParameters, AcpChannelParameters upperOffsetParameters, Offset offset) {
            if (acpOuterOffsetSetupValueProvider.OffsetFrequencyState[(int)offset].Value) {
                // The stored side integer is cast to OffsetSideSelection and compared against the
                // three named values.
                OffsetSideSelection offsetSide = (OffsetSideSelection)acpOuterOffsetSetupValueProvider.OffsetSide[(int)offset].Value;
                bool isBoth = offsetSide == OffsetSideSelection.Both;
                bool isNeg = offsetSide == OffsetSideSelection.Neg;
                bool isPos = offsetSide == OffsetSideSelection.Pos;
                if (isBoth || isNeg) {
                    // A Neg entry centered at 995 MHz with a 4 MHz integration bandwidth gives 997
                    // MHz. A lower boundary of 990 MHz is raised to that value; one of 998 MHz is
                    // kept.
                    double freqOfThisChannelForReferenceFrequency = lowerOffsetParameters.CenterFrequency + lowerOffsetParameters.IntegBW / 2;
                    if (lowerOffsetBoundary < freqOfThisChannelForReferenceFrequency)
                        lowerOffsetBoundary = freqOfThisChannelForReferenceFrequency;
                }
                if (isBoth || isPos) {
                    // A Pos entry centered at 1005 MHz with a 4 MHz integration bandwidth gives
                    // 1003 MHz. An upper boundary of 1010 MHz drops to that value; one of 1000 MHz
                    // is kept.
                    double freqOfThisChannelForReferenceFrequency = upperOffsetParameters.CenterFrequency - upperOffsetParameters.IntegBW / 2;
                    if (upperOffsetBoundary > freqOfThisChannelForReferenceFrequency)
                        upperOffsetBoundary = freqOfThisChannelForReferenceFrequency;
                }
            }
        }
    }
}
