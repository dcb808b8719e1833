/*
 * Computes relative and absolute limits for each modulation and transient offset and writes them
 * into the per-offset parameter arrays. ConfigureTestLimits loops over the offsets and takes one
 * of four paths, chosen by the offset-list mode and the BTS class. The multi-carrier paths go
 * through SetMultiOffsetModLimit, which picks exception limits, a plain table lookup, or the
 * wide-band intermod rules. Those rules take the looser of a carrier-count-adjusted table limit
 * and a fixed limit near intermod frequencies. Custom lists add per-offset dB adjustments and pack
 * the enabled offsets to the front of the arrays. SetTestLimitExceptionMode separately rewrites
 * the exception band modes and caps how many matched entries may keep mode 3.
 */
namespace BriroDor.Measurements.Orfs
{
    using BriroDor.Application;
    using BriroDor.MAC;
    using static BriroDor.MAC.Orfs;
    using BriroDor.Types;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using System;

    public partial class OrfsMeasurement : MeasurementBase
    {
        /// <summary>
        /// Fills the lower and upper modulation arrays and the transient arrays for each of
        /// m_actualMaxOffset offsets. Each iteration takes exactly one path: custom list with
        /// MultiCarrier class, custom list with another class, standard list with MultiCarrier
        /// class, or standard list with another class. Each of the first three ends in continue.
        /// </summary>
        private void ConfigureTestLimits()
        {
            // adjustment stays 0 unless the setup is multi-carrier with more than one active
            // carrier. In that case it is 10·log10 of the active count; for example, 4 carriers
            // gives about 6.02, which is added to the wide-band table limits.
            double adjustment = 0.0;
            bool isMultiCarrier = GsmDefs.IsMultiCarrier((GsmBtsClass) this.m_btsClass.Value, this.m_numOfCarriers.Value);
            if (isMultiCarrier && (this.m_numOfActiveCarriers > 1))
            {
                adjustment = 10.0 * Math.Log10((double) this.m_numOfActiveCarriers);
            }
            // modSlot and transSlot are write positions used only by the custom-list paths. They
            // restart at 0 on every call, so the accepted offsets are packed from index 0 upward.
            int modSlot = 0;
            int transSlot = 0;
            for (int i = 0; i < this.m_actualMaxOffset; i++)
            {
                if (((MultiOffsetFreqencyList) this.m_multiOffsetFreqList.Value) == MultiOffsetFreqencyList.Custom)
                {
                    double[] args;
                    // In this path the modulation limits are first written at i by
                    // SetMultiOffsetModLimit. The custom adjustments are then added at modSlot,
                    // which can be an earlier slot than i.
                    if (((GsmBtsClass) this.m_btsClass.Value) == GsmBtsClass.MultiCarrier)
                    {
                        // For a non-contiguous allocation in its lower region the signs are
                        // swapped: the lower arrays are computed from +offset and the upper arrays
                        // from -offset. Otherwise the lower arrays use -offset and the upper
                        // arrays +offset. The lower arrays always pair with the non-upper
                        // exception flag and mode.
                        if (isMultiCarrier && ((((GsmCarrFreqAllocation) this.m_carrFreqAllocation.Value) == GsmCarrFreqAllocation.NonContiguous) && (((NonContiguousRegion) this.m_nonContiguousRegion.Value) == NonContiguousRegion.Lower)))
                        {
                            this.SetMultiOffsetModLimit(i, this.m_modOffsetFrequency[i].Value, adjustment, this.m_multiOffsetModLowerRelLimits, this.m_multiOffsetModLowerAbsLimits, this.m_isModOffsetException[i].Value, this.m_modOffsetExceptionMode[i].Value);
                            this.SetMultiOffsetModLimit(i, -1.0 * this.m_modOffsetFrequency[i].Value, adjustment, this.m_multiOffsetModRelLimits, this.m_multiOffsetModAbsLimits, this.m_isModOffsetUpperException[i].Value, this.m_modOffsetUpperExceptionMode[i].Value);
                        }
                        else
                        {
                            this.SetMultiOffsetModLimit(i, -1.0 * this.m_modOffsetFrequency[i].Value, adjustment, this.m_multiOffsetModLowerRelLimits, this.m_multiOffsetModLowerAbsLimits, this.m_isModOffsetException[i].Value, this.m_modOffsetExceptionMode[i].Value);
                            this.SetMultiOffsetModLimit(i, this.m_modOffsetFrequency[i].Value, adjustment, this.m_multiOffsetModRelLimits, this.m_multiOffsetModAbsLimits, this.m_isModOffsetUpperException[i].Value, this.m_modOffsetUpperExceptionMode[i].Value);
                        }
                        // Transient limits here come straight from the table, with no
                        // carrier-count adjustment and no exception handling.
                        args = GetTestLimit(LimitTableMeasType.Transient, this.m_transOffsetFrequency[i].Value);
                        this.m_multiOffsetTransRelLimits[i].Value = args[0];
                        this.m_multiOffsetTransAbsLimits[i].Value = args[1];
                        // State flags are read only while i is inside the state list; offsets past
                        // its end get no custom adjustment and do not advance modSlot.
                        if (i < this.m_customModStateList.Value.Length)
                        {
                            // modSlot counts only the offsets that were accepted, so it can trail i.
                            // Offset 0 is always accepted; a later one needs its state flag on and
                            // the frequency at modSlot to be nonzero.
                            if ((i == 0) || ((this.m_modOffsetFrequency[modSlot].Value != 0.0) && ((bool) this.m_customModStateList.Value[i])))
                            {
                                // Any apply mode other than Abs adds the relative value, and any
                                // mode other than Rel adds the absolute value, so a mode that is
                                // neither adds both.
                                if (((ApplyLevelOffset) this.m_customModApplyLimList.Value[i]) != ApplyLevelOffset.Abs)
                                {
                                    if (i < this.m_customModRelLimList.Value.Length)
                                    {
                                        // Relative custom adjustments are added onto the limits
                                        // already written at modSlot, so the table limit and the
                                        // custom dB offset add up.
                                        this.m_multiOffsetModRelLimits[modSlot].Value += (double) this.m_customModRelLimList.Value[i];
                                        this.m_multiOffsetModLowerRelLimits[modSlot].Value += (double) this.m_customModRelLimList.Value[i];
                                    }
                                }
                                if (((ApplyLevelOffset) this.m_customModApplyLimList.Value[i]) != ApplyLevelOffset.Rel)
                                {
                                    if (i < this.m_customModAbsLimList.Value.Length)
                                    {
                                        // The absolute adjustment is indexed by modSlot, the same
                                        // compacted slot as the relative adjustment.
                                        this.m_multiOffsetModAbsLimits[modSlot].Value += (double) this.m_customModAbsLimList.Value[i];
                                        this.m_multiOffsetModLowerAbsLimits[modSlot].Value += (double) this.m_customModAbsLimList.Value[i];
                                    }
                                }
                                // modSlot advances only after an accepted offset. A disabled
                                // offset's adjustment is therefore dropped, and the next accepted
                                // offset uses the same slot.
                                modSlot++;
                            }
                        }
                        // The transient list has its own compaction counter transSlot, separate from
                        // the modulation counter modSlot, because the two state lists can enable
                        // different offsets.
                        if ((i < this.m_customTransStateList.Value.Length) && ((i == 0) || ((this.m_transOffsetFrequency[transSlot].Value != 0.0) && ((bool) this.m_customTransStateList.Value[i]))))
                        {
                            if (((ApplyLevelOffset) this.m_customTransApplyLimList.Value[i]) != ApplyLevelOffset.Abs)
                            {
                                if (i < this.m_customTransRelLimList.Value.Length)
                                {
                                    this.m_multiOffsetTransRelLimits[transSlot].Value += (double) this.m_customTransRelLimList.Value[i];
                                }
                            }
                            if (((ApplyLevelOffset) this.m_customTransApplyLimList.Value[i]) != ApplyLevelOffset.Rel)
                            {
                                if (i < this.m_customTransAbsLimList.Value.Length)
                                {
                                    this.m_multiOffsetTransAbsLimits[transSlot].Value += (double) this.m_customTransAbsLimList.Value[i];
                                }
                            }
                            transSlot++;
                        }
                        continue;
                    }
                    // For single-carrier custom lists the lookup uses the compacted offset
                    // (modSlot/transSlot), while the custom adjustment values are read at i.
                    args = GetTestLimit(LimitTableMeasType.Modulation, this.m_modOffsetFrequency[modSlot].Value);
                    double[] numArray2 = GetTestLimit(LimitTableMeasType.Transient, this.m_transOffsetFrequency[transSlot].Value);
                    // These adjustments are applied to the looked-up pair before the acceptance
                    // test below, so they reach the arrays only if the offset is accepted.
                    if (((ApplyLevelOffset) this.m_customModApplyLimList.Value[i]) != ApplyLevelOffset.Abs)
                    {
                        if (i < this.m_customModRelLimList.Value.Length)
                        {
                            args[0] += (double) this.m_customModRelLimList.Value[i];
                        }
                    }
                    if (((ApplyLevelOffset) this.m_customModApplyLimList.Value[i]) != ApplyLevelOffset.Rel)
                    {
                        if (i < this.m_customModAbsLimList.Value.Length)
                        {
                            args[1] += (double) this.m_customModAbsLimList.Value[i];
                        }
                    }
                    if (((ApplyLevelOffset) this.m_customTransApplyLimList.Value[i]) != ApplyLevelOffset.Abs)
                    {
                        if (i < this.m_customTransRelLimList.Value.Length)
                        {
                            numArray2[0] += (double) this.m_customTransRelLimList.Value[i];
                        }
                    }
                    if (((ApplyLevelOffset) this.m_customTransApplyLimList.Value[i]) != ApplyLevelOffset.Rel)
                    {
                        if (i < this.m_customTransAbsLimList.Value.Length)
                        {
                            numArray2[1] += (double) this.m_customTransAbsLimList.Value[i];
                        }
                    }
                    // An accepted offset writes the same pair into both the upper and lower
                    // modulation arrays at modSlot. A rejected offset writes nothing, so that slot
                    // keeps its previous value.
                    if (i < this.m_customModStateList.Value.Length)
                    {
                        if ((i == 0) || ((this.m_modOffsetFrequency[modSlot].Value != 0.0) && ((bool) this.m_customModStateList.Value[i])))
                        {
                            this.m_multiOffsetModRelLimits[modSlot].Value = args[0];
                            this.m_multiOffsetModLowerRelLimits[modSlot].Value = args[0];
                            this.m_multiOffsetModAbsLimits[modSlot].Value = args[1];
                            this.m_multiOffsetModLowerAbsLimits[modSlot].Value = args[1];
                            modSlot++;
                        }
                    }
                    // Transient acceptance follows the same rule with its own state list and its
                    // own counter, transSlot.
                    if ((i < this.m_customTransStateList.Value.Length) && ((i == 0) || ((this.m_transOffsetFrequency[transSlot].Value != 0.0) && ((bool) this.m_customTransStateList.Value[i]))))
                    {
                        this.m_multiOffsetTransRelLimits[transSlot].Value = numArray2[0];
                        this.m_multiOffsetTransAbsLimits[transSlot].Value = numArray2[1];
                        transSlot++;
                    }
                    continue;
                }
                // Standard-list MultiCarrier path: it uses the same sign selection as the custom
                // path, writes limits at i, and applies no custom adjustments.
                if (((GsmBtsClass) this.m_btsClass.Value) == GsmBtsClass.MultiCarrier)
                {
                    if (isMultiCarrier && ((((GsmCarrFreqAllocation) this.m_carrFreqAllocation.Value) == GsmCarrFreqAllocation.NonContiguous) && (((NonContiguousRegion) this.m_nonContiguousRegion.Value) == NonContiguousRegion.Lower)))
                    {
                        this.SetMultiOffsetModLimit(i, this.m_modOffsetFrequency[i].Value, adjustment, this.m_multiOffsetModLowerRelLimits, this.m_multiOffsetModLowerAbsLimits, this.m_isModOffsetException[i].Value, this.m_modOffsetExceptionMode[i].Value);
                        this.SetMultiOffsetModLimit(i, -1.0 * this.m_modOffsetFrequency[i].Value, adjustment, this.m_multiOffsetModRelLimits, this.m_multiOffsetModAbsLimits, this.m_isModOffsetUpperException[i].Value, this.m_modOffsetUpperExceptionMode[i].Value);
                    }
                    else
                    {
                        this.SetMultiOffsetModLimit(i, -1.0 * this.m_modOffsetFrequency[i].Value, adjustment, this.m_multiOffsetModLowerRelLimits, this.m_multiOffsetModLowerAbsLimits, this.m_isModOffsetException[i].Value, this.m_modOffsetExceptionMode[i].Value);
                        this.SetMultiOffsetModLimit(i, this.m_modOffsetFrequency[i].Value, adjustment, this.m_multiOffsetModRelLimits, this.m_multiOffsetModAbsLimits, this.m_isModOffsetUpperException[i].Value, this.m_modOffsetUpperExceptionMode[i].Value);
                    }
                    double[] numArray3 = GetTestLimit(LimitTableMeasType.Transient, this.m_transOffsetFrequency[i].Value);
                    this.m_multiOffsetTransRelLimits[i].Value = numArray3[0];
                    this.m_multiOffsetTransAbsLimits[i].Value = numArray3[1];
                    continue;
                }
                // Standard-list path for other classes: the table limit for each offset is used
                // unchanged, and the upper and lower modulation arrays get identical values.
                double[] numArray4 = GetTestLimit(LimitTableMeasType.Modulation, this.m_modOffsetFrequency[i].Value);
                double[] numArray5 = GetTestLimit(LimitTableMeasType.Transient, this.m_transOffsetFrequency[i].Value);
                this.m_multiOffsetModRelLimits[i].Value = numArray4[0];
                this.m_multiOffsetModLowerRelLimits[i].Value = numArray4[0];
                this.m_multiOffsetModAbsLimits[i].Value = numArray4[1];
                this.m_multiOffsetModLowerAbsLimits[i].Value = numArray4[1];
                this.m_multiOffsetTransRelLimits[i].Value = numArray5[0];
                this.m_multiOffsetTransAbsLimits[i].Value = numArray5[1];
            }
        }

        /// <summary>
        /// Picks one of three sources for an offset. Exception limits are used when both the global
        /// multi-carrier exception switch and this offset's flag are on. A plain table lookup
        /// without the adjustment is used when exactly one carrier is active. Otherwise the
        /// five-argument overload applies the wide-band intermod rules. The exception check comes
        /// first, so it wins even with one active carrier.
        /// </summary>
        private void SetMultiOffsetModLimit(int i, double modOffsetFrequency, double adjustment, IRelativeAmplitudeParameterArray multiOffsetModRelLimits, IAmplitudeParameterArray multiOffsetModAbsLimits, bool isException, int exceptionMode)
        {
            if (this.m_multiCarrierLimitException.Value && isException)
            {
                this.SetRelAbsLimitForException(i, multiOffsetModRelLimits, multiOffsetModAbsLimits, exceptionMode);
            }
            else if (this.m_numOfActiveCarriers == 1)
            {
                double[] args = GetTestLimit(LimitTableMeasType.Modulation, modOffsetFrequency);
                multiOffsetModRelLimits[i].Value = args[0];
                multiOffsetModAbsLimits[i].Value = args[1];
            }
            else
            {
                this.SetMultiOffsetModLimit(i, modOffsetFrequency, adjustment, multiOffsetModRelLimits, multiOffsetModAbsLimits);
            }
        }

        /// <summary>
        /// Starts both limits at -999 and lets SetRelAbsTestLimitForException fill them by ref
        /// according to exceptionMode. Whatever the struct holds afterwards is written at index, so
        /// -999 remains if that call leaves a field unchanged.
        /// </summary>
        private void SetRelAbsLimitForException(int index, IRelativeAmplitudeParameterArray multiOffsetModRelLimits, IAmplitudeParameterArray multiOffsetModAbsLimits, int exceptionMode)
        {
            RelAbsLimitStruct relAbsTestLimit = new RelAbsLimitStruct(-999.0, -999.0);
            this.SetRelAbsTestLimitForException(exceptionMode, ref relAbsTestLimit);
            multiOffsetModRelLimits[index].Value = relAbsTestLimit.RelLimit;
            multiOffsetModAbsLimits[index].Value = relAbsTestLimit.AbsLimit;
        }

        /// <summary>
        /// Chooses the rule by distance from the carrier: above CLOSE_FAR2_BOUNDARY, from
        /// CLOSE_FAR_BOUNDARY up to and including CLOSE_FAR2_BOUNDARY, or below CLOSE_FAR_BOUNDARY.
        /// The band tests use the point frequency from GetPointFrequency, checked against
        /// m_interModFreqList.
        /// </summary>
        private void SetMultiOffsetModLimit(int i, double modOffsetFrequency, double adjustment, IRelativeAmplitudeParameterArray multiOffsetModRelLimits, IAmplitudeParameterArray multiOffsetModAbsLimits)
        {
            double pointFrequency = GetPointFrequency(modOffsetFrequency);
            double absOffset = Math.Abs(modOffsetFrequency);
            // Far region: a point in the 600000 band around an intermod frequency is limited only
            // if it is also in the 300000 band. A point outside the 600000 band but inside the
            // 700000 band gets NO_LIMIT. A point outside all of these bands gets the wide-band
            // limit.
            if (absOffset > CLOSE_FAR2_BOUNDARY)
            {
                if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 600000.0, this.m_interModFreqList))
                {
                    if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 300000.0, this.m_interModFreqList))
                    {
                        multiOffsetModRelLimits[i].Value = this.GetRelLimitForMcWide(modOffsetFrequency, adjustment, this.m_interMod3rdOrderFreqList);
                        multiOffsetModAbsLimits[i].Value = this.GetAbsLimitForMcWide(modOffsetFrequency, adjustment);
                    }
                    else
                    {
                        multiOffsetModRelLimits[i].Value = NO_LIMIT;
                        multiOffsetModAbsLimits[i].Value = NO_LIMIT;
                    }
                }
                else if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 700000.0, this.m_interModFreqList))
                {
                    multiOffsetModRelLimits[i].Value = NO_LIMIT;
                    multiOffsetModAbsLimits[i].Value = NO_LIMIT;
                }
                else
                {
                    multiOffsetModRelLimits[i].Value = this.GetRelLimitForMcWide(modOffsetFrequency, adjustment, this.m_interMod3rdOrderFreqList);
                    multiOffsetModAbsLimits[i].Value = this.GetAbsLimitForMcWide(modOffsetFrequency, adjustment);
                }
            }
            else if (absOffset >= CLOSE_FAR_BOUNDARY)
            {
                if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 600000.0, this.m_interModFreqList))
                {
                    if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 500000.0, this.m_interModFreqList))
                    {
                        multiOffsetModRelLimits[i].Value = this.GetRelLimitForMcWide(modOffsetFrequency, adjustment, this.m_interMod3rdOrderFreqList);
                        multiOffsetModAbsLimits[i].Value = this.GetAbsLimitForMcWide(modOffsetFrequency, adjustment);
                    }
                    else
                    {
                        multiOffsetModRelLimits[i].Value = NO_LIMIT;
                        multiOffsetModAbsLimits[i].Value = NO_LIMIT;
                    }
                }
                else if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 700000.0, this.m_interModFreqList))
                {
                    multiOffsetModRelLimits[i].Value = NO_LIMIT;
                    multiOffsetModAbsLimits[i].Value = NO_LIMIT;
                }
                else
                {
                    multiOffsetModRelLimits[i].Value = this.GetRelLimitForMcWide(modOffsetFrequency, adjustment, this.m_interMod3rdOrderFreqList);
                    multiOffsetModAbsLimits[i].Value = this.GetAbsLimitForMcWide(modOffsetFrequency, adjustment);
                }
            }
            else
            {
                // Below CLOSE_FAR_BOUNDARY, GetLimitForLessThan1800kHz fills both limits by ref,
                // starting from 999. The carrier-count adjustment is not passed on in this region.
                double relLimit = 999.0;
                double absLimit = 999.0;
                this.GetLimitForLessThan1800kHz(modOffsetFrequency, ref relLimit, ref absLimit);
                multiOffsetModRelLimits[i].Value = relLimit;
                multiOffsetModAbsLimits[i].Value = absLimit;
            }
        }

        /// <summary>
        /// Returns the larger of two values: the table relative limit raised by adjustment, and the
        /// GetRelLimitForBtsClass2 value when offsetFreq lies in the 600000 band of
        /// m_interModOffsetFreqList. This band test uses the raw offset, not the point frequency.
        /// Starting from double.MinValue lets the adjusted table value win when the test fails.
        /// Example: a table value of -70 plus 6.02 gives -63.98, and if both band tests pass, -60
        /// is returned instead.
        /// </summary>
        private double GetRelLimitForMcWide(double offsetFreq, double adjustment, double[] freqList)
        {
            double limit = double.MinValue;
            double adjustedLimit = this.GetRelLimitForContModSpectrumInWideband(offsetFreq, LimitTableMeasType.Modulation) + adjustment;
            if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(offsetFreq, 600000.0, this.m_interModOffsetFreqList))
            {
                limit = this.GetRelLimitForBtsClass2(offsetFreq, freqList);
            }
            if (adjustedLimit > limit)
            {
                limit = adjustedLimit;
            }
            return limit;
        }

        /// <summary>
        /// Same larger-of-two rule for the absolute limit, with GetAbsLimitAroundImForWideband as
        /// the alternative inside the band.
        /// </summary>
        private double GetAbsLimitForMcWide(double offsetFreq, double adjustment)
        {
            double limit = double.MinValue;
            double adjustedLimit = this.GetAbsLimitForContModSpectrumInWideband(offsetFreq, LimitTableMeasType.Modulation) + adjustment;
            if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(offsetFreq, 600000.0, this.m_interModOffsetFreqList))
            {
                limit = this.GetAbsLimitAroundImForWideband(LimitTableMeasType.Modulation, offsetFreq);
            }
            if (adjustedLimit > limit)
            {
                limit = adjustedLimit;
            }
            return limit;
        }

        /// <summary>
        /// The relative limit is element 0 of the GetTestLimit pair.
        /// </summary>
        private double GetRelLimitForContModSpectrumInWideband(double offsetFreq, LimitTableMeasType measType)
        {
            return this.GetTestLimit(measType, offsetFreq)[0];
        }

        /// <summary>
        /// The absolute limit comes from GetAbsLimit, not from element 1 of the GetTestLimit pair.
        /// </summary>
        private double GetAbsLimitForContModSpectrumInWideband(double offsetFreq, LimitTableMeasType measType)
        {
            return this.GetAbsLimit(measType, offsetFreq);
        }

        /// <summary>
        /// Returns -70 for every offset; the argument is not read.
        /// </summary>
        private double GetRelLimitForBtsClass1(double offsetFreq)
        {
            return -70.0;
        }

        /// <summary>
        /// Converts the offset with GetPointFrequency and returns -60 if the result lies in the
        /// 600000 band around any entry of freqList. Otherwise it falls back to the constant -70
        /// from GetRelLimitForBtsClass1.
        /// </summary>
        private double GetRelLimitForBtsClass2(double offsetFreq, double[] freqList)
        {
            double pointFrequency = GetPointFrequency(offsetFreq);
            if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 600000.0, freqList))
            {
                return -60.0;
            }
            return this.GetRelLimitForBtsClass1(offsetFreq);
        }

        /// <summary>
        /// Maps an offset to an absolute frequency and reports whether it equals an entry of
        /// freqList; a null list gives false. Zero and positive offsets are measured from the last
        /// carrier, negative ones from the first. Each is shifted by that carrier's distance from
        /// the 1-based reference carrier and added to m_centerFreq. Example: with three carriers
        /// 600000 apart, the first as reference, and an offset of +400000, the result is
        /// m_centerFreq + 1200000 + 400000.
        /// </summary>
        private bool IsThirdOrderInterModFreq(double offsetFreq, double[] freqList)
        {
            bool found = false;
            double absFreq = (offsetFreq >= 0.0) ? (((this.m_refCarrierFreqArray[this.m_numOfCarriers.Value - 1].Value - this.m_refCarrierFreqArray[this.m_refCarrier.Value - 1].Value) + this.m_centerFreq.Value) + offsetFreq) : (((this.m_refCarrierFreqArray[0].Value - this.m_refCarrierFreqArray[this.m_refCarrier.Value - 1].Value) + this.m_centerFreq.Value) + offsetFreq);
            if (freqList != null)
            {
                for (int i = 0; i < freqList.Length; i++)
                {
                    // This is exact double equality, so only an entry that computes to the
                    // identical value matches. The loop continues after a hit, but the result
                    // stays true.
                    if (absFreq == freqList[i])
                    {
                        found = true;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// For each frequency in m_customExceptionBandList, the lower exception arrays are tried
        /// first, and the upper arrays only when no lower entry matches. count is shared across
        /// both arrays and every list entry, so the mode-3 cap applies to the whole list in one
        /// call.
        /// </summary>
        private void SetTestLimitExceptionMode()
        {
            int count = 0;
            for (int i = 0; i < this.m_customExceptionBandList.Value.Length; i++)
            {
                double freq = (double) this.m_customExceptionBandList.Value[i];
                bool matched = this.SetFreqBandModeForUpTo2MHzFromBandEdge(freq, this.m_exceptionLowerFreqArray, this.m_exceptionLowerFreqBandModeArray, ref count);
                if (!matched)
                {
                    this.SetFreqBandModeForUpTo2MHzFromBandEdge(freq, this.m_exceptionUpperFreqArray, this.m_exceptionUpperFreqBandModeArray, ref count);
                }
            }
        }

        /// <summary>
        /// Finds the first entry exactly equal to freq and returns true on that match whatever its
        /// mode. The true result keeps the caller from also searching the upper arrays. For a
        /// mode-3 entry, the first four hits only raise count, and every later hit is set to 1.
        /// Example: five list frequencies that each match a mode-3 entry leave four of them at 3
        /// and change the fifth to 1.
        /// </summary>
        private bool SetFreqBandModeForUpTo2MHzFromBandEdge(double freq, IFrequencyParameterArray exceptionFreqArray, IIntParameterArray exceptionFreqBandModeArray, ref int count)
        {
            bool matched = false;
            for (int i = 0; i < exceptionFreqArray.Value.Count; i++)
            {
                if (freq == exceptionFreqArray[i].Value)
                {
                    if (exceptionFreqBandModeArray[i].Value == 3)
                    {
                        if (count >= 4)
                        {
                            exceptionFreqBandModeArray[i].Value = 1;
                        }
                        else
                        {
                            count = count + 1;
                        }
                    }
                    matched = true;
                    break;
                }
            }
            return matched;
        }
    }
}
