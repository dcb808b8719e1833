/*
 * Runs an amplitude probability distribution measurement by driving a MAC measurement object
 * through the base class's setup, acquisition and result-processing states. OnSetup copies center
 * frequency, attenuation, preamp, RBW, trigger and demodulation settings into the MAC under a data
 * lock. The MAC reports back through events: new data flows into UpdateNewData, completion into
 * SignalMeasControlEv, and overloads into an auto-ranging routine that, with AutoRange on, raises
 * attenuation or drops the preamp and restarts. UpdateNewData copies the MAC's X and Y traces into
 * buffers sized for 1024 points, decides when markers are settled, and releases threads waiting on
 * the single-measurement and exit events. Initialize builds handlers, state factories, data
 * objects, event hooks and dependency infos in a fixed order, and ConstructRelationWithMac must
 * come after it because it uses the diagnostic parameter group made there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using BriroDor.Types;
using BriroDor.Application;
using BriroDor.GpsaEngine;
using BriroDor.GPSA;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using static BriroDor.Names;
using TriggerSource = BriroDor.Types.TriggerSource;
using BriroDor.Graph.DrawEngine;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using Xsa.Measurement.Core;
using BriroDor.Dsp;
using System.Runtime.Remoting.Lifetime;
using BriroDor.Data;
using Keysight.SA.Data;
using BriroDor.Serialize;
using Common.DR;
using BriroDor.Measurements.Misc;
using BriroDor.StateMachine;
using Agilent.Physics;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using ResourceLoaderString = BriroDor.Names.ResourceLoaderString;
using MacApd = BriroDor.MAC.Apd;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Application.Extensibility;
using Agilent.Common.MemoryManager;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Instrument.Shared;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;
using ExtensibilityConstants = BriroDor.Application.Extensibility.ExtConstants;
using BriroDor.Vsa.HardwareExtensions;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.Licensing;
using BriroDor.Measurements.VSA;
using RBWType = BriroDor.MAC.PhysicsEnums.RBWType;
using CoupleType = BriroDor.Types.CoupleType;

namespace BriroDor.Measurements.Apd
{
    public class ApdMeasurement : MeasurementBase, IBWCC
    {
        /// <summary>
        /// Only the first two of these buffers are filled from the MAC in UpdateNewData; the third
        /// is read back as the Exceed trace in TraceQueryCallback and is the one
        /// InitializeResults(2) clears on its own.
        /// </summary>
        public static readonly int TRACE_NUM = 3; //total 3 current, max, delta
        /// <summary>
        /// Point count shared by every trace buffer and the X buffer; UpdateNewData and
        /// UpdateMeasReadFetchData index up to TRACE_SIZE - 1, so they read 1024 points from each
        /// trace.
        /// </summary>
        public static readonly int TRACE_SIZE = 1024;
        /// <summary>
        /// Marker count given to MarkerDataHandler and MarkerStateFactory; the marker UI actions
        /// take a 1-based suffix and subtract one before indexing MarkerTypeEnum.
        /// </summary>
        public static readonly int MARKER_NUM = 12;
        public static readonly int LIMIT_NUM = 1;
        public static readonly int SIGNALLIST_SIZE = 2000;
        public static readonly double MAX_DISTLEVEL = 46.119;
        public static readonly double MIN_DISTLEVEL = -146.307;
        /// <summary>
        /// Spacing of 1024 evenly spread points over the distribution-level range: (46.119 -
        /// (-146.307)) / 1023 = 192.426 / 1023, about 0.1881 per step.
        /// </summary>
        public static readonly double BUCKET_SIZE = (MAX_DISTLEVEL - MIN_DISTLEVEL) / (TRACE_SIZE - 1);
        /// <summary>
        /// Set by PerMHzStateChanged and consumed once by the next UpdateNewData, which raises
        /// every Force Update flag and then clears this flag.
        /// </summary>
        private bool _updateTrace;

        /// <summary>
        /// Taken from DataObject.SyncRoot and locked by OnSetup while MAC parameters are assigned;
        /// UpdateNewData and the serializers lock the SyncRoot property (DisplaySyncRoot) instead.
        /// </summary>
        private readonly object m_stateLock = DataObject.SyncRoot;

        public static DataContainerType AmptdCorrDataContainerType = DataContainerType.AmplitudeCorrection;
        public static DataContainerType TraceDataContainerType = DataContainerType.Trace;
        public static DataContainerType LimitDataContainerType = DataContainerType.Limit;
        public static DataContainerType SignalListContainerType = DataContainerType.SignalList;

        private IMessageService m_messageService;
        private ApdSignalListDataHandler m_signalListDataHandler;
        private MarkerDataHandler m_markerDataHandler;
        private LimitHandler m_limitHandler;

        /// <summary>
        /// Stays null until ConstructRelationWithMac runs, and Dispose sets it back to null; every
        /// setup, acquisition and abort step goes through it.
        /// </summary>
        private MacApd _mac;
        /// <summary>
        /// Set by OnAbort and cleared by OnSetup, so OnProcessResults drops the results of an
        /// aborted run.
        /// </summary>
        private bool _aborted;

        /// <summary>
        /// Starts unsignaled; SignalInitiateMeas resets it and UpdateNewData sets it, so
        /// WaitSingleMeasDone blocks until the first data update after an initiate.
        /// </summary>
        private ManualResetEvent m_waitSingleMeas = new ManualResetEvent(false);
        private SetupAssistant m_setupAssistant;
        /// <summary>
        /// Cleared by UpdateNewData whenever no overload was flagged since the last setup, so only
        /// overloads with no clean data update between them count toward the limit of five.
        /// </summary>
        private int m_attenCounter; // count how many time it adds atten up to 5

        /// <summary>
        /// Set by OnMacOverload only while AutoRange is on and cleared at each OnSetup;
        /// UpdateNewData reads it to decide whether to reset the attenuation counter.
        /// </summary>
        private bool m_isMacOverload;
        private ResultStateFactory m_resultStateFactory;
        private LimitLineStateFactory m_limitLineStateFactory;
        private MeasSetupStateFactory m_measSetupStateFactory;
        private MarkerStateFactory m_markerStateFactory;
        private FreqStateFactory m_freqStateFactory;
        private SweepControlStateFactory m_sweepControlStateFactory;
        /// <summary>
        /// One buffer per trace, with room reserved in OnAllocateArraySegments; the trace
        /// parameters receive list values taken from these buffers.
        /// </summary>
        private ArraySegmentEx<double>[] m_traceArraySegment = new ArraySegmentEx<double>[TRACE_NUM].Initialize(() => new ArraySegmentEx<double>());
        private ArraySegmentEx<double> m_traceXArraySegment = new ArraySegmentEx<double>();
        /// <summary>
        /// Looked up in InitializeDataObjects; m_minAmptd and m_maxAmptd come from keys named Start
        /// Frequency and Stop Frequency but receive the first and last X-axis values in
        /// UpdateNewData.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;
        private IListParameter m_traceXArray;
        private IDoubleParameter m_minAmptd;
        private IDoubleParameter m_maxAmptd;
        private IBooleanParameterArray m_traceUpdate;
        private IBooleanParameterArray m_forceUpdate;
        private IBooleanParameterArray m_forceDirtyMarker;
        private IFrequencyParameter m_centerFreqUI;
        private IEnumParameter m_measMode;
        private IAmplitudeUnitParameter m_amptdUnit;
        private IImpedanceParameter m_impedance;
        private IBooleanParameter m_autoRange;
        private IBooleanParameter m_autoPreamp;
        private IRelativeAmplitudeParameter m_atten;
        private IBooleanParameter _perMHzState;
        private IFrequencyParameter _rbw;

        /// <summary>
        /// Set by SignalInitiateMeas when Meas Mode is Automated; the next UpdateNewData refreshes
        /// the signal list once and clears it again.
        /// </summary>
        private bool automatedMeas = false;

        /// <summary>
        /// Raised at the end of UpdateNewData while the SyncRoot lock is still held, so handlers
        /// run inside that lock.
        /// </summary>
        public event EventHandler ResultsChanged;
        /// <summary>
        /// Raised by EnterIdle before the base class handles the idle transition.
        /// </summary>
        public event EventHandler OnEnterIdleState;
        private IEnumParameter m_lisnType;
        private IEnumParameter m_userPortLine;
        private IEnumParameter m_lisnPEarth;
        private IBooleanParameter prescan_HighPassFilterMode;
        private IBooleanParameter m_setupOnly;
        #region IBWCC

        /// <summary>
        /// Created in InitializeDataObjects and passed to the DiagAcq setup operation in
        /// ConstructRelationWithMac; its UpdateDiagAcqData event redirects the MAC's data source
        /// and restarts the measurement.
        /// </summary>
        protected ParamGroupDiagAcq m_DiagParamGroup;

        #endregion

        /// <summary>
        /// ScpiName is assigned before Initialize because the marker state factory, the diagnostic
        /// parameter group and the serializers are built with it; Initialize runs inside the
        /// constructor, so all parameters and dependencies exist before ConstructRelationWithMac
        /// can be called.
        /// </summary>
        public ApdMeasurement(string name, IApplication parent, IMeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            ScpiName = name;
            DisplayName = @"APD|(Amptd Probability$|Distribution)";
            HelpContext = 48000;
            Initialize();
        }

        #region Properties

        /// <summary>
        /// Returns DisplaySyncRoot; UpdateNewData locks it while writing traces, and the signal
        /// list and trace serializers are given the same object.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return DisplaySyncRoot;
            }
        }

        public ApdSignalListDataHandler SignalListDataHandler
        {
            get
            {
                return m_signalListDataHandler;
            }
        }

        public MarkerDataHandler MarkerDataHandler
        {
            get
            {
                return m_markerDataHandler;
            }
        }

        public LimitHandler LimitHandler
        {
            get
            {
                return m_limitHandler;
            }
        }

        public ResultStateFactory ResultStateFactory
        {
            get
            {
                return m_resultStateFactory;
            }
        }

        public SweepControlStateFactory SweepControlStateFactory
        {
            get
            {
                return m_sweepControlStateFactory;
            }
        }

        public LimitLineStateFactory LimitLineStateFactory
        {
            get
            {
                return m_limitLineStateFactory;
            }
        }

        /// <summary>
        /// AttenCounter and IsMacOverload expose the auto-range state that OnMacOverload advances
        /// and that UpdateNewData and OnSetup reset.
        /// </summary>
        public int AttenCounter {
            get { return m_attenCounter; }
            set
            {
                        m_attenCounter = value;
            }
        }

        public bool IsMacOverload {
            get { return m_isMacOverload; }
            set { m_isMacOverload = value; }
        }
        #endregion

        /// <summary>
        /// Reserves room for TRACE_SIZE points in each trace buffer and in the X buffer, then
        /// shrinks their length to zero; InitializeResults later resizes them back to 1024 points.
        /// </summary>
        protected override void OnAllocateArraySegments(object sender, EventArgs args)
        {
            base.OnAllocateArraySegments(sender, args);
            for (int i = 0; i < m_traceArraySegment.Length; i++)
            {
                AllocSegment(m_traceArraySegment[i], TRACE_SIZE).Resize(0);
            }
            AllocSegment(m_traceXArraySegment, TRACE_SIZE).Resize(0);
        }

        /// <summary>
        /// CreateHandlers precedes CreateStateFactories because the marker state factory and the
        /// interface dictionary take m_markerDataHandler; InitializeDataObjects precedes
        /// InitEventHandlers and InitDependencyResolver because they use m_forceUpdate,
        /// _perMHzState and m_centerFreqUI; SetSerializer needs the limit line and meas setup
        /// factories.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            _viewAdapter.InitializeDisplayTitle("Amplitude Probability Distribution", MeasurementViewAdapter.DisplayTitleScpi.APD);

            CreateHandlers();
            CreateStateFactories();
            InitializeDataObjects();
            InitEventHandlers();
            InitDependencyResolver();
            SetSerializer();

            // need to initialise the handlers after the EventsManager in base class is initialised
            m_markerDataHandler.Initialize();
            m_signalListDataHandler.Initialize();
            m_limitHandler.Initialize();
            m_limitHandler.SubscribeEvents(EventsManager);
        }

        /// <summary>
        /// Adds the shared output dependencies, then swaps the generic combined IF output entry,
        /// found by its type name, for the APD version.
        /// </summary>
        protected override void AddSystemIOPropertyDepInfos()
        {
            OutputDepFactory.AddInitialDeps(this, _dependencyResolver, NoResultsBitsManager);

            // replace CombinedIfOutDepInfo
            DependencyResolver.Remove(typeof(CombinedIfOutDepInfo).Name);
            DependencyResolver.Add(new ApdCombinedIfOutDepInfo(this));
        }

        /// <summary>
        /// Extends the base step providers with external-gain step providers for the X scale per
        /// division setting.
        /// </summary>
        public override void SetupSystemParamsStepRpgProviders()
        {
            base.SetupSystemParamsStepRpgProviders();
            SetupExtGainStepRpgProviders(NameStrings.XScalePerDiv);
        }

        #region IBWCC

        /// <summary>
        /// Builds the MAC through the meta factory by type name and wires its completion, data and
        /// overload events; Dispose removes the same four handlers. Must run after the constructor,
        /// since the DiagAcq operation takes m_DiagParamGroup.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            MacFactory factory = MacMetaFactory.Create();
            _mac = (MacApd)factory.CreateMeasurement("BriroDor.MAC.Apd", appName, "MeasScience");
            _mac.PhysicsServerLocation = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>().HostName;
            _mac.PlatformDatabase = base.DataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

            _mac.Completed += OnMacCompleted;
            _mac.NewDataReady += OnMacNewData;

            // Let applications know when the mac has a Power Overload condition ("Mac" being level "below" "Application" in this context... ) : 
            _mac.ADCOverload += OnMacOverload;
            // ADC and RF preselector overloads share one handler, so either one drives the same
            // auto-range step.
            _mac.RFPreselOverload += OnMacOverload;

            _mac.Initialize(null);
            _mac.AddParentArrayManagerObserver(ArrayManagerObserver);

            _mac.PipelinedAcqEnabled = false;

            //Amplitude correction 
            m_setupAssistant = new SetupAssistant(this, _mac);
            // OnSetup calls m_setupAssistant.Run before _mac.Setup, so these operations act on the
            // MAC settings ahead of the MAC's own setup; both amplitude correction operations key
            // on Span.
            m_setupAssistant.AddOperation(new SystemParameterAssignOperation());
            m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, _mac.AmpcorHandler, "Span"));

            m_setupAssistant.AddOperation(new AmpcorGroupAssignOperation(m_setupAssistant, _mac.AmpcorGroupHandler, "Span", EventsManager));

            m_setupAssistant.AddOperation(new PathControlParameterAssignOperation());

            m_setupAssistant.AddOperation(new DiagAcqParameterAssignOperation(m_DiagParamGroup));
        }

        /// <summary>
        /// Wait till measurement data are ready after an AbortAndRestart().
        /// </summary>
        public void WaitSingleMeasDone()
        {
            // WaitOne has no timeout, so this returns only once UpdateNewData sets the event after
            // the latest reset in SignalInitiateMeas.
            m_waitSingleMeas.WaitOne();
        }

        public void UIAbortAndRestart()
        {
        }

        public void HandleContinuousModeChange()
        {
            //Nothing to do
        }

        public void DoRestart()
        {
            //Nothing to do
        }

        /// <summary>
        /// Needed only when Exit All is pressed and measurement is set to Continuous.
        /// </summary>
        public void SetToSingle()
        {
            // OnSetup recomputes SingleCapture from Continuous Mode, so this setting lasts only
            // until the next setup.
            _mac.SingleCapture = true;
        }

        /// <summary>
        /// The wait event is reset before the measurement is released, so WaitSingleMeasDone cannot
        /// return on a set left over from an earlier run.
        /// </summary>
        public void SignalInitiateMeas()
        {
            m_waitSingleMeas.Reset();
            SignalMeasControlEv(MeasControlEv.RelinquishMeas); // kick off the Init()
            if (((MeasMode)(m_measMode.Value)) == MeasMode.Automated)
            {
                automatedMeas = true;
            }
        }

        public void DisableSkipInitiate()
        {
            _measSM.SkipInitiate = false;
        }

        public void SkipInitiate()
        {
            _measSM.SkipInitiate = true;
        }
        #endregion

        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);
            m_limitLineStateFactory.ConnectScpi(theTree);
            m_measSetupStateFactory.ConnectScpi(theTree);
            m_markerStateFactory.ConnectScpi(theTree);
            m_freqStateFactory.ConnectScpi(theTree);
            m_sweepControlStateFactory.ConnectScpi(theTree);
            m_resultStateFactory.ConnectScpi(theTree);
            MmemStateFactory.AddScpiMmemdNode(theTree);
        }

        /// <summary>
        /// Only raises the result-ready flag; trace copying has already happened in UpdateNewData.
        /// </summary>
        protected override void ExitProcessResults()
        {
            _measResultReady.Value = true;
        }

        /// <summary>
        /// Waits for the measurement, then asks MeasReadFetch for the current fetch index;
        /// UpdateMeasReadFetchData, its callback, returns null for an index other than 1 to 4, and
        /// a null result ends here as an InstrumentException with status -230.
        /// </summary>
        protected override void WaitMeasCompleted()
        {
            WaitMeasureDone();
            _MRFValue = _measReadFetch.OnUpdate(_mrfIndex);
            if (_MRFValue == null)
            {
                throw new InstrumentException((ScpiStatusNumber)(-230), default(Keysight.SA.Data.Resources), new object[] { " Measurement data not available" });
            }
        }

        /// <summary>
        /// Only CoupleType.All couples; any other option turns RBW auto mode and center frequency
        /// step auto off. Both writes sit between DeferResolve and Resolve so dependency resolution
        /// waits until both are written, and a missing parameter is skipped.
        /// </summary>
        public override void DoAutoCouple(CoupleType option)
        {
            bool couple = option == CoupleType.All;
            DependencyResolver.DeferResolve();
            IBooleanParameter rbwMode = base.DataDictionary.SafeGet<IBooleanParameter>("RbwMode");
            if (rbwMode != null)
            {
                rbwMode.Value = couple;
            }
            IBooleanParameter cfStepState = base.DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
            if (cfStepState != null)
            {
                cfStepState.Value = couple;
            }
            DependencyResolver.Resolve();
            // With coupling an advisory message is posted and the method returns; otherwise the
            // message line is cleared. Without a message service neither happens.
            if (m_messageService != null)
            {
                if (couple)
                {
                    m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.AllParametersCoupled));
                    return;
                }
                m_messageService.ClearMsgLine();
            }
        }

        /// <summary>
        /// Enables and prepares the MAC, empties the buffers, then InitializeResults(-1) resizes
        /// all three traces and the X buffer to 1024 zeros, so a fresh run starts from zeroed data.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
            _mac.Enabled = true;
            _mac.PrepareResources();
            m_traceXArraySegment.Resize(0);
            for (int i = 0; i < m_traceArraySegment.Length; i++)
            {
                m_traceArraySegment[i].Resize(0);
            }
            InitializeResults(-1);
        }

        /// <summary>
        /// Mirrors PrepareResources: the MAC is disabled before its resources are released.
        /// </summary>
        public override void ReleaseResources()
        {
            base.ReleaseResources();
            _mac.Enabled = false;
            _mac.ReleaseResources();
        }
        
        /// <summary>
        /// intSuffix is 1-based, so marker n sits at index n - 1 of MarkerTypeEnum. Turning the
        /// state off sets the type to Off whatever it was, Delta included.
        /// </summary>
        public void MarkerNormalStateUIAction(int intSuffix, bool bState)
        {
            IEnumParameterArray markerTypeArray = base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            if (bState)
            {
                ((IDataObject)markerTypeArray[intSuffix - 1]).Value = BriroDor.Measurements.MarkerDepInfos.MarkerType.Normal;
            }
            else
            {
                ((IDataObject)markerTypeArray[intSuffix - 1]).Value = BriroDor.Measurements.MarkerDepInfos.MarkerType.Off;
            }            
        }

        /// <summary>
        /// True only for Normal, so a Delta marker reports false here.
        /// </summary>
        public bool MarkerNormalStateQueryUIAction(int intSuffix)
        {
            IEnumParameterArray markerTypeArray = base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            if (((IDataObject)markerTypeArray[intSuffix - 1]).Value.Equals(BriroDor.Measurements.MarkerDepInfos.MarkerType.Normal))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Switches the marker to Normal first if needed, then passes the 1-based suffix to the
        /// state factory to set X.
        /// </summary>
        public void markerNormalXNodeUIAction(int intSuffix, double value)
        {
            if (!((IDataObject)base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1]).Value.Equals(BriroDor.Measurements.MarkerDepInfos.MarkerType.Normal))
            {
                ((IDataObject)base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1]).Value = BriroDor.Measurements.MarkerDepInfos.MarkerType.Normal;
            }
            m_markerStateFactory.InputMarkerX(intSuffix, value);
        }

        /// <summary>
        /// Querying also switches the marker to Normal when it is in any other state, so this query
        /// turns an Off or Delta marker into a Normal one before reading X.
        /// </summary>
        public double markerNormalXQueryUIAction(int intSuffix)
        {
            if (!((IDataObject)base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1]).Value.Equals(BriroDor.Measurements.MarkerDepInfos.MarkerType.Normal))
            {
                ((IDataObject)base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1]).Value = BriroDor.Measurements.MarkerDepInfos.MarkerType.Normal;
            }
            return m_markerStateFactory.QueryMarkerX(intSuffix);
        }

        /// <summary>
        /// Y comes from the data handler, which takes the 0-based index, unlike the state factory X
        /// calls that take the 1-based suffix.
        /// </summary>
        public double markerNormalYQueryUIAction(int intSuffix)
        {
            if (!((IDataObject)base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1]).Value.Equals(BriroDor.Measurements.MarkerDepInfos.MarkerType.Normal))
            {
                ((IDataObject)base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1]).Value = BriroDor.Measurements.MarkerDepInfos.MarkerType.Normal;
            }
            return m_markerDataHandler.GetMarkerScpiY(intSuffix - 1);
        }

        /// <summary>
        /// Same pattern as MarkerNormalStateUIAction with Delta as the on state; turning it off
        /// sets Off even from Normal.
        /// </summary>
        public void MarkerDeltaStateUIAction(int intSuffix, bool bState)
        {
            IEnumParameterArray markerTypeArray = base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            if (bState)
            {
                ((IDataObject)markerTypeArray[intSuffix - 1]).Value = BriroDor.Measurements.MarkerDepInfos.MarkerType.Delta;
            }
            else
            {
                ((IDataObject)markerTypeArray[intSuffix - 1]).Value = BriroDor.Measurements.MarkerDepInfos.MarkerType.Off;
            }
        }

        /// <summary>
        /// True only for Delta, so a Normal marker reports false here.
        /// </summary>
        public bool MarkerDeltaStateQueryUIAction(int intSuffix)
        {
            IEnumParameterArray markerTypeArray = base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            if (((IDataObject)markerTypeArray[intSuffix - 1]).Value.Equals(BriroDor.Measurements.MarkerDepInfos.MarkerType.Delta))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Delta counterpart of the Normal X action; this and the two Delta queries below force the
        /// Delta type first, the queries included.
        /// </summary>
        public void markerDeltaXNodeUIAction(int intSuffix, double value)
        {
            if (!((IDataObject)base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1]).Value.Equals(BriroDor.Measurements.MarkerDepInfos.MarkerType.Delta))
            {
                ((IDataObject)base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1]).Value = BriroDor.Measurements.MarkerDepInfos.MarkerType.Delta;
            }
            m_markerStateFactory.InputMarkerX(intSuffix, value);
        }

        public double markerDeltaXQueryUIAction(int intSuffix)
        {
            if (!((IDataObject)base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1]).Value.Equals(BriroDor.Measurements.MarkerDepInfos.MarkerType.Delta))
            {
                ((IDataObject)base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1]).Value = BriroDor.Measurements.MarkerDepInfos.MarkerType.Delta;
            }
            return m_markerStateFactory.QueryMarkerX(intSuffix);
        }

        /// <summary>
        /// As with the Normal Y query, the index passed to GetMarkerScpiY is 0-based.
        /// </summary>
        public double markerDeltaYQueryUIAction(int intSuffix)
        {
            if (!((IDataObject)base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1]).Value.Equals(BriroDor.Measurements.MarkerDepInfos.MarkerType.Delta))
            {
                ((IDataObject)base.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1]).Value = BriroDor.Measurements.MarkerDepInfos.MarkerType.Delta;
            }
            return m_markerDataHandler.GetMarkerScpiY(intSuffix - 1);
        }

        public void DoLoadTrace(EmiWhichTrace traceNum, ListValue traceData)
        {
            // do nothing...
        }

        /// <summary>
        /// Maps the three EMI trace selectors to the result factory's Measured, Measured2 and
        /// Exceed traces; any other selector gets a one-element list holding 0.0 instead of a
        /// trace.
        /// </summary>
        public ListValue TraceQueryCallback(EmiWhichTrace traceNum)
        {
            TraceType type;
             switch (traceNum)
             {
                 case EmiWhichTrace.Trace1:
                     type = TraceType.Measured;
                     break;
                 case EmiWhichTrace.Trace2:
                     type = TraceType.Measured2;
                     break;
                 case EmiWhichTrace.Trace3:
                     type = TraceType.Exceed;
                     break;
                 default:
                     return new SAListValue<double>(new double[1]);
             }
             return m_resultStateFactory.TraceQueryCallback(type);
        }

        /// <summary>
        /// Builds the flat number list for each read/fetch index: 1 is the signal list, 2 to 4 are
        /// X/Y pairs for traces 0 to 2, and any other index returns null.
        /// </summary>
        public ListValue UpdateMeasReadFetchData(int index)
        {
            if (index == 1)
            {
                IIntParameter numOfSignal = base.DataDictionary.SafeGet<IIntParameter>("Signal List Number Of Signal");
                SAListParameter<int> traceArray = base.DataDictionary.SafeGet<SAListParameter<int>>("APD Signal List Trace");
                SAListParameter<double> nFrequencyArray = base.DataDictionary.SafeGet<SAListParameter<double>>("Signal List NFrequency");
                SAListParameter<double> distLvlArray = base.DataDictionary.SafeGet<SAListParameter<double>>("APD Signal List Dist Level");
                SAListParameter<double> probabilityArray = base.DataDictionary.SafeGet<SAListParameter<double>>("APD Signal List Probability");
                SAListParameter<double> distLvlDeltaArray = base.DataDictionary.SafeGet<SAListParameter<double>>("APD Signal List Dist Level Delta");
                SAListParameter<double> probabilityDeltaArray = base.DataDictionary.SafeGet<SAListParameter<double>>("APD Signal List  Probability Delta");
                

                // One count value plus seven per signal: with 2 signals the array has 15 entries,
                // and signal 2 fills indexes 8 to 14 (7 * 1 + 1 through 7 * 1 + 7).
                int arraySize = 1 + 7 * numOfSignal.Value;
                double[] array = new double[arraySize];
                array[0] = numOfSignal.Value;

                for (int i = 0; i < numOfSignal.Value; i++)
                {
                    // Signal numbers and trace numbers are reported 1-based; the level is
                    // converted from dBm to the current Y axis unit and impedance, while the two
                    // delta columns are passed through unconverted.
                    array[7 * i + 1] = i + 1;
                    array[7 * i + 2] = traceArray.Value[i] + 1;
                    array[7 * i + 3] = nFrequencyArray.Value[i];
                    array[7 * i + 4] = YAxisConversion.ConvertFromDbm(distLvlArray.Value[i], m_amptdUnit, m_impedance);
                    array[7 * i + 5] = probabilityArray.Value[i];
                    array[7 * i + 6] = distLvlDeltaArray.Value[i];
                    array[7 * i + 7] = probabilityDeltaArray.Value[i];
                }
                return new ListValue(array);
            }
            else if (index == 2)
            {
                // Interleaved pairs: entry 2i is the X point converted from dBm to the Y axis unit
                // and entry 2i+1 the value from trace 0, giving 2048 entries for 1024 points.
                double[] array = new double[TRACE_SIZE * 2];
                for (int i = 0; i < TRACE_SIZE; i++)
                {
                    array[2 * i] = YAxisConversion.ConvertFromDbm((double)((IParameter<ListValue>)m_traceXArray).Value[i], m_amptdUnit, m_impedance);
                    array[2 * i + 1] = m_traceArray[0].Value[i];
                }
                return new ListValue(array);
            }
            else if (index == 3)
            {
                // Same layout as index 2, reading trace 1.
                double[] array = new double[TRACE_SIZE * 2];
                for (int i = 0; i < TRACE_SIZE; i++)
                {
                    array[2 * i] = YAxisConversion.ConvertFromDbm((double)((IParameter<ListValue>)m_traceXArray).Value[i], m_amptdUnit, m_impedance);
                    array[2 * i + 1] = m_traceArray[1].Value[i];
                }
                return new ListValue(array);
            }
            else if (index == 4)
            {
                // Same layout as index 2, reading trace 2, the buffer UpdateNewData does not fill
                // from the MAC.
                double[] array = new double[TRACE_SIZE * 2];
                for (int i = 0; i < TRACE_SIZE; i++)
                {
                    array[2 * i] = YAxisConversion.ConvertFromDbm((double)((IParameter<ListValue>)m_traceXArray).Value[i], m_amptdUnit, m_impedance);
                    array[2 * i + 1] = m_traceArray[2].Value[i];
                }
                return new ListValue(array);
            }
            else
            {
                return null;
            }     
        }

        /// <summary>
        /// Registers every state factory with one manager and keeps references to those that
        /// AddScpi, SetSerializer and the marker actions use later.
        /// </summary>
        private void CreateStateFactories()
        {
            StateFactoryManager manager = new StateFactoryManager(DataDictionary, ScpiExtender);

            // Frequency offset support is switched on for the frequency factory through this
            // option table.
            var frequencyOffset = new Hashtable {{"Frequency Offset", true}};
            m_freqStateFactory = new FreqStateFactory(this, _parentApp, frequencyOffset);
            manager.Add(m_freqStateFactory, true);
            manager.Add(new AmptdStateFactory(this), true);
            manager.Add(new TraceStateFactory(this), true);

            m_measSetupStateFactory = new MeasSetupStateFactory(this);
            manager.Add(m_measSetupStateFactory, true);

            m_limitLineStateFactory = new LimitLineStateFactory(this);
            manager.Add(m_limitLineStateFactory, true);

            manager.Add(new EmiCommonBWStateFactory(_dataDictionary, "RBW"), true);
            manager.Add(new SpanStateFactory(this), true);

            m_resultStateFactory = new ResultStateFactory(this, GetArrayManagerMeas<double>(), EventsManager);
            manager.Add(m_resultStateFactory, true);
            manager.Add(new ViewDisplayStateFactory(_dataDictionary), true);
           
            manager.Add(new AttenParamFactory(_dataDictionary), true);
            // Both the default and the current value are set to false, so resetting the parameter
            // to its default also leaves it off.
            var useMechAttenAuto = base.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto");
            (useMechAttenAuto).DefaultValue = false;
            (useMechAttenAuto).Value = false;
            // Twelve markers on the Measured trace share m_markerDataHandler, which is also
            // registered as the common marker data handler interface.
            m_markerStateFactory = new MarkerStateFactory(_dataDictionary, ScpiName, MARKER_NUM,
                typeof(ExtendedDoubleParameterArray), typeof(ExtendedDoubleParameterArray),
                TraceType.Measured, m_markerDataHandler, this);
            manager.Add(m_markerStateFactory, true);
            manager.Add(new MarkerToStateFactory(this), true);
            InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), m_markerDataHandler);

            manager.Add(new PreselectorParamStateFactory(DataDictionary), true);
            manager.Add(new TriggerParamFactory(DataDictionary, ScpiName, false), true);

            // Internal, External2 and Display trigger sources are marked unsupported before the
            // trigger dependencies are added to the resolver.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Internal, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.External2, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Display, false);

            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary,true, false, true, true);
            
            manager.Add(new ApdImportExportStateFactory(DataDictionary), true);

            m_sweepControlStateFactory = new SweepControlStateFactory(this,EventsManager);
            manager.Add(m_sweepControlStateFactory, true);

        }

        /// <summary>
        /// Runs before CreateStateFactories so MarkerStateFactory and the interface dictionary
        /// receive the marker data handler.
        /// </summary>
        private void CreateHandlers()
        {
            m_signalListDataHandler = new ApdSignalListDataHandler(this,_mac);
            m_markerDataHandler = new MarkerDataHandler(MARKER_NUM, DataDictionary);
            m_limitHandler = new LimitHandler(this);
        }

        /// <summary>
        /// Hooks every Force Update flag to OnForceUpdateChanged and the per-MHz switch to
        /// PerMHzStateChanged; both parameters must already be fetched by InitializeDataObjects.
        /// </summary>
        private void InitEventHandlers()
        {
            for (int i = 0; i < TRACE_NUM; i++)
            {
                EventsManager.Add(m_forceUpdate[i], OnForceUpdateChanged);
            }
            EventsManager.Add(_perMHzState, PerMHzStateChanged);

            m_signalListDataHandler.SubscribeEvents(EventsManager);
        }

        /// <summary>
        /// Registers all dependency infos and calls Init only after every one is added; the trigger
        /// dependencies added in CreateStateFactories join this same resolver.
        /// </summary>
        private void InitDependencyResolver()
        {
            _dependencyResolver.TracingOff();

            DependencyResolver.Add(new CenterFreqDepInfo(DataDictionary));
            DependencyResolver.Add(new EMICenterFrequencyUIDepInfo(DataDictionary));
            DependencyResolver.Add(new CFStepAutoDepInfo(DataDictionary));
            // EmiCFStepDepInfo is registered with BWDepInfo and CFStepAutoDepInfo as its
            // superiors.
            Type[] cfStepSuperior = { typeof(BWDepInfo), typeof(CFStepAutoDepInfo) };
            DependencyResolver.Add(new EmiCFStepDepInfo(DataDictionary, cfStepSuperior));
            
            DependencyResolver.Add(new EMICurrentCFMinMaxDepInfo(DataDictionary, this));
            
            _dependencyResolver.Add(new ExtGainBtsDepInfo(DataDictionary));
            _dependencyResolver.Add(new ExtGainMsDepInfo(DataDictionary));
            Type[] extGainAbortSuperior = {typeof(ExtGainBtsDepInfo), typeof(ExtGainMsDepInfo)};
            // The external gain restart info is registered with both external gain infos as its
            // superiors.
            _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, true, extGainAbortSuperior));
            
            DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));

            DependencyResolver.Add(new MecAttenDepInfo(DataDictionary, this));
            DependencyResolver.Add(new AutorangeMinAttenDepInfo(DataDictionary));
            
            DependencyResolver.Add(new EMCStdDepInfo(DataDictionary));

            // RBW
            DependencyResolver.Add(new BWFilterBWDepInfo(DataDictionary));
            DependencyResolver.Add(new BWDepInfo(DataDictionary));         
            DependencyResolver.Add(new RbwModeDepInfo(DataDictionary));

            // Views
            DependencyResolver.Add(new ViewTypeDepInfo(DataDictionary));
            DependencyResolver.Add(new APDTraceViewStateDepInfo(DataDictionary));
            DependencyResolver.Add(new LimitLineTableViewDepInfo(DataDictionary));

            DependencyResolver.Add(new DistLvlAtPrbltyEnumDepInfo(DataDictionary));
            DependencyResolver.Add(new DistLvlAtPrbltyValueDepInfo(DataDictionary));

            DependencyResolver.Add(new SortSignalByDepInfo(_dataDictionary));
            DependencyResolver.Add(new SortOrderDepInfo(_dataDictionary));
            DependencyResolver.Add(new AutoSortDepInfo(_dataDictionary));


            DependencyResolver.Add(new AnalogOutDemodTypeDepInfo(DataDictionary, "DemodType"));
            OutputDepFactory.AddDeferredDeps(this, _dependencyResolver,
                new AnalogOutDepInfo(this, AnalogOutMode.ProtectReceiver, new ApdAnalogOutDepInfo(_dataDictionary), ApdAnalogOutDepInfo.AdditionalSuperiors),
                new AnalogOutConflictDepInfo(this, new ApdAnalogOutConflictDepInfo(_dataDictionary), ApdAnalogOutConflictDepInfo.AdditionalSuperiors));

            // Effects of change in min/max amptd ranges, set trace and limit to update
            DependencyResolver.Add(new TraceDisplayDepInfo(_dataDictionary));
            DependencyResolver.Add(new TraceUpdateDepInfo(_dataDictionary));

            DependencyResolver.Add(new Limit1DisplayDepInfo(_dataDictionary));
            DependencyResolver.Add(new Limit1APDMethodDepInfo(_dataDictionary));
            DependencyResolver.Add(new Limit1DistLevelAtPrbltyDepInfo(_dataDictionary));
            DependencyResolver.Add(new Limit1PrbltyAtDistLevelDepInfo(_dataDictionary));
            DependencyResolver.Add(new Limit1LimitXDistLevelDepInfo(_dataDictionary));
            DependencyResolver.Add(new Limit1LimitXPrbltyDepInfo(_dataDictionary));
            DependencyResolver.Add(new Limit1LimitYDistLevelDepInfo(_dataDictionary));
            DependencyResolver.Add(new Limit1LimitYPrbltyDepInfo(_dataDictionary));
            DependencyResolver.Add(new Limit1TraceDepInfo(_dataDictionary));

            DependencyResolver.Add(new LimitDisplayArrayDepInfo(_dataDictionary));
            DependencyResolver.Add(new APDMethodArrayDepInfo(_dataDictionary));
            DependencyResolver.Add(new DistLevelAtPrbltyArrayDepInfo(_dataDictionary));
            DependencyResolver.Add(new PrbltyAtDistLevelArrayDepInfo(_dataDictionary));
            DependencyResolver.Add(new LimitXDistLevelArrayDepInfo(_dataDictionary));
            DependencyResolver.Add(new LimitXPrbltyArrayDepInfo(_dataDictionary));
            DependencyResolver.Add(new LimitYDistLevelArrayDepInfo(_dataDictionary));
            DependencyResolver.Add(new LimitYPrbltyArrayDepInfo(_dataDictionary));
            DependencyResolver.Add(new LimitTraceArrayDepInfo(_dataDictionary));


            DependencyResolver.Add(new InternalPreampOnOffDepInfo(_dataDictionary));
            DependencyResolver.Add(new InternalPreampBandDepInfo(_dataDictionary));
            DependencyResolver.Add(new EmiInternalPreampWarningDepInfo(_dataDictionary));
            
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "PerMHzState", false));

            EmiUtilities.AddLISNDepInfos(this, DependencyResolver);
            
            DependencyResolver.Add(new SetupOnlyDepInfo(this, DataDictionary));

            // Names collected here become superiors of ApdAbortAndRestartDepInfo; amplitude
            // correction infos are added only when AmpcorLLAllowed is true.
            List<string> abortRestartSuperiors = new List<string>();
            if ((bool) (DataDictionary["AmpcorLLAllowed"]))
            {
                AmplitudeCorrectionUtilities.AddDepInfos(this, _dependencyResolver);
                AmplitudeCorrectionUtilities.AddAmpCorGroupDepInfos(this, _dependencyResolver);
            }
            abortRestartSuperiors.Add(typeof(AnalogDemodTypeDepInfo).Name);
            abortRestartSuperiors.Add(typeof(AnalogOutDemodTypeDepInfo).Name);
            abortRestartSuperiors.Add(typeof(InternalPreampOnOffDepInfo).Name);
            abortRestartSuperiors.Add(typeof(InternalPreampBandDepInfo).Name);
            abortRestartSuperiors.Add(typeof(BWDepInfo).Name);
            abortRestartSuperiors.Add("Center Frequency");
            abortRestartSuperiors.Add("Mechanical Atten");
            abortRestartSuperiors.Add("Internal Preamp");
            abortRestartSuperiors.Add("Internal Preamp Band");
            abortRestartSuperiors.Add("AutoRange");
            abortRestartSuperiors.Add("AutoPreamp");            
            abortRestartSuperiors.Add(Names.AutoRangeAttenProtection);
            abortRestartSuperiors.Add("Gaussian3dBRbw");
            abortRestartSuperiors.Add("Meas Time");
            abortRestartSuperiors.Add("Continuous Mode");
            abortRestartSuperiors.Add("LISNType");
            abortRestartSuperiors.Add("LISNPEarth");
            abortRestartSuperiors.Add("UserPortLine");
            abortRestartSuperiors.Add("HighPassFilterMode");
            abortRestartSuperiors.Add("ExtGainPreampDb");

            // The eight LISN Data entries go to the abort-and-restart info but are skipped by
            // AddPureSuperiorDepInfo.
            abortRestartSuperiors.Add("LISN Data 0");
            abortRestartSuperiors.Add("LISN Data 1");
            abortRestartSuperiors.Add("LISN Data 2");
            abortRestartSuperiors.Add("LISN Data 3");
            abortRestartSuperiors.Add("LISN Data 4");
            abortRestartSuperiors.Add("LISN Data 5");
            abortRestartSuperiors.Add("LISN Data 6");
            abortRestartSuperiors.Add("LISN Data 7");

            AddPureSuperiorDepInfo(abortRestartSuperiors);
            DependencyResolver.Add(new ApdAbortAndRestartDepInfo(this, abortRestartSuperiors.ToArray()));

            _dependencyResolver.Init();

            // after DependencyResolver is swicthed on!
            IFrequencyParameter span = _dataDictionary["Span"] as IFrequencyParameter;
            SubscribeToFrequencyChangeEvents(m_centerFreqUI, span);
        }

        /// <summary>
        /// Adds a PureSuperiorDepInfo for each name found in the data dictionary, skipping the
        /// eight LISN Data names; type names such as BWDepInfo get one only if a dictionary entry
        /// of that name exists.
        /// </summary>
        private void AddPureSuperiorDepInfo(List<string> list)
        {
            foreach (string item in list)
            {
                if (item.Equals("LISN Data 0") || item.Equals("LISN Data 1") || item.Equals("LISN Data 2")
                || item.Equals("LISN Data 3") || item.Equals("LISN Data 4") || item.Equals("LISN Data 5")
                || item.Equals("LISN Data 6") || item.Equals("LISN Data 7"))
                    continue;
                if (DataDictionary.Contains(item))
                    DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, item, false));
            }
        }

        /// <summary>
        /// Zero-fills the trace buffers, then looks up every parameter the measurement reads or
        /// writes by its dictionary name.
        /// </summary>
        private void InitializeDataObjects()
        {
            for (int i = 0; i < m_traceArraySegment.Length; i++)
            {
                ListValueUtil.Fill(m_traceArraySegment[i], (double) 0);
            }
            ListValueUtil.Fill(m_traceXArraySegment, 0);

            // Trace X-values can use the data buffer from the Result State Factory, since both arrays are
            // less than or equal to MaxTracePoints and are independent of number of active traces.
            m_traceArray =  DataDictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_traceXArray = DataDictionary.SafeGet<IListParameter>(NameStrings.TraceXArray);
            m_minAmptd = DataDictionary.SafeGet<IDoubleParameter>("Start Frequency");
            m_maxAmptd = DataDictionary.SafeGet<IDoubleParameter>("Stop Frequency");
            m_traceUpdate = DataDictionary.SafeGet<IBooleanParameterArray>("Trace Update");
            m_forceUpdate = DataDictionary.SafeGet<IBooleanParameterArray>("Force Update");
            m_forceDirtyMarker = DataDictionary.SafeGet<IBooleanParameterArray>("Force Dirty Marker");
            m_centerFreqUI = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");
            m_measMode = DataDictionary.SafeGet<IEnumParameter>("Meas Mode");
            m_amptdUnit = DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            m_impedance = DataDictionary.SafeGet<IImpedanceParameter>("Impedance");
            m_autoRange = DataDictionary.SafeGet<IBooleanParameter>("AutoRange");
            m_autoPreamp = DataDictionary.SafeGet<IBooleanParameter>("AutoPreamp");
            m_atten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_lisnType = DataDictionary.SafeGet<IEnumParameter>("LISNType");
            m_lisnPEarth = DataDictionary.SafeGet<IEnumParameter>("LISNPEarth");
            m_userPortLine = DataDictionary.SafeGet<IEnumParameter>("UserPortLine");
            prescan_HighPassFilterMode = DataDictionary.SafeGet<IBooleanParameter>("HighPassFilterMode");
            m_setupOnly = DataDictionary.SafeGet<IBooleanParameter>("SetupOnly");
            _perMHzState = DataDictionary.SafeGet<IBooleanParameter>("PerMHzState");
            _rbw = DataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");

            m_DiagParamGroup = new ParamGroupDiagAcq(ScpiName);
            m_DiagParamGroup.ConnectScpi(ScpiExtender);
            m_DiagParamGroup.UpdateDiagAcqData += DiagParamGroup_UpdateDiagAcqData;

            // The read/fetch helper is created with UpdateMeasReadFetchData as its callback, whose
            // valid indexes run from 1 to 4.
            _measReadFetch = new MeasReadFetch("APD", 4, false, new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));

        }

        /// <summary>
        /// Registers serializers by container type; the signal list and trace serializers share the
        /// SyncRoot that UpdateNewData locks.
        /// </summary>
        private void SetSerializer()
        {
            var limitSerializer = new LimitLineSerializer(m_limitLineStateFactory, ScpiName, this);
            DataSerializers.Add(LimitDataContainerType, limitSerializer);
            var signalListSerializer = new SignalListSerializer(this.SyncRoot, DataDictionary, ScpiName, m_measSetupStateFactory);
            DataSerializers.Add(SignalListContainerType, signalListSerializer);
            var traceSerializer = new ApdTraceSerializer(SyncRoot, DataDictionary, ScpiName);
            DataSerializers.Add(TraceDataContainerType, traceSerializer);
        }

        /// <summary>
        /// Called from OnSetup inside m_stateLock. With demodulation on, the listener takes center
        /// frequency, RBW and RBW shape from the dictionary and runs continuously, with de-emphasis
        /// enabled for any setting other than Off; with demodulation off only Active is cleared and
        /// the other listener settings stay as they were.
        /// </summary>
        private void SetupAnalogDemod()
        {
            DemodType demodType = (DemodType)_dataDictionary.SafeGet<IEnumParameter>("DemodType").Value;
            Deemphasis deEmphasis = (Deemphasis)_dataDictionary.SafeGet<IEnumParameter>("Deemphasis").Value;
            if (demodType != DemodType.Off) //AM_FM
            {
                AnalogDemodListen analogDemod = _mac.AnalogDemod;
                analogDemod.Active = true;
                analogDemod.AudioEnable = true;
                analogDemod.CenterFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                analogDemod.ChannelBandwidth = (double)_dataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").Value;
                analogDemod.RbwShape = (RbwShape)_dataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Shape").Value;
                analogDemod.Continuous = true;
                analogDemod.DeEmphasisEnable = deEmphasis != Deemphasis.Off;
                analogDemod.DeEmphasis = Rules.PhysicsTypeRules.DeEmphasisToTime(deEmphasis);
                analogDemod.DemodTime = _dataDictionary.SafeGet<ITimeParameter>("DemodTime").Value;
                analogDemod.DemodType = demodType;
                }
            else
            {
                //Turn OFF Audio power
                _mac.AnalogDemod.Active = false;
            }
        }

        /// <summary>
        /// Handles a MAC data update, reached both from the NewDataReady event and from
        /// OnProcessResults. Under SyncRoot it copies traces, records the X range, refreshes the
        /// signal list if requested, updates status bits, decides whether markers are settled, then
        /// releases waiters and raises ResultsChanged.
        /// </summary>
        private void UpdateNewData()
        {
            if (!m_isMacOverload)
            {
                m_attenCounter = 0; // counter is reset when the auto-attenuation/preamp are not activated...
            }
            lock (SyncRoot)
            {
                for (int i = 0; i < (TRACE_NUM-1); i++)  //only update current and max trace
                {
                    // Traces whose Trace Update flag is off keep their previous contents.
                    if (m_traceUpdate[i].Value)
                    {
                        m_traceArray[i].Value = _mac.ApdYTrace.CopyAndGetSAListValue(m_traceArraySegment[i]);
                    }
                }

                // Per MHz function
                if (_perMHzState.Value)
                {
                    // The per-MHz conversion runs on the MAC's X trace before that trace is copied
                    // into the X buffer below.
                    PerMHzUtilities.ConvertToPerMHzValue(_rbw.Value,_mac.ApdXTrace,_mac.ApdXTrace.Length, 0);
                }

                // The X buffer is refreshed on every update, whatever the Trace Update flags say.
                m_traceXArray.Value = _mac.ApdXTrace.CopyAndGetSAListValue(m_traceXArraySegment);

                // A per-MHz change raises every Force Update flag once, which through
                // OnForceUpdateChanged also raises the matching Force Dirty Marker flags checked
                // below.
                if (_updateTrace)
                {
                    for (int i = 0; i < TRACE_NUM; i++)
                    {
                        m_forceUpdate[i].Value = true;
                    }
                    _updateTrace = false;
                }

                // The first and last X points, indexes 0 and 1023, become the minimum and maximum
                // amplitude values.
                m_minAmptd.Value = (double)m_traceXArray.Value[0];
                m_maxAmptd.Value = (double)m_traceXArray.Value[TRACE_SIZE-1];

                // Get Signal List if it is automated meas
                if (automatedMeas)
                {
                    m_signalListDataHandler.UpdateMeasureResult();
                    automatedMeas = false;
                }

                // Update StatusBits after updating everything else
                _statusBitsManager.SetStatusBits(_mac.StatusBits);

                /*Determine the end time of measurement. It is the end time of the latest trace out of the already visible traces.
                                           ___________       _________
                               dirtyMarker |           | _____|         |
                                   ________|________   |  |__  ______  _|___________
                               trace#1             |  |  |  | | |    trace#2
                                   ________________|__|__|__|_|_|________________
                               trace#3
                                   
                         State                     1           2      3    4    5
                                (1)      After meas has completed its 1st trace
                                (2)      Dirty Marker is false
                                (3)(4)   All the already visible traces has been updated
                                (5)      Mark the meas ended in this condition
                         Note : from 1 to 5, it is possible that the meas end first, dirty marker update second and the last trace update third.
                                But it is using a harsh condition which to inform the end of meas by waiting of all the invisible traces get updated.
                                Meas ended after the latest trace has updated.
                */
                bool bEnded = false;
                // bEnded ends true unless some trace has Force Dirty Marker set while its Trace
                // Update is off, and the loop stops at that trace. Example: dirty flags [false,
                // true, true] with update flags [true, false, true] stops at trace 1, leaving
                // trace 2's flag set and the dirty marker on; dirty flags of visible traces
                // checked before the stop are cleared.
                for (int i = 0; i < TRACE_NUM; i++)
                {
                    if (m_forceDirtyMarker[i].Value)
                    {
                        if (m_traceUpdate[i].Value)
                        {
                            bEnded = true;
                            m_forceDirtyMarker[i].Value = false; // restore default state.
                        }
                        else
                        {
                            //trace is invisible. ignore this set of invisible traces, but continue check all visible traces.
                            bEnded = false;
                            break;  // this is important to guarantee that it has been updated marker before signal for end of meas....
                        }
                    }
                    else
                    {
                        //trace is visible
                        bEnded = true;
                    }
                }
                if (bEnded)
                {
                    // Markers are marked clean only when no trace was left waiting in the loop
                    // above.
                    _dirtyMarker.Value = false;
                }

                // Delay the trace signals until traces and delta markers are calculated.
                m_waitSingleMeas.Set(); // Just set

                // meas stop indicator
                _waitMeasExit.Set();

                EventHelper.SafeInvokeEvent(ResultsChanged, this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Prepares one run: clears the abort and overload flags, marks markers dirty, copies all
        /// settings into the MAC under m_stateLock, runs the setup assistant, then calls
        /// _mac.Setup.
        /// </summary>
        protected override void OnSetup()
        {
            _aborted = false;

            // A change of the UI center frequency clears only trace 2, the third buffer; the other
            // traces keep their data.
            if (m_centerFreqUI.Value != m_centerFreqUI.PreviousValue)
            {
                InitializeResults(2);
            }

            this._dirtyMarker.Value = true;
            
            m_isMacOverload = false;


            lock (m_stateLock)
            {
                _mac.CenterFrequency = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI").Value;
                _mac.MechAttenuation = DataDictionary.SafeGet<IDoubleParameter>("Mechanical Atten").Value;
                // Preamp mode: Internal Preamp off gives Off; on with the Low band gives Low; on
                // with any other band gives Full.
                var preampMode = PreAmpMode.Off;
                if (DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp").Value)
                {
                    if ((PreampBand)(DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band").Value) == PreampBand.Low)
                    {
                        preampMode = PreAmpMode.Low;
                    }
                    else
                    {
                        preampMode = PreAmpMode.Full;
                    }
                }
                _mac.PreAmpMode = preampMode;
                _mac.PreSelectorOffset = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust").Value;
                _mac.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
                _mac.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);
                _mac.MeasurementTime = DataDictionary.SafeGet<ITimeParameter>("Meas Time").Value;
                _mac.FilterShape = RBWType.Gaussian;
                _mac.IFBW = DataDictionary.SafeGet<IFrequencyParameter>("Gaussian3dBRbw").Value;
                _mac.CenterAmptd = -50;
                _mac.SingleCapture = !(DataDictionary.SafeGet<IBooleanParameter>("Continuous Mode").Value);
                // External gain is passed as a negative attenuation: a gain of 10 becomes an
                // ExternalAtten of -10.
                _mac.ExternalAtten = -InputOutputUtility.GetExtGainValue(_dataDictionary, false);
 
                TriggerUtils.SetMacParameters(_mac, DataDictionary);

                // SetupOnly is one-shot: its value goes to the MAC and the parameter is cleared,
                // so the next setup sends false unless it is set again.
                _mac.SetupOnly = m_setupOnly.Value;
                m_setupOnly.Value = false;
                SetupAnalogDemod();
            }

            // The assistant runs outside m_stateLock, after all direct MAC assignments and before
            // _mac.Setup.
            m_setupAssistant.Run();

            _mac.Setup();
        }

        protected override void OnAcquisition()
        {
            _mac.Execute();
        }

        /// <summary>
        /// Results of an aborted run are dropped; otherwise the same UpdateNewData as the
        /// NewDataReady path runs.
        /// </summary>
        protected override void OnProcessResults()
        {
            if (_aborted)
            {
                return;
            }
            UpdateNewData();
        }

        /// <summary>
        /// Setting _aborted before _mac.Abort makes a later OnProcessResults skip this run's data.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            _aborted = true;
            _mac.Abort();
        }

        protected override void EnterIdle(object sender, EventArgs e)
        {
            EventHelper.SafeInvokeEvent(OnEnterIdleState, this, EventArgs.Empty);
            base.EnterIdle(sender, e);
        }

        /// <summary>
        /// Event handlers are removed and the MAC disposed only for an explicit dispose with a MAC
        /// present; _mac is nulled in either case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _mac != null)
            {
                _mac.Completed -= OnMacCompleted;
                _mac.NewDataReady -= OnMacNewData;
                _mac.ADCOverload -= OnMacOverload;
                _mac.RFPreselOverload -= OnMacOverload;
                _mac.Dispose();
            }
            _mac = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Ignored while the measurement is inactive; otherwise adjusts the detector power settings
        /// now and leaves the trace refresh to the next UpdateNewData through _updateTrace.
        /// </summary>
        private void PerMHzStateChanged(object sender, EventArgs e)
        {
            if (!IsActive)
            {
                return;
            }
            PerMHzUtilities.PerMHzAdjustDetectorCurrentPowerAndMaxPower(_dataDictionary);
            _updateTrace = true;
        }

        /// <summary>
        /// traceIndex -1 covers buffers 0 to 2 and any other value only that buffer, while the X
        /// buffer is always cleared. Example: InitializeResults(2) resizes and zero-fills the X
        /// buffer and trace 2 only. An index above 2 or below -1 fails on the array access.
        /// </summary>
        public void InitializeResults(int traceIndex)
        {
            int iIdxStart = -1 == traceIndex ? 0 : traceIndex;
            int iIdxEnd = -1 == traceIndex ? 2 : traceIndex;

            // Buffers shrunk to zero by OnAllocateArraySegments or PrepareResources are grown back
            // to 1024 points before being filled.
            if (m_traceXArraySegment.Length != TRACE_SIZE)
            {
                m_traceXArraySegment.Resize(TRACE_SIZE);
            }

            ListValueUtil.Fill(m_traceXArraySegment, 0);
            m_traceXArray.Value = m_traceXArraySegment.GetSAListValue();

            for (int i = iIdxStart; i <= iIdxEnd; i++)
            {
                if (m_traceArraySegment[i].Length != TRACE_SIZE)
                {
                    m_traceArraySegment[i].Resize(TRACE_SIZE);
                }
                ListValueUtil.Fill(m_traceArraySegment[i], 0);
                m_traceArray[i].Value = (m_traceArraySegment[i]).GetSAListValue();
            }
        }

        /// <summary>
        /// MAC completion is forwarded to the measurement state machine as a Completed event.
        /// </summary>
        private void OnMacCompleted(object sender, EventArgs e)
        {
            SignalMeasControlEv(MeasControlEv.Completed);
        }

        private void OnMacNewData(object sender, EventArgs e)
        {
            UpdateNewData();
        }

        /// <summary>
        /// Finds which flag raised the event; a flag becoming true marks that trace's markers
        /// dirty, while a change to false does nothing.
        /// </summary>
        private void OnForceUpdateChanged(object sender, EventArgs e)
        {
            int index = m_forceUpdate.FindIndex(sender);
            if (m_forceUpdate[index].Value)
            {
                m_forceDirtyMarker[index].Value = true;
            }
        }

        /// <summary>
        /// Acts only with AutoRange on. The first five overloads each add 2.0 to the attenuation;
        /// after that, if Auto Preamp and Internal Preamp are both on the preamp is switched off,
        /// otherwise 10 more is added. Example from a counter of 0 with no clean update between:
        /// five overloads add 10 in all, a sixth turns the preamp off, and a seventh adds 10. The
        /// thread sleeps 100 ms before AbortAndRestart.
        /// </summary>
        private void OnMacOverload(object sender, EventArgs e)
        {
            if (m_autoRange.Value)
            {
                m_isMacOverload = true;
                IBooleanParameter internalPreamp = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");                
                //the counter is to control that we add max 5 times preamp/atten before the Auto Range note setting message is turned on.
                if (m_attenCounter < 5)
                {
                    m_atten.Value += 2.0;
                    m_attenCounter++;
                }
                else
                {
                    if (m_autoPreamp.Value && internalPreamp.Value)
                    {
                        internalPreamp.Value = false;
                    }
                    else
                    {
                        m_atten.Value += 10;
                    }
                }
                //Assert our atten/preamp values and restart sweep..
                Thread.Sleep(100);
                AbortAndRestart(true);
            }
        }

        #region LISN

        /// <summary>
        /// When the measurement is switched off, a raised internal preamp warning is cleared using
        /// the current preamp minimum frequency.
        /// </summary>
        protected override void OnMeasOff()
        {
            base.OnMeasOff();

            IBooleanParameter warning = DataDictionary.SafeGet<IBooleanParameter>("InternalPreampWarning");
            if (warning.Value)
            {
                EmiInternalPreampWarningDepInfo.ClearPreampWarning(warning, EmiInternalPreampWarningDepInfo.GetPreampMinFreqObj(EmiInternalPreampWarningDepInfo.GetPreampMinFreq(DataDictionary)));
            }
        }

        /// <summary>
        /// On return to the measurement, ValidateMeasGlobals runs first, then the preamp warning is
        /// raised if Internal Preamp is on and the UI center frequency is below the preamp minimum
        /// frequency.
        /// </summary>
        protected override void ExitMeasOff()
        {
            base.ExitMeasOff();

            ValidateMeasGlobals();
            if (DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp").Value)
            {
                double cf = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI").Value;
                double minfreq = EmiInternalPreampWarningDepInfo.GetPreampMinFreq(DataDictionary);

                if (cf < minfreq)
                {
                    const string key = "InternalPreampWarning";
                    IBooleanParameter parameter = DataDictionary.SafeGet<IBooleanParameter>(key);
                    EmiInternalPreampWarningDepInfo.SetPreampWarning(parameter, EmiInternalPreampWarningDepInfo.GetPreampMinFreqObj(minfreq));
                }
            }
        }

        /// <summary>
        /// Empty hook called from ExitMeasOff before the preamp check; derived classes can override
        /// it.
        /// </summary>
        protected virtual void ValidateMeasGlobals()
        {
        }

        #endregion LISN
        #region IBWCC

        /// <summary>
        /// Expects DiagAcqEventArgs, and any other argument type throws on the cast. Copies the
        /// data source location and simulation type to the MAC, then restarts so the next
        /// acquisition uses them.
        /// </summary>
        private void DiagParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            DiagAcqEventArgs ev = (DiagAcqEventArgs)e;
            _mac.DataSourceLocationType = ev.PhysicsSourceLocationType;
            _mac.DataSourceLocation = ev.PhysicsSourceLocation;
            _mac.DataSourceSimulationType = ev.SimulationType;

            AbortAndRestart();
        }

        #endregion
    }
}
