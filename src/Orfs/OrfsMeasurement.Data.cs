/*
 * Turns the per-offset values left in m_macMeas.MultiOffsetResults into per-offset result, margin
 * and flag parameters, then packs them into three flat arrays: m_scpiIndex6, m_scpiIndex8 and
 * m_scpiIndex10. It first settles which carrier is the reference. In the MacFileBts case it also
 * copies the per-carrier reference powers and derives the reference frequencies.
 * ConfigureTestLimits runs next, so the limit parameters are in place before any margin is
 * computed. A single loop over m_actualMaxOffset offsets then handles, for each offset and in this
 * order, the modulation sidebands, the transmit sidebands and the array packing, and folds every
 * margin from offset 1 up into m_passFailTotal.
 */
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor;
using BriroDor.Application;
using BriroDor.Instrument;
using BriroDor.MAC;
using static BriroDor.MAC.Orfs;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using MeasCore;
using Agilent.TMFrameworkInternal;

namespace BriroDor.Measurements.Orfs
{
    using MeasType = BriroDor.MAC.Orfs.MeasType;
    public partial class OrfsMeasurement : MeasurementBase
    {
        /// <summary>
        /// With N equal to m_actualMaxOffset, MultiOffsetResults must hold at least 4N values when
        /// only modulation is reported, and 8N when transmit is reported, since the highest read is
        /// 4N + 4(N - 1) + 3 = 8N - 1; with 5 offsets that is 20 or 40 values. Every per-offset
        /// parameter array read here needs N entries.
        /// </summary>
        private void ProcessMultiOffsetResults()
        {
            // result7_ holds the margin chosen for the sideband being processed; result8_ holds
            // the start of a transmit half in the packed arrays, kept as a double and cast back to
            // int at each use; result9_ holds the applied-limit code, 0 to 3.
            double result7_;
            double result8_;
            double result9_;
            // Each offset owns four consecutive values, so the modulation block of
            // MultiOffsetResults and of m_scpiIndex6 spans m_actualMaxOffset * 4 entries and the
            // transmit block starts right after it; with 5 offsets the transmit values start at
            // index 20. The pass flag is set to true before the early return below and afterwards
            // can only be cleared.
            int legacyModTraceSize = m_actualMaxOffset * 4;
            ((IParameter<bool>)this.m_passFailTotal).Value = true;

            // The reported type decides the work: any type other than TxSpectrum fills the
            // modulation results, TxSpectrum or ModAndTxSpectrum fills the transmit results, and
            // only ModSpectrum takes its reference carrier from m_macMeas.
            MeasType reportingMeasurementType = (MeasType)((IDataObject)this.m_measType).Value;

            // Computed once and reused by every sideband swap and by the RBW-target masking of
            // modulation offsets below.
            bool isMultiCarrier = GsmDefs.IsMultiCarrier((GsmBtsClass)(object)((IDataObject)this.m_btsClass).Value, ((IParameter<int>)this.m_numOfCarriers).Value);

            // Only the MacFileBts class walks the per-carrier lists. Every other class takes
            // carrier 1 as both references and reads only element 0 of ModCarrRefPowerList and
            // TransCarrRefPowerList, so both lists must be non-empty there.
            if ((GsmBtsClass)(object)((IDataObject)this.m_btsClass).Value == GsmBtsClass.MacFileBts)
            {
                // Stays 1 when no carrier flagged present has a power above the -999.0 starting
                // value, so the later carrier - 1 index stays in range.
                int localTransActRefCarrierForCarrFreqAllocation = 1;
                //get the actual transmit reference carrier number.
                double tempTransCarrPower = -999.0;

                // Both lists must have exactly one entry per carrier, because the loop indexes
                // them by carrier. On a mismatch the method returns with only m_passFailTotal set,
                // and no reference, result or packed array is touched.
                if (((IParameter<int>)this.m_numOfCarriers).Value != this.m_macMeas.ModCarrRefPowerList.Length || ((IParameter<int>)this.m_numOfCarriers).Value != this.m_macMeas.TransCarrRefPowerList.Length)
                {
                    return;
                }

                // Besides the two lists checked above, the loop also indexes
                // m_carrierPwrPresentArray, m_carrPowerArray, the four reference power arrays and
                // ModCarrRefPowerFor100kRbwList/ModCarrRefPowerFor300kRbwList by carrier, so each
                // needs at least m_numOfCarriers entries.
                for (int loop = 0; loop < ((IParameter<int>)this.m_numOfCarriers).Value; loop++)
                {
                    // Picks the strongest carrier flagged present. The strict greater-than keeps
                    // the first of equal powers: present powers -12, -7, -7 select carrier 2.
                    // Carrier numbers are one-based, hence loop + 1.
                    if ((YesNoType)(object)((IDataObject)this.m_carrierPwrPresentArray[loop]).Value == YesNoType.Yes && ((IParameter<double>)this.m_carrPowerArray[loop]).Value > tempTransCarrPower)
                    {
                        tempTransCarrPower = ((IParameter<double>)this.m_carrPowerArray[loop]).Value;
                        localTransActRefCarrierForCarrFreqAllocation = loop + 1;
                    }

                    ((IParameter<double>)this.m_modCarrRefPowerArray[loop]).Value = this.m_macMeas.ModCarrRefPowerList[loop];
                    ((IParameter<double>)this.m_modCarrRefPowerFor100kRbwArray[loop]).Value = this.m_macMeas.ModCarrRefPowerFor100kRbwList[loop];
                    ((IParameter<double>)this.m_modCarrRefPowerFor300kRbwArray[loop]).Value = this.m_macMeas.ModCarrRefPowerFor300kRbwList[loop];
                    ((IParameter<double>)this.m_transCarrRefPowerArray[loop]).Value = this.m_macMeas.TransCarrRefPowerList[loop];
                }

                // ModSpectrum takes m_macMeas.ActualRefCarrier and leaves m_actualTransRefCarrier
                // and its valid flag as they were. The other two branches set both references to
                // the same carrier: the strongest present one when the power reference type is
                // Carrier, otherwise m_refCarrier. Each derived frequency is m_centerFreq shifted
                // by the gap between the chosen carrier and m_refCarrier in m_refCarrierFreqArray.
                // For example, entries 100 and 300 with a center of 1000 give 1200, and choosing
                // m_refCarrier itself gives the center. Carrier numbers must lie between 1 and the
                // array length.
                if (reportingMeasurementType == MeasType.ModSpectrum)
                {
                    ((IParameter<int>)this.m_actualRefCarrier).Value = this.m_macMeas.ActualRefCarrier;
                    ((IParameter<bool>)this.m_isActualRefCarrierValid).Value = true;
                }
                else if ((PowRefCarrierType)(object)((IDataObject)this.m_pwrRefCarrierType).Value == PowRefCarrierType.Carrier)
                {
                    ((IParameter<int>)this.m_actualRefCarrier).Value = localTransActRefCarrierForCarrFreqAllocation;
                    ((IParameter<bool>)this.m_isActualRefCarrierValid).Value = true;
                    ((IParameter<int>)this.m_actualTransRefCarrier).Value = localTransActRefCarrierForCarrFreqAllocation;
                    ((IParameter<bool>)this.m_isActualTransRefCarrierValid).Value = true;
                }
                else
                {
                    ((IParameter<int>)this.m_actualRefCarrier).Value = ((IParameter<int>)this.m_refCarrier).Value;
                    ((IParameter<bool>)this.m_isActualRefCarrierValid).Value = true;
                    ((IParameter<int>)this.m_actualTransRefCarrier).Value = ((IParameter<int>)this.m_refCarrier).Value;
                    ((IParameter<bool>)this.m_isActualTransRefCarrierValid).Value = true;
                }

                ((IParameter<double>)this.m_actualRefCarrFrequency).Value = ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_actualRefCarrier).Value - 1]).Value - ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_refCarrier).Value - 1]).Value + ((IParameter<double>)this.m_centerFreq).Value;
                ((IParameter<double>)this.m_actualTransRefCarrFrequency).Value = ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_actualTransRefCarrier).Value - 1]).Value - ((IParameter<double>)this.m_refCarrierFreqArray[((IParameter<int>)this.m_refCarrier).Value - 1]).Value + ((IParameter<double>)this.m_centerFreq).Value;

                // In auto mode the modulation reference power follows the reference power of the
                // chosen carrier. PreventResolve is raised only around this single write and
                // lowered straight after, so the flag is never left set for the rest of the
                // method.
                if (((IParameter<bool>)this.m_modRefPowerAuto).Value)
                {
                    ModRefPwrDepInfo.PreventResolve = true;
                    ((IParameter<double>)this.m_modRefPower).Value = ((IParameter<double>)this.m_modCarrRefPowerArray[((IParameter<int>)this.m_actualRefCarrier).Value - 1]).Value;
                    ModRefPwrDepInfo.PreventResolve = false;
                }

                // Same bracketed write for the transmit reference power, indexed by
                // m_actualTransRefCarrier, which in the ModSpectrum case still holds its earlier
                // value.
                if (((IParameter<bool>)this.m_transRefPowerAuto).Value)
                {
                    TransRefPwrDepInfo.PreventResolve = true;
                    ((IParameter<double>)this.m_transRefPower).Value = ((IParameter<double>)this.m_transCarrRefPowerArray[((IParameter<int>)this.m_actualTransRefCarrier).Value - 1]).Value;
                    TransRefPwrDepInfo.PreventResolve = false;
                }
            }
            else
            {
                ((IParameter<int>)this.m_actualRefCarrier).Value = 1;
                ((IParameter<bool>)this.m_isActualRefCarrierValid).Value = true;
                ((IParameter<double>)this.m_modCarrRefPowerArray[0]).Value = this.m_macMeas.ModCarrRefPowerList[0];
                ((IParameter<int>)this.m_actualTransRefCarrier).Value = 1;
                ((IParameter<bool>)this.m_isActualTransRefCarrierValid).Value = true;
                ((IParameter<double>)this.m_transCarrRefPowerArray[0]).Value = this.m_macMeas.TransCarrRefPowerList[0];
            }

            ((IParameter<double>)this.m_transmitPowerResult).Value = ((IParameter<double>)this.m_carrPowerArray[((IParameter<int>)this.m_actualRefCarrier).Value - 1]).Value;

            //Configure the limit lines based on the RBWs and MeasType
            ConfigureTestLimits();

            // ConfigureTestLimits has already run by this point, so the limit parameters
            // subtracted below are the values it left. The transmit power result has been taken
            // from m_carrPowerArray at the modulation reference carrier.
            int actualMaxOffset = this.m_actualMaxOffset;
            // Holds two halves of four values per offset, modulation then transmit: lower margin,
            // upper margin, relative limit and absolute limit. With 5 offsets that is 40 entries,
            // with the transmit half starting at 20. The array is reallocated only when its size
            // changes and is otherwise reused, and the loop rewrites every slot on each call.
            int scpiIndex6Size = actualMaxOffset * 4 * 2;
            if (this.m_scpiIndex6.Length != scpiIndex6Size)
            {
                this.m_scpiIndex6 = new double[scpiIndex6Size];
            }

            // Holds eight values per offset in each half: lower margin, lower relative limit,
            // lower absolute limit, lower code, then the same four for the upper side. With 5
            // offsets that is 80 entries, with the transmit half at 40.
            int scpiIndex8Size = actualMaxOffset * 8 * 2;
            if (this.m_scpiIndex8.Length != scpiIndex8Size)
            {
                this.m_scpiIndex8 = new double[scpiIndex8Size];
            }

            // Offset 0 gets no group here, so each half holds m_actualMaxOffset - 1 groups of
            // sixteen and offset k lands at (k - 1) * 16. With 5 offsets that is 128 entries, with
            // the transmit half at 64. A single offset gives an empty array; with
            // m_actualMaxOffset at 0 the size is negative and the allocation throws.
            int scpiIndex10Size = (actualMaxOffset - 1) * 16 * 2;
            if (this.m_scpiIndex10.Length != scpiIndex10Size)
            {
                this.m_scpiIndex10 = new double[scpiIndex10Size];
            }

            // Within one pass the order matters: packing reads the delta and applied-flag
            // parameters that the modulation and transmit steps wrote earlier in the same pass.
            for (int loop = 0; loop < actualMaxOffset; loop++)
            {
                //modulation
                if (reportingMeasurementType != MeasType.TxSpectrum)
                {
                    // Each offset has four raw values, at loop*4 through loop*4+3. Normally the
                    // first pair feeds the lower relative and absolute results and the second pair
                    // the upper ones. For multi-carrier contiguous allocation with the Lower
                    // region the pairs are swapped: at loop 2 the lower side reads 8 and 9
                    // normally, but 10 and 11 when swapped.
                    if (isMultiCarrier &&
                        (GsmCarrFreqAllocation)(object)((IDataObject)this.m_carrFreqAllocation).Value == GsmCarrFreqAllocation.Contiguous &&
                        (NonContiguousRegion)(object)((IDataObject)this.m_nonContiguousRegion).Value == NonContiguousRegion.Lower)
                    {
                        ((IParameter<double>)this.m_multiOffsetModLowerRelResults[loop]).Value = this.m_macMeas.MultiOffsetResults[(loop * 4) + 2];
                        ((IParameter<double>)this.m_multiOffsetModLowerAbsResults[loop]).Value = this.m_macMeas.MultiOffsetResults[(loop * 4) + 3];
                    }
                    else
                    {
                        ((IParameter<double>)this.m_multiOffsetModLowerRelResults[loop]).Value = this.m_macMeas.MultiOffsetResults[loop * 4];
                        ((IParameter<double>)this.m_multiOffsetModLowerAbsResults[loop]).Value = this.m_macMeas.MultiOffsetResults[(loop * 4) + 1];
                    }

                    // Only at offset 0, and only when GsmDefs.IsSingleCarrier holds, the lower
                    // absolute result becomes the modulation reference power, using the same
                    // PreventResolve bracket as before.
                    if (loop == 0 && ((IParameter<bool>)this.m_modRefPowerAuto).Value)
                    {
                        if (GsmDefs.IsSingleCarrier((GsmBtsClass)(object)((IDataObject)this.m_btsClass).Value, ((IParameter<int>)this.m_numOfCarriers).Value))
                        {
                            ModRefPwrDepInfo.PreventResolve = true;
                            ((IParameter<double>)this.m_modRefPower).Value = ((IParameter<double>)this.m_multiOffsetModLowerAbsResults[loop]).Value;
                            ModRefPwrDepInfo.PreventResolve = false;
                        }
                    }

                    // Each margin is the result minus its limit, and the smaller one decides. For
                    // example, relative -60 against a limit of -55 gives -5, and absolute -40
                    // against -36 gives -4; -5 wins, so only the relative flag is set.
                    double tempResult3 = ((IParameter<double>)this.m_multiOffsetModLowerRelResults[loop]).Value - ((IParameter<double>)this.m_multiOffsetModLowerRelLimits[loop]).Value;
                    double tempResult4 = ((IParameter<double>)this.m_multiOffsetModLowerAbsResults[loop]).Value - ((IParameter<double>)this.m_multiOffsetModLowerAbsLimits[loop]).Value;

                    if (tempResult3 < tempResult4)
                    { 
                        result7_ = tempResult3;
                        ((IParameter<bool>)this.m_multiOffsetModLowerIsAbsAppliedResults[loop]).Value = false;
                        ((IParameter<bool>)this.m_multiOffsetModLowerIsRelAppliedResults[loop]).Value = true;
                    }
                    else if (tempResult3 > tempResult4)
                    {
                        result7_ = tempResult4;
                        ((IParameter<bool>)this.m_multiOffsetModLowerIsAbsAppliedResults[loop]).Value = true;
                        ((IParameter<bool>)this.m_multiOffsetModLowerIsRelAppliedResults[loop]).Value = false;

                    }
                    else
                    {
                        // On an exact tie the absolute margin is kept and both flags are set,
                        // which later packs as code 3.
                        result7_ = tempResult4;
                        ((IParameter<bool>)this.m_multiOffsetModLowerIsAbsAppliedResults[loop]).Value = true;
                        ((IParameter<bool>)this.m_multiOffsetModLowerIsRelAppliedResults[loop]).Value = true;
                    }
                    ((IParameter<double>)this.m_multiOffsetModLowerDeltaResults[loop]).Value = result7_;

                    // Offset 0 never affects the verdict. From offset 1 on, a margin at or below
                    // zero passes, and any positive margin clears m_passFailTotal for the rest of
                    // the call; a NaN margin also compares false and clears it.
                    if (loop > 0)
                    {
                        ((IParameter<bool>)this.m_passFailTotal).Value = ((IParameter<bool>)this.m_passFailTotal).Value && (result7_ <= 0.0);
                    }

                    // Mirror of the lower read: the upper pair comes from loop*4+2 and +3, unless
                    // the same swap applies, in which case it takes the first pair.
                    if (isMultiCarrier && 
                        (GsmCarrFreqAllocation)(object)((IDataObject)this.m_carrFreqAllocation).Value == GsmCarrFreqAllocation.Contiguous &&
                        (NonContiguousRegion)(object)((IDataObject)this.m_nonContiguousRegion).Value == NonContiguousRegion.Lower)
                    {
                        ((IParameter<double>)this.m_multiOffsetModUpperRelResults[loop]).Value = this.m_macMeas.MultiOffsetResults[(loop * 4)];
                        ((IParameter<double>)this.m_multiOffsetModUpperAbsResults[loop]).Value = this.m_macMeas.MultiOffsetResults[(loop * 4) + 1];
                    }
                    else
                    {
                        ((IParameter<double>)this.m_multiOffsetModUpperRelResults[loop]).Value = this.m_macMeas.MultiOffsetResults[(loop * 4) + 2];
                        ((IParameter<double>)this.m_multiOffsetModUpperAbsResults[loop]).Value = this.m_macMeas.MultiOffsetResults[(loop * 4) + 3];
                    }

                    // The upper side is measured against m_multiOffsetModRelLimits and
                    // m_multiOffsetModAbsLimits, while the lower side used
                    // m_multiOffsetModLowerRelLimits and m_multiOffsetModLowerAbsLimits.
                    tempResult3 = ((IParameter<double>)this.m_multiOffsetModUpperRelResults[loop]).Value - ((IParameter<double>)this.m_multiOffsetModRelLimits[loop]).Value;
                    tempResult4 = ((IParameter<double>)this.m_multiOffsetModUpperAbsResults[loop]).Value - ((IParameter<double>)this.m_multiOffsetModAbsLimits[loop]).Value;

                    if (tempResult3 < tempResult4)
                    {
                        result7_ = tempResult3;
                        ((IParameter<bool>)this.m_multiOffsetModUpperIsAbsAppliedResults[loop]).Value = false;
                        ((IParameter<bool>)this.m_multiOffsetModUpperIsRelAppliedResults[loop]).Value = true;
                    }
                    else if (tempResult3 > tempResult4)
                    {
                        result7_ = tempResult4;
                        ((IParameter<bool>)this.m_multiOffsetModUpperIsAbsAppliedResults[loop]).Value = true;
                        ((IParameter<bool>)this.m_multiOffsetModUpperIsRelAppliedResults[loop]).Value = false;

                    }
                    else
                    {
                        result7_ = tempResult4;
                        ((IParameter<bool>)this.m_multiOffsetModUpperIsAbsAppliedResults[loop]).Value = true;
                        ((IParameter<bool>)this.m_multiOffsetModUpperIsRelAppliedResults[loop]).Value = true;
                    }
                    ((IParameter<double>)this.m_multiOffsetModUpperDeltaResults[loop]).Value = result7_;
                    if (loop > 0)
                    {
                        ((IParameter<bool>)this.m_passFailTotal).Value = ((IParameter<bool>)this.m_passFailTotal).Value && (result7_ <= 0.0);
                    }
                }

                //transmit
                if (reportingMeasurementType == MeasType.TxSpectrum || reportingMeasurementType == MeasType.ModAndTxSpectrum)
                {
                    // Transmit values sit after the modulation block at legacyModTraceSize +
                    // loop*4, with the same four-slot order and the same swap. With 5 offsets at
                    // loop 2, the default lower pair is at 28 and 29.
                    if (isMultiCarrier && 
                        (GsmCarrFreqAllocation)(object)((IDataObject)this.m_carrFreqAllocation).Value == GsmCarrFreqAllocation.Contiguous &&
                        (NonContiguousRegion)(object)((IDataObject)this.m_nonContiguousRegion).Value == NonContiguousRegion.Lower)
                    {
                        ((IParameter<double>)this.m_multiOffsetTransLowerRelResults[loop]).Value = this.m_macMeas.MultiOffsetResults[legacyModTraceSize + (loop * 4) + 2];
                        ((IParameter<double>)this.m_multiOffsetTransLowerAbsResults[loop]).Value = this.m_macMeas.MultiOffsetResults[legacyModTraceSize + (loop * 4) + 3];
                    }
                    else
                    {
                        ((IParameter<double>)this.m_multiOffsetTransLowerRelResults[loop]).Value = this.m_macMeas.MultiOffsetResults[legacyModTraceSize + (loop * 4)];
                        ((IParameter<double>)this.m_multiOffsetTransLowerAbsResults[loop]).Value = this.m_macMeas.MultiOffsetResults[legacyModTraceSize + (loop * 4) + 1];
                    }

                    // Here there is no single-carrier check. With transmit auto reference on,
                    // offset 0's lower absolute result becomes m_transRefPower whenever transmit
                    // is reported, replacing any per-carrier value written earlier for MacFileBts.
                    if (loop == 0 && ((IParameter<bool>)this.m_transRefPowerAuto).Value)
                    {
                        TransRefPwrDepInfo.PreventResolve = true;
                        ((IParameter<double>)this.m_transRefPower).Value = ((IParameter<double>)this.m_multiOffsetTransLowerAbsResults[loop]).Value;
                        TransRefPwrDepInfo.PreventResolve = false;
                    }

                    // Both transmit sides use the shared m_multiOffsetTransRelLimits and
                    // m_multiOffsetTransAbsLimits, with the same smaller-margin choice and tie
                    // rule as the modulation sides.
                    double tempResult3 = ((IParameter<double>)this.m_multiOffsetTransLowerRelResults[loop]).Value - ((IParameter<double>)this.m_multiOffsetTransRelLimits[loop]).Value;
                    double tempResult4 = ((IParameter<double>)this.m_multiOffsetTransLowerAbsResults[loop]).Value - ((IParameter<double>)this.m_multiOffsetTransAbsLimits[loop]).Value;

                    if (tempResult3 < tempResult4)
                    {
                        result7_ = tempResult3;
                        ((IParameter<bool>)this.m_multiOffsetTransLowerIsAbsAppliedResults[loop]).Value = false;
                        ((IParameter<bool>)this.m_multiOffsetTransLowerIsRelAppliedResults[loop]).Value = true;
                    }
                    else if (tempResult3 > tempResult4)
                    {
                        result7_ = tempResult4;
                        ((IParameter<bool>)this.m_multiOffsetTransLowerIsAbsAppliedResults[loop]).Value = true;
                        ((IParameter<bool>)this.m_multiOffsetTransLowerIsRelAppliedResults[loop]).Value = false;

                    }
                    else
                    {
                        result7_ = tempResult4;
                        ((IParameter<bool>)this.m_multiOffsetTransLowerIsAbsAppliedResults[loop]).Value = true;
                        ((IParameter<bool>)this.m_multiOffsetTransLowerIsRelAppliedResults[loop]).Value = true;
                    }
                    ((IParameter<double>)this.m_multiOffsetTransLowerDeltaResults[loop]).Value = result7_;
                    if (loop > 0)
                    {
                        ((IParameter<bool>)this.m_passFailTotal).Value = ((IParameter<bool>)this.m_passFailTotal).Value && (result7_ <= 0.0);
                    }

                    if (isMultiCarrier && 
                        (GsmCarrFreqAllocation)(object)((IDataObject)this.m_carrFreqAllocation).Value == GsmCarrFreqAllocation.Contiguous &&
                        (NonContiguousRegion)(object)((IDataObject)this.m_nonContiguousRegion).Value == NonContiguousRegion.Lower)
                    {
                        ((IParameter<double>)this.m_multiOffsetTransUpperRelResults[loop]).Value = this.m_macMeas.MultiOffsetResults[legacyModTraceSize + (loop * 4)];
                        ((IParameter<double>)this.m_multiOffsetTransUpperAbsResults[loop]).Value = this.m_macMeas.MultiOffsetResults[legacyModTraceSize + (loop * 4) + 1];
                    }
                    else
                    {
                        ((IParameter<double>)this.m_multiOffsetTransUpperRelResults[loop]).Value = this.m_macMeas.MultiOffsetResults[legacyModTraceSize + (loop * 4) + 2];
                        ((IParameter<double>)this.m_multiOffsetTransUpperAbsResults[loop]).Value = this.m_macMeas.MultiOffsetResults[legacyModTraceSize + (loop * 4) + 3];
                    }

                    tempResult3 = ((IParameter<double>)this.m_multiOffsetTransUpperRelResults[loop]).Value - ((IParameter<double>)this.m_multiOffsetTransRelLimits[loop]).Value;
                    tempResult4 = ((IParameter<double>)this.m_multiOffsetTransUpperAbsResults[loop]).Value - ((IParameter<double>)this.m_multiOffsetTransAbsLimits[loop]).Value;

                    if (tempResult3 < tempResult4)
                    {
                        result7_ = tempResult3;
                        ((IParameter<bool>)this.m_multiOffsetTransUpperIsAbsAppliedResults[loop]).Value = false;
                        ((IParameter<bool>)this.m_multiOffsetTransUpperIsRelAppliedResults[loop]).Value = true;
                    }
                    else if (tempResult3 > tempResult4)
                    {
                        result7_ = tempResult4;
                        ((IParameter<bool>)this.m_multiOffsetTransUpperIsAbsAppliedResults[loop]).Value = true;
                        ((IParameter<bool>)this.m_multiOffsetTransUpperIsRelAppliedResults[loop]).Value = false;
                    }
                    else
                    {
                        result7_ = tempResult4;
                        ((IParameter<bool>)this.m_multiOffsetTransUpperIsAbsAppliedResults[loop]).Value = true;
                        ((IParameter<bool>)this.m_multiOffsetTransUpperIsRelAppliedResults[loop]).Value = true;
                    }
                    ((IParameter<double>)this.m_multiOffsetTransUpperDeltaResults[loop]).Value = result7_;
                    // After the last offset, m_passFailTotal holds the combined verdict of every
                    // modulation and transmit margin checked from offset 1 on.
                    if (loop > 0)
                    {
                        ((IParameter<bool>)this.m_passFailTotal).Value = ((IParameter<bool>)this.m_passFailTotal).Value && (result7_ <= 0.0);
                    }
                }

                //Process data for limit lines
                if ((reportingMeasurementType == MeasType.ModSpectrum ||
                    reportingMeasurementType == MeasType.FullFrameModSpectrum ||
                    reportingMeasurementType == MeasType.ModAndTxSpectrum) &&
                    loop != 0 &&
                    loop < ((IParameter<int>)this.m_numModOffsets).Value)
                {
                    // Modulation packing runs only for ModSpectrum, FullFrameModSpectrum or
                    // ModAndTxSpectrum, and only for offsets from 1 up to just below
                    // m_numModOffsets. Every other offset, including offset 0, falls to the zero
                    // fill further down. The m_scpiIndex6 group receives both margins, then the
                    // upper side's relative and absolute limits.
                    this.m_scpiIndex6[loop * 4] = ((IParameter<double>)this.m_multiOffsetModLowerDeltaResults[loop]).Value;
                    this.m_scpiIndex6[(loop * 4) + 1] = ((IParameter<double>)this.m_multiOffsetModUpperDeltaResults[loop]).Value;
                    this.m_scpiIndex6[(loop * 4) + 2] = ((IParameter<double>)this.m_multiOffsetModRelLimits[loop]).Value;
                    this.m_scpiIndex6[(loop * 4) + 3] = ((IParameter<double>)this.m_multiOffsetModAbsLimits[loop]).Value;

                    //Mod Lower
                    if (isMultiCarrier &&
                        (TargetOffset)(object)((IDataObject)this.m_modOffsetRbwTarget[loop]).Value != TargetOffset.Both &&
                        (TargetOffset)(object)((IDataObject)this.m_modOffsetRbwTarget[loop]).Value != TargetOffset.LowerSideband)
                    {
                        // In multi-carrier setups, an offset whose RBW target is neither Both nor
                        // LowerSideband masks the lower side: its margin and limits become NaN and
                        // its code 0, while m_scpiIndex10 still records the offset frequency and
                        // RBW.
                        this.m_scpiIndex8[loop * 8] = double.NaN;
                        this.m_scpiIndex8[(loop * 8) + 1] = double.NaN;
                        this.m_scpiIndex8[(loop * 8) + 2] = double.NaN;
                        this.m_scpiIndex8[(loop * 8) + 3] = 0;

                        if (loop > 0)
                        {
                            // Offset k's group in m_scpiIndex10 starts at (k - 1) * 16. Slots 0
                            // and 1 hold the offset frequency and RBW, slots 2 to 8 the lower
                            // side, and slots 9 to 15 the upper side.
                            this.m_scpiIndex10[(loop - 1) * 16] = ((IParameter<double>)this.m_modOffsetFrequency[loop]).Value;
                            this.m_scpiIndex10[((loop - 1) * 16) + 1] = ((IParameter<double>)this.m_modOffsetRbw[loop]).Value;
                            this.m_scpiIndex10[((loop - 1) * 16) + 2] = double.NaN;
                            this.m_scpiIndex10[((loop - 1) * 16) + 3] = double.NaN;
                            this.m_scpiIndex10[((loop - 1) * 16) + 4] = double.NaN;
                            this.m_scpiIndex10[((loop - 1) * 16) + 5] = double.NaN;
                            this.m_scpiIndex10[((loop - 1) * 16) + 6] = double.NaN;
                            this.m_scpiIndex10[((loop - 1) * 16) + 7] = double.NaN;
                            this.m_scpiIndex10[((loop - 1) * 16) + 8] = 0;
                        }
                    }
                    else
                    {
                        // Unmasked lower side: margin, lower relative and absolute limits, then
                        // the applied-limit code.
                        this.m_scpiIndex8[loop * 8] = ((IParameter<double>)this.m_multiOffsetModLowerDeltaResults[loop]).Value;
                        this.m_scpiIndex8[(loop * 8) + 1] = ((IParameter<double>)this.m_multiOffsetModLowerRelLimits[loop]).Value;
                        this.m_scpiIndex8[(loop * 8) + 2] = ((IParameter<double>)this.m_multiOffsetModLowerAbsLimits[loop]).Value;
                        // The code adds 1 for the absolute limit and 2 for the relative one, so a
                        // tie gives 3 and neither gives 0.
                        result9_ = 0;
                        if (((IParameter<bool>)this.m_multiOffsetModLowerIsAbsAppliedResults[loop]).Value)
                        {
                            result9_++;
                        }
                        if (((IParameter<bool>)this.m_multiOffsetModLowerIsRelAppliedResults[loop]).Value)
                        {
                            result9_ += 2;
                        }
                        this.m_scpiIndex8[(loop * 8) + 3] = result9_;

                        if (loop > 0)
                        {
                            // Lower-side group order: offset frequency, offset RBW, carrier RBW,
                            // relative result, margin, absolute result, relative limit, absolute
                            // limit, code.
                            this.m_scpiIndex10[(loop - 1) * 16] = ((IParameter<double>)this.m_modOffsetFrequency[loop]).Value;
                            this.m_scpiIndex10[((loop - 1) * 16) + 1] = ((IParameter<double>)this.m_modOffsetRbw[loop]).Value;
                            this.m_scpiIndex10[((loop - 1) * 16) + 2] = ((IParameter<double>)this.m_modCarrRbw[loop]).Value;
                            // Slots 3 and 5 are read straight from MultiOffsetResults at loop*4
                            // and loop*4+1, so they do not follow the contiguous-lower swap
                            // applied to the result parameters.
                            this.m_scpiIndex10[((loop - 1) * 16) + 3] = this.m_macMeas.MultiOffsetResults[loop * 4];
                            this.m_scpiIndex10[((loop - 1) * 16) + 4] = ((IParameter<double>)this.m_multiOffsetModLowerDeltaResults[loop]).Value;
                            this.m_scpiIndex10[((loop - 1) * 16) + 5] = this.m_macMeas.MultiOffsetResults[(loop * 4) + 1];
                            this.m_scpiIndex10[((loop - 1) * 16) + 6] = ((IParameter<double>)this.m_multiOffsetModLowerRelLimits[loop]).Value;
                            this.m_scpiIndex10[((loop - 1) * 16) + 7] = ((IParameter<double>)this.m_multiOffsetModLowerAbsLimits[loop]).Value;
                            result9_ = 0;
                            if (((IParameter<bool>)this.m_multiOffsetModLowerIsAbsAppliedResults[loop]).Value)
                            {
                                result9_++;
                            }
                            if (((IParameter<bool>)this.m_multiOffsetModLowerIsRelAppliedResults[loop]).Value)
                            {
                                result9_ += 2;
                            }
                            this.m_scpiIndex10[((loop - 1) * 16) + 8] = result9_;
                        }
                    }

                    //Mod Upper
                    if (isMultiCarrier &&
                        (TargetOffset)(object)((IDataObject)this.m_modOffsetRbwTarget[loop]).Value != TargetOffset.Both &&
                        (TargetOffset)(object)((IDataObject)this.m_modOffsetRbwTarget[loop]).Value != TargetOffset.UpperSideband)
                    {
                        // The upper side is masked the same way when the target is neither Both
                        // nor UpperSideband.
                        this.m_scpiIndex8[(loop * 8) + 4] = double.NaN;
                        this.m_scpiIndex8[(loop * 8) + 5] = double.NaN;
                        this.m_scpiIndex8[(loop * 8) + 6] = double.NaN;
                        this.m_scpiIndex8[(loop * 8) + 7] = 0;

                        if (loop > 0)
                        {
                            // A masked upper side fills only slots 9 to 15, since the lower-side
                            // code already wrote slots 0 and 1.
                            this.m_scpiIndex10[((loop - 1) * 16) + 9] = double.NaN;
                            this.m_scpiIndex10[((loop - 1) * 16) + 10] = double.NaN;
                            this.m_scpiIndex10[((loop - 1) * 16) + 11] = double.NaN;
                            this.m_scpiIndex10[((loop - 1) * 16) + 12] = double.NaN;
                            this.m_scpiIndex10[((loop - 1) * 16) + 13] = double.NaN;
                            this.m_scpiIndex10[((loop - 1) * 16) + 14] = double.NaN;
                            this.m_scpiIndex10[((loop - 1) * 16) + 15] = 0.0;
                        }
                    }
                    else
                    {
                        this.m_scpiIndex8[(loop * 8) + 4] = ((IParameter<double>)this.m_multiOffsetModUpperDeltaResults[loop]).Value;
                        this.m_scpiIndex8[(loop * 8) + 5] = ((IParameter<double>)this.m_multiOffsetModRelLimits[loop]).Value;
                        this.m_scpiIndex8[(loop * 8) + 6] = ((IParameter<double>)this.m_multiOffsetModAbsLimits[loop]).Value;
                        result9_ = 0;
                        if (((IParameter<bool>)this.m_multiOffsetModUpperIsAbsAppliedResults[loop]).Value)
                        {
                            result9_++;
                        }
                        if (((IParameter<bool>)this.m_multiOffsetModUpperIsRelAppliedResults[loop]).Value)
                        {
                            result9_ += 2;
                        }
                        this.m_scpiIndex8[(loop * 8) + 7] = result9_;

                        if (loop > 0)
                        {
                            // Upper-side group: carrier RBW from m_modUpperCarrRbw, relative
                            // result, margin, absolute result, the two limits and the code. Slots
                            // 10 and 12 again come directly from the raw pair at loop*4+2 and +3.
                            this.m_scpiIndex10[((loop - 1) * 16) + 9] = ((IParameter<double>)this.m_modUpperCarrRbw[loop]).Value;
                            this.m_scpiIndex10[((loop - 1) * 16) + 10] = this.m_macMeas.MultiOffsetResults[(loop * 4) + 2];
                            this.m_scpiIndex10[((loop - 1) * 16) + 11] = ((IParameter<double>)this.m_multiOffsetModUpperDeltaResults[loop]).Value;
                            this.m_scpiIndex10[((loop - 1) * 16) + 12] = this.m_macMeas.MultiOffsetResults[(loop * 4) + 3];
                            this.m_scpiIndex10[((loop - 1) * 16) + 13] = ((IParameter<double>)this.m_multiOffsetModRelLimits[loop]).Value;
                            this.m_scpiIndex10[((loop - 1) * 16) + 14] = ((IParameter<double>)this.m_multiOffsetModAbsLimits[loop]).Value;
                            result9_ = 0;
                            if (((IParameter<bool>)this.m_multiOffsetModUpperIsAbsAppliedResults[loop]).Value)
                            {
                                result9_++;
                            }
                            if (((IParameter<bool>)this.m_multiOffsetModUpperIsRelAppliedResults[loop]).Value)
                            {
                                result9_ += 2;
                            }
                            this.m_scpiIndex10[((loop - 1) * 16) + 15] = result9_;
                        }
                    }
                }
                else
                {
                    // Because the arrays are reused across calls, zeroing offsets that are not
                    // packed this time keeps earlier values from showing through.
                    this.m_scpiIndex6[loop * 4] = 0.0;
                    this.m_scpiIndex6[(loop * 4) + 1] = 0.0;
                    this.m_scpiIndex6[(loop * 4) + 2] = 0.0;
                    this.m_scpiIndex6[(loop * 4) + 3] = 0.0;
                    for (int fillIndex = 0; fillIndex < 8; fillIndex++)
                    {
                        this.m_scpiIndex8[(loop * 8) + fillIndex] = 0.0;
                    }
                    if (loop > 0)
                    {
                        // Only offsets above 0 own a group in m_scpiIndex10.
                        for (int fillIndex = 0; fillIndex < 16; fillIndex++)
                        {
                            this.m_scpiIndex10[((loop - 1) * 16) + fillIndex] = 0.0;
                        }
                    }
                }


                if ((reportingMeasurementType == MeasType.TxSpectrum ||
                    reportingMeasurementType == MeasType.ModAndTxSpectrum) &&
                    loop != 0 &&
                    ((IParameter<double>)this.m_multiOffsetTransLowerRelResults[loop]).Value != -999.0)
                {
                    // Transmit packing needs TxSpectrum or ModAndTxSpectrum, an offset above 0,
                    // and a lower relative result other than exactly -999.0; otherwise the
                    // transmit slots are zeroed. The m_scpiIndex6 group sits at legacyModTraceSize
                    // + loop*4.
                    this.m_scpiIndex6[legacyModTraceSize + (loop * 4)] = ((IParameter<double>)this.m_multiOffsetTransLowerDeltaResults[loop]).Value;
                    this.m_scpiIndex6[legacyModTraceSize + (loop * 4) + 1] = ((IParameter<double>)this.m_multiOffsetTransUpperDeltaResults[loop]).Value;
                    this.m_scpiIndex6[legacyModTraceSize + (loop * 4) + 2] = ((IParameter<double>)this.m_multiOffsetTransRelLimits[loop]).Value;
                    this.m_scpiIndex6[legacyModTraceSize + (loop * 4) + 3] = ((IParameter<double>)this.m_multiOffsetTransAbsLimits[loop]).Value;

                    //Trans Lower
                    result8_ = legacyModTraceSize * 2;
                    // The transmit half of m_scpiIndex8 starts at twice legacyModTraceSize, that
                    // is m_actualMaxOffset * 8. With 5 offsets, the group for loop 2 starts at 40
                    // + 16 = 56.
                    this.m_scpiIndex8[(int)result8_ + (loop * 8)] = ((IParameter<double>)this.m_multiOffsetTransLowerDeltaResults[loop]).Value;
                    this.m_scpiIndex8[(int)result8_ + (loop * 8) + 1] = ((IParameter<double>)this.m_multiOffsetTransRelLimits[loop]).Value;
                    this.m_scpiIndex8[(int)result8_ + (loop * 8) + 2] = ((IParameter<double>)this.m_multiOffsetTransAbsLimits[loop]).Value;
                    // Same code as for the modulation side: 1 for absolute, 2 for relative, 3 for
                    // both.
                    result9_ = 0;
                    if (((IParameter<bool>)this.m_multiOffsetTransLowerIsAbsAppliedResults[loop]).Value)
                    {
                        result9_++;
                    }
                    if (((IParameter<bool>)this.m_multiOffsetTransLowerIsRelAppliedResults[loop]).Value)
                    {
                        result9_ += 2;
                    }
                    this.m_scpiIndex8[(int)result8_ + (loop * 8) + 3] = result9_;

                    //Trans Upper
                    this.m_scpiIndex8[(int)result8_ + (loop * 8) + 4] = ((IParameter<double>)this.m_multiOffsetTransUpperDeltaResults[loop]).Value;
                    this.m_scpiIndex8[(int)result8_ + (loop * 8) + 5] = ((IParameter<double>)this.m_multiOffsetTransRelLimits[loop]).Value;
                    this.m_scpiIndex8[(int)result8_ + (loop * 8) + 6] = ((IParameter<double>)this.m_multiOffsetTransAbsLimits[loop]).Value;
                    // The upper switching code is computed from the upper sideband's applied flags.
                    result9_ = (((IParameter<bool>)this.m_multiOffsetTransUpperIsAbsAppliedResults[loop]).Value ? 1 : 0) + (((IParameter<bool>)this.m_multiOffsetTransUpperIsRelAppliedResults[loop]).Value ? 2 : 0);
                    this.m_scpiIndex8[(int)result8_ + (loop * 8) + 7] = result9_;

                    if (loop > 0)
                    {
                        // The transmit half of m_scpiIndex10 starts after the m_actualMaxOffset -
                        // 1 modulation groups. With 5 offsets that is 64, so offset 2 starts at 64
                        // + 16 = 80.
                        result8_ = (this.m_actualMaxOffset - 1) * 16;

                        this.m_scpiIndex10[(int)result8_ + ((loop - 1) * 16)] = ((IParameter<double>)this.m_transOffsetFrequency[loop]).Value;
                        this.m_scpiIndex10[(int)result8_ + ((loop - 1) * 16) + 1] = ((IParameter<double>)this.m_transOffsetRbw[loop]).Value;
                        // Both transmit sides record the single m_transCarrierRbw as carrier RBW,
                        // in slots 2 and 9. Unlike the modulation groups, the relative and
                        // absolute results come from the parameters, so they follow the swap.
                        this.m_scpiIndex10[(int)result8_ + ((loop - 1) * 16) + 2] = ((IParameter<double>)this.m_transCarrierRbw).Value;
                        this.m_scpiIndex10[(int)result8_ + ((loop - 1) * 16) + 3] = ((IParameter<double>)this.m_multiOffsetTransLowerRelResults[loop]).Value;
                        this.m_scpiIndex10[(int)result8_ + ((loop - 1) * 16) + 4] = ((IParameter<double>)this.m_multiOffsetTransLowerDeltaResults[loop]).Value;
                        this.m_scpiIndex10[(int)result8_ + ((loop - 1) * 16) + 5] = ((IParameter<double>)this.m_multiOffsetTransLowerAbsResults[loop]).Value;
                        this.m_scpiIndex10[(int)result8_ + ((loop - 1) * 16) + 6] = ((IParameter<double>)this.m_multiOffsetTransRelLimits[loop]).Value;
                        this.m_scpiIndex10[(int)result8_ + ((loop - 1) * 16) + 7] = ((IParameter<double>)this.m_multiOffsetTransAbsLimits[loop]).Value;
                        result9_ = 0;
                        if (((IParameter<bool>)this.m_multiOffsetTransLowerIsAbsAppliedResults[loop]).Value)
                        {
                            result9_++;
                        }
                        if (((IParameter<bool>)this.m_multiOffsetTransLowerIsRelAppliedResults[loop]).Value)
                        {
                            result9_ += 2;
                        }
                        this.m_scpiIndex10[(int)result8_ + ((loop - 1) * 16) + 8] = result9_;

                        this.m_scpiIndex10[(int)result8_ + ((loop - 1) * 16) + 9] = ((IParameter<double>)this.m_transCarrierRbw).Value;
                        this.m_scpiIndex10[(int)result8_ + ((loop - 1) * 16) + 10] = ((IParameter<double>)this.m_multiOffsetTransUpperRelResults[loop]).Value;
                        this.m_scpiIndex10[(int)result8_ + ((loop - 1) * 16) + 11] = ((IParameter<double>)this.m_multiOffsetTransUpperDeltaResults[loop]).Value;
                        this.m_scpiIndex10[(int)result8_ + ((loop - 1) * 16) + 12] = ((IParameter<double>)this.m_multiOffsetTransUpperAbsResults[loop]).Value;
                        this.m_scpiIndex10[(int)result8_ + ((loop - 1) * 16) + 13] = ((IParameter<double>)this.m_multiOffsetTransRelLimits[loop]).Value;
                        this.m_scpiIndex10[(int)result8_ + ((loop - 1) * 16) + 14] = ((IParameter<double>)this.m_multiOffsetTransAbsLimits[loop]).Value;
                        result9_ = (((IParameter<bool>)this.m_multiOffsetTransUpperIsAbsAppliedResults[loop]).Value ? 1 : 0) + (((IParameter<bool>)this.m_multiOffsetTransUpperIsRelAppliedResults[loop]).Value ? 2 : 0);
                        this.m_scpiIndex10[(int)result8_ + ((loop - 1) * 16) + 15] = result9_;
                    }
                }
                else
                {
                    // The zero fill uses the same transmit-half bases as the packing above, so the
                    // two branches together cover every transmit slot of this offset.
                    this.m_scpiIndex6[legacyModTraceSize + (loop * 4)] = 0.0;
                    this.m_scpiIndex6[legacyModTraceSize + (loop * 4) + 1] = 0.0;
                    this.m_scpiIndex6[legacyModTraceSize + (loop * 4) + 2] = 0.0;
                    this.m_scpiIndex6[legacyModTraceSize + (loop * 4) + 3] = 0.0;
                    result8_ = legacyModTraceSize * 2;
                    for (int fillIndex = 0; fillIndex < 8; fillIndex++)
                    {
                        this.m_scpiIndex8[(int)result8_ + (loop * 8) + fillIndex] = 0.0;
                    }
                    if (loop > 0)
                    {
                        result8_ = (this.m_actualMaxOffset - 1) * 16;
                        for (int fillIndex = 0; fillIndex < 16; fillIndex++)
                        {
                            this.m_scpiIndex10[(int)result8_ + ((loop - 1) * 16) + fillIndex] = 0.0;
                        }
                    }
                }
            }
        }

    }
}
