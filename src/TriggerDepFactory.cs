/*
 * Registers the trigger-related dependency objects that a measurement needs with a
 * DependencyResolver. AddDeps first reads availability facts from three places: the system data
 * service, the measurement's data dictionary and the "PlatformDatabase" hashtable. It combines
 * these with the caller's flags to decide which groups of dependency infos to add, and it adds
 * them in a fixed sequence so that children come before their superiors. A local flag records
 * whether any source-specific acquisitions-per-trigger dependency was registered, and the shared
 * AcqPerTriggerDepInfo is added last only in that case. The two small classes at the end wrap the
 * input port parameter and the BBIQ signal input.
 */
using System.Collections.Generic;

using BriroDor.Utils;
using BriroDor.Platform;
using Keysight.SA.Data;
using System;
using Agilent.TMFrameworkInternal;
using BriroDor.Types;
using BriroDor.Measurements;
using Common.DR;
using Keysight.SA.Hooks;
using BriroDor.InstInterfaces;
using System.Collections;
using BriroDor.Measurements.VSA;
using BriroDor.InternalSource;
using BriroDor.StateMachine;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Holds only the static AddDeps method, with no instance state, so it keeps nothing between
    /// calls.
    /// </summary>
    public class TriggerDepFactory
    {
        /// <summary>
        /// useVideoTrig gates the video trigger group, including its level TQT and
        /// acquisitions-per-trigger entries. supportTriggerHoldoffType adds the holdoff type
        /// dependency. useExt3 and useExt4 gate the External3 and External4 level, slope, delay and
        /// delay-state entries, but not their zero-span delay compensation superiors, which depend
        /// only on the dictionary.
        /// </summary>
        public static void AddDeps(DependencyResolver resolver, IDataDictionary dict, bool useVideoTrig = true, bool supportTriggerHoldoffType = false, bool useExt3 = true, bool useExt4 = true)
        {
            // The "Input Port" entry is cast with as, so signalInputParam is null whenever that
            // entry is not an IEnumParameter. It is passed as is to both TriggerSignalInputDepInfo
            // and TriggerSourceDepInfo.
            var systemData = InstrumentServiceProvider.GetService<ISystemDataService>();
            var signalInputParam = systemData["Input Port"] as IEnumParameter;
            var supportedInputs = dict["SupportedInputs"] as SupportedInputParameter;
            // The as cast makes BBIQ count as unavailable whenever "SupportedInputs" is not a
            // SupportedInputParameter. This flag gates the BBIQ trigger block and is also passed
            // to the generic, digital bus and restart dependency infos.
            bool isBbiqAvailable = supportedInputs != null && supportedInputs.SupportsBBIQ;
            // Unlike the zero-span and FMT flags below, this entry is read without a Contains
            // check first, so the dictionary is expected to hold "TV Trigger Available".
            bool isTvTrigerAvailable = dict.SafeGet<IBooleanParameter>("TV Trigger Available").Value;

            // These flags use the parameter's Enabled property, not its Value. The &&
            // short-circuits, so a missing entry gives false without calling SafeGet. Each flag
            // decides whether a PureSuperiorDepInfo is registered for that name near the end.
            bool isExternal1ZeroSpanDelayCompEnabled = dict.Contains("External1 Trigger Zero Span Delay Comp") && dict.SafeGet<IBooleanParameter>("External1 Trigger Zero Span Delay Comp").Enabled;
            bool isExternal2ZeroSpanDelayCompEnabled = dict.Contains("External2 Trigger Zero Span Delay Comp") && dict.SafeGet<IBooleanParameter>("External2 Trigger Zero Span Delay Comp").Enabled;
            bool isExternal3ZeroSpanDelayCompEnabled = dict.Contains("External3 Trigger Zero Span Delay Comp") && dict.SafeGet<IBooleanParameter>("External3 Trigger Zero Span Delay Comp").Enabled;
            bool isExternal4ZeroSpanDelayCompEnabled = dict.Contains("External4 Trigger Zero Span Delay Comp") && dict.SafeGet<IBooleanParameter>("External4 Trigger Zero Span Delay Comp").Enabled;
            bool isRFBurstZeroSpanDelayCompEnabled = dict.Contains("RFBurst Trigger Zero Span Delay Comp") && dict.SafeGet<IBooleanParameter>("RFBurst Trigger Zero Span Delay Comp").Enabled;

            // Each platform key is tested with ContainsKey before SafeGet<bool>, so an absent key
            // is read as "not available" rather than being looked up.
            Hashtable plfDbDic = dict.SafeGet<Hashtable>("PlatformDatabase");
            bool isPxiBackplaneTrigAvailable = plfDbDic.ContainsKey("Pxi Backplane Trigger Available") && plfDbDic.SafeGet<bool>("Pxi Backplane Trigger Available");
            bool isInternalTrigAvailable = plfDbDic.ContainsKey("Internal Trigger Available") && plfDbDic.SafeGet<bool>("Internal Trigger Available");

            // Set to true by every acquisitions-per-trigger block (video, line, RF burst,
            // periodic, External1, External2) and unconditionally inside the FMT block. It
            // controls the final AcqPerTriggerDepInfo registration.
            bool bIsTriggerAcqPerTrigger = false;

            // IMPORTANT - NOTE
            // It is important that dependency list items are added in order for proper dependency handling during startup
            // Super therefore generally should not be added until after all it's children are added to the list

            // The following need to be added before the TriggerSourceInpSpecDepInfo dependencies
            resolver.Add(new TriggerSignalInputDepInfo(signalInputParam));
            // Registered whether or not BBIQ is available, unlike the BBIQ-specific trigger
            // dependencies further down.
            resolver.Add(new TriggerBbiqSignalInputDepInfo());
            // Receives the same input port parameter as the signal-input dependency added just
            // before it.
            resolver.Add(new TriggerSourceDepInfo(dict, signalInputParam));

            // Create a key dependency for each trigger source's associated input spec. This gets the
            // Trigger Level, Trigger Slope, and Input Signal indexed dependencies kicked off.
            var triggerSource = dict[HookFactory.Trigger.TriggerSource] as TriggerSourceSetParameter;
            // If the trigger source entry is missing or of another type, the cast yields null and
            // no per-source input spec dependencies are registered.
            if (triggerSource != null)
            {
                // Each key is cast to SignalInput for the factory call, and its child parameter is
                // cast to IEnumParameter, which may be null for a child of another type.
                foreach (var o in triggerSource.GetKeys())
                {
                    // Create a trigger dep info for this Input Spec/Trigger source combo, and add it
                    // to the resolver.
                    var triggerInSpec = triggerSource.GetParameter(o) as IEnumParameter;
                    // The factory can return null for a combination it does not handle. Such
                    // entries are skipped instead of being added to the resolver.
                    var depInfo = TriggerSourceInpSpecDepInfo.CreateTriggerSourceInpSpecDepInfo(dict, triggerInSpec, (SignalInput)o);
                    if (depInfo != null)
                    {
                        resolver.Add(depInfo);
                    }
                }
            }

            // Generic Trigger Propertydependencies
            resolver.Add(new TriggerLevelDepInfo(dict, isBbiqAvailable, "Trigger Level", HookFactory.Trigger.TriggerSource));
            resolver.Add(new TriggerSlopeDepInfo(dict, isBbiqAvailable, "Trigger Slope", HookFactory.Trigger.TriggerSource));
            resolver.Add(new TriggerDelayDepInfo(dict, isBbiqAvailable, "Trigger Delay", HookFactory.Trigger.TriggerSource));
            resolver.Add(new TriggerDelayStateDepInfo(dict, isBbiqAvailable, "Trigger Delay State", HookFactory.Trigger.TriggerSource));

            // The following dependencies are created specifically for the digital bus marker (simplified triggering)
            var str1stream1rigInputSpecChildParam = systemData["Digital Bus Mark 1"] as IEnumParameter;
            if (str1stream1rigInputSpecChildParam != null)
            {
                var trigParams1 = new List<DataObjDepInfo> {
                        new TriggerLevelDepInfo(dict, isBbiqAvailable, HookFactory.Trigger.Stream1TriggerLevel, "Digital Bus Mark 1", "Stream1TriggerLevelDepInfo"),
                        new TriggerSlopeDepInfo(dict, isBbiqAvailable, HookFactory.Trigger.Stream1TriggerSlope, "Digital Bus Mark 1", "Stream1TriggerSlopeDepInfo"),
                        new TriggerDelayDepInfo(dict, isBbiqAvailable, HookFactory.Trigger.Stream1TriggerDelay, "Digital Bus Mark 1", "Stream1TriggerDelayDepInfo"),
                        new TriggerDelayStateDepInfo(dict, isBbiqAvailable, HookFactory.Trigger.Stream1TriggerDelayState, "Digital Bus Mark 1", "Stream1TriggerDelayStateDepInfo")
                    };
                // DigitalBusMark1DepInfo is appended to each item's SuperiorList before the item
                // is added, so the superior link already exists when the resolver receives it.
                trigParams1.ForEach(obj =>
                {
                    obj.SuperiorList.Add(nameof(DigitalBusMark1DepInfo));
                    resolver.Add(obj);
                });

                var trigParams2 = new List<DataObjDepInfo> {
                        new TriggerLevelDepInfo(dict, isBbiqAvailable, HookFactory.Trigger.Stream2TriggerLevel, "Digital Bus Mark 2", "Stream2TriggerLevelDepInfo"),
                        new TriggerSlopeDepInfo(dict, isBbiqAvailable, HookFactory.Trigger.Stream2TriggerSlope, "Digital Bus Mark 2", "Stream2TriggerSlopeDepInfo"),
                        new TriggerDelayDepInfo(dict, isBbiqAvailable, HookFactory.Trigger.Stream2TriggerDelay, "Digital Bus Mark 2", "Stream2TriggerDelayDepInfo"),
                        new TriggerDelayStateDepInfo(dict, isBbiqAvailable, HookFactory.Trigger.Stream2TriggerDelayState, "Digital Bus Mark 2", "Stream2TriggerDelayStateDepInfo")
                    };
                // Same pattern as stream 1, but the items are tied to DigitalBusMark2DepInfo as
                // their superior.
                trigParams2.ForEach(obj =>
                {
                    obj.SuperiorList.Add(nameof(DigitalBusMark2DepInfo));
                    resolver.Add(obj);
                });
            }

            // When useVideoTrig is false, none of the video level, slope, delay, level-TQT or
            // video acquisitions-per-trigger dependencies are registered.
            if (useVideoTrig)
            {
                resolver.Add(new VideoTriggerLevelDepInfo(dict));
                resolver.Add(new VideoTriggerSlopeDepInfo(dict));
                resolver.Add(new VideoTriggerDelayDepInfo(dict));
                resolver.Add(new VideoTriggerDelayStateDepInfo(dict));
                // All three conditions must hold: the platform key exists, its value is true, and
                // the dictionary has the level TQT availability entry. If any one is false, the
                // level TQT dependencies are skipped.
                if (plfDbDic.ContainsKey(DependencyPropertyNames.LevelTqtAvailable) && plfDbDic.SafeGet<bool>(DependencyPropertyNames.LevelTqtAvailable) && dict.Contains(HookFactory.Trigger.LevelTqtAvailable))
                {
                    // The two TQTTimeDepInfo entries differ only in the third and fourth
                    // arguments, which are swapped. This gives one entry for each duration, each
                    // paired with the other duration in the same order.
                    resolver.Add(new TQTTimeDepInfo(dict, DataObjectNames.LevTqtTimeDuration1, DataObjectNames.LevTqtTimeDuration2, DataObjectNames.LevTqtTimeDuration1, DataObjectNames.LevTqtTimeDuration2, DataObjectNames.SampleIntervalfromPhysics, DataObjectNames.LevTqtCriteria));
                    resolver.Add(new TQTTimeDepInfo(dict, DataObjectNames.LevTqtTimeDuration1, DataObjectNames.LevTqtTimeDuration2, DataObjectNames.LevTqtTimeDuration2, DataObjectNames.LevTqtTimeDuration1, DataObjectNames.SampleIntervalfromPhysics, DataObjectNames.LevTqtCriteria));
                    // The criteria and sample-interval superiors are added after the two TQT time
                    // entries that name them, following the children-first order.
                    resolver.Add(new PureSuperiorDepInfo(dict, DataObjectNames.LevTqtCriteria, false));
                    resolver.Add(new PureSuperiorDepInfo(dict, DataObjectNames.SampleIntervalfromPhysics, false));
                }

                // The total-time dependency is given the acquisitions-per-trigger name, so the two
                // entries are registered as a pair, with the acquisitions entry first.
                if (dict.Contains(DataObjectNames.VideoTriggerAcqPerTrigger))
                {
                    resolver.Add(new TriggerAcqPerTriggerDepInfo(dict, DataObjectNames.VideoTriggerAcqPerTrigger));
                    resolver.Add(new TriggerTotalTimeDepInfo(dict, DataObjectNames.VideoTriggerTotalTime, DataObjectNames.VideoTriggerAcqPerTrigger));

                    bIsTriggerAcqPerTrigger = true;
                }
            }

            // Line trigger
            resolver.Add(new LineTriggerSlopeDepInfo(dict));
            resolver.Add(new LineTriggerDelayDepInfo(dict));
            resolver.Add(new LineTriggerDelayStateDepInfo(dict));
            // Same pair pattern as video. Any one of these blocks being present is enough to turn
            // on the shared AcqPerTriggerDepInfo at the end.
            if (dict.Contains(HookFactory.Trigger.LineTriggerAcqPerTrigger))
            {
                resolver.Add(new TriggerAcqPerTriggerDepInfo(dict, HookFactory.Trigger.LineTriggerAcqPerTrigger));
                resolver.Add(new TriggerTotalTimeDepInfo(dict, HookFactory.Trigger.LineTriggerTotalTime, HookFactory.Trigger.LineTriggerAcqPerTrigger));
                bIsTriggerAcqPerTrigger = true;
            }

            // RF Burst
            resolver.Add(new RfBurstTriggerLevelTypeDepInfo(dict));
            resolver.Add(new RfBurstTriggerLevelAbsDepInfo(dict));
            resolver.Add(new RfBurstTriggerLevelRelDepInfo(dict));
            resolver.Add(new RfBurstTriggerSlopeDepInfo(dict));
            resolver.Add(new RfBurstTriggerDelayDepInfo(dict));
            resolver.Add(new RfBurstTriggerDelayStateDepInfo(dict));
            resolver.Add(new RfBurstTriggerSelectivityStateDepInfo(dict));
            resolver.Add(new RfBurstTriggerBandwidthDepInfo(dict));
            resolver.Add(new RfBurstTriggerBandwidthAutoDepInfo(dict));
            // The RF burst acquisitions-per-trigger pair is added only when the dictionary defines
            // the RF burst acquisitions entry.
            if (dict.Contains(HookFactory.Trigger.RFBurstTriggerAcqPerTrigger))
            {
                resolver.Add(new TriggerAcqPerTriggerDepInfo(dict, HookFactory.Trigger.RFBurstTriggerAcqPerTrigger));
                resolver.Add(new TriggerTotalTimeDepInfo(dict, HookFactory.Trigger.RFBurstTriggerTotalTime, HookFactory.Trigger.RFBurstTriggerAcqPerTrigger));
                bIsTriggerAcqPerTrigger = true;
            }

            // Periodic Timer
            resolver.Add(new PeriodicTriggerSyncSourceDepInfo(dict));
            resolver.Add(new PeriodicTriggerPeriodDepInfo(dict));
            resolver.Add(new PeriodicTriggerOffsetDepInfo(dict));
            resolver.Add(new PeriodicTriggerDelayDepInfo(dict));
            resolver.Add(new PeriodicTriggerDelayStateDepInfo(dict));
            resolver.Add(new PeriodicTriggerSyncBandwidthDepInfo(dict));
            resolver.Add(new PeriodicTriggerSyncBandwidthAutoDepInfo(dict));
            if (dict.Contains(HookFactory.Trigger.PeriodicTimerTriggerAcqPerTrigger))
            {
                resolver.Add(new TriggerAcqPerTriggerDepInfo(dict, HookFactory.Trigger.PeriodicTimerTriggerAcqPerTrigger));
                resolver.Add(new TriggerTotalTimeDepInfo(dict, HookFactory.Trigger.PeriodicTimerTriggerTotalTime, HookFactory.Trigger.PeriodicTimerTriggerAcqPerTrigger));
                bIsTriggerAcqPerTrigger = true;
            }

            // Externals
            resolver.Add(new External1TriggerLevelDepInfo(dict));
            resolver.Add(new External1TriggerSlopeDepInfo(dict));
            resolver.Add(new External1TriggerDelayDepInfo(dict));
            resolver.Add(new External1TriggerDelayStateDepInfo(dict));
            if (dict.Contains(HookFactory.Trigger.External1TriggerAcqPerTrigger))
            {
                resolver.Add(new TriggerAcqPerTriggerDepInfo(dict, HookFactory.Trigger.External1TriggerAcqPerTrigger));
                resolver.Add(new TriggerTotalTimeDepInfo(dict, HookFactory.Trigger.External1TriggerTotalTime, HookFactory.Trigger.External1TriggerAcqPerTrigger));
                bIsTriggerAcqPerTrigger = true;
            }
            resolver.Add(new External2TriggerLevelDepInfo(dict));
            resolver.Add(new External2TriggerSlopeDepInfo(dict));
            resolver.Add(new External2TriggerDelayDepInfo(dict));
            resolver.Add(new External2TriggerDelayStateDepInfo(dict));
            if (dict.Contains(HookFactory.Trigger.External2TriggerAcqPerTrigger))
            {
                resolver.Add(new TriggerAcqPerTriggerDepInfo(dict, HookFactory.Trigger.External2TriggerAcqPerTrigger));
                resolver.Add(new TriggerTotalTimeDepInfo(dict, HookFactory.Trigger.External2TriggerTotalTime, HookFactory.Trigger.External2TriggerAcqPerTrigger));
                bIsTriggerAcqPerTrigger = true;
            }
            // When useExt3 is false, a PureSuperiorDepInfo for "External3 Trigger Zero Span Delay
            // Comp" is still added later if that parameter exists and is enabled. The same holds
            // for External4.
            if (useExt3)
            {
                resolver.Add(new External3TriggerLevelDepInfo(dict));
                resolver.Add(new External3TriggerSlopeDepInfo(dict));
                resolver.Add(new External3TriggerDelayDepInfo(dict));
                resolver.Add(new External3TriggerDelayStateDepInfo(dict));
            }
            if (useExt4)
            {
                resolver.Add(new External4TriggerLevelDepInfo(dict));
                resolver.Add(new External4TriggerSlopeDepInfo(dict));
                resolver.Add(new External4TriggerDelayDepInfo(dict));
                resolver.Add(new External4TriggerDelayStateDepInfo(dict));
            }

            // Protocol triggers
            resolver.Add(new ProtocolEventDelayDepInfo(dict));
            resolver.Add(new ProtocolEventDelayStateDepInfo(dict));
            resolver.Add(new ProtocolChanDetDelayDepInfo(dict));
            resolver.Add(new ProtocolChanDetDelayStateDepInfo(dict));
            resolver.Add(new ProtocolFrameDelayDepInfo(dict));
            resolver.Add(new ProtocolFrameDelayStateDepInfo(dict));

            // Other triggers
            resolver.Add(new AutoTriggerTimeDepInfo(dict));
            resolver.Add(new AutoTriggerTimeStateDepInfo(dict));

            // Holdoff and holdoff state are always added. The holdoff type dependency is added
            // separately below, only when supportTriggerHoldoffType is set.
            resolver.Add(new TriggerHoldoffDepInfo(dict));
            resolver.Add(new TriggerHoldoffStateDepInfo(dict));
            // The PXI backplane trigger and PXI trigger-out dependencies are added only when the
            // platform database reports the backplane trigger as present and true.
            if (isPxiBackplaneTrigAvailable)
            {
                resolver.Add(new PxiBackplaneTriggerSlopeDepInfo(dict));
                resolver.Add(new PxiBackplaneTriggerDelayDepInfo(dict));
                resolver.Add(new PxiBackplaneTriggerDelayStateDepInfo(dict));
                resolver.Add(new PxiBackplaneTriggerLineDepInfo(dict));
                resolver.Add(new PxiAnaTrigOutDepInfo(dict));
                resolver.Add(new PxiAnaTrigOutPolarityDepInfo(dict));
                resolver.Add(new PxiAnaTrigOutLineDepInfo(dict));
                resolver.Add(new PxiSrcTrigOutDepInfo(dict));
                resolver.Add(new PxiSrcTrigOutPolarityDepInfo(dict));
                resolver.Add(new PxiSrcTrigOutLineDepInfo(dict));
            }

            if (supportTriggerHoldoffType)
            {
                resolver.Add(new TriggerHoldoffTypeDepInfo(dict));
            }

            // All four trigger outputs and their polarities are registered regardless of platform
            // flags.
            resolver.Add(new TrigOutDepInfo(dict));
            resolver.Add(new Trig2OutDepInfo(dict));
            resolver.Add(new Trig3OutDepInfo(dict));
            resolver.Add(new Trig4OutDepInfo(dict));
            resolver.Add(new TrigOutPolarityDepInfo(dict));
            resolver.Add(new Trig2OutPolarityDepInfo(dict));
            resolver.Add(new Trig3OutPolarityDepInfo(dict));
            resolver.Add(new Trig4OutPolarityDepInfo(dict));

            if (isBbiqAvailable)
            {
                // Magnitude
                resolver.Add(new BbiqMagTriggerLevelTypeDepInfo(dict));
                resolver.Add(new BbiqMagTriggerSlopeDepInfo(dict));
                resolver.Add(new BbiqMagTriggerDelayDepInfo(dict));
                resolver.Add(new BbiqMagTriggerDelayStateDepInfo(dict));

                // I-Demod
                resolver.Add(new BbiqIDemodTriggerLevelTypeDepInfo(dict));
                resolver.Add(new BbiqIDemodTriggerSlopeDepInfo(dict));
                resolver.Add(new BbiqIDemodTriggerDelayDepInfo(dict));
                resolver.Add(new BbiqIDemodTriggerDelayStateDepInfo(dict));

                // Q-Demod
                resolver.Add(new BbiqQDemodTriggerLevelTypeDepInfo(dict));
                resolver.Add(new BbiqQDemodTriggerSlopeDepInfo(dict));
                resolver.Add(new BbiqQDemodTriggerDelayDepInfo(dict));
                resolver.Add(new BbiqQDemodTriggerDelayStateDepInfo(dict));

                // I-Input
                resolver.Add(new BbiqIInputTriggerLevelTypeDepInfo(dict));
                resolver.Add(new BbiqIInputTriggerSlopeDepInfo(dict));
                resolver.Add(new BbiqIInputTriggerDelayDepInfo(dict));
                resolver.Add(new BbiqIInputTriggerDelayStateDepInfo(dict));

                // Q-Input
                resolver.Add(new BbiqQInputTriggerLevelTypeDepInfo(dict));
                resolver.Add(new BbiqQInputTriggerSlopeDepInfo(dict));
                resolver.Add(new BbiqQInputTriggerDelayDepInfo(dict));
                resolver.Add(new BbiqQInputTriggerDelayStateDepInfo(dict));

                resolver.Add(new BbiqAuxMagTriggerLevelTypeDepInfo(dict));
                resolver.Add(new BbiqAuxMagTriggerSlopeDepInfo(dict));
                resolver.Add(new BbiqAuxMagTriggerDelayDepInfo(dict));
                resolver.Add(new BbiqAuxMagTriggerDelayStateDepInfo(dict));
                resolver.Add(new BbiqAuxMagTriggerCFDepInfo(dict));
                resolver.Add(new BbiqAuxMagTriggerBWDepInfo(dict));
            }

            // TV Trigger
            if (isTvTrigerAvailable)
            {
                // The TV line, field and standard dependencies are present only when the
                // dictionary's TV trigger flag value is true.
                resolver.Add(new TVTriggerLineDepInfo(dict));
                resolver.Add(new TVTriggerFieldDepInfo(dict));
                resolver.Add(new TVTriggerStandardDepInfo(dict));
            }

            // Trigger Restart Parameters
            resolver.Add(new TriggerRestartDepInfo(dict, isBbiqAvailable, isTvTrigerAvailable));

            // Optional dependencies
            bool isTriggerOffset = dict.Contains("Trigger Offset State"); // Offset dependency, needed for triggering with attenuation on input
            // The presence of "Trigger Offset State" alone decides whether the offset, offset
            // state and forced-offset dependencies are all added together.
            if (isTriggerOffset)
            {
                resolver.Add(new TriggerOffsetDepInfo(dict));
                resolver.Add(new TriggerOffsetStateDepInfo(dict));
                resolver.Add(new TriggerOffsetForcedDepInfo(dict));
            }

            // Each enabled zero-span delay compensation parameter becomes a PureSuperiorDepInfo.
            // These are registered after the trigger dependencies for their sources.
            if (isExternal1ZeroSpanDelayCompEnabled)
            {
                resolver.Add(new PureSuperiorDepInfo(dict, "External1 Trigger Zero Span Delay Comp", false));
            }
            if (isExternal2ZeroSpanDelayCompEnabled)
            {
                resolver.Add(new PureSuperiorDepInfo(dict, "External2 Trigger Zero Span Delay Comp", false));
            }
            if (isExternal3ZeroSpanDelayCompEnabled)
            {
                resolver.Add(new PureSuperiorDepInfo(dict, "External3 Trigger Zero Span Delay Comp", false));
            }
            if (isExternal4ZeroSpanDelayCompEnabled)
            {
                resolver.Add(new PureSuperiorDepInfo(dict, "External4 Trigger Zero Span Delay Comp", false));
            }
            if (isRFBurstZeroSpanDelayCompEnabled)
            {
                resolver.Add(new PureSuperiorDepInfo(dict, "RFBurst Trigger Zero Span Delay Comp", false));
            }

            // FMT needs both the availability entry to exist and its Value to be true. The &&
            // short-circuits, so a missing entry gives false without calling SafeGet.
            bool isFmtAvailable = dict.Contains("Freq Mask Trigger Available") && dict.SafeGet<IBooleanParameter>("Freq Mask Trigger Available").Value;
            if (isFmtAvailable)
            {
                // Prefers "Center Frequency UI" with CenterFrequencyUIDepInfo. For example, if the
                // dictionary has no UI entry, cfDep becomes "Center Frequency" and type becomes
                // CenterFreqDepInfo. FmtAbsFreqDepInfo then receives that pair.
                var cfDep = dict.SafeGetIfExists<IFrequencyParameter>("Center Frequency UI");
                Type type = typeof(CenterFrequencyUIDepInfo);
                if (cfDep == null)
                {
                    cfDep = dict.SafeGet<IFrequencyParameter>("Center Frequency");
                    type = typeof(CenterFreqDepInfo);
                }

                // All of the dependencies required for FMT
                resolver.Add(new FmtViewStateDepInfo(dict));
                resolver.Add(new FmtMaskTypeDepInfo(dict));
                resolver.Add(new FmtTriggerCriteriaDepInfo(dict));
                resolver.Add(new FmtTriggerMaskDepInfo(dict));
                resolver.Add(new FmtAbsFreqDepInfo(dict, cfDep, type));
                resolver.Add(new FmtAbsFreqPopDepInfo(dict));
                resolver.Add(new FmtRelFreqDepInfo(dict));
                resolver.Add(new FmtRelFreqPopDepInfo(dict));
                resolver.Add(new FmtAbsAmplDepInfo(dict));
                resolver.Add(new FmtAbsAmplPopDepInfo(dict));
                resolver.Add(new FmtRelAmplDepInfo(dict));
                resolver.Add(new FmtRelAmplPopDepInfo(dict));
                resolver.Add(new FmtSetupDepInfo(dict));
                resolver.Add(new FmtRelToCFDepInfo(dict));
                resolver.Add(new FmtRelToRLDepInfo(dict));
                // The FMT acquisitions-per-trigger entry is always added in this block, so the
                // flag is set unconditionally here. The total-time entry that follows uses the
                // literal name "FmtTotalTime".
                resolver.Add(new FmtAcqPerTriggerDepInfo(dict));
                bIsTriggerAcqPerTrigger = true;
                resolver.Add(new TriggerTotalTimeDepInfo(dict, "FmtTotalTime", DataObjectNames.FmtAcqPerTrigger));
                resolver.Add(new FmtTriggerDelayDepInfo(dict));
                resolver.Add(new FmtTriggerDelayStateDepInfo(dict));

                // The reference level UI dependency is added only if the dictionary defines the Y
                // reference value.
                if (dict.Contains(DataObjectNames.YRefValue))
                {
                    resolver.Add(new ReferenceLevelUIDepInfo(dict));
                }

                // The same three-part test as level TQT, applied to the FMT keys. The FMT TQT time
                // entries also take a step size and a minimum time, and the generic TQT time and
                // criteria entries are added after them.
                if (plfDbDic.ContainsKey(DependencyPropertyNames.FmtTqtAvailable) && plfDbDic.SafeGet<bool>(DependencyPropertyNames.FmtTqtAvailable) && dict.Contains(HookFactory.Trigger.FmtTqtAvailable))
                {
                    resolver.Add(new TQTTimeDepInfo(dict, DataObjectNames.FmtTqtTimeDuration1, DataObjectNames.FmtTqtTimeDuration2, DataObjectNames.FmtTqtTimeDuration1, DataObjectNames.FmtTqtTimeDuration2, DataObjectNames.FmtTqtTimeStepSize, DataObjectNames.FmtTqtCriteria, DataObjectNames.FmtTqtMinimumTime));
                    // The duration arguments are swapped again, giving one FMT TQT time entry per
                    // duration.
                    resolver.Add(new TQTTimeDepInfo(dict, DataObjectNames.FmtTqtTimeDuration1, DataObjectNames.FmtTqtTimeDuration2, DataObjectNames.FmtTqtTimeDuration2, DataObjectNames.FmtTqtTimeDuration1, DataObjectNames.FmtTqtTimeStepSize, DataObjectNames.FmtTqtCriteria, DataObjectNames.FmtTqtMinimumTime));
                    resolver.Add(new TQTFmtCriteriaDepInfo(dict));
                    resolver.Add(new PureSuperiorDepInfo(dict, DataObjectNames.FmtTqtMinimumTime, false));
                    resolver.Add(new PureSuperiorDepInfo(dict, DataObjectNames.FmtTqtTimeStepSize, false));
                    resolver.Add(new TQTGenericTime1DepInfo(dict));
                    resolver.Add(new TQTGenericTime2DepInfo(dict));
                    resolver.Add(new TQTGenericCriteriaDepInfo(dict));
                }
            }

            // Internal Trigger
            if (isInternalTrigAvailable)
            {
                // Internal trigger level, slope, delay and delay state are registered only when
                // the platform database reports the internal trigger as available.
                resolver.Add(new InternalTriggerLevelDepInfo(dict));
                resolver.Add(new InternalTriggerSlopeDepInfo(dict));
                resolver.Add(new InternalTriggerDelayDepInfo(dict));
                resolver.Add(new InternalTriggerDelayStateDepInfo(dict));
            }

            //AcqPerTrigger
            if (bIsTriggerAcqPerTrigger)
            {
                // Added last, after every source-specific acquisitions-per-trigger entry, so it
                // follows them in registration order. It is skipped when none of those entries
                // were added.
                resolver.Add(new AcqPerTriggerDepInfo(dict));
            }
        }
    }

    /// <summary>
    /// Wraps the input port parameter fetched from system data so that it takes part in dependency
    /// resolution.
    /// </summary>
    public class TriggerSignalInputDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Passes the parameter straight to DataObjDepInfo, including a null one when the "Input
        /// Port" cast fails.
        /// </summary>
        public TriggerSignalInputDepInfo(IParameter param) : base(param) { }
    }

    /// <summary>
    /// Wraps the BBIQ signal input object from IoUtils. It is registered in every case, even when
    /// BBIQ is unavailable.
    /// </summary>
    public class TriggerBbiqSignalInputDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Takes no arguments because its data object always comes from IoUtils.BbiqSignalInput.
        /// </summary>
        public TriggerBbiqSignalInputDepInfo() : base(IoUtils.BbiqSignalInput) { }
    }
}
