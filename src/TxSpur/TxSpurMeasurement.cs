/*
 * Runs a GSM or EDGE transmit band spurious measurement by driving a MAC controller that sweeps up
 * to four frequency regions and returns per-region worst-spur data. The constructor picks the
 * format from the measurement name, builds the controller, marker handler, SCPI read/fetch
 * handlers and serializer, then Initialize creates parameters, caches references, wires
 * dependencies and subscribes to events. Each run goes PrepareResources, OnSetup, OnAcquisition,
 * MacExecuteDone, OnProcessResults and OnMeasureCompleted. OnProcessResults publishes into the
 * shared m_traceArray slots 0 to 12 under SyncRoot. m_isAborted is set by OnAbort and cleared by
 * OnSetup, and while it is set processing is skipped.
 */
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InternalSource;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.MAC;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using InstConfiguration;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements.TxSpur
{
    /// <summary>
    /// The class is registered as the ICommonMarkerDataHandler implementer, but its one member from
    /// that interface, GetMarkerAbsYPosition, only forwards to m_markerDataHandler.
    /// </summary>
    public class TxSpurMeasurement : MeasurementBase, ICommonMarkerDataHandler
    {
        /// <summary>
        /// Set once in the constructor from the measurement name and exposed through Format.
        /// </summary>
        private MeasFormat m_measFormat;
        private Hashtable m_platformDB;
        /// <summary>
        /// Holds the region setup arrays copied in by OnSetup and the per-region results read back
        /// after acquisition; Dispose disposes it and then nulls it.
        /// </summary>
        private TxSpurMacControl m_txSpurMacControl;
        private TxSpurMarkerDataHandler m_markerDataHandler;

        // starting parameters, these are available when overallMeasStart is called
        private IFrequencyParameter m_centerFrequency;
        /// <summary>
        /// These parameter references stay null until GetObjectReference runs inside Initialize, so
        /// members that read them, such as CenterFreq, depend on the constructor having finished.
        /// </summary>
        private IFrequencyParameter m_span;
        private IDoubleParameter m_limit;
        private IEnumParameter m_limitType;
        /// <summary>
        /// May come back null when the parameter set has no noise corrections; the dependency
        /// wiring checks for that before adding NoiseCorrectionDepInfo.
        /// </summary>
        private IOnOffParameter m_noiseFloorExtension;

        // ending parameters- these are readied at the end of processResults for placement
        // on XML Layer.
        private SAListParameterArray<double> m_traceArray;
        /// <summary>
        /// After processing holds three values for the worst region: spur offset in MHz, delta to
        /// limit, and delta to carrier. CheckPassFail reads slot 1.
        /// </summary>
        private ArraySegmentEx<double> m_scalarResults = new ArraySegmentEx<double>();
        /// <summary>
        /// Sized to 18 but filled as slot 0 = average power plus three values per region at 3i+1 to
        /// 3i+3, so region 2 uses slots 7, 8 and 9. Slots from 13 up keep the -999 written by
        /// OnSetup.
        /// </summary>
        private ArraySegmentEx<double> m_regionSpurResults = new ArraySegmentEx<double>();
        /// <summary>
        /// Holds 1001 points, and SetTraceResults sets every one of them to the controller's
        /// absolute limit value, so the limit is a flat line.
        /// </summary>
        private ArraySegmentEx<double> m_upperLimitTrace = new ArraySegmentEx<double>();
        /// <summary>
        /// Marked volatile because other threads may read it. It is cleared in PrepareResources and
        /// set at the end of OnProcessResults.
        /// </summary>
        private volatile bool m_resultsUpdated;
        /// <summary>
        /// Set false in OnSetup and set true after a completed measurement when Y auto scale is on,
        /// to trigger a rescale.
        /// </summary>
        private IBooleanParameter m_restartAutoScale;

        // new Reference to the DiagAcqParam subfactory
        private DiagAcqParamEventHandlers m_diagAcqParamEvents;

        // const for case when channel center freq equals to 925MHz
        // for this channel the center freq should be 924.75MHz
        private const double RGSM_SPECIAL_CHANNEL = 925000000.0;
        private PreselectorParamEvents _preselectorEvents;
        /// <summary>
        /// Starts true so OnProcessResults does nothing before the first OnSetup. OnAbort sets it
        /// again so a late processing call after an abort publishes nothing.
        /// </summary>
        private volatile bool m_isAborted = true;
        /// <summary>
        /// Only given a value ("TSPur") for the EDGE variant under Touch UI. Otherwise it stays
        /// null and is passed as such to the factories in CreateStateObjects.
        /// </summary>
        private string _measAliasNode = null;
        private readonly ArrayList _measReadFetchAlias = new ArrayList();

        /// <summary>
        /// The name "ETSPur" selects the EDGE variant and any other name selects GSM. The MAC
        /// controller, marker handler and alias node must exist before Initialize, because
        /// Initialize calls m_markerDataHandler.Initialize and the factories read _measAliasNode.
        /// </summary>
        public TxSpurMeasurement(string name, IApplication parent, Xsa.Measurement.Core.IMeasConfig measurementConfig)
            :base(name, parent, measurementConfig)
        {
            // String equality here is exact and case-sensitive, so "etspur" would build the GSM
            // variant.
            if (name == "ETSPur")
            {
                ScpiName = "ETSPur";
                DisplayName = "EDGE|Tx Band Spur";
                HelpContext = 12036; 

                // instantiate the mac controller
                m_txSpurMacControl = new TxSpurMacControl(this, MeasFormat.EDGE);
                // ConstructRelationWithMac registers the same observer again later, in addition to
                // this call.
                m_txSpurMacControl.AddParentArrayManagerObserver(ArrayManagerObserver);
                m_measFormat = MeasFormat.EDGE;

                // SCPI ALIAS for Touch UI (Phase IV 'B')
                if (EnumUtils.IsTouchUI)
                {
                    _measAliasNode = "TSPur";
                    _scpiAliasNames.Add(_measAliasNode);
                }
            }
            else
            {
                ScpiName = "TSPur";
                DisplayName = "GMSK|Tx Band Spur";
                HelpContext = 15534;

                // instantiate the mac controller
                m_txSpurMacControl = new TxSpurMacControl(this, MeasFormat.GSM);
                m_txSpurMacControl.AddParentArrayManagerObserver(ArrayManagerObserver);
                m_measFormat = MeasFormat.GSM;
            }

            // instatiate the marker data handler, and register it
            m_markerDataHandler = new TxSpurMarkerDataHandler(12, DataDictionary);
            // Lookups of ICommonMarkerDataHandler through the interface dictionary get the handler
            // object, not this measurement.
            InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), m_markerDataHandler);
            // The casts throw if parent is not an IDataContainer or if the entry is not a
            // Hashtable.
            m_platformDB = (Hashtable)((IDataContainer)parent).DataDictionary["PlatformDatabase"];

            // initialize based on aborted
            m_isAborted = true;
            // Runs only after every field above is set; see the constructor comment for which
            // fields it needs.
            this.Initialize();

            // Meas Read & Fetch
            _measReadFetch = new MeasReadFetch(ScpiName, 13, true, new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));

            // For Touch UI (PhaseIV 'A')
            if (EnumUtils.IsTouchUI)
            {
                // Each alias gets its own MeasReadFetch that shares the same data delegate, so
                // primary and alias queries return the same values.
                foreach (string alias in ScpiAliasNames)
                {
                    _measReadFetchAlias.Add(new MeasReadFetch(
                        alias,
                        13,
                        true,
                        new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData)));
                }
            }

            // this is responsible for serializing the state of measurement
            var ser = new TxSpurMeasResultSerializer(SyncRoot, DataDictionary, parent.ApplicationInfo.ScpiName, ScpiName, this);
            DataSerializers.Add(DataContainerType.xmlOADataType, ser);
        }

        /// <summary>
        /// These capacities must cover the sizes OnSetup later passes to Resize: 3, 18 and 1001.
        /// </summary>
        protected override void OnAllocateArraySegments(object sender, EventArgs args)
        {
            base.OnAllocateArraySegments(sender, args);
            // Allocate arrays here.
            AllocSegment(m_scalarResults, 3);
            AllocSegment(m_regionSpurResults, 18);
            AllocSegment(m_upperLimitTrace, 1001);
        }

        /// <summary>
        /// The order matters. Factories must create the parameters before GetObjectReference looks
        /// them up, and the dependency resolver and events use the cached references such as m_span
        /// and m_centerFrequency.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            String title;
            //initialize VSA stuff
            if (ScpiName.Equals("ETSPur"))
            {
                title = "EDGE Tx Band Spur";
            }
            else
            {
                title = "GMSK Tx Band Spur";
            }
            _viewAdapter.InitializeDisplayTitle(title, MeasurementViewAdapter.DisplayTitleScpi.caption);

            CreateStateObjects();
            GetObjectReference();
            m_markerDataHandler.Initialize();
            InitalizeDependencyResolver();
            InitializeEvents();
        }

        /// <summary>
        /// The controller reference is nulled whether or not disposing is true, but it is only
        /// disposed on the disposing path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_txSpurMacControl != null) { m_txSpurMacControl.Dispose(); }
            }
            m_txSpurMacControl = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gives the controller a fresh MacFactory and the application name. The controller must
        /// already exist, so this is only valid after construction and before Dispose.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            MacFactory macFactory = MacMetaFactory.Create();
            m_txSpurMacControl.AddParentArrayManagerObserver(ArrayManagerObserver);
            m_txSpurMacControl.Initialize(null, macFactory, appName);
        }
        /// <summary>
        /// Instantiate all the state objects. Called from the initialize method.
        /// </summary>
        private void CreateStateObjects()
        {
            // The manager is disposed at the end of this method, after every factory has been
            // added.
            StateFactoryManager ufl = new StateFactoryManager(base.DataDictionary, base.ScpiExtender);
            ufl.Add(new GsmModeParamFactory(this), true);
            ufl.Add(new AttenParamFactory(base.DataDictionary), true);
            ufl.Add(new FeGainStateFactory(base.DataDictionary), true);
            ufl.Add(new PreselectorParamStateFactory(base.DataDictionary), true);
            _preselectorEvents = new PreselectorParamEvents(base.DataDictionary, base.EventsManager);
            ufl.Add(new DiagAcqParamFactory(base.DataDictionary, ScpiName, _measAliasNode), true);
            m_diagAcqParamEvents = new DiagAcqParamEventHandlers(base.DataDictionary, base.ScpiName);
            ufl.Add(new AverageStateFactory(base.DataDictionary, ScpiName, _measAliasNode), true);
            ufl.Add(new ParamStateFactory(base.DataDictionary, ScpiName, _measAliasNode), true);
            ufl.Add(new ResultStateFactory(), true);
            ufl.Add(new DisplayStateFactory(this.DataDictionary, base.ScpiName, _measAliasNode), true);
            ufl.Add(new MarkerStateFactory(this, base.ScpiName, m_markerDataHandler, _measAliasNode), true);
            ufl.Add(new MicrowavePathStateFactory(base.DataDictionary), true);
            ufl.Add(new DetectorParamFactory(ScpiName, _measAliasNode), true);
            // Disposed only after the last Add, so all factories are registered before the manager
            // is released.
            ufl.Dispose();

            // The detector is reset to NORMAL whenever state objects are created, whatever value
            // it held before.
            IEnumParameter detectorEP = DataDictionary.SafeGet<IEnumParameter>("Detector");
            detectorEP.DefaultValue = DetectorOption.NORMAL;
            detectorEP.Value = detectorEP.DefaultValue;
            // remove detector from UI and measurement if not unlock GSM license
            if (!GsmCommonUtilities.IsLicensed(GSMType.OPT017))
            {
                IBooleanParameter detectorAutoBP = DataDictionary.SafeGet<IBooleanParameter>("Detector Auto");
                detectorAutoBP.DefaultValue = false;
                detectorAutoBP.Value = detectorAutoBP.DefaultValue;

                ScpiTable.Remove(detectorAutoBP);
                ScpiTable.Remove(detectorEP);
            }
        }

        /// <summary>
        /// The casts throw if a stored parameter has a different type than expected here.
        /// </summary>
        private void GetObjectReference()
        {
            m_centerFrequency = (IFrequencyParameter)DataDictionary.SafeGet("Center Frequency");
            m_span = (IFrequencyParameter)DataDictionary.SafeGet("Span");
            m_limit = (IDoubleParameter)DataDictionary.SafeGet("SetupLimitValue");
            m_limitType = (IEnumParameter)DataDictionary.SafeGet("SetupLimitValueType");
            m_traceArray = DataDictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_restartAutoScale = (IBooleanParameter)DataDictionary.SafeGet("RestartAutoScale");
            m_noiseFloorExtension = DataDictionary.SafeGet<IOnOffParameter>("NoiseCorrections");
        }

        /// <summary>
        /// Registers every dependency rule, then builds one GeneralAbortAndRestartDepInfo over a
        /// list of rule names so that changes to those settings abort and restart the measurement.
        /// DependencyResolver.Init runs last, after all Adds.
        /// </summary>
        private void InitalizeDependencyResolver()
        {
            //attenuation dependencies for TxSpur
            AttenParamFactory.AddAttenDepInfos(DataDictionary, this.DependencyResolver, m_span, new Type[] { typeof(GsmCenterFrequencyDepInfo), typeof(InternalPreampOnOffDepInfo) },
                new Type[] { typeof(GsmCenterFrequencyDepInfo), typeof(ElecAttenOnDepInfo) });
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, m_span);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(base.DataDictionary, base.DependencyResolver, this, true);

            //new liner 26.4+ dependency
            if (IoUtils.FeGainAvailable())
            {
                FeGainStateFactory.AddFeGainDepInfo(_dataDictionary, DependencyResolver);
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(_dataDictionary, DependencyResolver, this);
            }

            DependencyResolver.Add(new AvgTypeDepInfo(DataDictionary));
            DependencyResolver.Add(new TraceTypeDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleDivDepInfo(DataDictionary));
            DependencyResolver.Add(new YScalingDepInfo(DataDictionary));
            DependencyResolver.Add(new RestartAutoScaleDepInfo(DataDictionary));
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));

            // register SignalInputDepInfo to RF Signal Input
            IEnumParameter signalInput = (IEnumParameter)DataDictionary.SafeGet("RF Signal Input");
            IEnumParameter inputCoupling = (IEnumParameter)DataDictionary.SafeGet("Input Coupling");
            // The string names given to these instigation rules are the same strings listed in
            // restartDepList below.
            DependencyResolver.Add(new InstigationDepInfo(signalInput, "SignalInputDepInfo"));
            DependencyResolver.Add(new InstigationDepInfo(inputCoupling, "InputCouplingDepInfo"));

            // if ifgainauto on, do measurement base on result of ifgainstate
            IBooleanParameter ifGainAuto = (IBooleanParameter)DataDictionary.SafeGet("IFGainAuto");
            IBooleanParameter ifGain = (IBooleanParameter)DataDictionary.SafeGet("IFGain");
            IBooleanParameter internalPreampState = (IBooleanParameter)DataDictionary.SafeGet("Internal Preamp");
            IRelativeAmplitudeParameter totalAtten = (IRelativeAmplitudeParameter)DataDictionary.SafeGet("TotalAtten");
            DependencyResolver.Add(new IfGainAutoManDepInfo(ifGainAuto));
            // The IF gain state rule takes attenuation, preamp state, center frequency and span as
            // inputs, so a change to any of them can re-evaluate IF gain.
            DependencyResolver.Add(new IfGainStateDepInfo(ifGain, ifGainAuto, totalAtten, internalPreampState, m_centerFrequency, m_span));

            //ext gain dependency for TxSpur
            DependencyResolver.Add(new ExtGainBtsDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtGainMsDepInfo(DataDictionary));
            // ExtGainAbortAndRestartDepInfo is tied to the two external gain rules just above and
            // is passed this measurement.
            DependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, true,
                new Type[] { typeof(ExtGainBtsDepInfo), typeof(ExtGainMsDepInfo) }));

            //preselector dependency
            IFrequencyParameter preselAdjFreq = (IFrequencyParameter)DataDictionary.SafeGet("Preselector Adjust");
            DependencyResolver.Add(new InstigationDepInfo(preselAdjFreq, "PreselAdjustDepInfo"));
            DependencyResolver.Add(new PureSuperiorCenterFrequencyDepInfo(m_centerFrequency));

            // Calculates whether Band Should be 0.
            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, m_span, typeof(PureSuperiorCenterFrequencyDepInfo)));
            //Microwave path control
            Type[] suppressDep = { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(PureSuperiorCenterFrequencyDepInfo) };
            MicrowavePathStateUtility.AddMACSpecificDepInfos(this.DependencyResolver, this, null, true, true, new LowBandSwitchBypassCFSpanDepInfo(DataDictionary, suppressDep));

            // ReferenceOscillator dependency
            DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));

            //Frequency Band related
            DependencyResolver.Add(new RadioBandDepInfo(DataDictionary));
            DependencyResolver.Add(new FreqBMTchDepInfo(DataDictionary));
            DependencyResolver.Add(new RadioDeviceDepInfo(DataDictionary));
            DependencyResolver.Add(new TxBandCustomDepInfo(DataDictionary));
            DependencyResolver.Add(new TxBandCustomRangeDepInfo(DataDictionary));

            DependencyResolver.Add(new BandFreqDepInfo(DataDictionary, this, MessageService));

            // Instigation DeInfo for averaging parameters
            IBooleanParameter avgState = (IBooleanParameter)DataDictionary.SafeGet("Average State");
            // Each averaging setting gets a named instigation rule, and each of those names also
            // appears in the restart list.
            DependencyResolver.Add(new InstigationDepInfo(avgState, "AverageStateDepInfo"));
            IIntParameter avgNum = (IIntParameter)DataDictionary.SafeGet("Average Number");
            DependencyResolver.Add(new InstigationDepInfo(avgNum, "AverageNumberDepInfo"));
            IEnumParameter avgMode = (IEnumParameter)DataDictionary.SafeGet("Average Mode");
            DependencyResolver.Add(new InstigationDepInfo(avgMode, "AverageModeDepInfo"));
            IEnumParameter avgType = (IEnumParameter)DataDictionary.SafeGet("SetupAverageType");
            DependencyResolver.Add(new InstigationDepInfo(avgType, "AverageTypeDepInfo"));

            // Instigation Dependency for the measurement type
            IEnumParameter spurMeasType = (IEnumParameter)DataDictionary.SafeGet("SetupMeasType");
            DependencyResolver.Add(new InstigationDepInfo(spurMeasType, "MeasTypeDepInfo"));

            // PureSuperiorDepInfo for Bts Class
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "BtsClass", false));
            // for detector auto instigator
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Detector Auto", false));
            DependencyResolver.Add(new DetectorDepInfo(this.DataDictionary));

            // for setup limit instigators
            DependencyResolver.Add(new InstigationDepInfo(m_limit, "LimitDepInfo"));
            DependencyResolver.Add(new InstigationDepInfo(m_limitType, "LimitTypeDepInfo"));
            // Entries are either rule type names or the instigation names given above, so renaming
            // a rule or its string means changing this list to match.
            string[] restartDepList = new string[]
            {
                typeof(GsmCenterFrequencyDepInfo).Name ,
                typeof(IfGainAutoManDepInfo).Name,  
                typeof(IfGainStateDepInfo).Name,
                typeof(InternalPreampOnOffDepInfo).Name, 
                typeof(InternalPreampBandDepInfo).Name, 
                "PreselAdjustDepInfo",
                typeof(RefOscDepInfo).Name,
                typeof(ExtFreqRefDepInfo).Name,
                "SignalInputDepInfo",
                "InputCouplingDepInfo",
                "AverageStateDepInfo",
                "AverageNumberDepInfo",
                "AverageModeDepInfo",
                "AverageTypeDepInfo",
                "MeasTypeDepInfo",
                typeof(MicrowavePathControlDepInfo).Name,
                typeof(TxBandCustomDepInfo).Name,
                typeof(TxBandCustomRangeDepInfo).Name,
                typeof(DetectorDepInfo).Name,
                "LimitDepInfo",
                "LimitTypeDepInfo",
            };

            ArrayList restartList = new ArrayList(restartDepList);
            // The noise correction rule and its restart entry are added only when the
            // NoiseCorrections parameter was found.
            if (m_noiseFloorExtension != null)
            {
                DependencyResolver.Add(new NoiseCorrectionDepInfo(DataDictionary));
                restartList.Add(typeof(NoiseCorrectionDepInfo).Name);
            }

            // Dependency For View state 
            IEnumParameter viewSwitch = (IEnumParameter)DataDictionary.SafeGet("ViewSwitch");
            IIntParameter viewNum = (IIntParameter)DataDictionary.SafeGet("ViewSwitchNum");
            // The enum and numeric view selectors each get a rule that is given the other
            // parameter.
            DependencyResolver.Add(new ViewEnumDepInfo(viewSwitch, viewNum));
            DependencyResolver.Add(new ViewNumDepInfo(viewNum, viewSwitch));
            DependencyResolver.Add(new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>("ViewSwitch"), "ScpiViewSwitchDepInfo"));
            // The name of view state display when changing to different view.
            Dictionary<Enum, string> viewNameTable = new Dictionary<Enum, string>() {
                {ViewSelection.WorstSegment, "TxBandSpurWorstSegmentView"},
                {ViewSelection.LowermostSegment, "TxBandSpurLowermostSegmentView"},
                {ViewSelection.LowerAdjacentSegment, "TxBandSpurLowerAdjacentSegmentView"},
                {ViewSelection.UpperAdjacentSegment, "TxBandSpurUpperAdjacentSegmentView"},
                {ViewSelection.UppermostSegment, "TxBandSpurUppermostSegmentView"},
                {ViewSelection.AllSegments, "TxBandSpurFullSegmentView"}
            };
            DependencyResolver.Add(new WpfSimpleViewSwitchDepInfo(DataDictionary, "ScpiViewSwitchDepInfo")
            {
                Measinfo = MeasurementInfo,
                ViewSwitchDataKey = "ViewSwitch",
                ViewNameTable = viewNameTable
            });

            // gsm restart dependency    
            GsmModeDepFactory.AddDeps(DependencyResolver, DataDictionary);
            // The GSM mode restart names are appended last, so one GeneralAbortAndRestartDepInfo
            // covers both sets of names.
            restartList.AddRange(GsmModeParamFactory.GsmRestartDepInfoNameList);
            DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, restartList.ToArray(typeof(string)) as string[]));

            // init
            DependencyResolver.Init();
        }

        private void InitializeEvents()
        {
            // CounterSurpassed switches the controller from the setup-time FULL type to the user's
            // measurement type.
            CounterSurpassed += TxSpurMeasurement_CounterSurpassed;
            // subscribe to the event handler
            SubscribeToFrequencyChangeEvents(this.m_centerFrequency, this.m_span);
            
            // Non-primary eventhandler for optimize mechanical attenuation
            // Only able to get notified by TouchUI
            IEnumParameter parameter = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            // Not every parameter set has this parameter, so the handler is attached only when it
            // exists.
            if (parameter != null)
            {
                parameter.DataTouched += optAttenMinClip_DataTouched;
            }
        }

        /// <summary>
        /// Results are marked not updated and every result array is shrunk to zero length, so
        /// nothing from a previous run can be published before OnSetup sizes them again.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
            ResultsUpdated = false;
            m_txSpurMacControl.PrepareResources();

            m_scalarResults.Resize(0);
            m_regionSpurResults.Resize(0);
            m_upperLimitTrace.Resize(0);
        }

        public override void ReleaseResources()
        {
            m_txSpurMacControl.ReleaseResources();
            base.ReleaseResources();
        }

        /// <summary>
        /// Runs before each acquisition. It clears the abort flag, resets results to -999, loads
        /// the region setup into the controller, and then calls the controller's Setup last, after
        /// all inputs are in place.
        /// </summary>
        protected override void OnSetup()
        {
            m_isAborted = false;
            // Resize arrays here.
            m_scalarResults.Resize(3);
            m_regionSpurResults.Resize(18);
            m_upperLimitTrace.Resize(1001);

            //force the results to be -999, represents NULL in SCPI
            initDoubleArray(m_scalarResults, -999D);
            initDoubleArray(m_regionSpurResults, -999D);
            initDoubleArray(m_upperLimitTrace, -999D);


            //setup the range states
            IListParameter spurState = (IListParameter)DataDictionary.SafeGet("SetupSpurRegionState");
            IListParameter spurStart = (IListParameter)DataDictionary.SafeGet("SetupSpurStartFreqList");
            IListParameter spurStop = (IListParameter)DataDictionary.SafeGet("SetupSpurStopFreqList");

            spurState.Value.CopyTo(m_txSpurMacControl.OffsetStateArray, 0);
            spurStart.Value.CopyTo(m_txSpurMacControl.SpurStartFreq, 0);
            spurStop.Value.CopyTo(m_txSpurMacControl.SpurStopFreq, 0);

            IListParameter spurRbw = (IListParameter)DataDictionary.SafeGet("SetupSpurRbwList");
            IListParameter spurVbw = (IListParameter)DataDictionary.SafeGet("SetupSpurVbwList");
            IListParameter spurSweepTime = (IListParameter)DataDictionary.SafeGet("SetupSpurSweepTimeList");

            spurRbw.Value.CopyTo(m_txSpurMacControl.SpurRbw, 0);
            spurVbw.Value.CopyTo(m_txSpurMacControl.SpurVbw, 0);
            spurSweepTime.Value.CopyTo(m_txSpurMacControl.SpurSweepTime, 0);

            // Active regions plus one. For example, three enabled regions give 4 set points.
            NumSetPoints.Value = m_txSpurMacControl.NumOfActiveRegions() + 1;

            // update measurement type
            m_txSpurMacControl.SpurMeasType = MeasType.FULL;

            // update AbsLimitvalue and AbsLImitvalueType
            this.UpdateLimitParams();

            // call setup here for the mac controller
            m_txSpurMacControl.Setup();

            // set restartAutoScale to false
            m_restartAutoScale.Value = false;
        }

        /// <summary>
        /// Hands off to the controller. Completion comes back through MacExecuteDone rather than
        /// through a return value.
        /// </summary>
        protected override void OnAcquisition()
        {
            m_txSpurMacControl.Execute();
        }

        /// <summary>
        /// Called by the controller when execution ends. It raises MAC_DONE so the state machine
        /// moves on to result processing.
        /// </summary>
        public void MacExecuteDone()
        {
            SignalMeasControlEv(MeasControlEv.MAC_DONE);
        }

        /// <summary>
        /// Publishes results only when the run was not aborted. The three steps run under SyncRoot
        /// in this order because SetScalarResults writes m_scalarResults[1], which CheckPassFail
        /// then reads.
        /// </summary>
        protected override void OnProcessResults()
        {
            if (m_isAborted) { return; }
            lock (SyncRoot)
            {
                SetScalarResults();
                SetTraceResults();

                CheckPassFail();

            }
            m_resultsUpdated = true;
            // Marks markers as needing an update once new results are in place.
            _dirtyMarker.Value = false;
        }

        /// <summary>
        /// After a full sweep the view jumps to the worst region. Otherwise the controller examines
        /// the region shown in the current view.
        /// </summary>
        protected override void OnMeasureCompleted(object sender, EventArgs e)
        {
            base.OnMeasureCompleted(sender, e);

            //at the end of a full sweep, switch to worst segment
            if (m_txSpurMacControl.SpurMeasType == MeasType.FULL)
            {
                IIntParameter worstIndex = (IIntParameter)DataDictionary.SafeGet("ResWorstRegionIndex");
                // The worst region index 0 to 3 is mapped to a view enum by SwitchView.
                SwitchView(worstIndex.Value);
            }
            else
            {
                IEnumParameter viewSelection = (IEnumParameter)DataDictionary.SafeGet("ViewSelection");
                // The current view value is turned into the controller's range index for the
                // region to examine next.
                m_txSpurMacControl.ExamRegion = m_txSpurMacControl.GetRangeArrayIndex((int)viewSelection.Value);
                SwitchView((int)viewSelection.Value);

            }

            // Restart autoscale to update scale
            IBooleanParameter yAutoScale = (IBooleanParameter)DataDictionary.SafeGet("YAutoScale");
            if (yAutoScale.Value)
            {
                m_restartAutoScale.Value = true;
            }
        }

        /// <summary>
        /// The flag is set before the controller is aborted, so any processing call that still
        /// arrives finds it set and returns.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            m_isAborted = true;
            m_txSpurMacControl.Abort();
        }

        //implementation for AMEAS
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
        {
            bool isPeakTrace;
            xMagnifier = getXmagnifire(index);
            isComplex = false;

            isPeakTrace = false;

            if (index >= 2 &&
                index <= 11)
            {
                isPeakTrace = true;
            }

            return isPeakTrace;
        }

        // temp var used for CalcDataPeak(...)
        private double[] m_tempCalcDataPeakTrace;

        /// <summary>
        /// The trace is copied into a reused buffer, peaks are found, and each peak x value is
        /// shifted by the region start. The result holds the peak count at data[0], and the loop
        /// treats data[2i+2] as the x of peak i.
        /// </summary>
        protected override ListValue CalcDataPeak(int index, double threshold, double excursion, CalcDataPeakType peakType, CalcDataPeakLineType lineType, ListValue trace, double xMagnifier, bool isComplex)
        {
            // A new buffer is made only when none exists or the trace length has changed.
            // Otherwise the existing buffer is refilled element by element.
            if (m_tempCalcDataPeakTrace == null || m_tempCalcDataPeakTrace.Length != trace.Length)
                m_tempCalcDataPeakTrace = (double[])trace.ToArray();
            else
            {
                for (int i = 0; i < trace.Length; i++)
                    m_tempCalcDataPeakTrace[i] = Convert.ToDouble(trace[i]);
            }
            double[] data = CalcCompPeakMethod.ExecPeaks(threshold, excursion, peakType, m_tempCalcDataPeakTrace, m_tempCalcDataPeakTrace.Length, xMagnifier, isComplex);
            int numPeaks = (int)data[0];
            double xOffset = getXoffset(index);

            // For example, with numPeaks = 2, data[2] and data[4] are shifted.
            for (int i = 0; i < numPeaks; i++)
            {
                data[(i * 2) + 2] += xOffset; // add xOffset
            }

            return new ListValue(data);
        }

        /// <summary>
        /// Returns the region width divided by 1000 for the trace index. Indices 2 and 3 use the
        /// viewed region, 4 to 11 map in pairs to regions 0 to 3, and any other index gives 1. For
        /// example, start 935e6 and stop 960e6 give 25000.
        /// </summary>
        private double getXmagnifire(int index)
        {
            double mag = 1;
            double adjustment = 1000; // no need to worry about this number since we base on the result
            IEnumParameter viewSelection = (IEnumParameter)DataDictionary.SafeGet("ViewSelection");
            switch (index)
            {
                case 2:
                case 3:
                    mag = (m_txSpurMacControl.SpurStopFreq[(int)viewSelection.Value] - m_txSpurMacControl.SpurStartFreq[(int)viewSelection.Value]) / adjustment;
                    break;
                case 4:
                case 5:
                    mag = (m_txSpurMacControl.SpurStopFreq[0] - m_txSpurMacControl.SpurStartFreq[0]) / adjustment;
                    break;
                case 6:
                case 7:
                    mag = (m_txSpurMacControl.SpurStopFreq[1] - m_txSpurMacControl.SpurStartFreq[1]) / adjustment;
                    break;
                case 8:
                case 9:
                    mag = (m_txSpurMacControl.SpurStopFreq[2] - m_txSpurMacControl.SpurStartFreq[2]) / adjustment;
                    break;
                case 10:
                case 11:
                    mag = (m_txSpurMacControl.SpurStopFreq[3] - m_txSpurMacControl.SpurStartFreq[3]) / adjustment;
                    break;
                default:
                    mag = 1;
                    break;
            }
            return mag;
        }



        /// <summary>
        /// Uses the same index-to-region mapping as getXmagnifire and returns that region's start
        /// frequency. Any other index gives 0.
        /// </summary>
        private double getXoffset(int index)
        {
            double offset;
            IEnumParameter viewSelection = (IEnumParameter)DataDictionary.SafeGet("ViewSelection");
            switch (index)
            {
                case 2:
                case 3:
                    offset = m_txSpurMacControl.SpurStartFreq[(int)viewSelection.Value];
                    break;
                case 4:
                case 5:
                    offset = m_txSpurMacControl.SpurStartFreq[0];
                    break;
                case 6:
                case 7:
                    offset = m_txSpurMacControl.SpurStartFreq[1];
                    break;
                case 8:
                case 9:
                    offset = m_txSpurMacControl.SpurStartFreq[2];
                    break;
                case 10:
                case 11:
                    offset = m_txSpurMacControl.SpurStartFreq[3];
                    break;
                default:
                    offset = 0;
                    break;
            }
            return offset;
        }

        /// <summary>
        /// Under Touch UI, the alias read/fetch handlers are wired to the MEASure, READ and FETCh
        /// commands as well.
        /// </summary>
        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);
            if (EnumUtils.IsTouchUI)
            {
                GsmCommonUtilities.SetMeasReadFetchDelegates(theTree, _measReadFetchAlias,
                    new ScpiListQuery.ListNumericSuffixQueryDelegate(MeasCommand),
                    new ScpiListQuery.ListNumericSuffixQueryDelegate(ReadCommand),
                    new ScpiListQuery.ListNumericSuffixQueryDelegate(FetchCommand)
                    );
            }
        }

        /// <summary>
        /// Picks the region with the highest worst-spur amplitude. The comparison is strict, so on
        /// a tie the lower index wins, and with an empty array region 0 is used. For example,
        /// amplitudes -70, -55, -55, -80 select region 1.
        /// </summary>
        private void SetScalarResults()
        {

            //Atomic set
            int worstRegion = 0;
            double tempWorstAmpl = double.MinValue;
            for (int i = 0; i < m_txSpurMacControl.WorstSpurAmpl.Length; i++)
            {
                if (tempWorstAmpl < m_txSpurMacControl.WorstSpurAmpl[i])
                {
                    tempWorstAmpl = m_txSpurMacControl.WorstSpurAmpl[i];
                    worstRegion = i;
                }
            }

            IIntParameter worstIndexEp = (IIntParameter)DataDictionary.SafeGet("ResWorstRegionIndex");
            // OnMeasureCompleted and the CounterSurpassed handler read this index later.
            worstIndexEp.Value = worstRegion;

            // The offset frequency is scaled from Hz to MHz.
            m_scalarResults[0] =
                m_txSpurMacControl.WorstSpurOffsFreq[worstRegion] / 1e6;
            m_scalarResults[1] =
                m_txSpurMacControl.WorstSpurDeltaLimit[worstRegion];
            m_scalarResults[2] =
                m_txSpurMacControl.WorstSpurDeltaCarrier[worstRegion];

            // for scpi fetch result
            m_traceArray[1].Value = m_scalarResults.GetSAListValue<double>();


            IDoubleParameter resultMeanPower = (IDoubleParameter)DataDictionary.SafeGet("ResMeanPower");
            resultMeanPower.Value = m_txSpurMacControl.AvgPower;

            // The full per-region arrays are published as list parameters, alongside the
            // worst-region summary.
            IListParameter worstAmpl = (IListParameter)DataDictionary.SafeGet("ResWorstSpurAmpl");
            worstAmpl.Value = (ListValue)m_txSpurMacControl.WorstSpurAmpl.GetSAListValue<double>();

            IListParameter worstOff = (IListParameter)DataDictionary.SafeGet("ResWorstSpurFreqOffset");
            worstOff.Value = (ListValue)m_txSpurMacControl.WorstSpurOffsFreq.GetSAListValue<double>();

            IListParameter worstLimit = (IListParameter)DataDictionary.SafeGet("ResWorstSpurDeltaLimit");
            worstLimit.Value = (ListValue)m_txSpurMacControl.WorstSpurDeltaLimit.GetSAListValue<double>();

            IListParameter worstSC = (IListParameter)DataDictionary.SafeGet("ResWorstSpurDeltaCarrier");
            worstSC.Value = (ListValue)m_txSpurMacControl.WorstSpurDeltaCarrier.GetSAListValue<double>();
        }

        /// <summary>
        /// Fills trace slots 3, 5, 7, 9 and 11 with the limit line, 4, 6, 8 and 10 with region
        /// spectra 0 to 3, slot 2 with the viewed region's spectrum, and slot 12 with the region
        /// summary.
        /// </summary>
        private void SetTraceResults()
        {
            // limit line is the same across all
            initDoubleArray(m_upperLimitTrace, m_txSpurMacControl.AbsLimitValue);
            //Non-Atomic set
            SAListValue<double> limit = m_upperLimitTrace.GetSAListValue<double>();
            // The same limit list object is assigned to all five limit slots.
            m_traceArray[3].Value = limit;
            m_traceArray[5].Value = limit;
            m_traceArray[7].Value = limit;
            m_traceArray[9].Value = limit;
            m_traceArray[11].Value = limit;

            // fill in full segment
            m_traceArray[4].Value = m_txSpurMacControl.RegionSpectrumTrace[0].GetSAListValue<double>();
            m_traceArray[6].Value = m_txSpurMacControl.RegionSpectrumTrace[1].GetSAListValue<double>();
            m_traceArray[8].Value = m_txSpurMacControl.RegionSpectrumTrace[2].GetSAListValue<double>();
            m_traceArray[10].Value = m_txSpurMacControl.RegionSpectrumTrace[3].GetSAListValue<double>();

            //fill in current view
            IEnumParameter viewSelection = (IEnumParameter)DataDictionary.SafeGet("ViewSelection");
            // View value v selects slot 2v+4, so v = 2 picks slot 8, region 2's spectrum. This
            // maps to a region spectrum only for view values 0 to 3.
            SAListValue<double> selection = m_traceArray[(((int)viewSelection.Value) * 2) + 4].Value;
            m_traceArray[2].Value = selection;

            //add avg power to the regionSpurResults
            m_regionSpurResults[0] = m_txSpurMacControl.AvgPower;

            // Disabled regions get -999 in all three of their slots, so they read as null over
            // SCPI.
            for (int i = 0; i < 4; i++)
            {
                bool rangeChecked = m_txSpurMacControl.OffsetStateArray[i];
                int startIndex = (i * 3);
                if (rangeChecked)
                {
                    m_regionSpurResults[startIndex + 1] = m_txSpurMacControl.WorstSpurOffsFreq[i] / 1e6;
                    m_regionSpurResults[startIndex + 2] = m_txSpurMacControl.WorstSpurDeltaLimit[i];
                    m_regionSpurResults[startIndex + 3] = m_txSpurMacControl.WorstSpurDeltaCarrier[i];
                }
                else
                {
                    m_regionSpurResults[startIndex + 1] = -999D;
                    m_regionSpurResults[startIndex + 2] = -999D;
                    m_regionSpurResults[startIndex + 3] = -999D;
                }
            }
            m_traceArray[12].Value = m_regionSpurResults.GetSAListValue<double>();
        }

        /// <summary>
        /// Writes val into every element up to the segment's current length, so it must run after
        /// Resize.
        /// </summary>
        private void initDoubleArray(ArraySegmentEx<double> array, double val)
        {
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = val;
            }
        }

        /// <summary>
        /// Slot 0 is set to a single 0 when index 0 is requested, and slot 2 is refreshed to the
        /// current view on every call. A null or empty slot is returned as a one-element list
        /// holding 0.
        /// </summary>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            // Switch to all view for scpi read and fetch (to return all the data result in array)
            if (index == 0)
            {
                m_traceArray[0].Value = new SAListValue<double>(new double[1] { 0D });
            }
            IEnumParameter viewSelection = (IEnumParameter)DataDictionary.SafeGet("ViewSelection");
            SAListValue<double> selection = m_traceArray[(((int)viewSelection.Value) * 2) + 4].Value;
            m_traceArray[2].Value = selection;
            if (m_traceArray[index].Value == null || m_traceArray[index].Value.Length <= 0)
            {
                return new ListValue(0D);
            }
            return m_traceArray[index].Value;
        }


        //for setup limits
        private void UpdateLimitParams()
        {
            m_txSpurMacControl.LimitValue = m_limit.Value;
            m_txSpurMacControl.LimitValType = (LimitValueType)m_limitType.Value;
        }

        /// <summary>
        /// The result fails when the worst region's delta to limit is above 0. Exactly 0, or -999
        /// when there is no result, passes. For example, 1.2 fails and -3.5 passes.
        /// </summary>
        private void CheckPassFail()
        {
            IBooleanParameter resultPassFail = (IBooleanParameter)DataDictionary.SafeGet("ResPassFail");
            if (m_scalarResults[1] > 0)
            {
                resultPassFail.Value = false;
            }
            else
            {
                resultPassFail.Value = true;
            }

            // Update result of 'Calculate Climits Fail' to meet calculate:climits:try result needs 
            IBooleanParameter resClimitsFail = DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail");
            // Always the inverse of ResPassFail.
            resClimitsFail.Value = !resultPassFail.Value;
        }

        /// <summary>
        /// Maps region index 0 to 3 onto view enums. Any other value, such as -1 or 4, falls back
        /// to the lowest segment.
        /// </summary>
        private void SwitchView(int index)
        {
            IEnumParameter viewSelection = (IEnumParameter)DataDictionary.SafeGet("ViewSelection");
            switch (index)
            {
                case 0: viewSelection.Value = ViewSelect.Lowest; break;
                case 1: viewSelection.Value = ViewSelect.LowerAdj; break;
                case 2: viewSelection.Value = ViewSelect.UpperAdj; break;
                case 3: viewSelection.Value = ViewSelect.Highest; break;
                default: viewSelection.Value = ViewSelect.Lowest; break;
            }
        }

        public MeasFormat Format
        {
            get { return m_measFormat; }
        }
        public double CenterFreq
        {
            get { return m_centerFrequency.Value; }
        }
        public TxSpurMarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }
        /// <summary>
        /// Same object as DisplaySyncRoot, which is shared with display code and the serializer.
        /// </summary>
        public Object SyncRoot
        {
            get { return DisplaySyncRoot; }
        }
        public bool ResultsUpdated
        {
            get { return m_resultsUpdated; }
            set { m_resultsUpdated = value; }
        }
        /// <summary>
        /// Reads the parameter on every access rather than caching it.
        /// </summary>
        public bool IsAutoAttenEquipped
        {
            get
            {
                IBooleanParameter autoAttenBP = DataDictionary.SafeGet<IBooleanParameter>("IsAutoRangingEquipped");
                return autoAttenBP.Value;
            }
        }

        public IMeasurementStatusBitsManager StatusBitManager
        {
            get { return _statusBitsManager; }
        }
        public IMessageService MessageService
        {
            get { return _messageServiceRef; }
        }

        public IOnOffParameter NoiseFloorExtension
        {
            get { return m_noiseFloorExtension; }
        }

        //call back when restart is called for count reset.
        private void TxSpurMeasurement_CounterSurpassed(Object sender, EventArgs e)
        {
            // the measurement resets the num of measurements completed
            IEnumParameter spurMeasType = (IEnumParameter)DataDictionary.SafeGet("SetupMeasType");
            m_txSpurMacControl.SpurMeasType = (MeasType)spurMeasType.Value;
            //update the rangeArrayIndex value
            IIntParameter worstIndex = (IIntParameter)DataDictionary.SafeGet("ResWorstRegionIndex");
            m_txSpurMacControl.ExamRegion = m_txSpurMacControl.GetRangeArrayIndex(worstIndex.Value);
        }

        //call back when minAtten change to non-zero value with optAtten event
        private void optAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            // The "as" cast yields null if the entry is missing or of another type, and then the
            // enforce step is skipped.
            IBooleanParameter enforceAutoAtten = base.DataDictionary["_EnforceAutoAtten"] as IBooleanParameter;
            if (enforceAutoAtten != null)
            {
                enforceAutoAtten.Value = true;
            }
            // The restart happens whether or not the enforce flag was found.
            AbortAndRestart(true);
        }

        protected override void SwappedIn()
        {
            base.SwappedIn();
            // this calls micro path control
            Hashtable calSetting = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, calSetting);
        }

        /// <summary>
        /// Forwards the index unchanged to the marker data handler.
        /// </summary>
        public double GetMarkerAbsYPosition(int index)
        {
            return m_markerDataHandler.GetMarkerAbsYPosition(index);
        }

    }
}
