using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.Rtsa;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Linq;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Handles trace related state changes and their corresponding effects.
    /// </summary>
    public class UserTraceGroup : IEscOpenShortCalHandler
    {
        GpsaEngine _engine;
        IDataDictionary _state;

        // trace parameters
        IIntParameter _selectTrace;
        IIntParameter _selectDisplayTrace;
        IIntParameter _numberOfTraces;
        IIntParameter _maxStorageWidth;

        IEnumParameterArray _traceResultTypes;
        IEnumParameterArray _traceTypes;
        IBooleanParameterArray _traceUpdates;
        IBooleanParameterArray _traceDisplays;

        IEnumParameterArray _traceViewBlank;

        // Trace related ICommands
        //
        // We already have the ClearWrite stuff on the each parameter.  The following commands
        // are trace array level commands.
        ImmediateAction _clearAllTraces; // CLS, TRACe:CLEar:ALL
        ImmediateAction _presetAllTraces;
        ImmediateAction _clearTrace; // TRACe#:CLEar, CMW
        ImmediateAction _loadTrace;  // TRACe#:DATA
        IBooleanParameter _clearedTrace; // CMW
        IBooleanParameter _clearTraceHistory;

        IListParameterArray _traceResults;


        // for exporting trace data
        TraceQuery _traceQuery;

        // for exporting trace math data
        TraceMathScpi _traceMathScpi;

        // for copying and exchanging traces
        IEnumParameter _copyFromTrace;
        IEnumParameter _copyToTrace;
        ImmediateAction _traceCopy;
        ImmediateAction _traceExchange;

        // These members are a solution to the redundant allocation issue.
        // Each trace has a double-buffer. _traceResults (above) is the one that you use normally.
        // When its data are NOT de-normalized, _traceResults and _traceResultsNew point to
        // the same ISpectrums.
        // When the new data ARE denormalized, copy the _traceResults ISpectrums to _traceResultsNew.
        // That way, the ISpectrums that SA is currently using as buffers don't change.
        // If that scheme is not used (maybe we're asking for ClearWrite'd data), SA gives us new
        // ISpectrums to fill; we notice that via the DataChanged event.
        // 
        // If we characterize why SA seems to provide new ISpectrums on a regular basis, it would
        // probably be good to extend the round-robin scheme to more ISpectrums at a time; that's
        // why the code here does it for an arbitrary # of traces.
        // Another unsolved issue with the double-buffering is that it causes a slight glitch of a
        // different color.  This is a minor issue.
        ISpectrum[] _traceResultsNew;

        // measurement
        BriroDor.Measurements.GPSAMeasurement _gpsaMeas;

        IBooleanParameter _dirtyMarker;
        IIntParameter _dirtyTrace;
        IIntParameter _dirtyInactiveTrace;
        IBooleanParameterArray _beenActive;

        ImmediateAction _traceSmooth; //TRAC:MATH:SMO
        IIntParameter _traceSmoothPts;

        // Marker trace number or off.
        IIntParameterArray _traceMarkers;
        ITimeParameterArray _traceMarkerTimeQueries;
        ITimeParameterArray _traceMarkerTimeUIs;
        IIntParameterArray _traceNumberDisplayTraces;


        // trace UI item buffer get source on means display the current active trace.
        IIntParameter _traceStorageDepth;

        IIntParameter _limitTraceStorageUpdate;

        //for symmetrized traces
        IDoubleParameterArray _displayTrace;
        IDoubleParameterArray _displayTraceMin;
        IDoubleParameterArray _displayTraceMax;


        // for shrink-wrapping Y axis to trace data
        IDoubleParameter _minTraceValue;
        IDoubleParameter _maxTraceValue;

        IBooleanParameter _traceClear;

        // trace math parameters
        IEnumParameterArray _mathType;
        IEnumParameterArray _mathOperand1;
        IEnumParameterArray _mathOperand2;
        IRelativeAmplitudeParameterArray _mathLogOffset;
        IAmplitudeParameterArray _mathLogReference;
        IEnumParameterArray _traceModes;

        // Normalize parameters
        IBooleanParameter _normState;
        IRelativeAmplitudeParameter _normRefLvl;
        IIntParameter _normRefPos;

        // User Trace interface
        IUserTraces _userTraces;

        // Figure out the number of PVT traces, including pseudo traces.
        int _maxNumTraces;

        // Get the number of spectrum traces
        int _numOfSpectrumTraces;
        int _numOfPvtTraces;

        public event EventHandler ClearAllTraces;
        public event ClearTraceEventHandler ClearTrace;
        public event LoadTraceEventHandler LoadTrace;

        public event TwoTraceEventHandler CopyTrace;
        public event TwoTraceEventHandler ExchangeTraces;
        public event ExportImportTraceEventHandler ExportTrace;
        public event ImportTraceEventHandler ImportTrace;
        public event SmoothEventHandler SmoothEvent;

        /// <summary>
        /// These buffers start at one point and are resized to the first user trace when an open or
        /// short calibration is taken. SaveIntermTrace averages them.
        /// </summary>
        private ISpectrum _openCalcTrace = new Spectrum(1);
        private ISpectrum _shortCalcTrace = new Spectrum(1);
        
        public class WhichTraceEventArg : EventArgs
        {
            WhichTrace m_whichTrace;

            public WhichTraceEventArg(WhichTrace traceNum)
            {
                m_whichTrace = traceNum;
            }

            public WhichTrace TraceNum
            {
                get { return m_whichTrace; }
            }
        }

        public class LoadTraceEventArg : EventArgs
        {
            WhichTrace m_whichTrace;
            double[] m_data;

            public LoadTraceEventArg(WhichTrace traceNum, double[] data)
            {
                m_whichTrace = traceNum;
                m_data = data;
            }

            public WhichTrace TraceNum
            {
                get { return m_whichTrace; }
            }
            public double[] Data
            {
                get { return m_data; }
            }
        }


        public class TwoTraceEventArg : EventArgs
        {
            WhichTrace m_trace1;
            WhichTrace m_trace2;

            public TwoTraceEventArg(WhichTrace trace1, WhichTrace trace2)
            {
                m_trace1 = trace1;
                m_trace2 = trace2;
            }

            public WhichTrace Trace1
            {
                get { return m_trace1; }
            }

            public WhichTrace Trace2
            {
                get { return m_trace2; }
            }
        }

        public class ExportImportTraceEventArg : EventArgs
        {
            public ExportImportTraceEventArg(int trace, string filename)
            {
                Trace = trace;
                FileName = filename;
            }
            public ExportImportTraceEventArg(int trace, string filename, DataFileType dataType)
            {
                Trace = trace;
                FileName = filename;
                DataType = dataType;
            }
            public int Trace { get; private set; }
            public string FileName { get; private set; }
            public DataFileType DataType { get; set; }
        }
        public delegate void ClearTraceEventHandler(object sender, WhichTraceEventArg ea);

        private delegate void DoClearAllTracesDelegate(int traceNum);
        public delegate void DoPresetAllTracesDelegate();
        private delegate void DoClearTraceDelegate(WhichTrace traceNum);
        private delegate void DoLoadTraceDelegate(WhichTrace traceNum, ListValue traceData);
        public delegate void LoadTraceEventHandler(object sender, LoadTraceEventArg ea);

        public delegate void TwoTraceEventHandler(object sender, TwoTraceEventArg ea);
        public delegate bool ExportImportTraceEventHandler(object sender, ExportImportTraceEventArg ea);
        public delegate void ImportTraceEventHandler(object sender, ExportImportTraceEventArg ea, out bool noErrors);
        public delegate void SmoothEventHandler(object sender, WhichTraceEventArg ea);

        private delegate void SmoothCmdDelegate(WhichTrace whichTrace);
        private delegate double TraceMathMeanQueryDelegate(WhichTrace whichTrace);

        private delegate int GetIntDelegate();

        public UserTraceGroup(GpsaEngine engine, BriroDor.Measurements.GPSAMeasurement gpsaMeas, IDataDictionary state)
        {
            Hashtable platformDatabase = state.SafeGet<Hashtable>("PlatformDatabase");

            // Get the number of PVT traces (includes dual-view traces)
            _maxNumTraces = (int)state["NUM_TRACES"];

            // Get the number of spectrum traces
            _numOfSpectrumTraces = state.Contains("NUM_SPECTRUM_TRACES") ?
                (int)state["NUM_SPECTRUM_TRACES"] : _maxNumTraces;
            // Any traces beyond the spectrum count are PVT or pseudo traces. When
            // NUM_SPECTRUM_TRACES is missing, this value is zero.
            _numOfPvtTraces = _maxNumTraces - _numOfSpectrumTraces;

            _state = state;
            _gpsaMeas = gpsaMeas;
            _engine = engine;
            bool isRTSA = engine is RtsaEngine;

            _numberOfTraces = _state.SafeGet<IIntParameter>("NumberOfTraces");

            _selectTrace = _state.SafeGet<IIntParameter>("SelectedTrace");
            _selectDisplayTrace = _state.SafeGet<IIntParameter>("SelectedTraceDisplayOnly");

            _traceResultTypes = _state.SafeGet<IEnumParameterArray>("TraceResultType");
            _traceTypes = _state.SafeGet<IEnumParameterArray>("Trace Type");
            _traceUpdates = _state.SafeGet<IBooleanParameterArray>("Trace Update");
            _traceDisplays = _state.SafeGet<IBooleanParameterArray>("Trace Display");

            _traceViewBlank = _state.SafeGet<IEnumParameterArray>("TraceViewBlank");

            _clearAllTraces = _state.SafeGet<ImmediateAction>("ClearAllTraces");
            _clearAllTraces.CallbackDelegate = new DoClearAllTracesDelegate(DoClearAllTraces);

            _clearTrace = _state.SafeGet<ImmediateAction>("ClearTrace");
            _clearTrace.CallbackDelegate = new DoClearTraceDelegate(DoClearTrace);

            _presetAllTraces = _state.SafeGet<ImmediateAction>("PresetAllTraces");
            _presetAllTraces.CallbackDelegate = new DoClearAllTracesDelegate(DoPresetAllTraces);

            _loadTrace = _state.SafeGet<ImmediateAction>("LoadTrace");
            _loadTrace.CallbackDelegate = new DoLoadTraceDelegate(DoLoadTrace);

            _traceResults = _state.SafeGet<IListParameterArray>("TraceResults");

            // for correlated analysis exchange, must do the kludge:
            // create a pvt result with points = Sweep Points
            IIntParameter NumTotalspectrumPoints = _state.SafeGet<IIntParameter>("Sweep Points");

            // kludge in progress - see above
            IIntParameter NumTotalPvtPoints = _state.Contains("PvtPoints") ?
                _state.SafeGet<IIntParameter>("PvtPoints") : NumTotalspectrumPoints;

            // The _traceResults ISpectrums may be recreated all over the place - make
            // another pointer array of ISpectrums that will keep track of all 3.  The ISpectrums
            // will be easier to manage via an array.
            _traceResultsNew = new ISpectrum[_maxNumTraces];

            // Unless configured for VAR FFT, the trace length doesn't change (FSeries at least),
            // so one pre-allocation should work for all the traces.  Change it if some app
            // does change the data length.
            for (int i = 0; i < _numOfSpectrumTraces; i++)
            {
                // The spectrum buffers are sized to Sweep Points and the pseudo buffers to
                // PvtPoints, taking the size at construction. With AlwaysReallocOnResize off,
                // these buffers are meant to be reused rather than reallocated.
                _traceResultsNew[i] = new Spectrum(NumTotalspectrumPoints.Value);
                _traceResultsNew[i].AlwaysReallocOnResize = false;
            }

            // Pseudo Traces
            if (_numOfPvtTraces > 0)
            {
                for (int i = _numOfSpectrumTraces; i < _maxNumTraces; i++)
                {
                    _traceResultsNew[i] = new Spectrum(NumTotalPvtPoints.Value);
                    _traceResultsNew[i].AlwaysReallocOnResize = false;
                }
            }
            
            _traceQuery = new TraceQuery(gpsaMeas, this, _state);

            _traceMathScpi = new TraceMathScpi(_state);

            _traceModes = _state.SafeGet<IEnumParameterArray>("TraceMode");

            _copyFromTrace = _state.SafeGet<IEnumParameter>("CopyFromTrace");
            _copyToTrace = _state.SafeGet<IEnumParameter>("CopyToTrace");

            _traceCopy = _state.SafeGet<ImmediateAction>("TraceCopy");
            _traceCopy.CallbackDelegate = new Action(DoCopyTrace);
            _traceExchange = _state.SafeGet<ImmediateAction>("TraceExchange");
            _traceExchange.CallbackDelegate = new Action(DoExchangeTraces);

            _mathType = _state.SafeGet<IEnumParameterArray>("TraceMathType");
            _mathOperand1 = _state.SafeGet<IEnumParameterArray>("TraceMathOp1");
            _mathOperand2 = _state.SafeGet<IEnumParameterArray>("TraceMathOp2");
            _mathLogOffset = _state.SafeGet<IRelativeAmplitudeParameterArray>("TraceMathOffset");

            _mathLogReference = _state.SafeGet<IAmplitudeParameterArray>("TraceMathReference");

            var yUnit = _state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            yUnit.ValueChanged += YAxisUnit_ValueChanged;

            _dirtyMarker = _state.SafeGet<IBooleanParameter>("DirtyMarker");
            _dirtyInactiveTrace = _state.SafeGet<IIntParameter>("DirtyInactiveTrace");
            _dirtyTrace = _state.SafeGet<IIntParameter>("DirtyTrace");

            _beenActive = _state.SafeGet<IBooleanParameterArray>("TraceBeenActive");

            EnumDataElement smoothTraceDataElem = new EnumDataElement(WhichTrace.Trace1);
            _traceSmooth = _state.SafeGet<ImmediateAction>("TraceSmooth");
            _traceSmooth.CallbackDelegate = new SmoothCmdDelegate(DoSmoothCmd);
            _traceSmooth.MethodParameters = new DataElement[] { smoothTraceDataElem };
            _traceSmooth.ScpiParameters = new ScpiParameter[] 
            { 
                new EnumParameter(smoothTraceDataElem),
            };

            _traceSmoothPts = _state.SafeGet<IIntParameter>("SmoothPoints");

            _traceStorageDepth = _state.SafeGet<IIntParameter>("TraceStorageDepth");

            _traceMarkers = _state.SafeGet<IIntParameterArray>("TraceMarkers");
            _traceMarkerTimeQueries = _state.SafeGet<ITimeParameterArray>("TraceMarkerTimeQueries");
            _traceMarkerTimeUIs = _state.SafeGet<ITimeParameterArray>("TraceMarkerTimeUIs");

            _traceNumberDisplayTraces = _state.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");

            _normState = _state.SafeGet<IBooleanParameter>("NormalizeState");
            _normRefLvl = _state.SafeGet<IRelativeAmplitudeParameter>("NormalizeRefLevel");
            _normRefPos = _state.SafeGet<IIntParameter>("NormalizeRefPosition");

            // Every trace starts out flagged as having new results. The same array is published in
            // the state as IsNewTraceResults, so other code shares and changes this instance.
            _isNewRes = new bool[_maxNumTraces];
            for (int i = 0; i < _isNewRes.Length; i++)
            {
                _isNewRes[i] = true;
            }

            _minTraceValue = _state.SafeGet<IDoubleParameter>("MinTraceValue");
            _maxTraceValue = _state.SafeGet<IDoubleParameter>("MaxTraceValue");

            _traceClear = _state.SafeGet<IBooleanParameter>("SAAPITraceClear");
            _clearedTrace = _state.SafeGet<IBooleanParameter>("ClearedTrace");
            _clearTraceHistory = _state.SafeGet<IBooleanParameter>("ClearTraceHistory");

            _maxStorageWidth = _state.SafeGet<IIntParameter>("MaxStorageWidth");
            _limitTraceStorageUpdate = _state.SafeGet<IIntParameter>("LimitTraceStorageUpdate");
            _displayTrace = _state.SafeGet<IDoubleParameterArray>("DisplayTrace");
            _displayTraceMin = _state.SafeGet<IDoubleParameterArray>("DisplayTraceMin");
            _displayTraceMax = _state.SafeGet<IDoubleParameterArray>("DisplayTraceMax");

            // This must come after _isNewRes is filled, so that readers of the state see the whole
            // array.
            _state.Add("IsNewTraceResults", _isNewRes);
        }

        /// <summary>
        /// Used to create ':Q' queries.  Meant for the MEAN and RESult commands.
        /// </summary>
        ScpiQuery CreateGetIntQuery(GetIntDelegate del)
        {

            ScpiNumericParameter<int> countParam = new ScpiNumericParameter<int>(
                new IntDataElement(0)
                );

            // No setting parameters because MIN, MAX, etc aren't implemented.
            QueryUIAction query = new QueryUIAction(del, countParam.DataElement, null);

            ScpiQuery scpiQuery = new ScpiQuery(
                null,
                query, 
                countParam);

            return scpiQuery;
        }

        /// <summary>
        /// The unit changes for trace math offset and trace ref levels
        /// are tied strongly to the 'Y Axis Unit' state parameter, handled here.
        /// </summary>
        private void YAxisUnit_ValueChanged(object sender, EventArgs e)
        {
            IAmplitudeUnitParameter yAxisUnitParam = (IAmplitudeUnitParameter)sender;

            for (int i = 0; i < _mathLogReference.Size; i++)
            {
                IAmplitudeParameter val = _mathLogReference[i];
                // Only watts, volts and amperes change the format. For any other unit, the
                // existing format string is kept.
                switch (yAxisUnitParam.Value)
                {
                    case AntennaAmplitudeUnit.Watts:
                        val.FormatString = "{0:A4} W";
                        break;
                    case AntennaAmplitudeUnit.Volts:
                        val.FormatString = "{0:A4} V";
                        break;
                    case AntennaAmplitudeUnit.Amperes:
                        val.FormatString = "{0:A4} A";
                        break;
                }
            }
        }

        public void BindParameters()
        {
            // These handlers are attached here rather than in the constructor, so BindParameters
            // has to be called for the limit and min/max tracking to work.
            IAmplitudeParameter yRefVal = _state.SafeGet<IAmplitudeParameter>("YRefValue");
            yRefVal.MinValueChanged += new EventHandler(RefLevelMinChanged);
            yRefVal.MaxValueChanged += new EventHandler(RefLevelMaxChanged);
            _minTraceValue.ValueChanged += new EventHandler(OnMinTraceChange);
            _maxTraceValue.ValueChanged += new EventHandler(OnMaxTraceChange);
        }

        /// <summary>
        /// Adds the TRACe:MATH:MEAN query to the SCPI tree.
        /// </summary>
        /// <param name="tree"></param>
        public void AddTraceMathMeanScpi(ScpiTree tree)
        {
            // When the tree is null, nothing is added.
            if (tree != null)
            {
                EnumDataElement traceDataElem = new EnumDataElement(WhichTrace.Trace1);
                EnumParameter param = new EnumParameter(traceDataElem);

                ScpiNumericParameter doubleParam = new ScpiNumericParameter(
                    new DoubleDataElement(0.0, AccuracyFactory.Fixed(3)));

                // No setting parameters because MIN, MAX, etc aren't implemented.
                QueryUIAction query = new QueryUIAction(
                    new TraceMathMeanQueryDelegate(TraceMathMeanCallback),
                    doubleParam.DataElement, param.DataElement);

                ScpiQuery scpiQuery = new ScpiQuery(
                    new ScpiParameter [] {
                        param
                    },
                    query, 
                    doubleParam);

                // This assumes TRACe:MATH already exists in the tree. If it is missing, mathNode
                // is null.
                ScpiNode mathNode = tree.FindNode("TRACe:MATH");
                var meanNode = new ScpiNode("MEAN", null, scpiQuery);

                mathNode.AddChild(meanNode);
                meanNode.NumericSuffixCustomerVisible = false;
            }
        }

        /// <summary>
        /// Gets the number of valid slots of the display trace of the given gram type.
        /// </summary>
        /// <returns>Number of valid trace slots.</returns>
        int GetNumValidSlots(StoredGramType gramType)
        {
            IIntParameterArray traceNumberDisplayTraces = _state.SafeGet<IIntParameterArray>(
                "TraceNumberDisplayTraces");
            // The gram type is used as an index into the display-trace array, and its value picks
            // the user trace whose valid slots are counted.
            int dispTrace = traceNumberDisplayTraces[(int)gramType].Value;
            int numValidSlots = _engine.UserTraces[dispTrace].Output.NumValidSlots;

            return numValidSlots;
        }

        /// <summary>
        /// Exports the gram state parameters.
        /// </summary>
        public void AddGramScpi(ScpiTree tree)
        {
            ShellParameter numOfTrace = new ShellParameter(parameter =>
            {
                // The query is created by the shell parameter's factory, and GetNumValidSlots is
                // called at query time, so it reads the current slot count each time.
                return CreateGetIntQuery(() => { return GetNumValidSlots(StoredGramType.Average); });
            }, null);

            ScpiNode traceNode = ScpiUtil.FindOrCreateChildNode(tree.Root,
                "DISPlay:WINDow4:TRACe");

            // This node is hidden from the customer but can still be queried.
            traceNode.CustomerVisible = false;
            traceNode.AddChild(numOfTrace.CreateScpiNode("TOTal", false, true, null, false));

            ShellParameter numOfMaxTrace = new ShellParameter(parameter =>
            {
                return CreateGetIntQuery(() => { return GetNumValidSlots(StoredGramType.Maxhold); });
            }, null);

            ScpiNode maxTraceNode = ScpiUtil.FindOrCreateChildNode(tree.Root,
                "DISPlay:WINDow9:TRACe");

            maxTraceNode.AddChild(numOfMaxTrace.CreateScpiNode(
                "TOTal", false, true, null, false));

            maxTraceNode.CustomerVisible = false;
        }

        private int GetTraceIndex(WhichTrace whichTrace)
        {
            return (int)whichTrace;
        }

        /// <summary>
        /// Gets the average of all data values in a trace.
        /// </summary>
        /// <param name="whichTrace"></param>
        /// <returns></returns>
        private double TraceMathMeanCallback(WhichTrace whichTrace)
        {
            // Transform-based traces are rejected with a settings-conflict error, and the query
            // returns 0.
            if (IsTraceMathSupported(whichTrace))
            {
                var msgService = InstrumentServiceProvider.GetService<IMessageService>();
                msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, CommonResources.NotApplicableRighttRangeState);
                return 0;
            }
            int traceIndex = GetTraceIndex(whichTrace);
            double[] data = _traceQuery.TraceXYQuery(traceIndex);
            double sum = 0.0;
            // Only the odd indexes are read, because each point is stored as an X value followed
            // by its Y value. NaN values are left out of the sum.
            for (int i = 1; i < data.Length; i += 2)
            {
                if (!(Double.IsNaN(data[i])))
                    sum += data[i];
            }
            // The data alternates X and Y values, so the divisor is the number of points. For
            // example, 6 values give 3 points, and Y values of 1, 2 and 3 give a mean of 2. If the
            // data is empty, the divisor is zero.
            double average = sum / (data.Length / 2); // data consists of pairs

            return average;
        }

        /// <summary>
        /// This causes a variety of traces and dependent data to be zero'd.
        /// </summary>
        /// <param name="traceNum"></param>
        public void DoClearAllTraces(int traceNum)
        {
            // The event argument is null, and the traceNum parameter is not used.
            if (ClearAllTraces != null)
                ClearAllTraces(this, null);
        }

        private bool[] _isNewRes;

        /// <summary>
        /// Preset all traces, without clearing their histories.  The traces
        /// retain their current data until they are updated.
        /// </summary>
        public void DoPresetAllTraces(int ignored)
        {
            IBooleanParameter digitalModulationState = _state.SafeGet<IBooleanParameter>("SigID");
            // When SigID is on, trace presets are refused, and the trace state is left unchanged.
            if (digitalModulationState.Value)
            {
                var msgService = InstrumentServiceProvider.GetService<IMessageService>();
                msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                    ApplicationResourceHelper.GetMessage(CommonResources.PushDemodDisableToChangeTraceParam));
                return;
            }

            IBooleanParameterArray traceUpdates = this._traceUpdates;
            IBooleanParameterArray traceDisplays = this._traceDisplays;

            for (int i = 0; i < traceUpdates.Size; i++)
            {
                // Update and display are preset, but the trace data is not cleared.
                traceUpdates[i].Preset();   // preset these to their default state (not as cleared...)
                traceDisplays[i].Preset();
            }
        }

        /// <summary>
        /// This clears the specified trace and its history.
        /// </summary>
        /// <param name="traceNum"></param>
        public void DoClearTrace(WhichTrace traceNum)
        {
            var ea = new WhichTraceEventArg(traceNum);
            if (ClearTrace != null)
            {
                ClearTrace(this, ea);
            }
        }

        /// <summary>
        /// traceData is in user selected Y unit
        /// </summary>
        public void DoLoadTrace(WhichTrace traceNum, ListValue traceData)
        {
            var msgService = InstrumentServiceProvider.GetService<IMessageService>();
            var viewType = _state.SafeGet<IEnumParameter>("ViewType");

            // In custom view, only Trace 1 can be loaded.
            if (viewType.Value.Equals(GpsaViewType.CustomView)
                && !(traceNum.Equals(WhichTrace.Trace1)))
            {
                msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                CommonResources.AnyModeExceptCustom);
                return;
            }

            IIntParameter NumTotalspectrumPoints = _state.SafeGet<IIntParameter>("Sweep Points");
            IIntParameter NumTotalPvtPoints = _state.Contains("PvtPoints") ?
                _state.SafeGet<IIntParameter>("PvtPoints") : NumTotalspectrumPoints;
            // Transform-based traces are checked against PvtPoints, or Sweep Points when PvtPoints
            // is missing. All other traces are checked against Sweep Points. A length mismatch is
            // rejected before any conversion.
            int sweepPoints = IsTraceMathSupported(traceNum) ?
                NumTotalPvtPoints.Value : NumTotalspectrumPoints.Value;
            if (sweepPoints != traceData.Length)
            {
                msgService.PostErrorMsg(ScpiStatusNumber.DataOutOfRange,
                    ApplicationResourceHelper.GetResourceManager(CommonResources.LoadTraceErrorArrayLengthMismatch),
                    CommonResources.LoadTraceErrorArrayLengthMismatch);
                
                return;
            }

            // convert result from interface unit (e.g. V, W, A) to dBm
            double[] dbmData = new double[traceData.Length];
            int i = 0;
            IEnumParameter format = _state["FormatData"] as IEnumParameter;
            // When the format is Real64, each value is divided by 1000 and no unit conversion is
            // done. Otherwise the values are converted from the Y axis unit at the current
            // impedance.
            if (format != null && (DataFormatType)format.Value == DataFormatType.Real64)
            {
                foreach (double val in traceData)
                {
                    dbmData[i] = val / 1000.0;
                    ++i;
                }
            }
            else
            {
                IAmplitudeUnitParameter yAxisUnit = _state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                IImpedanceParameter impedance = _state.SafeGet<IImpedanceParameter>("Impedance");
                YAxisConversion.ConvertToDbm(traceData, ref dbmData, yAxisUnit.Value, impedance);
            }
            
            var ea = new LoadTraceEventArg(traceNum, dbmData);

            if (LoadTrace != null)
                LoadTrace(this, ea);
        }

        /// <summary>
        /// Copy the 'FROM' trace to the 'TO' trace.
        /// </summary>
        public void DoCopyTrace()
        {
            WhichTrace source = (WhichTrace)CopyFromTrace.Value;
            WhichTrace dest = (WhichTrace)CopyToTrace.Value;
            DoCopyTrace(source, dest);
        }

        public void DoCopyTrace(WhichTrace source, WhichTrace dest)
        {
            // Copying is refused if either trace is transform-based, and the event is not raised
            // in that case.
            if (IsTraceMathSupported(source) || IsTraceMathSupported(dest))
            {
                var msgService = InstrumentServiceProvider.GetService<IMessageService>();
                msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                    CommonResources.NotApplicableRighttRangeState);
                return;
            }

            if (CopyTrace != null)
                CopyTrace(this, new TwoTraceEventArg(source, dest));
        }

        /// <summary>
        /// Is the specified trace a 'math' or transform trace?
        /// </summary>
        /// <param name="traceId"></param>
        /// <returns></returns>
        private bool IsTraceMathSupported(WhichTrace traceId)
        {
            int traceNum = (int)traceId;
            // If the index is outside the result-type array, the trace counts as a non-transform
            // trace instead of causing an index error.
            return _traceResultTypes != null
                && traceNum < _traceResultTypes.Size
                && (TraceResultType)_traceResultTypes[(int)traceId].Value == TraceResultType.TransformBasedTrace;
        }

        /// <summary>
        /// Exchange the 'FROM' trace to the 'TO' trace.
        /// </summary>
        public void DoExchangeTraces()
        {
            WhichTrace first = (WhichTrace)CopyFromTrace.Value;
            WhichTrace second = (WhichTrace)CopyToTrace.Value;
            DoExchangeTraces(first, second);
        }

        public void DoExchangeTraces(WhichTrace first, WhichTrace second)
        {

            // Exchanging is refused if either trace is transform-based, and the event is not
            // raised in that case.
            if (IsTraceMathSupported(first) || IsTraceMathSupported(second))
            {
                var msgService = InstrumentServiceProvider.GetService<IMessageService>();
                msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                    CommonResources.NotApplicableRighttRangeState);
                return;
            }

            if (ExchangeTraces != null)
                ExchangeTraces(this, new TwoTraceEventArg(first, second));
        }

        /// <summary>
        /// Export the given trace to a file.  The correlated analysis trace maps to -1,
        /// trace numbers above 5 are shifted down by one.
        /// </summary>
        /// <param name="whichTrace"></param>
        /// <param name="fileName"></param>
        public void DoExportTrace(ExportTraces whichTrace, string fileName)
        {
            // The correlated analysis trace becomes -1, and the index is shifted past the combined
            // display slot. For example, a value of 6 exports as 5, while a value of 5 stays 5.
            int traceNum = (whichTrace == ExportTraces.CorrelatedAnalysisTrace) ? -1 : (int)whichTrace;
            // A value of 5 and a value of 6 both map to 5 after this step.
            if (traceNum > 5) traceNum--; // skip trace#5 - combined for display trace.
            
            if (ExportTrace != null)
            {
                ExportImportTraceEventArg ea = new ExportImportTraceEventArg(traceNum, fileName);
                ExportTrace(this, ea);
            }
        }

        /// <summary>
        /// Import SCPI test.
        /// </summary>
        /// <param name="whichTrace"></param>
        /// <param name="fileName"></param>
        public void DoImportTrace(WhichTrace whichTrace, string fileName)
        {
            var msgService = InstrumentServiceProvider.GetService<IMessageService>();
            var viewType = _state.SafeGet<IEnumParameter>("ViewType");
            // In custom view, only Trace 1 can be imported.
            if (viewType.Value.Equals(GpsaViewType.CustomView)
                && !(whichTrace.Equals(WhichTrace.Trace1)))
            {
                msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                CommonResources.AnyModeExceptCustom);
                return;
            }

            int traceNum = GetTraceIndex(whichTrace);

            // The measurement is aborted before the import handlers run. The noErrors result is
            // not used here.
            _gpsaMeas.Abort();
            if (ImportTrace != null)
            {
                bool noErrors;
                ExportImportTraceEventArg ea = new ExportImportTraceEventArg(traceNum, fileName);
                ImportTrace(this, ea, out noErrors);
            }
        }

        /// <summary>
        /// Apply data smoothing to the given trace.
        /// </summary>
        /// <param name="whichTrace"></param>
        public void DoSmoothCmd(WhichTrace whichTrace)
        {
            // Smoothing is refused for transform-based traces.
            if (IsTraceMathSupported(whichTrace))
            {
                var msgService = InstrumentServiceProvider.GetService<IMessageService>();
                msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                    CommonResources.NotApplicableRighttRangeState);
                return;
            }

            if (SmoothEvent != null)
            {
                WhichTraceEventArg ea = new WhichTraceEventArg(whichTrace);
                SmoothEvent(this, ea);
            }
        }

        // We set the trace math min/max's to match
        // those of the analyzer ref level setting so that the trace math
        // ref levels are constrained
        public void RefLevelMinChanged(object sender, EventArgs a)
        {
            IAmplitudeParameter refLvl = sender as IAmplitudeParameter;
            if (refLvl == null)
                return;

            double newRefLvlMin = refLvl.MinValue;
            // Every trace-math reference follows the limits of the reference level, so a math
            // reference cannot go beyond what the analyzer allows.
            for (int i = 0; i < _mathLogReference.Size; i++)
            {
                _mathLogReference[i].MinValue = newRefLvlMin;
            }
        }

        public void RefLevelMaxChanged(object sender, EventArgs a)
        {
            IAmplitudeParameter refLvl = sender as IAmplitudeParameter;
            if (refLvl == null)
                return;

            double newRefLvlMax = refLvl.MaxValue;
            for (int i = 0; i < _mathLogReference.Size; i++)
            {
                _mathLogReference[i].MaxValue = newRefLvlMax;
            }
        }

        public void OnMinTraceChange(object sender, EventArgs e)
        {
            _gpsaMeas.Engine.UserTraceHandler.MinTraceValue = _minTraceValue.Value;
        }

        public void OnMaxTraceChange(object sender, EventArgs e)
        {
            _gpsaMeas.Engine.UserTraceHandler.MaxTraceValue = _maxTraceValue.Value;
        }

        public void DoOpenCalc()
        {
            // find the first analyzer trace
            ISpectrum[] allTraces = _gpsaMeas.Engine.UserTraceHandler.AllUserTraces;

            // copy the trace into the esc calc trace buffer
            int last = allTraces[0].NumPoints;

            // can't have 0 pts spectrum, must at least has 1 pts
            _openCalcTrace.Resize(last);
            // The copy range is inclusive, so last - 1 is the final index. The Resize happens
            // first so that the destination already holds that many points.
            allTraces[0].Copy(_openCalcTrace, 0, last - 1, false);
        }

        public void DoShortCalc()
        {
            // find the first analyzer trace
            ISpectrum[] allTraces = _gpsaMeas.Engine.UserTraceHandler.AllUserTraces;

            // copy the trace into the esc calc trace buffer
            int last = allTraces[0].NumPoints;

            // can't have 0 pts spectrum, must at least has 1 pts
            _shortCalcTrace.Resize(last);
            // The copy range is inclusive, so last - 1 is the final index. The Resize happens
            // first so that the destination already holds that many points.
            allTraces[0].Copy(_shortCalcTrace, 0, last - 1, false);

        }

        public void SaveIntermTrace()
        {
            // Slot 2 is where the averaged open and short result goes. Its detector, span and
            // sweep time are copied from slot 0 so it matches the first trace.
            const int StartIndex = 2;

            // acquire state lock
            lock (_gpsaMeas.StateLock)
            {
                IBooleanParameter restartParam = _state.SafeGet<IBooleanParameter>("Restart");
                // Restart is kept disabled while the trace parameters are being changed, so these
                // edits do not restart the sweep. It is re-enabled before the state lock is
                // released.
                restartParam.Enabled = false;

                // check detector
                IEnumParameterArray detectorParam = _state.SafeGet<IEnumParameterArray>("Detector");
                Detector detector = (Detector)detectorParam[0].Value;
                Detector detectorInTrace = (Detector)detectorParam[2].Value;
                if (detector != detectorInTrace)
                {
                    detectorParam[StartIndex].Value = detector;
                }

                // check span, sweep time, window length
                IDoubleParameterArray spanParam = _state.SafeGet<IDoubleParameterArray>("TraceSpan");
                IDoubleParameterArray sweepParam = _state.SafeGet<IDoubleParameterArray>("TraceSweepTime");
                spanParam[StartIndex].Value = spanParam[0].Value;
                sweepParam[StartIndex].Value = sweepParam[0].Value;

                TraceDisplays[StartIndex].Value = true;
                TraceUpdates[StartIndex].Value = false;

                // NOTE:
                // Only re-enable restart before sending SetInstrumentAttribute
                // in order to disallow property rtm update when unlocking the state
                restartParam.Enabled = true;

                // determine size of short open cal for usage
                // I have to do this size thing so you don't get the full maxExtent'd
                // trace with the noise in between calExtent and maxExtent
                int last = Math.Min(_shortCalcTrace.NumPoints, _openCalcTrace.NumPoints);

                // get the high end and low end for the Open Minus Short
                ISpectrum tempTrace = new Spectrum(last);
                // The short trace is copied into the destination first. Any point the transform
                // does not overwrite keeps the short trace's value.
                _shortCalcTrace.Copy(tempTrace, 0, last - 1, false);
                PowerAvrTransform(_openCalcTrace, _shortCalcTrace, tempTrace, 0, last - 1);

                lock (_engine)
                {
                    _userTraces = _gpsaMeas.Engine.UserTraceHandler;
                    // The user-trace copy uses StartIndex + 1, one more than the parameter index
                    // used above.
                    _userTraces.Copy(tempTrace, StartIndex + 1);
                }
            }

            // DataChanged is raised after both locks are released, so listeners do not run while
            // the state is held.
            _engine.DataChanged(GpsaEngine.Data.Trace);
        }

        /// <summary>
        /// Each point is the dB value of the mean of the two linear powers. For example, 10 dB and
        /// 20 dB become (10 + 100) / 2 = 55, which is about 17.4 dB. The loop covers startIndex to
        /// endIndex, both included.
        /// </summary>
        private void PowerAvrTransform(ISpectrum operand1, ISpectrum operand2, ISpectrum dest, int startIndex, int endIndex)
        {
            const double MAX_UPPER_LIMIT = 1000;
            const double MIN_LOWER_LIMIT = -1000;
            for (int i = startIndex; i <= endIndex; i++)
            {
                // if either of the trace are 1000, then it's the floor reached by SA
                // so the full value is just 1000.
                if (operand1.Y[i] == MAX_UPPER_LIMIT || operand2.Y[i] == MAX_UPPER_LIMIT)
                {
                    dest.Y[i] = MAX_UPPER_LIMIT;
                    continue;
                }

                double powVal = (Math.Pow(10, operand1.Y[i] / 10) + Math.Pow(10, operand2.Y[i] / 10)) / 2;
                if (powVal >= MAX_UPPER_LIMIT)
                    powVal = MAX_UPPER_LIMIT;
                else if (powVal < MIN_LOWER_LIMIT)
                {
                    powVal = MIN_LOWER_LIMIT;
                }
                else
                {
                    dest.Y[i] = 10.0 * Math.Log10(powVal);
                }
            }
        }

        public void ClearIntermTraces()
        {
            // The buffers are shrunk to one point rather than zero, because a spectrum must keep
            // at least one point.
            _shortCalcTrace.Resize(1);
            _openCalcTrace.Resize(1);
        }

        public IEnumParameterArray TraceTypes
        {
            get
            {
                return _traceTypes;
            }

            set
            {
                _traceTypes = value;
            }
        }

        public IBooleanParameterArray TraceUpdates
        {
            get
            {
                return _traceUpdates;
            }

            set
            {
                _traceUpdates = value;
            }
        }

        public IBooleanParameterArray TraceDisplays
        {
            get
            {
                return _traceDisplays;
            }

            set
            {
                _traceDisplays = value;
            }
        }

        public TraceQuery TraceQuery
        {
            get
            {
                return _traceQuery;
            }
        }

        public TraceMathScpi MathScpi
        {
            get
            {
                return _traceMathScpi;
            }
        }

        public IIntParameter SelectedTrace
        {
            get
            {
                return _selectTrace;
            }
        }

        public IIntParameterArray TraceMarker
        {
            get
            {
                return _traceMarkers;
            }
        }

        public IListParameterArray UserTraceResults
        {
            get
            {
                return _traceResults;
            }
        }

        public ISpectrum[] TraceResults
        {
            get
            {
                return _traceResultsNew;
            }
            set
            {
                // Copy the arguments over to the holder ISpectrums.
                int idx = 0;
                foreach (ISpectrum s in value)
                {
                    // The incoming spectra are copied into the held buffers, so the buffer objects
                    // stay the same. The value must not hold more spectra than there are traces,
                    // and each one must fit its destination.
                    s.Copy(_traceResultsNew[idx], 0, s.NumPoints - 1, false);
                    idx++;
                }
            }
        }

        public IEnumParameter CopyFromTrace
        {
            get
            {
                return _copyFromTrace;
            }
        }

        public IEnumParameter CopyToTrace
        {
            get
            {
                return _copyToTrace;
            }
        }

        public IEnumParameterArray MathType
        {
            get
            {
                return _mathType;
            }
        }

        public IEnumParameterArray MathOperand1
        {
            get
            {
                return _mathOperand1;
            }
        }

        public IEnumParameterArray MathOperand2
        {
            get
            {
                return _mathOperand2;
            }
        }

        public IRelativeAmplitudeParameterArray MathLogOffset
        {
            get
            {
                return _mathLogOffset;
            }
        }

        public IAmplitudeParameterArray MathLogReference
        {
            get
            {
                return _mathLogReference;
            }
        }

        public IBooleanParameter DirtyMarker
        {
            get
            {
                return _dirtyMarker;
            }
        }

        public IBooleanParameter NormalizeState
        {
            get
            {
                return _normState;
            }
        }

        public IRelativeAmplitudeParameter Normalizelvl
        {
            get
            {
                return _normRefLvl;
            }
        }

        public IIntParameter NormalizePos
        {
            get
            {
                return _normRefPos;
            }
        }
    } // class
} // namespace
