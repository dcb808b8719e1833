/*
 * Saves and restores per-zone measurement state for a zone span view. On save, it copies the
 * current user traces and a named list of parameters into one of two dictionary tables, top or
 * bottom. On recall, it writes a table's values back into the parameters and the engine's user
 * traces. The constructor takes the data dictionary, dependency resolver and engine from the
 * measurement, and Initialize looks up each parameter by name once. Several boolean parameters are
 * only ever inverted, so each call yields a value change. Save, recall and trace loading return at
 * once while the Recall parameter is true.
 */
using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Measurements;

namespace BriroDor.GPSA
{
    public class ZoneSpanDataAdapter
    {
        /// <summary>
        /// Set in the constructor and shared by the instance methods; the static helpers take the
        /// dictionary and engine as arguments instead.
        /// </summary>
        private IDataDictionary _data;
        private DependencyResolver _dependencyResolver;
        private GpsaEngine _engine;

        private IBooleanParameter _zoneSpanViewOn;
        private IBooleanParameter _zoneSpanDataUpdate;
        /// <summary>
        /// Holds the parameter named ZoneSpanDisplayUpdate, which ToggleZoneSpanDisplayUpdate
        /// inverts.
        /// </summary>
        private IBooleanParameter _configureEventConnection;
        private IBooleanParameter _zoneSpanDisconnectEvents;
        private IBooleanParameter _zoneSpanViewWindowOn;
        private IBooleanParameter _initialZoneSpanViewSwitch;
        private IBooleanParameter _zoneSpanForceUpdate;

        private IFrequencyParameter _centerFreq;
        private IFrequencyParameter _span;
        private IIntParameter _sweepPoints;

        private IFrequencyParameter _zoneCenter;
        private IFrequencyParameter _zoneSpan;

        /// <summary>
        /// Mirrors the Recall parameter; while it is true, DoZoneSpanSave, DoZoneSpanRecall and
        /// ZSTToTrace return without doing anything.
        /// </summary>
        private IBooleanParameter _isRecalling;

        private double _originalSpanVal;     //Save the data in the zoneSpanSpan parameter before Save is executed
        /// <summary>
        /// Written by DoZoneSpanSave together with _originalSpanVal.
        /// </summary>
        private double _originalCenterFreqVal;
             
        /// <summary>
        /// Fills _data before Initialize runs, because Initialize needs it to look up every
        /// parameter by name.
        /// </summary>
        public ZoneSpanDataAdapter(GPSAMeasurement gpsa)
        {            
            _data = gpsa.DataDictionary;
            _dependencyResolver = gpsa.DependencyResolver;
            _engine = gpsa.Engine;

            Initialize();
        }

        private void Initialize()
        {
            _zoneSpanViewOn = _data.SafeGet<IBooleanParameter>("ZoneSpanViewOn");
            _zoneSpanDataUpdate = _data.SafeGet<IBooleanParameter>("ZoneSpanDataUpdate");
            _configureEventConnection = _data.SafeGet<IBooleanParameter>("ZoneSpanDisplayUpdate");
            _zoneSpanDisconnectEvents = _data.SafeGet<IBooleanParameter>("ZoneSpanDisconnectEvents");

            _zoneSpanViewWindowOn = _data.SafeGet<IBooleanParameter>("ZoneSpanZoomWindowOn");

            _initialZoneSpanViewSwitch = _data.SafeGet<IBooleanParameter>("InitialZoneSpanViewSwitch");

            _centerFreq = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            _span = _data.SafeGet<IFrequencyParameter>("Span");
            _sweepPoints = _data.SafeGet<IIntParameter>("Sweep Points");
            _zoneCenter = _data.SafeGet<IFrequencyParameter>("ZoneCenter");
            _zoneSpan = _data.SafeGet<IFrequencyParameter>("ZoneSpan");

            _isRecalling = _data.SafeGet<IBooleanParameter>("Recall");

            _zoneSpanForceUpdate = _data.SafeGet<IBooleanParameter>("ZoneSpanForceUpdate");

            // This is the only handler the class attaches: each change of ZoneSpanDataUpdate runs
            // OnZoneSpanDataUpdate_AfterValueChanged.
            _zoneSpanDataUpdate.AfterValueChanged += new EventHandler(OnZoneSpanDataUpdate_AfterValueChanged);
        }
        #region ZSData public functions
        /// <summary>
        /// Inverts ZoneSpanDisconnectEvents through ToggleZoneSpanDisconnectEvents and changes no
        /// other state here.
        /// </summary>
        public void DisconnectAllEvents()
        {
            ToggleZoneSpanDisconnectEvents();
        }
        /// <summary>
        /// Stores the current traces first and then the listed parameters. They go into the top
        /// table when the zoom window is on and into the bottom one otherwise, which is the
        /// opposite of the table DoZoneSpanRecall reads.
        /// </summary>
        public void DoZoneSpanSave()
        {//After UI change, update current parameters, then event will update current window, then update current zoneSaveTable
            if (_isRecalling.Value)
            {
                return;
            }
                
            _originalSpanVal = _span.Value; //Save the original Span value in case user changes Span within Zone view
            _originalCenterFreqVal = _centerFreq.Value; //Same reason as above
            //why we don't need dependencyResolver to resolve? Because Zone data just stores data into zoneSaveTable, no UI refresh is needed

            List<String> zoneParamList = _data.SafeGet<List<string>>("ZoneParamList");
            Dictionary<string, object> zoneSaveTable;
            //save to bottom zone or top zone
            if (_zoneSpanViewWindowOn.Value)
                zoneSaveTable = _data.SafeGet<Dictionary<string, object>>("ZoneSaveTop");
            else
                zoneSaveTable = _data.SafeGet<Dictionary<string, object>>("ZoneSaveBottom");
            // The table must already hold a ZoneSpanTableName entry, or the dictionary indexer
            // throws; the name is passed to TraceToZST.
            string zoneTable = (string)zoneSaveTable["ZoneSpanTableName"];

            // The trace count is read once and passed on, so TraceToZST copies exactly this many
            // traces.
            int numTraces = (int)_data["NUM_SPECTRUM_TRACES"];
            TraceToZST(_data, _engine, zoneSaveTable, zoneTable, numTraces);
            DataObjectToZST(_data, zoneParamList, zoneSaveTable);
        }
        
        /// <summary>
        /// Restores a zone from the table opposite to the one the save writes. Dependency
        /// resolution is deferred until parameters, span and traces are all in place.
        /// </summary>
        public void DoZoneSpanRecall()
        {//After UI change, update current parameters, then event will update current window, then update current zoneSaveTable
            if (_isRecalling.Value)
                return;

            // Remembers whether resolution was already deferred, so only the outermost caller runs
            // Resolve at the end; a recall inside another deferred block leaves resolving to that
            // block.
            bool isDeferResolveBeforeStart = _dependencyResolver.IsDeferResolve;
            _dependencyResolver.DeferResolve();            
            List<String> zoneParamList = _data.SafeGet<List<string>>("ZoneParamList");

            Dictionary<string, object> zoneSaveTable;
            if (_zoneSpanViewWindowOn.Value)
            {
                zoneSaveTable = _data.SafeGet<Dictionary<string, object>>("ZoneSaveBottom");
            }
            else
            {
                zoneSaveTable = _data.SafeGet<Dictionary<string, object>>("ZoneSaveTop");
            }

            // On the first switch into the view, empties the bottom table. Every listed entry
            // except the traces becomes null, so ZSTToDataObject skips them, and the saved bottom
            // traces are overwritten by ClearTrace. If the bottom table is the one being read, the
            // current parameters stay unchanged.
            if (_initialZoneSpanViewSwitch.Value)
            {
                Dictionary<string, object> zoneSaveBottom = _data.SafeGet<Dictionary<string, object>>("ZoneSaveBottom");
                foreach (string str in zoneParamList)
                {
                    if (str != "ZoneSavedTraces")
                        zoneSaveBottom[str] = null;
                }
                // The as cast gives null when no trace array was saved, and ClearTrace then does
                // nothing.
                ISpectrum[] arySpectrum = zoneSaveBottom["ZoneSavedTraces"] as ISpectrum[];
                ClearTrace(_data, arySpectrum);
            }


            ZSTToDataObject(_data, _engine, zoneSaveTable);
            // When this is not the first switch and the zoom window is on, the restored zone span
            // and zone center become the main span and center frequency.
            if (!_initialZoneSpanViewSwitch.Value)
            {
                if (_zoneSpanViewWindowOn.Value)
                {
                    _span.Value = _zoneSpan.Value;
                    _centerFreq.Value = _zoneCenter.Value;
                }
            }

            // ZSTToTrace chooses its table by the same window rule as above, so it loads the
            // traces of the table just restored.
            ZSTToTrace(_data, _engine);

            if (!isDeferResolveBeforeStart)
            {
                _dependencyResolver.Resolve();
            }

        }

        /// <summary>
        /// Inverts ZoneSpanForceUpdate, so every call produces a value change whatever the current
        /// value is.
        /// </summary>
        public void DoForceUpdate()
        {
            if (_zoneSpanForceUpdate.Value)
            {
                _zoneSpanForceUpdate.Value = false;    
            }
            else
            {
                _zoneSpanForceUpdate.Value = true;    
            }
        }

        #endregion
        #region events processes
        /// <summary>
        /// Runs after each change of ZoneSpanDataUpdate and passes it on as an inversion of
        /// ZoneSpanDisplayUpdate, but only while the zone span view is on.
        /// </summary>
        void OnZoneSpanDataUpdate_AfterValueChanged(object sender, EventArgs e)
        {
            if (_zoneSpanViewOn.Value)
            {
                ToggleZoneSpanDisplayUpdate();
            }
        }
        #endregion



        #region Static util functions
        /// <summary>
        /// Writes the current value of each listed parameter into the table. Array parameters with
        /// at least one element store one entry per element under the name plus index, so an array
        /// named Foo of size 2 gives Foo0 and Foo1. Booleans are stored as bool, enums as int and
        /// other values as they are. Names that are neither an array nor a data object store
        /// nothing.
        /// </summary>
        private static void DataObjectToZST(IDataDictionary data, List<String> zoneParamList, Dictionary<string, object> zoneSaveTable)
        {
            foreach (string dataName in zoneParamList)
            {
                //by design, don't save trace into zoneSaveTable
                if (dataName == "ZoneSavedTraces")
                {
                    continue;
                }
                // The as cast yields null for non-array entries, which then take the single-value
                // branch below.
                IParameterArray iParamArray = data[dataName] as IParameterArray;
                //if paramArray has more than one parameter in it,e.g Gain Atten Array after UI Chan
                if (iParamArray != null && iParamArray.Size > 0)
                {
                    IBooleanParameterArray iboolParamArray = iParamArray as IBooleanParameterArray;
                    if (iboolParamArray != null)
                    {
                        for (int i = 0; i < iboolParamArray.Size; i++)
                        {
                            zoneSaveTable[dataName + i.ToString()] = iboolParamArray[i].Value;
                        }
                    }
                    else
                    {
                        IEnumParameterArray iEnumParamArray = iParamArray as IEnumParameterArray;
                        if (iEnumParamArray != null)
                        {
                            for (int i = 0; i < iEnumParamArray.Size; i++)
                            {
                                zoneSaveTable[dataName + i.ToString()] = (int)iEnumParamArray[i].Value;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < iParamArray.Size; i++)
                            {
                                zoneSaveTable[dataName + i.ToString()] = iParamArray[i].Value;
                            }
                        }
                    }
                }
                else
                {
                    IDataObject iParam = data[dataName] as IDataObject;
                    if (iParam != null)
                    {
                        //Note: NOT a E52 or E56 ATT Type (IAmplitudeParameter)
                        //If this is a E52 or E56 ATT type of parameter
                        IBooleanParameter iboolParam = iParam as IBooleanParameter;
                        if (iboolParam != null)
                        {
                            zoneSaveTable[dataName] = (bool)(iParam as IBooleanParameter).Value;
                        }
                        else
                        {
                            IEnumParameter iEnumParam = iParam as IEnumParameter;
                            if (iEnumParam != null)
                            {
                                zoneSaveTable[dataName] = (int)iEnumParam.Value;
                            }
                            else
                            {
                                zoneSaveTable[dataName] = iParam.Value;
                            }
                        }
                    }//if(iParam != null)                    
                }//if (iParamArray != null)				
            }//foreach (string dataName in zoneParamList)
        }

        /// <summary>
        /// Copies every user trace result into the table's spectrum array under the engine lock.
        /// ZSTToTrace takes the same lock, so the two do not interleave.
        /// </summary>
        private static void TraceToZST(IDataDictionary data, GpsaEngine engine, Dictionary<string, object> zoneSaveTable, string tableName, int numTraces)
        {
            lock (engine)
            {
                ISpectrum[] arySpectrum;
                if (tableName == "Top")
                {
                    arySpectrum = (ISpectrum[])zoneSaveTable["ZoneSavedTraces"];
                }
                else
                {
                    arySpectrum = (ISpectrum[])zoneSaveTable["ZoneSavedTraces"];
                }
                // The point count of trace 0 decides the array size for all traces.
                int numPoints = engine.UserTraceHandler[0].Result.NumPoints;
                // With no saved array, allocates one spectrum per trace. With a saved array,
                // resizes all of them when the first one's length differs; for example, 1001 saved
                // points against a current 401 resizes every spectrum to 401. Only index 0 is
                // compared.
                if (arySpectrum == null)
                {
                    arySpectrum = new Spectrum[numTraces];
                    for (int i = 0; i < numTraces; i++)
                    {
                        arySpectrum[i] = new Spectrum(numPoints);
                    }
                }
                else if (arySpectrum[0].X.Length != numPoints)
                {
                    for (int i = 0; i < numTraces; i++)
                    {
                        arySpectrum[i].Resize(numPoints);
                    }
                }

                for (int i = 0; i < numTraces; i++)
                {
                    // Copies points 0 through NumPoints minus 1 of each trace's result into the
                    // matching spectrum.
                    engine.UserTraceHandler[i].Result.Copy(arySpectrum[i], 0,
                        engine.UserTraceHandler[i].Result.NumPoints - 1, false);
                }
                zoneSaveTable["ZoneSavedTraces"] = arySpectrum;
                // Start frequency, stop frequency and valid-point count are recorded from trace 0
                // only.
                zoneSaveTable["ZoneSaveSpectrumStartFreq"] = arySpectrum[0].StartFreq;
                zoneSaveTable["ZoneSaveSpectrumStopFreq"] = arySpectrum[0].StopFreq;
                zoneSaveTable["ZoneSaveSpectrumNumValidPoints"] = arySpectrum[0].NumValidPoints;
            }
        }

        /// <summary>
        /// Writes table values back into the listed parameters. Null entries are skipped, so a
        /// cleared table leaves the current settings in place.
        /// </summary>
        private static void ZSTToDataObject(IDataDictionary data, GpsaEngine engine, Dictionary<string, object> zoneSaveTable)
        {
            string zoneTable = (string)zoneSaveTable["ZoneSpanTableName"];
            List<String> zoneParamList = data.SafeGet<List<string>>("ZoneParamList");

            IEnumParameter inputPathParam = data.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter extMixBandParam = data.SafeGet<IEnumParameter>("ExtMixBand");
            IFrequencyParameter centerParam = data.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter zoneCenterParam = data.SafeGet<IFrequencyParameter>("ZoneCenter");

            // Handles a saved input port that differs from the current one, or two external mixer
            // setups on different bands. In that case the saved center, zone center, port and band
            // are replaced with the current values, so the loop below writes back what is already
            // set rather than the saved frequencies.
            if (zoneSaveTable["Input Port"] != null && zoneSaveTable["ExtMixBand"] != null)
            {
                SignalInput savedInputPort = (SignalInput)zoneSaveTable["Input Port"];
                ExtMixSelection savedExtMixBand = (ExtMixSelection)zoneSaveTable["ExtMixBand"];

                if (savedInputPort != (SignalInput)inputPathParam.Value ||
                    (savedInputPort == SignalInput.ExternalMixer &&
                     savedExtMixBand != (ExtMixSelection)extMixBandParam.Value))
                {
                    zoneSaveTable["Center Frequency"] = centerParam.Value;
                    zoneSaveTable["ZoneCenter"] = zoneCenterParam.Value;
                    zoneSaveTable["Input Port"] = inputPathParam.Value;
                    zoneSaveTable["ExtMixBand"] = extMixBandParam.Value;                    
                }
            }
            foreach (string dataName in zoneParamList)
            {                
                // Trace entries are left to ZSTToTrace.
                if (dataName != "ZoneSavedTraces" && dataName != "zoneSaveTopTraces" && dataName != "zoneSaveBottomTraces")
                {
                    IParameterArray iParamArray = data[dataName] as IParameterArray;
                    if (iParamArray != null)
                    {
                        for (int i = 0; i < iParamArray.Size; i++)
                        {
                            string parameterName = dataName + i.ToString();
                            // Each key must exist in the table, since the dictionary indexer
                            // throws on a missing key; a null value keeps the parameter's current
                            // value.
                            if (zoneSaveTable[parameterName] != null)
                                (iParamArray[i]).Value = zoneSaveTable[parameterName];
                        }
                    }
                    else
                    {
                        IDataObject iParam = data[dataName] as IDataObject;
                        if (iParam != null)
                        {
                            if (zoneSaveTable[dataName] != null)
                                data.SafeGet<IParameter>(dataName).Value = zoneSaveTable[dataName];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the saved spectra of the table chosen by the window rule into the engine's user
        /// traces. It then reports an analysis trace data change in both the load and the clear
        /// case.
        /// </summary>
        public void ZSTToTrace(IDataDictionary data, GpsaEngine engine)
        {
            if (_isRecalling.Value)
                return;
            Dictionary<string, object> zoneSaveTable;
            if (_zoneSpanViewWindowOn.Value)
            {
                zoneSaveTable = data.SafeGet<Dictionary<string, object>>("ZoneSaveBottom");
            }
            else
            {
                zoneSaveTable = data.SafeGet<Dictionary<string, object>>("ZoneSaveTop");
            }
            ISpectrum[] arySpectrum = zoneSaveTable["ZoneSavedTraces"] as ISpectrum[];
            int numTraces = (int)data["NUM_SPECTRUM_TRACES"];
            // A saved Sweep Points entry takes priority over the current Sweep Points parameter.
            // Inside the loop, each saved spectrum's own length overrides it again.
            int sweepNumPoints = 0;
            if ( zoneSaveTable["Sweep Points"] != null)
                sweepNumPoints = (int)zoneSaveTable["Sweep Points"];
            else
                sweepNumPoints =  _sweepPoints.Value;
            lock (engine)
            {
                // A saved array whose first spectrum has one Y point or none counts as empty and
                // clears all user traces instead.
                if (arySpectrum != null && arySpectrum[0].Y.Length > 1)
                {
                    for (int i = 0; i < numTraces; i++)
                    {
                        int nPt = engine.UserTraceHandler[i].Result.NumPoints;

                        // A result with fewer than two points triggers engine.Setup; nPt keeps the
                        // count read before that call.
                        if (nPt < 2)
                        {
                            engine.Setup();//Need to initialize.
                        }

                        //if this trace is invalid, skip it
                        if (engine.UserTraceHandler[i].Result.NumValidPoints == 0) continue;                           

                        if (sweepNumPoints != arySpectrum[i].X.Length)
                        {
                            //number of points in savedzst is different from point from UI
                            //update display traceHandlers to use zst's number of points
                            sweepNumPoints = arySpectrum[i].X.Length;
                        }

                        //resize
                        if (nPt < arySpectrum[i].X.Length)
                        {
                            // Results only grow. With 401 current points and a 1001-point saved
                            // spectrum, the result is resized to 1001. A 2001-point result keeps
                            // its size, and only NumValidPoints is set to 1001.
                            engine.UserTraceHandler[i].Result.Resize(sweepNumPoints);
                        }

                        engine.UserTraceHandler[i].Result.NumValidPoints = sweepNumPoints;
                        
                        //Copy data over
                        engine.UserTraceHandler[i].Load(arySpectrum[i]);
                    }
                }
                else
                {
                    // Runs when nothing usable was saved in the chosen table.
                    engine.UserTraceHandler.ClearAllTraces();
                }
                //not calling engine.trigger because we want to save time and power by avoiding copying
                //traces stored in engine.TraceHandler into engine.UserTraceHandler
                engine.DataChanged(GpsaEngine.Data.AnalysisTrace);
            }
        }
        /// <summary>
        /// Sets every Y value of the first NUM_SPECTRUM_TRACES spectra to -1000; a null array is
        /// left alone.
        /// </summary>
        private static void ClearTrace(IDataDictionary data, ISpectrum[] traces)
        {
            int numTraces = (int)data["NUM_SPECTRUM_TRACES"];
            if (traces != null)
            {
                for (int j = 0; j < numTraces; j++)
                {
                    int numPoints = traces[j].NumPoints;
                    for (int i = 0; i < numPoints; i++)
                    {
                        traces[j].Y[i] = -1000;
                    }
                }                    
            }
        }

        /// <summary>
        /// Stores each element of an amplitude parameter array under the key plus index, as
        /// DataObjectToZST does for other arrays; keys that are not amplitude arrays store nothing.
        /// </summary>
        private static void SaveExtArrayTriggerLevelValue(IDataDictionary data, Dictionary<string, object> zoneSave, string key)
        {
            IAmplitudeParameterArray iParamArray = data[key] as IAmplitudeParameterArray;
            if (iParamArray != null)
            {
                for (int i = 0; i < iParamArray.Size; i++)
                {
                    zoneSave[key + i.ToString()] = iParamArray[i].Value;
                }
            }
        }

        /// <summary>
        /// Reverses SaveExtArrayTriggerLevelValue. Every key plus index must be present in
        /// zoneSave, or the dictionary indexer throws, and null values are assigned as they are.
        /// </summary>
        private static void ExtractExtArrayTriggerLevelValue(IDataDictionary data, Dictionary<string, object> zoneSave, string key)
        {
            IAmplitudeParameterArray iParamArray = data[key] as IAmplitudeParameterArray;
            if (iParamArray != null)
            {
                for (int i = 0; i < iParamArray.Size; i++)
                {
                    data.SafeGet<IParameterArray>(key)[i].Value =zoneSave[key + i.ToString()];
                }
            }
        }
        #endregion
        #region Toggle functions
        /// <summary>
        /// Inverts ZoneSpanDisplayUpdate so each call produces a value change; for example, false
        /// becomes true and the next call sets it back to false.
        /// </summary>
        private void ToggleZoneSpanDisplayUpdate()
        {
            if (_configureEventConnection.Value)
            {
                _configureEventConnection.Value = false;
            }
            else
            {
                _configureEventConnection.Value = true;
            }
        }


        /// <summary>
        /// Applies the same inversion to ZoneSpanDisconnectEvents and is reached through
        /// DisconnectAllEvents.
        /// </summary>
        private void ToggleZoneSpanDisconnectEvents()
        {
            if (_zoneSpanDisconnectEvents.Value)
            {
                _zoneSpanDisconnectEvents.Value = false;
            }
            else
            {
                _zoneSpanDisconnectEvents.Value = true;
            }
        }
        #endregion
    }
}
