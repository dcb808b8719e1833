using System;
using System.Collections;
using System.Diagnostics;

using Common.DR;

using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.PlatformDatabase;
using BriroDor.GPSA.Rules;
using BriroDor.Utils;
using BriroDor.Application;
using CommonResources = BriroDor.Application.ResourceCatalog.files.Common.CommonResources;

using Agilent.Physics;

using Agilent.SAPhysics;
using Agilent.SAPhysics.ExternalMixing;

using Keysight.SA.Data;
using BriroDor.MAC.PhysicsEnums;
using LOMode = Agilent.Physics.LOMode;


namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// This is the SweepTypeHW dependency class.
    /// </summary>
    public class SweepTypeHWDepInfo : DataObjDepInfo
    {
        #region Instance Data
        /// <summary>
        /// My SweepTypeHW UI Parameter (typed)
        /// </summary>
        private SweepTypeHWEnumParam _swpTypeHW;

        /// <summary>
        /// My SweepTypeUI UI Parameter (typed)
        /// </summary>
        private SweepTypeUIEnumParam _swpTypeUI;

        /// <summary>
        /// My SweepTypeMode Parameter (typed)
        /// </summary>
        private IBooleanParameter _swpTypeMode;


        /// <summary>
        /// My Sweep Time Parameter (typed)
        /// </summary>
        private ITimeParameter _swpTime;

        /// <summary>
        /// My Stop Frequency Parameter (typed)
        /// </summary>
        private IFrequencyParameter _stopF;

        /// <summary>
        /// My Span Parameter (typed)
        /// </summary>
        private IFrequencyParameter _span;

        /// <summary>
        /// My RBW Parameter (Window Type) (typed)
        /// </summary>
        private IFrequencyParameter _rbw;

        /// <summary>
        /// My VBW Parameter (typed)
        /// </summary>
        private IFrequencyParameter _vbw;

        /// <summary>
        /// My VBW AverageType Parameter (typed)
        /// </summary>
        private IEnumParameter _averageType;

        ///<summary>
        ///My RbwShape Parameter (typed)
        ///</summary>
        private RbwShapeEnumParam _rbwShape;

        /// <summary>
        /// My rule UI Parameter (typed)
        /// </summary>
        private SweepTypeAutoRuleEnumParam _swpTypeRule;

        /// <summary>
        /// My Detector Parameter (typed)
        /// </summary>
        private IEnumParameterArray _detector;

        /// <summary>
        /// My TraceUpdate Parameter (typed)
        /// </summary>
        private IBooleanParameterArray _traceUpdate;

        /// <summary>
        /// My GateState Parameter (typed)
        /// </summary>
        private IBooleanParameter _gateState;

        /// <summary>
        /// My GateMethod Parameter (typed)
        /// </summary>
        private IEnumParameter _gateMethod;

        /// <summary>
        /// My Gate Control Parameter (typed)
        /// </summary>
        private IEnumParameter _gateControl;

        /// <summary>
        /// My Gate Delay Parameter (typed)
        /// </summary>
        private ITimeParameter _gateDelay;

        /// <summary>
        /// My phase noise opt Parameter (typed)
        /// </summary>
        private IIntParameter _phNoiseOpt;

        /// <summary>
        /// My Points Parameter (typed)
        /// </summary>
        private IIntParameter _points;

        /// <summary>
        /// My FftPerSpan Parameter (typed)
        /// </summary>
        private IIntParameter _chunks;

        /// <summary>
        /// My LOMap
        /// </summary>
        private ILoMapping _loMap;

        /// <summary>
        /// My EscTrackingEnabled Parameter (typed)
        /// </summary>
        private IBooleanParameter _escTrackingEnabled;

        /// <summary>
        /// My RFSignalInput (typed)
        /// </summary>
        private IEnumParameter _rfSignalInput;

        /// <summary>
        /// My RFInputPort (typed)
        /// </summary>
        private IEnumParameter _rfInputPort;

        /// <summary>
        /// My UseRFPreselector (typed)
        /// </summary>
        private IBooleanParameter _useRFPreselector;

        /// <summary>
        /// My Use RF preselector band lock (typed)
        /// </summary>
        private IEnumParameter _rfpreselBandLock;

        /// <summary>
        /// My SigID Parameter (need for acq method determination).
        /// </summary>
        private IBooleanParameter _sigId;

        /// <summary>
        /// The Sweep Time Rule.
        /// </summary>
        private SweepTimeRule _sweepTimeRule;

        /// <summary>
        /// The Chirp Sweep Param
        /// </summary>
        private ChirpSweepParams _chirp;

        /// <summary>
        /// The type of LO (PNLO vs. YTTrack)
        /// </summary>
        private LOTechnology _loTech;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"> The data dictionary.
        /// </param>
        public SweepTypeHWDepInfo(IDataDictionary info)
            : base(info["Sweep Type"], info, s_superiors, typeof(SweepTypeHWDepInfo).Name)
        {
            _swpTypeHW = (SweepTypeHWEnumParam)_externalObj;
            _swpTypeUI = (SweepTypeUIEnumParam)_data["SweepTypeUI"];
            _swpTypeMode = _data.SafeGet<IBooleanParameter>("SweepTypeMode");
            _swpTime = _data.SafeGet<ITimeParameter>("Sweep Time");
            _span = _data.SafeGet<IFrequencyParameter>("Span");
            _stopF = _data.SafeGet<IFrequencyParameter>("Stop Frequency");
            _rbw = _data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            _vbw = _data.SafeGet<IFrequencyParameter>("Video Bandwidth");
            _averageType = _data.SafeGet<IEnumParameter>("Average Type");
            _rbwShape = (RbwShapeEnumParam)_data["Resolution Bandwidth Shape"];
            _swpTypeRule = (SweepTypeAutoRuleEnumParam)_data["SweepTypeRule"];
            _detector = _data.SafeGet<IEnumParameterArray>("Detector");
            _traceUpdate = _data.SafeGet<IBooleanParameterArray>("Trace Update");
            _gateState = _data.SafeGet<IBooleanParameter>("GateState");
            _gateMethod = _data.SafeGet<IEnumParameter>("GateMethod");
            _gateDelay = _data.SafeGet<ITimeParameter>("GateDelay");
            _gateControl = _data.SafeGet<IEnumParameter>("GateControl");
            _phNoiseOpt = _data.SafeGet<IIntParameter>("Phase Noise Opt");
            _points = _data.SafeGet<IIntParameter>("Sweep Points");
            _chunks = _data.SafeGet<IIntParameter>("FftPerSpan");

            // added for block data capture
            Hashtable hash = _data.SafeGet<Hashtable>("PlatformDatabase");
            // The LO mapping and LO technology come from the platform database hashtable and are
            // needed by the fast sweep rule.
            _loMap = (ILoMapping)(hash["LOMapping"]);
            _escTrackingEnabled = _data.SafeGet<IBooleanParameter>("SourceTrackingEnabled");


            // new stuff to cover the rare case that SigID is activated
            // in which case, I can't allow the fast sweep mode.
            _useRFPreselector = _data.SafeGet<IBooleanParameter>("EMIPreselectorState");
            _rfpreselBandLock = _data.SafeGet<IEnumParameter>("RF Presel Band Lock");
            _sigId = _data.SafeGet<IBooleanParameter>("SigID");
            _rfSignalInput = _data.SafeGet<IEnumParameter>("RF Signal Input");
            _rfInputPort = _data.SafeGet<IEnumParameter>("RF Input Port");


            // create rule class
            IPhysicsRequestFactories reqFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            PhysicsRequestFactory reqFactory = (PhysicsRequestFactory)reqFactories.SAPhysicsRequestFactory;
            // The sweep time rule is built once with acquisition-location requests and reused on
            // every Adjust.
            _sweepTimeRule = new SweepTimeRule(reqFactory, LocationType.Acquisition, InputOutputUtility.IsSteppedBucketsModeSupported(_data));

            _chirp = new ChirpSweepParams();
            _loTech = hash.SafeGet<LOTechnology>("LOTechnology");

        }


        #endregion


        #region Calculation method
        /// <summary>
        /// Calculates and sets the value of the data object.  No touched parameters occur 
        /// in this method, unless a dependency class already exists for them.
        /// </summary>
        public override void FirstChange()
        {
        }

        /// <summary>
        /// Adjusts the value of the data object to ensure that the dependency is met.
        /// </summary>
        public override void Adjust()
        {
            // This function is somewhat deceptive becaause it's actually two opposite algorithms in one. When SwpTypeMode is true (auto)
            // we need to do a full tuning that either chooses a Swept method or a Fast Sweep method based
            // on current acquisition settings. When SwpTypeMode is false, then we need to detect which radio button
            // is selected and change the sweep method hardware based on this. 
            //
            if (_swpTypeMode.Value.Equals(true))
            {
                AcquisitionTech thisAcquisitionTech;
                // Gating decides the acquisition on its own. FFT gating needs FFT acquisition, and
                // every other gate method needs swept.
                if (_gateState.Value)
                {
                    if (GateMethod.FFT == (GateMethod)_gateMethod.Value)
                    {
                        thisAcquisitionTech = AcquisitionTech.FFT;
                    }
                    else
                    {
                        thisAcquisitionTech = AcquisitionTech.Swept;
                    }
                }
                else if (_sigId.Value)  // need to force sweep so va_SigIdCore knows to do its sweep detector needs
                {
                    thisAcquisitionTech = AcquisitionTech.Swept;
                }
                else
                {
                    // Setup arrays of detector info to pass to rule
                    bool[] tUpd = new bool[_traceUpdate.Size];
                    for (int i = 0; i < _traceUpdate.Size; i++)
                    {
                        tUpd[i] = _traceUpdate[i].Value;
                    }
                    Detector[] det = new Detector[_detector.Size];
                    for (int i = 0; i < _detector.Size; i++)
                    {
                        det[i] = (Detector)_detector[i].Value;
                    }

                    // Get sweep type rule state (auto or fast)                    
                    SwpTypeAutoRule swpTypeRule = _swpTypeRule.Value;

                    // Fast Sweep Auto Tuning
                    if (swpTypeRule == SwpTypeAutoRule.Fast)
                    {
                        // The fast rule picks the slowest active detector under the Fast sweep
                        // time rule. The optimal branch below uses the Optimal rule instead.
                        Detector slowestDetector = _sweepTimeRule.GetSlowestDetector(tUpd, det, SwpTimeAutoRule.Fast);

                        double swpTime;
                        // Only phase noise option and span affect this LO mode lookup; the last
                        // two arguments are placeholders.
                        LOMode loMode = _loMap.Mapping(_phNoiseOpt.Value,
                                                       AcquisitionTech.Swept,
                                                       _span.Value,
                                                       Double.NaN  /* unused*/, 
                                                       PNOMappingTable.Vsa         /* unused*/);
                        MixerSetup mixSetup = _data.SafeGet<MixerSetup>("MixerSetup");
                        // The chirp parameters are refreshed on each pass so the fast rule
                        // compares against the current RBW shape and averaging. All three VBW
                        // average slots take the same value.
                        _chirp.RbwShape = _rbwShape.Value;
                        _chirp.VbwAverageType1 = (AverageType)_averageType.Value;
                        _chirp.VbwAverageType2 = (AverageType)_averageType.Value;
                        _chirp.VbwAverageType3 = (AverageType)_averageType.Value;

                        // Start frequency is derived as stop minus span. The fast rule also
                        // returns the resulting sweep time through swpTime, which is not used
                        // here.
                        thisAcquisitionTech = SweepTypeRule.FastestSweepType(_stopF.Value - _span.Value,
                                                                             _stopF.Value,
                                                                             _rbw.Value,
                                                                             _vbw.Value,
                                                                             _points.Value,
                                                                             slowestDetector,
                                                                             (GateMethod)_gateMethod.Value,
                                                                             _gateState.Value,
                                                                             _gateDelay.Value,
                                                                             (GateControl)_gateControl.Value,
                                                                             loMode,
                                                                             _chunks.Value,
                                                                             (PhaseNoiseOpt)_phNoiseOpt.Value,
                                                                             _sweepTimeRule,
                                                                             out swpTime,
                                                                             _useRFPreselector.Value,
                                                                             (RFPreselBandLock)_rfpreselBandLock.Value,
                                                                             (RFSignalInput)_rfSignalInput.Value,
                                                                             (RfInputPort)_rfInputPort.Value,
                                                                             mixSetup,
                                                                             _loTech,
                                                                             MicrowavePathStateUtility.SetupUsePreselector(_data),
                                                                             _chirp); // when yig switching, compare against chirp method and choose fastest.
                    }

                    // Optimal Sweep  Auto Tuning
                    else
                    {
                        Detector slowestDetector = _sweepTimeRule.GetSlowestDetector(tUpd, det, SwpTimeAutoRule.Optimal);

                        // Optimal selection uses the current sweep time and span rather than the
                        // stop and start frequencies.
                        thisAcquisitionTech = SweepTypeRule.OptimalSweepType(_span.Value,
                                                                             _swpTime.Value,
                                                                             _rbw.Value,
                                                                             _rbwShape.Value,
                                                                             slowestDetector,
                                                                             swpTypeRule,
                                                                             false);
                    }
                }

                // Source tracking and the RF preselector override every choice made above,
                // including gating FFT, so these checks must stay after the selection logic.
                if (_escTrackingEnabled.Value)
                {
                    thisAcquisitionTech = AcquisitionTech.Swept;
                }

                if (_useRFPreselector.Value)
                {
                    thisAcquisitionTech = AcquisitionTech.Swept;
                }

                // Determine whether to fire HwApply change event or whether to error.
                // Raise the parameter to the appropriate radio button.
                if (_swpTypeHW.Value != thisAcquisitionTech
                    || _swpTypeUI.Value == SweepTypeUI.Auto)
                {
                    _swpTypeHW.Value = thisAcquisitionTech;

                    if (_swpTypeHW.Value == AcquisitionTech.Swept)
                    {
                        // The UI value is only moved to a button that is currently enabled. If it
                        // is disabled, the UI keeps its present value while the hardware changes.
                        if (_swpTypeUI.GetEnumMemberInfo(SweepTypeUI.Normal).Enabled)
                        {
                            _swpTypeUI.Value = SweepTypeUI.Normal;
                        }

                    }
                    else if (_swpTypeHW.Value == AcquisitionTech.FFT && _swpTypeUI.GetEnumMemberInfo(SweepTypeUI.FFT).Enabled)
                    {
                        _swpTypeUI.Value = SweepTypeUI.FFT;
                    }
                }
            }
            else // Sweep Mode Manual
            {
                // Manual mode maps the selected button straight to hardware, writing only on
                // change to avoid extra change events.
                switch (_swpTypeUI.Value)
                {
                    case SweepTypeUI.Normal:
                    case SweepTypeUI.Swept:
                        if (_swpTypeHW.Value != AcquisitionTech.Swept)
                        {
                            _swpTypeHW.Value = AcquisitionTech.Swept;
                        }

                        break;

                    case SweepTypeUI.FFT:
                        /**
                         * Defect Fixed: [598464] FFT HW sweep mode should not be allowed in zero span
                         * Description:
                         * ------------
                         * This correction might not be the only one necessary to fix this defect but, it is the 
                         * one necessary to stop the defect from showing.  What is likely going on here is that when 
                         * the system  performs the down or upload functions all dependencies for switching back and 
                         * forth with the FFT sweep type is performed resulting in a a FFT mode that is acquiring that
                         * does not match the display settings.
                         */
                        if (0.0 == _span.Value ||
                            _escTrackingEnabled.Value ||
                            _sigId.Value)
                        {
                            if (_swpTypeHW.Value != AcquisitionTech.Swept)
                            {
                                _swpTypeHW.Value = AcquisitionTech.Swept;
                            }

                        }
                        else if (_swpTypeHW.Value != AcquisitionTech.FFT)
                        {
                            _swpTypeHW.Value = AcquisitionTech.FFT;
                        }
                        break;

                    default:

                        // An Auto value should not reach here while mode is manual. It is ignored
                        // in release builds.
                        Debug.Assert(false, "Unhandled SweepTypeUI enum seen - Ignoring");
                        break;
                }

            }

            // The sweep type can change the allowed trigger delay, so a negative delay is checked
            // after every adjustment.
            TriggerDelayDepInfo.CheckNegDelay(_data);
        }
        #endregion

        #region Instance method
        #endregion

        #region Instance Members
        #endregion

        #region Instance Fields
        #endregion
        #region Overridden methods
        #endregion

        #region Static methods
        /// <summary>
        /// Functions that can change the dependencies of this class.
        /// 
        /// Remember to add the new Dependency class to the Startup Order list in
        /// StartupOrder.cs
        /// </summary>
        private static String[] s_superiors  = new String[] {  typeof(SpanDepInfo).Name, 
                                                            typeof(RbwDepInfo).Name, 
                                                            typeof(RbwShapeDepInfo).Name, 
                                                            typeof(VbwDepInfo).Name, 
                                                            typeof(AverageTypeDepInfo).Name,
                                                            typeof(SweepTypeModeDepInfo).Name, 
                                                            typeof(SweepTypeUIDepInfo).Name,
                                                            typeof(SweepTypeRuleDepInfo).Name, 
                                                            typeof(DetectorDepInfo).Name,
                                                            typeof(TraceUpdateDepInfo).Name, 
                                                            typeof(GateStateDepInfo).Name,
                                                            typeof(GateMethodDepInfo).Name, 
                                                            typeof(StopDepInfo).Name, 
                                                            typeof(SweepPointsDepInfo).Name,
                                                            typeof(TraceMathTypeDepInfo).Name,  
                                                            typeof(SweepTimeAutoRuleDepInfo).Name, 
                                                            typeof(PhaseNoiseOptDepInfo).Name, 
                                                            typeof(PresetEventDepInfo).Name, 
                                                            typeof(GateDelayDepInfo).Name, 
                                                            typeof(GateControlDepInfo).Name,//GateControl
                                                            typeof(EscTrackingEnabledDepInfo).Name,
                                                            typeof(SignalInputDepInfo).Name,
                                                            typeof(RfInputPort).Name,
                                                            typeof(HarmonicDepInfo).Name,
                                                            typeof(ExtMixFreqLimitDepInfo).Name,
                                                            typeof(RFPreselectorDepInfoSA).Name,
                                                            typeof(SweptSaActiveDepInfo).Name,
                                                            "SigID"};
        #endregion

        #region Static data

        #endregion

        #region Static Members
        #endregion
    }

    /// <summary>
    /// This is the SweepTypeUI dependency class.
    /// 
    /// When unpreset:
    ///		SwpTypeUI = IF CAL:Any(SCAL:... any detectors that are active, not Rosc...) THEN SwpTypeUI@Limit(FFT) ELSE SwpTypeUI END
    /// </summary>
    public class SweepTypeUIDepInfo : DataObjDepInfo
    {
        #region Instance Data
        /// <summary>
        /// My SweepTypeUI Parameter (typed)
        /// </summary>
        private SweepTypeUIEnumParam _swpTypeUI;

        /// <summary>
        /// My SweepTypeHW Parameter (typed)
        /// </summary>
        private SweepTypeHWEnumParam _swpTypeHW;

        /// <summary>
        /// My SweepTypeMode Parameter (typed)
        /// </summary>
        private IBooleanParameter _swpTypeMode;

        /// <summary>
        /// Gate State
        /// </summary>
        private IBooleanParameter _gateState;

        /// <summary>
        /// Gate Method param.
        /// </summary>
        private IEnumParameter _gateMethod;

        /// <summary>
        /// Span - My Span Parameter (typed)
        /// </summary>
        private IFrequencyParameter _span;

        /// <summary>
        /// My EscTrackingEnabled Parameter (typed)
        /// </summary>
        private IBooleanParameter _escTrackingEnabled;

        /// <summary>
        /// My RF Preselector (typed)
        /// </summary>
        private IBooleanParameter _rfPreselector;

        /// <summary>
        /// My SigID Parameter 
        /// </summary>
        private IBooleanParameter _sigId;

        /// <summary>
        /// My AllowRfPreselFft Parameter (typed)
        /// </summary>
        private IBooleanParameter _allowRfPreselFft;

        /// <summary>
        /// My FFT tuning radiobutton
        /// </summary>
        private EnumMemberInfo _fftInfo;

        /// <summary>
        /// My Swept tuning radiobutton
        /// </summary>
        private EnumMemberInfo _swpInfo;

        /// <summary>
        /// My Normal tuning radiobutton
        /// </summary>
        private EnumMemberInfo _sweptInfo;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"> The data dictionary.
        /// </param>
        public SweepTypeUIDepInfo(IDataDictionary info) : base(info["SweepTypeUI"], info,
                                                                   s_superiors, typeof(SweepTypeUIDepInfo).Name)
        {
            // This object is a root of the dependency graph, so it must listen for direct user
            // touches.
            ConnectDataTouchedEvent(); // since always root, always need to connect
            _swpTypeUI = (SweepTypeUIEnumParam)_externalObj;
            // added for auto tuning
            _swpTypeHW = (SweepTypeHWEnumParam)_data["Sweep Type"];
            _swpTypeMode = _data.SafeGet<IBooleanParameter>("SweepTypeMode");

            _gateState = _data.SafeGet<IBooleanParameter>("GateState");
            _gateMethod = _data.SafeGet<IEnumParameter>("GateMethod");
            _span = _data.SafeGet<IFrequencyParameter>("Span");
            _rfPreselector = _data.SafeGet<IBooleanParameter>("EMIPreselectorState");
            _escTrackingEnabled = _data.SafeGet<IBooleanParameter>("SourceTrackingEnabled");
            _sigId = _data.SafeGet<IBooleanParameter>("SigID");
            // Member infos are cached once, and the enable flags and messages below act on these
            // shared objects.
            _fftInfo = _swpTypeUI.GetEnumMemberInfo(SweepTypeUI.FFT);
            _swpInfo = _swpTypeUI.GetEnumMemberInfo(SweepTypeUI.Swept);
            _sweptInfo = _swpTypeUI.GetEnumMemberInfo(SweepTypeUI.Normal);
            _allowRfPreselFft = _data.SafeGet<IBooleanParameter>("AllowRfPreselFft");
        }
        #endregion

        #region Calculation method
        /// <summary>
        /// Calculates and sets the value of the data object.  No touched parameters occur 
        /// in this method, unless a dependency class already exists for them.
        /// </summary>
        public override void FirstChange()
        {
            // reflect choice in SwpTypeMode.
            // don't allow hw acq mode to change directly from this dep
            // always go thru sweeptypemode dep to select proper hw sweep mode
            switch (_swpTypeUI.Value)
            {
                case SweepTypeUI.Normal:
                case SweepTypeUI.Swept:
                    // Choosing a concrete button always turns off auto mode. Hardware is written
                    // only when it differs.
                    _swpTypeMode.Value = false;

                    if (_swpTypeHW.Value != AcquisitionTech.Swept)
                    {
                        _swpTypeHW.Value = AcquisitionTech.Swept;
                    }
                    break;

                case SweepTypeUI.FFT:
                    _swpTypeMode.Value = false;

                    // Zero span cannot use FFT, so an FFT choice at zero span runs swept hardware
                    // while the UI still shows FFT.
                    if (_span.Value == 0.0)
                        // this if fixes the FFT swept not allowed when span=0. Basically
                        // this code acts as the swpTypeMode = auto code for the case
                        // span = 0.  The real fix for this is to allow swpTypeMode to be ON
                        // without restoring uew values.  This would mean changing preset so that
                        // when uew were restored upon preset, then mode wasn't pushed into auto.  this is
                        // a much larger effort and can't really be done safely at this point (maybe someday unless smarter).
                    {
                        if (_swpTypeHW.Value != AcquisitionTech.Swept)
                        {
                            _swpTypeHW.Value = AcquisitionTech.Swept;
                        }
                    }
                    else if (_swpTypeHW.Value != AcquisitionTech.FFT)
                    {
                        _swpTypeHW.Value = AcquisitionTech.FFT;
                    }
                    break;

                case SweepTypeUI.Auto: // added for auto tuning.
                    // Auto only switches mode on. The hardware choice is left to the sweep type
                    // dependency, which lists this class as a superior.
                    _swpTypeMode.Value = true;
                    break;
            }

        }

        /// <summary>
        /// Adjusts the value of the data object to ensure that the dependency is met.
        /// </summary>
        public override void Adjust()
        {

            base.Adjust();

            // Auto must re-assert auto mode on each adjust, since nothing else turns it back on.
            if (_swpTypeUI.Value == SweepTypeUI.Auto)
            {
                FirstChange();
            }

            // else if (CAL:Any(SCAL:... any detectors that are active, not Rosc...)
            if (StateHelpers.AnyEmiDetector(_data))
            {
                DisableFft(ApplicationResourceHelper.GetMessage(CommonResources.SweepTypeDisabledActiveEmiDet));
                return;
            }
            if (_gateState.Value)
            {   // Gating is on.
                GateMethod gateMethod = (GateMethod)_gateMethod.Value;
                // FFT gating is the one case that disables the swept buttons. LO and other gate
                // methods disable FFT instead.
                if (gateMethod == GateMethod.FFT)
                {
                    DisableSwept(ApplicationResourceHelper.GetMessage(CommonResources.GateFFTSweptUnSupported));
                    return;
                }
                else if (gateMethod == GateMethod.LO)
                {
                    DisableFft(ApplicationResourceHelper.GetMessage(CommonResources.SweptSaGateMethodSupport));
                    return;
                }
                else  // analog or video
                {
                    DisableFft(ApplicationResourceHelper.GetMessage(CommonResources.SweepTypeReasonGateAnalog));
                    return;
                }
            }
            if (_escTrackingEnabled.Value)
            {   // Track Preselector is on.
                DisableFft(ApplicationResourceHelper.GetMessage(CommonResources.SweepTypeReasonDenoisePreselTracking));
                return;
            }

            if (_sigId.Value)
            {
                DisableFft(ApplicationResourceHelper.GetMessage(CommonResources.SweepTypeDisabledSigid));
                return;
            }

            // The RF preselector blocks FFT only when the separate allow flag is off.
            if (_rfPreselector.Value && !_allowRfPreselFft.Value)
            {
                DisableFft(ApplicationResourceHelper.GetMessage( CommonResources.SweepTypeReasonRFPreselOn));
                return;
            }

            // When input power ranging is available, swept acquisition is disabled.
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                DisableSwept(ApplicationResourceHelper.GetMessage(CommonResources.MwPreampAttenuatorRange_SADisableSweepTypeNormalReason));
                return;
            }
            // Reached only when no restriction applies, so every button is enabled again.
            EnableAll();
        }

        #endregion

        #region Instance method
        private void EnableAll()
        {
            _fftInfo.Enabled = true;
            _swpInfo.Enabled = true;
            _sweptInfo.Enabled = true;
        }


        /// <summary>
        /// The message is set before disabling, so the reason is in place when the button becomes
        /// disabled. The other buttons are enabled again in case an earlier pass disabled them.
        /// </summary>
        private void DisableFft(string disableReason)
        {
            _fftInfo.DisabledErrorMessage = disableReason;
            _fftInfo.Enabled = false;
            _swpInfo.Enabled = true;
            _sweptInfo.Enabled = true;
        }

        /// <summary>
        /// Both the Swept and Normal buttons are disabled with the same reason, and FFT is enabled
        /// again.
        /// </summary>
        private void DisableSwept(string disableReason)
        {
            string reason = disableReason;

            _fftInfo.Enabled = true;
            _swpInfo.Enabled = false;
            _swpInfo.DisabledErrorMessage = reason;
            _sweptInfo.Enabled = false;
            _sweptInfo.DisabledErrorMessage = reason;
        }
        #endregion

        #region Instance Members
        #endregion

        #region Instance Fields

        #endregion
        #region Overridden methods
        #endregion

        #region Static methods
        /// <summary>
        /// Functions that can change the dependencies of this class.
        /// 
        /// Remember to add the new Dependency class to the Startup Order list in
        /// StartupOrder.cs
        /// </summary>
        private static String[] s_superiors = new String[] { typeof(DetectorDepInfo).Name, 
                                                            typeof(GateMethodDepInfo).Name, // GateMethod
                                                            typeof(GateStateDepInfo).Name, // GateState
                                                            typeof(EscTrackingEnabledDepInfo).Name, // gate control is a no dep.
                                                            typeof(RFPreselectorDepInfoSA).Name,
                                                            typeof(AllowRfPreselFftDepInfoSA).Name,
                                                            typeof(SweptSaActiveDepInfo).Name,
                                                            "SigID"};
        #endregion

        #region Static data

        #endregion

        #region Static Members
        #endregion

    }

    public class SweepTypeModeDepInfo : DataObjDepInfo
    {
        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"> The data dictionary.
        /// </param>
        public SweepTypeModeDepInfo(IDataDictionary info)
            : base(info["SweepTypeMode"], info, new Type[0], null)
        {
        }

        #endregion

    }

    public class SweepTypeRuleAutoDepInfo : DataObjDepInfo
    {
        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"> The data dictionary.
        /// </param>
        public SweepTypeRuleAutoDepInfo(IDataDictionary info)
            : base(info["SweepTypeRuleAuto"], info, new Type[0], null)
        {
        }

        #endregion

    }

    public class SweepTypeRuleDepInfo : DataObjDepInfo
    {
        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"> The data dictionary.
        /// </param>
        public SweepTypeRuleDepInfo(IDataDictionary info)
            : base(info["SweepTypeRule"], info, _superiors, null)
        {
            ConnectDataTouchedEvent();
        }
        #endregion

        #region Calculation methods
        /// <summary>
        /// Calculates and sets the value of the data object.  No touched parameters occur 
        /// in this method, unless a dependency class already exists for them.
        /// </summary>
        public override void FirstChange()
        {
            IBooleanParameter rule = _data.SafeGet<IBooleanParameter>("SweepTypeRuleAuto");
            // A direct change to the rule clears its auto flag, so Adjust stops forcing the rule
            // back to Auto.
            rule.Value = false;
        }

        /// <summary>
        /// Adjusts the value of the data object to ensure that the dependency is met.
        /// </summary>
        public override void Adjust()
        {
            IBooleanParameter rule = _data.SafeGet<IBooleanParameter>("SweepTypeRuleAuto");
            // While the auto flag is set, the rule is held at Auto. Otherwise the user's value is
            // kept.
            if (rule.Value)
            {
                _externalObj.Value = SwpTypeAutoRule.Auto;
            }
        }
        #endregion

        #region Static methods
        /// <summary>
        /// Functions that can change the dependencies of this class.
        /// 
        /// Remember to add the new Dependency class to the Startup Order list in
        /// StartupOrder.cs
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(SweepTypeRuleAutoDepInfo) };
        #endregion

    }

    public class FftPerSpanDepInfo : DataObjDepInfo
    {
        #region Instance Data
        private IFrequencyParameter _span = null;
        private IFrequencyParameter _width = null;
        private IIntParameter _fftPerSpan = null;
        private IBooleanParameter _auto = null;
        #endregion

        #region Constructor
        /// <summary>
        /// See Base class.
        /// </summary>
        /// <param name="info"> See DataDictionary for a description of this argument.
        /// </param>
        public FftPerSpanDepInfo(IDataDictionary info)
            : base(info["FftPerSpan"], info, _superiors, null)
        {
            // These parameters are looked up with direct casts, so a missing or mistyped entry
            // fails here at construction.
            _auto = (IBooleanParameter)info["FftWidthAuto"];
            _span = (IFrequencyParameter)info["Span"];
            _width = (IFrequencyParameter)info["FftWidth"];
            _fftPerSpan = (IIntParameter)_externalObj;
        }
        #endregion

        #region Overriden method
        /// <summary>
        /// First change.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            // Setting the segment count by hand takes FFT width out of auto, so the width written
            // below is not recomputed away.
            _auto.Value = false;

            double span = _span.Value;
            int fftPerSpan = _fftPerSpan.Value;
            // Average FFT width is span divided by the current segment count, e.g. 40 MHz over 4
            // segments gives 10 MHz. A zero segment count divides to infinity or NaN, which the
            // clamps below do not catch for NaN.
            double avgFftWidth = span / fftPerSpan;
            // Clamp the derived width into the width parameter's range before quantizing, so the
            // value written is always one the parameter accepts.
            if (avgFftWidth < _width.MinValue)
            {
                avgFftWidth = _width.MinValue;
            }
            if (avgFftWidth > _width.MaxValue)
            {
                avgFftWidth = _width.MaxValue;
            }
            // Quantizing can move the width slightly, which is why the segment count is derived
            // again from the stored width.
            avgFftWidth = _width.EntryQuantizer.AdjustValue(avgFftWidth);
            _width.Value = avgFftWidth;

            // The count is recomputed from the clamped and quantized width rather than kept, so
            // segments always cover the whole span. E.g. 40 MHz with a width quantized to 9 MHz
            // gives ceiling(4.44) = 5 segments.
            int newFftPerSpam = (int)Math.Ceiling(_span.Value / _width.Value);
            _fftPerSpan.Value = newFftPerSpam;
        }

        /// <summary>
        /// Adjust.
        /// </summary>
        public override void Adjust()
        {
            // Ceiling keeps the last partial segment, so span / width = 3.2 yields 4 segments.
            // Zero span yields 0. SetIfDifferent avoids touching the parameter when the count
            // already matches.
            int newFftPerSpan = (int)Math.Ceiling(_span.Value / _width.Value);
            ParamSetter.SetIfDifferent(_fftPerSpan, newFftPerSpan);
        }
        #endregion

        #region Static method
        /// <summary>
        /// Superior class list.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(FftWidthDepInfo), typeof(SpanDepInfo) };
        #endregion

    }
}
