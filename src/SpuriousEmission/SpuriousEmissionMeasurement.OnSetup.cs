/*
 * Sets up and runs a spurious-emission acquisition by moving settings from the parameter
 * dictionary into the measurement's engine. OnSetup clears markers and works out a power level
 * from the detected burst peak, from automatic attenuation or from power ranging. Then, holding
 * the shared data-object lock, it copies the gate, trigger, attenuation, gate-view and sweep
 * settings into the engine. It also builds one RangeParameters entry per enabled range, together
 * with that range's limit line and a merged limit line. The engine's Setup runs after the lock is
 * released, and OnAcquisition relies on the range list built here: it picks the range index from
 * the set-point counter, sets the average count and executes.
 */
using System;
using System.Xml.Serialization;

using System.ComponentModel;
using System.Collections;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;

using Keysight.SA.Data;

using BriroDor.MAC.PhysicsEnums;
using static BriroDor.MAC.SpuriousEmission;
using static BriroDor.MAC.Utilities;
using BriroDor.Utils;
using BriroDor.Types;

using BriroDor.MAC;

using BriroDor.GpsaTypes;

using Agilent.Common.MemoryManager;
using BriroDor.Dsp;

using Agilent.Physics;
using BriroDor.Data;
using GateControl = BriroDor.Types.GateControl;
using GatePolarity = BriroDor.MAC.PhysicsEnums.GatePolarity;
using GateSource = BriroDor.MAC.PhysicsEnums.GateSource;
using PeriodTrigSyncSource = BriroDor.Types.PeriodTrigSyncSource;
using BriroDor.Measurements.Misc;
using LOMode = BriroDor.MAC.PhysicsEnums.LOMode;


namespace BriroDor.Measurements.SpuriousEmission
{
    public partial class SpuriousEmissionMeasurement : MeasurementBase, IResultRecords
    {
        /// <summary>
        /// Resets result state and loads every engine setting that one pass over the enabled ranges
        /// needs. The engine's Setup is called last, so all property writes have landed before it
        /// runs.
        /// </summary>
        protected override void OnSetup()
        {
            m_markerDataHandler.MarkerAllOff();
            // Results from the previous pass are marked stale; nothing here sets this back to
            // true.
            m_isResultsReady = false;
            //IF Gain
            InputOutputUtility.SetOutputValues(_dataDictionary, m_spuriousEmissionEngine);
            // The detected burst peak is the default power level; the Auto and power-ranging
            // branches below replace it with their own result.
            var powLevel = _dataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");

            //检查输入模式是否设置为Auto，如果是自动则根据当前的峰值功率进行衰减器设置
            var inputMode = _dataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");

            if ((ManualAutoOff)inputMode.Value == ManualAutoOff.Auto) //Auto
            {
                // In Auto mode, AutoAtten picks the attenuation, and its return value is passed on
                // to the trigger setup.
                powLevel = AutoAtten();
            }
            else if (((ManualAutoOff)inputMode.Value != ManualAutoOff.Manual) && IoUtils.RFInputPowerRangingAvailable)
            {
                // auto power ranging
                powLevel = AutoPowerRanging();
            }

            // The dictionary reads and engine writes share one lock on the global SyncRoot, so
            // other code holding that lock can't change parameters partway through the copy.
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                //Need this for transferred IF gains and attenuation values.
                m_setupAssistant.Run();

                // Runs after the setup assistant, so the trigger parameters are computed from
                // values the assistant has just transferred, using the power level chosen above.
                TriggerUtils.SetMacParameters(m_spuriousEmissionEngine, DataDictionary, powLevel);

                // Each gate parameter is copied only when it exists with the expected parameter
                // type; if it doesn't, the engine keeps whatever value it already had.
                if (DataDictionary.SafeGet("GateState") is IBooleanParameter gateState)
                {
                    m_spuriousEmissionEngine.GateState = gateState.Value;
                }

                if (DataDictionary.SafeGet("GateMethod") is IEnumParameter gateMethod)
                {
                    // The physics gate method is converted into the engine's own enum rather than
                    // cast, because the two enum types differ.
                    m_spuriousEmissionEngine.GateMethod = EnumMappingUtils.ToMac((Agilent.Physics.GateMethod)gateMethod.Value);
                }

                if (DataDictionary.SafeGet("GateDelay") is ITimeParameter gateDelay)
                {
                    m_spuriousEmissionEngine.GateDelay = gateDelay.Value;
                }

                if (DataDictionary.SafeGet("GateLength") is ITimeParameter gateLength)
                {
                    m_spuriousEmissionEngine.GateLength = gateLength.Value;
                }

                if (DataDictionary.SafeGet("GateSource") is IEnumParameter gateSource)
                {
                    // Only the sources listed here are handled; any other trigger source leaves
                    // the engine's GateSource and GateLevel unchanged.
                    switch ((BriroDor.Types.TriggerSource)gateSource.Value)
                    {
                        case Types.TriggerSource.External2:
                            {
                                m_spuriousEmissionEngine.GateSource = GateSource.External2;
                                // set gate level for external 2;
                                IAmplitudeParameterArray triggerLevelArray =
                                DataDictionary.SafeGet("External Array Trigger Level") as IAmplitudeParameterArray;
                                if (triggerLevelArray != null)
                                {
                                    // External 2 reads the second entry of the shared external
                                    // trigger-level array; External 1 below reads the first.
                                    m_spuriousEmissionEngine.GateLevel = triggerLevelArray[1].Value;
                                }
                            }
                            break;

                        case Types.TriggerSource.External1:
                            {
                                m_spuriousEmissionEngine.GateSource = GateSource.External1;
                                // set gate level for external 1;
                                IAmplitudeParameterArray triggerLevelArray =
                                DataDictionary.SafeGet("External Array Trigger Level") as IAmplitudeParameterArray;
                                if (triggerLevelArray != null)
                                {
                                    m_spuriousEmissionEngine.GateLevel = triggerLevelArray[0].Value;
                                }
                            }
                            break;

                        case Types.TriggerSource.Line:
                            {
                                m_spuriousEmissionEngine.GateSource = GateSource.Line;
                            }
                            break;

                        case Types.TriggerSource.Periodic:
                            {
                                // A periodic gate also needs its sync source, period and offset,
                                // all of which are set in this case.
                                m_spuriousEmissionEngine.GateSource = GateSource.Periodic;

                                // periodic timer frame sync source
                                var periodTriggerSyncSource =
                                     DataDictionary.SafeGet("Periodic Timer Sync Source")
                                     as IEnumParameter;
                                if (periodTriggerSyncSource != null)
                                {
                                    // The sync source decides which trigger level, if any, becomes
                                    // the gate level; Immediate leaves GateLevel as it was.
                                    switch ((BriroDor.Types.PeriodTrigSyncSource)periodTriggerSyncSource.Value)
                                    {
                                        case Types.PeriodTrigSyncSource.External2:
                                            {
                                                m_spuriousEmissionEngine.FrameTrigSync = PeriodTrigSyncSource.External2;
                                                m_spuriousEmissionEngine.GateLevel
                                                    = _dataDictionary.SafeGet<IDoubleParameter>("External2 Trigger Level").Value;
                                            }
                                            break;

                                        case BriroDor.Types.PeriodTrigSyncSource.External1:
                                            {
                                                m_spuriousEmissionEngine.FrameTrigSync = PeriodTrigSyncSource.External1;
                                                m_spuriousEmissionEngine.GateLevel
                                                    = _dataDictionary.SafeGet<IDoubleParameter>("External1 Trigger Level").Value;
                                            }
                                            break;

                                        case Types.PeriodTrigSyncSource.Immediate:
                                            {
                                                m_spuriousEmissionEngine.FrameTrigSync = PeriodTrigSyncSource.Immediate;
                                            }
                                            break;

                                        case Types.PeriodTrigSyncSource.RFBurst:
                                            {
                                                m_spuriousEmissionEngine.FrameTrigSync = PeriodTrigSyncSource.RFBurst;
                                                m_spuriousEmissionEngine.GateLevel
                                                   = _dataDictionary.SafeGet<IDoubleParameter>("RFBurst Trigger Level Abs").Value;
                                            }
                                            break;

                                        default:
                                            {
                                                // Any unrecognized sync source falls back to
                                                // Immediate, so FrameTrigSync is always assigned
                                                // whenever the parameter is present.
                                                m_spuriousEmissionEngine.FrameTrigSync
                                                    = PeriodTrigSyncSource.Immediate; //Immediate
                                            }
                                            break;
                                    }
                                }

                                // Unlike the gate parameters above, the period and both offsets
                                // are read without a null check, so these dictionary entries must
                                // exist whenever the periodic source is chosen.
                                m_spuriousEmissionEngine.FrameTrigPeriod
                                    = DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value;
                                var frameTimeTrigOffset2 =
                                     DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI Save");
                                var frameTimeTrigOffset2Disp =
                                    DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI");
                                // The one-shot offset is the sum of the displayed offset and the
                                // saved offset; for example, 1 ms displayed plus 0.5 ms saved
                                // gives 1.5 ms.
                                m_spuriousEmissionEngine.FrameTrigOffsetOnce
                                    = frameTimeTrigOffset2Disp.Value + frameTimeTrigOffset2.Value;
                            }
                            break;

                        case Types.TriggerSource.RfBurst:
                            {
                                m_spuriousEmissionEngine.GateSource = GateSource.RfBurst;
                                // An RF burst gate uses the absolute burst trigger level, read
                                // here as an amplitude parameter.
                                m_spuriousEmissionEngine.GateLevel
                                   = DataDictionary.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs").Value;
                            }
                            break;

                    }
                }

                if (DataDictionary.SafeGet("GateControl") is IEnumParameter gateControl)
                {
                    // Edge and Level are the only mapped values; anything else leaves the engine's
                    // gate control unchanged.
                    switch ((BriroDor.Types.GateControl)gateControl.Value)
                    {
                        case Types.GateControl.Edge:
                            {
                                m_spuriousEmissionEngine.GateControl = GateControl.Edge;
                            }
                            break;

                        case Types.GateControl.Level:
                            {
                                m_spuriousEmissionEngine.GateControl = GateControl.Level;
                            }
                            break;
                    }
                }

                if (DataDictionary.SafeGet("GatePolarity") is IEnumParameter gatePolarity)
                {
                    // The dictionary stores polarity as a Slope, which is translated into the
                    // engine's GatePolarity members.
                    switch ((BriroDor.Types.Slope)gatePolarity.Value)
                    {
                        case Types.Slope.Positive:
                            {
                                m_spuriousEmissionEngine.GatePolarity = GatePolarity.Positive;
                            }
                            break;

                        case Types.Slope.Negative:
                            {
                                m_spuriousEmissionEngine.GatePolarity = GatePolarity.Negitive;
                            }
                            break;
                    }
                }

                // The holdoff time and its auto flag are copied only when present with the
                // expected type.
                if (DataDictionary.SafeGet("GateHoldoff") is ITimeParameter)
                {
                    m_spuriousEmissionEngine.GateHoldoff =
                        (DataDictionary.SafeGet("GateHoldoff") as ITimeParameter).Value;
                }
                if (DataDictionary.SafeGet("GateHoldoffAuto") is IBooleanParameter)
                {
                    m_spuriousEmissionEngine.GateHoldoffAuto =
                        (DataDictionary.SafeGet("GateHoldoffAuto") as IBooleanParameter).Value;
                }

                var gateDelayCompensation =
                    DataDictionary.SafeGet("GateDelayCompensation") as IEnumParameter;
                if (gateDelayCompensation != null)
                {
                    // Auto, On and Off are each mapped one-to-one to the physics compensation
                    // setting; any other value leaves it untouched.
                    switch ((BriroDor.Types.GateDelayCompensation)gateDelayCompensation.Value)
                    {
                        case Types.GateDelayCompensation.Auto:
                            {
                                m_spuriousEmissionEngine.GateDelayCompensation = PhysicsGateDelayCompensation.Auto;
                            }
                            break;

                        case Types.GateDelayCompensation.On:
                            {
                                m_spuriousEmissionEngine.GateDelayCompensation = PhysicsGateDelayCompensation.On;
                            }
                            break;

                        case Types.GateDelayCompensation.Off:
                            {
                                m_spuriousEmissionEngine.GateDelayCompensation = PhysicsGateDelayCompensation.Off;
                            }
                            break;
                    }
                }

                var centerFreq = DataDictionary.SafeGet("Center Frequency") as IFrequencyParameter;

                if (centerFreq != null)
                {
                    m_spuriousEmissionEngine.CenterFrequency = centerFreq.Value;
                }

                // These are the overall attenuation settings. Per-range attenuation is placed in
                // each RangeParameters entry inside the loop further down.
                var mechAttenParam = DataDictionary.SafeGet("Mechanical Atten") as IRelativeAmplitudeParameter;
                if (mechAttenParam != null)
                {
                    m_spuriousEmissionEngine.MechanicalAttenuation = mechAttenParam.Value;
                }

                var elecAttenParam = DataDictionary.SafeGet("Electrical Atten") as IRelativeAmplitudeParameter;
                if (elecAttenParam != null)
                {
                    m_spuriousEmissionEngine.ElectricalAttenuation = elecAttenParam.Value;
                }

                var elecAttenBypassParam = DataDictionary.SafeGet("Electrical Atten Bypass") as IBooleanParameter;
                if (elecAttenBypassParam != null)
                {
                    m_spuriousEmissionEngine.ElectricalAttenuationBypass = elecAttenBypassParam.Value;
                }

                var secondInputAttenParam = DataDictionary.SafeGet("SecondInputAtten") as IRelativeAmplitudeParameter;
                if (secondInputAttenParam != null)
                {
                    m_spuriousEmissionEngine.SecondInputAttenuation = secondInputAttenParam.Value;
                }

                //Gate view

                var zeroSpanEnableParam = DataDictionary.SafeGet("GateView") as IBooleanParameter;

                // The GateView flag controls whether the engine also produces a zero-span trace,
                // whose sweep time, start time, points and RBW are set next.
                if (zeroSpanEnableParam != null)
                {
                    m_spuriousEmissionEngine.NeedZeroSpanTrace = zeroSpanEnableParam.Value;
                }
                var zeroSpanSweepTimeParam = DataDictionary.SafeGet("GateViewSweepTime") as ITimeParameter;

                if (zeroSpanSweepTimeParam != null)
                {
                    m_spuriousEmissionEngine.ZeroSpanSweepTime = zeroSpanSweepTimeParam.Value;
                }



                // The start time is read without a null check, so the GateViewStartTime parameter
                // must exist.
                m_spuriousEmissionEngine.ZeroSpanStartTime = DataDictionary.SafeGet<ITimeParameter>("GateViewStartTime").Value;

                var zeroSpanSweepTimeSwp = DataDictionary.SafeGet(SpuriousEmissionNameStrings.GateViewSweepPoints) as IIntParameter;
                if (zeroSpanSweepTimeSwp != null)
                {
                    m_spuriousEmissionEngine.GateViewSweepPoints = zeroSpanSweepTimeSwp.Value;
                }

                var gateViewRbwLevel = DataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
                // The gate-view trace uses the measurement's main resolution bandwidth, not a
                // per-range value.
                m_spuriousEmissionEngine.GateViewRbw = gateViewRbwLevel.Value;

                var gateViewRbwTypeParam = (DataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Shape"));
                // Gaussian and any unrecognized filter shape both map to Gaussian; only Flattop
                // gives a different result.
                switch ((FilterType)gateViewRbwTypeParam.Value)
                {
                    case FilterType.Gaussian:
                    default:
                        m_spuriousEmissionEngine.GateViewRbwFilterType = RBWType.Gaussian;
                        break;
                    case FilterType.Flattop:
                        m_spuriousEmissionEngine.GateViewRbwFilterType = RBWType.Flattop;
                        break;
                }


                //unseen trace
                m_zeroSpanTraceHolder.EnableUnseenTrace = false;

                var sweepTimeAutoBoolParam = DataDictionary.SafeGet<IBooleanParameter>(SpuriousEmissionNameStrings.SweepTypeAuto);
                m_spuriousEmissionEngine.SweepModeAuto = sweepTimeAutoBoolParam.Value;

                // cnt counts the enabled ranges, and paramList gets their entries in ascending
                // range order. The min and max start at opposite extremes, so the first enabled
                // range replaces both. If no range is enabled, double.MaxValue and double.MinValue
                // are published as the span as they stand.
                var cnt = 0;
                var paramList = new ArrayList();
                double minStartFreq = double.MaxValue;
                double maxStopFreq = double.MinValue;
                var rangeVbwAvgTypeModeParam =
                        DataDictionary.SafeGet<IBooleanParameter>(SpuriousEmissionNameStrings.RangeVbwAvgTypeMode);
                var rangeVbwAvgTypeParam =
                        DataDictionary.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.RangeVbwAvgType);
                // Each range slot is visited, but only those whose state flag is true produce a
                // RangeParameters entry.
                for (var i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
                {
                    if (m_rangeStateArray[i].Value)
                    {
                        cnt++;
                        var rc = new RangeParameters();
                        // Range numbers are 1-based; the limit-line code below turns this back
                        // into the array index i.
                        rc.RangeNumber = i + 1;
                    rc.MaxSpuriousNumber = c_MaxSpurInRange;
                    rc.StartFrequency = m_rangeStartFrequencyArray[i].Value;
                    rc.StopFrequency = m_rangeStopFrequencyArray[i].Value;
                    rc.ResolutionBandwith = m_rangeResBwArray[i].Value;
                    rc.VideoBandwidth = m_rangeVideoBwArray[i].Value;
                    rc.VbwAvgTypeMode = rangeVbwAvgTypeModeParam.Value;
                    rc.VbwAvgType = (AverageType)rangeVbwAvgTypeParam.Value;
                    rc.AbsStartLimit = m_rangeStartLimitArray[i].Value;
                    rc.AbsStopLimit = m_rangeStopLimitArray[i].Value;
                    rc.PeakExcursion = m_rangePeakExcursionArray[i].Value;
                    rc.PeakThreshold = m_rangePeakThresholdArray[i].Value;
                    // With power ranging available, each range gets its own RFInputPowerRange and
                    // the attenuation arrays are not used; without it, attenuation is set
                    // directly.
                    if (IoUtils.RFInputPowerRangingAvailable)
                    {
                        // In auto mode, the range copies the dictionary-derived power range
                        // unchanged. Otherwise, the first peak-power entry is overwritten with
                        // this range's manual value before copying.
                        if (m_rangeRfPowerRangeModeArray[i].Value)
                        {
                            var range = new RFInputPowerRange();
                            range.Setup(DataDictionary);
                            rc.RFInputPowerRange.CopyFrom(range);
                            }
                            else
                            {
                                var range = new RFInputPowerRange();
                                range.Setup(DataDictionary);
                                range.PeakPower[0] = m_rangeRfPowerRangeArray[i].Value;
                                rc.RFInputPowerRange.CopyFrom(range);
                            }
                        }
                        else
                        {
                            // A true attenuation mode copies the overall mechanical and electrical
                            // settings. A false mode uses this range's mechanical value with
                            // electrical attenuation bypassed, and ElecAtten is left at its
                            // default.
                            if (m_rangeAttenuationModeArray[i].Value) //mecha + elec
                            {
                                rc.MechAtten = m_mechAtten.Value;
                                rc.ElecAtten = m_elecAtten.Value;
                                rc.ElecAttBypass = m_elecAttBypass.Value;
                                rc.SecondInputAtten = m_secondInputAtten.Value;
                            }
                            else //mecha only
                            {
                                rc.MechAtten = m_rangeAttenuationArray[i].Value;
                                rc.ElecAttBypass = true;
                                rc.SecondInputAtten = m_secondInputAtten.Value;
                            }
                        }
                        // Filter types other than Gaussian and Flattop leave FilterType at the
                        // RangeParameters default.
                        switch ((FilterType)m_rangeFilterTypeArray[i].Value)
                        {
                            case FilterType.Gaussian:
                                rc.FilterType = RBWType.Gaussian;
                                break;
                            case FilterType.Flattop:
                                rc.FilterType = RBWType.Flattop;
                                break;
                        }
                        switch ((Detector1Selection)m_rangeDetector1Array[i].Value)
                        {
                            case Detector1Selection.Normal:
                                rc.Detector1 = DetectorSelection.Normal;
                                break;
                            case Detector1Selection.Average:
                                rc.Detector1 = DetectorSelection.Average;
                                break;
                            case Detector1Selection.Peak:
                                rc.Detector1 = DetectorSelection.Peak;
                                break;
                            case Detector1Selection.Sample:
                                rc.Detector1 = DetectorSelection.Sample;
                                break;
                            case Detector1Selection.NegativePeak:
                                rc.Detector1 = DetectorSelection.Negative;
                                break;
                        }
                        // Detector 2 has an Off choice, which maps to None; every other choice
                        // mirrors the Detector 1 mapping.
                        switch ((Detector2Selection)m_rangeDetector2Array[i].Value)
                        {
                            case Detector2Selection.Off:
                                rc.Detector2 = DetectorSelection.None;
                                break;
                            case Detector2Selection.Normal:
                                rc.Detector2 = DetectorSelection.Normal;
                                break;
                            case Detector2Selection.Average:
                                rc.Detector2 = DetectorSelection.Average;
                                break;
                            case Detector2Selection.Peak:
                                rc.Detector2 = DetectorSelection.Peak;
                                break;
                            case Detector2Selection.Sample:
                                rc.Detector2 = DetectorSelection.Sample;
                                break;
                            case Detector2Selection.NegativePeak:
                                rc.Detector2 = DetectorSelection.Negative;
                                break;
                        }
                        // Only the Accy and Norm rules are mapped; any other selection leaves
                        // AutoSweepTimeRule at its default.
                        if ((AutoSweepTimeRulesSelection)m_autoSweepTimeRules.Value == AutoSweepTimeRulesSelection.Accy)//accy
                        {
                            rc.AutoSweepTimeRule = SweepTimeAutoRule.Accy;
                        }
                        else if ((AutoSweepTimeRulesSelection)m_autoSweepTimeRules.Value == AutoSweepTimeRulesSelection.Norm)//norm
                        {
                            rc.AutoSweepTimeRule = SweepTimeAutoRule.Norm;
                        }
                        rc.LOMode = LOMode.Invalid; 

                        rc.SweepModeAutoRule = SweepModeAutoRule.Best;

                        var rangeSweepTimeArray = DataDictionary.SafeGet<ITimeParameterArray>(SpuriousEmissionNameStrings.RangeSweepTimeArray);
                        rc.SweepTime = rangeSweepTimeArray[i].Value;

                        var rangeSweepTimeModeArray =
                            DataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeSweepTimeModeArray);

                        rc.SweepTimeAuto = rangeSweepTimeModeArray[i].Value;

                        rc.Points = m_rangePointsArray[i].Value;
                        var rangeIfGainAutoArray =
                            DataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeIfGainAutoArray);
                        rc.IfGainAuto = rangeIfGainAutoArray[i].Value;
                        var rangeIfGainStateArray =
                            DataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeIfGainStateArray);
                        rc.IfGainHigh = rangeIfGainStateArray[i].Value;

                        var gateStateBoolParam = DataDictionary.SafeGet<IBooleanParameter>("GateState");

                        // The FFT width is computed from this range's stop frequency and the
                        // current gate state, with the Best sweep-type rule.
                        rc.FftWidth = FftWidthAutoRule.CalcAutoFftWidth(true, gateStateBoolParam.Value,
                                SwpTypeAutoRule.Best, m_rangeStopFrequencyArray[i].Value, m_platformDatabase, false, false).Value;

                        paramList.Add(rc);

                        // ind equals i, because RangeNumber was set to i + 1.
                        var ind = rc.RangeNumber - 1;

                        // The limit line is resized to this range's point count before it is
                        // filled.
                        m_limitLine[ind].Resize(rc.Points);

                        for (var l = 0; l < rc.Points; l++)
                        {
                            // The limit steps linearly from the start limit by (stop - start) /
                            // Points per point. For example, start -30, stop -20 and 5 points give
                            // -30, -28, -26, -24, -22.
                            m_limitLine[ind][l] = (float)(m_rangeStartLimitArray[ind].Value +
                                  ((m_rangeStopLimitArray[ind].Value - m_rangeStartLimitArray[ind].Value) / rc.Points) * l);
                        }

                        var limitLineArray = DataDictionary.SafeGet<SAListParameterArray<float>>(SpuriousEmissionNameStrings.LimitLineArray);
                        // The per-range limit line is published to the dictionary entry with the
                        // same index.
                        limitLineArray[ind].Value = ListValueUtil.GetSAListValue(m_limitLine[ind]);

                        // The overall span covers every enabled range, even where ranges overlap
                        // or leave gaps.
                        if (minStartFreq > rc.StartFrequency)
                            minStartFreq = rc.StartFrequency;
                        if (maxStopFreq < rc.StopFrequency)
                            maxStopFreq = rc.StopFrequency;
                    }
                }
                var minStartFreqParam = DataDictionary.SafeGet<IFrequencyParameter>(SpuriousEmissionNameStrings.MinStartFrequency);
                minStartFreqParam.Value = minStartFreq;

                var maxStopFreqParam = DataDictionary.SafeGet<IFrequencyParameter>(SpuriousEmissionNameStrings.MaxStopFrequency);
                maxStopFreqParam.Value = maxStopFreq;

                // The engine gets the same overall span that was just published to the dictionary.
                m_spuriousEmissionEngine.MinStartFrequency = minStartFreq;
                m_spuriousEmissionEngine.MaxStopFrequency = maxStopFreq;

                //Prepare Merged limit line
                for (var i = 0; i < m_mergedLimitTraceSegment.Length; i++)
                {
                    // Each merged point is reset to positive infinity before the ranges are folded
                    // in, so values left from an earlier setup do not carry over.
                    m_mergedLimitTraceSegment[i] = float.PositiveInfinity;
                }
                foreach (var param in paramList)
                {
                    var inputRange = (RangeParameters)param;

                    // One holder wraps a single range's limit line over that range's own span. The
                    // other wraps the shared merged segment over the full span, and each call
                    // folds one range into m_mergedLimitTraceSegment.
                    var inputRangeLimitLine = new RegionTraceHolder(inputRange.StartFrequency, inputRange.StopFrequency,
                                                                    inputRange.StartFrequency, inputRange.StopFrequency,
                                                                    default(ArraySegmentEx<float>),
                                                                    m_limitLine[inputRange.RangeNumber - 1],
                                                                    default(ArraySegmentEx<float>),
                                                                    default(ArraySegmentEx<float>));
                    var mergedTrace = new RegionTraceHolder(minStartFreq, maxStopFreq, minStartFreq, maxStopFreq,
                                                            default(ArraySegmentEx<float>), m_mergedLimitTraceSegment,
                                                            default(ArraySegmentEx<float>), default(ArraySegmentEx<float>));
                    Utilities.AddRegionTraceToMergedTrace(inputRangeLimitLine, mergedTrace);

                }
                var mergedLimitLine = DataDictionary.SafeGet<SAListParameter<float>>(SpuriousEmissionNameStrings.MergedLimitLine);
                // The merged line is published only after every enabled range has been folded in.
                mergedLimitLine.Value = ListValueUtil.GetSAListValue(m_mergedLimitTraceSegment);

                // The set-point count equals the number of enabled ranges, which matches the
                // length of paramList.
                _numSetPoints.Value = cnt;

                m_isRangeHold = false;
                m_isReprocess = false;


                // These flags mark a fresh execution pass: neither range hold nor reprocess is in
                // effect.
                m_inExecute.Value = true;

                // The engine gets the list of enabled ranges and starts at the first entry;
                // OnAcquisition may move this index later.
                m_spuriousEmissionEngine.RangeParametersArray = paramList;
                m_spuriousEmissionEngine.IndexToExecute = 0;
                if (MeasConfig.SupportExternalMixing)
                {
                    // The signal-ID flag is passed on only when the configuration supports
                    // external mixing.
                    m_spuriousEmissionEngine.SignalIdActive
                       = (DataDictionary.SafeGet<IBooleanParameter>("SigID")).Value;
                }
                if (MeasConfig.Support_SW_Preselection)
                {
                    var swProState = (SWPreselectionEnum)(DataDictionary.SafeGet<IEnumParameter>("ImageProtect")).Value;
                    var isPreselActive = (DataDictionary.SafeGet<IBooleanParameter>("ImageProtectState")).Value;
                    // The image-protect mode and its active state are combined into one physics
                    // setting for the engine.
                    m_spuriousEmissionEngine.ImageProtect = PhysicsTypeRules.ToPhysics(swProState, isPreselActive);
                    //To improve SW preselector measurement speed during a sweep.
                    m_spuriousEmissionEngine.ActiveTraceTypes = (BriroDor.Types.TraceType[])(Array)_activeTraceTypes;
                }
            }

            // Setup runs outside the lock, after every engine property above has been assigned.
            m_spuriousEmissionEngine.Setup();
        }

        /// <summary>
        /// Runs the engine for one range and one average. It uses the list and index that OnSetup
        /// prepared.
        /// </summary>
        protected override void OnAcquisition()
        {
            // A positive counter selects paramList entry counter - 1. For example, a counter of 3
            // runs the third enabled range, which is not necessarily range 3. A counter of 0 keeps
            // the current index.
            if (_setPointCounter.Value > 0)
            {
                // avoid skipping triggers and loosing the last one
                m_spuriousEmissionEngine.IndexToExecute = _setPointCounter.Value - 1;
            }
            // The engine's average count is one more than the counter, so a counter of 0 gives an
            // average count of 1.
            var averageNumber = _averageCounter.Value + 1;
            m_spuriousEmissionEngine.AverageCount = averageNumber;
            m_spuriousEmissionEngine.Execute();
        }
    }
}
