/*
 * Builds every trigger parameter one measurement needs and stores each object in a field of the
 * factory. Control runs straight through a single method. It first forms the SCPI node for the
 * source parameter, then reads capability entries from m_platform and the state dictionary and
 * combines them with the caller's support flags to decide which groups get built. Helper methods
 * assign the common slope, delay and delay-state trios through out parameters. Several parameters
 * share objects rather than owning their own: hardware copies reuse the user level's unit and
 * impedance, per-input external fields alias array elements, and some values are written into the
 * state or the base data dictionary so other code can find them by key.
 */
using System;
using System.Linq;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using Keysight.Ccl.Api.UI;
using BriroDor.Utils;
using BriroDor.Types;
using Keysight.SA.Data;
using Rfa = BriroDor.Types.RealTimeBwUtils;
using Vsa = BriroDor.Types.RealTimeBwUtilsVSAPlus;
using Agilent.SAPhysics.FrequencyMaskTrigger;
using Agilent.Physics;
using DevHelper = BriroDor.Application.DevHelper;

namespace BriroDor.Measurements
{
    public partial class TriggerParamFactory : StateFactoryBase
    {
        /// <summary>
        /// Builds every trigger parameter for one measurement and stores it in the factory's
        /// fields. Parameters guarded by a support flag or a platform key are created only when
        /// that flag or key allows it; otherwise their fields are left as they were. The platform
        /// must supply the RtsaSpanMax, the four External&lt;n&gt; availability keys, the four
        /// ZeroSpanDelayComps keys and RfBurstTriggerBandwidthAvail. Unboxing a missing (null)
        /// entry to double or bool throws.
        /// </summary>
        private void CreateDataObjects(IDataDictionary state,
                                            string measNode,
                                            bool videoAvailable,
                                            bool useRfBurstLevelRel,                                          
                                            bool supportsBBIQ,
                                            TriggerSource[] defaultTrigSource,
                                            PeriodTrigSyncSource defaultTimerSyncSource,
                                            bool defaultAutoTrigState,
											bool supportTriggerHoldoffType,
                                            bool supportTvTrigger,
                                            bool supportsZeroSpan,
                                            bool supportsFmt,
                                            bool supportsLevelTqt,
                                            bool supportsFmtTqt,
                                            bool supportsAcqPerTrigger)
        {
            // The node string is built once and used only by the trigger source parameter. Every
            // other parameter in this method gets a plain key and no SCPI path.
            string triggerNodeName;
            // A non-empty node other than "RTSA" gets its own SCPI subtree. For example "SAN"
            // gives ":TRIGger:SAN[:SEQuence]". A null node, an empty node and "RTSA" all share the
            // plain ":TRIGger[:SEQuence]" node.
            if (measNode != null &&
                measNode.Length > 0 &&
                measNode != "RTSA")
            {
                triggerNodeName = ":TRIGger:" + measNode + "[:SEQuence]";
            }
            else
            {
                triggerNodeName = ":TRIGger[:SEQuence]";
            }

            // The node and the ":SOURce" leaf go to the factory as separate arguments, along with
            // the state. The returned object becomes m_triggerSource, which the following lines
            // key and fill.
            m_triggerSource = TriggerSourceSetParameter.CreateTriggerSourceSetParameter(triggerNodeName,
                                                                      ":SOURce",
                                                                      state);
            // The key is assigned after the factory returns, so it is the key that stays on the
            // source parameter whatever the factory did.
            m_triggerSource.Key = "TriggerSource";
            // Defaults are set before values, so a preset or reset returns the source to the same
            // value it starts with here.
            TriggerUtils.SetAllTrigSrcDefaultValues(m_triggerSource, defaultTrigSource);
            // Both helpers receive the same defaultTrigSource array. This method passes it through
            // without checking it for null or empty, so any handling of those cases rests with
            // TriggerUtils.
            TriggerUtils.SetAllTrigSrcValues(m_triggerSource, defaultTrigSource);

            // This helper assigns the first, unprefixed slope, delay and delay-state trio. Because
            // they are out arguments, the language requires the helper to set all three fields
            // before it returns. The video, line, PXI and internal sets below use the same helper
            // with their own key prefixes.
            CreateTriggerSet("Trigger Slope", "Trigger Delay", "Trigger Delay State", state, out m_triggerSlope, out m_triggerDelay, out m_triggerDelayState);
            
            // This level is a plain double with no amplitude unit or impedance, unlike the
            // amplitude-typed levels below. It ranges from -10000 to +10000, has a default of 1.2,
            // and has no Value assigned in this method.
            m_triggerLevel = new DoubleParameter();
            m_triggerLevel.Key = "Trigger Level";
            m_triggerLevel.DisplayName = "INTERNAL Trigger Level";
            m_triggerLevel.DefaultValue = 1.2;
            m_triggerLevel.MinValue = -10000.0;
            m_triggerLevel.MaxValue = 10000.0;

            // This TQT set gets no step-size parameter, unlike the level and FMT sets below.
            CreateTQTSet("TqtTimeDuration1", "TqtTimeDuration2", "TqtCriteria", out m_tqtTime1, out m_tqtTime2, out m_tqtCriteria);

            // This may be null when the state has no "Y Axis Unit" or it has another type. The
            // video and RF burst levels each handle that case differently below.
            IAmplitudeUnitParameter abcAmplitudeUnit = state["Y Axis Unit"] as IAmplitudeUnitParameter;

            // The cast unboxes the platform entry directly, so the stored object must be a boxed
            // double. A boxed float or int would throw InvalidCastException here rather than being
            // converted.
            double rtsaSpanMax = (double)m_platform["RtsaSpanMax"];

            // Sample interval is one over 1.25 times the real-time span. For example, 160e6 gives
            // 1/200e6 = 5 ns. Spans above 260 MHz double the result: 510e6 gives 1/637.5e6 ≈ 1.569
            // ns, doubled to ≈ 3.137 ns.
            double defaultValue = 1.0 / (1.25 * rtsaSpanMax);
            // The comparison is strict, so a span of exactly 260e6 is not doubled: 1 / (1.25 ×
            // 260e6) = 1 / 325e6 ≈ 3.077 ns stays as it is. Only spans above that threshold get
            // the factor of two.
            if (rtsaSpanMax > 260.0e6)
            {
                defaultValue *= 2.0;
            }

            // The sample interval exists on every call, even when video is unavailable. It is the
            // step-size argument passed to the level TQT helper further down, so it must be
            // created before that block.
            _sampleInterval = new TimeParameter();
            _sampleInterval.Key = "SampleIntervalfromPhysics";
            _sampleInterval.DefaultValue = defaultValue;
            // Value is copied from DefaultValue right after the default is computed, so the
            // parameter holds the computed interval from the start, not only after a preset.
            _sampleInterval.Value = _sampleInterval.DefaultValue;

            // Everything up to the matching brace, including the acquisition-per-trigger pair and
            // the level TQT set, depends on videoAvailable. When it is false, the video fields,
            // the video acquisition fields and the level TQT fields keep whatever they held before
            // this call.
            if (videoAvailable)
            {
                // The video trio uses the same helper as the main trigger. Only the key prefix
                // differs, so the slope, delay and delay-state behave like the main set.
                CreateTriggerSet("Video Trigger Slope", "Video Trigger Delay", "Video Trigger Delay State", state, out m_videoSlope, out m_videoDelay, out m_videoDelayState);

                // The user-facing video level spans -170 to +30 with a -25 default. The arrow keys
                // step it by 1, and the knob steps it by 0.1 at 24 ticks per turn. Its Value is
                // not assigned in this method, only its DefaultValue.
                m_videoLevel = new AmplitudeParameter();
                m_videoLevel.Key = "Video Trigger Level";
                m_videoLevel.DisplayName = "Video Trig Level";
                m_videoLevel.MinValue = -170;
                m_videoLevel.MaxValue = 30;
                m_videoLevel.FormatString = "{0:A4}dBm";
                m_videoLevel.RpgTicksPerRevolution = 24;
                m_videoLevel.DefaultValue = -25.0;
                m_videoLevel.StepProvider = new ConstantStepProvider(1);
                m_videoLevel.RpgProvider = new ConstantStepProvider(0.1);
                m_videoLevel.Accuracy = AccuracyFactory.Fixed(2);

                // With no shared Y-axis unit, the video level gets its own unit fixed at dBm, so
                // the level is still displayed in a defined unit.
                if (abcAmplitudeUnit != null)
                {
                    m_videoLevel.AmplitudeUnit = abcAmplitudeUnit;
                }
                else
                {
                    m_videoLevel.AmplitudeUnit = new AmplitudeUnitParameter();
                    m_videoLevel.AmplitudeUnit.DefaultValue = AntennaAmplitudeUnit.DbmUnit;
                    m_videoLevel.AmplitudeUnit.Value = AntennaAmplitudeUnit.DbmUnit;
                }

                // Impedance is read from the state by key. The same lookup is repeated for each
                // external input and for the internal level, so all of these levels read the one
                // Impedance entry in the state.
                m_videoLevel.Impedance = state.SafeGet<IImpedanceParameter>("Impedance");

                // A second, hidden level holds the hardware-side copy. Here it gets only a key,
                // impedance, unit, default and save type. No limits, format or step providers are
                // set on it.
                m_videoLevelHw = new AmplitudeParameter();
                m_videoLevelHw.Key = "Video Trigger Level HW";
                // The hardware copy shares the same impedance and unit objects, not copies of
                // them. A unit or impedance change on the user level therefore also applies here.
                m_videoLevelHw.Impedance = m_videoLevel.Impedance;
                m_videoLevelHw.AmplitudeUnit = m_videoLevel.AmplitudeUnit;
                // The hardware default matches the user level's -25 default, so the two start
                // equal.
                m_videoLevelHw.DefaultValue = -25.0;
                // Hardware copy of the level. It is kept out of save/recall and is not part of the
                // user's state.
                m_videoLevelHw.SaveRecallType = SaveRecallType.NotSaved;

                // This enum is constructed with false, while most enums in this method use true.
                // It defaults to NumericUpDown.None, and its None save type keeps it out of
                // save/recall together with the total-time parameters.
                m_videoTrigDelayUpdate = new EnumParameter<NumericUpDown>(false);
                m_videoTrigDelayUpdate.Key = "VideoTrigDelayUpdate";
                m_videoTrigDelayUpdate.DefaultValue = NumericUpDown.None;
                m_videoTrigDelayUpdate.Value = m_videoTrigDelayUpdate.DefaultValue;
                m_videoTrigDelayUpdate.SaveRecallType = SaveRecallType.None;

                // Acquisitions per trigger range over 1 to 10000. Total time is display-only and
                // is never saved.
                if (supportsAcqPerTrigger)
                {
                    // Each trigger kind that supports it gets its own pair of a count and a total
                    // time. The video, line, RF burst and periodic-timer pairs use identical
                    // limits: count 1 to 10000 with default 1, and a 30 ms total time. The
                    // external counts live in an array instead.
                    _videoTriggerAcqPerTrigger = new IntParameter();
                    _videoTriggerAcqPerTrigger.Key = "VideoTriggerAcqPerTrigger";
                    _videoTriggerAcqPerTrigger.MinValue = 1;
                    _videoTriggerAcqPerTrigger.MaxValue = 10000;
                    _videoTriggerAcqPerTrigger.DefaultValue = 1;
                    _videoTriggerAcqPerTrigger.Value = _videoTriggerAcqPerTrigger.DefaultValue;

                    // The total time gets only a 30 ms default and a display format in this
                    // method. No limits are set and no Value is assigned here.
                    _videoTriggerTotalTime = new TimeParameter();
                    _videoTriggerTotalTime.Key = "VideoTriggerTotalTime";
                    _videoTriggerTotalTime.DisplayName = Application.ResourceCatalog.SoftpanelResources.TotalAcqTime;
                    _videoTriggerTotalTime.FormatString = "{0:A7}s";
                    _videoTriggerTotalTime.DefaultValue = 0.030;
                    _videoTriggerTotalTime.SaveRecallType = SaveRecallType.None;
                }

                // ContainsKey is checked first, so platforms that lack this key are treated as
                // having no level TQT.
                bool levelTqtAvailable = m_platform.ContainsKey("LevelTqtAvailable") && m_platform.SafeGet<bool>("LevelTqtAvailable");
                // Both conditions must hold. A platform that reports level TQT still gets no level
                // TQT set unless the caller passes supportsLevelTqt as true, and the reverse also
                // holds.
                if (levelTqtAvailable && supportsLevelTqt)
                {
                    // The field is only ever set to true here. When the condition fails, it keeps
                    // whatever value it had before this call.
                    m_levelTqtAvailable = true;
                    // Unlike the RF burst relative flag, which is written through the indexer on
                    // every call, this entry is added only when level TQT is available. A state
                    // without level TQT therefore gets no LevelTqtAvailable entry from this
                    // method.
                    state.Add("LevelTqtAvailable", m_levelTqtAvailable);

                    // The level TQT durations step in units of the sample interval computed above.
                    CreateTQTSet("LevTqtTimeDuration1", "LevTqtTimeDuration2", "LevTqtCriteria", out m_LevTqtTime1, out m_LevTqtTime2, out m_LevTqtCriteria, _sampleInterval);
                }
            }

            // The line trigger trio is created on every call, with no support flag guarding it,
            // unlike the video, BBIQ, stream and PXI sets.
            CreateTriggerSet("Line Trigger Slope", "Line Trigger Delay", "Line Trigger Delay State", state, out m_lineSlope, out m_lineDelay, out m_lineDelayState);

            // The line trigger's count and total-time pair follows the same pattern and limits as
            // the video pair. It is outside the video block, so it depends only on
            // supportsAcqPerTrigger.
            if (supportsAcqPerTrigger)
            {
                _lineTriggerAcqPerTrigger = new IntParameter();
                _lineTriggerAcqPerTrigger.Key = "LineTriggerAcqPerTrigger";
                _lineTriggerAcqPerTrigger.MinValue = 1;
                _lineTriggerAcqPerTrigger.MaxValue = 10000;
                _lineTriggerAcqPerTrigger.DefaultValue = 1;
                _lineTriggerAcqPerTrigger.Value = _lineTriggerAcqPerTrigger.DefaultValue;

                _lineTriggerTotalTime = new TimeParameter();
                _lineTriggerTotalTime.Key = "LineTriggerTotalTime";
                _lineTriggerTotalTime.DisplayName = Application.ResourceCatalog.SoftpanelResources.TotalAcqTime;
                _lineTriggerTotalTime.FormatString = "{0:A7}s";
                _lineTriggerTotalTime.DefaultValue = 0.030;
                _lineTriggerTotalTime.SaveRecallType = SaveRecallType.None;
            }

            // This condition is the complement of the node test at the top. The offset parameters
            // exist only for the shared trigger node; for measurement-specific nodes these fields
            // stay unset.
            if (string.IsNullOrEmpty(measNode) || (measNode == "RTSA"))
            {
                // The offset state, the offset value and the forced flag are created together
                // inside this block. For a measurement-specific node such as "SAN", none of the
                // three is touched by this method.
                m_triggerOffsetState = new BooleanParameter();
                m_triggerOffsetState.Key = "Trigger Offset State";
                m_triggerOffsetState.DefaultValue = false;

                // The offset defaults to 0 and sits inside its limits, so the default is valid for
                // any measurement that reaches this block.
                m_triggerOffset = new TimeParameter();
                m_triggerOffset.Key = "Trigger Offset";
                m_triggerOffset.DefaultValue = 0;
                // The offset may be set anywhere from -11 s to +11 s.
                m_triggerOffset.MinValue = -11;
                m_triggerOffset.MaxValue = 11;
                m_triggerOffset.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(7);

                // The forced flag uses NotSaved, so a recall never brings it back. It starts false
                // on every creation.
                m_triggerOffsetForced = new BooleanParameter();
                m_triggerOffsetForced.Key = "Trigger Offset Forced";
                m_triggerOffsetForced.DefaultValue = false;
                m_triggerOffsetForced.SaveRecallType = SaveRecallType.NotSaved;
            }

            // The fixed indexes 0 to 3 require NUM_EXT_TRIGGERS to be at least 4.
            bool[] extTrigAvails = new bool[NUM_EXT_TRIGGERS];
            // Input availability goes into a local array first, so the per-input loop below can
            // index it by input number minus one instead of building four key strings.
            extTrigAvails[0] = (bool)m_platform["External1 Trigger Available"];
            extTrigAvails[1] = (bool)m_platform["External2 Trigger Available"];
            extTrigAvails[2] = (bool)m_platform["External3 Trigger Available"];
            extTrigAvails[3] = (bool)m_platform["External4 Trigger Available"];

            bool[] extZeroSpanDelayCompsAvails = new bool[NUM_EXT_TRIGGERS];
            // These compensation flags are read for all four inputs even when supportsZeroSpan is
            // false. That caller flag only reaches CreateExternalTriggerSet, while these platform
            // values decide whether the compensation element is enabled.
            extZeroSpanDelayCompsAvails[0] = (bool)m_platform["External1ZeroSpanDelayCompsAvail"];
            extZeroSpanDelayCompsAvails[1] = (bool)m_platform["External2ZeroSpanDelayCompsAvail"];
            extZeroSpanDelayCompsAvails[2] = (bool)m_platform["External3ZeroSpanDelayCompsAvail"];
            extZeroSpanDelayCompsAvails[3] = (bool)m_platform["External4ZeroSpanDelayCompsAvail"];

            //
            // Create Array Elements for External Trigger Inputs
            //
            m_externalLevels = new AmplitudeParameterArray();
            // Each of the five arrays gets its key and its Size before any element is read. The
            // loop below indexes all five with the same index - 1, so they must all have the same
            // size.
            m_externalLevels.Key = "External Array Trigger Level";
            m_externalLevels.Size = NUM_EXT_TRIGGERS;
            // The slope array comes from a factory given Positive and true. The other four arrays
            // come from plain constructors with no starting value.
            m_externalSlopes = EnumParameterArray<Slope>.EasyCreateEnumParameterArray(Slope.Positive, true);
            m_externalSlopes.Key = "External Array Trigger Slope";
            m_externalSlopes.Size = NUM_EXT_TRIGGERS;
            m_externalDelays = new TimeParameterArray();
            m_externalDelays.Key = "External Array Trigger Delay";
            m_externalDelays.Size = NUM_EXT_TRIGGERS;
            m_externalDelayStates = new BooleanParameterArray();
            m_externalDelayStates.Key = "External Array Trigger Delay State";
            m_externalDelayStates.Size = NUM_EXT_TRIGGERS;
            m_externalZeroSpanDelayComps = new BooleanParameterArray();
            m_externalZeroSpanDelayComps.Key = "External Array Trigger Zero Span Delay Comp";
            m_externalZeroSpanDelayComps.Size = NUM_EXT_TRIGGERS;

            // The loop index is 1-based because CreateExternalTriggerSet takes the input number.
            // Array slots use index - 1.
            for (int index = 1; index <= NUM_EXT_TRIGGERS; index++)
            {
                // The elements are copied into locals so they can be passed by ref. If the helper
                // replaces a local, this loop does not store it back. The enable settings below
                // are written to whatever object the array holds at that moment.
                IAmplitudeParameter level = m_externalLevels[index - 1];
                IEnumParameter<Slope> slope = m_externalSlopes[index - 1];
                ITimeParameter delay = m_externalDelays[index - 1];
                IBooleanParameter delayState = m_externalDelayStates[index - 1];
                IBooleanParameter zeroSpanDelayComp = m_externalZeroSpanDelayComps[index - 1];

                // Each input gets its own unit object set to volts, so changing one input's unit
                // does not change the others.
                IAmplitudeUnitParameter levelUnit = new AmplitudeUnitParameter();
                levelUnit.Value = (AntennaAmplitudeUnit.VoltUnit);

                // Every external level is given the state's impedance, the same entry the video
                // level reads. A change to that impedance object therefore reaches all four inputs
                // alike.
                level.Impedance = state.SafeGet<IImpedanceParameter>("Impedance");
                // Both the internal unit and the displayed unit are volts, so an external level
                // entered as 0.5 is held and shown as 0.5 V.
                level.InternalUnit = (AntennaAmplitudeUnit.VoltUnit);
                level.AmplitudeUnit = levelUnit;
                // The 1-based input number and the caller's zero-span flag pass through unchanged.
                // For example, on the third pass the helper receives 3 together with the elements
                // in array slot 2.
                CreateExternalTriggerSet(index, state, ref level, ref slope, ref delay, ref delayState, ref zeroSpanDelayComp, supportsZeroSpan);

                // Enable flags are set on the array elements after the create call. They apply to
                // whatever element the array holds at this point.
                m_externalLevels[index - 1].Enabled = extTrigAvails[index - 1];
                // DefaultEnableState mirrors Enabled. A preset therefore restores the
                // hardware-derived enable state and leaves an input without hardware disabled.
                m_externalLevels[index - 1].DefaultEnableState = extTrigAvails[index - 1];
                // Every disabled element of every array gets the same hardware-option message from
                // the common resources. A user who touches any setting of a missing input sees one
                // consistent text.
                m_externalLevels[index - 1].DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.HardwareOptNotAvailable);
                m_externalSlopes[index - 1].Enabled = extTrigAvails[index - 1];
                m_externalSlopes[index - 1].DefaultEnableState = extTrigAvails[index - 1];
                m_externalSlopes[index - 1].DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.HardwareOptNotAvailable);
                m_externalDelays[index - 1].Enabled = extTrigAvails[index - 1];
                m_externalDelays[index - 1].DefaultEnableState = extTrigAvails[index - 1];
                m_externalDelays[index - 1].DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.HardwareOptNotAvailable);
                m_externalDelayStates[index - 1].Enabled = extTrigAvails[index - 1];
                m_externalDelayStates[index - 1].DefaultEnableState = extTrigAvails[index - 1];
                m_externalDelayStates[index - 1].DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.HardwareOptNotAvailable);
                // Zero-span delay compensation needs both the external input and its own
                // compensation hardware. If either is missing, this setting is disabled.
                m_externalZeroSpanDelayComps[index - 1].Enabled = extTrigAvails[index - 1] && extZeroSpanDelayCompsAvails[index - 1];
                m_externalZeroSpanDelayComps[index - 1].DefaultEnableState = extTrigAvails[index - 1] && extZeroSpanDelayCompsAvails[index - 1];
                m_externalZeroSpanDelayComps[index - 1].DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.HardwareOptNotAvailable);
            }

            // The external counts form their own IntParameterArray, sized like the other external
            // arrays. The loop sets limits on each element rather than on the array.
            if (supportsAcqPerTrigger)
            {
                _externalAcqPerTriggerArray = new IntParameterArray();
                _externalAcqPerTriggerArray.Key = "ExternalAcqPerTriggerArray";
                _externalAcqPerTriggerArray.Size = NUM_EXT_TRIGGERS;
                // Every element gets the 1 to 10000 range and a starting value of 1 before the
                // enable rules for the higher inputs are applied.
                for (int i = 0; i < NUM_EXT_TRIGGERS; i++)
                {
                    _externalAcqPerTriggerArray[i].MinValue = 1;
                    _externalAcqPerTriggerArray[i].MaxValue = 10000; 
                    _externalAcqPerTriggerArray[i].DefaultValue = 1;
                    _externalAcqPerTriggerArray[i].Value = _externalAcqPerTriggerArray[i].DefaultValue;

                    // Only inputs 1 and 2 have an adjustable acquisition count. Inputs 3 and 4 are
                    // disabled by default and are left out of save/recall.
                    if (i > 1)
                    {
                        // The test i > 1 catches indexes 2 and 3, the third and fourth inputs.
                        // With NUM_EXT_TRIGGERS larger than four, every later input would be
                        // disabled in the same way.
                        _externalAcqPerTriggerArray[i].Enabled = false;
                        _externalAcqPerTriggerArray[i].DefaultEnableState = false;
                        _externalAcqPerTriggerArray[i].SaveRecallType = SaveRecallType.None;
                    }
                }
                // These fields point at the same objects as array slots 0 and 1; the array holds
                // no copies. Renaming the key here also renames the array element.
                _external1TriggerAcqPerTrigger = _externalAcqPerTriggerArray[0];
                // Only elements 0 and 1 get their own keys. The array keeps
                // ExternalAcqPerTriggerArray, and elements 2 and 3 keep whatever keys the array
                // gave them.
                _external1TriggerAcqPerTrigger.Key = "External1TriggerAcqPerTrigger";
                _external2TriggerAcqPerTrigger = _externalAcqPerTriggerArray[1];
                _external2TriggerAcqPerTrigger.Key = "External2TriggerAcqPerTrigger";

                // Total-time parameters exist only for inputs 1 and 2, matching the two adjustable
                // counts. Inputs 3 and 4 get no total time.
                _external1TriggerTotalTime = new TimeParameter();
                _external1TriggerTotalTime.Key = "External1TriggerTotalTime";
                _external1TriggerTotalTime.DisplayName = Application.ResourceCatalog.SoftpanelResources.TotalAcqTime;
                _external1TriggerTotalTime.FormatString = "{0:A7}s";
                _external1TriggerTotalTime.DefaultValue = 0.030;
                _external1TriggerTotalTime.SaveRecallType = SaveRecallType.None;

                _external2TriggerTotalTime = new TimeParameter();
                _external2TriggerTotalTime.Key = "External2TriggerTotalTime";
                _external2TriggerTotalTime.DisplayName = Application.ResourceCatalog.SoftpanelResources.TotalAcqTime;
                _external2TriggerTotalTime.FormatString = "{0:A7}s";
                _external2TriggerTotalTime.DefaultValue = 0.030;
                _external2TriggerTotalTime.SaveRecallType = SaveRecallType.None;
            }

            // Per-input fields are aliases of the array elements, so a change through either path
            // is seen by both.
            m_external1Level = m_externalLevels[0];
            // The aliases are taken after the loop and after the acquisition block. They therefore
            // point at the elements as they stand once CreateExternalTriggerSet has run.
            m_external2Level = m_externalLevels[1];
            m_external3Level = m_externalLevels[2];
            m_external4Level = m_externalLevels[3];
            m_external1Slope = m_externalSlopes[0];
            m_external2Slope = m_externalSlopes[1];
            m_external3Slope = m_externalSlopes[2];
            m_external4Slope = m_externalSlopes[3];
            m_external1Delay = m_externalDelays[0];
            m_external2Delay = m_externalDelays[1];
            m_external3Delay = m_externalDelays[2];
            m_external4Delay = m_externalDelays[3];
            m_external1DelayState = m_externalDelayStates[0];
            m_external2DelayState = m_externalDelayStates[1];
            m_external3DelayState = m_externalDelayStates[2];
            m_external4DelayState = m_externalDelayStates[3];
            m_external1ZeroSpanDelayComp = m_externalZeroSpanDelayComps[0];
            m_external2ZeroSpanDelayComp = m_externalZeroSpanDelayComps[1];
            m_external3ZeroSpanDelayComp = m_externalZeroSpanDelayComps[2];
            m_external4ZeroSpanDelayComp = m_externalZeroSpanDelayComps[3];

            // This overload also creates the absolute level with a dBm unit and a zero-span
            // compensation flag. The limits and formatting below override what it sets.
            CreateTriggerSet("RFBurst Trigger Slope", "RFBurst Trigger Delay", "RFBurst Trigger Delay State", state, out m_rfBurstLevelAbs, AntennaAmplitudeUnit.DbmUnit, out m_rfBurstSlope, out m_rfBurstDelay, out m_rfBurstDelayState, out m_rfBurstZeroSpanDelayComp, supportsZeroSpan);
            m_rfBurstLevelAbs.MinValue = -200;
            m_rfBurstLevelAbs.MaxValue = 100;
            m_rfBurstLevelAbs.FormatString = "{0:A4}dBm";
            m_rfBurstLevelAbs.RpgTicksPerRevolution = 24;
            m_rfBurstLevelAbs.StepProvider = new ConstantStepProvider(1.0);
            m_rfBurstLevelAbs.RpgProvider = new ConstantStepProvider(0.1);
            // Typed entries are quantized to the fixed accuracy set on the quantizer. Knob and
            // step changes use their own 0.1 dB and 1 dB providers.
            m_rfBurstLevelAbs.EntryQuantizer = new FixedAccuracyQuantizer(1);
            // The -20 default is assigned after the -200 to +100 limits, so it lands inside the
            // new range.
            m_rfBurstLevelAbs.DefaultValue = -20.0;
            m_rfBurstLevelAbs.Accuracy = AccuracyFactory.Fixed(2);
            // The key and display name are set last. The helper received the slope and delay keys,
            // but no key for this level.
            m_rfBurstLevelAbs.Key = "RFBurst Trigger Level Abs";
            m_rfBurstLevelAbs.DisplayName = "RF Burst Abs Trig Level";

            // Unlike the video level, there is no fallback here. Without a shared unit, the level
            // keeps the dBm unit given by CreateTriggerSet.
            if (abcAmplitudeUnit != null)
            {
                m_rfBurstLevelAbs.AmplitudeUnit = abcAmplitudeUnit;
            }

            // Frequency selectivity starts false on every call. No platform key or caller flag is
            // consulted for it.
            m_rfBurstSelectivityState = new BooleanParameter();
            m_rfBurstSelectivityState.Key = "RFBurst Trigger Freq Selectivity";
            m_rfBurstSelectivityState.DefaultValue = false;

            m_rfBurstLevelAbsHw = new AmplitudeParameter();
            m_rfBurstLevelAbsHw.Key = "RFBurst Trigger Level Abs Hw";
            // The hardware copy starts at the same -20 dBm default. It shares impedance and unit
            // objects with the user level.
            m_rfBurstLevelAbsHw.DefaultValue = m_rfBurstLevelAbs.DefaultValue;
            m_rfBurstLevelAbsHw.Impedance = m_rfBurstLevelAbs.Impedance;
            // The hardware copy takes the unit object that is in place at this point. It must
            // therefore stay after the shared-unit assignment above. If it were moved earlier, the
            // copy would keep the helper's dBm unit while the user level switched to the Y-axis
            // unit.
            m_rfBurstLevelAbsHw.AmplitudeUnit = m_rfBurstLevelAbs.AmplitudeUnit;

            // The relative level is a separate parameter with its own limits. Nothing in this
            // method links it to the absolute level, to its hardware copy or to the detected peak
            // level below.
            m_rfBurstLevelRel = new RelativeAmplitudeParameter();
            // The relative level ranges from -45 dB up to 0 dB, so it can only sit at or below the
            // reference.
            m_rfBurstLevelRel.MinValue = -45;
            m_rfBurstLevelRel.MaxValue = 0;
            m_rfBurstLevelRel.FormatString = "{0:A4}dB";
            m_rfBurstLevelRel.RpgTicksPerRevolution = 24;
            m_rfBurstLevelRel.StepProvider = new ConstantStepProvider(1.0);
            m_rfBurstLevelRel.RpgProvider = new ConstantStepProvider(0.1);
            // The -6 default lies inside the -45 to 0 range. For example, a reference at -10 dBm
            // puts the default trigger point at -16 dBm.
            m_rfBurstLevelRel.DefaultValue = -6.0;
            m_rfBurstLevelRel.Accuracy = AccuracyFactory.Fixed(1);
            m_rfBurstLevelRel.Key = "RFBurst Trigger Level Rel";
            m_rfBurstLevelRel.DisplayName = "RF Burst Rel Trig Level";

            // The level type starts at absolute even when useRfBurstLevelRel is true. That flag
            // only reaches the state entry written below and does not change this default.
            m_rfBurstLevelType = new EnumParameter<RfBurstTriggerLevelType>(true);
            m_rfBurstLevelType.Key = "RFBurst Trigger Level Type";
            // Relative availability is written to the state on every call, whether it is true or
            // false, so other code can read it by key.
            state["RFBurst Trigger Rel Available"] = useRfBurstLevelRel;
            m_rfBurstLevelType.DefaultValue = RfBurstTriggerLevelType.RfBurstTriggerLevelAbsolute;
            m_rfBurstLevelType.Value = m_rfBurstLevelType.DefaultValue;

            // The boolean is read once and only chooses the default. The bandwidth enum itself is
            // created whether or not the platform reports the setting.
            bool isRfBurstBandwithAvail = (bool)m_platform["RfBurstTriggerBandwidthAvail"];
            m_rfBurstBandwidth = new EnumParameter<RfBurstTriggerBandwidth>(true);
            m_rfBurstBandwidth.Key = "RFBurst Trigger Bandwidth";

            // Without bandwidth hardware the default is Wide. Normal is offered only when the
            // platform reports the bandwidth setting.
            if (isRfBurstBandwithAvail)
            {
                m_rfBurstBandwidth.DefaultValue = RfBurstTriggerBandwidth.Normal;
            }
            else
            {
                // Bandwidth not available - use wide always
                m_rfBurstBandwidth.DefaultValue = RfBurstTriggerBandwidth.Wide;
            }

            // Automatic bandwidth defaults to on, and the auto-wide flag starts false. Neither
            // depends on the platform bandwidth flag read above.
            m_rfBurstBandwidthAuto = new BooleanParameter();
            m_rfBurstBandwidthAuto.Key = "RFBurst Trigger Bandwidth Auto";
            m_rfBurstBandwidthAuto.DefaultValue = true;

            m_rFBurstTriggerBandwidthAutoWide = new BooleanParameter();
            m_rFBurstTriggerBandwidthAutoWide.Key = "RFBurst Trigger Bandwidth Auto Wide";
            // This flag is runtime-only and is excluded from save/recall.
            m_rFBurstTriggerBandwidthAutoWide.SaveRecallType = SaveRecallType.None;
            m_rFBurstTriggerBandwidthAutoWide.Value = false;

            // The RF burst count and total-time pair follows the same pattern as the video and
            // line pairs. It depends only on supportsAcqPerTrigger.
            if (supportsAcqPerTrigger)
            {
                _rfBurstTriggerAcqPerTrigger = new IntParameter();
                _rfBurstTriggerAcqPerTrigger.Key = "RFBurstTriggerAcqPerTrigger";
                _rfBurstTriggerAcqPerTrigger.MinValue = 1;
                _rfBurstTriggerAcqPerTrigger.MaxValue = 10000;
                _rfBurstTriggerAcqPerTrigger.DefaultValue = 1;
                _rfBurstTriggerAcqPerTrigger.Value = _rfBurstTriggerAcqPerTrigger.DefaultValue;

                _rfBurstTriggerTotalTime = new TimeParameter();
                _rfBurstTriggerTotalTime.Key = "RFBurstTriggerTotalTime";
                _rfBurstTriggerTotalTime.DisplayName = Application.ResourceCatalog.SoftpanelResources.TotalAcqTime;
                _rfBurstTriggerTotalTime.FormatString = "{0:A7}s";
                _rfBurstTriggerTotalTime.DefaultValue = 0.030;
                _rfBurstTriggerTotalTime.SaveRecallType = SaveRecallType.None;
            }

            // Every property of the period is set explicitly, including empty disabled messages
            // and null dynamic limits. None of these properties is left at what TimeParameter
            // starts with.
            m_periodicTimerPeriod = new TimeParameter();
            // Thirteen fixed digits let the period resolve the 1 ns knob step. For example, 0.02 s
            // can move to 0.020000001 s.
            m_periodicTimerPeriod.Accuracy = AccuracyFactory.Fixed(13);
            m_periodicTimerPeriod.AllowReentrantCalls = true;
            m_periodicTimerPeriod.CustomerVisible = true;
            m_periodicTimerPeriod.DefaultValue = 0.02;
            m_periodicTimerPeriod.DisabledErrorMessage = "";
            m_periodicTimerPeriod.DisplayName = "Period";
            m_periodicTimerPeriod.DynamicMax = null;
            m_periodicTimerPeriod.DynamicMin = null;
            m_periodicTimerPeriod.FormatString = "{0:A13}s";
            // Period range is 100 ns to 0.559 s. Arrow keys step by 1 µs and the knob by 1 ns.
            m_periodicTimerPeriod.MinValue = 1.0e-07;
            m_periodicTimerPeriod.MaxValue = 0.559;
            m_periodicTimerPeriod.Key = "Periodic Timer Period";
            m_periodicTimerPeriod.NanAllowed = false;
            // At 160 ticks per revolution and 1 ns per tick, one full knob turn moves the period
            // by 160 ns. For example, 0.02 s goes to 0.02000016 s.
            m_periodicTimerPeriod.RpgProvider = new LinearSequenceProvider(1e-9);
            m_periodicTimerPeriod.RpgTicksPerRevolution = 160;
            m_periodicTimerPeriod.StepProvider = new LinearSequenceProvider(1e-6);
            m_periodicTimerPeriod.Value = m_periodicTimerPeriod.DefaultValue;

            // The MUI and RUI offsets are two parameters with identical settings and different
            // keys. Nothing in this method copies a change from one to the other.
            m_periodicTimerOffsetMUI = new TimeParameter();
            m_periodicTimerOffsetMUI.Accuracy = AccuracyFactory.Fixed(7);
            m_periodicTimerOffsetMUI.AllowReentrantCalls = true;
            m_periodicTimerOffsetMUI.CustomerVisible = true;
            m_periodicTimerOffsetMUI.DefaultValue = 0;
            m_periodicTimerOffsetMUI.DisabledErrorMessage = "";
            m_periodicTimerOffsetMUI.DisplayName = "Offset";
            m_periodicTimerOffsetMUI.DynamicMax = null;
            m_periodicTimerOffsetMUI.DynamicMin = null;
            m_periodicTimerOffsetMUI.EntryQuantizer = null;
            m_periodicTimerOffsetMUI.FormatString = "{0:A7}s";
            // Offsets range from -10 s to +10 s, which is narrower than the ±11 s trigger offset
            // created earlier.
            m_periodicTimerOffsetMUI.MinValue = -10;
            m_periodicTimerOffsetMUI.MaxValue = 10;
            m_periodicTimerOffsetMUI.Key = "Periodic Timer Offset MUI";
            m_periodicTimerOffsetMUI.NanAllowed = false;
            // The offset step and knob providers take the state, so step sizes can follow other
            // settings at run time. The MUI and RUI offsets each get their own provider instances
            // with identical limits.
            m_periodicTimerOffsetMUI.RpgProvider = new PTimerOffsetRpgProvider(state);
            m_periodicTimerOffsetMUI.RpgTicksPerRevolution = 160;
            m_periodicTimerOffsetMUI.StepProvider = new PTimerOffsetStepProvider(state);
            m_periodicTimerOffsetMUI.Value = m_periodicTimerOffsetMUI.DefaultValue;

            // The RUI offset repeats the MUI settings line for line. Only its key and its own
            // provider instances differ.
            m_periodicTimerOffsetRUI = new TimeParameter();
            m_periodicTimerOffsetRUI.Accuracy = AccuracyFactory.Fixed(7);
            m_periodicTimerOffsetRUI.AllowReentrantCalls = true;
            m_periodicTimerOffsetRUI.CustomerVisible = true;
            m_periodicTimerOffsetRUI.DefaultValue = 0;
            m_periodicTimerOffsetRUI.DisabledErrorMessage = "";
            m_periodicTimerOffsetRUI.DisplayName = "Offset";
            m_periodicTimerOffsetRUI.DynamicMax = null;
            m_periodicTimerOffsetRUI.DynamicMin = null;
            m_periodicTimerOffsetRUI.EntryQuantizer = null;
            m_periodicTimerOffsetRUI.FormatString = "{0:A7}s";
            m_periodicTimerOffsetRUI.MinValue = -10;
            m_periodicTimerOffsetRUI.MaxValue = 10;
            m_periodicTimerOffsetRUI.Key = "Periodic Timer Offset RUI";
            m_periodicTimerOffsetRUI.NanAllowed = false;
            m_periodicTimerOffsetRUI.RpgProvider = new PTimerOffsetRpgProvider(state);
            m_periodicTimerOffsetRUI.RpgTicksPerRevolution = 160;
            m_periodicTimerOffsetRUI.StepProvider = new PTimerOffsetStepProvider(state);
            m_periodicTimerOffsetRUI.Value = m_periodicTimerOffsetRUI.DefaultValue;

            // The periodic delay defaults to 1 µs. Its step and knob providers are built from the
            // state, like the offset providers.
            m_periodicTimerTriggerDelay = new TimeParameter();
            m_periodicTimerTriggerDelay.Accuracy = AccuracyFactory.Fixed(7);
            m_periodicTimerTriggerDelay.AllowReentrantCalls = true;
            m_periodicTimerTriggerDelay.CustomerVisible = true;
            m_periodicTimerTriggerDelay.DefaultValue = 1.0e-6;
            m_periodicTimerTriggerDelay.DisabledErrorMessage = "";
            m_periodicTimerTriggerDelay.DisplayName = "Trigger Delay";
            m_periodicTimerTriggerDelay.DynamicMax = null;
            m_periodicTimerTriggerDelay.DynamicMin = null;
            m_periodicTimerTriggerDelay.EntryQuantizer = null;
            m_periodicTimerTriggerDelay.FormatString = "{0:A4}s";
            m_periodicTimerTriggerDelay.FormattedValue = "0.00 s";
            // The delay limits come from m_triggerDelayMinMax as it stands at this line. It must
            // already be filled before this point.
            m_periodicTimerTriggerDelay.MaxValue = m_triggerDelayMinMax.Item2;
            m_periodicTimerTriggerDelay.MinValue = m_triggerDelayMinMax.Item1;
            m_periodicTimerTriggerDelay.Key = "Periodic Timer Trigger Delay";
            m_periodicTimerTriggerDelay.NanAllowed = false;
            // Each delay parameter gets its own DelayTimeStepProvider and DelayTimeRpgProvider
            // instances, all built from the same state. The periodic, protocol and FMT delays
            // therefore step by rules the state drives.
            m_periodicTimerTriggerDelay.StepProvider = new DelayTimeStepProvider(state);
            m_periodicTimerTriggerDelay.RpgProvider = new DelayTimeRpgProvider(state);
            m_periodicTimerTriggerDelay.Value = m_periodicTimerTriggerDelay.DefaultValue;

            m_periodicTimerTriggerDelayState = new BooleanParameter();
            m_periodicTimerTriggerDelayState.AllowReentrantCalls = true;
            m_periodicTimerTriggerDelayState.CustomerVisible = true;
            m_periodicTimerTriggerDelayState.DefaultValue = false;
            m_periodicTimerTriggerDelayState.DisabledErrorMessage = "";
            m_periodicTimerTriggerDelayState.FormatProvider = null;
            m_periodicTimerTriggerDelayState.FormattedValue = "On";
            m_periodicTimerTriggerDelayState.Key = "Periodic Timer Trigger Delay State";
            m_periodicTimerTriggerDelayState.Value = m_periodicTimerTriggerDelayState.DefaultValue;
            m_periodicTimerTriggerDelayState.WrapAround = true; 

            // The caller chooses the sync source default per measurement. Value is set to that
            // default straight away, so the parameter never starts on a different source.
            m_periodicTimerSyncSource = new EnumParameter<PeriodTrigSyncSource>(true);
            m_periodicTimerSyncSource.DefaultValue = defaultTimerSyncSource;
            m_periodicTimerSyncSource.DisabledErrorMessage = "";
            m_periodicTimerSyncSource.FormatProvider = null;
            m_periodicTimerSyncSource.Key = "Periodic Timer Sync Source";
            m_periodicTimerSyncSource.Value = m_periodicTimerSyncSource.DefaultValue;
            m_periodicTimerSyncSource.WrapAround = true;

            // The periodic sync bandwidth always defaults to Wide. It does not consult the
            // platform bandwidth flag that chose the RF burst default above.
            m_periodicTimerSyncBandwidth = new EnumParameter<RfBurstTriggerBandwidth>(true);
            m_periodicTimerSyncBandwidth.Key = "Period Timer RfBurst Trigger Bandwidth";
            m_periodicTimerSyncBandwidth.DefaultValue = RfBurstTriggerBandwidth.Wide;

            m_periodicTimerSyncBandwidthAuto = new BooleanParameter();
            m_periodicTimerSyncBandwidthAuto.Key = "Period Timer RfBurst Trigger Bandwidth Auto";
            m_periodicTimerSyncBandwidthAuto.DefaultValue = true;

            if (supportsAcqPerTrigger)
            {
                _periodicTimerTriggerAcqPerTrigger = new IntParameter();
                _periodicTimerTriggerAcqPerTrigger.Key = "PeriodicTimerTriggerAcqPerTrigger";
                _periodicTimerTriggerAcqPerTrigger.MinValue = 1;
                _periodicTimerTriggerAcqPerTrigger.MaxValue = 10000;
                _periodicTimerTriggerAcqPerTrigger.DefaultValue = 1;
                _periodicTimerTriggerAcqPerTrigger.Value = _periodicTimerTriggerAcqPerTrigger.DefaultValue;

                _periodicTimerTriggerTotalTime = new TimeParameter();
                _periodicTimerTriggerTotalTime.Key = "PeriodicTimerTriggerTotalTime";
                _periodicTimerTriggerTotalTime.DisplayName = Application.ResourceCatalog.SoftpanelResources.TotalAcqTime;
                _periodicTimerTriggerTotalTime.FormatString = "{0:A7}s";
                _periodicTimerTriggerTotalTime.DefaultValue = 0.030;
                _periodicTimerTriggerTotalTime.SaveRecallType = SaveRecallType.None;
            }

            // The three protocol delays for events, channel detection and frame alignment are
            // built the same way. Each has a 1 µs default, the -150 ms to +500 ms range and
            // state-bound providers, and each has its own delay-state flag that starts off.
            m_ProtocolEventDelay = new TimeParameter();
            m_ProtocolEventDelay.Accuracy = AccuracyFactory.Fixed(7);
            m_ProtocolEventDelay.AllowReentrantCalls = true;
            m_ProtocolEventDelay.CustomerVisible = true;
            m_ProtocolEventDelay.DefaultValue = 1.0e-6;
            m_ProtocolEventDelay.DisabledErrorMessage = "";
            m_ProtocolEventDelay.DisplayName = "Trigger Delay";
            m_ProtocolEventDelay.DynamicMax = null;
            m_ProtocolEventDelay.DynamicMin = null;
            m_ProtocolEventDelay.EntryQuantizer = null;
            m_ProtocolEventDelay.FormatString = "{0:A4}s";
            m_ProtocolEventDelay.FormattedValue = "0.00 s";
            // Protocol delays range from -150 ms to +500 ms, the same span as the FMT trigger
            // delay below.
            m_ProtocolEventDelay.MaxValue = 0.5;
            m_ProtocolEventDelay.MinValue = -0.15;
            m_ProtocolEventDelay.Key = "Protocol Event Delay";
            m_ProtocolEventDelay.NanAllowed = false;
            m_ProtocolEventDelay.StepProvider = new DelayTimeStepProvider(state);
            m_ProtocolEventDelay.RpgProvider = new DelayTimeRpgProvider(state);
            m_ProtocolEventDelay.Value = m_ProtocolEventDelay.DefaultValue;

            // Each protocol delay state starts false, so its delay value is held but starts
            // switched off.
            m_ProtocolEventDelayState = new BooleanParameter();
            m_ProtocolEventDelayState.AllowReentrantCalls = true;
            m_ProtocolEventDelayState.CustomerVisible = true;
            m_ProtocolEventDelayState.DefaultValue = false;
            m_ProtocolEventDelayState.DisabledErrorMessage = "";
            m_ProtocolEventDelayState.FormatProvider = null;
            m_ProtocolEventDelayState.FormattedValue = "On";
            m_ProtocolEventDelayState.Key = "Protocol Event Delay State";
            m_ProtocolEventDelayState.Value = m_ProtocolEventDelayState.DefaultValue;
            m_ProtocolEventDelayState.WrapAround = true; 

            // The channel-detection delay differs from the event delay only in its key and in the
            // key of its state flag.
            m_ProtocolChDetectionDelay = new TimeParameter();
            m_ProtocolChDetectionDelay.Accuracy = AccuracyFactory.Fixed(7);
            m_ProtocolChDetectionDelay.AllowReentrantCalls = true;
            m_ProtocolChDetectionDelay.CustomerVisible = true;
            m_ProtocolChDetectionDelay.DefaultValue = 1.0e-6;
            m_ProtocolChDetectionDelay.DisabledErrorMessage = "";
            m_ProtocolChDetectionDelay.DisplayName = "Trigger Delay";
            m_ProtocolChDetectionDelay.DynamicMax = null;
            m_ProtocolChDetectionDelay.DynamicMin = null;
            m_ProtocolChDetectionDelay.EntryQuantizer = null;
            m_ProtocolChDetectionDelay.FormatString = "{0:A4}s";
            m_ProtocolChDetectionDelay.FormattedValue = "0.00 s";
            m_ProtocolChDetectionDelay.MaxValue = 0.5;
            m_ProtocolChDetectionDelay.MinValue = -0.15;
            m_ProtocolChDetectionDelay.Key = "Protocol ChanDetection Event Delay";
            m_ProtocolChDetectionDelay.NanAllowed = false;
            m_ProtocolChDetectionDelay.StepProvider = new DelayTimeStepProvider(state);
            m_ProtocolChDetectionDelay.RpgProvider = new DelayTimeRpgProvider(state);
            m_ProtocolChDetectionDelay.Value = m_ProtocolChDetectionDelay.DefaultValue;

            m_ProtocolChDetectionDelayState = new BooleanParameter();
            m_ProtocolChDetectionDelayState.AllowReentrantCalls = true;
            m_ProtocolChDetectionDelayState.CustomerVisible = true;
            m_ProtocolChDetectionDelayState.DefaultValue = false;
            m_ProtocolChDetectionDelayState.DisabledErrorMessage = "";
            m_ProtocolChDetectionDelayState.FormatProvider = null;
            m_ProtocolChDetectionDelayState.FormattedValue = "On";
            m_ProtocolChDetectionDelayState.Key = "Protocol ChanDetection Event Delay State";
            m_ProtocolChDetectionDelayState.Value = m_ProtocolChDetectionDelayState.DefaultValue;
            m_ProtocolChDetectionDelayState.WrapAround = true; 

            // The frame-aligned delay is the third copy of the same pattern, again differing only
            // by key.
            m_ProtocolFrameAlignedDelay = new TimeParameter();
            m_ProtocolFrameAlignedDelay.Accuracy = AccuracyFactory.Fixed(7);
            m_ProtocolFrameAlignedDelay.AllowReentrantCalls = true;
            m_ProtocolFrameAlignedDelay.CustomerVisible = true;
            m_ProtocolFrameAlignedDelay.DefaultValue = 1.0e-6;
            m_ProtocolFrameAlignedDelay.DisabledErrorMessage = "";
            m_ProtocolFrameAlignedDelay.DisplayName = "Trigger Delay";
            m_ProtocolFrameAlignedDelay.DynamicMax = null;
            m_ProtocolFrameAlignedDelay.DynamicMin = null;
            m_ProtocolFrameAlignedDelay.EntryQuantizer = null;
            m_ProtocolFrameAlignedDelay.FormatString = "{0:A4}s";
            m_ProtocolFrameAlignedDelay.FormattedValue = "0.00 s";
            m_ProtocolFrameAlignedDelay.MaxValue = 0.5;
            m_ProtocolFrameAlignedDelay.MinValue = -0.15;
            m_ProtocolFrameAlignedDelay.Key = "Protocol FrameAligned Event Delay";
            m_ProtocolFrameAlignedDelay.NanAllowed = false;
            m_ProtocolFrameAlignedDelay.StepProvider = new DelayTimeStepProvider(state);
            m_ProtocolFrameAlignedDelay.RpgProvider = new DelayTimeRpgProvider(state);
            m_ProtocolFrameAlignedDelay.Value = m_ProtocolFrameAlignedDelay.DefaultValue;

            m_ProtocolFrameAlignedDelayState = new BooleanParameter();
            m_ProtocolFrameAlignedDelayState.AllowReentrantCalls = true;
            m_ProtocolFrameAlignedDelayState.CustomerVisible = true;
            m_ProtocolFrameAlignedDelayState.DefaultValue = false;
            m_ProtocolFrameAlignedDelayState.DisabledErrorMessage = "";
            m_ProtocolFrameAlignedDelayState.FormatProvider = null;
            m_ProtocolFrameAlignedDelayState.FormattedValue = "On";
            m_ProtocolFrameAlignedDelayState.Key = "Protocol FrameAligned Event Delay State";
            m_ProtocolFrameAlignedDelayState.Value = m_ProtocolFrameAlignedDelayState.DefaultValue;
            m_ProtocolFrameAlignedDelayState.WrapAround = true; 

            // The auto-trigger time defaults to 100 ms. Whether auto trigger starts enabled is a
            // separate flag that the caller supplies.
            m_autoTrig = new TimeParameter();
            m_autoTrig.Key = "Automatic Trigger Time";
            m_autoTrig.DisplayName = "Auto Trig";
            m_autoTrig.DefaultValue = 0.1;
            m_autoTrig.MinValue = 0.001;
            m_autoTrig.MaxValue = 100;
            m_autoTrig.FormatString = "{0:A3} s";
            m_autoTrig.RpgTicksPerRevolution = 48;
            // Arrow keys walk a logarithmic sequence, and the knob moves by the second significant
            // digit. The valid range is 1 ms to 100 s.
            m_autoTrig.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider<double>.Keysight6);
            m_autoTrig.RpgProvider = new DigitStepProvider(2);

            m_autoTrigState = new BooleanParameter();
            m_autoTrigState.Key = "Automatic Trigger Time State";
            // The caller decides whether automatic triggering starts on, so different measurements
            // can preset it differently.
            m_autoTrigState.DefaultValue = defaultAutoTrigState;

            // Holdoff time defaults to 100 ms, but its state flag defaults to false, so the
            // holdoff starts switched off.
            m_trigHoldOff = new TimeParameter();
            m_trigHoldOff.Key = "Trigger Holdoff";
            m_trigHoldOff.DisplayName = "Trig Holdoff";
            m_trigHoldOff.Accuracy = AccuracyFactory.Fixed(7);
            m_trigHoldOff.DefaultValue = 0.1;
            // Holdoff may be 0 to 0.5 s. When disabled it reports the zero-span message, as the
            // state flag below does.
            m_trigHoldOff.MinValue = 0;
            m_trigHoldOff.MaxValue = 0.5;
            m_trigHoldOff.FormatString = "{0:A4} s";
            m_trigHoldOff.RpgTicksPerRevolution = 48;
            m_trigHoldOff.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider<double>.Keysight6);
            m_trigHoldOff.RpgProvider = new DigitStepProvider(2);
            m_trigHoldOff.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.NotAvailableWithZeroSpan);

            m_trigHoldOffState = new BooleanParameter();
            m_trigHoldOffState.Key = "Trigger Holdoff State";
            // The state flag starts false. Like the holdoff time, it carries the zero-span message
            // for when it is disabled.
            m_trigHoldOffState.DefaultValue = false;
            m_trigHoldOffState.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.NotAvailableWithZeroSpan);

            if (supportTriggerHoldoffType)
            {
                m_trigHoldoffType = new EnumParameter<TriggerHoldoffType>(true);
                m_trigHoldoffType.Key = "Trigger Holdoff Type";
                // A holdoff type is created only for measurements that support it; otherwise the
                // field is not set here.
                m_trigHoldoffType.DefaultValue = TriggerHoldoffType.TriggeringPolarityDiablesWhenSwept;
                m_trigHoldoffType.Value = m_trigHoldoffType.DefaultValue;
            }

            // The restart flag starts false and is created on every call.
            m_TriggerRestartParam = new BooleanParameter();
            m_TriggerRestartParam.Key = "Trigger Restart";
            m_TriggerRestartParam.DefaultValue = false;

            // Set up parameters for use in setting RF Burst Trig Level Rel
            m_DetectedPeakPowerLevel = new DoubleParameter();
            // The detected peak level is a plain double, not an amplitude parameter, so it carries
            // no unit or impedance.
            m_DetectedPeakPowerLevel.Key = "DetectedPeakPowerLevelRFBurstRel";
            // The full double range lets the -999.999 placeholder and any detected peak pass the
            // limits. This level is never saved.
            m_DetectedPeakPowerLevel.MinValue = double.MinValue;
            m_DetectedPeakPowerLevel.MaxValue = double.MaxValue;
            m_DetectedPeakPowerLevel.DefaultValue = -999.999;
            m_DetectedPeakPowerLevel.Value = m_DetectedPeakPowerLevel.DefaultValue;
            m_DetectedPeakPowerLevel.SaveRecallType = SaveRecallType.NotSaved;

            // BBIQ is switched on only when the state offers a SupportedInputParameter reporting
            // BBIQ. If it does not, m_supportsBbiq keeps its previous value.
            SupportedInputParameter  inputParam = state["SupportedInputs"] as SupportedInputParameter;
            // The as cast yields null for an entry of another type or a null entry, and the &&
            // stops before SupportsBBIQ is read. Neither case throws.
            if (inputParam != null && inputParam.SupportsBBIQ)
                m_supportsBbiq = true;

            // All BBIQ parameters are built only when the field is true. Otherwise every BBIQ
            // field keeps its earlier value.
            if (m_supportsBbiq)
            {
                // Each BBIQ channel uses CreateBbiqTriggerSet rather than CreateTriggerSet for its
                // slope, delay and delay state, with keys prefixed by the channel name.
                CreateBbiqTriggerSet("BBIQ Mag Trigger Slope", "BBIQ Mag Trigger Delay", "BBIQ Mag Trigger Delay State", state, out m_bbiqMagSlope, out m_bbiqMagDelay, out m_bbiqMagDelayState);

                m_bbiqMagLevel = new AmplitudeParameter();
                m_bbiqMagLevel.Key = "BBIQ Mag Trigger Level";
                m_bbiqMagLevel.DisplayName = "I/Q Mag Trig Level";
                m_bbiqMagLevel.MinValue = -200;
                m_bbiqMagLevel.MaxValue = 100;
                m_bbiqMagLevel.FormatString = "{0:A4}dBm";
                m_bbiqMagLevel.RpgTicksPerRevolution = 24;
                m_bbiqMagLevel.DefaultValue = -25.0;
                m_bbiqMagLevel.Value = m_bbiqMagLevel.DefaultValue;
                m_bbiqMagLevel.Accuracy = AccuracyFactory.Fixed(1);
                // Magnitude level steps follow the display's scale per division, so knob moves
                // match the Y-axis scale.
                BindStepAndRpgProvidersToScalePerDiv(m_bbiqMagLevel, state, "YScalePerDiv", true);

                // The magnitude level is always in dBm at the BBIQ reference impedance, whatever
                // unit the main Y axis uses.
                IAmplitudeUnitParameter dBmUnit = new AmplitudeUnitParameter();
                dBmUnit.Value = AntennaAmplitudeUnit.DbmUnit;
                m_bbiqMagLevel.AmplitudeUnit = dBmUnit;
                // BbiqReferenceZ is read from a static member. The BBIQ levels therefore do not
                // follow the state's Impedance entry, which the video and external levels use.
                m_bbiqMagLevel.Impedance = BBIQGainRangeDBmParameter.BbiqReferenceZ;

                IAmplitudeUnitParameter voltUnit = new AmplitudeUnitParameter();
                voltUnit.Value = AntennaAmplitudeUnit.VoltUnit;

                CreateBbiqTriggerSet("BBIQ I Trigger Slope", "BBIQ I Trigger Delay", "BBIQ I Trigger Delay State", state, out m_bbiqISlope, out m_bbiqIDelay, out m_bbiqIDelayState);
                m_bbiqILevel = new AmplitudeParameter();
                // The internal unit is taken from the unit object's Value, so the stored value and
                // the displayed value are both in volts.
                m_bbiqILevel.InternalUnit = voltUnit.Value;
                m_bbiqILevel.AmplitudeUnit = voltUnit;
                m_bbiqILevel.Impedance = BBIQGainRangeDBmParameter.BbiqReferenceZ;
                m_bbiqILevel.Key = "BBIQ I Trigger Level";
                m_bbiqILevel.DisplayName = "I Trig Level";
                m_bbiqILevel.MinValue = -1;
                m_bbiqILevel.MaxValue = 1;
                m_bbiqILevel.FormatString = "{0:A4}V";
                m_bbiqILevel.RpgTicksPerRevolution = 24;
                m_bbiqILevel.DefaultValue = 0.25;
                m_bbiqILevel.Value = m_bbiqILevel.DefaultValue;
                // The last argument is false for the volt levels and true for the dBm magnitude
                // levels. All BBIQ levels bind to the same YScalePerDiv key.
                BindStepAndRpgProvidersToScalePerDiv(m_bbiqILevel, state, "YScalePerDiv", false);

                // A new volt unit object for each level keeps the I, Q and input levels from
                // sharing units. A unit change on one does not spread to the others.
                voltUnit = new AmplitudeUnitParameter();
                voltUnit.Value = AntennaAmplitudeUnit.VoltUnit;

                CreateBbiqTriggerSet("BBIQ Q Trigger Slope", "BBIQ Q Trigger Delay", "BBIQ Q Trigger Delay State", state, out m_bbiqQSlope, out m_bbiqQDelay, out m_bbiqQDelayState);
                m_bbiqQLevel = new AmplitudeParameter();
                m_bbiqQLevel.InternalUnit = voltUnit.Value;
                m_bbiqQLevel.AmplitudeUnit = voltUnit;
                m_bbiqQLevel.Impedance = BBIQGainRangeDBmParameter.BbiqReferenceZ;
                m_bbiqQLevel.Key = "BBIQ Q Trigger Level";
                m_bbiqQLevel.DisplayName = "Q Trig Level";
                m_bbiqQLevel.MinValue = -1;
                m_bbiqQLevel.MaxValue = 1;
                m_bbiqQLevel.FormatString = "{0:A4}V";
                m_bbiqQLevel.RpgTicksPerRevolution = 24;
                m_bbiqQLevel.DefaultValue = 0.25;
                m_bbiqQLevel.Value = m_bbiqQLevel.DefaultValue;
                BindStepAndRpgProvidersToScalePerDiv(m_bbiqQLevel, state, "YScalePerDiv", false);

                voltUnit = new AmplitudeUnitParameter();
                voltUnit.Value = AntennaAmplitudeUnit.VoltUnit;

                CreateBbiqTriggerSet("BBIQ I Input Trigger Slope", "BBIQ I Input Trigger Delay", "BBIQ I Input Trigger Delay State", state, out m_bbiqIInputSlope, out m_bbiqIInputDelay, out m_bbiqIInputDelayState);
                m_bbiqIInputLevel = new AmplitudeParameter();
                m_bbiqIInputLevel.InternalUnit = voltUnit.Value;
                m_bbiqIInputLevel.AmplitudeUnit = voltUnit;
                m_bbiqIInputLevel.Impedance = BBIQGainRangeDBmParameter.BbiqReferenceZ;
                m_bbiqIInputLevel.Key = "BBIQ I Input Trigger Level";
                m_bbiqIInputLevel.DisplayName = "Input I Trig Level";
                m_bbiqIInputLevel.MinValue = -1;
                m_bbiqIInputLevel.MaxValue = 1;
                m_bbiqIInputLevel.FormatString = "{0:A4}V";
                m_bbiqIInputLevel.RpgTicksPerRevolution = 24;
                m_bbiqIInputLevel.DefaultValue = 0.25;
                m_bbiqIInputLevel.Value = m_bbiqIInputLevel.DefaultValue;
                BindStepAndRpgProvidersToScalePerDiv(m_bbiqIInputLevel, state, "YScalePerDiv", false);

                voltUnit = new AmplitudeUnitParameter();
                voltUnit.Value = AntennaAmplitudeUnit.VoltUnit;

                // The input Q channel is the last of the four volt-level channels and again gets
                // its own unit object.
                CreateBbiqTriggerSet("BBIQ Q Input Trigger Slope", "BBIQ Q Input Trigger Delay", "BBIQ Q Input Trigger Delay State", state, out m_bbiqQInputSlope, out m_bbiqQInputDelay, out m_bbiqQInputDelayState);
                m_bbiqQInputLevel = new AmplitudeParameter();
                m_bbiqQInputLevel.InternalUnit = voltUnit.Value;
                m_bbiqQInputLevel.AmplitudeUnit = voltUnit;
                m_bbiqQInputLevel.Impedance = BBIQGainRangeDBmParameter.BbiqReferenceZ;
                m_bbiqQInputLevel.Key = "BBIQ Q Input Trigger Level";
                m_bbiqQInputLevel.DisplayName = "Input Q Trig Level";
                m_bbiqQInputLevel.MinValue = -1;
                m_bbiqQInputLevel.MaxValue = 1;
                m_bbiqQInputLevel.FormatString = "{0:A4}V";
                m_bbiqQInputLevel.RpgTicksPerRevolution = 24;
                m_bbiqQInputLevel.DefaultValue = 0.25;
                m_bbiqQInputLevel.Value = m_bbiqQInputLevel.DefaultValue;
                BindStepAndRpgProvidersToScalePerDiv(m_bbiqQInputLevel, state, "YScalePerDiv", false);

                // Setup for IQ Mag Trig using Aux Channel 

                CreateBbiqTriggerSet("BBIQ Aux Mag Trigger Slope", "BBIQ Aux Mag Trigger Delay", "BBIQ Aux Mag Trigger Delay State", state, out m_bbiqAuxMagSlope, out m_bbiqAuxMagDelay, out m_bbiqAuxMagDelayState);
                // The auxiliary magnitude trigger repeats the magnitude level setup with its own
                // keys, then adds a trigger center frequency and bandwidth that the main magnitude
                // level does not have.
                m_bbiqAuxMagLevel = new AmplitudeParameter();
                m_bbiqAuxMagLevel.Key = "BBIQ Aux Mag Trigger Level";
                m_bbiqAuxMagLevel.DisplayName = "Aux I/Q Mag Trig Level";
                m_bbiqAuxMagLevel.MinValue = -200;
                m_bbiqAuxMagLevel.MaxValue = 100;
                m_bbiqAuxMagLevel.FormatString = "{0:A4}dBm";
                m_bbiqAuxMagLevel.RpgTicksPerRevolution = 24;
                m_bbiqAuxMagLevel.DefaultValue = -25.0;
                m_bbiqAuxMagLevel.Value = m_bbiqAuxMagLevel.DefaultValue;
                m_bbiqAuxMagLevel.Accuracy = AccuracyFactory.Fixed(1);
                BindStepAndRpgProvidersToScalePerDiv(m_bbiqAuxMagLevel, state, "YScalePerDiv", true);

                // A separate dBm unit object keeps the auxiliary level's unit independent of the
                // main magnitude level's unit.
                IAmplitudeUnitParameter abcUnit = new AmplitudeUnitParameter();
                abcUnit.Value = AntennaAmplitudeUnit.DbmUnit;
                m_bbiqAuxMagLevel.AmplitudeUnit = abcUnit;
                m_bbiqAuxMagLevel.Impedance = BBIQGainRangeDBmParameter.BbiqReferenceZ;

                m_bbiqAuxMagCenterFreq = new FrequencyParameter();
                m_bbiqAuxMagCenterFreq.Key = "BBIQ Aux Mag Trigger CF";
                m_bbiqAuxMagCenterFreq.DisplayName = "Trigger Center Freq";
                // The center frequency limits come from BbiqFreqMin and BbiqFreqMax, which are
                // unboxed without a ContainsKey check. They must be present as boxed doubles
                // whenever BBIQ is enabled.
                m_bbiqAuxMagCenterFreq.MinValue = (double)m_platform["BbiqFreqMin"];
                m_bbiqAuxMagCenterFreq.MaxValue = (double)m_platform["BbiqFreqMax"];
                m_bbiqAuxMagCenterFreq.FormatString = "{0:A8}Hz";
                m_bbiqAuxMagCenterFreq.DefaultValue = 0.0;
                // Make center frequency param RPG/Step provider same as other frequency knobs.
                INumericParameter centerFreqParam = state["Center Frequency"] as INumericParameter;
                // The lookup tries Center Frequency, then Start Freq, Start Frequency, Stop Freq
                // and Stop Frequency, and takes the first entry that is an INumericParameter. For
                // example, a state holding only Stop Frequency supplies that parameter's
                // providers.
                if (centerFreqParam == null)
                    centerFreqParam = state["Start Freq"] as INumericParameter;
                if (centerFreqParam == null)
                    centerFreqParam = state["Start Frequency"] as INumericParameter;
                if (centerFreqParam == null)
                    centerFreqParam = state["Stop Freq"] as INumericParameter;
                if (centerFreqParam == null)
                    centerFreqParam = state["Stop Frequency"] as INumericParameter;
                // If none of the five keys yields a numeric parameter, the trigger center
                // frequency gets no RPG or step provider and no tick count from this method.
                if (centerFreqParam != null)
                {
                    // The trigger center frequency takes the chosen parameter's providers and
                    // ticks per turn, so its knob and arrow steps follow the same rules as that
                    // frequency control.
                    m_bbiqAuxMagCenterFreq.RpgProvider = centerFreqParam.RpgProvider;
                    m_bbiqAuxMagCenterFreq.RpgTicksPerRevolution = centerFreqParam.RpgTicksPerRevolution;
                    m_bbiqAuxMagCenterFreq.StepProvider = centerFreqParam.StepProvider;
                }
                
                m_bbiqAuxMagBandwidth = new FrequencyParameter();
                m_bbiqAuxMagBandwidth.Key = "BBIQ Aux Mag Trigger BW";
                m_bbiqAuxMagBandwidth.DisplayName = "Trigger BW";
                // The bandwidth floor is 10 Hz. Its ceiling comes from the platform's
                // info-bandwidth helper for the BBIQ input.
                m_bbiqAuxMagBandwidth.MinValue = 10.0;
                // The upper limit is the platform's maximum info bandwidth for the BBIQ input. The
                // default is the real-only channel maximum.
                m_bbiqAuxMagBandwidth.MaxValue = InfoBwUtils.GetMaxInfoBW(m_platform, SignalInput.BBIQ);
                // BbiqRealOnlyChanMaxBW is unboxed without a check, so it must be present as a
                // boxed double whenever BBIQ is enabled.
                m_bbiqAuxMagBandwidth.DefaultValue = (double)m_platform["BbiqRealOnlyChanMaxBW"];
                m_bbiqAuxMagBandwidth.RpgTicksPerRevolution = 24;
                // The knob and the arrow keys use separate ThreePPDStepProvider instances, at 24
                // ticks per turn.
                m_bbiqAuxMagBandwidth.RpgProvider = new ThreePPDStepProvider();
                m_bbiqAuxMagBandwidth.StepProvider = new ThreePPDStepProvider();                
            }

            // Only the TV availability flag depends on support and licensing. The line, field and
            // standard parameters below are created on every call.
            m_TvTriggerAvail = new BooleanParameter();
            m_TvTriggerAvail.Key = "TV Trigger Available";
            // TV triggering needs both measurement support and the licensed feature. Its default
            // mirrors the value computed here, so a preset does not turn it on without the
            // license.
            m_TvTriggerAvail.Value = supportTvTrigger && LicenseUtil.IsFeatureLicensed("LicenseIQAEnhancementsXA10");
            m_TvTriggerAvail.DefaultValue = m_TvTriggerAvail.Value;

            // The TV line defaults to 17, which lies inside its range.
            m_TVLine = new IntParameter();
            m_TVLine.Key = "TV Trigger Line";
            m_TVLine.DisplayName = "TV Trigger Line";
            m_TVLine.MinValue = 1;
            // Line numbers range over 1 to 625.
            m_TVLine.MaxValue = 625;
            m_TVLine.DefaultValue = 17;

            // The TV field defaults to Field1 and the standard to Pal. Neither default depends on
            // the availability flag.
            m_TVField = new EnumParameter<TVTriggerField>(true);
            m_TVField.Key = "TV Trigger Field";
            m_TVField.DefaultValue = TVTriggerField.Field1;

            m_TVStandard = new EnumParameter<TVTriggerStandard>(true);
            m_TVStandard.Key = "TV Trigger Standard";
            m_TVStandard.DefaultValue = TVTriggerStandard.Pal;

            // FMT availability is taken straight from supportsFmt. The FMT parameters below are
            // created whether it is true or false.
            m_fmtAvail = new BooleanParameter();
            m_fmtAvail.Key = "Freq Mask Trigger Available";
            m_fmtAvail.DefaultValue = supportsFmt;
            m_fmtAvail.Value = m_fmtAvail.DefaultValue;
            // Availability is saved as extra data, not as regular state.
            m_fmtAvail.SaveRecallType = SaveRecallType.ExtraData;

            // The view state starts false in both value and default, so presets and fresh creation
            // agree.
            m_fmtViewOn = new BooleanParameter();
            m_fmtViewOn.Key = "FmtViewState";
            m_fmtViewOn.DefaultValue = false;
            m_fmtViewOn.Value = false;
            // The view state is saved with the default trace, trace data and screen settings, so
            // it travels with displayed data.
            m_fmtViewOn.SaveRecallType = 
                SaveRecallType.DefaultTrace | 
                SaveRecallType.TraceData | 
                SaveRecallType.Screen;

            // The mask type, trigger criteria and trigger mask default to spectral mask, trigger
            // inside and mask 1. All three are saved as extra data.
            m_fmtMaskType = new EnumParameter<FmtMaskType>(true);
            m_fmtMaskType.Key = "FmtMaskType";
            m_fmtMaskType.DefaultValue = FmtMaskType.SpectralMask;
            m_fmtMaskType.Value = m_fmtMaskType.DefaultValue;
            m_fmtMaskType.DisplayName = "Mask Type";
            m_fmtMaskType.SaveRecallType = SaveRecallType.ExtraData;

            m_fmtTrigCriteria = new EnumParameter<FmtMaskTrigCriteria>(true);
            m_fmtTrigCriteria.Key = "FmtTriggerCriteria";
            m_fmtTrigCriteria.DefaultValue = FmtMaskTrigCriteria.TriggerInside;
            m_fmtTrigCriteria.Value = m_fmtTrigCriteria.DefaultValue;
            m_fmtTrigCriteria.DisplayName = "Trigger Criteria";
            m_fmtTrigCriteria.SaveRecallType = SaveRecallType.ExtraData;

            m_fmtTrigMask = new EnumParameter<FmtTriggerMask>(true);
            m_fmtTrigMask.Key = "FmtTriggerMask";
            m_fmtTrigMask.DefaultValue = FmtTriggerMask.Mask1;
            m_fmtTrigMask.Value = m_fmtTrigMask.DefaultValue;
            m_fmtTrigMask.DisplayName = "Trigger Mask";
            m_fmtTrigMask.SaveRecallType = SaveRecallType.ExtraData;

            // The FMT delay gets the same -150 ms to +500 ms range and 1 µs default as the
            // protocol delays. Its knob runs at 160 ticks per turn through the state-bound delay
            // provider.
            m_fmtTrigDelay = new TimeParameter();
            m_fmtTrigDelay.Key = "FmtTriggerDelay";
            m_fmtTrigDelay.DisplayName = "Trigger Delay";
            m_fmtTrigDelay.FormatString = "{0:A4}s";
            m_fmtTrigDelay.MinValue = -(150e-3);
            m_fmtTrigDelay.MaxValue = 500e-3;
            m_fmtTrigDelay.StepProvider = new DelayTimeStepProvider(state);
            m_fmtTrigDelay.RpgProvider = new DelayTimeRpgProvider(state);            
            m_fmtTrigDelay.DefaultValue = 1.0e-6;
            m_fmtTrigDelay.Value = m_fmtTrigDelay.DefaultValue;
            m_fmtTrigDelay.Accuracy = AccuracyFactory.Fixed(7);
            m_fmtTrigDelay.RpgTicksPerRevolution = 160;

            // Like the video delay update, this enum is constructed with false, defaults to None
            // and is kept out of save/recall.
            m_fmtTrigDelayUpdate = new EnumParameter<NumericUpDown>(false);
            m_fmtTrigDelayUpdate.Key = "FmtTrigDelayUpdate";
            m_fmtTrigDelayUpdate.DefaultValue = NumericUpDown.None;
            m_fmtTrigDelayUpdate.Value = m_fmtTrigDelayUpdate.DefaultValue;
            m_fmtTrigDelayUpdate.SaveRecallType = SaveRecallType.None;

            m_fmtTrigDelayState = new BooleanParameter();
            m_fmtTrigDelayState.Key = "FmtTriggerDelayState";
            m_fmtTrigDelayState.DisplayName = "Trigger Delay State";
            m_fmtTrigDelayState.DefaultValue = false;

            // There are two masks. Every FMT array below has size 2, one slot per mask.
            m_fmtMaskName = new StringParameterArray();
            m_fmtMaskName.Size = 2;
            m_fmtMaskName.Key = "FmtMaskNames";
            m_fmtMaskName.SaveRecallType = SaveRecallType.ExtraData;
            // Both mask names start as empty strings in value and default, so a preset leaves them
            // empty too.
            for (int i = 0; i < 2; i++)
            {
                IStringParameter fmtMaskName = m_fmtMaskName[i];
                fmtMaskName.Value = "";
                fmtMaskName.DefaultValue = "";
            }

            // Masks default to being relative to both the center frequency and the reference
            // level. Both flags are saved as extra data.
            m_relativeToCF = new BooleanParameter();
            m_relativeToCF.Key = "FmtRelToCF";
            m_relativeToCF.SaveRecallType = SaveRecallType.ExtraData;
            m_relativeToCF.DefaultValue = true;
            m_relativeToCF.Value = m_relativeToCF.DefaultValue;

            m_relativeToRL = new BooleanParameter();
            m_relativeToRL.Key = "FmtRelToRL";
            m_relativeToRL.SaveRecallType = SaveRecallType.ExtraData;
            m_relativeToRL.DefaultValue = true;
            m_relativeToRL.Value = m_relativeToRL.DefaultValue;

            // Each of the two absolute frequency lists belongs to one mask. The lists are sized
            // before their elements are configured in the loop.
            m_fmtAbsFreqValues = new ListParameterArray();
            m_fmtAbsFreqValues.Size = 2;
            m_fmtAbsFreqValues.Key = "FmtAbsFreqValues";
            // Absolute points are saved with trace data. The relative copies below are not saved,
            // and the "Pop" copies are saved as application data.
            m_fmtAbsFreqValues.SaveRecallType = SaveRecallType.TraceData;
            
            for (int i = 0; i < 2; i++)
            {
                // Each list gets its own element-type object, which carries the limits,
                // accuracies, format and step providers for the points of that list.
                ITimeFreqParameter freqElement = new TimeFreqParameter();
                freqElement.InternalUnit = TimeFrequencyUnit.HertzUnit;
                // The element default of 10 kHz equals the absolute minimum, so a new point starts
                // at the lowest allowed frequency.
                freqElement.DefaultValue = 1.0e4;
                // Absolute frequencies must lie between 10 kHz and 325 GHz. Relative frequencies
                // below allow down to -325 GHz, because they are offsets from a reference.
                freqElement.MaxValue = 325.0e9;
                freqElement.MinValue = 1.0e4;
                freqElement.FormatString = "{0:A15} Hz";
                freqElement.FrequencyAccuracy = AccuracyFactory.Fixed(3);
                freqElement.FrequencyPrecision = new Precision(15, 3);
                freqElement.TimeAccuracy = AccuracyFactory.Relative(6);
                freqElement.RpgTicksPerRevolution = 48;
                freqElement.RpgProvider = new ThreePPDStepProvider();
                // The arrow keys use a three-digit step provider, and the knob uses a
                // ThreePPDStepProvider at 48 ticks per turn.
                freqElement.StepProvider = new DigitStepProvider(3);

                IListParameter fmtMaskAbsFreq = m_fmtAbsFreqValues[i];
                fmtMaskAbsFreq.ElementType = freqElement;
                fmtMaskAbsFreq.MaxLength = MAX_FMT_MASK_LENGTH;
                // Each mask list starts empty and may hold up to MAX_FMT_MASK_LENGTH points.
                fmtMaskAbsFreq.DefaultValue = new ListValue(new double[0]);
                fmtMaskAbsFreq.DisplayName = "Frequency";
                fmtMaskAbsFreq.Value = fmtMaskAbsFreq.DefaultValue;
            }

            // The relative frequency lists match the absolute ones except for their -325 GHz floor
            // and their None save type.
            m_fmtRelFreqValues = new ListParameterArray();
            m_fmtRelFreqValues.Size = 2;
            m_fmtRelFreqValues.Key = "FmtRelFreqValues";
            m_fmtRelFreqValues.SaveRecallType = SaveRecallType.None;

            for (int i = 0; i < 2; i++)
            {
                ITimeFreqParameter freqElement = new TimeFreqParameter();
                freqElement.InternalUnit = TimeFrequencyUnit.HertzUnit;
                freqElement.DefaultValue = 1.0e4;
                freqElement.MaxValue = 325.0e9;
                freqElement.MinValue = -325.0e9;
                freqElement.FormatString = "{0:A15} Hz";
                freqElement.FrequencyAccuracy = AccuracyFactory.Fixed(3);
                freqElement.FrequencyPrecision = new Precision(15, 3);
                freqElement.TimeAccuracy = AccuracyFactory.Relative(6);
                freqElement.RpgTicksPerRevolution = 48;
                freqElement.RpgProvider = new ThreePPDStepProvider();
                freqElement.StepProvider = new DigitStepProvider(3);

                IListParameter fmtMaskRelFreq = m_fmtRelFreqValues[i];
                fmtMaskRelFreq.ElementType = freqElement;
                fmtMaskRelFreq.MaxLength = MAX_FMT_MASK_LENGTH;
                fmtMaskRelFreq.DefaultValue = new ListValue(new double[0]);
                fmtMaskRelFreq.DisplayName = "Frequency";
                fmtMaskRelFreq.Value = fmtMaskRelFreq.DefaultValue;
            }

            // The absolute amplitude lists hold dBm points with an internal unit of dBm. The
            // relative set below uses dB and sets no internal unit.
            m_fmtAbsAmplValues = new ListParameterArray();
            m_fmtAbsAmplValues.Size = 2;
            m_fmtAbsAmplValues.Key = "FmtAbsAmplValues";
            m_fmtAbsAmplValues.SaveRecallType = SaveRecallType.TraceData;

            for (int i = 0; i < 2; i++)
            {
                IAmplitudeParameter amplElement = new AmplitudeParameter();
                amplElement.FormatString = "{0:F2} dBm";
                amplElement.Accuracy = AccuracyFactory.Fixed(2);
                amplElement.FormattedValue = "0.00 dBm";
                // The internal unit is dBm, matching the dBm format string and the "0.00 dBm" text
                // shown before any value is entered.
                amplElement.InternalUnit = AntennaAmplitudeUnit.DbmUnit;
                // Amplitude points range over ±200 dBm. Arrow keys step by 10 dB and the knob by 1
                // dB.
                amplElement.MaxValue = 200;
                amplElement.MinValue = -200;
                amplElement.DefaultValue = 0;
                amplElement.StepProvider = new LinearSequenceProvider(10);
                amplElement.RpgProvider = new LinearSequenceProvider(1);

                IListParameter fmtMaskAbsAmpl = m_fmtAbsAmplValues[i];
                fmtMaskAbsAmpl.ElementType = amplElement;
                fmtMaskAbsAmpl.MaxLength = MAX_FMT_MASK_LENGTH;
                fmtMaskAbsAmpl.DefaultValue = new ListValue(new double[0]);
                fmtMaskAbsAmpl.DisplayName = "Amplitude";
                fmtMaskAbsAmpl.Value = fmtMaskAbsAmpl.DefaultValue;
            }

            // The relative amplitude lists share the ±200 range and the 10 and 1 steps of the
            // absolute lists. They are not saved.
            m_fmtRelAmplValues = new ListParameterArray();
            m_fmtRelAmplValues.Size = 2;
            m_fmtRelAmplValues.Key = "FmtRelAmplValues";
            m_fmtRelAmplValues.SaveRecallType = SaveRecallType.None;

            for (int i = 0; i < 2; i++)
            {
                // Each relative element is a RelativeAmplitudeParameter, so its points are offsets
                // in dB rather than absolute levels.
                IRelativeAmplitudeParameter relAmplElement = new RelativeAmplitudeParameter();
                relAmplElement.FormatString = "{0:F2} dB";
                relAmplElement.Accuracy = AccuracyFactory.Fixed(2);
                relAmplElement.FormattedValue = "0.00 dB";
                relAmplElement.MaxValue = 200;
                relAmplElement.MinValue = -200;
                relAmplElement.DefaultValue = 0;
                relAmplElement.StepProvider = new LinearSequenceProvider(10);
                relAmplElement.RpgProvider = new LinearSequenceProvider(1);

                IListParameter fmtMaskRelAmpl = m_fmtRelAmplValues[i];
                fmtMaskRelAmpl.ElementType = relAmplElement;
                fmtMaskRelAmpl.MaxLength = MAX_FMT_MASK_LENGTH;
                fmtMaskRelAmpl.DefaultValue = new ListValue(new double[0]);
                fmtMaskRelAmpl.DisplayName = "Amplitude";
                fmtMaskRelAmpl.Value = fmtMaskRelAmpl.DefaultValue;
            }

            // The "Pop" arrays repeat the four list layouts above with their own keys and the
            // application-data save type. Nothing in this method copies points between them and
            // the main arrays.
            m_fmtAbsFreqValuesPop = new ListParameterArray();
            m_fmtAbsFreqValuesPop.Size = 2;
            m_fmtAbsFreqValuesPop.Key = "FmtAbsFreqValuesPop";
            m_fmtAbsFreqValuesPop.SaveRecallType = SaveRecallType.ApplicationData;

            for (int i = 0; i < 2; i++)
            {
                ITimeFreqParameter freqElement = new TimeFreqParameter();
                freqElement.InternalUnit = TimeFrequencyUnit.HertzUnit;
                freqElement.DefaultValue = 1.0e4;
                freqElement.MaxValue = 325.0e9;
                freqElement.MinValue = 1.0e4;
                freqElement.FormatString = "{0:A15} Hz";
                freqElement.FrequencyAccuracy = AccuracyFactory.Fixed(3);
                freqElement.FrequencyPrecision = new Precision(15, 3);
                freqElement.TimeAccuracy = AccuracyFactory.Relative(6);
                freqElement.RpgTicksPerRevolution = 48;
                freqElement.RpgProvider = new ThreePPDStepProvider();
                freqElement.StepProvider = new DigitStepProvider(3);

                IListParameter fmtMaskAbsFreq = m_fmtAbsFreqValuesPop[i];
                fmtMaskAbsFreq.ElementType = freqElement;
                fmtMaskAbsFreq.MaxLength = MAX_FMT_MASK_LENGTH;
                fmtMaskAbsFreq.DefaultValue = new ListValue(new double[0]);
                fmtMaskAbsFreq.DisplayName = "Frequency";
                fmtMaskAbsFreq.Value = fmtMaskAbsFreq.DefaultValue;
            }

            // The relative Pop frequency lists keep the -325 GHz floor of the main relative lists.
            m_fmtRelFreqValuesPop = new ListParameterArray();
            m_fmtRelFreqValuesPop.Size = 2;
            m_fmtRelFreqValuesPop.Key = "FmtRelFreqValuesPop";
            m_fmtRelFreqValuesPop.SaveRecallType = SaveRecallType.ApplicationData;

            for (int i = 0; i < 2; i++)
            {
                ITimeFreqParameter freqElement = new TimeFreqParameter();
                freqElement.InternalUnit = TimeFrequencyUnit.HertzUnit;
                freqElement.DefaultValue = 1.0e4;
                freqElement.MaxValue = 325.0e9;
                freqElement.MinValue = -325.0e9;
                freqElement.FormatString = "{0:A15} Hz";
                freqElement.FrequencyAccuracy = AccuracyFactory.Fixed(3);
                freqElement.FrequencyPrecision = new Precision(15, 3);
                freqElement.TimeAccuracy = AccuracyFactory.Relative(6);
                freqElement.RpgTicksPerRevolution = 48;
                freqElement.RpgProvider = new ThreePPDStepProvider();
                freqElement.StepProvider = new DigitStepProvider(3);

                IListParameter fmtMaskRelFreq = m_fmtRelFreqValuesPop[i];
                fmtMaskRelFreq.ElementType = freqElement;
                fmtMaskRelFreq.MaxLength = MAX_FMT_MASK_LENGTH;
                fmtMaskRelFreq.DefaultValue = new ListValue(new double[0]);
                fmtMaskRelFreq.DisplayName = "Frequency";
                fmtMaskRelFreq.Value = fmtMaskRelFreq.DefaultValue;
            }

            // The absolute Pop amplitude lists repeat the dBm element setup of the main absolute
            // lists.
            m_fmtAbsAmplValuesPop = new ListParameterArray();
            m_fmtAbsAmplValuesPop.Size = 2;
            m_fmtAbsAmplValuesPop.Key = "FmtAbsAmplValuesPop";
            m_fmtAbsAmplValuesPop.SaveRecallType = SaveRecallType.ApplicationData;
            
            for (int i = 0; i < 2; i++)
            {
                IAmplitudeParameter amplElement = new AmplitudeParameter();
                amplElement.FormatString = "{0:F2} dBm";
                amplElement.Accuracy = AccuracyFactory.Fixed(2);
                amplElement.FormattedValue = "0.00 dBm";
                amplElement.InternalUnit = AntennaAmplitudeUnit.DbmUnit;
                amplElement.MaxValue = 200;
                amplElement.MinValue = -200;
                amplElement.DefaultValue = 0;
                amplElement.StepProvider = new LinearSequenceProvider(10);
                amplElement.RpgProvider = new LinearSequenceProvider(1);

                IListParameter fmtMaskAbsAmpl = m_fmtAbsAmplValuesPop[i];
                fmtMaskAbsAmpl.ElementType = amplElement;
                fmtMaskAbsAmpl.MaxLength = MAX_FMT_MASK_LENGTH;
                fmtMaskAbsAmpl.DefaultValue = new ListValue(new double[0]);
                fmtMaskAbsAmpl.DisplayName = "Amplitude";
                fmtMaskAbsAmpl.Value = fmtMaskAbsAmpl.DefaultValue;
            }

            // The relative Pop amplitude lists are the last of the four Pop arrays. They again use
            // two slots, one per mask.
            m_fmtRelAmplValuesPop = new ListParameterArray();
            m_fmtRelAmplValuesPop.Size = 2;
            m_fmtRelAmplValuesPop.Key = "FmtRelAmplValuesPop";
            m_fmtRelAmplValuesPop.SaveRecallType = SaveRecallType.ApplicationData;

            for (int i = 0; i < 2; i++)
            {
                IRelativeAmplitudeParameter relAmplElement = new RelativeAmplitudeParameter();
                relAmplElement.FormatString = "{0:F2} dB";
                relAmplElement.Accuracy = AccuracyFactory.Fixed(2);
                relAmplElement.FormattedValue = "0.00 dB";
                relAmplElement.MaxValue = 200;
                relAmplElement.MinValue = -200;
                relAmplElement.DefaultValue = 0;
                relAmplElement.StepProvider = new LinearSequenceProvider(10);
                relAmplElement.RpgProvider = new LinearSequenceProvider(1);

                IListParameter fmtMaskRelAmpl = m_fmtRelAmplValuesPop[i];
                fmtMaskRelAmpl.ElementType = relAmplElement;
                fmtMaskRelAmpl.MaxLength = MAX_FMT_MASK_LENGTH;
                fmtMaskRelAmpl.DefaultValue = new ListValue(new double[0]);
                fmtMaskRelAmpl.DisplayName = "Amplitude";
                fmtMaskRelAmpl.Value = fmtMaskRelAmpl.DefaultValue;
            }

            // Each mask gets a Y offset in dB and, below, an X offset in Hz. Both arrays are saved
            // as extra data.
            m_fmtYOffset = new RelativeAmplitudeParameterArray();
            m_fmtYOffset.Size = 2;
            m_fmtYOffset.Key = "FmtYOffsets";
            m_fmtYOffset.SaveRecallType = SaveRecallType.ExtraData;

            for (int i = 0; i < 2; i++)
            {
                IRelativeAmplitudeParameter yOffset = m_fmtYOffset[i];
                // With infinite limits, any finite Y offset passes. Each offset starts at 0 dB,
                // with arrow steps of 10 dB and knob steps of 1 dB.
                yOffset.MaxValue = double.PositiveInfinity;
                yOffset.MinValue = double.NegativeInfinity;
                yOffset.DefaultValue = 0;
                yOffset.DisplayName = "Y Offset";
                yOffset.FormatString = "{0:F2} dB";
                yOffset.Accuracy = AccuracyFactory.Fixed(2);
                yOffset.StepProvider = new LinearSequenceProvider(10);
                yOffset.RpgProvider = new LinearSequenceProvider(1);
            }

            // The X offsets are frequency-typed, with a Hz internal unit and a three-digit arrow
            // step.
            m_fmtXOffset = new TimeFreqParameterArray();
            m_fmtXOffset.Size = 2;
            m_fmtXOffset.Key = "FmtXOffsets";
            m_fmtXOffset.SaveRecallType = SaveRecallType.ExtraData;

            for (int i = 0; i < 2; i++)
            {
                ITimeFreqParameter xOffset = m_fmtXOffset[i];
                // These infinite limits are assigned first and then replaced within the same loop
                // pass, so they never apply after this method returns.
                xOffset.MaxValue = double.PositiveInfinity;
                xOffset.MinValue = double.NegativeInfinity;
                xOffset.DefaultValue = 0.0;
                xOffset.DisplayName = "X Offset";
                xOffset.InternalUnit = TimeFrequencyUnit.HertzUnit;
                xOffset.FormatString = "{0:A13}Hz";
                xOffset.FrequencyAccuracy = AccuracyFactory.Complex(15,0);
                // These ±500 GHz limits replace the infinite limits set above, and they are the
                // ones that stay in force.
                xOffset.MaxValue = 500e9;
                xOffset.MinValue = -500e9;
                xOffset.TimeAccuracy = AccuracyFactory.Relative(6);
                xOffset.RpgProvider = new ThreePPDStepProvider();
                xOffset.StepProvider = new DigitStepProvider(3);
            }

            // The setup-changed and leaving-setup flags start false and are saved as extra data,
            // unlike the dialog checkbox flags below.
            m_fmtsetupChanged = new BooleanParameter();
            m_fmtsetupChanged.Key = "FmtSetupChanged";
            m_fmtsetupChanged.DefaultValue = false;
            m_fmtsetupChanged.Value = m_fmtsetupChanged.DefaultValue;
            m_fmtsetupChanged.SaveRecallType = SaveRecallType.ExtraData;

            m_fmtLeavingSetup = new BooleanParameter();
            m_fmtLeavingSetup.Key = "FmtLeavingSetup";
            m_fmtLeavingSetup.DefaultValue = false;
            m_fmtLeavingSetup.Value = m_fmtLeavingSetup.DefaultValue;
            m_fmtLeavingSetup.SaveRecallType = SaveRecallType.ExtraData;

            m_fmtNewMaskCheckBoxChecked = new BooleanParameter();
            m_fmtNewMaskCheckBoxChecked.Key = "FmtNewMaskCheckBoxChecked";
            m_fmtNewMaskCheckBoxChecked.DefaultValue = false;
            m_fmtNewMaskCheckBoxChecked.Value = false;
            // Pending dialog choices are volatile state, so none of them is carried over a
            // restart.
            m_fmtNewMaskCheckBoxChecked.SaveRecallType = SaveRecallType.VolatileState; //Don't recall after reboot

            m_fmtDeleteMaskCheckBoxChecked = new BooleanParameter();
            m_fmtDeleteMaskCheckBoxChecked.Key = "FmtDeleteMaskCheckBoxChecked";
            m_fmtDeleteMaskCheckBoxChecked.DefaultValue = false;
            m_fmtDeleteMaskCheckBoxChecked.Value = false;
            m_fmtDeleteMaskCheckBoxChecked.SaveRecallType = SaveRecallType.VolatileState; //Don't recall after reboot

            m_fmtDeleteAllMasksCheckBoxChecked = new BooleanParameter();
            m_fmtDeleteAllMasksCheckBoxChecked.Key = "FmtDeleteAllMaskCheckBoxChecked";
            m_fmtDeleteAllMasksCheckBoxChecked.DefaultValue = false;
            m_fmtDeleteAllMasksCheckBoxChecked.Value = false;
            m_fmtDeleteAllMasksCheckBoxChecked.SaveRecallType = SaveRecallType.VolatileState; //Don't recall after reboot

            m_fmtImportMaskCheckBoxChecked = new BooleanParameter();
            m_fmtImportMaskCheckBoxChecked.Key = "FmtImportMaskCheckBoxChecked";
            m_fmtImportMaskCheckBoxChecked.DefaultValue = false;
            m_fmtImportMaskCheckBoxChecked.Value = false;
            m_fmtImportMaskCheckBoxChecked.SaveRecallType = SaveRecallType.VolatileState; //Don't recall after reboot

            m_fmtBuildFromTraceCheckBoxChecked = new BooleanParameter();
            m_fmtBuildFromTraceCheckBoxChecked.Key = "FmtBuildFromTraceCheckBoxChecked";
            m_fmtBuildFromTraceCheckBoxChecked.DefaultValue = false;
            m_fmtBuildFromTraceCheckBoxChecked.Value = false;
            m_fmtBuildFromTraceCheckBoxChecked.SaveRecallType = SaveRecallType.VolatileState; //Don't recall after reboot

            // The spectral mask colour defaults to red 65, green 90 and blue 100, with
            // transparency 15 and editor transparency 40. Each channel is limited to 0 to 255.
            m_fmtSpectralRed = new IntParameter();
            m_fmtSpectralRed.Key = "FmtSpectralRed";
            // Colour channels and transparency are byte values, 0 to 255.
            m_fmtSpectralRed.MinValue = 0;
            m_fmtSpectralRed.MaxValue = 255;
            m_fmtSpectralRed.DefaultValue = 65;
            m_fmtSpectralRed.Value = m_fmtSpectralRed.DefaultValue;
            
            m_fmtSpectralGreen = new IntParameter();
            m_fmtSpectralGreen.Key = "FmtSpectralGreen";
            m_fmtSpectralGreen.MinValue = 0;
            m_fmtSpectralGreen.MaxValue = 255;
            m_fmtSpectralGreen.DefaultValue = 90;
            m_fmtSpectralGreen.Value = m_fmtSpectralGreen.DefaultValue;
            
            m_fmtSpectralBlue = new IntParameter();
            m_fmtSpectralBlue.Key = "FmtSpectralBlue";
            m_fmtSpectralBlue.MinValue = 0;
            m_fmtSpectralBlue.MaxValue = 255;
            m_fmtSpectralBlue.DefaultValue = 100;
            m_fmtSpectralBlue.Value = m_fmtSpectralBlue.DefaultValue;
            
            m_fmtSpectralTransparency = new IntParameter();
            m_fmtSpectralTransparency.Key = "FmtSpectralTransparency";
            m_fmtSpectralTransparency.MinValue = 0;
            m_fmtSpectralTransparency.MaxValue = 255;
            m_fmtSpectralTransparency.DefaultValue = 15;
            m_fmtSpectralTransparency.Value = m_fmtSpectralTransparency.DefaultValue;

            m_fmtSpectralEditorTransparency = new IntParameter();
            m_fmtSpectralEditorTransparency.Key = "FmtSpectralEditorTransparency";
            m_fmtSpectralEditorTransparency.MinValue = 0;
            m_fmtSpectralEditorTransparency.MaxValue = 255;
            m_fmtSpectralEditorTransparency.DefaultValue = 40;
            m_fmtSpectralEditorTransparency.Value = m_fmtSpectralEditorTransparency.DefaultValue;

            double maskHueMinValue = 0.0;
            // The hue range stops short of 360, so the ring wraps from 359.9 back to 0.0 without a
            // duplicate point.
            double maskHueMaxValue = 359.9;

            // Spectral and density hues share the 0.0 to 359.9 limits. The spectral hue defaults
            // to 190.0 and the density hue to 170.0.
            m_fmtSpectralMaskHue = new DoubleParameter();
            m_fmtSpectralMaskHue.Key = "FmtSpectralMaskHue";
            m_fmtSpectralMaskHue.DisplayName = Application.ResourceCatalog.SoftpanelResources.MaskHue;
            m_fmtSpectralMaskHue.DefaultValue = 190.0;
            m_fmtSpectralMaskHue.Value = m_fmtSpectralMaskHue.DefaultValue;
            m_fmtSpectralMaskHue.MinValue = maskHueMinValue;
            m_fmtSpectralMaskHue.MaxValue = maskHueMaxValue;
            m_fmtSpectralMaskHue.Accuracy = AccuracyFactory.Fixed(1);
            // Arrow keys move the hue in whole degrees around the integer ring from 0 to 359. The
            // knob moves it by 0.1° around 0.0 to 359.9.
            m_fmtSpectralMaskHue.StepProvider = new LinearRingSequenceProvider(Math.Ceiling(maskHueMinValue), Math.Floor(maskHueMaxValue), 1.0);
            m_fmtSpectralMaskHue.RpgProvider = new LinearRingSequenceProvider(maskHueMinValue, maskHueMaxValue, .1);
            m_fmtSpectralMaskHue.RpgTicksPerRevolution = 160;
            m_fmtSpectralMaskHue.FormatString = "{0:F1}";

            // The spectral mask opacity starts at 2 percent, and its editor opacity below starts
            // at 3 percent. Both have a 0 to 100 range, steps of 1 and knob steps of 0.1.
            m_fmtSpectralMaskOpacity = new DoubleParameter();
            m_fmtSpectralMaskOpacity.Key = "FmtSpectralMaskOpacity";
            m_fmtSpectralMaskOpacity.DisplayName = Application.ResourceCatalog.SoftpanelResources.MaskOpacity;
            m_fmtSpectralMaskOpacity.MaxValue = 100.0;
            m_fmtSpectralMaskOpacity.MinValue = 0.0;
            m_fmtSpectralMaskOpacity.DefaultValue = 2.0;
            m_fmtSpectralMaskOpacity.Value = 2.0;
            m_fmtSpectralMaskOpacity.FormatString = "{0:F2}";
            m_fmtSpectralMaskOpacity.Accuracy = AccuracyFactory.Fixed(2);
            m_fmtSpectralMaskOpacity.StepProvider = new ConstantStepProvider(1.0);
            m_fmtSpectralMaskOpacity.RpgProvider = new ConstantStepProvider(0.1);
            // Opacity is 0 to 100 with a "%" suffix on display.
            m_fmtSpectralMaskOpacity.FormattedValueSuffix = "%";

            m_fmtSpectralMaskEditorOpacity = new DoubleParameter();
            m_fmtSpectralMaskEditorOpacity.Key = "FmtSpectralMaskEditorOpacity";
            m_fmtSpectralMaskEditorOpacity.MaxValue = 100.0;
            m_fmtSpectralMaskEditorOpacity.MinValue = 0.0;
            m_fmtSpectralMaskEditorOpacity.DefaultValue = 3.0;
            m_fmtSpectralMaskEditorOpacity.Value = 3.0;
            m_fmtSpectralMaskEditorOpacity.FormatString = "{0:F2}";
            m_fmtSpectralMaskEditorOpacity.Accuracy = AccuracyFactory.Fixed(2);
            m_fmtSpectralMaskEditorOpacity.StepProvider = new ConstantStepProvider(1.0);
            m_fmtSpectralMaskEditorOpacity.RpgProvider = new ConstantStepProvider(0.1);
            m_fmtSpectralMaskEditorOpacity.FormattedValueSuffix = "%";

            // The density mask colour defaults to red 47, green 79 and blue 79, with transparency
            // 100 and editor transparency 150.
            m_fmtDensityRed = new IntParameter();
            m_fmtDensityRed.Key = "FmtDensityRed";
            m_fmtDensityRed.MinValue = 0;
            m_fmtDensityRed.MaxValue = 255;
            m_fmtDensityRed.DefaultValue = 47;
            m_fmtDensityRed.Value = m_fmtDensityRed.DefaultValue;

            m_fmtDensityGreen = new IntParameter();
            m_fmtDensityGreen.Key = "FmtDensityGreen";
            m_fmtDensityGreen.MinValue = 0;
            m_fmtDensityGreen.MaxValue = 255;
            m_fmtDensityGreen.DefaultValue = 79;
            m_fmtDensityGreen.Value = m_fmtDensityGreen.DefaultValue;

            m_fmtDensityBlue = new IntParameter();
            m_fmtDensityBlue.Key = "FmtDensityBlue";
            m_fmtDensityBlue.MinValue = 0;
            m_fmtDensityBlue.MaxValue = 255;
            m_fmtDensityBlue.DefaultValue = 79;
            m_fmtDensityBlue.Value = m_fmtDensityBlue.DefaultValue;

            m_fmtDensityTransparency = new IntParameter();
            m_fmtDensityTransparency.Key = "FmtDensityTransparency";
            m_fmtDensityTransparency.MinValue = 0;
            m_fmtDensityTransparency.MaxValue = 255;
            m_fmtDensityTransparency.DefaultValue = 100;
            m_fmtDensityTransparency.Value = m_fmtDensityTransparency.DefaultValue;

            m_fmtDensityEditorTransparency = new IntParameter();
            m_fmtDensityEditorTransparency.Key = "FmtDensityEditorTransparency";
            m_fmtDensityEditorTransparency.MinValue = 0;
            m_fmtDensityEditorTransparency.MaxValue = 255;
            m_fmtDensityEditorTransparency.DefaultValue = 150;
            m_fmtDensityEditorTransparency.Value = m_fmtDensityEditorTransparency.DefaultValue;

            m_fmtDensityMaskHue = new DoubleParameter();
            m_fmtDensityMaskHue.Key = "FmtDensityMaskHue";
            m_fmtDensityMaskHue.DisplayName = Application.ResourceCatalog.SoftpanelResources.MaskHue;
            m_fmtDensityMaskHue.DefaultValue = 170.0;
            m_fmtDensityMaskHue.Value = m_fmtDensityMaskHue.DefaultValue;
            m_fmtDensityMaskHue.MinValue = maskHueMinValue;
            m_fmtDensityMaskHue.MaxValue = maskHueMaxValue;
            m_fmtDensityMaskHue.Accuracy = AccuracyFactory.Fixed(1);
            m_fmtDensityMaskHue.StepProvider = new LinearRingSequenceProvider(Math.Ceiling(maskHueMinValue), Math.Floor(maskHueMaxValue), 1.0);
            m_fmtDensityMaskHue.RpgProvider = new LinearRingSequenceProvider(maskHueMinValue, maskHueMaxValue, .1);
            m_fmtDensityMaskHue.RpgTicksPerRevolution = 160;
            m_fmtDensityMaskHue.FormatString = "{0:F1}";

            m_fmtDensityMaskOpacity = new DoubleParameter();
            m_fmtDensityMaskOpacity.Key = "FmtDensityMaskOpacity";
            m_fmtDensityMaskOpacity.DisplayName = Application.ResourceCatalog.SoftpanelResources.MaskOpacity;
            m_fmtDensityMaskOpacity.MaxValue = 100.0;
            m_fmtDensityMaskOpacity.MinValue = 0.0;
            m_fmtDensityMaskOpacity.DefaultValue = 15.0;
            m_fmtDensityMaskOpacity.Value = 5.0;
            m_fmtDensityMaskOpacity.FormatString = "{0:F2}";
            m_fmtDensityMaskOpacity.Accuracy = AccuracyFactory.Fixed(2);
            m_fmtDensityMaskOpacity.StepProvider = new ConstantStepProvider(1.0);
            m_fmtDensityMaskOpacity.RpgProvider = new ConstantStepProvider(0.1);
            m_fmtDensityMaskOpacity.FormattedValueSuffix = "%";

            m_fmtDensityMaskEditorOpacity = new DoubleParameter();
            m_fmtDensityMaskEditorOpacity.Key = "FmtDensityMaskEditorOpacity";
            m_fmtDensityMaskEditorOpacity.MaxValue = 100.0;
            m_fmtDensityMaskEditorOpacity.MinValue = 0.0;
            m_fmtDensityMaskEditorOpacity.DefaultValue = 25.0;
            m_fmtDensityMaskEditorOpacity.Value = 15.0;
            m_fmtDensityMaskEditorOpacity.FormatString = "{0:F2}";
            m_fmtDensityMaskEditorOpacity.Accuracy = AccuracyFactory.Fixed(2);
            m_fmtDensityMaskEditorOpacity.StepProvider = new ConstantStepProvider(1.0);
            m_fmtDensityMaskEditorOpacity.RpgProvider = new ConstantStepProvider(0.1);
            m_fmtDensityMaskEditorOpacity.FormattedValueSuffix = "%";

            // The opacity preview flag starts false and is saved as extra data.
            m_fmtMaskOpacityPreview = new BooleanParameter();
            m_fmtMaskOpacityPreview.Key = "FmtMaskOpacityPreview";
            m_fmtMaskOpacityPreview.DefaultValue = false;
            m_fmtMaskOpacityPreview.Value = m_fmtMaskOpacityPreview.DefaultValue;
            m_fmtMaskOpacityPreview.SaveRecallType = SaveRecallType.ExtraData; 

            m_fmtGetPeaks = new BooleanParameter();
            m_fmtGetPeaks.Key = "FmtGetPeaks";
            m_fmtGetPeaks.Value = m_fmtGetPeaks.Value = false; 
            m_fmtSpectralRed = new IntParameter();
            m_fmtSpectralRed.Key = "FmtSpectralRed";
            m_fmtSpectralRed.MinValue = 0;
            m_fmtSpectralRed.MaxValue = 255;
            m_fmtSpectralRed.DefaultValue = 65;
            m_fmtSpectralRed.Value = m_fmtSpectralRed.DefaultValue;

            m_fmtSpectralGreen = new IntParameter();
            m_fmtSpectralGreen.Key = "FmtSpectralGreen";
            m_fmtSpectralGreen.MinValue = 0;
            m_fmtSpectralGreen.MaxValue = 255;
            m_fmtSpectralGreen.DefaultValue = 90;
            m_fmtSpectralGreen.Value = m_fmtSpectralGreen.DefaultValue;

            m_fmtSpectralBlue = new IntParameter();
            m_fmtSpectralBlue.Key = "FmtSpectralBlue";
            m_fmtSpectralBlue.MinValue = 0;
            m_fmtSpectralBlue.MaxValue = 255;
            m_fmtSpectralBlue.DefaultValue = 100;
            m_fmtSpectralBlue.Value = m_fmtSpectralBlue.DefaultValue;

            m_fmtSpectralTransparency = new IntParameter();
            m_fmtSpectralTransparency.Key = "FmtSpectralTransparency";
            m_fmtSpectralTransparency.MinValue = 0;
            m_fmtSpectralTransparency.MaxValue = 255;
            m_fmtSpectralTransparency.DefaultValue = 15;
            m_fmtSpectralTransparency.Value = m_fmtSpectralTransparency.DefaultValue;

            m_fmtSpectralEditorTransparency = new IntParameter();
            m_fmtSpectralEditorTransparency.Key = "FmtSpectralEditorTransparency";
            m_fmtSpectralEditorTransparency.MinValue = 0;
            m_fmtSpectralEditorTransparency.MaxValue = 255;
            m_fmtSpectralEditorTransparency.DefaultValue = 40;
            m_fmtSpectralEditorTransparency.Value = m_fmtSpectralEditorTransparency.DefaultValue;

            m_fmtDensityRed = new IntParameter();
            m_fmtDensityRed.Key = "FmtDensityRed";
            m_fmtDensityRed.MinValue = 0;
            m_fmtDensityRed.MaxValue = 255;
            m_fmtDensityRed.DefaultValue = 47;
            m_fmtDensityRed.Value = m_fmtDensityRed.DefaultValue;

            m_fmtDensityGreen = new IntParameter();
            m_fmtDensityGreen.Key = "FmtDensityGreen";
            m_fmtDensityGreen.MinValue = 0;
            m_fmtDensityGreen.MaxValue = 255;
            m_fmtDensityGreen.DefaultValue = 79;
            m_fmtDensityGreen.Value = m_fmtDensityGreen.DefaultValue;

            m_fmtDensityBlue = new IntParameter();
            m_fmtDensityBlue.Key = "FmtDensityBlue";
            m_fmtDensityBlue.MinValue = 0;
            m_fmtDensityBlue.MaxValue = 255;
            m_fmtDensityBlue.DefaultValue = 79;
            m_fmtDensityBlue.Value = m_fmtDensityBlue.DefaultValue;

            m_fmtDensityTransparency = new IntParameter();
            m_fmtDensityTransparency.Key = "FmtDensityTransparency";
            m_fmtDensityTransparency.MinValue = 0;
            m_fmtDensityTransparency.MaxValue = 255;
            m_fmtDensityTransparency.DefaultValue = 100;
            m_fmtDensityTransparency.Value = m_fmtDensityTransparency.DefaultValue;

            m_fmtDensityEditorTransparency = new IntParameter();
            m_fmtDensityEditorTransparency.Key = "FmtDensityEditorTransparency";
            m_fmtDensityEditorTransparency.MinValue = 0;
            m_fmtDensityEditorTransparency.MaxValue = 255;
            m_fmtDensityEditorTransparency.DefaultValue = 150;
            m_fmtDensityEditorTransparency.Value = m_fmtDensityEditorTransparency.DefaultValue;

            // The FMT acquisition count exists on every call, independent of
            // supportsAcqPerTrigger. It has the same 1 to 10000 range as the per-source counts.
            m_fmtNumAcqPerTrigger = new IntParameter();
            m_fmtNumAcqPerTrigger.Key = "FmtAcqPerTrigger";
            m_fmtNumAcqPerTrigger.DisplayName = Application.ResourceCatalog.SoftpanelResources.AcqPerTrigger;
            m_fmtNumAcqPerTrigger.MinValue = 1;
            m_fmtNumAcqPerTrigger.MaxValue = 10000;
            m_fmtNumAcqPerTrigger.DefaultValue = 1;
            m_fmtNumAcqPerTrigger.Value = m_fmtNumAcqPerTrigger.DefaultValue;

            // The FMT total time has the same 30 ms default and display format as the per-source
            // total times.
            m_fmtTotalTime = new TimeParameter();
            m_fmtTotalTime.Key = "FmtTotalTime";
            m_fmtTotalTime.DisplayName = Application.ResourceCatalog.SoftpanelResources.TotalAcqTime;
            m_fmtTotalTime.FormatString = "{0:A7}s";
            m_fmtTotalTime.DefaultValue = 0.030;

            // A new mask setup object is created on every call and stored in the field before
            // being added to the base data dictionary.
            m_fmtSetup = new Agilent.SAPhysics.FrequencyMaskTrigger.FrequencyMaskTriggerSetup();
            // The mask setup object goes into the base data dictionary under "FmtSetup", not into
            // the state passed in.
            base.DataDictionary.Add("FmtSetup", m_fmtSetup);

            // This is the same two-part test as for level TQT: the platform key must be present
            // and true, and the caller's supportsFmtTqt flag must also be true.
            bool fmtTqtAvailable = m_platform.ContainsKey("FmtTqtAvailable") && m_platform.SafeGet<bool>("FmtTqtAvailable");
            if (fmtTqtAvailable && supportsFmtTqt)
            {
                // As with level TQT, the state gets this entry only when FMT TQT is available, and
                // the field is only ever set to true.
                m_fmtTqtAvailable = true;
                state.Add("FmtTqtAvailable", m_fmtTqtAvailable);

                rtsaSpanMax = (double)m_platform["RtsaSpanMax"];

                // This is the same sample-interval formula as at the top, recomputed from the
                // platform. For example, 160e6 gives 5 ns.
                defaultValue = 1.0 / (1.25 * rtsaSpanMax);
                if (rtsaSpanMax > 260.0e6)
                {
                    defaultValue *= 2.0;
                }

                // The step size is a TimeParameter, so it can be passed to the TQT helper as the
                // step source and can be read back as a value.
                m_FmtTqtTimeStepSize = new TimeParameter();
                m_FmtTqtTimeStepSize.Key = "FmtTqtTimeStepSize";
                // One TQT time step is 1024 sample intervals. For example, 5 ns × 1024 = 5.12 µs.
                m_FmtTqtTimeStepSize.DefaultValue = defaultValue * (1024.0);
                m_FmtTqtTimeStepSize.Value = m_FmtTqtTimeStepSize.DefaultValue;

                // The minimum time equals one step. In the 160 MHz example that is 5.12 µs.
                m_FmtTqtMinimumTime = new TimeParameter();
                m_FmtTqtMinimumTime.Key = "FmtTqtMinimumTime";
                m_FmtTqtMinimumTime.DefaultValue = m_FmtTqtTimeStepSize.DefaultValue;
                m_FmtTqtMinimumTime.Value = m_FmtTqtMinimumTime.DefaultValue;

                // The duration limits are set after the helper returns, so they override any
                // minimum the helper set on the two durations.
                CreateTQTSet("FmtTqtTimeDuration1", "FmtTqtTimeDuration2", "FmtTqtCriteria", out m_FmtTqtTime1, out m_FmtTqtTime2, out m_FmtTqtCriteria, m_FmtTqtTimeStepSize);
                m_FmtTqtTime1.MinValue = m_FmtTqtMinimumTime.Value;
                // Duration 2 must exceed duration 1's minimum by one step. For example, 5.12 µs +
                // 5.12 µs = 10.24 µs.
                m_FmtTqtTime2.MinValue = m_FmtTqtMinimumTime.Value + m_FmtTqtTimeStepSize.Value;
            }

            // Stream trigger sets exist only when the state has digital bus marks.
            if (state.Contains("Digital Bus Mark 1"))
            {
                // Two stream trigger sets are created, one per stream, each with level, slope,
                // delay and delay state. Only the Digital Bus Mark 1 key is checked, and it gates
                // both sets.
                CreateStreamMarkSet(state, "Stream1TriggerLevel", "Stream1TriggerSlope", "Stream1TriggerDelay", "Stream1TriggerDelayState", out m_s1TriggerLevel, out m_s1TriggerSlope, out m_s1TriggerDelay, out m_s1TriggerDelayState);
                CreateStreamMarkSet(state, "Stream2TriggerLevel", "Stream2TriggerSlope", "Stream2TriggerDelay", "Stream2TriggerDelayState", out m_s2TriggerLevel, out m_s2TriggerSlope, out m_s2TriggerDelay, out m_s2TriggerDelayState);
            }

            // ContainsKey is checked first, so a platform without this key gets no PXI trigger
            // parameters.
            if (m_platform.ContainsKey("Pxi Backplane Trigger Available") && (bool)m_platform["Pxi Backplane Trigger Available"])
            {
                // The PXI line defaults to 0, the lowest line. It is created only together with
                // the PXI slope and delay trio below.
                m_pxiLine = new IntParameter();
                m_pxiLine.Key = "Pxi Backplane Trigger Line";
                m_pxiLine.DisplayName = "Pxi Backplane Trigger Line";
                m_pxiLine.MinValue = 0;
                // The PXI backplane offers trigger lines 0 to 7.
                m_pxiLine.MaxValue = 7;
                m_pxiLine.DefaultValue = 0;

                // The PXI trio uses the common trigger helper, like the line and video sets, with
                // its own key prefix.
                CreateTriggerSet("Pxi Backplane Trigger Slope", "Pxi Backplane Trigger Delay", "Pxi Backplane Trigger Delay State", state, out m_pxiSlope, out m_pxiDelay, out m_pxiDelayState);
            }

            // No key is set on the internal level here. FillTriggerLevel receives the key string
            // as a separate argument after the unit and impedance are in place.
            m_internalLevel = new AmplitudeParameter();
            m_internalLevel.DisplayName = "Internal Trig Level";

            IAmplitudeUnitParameter internalAmplitudeUnit = new AmplitudeUnitParameter();
            internalAmplitudeUnit.Value = AntennaAmplitudeUnit.VoltUnit;
           
            // The internal level is held and shown in volts at the state's impedance.
            m_internalLevel.Impedance = state.SafeGet<IImpedanceParameter>("Impedance");
            m_internalLevel.InternalUnit = AntennaAmplitudeUnit.VoltUnit;
            m_internalLevel.AmplitudeUnit = internalAmplitudeUnit;

            // FillTriggerLevel runs after the impedance and both volt units are assigned, so it
            // sees the complete volt setup.
            FillTriggerLevel("Internal Trigger Level", m_internalLevel);

            // The internal slope and delay trio is created last among the trios, with its own key
            // prefix.
            CreateTriggerSet("Internal Trigger Slope", "Internal Trigger Delay", "Internal Trigger Delay State", state, out m_internalSlope, out m_internalDelay, out m_internalDelayState);


            // This single count exists on every call, alongside the per-source counts that
            // supportsAcqPerTrigger controls.
            m_acqPerTrigger = new IntParameter();
            m_acqPerTrigger.Key = "AcqsPerTrigger";
            m_acqPerTrigger.DefaultValue = 1;
            m_acqPerTrigger.Value = 1;
            m_acqPerTrigger.MinValue = 1;
            // Minimum and maximum are both 1, so this count can never change from 1. It is not
            // saved.
            m_acqPerTrigger.MaxValue = 1;
            m_acqPerTrigger.SaveRecallType = SaveRecallType.NotSaved;
        }

    }
}
