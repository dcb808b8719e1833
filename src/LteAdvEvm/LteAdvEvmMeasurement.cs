#define OBSOLETE_BMAC
#define OBSOLETE_MACRO
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;

using BriroDor.AppCommon;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.Measurements.VSA;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Vsa.Interfaces;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using Keysight.SA.Graph.DrawEngine.Wpf;
using BriroDor.Graph.DrawEngine.Wpf;
using AgilentPhysics = BriroDor.Physics;

namespace BriroDor.Measurements.LteAdvEvm
{
    public abstract partial class LteAdvEvmMeasurement : VsaMeasurementBaseEx, ISAMMeasurement, ILteAdvEvmCommon, ILteaMeasurementDisplay, ILteAdvUserMappingGetter, ILteAdvUserDataProviders, ILteAdvActionHandlers
    {
        #region - Initialization -

        protected abstract void InitializeFormatParamSets(Keysight.SA.AppCommon.ScpiExtender scpiExtender);
        protected abstract void InitializeSerializers();

        public LteAdvEvmMeasurement(string name, BriroDor.Application.IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig)
            : base(name,  parent,  measConfig)
        {
            this.HelpContext = 29080;
            this.ScpiName = "EVM";
            this.DisplayName = "Modulation|Analysis";

            this.Initialize();
            this._measReadFetch = new BriroDor.Application.MeasReadFetch(this.ScpiName, 13, true, UpdateMeasReadFetchData);

            this._traceDataHelper = new TraceDataHelper() {IsNBIoTCarriers = _isNBIoTCarriers, _meas = this};
            this.ConstructTraceOperationPool();

            this._traceNames = TraceDataHelper.TraceNames;
            this.ConstructTraceDisplayNamePool();

            this._isCopyAutoToManualVectorsCached[0] = true;
            this._isCopyAutoToManualVectorsCached[1] = true;
            this._isCopyAutoToManualVectorsCached[2] = true;
            this._isCopyAutoToManualVectorsCached[3] = true;
            this._isCopyAutoToManualVectorsCached[4] = true;

            this._FeGainMode = this.DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");

            DrawEngineStates = new DrawEngineStatus[MAX_NUM_TRACE_COUNT];
            for (int i = 0; i < MAX_NUM_TRACE_COUNT; i++)
            {
                DrawEngineStates[i] = DrawEngineStatus.Disconnected;
                _actionsInit[i] = false;
            }

            // Initialize the current/previous viewCC config
            _viewCCCfgPrev = new ViewCCConfig[MAX_NUM_TRACE_COUNT];
            _viewCCCfg = new ViewCCConfig[MAX_NUM_TRACE_COUNT];
            _viewCCCfgPrev[0] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.CC0, TraceName = "Layer IQ Meas1" };
            _viewCCCfgPrev[1] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.CC0, TraceName = "Spectrum1" };
            _viewCCCfgPrev[2] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.CC0, TraceName = "Layer Error Vector Spectrum1" };
            _viewCCCfgPrev[3] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.CC0, TraceName = "Demod Error Summary1" };
            _viewCCCfgPrev[4] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.CC0, TraceName = "" };    // CCDD1 (DSP emulation trace) for desktop GUI
            _viewCCCfgPrev[5] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.CC0, TraceName = "" };    // CCDD2 (DSP emulation trace) for desktop GUI
            _viewCCCfg[0] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.CC0, TraceName = "Layer IQ Meas1" };
            _viewCCCfg[1] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.CC0, TraceName = "Spectrum1" };
            _viewCCCfg[2] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.CC0, TraceName = "Layer Error Vector Spectrum1" };
            _viewCCCfg[3] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.CC0, TraceName = "Demod Error Summary1" };
            _viewCCCfg[4] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.CC0, TraceName = "" }; // CCDD1 (DSP emulation trace) for desktop GUI
            _viewCCCfg[5] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.CC0, TraceName = "" };    // CCDD2 (DSP emulation trace) for desktop GUI

            if (MeasurementBase.IsWpfPresentation())
            {
                //for WPF GUI, extend the traces configuration
                _viewCCCfgPrev[6] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.None, TraceName = "" }; 
                _viewCCCfgPrev[7] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.None, TraceName = "" };  
                _viewCCCfgPrev[8] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.None, TraceName = "" };
                _viewCCCfg[6] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.None, TraceName = "" };
                _viewCCCfg[7] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.None, TraceName = "" };  
                _viewCCCfg[8] = new ViewCCConfig { CCIndex = ViewCCConfig.ViewCCIndex.None, TraceName = "" };
                ActiveDemodDialogTrace = false;
                DrawEngineStateDemod = DrawEngineStatus.Disconnected;
                ConstructTracesViewEx();
            }

        }

        private bool[] _isNBIoTCarriers = new bool[5];

        private string[] _IsNBIotULEnabledTrace = new string[]
        {
            "Demod CCn Error Summary1",
            "Demod IQ Meas1",
            "Demod CCn IQ Meas1",
            "Demod CCn IQ Meas Time1",
            "Demod Detected Allocations Time1",
            "Demod CCn Detected Allocations Time1",
            "CCn Spectrum1",
            "CCn Inst Spectrum1",
            "CCn Search Time1",
            "CCn Time1",
            "CCn Raw Main Time1",
            "Demod CCn Error Vector Spectrum1",
            "Demod CCn Error Vector Time1",
            "Demod CCn RMS Error Vector Spectrum1",
            "Demod CCn RMS Error Vector Time1",
            "Demod CCn Frame Summary1",
            "Demod CCn IQ Ref1",
            "Demod CCn IQ Ref Time1",
            "Demod CCn IQ Freq Meas1",
            "Demod CCn IQ Freq Ref1",
            "Demod CCn RB Power Spectrum1",
            "Demod CCn RB Power Time1",
            "Demod CCn RB Error Mag Spectrum1",
            "Demod CCn RB Error Mag Time1",
            "Demod CCn In-band Emissions1"
        };

        private string[] _IsNBIotDLEnabledTrace = new string[]
        {
            "Demod CCn Error Summary1",
            "Layer IQ Meas1",
            "Layer CCn IQ Meas1",
            "Layer CCn IQ Meas Time1",
            "Layer Detected Allocations Time1",
            "Layer CCn Detected Allocations Time1",
            "CCn Spectrum1",
            "CCn Inst Spectrum1",
            "CCn Search Time1",
            "CCn Time1",
            "CCn Raw Main Time1",
            "Layer CCn Error Vector Spectrum1",
            "Layer CCn Error Vector Time1",
            "Layer CCn RMS Error Vector Spectrum1",
            "Layer CCn RMS Error Vector Time1",
            "Demod CCn Frame Summary1",
            "Layer CCn IQ Ref1",
            "Layer CCn IQ Ref Time1",
            "Layer CCn RB Power Spectrum1",
            "Layer CCn RB Power Time1",
            "Layer CCn RB Error Mag Spectrum1",
            "Layer CCn RB Error Mag Time1",
            "MIMO CCn Info Table1",
            "MIMO CCn Eq Chan Freq Resp1",
            "MIMO CCn Eq Chan Freq Resp Diff1",
            "MIMO CCn Eq Impulse Response1",
            "MIMO CCn Common Tracking Error1"
        };

        private string[] _IsNBIotULOnlyTrace = new string[]
        {
            "Demod CCn Derotated IQ Meas1",
            "Demod CCn Derotated IQ Meas Time1",
            "Demod CCn Derotated IQ Ref1",
            "Demod CCn Derotated IQ Ref Time1",
        };

        private bool[] _actionsInit = new bool[MAX_NUM_TRACE_COUNT];
        private object _localLock = new object();

        public bool IsNBIoTCarrier(int ccID)
        {
            if (ccID < 0 || ccID >= 5)
            {
                return false;
            }
            IEnumParameterArray lteBw = this.DataDictionary.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");

            return (LteBWType)lteBw[ccID].Value == LteBWType.LteBW1_4MHzNBIoT;
        }

        public int CheckLTENBIoTOnlyTrace(string s)
        {
            LteLinkType dir = (LteLinkType)this.DataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value;
            int i = s.IndexOf("CC");
            string s2 = s;
            if (i >= 0) { s2 = s.Substring(0, i + 2) + "n" + s.Substring(i + 3); }

            if (s == "Marker Table" || s == "No Data")
            {
                return 0;
            }

            if (dir == LteLinkType.LteDownlink)
            {
                foreach (string nbiotTrace in _IsNBIotDLEnabledTrace)
                {
                    if (nbiotTrace.ToUpper() == s2.ToUpper())
                    {
                        return 0;
                    }
                }
            }
            else
            {
                foreach (string nbiotTrace in _IsNBIotULEnabledTrace)
                {
                    if (nbiotTrace.ToUpper() == s2.ToUpper())
                    {
                        return 0;
                    }
                }
            }

            foreach (string nbiotTrace in _IsNBIotULOnlyTrace)
            {
                if (nbiotTrace.ToUpper() == s2.ToUpper())
                {
                    return -1;
                }
            }

            return 1;
        }

        private bool IsNBIotEnabledTrace(int ccIndex, string traceName, bool isUL = true)
        {
            if (traceName == null) { return false; }
            if (isUL == true)
            {
                foreach (string nbiotTrace in _IsNBIotULEnabledTrace)
                {
                    if (traceName.Contains(nbiotTrace.Replace("CCn", "CC" + ccIndex.ToString())))
                    {
                        return true;
                    }
                }

                foreach (string nbiotTrace in _IsNBIotULOnlyTrace)
                {
                    if (traceName.Contains(nbiotTrace.Replace("CCn", "CC" + ccIndex.ToString())))
                    {
                        return true;
                    }
                }
            }
            else
            {
                foreach (string nbiotTrace in _IsNBIotDLEnabledTrace)
                {
                    if (traceName.Contains(nbiotTrace.Replace("CCn", "CC" + ccIndex.ToString())))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion - Initialization -
        protected ITraceViewList _tracesDemod;
        #region - Private Data -
        private bool _actionInitDemod = false;
        ///<summary>Indicates if demod dialog is active. </summary> 
        public bool ActiveDemodDialogTrace { get; set; }
        public ITraceViewList TracesDemod
        {
            get { return _tracesDemod; }
            set { _tracesDemod = value; }
        }
        #endregion


        #region - Properties -

        // MAC provides access to the recomputation and action-driven processes.
        // This is the MAC that LteAdvEvmMeasurement talks directly.
        private BriroDor.MAC.LteAdvEvmMac _macMeas;
        /// <summary>
        /// MAC provides access to the recomputation and action-driven processes.
        /// This is the MAC that LteAdvEvmMeasurement talks directly.
        /// </summary>
        public BriroDor.MAC.LteAdvEvmMac MacMeas { get { return _macMeas; } }

        public bool IsAutoRangingEnabled { get { return _isAutoRangingEnabled; } }

        private bool _isImportingDataFromFile;
        // This triggers equivalent of y-autoscaling at trace first update
        public bool IsImportingDataFromFile
        {
            get { return _isImportingDataFromFile; }
            set
            {
                if (value)
                {
                    this._yAutoScaleAfterRecall = true;
                    this._canRecomputation = false;  // set it to false first is for the situation where the measurement is in single mode and the last recomputation has invalid trace data,
                    // this will keep the last recomputation before we load file, otherwise after we recall file we will see the data from last recomputation but from recalled file parameters setup, 
                    // this will set the first recomputation to false when we loading file
                    ClearRecomputationRequest();

                }
                _isImportingDataFromFile = value;
            }
        }

        /// <summary>
        /// To inform the parent measurement whether the progress reading can be retrieved from demod.
        /// </summary>
        internal bool ProgressChanged { get; set; }

        public BriroDor.Measurements.LteAdvEvmCommon.LteAdvParameterSetScpi ParameterSetScpi { get; protected set; }

        public BriroDor.Measurements.LteAdvCommon.LteAdvParameterSetSerializer FormatParameterSetSerializer { get; protected set; }

        public IEnumerable<ICategory> RowDefinitions { get; private set; }
        public ParameterSCPICommandTable ParameterSCPICommandTable { get; private set; }

        public object SyncRootForResultUpdate { get; private set; }

        public SAMManager SAMManager { get; private set; }

        private bool ForceTraceSetup
        {
            get
            {
                foreach (bool forceSetup in _forceSetupTrace)
                {
                    if (forceSetup)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool EnableUpdateTrace
        {
            get { return _enabledUpdateTrace; }
            set { _enabledUpdateTrace = value; }
        }

        public LteCevmUserMapping GetUserMapping(int ccIndex = -1)
        {
            if (ccIndex < 0)
            {
                IEnumParameter selectedCc = this.DataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
                ccIndex = (int)selectedCc.Value;
            }
            return FormatParameterSetSerializer.LteUserMappings[ccIndex];
        }

        public IUiDataProvider<BriroDor.InstInterfaces.IDataDictionary> ActiveCcProvider
        {
            get
            {
                return System.Threading.LazyInitializer.EnsureInitialized(ref _activeCcProvider,
                    () => SelectedCcDataProvider.NewProvider(this.DataDictionary, "LteAdvEvmSelectedComponentCarrier", 5,
                        ccIndex => LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]));
            }
        }

        #endregion - Properties -

        #region - Fields -

        private SetupAssistant _setupAssistant;
        private MacSetupHelper _macSetupHelper;
        private BriroDor.Measurements.LteAdvEvmCommon.ResultHelper _resultHelper;
        private TraceDataHelper _traceDataHelper;

        private IDoubleParameter _progressPercentage;

        private PreselectorParamEvents _preselectorEvents;

        // Handle configuration of front-end resulting from
        // preselector bypass parameter changes.
        private TriggerParamEvents _triggerParamEvents;

        private IUiDataProvider<BriroDor.InstInterfaces.IDataDictionary> _activeCcProvider;
        private IUiDataProvider<int> _activeCcIndexProvider;
        private IUiDataProvider<int> _activeTraceIndexProvider;
        private IValidUiDataProvider<int> _ulUserIndexProvider;
        private IValidUiDataProvider<int> _ulAutoUserIndexProvider;
        private IValidUiDataProvider<int> _dlUserIndexProvider;
        private IValidUiDataProvider<int> _dlAutoUserIndexProvider;
        private IValidUiDataProvider<ITwoDimIndex> _pucchAllocProvider;
        private IValidUiDataProvider<ITwoDimIndex> _puschAllocProvider;
        private IValidUiDataProvider<ITwoDimIndex> _pdschAllocProvider;
        private IValidUiDataProvider<int> _ulNBIoTUserIndexProvider;
        private IValidUiDataProvider<int> _ulNBIoTAutoUserIndexProvider;
        private IValidUiDataProvider<ITwoDimIndex> _puschNBIoTAllocProvider;
        private IValidUiDataProvider<int> _dlNBIoTUserIndexProvider;
        private IValidUiDataProvider<int> _dlNBIoTAutoUserIndexProvider;
        private IValidUiDataProvider<ITwoDimIndex> _pdschNBIoTAllocProvider;

        private int _copyAutoToManualPending;
        protected bool _isEventsConnected;

        #endregion - Fields -

        #region - local variables -
        private Hashtable _traceDisplayNamePool;

        // 4 setups 16 measurement views, 24 underlying traces
        //   - [0] top left corner of the 1x2 arrangement, CC0 by default
        //   - [1] top right corner of the 1x2 arrangement, CC0 by default
        //   - [2] bottom left corner of the 1x2 arrangement, CC0 by default
        //   - [3] bottom right corner of the 1x2 arrangement, CC0 by default
        //   - [4] top left corner of the CCDD1 by default, used for DSP emulation
        //   - [5] top right corner of the CCDD2 by default, used for DSP emulation
        // for WPF GUI there are 9 windows to support, traces underneath (#1-8)are not used unless specified
        private ViewCCConfig[] _viewCCCfgPrev;
        private ViewCCConfig[] _viewCCCfg;
        public bool _canRecomputation = false;  // for limit line and key trace data update, by default it is false, after recomputation complete it will be set to true, and it will keep true until parameter changed
        private bool _forceSetup = false;
        private bool _parameterChanged = true;
        private bool _enabledUpdateTrace = true; // enable trace update after recomputation

        private SingleMeasState _inSingleMeas = SingleMeasState.Disarmed;  // Keep track of when meas is in single mode.
        private List<string> _recomputeOnlyUpdatePars = new List<string>();  // these cotain the list of parameters that should bypass the setup phase of the steps.
        #endregion - local variables -

        #region - Public implementations -

        #region - VsaMeasurementBaseEx overrides and members -

        protected override void ConstructTracesViewEx()
        {
            base.ConstructTracesViewEx();
            this._tracesDemod = new TraceViewListWpf(this, MAX_NUM_TRACE_COUNT_WPF, DIALOG_TRACE_DEMOD_PREFIX);//no key trace data display
            for (int i = 0; i < MAX_NUM_TRACE_COUNT_WPF; i++)
            {
                this.TracesDemod[i].DataState.RemoveAll();
                this.TracesDemod[i].DataState[TraceStateFactory.KeyTrcLed(TraceFormatType.SpecGram)] = (int)Led.Hold; // only LedHold is meaningful for this trace
            }
        }

        //connect the display control (grid) to the trace state 
        public void ConnectDisplayOnlyDemod(List<DrawEngineCtl> traceCtlList)
        {
            TraceViewListWpf viewList = this.TracesDemod as TraceViewListWpf;
            viewList.ConnectDrawEngineCtl(traceCtlList, false);
        }

        /// <summary>
        /// query control for particular trace
        /// </summary>
        /// <param name="traceCtl"></param>
        /// <param name="index">trace view index(0-based)</param>
        public bool CheckConnectionDemod(DrawEngineCtl traceCtl, int index = 0)
        {
            int hashValue = traceCtl.GetHashCode();
            int hashValueTrace = 0;
            if (this.TracesDemod[index].Control != null)
            {
                hashValueTrace = this.TracesDemod[index].Control.GetHashCode();
            }
            return (hashValueTrace == hashValue);
        }

        /// <summary>
        /// When display is enabled or disabled manually execute recomputation.
        /// </summary>
        public void OnDisplayEnabled(object sender, DisplayEnableEventArgs e)
        {
            lock (_localLock)
            {
                ((TraceViewWpf)this.Traces[e.TraceIndex]).UpdateTraceViewStatesOnConnected();

                //Note - no need to check for control because it won't happen since trace view doesn't change.

                if (this.RecomputationIsInvalid())
                {
                    //if continuous non-averging, then we should abort the sweeping and restart
                    if (this.ContinuousMode.Value && !this._averageEnabled.Value)
                    {
#if !LTE_ADV_BLACKBOX
                        this.AbortAndRestart();
#endif
                    }
                }
                else
                {
                    // Have the parameter trees refresh as well.
                    IStringParameter traceName = this.DataDictionary.SafeGet<IStringParameter>(
                        TraceStateFactory.KeyTrc(NameStringTrace.DataName, e.TraceIndex + 1));

                    FireTraceNameChangedRecomputation(traceName);
                }
            }
        }


        /// <summary>
        /// Process the measurement.  This will only run when the GUI needs to refresh
        /// without actual Meas Result update.
        /// </summary>
        public void ProcessMeasurement()
        {
            if (!MeasurementBase.IsWpfPresentation())
            {
                return;
            }

            if (ContinuousMode.Value == false && IsIdle() == true)
            {
                ValidateDisplayDemod();
            }

            for (int traceIndex = 0; traceIndex < 2; traceIndex++)
            {
                TracesDemod[traceIndex].UpdateTraceViewStatesOnConnected();
            }
        }

        #endregion - VsaMeasurementBaseEx overrides and members -

        #endregion - Public implementations -

        #region - Pirvate implementations -

        #region - Trace Step Related -
        // Collection of step that will be updated for RecomputeAndDisplay only
        private List<IMeasStep> _traceStepsForUpdate = new List<IMeasStep>();
        private List<IMeasStep> _traceStepsForUpdateDemod = new List<IMeasStep>();
#if !LTE_ADV_BLACKBOX
        // Collection of step that will need to have UpdateSettings call only
        private List<IMeasStep> _traceStepsForExecute = new List<IMeasStep>();
        private List<IMeasStep> _traceStepsForExecuteDemod = new List<IMeasStep>();

        // Collection of step that will be updated for RecomputeAndDisplay only
        // Lock protected items
        private List<IMeasStep> _traceStepsForUpdatePending = new List<IMeasStep>();
        private List<IMeasStep> _traceStepsForUpdatePendingDemod = new List<IMeasStep>();

        // Collection of step that will need to have UpdateSettings call only
        // Lock protected items
        private List<IMeasStep> _traceStepsForExecutePending = new List<IMeasStep>();
        private List<IMeasStep> _traceStepsForExecutePendingDemod = new List<IMeasStep>();

        // Collection of Limit Step that will be updated for RecomputeAndDisplay only
        private List<ITraceView> _traceLimitStepsForUpdate = new List<ITraceView>();

        // Collection of Limit Step that will need to have UpdateSettings call only
        private List<ITraceView> _traceLimitStepsForExecute = new List<ITraceView>();

        // Collection of ACP Step that will be updated for RecomputeAndDisplay.
        private List<ITraceView> _traceAcpStepsForUpdate = new List<ITraceView>();

        // Collection of OCW Step that will be updated for RecomputeAndDisplay.
        private List<ITraceView> _traceObwStepsForUpdate = new List<ITraceView>();

        // Collective trace order
        private List<int> _traceUpdateOrder = new List<int>();

        private volatile bool _noAcq = true;
#endif
        // Trace name mapping for DL
        private System.Collections.Generic.Dictionary<string, string> _traceNameMapForDownlink = new System.Collections.Generic.Dictionary<string, string>();

        // Trace name mapping for UL
        private System.Collections.Generic.Dictionary<string, string> _traceNameMapForUplink = new System.Collections.Generic.Dictionary<string, string>();

        #endregion - Trace Step Related -

        #region - Automatic Mode Setting -
        // Store average index to average count mapping.
        private int[] _ccAverageIndex = new int[5];
        #endregion - Automatic Mode Setting -

        #region - ACP vs MultiCarrier Filter -
        // Take set of CC numbers, Acp, Multicarrier Filters and Acp units as tupple to evaluate for event or state change.
        // Event triggers when Acp and Multicarrier filter states both turn true and they're not equal previously.
        // Event also triggers when when one of the filter turn true and one of it is false on previous state. EnablingState of ACP on different CCs.
        // State Change triggers when multicarrier filter is turn on/off.
        private Tuple<int, bool, bool, bool, bool, bool> _ccNumMCFilterState = new Tuple<int, bool, bool, bool, bool, bool>(1, false, true, true, true, true);
        #endregion

        public List<Tuple<double, double, double>> _autoRangeValues = new List<Tuple<double, double, double>>();

        private Queue<RecomputationRequest> _recomputationReqQueue = new Queue<RecomputationRequest>();
        #endregion - Private implementations -

        #region - Bebop recompute required list -
        private string[] _recomputationDisablePars = new string[] //should avoid recomputation for range change in freeze mode
        {
            "CarrierRefFreq",
            "NumComponentCarriers",
            "LteAdvEvmAvgEnable",
            "Mechanical Atten",
            "Electrical Atten",
            "Electrical Atten State",
            "DemodLTELinkType"
        };

        private string[] _recomputationDisableArrayPars = new string[] //should avoid recomputation for range change in freeze mode
        {
            "MeasureCarrier",
            "ComponentCarrierFreqOffsetArray",
            "ModeDemodLTEBW",
        };
        private string[] _recomputationDisableArrayParsCC = new string[] //should avoid recomputation for range change in freeze mode
        {
            "DemodLTEResLen"
        };

        private string[] _recompOnlyUpdateParsPerCC = new string[] //should avoid recomputation for range change in freeze mode
        {
            "DemodLTEUseRelPowerLvls",
            "DemodLTEReportEvmInDb",
            "DemodLTEPowerBoostNormalize",
            "DisplayAllLines",
            "DemodLTEUERSWeightsInRealImag",
            "DemodLTEUERSWeightsDispMode"
        };

        private string[] _recompOnlyUpdatePars = new string[] //should avoid recomputation for range change in freeze mode
        {
            "DisplayAllLines"
        };

        private string[] _recompNeedBebopPars = new string[]
        {
            "DemodLTEMeasOffsetSlot",
            "DemodLTEMeasOffsetSym",
            "DemodLTEMeasIntSlot",
            "DemodLTEMeasIntSym",
            "DemodLTEAnalysisBoundary",
            "DemodLTEUERSCompChannelResp",
            "DemodLTETimeScaleFactor",
            "NonAllocInclude",
            "DLSyncType",
            "DemodLTECellId",
            "CellIdModeLocal",
            "DemodLTENumTxAntenna",
            "DemodLTEAntennaPort",
            "LTEAntennaAutoLocal",
            "DemodLTEAntDetThresh",
            "DemodLTESyncSigAntennaPort",
            "DemodLTEDlSyncSlot",
            "DemodLTEPDSCHCellSpecificRatio",
            "DemodLTEMIMODecoding",
            "InactiveAntPathInclude",
            "ULSyncType",
            "DemodLTEULHalfSubcarShift",
            "DemodLTEPuschDftSwap",

            "DemodEMTCAnalysis",
            "DemodEmtcConsecutiveSubframeNum",
            "DemodEmtcPuschTxSpan",
            "DemodEmtcPdschTxSpan",
            "DemodEmtcCeModeUplink",
            "DemodEmtcCeModeDownlink",
            "DemodEmtcAutoDetectMode",
            "DemodEmtcPuschAbsSubFrameNum",
            "DemodEmtcPdschAbsSubFrameNum",
            "MpdcchStartSymbolNumber",

            "DemodLTEMeasIntSlot",
            "DemodLTEMeasIntSym",
            "DemodLTEMeasOffsetSlot",
            "DemodLTEMeasOffsetSym",
            "DemodLTERbAutoDetectEnabled",
            "DemodLTERbAutoDetectMode",
            "DemodLTEAutoDetectPowerLevels",
            "DemodLTEAutoDetectPowerLevelsInPowerMode",
            "DemodLTEAutoDetectCtlChPowerLevels",
            "PSSInclude",
            "SSSInclude",
            "PBCHInclude",
            "PCFICHInclude",
            "PHICHInclude",
            "RSInclude",
            "PDCCHInclude",
            "QPSKInclude",
            "QAM16Include",
            "QAM64Include",
            "QAM256Include",
            "PRSInclude",
            "MBSFNRSInclude",
            "PMCHInclude",
            "DemodLTECpLengthMode",
            "DemodLTEExtendFreqLockRange",
            "DemodLTEEqTraining",
            "DemodLTEEqTrainingMovingAvg",
            "DemodLTENormalizeEqChanFreqResp",
            "DemodLTEEqTrainingMode",
            "DemodLTESymTimeAdjMode",
            "DemodLTESymTimeAdjust",
            "DemodLTEEvmWindowLengthMode",
            "DemodLTEEvmWindowLengthSamp",
            "DemodLTEPowerBoostNormalize",
            "DemodLTEEVMMinimization",
            "DemodLTEEVMMinimizationTiming",
            "DemodLTEEVMMinimizationFreq",
            "DemodLTEEVMMinimizationAmp",
            "DemodLTEEVMMinimizationIQOffset",
            "DemodLTEEVMMinimizationIQImb",
            "DemodLTEIQImbalanceFreqComp",
            "DemodLTEUseMulticarrierFilter",
            "DemodLTEFreqULCenter",
            "DemodLTEFreqULLow",
            "DemodLTEFreqULHigh",
            "DemodLTEEvmTransTimeExclude",
            "DemodLTEChannelCondition",
            "DemodLTEPBCHBitVectorSelect",
            "DemodLTEPCFICHBitVectorSelect",
            "DemodLTEPDCCHBitVectorSelect",
            "DemodLTEPDSCHBitVectorSelect",
            "DemodLTERaRntiRangeMinVal",
            "DemodLTERaRntiRangeMaxVal",
            "DemodLTETpcRntiRangeMinVal",
            "DemodLTETpcRntiRangeMaxVal",
            "DemodLTEDciDetectInclude",
            "DemodLTEDciFmt2PuschPmiReport1Layer",
            "DemodLTEDciFmt2PuschPmiReport2Layer",
            "DemodLTEDciFmt2PuschPmiReport3Layer",
            "DemodLTEDciFmt2PuschPmiReport4Layer",
            "DemodLTEPUXCHTddAckNackFbackMode",
            "DemodLTEPUSCHBitVectorSelect",
            "DemodLTEPUCCHBitVectorSelect",

            "DemodLTEPuschHarqAckInfoSize",
            "DemodLTEPuschHarqAckInfoSizeAuto",
            "DemodLTEPuschHarqAckOffsetIndex",
            "DemodLTEPuschRiInfoSize",
            "DemodLTEPuschRiInfoSizeAuto",
            "DemodLTEPuschRiOffsetIndex",
            "DemodLTEPuschCqiPmiInfoSize",
            "DemodLTEPuschCqiPmiInfoSizeAuto",
            "DemodLTEPuschCqiPmiOffsetIndex",
            "DemodLTEPucchHarqAckInfoSize",
            "DemodLTEPucchHarqAckInfoSizeAuto",
            "DemodLTEPucchCqiPmiInfoSize",
            "DemodLTEPucchCqiPmiInfoSizeAuto",

            "DemodLTECarrierAllocated",
            "DemodLTEPdschIqRefGenMode",
            "PucchAutoInclude",
            "PucchDmrsAutoInclude",
            "PuschDmrsAutoInclude",
            "PuschAutoInclude",
            "PrachAutoInclude",
            "SrsAutoInclude",

            "MpdcchCount",
            "MpdcchInclude",
            "PbchRepetitionActive"
        };

        private string[] _recompNeedBebopParsArrayMode = new string[]
        {
            "ModeDemodLTEMirrorSpectrumArray"
        };

        private string[] _recompNeedBebopParsMode = new string[]
        {
            "TddConfigRelativeToComponentCarrier"
        };

        private string[] _recompNeedBebopParsTDD = new string[]
        {
            "DemodLTETwoFrameAnalysisEnabled",
            "DemodLTEOppDirectionPresent"
        };

        private string[] _forceSetupTraceModeParams = new string[]
        {
            "DemodLTELinkType"
        };

        private string[] _forceSetupTraceModeParamArrays = new string[]
        {
            "ModeDemodLTEBW"
        };

        private string[] _nbiotForceSetupTraceParams = new string[]
        {
            "DemodLTERbAutoDetectEnabled",
            "DemodNBIoT_Auto_UL_U1_RUTones_Type",
            "DemodNBIoT_Auto_UL_U1_SubCar_Spacing",
            "DemodNBIoT_PRACH_Active"
        };

        private string[] _nbiotForceSetupTraceParamArrays = new string[]
        {
            "DemodNBIoT_UL_U_RUTones_Type_Array",
            "DemodNBIoT_UL_U_SubCar_Spacing_Array"
        };
        #endregion

        private bool[] _isCopyAutoToManualVectorsCached = new bool[5];

        public bool _inPreset = false;
        private bool _yAutoScaleAfterRecall = false;
        public volatile bool _inRecomputation = false;
        private List<RecomputationRequest> _recompHistory = new List<RecomputationRequest>();

        // This is the automatic attenuator.  When Power Mode is set,
        // this will suggest the electrical attenuator value to set in
        // the instrument.
        private AutoAttenuator _autoAttenuator;
        private AutoRangingLegacyLte _autoRangeLegacyLte;

        private bool _isAborted;

        #region - AutoPowerRanging -

        // MeasurementOperation that provides the EVM auto power ranging.
        protected AutoPowerRanging _autoPowerRangingMop;

        // Input parameters.
        private IEnumParameter _FeGainMode;
        private IBooleanParameter _displayEnabled;
        private IBooleanParameter _averageEnabled;
        private IBooleanParameter _averageFast;
        private IIntParameter _averageFastCount;
        private IIntParameter _avgNumber;

        protected bool _isAutoRangingEnabled;

        protected IMacSyncEngine _commonIQAcq = null;
        #endregion - AutoPowerRanging -

        private List<string> _ctList = new List<string>();

        // Important for displaying units on readouts.
        public abstract bool IsTdd { get; }

        private const int MAX_RECOMP_HISTORY_COUNT = 200;
        private bool[] _forceSetupTrace = new bool[5];
        private int _debugEnabled = 0;

        private bool _forceUpdateYCoordinate = false;
    }
}
