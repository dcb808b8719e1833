/*
 * Derives the CCDF measurement interval and measurement offset for LTE TDD from several inputs:
 * the analysis slot, the LTE measure-interval count, the cyclic-prefix mode, the UL/DL allocation,
 * the special-subframe configuration, the PRACH format and the trigger source. Both methods read
 * every input from the data dictionary and build a fresh LTEFrameTypeExpert. Each configures the
 * expert for frame type 2 with the current allocation, then writes a time in seconds back into one
 * parameter. For LTE-Advanced, the allocation and special-subframe settings come from per-carrier
 * arrays instead of the demod parameters. Nothing is kept between calls.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.TddLteUtilities;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Ccdf
{
    public static class TddLteCcdfParamsDepInfoHelper
    {
        /// <summary>
        /// Writes the interval only when the resolver has no instigator or was started by one of
        /// the listed slot, trigger, PRACH, cyclic-prefix, special-subframe or measure-interval
        /// dependencies. It also requires an external, RF burst, periodic timer, IF burst or IF
        /// envelope trigger. Otherwise the interval keeps its value. Each slot step counts as 0.5
        /// ms (0.001 * 0.5).
        /// </summary>
        public static void AdjustMeasInterval(IDataDictionary data, IDependencyResolver dependencyResolver, bool isLteAdv)
        {
            var triggerSource = data.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            var measInterval = data.SafeGet<ITimeParameter>(NameStrings.MeasInterval);
            var expert = new LTEFrameTypeExpert();
            // These values are read later without null checks, so each key must be present with
            // the expected parameter type before this runs.
            var analysisSlot = data["AnalysisSlot"] as IEnumParameter;
            var lteMeasInt = data["LTEPowerMeasureInterval"] as IIntParameter;
            var predefCpLengthMode = data["PredefCpLengthMode"] as IEnumParameter;
            var ulDlAlloc = data["DemodLTEUlDlAllocation"] as IEnumParameter;
            var dwGPUpConfig = data["DemodLTEDwGPUpLengthConfig"] as IEnumParameter;
            var prachFormat = data["PredefPRACHFormat"] as IEnumParameter;

            if (isLteAdv)
            {
                // The carrier selected by TddConfigRelativeToComponentCarrier indexes the
                // per-carrier arrays, replacing the demod allocation and special-subframe settings
                // read above.
                var tddCfgType = data["TddConfigRelativeToComponentCarrier"] as IEnumParameter;
                var modeUlDlAlloc = data["ModeUlDlAlloc"] as IEnumParameterArray<LteUlDlAllocationType>;
                var modeDwGPUpLenConfig = data["ModeDwGPUpLenConfig"] as IEnumParameterArray<LteDwGPUpConfigType>;
                ulDlAlloc = modeUlDlAlloc[(int)tddCfgType.Value];
                dwGPUpConfig = modeDwGPUpLenConfig[(int)tddCfgType.Value];
            }

            if (dependencyResolver.Instigator == null
            || dependencyResolver.Instigator.Name == typeof(LteAnalysisTimeSlotDepInfo).Name
            || dependencyResolver.Instigator.Name == typeof(TriggerSourceDepInfo).Name
            || dependencyResolver.Instigator.Name == typeof(LtePrachFormatDepInfo).Name
            || dependencyResolver.Instigator.Name == typeof(TddltePredefCpLengthDepInfo).Name
            || dependencyResolver.Instigator.Name == typeof(TddlteDwGPUpConfigDepInfo).Name
            || dependencyResolver.Instigator.Name == typeof(LteMeasureIntervalDepInfo).Name)
            {
                if (null != triggerSource &&
                    (
                     (triggerSource.Value == TriggerSource.External1) ||
                     (triggerSource.Value == TriggerSource.External2) ||
                     (triggerSource.Value == TriggerSource.RFBurst) ||
                     (triggerSource.Value == TriggerSource.PeriodicTimer) ||
                     (triggerSource.Value == TriggerSource.IFBurst) ||
                     (triggerSource.Value == TriggerSource.IFEnvelope)
                    )
                    )
                {
                    // The fresh expert is set to the current allocation and special-subframe
                    // configuration before any slot timing is read from it.
                    expert[(PreCpLengthMode)predefCpLengthMode.Value].ConfigFrameType2((int)ulDlAlloc.Value, (int)dwGPUpConfig.Value);
                    var slotSelected = (int)analysisSlot.Value;
                    var n = lteMeasInt.Value;
                    // Gives the last slot covered by n slots starting at the selected one, wrapped
                    // to 20 slot positions. For example, slot 18 with n = 4 gives (18 + 4 - 1) %
                    // 20 = 1. Only the default branch of the OFF case uses it.
                    var endslotForm = (slotSelected + n - 1) % 20;
                    TddLteAnalysisSlotSelection endslotSelectEnum = (TddLteAnalysisSlotSelection)endslotForm;

                    // With PRACH off the interval follows the analysis slot and n. PRACH and SRS
                    // formats use a burst length that does not depend on n.
                    switch ((PRACHPreambleFormat)prachFormat.Value)
                    {
                        case PRACHPreambleFormat.OFF: //OFF
                            switch ((TddLteAnalysisSlotSelection)analysisSlot.Value)
                            {
                                case TddLteAnalysisSlotSelection.DwPTS1:
                                    // A single DwPTS1 slot takes the DwPTS1 length; more slots
                                    // take n full half-millisecond slots, so n = 3 gives 1.5 ms.
                                    if (n == 1)
                                    {
                                        measInterval.Value = expert[(PreCpLengthMode)predefCpLengthMode.Value].DwPTS1Info.IntervalSeconds;
                                    }
                                    else
                                    {
                                        measInterval.Value = lteMeasInt.Value * 0.001 * 0.5;
                                    }
                                    break;

                                case TddLteAnalysisSlotSelection.UpPTS1:
                                    if (n == 1)
                                    {
                                        measInterval.Value = expert[(PreCpLengthMode)predefCpLengthMode.Value].UpPTS1Info.IntervalSeconds;
                                    }
                                    else
                                    {
                                        // Slots after UpPTS1 add whole 0.5 ms steps to the UpPTS1
                                        // length, so n = 3 gives 1 ms plus the UpPTS1 interval.
                                        measInterval.Value = (n - 1) * 0.001 * 0.5 + expert[(PreCpLengthMode)predefCpLengthMode.Value].UpPTS1Info.IntervalSeconds;
                                    }
                                    break;

                                case TddLteAnalysisSlotSelection.S12:
                                    // S12 is treated as DwPTS2 only when subframe 6 is special in
                                    // the configured allocation. Otherwise it counts as an
                                    // ordinary slot and n * 0.5 ms applies.
                                    if (expert[(PreCpLengthMode)predefCpLengthMode.Value].IsSubframeUlOrDl(6) == SubframeType.S)
                                    {
                                        measInterval.Value = expert[(PreCpLengthMode)predefCpLengthMode.Value].DwPTS2Info.IntervalSeconds;
                                        if (n == 1)
                                        {
                                            measInterval.Value = expert[(PreCpLengthMode)predefCpLengthMode.Value].DwPTS2Info.IntervalSeconds;
                                        }
                                        else
                                        {
                                            measInterval.Value = lteMeasInt.Value * 0.001 * 0.5;
                                        }
                                    }
                                    else
                                    {
                                        measInterval.Value = lteMeasInt.Value * 0.001 * 0.5;
                                    }
                                    break;

                                case TddLteAnalysisSlotSelection.S13:
                                    // Uses the same split as S12 but with the UpPTS2 length, so n
                                    // = 2 with subframe 6 special gives 0.5 ms plus the UpPTS2
                                    // interval.
                                    if (expert[(PreCpLengthMode)predefCpLengthMode.Value].IsSubframeUlOrDl(6) == SubframeType.S)
                                    {
                                        if (n == 1)
                                        {
                                            measInterval.Value = expert[(PreCpLengthMode)predefCpLengthMode.Value].UpPTS2Info.IntervalSeconds;
                                        }
                                        else
                                        {
                                            measInterval.Value = (n - 1) * 0.001 * 0.5 + expert[(PreCpLengthMode)predefCpLengthMode.Value].UpPTS2Info.IntervalSeconds;
                                        }
                                    }
                                    else
                                    {
                                        measInterval.Value = lteMeasInt.Value * 0.001 * 0.5;
                                    }
                                    break;

                                default:
                                    // A span ending on DwPTS1, or on S12 while subframe 6 is
                                    // special, counts its last slot at the DwPTS length instead of
                                    // a full 0.5 ms. For example, n = 4 ending on DwPTS1 gives 1.5
                                    // ms plus the DwPTS1 interval. Any other end slot gives n *
                                    // 0.5 ms.
                                    if (endslotSelectEnum == TddLteAnalysisSlotSelection.DwPTS1)
                                    {
                                        measInterval.Value = (n - 1) * 0.001 * 0.5 + expert[(PreCpLengthMode)predefCpLengthMode.Value].DwPTS1Info.IntervalSeconds;
                                    }
                                    else if (endslotSelectEnum == TddLteAnalysisSlotSelection.S12)
                                    {
                                        if (expert[(PreCpLengthMode)predefCpLengthMode.Value].IsSubframeUlOrDl(6) == SubframeType.S)
                                        {
                                            measInterval.Value = (n - 1) * 0.001 * 0.5 + expert[(PreCpLengthMode)predefCpLengthMode.Value].DwPTS2Info.IntervalSeconds;
                                        }
                                        else
                                        {
                                            measInterval.Value = lteMeasInt.Value * 0.001 * 0.5;
                                        }
                                    }
                                    else
                                    {
                                        measInterval.Value = lteMeasInt.Value * 0.001 * 0.5;
                                    }
                                    break;
                            }
                            break;

                        case PRACHPreambleFormat.P0:
                            // Preamble formats 0 to 4 use the PRACH burst length that the expert
                            // holds at the matching index.
                            measInterval.Value = expert.PRACH[0].PrachLengthinSeconds;
                            break;

                        case PRACHPreambleFormat.P1:
                            measInterval.Value = expert.PRACH[1].PrachLengthinSeconds;
                            break;

                        case PRACHPreambleFormat.P2:
                            measInterval.Value = expert.PRACH[2].PrachLengthinSeconds;
                            break;

                        case PRACHPreambleFormat.P3:
                            measInterval.Value = expert.PRACH[3].PrachLengthinSeconds;
                            break;

                        case PRACHPreambleFormat.P4:
                            measInterval.Value = expert.PRACH[4].PrachLengthinSeconds;
                            break;

                        case PRACHPreambleFormat.SRS:
                            // SRS uses the interval of element [0][0][0] for the current
                            // cyclic-prefix mode, and DSRS below doubles that interval.
                            measInterval.Value = expert[(PreCpLengthMode)predefCpLengthMode.Value][0][0][0].IntervalSeconds;
                            break;

                        case PRACHPreambleFormat.DSRS:
                            measInterval.Value = 2 * expert[(PreCpLengthMode)predefCpLengthMode.Value][0][0][0].IntervalSeconds;
                            break;

                        default:
                            // Any other format falls back to a single 0.5 ms slot.
                            measInterval.Value = 0.5 * 0.001;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the offset from the frame start for External1, External2 and IF burst triggers.
        /// It sets the offset to periodTrigOffset for a periodic timer synced to frame phase, and
        /// leaves it unchanged for every other trigger source. Unlike AdjustMeasInterval, it runs
        /// whatever the resolver's instigator is.
        /// </summary>
        public static void AdjustMeasOffset(IDataDictionary data, IDependencyResolver dependencyResolver, bool isLteAdv)
        {
            var measOffset = data.SafeGet<ITimeParameter>("LTETDD_CCDF_Meas_Meas Offset");
            var triggerSource = data.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            var expert = new LTEFrameTypeExpert();
            var analysisSlot = data["AnalysisSlot"] as IEnumParameter;
            var predefCpLengthMode = data["PredefCpLengthMode"] as IEnumParameter;
            var ulDlAlloc = data["DemodLTEUlDlAllocation"] as IEnumParameter;
            var dwGPUpConfig = data["DemodLTEDwGPUpLengthConfig"] as IEnumParameter;
            var prachFormat = data["PredefPRACHFormat"] as IEnumParameter;
            var ptSyncSource = data["Periodic Timer Sync Source"] as IEnumParameter;
            // Never changes from 0; it is the offset written in the periodic-timer frame-phase
            // case.
            double periodTrigOffset = 0;

            if (isLteAdv)
            {
                var tddCfgType = data["TddConfigRelativeToComponentCarrier"] as IEnumParameter;
                var modeUlDlAlloc = data["ModeUlDlAlloc"] as IEnumParameterArray<LteUlDlAllocationType>;
                var modeDwGPUpLenConfig = data["ModeDwGPUpLenConfig"] as IEnumParameterArray<LteDwGPUpConfigType>;
                ulDlAlloc = modeUlDlAlloc[(int)tddCfgType.Value];
                dwGPUpConfig = modeDwGPUpLenConfig[(int)tddCfgType.Value];
            }

            if ((triggerSource.Value == TriggerSource.External1) ||
                (triggerSource.Value == TriggerSource.External2) ||
                (triggerSource.Value == TriggerSource.IFBurst))
            {
                expert[(PreCpLengthMode)predefCpLengthMode.Value].ConfigFrameType2((int)ulDlAlloc.Value, (int)dwGPUpConfig.Value);
                PRACHPreambleFormat format = (PRACHPreambleFormat)prachFormat.Value;
                switch (format)
                {
                    case PRACHPreambleFormat.OFF:
                        switch ((TddLteAnalysisSlotSelection)analysisSlot.Value)
                        {
                            case TddLteAnalysisSlotSelection.UpPTS1:
                                // UpPTS1 and S13 take their start time from the expert. When
                                // subframe 6 is not special, S13 uses the start of element 1 of
                                // entry 6.
                                measOffset.Value = expert[(PreCpLengthMode)predefCpLengthMode.Value].UpPTS1Info.StartSeconds;
                                break;

                            case TddLteAnalysisSlotSelection.S13:
                                if (expert[(PreCpLengthMode)predefCpLengthMode.Value].IsSubframeUlOrDl(6) == SubframeType.S)
                                {
                                    measOffset.Value = expert[(PreCpLengthMode)predefCpLengthMode.Value].UpPTS2Info.StartSeconds;
                                }
                                else
                                {
                                    measOffset.Value = expert[(PreCpLengthMode)predefCpLengthMode.Value][6][1].StartSeconds;
                                }
                                break;

                            default:
                                // Other slots start at slot * 0.5 ms, so slot 5 gives 2.5 ms.
                                measOffset.Value = (int)analysisSlot.Value * 0.001 * 0.5;
                                break;
                        }
                        break;

                    case PRACHPreambleFormat.P0:
                    case PRACHPreambleFormat.P1:
                    case PRACHPreambleFormat.P2:
                    case PRACHPreambleFormat.P3:
                        // Formats 0 to 3 round an odd slot down to the even slot before it, so
                        // slots 6 and 7 both give 3 ms.
                        int remainder = ((int)analysisSlot.Value) % 2;
                        measOffset.Value = ((int)analysisSlot.Value - remainder) * 0.001 * 0.5;
                        break;

                    case PRACHPreambleFormat.P4:
                        switch ((TddLteAnalysisSlotSelection)analysisSlot.Value)
                        {
                            case TddLteAnalysisSlotSelection.UpPTS1:
                                // Format 4 sets the offset before the end of entry 1 for UpPTS1,
                                // or entry 6 for S13, by the PRACH[4] offset. Other slots use a
                                // fixed 1 ms.
                                measOffset.Value = expert[(PreCpLengthMode)predefCpLengthMode.Value][1].EndSeconds - expert.PRACH[4].OffsetinSeconds;
                                break;

                            case TddLteAnalysisSlotSelection.S13:
                                measOffset.Value = expert[(PreCpLengthMode)predefCpLengthMode.Value][6].EndSeconds - expert.PRACH[4].OffsetinSeconds;
                                break;

                            default:
                                measOffset.Value = 0.0005 * 2;
                                break;
                        }
                        break;

                    case PRACHPreambleFormat.SRS:
                        // Integer division maps slots 2k and 2k + 1 to entry k, so slot 5 maps to
                        // entry 2. The offset is that entry's end minus the interval of its
                        // element [1][0], and DSRS subtracts twice that interval.
                        var slot = (int)analysisSlot.Value / 2;
                        measOffset.Value = expert[(PreCpLengthMode)predefCpLengthMode.Value][slot].EndSeconds - expert[(PreCpLengthMode)predefCpLengthMode.Value][slot][1][0].IntervalSeconds;
                        break;

                    case PRACHPreambleFormat.DSRS:
                        var slot1 = (int)analysisSlot.Value / 2;
                        measOffset.Value = expert[(PreCpLengthMode)predefCpLengthMode.Value][slot1].EndSeconds - expert[(PreCpLengthMode)predefCpLengthMode.Value][slot1][1][0].IntervalSeconds * 2;
                        break;

                    default:
                        // Other formats use a fixed 0.5 ms.
                        measOffset.Value = 0.0005;
                        break;
                }
            }
            else if (triggerSource.Value == TriggerSource.PeriodicTimer &&
                    (BriroDor.Types.PeriodTrigSyncSource)ptSyncSource.Value == BriroDor.Types.PeriodTrigSyncSource.FramePhase)
            {
                measOffset.Value = periodTrigOffset;
            }
        }
    }
}
