/*
 * Builds the noise figure measurement: the constructor reads instrument facts from the shared
 * platform database, then creates the helpers for noise source, ENR, external LO, calibration,
 * limits, results, reference trace and signal path. It registers each helper in
 * InterfaceDictionary under its interface type so other components can find it. The order of steps
 * matters, because later helpers take earlier ones as arguments: results before the reference
 * trace, and ENR and the DUT profile manager before the signal path config. Two lock objects are
 * shared: SyncRoot with the limit adapter and the total-results lock with the results object.
 * Dispose saves the parent's power-on persistents and releases the MAC measurement.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using Xsa.Measurement.Core;
using BriroDor.InstConfiguration;
using BriroDor.MAC;
using BriroDor.Dsp;
using BriroDor.Types;
using BriroDor.Application;
using BriroDor.Application.ScpiListQuery;
using BriroDor.BackusDsp;
using BriroDor.InstInterfaces;
using BriroDor.Graph.DrawEngine;
using BriroDor.PlatformDatabase;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

using Keysight.SA.Hooks;

using Keysight.Dca.Hooks;

#endregion

namespace BriroDor.Measurements.NoiseFigure {
    public partial class NoiseFigureMeasurement : MeasurementBase, INoiseFigureActions, IOptimizePresel {
        //SLDM Results in a separate class (totals and histograms)
        NoiseFigureResults m_Results;

        // SNS management
        NoiseFigureSNS m_SNS;

        // ENR management
        NoiseFigureENR m_ENR;

        // External LO management.
        INoiseFigureExtLOController m_ExtLOController;
        /// <summary>
        /// Set in the constructor to whatever NoiseFigureExtLOPool.Instance returns; the
        /// measurement does not create the pool itself.
        /// </summary>
        NoiseFigureExtLOPool m_ExtLOPool;

        //frequency resolver
        NoiseFigureFrequencyResolver m_NoiseFigureFrequencyResolver;

        // Measurement validator
        MeasValidator m_MeasValidator;
        /// <summary>
        /// The constructor casts this from the platform database, and its concrete type decides the
        /// IsNFA flag that is written back into that database.
        /// </summary>
        InstrumentNoiseFigureDatabase m_InstNFDatabase;

        /// <summary>
        /// Volatile, so a write made on one thread through ResultsUpdated is seen by readers on
        /// other threads without a lock.
        /// </summary>
        volatile bool m_ResultsUpdated;
        bool m_Aborted;
        bool m_ResetAverageCounter;

        IMessageService m_MessageService;
        /// <summary>
        /// The shared hashtable from the DataDictionary entry "PlatformDatabase". The constructor
        /// reads it and also writes to it (the IsNFA entry).
        /// </summary>
        Hashtable m_PlatformDB;

        /// <summary>
        /// Created in the constructor with the DataDictionary and the value 4, then registered as
        /// INoiseFigureLimitHandler. The LimitHandler setter can replace this field, but the entry
        /// registered at construction is not updated by that setter.
        /// </summary>
        private NoiseFigureLimitHandler m_LimitHandler;
        private NoiseFigureLimitAdapter m_LimitAdapter;
        private NoiseFigureLimitScpiShim m_LimitScpiShim;

        /// <summary>
        /// Assigned through CreateUncertaintyCalculator, which the constructor calls only when
        /// m_EnableNewUncertCalc is true. Calculator returns the field as it is.
        /// </summary>
        INFUncertCalculator m_Calculator;

        public event EventHandler ResultsChanged;

        IBooleanParameter m_MeasValid;
        ITimeParameter m_SweepTime;
        IBooleanParameter m_AutoSweepTime;
        IBooleanParameter m_ManualCal;
        IBooleanParameter m_ManualMeas;
        ImmediateAction m_ScpiManualCal;
        ImmediateAction m_ScpiManualMeas;
        ImmediateAction m_ManualModeAbort;
        IEnumParameter m_ManualStatus;

        bool m_ManualCalCompleted = false;
        bool m_ScpiMeas = false;
        bool m_AcceptContScpi = false;

        public bool ResultsUpdated {
            get { return m_ResultsUpdated; }
            set { m_ResultsUpdated = value; }
        }
        /// <summary>
        /// Returned by SyncRoot and passed to the limit adapter, so both share one lock for
        /// measurement-wide synchronisation.
        /// </summary>
        private object m_lockValue = new object();
        /// <summary>
        /// Passed to NoiseFigureResults at construction, so the results object and this class lock
        /// the same object around total results.
        /// </summary>
        private object m_TotalResultLock = new object();

        /// <summary>
        /// Returns the current field, while InterfaceDictionary holds the value the field had when
        /// the constructor registered it as ICommonMarkerDataHandler.
        /// </summary>
        public NoiseFigureMarkerDataHandler MarkerDataHandler { get { return m_MarkerDataHandler; } }

        public object SyncRoot { get { return m_lockValue; } }

        // Cal Commands
        private System.Threading.ManualResetEvent m_WaitForTempReadEvent = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// Starts non-signaled, so waiting on this event blocks until it is set.
        /// </summary>
        private System.Threading.ManualResetEvent m_WaitForMeasCompleteEvent = new System.Threading.ManualResetEvent(false);
        private System.Threading.ManualResetEvent m_WaitForMeterMeasCompleteEvent = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// Unlike the other events, this one starts signaled, so a wait on it returns at once until
        /// something resets it.
        /// </summary>
        private System.Threading.ManualResetEvent m_WaitForFetchCompleteEvent = new System.Threading.ManualResetEvent(true);
        private System.Threading.ManualResetEvent m_WaitManualModeCompEvent = new System.Threading.ManualResetEvent(false);
        private bool m_PriorContMode = true;

        bool m_AllowManualModeCompMessage = true;
        BriroDor.Application.ScpiListQuery.ListQueryDelegate MeasDelegate;
        BriroDor.Application.ScpiListQuery.ListQueryDelegate ReadDelegate;
        BriroDor.Application.ScpiListQuery.ListQueryDelegate FetchDelegate;
        BriroDor.Application.ScpiListQuery.ListQueryDelegate ReadPowerDelegate;
        BriroDor.Application.ScpiListQuery.ListQueryDelegate FetchPowerDelegate;

        /// <summary>
        /// A field initializer, so this service lookup runs before the base MeasurementBase
        /// constructor and before InitializeComponent.
        /// </summary>
        BriroDor.InstInterfaces.IGpibService m_GPIBService = InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IGpibService>();

        SAListParameterArray<double> m_TraceArray;
        SAListParameter<double> m_StripChartTrace;
        IEnumParameter m_MeterViewTraceDataType;

        NoiseFigureMarkerDataHandler m_MarkerDataHandler;

        IBooleanParameter m_ContinuousPkSearch;

        IListParameter m_MeasFrequencyList;
        IListParameter m_DisplayFrequencyList;
        IEnumParameter m_SelectedTrace;
        IEnumParameter m_Trace1DataType;
        IEnumParameter m_Trace2DataType;

        IBooleanParameterArray m_TraceUpdateStateArray;  //0:Trace1, 1:Trace2

        IEnumParameter m_FrequencyMode;
        IIntParameter m_SweepPoints;
        IIntParameter m_NumCalPoints;
        IFrequencyParameter m_ResolutionBW;
        /// <summary>
        /// Reads and writes go straight to the m_NumCalPoints parameter, so this property can be
        /// used only once that parameter object has been assigned.
        /// </summary>
        public int NumCalPoints { get { return m_NumCalPoints.Value; } set { m_NumCalPoints.Value = value; } }

        IBooleanParameter m_AutoRbw;
        IDoubleParameter m_MechAtten;
        double m_MechAttenPrior2Cal;
        IDoubleParameter m_MinAtten;
        IBooleanParameter m_SweepAverageState;
        IIntParameter m_SweepAverageNumber;
        IIntParameter m_SweepAverageCounter;

        int m_ReadingMeterResultCounter;

        bool m_ReadingMeterResultFlag;
        int m_CalFreqSetPtCounter = 0;
        int m_SetPointArmCounter;

        // SNS User values
        IBooleanParameter m_SNSChanged;
        IBooleanParameter m_ThreadSNSAttached;
        ITemperatureParameter m_TCold;
        IEnumParameter m_TColdMode;
        IEnumParameter m_NoiseSourceState;
        IBooleanParameter m_UserTColdFromSNSParam;
        ImmediateAction m_UserTColdFromSNS;
        ImmediateAction m_FillCalTableFromSNS;
        ImmediateAction m_FillMeasTableFromSNS;

        IBooleanParameter m_UsbPAConnected;

        // DUT User values
        IRelativeAmplitudeParameter m_LossBeforeDUTFixedValue;
        ITemperatureParameter m_LossBeforeDUTTemperature;
        IEnumParameter m_LossBeforeDUTMode;
        IEnumParameter m_LossAfterDUTMode;
        IRelativeAmplitudeParameter m_LossAfterDUTFixedValue;
        ITemperatureParameter m_LossAfterDUTTemperature;
        IListParameter m_LossBeforeDUTFrequencies;
        IListParameter m_LossBeforeDUTValues;
        IListParameter m_LossAfterDUTFrequencies;
        IListParameter m_LossAfterDUTValues;
        ImmediateAction m_DeleteUserCal;

        IOnOffParameter m_ApplyCal;
        IEnumParameter m_CalType;
        IEnumParameter m_CalStatus;

        IBooleanParameter m_InternalPreampOnOff;
        double m_PreampRange;
        double m_PreampLowBandMaxFreq;

        IBooleanParameter m_AutoScaling1;
        IBooleanParameter m_AutoScaling2;
        IBooleanParameter m_AutoScalingMeterView;

        ImmediateAction m_StoreRefTrace;
        ImmediateAction m_StoreRefTraceBak;

        IEnumParameter m_DUT;
        IBooleanParameter m_SystDownConv;
        IEnumParameter m_DUTLOFreqMode;
        IEnumParameter m_SysLOFreqMode;
        IEnumParameter m_FrequencyContext;
        /// <summary>
        /// The constructor always overwrites this default with the platform database's
        /// "PreselHwExists" value, then passes it to NoiseFigureCalibration.
        /// </summary>
        bool m_PreselHwExist = true;
        IFrequencyParameter m_RFFixedFrequency;

        IListParameter m_UserFrequencyList;

        IListParameter m_RFUserFreqList;
        IListParameter m_IFUserFreqList;
        IListParameter m_LOUserFreqList;

        // Sorted at calculation time.
        IListParameter m_RFFrequencyList;
        IListParameter m_LOFrequencyList;
        IListParameter m_IFFrequencyList;

        IEnumParameter m_ENRMode;
        IIntParameter m_TablePosition;
        IIntParameter m_DisplayTablePosition;
        IBooleanParameter m_CalibrationPending;

        //cal time 
        bool m_ScpiCal;        
        bool m_CalInProgress;
        bool m_ManualMeasInProgress;
        bool m_ManualMessageDisplayed;
        bool m_ResetStripChartResult = true;
        NoiseFigureCalibration m_Calibration;
        IBooleanParameter m_OptimisePreselectorPending;
        bool m_OptPreselInProgress = false;
        bool m_ScpiOptPres = false;
        bool m_AbortCalInAbortAndRestart = true;
        IBooleanParameter m_DeleteUserCalPending;
        bool m_ScpiDeleteUserCal;

        //variables have been added in order to allow ramp for SNS
        double m_PreCalSweepTime;
        bool m_PreCalAutoSweepTime;
        bool m_PreCalAverageState;
        bool m_RestoringSwpSettings;
        /// <summary>
        /// Exposes the results only through the INoiseFigureResults interface, the same interface
        /// it is registered under.
        /// </summary>
        public INoiseFigureResults Results {
            get {
                return m_Results;
            }
        }

        public NoiseFigureLimitHandler LimitHandler {
            get {
                return m_LimitHandler;
            }
            set {
                m_LimitHandler = value;
            }
        }

        public NoiseFigureSNS SNS {
            get {
                return m_SNS;
            }
        }

        public NoiseFigureFrequencyResolver NoiseFigureFrequencyResolver {
            get {
                return m_NoiseFigureFrequencyResolver;
            }
        }

        public INoiseFigureENR ENR {
            get {
                return m_ENR;
            }
        }

        public INoiseFigureExtLOController ExtLOController {
            get {
                return m_ExtLOController;
            }
        }

        ImmediateAction m_AllTracesOn;

        IListParameter m_YTFFrequencies;
        IListParameter m_YTFValues;
        ArrayList m_YTFFreqs;

        bool m_PonPersistentChange;
        public bool PonPersistentChange {
            get { return m_PonPersistentChange; }
            set { m_PonPersistentChange = value; }
        }
        bool m_IsNFELicensed;
        NoiseFigureAutoScalingHandler m_AutoScalingHandler;
        IBooleanParameter m_StripChartViewEnabled;
        IBooleanParameter m_2FPLicensed;
        IBooleanParameter m_EnableNewUncertCalc;

        bool m_Recalling;
        bool m_RBWAutoAdjusting;

        /// <summary>
        /// The setter passes the assigned recalling state on to the ExtLO controller.
        /// </summary>
        public bool Recalling {
            get { return m_Recalling; }
            set {
                m_Recalling = value;
                // Because of the null check, this setter can run before the constructor assigns
                // m_ExtLOController; in that case only the local flag changes.
                if (m_ExtLOController != null) {
                    m_ExtLOController.IsRecalling = value;
                }
            }
        }

        public bool RBWAutoAdjusting {
            get { return m_RBWAutoAdjusting; }
        }

        public NoiseFigureMeasurement(BriroDor.Application.IApplication parent, IMeasConfig measConfig) : base("NFIG", parent, measConfig) {
            // Runs first, before any platform data is read or any helper is created.
            InitializeComponent();

            m_MessageService = InstrumentServiceProvider.GetService<IMessageService>();

            // Get constructor parameters.

            m_PlatformDB = base.DataDictionary.SafeGet<System.Collections.Hashtable>(
                "PlatformDatabase" // DataDictionary entry matches the platform database key name.
            );

            // A value of the wrong type throws InvalidCastException. A missing key makes the
            // Hashtable indexer return null, and the cast keeps it null.
            m_InstNFDatabase = (InstrumentNoiseFigureDatabase)m_PlatformDB[
                "InstrumentNoiseFigureData" // DataDictionary entry matches the platform database key name.
            ];

            // Unboxing to bool throws if the key is missing (null) or holds a value that is not a
            // bool, so the constructor requires this entry.
            m_PreselHwExist = (bool)m_PlatformDB[ // DataDictionary entry matches the platform database key name.
                "PreselHwExists" // NameString is in flux and this is used in other files.
            ];

            // Stores true only when the database is an Nfa50GHzInstNFDatabase or an
            // NfaInstNFDatabase, and false for any other type, including null.
            m_PlatformDB[NameStrings.IsNFA]= m_InstNFDatabase is Nfa50GHzInstNFDatabase || m_InstNFDatabase is NfaInstNFDatabase;
            ScpiName = "NFIGure";
            DisplayName = "Noise|Figure";
            HelpContext = 27391;

            m_SNS = new NoiseFigureSNS(this);

            this.m_ENR = new NoiseFigureENR(this);
            this.InterfaceDictionary.Add(typeof(INoiseFigureENR), this.m_ENR);

            m_ExtLOController = NoiseFigureMultiExtLOController.Instance;
            m_ExtLOPool = NoiseFigureExtLOPool.Instance;
            InterfaceDictionary.Add(typeof(INoiseFigureExtLOController), m_ExtLOController);

            // Runs before m_2FPLicensed and m_EnableNewUncertCalc are read below, so those
            // parameters must be available once this call returns.
            InitializeDataObjects();

            m_Calibration = new NoiseFigureCalibration(this, m_PreselHwExist);
            this.InterfaceDictionary.Add(typeof(INoiseFigureCalProfile), this.m_Calibration);
            // When the presentation is not WPF, or when 2FP is not licensed, m_DutProfileMgr is
            // never created. The signal path config below then receives it as null.
            if (NoiseFigureFunctions.IsWpfPresentation() && m_2FPLicensed.Value) {
                m_DutProfileMgr = new NoiseFigureDutProfileManager(this);
                m_DutProfileMgr.Initialize();
                m_DutProfileMgr.InitializeEvents();
                InterfaceDictionary.Add(typeof(NoiseFigureDutProfileManager), m_DutProfileMgr);
                m_Calibration.DutProfileManager = m_DutProfileMgr;
            }

            //creates the frequency resolver
            m_NoiseFigureFrequencyResolver = new NoiseFigureFrequencyResolver(DataDictionary, DependencyResolver);

            m_LimitHandler = new NoiseFigureLimitHandler(DataDictionary, 4);
            // Receives this class's SyncRoot, so limit updates lock the same object as other users
            // of SyncRoot.
            m_LimitAdapter = new NoiseFigureLimitAdapter(DataDictionary, this, parent, this.SyncRoot);

            InterfaceDictionary.Add(typeof(INoiseFigureLimitHandler), m_LimitHandler);

            m_AutoScalingHandler = new NoiseFigureAutoScalingHandler(DataDictionary);

            m_diagDataAcqParamGroup = new NoiseFigureDiagDataAcg("[NFIGure]");
            m_diagDataAcqParamGroup.ConnectScpi(base.ScpiExtender);
            // Diagnostic data-acquisition updates are routed to
            // DiagDataAcqParamGroupUpdateDiagAcqData on this measurement.
            m_diagDataAcqParamGroup.UpdateDiagAcqData += new EventHandler(DiagDataAcqParamGroupUpdateDiagAcqData);


            // Created here, so the lazy branch in DialogHelper runs only if the field is null
            // later. The calibration receives the same instance that is registered.
            m_DialogHelper = new NFDialogHelper();
            m_Calibration.DialogHelper = m_DialogHelper;
            InterfaceDictionary.Add(typeof(INFDialogHelper), m_DialogHelper);

            InitializeSerializers();

            //create the results object
            m_Results = new NoiseFigureResults(DataDictionary, m_TotalResultLock);
            // Must come before the reference trace is built, because NoiseFigureReferenceTrace
            // takes m_Results as an argument.
            this.InterfaceDictionary.Add(typeof(INoiseFigureResults), m_Results);

            // The uncertainty calculator is created only when this parameter is true at
            // construction. Otherwise m_Calculator is left as this constructor found it.
            if (m_EnableNewUncertCalc.Value)
            {
                CreateUncertaintyCalculator();
            }

            m_ReferenceTrace = new NoiseFigureReferenceTrace(m_Results, _dataDictionary);
            this.InterfaceDictionary.Add(typeof(INoiseFigureReferenceTrace), m_ReferenceTrace);

            // The signal path config is built only when the DataDictionary has a SignalPathConfig
            // entry. Otherwise m_SignalPathConfig is not set here and is not registered below.
            if (DataDictionary.Contains(NameStrings.SignalPathConfig) == true) {
                double instrumentFULL_SCALE_FIXED_LO_FREQUENCY = (double)m_PlatformDB[
                    "StopDefaultNominal" // DataDictionary entry matches the platform database key name.
                ];

                // Pairs the instrument noise figure database with the "StopDefaultNominal"
                // frequency. Unboxing it to double throws if that entry is missing or is not a
                // double.
                IInstrumentNoiseFigureData instrumentNoiseFigureData = new InstrumentNoiseFigureData(m_InstNFDatabase, instrumentFULL_SCALE_FIXED_LO_FREQUENCY);

                m_SignalPathConfig = new NoiseFigureSignalPathConfig(DataDictionary, ENR, instrumentNoiseFigureData, m_DutProfileMgr);
            }

            // The meter-result counter starts at the full number of points in the meter view
            // trace.
            this.m_ReadingMeterResultCounter = NoiseFigureMeasurement.POINTS_IN_METER_VIEW_TRACE;

            // Registers the field's value at this moment, whatever InitializeComponent or
            // InitializeDataObjects have assigned to it.
            this.InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), m_MarkerDataHandler);

            this.InterfaceDictionary.Add(typeof(INoiseFigureActions), this);
            this.InterfaceDictionary.Add(typeof(IOptimizePresel), this);

            // The interface is registered only when the signal path config was built above.
            if (m_SignalPathConfig != null) {
                this.InterfaceDictionary.Add(typeof(INoiseFigureSignalPathConfig), m_SignalPathConfig);
            }

            Keysight.SA.InstConfInterfaces.IxSAConfiguration configService = InstrumentServiceProvider.GetService<Keysight.SA.InstConfInterfaces.IxSAConfiguration>();
            // A missing configuration service leaves m_IsPcInst false; it becomes true only when
            // the product family is Instr_PC.
            if ((configService != null) && (configService.CurrentFamilyConfigName == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.Instr_PC))
                m_IsPcInst = true;

            // Runs last, once every helper and interface registration above is in place.
            Initialize();
        }

        /// <summary>
        /// The parent is cast to ApplicationBase, so the save call throws if the parent is of
        /// another type. m_MacMeas is disposed only on the disposing path, but it is set to null on
        /// both paths.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                ((ApplicationBase)this._parentApp).SavePowerOnPersistents();
                if (this.m_MacMeas != null)
                    this.m_MacMeas.Dispose();
            }
            this.m_MacMeas = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and registers a new helper when the field is null; otherwise it returns the
        /// helper the constructor made.
        /// </summary>
        public NFDialogHelper DialogHelper
        {
            get {
                if (this.m_DialogHelper == null)
                {
                    this.m_DialogHelper = new NFDialogHelper();
                    this.InterfaceDictionary.Add(typeof(INFDialogHelper), this.m_DialogHelper);
                }
                return this.m_DialogHelper; 
            }
        }
        public INFUncertCalculator Calculator
        {
            get { return m_Calculator; }
        }

        NoiseFigureReferenceTrace m_ReferenceTrace;

        public NoiseFigureReferenceTrace ReferenceTrace
        {
            get { return m_ReferenceTrace; } 
        }

        public NoiseFigureCalibration Calibration
        {
            get { return m_Calibration; }
        }

        public bool CalInProgress
        {
            get { return m_CalInProgress; }
        }

        /// <summary>
        /// Disposed and then cleared in Dispose.
        /// </summary>
        BriroDor.MAC.NoiseFigureMac m_MacMeas;
        SetupAssistant m_SetupAssistant;
        NoiseFigureDiagDataAcg m_diagDataAcqParamGroup;
        NFDialogHelper m_DialogHelper;
        NoiseFigureDutProfileManager m_DutProfileMgr;

        #region scpi commands
        #region action commands
        #region delete user cal
        Keysight.Ccl.Api.UI.Scpi.ScpiTree m_ScpiTree;
        #endregion
        #endregion
        #endregion
        #region misc methods
        /// <summary>
        /// Set to true only by the constructor, when the configuration service reports the Instr_PC
        /// product family.
        /// </summary>
        private bool m_IsPcInst = false;
        #endregion
#region NoiseFigureMarkerDataHandler and UpdatePeakSearch option for continious pksearch
        /// <summary>
        /// Stays null unless the constructor finds a SignalPathConfig entry in the DataDictionary.
        /// </summary>
        NoiseFigureSignalPathConfig m_SignalPathConfig;
        #endregion

    }
}
