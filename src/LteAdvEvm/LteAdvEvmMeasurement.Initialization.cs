/*
 * Sets up the LTE-Advanced modulation analysis measurement and handles its immediate actions.
 * Initialize runs a fixed sequence: it builds the shared parameter factories, creates one child
 * data dictionary per component carrier, and then fills each child with actions and per-carrier
 * parameters. After that it registers serializers, caches parameter references and publishes the
 * measurement under its interfaces. ConstructRelationWithMac creates the MAC measurement and the
 * IQ acquisition engine, subscribes to their events, and picks an auto-ranging mechanism from the
 * hardware capabilities. The attenuator branch uses the _autoRangeLegacyLte object that Initialize
 * creates. The action callbacks, such as copying auto-detected allocations to manual or storing
 * the equalizer response, act only while this is the current measurement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Lte;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.VSA;
using BriroDor.MAC;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using BriroDor.GpsaTypes;
using BriroDor.Application.ResourceCatalog;
using DisplayTitleScpi = BriroDor.Application.MeasurementViewAdapter.DisplayTitleScpi;

namespace BriroDor.Measurements.LteAdvEvm
{
    public abstract partial class LteAdvEvmMeasurement : VsaMeasurementBaseEx, 
                                                 ISAMMeasurement,
                                                 LteAdvEvmCommon.ILteAdvEvmCommon,
                                                 ILteaMeasurementDisplay,
                                                 ILteAdvUserMappingGetter,
                                                 ILteAdvUserDataProviders,
                                                 ILteAdvActionHandlers
    {
        protected override void ConstructTraceDisplayNamePool()
        {
            // The pool is rebuilt on each call and maps every internal trace name to its
            // translated display name.
            _traceDisplayNamePool = new Hashtable();
            for (int i = 0; i < TraceDataHelper.TraceNames.Length; i++)
            {
                _traceDisplayNamePool.Add(TraceDataHelper.TraceNames[i], TraceDataHelper.TranslateToDisplayTraceName(TraceDataHelper.TraceNames[i]));
            }

            // The downlink and uplink name arrays are paired by index. The loop bound comes from
            // the downlink array, so the uplink array must be at least as long. The two maps are
            // inverses of each other for every paired name.
            var downlinkAndUplinkTraces = TraceDataHelper.DownlinkTraceNames;
            var uplinkTraces = TraceDataHelper.UplinkTraceNames;
            for (int i = 0; i < downlinkAndUplinkTraces.Length; i++)
            {
                _traceNameMapForDownlink.Add(downlinkAndUplinkTraces[i], uplinkTraces[i]);
                _traceNameMapForUplink.Add(uplinkTraces[i], downlinkAndUplinkTraces[i]);
            }

            // Those entities in pure uplink would cause issue when we pop the list.
            _traceNameMapForDownlink.Add("MIMO Eq Chan Freq Resp1", "No Data");
            // Downlink-only traces have no uplink counterpart, so they map to the placeholder "No
            // Data". A lookup in the downlink map still finds an entry for them.
            _traceNameMapForDownlink.Add("MIMO Eq Chan Freq Resp Diff1", "No Data");
            _traceNameMapForDownlink.Add("MIMO Common Tracking Error1", "No Data");
            _traceNameMapForDownlink.Add("MIMO Eq Impulse Response1", "No Data");
            _traceNameMapForDownlink.Add("MIMO Info Table1", "No Data");
            // This is the reverse case: a trace that exists only in uplink gets its placeholder
            // entry in the uplink map.
            _traceNameMapForUplink.Add("Cross-CC In-band Emissions1", "No Data");
        }

        private void InitializeMeasResultSerializer(object lockObject)
        {
            // An empty exclusion list means every result property is serialized.
            var excludedProps = new string[0];

            // Initialize passes SyncRootForResultUpdate as lockObject, so the serializer and
            // result updates share one lock object.
            var serializer = new LteAdvCommon.LteAdvEvmMeasResultSerializer(lockObject, excludedProps, DataDictionary, ParentApplication.ApplicationInfo.ScpiName, ScpiName);
            DataSerializers.Add(DataContainerType.MeasResult, serializer);
        }

        public void ConstructRelationWithMac(string appName)
        {
            // The physics service host name is used twice: as the MAC measurement's physics server
            // and as the host for the IQ acquisition engine created below.
            var physicsService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            MacFactory factory = MacMetaFactory.Create();
            // This is an explicit cast, so a factory result of a different type throws
            // InvalidCastException here instead of failing later.
            _macMeas = (LteAdvEvmMac)factory.CreateMeasurement("BriroDor.MAC.LteAdvEvmMac", appName, "MeasScience");
            _macMeas.IsNBIoTCarriers = _isNBIoTCarriers;
            _macMeas.PhysicsServerLocation = physicsService.HostName;
            _macMeas.PlatformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            _macMeas.BebopServer = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<IBebopServer>();
            // The event handlers, the NB-IoT flag and the data sources are all set before
            // _macMeas.Initialize() is called.
            _macMeas.Completed += OnMacCompleted;
            _macMeas.ProgressChanged += OnMacProgressChanged;
            _macMeas.DoTraceUpdateOnChanged += DoUpdateTraceOnChanged;
            _macMeas.Initialize();
            _macMeas.AddParentArrayManagerObserver(ArrayManagerObserver);
            _macMeas.PipelinedAcqEnabled = false;
            // The setup helper gets the same NB-IoT flag as the MAC measurement. Its non-Bebop
            // parameter cache is then handed to the trace data helper so both work from one cache.
            _macSetupHelper = new MacSetupHelper(this, DataDictionary, _macMeas,  _viewCCCfg, IsTdd){IsNBIoTCarriers = _isNBIoTCarriers};
            
            _traceDataHelper.UpdateNonBebopParams(_macSetupHelper.NonBebopParamCache);

            // The sync engine may come back null. In that case auto-ranging is disabled and
            // IsAutoRangingEquipped is cleared, exactly as when no ranging hardware exists.
            _commonIQAcq = (IMacSyncEngine)factory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", physicsService.HostName);
            if (_commonIQAcq != null)
            {
                _commonIQAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
                // Ranging mechanisms are tried in a fixed precedence: front-end auto gain, then RF
                // input power ranging, then the attenuator. The first one available wins. The
                // debug assertion marks the auto-gain branch as unexpected, and that branch sets
                // the flag without creating a ranging object.
                if (IoUtils.AutoFeGainAvailable())
                {
                    AssertUtil.DebugAssert("IoUtils.AutoFeGainAvailable", false, "should not be AutoFeGainAvailable.", "", null);
                    _isAutoRangingEnabled = true;
                }
                else if (IoUtils.RFInputPowerRangingAvailable)
                {
                    _autoPowerRangingMop = new AutoPowerRanging(_commonIQAcq, DataDictionary);
                    _isAutoRangingEnabled = true;
                }
                else if (IoUtils.AttenIsAvailable)
                {
                    _autoAttenuator = new AutoAttenuator(_commonIQAcq, DataDictionary);
                    _isAutoRangingEnabled = true;
                    // This call depends on _autoRangeLegacyLte, which Initialize creates.
                    // ConstructRelationWithMac must therefore run after Initialize on
                    // attenuator-only hardware.
                    _autoRangeLegacyLte.Initialize();
                }
                else
                {
                    _isAutoRangingEnabled = false;
                    // Setting the parameter lets the rest of the application see that no
                    // auto-ranging is equipped, not just this class.
                    DataDictionary.SafeGet<IBooleanParameter>("IsAutoRangingEquipped").Value = false;
                }
            }
            else            
            {
                _isAutoRangingEnabled = false;
                DataDictionary.SafeGet<IBooleanParameter>("IsAutoRangingEquipped").Value = false;
            }
            // The setup assistant is bound to the MAC measurement and starts with a single
            // operation that assigns the RF input power range.
            _setupAssistant = new SetupAssistant(this, _macMeas);
            _setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
        }
  
        protected override void Initialize()
        {
            // The base class initializes first, so DataDictionary and the other base members exist
            // before the steps below use them.
            base.Initialize();
            var isLteLicensed = LteAdvEvmParamsChecker.IsLteAdvLicensed(IsTdd);
            _resultHelper = new ResultHelper(DataDictionary, false, IsTdd);
            _resultHelper.Initialize(this);
            _viewAdapter.InitializeDisplayTitle("Modulation Analysis", DisplayTitleScpi.MODE);
            // The IF database is stored directly under the ActiveIFDB key, which replaces any
            // existing entry with that key.
            DataDictionary["ActiveIFDB"] = new ActiveIFDatabase(DataDictionary, false);
            _autoRangeLegacyLte = new AutoRangingLegacyLte(DataDictionary);

            // The order here matters. CreateStateFactories passes _resultHelper to
            // SenseStateFactory, so the helper must exist first. CreatePerCarrierDataDicionary
            // must come before the immediate action keys and the per-carrier factories, because
            // both of those SafeGet the per-carrier dictionaries by name.
            CreateStateFactories();
            GetObjectReference();

            CreateSamManager();
            CreatePerCarrierDataDicionary();
            InitializeImmediateActionKeys();
            CreateAndCollectPerCarrierStateFactories();

            // AdjustDefaultValues is an empty virtual hook. It runs after all per-carrier
            // parameters exist and before the serializers are initialized.
            AdjustDefaultValues();
            InitializeSerializers();
            InitializeDependencyResolver();
            // A new lock object is created for each Initialize call and handed straight to the
            // result serializer.
            SyncRootForResultUpdate = new object();
            InitializeMeasResultSerializer(SyncRootForResultUpdate);
            // These references are cached for later use. For example, CopyAutoToManual reads
            // _averageEnabled to decide whether to turn off averaging.
            _averageEnabled = DataDictionary.SafeGet<IBooleanParameter>("LteAdvEvmAvgEnable");
            _averageFast = DataDictionary.SafeGet<IBooleanParameter>(NameStringMeas.AverageFast);
            _averageFastCount = DataDictionary.SafeGet<IIntParameter>(NameStringMeas.AverageUpdate);
            _avgNumber = DataDictionary.SafeGet<IIntParameter>("LteAdvEvmNumberOfAverages");

            // DisplayEnable is read from the system-wide data dictionary, not from this
            // measurement's dictionary.
            var sysDd = InstrumentServiceProvider.GetService<ISystemDataService>().DataDictionary;
            _displayEnabled = sysDd.SafeGet<IBooleanParameter>("DisplayEnable");

            AddRecomputeOnlyParas();
            // Registering this instance under each interface type lets consumers find the
            // measurement by interface through InterfaceDictionary.
            InterfaceDictionary.Add(typeof(ILteaMeasurementDisplay), this);
            InterfaceDictionary.Add(typeof(IVsaMeasurementBase), this);
            InterfaceDictionary.Add(typeof(ILteAdvUserMappingGetter), this);
            InterfaceDictionary.Add(typeof(ILteAdvUserDataProviders), this);
            InterfaceDictionary.Add(typeof(ILteAdvActionHandlers), this);
        }

        private void AddRecomputeOnlyParas()
        {
            // A fresh list starts from the base names and then gets 16 names per trace index: 12
            // for ACP and limit visibility and 4 for OBW. With N traces, the list grows by 16 × N.
            // Each name array must have at least MAX_NUM_TRACE_COUNT entries.
            _recomputeOnlyUpdatePars = new List<string>();
            _recomputeOnlyUpdatePars.AddRange(_recompOnlyUpdatePars);
            
            for (int i = 0; i < VsaMeasurementSuper.MAX_NUM_TRACE_COUNT; i++)
            {
                // ACP
                _recomputeOnlyUpdatePars.Add(NameStringMeas.LimVisibleArray[i]);
                _recomputeOnlyUpdatePars.Add(NameStringAcp.AcpVisibleArray[i]);
                _recomputeOnlyUpdatePars.Add(NameStringAcp.AcpAlphaArray[i]);
                _recomputeOnlyUpdatePars.Add(NameStringAcp.AcpLimitsOnArray[i]);
                _recomputeOnlyUpdatePars.Add(NameStringAcp.AcpLimitsArray[i]);
                _recomputeOnlyUpdatePars.Add(NameStringAcp.AcpOffsetArray[i]);
                _recomputeOnlyUpdatePars.Add(NameStringAcp.AcpOffsetRrcArray[i]);
                _recomputeOnlyUpdatePars.Add(NameStringAcp.AcpOnArray[i]);
                _recomputeOnlyUpdatePars.Add(NameStringAcp.AcpRefAlphaArray[i]);
                _recomputeOnlyUpdatePars.Add(NameStringAcp.AcpRefBwArray[i]);
                _recomputeOnlyUpdatePars.Add(NameStringAcp.AcpRefOffsetArray[i]);
                _recomputeOnlyUpdatePars.Add(NameStringAcp.AcpRefRrcArray[i]);
                
                // OBW
                _recomputeOnlyUpdatePars.Add(NameStringMeas.ObwVisibleArray[i]);
                _recomputeOnlyUpdatePars.Add(NameStringMeas.ObwPercentArray[i]);
                _recomputeOnlyUpdatePars.Add(NameStringMeas.ObwThresholdArray[i]);
                _recomputeOnlyUpdatePars.Add(NameStringMeas.ObwThresholdOnArray[i]);
            }
        }

        protected virtual void CreatePerCarrierDataDicionary()
        {
            // Each carrier gets a child dictionary named from LteAdvParamSet[i], parented to the
            // measurement dictionary and added under that name. Later steps look carriers up by
            // this name.
            for (int i = 0; i < MAX_COMPONENT_CARRIER; i++)
            {
                var cc = new DataDictionary(LteAdvEvmNameStrings.LteAdvParamSet[i]) { Parent = DataDictionary };
                DataDictionary.Add(cc.Name, cc);
            }
        }

        protected virtual void CreateAndCollectPerCarrierStateFactories()
        {
            LteAdvEvmSetupStateFactory firstSetupStateFactory = null;            
            var modeDemodLTEBw = DataDictionary.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");
            // The SCPI pattern built below is the literal string "EVM[:CCARrier<0,4>]".
            var appendix = 4.ToString();
            // A new factory is created per carrier, so after the loop the variable holds the last
            // carrier's factory, despite its name. Its ScpiExtender is the one used for the format
            // parameter sets. If the loop ran zero times, that call would dereference null.
            for (int i = 0; i < MAX_COMPONENT_CARRIER; i++)
            {
                //Append a CCARrier after EVM
                firstSetupStateFactory = new LteAdvEvmSetupStateFactory("EVM[:CCARrier<0," + appendix + ">]", null);
                var cc = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);
                DataCollector.Collect(firstSetupStateFactory, cc, false, ScpiExtender);
                // Each carrier's DemodLTEBW entry is element i of the shared ModeDemodLTEBW array,
                // not a separate parameter.
                cc.Add("DemodLTEBW", modeDemodLTEBw[i]);
            }

            // Format params only happen at the end
            InitializeFormatParamSets(firstSetupStateFactory.ScpiExtender);
            
            // Unit suffixes are attached only after collection, because the carrier parameters
            // they modify are created by DataCollector.Collect.
            for (int i = 0; i < MAX_COMPONENT_CARRIER; i++)
            { 
                var cc = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);
                cc.SafeGet<IIntParameter>("DemodLTEEvmWindowLengthSamp").FormattedValueSuffix = LteResources.Samples;
                cc.SafeGet<IIntParameter>("DemodLTEResLen").FormattedValueSuffix = LteResources.Slots;
                cc.SafeGet<IIntParameter>("DemodLTEMeasOffsetSlot").FormattedValueSuffix = LteResources.Slots;
                cc.SafeGet<IIntParameter>("DemodLTEMeasOffsetSym").FormattedValueSuffix = LteResources.Symbol_Table1;
                cc.SafeGet<IIntParameter>("DemodLTEMeasIntSlot").FormattedValueSuffix = LteResources.Slots;
                cc.SafeGet<IIntParameter>("DemodLTEMeasIntSym").FormattedValueSuffix = LteResources.Symbol_Table1;
            }

            // Pull out Decode Based mode from detect mode list in WPF application.
            if (IsWpfPresentation())
            {
                // A new enum parameter is built for each carrier. Removing DecodeBased from one
                // instance's members therefore affects only that carrier's parameter.
                for (int i = 0; i < MAX_COMPONENT_CARRIER; i++)
                {
                    var cc = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);
                    var ulRbAutoDect = new EnumParameter<LteDLAutoDetectMode>(true);
                    ulRbAutoDect.Members.Remove(LteDLAutoDetectMode.DecodeBased);
                    cc.Add("LteULRbAutoDetectMode", ulRbAutoDect);
                }
            }
        }

        protected virtual void AdjustDefaultValues()
        {
        }

        private void InitializeImmediateActionKeys()
        {
            IDataDictionary cc = null;
            for (int i = 0; i < MAX_COMPONENT_CARRIER; i++)
            {
                cc = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);

                // The callback takes an int, so triggering this action runs CopyAutoToManual with
                // a carrier index.
                var copyAutoToManual = new ImmediateAction
                {
                    CallbackDelegate = new Action<int>(CopyAutoToManual)
                };
                cc.Add("CopyAutoToManual", copyAutoToManual);

                // The include-all and exclude-all actions get no callback here; only their keys
                // are registered per carrier.
                ImmediateAction dlIncAll = new ImmediateAction();
                cc.Add("DemodLTEDownlinkIncludeAll", dlIncAll);

                ImmediateAction dlExcAll = new ImmediateAction();
                cc.Add("DemodLTEDownlinkExcludeAll", dlExcAll);

                ImmediateAction ulIncAll = new ImmediateAction();
                cc.Add("DemodLTEUplinkIncludeAll", ulIncAll);

                ImmediateAction ulExcAll = new ImmediateAction();
                cc.Add("DemodLTEUplinkExcludeAll", ulExcAll);
            }

            // The platform database decides whether storing the equalizer response is enabled,
            // based on the MEQ hardware capability check.
            var _platformDatabase = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            _dataDictionary.SafeGet<ImmediateAction>("StoreEqChanFreqResp").Enabled = PlatformUtils.IsMEQHardwareCapabilityAvailable(_platformDatabase);

            _dataDictionary.SafeGet<ImmediateAction>("StoreEqChanFreqResp").CallbackDelegate = new System.Action(StoreEqChanFreqRespData);
            _dataDictionary.SafeGet<ImmediateAction>("LogRangInfoList").CallbackDelegate = new System.Action(LogRangInfoListToFile);
            // Touching the optimize-atten parameter goes through OptAttenMinClip_DataTouched. That
            // handler forces auto attenuation and restarts the measurement.
            var optAttenVirClip = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            optAttenVirClip.DataTouched += OptAttenMinClip_DataTouched;
        }

        public void StoreEqChanFreqRespData()
        {
            // This returns without doing anything unless this is the current measurement.
            if (!IsCurrentMeas)
            {
                return;
            }

            // Get EQ Chan Freq Response trace
            int traceIndex = -1;
            // A linear search finds the first trace whose name equals the GetRightName result for
            // the equalizer response trace.
            for(int i = 0; i < Traces.Length; ++i)
            {
                if(Traces[i].Name == GetRightName("Demod Eq Chan Freq Resp1"))
                {
                    traceIndex = i;
                    break;
                }
            }
            // If no matching trace exists, the user gets an advisory and the container is left
            // untouched.
            if (traceIndex == -1)
            {
                MessageService.PostAdvisoryMsg(SoftpanelResources.LteMsgNoEqChanFreqRespTrace);
                return;
            }

            // store the result to UP/DL container
            var container = InstrumentServiceProvider.GetService<IEqualizerResponseContainer>();
            // Any link type other than Uplink is stored as Downlink.
            var linkType = (LteLinkType)DataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value;
            container.Link = (linkType == LteLinkType.Uplink ? EqualizerResponseLinkType.Uplink : EqualizerResponseLinkType.Downlink);

            // copy to container
            container.NumberOfPoints = Traces[traceIndex].RawDataPoints;
            container.CopyFrom(Traces[traceIndex].RawData);
        }

        public void LogRangInfoListToFile()
        {
            // Before Initialize has created the legacy auto-ranging object, logging does nothing.
            if (_autoRangeLegacyLte != null)
            {
                _autoRangeLegacyLte.LogRangInfoListIntoFile();
            }
        }

        private void OptAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            // Setting _EnforceAutoAtten before the restart means the restarted measurement runs
            // with auto attenuation enforced.
            var autoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            autoAtten.Value = true;
            AbortAndRestart(true);
        }

        public void CopyAutoToManual(int ccIndex)
        {
            if (!IsCurrentMeas)
            {
                return;
            }

            // The cached flag is set before the auto-detect check, so it stays set even when the
            // method returns early below. ccIndex must be a valid index into this array.
            _isCopyAutoToManualVectorsCached[ccIndex] = true;

            var cc = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            bool isAutoDetectEnabled = cc.SafeGetValue<bool>("DemodLTERbAutoDetectEnabled");
            if (!isAutoDetectEnabled)
            {
                return; // No auto to copy. Return early.
            }

            // The compare-exchange from 0 to 1 lets only one copy run at a time. A second call
            // made while one is pending returns immediately without any message.
            if (Interlocked.CompareExchange(ref _copyAutoToManualPending, 1, 0) != 0)
            {
                return;
            }

            try
            {
                // Auto to manual cannot be handled in close loop mode, so turn it to single mode.
                // AVG mode cannot be turned off immediately. Copy auto to manual should be no sooner than AVG number reached (progress percentage 100%).
                bool wasContinous = ContinuousMode.Value;
                bool wasAveraging = _averageEnabled.Value;
                bool restartMeasurement = false;

                // A restart is requested only when a setting actually had to change. Example:
                // continuous mode off, averaging on, progress at 100. Neither branch fires, so the
                // copy uses the existing result without restarting.
                if (wasContinous)
                {
                    ContinuousMode.Value = false;
                    restartMeasurement = true;
                }
                if (wasAveraging && _progressPercentage.Value < 100)
                {
                    _averageEnabled.Value = false;
                    restartMeasurement = true;
                }

                if (restartMeasurement)
                {
                    // Don't use SynchAbortAndRestart as RestartMeasurement just initiate a measurement. Wait to make sure measurement is done.
                    _waitMeasExit.Reset();
                    SynchAbortAndRestart(true);
                }

                // This wait happens even when no restart was requested, so the copy always waits
                // for the measurement to finish first.
                WaitMeasureDone();

                bool copyAutoSucceed = false;
                // The copy needs a Bebop output for this carrier that contains ltePowerPerUserV.
                // For example, ccIndex 1 needs at least two entries. Otherwise copyAutoSucceed
                // stays false and the error message is posted.
                if (_macMeas.BebopOutputList.Count >= ccIndex + 1 && _macMeas.BebopOutputList[ccIndex].Contains("ltePowerPerUserV"))
                {
                    // Keep this lock around CopyAutoToManual to avoid write operation from the SCPI thread before we finish(ParameterCollisionError).
                    lock (DataObject.SyncRoot)
                    {
                        copyAutoSucceed = CopyAutoToManualHelper.CopyAutoToManual(
                            DataDictionary,
                            _macMeas.BebopOutputList[ccIndex],
                            _macSetupHelper.BebopParamCache[ccIndex],
                            ccIndex);
                    }
                }

                // The original continuous and averaging settings are restored and the measurement
                // restarted again, but only when they were changed above.
                if (restartMeasurement)
                {
                    ContinuousMode.Value = wasContinous;
                    _averageEnabled.Value = wasAveraging;
                    AbortAndRestart(true);
                }

                if (copyAutoSucceed)
                {
                    MessageService.PostAdvisoryMsg(SoftpanelResources.LteMsgAutoCopiedToManual);
                }
                else
                {
                    MessageService.PostErrorMsg(ScpiStatusNumber.DataQuestionable, SoftpanelResources.LteMsgAutoCopyToManualFail);
                }
            }
            finally
            {
                // The guard is cleared in finally, so an exception during the copy does not block
                // later copies.
                Volatile.Write(ref _copyAutoToManualPending, 0);
            }
        }

        private void CreateStateFactories()
        {
            // The factories are added in sequence inside the using block, and the manager is
            // disposed at the end of that block. The view trace event attachment happens after
            // disposal.
            using (var stateFactoryManager = new StateFactoryManager(DataDictionary, ScpiExtender))
            {
                stateFactoryManager.Add(new SenseStateFactory(_resultHelper), true);
                stateFactoryManager.Add(new ResultStateFactory(), true);
                stateFactoryManager.Add(new DisplayStateFactory(), true);
                stateFactoryManager.Add(new MultiCarrierDiagAcqStateFactory(ScpiName, 5), true);
                stateFactoryManager.Add(new TriggerParamFactory(
                    DataDictionary,
                    ScpiName,
                    true,
                    true,
                    MeasConfig.SupportBBIQ,
                    new TriggerSource[1],
                    PeriodTrigSyncSource.Exter3Gpp,
                    false,
                    true, //support diag view trigger
                    false), true);

                // The trigger events object is created after TriggerParamFactory is added, and the
                // trigger delay display name is changed right after that.
                _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
                DataDictionary.SafeGet<IBooleanParameter>("Periodic Timer Trigger Delay State").DisplayName = "Periodic Timer Delay State";

                stateFactoryManager.Add(new AttenParamFactory(DataDictionary, true), true);
                stateFactoryManager.Add(new FeGainStateFactory(DataDictionary), true);
                // The defaults and current values for UseMechAttenAuto and _IsAutoAttenEnabled are
                // overridden only after AttenParamFactory is added.
                DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
                DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;
                DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled").DefaultValue = false;
                DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled").Value = false;
                stateFactoryManager.Add(new PreselectorParamStateFactory(DataDictionary), true);
                _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);
                stateFactoryManager.Add(new MicrowavePathStateFactory(DataDictionary), true);
                stateFactoryManager.Add(new BBIQRangeParamFactory(DataDictionary, false, "EVM"), true);
                stateFactoryManager.Add(new LteAdvCommon.LteAdvSharedCarrierParamsStateFactory(this, true, true), true);
                stateFactoryManager.Add(new LteAdvCenterFreqParamFactory(DataDictionary), true);
                _dataDictionary.SafeGet<IEnumParameter>(VsaNameStringMeas.DisplayLayout).DefaultValue = DisplayLayoutType.Grid2x2;

                if (BriroDor.Application.MeasurementBase.IsWpfPresentation())
                {
                    // WPF presentation gets two indexed trace factories, numbered 1 and 2, plus
                    // one general trace factory with a count of 2.
                    for (int i = 0; i < 2; i++)
                    {
                        stateFactoryManager.Add(new TraceInxStateFactory(this, i + 1, false, DIALOG_TRACE_DEMOD_PREFIX), true);
                    }
                    stateFactoryManager.Add(new TraceStateFactory(this, "TraceStateFactory", false, 2, DIALOG_TRACE_DEMOD_PREFIX), true);
                }
                
            }

            if (BriroDor.Application.MeasurementBase.IsWpfPresentation())
            {
                AttachDeattachViewTraceCCEvents(true);
            }
        }

        private void GetObjectReference()
        {
            // This caches the progress parameter. CopyAutoToManual compares it with 100 to decide
            // whether averaging must be turned off.
            _progressPercentage = _dataDictionary.SafeGet<IDoubleParameter>("LteAdvEvmProgressPercentage");
        }

        protected internal virtual void PresetToStandard()
        {
            // The carrier count is read once into ccId at loop start. It must not exceed the
            // length of LteAdvParamSet.
            for (int ccId = LteAdvEntireCarrierInfo.NumberOfCarriers, i = 0; i < ccId; i++)
            {
                var cc = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);
                // Only the first carrier presets PresetKeys. Entries that are neither IParameter
                // nor IParameterArray are skipped.
                if (i < 1)
                {
                    foreach (var key in PresetKeys)
                    {
                        if (cc[key] is IParameter)
                        {
                            ((IParameter)cc[key]).Preset();
                        }
                        else if (cc[key] is IParameterArray)
                        {
                            ((IParameterArray)cc[key]).Preset();
                        }
                    }

                }

                var linkType = cc.SafeGet<IEnumParameter>("DemodLTELinkType");
                var eqTraining = cc.SafeGet<IEnumParameter>("DemodLTEEqTraining");
                // Each carrier's equalizer training follows its own link type: Downlink gets RS,
                // and any other link type gets RSD.
                if ((LteLinkType)linkType.Value == LteLinkType.Downlink)
                {
                    eqTraining.Value = LteEqTraining.RS;
                }
                else
                {
                    eqTraining.Value = LteEqTraining.RSD;
                }
            }
        }

        private void CreateSamManager()
        {
            SAMManager = new BriroDor.Measurements.LteAdvCommon.LteAdvSAMManager(DataDictionary);
            // The command table is built from SAMManager, so it must be created after the manager
            // is assigned.
            ParameterSCPICommandTable = new ParameterSCPICommandTable(this.SAMManager);
        }
    }
}
