using System;

using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Keysight.SA.Data.CdfExtensions;
using Keysight.SA.InstConfInterfaces;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Class for viewing traces.
    /// </summary>
    public class TraceQuery
    {
        /// <summary>Delegate for clearing a trace.</summary>
        private delegate void DoClearTraceDelegate(WhichTrace traceNum);
        /// <summary>Delegate for loading a trace.</summary>
        private delegate void DoLoadTraceDelegate(WhichTrace traceNum, ListValue traceData);
        /// <summary>Delegate for querying a trace.</summary>
        private delegate ListValue TraceQueryCallbackDelegate(WhichTrace whichTrace);
        /// <summary>Delegate for the two traces for either copy or exchange.</summary>
        private delegate void TwoTraceDelegate(WhichTrace first, WhichTrace second);
        /// <summary>The ListParameter to use for trace query..</summary>
        private ListParameter _traceResponseP;
        /// <summary>The ListParameter to use for trace loading.</summary>
        private ListParameter _traceLoadP;
        /// <summary>The UI object </summary>
        private UserTraceGroup _traceUI;
        /// <summary>Query for trace format type.</summary>
        private IEnumParameter _formatType;
        /// <summary>Query for trace byte order.</summary>
        private IEnumParameter _byteOrder;
        /// <summary>Int query for number of trace points that isn't PVT.</summary>
        private IIntParameter _points;
        /// <summary>Int query for number of PVT trace points.</summary>
        private IIntParameter _pvtPoints;
        /// <summary>Query for trace units.</summary>
        private Keysight.SA.Data.IAmplitudeUnitParameter _yUnitParam;
        /// <summary>value for yUnit.</summary>
        private AntennaAmplitudeUnit _yUnit;
        /// <summary>Query for impedance.</summary>
        private IImpedanceParameter _impParam;
        /// <summary>Offset for frequency index.</summary>
        private double _freqOffset;
        /// <summary>Parameter referencing frequency offset.</summary>
        private IFrequencyParameter _freqOffsetParam;
        /// <summary>Query for normalized state.</summary>
        private IBooleanParameter _normState;
        /// <summary>Reference to the GPSAEngine.</summary>
        private GpsaEngine _engine;
        /// <summary>Reference to measurement state.</summary>
        private IDataDictionary _state;
        /// <summary>Reference of GPSAMeasurement object.</summary>
        private BriroDor.Measurements.GPSAMeasurement _gpsaMeas;
        /// <summary>Array of boolean, true if data has been acquired for the trace.</summary>
        private bool[] _isNew;
        /// <summary>The list value to use during a trace query.</summary>
        private ListValue _currentTraceValue;
        /// <summary>Maximum number of spectrum traces.</summary>
        private int _maxNumTraces;
        /// <summary>The number of spectrum traces.</summary>
        private int _numOfSpectrumTraces = 6;
        /// <summary>The number of PVt traces during PVT.</summary>
        private int _numOfPvtTraces;
        /// <summary>The start index of spectrum traces.</summary>
        protected int _startSpectrumTraceIndex;
        /// <summary>The end index of spectrum traces.</summary>
        protected int _endSpectrumTraceIndex;
        /// <summary>The start index of PVT traces.</summary>
        protected int _startPvtTraceIndex = -1;
        /// <summary>The end index of PVT traces.</summary>
        protected int _endPvtTraceIndex = -1;
        /// <summary>Keeps track of the internal trace data.</summary>
        private double[][] _data;
        /// <summary>temporary buffer used during conversions.</summary>
        private double[] _newData;
        /// <summary>This keeps track of the xin- and y-values as a single, flat, contiguous array.</summary>
        private double[] m_xyData;

        /// <summary>
        /// Default constructor for TraceQuery
        /// </summary>
        public TraceQuery(BriroDor.Measurements.GPSAMeasurement gpsaMeas, UserTraceGroup traceUI, IDataDictionary state)
        {
            // The format and byte order handlers are attached here, before Initialize and AddScpi
            // run. A change that fires before AddScpi reaches the CdfScpiUtils calls while the
            // list parameters are still unset.
            _traceUI = traceUI;
            _state = state;
            _gpsaMeas = gpsaMeas;
            _engine = gpsaMeas.Engine;
            _formatType = _state.SafeGet<IEnumParameter>("FormatData");
            _byteOrder = _state.SafeGet<IEnumParameter>("ByteOrder");
            _formatType.ValueChanged += new EventHandler(OnFormatTypeChange);
            _byteOrder.ValueChanged += new EventHandler(OnByteOrderChange);
        }

        /// <summary>
        /// Intialize the data.
        /// <para/>
        /// This method MUST be called before the data is retrieved in order to initialize the data.
        /// </summary>
        public void Initialize()
        {
            InitializeDataObjects();
        }

        /// <summary>
        /// Get the data objects from the state and also initialize the _data array.
        /// </summary>
        protected virtual void InitializeDataObjects()
        {
            _points = _state.SafeGet<IIntParameter>("Sweep Points");
            // When the state has no separate PVT point count, PVT traces use the sweep point
            // count.
            _pvtPoints = _state.Contains("PvtPoints") ? _state.SafeGet<IIntParameter>("PvtPoints") : _points;

            _yUnitParam = _state.SafeGet<Keysight.SA.Data.IAmplitudeUnitParameter>("Y Axis Unit") ;
            _yUnitParam.ValueChanged += new EventHandler(OnYUnitChanged);
            _impParam = _state.SafeGet<IImpedanceParameter>("Impedance");
            _impParam.ValueChanged += new EventHandler(OnImpChanged);
            // This is a plain cast rather than SafeGet, so a state entry of another type yields
            // null and the next line throws.
            _freqOffsetParam = _state["Frequency Offset"] as IFrequencyParameter;
            _freqOffsetParam.ValueChanged += new EventHandler(OnFreqOffsetChanged);
            _freqOffset = _freqOffsetParam.Value;
            _normState = _state.SafeGet<IBooleanParameter>("NormalizeState");
            // This array comes from the shared state and is not copied. Setting a flag here
            // changes it for every other holder of the same array.
            _isNew = (bool[])_state["IsNewTraceResults"];
            _maxNumTraces = (int)_state["NUM_TRACES"];
            // Without a spectrum trace count, every trace counts as a spectrum trace and the PVT
            // range stays at -1. For example, 8 traces with 6 spectrum traces gives PVT indices 6
            // to 7.
            _numOfSpectrumTraces = _state.Contains("NUM_SPECTRUM_TRACES") ? (int)_state["NUM_SPECTRUM_TRACES"] : _maxNumTraces;
            _numOfPvtTraces = _maxNumTraces - _numOfSpectrumTraces;

            _endSpectrumTraceIndex = _numOfSpectrumTraces - 1;
            if (_numOfPvtTraces > 0)
            {
                _startPvtTraceIndex = _numOfSpectrumTraces;
                _endPvtTraceIndex = _startPvtTraceIndex + _numOfPvtTraces - 1;
            }

            _data = new double[_maxNumTraces][];
            for (int i = 0; i < _numOfSpectrumTraces; i++)
            {
                _data[i] = new double[_points.Value];
            }
            if (_numOfPvtTraces > 0)
            {
                for (int i = _startPvtTraceIndex; i <= _endPvtTraceIndex; i++)
                {
                    _data[i] = new double[_pvtPoints.Value];
                }
            }
            // This is a one-element placeholder so that GetTraceQuery has a value to hand to the
            // list data element. Each query replaces it.
            _currentTraceValue = new SAListValue<double>(new double[1]);
        }

        /// <summary>
        /// Update the local copy of the trace data.
        /// </summary>
        /// <param name="origData">The original trace data in the engine.</param>
        /// <param name="traceIndex">The index of the trace to update.</param>
        /// <param name="doIntFormat">If true and the format type is binary int, the data will be scaled ones. Used for Query only.</param>
        private void UpdateTraceData(DoubleArray origData, int traceIndex, bool doIntFormat)
        {
            // This skips the conversion when the cached copy is still current. Only the change
            // handlers and TraceXYQuery set the flag back to true.
            if (!_isNew[traceIndex])
            {
                return;
            }
            // The PVT index range matters only when PVT traces exist, because both bounds stay at
            // -1 otherwise.
            bool pvtTrace = _numOfPvtTraces > 0 && traceIndex >= _startPvtTraceIndex && traceIndex <= _endPvtTraceIndex;
            int points = ((pvtTrace) ? _pvtPoints.Value : _points.Value);
            int validPoints = Math.Min(origData.Length, points);  // some data will not only be "points" in length.
            // The point count can change after Initialize, so the buffer is reallocated whenever
            // its length differs.
            if (_data[traceIndex].Length != points)
            {
                _data[traceIndex] = new double[points];
            }
            // A shorter source leaves the trailing points at -1000. For example, 800 source values
            // with 1001 points fills indices 800 to 1000.
            if (validPoints < points) // force the invalid points beyond the valid data to read -1000 dbm.
            {
                for (int i = validPoints; i < points; i++)
                {
                    _data[traceIndex][i] = -1000.0;
                }
            }
            // For a Binary32 query each value is scaled by 1000 before it is sent as an int. For
            // example, -45.678 becomes -45678. Display reads pass false and skip this scaling.
            if ((DataFormatType)_formatType.Value == DataFormatType.Binary32 && doIntFormat == true)
            {
                for (int i = 0; i < validPoints; i++)
                {
                    _data[traceIndex][i] = origData[i] * 1000;
                }
            }
            else
            {
                _yUnit = _yUnitParam.Value;
                // Normalized data and dBm data are copied as they are, with no unit conversion.
                if (_yUnit == AntennaAmplitudeUnit.DBM || _normState.Value)
                {
                    for (int i = 0; i < validPoints; i++)
                    {
                        _data[traceIndex][i] = origData[i];
                    }
                }
                else
                { // y-axis unit different than dBm.
                    // The scratch buffer is sized to the full source length, not the point count,
                    // and it is reused while that length stays the same.
                    if (_newData==null || _newData.Length != origData.Length)
                    {
                        _newData = new double[origData.Length];
                    }
                    origData.CopyTo(_newData);
                    // We always do the entire trace as it could be a average type that has longer history.
                    YAxisConversion.ConvertFromDbm(_newData, ref _data[traceIndex], _yUnit, _impParam);
                }
            }
            // The flag is cleared only after the trace has been converted, so a throw leaves the
            // trace marked for a retry.
            _isNew[traceIndex] = false;
        }

        /// <summary>
        /// Helper function to translate WhichTrace to an index.
        /// </summary>
        /// <param name="whichTrace">Enumeration of the desired trace to translate.</param>
        /// <returns>Index of the trade that corresponds to the passed in trace enum.</returns>
        private static int GetIndex(WhichTrace whichTrace)
        {
            // This is a direct cast, so the enum value order must match the _data and UserTraces
            // indices.
            return (int)whichTrace;
        }

        /// <summary>Callback for query of trace data.</summary>
        /// <param name="whichTrace">Trace number.</param>
        /// <returns>Trace data corresponding to whichtrace.</returns>
        private ListValue TraceQueryCallback(WhichTrace whichTrace)
        {
            int index = GetIndex(whichTrace);

            IEnumParameter viewType = _state.SafeGet<IEnumParameter>("ViewType");
            // In Digital view only index 0 can be queried. Any other index posts a settings
            // conflict and returns NaN.
            if (viewType.Value.Equals(GpsaViewType.Digital) && index > 0)
            {
                IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                ms.PostErrorMsg(
                    ScpiStatusNumber.SettingsConflict,
                    BriroDor.Application.ResourceCatalog.files.Common.CommonResources.Msg_ErrDataDigitalMode);
                return new ListValue(double.NaN); // get trace data not supported in Digital view type
            }

            if (_isNew[index])
            {
                // The locks are taken in the same order as in TraceXYQuery: StateLock first, then
                // the engine.
                lock (_gpsaMeas.StateLock)
                {
                    lock (_engine)
                    {
                        // The query reads the output's current slot, while TraceXYQuery always
                        // reads Z index 0.
                        DoubleArray tmp = ((IXYZData)_engine.UserTraces[index].Output).FindYArrayFromZIndex(_engine.UserTraces[index].Output.SlotNumber);
                        UpdateTraceData(tmp, index, true /*do int format conv*/); 
                    }
                }
            }
            // The list is built on the cached array itself, so a later update of that trace
            // changes the returned data.
            _currentTraceValue = new SAListValue<double>(_data[index]);
            return _currentTraceValue;
        }

        /// <summary>Method to return the ScpiQuery to use for the Trace Query of data.</summary>
        /// <returns>ScpiQuery to use for Trace calls.</returns>
        private ScpiQuery GetTraceQuery()
        {
            EnumDataElement traceChoice = new EnumDataElement(WhichTrace.Trace1);
            EnumParameter enumParameter = new EnumParameter(traceChoice);

            ListDataElement listData = new ListDataElement(_currentTraceValue);
            IScpiNumeric<double> traceData = new DoubleDataElement(0, AccuracyFactory.Relative(10));
            ScpiNumericParameter listElement = new ScpiNumericParameter(traceData);
            _traceResponseP = new ListParameter(listData, listElement);
            // These ASCII big-endian defaults apply until the format or byte order handler runs.
            _traceResponseP.EnableAsciiListInput = true;
            _traceResponseP.EnableBlockInput = false;
            _traceResponseP.DoLittleEndian = false;
            _traceResponseP.OutputFormat = ListResponseFormat.AsciiSeparated;
            _traceResponseP.BlockElementType = typeof(byte);

            TraceQueryCallbackDelegate traceQuery = TraceQueryCallback;
            // The trace enum is the setting passed to the callback, so the suffix chooses the
            // trace.
            QueryUIAction q = new QueryUIAction(traceQuery, listData, new IScpiSetting[] { traceChoice });
            return new ScpiQuery(new ScpiParameter[] { enumParameter }, q, _traceResponseP);

        }

        /// <summary>Method to return the ScpiCommand to use for the Trace clear of data.</summary>
        /// <returns>ScpiCommand to use for Trace call.</returns>
        private ScpiCommand GetTraceClearCommand()
        {
            EnumDataElement traceChoice = new EnumDataElement(WhichTrace.Trace1);
            EnumParameter enumParameter = new EnumParameter(traceChoice);

            DoClearTraceDelegate traceLoad = _traceUI.DoClearTrace;
            CommandUIAction q = new CommandUIAction(traceLoad, null, new IScpiSetting[] { traceChoice });
            return new ScpiCommand(new ScpiParameter[] { enumParameter }, q);
        }

        /// <summary>Method to return the ScpiCommand to use for the Trace Load of data.</summary>
        /// <returns>ScpiCommand to use for Trace calls.</returns>
        private ScpiCommand GetTraceLoad()
        {
            EnumDataElement traceChoice = new EnumDataElement(WhichTrace.Trace1);
            EnumParameter enumParameter = new EnumParameter(traceChoice);
            IScpiNumeric<double> traceData = new DoubleDataElement(0, AccuracyFactory.Relative(10));
            ScpiNumericParameter listElement = new DecimalNumericParameter(traceData);
            // This starts as an empty list. The parsed load data replaces it and is passed to
            // DoLoadTrace.
            ListDataElement traceValue = new ListDataElement(new ListValue(new double[0]));
            _traceLoadP = new ListParameter(traceValue, listElement);
            _traceLoadP.EnableAsciiListInput = true;
            _traceLoadP.EnableBlockInput = false;
            _traceLoadP.DoLittleEndian = false;
            _traceLoadP.OutputFormat = ListResponseFormat.AsciiSeparated;
            _traceLoadP.BlockElementType = typeof(byte);
            DoLoadTraceDelegate traceLoad = _traceUI.DoLoadTrace;
            CommandUIAction q = new CommandUIAction(traceLoad, null, new IScpiSetting[] { traceChoice, traceValue });
            return new ScpiCommand(new ScpiParameter[] { enumParameter, _traceLoadP }, q);
        }

        /// <summary>Method to return the ScpiCommand to use for the Trace Copy of data.</summary>
        /// <returns>ScpiCommand to use for Trace copy call.</returns>
        private ScpiCommand GetTraceCopy()
        {
            EnumDataElement firstTraceChoice = new EnumDataElement(WhichTrace.Trace1);
            EnumParameter firstEnumParameter = new EnumParameter(firstTraceChoice);

            EnumDataElement secondTraceChoice = new EnumDataElement(WhichTrace.Trace1);
            EnumParameter secondEnumParameter = new EnumParameter(secondTraceChoice);

            TwoTraceDelegate traceCopy = _traceUI.DoCopyTrace;
            CommandUIAction q = new CommandUIAction(traceCopy, null, new IScpiSetting[] { firstTraceChoice, secondTraceChoice });
            return new ScpiCommand(new ScpiParameter[] { firstEnumParameter, secondEnumParameter }, q);
        }

        /// <summary>Method to return the ScpiCommand to use for the Trace Exchange of data.</summary>
        /// <returns>ScpiCommand to use for Trace Exchange call.</returns>
        private ScpiCommand GetTraceExchange()
        {
            EnumDataElement firstTraceChoice = new EnumDataElement(WhichTrace.Trace1);
            EnumParameter firstEnumParameter = new EnumParameter(firstTraceChoice);

            EnumDataElement secondTraceChoice = new EnumDataElement(WhichTrace.Trace1);
            EnumParameter secondEnumParameter = new EnumParameter(secondTraceChoice);

            TwoTraceDelegate traceExchange = _traceUI.DoExchangeTraces;
            CommandUIAction q = new CommandUIAction(traceExchange, null, new IScpiSetting[] { firstTraceChoice, secondTraceChoice });
            return new ScpiCommand(new ScpiParameter[] { firstEnumParameter, secondEnumParameter }, q);
        }

        /// <summary>Callback for when trace read/load format type changes.</summary>
        /// <param name="sender">Sender.</param>
        /// <param name="ea">Event arg.</param>
        private void OnFormatTypeChange(object sender, EventArgs ea)
        {
            // A format change marks every trace for reconversion because the Binary32 scaling
            // depends on the format.
            DataFormatType dataFormat = (DataFormatType)_formatType.Value;
            for (int i = 0; i < _maxNumTraces; i++)
            {
                _isNew[i] = true;
            }
            CdfScpiUtils.UpdateDataFormat(_traceResponseP, dataFormat);
            CdfScpiUtils.UpdateDataFormat(_traceLoadP, dataFormat);
        }
        /// <summary>Callback for when the byte order changes.</summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void OnByteOrderChange(object sender, EventArgs e)
        {
            ByteOrderType byteOrder = (ByteOrderType)_byteOrder.Value;
            CdfScpiUtils.ByteOrderChange(_traceLoadP, byteOrder);
            CdfScpiUtils.ByteOrderChange(_traceResponseP, byteOrder);
        }

        /// <summary>Callback function for when Y unit changes.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e">Event Arguments.</param>
        private void OnYUnitChanged(object sender, EventArgs e)
        {
            _yUnit = _yUnitParam.Value;
            SetAllTracesNew();
        }

        /// <summary>
        /// This method sets all traces as new so that the data can be re-acquired using the current y-unit.
        /// </summary>
        private void SetAllTracesNew()
        {
            for (int i = 0; i < _maxNumTraces; i++)
            {
                _isNew[i] = true;
            }
        }

        /// <summary>Callback function for when Impedance changes.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e">Event Arguments.</param>
        private void OnImpChanged(object sender, EventArgs e)
        {
            SetAllTracesNew();
        }

        /// <summary>Callback function for when frequency offset changes.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e">Event Arguments.</param>
        private void OnFreqOffsetChanged(object sender, EventArgs e)
        {
            _freqOffset = _freqOffsetParam.Value;
            SetAllTracesNew();
        }

        /// <summary>
        /// Query the internal trace. This method is used by the user trace UI to obtain x and y values.
        /// </summary>
        /// <param name="index">index of the trace to return.</param>
        /// <returns>The trace XY data to use for display.</returns>
        public double[] TraceXYQuery(int index)
        {
            // The flag is forced to true so the display always gets fresh data, and it is forced
            // again after the read so the next SCPI query also refreshes.
            _isNew[index] = true;  // Always retrieve the trace if the user asks for it.
            lock (_gpsaMeas.StateLock)
            {
                lock (_engine)
                {
                    ITimePlots display = _engine.UserTraces[index].Output;
                    DoubleArray origData = ((IXYZData)display).FindYArrayFromZIndex(0);
                    UpdateTraceData(origData, index, false  /* no int format conv */ );
                    int vp = ((IXYData)display).NumPoints;
                    // The layout interleaves the values as x0, y0, x1, y1, and so on. The buffer
                    // is returned by reference and reused on later calls.
                    if (m_xyData == null || m_xyData.Length != 2 * vp)
                    {
                        m_xyData = new double[2 * vp];
                    }

                    // get x axis.
                    double[] xArray = ((IXYData)display).X;

                    for (int i = 0; i < vp; i++)
                    {
                        // The frequency offset is added only to the display x values. This loop
                        // reads vp values from _data, so it requires vp to be no more than the
                        // trace's point count.
                        m_xyData[i * 2] = xArray[i] + _freqOffset;
                        m_xyData[i * 2 + 1] = _data[index][i];
                    }
                }
            }
            _isNew[index] = true; // will need to grab this data again next time it is asked for
            return m_xyData;
        }

        /// <summary>
        /// This method adds the necessary Scpi tree for trace data.
        /// </summary>
        public void AddScpi(ScpiTree tree)
        {
            if (tree == null)
            {
                return;
            }
            // An existing TRACe node is reused. The new suffix range applies only when this method
            // creates the node.
            ScpiNode traceNode = tree.FindNode("TRACe");
            if (traceNode == null)
            {
                traceNode = new ScpiNode("TRACe", null);
                traceNode.NumericSuffix = new SANumericSuffixDataElement(false, _maxNumTraces, false);
                tree.AddNodeToRoot(traceNode);     
            }       
            ScpiQuery traceQuery = GetTraceQuery();
            ScpiCommand traceLoad = GetTraceLoad();
            ScpiNode dataNode = new ScpiNode("[DATA]", traceLoad, traceQuery);
            traceNode.AddChild(dataNode);
            ScpiCommand traceClear = GetTraceClearCommand();
            ScpiNode clearNode = new ScpiNode("CLEar", traceClear, null);
            traceNode.AddChild(clearNode);
            ScpiCommand traceCopy = GetTraceCopy();
            ScpiNode copyNode = new ScpiNode("COPY", traceCopy, null);
            traceNode.AddChild(copyNode);
            ScpiCommand traceExchange = GetTraceExchange();
            ScpiNode exchangeNode = new ScpiNode("EXCHange", traceExchange, null);
            traceNode.AddChild(exchangeNode);
            // The numeric suffix is hidden on the child nodes.
            clearNode.NumericSuffixCustomerVisible = false;
            dataNode.NumericSuffixCustomerVisible = false;
            copyNode.NumericSuffixCustomerVisible = false;
            exchangeNode.NumericSuffixCustomerVisible = false;
        }
    }
}
