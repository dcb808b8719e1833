/*
 * Builds the gating parameter set for a measurement (gate state, view, control, polarity, delay,
 * length, method, source, holdoff, view sweep and start time, and optional delay compensation) and
 * binds it to SCPI commands. The constructor first calls CreateParameters, which shapes defaults,
 * ranges and enabled enum members from the measurement's MeasConfig and the "PlatformDatabase"
 * hashtable, and sets gating-support flags on that MeasConfig. It then calls ConnectScpi, which
 * reads the fields filled in that first step, so the two must run in that order. The "SANalyzer"
 * node also gets legacy command aliases, a hidden level parameter and a preset action. The static
 * AddStateSharing and GatePreset work by parameter key, not through an instance.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using Xsa.Measurement.Core;
using Agilent.Physics;

namespace BriroDor.Measurements
{
    public class GateParamFactory : StateFactoryBase
    {
        /// <summary>
        /// Some fields stay null depending on constructor input: m_gateViewStartTime without
        /// gvStartSupport, the three compensation fields without gateDelayCompensationSupport,
        /// m_gateLevelLegacy unless measNode is "SANalyzer", and m_gatePreset unless SCPI is
        /// connected for "SANalyzer".
        /// </summary>
        private IBooleanParameter m_gateState;
        private IBooleanParameter m_gateView;
        private IEnumParameter m_gateControl;
        private IEnumParameter m_gatePolarity;
        private IEnumParameter m_gateLevelLegacy;
        private ITimeParameter m_gateDelay;
        private ITimeParameter m_gateLength;
        private IBooleanParameter m_gateLengthFftForced;
        /// <summary>
        /// Protected rather than private, so derived factories can reach the gate method parameter.
        /// </summary>
        protected IEnumParameter m_gateMethod;
        private IEnumParameter m_videoGateMethod;
        private IBooleanParameter m_videoGateMethodAuto;
        private IEnumParameter<TriggerSource> m_gateSource;
        private ImmediateAction m_gatePreset;
        private IDoubleParameter m_gateLevel;
        private IStringParameter m_gateStateDisableReason;
        private IStringParameter m_gateLengthDisableReason;
        private ITimeParameter m_gateMinFast;
        private ITimeParameter m_gateHoldoff;
        private IBooleanParameter m_gateHoldoffAuto;
        private IEnumParameter m_gateDelayCompensation;
        private ITimeParameter m_gateReference;
        private ITimeParameter m_compensatedGateDelay;
        private ITimeParameter m_compensatedGateLength;
        private ITimeParameter m_gateViewSweepTime;
        private ITimeParameter m_gateViewStartTime;
        /// <summary>
        /// Supplied by the caller and may be null; when present it enables the quantizer and step
        /// providers on the gate view sweep time.
        /// </summary>
        private IIntParameter m_pts;
        /// <summary>
        /// Held under key "InternalSpan" with value 0 and never saved; it is passed to the gate
        /// view sweep time providers together with m_pts.
        /// </summary>
        private IFrequencyParameter m_gateVSpan;

        /// <summary>
        /// When false, no SCPI commands are bound and m_gatePreset is never created.
        /// </summary>
        private bool m_addScpi = true;

        public GateParamFactory(IDataDictionary parent, string measNode,
            bool addGateMethodScpi = false, IIntParameter pts = null,
            bool gateDelayCompensationSupport = false,
            bool gvStartSupport = false, bool tvTriggerSupport = false, bool addScpi = true)
            : base("GateParamFactory")
        {
            m_addScpi = addScpi;
            m_pts = pts;
            //create all of the parameters
            CreateParameters(parent, measNode, gateDelayCompensationSupport,
                gvStartSupport, tvTriggerSupport);

            //connect all of the scpi commands
            if (m_addScpi)
            {
                // Runs only after CreateParameters, because every SetScpiCommand call here passes
                // a field that CreateParameters assigns.
                ConnectScpi(measNode, addGateMethodScpi, gateDelayCompensationSupport,
                    gvStartSupport);
            }
        }

        private void CreateParameters(IDataDictionary state,
            string measNode, bool gateDelayCompensationSupport,
            bool gvStartSupport, bool tvTriggerSupport)
        {
            // The same MeasConfig object is written to further down (SupportLOGating,
            // SupportFftGating, SupportVideoGating), so these flags are set as a side effect of
            // building the factory.
            MeasConfig config = state.SafeGet<MeasConfig>("MeasConfig");

            m_gateState = new BooleanParameter
            {
                Key = "GateState",
                DefaultValue = false
            };


            m_gateControl = new EnumParameter<GateControl>
            {
                Key = "GateControl",
                DefaultValue = GateControl.Edge
            };
            // With stepped buckets, Level gate control is disabled both now and in its default
            // enable state, which leaves Edge and the remaining members.
            if (config.SupportSteppedBuckets)
            {
                m_gateControl.GetEnumMemberInfo(GateControl.Level).Enabled = false;
                m_gateControl.GetEnumMemberInfo(GateControl.Level).DefaultEnableState = false;
            }

            m_gatePolarity = new EnumParameter<Slope>
            {
                Key = "GatePolarity",
                DefaultValue = Slope.Positive
            };

            // Default delay is 57.7 µs within 0 to 100 s; the minimum can be lowered just below.
            m_gateDelay = new TimeParameter
            {
                Key = "GateDelay",
                DisplayName = "Gate Delay",
                FormatString = "{0:A5}s",
                DefaultValue = 0.0000577,
                MinValue = 0,
                MaxValue = 100,
                Accuracy = (Accuracy)AccuracyFactory.Complex(4, 7),
                RpgProvider = new GateDelayRpgProvider(state),
                StepProvider = new GateDelayStepProvider(state),
                RpgTicksPerRevolution = 48
            };
            // These entries are read by indexer and cast to bool, so "LOCanSweep" and the other
            // directly indexed keys must be present: a missing key yields null, and unboxing null
            // throws.
            Hashtable platformDatabase = (Hashtable)state["PlatformDatabase"];
            bool loCanSweep = (bool)platformDatabase["LOCanSweep"];
            // Only when the LO cannot sweep and stepped buckets are unsupported may the delay go
            // negative, down to -150 ms.
            if (!loCanSweep && !config.SupportSteppedBuckets) m_gateDelay.MinValue =
                -150e-3;

            // Default length is 461.6 µs, allowed from 100 ns to 5 s.
            m_gateLength = new TimeParameter
            {
                Key = "GateLength",
                DisplayName = "Gate Length",
                FormatString = "{0:A5}s",
                DefaultValue = 0.0004616,
                MinValue = 0.0000001,
                MaxValue = 5,
                Accuracy = (Accuracy)AccuracyFactory.Relative(6),
                RpgProvider = new GateLengthRpgProvider(state),
                StepProvider = new GateLengthStepProvider(state),
                RpgTicksPerRevolution = 48
            };
            // Computed once here and never saved. Because && binds tighter than ||, this is true
            // when FFTGATELENGTH is enabled, or when manual FFT sweep time is enabled and stepped
            // buckets are unsupported; for example, manual FFT on with stepped buckets gives false
            // unless the feature flag is set.
            m_gateLengthFftForced = new BooleanParameter()
            {
                Key = "GateLengthFftForced",
                SaveRecallType = RecallType.Never,
                Value = UnsupportedFeature.Enabled("FFTGATELENGTH") || SweepTimeRule.FftManualSweepTimeEnabled() && !config.SupportSteppedBuckets
            };

            // LO gating is the default when the LO can sweep; otherwise FFT is the default.
            m_gateMethod = new EnumParameter<GateMethod>
            {
                Key = "GateMethod",
                DefaultValue = loCanSweep ? GateMethod.Lo : GateMethod.Fft
            };
            // The initializer sets only DefaultValue, so the current value is copied from it
            // explicitly.
            m_gateMethod.Value = m_gateMethod.DefaultValue;
            // Marks exactly one gating kind as supported, matching the default method chosen
            // above.
            if (loCanSweep) { config.SupportLOGating = true; }
            else { config.SupportFftGating = true; }

            // For this node, FFT gating is added on top of whatever the previous line set, and
            // video gating is supported only when stepped buckets are not available.
            if (measNode == "SANalyzer")
            {
                config.SupportFftGating = true;
                config.SupportVideoGating = !IoUtils.IsSteppedBucketsAvailable;
            }

            // The video gate method and its auto flag are never saved or recalled, so they start
            // at analog port with auto on each time.
            m_videoGateMethod = new EnumParameter<VideoGateMethod>
            {
                Key = "VideoGateMethod",
                DefaultValue = VideoGateMethod.UseAnalogPort,
                Value = VideoGateMethod.UseAnalogPort,
                SaveRecallType = RecallType.Never
            };

            m_videoGateMethodAuto = new BooleanParameter
            {
                Key = "VideoGateMethodAuto",
                DefaultValue = true,
                Value = true,
                SaveRecallType = RecallType.Never
            };

            // IF path is the default source only on an X-family product that has the frame-aligned
            // event; otherwise External is the default.
            bool slotBusEventAvail = platformDatabase.SafeGet<bool>("Protocol FrameAligned Event Available");
            bool productIsX = (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.X);
            m_gateSource = new EnumParameter<TriggerSource>
            {
                Key = "GateSource",
                DefaultValue = slotBusEventAvail && productIsX ? TriggerSource.IFPath : TriggerSource.External
            };
            // Line trigger is disabled as a gate source in all cases.
            m_gateSource.GetEnumMemberInfo(TriggerSource.LineTrigger).Enabled = false;
            m_gateSource.GetEnumMemberInfo(TriggerSource.LineTrigger).DefaultEnableState = false;

            // Each following block removes a source member that the platform or caller does not
            // support, both now and in its default enable state.
            bool isGateSourceVideoAvail = (bool)platformDatabase["GateSourceVideoAvail"];
            if (!isGateSourceVideoAvail)
            {
                m_gateSource.GetEnumMemberInfo(TriggerSource.Video).Enabled = false;
                m_gateSource.GetEnumMemberInfo(TriggerSource.Video).DefaultEnableState =
                    false;
            }
            if (!tvTriggerSupport)
            {
                m_gateSource.GetEnumMemberInfo(TriggerSource.TimeInterval).Enabled = false;
                m_gateSource.GetEnumMemberInfo(TriggerSource.TimeInterval).DefaultEnableState = false;

            }

            bool isLineTriggerAvail = (bool)platformDatabase["Line Trigger Available"];
            if (!isLineTriggerAvail)
            {
                m_gateSource.GetEnumMemberInfo(TriggerSource.LinePos).Enabled = false;
                m_gateSource.GetEnumMemberInfo(TriggerSource.LinePos).DefaultEnableState =
                    false;
            }

            bool isPxiBackplaneTriggerAvail = (bool)(platformDatabase["Pxi Backplane Trigger Available"]);
            if (!isPxiBackplaneTriggerAvail)
            {
                m_gateSource.GetEnumMemberInfo(TriggerSource.PxiBackplane).Enabled = false;
                m_gateSource.GetEnumMemberInfo(TriggerSource.PxiBackplane).DefaultEnableState = false;
            }

            // Level and the two disable-reason strings get only a key here; no default or range is
            // set.
            m_gateLevel = new DoubleParameter
            {
                Key = "GateLevel"
            };

            m_gateStateDisableReason = new StringParameter
            {
                Key = "GateStateDisableReason"
            };

            m_gateLengthDisableReason = new StringParameter
            {
                Key = "GateLengthDisableReason"
            };

            m_gateView = new BooleanParameter
            {
                Key = "GateView",
                DefaultValue = false
            };

            // Default view sweep time is 800 µs, allowed from 1 µs to 6000 s.
            m_gateViewSweepTime = new TimeParameter
            {
                DisplayName = "Gate View Sweep Time",
                Key = "GateViewSweepTime",
                DefaultValue = 800e-6,
                MinValue = 1e-6,
                MaxValue = 6000,
                FormatString = "{0:A5}s"
            };


            // Created only with gvStartSupport, and ConnectScpi binds its command under the same
            // flag, so it is never dereferenced when null.
            if (gvStartSupport)
            {
                // Step and knob providers are built over the "GateViewSweepTime" key with 0.1 and
                // 0.001.
                m_gateViewStartTime = new TimeParameter
                {
                    Key = "GateViewStartTime",
                    DisplayName = "Gate View Start Time",
                    DefaultValue = 0,
                    MinValue = 0,
                    MaxValue = 0.5,
                    FormatString = "{0:A4}s",
                    Accuracy = (Accuracy)AccuracyFactory.Relative(4),
                    StepProvider =
                        new ParamStepProvider(state, "GateViewSweepTime", 0.1),
                    RpgProvider =
                        new ParamStepProvider(state, "GateViewSweepTime", 0.001)
                };
                // A negative start down to -150 ms is allowed only when the LO cannot sweep;
                // unlike gate delay, stepped-bucket support is not checked here.
                if (!loCanSweep) m_gateViewStartTime.MinValue = -0.15;
            }

            m_gateVSpan = new FrequencyParameter
            {
                Value = 0,
                SaveRecallType = RecallType.Never,
                Key = "InternalSpan"
            };

            // Without a points parameter, the gate view sweep time keeps only the range set above,
            // with no quantizer or step or knob provider.
            if (m_pts != null)
            {
                m_gateViewSweepTime.EntryQuantizer =
                    new SweepTimeSetProvider(state, m_gateVSpan, m_pts);
                m_gateViewSweepTime.RpgProvider =
                    new SweepTimeRpgProvider(state, m_gateVSpan, m_pts,
                        m_gateViewSweepTime);
                m_gateViewSweepTime.StepProvider =
                    new SweepTimeStepProvider(state, m_gateVSpan, m_pts);
                m_gateViewSweepTime.RpgTicksPerRevolution = 48;
            }

            // Never saved; it is bound to SCPI with an extra false argument and shared with extra
            // flags.
            m_gateMinFast = new TimeParameter
            {
                Key = "GateMinFast",
                SaveRecallType = RecallType.Never,
                DefaultValue = 0
            };

            // Holdoff runs from 0 to 500 ms, with a logarithmic step sequence and a two-digit knob
            // step; auto holdoff defaults to on.
            m_gateHoldoff = new TimeParameter
            {
                Key = "GateHoldoff",
                DisplayName = "Gate Holdoff",
                MinValue = 0,
                MaxValue = 500e-3,
                FormatString = "{0:A4} s",
                RpgTicksPerRevolution = 48,
                StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider<double>.Keysight6),
                RpgProvider = new DigitStepProvider(2)
            };

            m_gateHoldoffAuto = new BooleanParameter
            {
                Key = "GateHoldoffAuto",
                DefaultValue = true
            };
            // Never saved, and no SCPI command is bound to it here.
            m_gateReference = new TimeParameter
            {
                Key = "GateReference",
                SaveRecallType = RecallType.Never
            };

            // The nulls mark the feature as absent; ConnectScpi touches m_gateDelayCompensation
            // only under the same flag.
            if (!gateDelayCompensationSupport)
            {
                m_gateDelayCompensation = null;
                m_compensatedGateDelay = null;
                m_compensatedGateLength = null;
            }
            else
            {
                // Unlike the compensated values below, the compensation type takes part in preset,
                // state and recall, and starts at Span.
                m_gateDelayCompensation = new EnumParameter<GateDelayCompensation>
                {
                    DefaultValue = GateDelayCompensation.Span,
                    Key = "GateDelayCompensation",
                    SaveRecallType = RecallType.Preset | RecallType.State | RecallType.Recall,
                    Value = GateDelayCompensation.Span
                };

                m_compensatedGateDelay = new TimeParameter
                {
                    Key = "CompensatedGateDelay",
                    SaveRecallType = RecallType.Never
                };

                m_compensatedGateLength = new TimeParameter
                {
                    Key = "CompensatedGateLength",
                    SaveRecallType = RecallType.Never
                };
            }
            // ConnectScpi binds this under the same "SANalyzer" check, so it is null only where no
            // command uses it.
            if (measNode == "SANalyzer")
            {
                //For LegacyBlockMemoryManager 
                m_gateLevelLegacy = new EnumParameter<LowHigh>
                {
                    Key = "GateLevelLegacy",
                    DefaultValue = LowHigh.High,
                };
            }
        }

        /// <summary>
        /// Keys match the parameter keys used above. Hashtable.Add throws on a duplicate key, so
        /// the table must not already hold any of these entries. Start time and delay compensation
        /// are added whatever the support flags are; only GateMethod is optional.
        /// </summary>
        public static void AddStateSharing(Hashtable sharingTable, bool shareGateMethod = true)
        {
            sharingTable.Add("GateState", new SharingInfo("[:SENSe]:SWEep:EGATe[:STATe]"));
            sharingTable.Add("GateView", new SharingInfo("[:SENSe]:SWEep:EGATe:VIEW"));
            sharingTable.Add("GateDelay", new SharingInfo("[:SENSe]:SWEep:EGATe:DELay"));
            sharingTable.Add("GateLength", new SharingInfo("[:SENSe]:SWEep:EGATe:LENGth"));
            if (shareGateMethod) sharingTable.Add("GateMethod", new SharingInfo("[:SENSe]:SWEep:EGATe:METHod"));
            sharingTable.Add("GateSource", new SharingInfo("[:SENSe]:SWEep:EGATe:SOURce"));
            sharingTable.Add("GateControl", new SharingInfo("[:SENSe]:SWEep:EGATe:CONTrol"));
            sharingTable.Add("GatePolarity", new SharingInfo("[:SENSe]:SWEep:EGATe:POLarity"));
            sharingTable.Add("GateViewSweepTime", new SharingInfo("[:SENSe]:SWEep<>:EGATe:TIME"));
            sharingTable.Add("GateViewStartTime", new SharingInfo("[:SENSe]:SWEep<>:EGATe:VIEW:STARt"));
            // GateMinFast is the only entry shared with the extra true/false flags.
            sharingTable.Add("GateMinFast", new SharingInfo("[:SENSe]:SWEep<>:EGATe:MINFast", true, false));
            sharingTable.Add("GateHoldoff", new SharingInfo("[:SENSe]:SWEep<>:EGATe:HOLDoff"));
            sharingTable.Add("GateHoldoffAuto", new SharingInfo("[:SENSe]:SWEep<>:EGATe:HOLDoff:AUTO"));
            sharingTable.Add("GateDelayCompensation", new SharingInfo("[:SENSe]:SWEep<>:EGATe:DELay:COMPensation:TYPE"));
        }
        /// <summary>
        /// Most commands carry a SWEep&lt;&gt; slot, while the legacy block below uses plain SWEep
        /// paths.
        /// </summary>
        private void ConnectScpi(string measNode, bool addGateMethodScpi,
            bool gateDelayCompensationSupport, bool gvStartSupport)
        {
            SetScpiCommand(m_gateState, "[:SENSe]:SWEep<>:EGATe[:STATe]");
            SetScpiCommand(m_gateView, "[:SENSe]:SWEep<>:EGATe:VIEW");

            SetScpiCommand(m_gateViewSweepTime, "[:SENSe]:SWEep<>:EGATe:TIME");

            SetScpiCommand(m_gateControl, "[:SENSe]:SWEep<>:EGATe:CONTrol");
            // A second command on the same parameter, so both CONTrol and TYPE reach GateControl.
            SetScpiCommand(m_gateControl, "[:SENSe]:SWEep<>:EGATe:TYPE"); // Deprecated

            SetScpiCommand(m_gatePolarity, "[:SENSe]:SWEep<>:EGATe:POLarity");
            SetScpiCommand(m_gateDelay, "[:SENSe]:SWEep<>:EGATe:DELay");
            SetScpiCommand(m_gateLength, "[:SENSe]:SWEep<>:EGATe:LENGth");
            SetScpiCommand(m_gateSource, "[:SENSe]:SWEep<>:EGATe:SOURce");

            SetScpiCommand(m_gateMinFast, "[:SENSe]:SWEep<>:EGATe:MINFast", false);
            SetScpiCommand(m_gateHoldoff, "[:SENSe]:SWEep<>:EGATe:HOLDoff");
            SetScpiCommand(m_gateHoldoffAuto, "[:SENSe]:SWEep<>:EGATe:HOLDoff:AUTO");

            // Gate method gets a command only when the caller asks for it, separate from whether
            // it is shared.
            if (addGateMethodScpi) SetScpiCommand(m_gateMethod,
                "[:SENSe]:SWEep<>:EGATe:METHod"); //Need this for spectrogram

            if (gateDelayCompensationSupport)
                SetScpiCommand(m_gateDelayCompensation,
                    "[:SENSe]:SWEep<>:EGATe:DELay:COMPensation:TYPE");

            if (gvStartSupport) SetScpiCommand(m_gateViewStartTime,
                "[:SENSe]:SWEep<>:EGATe:VIEW:STARt");

            //Everything below this point opts into the legacy X macro
            if (measNode == "SANalyzer")
            {
                /* ----------Legacy w/o diff---------- */
                SetScpiCommandAlias(m_gateState, "[:SENSe]:SWEep:TIME:GATE[:STATe]");
                // Aliases add the older TIME:GATE paths to parameters that already have an EGATe
                // command.
                SetScpiCommandAlias(m_gateDelay, "[:SENSe]:SWEep:TIME:GATE:DELay");
                SetScpiCommandAlias(m_gateLength, "[:SENSe]:SWEep:TIME:GATE:LENGth");
                SetScpiCommandAlias(m_gateControl, "[:SENSe]:SWEep:TIME:GATE:TYPE");
                SetScpiCommandAlias(m_gatePolarity, "[:SENSe]:SWEep:TIME:GATE:POLarity");
                /* ----------System, Active, Adv---------- */
                SetScpiCommand(m_gateLevelLegacy, "[:SENSe]:SWEep:TIME:GATE:LEVel"); //Hidden parameter

                // Created only here, so it exists only when SCPI is connected for "SANalyzer". It
                // is added to DataDictionary under "m_gatePreset" before its command is bound.
                m_gatePreset = new ImmediateAction();
                DataDictionary.Add("m_gatePreset", m_gatePreset);
                SetScpiCommand(m_gatePreset, "[:SENSe]:SWEep:TIME:GATE:PRESet");
            }
        }

        /// <summary>
        /// Writes fixed values into parameters found by key: Edge control, positive polarity, and 1
        /// µs for both length and delay. These differ from the parameter defaults of 461.6 µs
        /// length and 57.7 µs delay, and gate state, source and method are left unchanged.
        /// </summary>
        public static void GatePreset(IDataDictionary state)
        {
            IEnumParameter gateControl = state.SafeGet<IEnumParameter>("GateControl");
            gateControl.Value = GateControl.Edge;

            IEnumParameter gatePolarity = state.SafeGet<IEnumParameter>("GatePolarity");
            gatePolarity.Value = Slope.Positive;

            ITimeParameter gateLength = state.SafeGet<ITimeParameter>("GateLength");
            gateLength.Value = 1E-06;

            ITimeParameter gateDelay = state.SafeGet<ITimeParameter>("GateDelay");
            gateDelay.Value = 1E-06;
        }
    }
}
