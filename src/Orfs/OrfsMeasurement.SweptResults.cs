/*
 * Turns one swept acquisition held by m_macMeas into the published ORFS results. It copies the
 * three swept traces into local buffers and picks the actual reference carrier and reference
 * power, for either the transient or the modulation measurement. It then builds a limit mask and
 * scans the main trace against that mask to get the margin, the peak and the worst point. For
 * multi-carrier modulation with wideband noise and extended exceptions, it finds failed bands on
 * the 100 kHz and 300 kHz traces, turns them into exception intervals, redraws and compensates the
 * masks, and fills the per-band delta arrays. Later steps read state that earlier steps wrote,
 * such as m_actualRefCarrier, m_sweptReferencePower, m_limitMaskTrace and
 * m_bandExceptionTypeArray.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.MAC;
using static BriroDor.MAC.Orfs;

namespace BriroDor.Measurements.Orfs
{
    using MeasType = BriroDor.MAC.Orfs.MeasType;
    public partial class OrfsMeasurement : MeasurementBase
    {
        #region Process Results

        /// <summary>
        /// The completed flag gates the expensive work. When it is false, the adaptive branches
        /// only redraw the plain wideband mask and no band info list is built. In the Multi,
        /// Modulation and Extended case the swept peak power is also left unchanged. All
        /// exception-band work and the per-band result arrays are filled only when completed is
        /// true.
        /// </summary>
        private void ProcessSweptResults(bool completed)
        {
            // Without a main swept trace there is nothing to evaluate, so the method returns
            // before any result is touched; every result, including pass/fail, keeps the value
            // from the previous call.
            if (m_macMeas.SweptSpectrumTrace == null || m_macMeas.SweptSpectrumTrace.Length == 0)
                return;

            // The flag is read much later, when choosing how the worst offset frequency and the
            // worst-point RBW are derived.
            bool isMultiCarrier = GsmDefs.IsMultiCarrier(m_btsClass.Value, m_numOfCarriers.Value);
            // The Macro class is evaluated as one band; every other class has one band per
            // carrier. For example, Multi with 4 carriers gives 4 bands and Macro with 4 carriers
            // gives 1.
            int numOfBands = m_btsClass.Value == GsmBtsClass.Macro ? 1 : m_numOfCarriers.Value;
            // The modulation loop below indexes ModCarrRefPowerList once per band, so a length
            // mismatch returns before any state is written. Transient is exempt because it takes
            // its reference powers from m_transCarrRefPowerArray instead.
            if( m_measType.Value != MeasType.Transient && numOfBands != m_macMeas.ModCarrRefPowerList.Length )
                return;
            // Pass is set first; the only place in this method that clears it is the final check
            // on the worst limit margin.
            m_passFailStatusMod[0].Value = true;

            // All later scans and margin checks read these local copies rather than the MAC
            // arrays.
            m_macMeas.SweptSpectrumTrace.CopyTo(m_spectrumTrace);
            m_macMeas.SweptSpectrumTrace2.CopyTo(m_spectrumTrace2);
            m_macMeas.SweptSpectrumTrace3.CopyTo(m_spectrumTrace3);
            // The mask buffers are resized to the length of their matching trace, so mask point i
            // lines up with trace point i in the margin scans and failure searches.
            m_limitMaskTrace.Resize(m_macMeas.SweptSpectrumTrace.Length);
            m_limitMaskTrace2ForAdaptive.Resize(m_macMeas.SweptSpectrumTrace2.Length);
            m_limitMaskTrace3ForAdaptive.Resize(m_macMeas.SweptSpectrumTrace3.Length);
            #region Carrier Information Results
            if (m_measType.Value == MeasType.Transient)
            {
                // maxCarrierPowerCarrier is 1-based and stays at carrier 1 when no carrier is
                // flagged present or no present power exceeds the -999 start value. For example,
                // present powers {-10, -5, -8} give carrier 2.
                int maxCarrierPowerCarrier = 1;
                double maxCarrierPower = -999.0;
                for (int carrier = 0; carrier < numOfBands; carrier++)
                {
                    // In transient mode the per-carrier reference power is copied from the
                    // transient array, not from the MAC reference power list.
                    m_sweptReferencePowerArray[carrier].Value = m_transCarrRefPowerArray[carrier].Value;
                    // Only carriers flagged present compete. Because the comparison is strict, the
                    // lowest-numbered carrier wins a tie.
                    if (m_carrierPwrPresentArray[carrier].Value == YesNoType.Yes && m_carrPowerArray[carrier].Value > maxCarrierPower)
                    {
                        maxCarrierPower = m_carrPowerArray[carrier].Value;
                        maxCarrierPowerCarrier = carrier + 1;
                    }
                }
                // With one carrier there is nothing to choose, so carrier 1 is the reference and
                // no reference frequency is computed here.
                if (GsmDefs.IsSingleCarrier(m_btsClass.Value, m_numOfCarriers.Value))
                {
                    m_actualTransRefCarrier.Value = 1;
                    m_isActualTransRefCarrierValid.Value = true;
                }
                else
                {
                    PowRefCarrierType pwrRefCarrierType = m_pwrRefCarrierType.Value;
                    // With AbsoluteFrequency the strongest present carrier becomes the actual
                    // reference. Its frequency is its entry in m_refCarrierFreqArray minus the
                    // configured reference carrier's entry, plus the centre frequency, so the
                    // configured carrier sits at m_centerFreq.
                    if (pwrRefCarrierType == PowRefCarrierType.AbsoluteFrequency)
                    {
                        m_actualTransRefCarrier.Value = maxCarrierPowerCarrier;
                        m_isActualTransRefCarrierValid.Value = true;
                        // Example: the carrier frequency entries are {0, 200e3, 400e3}, the
                        // configured reference is carrier 2, the centre is 900 MHz and carrier 3
                        // is strongest. The result is 400e3 - 200e3 + 900e6 = 900.2 MHz.
                        m_actualTransRefCarrFrequency.Value = m_refCarrierFreqArray[m_actualTransRefCarrier.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                    }
                    else
                    {
                        // In every other reference mode the configured carrier is used as it is,
                        // and it sits at the centre frequency by definition.
                        m_actualTransRefCarrier.Value = m_refCarrier.Value;
                        m_isActualTransRefCarrierValid.Value = true;
                        m_actualTransRefCarrFrequency.Value = m_centerFreq.Value;
                    }
                }

                #region Trans Ref Pwr Auto control
                // In auto mode the reference power comes from the chosen carrier's measured
                // reference, and it is written back into m_transRefPower.
                if (m_transRefPowerAuto.Value)
                {
                    m_sweptReferencePower.Value = m_sweptReferencePowerArray[m_actualTransRefCarrier.Value - 1].Value;
                    // The PreventResolve flag is raised only around the single write-back and is
                    // cleared again at once, so no other assignment runs with it set.
                    TransRefPwrDepInfo.PreventResolve = true;
                    m_transRefPower.Value = m_sweptReferencePower.Value;
                    TransRefPwrDepInfo.PreventResolve = false;
                }
                else
                {
                    // In manual mode the user's transient reference power is used as the swept
                    // reference.
                    m_sweptReferencePower.Value = m_transRefPower.Value;
                }
                #endregion

                // The reported transmit power is the measured power of the actual reference
                // carrier; the carrier number is 1-based, hence the minus 1.
                m_transmitPowerResult.Value = m_carrPowerArray[m_actualTransRefCarrier.Value - 1].Value;
                
            }
            else
            {
                // This is the same strongest-carrier search as the transient branch, but each
                // band's reference power comes from the MAC modulation list that the length check
                // above guaranteed.
                int maxCarrierPowerCarrier = 1;
                double maxCarrierPower = -999.0;
                for (int carrier = 0; carrier < numOfBands; carrier++)
                {
                    m_sweptReferencePowerArray[carrier].Value = m_macMeas.ModCarrRefPowerList[carrier];
                    if (m_carrierPwrPresentArray[carrier].Value == YesNoType.Yes && m_carrPowerArray[carrier].Value > maxCarrierPower)
                    {
                        maxCarrierPower = m_carrPowerArray[carrier].Value;
                        maxCarrierPowerCarrier = carrier + 1;
                    }

                    // With wideband noise, both the 100 kHz and the 300 kHz reference arrays are
                    // refreshed. Otherwise only Multi with the limit exception refreshes the 100
                    // kHz array, and the 300 kHz array keeps whatever it held before.
                    if (m_widebandNoise.Value)
                    {
                        m_sweptReferencePowerFor100kRbwArray[carrier].Value = m_macMeas.ModCarrRefPowerFor100kRbwList[carrier];
                        m_sweptReferencePowerFor300kRbwArray[carrier].Value = m_macMeas.ModCarrRefPowerFor300kRbwList[carrier];
                    }
                    else
                    {
                        // The 100 kHz reference filled here is what the worst-point logic later
                        // reads when the chosen RBW is 100 kHz.
                        if (m_btsClass.Value == GsmBtsClass.Multi && m_multiCarrierLimitException.Value)
                            m_sweptReferencePowerFor100kRbwArray[carrier].Value = m_macMeas.ModCarrRefPowerFor100kRbwList[carrier];
                    }
                }
                // Macro always uses carrier 1 at the centre frequency and skips both the
                // reference-mode choice and the copying of the exception points.
                if (m_btsClass.Value == GsmBtsClass.Macro)
                {
                    m_actualRefCarrier.Value = 1;
                    m_isActualRefCarrierValid.Value = true;
                    m_actualRefCarrFrequency.Value = m_centerFreq.Value;
                }
                else
                {
                    PowRefCarrierType pwrRefCarrierType = m_pwrRefCarrierType.Value;
                    if (pwrRefCarrierType == PowRefCarrierType.AbsoluteFrequency)
                    {
                        // The reference carrier and frequency are worked out as in the transient
                        // branch, but they go into the modulation result fields.
                        m_actualRefCarrier.Value = maxCarrierPowerCarrier;
                        m_isActualRefCarrierValid.Value = true;
                        m_actualRefCarrFrequency.Value = m_refCarrierFreqArray[m_actualRefCarrier.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                    }
                    else
                    {
                        m_actualRefCarrier.Value = m_refCarrier.Value;
                        m_isActualRefCarrierValid.Value = true;
                        m_actualRefCarrFrequency.Value = m_centerFreq.Value;
                    }

                    // The exception boundaries are copied only for the narrowband limit exception.
                    // The MAC counts bound both loops, and the counts are published first so that
                    // readers see a count that matches the copied entries.
                    if (!m_widebandNoise.Value && m_multiCarrierLimitException.Value)
                    {
                        m_numOfLowerExceptionPoints.Value = m_macMeas.NumOfLowerExceptionPoints;
                        for (int i = 0; i < m_numOfLowerExceptionPoints.Value; i++)
                        {
                            m_exceptionLowerStartPoint[i].Value = m_macMeas.ExceptionLowerStartPoint[i];
                            m_exceptionLowerStopPoint[i].Value  = m_macMeas.ExceptionLowerStopPoint[i];
                            m_exceptionLowerPointModeList[i].Value = m_macMeas.ExceptionLowerPointModeList[i];
                        }
                        m_numOfUpperExceptionPoints.Value = m_macMeas.NumOfUpperExceptionPoints;
                        for (int i = 0; i < m_numOfUpperExceptionPoints.Value; i++)
                        {
                            m_exceptionUpperStartPoint[i].Value = m_macMeas.ExceptionUpperStartPoint[i];
                            m_exceptionUpperStopPoint[i].Value  = m_macMeas.ExceptionUpperStopPoint[i];
                            m_exceptionUpperPointModeList[i].Value = m_macMeas.ExceptionUpperPointModeList[i];
                        }
                    }
                }

                #region Mod Ref Pwr Auto control
                // In auto mode the reference power is taken from the actual reference carrier and
                // written back to m_modRefPower. The PreventResolve flag is raised only for that
                // one write.
                if (m_modRefPowerAuto.Value)
                {
                    m_sweptReferencePower.Value = m_sweptReferencePowerArray[m_actualRefCarrier.Value - 1].Value;
                    ModRefPwrDepInfo.PreventResolve = true;
                    m_modRefPower.Value = m_sweptReferencePower.Value;
                    ModRefPwrDepInfo.PreventResolve = false;
                }
                else
                {
                    m_sweptReferencePower.Value = m_modRefPower.Value;
                }
                #endregion

                // The transmit power result is the measured power of the actual reference carrier
                // (1-based index).
                m_transmitPowerResult.Value = m_carrPowerArray[m_actualRefCarrier.Value - 1].Value;
            }
            #endregion

            #region Limit Mask
            // The limit mask is built one of three ways: the adaptive contiguous path, the
            // adaptive non-contiguous path, or a plain wideband mask. All of these are for
            // wideband-noise modulation. Every other case uses the standard swept mask at the end
            // of this region.
            if (m_widebandNoise.Value && m_measType.Value == MeasType.Modulation) // Delta case
            {
                // WBN
                if (m_multiCarrierLimitException.Value && m_carrFreqAllocation.Value == GsmCarrFreqAllocation.Contiguous && m_testLimitExceptionType.Value == TestLimitExceptionType.Extended) // Multi Carrier limit adaptive
                {
                    // Contiguous adaptive flow: draw the 100 kHz mask and find where trace2
                    // exceeds it, then draw the wideband mask and find wideband failures. Next,
                    // turn both sets of failures into exception intervals, anchor their offsets on
                    // the outer carriers, and redraw the wideband mask with those exceptions.
                    // Finally, compensate the traces and re-measure each exception band against
                    // the final mask. If the sweep is not completed, only the plain wideband mask
                    // is drawn.
                    if (completed)
                    {
                        double span = 0.0;
                        double sweptStartFrequency = 0.0;
                        // The span computed here feeds only the narrowband mask and the narrowband
                        // failure search; the main trace keeps using m_span and
                        // m_sweptStartFrequency.
                        OrfsUtil.GetSpanAndSweptStartFreq(
                            m_btsClass.Value,
                            m_numOfCarriers.Value,
                            m_carrFreqAllocation.Value,
                            m_carrFreqAllocBreakPoint.Value,
                            m_carrFreqAllocSeparation.Value,
                            m_macMeas.CarrierIntervalArray,
                            m_nonContiguousRegion.Value,
                            m_centerFreq.Value,
                            m_centerFrequencyOffset.Value,
                            out span,
                            out sweptStartFrequency);

                        // for 100kHz BW
                        int tracePoints = m_macMeas.SweptSpectrumTrace2.Length;
                        // The narrowband mask is drawn into its own adaptive buffer, sized to
                        // trace2, with both exception flags off, so the failure search sees the
                        // unexcepted limit.
                        GenerateSweptLimitMask(m_limitMaskTrace2ForAdaptive, span, tracePoints, false, false);

                        // The failed bands are found by comparing trace2 with the mask just drawn,
                        // over the same span and point count.
                        List<BriroDor.MAC.Orfs.BandInfo> failedBandInfoListForNarrowAdaptive = GetFailedbandInfoListForNarrow(m_spectrumTrace2, m_limitMaskTrace2ForAdaptive, span, tracePoints);

                        // This is the first wideband draw, with the last argument false. The
                        // wideband failure search is called right after it. The same call is
                        // repeated with true once the exception frequency arrays have been
                        // refilled.
                        GenerateWidebandSweptLimitMask(
                            m_carrFreqAllocation.Value,
                            m_nonContiguousRegion.Value,
                            true,
                            false);
                        List<BriroDor.MAC.Orfs.BandInfo> failedBandInfoListForWide = GetFailedbandInfoListForWide();
                        
                        // Calculate Interval List for Narrowband Test Limit Exceptions
                        List<FreqExcepModeStruct> adaptiveExceptionBand = new List<FreqExcepModeStruct>();
                        List<FreqExcepModeStruct> exceptionIntervalListUpperForNarrow = new List<FreqExcepModeStruct>();
                        List<FreqExcepModeStruct> exceptionIntervalListForAdaptive  = new List<FreqExcepModeStruct>();
                        // The three lists are passed in empty and filled by this call from the
                        // narrow and wide failure lists. Their counts determine how many exception
                        // entries are produced below.
                        OrfsUtil.GetExceptionBandList(m_numOfCarriers.Value, this.m_numOfActiveCarriers, m_interMod3rdOrderFreqList,
                            m_radioBand.Value, m_carrFreqAllocation.Value, m_nonContiguousRegion.Value,
                            m_refCarrierFreqArray, m_carrFreqAllocBreakPoint.Value, m_refCarrier.Value, m_centerFreq.Value,
                            failedBandInfoListForNarrowAdaptive, failedBandInfoListForWide, adaptiveExceptionBand,
                            exceptionIntervalListUpperForNarrow, exceptionIntervalListForAdaptive);
                        // The published non-exception count equals the number of adaptive
                        // exception bands returned.
                        m_numOfNonExceptionPointsForAdaptive.Value = adaptiveExceptionBand.Count;

                        IntegrateNarrowbandwithWidebandForCont();

                        // These are the absolute frequencies of the first and last carriers, found
                        // with the same relative-to-reference rule. With entries {0, 200e3, 400e3,
                        // 600e3}, reference carrier 1 and a 900 MHz centre, they are 900 MHz and
                        // 900.6 MHz.
                        double carrFreqAllocBreakPointFreq = m_refCarrierFreqArray[0].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                        double carrFreqAllocBreakPointPlusOneFreq = m_refCarrierFreqArray[m_numOfCarriers.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;

                        // This holds every entry of m_refCarrierFreqArray as a double; it is
                        // passed to the trace compensation.
                        double[] interMod3rdOrderFreqListDouble = new double[m_refCarrierFreqArray.Value.Count];
                        for (int i = 0; i < m_refCarrierFreqArray.Value.Count; i++)
                        {
                            interMod3rdOrderFreqListDouble[i] = (double)m_refCarrierFreqArray[i].Value;
                        }

                        // The lower exception arrays are reset to their defaults before being
                        // refilled, so entries beyond the new count do not keep values from an
                        // earlier, longer result.
                        for (int j = 0; j < m_exceptionLowerFreqArrayForAdaptive.Size; j++)
                        {
                            m_exceptionLowerFreqArrayForAdaptive[j].Value = m_exceptionLowerFreqArrayForAdaptive.DefaultValue;
                        }
                        for (int j = 0; j < m_exceptionLowerFreqBandModeArrayForAdaptive.Size; j++)
                        {
                            m_exceptionLowerFreqBandModeArrayForAdaptive[j].Value = m_exceptionLowerFreqBandModeArrayForAdaptive.DefaultValue;
                        }
                        // The first list gathers the adaptive bands, the second is a copy of them,
                        // and the third gathers the lower and upper narrowband intervals that are
                        // measured again after compensation.
                        List<BandExcepModeStruct> exceptionIntervalListForUpdateSweptLimit = new List<BandExcepModeStruct>();
                        List<BandExcepModeStruct> exceptionIntervalListForUpdateSweptLimitSorted = new List<BandExcepModeStruct>();
                        List<BandExcepModeStruct> exceptionIntervalListForDrawRed = new List<BandExcepModeStruct>();
                        for (int i = 0; i < adaptiveExceptionBand.Count; i++)
                        {
                            double offset = adaptiveExceptionBand[i].OffsetFreq;
                            int mode      = adaptiveExceptionBand[i].ExcepMode;
                            bool isInner  = adaptiveExceptionBand[i].IsInner;
                            double absFreq = 0.0;
                            // The sign of the offset picks the anchor: a positive offset is
                            // measured above the last carrier, and zero or a negative offset below
                            // the first. For example, -600e3 with the first carrier at 900 MHz
                            // gives 899.4 MHz.
                            if (offset > 0.0)
                            {
                                absFreq = carrFreqAllocBreakPointPlusOneFreq + offset;
                            }
                            else
                            {
                                absFreq = carrFreqAllocBreakPointFreq + offset;
                            }
                            double delta = adaptiveExceptionBand[i].DeltaPower;
                            // Each entry keeps both its absolute and its offset frequency, so the
                            // reference carrier centre can later be recovered as AbsFreq minus
                            // OfstFreq.
                            exceptionIntervalListForUpdateSweptLimit.Add(new OrfsMeasurement.BandExcepModeStruct(absFreq, offset, isInner, delta, 0.0, true, mode));
                        }
                        // The comparer puts the larger DeltaBefore first, giving a descending
                        // order by DeltaBefore.
                        exceptionIntervalListForUpdateSweptLimit.Sort((x, y) => y.DeltaBefore - x.DeltaBefore >= 0 ? 1 : -1);
                        for (int i = 0; i < exceptionIntervalListForUpdateSweptLimit.Count; i++)
                        {
                            exceptionIntervalListForUpdateSweptLimitSorted.Add(exceptionIntervalListForUpdateSweptLimit[i]);
                        }

                        // Lower-side intervals are sorted by descending offset, so for negative
                        // offsets the one nearest the first carrier comes first. For example,
                        // {-400e3, -1.2e6, -600e3} becomes {-400e3, -600e3, -1.2e6}.
                        exceptionIntervalListUpperForNarrow.Sort((x,y) => (int)(y.OffsetFreq - x.OffsetFreq));
                        // The local arrays carry the same offsets and modes as the lower parameter
                        // arrays, in the same order, for the compensation call.
                        double[] exceptionLowerFreqArrayForAdaptiveDoubleArray = new double[exceptionIntervalListUpperForNarrow.Count];
                        int[] exceptionLowerFreqModeArrayForAdaptiveArray = new int[exceptionIntervalListUpperForNarrow.Count];
                        for (int i = 0; i < exceptionIntervalListUpperForNarrow.Count; i++)
                        {
                            double offset = exceptionIntervalListUpperForNarrow[i].OffsetFreq;
                            exceptionLowerFreqArrayForAdaptiveDoubleArray[i] = offset;
                            m_exceptionLowerFreqArrayForAdaptive[i].Value = offset;

                            int mode = exceptionIntervalListUpperForNarrow[i].ExcepMode;
                            exceptionLowerFreqModeArrayForAdaptiveArray[i] = mode;
                            m_exceptionLowerFreqBandModeArrayForAdaptive[i].Value = mode;

                            // These intervals are all anchored on the first carrier, whatever the
                            // sign of the offset.
                            double          absFreq = carrFreqAllocBreakPointFreq + offset;
                            bool            isInner = exceptionIntervalListUpperForNarrow[i].IsInner;
                            double          delta   = exceptionIntervalListUpperForNarrow[i].DeltaPower;
                            exceptionIntervalListForDrawRed.Add(new OrfsMeasurement.BandExcepModeStruct(absFreq, offset, isInner, delta, 0.0, true, mode));
                        }
                        // The upper exception arrays are reset in the same way, so a shorter new
                        // list leaves defaults behind it rather than earlier offsets.
                        for (int j = 0; j < m_exceptionUpperFreqArrayForAdaptive.Size; j++)
                        {
                            m_exceptionUpperFreqArrayForAdaptive[j].Value = m_exceptionUpperFreqArrayForAdaptive.DefaultValue;
                        }
                        for (int j = 0; j < m_exceptionUpperFreqBandModeArrayForAdaptive.Size; j++)
                        {
                            m_exceptionUpperFreqBandModeArrayForAdaptive[j].Value = m_exceptionUpperFreqBandModeArrayForAdaptive.DefaultValue;
                        }
                        // Upper-side intervals are sorted by ascending offset and anchored on the
                        // last carrier. For example, {400e3, 1.2e6, 600e3} becomes {400e3, 600e3,
                        // 1.2e6}.
                        exceptionIntervalListForAdaptive.Sort((x,y) => (int)(x.OffsetFreq - y.OffsetFreq));
                        double[] exceptionUpperFreqArrayForAdaptiveDoubleArray = new double[exceptionIntervalListForAdaptive.Count];
                        int[] exceptionUpperFreqModeArrayForAdaptiveArray = new int[exceptionIntervalListForAdaptive.Count];
                        for (int i = 0; i < exceptionIntervalListForAdaptive.Count; i++)
                        {
                            double offset = exceptionIntervalListForAdaptive[i].OffsetFreq;
                            exceptionUpperFreqArrayForAdaptiveDoubleArray[i] = offset;
                            m_exceptionUpperFreqArrayForAdaptive[i].Value    = offset;

                            int mode = exceptionIntervalListForAdaptive[i].ExcepMode;
                            exceptionUpperFreqModeArrayForAdaptiveArray[i] = mode;
                            m_exceptionUpperFreqBandModeArrayForAdaptive[i].Value = mode;

                            double          absFreq = carrFreqAllocBreakPointPlusOneFreq + offset;
                            bool            isInner = exceptionIntervalListForAdaptive[i].IsInner;
                            double          delta   = exceptionIntervalListForAdaptive[i].DeltaPower;
                            exceptionIntervalListForDrawRed.Add(new OrfsMeasurement.BandExcepModeStruct(absFreq, offset, isInner, delta, 0.0, true, mode));
                        }

                        // This second wideband draw runs only after both exception parameter
                        // arrays hold the new offsets and modes, and it passes true as the last
                        // argument.
                        GenerateWidebandSweptLimitMask(
                            m_carrFreqAllocation.Value,
                            m_nonContiguousRegion.Value,
                            true,
                            true);

                        // The actual multi-carrier BTS class is read by name from the measurement
                        // data as an enum parameter and cast for the compensation call.
                        GsmMultiCarrierBtsClass actualBtsClass = (GsmMultiCarrierBtsClass)m_data.SafeGet<IEnumParameter>("ActualMCBtsClass").Value;
                        // Compensation uses the 100 kHz RBW reference power of the actual
                        // reference carrier, which the reference-power loop above filled in this
                        // case.
                        double sweptRefPower = m_sweptReferencePowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value;
                        // Both the main and the 100 kHz traces and masks are handed over together
                        // with the carrier frequencies and the lower and upper exception arrays.
                        // These must be built before this call.
                        OrfsUtil.CompensateTraceForException(
                            m_spectrumTrace,
                            m_spectrumTrace2,
                            m_limitMaskTrace,
                            m_limitMaskTrace2ForAdaptive,
                            m_btsClass.Value,
                            m_span.Value,
                            m_widebandNoise.Value,
                            m_carrFreqAllocation.Value,
                            m_nonContiguousRegion.Value,
                            m_numOfCarriers.Value,
                            m_carrFreqAllocBreakPoint.Value,
                            m_refCarrier.Value,
                            m_modAverageMethod.Value,
                            m_centerFreq.Value,
                            m_sweptStartFrequency.Value,
                            interMod3rdOrderFreqListDouble,
                            exceptionLowerFreqArrayForAdaptiveDoubleArray,
                            exceptionUpperFreqArrayForAdaptiveDoubleArray,
                            exceptionLowerFreqModeArrayForAdaptiveArray,
                            exceptionUpperFreqModeArrayForAdaptiveArray,
                            sweptRefPower,
                            actualBtsClass);

                        // The same entries are kept in two orders: sorted by ascending absolute
                        // frequency in m_freqExcepModeListForScpiIndex13, and sorted by descending
                        // DeltaBefore in m_freqExcepModeList.
                        List<BandExcepModeStruct> exceptionIntervalListForDrawRed2 = new List<BandExcepModeStruct>(exceptionIntervalListForDrawRed);
                        exceptionIntervalListForDrawRed2.Sort((x, y) => (int)(x.AbsFreq - y.AbsFreq));
                        m_freqExcepModeListForScpiIndex13 = exceptionIntervalListForDrawRed2.ToArray();

                        exceptionIntervalListForDrawRed.Sort((x, y) => y.DeltaBefore - x.DeltaBefore >= 0 ? 1 : -1);
                        m_freqExcepModeList = exceptionIntervalListForDrawRed.ToArray();


                        // Each narrowband exception is re-measured at the main-trace point nearest
                        // its absolute frequency, as trace minus the final mask. A positive
                        // difference marks it failed. Index i matches between the list and the
                        // array because ToArray copied the list in its sorted order.
                        for (int i = 0; i < exceptionIntervalListForDrawRed.Count; i++)
                        {
                            int idx = OrfsUtil.GetIndexFromBandCenterFreq(exceptionIntervalListForDrawRed[i].AbsFreq, this.m_sweptStartFrequency.Value, this.m_span.Value, this.m_spectrumTrace.Length);
                            double _delta = m_spectrumTrace[idx] - m_limitMaskTrace[idx];
                            m_freqExcepModeList[i].DeltaAfter = _delta;
                            m_freqExcepModeList[i].Failed = _delta > 0.0;
                        }

                        // Sort the narrow and wide band result
                        // Narrow Band Result
                        exceptionIntervalListForUpdateSweptLimit.AddRange(m_freqExcepModeList);
                        // The adaptive entries and the re-measured narrowband entries are merged
                        // and ordered by descending DeltaBefore. That order fills the per-band
                        // output arrays from index 0.
                        exceptionIntervalListForUpdateSweptLimit.Sort((x, y) => y.DeltaBefore - x.DeltaBefore >= 0 ? 1 : -1);
                        for (int i = 0; i < exceptionIntervalListForUpdateSweptLimit.Count; i++)
                        {
                            m_deltaBeforeArray[i].Value          = exceptionIntervalListForUpdateSweptLimit[i].DeltaBefore;
                            m_deltaAfterArray[i].Value          = exceptionIntervalListForUpdateSweptLimit[i].DeltaAfter;
                            m_limitTestResultsForAdaptive[i].Value = exceptionIntervalListForUpdateSweptLimit[i].Failed;
                            m_bandAbsCenterFreqArray[i].Value   = exceptionIntervalListForUpdateSweptLimit[i].AbsFreq;
                            m_bandOfstCenterFreqArray[i].Value  = exceptionIntervalListForUpdateSweptLimit[i].OfstFreq;
                            m_bandExceptionTypeArray[i].Value   = exceptionIntervalListForUpdateSweptLimit[i].ExcepMode;
                            m_isInnerArray[i].Value             = exceptionIntervalListForUpdateSweptLimit[i].IsInner;
                            // The reference carrier centre is recovered from the entry. For
                            // example, AbsFreq 899.4e6 with OfstFreq -600e3 gives 900e6.
                            m_refCarrCenterFreqArray[i].Value   = exceptionIntervalListForUpdateSweptLimit[i].AbsFreq - exceptionIntervalListForUpdateSweptLimit[i].OfstFreq;

                        }
                        // The published exception count is the number of narrowband entries only,
                        // although the per-band arrays above may also hold adaptive entries.
                        m_numOfExceptionPointsForAdaptive.Value = m_freqExcepModeList.Length;

                    }
                    else
                    {
                        // Before completion, only the plain wideband mask is refreshed; the
                        // exception state from the last completed sweep is left in place.
                        GenerateWidebandSweptLimitMask(
                            m_carrFreqAllocation.Value,
                            m_nonContiguousRegion.Value,
                            true,
                            false);
                    }   
                }
                else if ( m_multiCarrierLimitException.Value && m_carrFreqAllocation.Value == GsmCarrFreqAllocation.NonContiguous && m_testLimitExceptionType.Value == TestLimitExceptionType.Extended ) // Widemultipleband limit adaptive
                {                        
                    // Non-contiguous adaptive flow. Each side of the allocation gap has its own
                    // trace and adaptive mask: trace2 for the Future side and trace3 for the Past
                    // side. Both halves of each mask are drawn before the main mask is rebuilt
                    // region by region.
                    double carrFreqAllocBreakPointSpanFuture = 0.0;
                    double carrFreqAllocBreakPointSpanPast   = 0.0;
                    
                    int breakPointFuture                     = 0;
                    int numOfGuardSampleForFuture            = 0;

                    // Calculate Swept Limit Line
                    #region for 100kHz bandwidth
                    OrfsUtil.GetSpanForNonContiguousAdaptive( true, 
                            m_numOfCarriers.Value,
                            m_carrFreqAllocBreakPoint.Value, 
                            m_carrFreqAllocSeparation.Value, 
                            m_macMeas.CarrierIntervalArray.ToArray(),
                            out carrFreqAllocBreakPointSpanFuture );
                        
                    int tracePointsFuture = m_macMeas.SweptSpectrumTrace2.Length;
                    double sweptSpanFreqFuture = carrFreqAllocBreakPointSpanFuture;
                    // The sample spacing is the span over (points - 1). For example, a 2e6 Hz span
                    // with 401 points gives 5000 Hz per point. The guard count is the boundary
                    // divided by the spacing, rounded half up: a quotient of 39.6 gives 40.
                    double sweptSampleFuture = sweptSpanFreqFuture / (tracePointsFuture - 1);
                    numOfGuardSampleForFuture = (int)Math.Floor((OrfsMeasurement.CLOSE_FAR_BOUNDARY / sweptSampleFuture) + 0.5);
                    // This local table is built on every call and passed to every half-mask draw
                    // alongside the field table m_modSweptFrequencyTableForMCBTS.
                    double[,] modSweptFrequencyTableForMCBTS = new double[,] {    {0,             1},
                                                                                  {400000,       -1},
                                                                                  {600000,        1},
                                                                                  {1200000,       1}  // last point must be sufficient for displaying swept limit line
                    };

                    // The left half is drawn from point 0, with the guard counted from the left
                    // edge of the trace.
                    breakPointFuture = 0;
                    OrfsUtil.GenerateLeftHalfOfSweptLimitMask(
                            m_limitMaskTrace2ForAdaptive,
                            LimitTableMeasType.Modulation,
                            tracePointsFuture,
                            m_sweptReferencePower.Value,
                            sweptSampleFuture,
                            numOfGuardSampleForFuture,
                            breakPointFuture,
                            m_modSweptFrequencyTableForMCBTS,
                            modSweptFrequencyTableForMCBTS,
                            m_btsClass.Value,
                            m_numOfCarriers.Value,
                            this.m_GetRelLimitDelForMCForOuterAdaptive,
                            this.m_GetAbsLimitDel);

                    // The right half uses the trace length as its break point and counts the guard
                    // back from the right edge. For example, 401 points with a rounded quotient of
                    // 40 gives 361.
                    numOfGuardSampleForFuture = tracePointsFuture - (int)Math.Floor((OrfsMeasurement.CLOSE_FAR_BOUNDARY / sweptSampleFuture) + 0.5);
                    breakPointFuture = tracePointsFuture;
                    OrfsUtil.GenerateRightHalfOfSweptLimitMask(
                            m_limitMaskTrace2ForAdaptive,
                            LimitTableMeasType.Modulation,
                            tracePointsFuture,
                            m_sweptReferencePower.Value,
                            sweptSampleFuture,
                            numOfGuardSampleForFuture,
                            breakPointFuture,
                            m_modSweptFrequencyTableForMCBTS,
                            modSweptFrequencyTableForMCBTS,
                            m_btsClass.Value,
                            m_numOfCarriers.Value,
                            this.m_GetRelLimitDelForMCForOuterAdaptive,
                            this.m_GetAbsLimitDel);
                    #endregion

                    #region for 300kHz bandwidth
                    // The 300 kHz side repeats the draw on trace3 and its own span, but it draws
                    // the right half first and reuses the Future-named variables.
                    OrfsUtil.GetSpanForNonContiguousAdaptive( false, 
                        this.m_numOfCarriers.Value,
                        this.m_carrFreqAllocBreakPoint.Value,
                        this.m_carrFreqAllocSeparation.Value,
                        this.m_macMeas.CarrierIntervalArray.ToArray(),
                        out carrFreqAllocBreakPointSpanPast
                        );
                    int tracePointsPast = m_macMeas.SweptSpectrumTrace3.Length;
                    double sweptSpanFreqPast = carrFreqAllocBreakPointSpanPast;
                    double sweptSamplePast = sweptSpanFreqPast / (tracePointsPast - 1);

                    // Ceiling(x - 0.5) rounds half down, while the 100 kHz side uses Floor(x +
                    // 0.5), which rounds half up. They differ only at exact halves: for x = 2.5
                    // the results are 2 and 3.
                    numOfGuardSampleForFuture = tracePointsPast - (int)Math.Ceiling((OrfsMeasurement.CLOSE_FAR_BOUNDARY / sweptSamplePast) - 0.5);
                    breakPointFuture = tracePointsPast;
                    OrfsUtil.GenerateRightHalfOfSweptLimitMask(
                            m_limitMaskTrace3ForAdaptive,
                            LimitTableMeasType.Modulation,
                            tracePointsPast,
                            m_sweptReferencePower.Value,
                            sweptSamplePast,
                            numOfGuardSampleForFuture,
                            breakPointFuture,
                            m_modSweptFrequencyTableForMCBTS,
                            modSweptFrequencyTableForMCBTS,
                            m_btsClass.Value,
                            m_numOfCarriers.Value,
                            this.m_GetRelLimitDelForMCForOuterAdaptive,
                            this.m_GetAbsLimitDel);

                    numOfGuardSampleForFuture = (int)Math.Floor((OrfsMeasurement.CLOSE_FAR_BOUNDARY / sweptSamplePast) + 0.5);
                    breakPointFuture = 0;
                    OrfsUtil.GenerateLeftHalfOfSweptLimitMask(
                            m_limitMaskTrace3ForAdaptive,
                            LimitTableMeasType.Modulation,
                            tracePointsPast,
                            m_sweptReferencePower.Value,
                            sweptSamplePast,
                            numOfGuardSampleForFuture,
                            breakPointFuture,
                            m_modSweptFrequencyTableForMCBTS,
                            modSweptFrequencyTableForMCBTS,
                            m_btsClass.Value,
                            m_numOfCarriers.Value,
                            this.m_GetRelLimitDelForMCForOuterAdaptive,
                            this.m_GetAbsLimitDel);
                    #endregion

                    // Every point of the main mask is reset to NO_LIMIT before the Future and Past
                    // wideband regions are drawn one after the other.
                    for (int i = 0; i < m_limitMaskTrace.Length; i++)
                    {
                        m_limitMaskTrace[i] = OrfsMeasurement.NO_LIMIT;
                    }

                    GenerateWidebandSweptLimitMask(
                            GsmCarrFreqAllocation.NonContiguous,
                            NonContiguousRegion.Future,
                            false,
                            false);
                    GenerateWidebandSweptLimitMask(
                            GsmCarrFreqAllocation.NonContiguous,
                            NonContiguousRegion.Past,
                            false,
                            false);
                    // After completion, failed narrowband bands are found separately for each
                    // side, each from its own trace and adaptive mask, its own span and point
                    // count, and the shared exception cutoff.
                    if (completed)
                    {
                        // Calculate Interval List for Narrowband Test Limit Exceptions
                        List<BriroDor.MAC.Orfs.BandInfo> failedBandInfoListForNarrowAdaptiveFuture = OrfsUtil.GetFailedbandInfoListForNarrowNonCont(m_spectrumTrace2,
                                m_limitMaskTrace2ForAdaptive, carrFreqAllocBreakPointSpanFuture, tracePointsFuture,
                                this.m_numOfCarriers.Value,
                                true,
                                this.m_carrFreqAllocBreakPoint.Value, this.m_refCarrierFreqArray, this.m_refCarrier.Value, this.m_centerFreq.Value,
                                this.m_multiCarrierLimitExceptionCutOff.Value);
                        List<BriroDor.MAC.Orfs.BandInfo> failedBandInfoListForNarrowAdaptivePast = OrfsUtil.GetFailedbandInfoListForNarrowNonCont(m_spectrumTrace3,
                                m_limitMaskTrace3ForAdaptive, carrFreqAllocBreakPointSpanPast, tracePointsPast,
                                this.m_numOfCarriers.Value,
                                false,
                                this.m_carrFreqAllocBreakPoint.Value, this.m_refCarrierFreqArray, this.m_refCarrier.Value, this.m_centerFreq.Value,
                                this.m_multiCarrierLimitExceptionCutOff.Value);

                        // The wideband failures are also collected per region, so that each side's
                        // exceptions can be anchored on its own carriers.
                        List<BriroDor.MAC.Orfs.BandInfo> failedBandInfoListForWideFuture = GetFailedbandInfoListForWide(GsmCarrFreqAllocation.NonContiguous, NonContiguousRegion.Future);
                        List<BriroDor.MAC.Orfs.BandInfo> failedBandInfoListForWidePast = GetFailedbandInfoListForWide(GsmCarrFreqAllocation.NonContiguous, NonContiguousRegion.Past);
                        
                        List<FreqExcepModeStruct> adaptiveExceptionBand = new List<FreqExcepModeStruct>();
                        List<FreqExcepModeStruct> exceptionIntervalListUpperForNarrow = new List<FreqExcepModeStruct>();
                        List<FreqExcepModeStruct> exceptionIntervalListForAdaptive  = new List<FreqExcepModeStruct>();
                        List<FreqExcepModeStruct> exceptionIntervalListLowerForNarrowSweptArray = new List<FreqExcepModeStruct>();
                        List<FreqExcepModeStruct> exceptionIntervalListUpperForNarrowSweptArray = new List<FreqExcepModeStruct>();
                        // This overload also fills the outer lower and outer upper lists in
                        // addition to the three lists used by the contiguous path.
                        OrfsUtil.GetExceptionBandList(m_numOfCarriers.Value, this.m_numOfActiveCarriers, m_interMod3rdOrderFreqList,
                            m_radioBand.Value,
                            m_refCarrierFreqArray, m_carrFreqAllocBreakPoint.Value, m_refCarrier.Value, m_centerFreq.Value,
                            failedBandInfoListForNarrowAdaptiveFuture, 
                            failedBandInfoListForNarrowAdaptivePast, 
                            failedBandInfoListForWideFuture, 
                            failedBandInfoListForWidePast, 
                            adaptiveExceptionBand,
                            exceptionIntervalListUpperForNarrow, exceptionIntervalListForAdaptive,
                            exceptionIntervalListLowerForNarrowSweptArray, exceptionIntervalListUpperForNarrowSweptArray);
                        m_numOfNonExceptionPointsForAdaptive.Value = adaptiveExceptionBand.Count;

                        IntegrateNarrowbandwithWideband();

                        // There are four anchors. The carriers at breakpoint-1 and breakpoint face
                        // each other across the gap, and the first and last carriers are the outer
                        // edges. With {0, 200e3, 5e6, 5.2e6}, breakpoint 2, reference carrier 1
                        // and a 900 MHz centre, they are 900.2, 905, 900 and 905.2 MHz.
                        double carrFreqAllocBreakPointPastFreq   = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                        double carrFreqAllocBreakPointFutureFreq = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value].Value     - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                        double centerCarrierFreq                 = m_refCarrierFreqArray[0].Value                                - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                        double lastCarrierFreq                   = m_refCarrierFreqArray[m_numOfCarriers.Value - 1].Value        - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;

                        // As in the contiguous path, this copies every carrier entry as a double
                        // for the compensation call.
                        double[] interMod3rdOrderFreqListDouble = new double[m_refCarrierFreqArray.Value.Count];
                        for (int i = 0; i < m_refCarrierFreqArray.Value.Count; i++)
                        {
                            interMod3rdOrderFreqListDouble[i] = (double)m_refCarrierFreqArray[i].Value;
                        }
                        #region Clear parameters to AutoCoupled
                        for (int i = 0; i < m_exceptionLowerFreqArrayForAdaptive.Size; i++)
                        {
                            m_exceptionLowerFreqArrayForAdaptive[i].Value = m_exceptionLowerFreqArrayForAdaptive.DefaultValue;
                        }
                        for (int i = 0; i < m_exceptionLowerFreqBandModeArrayForAdaptive.Size; i++)
                        {
                            m_exceptionLowerFreqBandModeArrayForAdaptive[i].Value = m_exceptionLowerFreqBandModeArrayForAdaptive.DefaultValue;
                        }
                        #endregion
                        List<BandExcepModeStruct> exceptionIntervalListForUpdateSweptLimit = new List<BandExcepModeStruct>();
                        List<BandExcepModeStruct> exceptionIntervalListForUpdateSweptLimitSorted = new List<BandExcepModeStruct>();
                        List<BandExcepModeStruct> exceptionIntervalListForDrawRed = new List<BandExcepModeStruct>();
                        for (int i = 0; i < adaptiveExceptionBand.Count; i++)
                        {
                            double offset = adaptiveExceptionBand[i].OffsetFreq;
                            int mode      = adaptiveExceptionBand[i].ExcepMode;
                            bool isInner  = adaptiveExceptionBand[i].IsInner;
                            double absFreq = 0.0;
                            // Inner bands lie in the gap: a positive offset is measured from the
                            // carrier at breakpoint-1 and a negative one from the carrier at
                            // breakpoint. Outer bands are measured above the last carrier or below
                            // the first. With the anchors above, an inner +400e3 gives 900.6 MHz
                            // and an inner -400e3 gives 904.6 MHz.
                            if (isInner)
                            {
                                if (offset > 0.0)
                                {
                                    absFreq = carrFreqAllocBreakPointPastFreq + offset;
                                }
                                else
                                {
                                    absFreq = carrFreqAllocBreakPointFutureFreq + offset;
                                }
                            }
                            else
                            {
                                if (offset > 0.0)
                                {
                                    absFreq = lastCarrierFreq + offset;
                                }
                                else
                                {
                                    absFreq = centerCarrierFreq + offset;
                                }
                            }

                            double delta = adaptiveExceptionBand[i].DeltaPower;
                            exceptionIntervalListForUpdateSweptLimit.Add(new OrfsMeasurement.BandExcepModeStruct(absFreq, offset, isInner, delta, 0.0, true, mode));
                        }
                        exceptionIntervalListForUpdateSweptLimit.Sort((x, y) => y.DeltaBefore - x.DeltaBefore >= 0 ? 1 : -1);
                        // Only the single largest-DeltaBefore adaptive entry is kept. Math.Min
                        // makes this copy nothing when the list is empty.
                        for (int i = 0; i < Math.Min(exceptionIntervalListForUpdateSweptLimit.Count, 1); i++)
                        {
                            exceptionIntervalListForUpdateSweptLimitSorted.Add(exceptionIntervalListForUpdateSweptLimit[i]);
                        }

                        // The inner intervals on the lower group's side are sorted by descending
                        // offset and anchored on the carrier at breakpoint-1. They are staged in
                        // the lower parameter arrays for the inner mask update.
                        exceptionIntervalListUpperForNarrow.Sort((x,y) => (int)(y.OffsetFreq - x.OffsetFreq));
                        for (int i = 0; i < exceptionIntervalListUpperForNarrow.Count; i++)
                        {
                            double offset = exceptionIntervalListUpperForNarrow[i].OffsetFreq;
                            m_exceptionLowerFreqArrayForAdaptive[i].Value = offset;
                            int mode = exceptionIntervalListUpperForNarrow[i].ExcepMode;
                            m_exceptionLowerFreqBandModeArrayForAdaptive[i].Value = mode;

                            double absFreq = carrFreqAllocBreakPointPastFreq + offset;
                            bool   isInner = exceptionIntervalListUpperForNarrow[i].IsInner;
                            double delta   = exceptionIntervalListUpperForNarrow[i].DeltaPower;
                            exceptionIntervalListForDrawRed.Add(new OrfsMeasurement.BandExcepModeStruct(absFreq, offset, isInner, delta, 0.0, true, mode));
                        }
                        for (int j = 0; j < m_exceptionUpperFreqArrayForAdaptive.Size; j++)
                        {
                            m_exceptionUpperFreqArrayForAdaptive[j].Value = m_exceptionUpperFreqArrayForAdaptive.DefaultValue;
                        }
                        for (int j = 0; j < m_exceptionUpperFreqBandModeArrayForAdaptive.Size; j++)
                        {
                            m_exceptionUpperFreqBandModeArrayForAdaptive[j].Value = m_exceptionUpperFreqBandModeArrayForAdaptive.DefaultValue;
                        }
                        // The inner intervals on the upper group's side are sorted by ascending
                        // offset and anchored on the first carrier after the gap. They are staged
                        // in the upper parameter arrays.
                        exceptionIntervalListForAdaptive.Sort((x,y) => (int)(x.OffsetFreq - y.OffsetFreq));
                        for (int i = 0; i < exceptionIntervalListForAdaptive.Count; i++)
                        {
                            double offset = exceptionIntervalListForAdaptive[i].OffsetFreq;
                            m_exceptionUpperFreqArrayForAdaptive[i].Value = offset;
                            int mode = exceptionIntervalListForAdaptive[i].ExcepMode;
                            m_exceptionUpperFreqBandModeArrayForAdaptive[i].Value = mode;

                            double absFreq = carrFreqAllocBreakPointFutureFreq + offset;
                            bool   isInner = exceptionIntervalListForAdaptive[i].IsInner;
                            double delta   = exceptionIntervalListForAdaptive[i].DeltaPower;
                            exceptionIntervalListForDrawRed.Add(new OrfsMeasurement.BandExcepModeStruct(absFreq, offset, isInner, delta, 0.0, true, mode));
                        }
                        #region Update Swept Limit for Adaptive NonContiguous
                        // The inner update runs while the parameter arrays hold the gap intervals.
                        // The arrays are then reset and refilled with the outer intervals for the
                        // second, outer update.
                        SetWidebandSweptLimitMaskForExceptionForNonCont(true);
                        #endregion
                        #region Clear parameters to AutoCoupled
                        for (int i = 0; i < m_exceptionLowerFreqArrayForAdaptive.Size; i++)
                        {
                            m_exceptionLowerFreqArrayForAdaptive[i].Value = m_exceptionLowerFreqArrayForAdaptive.DefaultValue;
                        }
                        for (int i = 0; i < m_exceptionLowerFreqBandModeArrayForAdaptive.Size; i++)
                        {
                            m_exceptionLowerFreqBandModeArrayForAdaptive[i].Value = m_exceptionLowerFreqBandModeArrayForAdaptive.DefaultValue;
                        }
                        #endregion
                        
                        // Outer lower intervals are sorted by descending offset, anchored on the
                        // first carrier, and also copied into plain arrays for the compensation
                        // call.
                        exceptionIntervalListLowerForNarrowSweptArray.Sort((x,y) => (int)(y.OffsetFreq - x.OffsetFreq));
                        double[] exceptionLowerFreqArrayForAdaptiveDoubleArray = new double[exceptionIntervalListLowerForNarrowSweptArray.Count];
                        int[] exceptionLowerFreqModeArrayForAdaptiveArray = new int[exceptionIntervalListLowerForNarrowSweptArray.Count];
                        for (int i = 0; i < exceptionIntervalListLowerForNarrowSweptArray.Count; i++)
                        {
                            double offset = exceptionIntervalListLowerForNarrowSweptArray[i].OffsetFreq;
                            exceptionLowerFreqArrayForAdaptiveDoubleArray[i] = offset;
                            m_exceptionLowerFreqArrayForAdaptive[i].Value = offset;

                            int mode = exceptionIntervalListLowerForNarrowSweptArray[i].ExcepMode;
                            exceptionLowerFreqModeArrayForAdaptiveArray[i] = mode;
                            m_exceptionLowerFreqBandModeArrayForAdaptive[i].Value = mode;

                            double absFreq = centerCarrierFreq + offset;
                            bool   isInner = exceptionIntervalListLowerForNarrowSweptArray[i].IsInner;
                            double delta   = exceptionIntervalListLowerForNarrowSweptArray[i].DeltaPower;
                            exceptionIntervalListForDrawRed.Add(new OrfsMeasurement.BandExcepModeStruct(absFreq, offset, isInner, delta, 0.0, true, mode));
                        }

                        for (int j = 0; j < m_exceptionUpperFreqArrayForAdaptive.Size; j++)
                        {
                            m_exceptionUpperFreqArrayForAdaptive[j].Value = m_exceptionUpperFreqArrayForAdaptive.DefaultValue;
                        }
                        for (int j = 0; j < m_exceptionUpperFreqBandModeArrayForAdaptive.Size; j++)
                        {
                            m_exceptionUpperFreqBandModeArrayForAdaptive[j].Value = m_exceptionUpperFreqBandModeArrayForAdaptive.DefaultValue;
                        }
                        // Outer upper intervals are sorted by ascending offset, anchored on the
                        // last carrier, and copied into plain arrays for compensation.
                        exceptionIntervalListUpperForNarrowSweptArray.Sort((x,y) => (int)(x.OffsetFreq - y.OffsetFreq));
                        double[] exceptionUpperFreqArrayForAdaptiveDoubleArray = new double[exceptionIntervalListUpperForNarrowSweptArray.Count];
                        int[] exceptionUpperFreqModeArrayForAdaptiveArray = new int[exceptionIntervalListUpperForNarrowSweptArray.Count];
                        for (int i = 0; i < exceptionIntervalListUpperForNarrowSweptArray.Count; i++)
                        {
                            double offset = exceptionIntervalListUpperForNarrowSweptArray[i].OffsetFreq;
                            exceptionUpperFreqArrayForAdaptiveDoubleArray[i] = offset;
                            m_exceptionUpperFreqArrayForAdaptive[i].Value    = offset;

                            int mode = exceptionIntervalListUpperForNarrowSweptArray[i].ExcepMode;
                            exceptionUpperFreqModeArrayForAdaptiveArray[i] = mode;
                            m_exceptionUpperFreqBandModeArrayForAdaptive[i].Value = mode;

                            double absFreq = lastCarrierFreq + offset;
                            bool   isInner = exceptionIntervalListUpperForNarrowSweptArray[i].IsInner;
                            double delta   = exceptionIntervalListUpperForNarrowSweptArray[i].DeltaPower;
                            exceptionIntervalListForDrawRed.Add(new OrfsMeasurement.BandExcepModeStruct(absFreq, offset, isInner, delta, 0.0, true, mode));
                        }

                        #region Update Swept Limit for NARROW Adaptive NonContiguous
                        // This second mask update runs with the parameter arrays holding the outer
                        // intervals, which they still hold after this method returns.
                        SetWidebandSweptLimitMaskForExceptionForNonCont(false);
                        #endregion

                        // The inner lists are sorted again, now in the opposite directions to
                        // their staging order, and copied only into plain arrays; the parameter
                        // arrays keep the outer values.
                        exceptionIntervalListUpperForNarrow.Sort((x,y) => (int)(x.OffsetFreq - y.OffsetFreq));
                        double[] exceptionLowerFreqArrayForAdaptiveDoubleArrayWBN = new double[exceptionIntervalListUpperForNarrow.Count];
                        int[] exceptionLowerFreqModeArrayForAdaptiveArrayWBN = new int[exceptionIntervalListUpperForNarrow.Count];
                        for (int i = 0; i < exceptionIntervalListUpperForNarrow.Count; i++)
                        {
                            double offset = exceptionIntervalListUpperForNarrow[i].OffsetFreq;
                            exceptionLowerFreqArrayForAdaptiveDoubleArrayWBN[i] = offset;
                            int mode = exceptionIntervalListUpperForNarrow[i].ExcepMode;
                            exceptionLowerFreqModeArrayForAdaptiveArrayWBN[i] = mode;
                        }

                        exceptionIntervalListForAdaptive.Sort((x,y) => (int)(y.OffsetFreq - x.OffsetFreq));
                        double[] exceptionUpperFreqArrayForAdaptiveDoubleArrayWBN = new double[exceptionIntervalListForAdaptive.Count];
                        int[] exceptionUpperFreqModeArrayForAdaptiveArrayWBN = new int[exceptionIntervalListForAdaptive.Count];
                        for (int i = 0; i < exceptionIntervalListForAdaptive.Count; i++)
                        {
                            double offset = exceptionIntervalListForAdaptive[i].OffsetFreq;
                            exceptionUpperFreqArrayForAdaptiveDoubleArrayWBN[i] = offset;
                            int mode = exceptionIntervalListForAdaptive[i].ExcepMode;
                            exceptionUpperFreqModeArrayForAdaptiveArrayWBN[i] = mode;
                        }

                        // The actual multi-carrier BTS class and the 100 kHz reference power are
                        // obtained exactly as in the contiguous compensation.
                        GsmMultiCarrierBtsClass actualBtsClass = (GsmMultiCarrierBtsClass)(m_data.SafeGet<IEnumParameter>("ActualMCBtsClass").Value);
                        double sweptRefPower = m_sweptReferencePowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value;
                        // This call receives all three traces and masks, the inner (WBN) and outer
                        // exception arrays, and a fixed Future region.
                        OrfsUtil.CompensateNonContTraceForException(
                            m_spectrumTrace,
                            m_spectrumTrace2,
                            m_spectrumTrace3,
                            m_limitMaskTrace,
                            m_limitMaskTrace2ForAdaptive, 
                            m_limitMaskTrace3ForAdaptive, 
                            m_btsClass.Value,
                            m_span.Value,
                            m_widebandNoise.Value,
                            GsmCarrFreqAllocation.NonContiguous,
                            NonContiguousRegion.Future,
                            m_numOfCarriers.Value,
                            m_carrFreqAllocBreakPoint.Value,
                            m_refCarrier.Value,
                            m_modAverageMethod.Value,
                            m_centerFreq.Value,
                            m_sweptStartFrequency.Value,
                            interMod3rdOrderFreqListDouble,
                            exceptionLowerFreqArrayForAdaptiveDoubleArrayWBN,
                            exceptionUpperFreqArrayForAdaptiveDoubleArrayWBN,
                            exceptionLowerFreqModeArrayForAdaptiveArrayWBN,
                            exceptionUpperFreqModeArrayForAdaptiveArrayWBN,
                            exceptionLowerFreqArrayForAdaptiveDoubleArray,
                            exceptionUpperFreqArrayForAdaptiveDoubleArray,
                            exceptionLowerFreqModeArrayForAdaptiveArray,
                            exceptionUpperFreqModeArrayForAdaptiveArray,
                            sweptRefPower,
                            actualBtsClass);

                        // As in the contiguous path, one copy ordered by absolute frequency is
                        // stored for m_freqExcepModeListForScpiIndex13 and one ordered by
                        // DeltaBefore for m_freqExcepModeList.
                        List<BandExcepModeStruct> exceptionIntervalListForDrawRed2 = new List<BandExcepModeStruct>(exceptionIntervalListForDrawRed);
                        exceptionIntervalListForDrawRed2.Sort((x, y) => (int)(x.AbsFreq - y.AbsFreq));
                        m_freqExcepModeListForScpiIndex13 = exceptionIntervalListForDrawRed2.ToArray();

                        exceptionIntervalListForDrawRed.Sort((x, y) => y.DeltaBefore - x.DeltaBefore >= 0 ? 1 : -1);
                        m_freqExcepModeList = exceptionIntervalListForDrawRed.ToArray();

                        // Every staged exception band is re-measured on the main trace at its
                        // nearest point; a positive trace-minus-mask marks it failed.
                        for (int i = 0; i < exceptionIntervalListForDrawRed.Count; i++)
                        {
                            int idx = OrfsUtil.GetIndexFromBandCenterFreq(exceptionIntervalListForDrawRed[i].AbsFreq, this.m_sweptStartFrequency.Value, this.m_span.Value, this.m_spectrumTrace.Length);
                            double _delta = m_spectrumTrace[idx] - m_limitMaskTrace[idx];
                            m_freqExcepModeList[i].DeltaAfter = _delta;
                            m_freqExcepModeList[i].Failed = _delta > 0.0;
                        }

                        // Sort the narrow and wide band result
                        // Narrow Band Result
                        exceptionIntervalListForUpdateSweptLimitSorted.AddRange(m_freqExcepModeList);
                        // The per-band arrays here get at most one adaptive entry, followed by
                        // every re-measured exception entry, all in descending DeltaBefore order.
                        exceptionIntervalListForUpdateSweptLimitSorted.Sort((x, y) => y.DeltaBefore - x.DeltaBefore >= 0 ? 1 : -1);
                        for (int i = 0; i < exceptionIntervalListForUpdateSweptLimitSorted.Count; i++)
                        {
                            m_deltaBeforeArray[i].Value          = exceptionIntervalListForUpdateSweptLimitSorted[i].DeltaBefore;
                            m_deltaAfterArray[i].Value          = exceptionIntervalListForUpdateSweptLimitSorted[i].DeltaAfter;
                            m_limitTestResultsForAdaptive[i].Value = exceptionIntervalListForUpdateSweptLimitSorted[i].Failed;
                            m_bandAbsCenterFreqArray[i].Value   = exceptionIntervalListForUpdateSweptLimitSorted[i].AbsFreq;
                            m_bandOfstCenterFreqArray[i].Value  = exceptionIntervalListForUpdateSweptLimitSorted[i].OfstFreq;
                            m_bandExceptionTypeArray[i].Value   = exceptionIntervalListForUpdateSweptLimitSorted[i].ExcepMode;
                            m_isInnerArray[i].Value             = exceptionIntervalListForUpdateSweptLimitSorted[i].IsInner;
                            m_refCarrCenterFreqArray[i].Value   = exceptionIntervalListForUpdateSweptLimitSorted[i].AbsFreq - exceptionIntervalListForUpdateSweptLimitSorted[i].OfstFreq;

                        }
                        // The published count again covers only the re-measured exception entries,
                        // not the single adaptive entry.
                        m_numOfExceptionPointsForAdaptive.Value = m_freqExcepModeList.Length;
                    }
                }
                else
                {
                    // Without the contiguous or non-contiguous extended exception, wideband noise
                    // uses the plain wideband mask for the current allocation and region.
                    GenerateWidebandSweptLimitMask(
                        m_carrFreqAllocation.Value,
                        m_nonContiguousRegion.Value,
                        true,
                        false);
                }
            }
            else
            {
                // In the standard mask, the first flag turns on narrowband exceptions (no wideband
                // noise, limit exception on), and the second turns on the Multi exception (Multi
                // class, limit exception on).
                GenerateSweptLimitMask(m_limitMaskTrace, m_span.Value, m_macMeas.SweptSpectrumTrace.Length,
                    (!m_widebandNoise.Value && m_multiCarrierLimitException.Value),
                    (m_btsClass.Value == GsmBtsClass.Multi && m_multiCarrierLimitException.Value));
            }
            #endregion

            #region Calculate Limit Margin, Worst Limit Margin and Worst Frequency

            // These sentinels are beaten by the first trace point whose margin or power exceeds
            // -999. A point index of -1 means no point did.
            int worstLimitMarginPoint = -1;
            double limitMargin = -999.0;
            double maxPower = -999.0;

            #region for Errer Vector ( BandInfo ) results

            // Band info is built only for completed Multi modulation sweeps. Extended exceptions
            // choose the cont or non-cont search by allocation; otherwise wideband noise picks the
            // wide search and anything else the narrow one on the main trace and mask.
            if (m_btsClass.Value == GsmBtsClass.Multi && m_measType.Value == MeasType.Modulation && completed == true)
            {
                List<BandInfo> bandInfoList = null;
                if( m_testLimitExceptionType.Value == TestLimitExceptionType.Extended )
                {
                    if( m_carrFreqAllocation.Value == GsmCarrFreqAllocation.NonContiguous )
                        bandInfoList = GetFailedbandInfoListForNonCont();
                    else
                        bandInfoList = GetFailedbandInfoListForCont();
                }
                else if (m_widebandNoise.Value == true)
                {
                    bandInfoList = GetFailedbandInfoListForWide();
                }
                else
                {
                    bandInfoList = GetFailedbandInfoListForNarrow(m_spectrumTrace, m_limitMaskTrace, m_span.Value, m_macMeas.SweptSpectrumTrace.Length);
                }
                m_bandInfoList = bandInfoList.ToArray();
            }
            #endregion

            // One pass finds both the worst margin (trace minus mask) and the peak power. The
            // strict comparisons keep the first point on ties.
            for (int i = 0; i < m_spectrumTrace.Length; ++i)
            {
                if (m_spectrumTrace[i] - m_limitMaskTrace[i] > limitMargin)
                {
                    limitMargin = m_spectrumTrace[i] - m_limitMaskTrace[i];
                    worstLimitMarginPoint = i;
                }
                if (m_spectrumTrace[i] > maxPower)
                {
                    maxPower = m_spectrumTrace[i];
                }
            }
            // For Multi modulation with extended exceptions, the peak power is published only
            // after completion, matching when the adaptive results are produced.
            if (m_btsClass.Value == GsmBtsClass.Multi && m_measType.Value == MeasType.Modulation && m_testLimitExceptionType.Value == TestLimitExceptionType.Extended)
            {
                if (completed)
                {
                    m_sweptPeakPower.Value = maxPower;
                }
            }
            else
            {
                m_sweptPeakPower.Value = maxPower;
            }

            // The worst frequency is the start frequency plus the point index times the spacing.
            // With a 899e6 start, a 2e6 span and 401 points, the spacing is 5000 Hz and point 120
            // gives 899.6 MHz.
            double sampleSpacing = m_span.Value / (m_spectrumTrace.Length - 1);
            m_worstFrequency.Value = m_sweptStartFrequency.Value + (worstLimitMarginPoint * sampleSpacing);

            // For Multi, the worst offset is measured from the nearest carrier edge that applies.
            // When the worst frequency fits none of the tested ranges, m_worstOffsetFrequency
            // keeps its earlier value.
            if (m_btsClass.Value == GsmBtsClass.Multi)
            {
                double freqAllocBreakPointFreq;
                double freqAllocBreakPointPlusOneFreq;
                if (isMultiCarrier && m_testLimitExceptionType.Value == TestLimitExceptionType.Extended)
                {
                    // Here the BreakPoint value holds the last carrier and the PlusOne value holds
                    // the first. With {0, 600e3}, reference carrier 1 and a 900 MHz centre, a
                    // worst point at 901 MHz gives +400e3 and one at 899.4 MHz gives -600e3.
                    freqAllocBreakPointFreq = m_refCarrierFreqArray[m_numOfCarriers.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                    freqAllocBreakPointPlusOneFreq = m_refCarrierFreqArray[0].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                    if (m_carrFreqAllocation.Value == GsmCarrFreqAllocation.Contiguous)
                    {
                        if (m_worstFrequency.Value >= freqAllocBreakPointFreq)
                        {
                            m_worstOffsetFrequency.Value = m_worstFrequency.Value - freqAllocBreakPointFreq;
                        }
                        else if (m_worstFrequency.Value <= freqAllocBreakPointPlusOneFreq)
                        {
                            m_worstOffsetFrequency.Value = m_worstFrequency.Value - freqAllocBreakPointPlusOneFreq;
                        }
                    }
                    else
                    {
                        double freqAllocBreakPointPlusOneBandFreq;
                        // For non-contiguous allocation, the gap edge ranges cover half the
                        // separation each. With a 4.8e6 separation, a worst point up to 2.4 MHz
                        // above the lower group's edge carrier is measured from that carrier.
                        double freqAllocBreakPointMinusOneBandFreq = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                        freqAllocBreakPointPlusOneBandFreq = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                        if (m_worstFrequency.Value <= freqAllocBreakPointPlusOneFreq)
                        {
                            m_worstOffsetFrequency.Value = m_worstFrequency.Value - freqAllocBreakPointPlusOneFreq;
                        }
                        else if (m_worstFrequency.Value >= freqAllocBreakPointMinusOneBandFreq && m_worstFrequency.Value <= (freqAllocBreakPointMinusOneBandFreq + (m_carrFreqAllocSeparation.Value / 2.0)))
                        {
                            m_worstOffsetFrequency.Value = m_worstFrequency.Value - freqAllocBreakPointMinusOneBandFreq;
                        }
                        else if (m_worstFrequency.Value <= freqAllocBreakPointPlusOneBandFreq && m_worstFrequency.Value >= (freqAllocBreakPointPlusOneBandFreq - (m_carrFreqAllocSeparation.Value / 2.0)))
                        {
                            m_worstOffsetFrequency.Value = m_worstFrequency.Value - freqAllocBreakPointPlusOneBandFreq;
                        }
                        else if (m_worstFrequency.Value >= freqAllocBreakPointFreq)
                        {
                            m_worstOffsetFrequency.Value = m_worstFrequency.Value - freqAllocBreakPointFreq;
                        }
                    }
                }
                else if (isMultiCarrier && m_carrFreqAllocation.Value == GsmCarrFreqAllocation.NonContiguous && m_nonContiguousRegion.Value == NonContiguousRegion.Future)
                {
                    // Without extended exceptions, a non-contiguous Future region only measures
                    // offsets inside the gap, each within half a separation of its edge carrier.
                    freqAllocBreakPointFreq = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                    freqAllocBreakPointPlusOneFreq = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;

                    if (m_worstFrequency.Value >= freqAllocBreakPointPlusOneFreq && m_worstFrequency.Value <= (freqAllocBreakPointPlusOneFreq + (m_carrFreqAllocSeparation.Value / 2.0)))
                    {
                        m_worstOffsetFrequency.Value = m_worstFrequency.Value - freqAllocBreakPointPlusOneFreq;
                    }
                    else if (m_worstFrequency.Value <= freqAllocBreakPointFreq && m_worstFrequency.Value >= (freqAllocBreakPointFreq - (m_carrFreqAllocSeparation.Value / 2.0)))
                    {
                        m_worstOffsetFrequency.Value = m_worstFrequency.Value - freqAllocBreakPointFreq;
                    }
                }
                else
                {
                    // In every other Multi case, the offset is measured above the last carrier or
                    // below the first; points between them leave the offset unchanged.
                    freqAllocBreakPointFreq = m_refCarrierFreqArray[m_numOfCarriers.Value - 1].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                    freqAllocBreakPointPlusOneFreq = m_refCarrierFreqArray[0].Value - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value + m_centerFreq.Value;
                    if (m_worstFrequency.Value >= freqAllocBreakPointFreq)
                    {
                        m_worstOffsetFrequency.Value = m_worstFrequency.Value - freqAllocBreakPointFreq;
                    }
                    else if (m_worstFrequency.Value <= freqAllocBreakPointPlusOneFreq)
                    {
                        m_worstOffsetFrequency.Value = m_worstFrequency.Value - freqAllocBreakPointPlusOneFreq;
                    }
                }
            }
            else
            {
                // A non-Multi class measures the worst offset from the centre frequency.
                m_worstOffsetFrequency.Value = m_worstFrequency.Value - m_centerFreq.Value;
            }
            // The worst power is the trace level at the worst-margin point, and the
            // relative-to-limit result is the margin itself.
            m_worstPower.Value = m_spectrumTrace[worstLimitMarginPoint];
            m_worstPowerRelativeToLimit.Value = limitMargin;

            double carrRbwForWorst;
            double carrPwrForWorst;
            if (m_measType.Value == MeasType.Transient)
            {
                // For transient, the worst-point RBW is 300 kHz in auto reference mode and NaN
                // otherwise; the carrier power is always the swept reference.
                if (m_transRefPowerAuto.Value)
                    carrRbwForWorst = 300000.0;
                else
                    carrRbwForWorst = double.NaN;
                carrPwrForWorst = m_sweptReferencePower.Value;
            }
            else if (m_modRefPowerAuto.Value)
            {
                if (m_modCarrierRbwAuto.Value)
                {
                    // With auto reference power and auto RBW, 30 kHz is the starting choice before
                    // the exception and offset checks below.
                    carrRbwForWorst = 30000.0;
                    if (isMultiCarrier && m_testLimitExceptionType.Value == TestLimitExceptionType.Extended)
                    {
                        bool isFinded = false;
                        // A worst frequency within ±100 kHz of any band with an exception type
                        // above 0 forces 100 kHz. For example, a band centre at 899.4 MHz covers
                        // 899.3 to 899.5 MHz.
                        for (int i = 0; i < m_bandExceptionTypeArray.Size; i++)
                        {
                            if (m_bandExceptionTypeArray[i].Value > 0)
                            {
                                if (m_worstFrequency.Value >= m_bandAbsCenterFreqArray[i].Value - 100000.0
                                    && m_worstFrequency.Value <= m_bandAbsCenterFreqArray[i].Value + 100000.0)
                                {
                                    carrRbwForWorst = 100000.0;
                                    isFinded = true;
                                    break;
                                }
                            }
                        }
                        if (!isFinded)
                        {
                            // When no exception band covers the worst point, the RBW comes from
                            // the worst offset and the intermod offset list.
                            carrRbwForWorst = CalcModCarrRbw(m_worstOffsetFrequency.Value, m_interModOffsetFreqList);
                        }
                    }
                    else
                    {
                        carrRbwForWorst = CalcModCarrRbw(m_worstOffsetFrequency.Value, m_interModOffsetFreqList);
                    }
                    // polyspace +4 NUM.FLOAT_OBJ_DIRECT_CMP [Not a defect:Low] "Intended behaviour."
                    if (carrRbwForWorst == 300000.0)
                    {
                        carrPwrForWorst = m_sweptReferencePowerFor300kRbwArray[m_actualRefCarrier.Value - 1].Value;
                    }
                    else if (carrRbwForWorst == 100000.0)
                    {
                        carrPwrForWorst = m_sweptReferencePowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value;
                    }
                    else
                    {
                        carrPwrForWorst = m_sweptReferencePower.Value;
                    }
                }
                else
                {
                    // With auto reference power but a manual RBW, the user's RBW is reported
                    // against the swept reference power.
                    carrRbwForWorst = m_modCarrierRbw.Value;
                    carrPwrForWorst = m_sweptReferencePower.Value;
                }
            }
            else
            {
                // With manual reference power, the user's RBW and the swept reference power are
                // reported.
                carrRbwForWorst = m_modCarrierRbw.Value;
                carrPwrForWorst = m_sweptReferencePower.Value;
            }
            m_carrRbwForWorst.Value = carrRbwForWorst;
            m_carrPwrForWorst.Value = carrPwrForWorst;

            // MCBTS compensate ref power for adaptive whatever its indictement is truly adaptive or not. eg Overlay Touch Return Condition
            bool isAdaptive = m_btsClass.Value == GsmBtsClass.Multi ? true : false;
            // Multi compares the worst power with the RBW-matched carrier power; other classes use
            // the swept reference. For example, -50 dBm against -10 dBm gives -40 dB.
            double compensatedRefPower = isAdaptive ? m_carrPwrForWorst.Value : m_sweptReferencePower.Value;
            m_worstPowerRelativeToReference.Value = m_worstPower.Value - compensatedRefPower;

            // Trace slots 2 and 3 receive the main spectrum and its final limit mask as list
            // values.
            m_traceArray[2].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_spectrumTrace);
            m_traceArray[3].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_limitMaskTrace);

            #endregion

            // A positive worst margin means at least one point lies above the mask, which fails
            // the measurement.
            if(limitMargin > 0.0)
                m_passFailStatusMod[0].Value = false;

            // The overall result is taken straight from the modulation pass/fail status.
            m_passFailTotal.Value = m_passFailStatusMod[0].Value;
        }

        #endregion    
	}
}
