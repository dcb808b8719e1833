/*
 * Computes gate timing for a TDD LTE gated measurement and writes it into the data dictionary. The
 * inputs are the frame layout (cyclic prefix mode, UL/DL allocation and the special subframe
 * config), the analysis slot, the PRACH format and the gate source. AdjustGateDelay sets the gate
 * delay plus the fixed gate view sweep and start times, and AdjustGateLength sets the gate length.
 * For LTE-Advanced both methods read the allocation and special subframe config from per-carrier
 * arrays. Each method writes only when a resolver has an instigator or the caller passes
 * ignoreInstigator.
 */
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;
using System.Security.Permissions;
using Common.DR;
using BriroDor.Measurements.TddLteUtilities;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    public static class TddlteGateParamsDepInfoHelper
    {
        public static void AdjustGateDelay(IDataDictionary data, IDependencyResolver dependencyResolver, bool isLteAdv, bool ignoreInstigator = false)
        {
            // A new frame expert is built on each call, so no layout carries over between calls.
            // It must be configured with ConfigFrameType2 before any of its timings are read.
            LTEFrameTypeExpert exp = new LTEFrameTypeExpert();

            IBooleanParameter gateState = data.SafeGet<IBooleanParameter>("GateState");
            ITimeParameter gateDelay = data.SafeGet<ITimeParameter>("GateDelay");
            ITimeParameter gateSweepTime = data.SafeGet<ITimeParameter>("GateViewSweepTime");
            ITimeParameter gateStartTime = data.SafeGet<ITimeParameter>("GateViewStartTime");
            IEnumParameter gateSource = data.SafeGet<IEnumParameter>("GateSource");
            IEnumParameter linkDir = data["DemodLTELinkType"] as IEnumParameter;
            IEnumParameter slot = data["AnalysisSlot"] as IEnumParameter;
            IEnumParameter offset = data["LTEPowerMeasureInterval"] as IEnumParameter;
            IEnumParameter cpLenMode = data["PredefCpLengthMode"] as IEnumParameter;
            IEnumParameter prachFormat = data["PredefPRACHFormat"] as IEnumParameter;
            IEnumParameter syncMode = data["Periodic Timer Sync Source"] as IEnumParameter;
            IEnumParameter tddConfig = data["DemodLTEUlDlAllocation"] as IEnumParameter;
            IEnumParameter gp = data["DemodLTEDwGPUpLengthConfig"] as IEnumParameter;

            if (isLteAdv)
            {
                IEnumParameter tddConfigRelativeToCC = data["TddConfigRelativeToComponentCarrier"] as IEnumParameter;
                IEnumParameterArray modeTdd = data["ModeUlDlAlloc"] as IEnumParameterArray;
                IEnumParameterArray modeGp = data["ModeDwGPUpLenConfig"] as IEnumParameterArray;
                // The carrier selector's enum value is used as the array index, so it must fall
                // within the size of both per-carrier arrays.
                tddConfig = modeTdd[(int)tddConfigRelativeToCC.Value];
                gp = modeGp[(int)tddConfigRelativeToCC.Value];
            }

            // Stays 0 when the gate source matches neither branch below. For example, IFPower
            // gives a delay of 0 plus the fixed gate delay offset.
            double tmpValue = 0;


            // With no resolver, or no instigator and no override, nothing is written and the gate
            // parameters keep their values.
            if ((((dependencyResolver != null) && (dependencyResolver.Instigator != null))) || ignoreInstigator)
            {
                if (gateSource.Value == TriggerSource.ExtTrig || gateSource.Value == TriggerSource.FreqMask || gateSource.Value == TriggerSource.Periodic)
                {

                    // Lays out frame type 2 for the selected cyclic prefix mode from the
                    // allocation and special subframe config values. The UpPTS, DwPTS, subframe
                    // and PRACH timings read below depend on this.
                    exp[(PreCpLengthMode)cpLenMode.Value].ConfigFrameType2((int)tddConfig.Value, (int)gp.Value);
                    PRACHPreambleFormat prachFmt = (PRACHPreambleFormat)prachFormat.Value;
                    switch (prachFmt)
                    {
                        case PRACHPreambleFormat.OFF:
                            // With PRACH off the delay is the start of the analysis slot. The
                            // special cases are S0, which starts at 0, and the UpPTS and S13
                            // slots, whose start comes from the frame layout.
                            switch ((TddLteAnalysisSlotSelection)slot.Value)
                            {
                                case TddLteAnalysisSlotSelection.S0:
                                    tmpValue = 0;
                                    break;
                                case TddLteAnalysisSlotSelection.UpPTS1:
                                    tmpValue = exp[(PreCpLengthMode)cpLenMode.Value].UpPTS1Info.StartSeconds;
                                    break;
                                case TddLteAnalysisSlotSelection.S13:
                                    // S13 starts at UpPTS2 only when subframe 6 is a special
                                    // subframe. Otherwise its start is taken from element [1] of
                                    // subframe 6.
                                    if (exp[(PreCpLengthMode)cpLenMode.Value].IsSubframeUlOrDl(6) == SubframeType.S)
                                        tmpValue = exp[(PreCpLengthMode)cpLenMode.Value].UpPTS2Info.StartSeconds;
                                    else
                                        tmpValue = exp[(PreCpLengthMode)cpLenMode.Value][6][1].StartSeconds;
                                    break;
                                default:
                                    // The slot enum's integer value times 0.5 ms, in seconds. For
                                    // example, slot value 4 gives 4 × 0.0005 = 0.002 s.
                                    tmpValue = (int)slot.Value * 0.001 * 0.5;
                                    break;
                            }
                            break;


                        case PRACHPreambleFormat.P0:
                        case PRACHPreambleFormat.P1:
                        case PRACHPreambleFormat.P2:
                        case PRACHPreambleFormat.P3:
                            // Rounds the slot down to an even value, so the delay lands on the
                            // subframe boundary. For example, slot 7 gives remainder 1 and (7 − 1)
                            // × 0.0005 = 0.003 s.
                            int remainder = (int)slot.Value % 2;
                            tmpValue = ((int)slot.Value - remainder) * 0.001 * 0.5;
                            break;
                        case PRACHPreambleFormat.P4:
                            switch ((TddLteAnalysisSlotSelection)slot.Value)
                            {
                                case TddLteAnalysisSlotSelection.UpPTS1:
                                    // Format 4 starts before the end of the subframe holding
                                    // UpPTS: the end of subframe 1 minus the format 4 PRACH
                                    // offset. For S13, subframe 6 is used instead.
                                    tmpValue = exp[(PreCpLengthMode)cpLenMode.Value][1].EndSeconds - exp.PRACH[4].OffsetinSeconds;
                                    break;
                                case TddLteAnalysisSlotSelection.S13:
                                    tmpValue = exp[(PreCpLengthMode)cpLenMode.Value][6].EndSeconds - exp.PRACH[4].OffsetinSeconds;
                                    break;
                                default:
                                    // Any other analysis slot gives a fixed 1 ms delay for format
                                    // 4.
                                    tmpValue = 0.001;
                                    break;
                            }
                            break;
                        // 36.211 v11.40 3GPP Table 4.4.1-1: PRACH format type = SRS
						case PRACHPreambleFormat.SRS:
                            // Integer division maps a slot to its subframe. For example, slot 3
                            // gives subframe 1.
                            int slotNumber = (int)slot.Value / 2;  // subfrm consists of 2 slots                               
                            tmpValue = exp[(PreCpLengthMode)cpLenMode.Value][slotNumber].EndSeconds -
                                exp[(PreCpLengthMode)cpLenMode.Value][slotNumber][1][0].IntervalSeconds; //end of UlPTs  - duration of UlPTS
                            break;
						// 36.211 v11.40 3GPP Table 4.4.1-1: PRACH format type = DSRS
						case PRACHPreambleFormat.DSRS:  
                            slotNumber = (int)slot.Value / 2;  // subfrm consists of 2 slots                               
                            tmpValue = exp[(PreCpLengthMode)cpLenMode.Value][slotNumber].EndSeconds -
                                2 * exp[(PreCpLengthMode)cpLenMode.Value][slotNumber][1][0].IntervalSeconds; //subframe end time - 2 x UlPTs
                            break;
                        default:
                            // An unlisted PRACH format gets a fixed 0.5 ms delay.
                            tmpValue = 0.5 * 0.001;
                            break;
                    }
                }
                else if (gateSource.Value == TriggerSource.RFBurst && syncMode.Value == PeriodTrigSyncSource.RfBurst ||
                   gateSource.Value == TriggerSource.TdMarkerLine)
                {
                    tmpValue = 0;
                }




                // Periodic and TD marker line sources use the computed delay as is. Every other
                // source adds the fixed gate delay offset. For example, an external trigger with
                // slot 4 and PRACH off gives 0.002 s plus that offset.
                if (gateSource.Value == TriggerSource.Periodic || gateSource.Value == TriggerSource.TdMarkerLine)
                {
                    gateDelay.Value = tmpValue;
                }
                else
                {
                    gateDelay.Value = (tmpValue + StateFactoryLteModeSetup.GATE_DELAY);
                }

                // Written whenever the guard passes, whatever the gate source.
                gateSweepTime.Value = StateFactoryLteModeSetup.GATE_VIEW_SWEEP_TIME;
                gateStartTime.Value = StateFactoryLteModeSetup.GATE_VIEW_START_TIME;
            }

        }


        public static void AdjustGateLength(IDataDictionary data, IDependencyResolver dependencyResolver, bool isLteAdv, bool ignoreInstigator = false)
        {
            LTEFrameTypeExpert exp = new LTEFrameTypeExpert();
            IEnumParameter linkDir = data["DemodLTELinkType"] as IEnumParameter;
            IEnumParameter slot = data["AnalysisSlot"] as IEnumParameter;
            IIntParameter offsetParam = data["LTEPowerMeasureInterval"] as IIntParameter;
            IEnumParameter cpLenMode = data["PredefCpLengthMode"] as IEnumParameter;
            IEnumParameter tddConfig = data["DemodLTEUlDlAllocation"] as IEnumParameter;
            IEnumParameter gp = data["DemodLTEDwGPUpLengthConfig"] as IEnumParameter;
            IEnumParameter prachFormat = data["PredefPRACHFormat"] as IEnumParameter;
            IEnumParameter gateSource = data.SafeGet<IEnumParameter>("GateSource");

            ITimeParameter gateLen = data["GateLength"] as ITimeParameter;

            if (isLteAdv)
            {
                IEnumParameterArray modeTdd = data["ModeUlDlAlloc"] as IEnumParameterArray;
                IEnumParameterArray modeGp = data["ModeDwGPUpLenConfig"] as IEnumParameterArray;
                IEnumParameter tddConfigRelativeToCC = data["TddConfigRelativeToComponentCarrier"] as IEnumParameter;
                tddConfig = modeTdd[(int)tddConfigRelativeToCC.Value];
                gp = modeGp[(int)tddConfigRelativeToCC.Value];
            }

            if ((((dependencyResolver != null) && (dependencyResolver.Instigator != null))) || ignoreInstigator)
            {
                // For any other gate source the gate length is left unchanged, though the guard
                // passed.
                if (gateSource.Value == TriggerSource.ExtTrig ||
                    gateSource.Value == TriggerSource.FreqMask ||
                    gateSource.Value == TriggerSource.IFPower ||
                    gateSource.Value == TriggerSource.RFBurst ||
                    gateSource.Value == TriggerSource.TdMarkerLine ||
                    gateSource.Value == TriggerSource.Periodic)
                {
                    exp[(PreCpLengthMode)cpLenMode.Value].ConfigFrameType2((int)tddConfig.Value, (int)gp.Value);
                    int slotValue = (int)slot.Value;
                    int offsetValue = offsetParam.Value;
                    // Index of the last slot covered by the measurement interval, wrapped modulo
                    // 20 so it stays within the frame. For example, slot 18 with offset 3 gives
                    // (18 + 3 − 1) % 20 = 0.
                    int lastSymbolDuration = (slotValue + offsetValue - 1) % 20;
                    TddLteAnalysisSlotSelection lastSlot = (TddLteAnalysisSlotSelection)lastSymbolDuration;

                    // Default length is the interval count times 0.5 ms. For example, an offset of
                    // 4 gives 0.002 s. PRACH-off cases that match no condition below keep this
                    // value.
                    double gateLenTmpValue = (offsetValue * 0.001) * 0.5;
                    switch ((PRACHPreambleFormat)prachFormat.Value)
                    {
                        case PRACHPreambleFormat.OFF:
                            switch ((TddLteAnalysisSlotSelection)slot.Value)
                            {
                                case TddLteAnalysisSlotSelection.DwPTS1:
                                    // A single-slot interval starting at DwPTS1 is exactly DwPTS1
                                    // long. Longer intervals keep the default.
                                    if (offsetValue == 1)
                                    {
                                        gateLenTmpValue = exp[(PreCpLengthMode)cpLenMode.Value].DwPTS1Info.IntervalSeconds;
                                    }
                                    break;
                                case TddLteAnalysisSlotSelection.UpPTS1:
                                    double tmpIntv = exp[(PreCpLengthMode)cpLenMode.Value].UpPTS1Info.IntervalSeconds;
                                    // The interval is shortened to the UpPTS1 length plus whole
                                    // slots for the rest. For example, offset 3 gives 2 × 0.0005 s
                                    // plus the UpPTS1 interval.
                                    gateLenTmpValue = (offsetValue == 1) ? tmpIntv : ((offsetValue - 1) * 0.001) * 0.5 + tmpIntv;
                                    break;
                                case TddLteAnalysisSlotSelection.S12:
                                    // Shortened to DwPTS2 only when subframe 6 is special and the
                                    // interval is one slot.
                                    if (exp[(PreCpLengthMode)cpLenMode.Value].IsSubframeUlOrDl(6) == SubframeType.S && offsetValue == 1)
                                        gateLenTmpValue = exp[(PreCpLengthMode)cpLenMode.Value].DwPTS2Info.IntervalSeconds;
                                    break;
                                case TddLteAnalysisSlotSelection.S13:
                                    // S13 is treated as UpPTS2 only when subframe 6 is special.
                                    // Otherwise the default length stays.
                                    if (exp[(PreCpLengthMode)cpLenMode.Value].IsSubframeUlOrDl(6) == SubframeType.S)
                                    {
                                        double tmpInt = exp[(PreCpLengthMode)cpLenMode.Value].UpPTS2Info.IntervalSeconds;
                                        gateLenTmpValue = (offsetValue == 1) ? tmpInt : ((offsetValue - 1) * 0.001) * 0.5 + tmpInt;
                                    }
                                    break;
                                default:
                                    // two cases where start slot is s12 or s0, both result in gate length from either DwPTS2 or UpPTS2
                                    if (lastSlot == TddLteAnalysisSlotSelection.DwPTS1)
                                    {
                                        // subtract one  slot
                                        gateLenTmpValue = ((offsetValue - 1) * 0.001) * 0.5 +
                                            exp[(PreCpLengthMode)cpLenMode.Value].DwPTS1Info.IntervalSeconds;
                                    }
                                    else if (lastSlot == TddLteAnalysisSlotSelection.S12 && exp[(PreCpLengthMode)cpLenMode.Value].IsSubframeUlOrDl(6) == SubframeType.S)
                                    {
                                        // The last covered slot is S12 inside a special subframe
                                        // 6, so the final slot counts only as long as DwPTS2.
                                        gateLenTmpValue = ((offsetValue - 1) * 0.001) * 0.5 +
                                            exp[(PreCpLengthMode)cpLenMode.Value].DwPTS2Info.IntervalSeconds;
                                    }
                                    break;
                            }
                            break;
                        case PRACHPreambleFormat.P0:
                            // Each preamble format 0 to 4 takes its length from the PRACH table
                            // entry with the same index. The analysis slot and interval count are
                            // ignored.
                            gateLenTmpValue = exp.PRACH[0].PrachLengthinSeconds;
                            break;
                        case PRACHPreambleFormat.P1:
                            gateLenTmpValue = exp.PRACH[1].PrachLengthinSeconds;
                            break;
                        case PRACHPreambleFormat.P2:
                            gateLenTmpValue = exp.PRACH[2].PrachLengthinSeconds;
                            break;
                        case PRACHPreambleFormat.P3:
                            gateLenTmpValue = exp.PRACH[3].PrachLengthinSeconds;
                            break;
                        case PRACHPreambleFormat.P4:
                            gateLenTmpValue = exp.PRACH[4].PrachLengthinSeconds;
                            break;
                        // 36.211 v11.40 3GPP Table 4.4.1-1: PRACH format type = SRS
                        case PRACHPreambleFormat.SRS:
                            // Reads the interval of element [0][0][0] of the layout. DSRS below
                            // uses twice this value.
                            gateLenTmpValue = exp[(PreCpLengthMode)cpLenMode.Value][0][0][0].IntervalSeconds;
                            break;
                        // 36.211 v11.40 3GPP Table 4.4.1-1: PRACH format type = DSRS
                        case PRACHPreambleFormat.DSRS:
                            gateLenTmpValue = 2 * exp[(PreCpLengthMode)cpLenMode.Value][0][0][0].IntervalSeconds;
                            break;

                    }
                    // PRACH formats not listed above keep the default interval-based length.
                    gateLen.Value = gateLenTmpValue;
                }
            }
        }


    }

}
