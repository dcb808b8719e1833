/*
 * Copies the averaged values held in the m_Tmp fields into the peak-hold result objects for the
 * pilot, MAC, data, preamble and the two overall groups, all1 and all2. Most scalar results are
 * copied directly, but the max channel timing and phase offsets are skipped when they are NaN.
 * Each power-and-code quantity fills an absolute and a relative accumulator record. Those records
 * are tested against one sentinel rule and then formatted in the unit mode selected by m_MeasType.
 * Whether the data, preamble and overall groups are computed depends on the slot-type argument,
 * the PreambleMeasured variable of m_MacMeas and m_RhoOverallState; any group that is not computed
 * is set to negative infinity or Int32.MinValue.
 */
using Keysight.SA.Data;
namespace BriroDor.Measurements.RhoCdma1xev
{
    using System;
    using System.ComponentModel.Design;
    using System.Runtime;
    using BriroDor.Data;
    using BriroDor.Graph;
    using BriroDor.Hooks;
    using BriroDor.InstInterfaces;
    using BriroDor.MAC;
    using BriroDor.Measurements;
    using BriroDor.Physics;
    using BriroDor.Types;

    public partial class RhoCdma1xevResultsGenerator
    {
        #region InitScalerResultsPkHoldAverage

        /// <summary>
        /// Initialize all scaler peak hold average results ( results have uncertainty value )
        /// </summary>
        private void InitScalerResultsPkHoldAverage(bool measSlotTypeIsActive)
        {
            // Fills every peak-hold result from the averaged m_Tmp values. The pilot block must
            // run first because it sets m_peakHoldTimeOffset_pilot, which every later part reuses.
            m_sresPkHoldEvmRms_pilot.Value = m_TmpAvgEvmRmsPilot;
            // These scalar copies have no NaN or range check. Whatever value the averaging step
            // left in the m_Tmp field is written to the result unchanged, unlike the two max
            // channel offsets further down.
            m_sresPkHoldEvmPeak_pilot.Value = m_TmpAvgEvmPeakPilot;
            m_sresPkHoldMagError_pilot.Value = m_TmpAvgMagErrorPilot;
            m_sresPkHoldPhaseError_pilot.Value = m_TmpAvgPhaseErrorPilot;
            m_sresPkHoldIqOffset_pilot.Value = m_TmpAvgIqOffsetPilot;
            m_sresPkHoldFrequencyError_pilot.Value = m_TmpAvgFrequencyErrorPilot;
            // Rho is read from the m_TmpPkHold field, not from an m_TmpAvg field. Every group in
            // this method follows this same split for its rho result.
            m_sresPkHoldRho_pilot.Value = m_TmpPkHoldRhoPilot;
            // The pilot time offset is stored in a field so the MAC, data, preamble, all1 and all2
            // time offsets all report this same pilot value instead of a value of their own.
            m_peakHoldTimeOffset_pilot = m_TmpAvgTimeOffsetPilot;
            // Unlike the other results, this is overwritten on every call. Nothing here keeps the
            // earlier value.
            m_sresPkHoldTimeOffset_pilot.Value = m_peakHoldTimeOffset_pilot; //different from other results.Every time update.            
            // A NaN average leaves the previous max channel timing offset in place, so the result
            // only changes when a real number arrives.
            if(!double.IsNaN(m_TmpAvgMaxChTimingOffsetPilot))
            {
                // double.IsNaN is false for infinities, so a positive or negative infinity still
                // passes the check and is written. Only NaN is filtered out.
                m_sresPkHoldMaxChTimingOffset_pilot.Value = m_TmpAvgMaxChTimingOffsetPilot;
            }
            // Same rule as the timing offset: NaN means no update, and the last valid phase offset
            // stays.
            if(!double.IsNaN(m_TmpAvgMaxChPhaseOffsetPilot))
            {
                // When the average is NaN, nothing is written, and the result object keeps the
                // value it held before this call.
                m_sresPkHoldMaxChPhaseOffset_pilot.Value = m_TmpAvgMaxChPhaseOffsetPilot;
            }

            //Absolute:Pilot
            m_AccPkHoldAbsPkCdePilot.power = m_TmpAvgPkCdePilot;
            // Level, index and axis are copied unchanged into both the absolute and the relative
            // record. Only the power field differs between the two.
            m_AccPkHoldAbsPkCdePilot.level = m_TmpAvgPkCdeCodeLevelPilot;
            // The code index is copied as-is into both records, so the absolute and relative
            // results always name the same code.
            m_AccPkHoldAbsPkCdePilot.index = m_TmpAvgPkCdeCodeIndexPilot;
            // The code axis is stored in the record's field named phase. Every output branch below
            // reads phase back as the axis result.
            m_AccPkHoldAbsPkCdePilot.phase = m_TmpAvgPkCdeCodeAxisPilot;
            //Relative:Pilot
            m_AccPkHoldRelPkCdePilot.power = m_TmpAvgPkCdePilot / m_TmpAvgPkCdeDenominatorPilot;
            // The ratio one line up is plain double division and never throws. A zero denominator
            // with a positive power gives positive infinity, which passes the check below. A NaN
            // power or denominator gives NaN, which also passes, because every comparison with NaN
            // is false.
            m_AccPkHoldRelPkCdePilot.level = m_TmpAvgPkCdeCodeLevelPilot;
            // The index is duplicated here so the relative branches can read all four fields from
            // one record, just as the absolute branches do.
            m_AccPkHoldRelPkCdePilot.index = m_TmpAvgPkCdeCodeIndexPilot;
            m_AccPkHoldRelPkCdePilot.phase = m_TmpAvgPkCdeCodeAxisPilot;

            // A non-positive absolute power or a negative ratio cannot be shown or put through the
            // dB conversion. In that case the power reads negative infinity and the code fields
            // read Int32.MinValue, whatever the measurement type.
            if (m_AccPkHoldAbsPkCdePilot.power <= 0 || m_AccPkHoldRelPkCdePilot.power < 0)
            {
                // Both conditions are tested. For example, a positive power of 0.02 over a
                // denominator of -4 gives a ratio of -0.005, which is below zero, so the result is
                // the sentinel even though the absolute power is fine.
                m_sresPkHoldPkCDE_pilot.Value = Double.NegativeInfinity;
                // All three code fields are set alongside the power, so none of them keeps a code
                // from an earlier call next to a negative-infinity power.
                m_sresPkHoldPkCDECodeIndex_pilot.Value = Int32.MinValue;
                m_sresPkHoldPkCDECodeLevel_pilot.Value = Int32.MinValue;
                m_sresPkHoldPkCDECodeAxis_pilot.Value = Int32.MinValue;
            }
            else
            {
                // The stored value is cast to the measurement type enum. Any value that is not one
                // of the three named cases falls through to the relative log branch.
                switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                {
                    // Worked example: with an absolute power of 0.5 and
                    // m_CoefficientVoltSqrToMilliW equal to k, the result reads 0.5·k. Index,
                    // level and axis come from the absolute record.
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                        {
                            // Absolute linear is the only mode that applies
                            // m_CoefficientVoltSqrToMilliW. The log and relative modes use the
                            // unscaled power.
                            m_sresPkHoldPkCDE_pilot.Value = m_AccPkHoldAbsPkCdePilot.power * m_CoefficientVoltSqrToMilliW;
                            m_sresPkHoldPkCDECodeIndex_pilot.Value = m_AccPkHoldAbsPkCdePilot.index;
                            m_sresPkHoldPkCDECodeLevel_pilot.Value = m_AccPkHoldAbsPkCdePilot.level;
                            m_sresPkHoldPkCDECodeAxis_pilot.Value = m_AccPkHoldAbsPkCdePilot.phase;
                            break;
                        }
                    // On reaching here, the absolute power is known to be greater than zero,
                    // because the sentinel branch took every value at or below zero.
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                        {
                            // The second argument is false for absolute results and true for
                            // relative ones. This is the only difference between the absolute log
                            // and relative log conversions.
                            m_sresPkHoldPkCDE_pilot.Value = MAC.Utilities.TranslateVoltSqrToDb(m_AccPkHoldAbsPkCdePilot.power, false);
                            // In both absolute modes, the code fields come from the absolute
                            // record, even though the relative record holds identical values.
                            m_sresPkHoldPkCDECodeIndex_pilot.Value = m_AccPkHoldAbsPkCdePilot.index;
                            m_sresPkHoldPkCDECodeLevel_pilot.Value = m_AccPkHoldAbsPkCdePilot.level;
                            m_sresPkHoldPkCDECodeAxis_pilot.Value = m_AccPkHoldAbsPkCdePilot.phase;
                            break;
                        }
                    // Worked example: a peak power of 0.02 and a denominator of 4 give a ratio of
                    // 0.005, and 0.005 is the value reported.
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                        {
                            // The relative linear result is the ratio itself, with no unit
                            // coefficient applied.
                            m_sresPkHoldPkCDE_pilot.Value = m_AccPkHoldRelPkCdePilot.power;
                            // In the relative modes, the code fields are read from the relative
                            // record.
                            m_sresPkHoldPkCDECodeIndex_pilot.Value = m_AccPkHoldRelPkCdePilot.index;
                            m_sresPkHoldPkCDECodeLevel_pilot.Value = m_AccPkHoldRelPkCdePilot.level;
                            m_sresPkHoldPkCDECodeAxis_pilot.Value = m_AccPkHoldRelPkCdePilot.phase;
                            break;
                        }
                    // Relative log is shared with default, so an unexpected measurement type still
                    // produces a relative dB value rather than leaving the result unset.
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                    default:
                        {
                            // Only a ratio that is not negative reaches this conversion, because
                            // negative ratios were routed to the sentinel branch above.
                            m_sresPkHoldPkCDE_pilot.Value = MAC.Utilities.TranslateVoltSqrToDb(m_AccPkHoldRelPkCdePilot.power, true);
                            m_sresPkHoldPkCDECodeIndex_pilot.Value = m_AccPkHoldRelPkCdePilot.index;
                            m_sresPkHoldPkCDECodeLevel_pilot.Value = m_AccPkHoldRelPkCdePilot.level;
                            m_sresPkHoldPkCDECodeAxis_pilot.Value = m_AccPkHoldRelPkCdePilot.phase;
                            break;
                        }
                }
            }

            // MAC results follow the same pattern as pilot, but the time offset below is the pilot
            // value, not a MAC average.
            m_sresPkHoldEvmRms_MAC.Value = m_TmpAvgEvmRmsMac;
            // Apart from rho, each MAC scalar is a direct copy of its m_TmpAvg field, with no NaN
            // or range check.
            m_sresPkHoldEvmPeak_MAC.Value = m_TmpAvgEvmPeakMac;
            m_sresPkHoldMagError_MAC.Value = m_TmpAvgMagErrorMac;
            m_sresPkHoldPhaseError_MAC.Value = m_TmpAvgPhaseErrorMac;
            m_sresPkHoldIqOffset_MAC.Value = m_TmpAvgIqOffsetMac;
            m_sresPkHoldFrequencyError_MAC.Value = m_TmpAvgFrequencyErrorMac;
            // As for the pilot, MAC rho comes from an m_TmpPkHold field rather than an m_TmpAvg
            // field.
            m_sresPkHoldRho_MAC.Value = m_TmpPkHoldRhoMac;
            // m_peakHoldTimeOffset_pilot is assigned in the pilot block above. If this block ran
            // before it, it would report the offset left over from the previous call.
            m_sresPkHoldTimeOffset_MAC.Value = m_peakHoldTimeOffset_pilot;
            // NaN keeps the previous MAC value, as for the pilot.
            if (!double.IsNaN(m_TmpAvgMaxChTimingOffsetMac))
            {
                // Written only when the average is a number. An infinity still gets through.
                m_sresPkHoldMaxChTimingOffset_MAC.Value = m_TmpAvgMaxChTimingOffsetMac;
            }
            if(!double.IsNaN(m_TmpAvgMaxChPhaseOffsetMac))
            {
                // A NaN phase offset leaves this result as it was, separately from the timing
                // offset. One of the two may update while the other does not.
                m_sresPkHoldMaxChPhaseOffset_MAC.Value = m_TmpAvgMaxChPhaseOffsetMac;
            }

            //Absolute:MAC inactivepower
            m_AccPkHoldAbsMaxMacInactivePower.power = m_TmpAvgMaxMacInactivePower;
            // The inactive power record carries the level, index and axis of the code that holds
            // the maximum inactive power.
            m_AccPkHoldAbsMaxMacInactivePower.level = m_TmpAvgMaxMacInactiveLevel;
            // The inactive-power record stores the code index here, in the same way as the peak
            // CDE records.
            m_AccPkHoldAbsMaxMacInactivePower.index = m_TmpAvgMaxMacInactiveIndex;
            // The axis again goes into the field named phase.
            m_AccPkHoldAbsMaxMacInactivePower.phase = m_TmpAvgMaxMacInactiveAxis;
            //Relative:MAC inactivepower
            m_AccPkHoldRelMaxMacInactivePower.power = m_TmpAvgMaxMacInactivePower / m_TmpAvgMaxMacCdPowerDenominator;
            // The ratio one line up divides by m_TmpAvgMaxMacCdPowerDenominator, not by the MAC
            // peak CDE denominator used further down. The two MAC ratios therefore do not share a
            // divisor.
            m_AccPkHoldRelMaxMacInactivePower.level = m_TmpAvgMaxMacInactiveLevel;
            m_AccPkHoldRelMaxMacInactivePower.index = m_TmpAvgMaxMacInactiveIndex;
            m_AccPkHoldRelMaxMacInactivePower.phase = m_TmpAvgMaxMacInactiveAxis;
            // Same sentinel rule as the pilot CDE: a non-positive absolute power or a negative
            // ratio gives negative infinity and Int32.MinValue.
            if (m_AccPkHoldAbsMaxMacInactivePower.power <= 0 || m_AccPkHoldRelMaxMacInactivePower.power < 0)
            {
                // A maximum inactive power of exactly 0 reads negative infinity here, because the
                // check uses <= 0 for the absolute power.
                m_sresPkHoldMaxMacInactivePower.Value = Double.NegativeInfinity;
                m_sresPkHoldMaxMacInactiveIndex.Value = Int32.MinValue;
                m_sresPkHoldMaxMacInactiveLevel.Value = Int32.MinValue;
                m_sresPkHoldMaxMacInactiveAxis.Value = Int32.MinValue;
            }
            else
            {
                // The four unit modes map exactly as in the pilot CDE block. Only absolute linear
                // applies the milliwatt coefficient.
                switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                {
                    // Only absolute linear multiplies by the milliwatt coefficient.
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                        {
                            // Worked example: an inactive power of 0.2 with coefficient k reads
                            // 0.2·k.
                            m_sresPkHoldMaxMacInactivePower.Value = m_AccPkHoldAbsMaxMacInactivePower.power * m_CoefficientVoltSqrToMilliW;
                            m_sresPkHoldMaxMacInactiveIndex.Value = m_AccPkHoldAbsMaxMacInactivePower.index;
                            m_sresPkHoldMaxMacInactiveLevel.Value = m_AccPkHoldAbsMaxMacInactivePower.level;
                            m_sresPkHoldMaxMacInactiveAxis.Value = m_AccPkHoldAbsMaxMacInactivePower.phase;
                            break;
                        }
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                        {
                            // False selects the absolute form of the conversion, as in the pilot
                            // block.
                            m_sresPkHoldMaxMacInactivePower.Value = MAC.Utilities.TranslateVoltSqrToDb(m_AccPkHoldAbsMaxMacInactivePower.power, false);
                            m_sresPkHoldMaxMacInactiveIndex.Value = m_AccPkHoldAbsMaxMacInactivePower.index;
                            m_sresPkHoldMaxMacInactiveLevel.Value = m_AccPkHoldAbsMaxMacInactivePower.level;
                            m_sresPkHoldMaxMacInactiveAxis.Value = m_AccPkHoldAbsMaxMacInactivePower.phase;
                            break;
                        }
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                        {
                            // The relative linear value is reported without any coefficient or dB
                            // step.
                            m_sresPkHoldMaxMacInactivePower.Value = m_AccPkHoldRelMaxMacInactivePower.power;
                            m_sresPkHoldMaxMacInactiveIndex.Value = m_AccPkHoldRelMaxMacInactivePower.index;
                            m_sresPkHoldMaxMacInactiveLevel.Value = m_AccPkHoldRelMaxMacInactivePower.level;
                            m_sresPkHoldMaxMacInactiveAxis.Value = m_AccPkHoldRelMaxMacInactivePower.phase;
                            break;
                        }
                    // RelativeLog shares its block with default, so a measurement type value
                    // outside the enum is also reported as relative dB.
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                    default:
                        {
                            // The conversion receives a non-negative ratio, because negative
                            // ratios were diverted to the sentinel branch above.
                            m_sresPkHoldMaxMacInactivePower.Value = MAC.Utilities.TranslateVoltSqrToDb(m_AccPkHoldRelMaxMacInactivePower.power, true);
                            m_sresPkHoldMaxMacInactiveIndex.Value = m_AccPkHoldRelMaxMacInactivePower.index;
                            m_sresPkHoldMaxMacInactiveLevel.Value = m_AccPkHoldRelMaxMacInactivePower.level;
                            m_sresPkHoldMaxMacInactiveAxis.Value = m_AccPkHoldRelMaxMacInactivePower.phase;
                            break;
                        }
                }
            }
            
            //Absolute:MAC
            m_AccPkHoldAbsPkCdeMac.power = m_TmpAvgPkCdeMac;
            // MAC peak CDE is handled just like the pilot CDE, using its own denominator
            // m_TmpAvgPkCdeDenominatorMac.
            m_AccPkHoldAbsPkCdeMac.level = m_TmpAvgPkCdeCodeLevelMac;
            // The MAC peak CDE records take their index, level and axis from the MAC m_TmpAvgPkCde
            // fields, not from the inactive-power fields above.
            m_AccPkHoldAbsPkCdeMac.index = m_TmpAvgPkCdeCodeIndexMac;
            m_AccPkHoldAbsPkCdeMac.phase = m_TmpAvgPkCdeCodeAxisMac;
            //Relative: MAC
            m_AccPkHoldRelPkCdeMac.power = m_TmpAvgPkCdeMac / m_TmpAvgPkCdeDenominatorMac;
            // The relative record repeats the same code fields as the absolute record. A zero
            // denominator on the line above gives positive infinity for a positive power.
            m_AccPkHoldRelPkCdeMac.level = m_TmpAvgPkCdeCodeLevelMac;
            m_AccPkHoldRelPkCdeMac.index = m_TmpAvgPkCdeCodeIndexMac;
            m_AccPkHoldRelPkCdeMac.phase = m_TmpAvgPkCdeCodeAxisMac;

            // A non-positive or negative power gives the sentinel values, so the dB conversion is
            // never reached with such a value.
            if (m_AccPkHoldAbsPkCdeMac.power <= 0 || m_AccPkHoldRelPkCdeMac.power < 0)
            {
                // The sentinel values match those of the pilot CDE, so a caller can test every
                // group for an invalid peak CDE in the same way.
                m_sresPkHoldPkCDE_MAC.Value = Double.NegativeInfinity;
                m_sresPkHoldPkCDECodeIndex_MAC.Value = Int32.MinValue;
                m_sresPkHoldPkCDECodeLevel_MAC.Value = Int32.MinValue;
                m_sresPkHoldPkCDECodeAxis_MAC.Value = Int32.MinValue;
            }
            else
            {
                // The measurement type is cast again for each switch. Every block in one call uses
                // the same value, because nothing in this method writes to it.
                switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                {
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                        {
                            // Worked example: with a power of 0.5 and coefficient k, the result
                            // reads 0.5·k.
                            m_sresPkHoldPkCDE_MAC.Value = m_AccPkHoldAbsPkCdeMac.power * m_CoefficientVoltSqrToMilliW;
                            m_sresPkHoldPkCDECodeIndex_MAC.Value = m_AccPkHoldAbsPkCdeMac.index;
                            m_sresPkHoldPkCDECodeLevel_MAC.Value = m_AccPkHoldAbsPkCdeMac.level;
                            m_sresPkHoldPkCDECodeAxis_MAC.Value = m_AccPkHoldAbsPkCdeMac.phase;
                            break;
                        }
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                        {
                            // The absolute power reaching this dB conversion is always greater
                            // than zero.
                            m_sresPkHoldPkCDE_MAC.Value = MAC.Utilities.TranslateVoltSqrToDb(m_AccPkHoldAbsPkCdeMac.power, false);
                            m_sresPkHoldPkCDECodeIndex_MAC.Value = m_AccPkHoldAbsPkCdeMac.index;
                            m_sresPkHoldPkCDECodeLevel_MAC.Value = m_AccPkHoldAbsPkCdeMac.level;
                            m_sresPkHoldPkCDECodeAxis_MAC.Value = m_AccPkHoldAbsPkCdeMac.phase;
                            break;
                        }
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                        {
                            // Reported as the raw ratio. For example, 0.03 over 6 reads 0.005.
                            m_sresPkHoldPkCDE_MAC.Value = m_AccPkHoldRelPkCdeMac.power;
                            m_sresPkHoldPkCDECodeIndex_MAC.Value = m_AccPkHoldRelPkCdeMac.index;
                            m_sresPkHoldPkCDECodeLevel_MAC.Value = m_AccPkHoldRelPkCdeMac.level;
                            m_sresPkHoldPkCDECodeAxis_MAC.Value = m_AccPkHoldRelPkCdeMac.phase;
                            break;
                        }
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                    default:
                        {
                            // Out-of-range measurement type values also land here.
                            m_sresPkHoldPkCDE_MAC.Value = MAC.Utilities.TranslateVoltSqrToDb(m_AccPkHoldRelPkCdeMac.power, true);
                            m_sresPkHoldPkCDECodeIndex_MAC.Value = m_AccPkHoldRelPkCdeMac.index;
                            m_sresPkHoldPkCDECodeLevel_MAC.Value = m_AccPkHoldRelPkCdeMac.level;
                            m_sresPkHoldPkCDECodeAxis_MAC.Value = m_AccPkHoldRelPkCdeMac.phase;
                            break;
                        }
                }
            }

            // Data, preamble and both overall results are only computed for an active slot. Pilot
            // and MAC results above are filled for either slot type.
            if (measSlotTypeIsActive)
            {
                // These copies happen only for an active slot. In the else branch at the end of
                // the method, the same results receive negative infinity instead.
                m_sresPkHoldEvmRms_data.Value = m_TmpAvgEvmRmsData;
                m_sresPkHoldEvmPeak_data.Value = m_TmpAvgEvmPeakData;
                m_sresPkHoldMagError_data.Value = m_TmpAvgMagErrorData;
                m_sresPkHoldPhaseError_data.Value = m_TmpAvgPhaseErrorData;
                m_sresPkHoldIqOffset_data.Value = m_TmpAvgIqOffsetData;
                m_sresPkHoldFrequencyError_data.Value = m_TmpAvgFrequencyErrorData;
                // Data rho comes from the m_TmpPkHold field, the same split as for the pilot and
                // MAC.
                m_sresPkHoldRho_data.Value = m_TmpPkHoldRhoData;
                // The data time offset also reports the pilot time offset.
                m_sresPkHoldTimeOffset_data.Value = m_peakHoldTimeOffset_pilot;
                // NaN leaves the earlier data offsets unchanged.
                if(!double.IsNaN(m_TmpAvgMaxChTimingOffsetData))
                {
                    // A NaN leaves the data timing offset from the previous call in place.
                    m_sresPkHoldMaxChTimingOffset_data.Value = m_TmpAvgMaxChTimingOffsetData;
                }
                if(!double.IsNaN(m_TmpAvgMaxChPhaseOffsetData))
                {
                    // This is checked independently of the timing offset above.
                    m_sresPkHoldMaxChPhaseOffset_data.Value = m_TmpAvgMaxChPhaseOffsetData;
                }

                //Absolute:Data
                m_AccPkHoldAbsPkCdeData.power = m_TmpAvgPkCdeData;
                // The data peak CDE record is filled exactly like the pilot record, using the data
                // m_TmpAvg fields.
                m_AccPkHoldAbsPkCdeData.level = m_TmpAvgPkCdeCodeLevelData;
                m_AccPkHoldAbsPkCdeData.index = m_TmpAvgPkCdeCodeIndexData;
                // The axis is stored in the phase field.
                m_AccPkHoldAbsPkCdeData.phase = m_TmpAvgPkCdeCodeAxisData;
                //Relative: Data
                m_AccPkHoldRelPkCdeData.power = m_TmpAvgPkCdeData / m_TmpAvgPkCdeDenominatorData;
                // The relative data ratio on the line above divides by
                // m_TmpAvgPkCdeDenominatorData. A zero denominator gives positive infinity for a
                // positive power.
                m_AccPkHoldRelPkCdeData.level = m_TmpAvgPkCdeCodeLevelData;
                m_AccPkHoldRelPkCdeData.index = m_TmpAvgPkCdeCodeIndexData;
                m_AccPkHoldRelPkCdeData.phase = m_TmpAvgPkCdeCodeAxisData;

                // Same sentinel rule as the other CDE results.
                if (m_AccPkHoldAbsPkCdeData.power <= 0 || m_AccPkHoldRelPkCdeData.power < 0)
                {
                    // Reached when the absolute power is 0 or less, or when the ratio is negative.
                    m_sresPkHoldPkCDE_data.Value = Double.NegativeInfinity;
                    m_sresPkHoldPkCDECodeIndex_data.Value = Int32.MinValue;
                    m_sresPkHoldPkCDECodeLevel_data.Value = Int32.MinValue;
                    m_sresPkHoldPkCDECodeAxis_data.Value = Int32.MinValue;
                }
                else
                {
                    // The same four-way mapping as in the pilot and MAC blocks is used, with
                    // default falling into relative log.
                    switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                    {
                        case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                            {
                                // Worked example: a power of 0.4 with coefficient k reads 0.4·k.
                                m_sresPkHoldPkCDE_data.Value = m_AccPkHoldAbsPkCdeData.power * m_CoefficientVoltSqrToMilliW;
                                m_sresPkHoldPkCDECodeIndex_data.Value = m_AccPkHoldAbsPkCdeData.index;
                                m_sresPkHoldPkCDECodeLevel_data.Value = m_AccPkHoldAbsPkCdeData.level;
                                m_sresPkHoldPkCDECodeAxis_data.Value = m_AccPkHoldAbsPkCdeData.phase;
                                break;
                            }
                        case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                            {
                                // False selects the absolute dB form.
                                m_sresPkHoldPkCDE_data.Value = MAC.Utilities.TranslateVoltSqrToDb(m_AccPkHoldAbsPkCdeData.power, false);
                                m_sresPkHoldPkCDECodeIndex_data.Value = m_AccPkHoldAbsPkCdeData.index;
                                m_sresPkHoldPkCDECodeLevel_data.Value = m_AccPkHoldAbsPkCdeData.level;
                                m_sresPkHoldPkCDECodeAxis_data.Value = m_AccPkHoldAbsPkCdeData.phase;
                                break;
                            }
                        case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                            {
                                // The raw ratio is reported with no scaling.
                                m_sresPkHoldPkCDE_data.Value = m_AccPkHoldRelPkCdeData.power;
                                m_sresPkHoldPkCDECodeIndex_data.Value = m_AccPkHoldRelPkCdeData.index;
                                m_sresPkHoldPkCDECodeLevel_data.Value = m_AccPkHoldRelPkCdeData.level;
                                m_sresPkHoldPkCDECodeAxis_data.Value = m_AccPkHoldRelPkCdeData.phase;
                                break;
                            }
                        case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                        default:
                            {
                                // True selects the relative dB form. The ratio here is never
                                // negative.
                                m_sresPkHoldPkCDE_data.Value = MAC.Utilities.TranslateVoltSqrToDb(m_AccPkHoldRelPkCdeData.power, true);
                                m_sresPkHoldPkCDECodeIndex_data.Value = m_AccPkHoldRelPkCdeData.index;
                                m_sresPkHoldPkCDECodeLevel_data.Value = m_AccPkHoldRelPkCdeData.level;
                                m_sresPkHoldPkCDECodeAxis_data.Value = m_AccPkHoldRelPkCdeData.phase;
                                break;
                            }
                    }
                }

                //Absolute:Data ActivePower
                m_AccPkHoldAbsMaxDataActivePower.power = m_TmpAvgMaxDataActivePower;
                // This records the maximum active data channel along with the level, index and
                // axis of its code.
                m_AccPkHoldAbsMaxDataActivePower.level = m_TmpAvgMaxDataActiveLevel;
                // The maximum data active power record stores this code index.
                m_AccPkHoldAbsMaxDataActivePower.index = m_TmpAvgMaxDataActiveIndex;
                // The axis is stored in the phase field, as in every other record.
                m_AccPkHoldAbsMaxDataActivePower.phase = m_TmpAvgMaxDataActiveAxis;

                //Relative:Data ActivePower
                m_AccPkHoldRelMaxDataActivePower.power = m_TmpAvgMaxDataActivePower / m_TmpAvgMaxDataCdPowerDenominator;
                // The relative record duplicates the code fields of the absolute record. Its
                // ratio, on the line above, divides by m_TmpAvgMaxDataCdPowerDenominator.
                m_AccPkHoldRelMaxDataActivePower.level = m_TmpAvgMaxDataActiveLevel;
                m_AccPkHoldRelMaxDataActivePower.index = m_TmpAvgMaxDataActiveIndex;
                m_AccPkHoldRelMaxDataActivePower.phase = m_TmpAvgMaxDataActiveAxis;
                // A non-positive absolute power or a negative ratio yields negative infinity and
                // Int32.MinValue for the code fields.
                if (m_AccPkHoldAbsMaxDataActivePower.power <= 0 || m_AccPkHoldRelMaxDataActivePower.power < 0)
                {
                    // A maximum active power of 0 or less, or a negative ratio, produces these
                    // sentinels.
                    m_sresPkHoldMaxDataActivePower.Value = Double.NegativeInfinity;
                    m_sresPkHoldMaxDataActiveIndex.Value = Int32.MinValue;
                    m_sresPkHoldMaxDataActiveLevel.Value = Int32.MinValue;
                    m_sresPkHoldMaxDataActiveAxis.Value = Int32.MinValue;
                }
                else
                {
                    // Same unit mapping as the earlier blocks. Only absolute linear applies
                    // m_CoefficientVoltSqrToMilliW.
                    switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                    {
                        case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                            {
                                // Worked example: a power of 0.3 with coefficient k reads 0.3·k.
                                m_sresPkHoldMaxDataActivePower.Value = m_AccPkHoldAbsMaxDataActivePower.power * m_CoefficientVoltSqrToMilliW;
                                m_sresPkHoldMaxDataActiveIndex.Value = m_AccPkHoldAbsMaxDataActivePower.index;
                                m_sresPkHoldMaxDataActiveLevel.Value = m_AccPkHoldAbsMaxDataActivePower.level;
                                m_sresPkHoldMaxDataActiveAxis.Value = m_AccPkHoldAbsMaxDataActivePower.phase;
                                break;
                            }
                        case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                            {
                                // Absolute dB of a power known to be greater than zero.
                                m_sresPkHoldMaxDataActivePower.Value = MAC.Utilities.TranslateVoltSqrToDb(m_AccPkHoldAbsMaxDataActivePower.power, false);
                                m_sresPkHoldMaxDataActiveIndex.Value = m_AccPkHoldAbsMaxDataActivePower.index;
                                m_sresPkHoldMaxDataActiveLevel.Value = m_AccPkHoldAbsMaxDataActivePower.level;
                                m_sresPkHoldMaxDataActiveAxis.Value = m_AccPkHoldAbsMaxDataActivePower.phase;
                                break;
                            }
                        case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                            {
                                // Relative linear reports the ratio unscaled.
                                m_sresPkHoldMaxDataActivePower.Value = m_AccPkHoldRelMaxDataActivePower.power;
                                m_sresPkHoldMaxDataActiveIndex.Value = m_AccPkHoldRelMaxDataActivePower.index;
                                m_sresPkHoldMaxDataActiveLevel.Value = m_AccPkHoldRelMaxDataActivePower.level;
                                m_sresPkHoldMaxDataActiveAxis.Value = m_AccPkHoldRelMaxDataActivePower.phase;
                                break;
                            }
                        case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                        default:
                            {
                                // Default shares this block, so any unknown measurement type is
                                // reported as relative dB.
                                m_sresPkHoldMaxDataActivePower.Value = MAC.Utilities.TranslateVoltSqrToDb(m_AccPkHoldRelMaxDataActivePower.power, true);
                                m_sresPkHoldMaxDataActiveIndex.Value = m_AccPkHoldRelMaxDataActivePower.index;
                                m_sresPkHoldMaxDataActiveLevel.Value = m_AccPkHoldRelMaxDataActivePower.level;
                                m_sresPkHoldMaxDataActiveAxis.Value = m_AccPkHoldRelMaxDataActivePower.phase;
                                break;
                            }
                    }
                }

                //Absolute:Data Min ActivePower
                m_AccPkHoldAbsMinDataActivePower.power = m_TmpAvgMinDataActivePower;
                // The minimum active data channel is kept in its own pair of records, separate
                // from the maximum.
                m_AccPkHoldAbsMinDataActivePower.level = m_TmpAvgMinDataActiveLevel;
                // The minimum data active power record is filled from the m_TmpAvgMinDataActive
                // fields.
                m_AccPkHoldAbsMinDataActivePower.index = m_TmpAvgMinDataActiveIndex;
                // The axis is stored in the phase field.
                m_AccPkHoldAbsMinDataActivePower.phase = m_TmpAvgMinDataActiveAxis;
                //Relative:Data Min ActivePower
                m_AccPkHoldRelMinDataActivePower.power = m_TmpAvgMinDataActivePower / m_TmpAvgMaxDataCdPowerDenominator;
                // The relative record copies the same code fields as the absolute minimum record.
                m_AccPkHoldRelMinDataActivePower.level = m_TmpAvgMinDataActiveLevel;
                m_AccPkHoldRelMinDataActivePower.index = m_TmpAvgMinDataActiveIndex;
                m_AccPkHoldRelMinDataActivePower.phase = m_TmpAvgMinDataActiveAxis;
                // Same sentinel rule as the maximum active power.
                if (m_AccPkHoldAbsMinDataActivePower.power <= 0 || m_AccPkHoldRelMinDataActivePower.power < 0)
                {
                    // A minimum active power of exactly 0 therefore reads negative infinity, not a
                    // dB value.
                    m_sresPkHoldMinDataActivePower.Value = Double.NegativeInfinity;
                    m_sresPkHoldMinDataActiveIndex.Value = Int32.MinValue;
                    m_sresPkHoldMinDataActiveLevel.Value = Int32.MinValue;
                    m_sresPkHoldMinDataActiveAxis.Value = Int32.MinValue;
                }
                else
                {
                    // Same four-way unit mapping as for the maximum.
                    switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                    {
                        case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                            {
                                // Worked example: a minimum power of 0.1 with coefficient k reads
                                // 0.1·k.
                                m_sresPkHoldMinDataActivePower.Value = m_AccPkHoldAbsMinDataActivePower.power * m_CoefficientVoltSqrToMilliW;
                                m_sresPkHoldMinDataActiveIndex.Value = m_AccPkHoldAbsMinDataActivePower.index;
                                m_sresPkHoldMinDataActiveLevel.Value = m_AccPkHoldAbsMinDataActivePower.level;
                                m_sresPkHoldMinDataActiveAxis.Value = m_AccPkHoldAbsMinDataActivePower.phase;
                                break;
                            }
                        case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                            {
                                // False selects absolute dB.
                                m_sresPkHoldMinDataActivePower.Value = MAC.Utilities.TranslateVoltSqrToDb(m_AccPkHoldAbsMinDataActivePower.power, false);
                                m_sresPkHoldMinDataActiveIndex.Value = m_AccPkHoldAbsMinDataActivePower.index;
                                m_sresPkHoldMinDataActiveLevel.Value = m_AccPkHoldAbsMinDataActivePower.level;
                                m_sresPkHoldMinDataActiveAxis.Value = m_AccPkHoldAbsMinDataActivePower.phase;
                                break;
                            }
                        case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                            {
                                // The unscaled ratio is reported.
                                m_sresPkHoldMinDataActivePower.Value = m_AccPkHoldRelMinDataActivePower.power;
                                m_sresPkHoldMinDataActiveIndex.Value = m_AccPkHoldRelMinDataActivePower.index;
                                m_sresPkHoldMinDataActiveLevel.Value = m_AccPkHoldRelMinDataActivePower.level;
                                m_sresPkHoldMinDataActiveAxis.Value = m_AccPkHoldRelMinDataActivePower.phase;
                                break;
                            }
                        case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                        default:
                            {
                                // True selects relative dB. The ratio here is never negative.
                                m_sresPkHoldMinDataActivePower.Value = MAC.Utilities.TranslateVoltSqrToDb(m_AccPkHoldRelMinDataActivePower.power, true);
                                m_sresPkHoldMinDataActiveIndex.Value = m_AccPkHoldRelMinDataActivePower.index;
                                m_sresPkHoldMinDataActiveLevel.Value = m_AccPkHoldRelMinDataActivePower.level;
                                m_sresPkHoldMinDataActiveAxis.Value = m_AccPkHoldRelMinDataActivePower.phase;
                                break;
                            }
                    }
                }

                // The variable's value is unboxed to bool. A null or non-bool value throws here,
                // so the MAC measurement must always define PreambleMeasured.
                if ((bool)m_MacMeas.Variables["PreambleMeasured"].Value)
                {
                    // Preamble scalars are copied only when the MAC measurement reports that a
                    // preamble was measured.
                    m_sresPkHoldEvmRms_preamble.Value = m_TmpAvgEvmRmsPreamble;
                    m_sresPkHoldEvmPeak_preamble.Value = m_TmpAvgEvmPeakPreamble;
                    m_sresPkHoldMagError_preamble.Value = m_TmpAvgMagErrorPreamble;
                    m_sresPkHoldPhaseError_preamble.Value = m_TmpAvgPhaseErrorPreamble;
                    m_sresPkHoldIqOffset_preamble.Value = m_TmpAvgIqOffsetPreamble;
                    m_sresPkHoldFrequencyError_preamble.Value = m_TmpAvgFrequencyErrorPreamble;
                    // Preamble rho comes from the m_TmpPkHold field.
                    m_sresPkHoldRho_preamble.Value = m_TmpPkHoldRhoPreamble;
                    // The preamble time offset also reports the pilot time offset.
                    m_sresPkHoldTimeOffset_preamble.Value = m_peakHoldTimeOffset_pilot;
                    // NaN keeps the previous preamble offset values.
                    if (!Double.IsNaN(m_TmpAvgMaxChTimingOffsetPreamble))
                    {
                        // Double.IsNaN is the same method as double.IsNaN; only the type alias
                        // differs.
                        m_sresPkHoldMaxChTimingOffset_preamble.Value = m_TmpAvgMaxChTimingOffsetPreamble;
                    }
                    if(!Double.IsNaN(m_TmpAvgMaxChPhaseOffsetPreamble))
                    {
                        // A NaN phase offset leaves this result unchanged.
                        m_sresPkHoldMaxChPhaseOffset_preamble.Value = m_TmpAvgMaxChPhaseOffsetPreamble;
                    }

                    //Absolute:Preamble
                    m_AccPkHoldAbsPkCdePreamble.power = m_TmpAvgPkCdePreamble;
                    // The preamble peak CDE records are filled from the preamble m_TmpAvg fields.
                    m_AccPkHoldAbsPkCdePreamble.level = m_TmpAvgPkCdeCodeLevelPreamble;
                    m_AccPkHoldAbsPkCdePreamble.index = m_TmpAvgPkCdeCodeIndexPreamble;
                    // The axis is stored in the phase field.
                    m_AccPkHoldAbsPkCdePreamble.phase = m_TmpAvgPkCdeCodeAxisPreamble;
                    //Relative: Preamble
                    m_AccPkHoldRelPkCdePreamble.power = m_TmpAvgPkCdePreamble / m_tmpAvgPkCDEDenominator_preamble;
                    // The relative ratio on the line above divides by
                    // m_tmpAvgPkCDEDenominator_preamble. A zero denominator gives positive
                    // infinity for a positive power.
                    m_AccPkHoldRelPkCdePreamble.level = m_TmpAvgPkCdeCodeLevelPreamble;
                    m_AccPkHoldRelPkCdePreamble.index = m_TmpAvgPkCdeCodeIndexPreamble;
                    m_AccPkHoldRelPkCdePreamble.phase = m_TmpAvgPkCdeCodeAxisPreamble;

                    // Same sentinel rule as the other CDE results.
                    if (m_AccPkHoldAbsPkCdePreamble.power <= 0 || m_AccPkHoldRelPkCdePreamble.power < 0)
                    {
                        // Same sentinel values as the other peak CDE results.
                        m_sresPkHoldPkCDE_preamble.Value = Double.NegativeInfinity;
                        m_sresPkHoldPkCDECodeIndex_preamble.Value = Int32.MinValue;
                        m_sresPkHoldPkCDECodeLevel_preamble.Value = Int32.MinValue;
                        m_sresPkHoldPkCDECodeAxis_preamble.Value = Int32.MinValue;                        
                    }
                    else
                    {
                        // Same unit mapping as the other CDE blocks.
                        switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                        {
                            case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                                {
                                    // Worked example: a power of 0.6 with coefficient k reads
                                    // 0.6·k.
                                    m_sresPkHoldPkCDE_preamble.Value = m_AccPkHoldAbsPkCdePreamble.power * m_CoefficientVoltSqrToMilliW;
                                    m_sresPkHoldPkCDECodeIndex_preamble.Value = m_AccPkHoldAbsPkCdePreamble.index;
                                    m_sresPkHoldPkCDECodeLevel_preamble.Value = m_AccPkHoldAbsPkCdePreamble.level;
                                    m_sresPkHoldPkCDECodeAxis_preamble.Value = m_AccPkHoldAbsPkCdePreamble.phase;
                                    break;
                                }
                            case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                                {
                                    // Absolute dB of a power known to be greater than zero.
                                    m_sresPkHoldPkCDE_preamble.Value = MAC.Utilities.TranslateVoltSqrToDb(m_AccPkHoldAbsPkCdePreamble.power, false);
                                    m_sresPkHoldPkCDECodeIndex_preamble.Value = m_AccPkHoldAbsPkCdePreamble.index;
                                    m_sresPkHoldPkCDECodeLevel_preamble.Value = m_AccPkHoldAbsPkCdePreamble.level;
                                    m_sresPkHoldPkCDECodeAxis_preamble.Value = m_AccPkHoldAbsPkCdePreamble.phase;
                                    break;
                                }
                            case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                                {
                                    // The unscaled ratio is reported.
                                    m_sresPkHoldPkCDE_preamble.Value = m_AccPkHoldRelPkCdePreamble.power;
                                    m_sresPkHoldPkCDECodeIndex_preamble.Value = m_AccPkHoldRelPkCdePreamble.index;
                                    m_sresPkHoldPkCDECodeLevel_preamble.Value = m_AccPkHoldRelPkCdePreamble.level;
                                    m_sresPkHoldPkCDECodeAxis_preamble.Value = m_AccPkHoldRelPkCdePreamble.phase;
                                    break;
                                }
                            case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                            default:
                                {
                                    // Unknown measurement types also reach this relative dB
                                    // branch.
                                    m_sresPkHoldPkCDE_preamble.Value = MAC.Utilities.TranslateVoltSqrToDb(m_AccPkHoldRelPkCdePreamble.power, true);
                                    m_sresPkHoldPkCDECodeIndex_preamble.Value = m_AccPkHoldRelPkCdePreamble.index;
                                    m_sresPkHoldPkCDECodeLevel_preamble.Value = m_AccPkHoldRelPkCdePreamble.level;
                                    m_sresPkHoldPkCDECodeAxis_preamble.Value = m_AccPkHoldRelPkCdePreamble.phase;
                                    break;
                                }
                        }
                    }
                    
                }
                else
                {
                    // When no preamble was measured, its scalar results are set to negative
                    // infinity and its CDE code index and level to Int32.MinValue.
                    m_sresPkHoldEvmRms_preamble.Value = Double.NegativeInfinity;
                    // Every scalar here, including both max channel offsets, is overwritten
                    // unconditionally, so no preamble value from an earlier call remains.
                    m_sresPkHoldEvmPeak_preamble.Value = Double.NegativeInfinity;
                    m_sresPkHoldMagError_preamble.Value = Double.NegativeInfinity;
                    m_sresPkHoldPhaseError_preamble.Value = Double.NegativeInfinity;
                    m_sresPkHoldIqOffset_preamble.Value = Double.NegativeInfinity;
                    m_sresPkHoldFrequencyError_preamble.Value = Double.NegativeInfinity;
                    m_sresPkHoldRho_preamble.Value = Double.NegativeInfinity;
                    m_sresPkHoldTimeOffset_preamble.Value = Double.NegativeInfinity;
                    m_sresPkHoldMaxChTimingOffset_preamble.Value = Double.NegativeInfinity;
                    m_sresPkHoldMaxChPhaseOffset_preamble.Value = Double.NegativeInfinity;
                    // The peak CDE result is set directly. The absolute and relative preamble
                    // records keep whatever the previous call stored in them.
                    m_sresPkHoldPkCDE_preamble.Value = Double.NegativeInfinity;
                    m_sresPkHoldPkCDECodeIndex_preamble.Value = Int32.MinValue;
                    m_sresPkHoldPkCDECodeLevel_preamble.Value = Int32.MinValue;                   
                }

                // The two overall results are only filled when the overall rho state is on.
                // Otherwise every field in both is set to negative infinity.
                if (m_RhoOverallState.Value == OnOffValue.On)
                {
                    // all1 scalars are copied directly, with no NaN check.
                    m_sresPkHoldEvmRms_all1.Value = m_TmpAvgEvmRmsAll1;
                    m_sresPkHoldEvmPeak_all1.Value = m_TmpAvgEvmPeakAll1;
                    m_sresPkHoldMagError_all1.Value = m_TmpAvgMagErrorAll1;
                    m_sresPkHoldPhaseError_all1.Value = m_TmpAvgPhaseErrorAll1;
                    m_sresPkHoldIqOffset_all1.Value = m_TmpAvgIqOffsetAll1;
                    m_sresPkHoldFrequencyError_all1.Value = m_TmpAvgFrequencyErrorAll1;
                    // all1 rho comes from the m_TmpPkHold field.
                    m_sresPkHoldRho_all1.Value = m_TmpPkHoldRhoAll1;
                    // Overall results also report the pilot time offset.
                    m_sresPkHoldTimeOffset_all1.Value = m_peakHoldTimeOffset_pilot;

                    // all2 mirrors all1 and is read from the all2 fields.
                    m_sresPkHoldEvmRms_all2.Value = m_TmpAvgEvmRmsAll2;
                    m_sresPkHoldEvmPeak_all2.Value = m_TmpAvgEvmPeakAll2;
                    m_sresPkHoldMagError_all2.Value = m_TmpAvgMagErrorAll2;
                    m_sresPkHoldPhaseError_all2.Value = m_TmpAvgPhaseErrorAll2;
                    m_sresPkHoldIqOffset_all2.Value = m_TmpAvgIqOffsetAll2;
                    m_sresPkHoldFrequencyError_all2.Value = m_TmpAvgFrequencyErrorAll2;
                    m_sresPkHoldRho_all2.Value = m_TmpPkHoldRhoAll2;
                    // all2 also reports the pilot time offset.
                    m_sresPkHoldTimeOffset_all2.Value = m_peakHoldTimeOffset_pilot;
                }
                else
                {
                    // When the overall state is anything other than On, every all1 field reads
                    // negative infinity.
                    m_sresPkHoldEvmRms_all1.Value = Double.NegativeInfinity;
                    m_sresPkHoldEvmPeak_all1.Value = Double.NegativeInfinity;
                    m_sresPkHoldMagError_all1.Value = Double.NegativeInfinity;
                    m_sresPkHoldPhaseError_all1.Value = Double.NegativeInfinity;
                    m_sresPkHoldIqOffset_all1.Value = Double.NegativeInfinity;
                    m_sresPkHoldFrequencyError_all1.Value = Double.NegativeInfinity;
                    m_sresPkHoldRho_all1.Value = Double.NegativeInfinity;
                    m_sresPkHoldTimeOffset_all1.Value = Double.NegativeInfinity;

                    // The all2 fields are set to negative infinity in the same way.
                    m_sresPkHoldEvmRms_all2.Value = Double.NegativeInfinity;
                    m_sresPkHoldEvmPeak_all2.Value = Double.NegativeInfinity;
                    m_sresPkHoldMagError_all2.Value = Double.NegativeInfinity;
                    m_sresPkHoldPhaseError_all2.Value = Double.NegativeInfinity;
                    m_sresPkHoldIqOffset_all2.Value = Double.NegativeInfinity;
                    m_sresPkHoldFrequencyError_all2.Value = Double.NegativeInfinity;
                    m_sresPkHoldRho_all2.Value = Double.NegativeInfinity;
                    m_sresPkHoldTimeOffset_all2.Value = Double.NegativeInfinity;
                }
            }
            else
            {
                // In a slot that is not active, every data, preamble and overall result is set to
                // negative infinity, or to Int32.MinValue for the code index and level, so none of
                // them shows a value carried over from an earlier active slot.
                m_sresPkHoldEvmRms_data.Value = Double.NegativeInfinity;
                // These data results are the same set that the active branch writes, so every data
                // result is written on every call.
                m_sresPkHoldEvmPeak_data.Value = Double.NegativeInfinity;
                m_sresPkHoldMagError_data.Value = Double.NegativeInfinity;
                m_sresPkHoldPhaseError_data.Value = Double.NegativeInfinity;
                m_sresPkHoldIqOffset_data.Value = Double.NegativeInfinity;
                m_sresPkHoldFrequencyError_data.Value = Double.NegativeInfinity;
                m_sresPkHoldRho_data.Value = Double.NegativeInfinity;
                m_sresPkHoldTimeOffset_data.Value = Double.NegativeInfinity;
                // The max channel offsets are set here unconditionally, unlike the NaN-guarded
                // writes in the active branch.
                m_sresPkHoldMaxChPhaseOffset_data.Value = Double.NegativeInfinity;
                m_sresPkHoldMaxChTimingOffset_data.Value = Double.NegativeInfinity;
                m_sresPkHoldPkCDE_data.Value = Double.NegativeInfinity;
                // The code index is set to Int32.MinValue, matching the sentinel used elsewhere.
                m_sresPkHoldPkCDECodeIndex_data.Value = Int32.MinValue;
                m_sresPkHoldPkCDECodeLevel_data.Value = Int32.MinValue;

                // Preamble results are cleared here regardless of PreambleMeasured, because that
                // flag is only read for active slots.
                m_sresPkHoldEvmRms_preamble.Value = Double.NegativeInfinity;
                // The preamble results are set to negative infinity in this branch as well.
                m_sresPkHoldEvmPeak_preamble.Value = Double.NegativeInfinity;
                m_sresPkHoldMagError_preamble.Value = Double.NegativeInfinity;
                m_sresPkHoldPhaseError_preamble.Value = Double.NegativeInfinity;
                m_sresPkHoldIqOffset_preamble.Value = Double.NegativeInfinity;
                m_sresPkHoldFrequencyError_preamble.Value = Double.NegativeInfinity;
                m_sresPkHoldRho_preamble.Value = Double.NegativeInfinity;
                m_sresPkHoldTimeOffset_preamble.Value = Double.NegativeInfinity;
                m_sresPkHoldMaxChTimingOffset_preamble.Value = Double.NegativeInfinity;
                m_sresPkHoldMaxChPhaseOffset_preamble.Value = Double.NegativeInfinity;
                // The preamble peak CDE result reads negative infinity. The preamble records are
                // left untouched.
                m_sresPkHoldPkCDE_preamble.Value = Double.NegativeInfinity;
                m_sresPkHoldPkCDECodeIndex_preamble.Value = Int32.MinValue;
                m_sresPkHoldPkCDECodeLevel_preamble.Value = Int32.MinValue;

                // Both overall results are cleared regardless of the overall rho state for a slot
                // that is not active.
                m_sresPkHoldEvmRms_all1.Value = Double.NegativeInfinity;
                // The all1 fields are set to negative infinity in this branch too.
                m_sresPkHoldEvmPeak_all1.Value = Double.NegativeInfinity;
                m_sresPkHoldMagError_all1.Value = Double.NegativeInfinity;
                m_sresPkHoldPhaseError_all1.Value = Double.NegativeInfinity;
                m_sresPkHoldIqOffset_all1.Value = Double.NegativeInfinity;
                m_sresPkHoldFrequencyError_all1.Value = Double.NegativeInfinity;
                m_sresPkHoldRho_all1.Value = Double.NegativeInfinity;
                m_sresPkHoldTimeOffset_all1.Value = Double.NegativeInfinity;

                // The all2 fields are set to negative infinity, completing the inactive-slot
                // branch.
                m_sresPkHoldEvmRms_all2.Value = Double.NegativeInfinity;
                m_sresPkHoldEvmPeak_all2.Value = Double.NegativeInfinity;
                m_sresPkHoldMagError_all2.Value = Double.NegativeInfinity;
                m_sresPkHoldPhaseError_all2.Value = Double.NegativeInfinity;
                m_sresPkHoldIqOffset_all2.Value = Double.NegativeInfinity;
                m_sresPkHoldFrequencyError_all2.Value = Double.NegativeInfinity;
                m_sresPkHoldRho_all2.Value = Double.NegativeInfinity;
                m_sresPkHoldTimeOffset_all2.Value = Double.NegativeInfinity;                
            }
        }

        #endregion
    }
}
