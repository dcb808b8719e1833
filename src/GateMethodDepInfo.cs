/*
 * Holds dependency rules for gated sweep settings, each derived from DataObjDepInfo.
 * GateMethodDepInfo and GateSourceDepInfo replace a gate method or gate source that the
 * measurement config or platform database does not allow. GateLevelDepInfo copies a trigger level
 * into the gate level, chosen by the gate source or, for synchronized external triggering, by the
 * periodic timer sync source. GateMinFastDepInfo fills a SweptBuckets physics request from the
 * sweep settings and writes its minimum fast gated LO time and gate delay reference.
 * GateViewSweepTimeDepInfo installs entry, step and knob providers on gated sweep time and, when
 * auto is allowed, recomputes a quantized value after gate view, method or timing changes.
 */
using Agilent.Physics;
using Common.DR;
namespace BriroDor.Measurements
{
    using System;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using BriroDor.Utils;
    using global::Common.DR;
    using Keysight.SA.Data;
    using Xsa.Measurement.Core;

    /// <summary>
    /// This dependency info keeps the gate method to one the measurement supports
    /// </summary>
    public class GateMethodDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Its three support flags decide which gate methods IsSupported accepts; it is resolved
        /// once at construction and reused on every validation.
        /// </summary>
        private IMeasConfig _measConfig;

        /// <summary>
        /// Passed to the base as the superior list; it is empty.
        /// </summary>
        private static string[] m_sups = new string[] {};

        public GateMethodDepInfo(IDataDictionary dict) : base(dict.SafeGet<IParameter>(SaSweepMethodStrings.GateMethod), dict, m_sups)
        {
            _measConfig = _data.SafeGet<IMeasConfig>(SaSweepMethodStrings.MeasConfig);
        }

        /// <summary>
        /// This method signals the first pass through this DR and validates the gate method
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // Validation runs on the first pass as well as on each Adjust, so an unsupported value
            // is replaced on either path.
            ValidateGateMethod();
        }

        /// <summary>
        /// Validates the gate method on adjust
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            ValidateGateMethod();
        }

        /// <summary>
        /// Falls back in two steps. Example: value Fft with SupportFftGating false and a previous
        /// value Log with SupportLOGating true restores Log. If the previous value is unsupported
        /// too, DefaultValue is written without being checked itself.
        /// </summary>
        private void ValidateGateMethod()
        {
            // The raw value is cast to GateMethod, so a number other than Log, Fft or Video
            // reaches the default branch of IsSupported and counts as unsupported.
            if (!IsSupported((GateMethod)_externalObj.Value))
            {
                if (IsSupported((GateMethod)_externalObj.PreviousValue))
                {
                    _externalObj.Value = _externalObj.PreviousValue;
                }
                else
                {
                    _externalObj.Value = _externalObj.DefaultValue;
                }               
            }
        }

        /// <summary>
        /// Maps each gate method to its support flag on the measurement config.
        /// </summary>
        private bool IsSupported(GateMethod method)
        {
            bool value = false;
            switch (method)
            {
                case GateMethod.Log:
                    value = _measConfig.SupportLOGating;
                    break;

                case GateMethod.Fft:
                    value = _measConfig.SupportFftGating;
                    break;

                case GateMethod.Video:
                    value = _measConfig.SupportVideoGating;
                    break;

                default:
                    // Any other method raises a debug assertion; value keeps its initial false
                    // here, so the caller falls back.
                    AssertUtil.DebugAssert(GetType().Name, false, method + ": not supported");
                    break;
            }
            return value;
        }
    }

    /// <summary>
    /// This dependency info rejects gate sources whose trigger input is not available
    /// </summary>
    public class GateSourceDepInfo : DataObjDepInfo
    {
        private static string[] m_sups = new string[] { /* none */ };

        /// <summary>
        /// Availability flags read once at construction; FirstChange consults them, and they are
        /// not reread afterwards.
        /// </summary>
        protected bool m_ext2Allowed;
        protected bool m_ext3Allowed;
        protected bool m_ext4Allowed;
        protected bool m_pxiAllowed;

        public GateSourceDepInfo(IDataDictionary dict) : 
            base(dict.SafeGet<IParameter>(SaSweepMethodStrings.GateSource), m_sups)
        {
            // Each lookup is unboxed with a cast to bool, so every one of the four keys must be
            // present with a boolean value or construction throws.
            var platformDatabase = dict.SafeGet<System.Collections.Hashtable>(IDataDictionaryStrings.PlatformDatabase);
            m_ext2Allowed = (bool) platformDatabase["External2 Trigger Available"];
            m_ext3Allowed = (bool)platformDatabase["External3 Trigger Out Available"];
            m_ext4Allowed = (bool)platformDatabase["External4 Trigger Available"];
            m_pxiAllowed = (bool)platformDatabase["Pxi Backplane Trigger Available"];
            
        }

        /// <summary>
        /// This method signals the first pass through this DR; an unavailable source
        /// posts an error and restores the previous value
        /// </summary>
        public override void FirstChange()
        {
            // The four checks run in order, and each tests the value as left by the check before
            // it. A rejected source posts an option-not-present error and restores PreviousValue.
            // Example: External3 chosen while m_ext3Allowed is false reverts to the prior source,
            // say External1, which the remaining checks then pass.
            if ((TriggerSource)_externalObj.Value == TriggerSource.External2 && !m_ext2Allowed)
            {
                // The message service is fetched only when an error is to be posted.
                var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.ExecutionCNF_OptionNotPresent, BriroDor.Application.ResourceCatalog.files.Common.CommonResources.CFG_MISSING_TRIGIN2);
                _externalObj.Value = _externalObj.PreviousValue;
            }
            if ((TriggerSource)_externalObj.Value == TriggerSource.External3 && !m_ext3Allowed)
            {
                var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.ExecutionCNF_OptionNotPresent, BriroDor.Application.ResourceCatalog.files.Common.CommonResources.CFG_MISSING_TRIGIN2);
                _externalObj.Value = _externalObj.PreviousValue;
            }
            if ((TriggerSource)_externalObj.Value == TriggerSource.External4 && !m_ext4Allowed)
            {
                var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.ExecutionCNF_OptionNotPresent, BriroDor.Application.ResourceCatalog.files.Common.CommonResources.CFG_MISSING_TRIGIN2);
                _externalObj.Value = _externalObj.PreviousValue;
            }
            if ((TriggerSource)_externalObj.Value == TriggerSource.PxiBackplane && !m_pxiAllowed)
            {
                var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.ExecutionCNF_OptionNotPresent, BriroDor.Application.ResourceCatalog.files.Common.CommonResources.CFG_MISSING_TRIGIN2);
                _externalObj.Value = _externalObj.PreviousValue;
            }
        }

        /// <summary>
        /// Ignore adjust
        /// </summary>
        public override void Adjust()
        {           
        }
    }

    /// <summary>
    /// This dependency info makes the gate level follow the trigger level of the gate source
    /// </summary>
    public class GateLevelDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superior rules, given here as types: the gate source, each trigger level this rule can
        /// copy from, and the periodic sync source used for synchronized external triggering.
        /// </summary>
        static Type[] m_sups = new Type[]{
            typeof(GateSourceDepInfo),
            typeof(VideoTriggerLevelDepInfo),
            typeof(RfBurstTriggerLevelAbsDepInfo),
            typeof(External1TriggerLevelDepInfo),
            typeof(External2TriggerLevelDepInfo),
            typeof(PeriodicTriggerSyncSourceDepInfo)
        };

        /// <summary>
        /// Built over the gate level and gate source objects, with one level object per handled
        /// trigger source.
        /// </summary>
        private BriroDor.SmiTools.MuxDep m_mux;
        private IEnumParameter m_source;

        public GateLevelDepInfo(IDataDictionary dict) :
            base(dict["GateLevel"], dict, m_sups, null)
        {
            // Only RfBurst, External2, External1 and Video are registered; SynchronizedExternal is
            // handled in Adjust instead of by the mux.
            m_mux = new BriroDor.SmiTools.MuxDep(_externalObj, dict.SafeGet<IDataObject>(SaSweepMethodStrings.GateSource));
            m_mux.Add(TriggerSource.RfBurst, dict.SafeGet<IDataObject>("RFBurst Trigger Level Abs"));
            m_mux.Add(TriggerSource.External2, dict.SafeGet<IDataObject>("External2 Trigger Level"));
            m_mux.Add(TriggerSource.External1, dict.SafeGet<IDataObject>("External1 Trigger Level"));
            m_mux.Add(TriggerSource.Video, dict.SafeGet<IDataObject>("Video Trigger Level"));
            // The same gate source entry is also kept as an enum parameter so Adjust can read its
            // value directly.
            m_source = dict.SafeGet<IEnumParameter>(SaSweepMethodStrings.GateSource);
        }

        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust()
        {
            // The as-cast leaves instigator null when the resolver's instigator is unset or is not
            // a DataObjDepInfo; only the mux branch uses it.
            DataObjDepInfo instigator = _dependencyResolver.Instigator as DataObjDepInfo;
            
            // With a synchronized external source, the gate level follows the trigger level of
            // whichever input the periodic timer syncs to.
            if ((TriggerSource)m_source.Value == TriggerSource.SynchronizedExternal)
            {
                var periodicTriggerSyncSource = _data.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
                PeriodTrigSyncSource syncSrc = (PeriodTrigSyncSource)periodicTriggerSyncSource.Value;
                IDoubleParameter parameter = null;
                // Example: sync source External1 picks "External1 Trigger Level". Any sync source
                // without a case here leaves parameter null and the gate level unchanged.
                switch (syncSrc)
                {
                    case PeriodTrigSyncSource.External2:
                        parameter = _data.SafeGet<IDoubleParameter>("External2 Trigger Level");
                        break;

                    case PeriodTrigSyncSource.External1:
                        parameter = _data.SafeGet<IDoubleParameter>("External1 Trigger Level");
                        break;

                    case PeriodTrigSyncSource.RfBurst:
                        parameter = _data.SafeGet<IDoubleParameter>("RFBurst Trigger Level Abs");
                        break;

                    default:
                        break;
                }
                if (parameter != null)
                {
                    IDoubleParameter localParam = (IDoubleParameter)_externalObj;                    
                    // Writing only on a difference avoids setting the gate level when it already
                    // matches.
                    if (localParam.Value != parameter.Value)
                    {
                        localParam.Value = parameter.Value;
                    }
                }
            }
            else
            {
                // For every other gate source the mux handles the change, given the instigating
                // rule.
                m_mux.HandleChange(instigator);
            }
        }
    }

    /// <summary>
    /// This dependency info sets a default values for gate min fast
    /// </summary>
    public class GateMinFastDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superior list for the constructor's superiorList argument; SweptSaSuperiors differs by
        /// naming CFDepInfo instead of CenterFreqDepInfo and by adding TraceUpdateDepInfo.
        /// </summary>
        public static readonly string[] CommonSuperiors = new string[] 
                                            {SaSweepMethodStrings.RbwDepInfo,
                                            SaSweepMethodStrings.VbwDepInfo,
                                            SaSweepMethodStrings.CenterFreqDepInfo,
                                            SaSweepMethodStrings.PhaseNoiseOptDepInfo,
                                            SaSweepMethodStrings.GateViewDepInfo,
                                            SaSweepMethodStrings.DetectorDepInfo,
                                            SaSweepMethodStrings.SweepTimeDepInfo,
                                            };

        public static readonly string[] SweptSaSuperiors = new string[] 
                                            {SaSweepMethodStrings.RbwDepInfo,
                                            SaSweepMethodStrings.VbwDepInfo,
                                            SaSweepMethodStrings.CFDepInfo,
                                            SaSweepMethodStrings.PhaseNoiseOptDepInfo,
                                            SaSweepMethodStrings.GateViewDepInfo,
                                            SaSweepMethodStrings.DetectorDepInfo,
                                            SaSweepMethodStrings.TraceUpdateDepInfo,
                                            SaSweepMethodStrings.SweepTimeDepInfo,
                                            };

        /// <summary>
        /// Fetched with as-casts, so each may be null. Adjust guards RBW, VBW, span, internal span,
        /// phase noise and gate reference, but dereferences center frequency, sweep time and gate
        /// view directly, so those three must exist.
        /// </summary>
        IFrequencyParameter m_cf;
        IFrequencyParameter m_rbw;
        IFrequencyParameter m_vbw;
        IFrequencyParameter m_span;
        IFrequencyParameter m_internalSpan;
        IIntParameter m_phNoiseOpt;

        /// <summary>
        /// One SweptBuckets request is built at construction and refilled on each Adjust.
        /// </summary>
        Agilent.SAPhysics.SweptBuckets.SweptBucketsRequest m_req;
        IBooleanParameter m_gateView;
        ITimeParameter m_sweepTime;
        ITimeParameter m_gateReference;
        System.Collections.Hashtable m_platform;

        /// <summary>
        /// Points per detector mode, indexed by the enum's integer value; modes not assigned below
        /// stay 0.
        /// </summary>
        int[] m_detPoints;

        public GateMinFastDepInfo(IDataDictionary dict, string[] superiorList) :
            base(dict.SafeGet<IParameter>(SaSweepMethodStrings.GateMinFast), superiorList)
        {
            m_cf = dict["Center Frequency"] as IFrequencyParameter;
            m_rbw = dict["Resolution Band Width"] as IFrequencyParameter;
            if (m_rbw == null)
            {
                m_rbw = dict["Resolution Band Width"] as IFrequencyParameter;
            }
            m_vbw = dict["Video Bandwidth"] as IFrequencyParameter;
            if (m_vbw == null)
            {
                m_vbw = dict["Video Bandwidth"] as IFrequencyParameter;
            }
            m_span = dict["Span"] as IFrequencyParameter;
            m_internalSpan = dict[SaSweepMethodStrings.InternalSpan] as IFrequencyParameter;
            m_phNoiseOpt = dict["Phase Noise Opt"] as IIntParameter;
            if (m_phNoiseOpt == null)
            {
                m_phNoiseOpt = dict["Phase Noise Opt"] as IIntParameter;
            }
            m_gateView = dict[SaSweepMethodStrings.GateView] as IBooleanParameter;
            m_sweepTime = dict["Sweep Time"] as ITimeParameter;
            if (m_sweepTime == null)
            {
                m_sweepTime = dict["Sweep Time"] as ITimeParameter;
            }
            m_gateReference = dict[SaSweepMethodStrings.GateReference] as ITimeParameter;

            // Held for the LOMapping entry read on each Adjust.
            m_platform = dict.SafeGet<System.Collections.Hashtable>(IDataDictionaryStrings.PlatformDatabase);

            var physicsRequestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            // The SA request factory is cast to the concrete PhysicsRequestFactory so the request
            // can be constructed by name.
            var factory = (Agilent.Physics.PhysicsRequestFactory)physicsRequestFactories.SAPhysicsRequestFactory;

            m_req = (Agilent.SAPhysics.SweptBuckets.SweptBucketsRequest)factory.ConstructRequest("SweptBuckets");
            // The request's gate method is fixed at Log here, and Adjust never changes it.
            m_req.GateMethod = Agilent.Physics.GateMethod.Log;

            Array detValues = Enum.GetValues(typeof(MAC.PhysicsEnums.DetectorMode));
            // The array length is the integer value of the last member of the detector enum.
            int lastDetector = (int)detValues.GetValue(detValues.Length - 1);
            m_detPoints = new int[lastDetector];
            m_detPoints[(int)MAC.PhysicsEnums.DetectorMode.Pos2Peak] = 4;
            m_detPoints[(int)MAC.PhysicsEnums.DetectorMode.Neg2Peak] = 3;
            m_detPoints[(int)MAC.PhysicsEnums.DetectorMode.Sample] = 2;
            m_detPoints[(int)MAC.PhysicsEnums.DetectorMode.RmsAverage] = 2;
            m_detPoints[(int)MAC.PhysicsEnums.DetectorMode.VoltageAverage] = 0;
        }

        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust()
        {
            // Missing RBW or VBW parameters are replaced by the fixed values 8e6 and 5e7, so the
            // request always receives a number.
            m_req.ResolutionBW = m_rbw != null ? m_rbw.Value : (double)8e6;
            m_req.CenterFrequency = m_cf.Value;
            m_req.VideoBW1 = m_vbw != null ? m_vbw.Value : (double)5e7;
            m_req.SweepTime = m_sweepTime.Value;
            // Span starts at 0, takes Span if present, and is then overridden by internal span
            // when gate view is on and internal span exists. Example: gate view off with Span 10
            // MHz gives 10 MHz; gate view on with internal span 2 MHz gives 2 MHz.
            double spanToUse = 0;

            if (m_span != null)
                spanToUse = m_span.Value;
            if (m_gateView.Value)
                if (m_internalSpan != null)
                    spanToUse = m_internalSpan.Value;

            // The phase noise option defaults to 3 when no parameter exists.
            int phNoise = 3;
            if (m_phNoiseOpt != null)
                phNoise = m_phNoiseOpt.Value;

            // A missing LOMapping entry leaves loMap null and the call below throws.
            BriroDor.PlatformDatabase.ILoMapping loMap = (BriroDor.PlatformDatabase.ILoMapping)m_platform["LOMapping"];
            // The LO mode is derived from the phase noise option, swept acquisition, the chosen
            // span, NaN for the fourth argument and the first PNO mapping table.
            m_req.LOMode = loMap.Mapping(phNoise,
                BriroDor.Types.AcquisitionTech.Swept, 
                spanToUse,
                Double.NaN, 
                BriroDor.Types.PNOMappingTable.Table1);

            Agilent.SAPhysics.SweptBuckets.CompleteEventArgs  req;
            // When preview is turned off, a new default-constructed results object is used, so the
            // outputs below come from its initial values.
            if (BriroDor.Utils.IoUtils.IsSwappedBucketsPreviewDisabled)
            {
                req = new Agilent.SAPhysics.SweptBuckets.CompleteEventArgs();
            }
            else
            {
                req = m_req.PreviewSettings();
            }
            
            // The gate reference receives the preview's gate delay reference only when that
            // parameter exists.
            if (m_gateReference != null)
            {
                m_gateReference.Value = req.ReferenceOfGateDelaySec;
            }

            // The gate min fast value is written on every Adjust with the minimum fast gated LO
            // time.
            _externalObj.Value = req.MinFastGatedLOSec;
        }
    }

    /// <summary>
    /// This DR enforces a transition rule for Gate Sweep Time (depending on control state) when
    /// modes like Retrace or Zero-span toggle it to be disallowed.  The Aq Legacy software
    /// stores the 'last' value of gated sweep time it sees (automatic or manual) when gate
    /// state changes and sets it to the last known value when the gate re-enters.  This 
    /// functionality is preserved here when the SU port to CCL software is made.
    /// </summary>
    public class GateViewSweepTimeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// with gate method
        /// </summary>
        public static string[] SupsWithMethod = new string[] {
            SaSweepMethodStrings.RbwDepInfo,
            SaSweepMethodStrings.GateDelayDepInfo,
            SaSweepMethodStrings.GateLengthDepInfo,
            SaSweepMethodStrings.GateViewDepInfo,
            SaSweepMethodStrings.GateMinFastDepInfo,
            SaSweepMethodStrings.GateMethodDepInfo,
            SaSweepMethodStrings.SweepPointsDepInfo,
            SaSweepMethodStrings.SweepTimeDepInfo,
            };

        /// <summary>
        /// no gate method
        /// </summary>
        public static string[] SupsWithoutMethod = new string[] {
            SaSweepMethodStrings.RbwDepInfo,
            SaSweepMethodStrings.GateDelayDepInfo,
            SaSweepMethodStrings.GateLengthDepInfo,
            SaSweepMethodStrings.GateViewDepInfo,
            SaSweepMethodStrings.GateMinFastDepInfo,
            SaSweepMethodStrings.SweepPointsDepInfo,
            SaSweepMethodStrings.SweepTimeDepInfo,
            };

        /// <summary>
        /// Transition-rule fields; they are set only when the auto-allowed entry exists and stay
        /// null otherwise.
        /// </summary>
        IEnumParameter m_gateMethod;
        IBooleanParameter m_gateViewState;
        ITimeParameter m_gateSW;
        ITimeParameter m_sTime;
        ITimeParameter m_gateLength;
        ITimeParameter m_gateDelay;
        ITimeParameter m_gateViewMinFast;
        IFrequencyParameter m_rbw;
        IIntParameter m_pts;

        /// <summary>
        /// This DR deals with the quantized GateViewSweepTime Automatic transition rule on turn ON and for state changes
        /// </summary>
        Keysight.Ccl.Api.UI.INumericQuantizationProvider m_quantizer;
        /// <summary>
        /// True when the dictionary returns a non-null GateViewSweepTimeAutoAllowed entry; it gates
        /// all of the transition logic in Adjust.
        /// </summary>
        bool m_doTransitionRule;

        /// <summary>
        /// m_lastGateView starts false, so a gate view that is already on at the first Adjust
        /// counts as a turn-on. m_lastMinfast starts at -1, so min fast differs on that first
        /// turn-on unless it is itself -1.
        /// </summary>
        bool m_lastGateView;
        double m_lastDelay = -1;
        double m_lastLength = -1;
        double m_lastMinfast = -1;
        /// <summary>
        /// Starting at Fft means the first Adjust under Log or Video sees a method change and
        /// allows an adjust.
        /// </summary>
        GateMethod m_lastMethod = Agilent.Physics.GateMethod.Fft;

        /// <summary>
        /// Custom Newists
        /// </summary>
        private Keysight.Ccl.Api.UI.INumericQuantizationProvider m_gateViewSweepTimeSetProvider;
        /// <summary>
        /// Built in the constructor only when internal span and sweep points both exist; otherwise
        /// they remain null.
        /// </summary>
        private Keysight.Ccl.Api.UI.INumericStepProvider m_gateViewSweepTimeStepProvider;
        private Keysight.Ccl.Api.UI.INumericStepProvider m_gateViewSweepTimeRpgProvider;

        /// <summary>
        /// Ctor
        /// </summary>
        public GateViewSweepTimeDepInfo(IDataDictionary dict)
            : this(dict,SupsWithoutMethod) { }

        /// <summary>
        /// Ctor
        /// </summary>
        public GateViewSweepTimeDepInfo(IDataDictionary dict, IIntParameter sweepPoints)
            : this(dict, sweepPoints, SupsWithoutMethod){ }

        /// <summary>
        /// Ctor
        /// </summary>
        public GateViewSweepTimeDepInfo(IDataDictionary dict, string[] superiors)
            : this(dict, dict.SafeGet<IIntParameter>("Sweep Points"), superiors) { }

        /// <summary>
        /// Ctor
        /// </summary>
        public GateViewSweepTimeDepInfo(IDataDictionary dict, IIntParameter sweepPoints, string[] superiors)
            : base(dict.SafeGet<IParameter>(SaSweepMethodStrings.GateViewSweepTime), superiors)
        {
            // The providers need internal span and sweep points; the knob provider also needs this
            // rule's object to be a time parameter.
            IFrequencyParameter iSpan = dict.SafeGet(SaSweepMethodStrings.InternalSpan) as IFrequencyParameter;
            if (iSpan != null && sweepPoints != null)
            {
                m_gateViewSweepTimeSetProvider = new SweepTimeSetProvider(dict, iSpan, sweepPoints);
                m_gateViewSweepTimeStepProvider = new SweepTimeStepProvider(dict, iSpan, sweepPoints);

                ITimeParameter ptp = this.ExternalObject as ITimeParameter;
                if (ptp != null)
                {
                    m_gateViewSweepTimeRpgProvider = new SweepTimeRpgProvider(dict, iSpan, sweepPoints, ptp);
                }
            }

            m_doTransitionRule = dict[SaSweepMethodStrings.GateViewSweepTimeAutoAllowed] != null;
            // Returning early leaves every transition field unset, which is safe only because
            // Adjust returns before using them when m_doTransitionRule is false.
            if (!m_doTransitionRule)
                return;

            m_gateSW = this._externalObj as ITimeParameter;
            m_gateViewState = dict.SafeGet<IBooleanParameter>(SaSweepMethodStrings.GateView);
            m_gateMethod = dict[IDataDictionaryStrings.GateMethod] as IEnumParameter;
            m_gateDelay = dict.SafeGet<ITimeParameter>(SaSweepMethodStrings.GateDelay);
            m_gateLength = dict.SafeGet<ITimeParameter>(SaSweepMethodStrings.GateLength);
            m_gateViewMinFast = dict.SafeGet<ITimeParameter>(SaSweepMethodStrings.GateMinFast);

            // Delay and length snapshots start from the current values, so the first turn-on
            // triggers only if they changed since construction or min fast differs from -1.
            m_lastDelay = m_gateDelay.Value;
            m_lastLength = m_gateLength.Value;

            m_pts = sweepPoints;
            m_sTime = dict.SafeGetIfExists<ITimeParameter>("Sweep Time");
            if (m_sTime == null)
                m_sTime = dict.SafeGetIfExists<ITimeParameter>("Sweep Time");
            m_rbw = dict["Resolution Band Width"] as IFrequencyParameter;
            if (m_rbw == null)
            {
                m_rbw = dict["Resolution Band Width"] as IFrequencyParameter;
            }

            // Quantizer that snaps the estimated gated sweep time to an allowed value.
            m_quantizer = new Keysight.Ccl.Api.UI.LegacyLogarithmicSequenceProvider(Keysight.Ccl.Api.UI.LegacyLogarithmicSequenceProvider<double>.Keysight6);
        }

        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust()
        {
            // Installs the custom providers on every call, before the transition check, writing
            // each one only when it differs from the stored field.
            ITimeParameter p = this.ExternalObject as ITimeParameter;
            if (p != null)
            {
                //install custom newists for Gate ST
                if (p.EntryQuantizer != m_gateViewSweepTimeSetProvider)
                {
                    p.EntryQuantizer = m_gateViewSweepTimeSetProvider;
                }
                if (p.StepProvider != m_gateViewSweepTimeStepProvider)
                {
                    p.StepProvider = m_gateViewSweepTimeStepProvider;
                }
                if (p.RpgProvider != m_gateViewSweepTimeRpgProvider)
                {
                    p.RpgProvider = m_gateViewSweepTimeRpgProvider;
                }
            }

            if (!m_doTransitionRule)
                return;

            bool canAdjust = false;

            GateMethod gateMethod;

            // Without a gate method parameter, Log is assumed.
            if (m_gateMethod != null)
                gateMethod = (GateMethod)m_gateMethod.Value;
            else
                gateMethod = Agilent.Physics.GateMethod.Log;

            double gateDelay = m_gateDelay.Value;
            double gateLength = m_gateLength.Value;

            // A gate method change allows an adjust on its own.
            if (gateMethod != m_lastMethod)
            {
                canAdjust = true;
                m_lastMethod = gateMethod;
            }

            // On turn-on, an adjust is allowed only if delay, length or min fast moved since the
            // last turn-off. On turn-off, those values are stored for that later comparison.
            bool gateView = m_gateViewState.Value;
            if (gateView != m_lastGateView)
            {
                if (gateView)
                {
                    //mirroring AQ 9_31 software, when I turn the gate view on, check if those state changes can trigger the auto  - this prevents strangeness where NA notices on turn off so it can turn on
                    if (gateDelay != m_lastDelay || gateLength != m_lastLength || m_gateViewMinFast.Value != m_lastMinfast)
                    {
                        canAdjust = true;
                    }
                }
                else
                {   //turning off, the last values are about to change, store them - this is hairy behavior.  gate off, changes happen, gate on, it rules, fix.
                    m_lastLength = gateLength;
                    m_lastDelay = gateDelay;
                    m_lastMinfast = m_gateViewMinFast.Value;
                }
                m_lastGateView = gateView;
            }

            //if called by the view panel ctor of refresh (instigator not set); override JUST the rules block that tells us to run and run 
            if (this._dependencyResolver.Instigator == null)
                canAdjust = false;

            if (!canAdjust)
                return;

            //determine limit.  from mode code and met paper.  now aware of the gate method as well            
            double gatedMode;
            // Lower bound per gate method: Log uses gate min fast, Video uses time per sweep
            // point, and FFT or any other method contributes 0. Example for Video: sweep time 1 s
            // and 1001 points give 1 ms. Math.Max keeps the divisor at least 1 when there are 0 or
            // 1 points.
            switch (gateMethod)
            {
                case GateMethod.Log:
                    gatedMode = m_gateViewMinFast.Value;
                    break;
                case GateMethod.Video:
                    gatedMode = (m_sTime.Value / Math.Max(1, m_pts.Value - 1));
                    break;
                default: //FFT
                    gatedMode = 0; //no ST effect (if detector is spgram or zero span, NA gives us impactful ST numbers which we lose here).
                    break;
            }

            //effective resolution bw = 1MHz assumed in sweep physics, but 12MHz due to gated view optimization when gate view is on.
            //0.377 is in instrument code in IF DR of Sweep physics LOG gate mode
            double resolutionBW;
            // Estimate from gate timing: delay plus length plus 0.377/(2·RBW) plus a fixed 275 ns;
            // without RBW the RBW term is dropped. Example: delay 10 µs, length 100 µs and RBW 1
            // MHz give 10 + 100 + 0.1885 + 0.275 = 110.4635 µs.
            if (m_rbw != null)
                resolutionBW = gateDelay + gateLength + (0.377 / (2 * m_rbw.Value)) + 275.0E-6 / 1000.0;
            else
                resolutionBW = gateDelay + gateLength + 275.0E-6 / 1000.0;
            // Takes the larger of the two bounds and adds 20%. Continuing the example with Log and
            // a min fast of 50 µs: 1.2 × 110.4635 µs ≈ 132.56 µs.
            double beginEstimate = 1.2 * Math.Max(resolutionBW, gatedMode);

            //estimate gets increased until the quantization results in a 'bump'
            double newGateSWEstimate;
            // Each pass quantizes beginEstimate plus an offset that grows by 5% of beginEstimate,
            // until the quantized value is not below beginEstimate. With 132.56 µs, if the first
            // quantized value is lower, the next try uses about 139.19 µs, then 145.82 µs, and so
            // on.
            double fact = 0;
            do
            {
                newGateSWEstimate = m_quantizer.AdjustValue(beginEstimate + fact);
                fact += 0.05 * beginEstimate;
            } while (newGateSWEstimate < beginEstimate);

            // The gated sweep time is written only when the quantized result differs from its
            // current value.
            if (newGateSWEstimate != m_gateSW.Value)
                m_gateSW.Value = newGateSWEstimate;
        }
    }
}
