using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.GPSA.Deps;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.StateFactories;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Keysight.SAPhysics.Interfaces30;
using Keysight.NativeMemory.Arrays;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using BriroDor.Dsp;
using Common.DR;
using System.Linq;
using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements
{   /// <summary>
    /// A class derived from the base class <see cref="BriroDor.Application.MeasurementBase"/>
    /// </summary>
    public partial class GPSAMeasurement : MeasurementBase, IGpsaEngineSource, IGpsaMarkerHandler
    {
        /// <summary>
        /// This method is called when the measurement is running for the first time.
        /// In this mehtod each group of parameter is created.
        /// It is the way to add parameter into PSA.
        /// </summary>
        protected virtual void CreateParameterGroups()
        {
            // Create a DataInjector that can export data to internal data services.
            CreateDataInjector();

            // Create the group of parameters
            using (StateFactoryManager stateFactManager = new StateFactoryManager(DataDictionary, ScpiExtender))
            {
                YAxisUnitsParamFactory yAxisUnitsParamFact = new YAxisUnitsParamFactory(_dataDictionary);

                stateFactManager.Add(new AmplitudeParamFactory(this, _dataDictionary, _parentApp));
                _amplitudeFunctionality = new AmplitudeFunctionality(_dataDictionary, this);

                stateFactManager.Add(new AverParamFactory(this, DataDictionary, _allScpi));
                _averageGroup = new AverageGroup(this, _dataDictionary);
                _paramGroups.Add("AverGroup", _averageGroup);

                stateFactManager.Add(new BandParamFactory(this, _dataDictionary, _allScpi));
                _bandGroup = new BandGroup(this, _dataDictionary);
                _paramGroups.Add("BandGroup", _bandGroup);

                stateFactManager.Add(new ControlParamFactory());

                stateFactManager.Add(new BriroDor.GPSA.DetectorParamFactory(_dataDictionary, _allScpi));
                _detectorGroup = new DetectorParamGroup(this);
                _paramGroups.Add("DetectorGroup", _detectorGroup);

                stateFactManager.Add(new InternalDiagParamFactory(this, _dataDictionary));

                // The frequency factory is added before the sweep, trigger and gate factories,
                // which read values during construction.
                stateFactManager.Add(new FreqParamFactory(this, _dataDictionary, _xScaleEnabled));
                _freqGroup = new FrequencyGroup(this, _dataDictionary);
                _paramGroups.Add("FreqGroup", _freqGroup);

                // Shared frequency state factory 
                stateFactManager.Add(new SharedFreqStateFactory(_dataDictionary, _parentApp));

                stateFactManager.Add(new MarkerParamFactory(_dataDictionary, yAxisUnitsParamFact, _allScpi));
                _markerGroup = new MarkerGroup(_dataDictionary, yAxisUnitsParamFact);
                _paramGroups.Add("MarkerGroup", _markerGroup);

                stateFactManager.Add(new MarkerFuncParamFactory(_dataDictionary));
                _markerFuncUI = new MarkerFuncGroup(_dataDictionary);
                _paramGroups.Add("MarkerFuncGroup", _markerFuncUI);

                Boolean isMaMAvailable = MAMarker.CheckMaMAvailable() && _allScpi;
                stateFactManager.Add(new MAMarkerParamFactory(this, _dataDictionary, isMaMAvailable));
                _maMarkerUI = new MaMarkerGroup(this, isMaMAvailable);
                _paramGroups.Add("MAMMarkerGroup", _maMarkerUI);

                _markerToUI = new MarkerToGroup(_dataDictionary, this);
                _paramGroups.Add("MarkerToGroup", _markerToUI);

                // microwave path
                stateFactManager.Add(new MicrowavePathStateFactory(_dataDictionary, false, DefaultToMpb()));

                stateFactManager.Add(new PeakSearchParamFactory(_engine, this, _dataDictionary));
                _peakSearchUI = new PeakSearchGroup(_engine, this, _dataDictionary);
                _paramGroups.Add("PeakSearchGroup", _peakSearchUI);

                // Service params are in here.
                stateFactManager.Add(new ServiceParamFactory(_dataDictionary));

                stateFactManager.Add(new SpanParamFactory(this, _dataDictionary, _allScpi));
                _spanUI = new SpanGroup(this, _dataDictionary, _allScpi);
                _paramGroups.Add("SpanGroup", _spanUI);

                stateFactManager.Add(new SweepTimePtsParamFactory(_dataDictionary, _sweepNode, _allScpi));
                _sweepTimePtsUI = new SweepTimePtsGroup(_dataDictionary);
                _paramGroups.Add("SweepTimePtsGroup", _sweepTimePtsUI);

                stateFactManager.Add(new SweepTypeParamFactory(_dataDictionary, _allScpi));
                _sweepTypeUI = new SweepTypeGroup(_dataDictionary, true);
                _paramGroups.Add("SweepTypeGroup", _sweepTypeUI);

                stateFactManager.Add(new UserTraceParamFactory(_engine, this, _dataDictionary));
                _userTraceUI = new UserTraceGroup(_engine, this, _dataDictionary);
                _paramGroups.Add("UserTraceGroup", _userTraceUI);
                InterfaceDictionary.Add(typeof(IEscOpenShortCalHandler), _userTraceUI);

                stateFactManager.Add(new ViewDisplayParamFactory(this, _dataDictionary, _allScpi));
                stateFactManager.Add(new MeasResultTypeParamFactory(_dataDictionary));
                _viewDisplayUI = new ViewDisplayGroup(this, _dataDictionary);
                _paramGroups.Add("ViewDisplayGroup", _viewDisplayUI);

                stateFactManager.Add(new ZoneSpanParamFactory(this, _dataDictionary));

                //State Factories
                PreselectorParamStateFactory preselectStateFact = new PreselectorParamStateFactory(_dataDictionary);
                stateFactManager.Add(preselectStateFact);
                _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

                // This uses _sweepTimePtsUI.SweepPoints, so it must stay after the
                // SweepTimePtsGroup is created above.
                stateFactManager.Add(new GateParamFactory(_dataDictionary, "SANalyzer", true, _sweepTimePtsUI.SweepPoints, false, true, true, _allScpi));
                _gateParamEvents = new GateParamEvents(DataDictionary, EventsManager);
                _gateFunc = new GateFunctionality(DataDictionary);

                stateFactManager.Add(new ADemodParamFactory(_dataDictionary, this._aDemodExists.Value, _allScpi));

                // Tracking Peak State Factory
                stateFactManager.Add(new TrackingPeakParamStateFactory(_dataDictionary));

                stateFactManager.Add(new SAAPIParamFactory(_dataDictionary));

                // State Factory for Display Lines
                stateFactManager.Add(CreateDisplayLinesFactory());

                // The Y-axis units factory is registered here, after the marker factory and group
                // that were handed the same instance, so a single instance is shared by all three.
                stateFactManager.Add(yAxisUnitsParamFact);

                // esc meas local
                EscMeasLocalParamFactory escMeasLocalParamFactory = new EscMeasLocalParamFactory(this, _dataDictionary);
                stateFactManager.Add(escMeasLocalParamFactory);
                escMeasLocalParamFactory.ConnectBackWardScpiForPsa();
                _escMeasLocalParamEvents = new EscMeasLocalParamEvents(this, DataDictionary, EventsManager);

                // Tracking Peak State Factory
                _trackingPeakParamEvents = new TrackingPeakParamEvents(DataDictionary, EventsManager);

                // Trigger state factory must follow sweepTime creation because it needs access to
                // sweepTime values when it is constructed
                CreateTriggerParmFactory(stateFactManager);
                _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
                _ademodUiFunctions = new ADemodUiFunctionality(_dataDictionary);

                _limitUI = new GpsaLimitParamFactory(_dataDictionary, "SANalyzer", this.ScpiName);
                _limitScpiExtender = new ScpiExtender();
                // Limit settings get their own ScpiExtender, so their commands are registered
                // apart from the measurement's main extender.
                using (StateFactoryManager limitStateFactManager = new StateFactoryManager(DataDictionary, _limitScpiExtender))
                {
                    limitStateFactManager.Add(_limitUI);
                }

                _limitParamEvents = new LimitParamEvents(_dataDictionary, EventsManager, _limitUI, _engine);
                // This lookup relies on the limit factory having registered LimitFunctionality in
                // the dictionary when it was added above.
                _limitFuncs = _dataDictionary.SafeGet<LimitUiFunctionality>("LimitFunctionality");
            }

            AddSpecificStateFactories();

            // create MeasReadFetch
            CreateMeasReadFetch();

            // This runs after every factory field has been assigned, so the reflection scan sees
            // them set. The platform entry is written afterwards, so it always wins over any
            // factory keyed the same.
            AddGroupsToTable();
            _paramGroups["PlatformDatabase"] = _platform;

            _diagAcqUI = new ParamGroupDiagAcq("SANalyzer");
            _diagAcqUI.ConnectScpi(this.ScpiExtender);
            DataCollector.Collect(_diagAcqUI, this, false, this.ScpiExtender);

            _diagFunctionality = new InternalDiagFunctionality(this, EventsManager);
            ParamGroups.Add("InternalDiagGroup", _diagFunctionality);
            _diagFunctionality.DRTrace.ValueChanged += UpdateDRTrace;

            _diagAcqUI.UpdateDiagAcqData += new EventHandler(DiagAcqDataChanged);

            _diagFunctionality.LOUnlock.ValueChanged += new EventHandler(LOUnlockChanged);
            _diagFunctionality.AdcOverload.ValueChanged += new EventHandler(AdcOverloadChanged);
            _diagFunctionality.FreqRefUnlock.ValueChanged += new EventHandler(FreqRefUnlockChanged);

            IBooleanParameter restart =
                _dataDictionary.SafeGet<IBooleanParameter>("Restart");
            // Both a change and a plain touch of Restart restart the setup, so writing the same
            // value again still takes effect.
            restart.ValueChanged += new EventHandler(SetupChanged);
            restart.DataTouched += new EventHandler(SetupChanged);

            IEnumParameter demodType =
                _dataDictionary.SafeGet<IEnumParameter>("DemodType");
            demodType.ValueChanged += new EventHandler(DemodTypeChanged);

            IEnumParameter mode = _dataDictionary.SafeGet<IEnumParameter>("ServiceLoMode");
            mode.ValueChanged += new EventHandler(SetupChanged);

            IEnumParameter loc = _dataDictionary.SafeGet<IEnumParameter>(NameStringDiagAcq.PhysicsSourceLocationType);
            // The physics source location is excluded from save and recall, so a recalled state
            // does not overwrite it.
            loc.SaveRecallType = SettingSaveRecallType.None;

            TriggerUtils.SetAmplitudeUnits(_dataDictionary);

            _userTraceUI.BindParameters();

            _skip = _dataDictionary.SafeGet<IBooleanParameter>("SANSkip");

            // This method will be invoked when a preset is triggered and hence update all the trace(s) back to "write" with "blank" display
            DataDictionary.Add("MeasPreset", new EventHandler(MeasPreset));

            // This is to make sure all the ActiveBuffXBuffXParams and buffMgrXsaveRecall Internal Settings
            // are created in time when write back human-friendly names.
            _userTraceUI.TraceQuery.Initialize();
        }

        protected virtual void CreateImportExporters()
        {
            GpsaTraceMetaData traceMeta = new GpsaTraceMetaData(this.DataDictionary);
            this.TraceExporter = new GpsaTraceExporter(traceMeta);
            this.TraceImporter = new GpsaTraceImporter(traceMeta);
        }

        /// <summary>
        /// Gets the app-specific agent that can export trace data to a format the app is recognizable.
        /// </summary>
        public virtual ITraceExporter TraceExporter { get; protected set; }

        /// <summary>
        /// Gets the app-specific agent that can import trace data.
        /// </summary>
        public virtual ITraceImporter TraceImporter { get; protected set; }

        /// <summary>
        /// This method gets called from <see cref="GPSAMeasurement.CreateParameterGroups"/>
        /// Adds any state factories that are required by the child app that must get set via SAV.
        /// </summary>
        protected virtual void AddSpecificStateFactories()
        {
            using (StateFactoryManager stateFactManager = new StateFactoryManager(DataDictionary, ScpiExtender))
            {
                stateFactManager.Add(new MeasSetupParamFactory(_dataDictionary, this.ScpiName, false));
            }

            _measSetupGroup = new MeasSetupParamGroup(this);

            _wzCalc = new WideZSpanCalc(_phys, _platform);
            DataDictionary.Add("WideZSpanCalc", _wzCalc);
        }

        /// <summary>
        /// Gets called from <see cref="CreateParameterGroups"/> to add state factory used for display lines.
        /// </summary>
        /// <returns>DisplayLinesStateFactory instance.</returns>
        protected virtual StateFactoryBase CreateDisplayLinesFactory()
        {
            return new DisplayLinesStateFactory(_dataDictionary, true);
        }

        /// <summary>
        /// This method is called after the ScpiExtender and EventsManager have been created
        /// and connected, in the NotifyChanged(startupCompleteKey) method.
        /// </summary>
        protected virtual void CustomInit()
        {
            BriroDor.LicenseHandlerInterfaces.ILogicalLicenseHandler licHandler =
                BriroDor.LicenseHandlerInterfaces.LicenseHandlerHelper.GetLicenseHandler();

            // To post a once-per-session notification if the option is ON, but the hardware
            //      is not present.
            bool isOptResModeExtAvailable = licHandler.IsValid("ResolutionBwExtension");
            // This cast throws if the platform database has no WBDIFHwResource entry or holds a
            // non-bool value there.
            bool isOptWBDIFTypeAvailable = (bool)_platform["WBDIFHwResource"];
            // The error is posted only when the license is present but the hardware is missing.
            // This method runs once per startup, so the message appears once per session.
            if (isOptResModeExtAvailable && !isOptWBDIFTypeAvailable)
            {
                IMessageService messageSvc = InstrumentServiceProvider.GetService<IMessageService>();
                messageSvc.PostErrorMsg(ScpiStatusNumber.HardwareMissing,
                                            ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.OPTION_NOT_AVAILABLE));
            }
        }

        /// <summary>
        /// Gets called from <see cref="CreateParameterGroups"/> to create MeasReadFetch.
        /// </summary>
        protected virtual void CreateMeasReadFetch()
        {
            // The number 9 matches the highest query index handled in UpdateMeasReadFetchData.
            _measReadFetch = new MeasReadFetch("SANalyzer", 9, true, UpdateMeasReadFetchData);
        }

        /// <summary>
        /// Initializes the display title.
        /// </summary>
        protected virtual void InitializeDisplayTitle()
        {
            string displayTitle = "Swept SA";
            if (IsSteppedBucketsAvailable())
            {
                displayTitle += " (stepped)";
            }
            _viewAdapter.InitializeDisplayTitle(displayTitle, MeasurementViewAdapter.DisplayTitleScpi.ANALyzer);
        }

        /// <summary>
        /// Gets whether stepped buckets is available for current platform.
        /// </summary>
        /// <returns>True if it's available; otherwise false.</returns>
        private bool IsSteppedBucketsAvailable()
        {
            bool ret = false;

            var sysDataSvc = InstrumentServiceProvider.GetService<ISystemDataService>();
            // A missing service or database, or a missing key, leaves the result false, so the
            // plain title is used.
            Hashtable platformDatabase = sysDataSvc?.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            if (platformDatabase != null && platformDatabase.Contains("SteppedBucketsAvailable"))
            {
                ret = (bool)platformDatabase["SteppedBucketsAvailable"];
            }
            return ret;
        }

        private ListValue GetIndex0Data()
        {
            int numMarkers = (int)DataDictionary["NumMarkers"];
            // The summary result has a fixed length of 22: ten scalar fields, then twelve marker Y
            // slots starting at offset 10.
            var data = new double[22];

            lock (_stateLock)
            {
                lock (Engine)
                {
                    _sweepPoints =
                        ((IXYData)_engine.UserTraces[0].Result).NumPoints;

                    IIntParameter avgCount = _dataDictionary.SafeGet<IIntParameter>("Average Counter");
                    int avgCounter = avgCount.Value;

                    int clim = Engine.LimitHandler.CLimit(false);
                    // Only a limit result of 2 reports 1 here; any other value reports 0.
                    data[0] = clim == 2 ? 1 : 0;
                    data[1] = -1.0;
                    data[2] = -1.0;
                    data[3] = -1.0;
                    // When the N dB function is off, NaN is returned so a caller can tell that no
                    // result exists, rather than reading a stale value.
                    data[4] = !_measSetupGroup.NdbState.Value ? double.NaN : _measSetupGroup.NdbResult.Value;
                    data[5] = avgCounter;
                    data[6] = _sweepPoints;
                    data[7] = 0.0; // Not valid/setable, return 0
                    data[8] = 0.0; // Not valid/setable, return 0
                    data[9] = 0.0; // Not valid/setable, return 0

                    // Enabled markers fill slots 10 upward, and the remaining slots up to twelve
                    // get NaN. With 4 markers, slots 10 to 13 hold Y values and 14 to 21 hold NaN.
                    for (int i = 0; i < numMarkers; i++)
                        data[10 + i] = MarkerUI.MarkerYPos[i].Value;

                    // If numMarkers is above 12, this loop does nothing and the loop above runs
                    // past the 22-entry array.
                    for (int i = numMarkers; i < 12; i++)
                        data[10 + i] = double.NaN;
                }
            }
            return new SAListValue<Double>(data);
        }

        private SAListValue<Double> GetSpectrogramData()
        {
            SpectrogramResult sr;
            _engineAdapters.Traces.GetSpectrogramResult(0, out sr);

            bool useDimensions = false;
            // useDimensions is fixed to false, so no two-entry dimension header is written and
            // each slice starts straight at its own offset in the flat array.
            int numDimEntries = useDimensions ? 2 : 0;     // 2D Array
            // Each time slice holds its index, its start time, then an X,Y pair per point. For
            // example, 1001 points give 2 * 1001 + 2 = 2004 doubles per slice.
            int timeSliceLength = 2 * sr.NumberOfPoints + 2;   // XYX
            // The array holds one block per slice in depth order, so 10 slices of 1001 points make
            // 20040 doubles.
            var data = new double[numDimEntries + (sr.Depth * timeSliceLength)];

            // One scratch buffer is reused for every slice so the unit conversion below can work
            // in place without touching the engine's own Y arrays.
            var dataBuffer = new DoubleArray(sr.NumberOfPoints);
            var yUnitEnum =
               DataDictionary.SafeGet<IEnumParameter<AntennaAmplitudeUnit>>("Y Axis Unit");
            var impedPar = DataDictionary.SafeGet<IImpedanceParameter>("Impedance");
            // The engine keeps the spectrogram in dBm, so conversion is only done when the display
            // unit differs.
            bool yUnitNonDbm = yUnitEnum.Value != AntennaAmplitudeUnit.dBm;

            if (useDimensions)
            {
                data[0] = sr.Depth;
                data[1] = sr.NumberOfPoints;
            }
            for (int sliceNum = 0; sliceNum < sr.Depth; sliceNum++)
            {
                DoubleArray yData = sr.timePlots.FindYArrayFromZIndex(sliceNum);
                NativeArray.CopyTo(yData, dataBuffer, 0, 0, dataBuffer.Length);
                if (yUnitNonDbm)
                    YAxisConversion.ConvertFromDbm(dataBuffer, yUnitEnum.Value, impedPar);

                // The offset is computed fresh for each slice, so a slice's layout does not depend
                // on how far idx ran in the previous one.
                int idx = numDimEntries + (sliceNum * timeSliceLength);
                data[idx++] = sliceNum;
                data[idx++] = sr.timePlots.StartTimeForSlot(sliceNum);
                for (int j = 0; j < sr.NumberOfPoints; j++)
                {
                    data[idx++] = sr.XData[j];
                    data[idx++] = dataBuffer[j];
                }
            }
            // The scratch buffer holds native memory and is released once every slice has been
            // copied out.
            if (dataBuffer != null)
                dataBuffer.Dispose();

            return new SAListValue<Double>(data);
        }

        /// <summary>
        /// This is to retrieve data according to query index.
        /// Index 0 returns many different data: Marker Datas, Meas Read data etc.
        /// The application of this method can refer to AOR (automation object refrence)
        /// </summary>
        /// <param name="index"> Index of query</param>
        /// <returns>A data formed in <see cref="ListValue"/> or <see cref="SAListValue&lt;T&gt;"/></returns>
        protected virtual ListValue UpdateMeasReadFetchData(int index)
        {
            // Both locks are taken in the same order as in GetIndex0Data, so the nested re-entry
            // there does not deadlock against another thread.
            lock (_stateLock)
            {
                lock (Engine)
                {
                    // Index 0 is the summary; indexes 1 to NumberOfTraces are traces; 7, 8 and 9
                    // are the peak table, marker table and spectrogram. Any other index returns
                    // null.
                    if (index == 0)
                    {
                        return GetIndex0Data();
                    }
                    else if ((index >= 1) &&
                             (index <= NumberOfTraces))
                    {
                        // The count is doubled because the trace query returns interleaved X,Y
                        // pairs, so 1001 points give 2002 values.
                        int numPoints = ((IXYData)_engine.UserTraces[index - 1].Result).NumPoints * 2;

                        return new SAListValue<double>(_userTraceUI.TraceQuery.TraceXYQuery(index - 1),
                                                        0,
                                                        numPoints,
                                                        null,
                                                        null);
                    }
                    else if (index == 7)
                    {
                        IBooleanParameter tableState = _dataDictionary.SafeGet<IBooleanParameter>("PeakTableState");
                        // This only posts a settings conflict error. The peak table is still
                        // queried and returned.
                        if (!tableState.Value)
                        {
                            IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                            msgSvc.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                                                    ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.QUERY_ERROR_MARKER));
                        }
                        IBooleanParameter deltaToLimitOn = _dataDictionary.SafeGet<IBooleanParameter>("DeltaToLimitOn");
                        IEnumParameter deltaLimitLine = _dataDictionary.SafeGet<IEnumParameter>("DeltaLimitLine");
                        IIntParameter selectedTrace = _dataDictionary.SafeGet<IIntParameter>("SelectedTrace");
                        PeakSortEnumParam peakSort = _dataDictionary.SafeGet<PeakSortEnumParam>("PeakSort");

                        return
                            _peakSearchUI.PKQuery.PeakTableQuery((int)deltaLimitLine.Value,
                                                                selectedTrace.Value,
                                                                deltaToLimitOn.Value,
                                                                peakSort.Value,
                                                                _engineAdapters.PeakSearch);
                    }
                    else if (index == 8)
                    {
                        IBooleanParameter tableState =
                            _dataDictionary.SafeGet<IBooleanParameter>("MarkerTableState");
                        IBooleanParameter tableResult =
                            _dataDictionary.SafeGet<IBooleanParameter>("MarkerTableResult");
                        // The marker table is refused only when both the table display and the
                        // table result are off. A single-element array is then returned instead of
                        // null.
                        if (!tableState.Value && !tableResult.Value)
                        {
                            IMessageService msgSvc =
                                InstrumentServiceProvider.GetService<IMessageService>();
                            msgSvc.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                                                            ResourceCatalog.files.Common.CommonResources.
                                                                QUERY_ERROR_MARKER_TABLE);
                            return new SAListValue<double>(new double[1]);
                        }
                        return _markerGroup.MarkerTableQuery(_dataDictionary);
                    }
                    else if (index == 9)
                    {
                        IBooleanParameter specReadParam = _dataDictionary.SafeGet<IBooleanParameter>("SpectrogramResultState");
                        if (!specReadParam.Value)
                        {
                            IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                            msgSvc.PostErrorMsg(ScpiStatusNumber.SettingsConflict, ResourceCatalog.files.Common.CommonResources.QUERY_ERROR_SPECTROGRAMM_RESULT);
                            // Returning a one-element array keeps the reply well formed even
                            // though an error has been posted.
                            return new SAListValue<double>(new double[1]);
                        }
                        return GetSpectrogramData();
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Gathers all the state factories defined in the measurement and
        /// puts them into the _paramGroups collection keyed by the state factory.
        /// </summary>
        protected void AddGroupsToTable()
        {
            // Reflection on GetType() picks up private fields of the runtime type only. Private
            // fields declared in base classes are not included, while derived-class factories held
            // in fields are.
            Type myType = this.GetType();
            var myFields = myType.GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
            Type baseType = typeof(StateFactoryBase);
            foreach (var f in myFields)
            {
                Type fieldType = f.FieldType;
                if (fieldType.IsSubclassOf(baseType))     // note: IsSubclassOf excludes the class itself
                {
                    StateFactoryBase factory = (StateFactoryBase)f.GetValue(this);
                    // Unset factory fields are skipped. A factory whose key is already in the
                    // table overwrites the earlier entry, because the indexer is used instead of
                    // Add.
                    if (factory != null)
                        _paramGroups[factory.Key] = factory;
                }
            }
        }

        /// <summary>
        /// This function is called by CreateDependencyInfos during the app create.
        /// It is the point in the app's life that the application may assume all config
        /// files are discovered and know what hardware is present.
        /// An app should override this method to create dependency infos that are app-specific.
        /// The base method calls this method before it's own processing.
        /// </summary>
        protected virtual void CreateDependencies()
        {
            CreateDependencies("BriroDor.GPSA.Deps", null);

            GpsaGateDepFactory.AddDeps(DependencyResolver, DataDictionary);
            PhNoiseOptDepFactory.AddDeps(DependencyResolver, DataDictionary);

            // Use the Concrete class of DependencyInfo for the new dependency system : ModifyVBWBasedOnAnalSw
            DependencyResolver.Add(new TraceStorageDepthDepInfo(DataDictionary));
            DependencyResolver.Add(new MarkerZPosUIInfo(DataDictionary));
            DependencyResolver.Add(new TraceMarkerDepInfo(DataDictionary));

            // Using the Concrete class of DepInfo, since we dont have any way to get the access to the paramdef 
            // of the standard scpiVIEW parameter to create a depInfo with arguments.
            DependencyResolver.Add(new ScpiViewSwitchDepInfo(
                              DataDictionary.SafeGet<IParameter>("ViewType"),
                              "ScpiViewSwitchDepInfo"));

            DependencyResolver.Add(new WpfGpsaGateViewSwitchDepInfo(DataDictionary, MeasurementInfo));
            DependencyResolver.Add(new MarkerTableViewDepInfo(DataDictionary, MeasurementInfo));
            DependencyResolver.Add(new PeakTableViewDepInfo(DataDictionary, MeasurementInfo));
            DependencyResolver.Add(new RFPreselectorDepInfoSA(this));
            DependencyResolver.Add(new TraceMathTypeDepInfo(DataDictionary));
            DependencyResolver.Add(new RFInputPortDepInfo(DataDictionary));

            // The lock dependency is added only when the parameter exists on this platform.
            if (DataDictionary.Contains("ImageShiftMixingLock"))   // MXE will not do
                DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary,
                                                               "ImageShiftMixingLock",
                                                               false));

            var depInfo = DependencyResolver.GetDependencyInfo(typeof(SweepTimeFftDepInfo)) as SweepTimeFftDepInfo;
            // The dependency may not be registered, in which case initialization is skipped.
            depInfo?.Init(_phys, _platform);
        }
    }
}
