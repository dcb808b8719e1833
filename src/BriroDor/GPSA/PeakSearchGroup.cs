/*
 * Connects the peak-search actions and settings in a shared data dictionary to marker searches,
 * and answers two SCPI queries that report the pruned peaks of the selected trace. The constructor
 * pulls each parameter from the dictionary by key, points every ImmediateAction callback at a
 * handler here, and registers the object under "PeakSearchFunctionality". Every handler picks a
 * PeakSearchType and funnels into DoSearchLock. Under the measurement's state lock, DoSearchLock
 * turns the marker on if needed, selects it, forces delta mode for peak-to-peak, aligns the
 * marker's Z index with spectrogram or powergram views, and then calls the engine.
 * AddTracMathPeakScpi must run with a tree before the TRACe:MATH:PEAK queries exist, and both
 * query callbacks read peaks under DataObject.SyncRoot.
 */
using System;
using System.Collections.Generic;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Graph.DrawEngine;
using Keysight.SA.Data.CdfExtensions;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Types;
using ListParameter = Keysight.SA.Data.ListParameter;


namespace BriroDor.GPSA
{
    /// <summary>
    /// Implements IPeakSearchFunctionality by exposing dictionary parameters through read-only
    /// properties, and routes UI actions and SCPI peak queries to the engine.
    /// </summary>
    public class PeakSearchGroup : IPeakSearchFunctionality
    {
        #region Data Members

        /// <summary>
        /// Each action is fetched from the dictionary in the constructor, which replaces its
        /// callback with one of this class's handlers.
        /// </summary>
        private ImmediateAction _peakSearch;
        private ImmediateAction _peakSearchAll;
        private ImmediateAction _nextPeak;
        private ImmediateAction _nextLeft;
        private ImmediateAction _nextRight;
        private ImmediateAction _minSearch;
        private ImmediateAction _pkToPk;
        private PeakCriteriaEnumParam _peakSearchCriteria;
        private IRelativeAmplitudeParameter _excursion;
        private IBooleanParameter _excursionOn;
        private IAmplitudeParameter _threshold;
        private IBooleanParameter _thresholdOn;
        private IBooleanParameter _pkThresLineState;
        private IBooleanParameterArray _continuousPeak;
        private IBooleanParameter _continuousPeakDisplay;
        private IBooleanParameter _peakTableOn;
        private PeakSortEnumParam m_peakSort;
        private IEnumParameter _peakReadout;
        private ITimeFreqParameterArray _peakListX;
        private IAmplitudeParameterArray _peakListY;
        private IDoubleParameterArray _peakListDelta;
        /// <summary>
        /// Both values are read once in the constructor, so later changes to the "NumMarkers" or
        /// "PeakTableSize" entries are not seen here.
        /// </summary>
        int _maxNumMarkers;
        int _peakTableSize;
        private GpsaEngine _engine;
        private IDataDictionary _data;
        private GPSAMeasurement _gpsaMeas;
        private IBooleanParameter _peakArrayChanged;
        /// <summary>
        /// These SCPI response objects stay null until AddTracMathPeakScpi is called with a
        /// non-null tree.
        /// </summary>
        private ListParameter _trcMthPkResp;
        private DecimalNumericParameter<int> _pkPtsRespParm;
        private IntDataElement _pkPtsDataElem;
        private PeakQuery _peakQuery;

        #endregion

        #region Constructors

        public PeakSearchGroup( GpsaEngine engine, GPSAMeasurement gpsaMeas, IDataDictionary state)
        {
            _engine = engine;
            _gpsaMeas = gpsaMeas;
            _data = state;

            _maxNumMarkers = (int)_data["NumMarkers"];
            _peakTableSize = (int)_data["PeakTableSize"];

            //subscribe to events
            _peakSearch = _data.SafeGet<ImmediateAction>("PeakSearchAction");
            _peakSearch.CallbackDelegate = new DoPeakDelegate(DoPeak);
            // A single element holding 1 is assigned as the method parameter of every action
            // below, so all seven actions share this one instance.
            Keysight.Ccl.Api.UI.IntDataElement arg1 = new Keysight.Ccl.Api.UI.IntDataElement(1);
            _peakSearch.MethodParameters = new Keysight.Ccl.Api.UI.DataElement[] { arg1 };

            _peakSearchAll = _data.SafeGet<ImmediateAction>("PeakSearchAllAction");
            _peakSearchAll.CallbackDelegate = new DoPeakDelegate(DoPeakAll);
            _peakSearchAll.MethodParameters = new Keysight.Ccl.Api.UI.DataElement[] { arg1 };

            _nextPeak = _data.SafeGet<ImmediateAction>("NextPeakAction");
            _nextPeak.CallbackDelegate = new DoNextPeakDelegate(DoNextPeak);
            _nextPeak.MethodParameters = new Keysight.Ccl.Api.UI.DataElement[] { arg1 };

            _nextLeft = _data.SafeGet<ImmediateAction>("NextPeakLeftAction");
            _nextLeft.CallbackDelegate = new DoNextLeftDelegate(DoNextLeft);
            _nextLeft.MethodParameters = new Keysight.Ccl.Api.UI.DataElement[] { arg1 };

            _nextRight = _data.SafeGet<ImmediateAction>("NextPeakRightAction");
            _nextRight.CallbackDelegate = new DoNextRightDelegate(DoNextRight);
            _nextRight.MethodParameters = new Keysight.Ccl.Api.UI.DataElement[] { arg1 };

            _minSearch = _data.SafeGet<ImmediateAction>("MinSearchAction");
            _minSearch.CallbackDelegate = new DoMinSearchDelegate(DoMinSearch);
            _minSearch.MethodParameters = new Keysight.Ccl.Api.UI.DataElement[] { arg1 };

            _pkToPk = _data.SafeGet<ImmediateAction>("PeakToPeakAction");
            _pkToPk.CallbackDelegate = new DoPkToPkDelegate(DoPkToPk);
            _pkToPk.MethodParameters = new Keysight.Ccl.Api.UI.DataElement[] { arg1 };

            _peakSearchCriteria = _data.SafeGet<PeakCriteriaEnumParam>("PeakSearchCriteria");
            _excursion = _data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion");
            _excursionOn = _data.SafeGet<IBooleanParameter>("PeakExcursionOn");
            _threshold = _data.SafeGet<IAmplitudeParameter>("PeakThreshold");
            _thresholdOn = _data.SafeGet<IBooleanParameter>("PeakThresholdOn");
            _pkThresLineState = _data.SafeGet<IBooleanParameter>("PeakThreshLineState");
            _continuousPeak = _data.SafeGet<IBooleanParameterArray>("ContinuousPeak");
            _continuousPeakDisplay = _data.SafeGet<IBooleanParameter>("ContinuousPeakDisplay");
            _peakTableOn = _data.SafeGet<IBooleanParameter>("PeakTableState");
            m_peakSort = _data.SafeGet<PeakSortEnumParam>("PeakSort");
            _peakReadout = _data.SafeGet<IEnumParameter>("PeakReadout");
            _peakListX = _data.SafeGet<ITimeFreqParameterArray>("PeakListX");
            _peakListY = _data.SafeGet<IAmplitudeParameterArray>("PeakListY");
            _peakListDelta = _data.SafeGet<IDoubleParameterArray>("PeakListDeltaLimit");

            _peakQuery = new PeakQuery(engine, state);

            _peakArrayChanged = new BooleanParameter();
            _peakArrayChanged.Key = "PeakListChanged";
            // Publishes this object in the shared dictionary so other components can reach it by
            // key; any earlier entry under this key is replaced.
            _data["PeakSearchFunctionality"] = this;
        }

        #endregion

        #region Scpi

        /// <summary>
        /// Builds TRACe:MATH:PEAK[:DATA]? and TRACe:MATH:PEAK:POINts? under an existing or new
        /// TRACe node; a null tree does nothing. The PEAK node is always created fresh, so a second
        /// call adds another PEAK child under the same MATH node.
        /// </summary>
        public void AddTracMathPeakScpi(ScpiTree tree)
        {
            if (tree != null)
            {
                // Response values use fixed three-digit accuracy, and the list starts empty until
                // the query callback fills it.
                IScpiNumeric<double> num = new DoubleDataElement(0.0, AccuracyFactory.Fixed(3));
                ListDataElement dataElement = new ListDataElement(new double[0]);
                _trcMthPkResp = new ListParameter(dataElement, new ScpiNumericParameter(num));

                // Answers are sent as an ASCII list rather than a block, and an empty list is
                // still a valid response when no peaks are found.
                _trcMthPkResp.EnableBlockInput = false;
                _trcMthPkResp.EmptyListResponseEnabled = true;
                _trcMthPkResp.BlockElementType = typeof(System.Byte);

                var queryAction = new QueryUIAction(new TrcMthPkQueryDelegate(TrcMthPkCallback), dataElement, new IScpiSetting[] { });
                var query = new ScpiQuery(null, queryAction, new ScpiParameter[] { _trcMthPkResp });

                // A TRACe node is created only when the tree lacks one, and it gets its own
                // numeric-suffix element.
                ScpiNode traceNode = tree.FindNode("TRACe");
                if (traceNode == null)
                {
                    traceNode = new ScpiNode("TRACe", null);
                    traceNode.NumericSuffix = new SANumericSuffixDataElement(false, 6, false);
                    tree.AddNodeToRoot(traceNode);
                }

                // When TRACe exists but MATH does not, MATH is added under whichever TRACe node
                // was found or created above.
                ScpiNode mathNode = tree.FindNode("TRACe:MATH");
                if (mathNode == null)
                {
                    mathNode = new ScpiNode("MATH", null);
                    traceNode.AddChild(mathNode);
                }

                ScpiNode peakNode = new ScpiNode("PEAK", null);
                mathNode.AddChild(peakNode);

                // The brackets make DATA an optional keyword in SCPI, so TRACe:MATH:PEAK? reaches
                // the same query.
                ScpiNode dataNode = new ScpiNode("[DATA]", null, query);
                peakNode.AddChild(dataNode);

                _pkPtsDataElem = new IntDataElement(0);
                _pkPtsRespParm = new DecimalNumericParameter<int>(_pkPtsDataElem);

                var queryAction2 = new QueryUIAction(new PkPtsQueryDelegate(PkPtsCallback), _pkPtsDataElem, new IScpiSetting[] { });
                var query2 = new ScpiQuery(null, queryAction2, new ScpiParameter[] { _pkPtsRespParm });

                ScpiNode pointsNode = new ScpiNode("POINts", null, query2);
                peakNode.AddChild(pointsNode);

                // The suffix is hidden on both leaf nodes so the customer-facing syntax shows no
                // index on DATA or POINts.
                dataNode.NumericSuffixCustomerVisible = false;
                pointsNode.NumericSuffixCustomerVisible = false;
            }
        }

        delegate ListValue TrcMthPkQueryDelegate();
        /// <summary>
        /// Gets every peak of the selected trace, prunes them, and sorts them by the PeakSort
        /// setting. It then flattens them to X,Y pairs with the frequency offset added to X only.
        /// Example: peaks (1e9,-20) and (2e9,-10), offset 0.5e9, amplitude sort: ascending Y then
        /// reverse gives (2e9,-10),(1e9,-20), so the reply is [2.5e9,-10,1.5e9,-20].
        /// </summary>
        private ListValue TrcMthPkCallback()
        {
            List<XYPair> pklist = new List<XYPair>();
            IIntParameter traceParm = _data.SafeGet<IIntParameter>("SelectedTrace");
            // The engine's peak read and prune run under the global data lock. Sorting and
            // flattening work on the local list outside the lock.
            lock (DataObject.SyncRoot)
            {
                _gpsaMeas.EngineAdapter.PeakSearch.GetAllPeaks(traceParm.Value, pklist);
                _gpsaMeas.EngineAdapter.PeakSearch.PrunePeaks(pklist);
            }
            IEnumParameter dataObject = _data.SafeGet<IEnumParameter>("PeakSort");
            // Value is cast through Enum to the sort type. NONE and any unlisted value keep the
            // order that PrunePeaks leaves.
            PkSortType SortType = (PkSortType)(Enum)dataObject.Value;
            switch (SortType)
            {
                case PkSortType.AMPLITUDE:
                    // Sort is ascending by Y, so reversing yields largest amplitude first.
                    pklist.Sort(new XYPair.SortByY());
                    pklist.Reverse();
                    break;
                case PkSortType.FREQUENCY:
                    pklist.Sort(new XYPair.SortByX());
                    break;
                case PkSortType.NONE:
                default:
                    break;
            }
            // Two doubles per peak; with no peaks the array is empty and the empty-list response
            // applies.
            int size = pklist.Count * 2;
            double[] doubleArray = new double[size];
            int i = 0;
            // The offset is read once per query and applied to every X value.
            IFrequencyParameter sigfreqOffsetParm = _data.SafeGet<IFrequencyParameter>("Frequency Offset");
            foreach (XYPair P in pklist)
            {
                doubleArray[i] = (P.X + sigfreqOffsetParm.Value);
                i++;
                doubleArray[i] = (P.Y);
                i++;
            }
            return new SAListValue<double>(doubleArray);
        }

        delegate int PkPtsQueryDelegate();
        /// <summary>
        /// Repeats the same fetch and prune but returns only the count. It matches half the DATA
        /// reply length only if the trace does not change between the two queries.
        /// </summary>
        private int PkPtsCallback()
        {
            List<XYPair> pklist = new List<XYPair>();
            IIntParameter traceParm = _data.SafeGet<IIntParameter>("SelectedTrace");
            lock (DataObject.SyncRoot)
            {
                _gpsaMeas.EngineAdapter.PeakSearch.GetAllPeaks(traceParm.Value, pklist);
                _gpsaMeas.EngineAdapter.PeakSearch.PrunePeaks(pklist);
            }
            return pklist.Count;
        }
        #endregion
        #region Methods

        /// <summary>
        /// Searches with whichever marker is currently selected, using the type chosen by DoPeak.
        /// </summary>
        public void PeakSearchKeypress()
        {
            int selectedMarker = _data.SafeGet<IIntParameter>("SelectedMarker").Value;
            DoPeak(selectedMarker);
        }

        /// <summary>
        /// Uses the measurement passed to the constructor; callers with another measurement call
        /// DoSearchLock directly.
        /// </summary>
        public bool DoSearch(int mkrNum, PeakSearchType type)
        {
            return DoSearchLock(_gpsaMeas, mkrNum, type);
        }

        /// <summary>
        /// mkrNum is 1-based; every marker array is indexed with mkrNum - 1. Returns false when
        /// there is no engine, otherwise the engine's result for the final search. All marker-state
        /// changes happen under meas.StateLock, before the engine is checked.
        /// </summary>
        public bool DoSearchLock(GPSAMeasurement meas, int mkrNum, PeakSearchType type)
        {
            bool newMarkerActive = false;

            lock (meas.StateLock)
            {
                IBooleanParameterArray markerStateParm = _data.SafeGet<IBooleanParameterArray>("MarkerState");

                //check for swapping back and forth between trace to trace marker types

                IIntParameter selectedMarkerParm = _data.SafeGet<IIntParameter>("SelectedMarker");

                // Z-index alignment only runs for a marker that was already on; a marker switched
                // on below skips it.
                if (markerStateParm[mkrNum - 1].Value == true)//To skip Marker set at NextPeak
                {


                    IBooleanParameter specView = _data["SpectrogramResultState"] as IBooleanParameter;
                    IBooleanParameter powerView = _data["PvtPowergram"] as IBooleanParameter;
                    IBooleanParameter rtSpecView = _data.SafeGetIfExists<IBooleanParameter>("RtSpectrogramResultState");
                    IBooleanParameter rtPowerView = _data.SafeGetIfExists<IBooleanParameter>("RtPowergramResultState");


                    IIntParameterArray mkrZPosUI = null;
                    IIntParameterArray IndexArray = _data.SafeGet<IIntParameterArray>("TraceMarkers");//Trace Index of Markers
                    IIntParameterArray numTracesDisplayed = _data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
                    IIntParameterArray traceMarkerNum = _data.SafeGet<IIntParameterArray>("MarkerTraceNum");//Marker TRC Number

                    // A view counts as active for this marker only when the view is on and the
                    // marker's trace number minus one equals that view's entry (indexes 0 to 3) in
                    // TraceNumberDisplayTraces. Example: spectrogram on, MarkerTraceNum 5,
                    // entry[0] 4 gives specActive true.
                    bool specActive = specView != null && specView.Value ? (traceMarkerNum[mkrNum - 1].Value - 1) == numTracesDisplayed[0].Value : false;
                    bool powActive = powerView != null && powerView.Value ? (traceMarkerNum[mkrNum - 1].Value - 1) == numTracesDisplayed[1].Value : false;
                    bool rtSpecActive = rtSpecView != null && rtSpecView.Value ? (traceMarkerNum[mkrNum - 1].Value - 1) == numTracesDisplayed[2].Value : false;
                    bool rtPowActive = rtPowerView != null && rtPowerView.Value ? (traceMarkerNum[mkrNum - 1].Value - 1) == numTracesDisplayed[3].Value : false;

                    // mkrZPosUI stays null when the dictionary has no "MarkerZPosUI" entry.
                    if (_data.Contains("MarkerZPosUI"))
                    {
                        mkrZPosUI = _data.SafeGet<IIntParameterArray>("MarkerZPosUI");
                    }
                    // Alignment happens only when the spectrogram entry exists, and then only if
                    // that view is on or the marker's UI Z position has moved off its default.
                    if (specView != null)
                    {
                        //Marker will be reset to default value when spectrogram/powergram is OFF
                        if (specView.Value ||
                            (mkrZPosUI != null && mkrZPosUI[mkrNum - 1].Value != mkrZPosUI[mkrNum - 1].DefaultValue))
                        {
                            // A marker not on any active view's trace, with a non-default Z
                            // position, has both the UI value and the engine marker reset to the
                            // default Z index.
                            if (!(specActive || powActive || rtSpecActive || rtPowActive) && markerStateParm[mkrNum - 1].Value &&
                              (mkrZPosUI[mkrNum - 1].Value != mkrZPosUI[mkrNum - 1].DefaultValue) && _engine != null)
                            {
                                mkrZPosUI[mkrNum - 1].Value = mkrZPosUI[mkrNum - 1].DefaultValue;
                                _engine.Markers[mkrNum - 1].ZIndex = mkrZPosUI[mkrNum - 1].DefaultValue;
                            }
                            // A marker on an active view's trace takes that trace's entry in
                            // TraceMarkers as its engine Z index, e.g. trace 3 reads
                            // IndexArray[2]. The write happens only when the value differs.
                            if (_engine != null &&
                            ((specActive || powActive || rtSpecActive || rtPowActive) &&
                            (IndexArray[traceMarkerNum[mkrNum - 1].Value - 1].Value != (_engine.Markers[mkrNum - 1].ZIndex))))
                            {
                                lock (_engine)
                                {
                                    _engine.Markers[mkrNum - 1].ZIndex = IndexArray[traceMarkerNum[mkrNum - 1].Value - 1].Value;
                                }
                            }
                        }
                    }
                }
                // Switching the marker on also runs a NORMAL search when a measurement name is set
                // and an engine exists. For such a marker the requested search then runs as a
                // second engine call.
                if (markerStateParm[mkrNum - 1].Value == false)
                {
                    //Invoke Turn on= on.
                    markerStateParm[mkrNum - 1].Value = true;
                    newMarkerActive = true;

                    if (meas.CurrentMeasurementName != String.Empty && _engine != null)
                        _engine.PeakSearch(mkrNum, PeakSearchType.NORMAL);
                }
                // Makes the searched marker the selected one so later keypress searches use it.
                if (selectedMarkerParm.Value != mkrNum)
                {
                    selectedMarkerParm.Value = mkrNum;
                }
                // Peak-to-peak puts the marker in Delta mode before the engine search.
                if (type.Equals(PeakSearchType.PK_TO_PK))
                {
                    IEnumParameterArray markerModeParm = _data.SafeGet<IEnumParameterArray>("MarkerMode");
                    if ((MarkerMode)markerModeParm[mkrNum - 1].Value != MarkerMode.Delta)
                    {
                        markerModeParm[mkrNum - 1].Value = MarkerMode.Delta;
                    }
                }
                // Without an engine, the state changes above still stand but no search happens.
                if (_engine == null)
                {
                    return false;
                }
                // With a measurement name the requested type runs as is. Without one, NEXT_PEAK on
                // a marker just switched on becomes NORMAL, and other types pass through
                // unchanged.
                if (meas.CurrentMeasurementName != String.Empty)
                {
                    return _engine.PeakSearch(mkrNum, type);
                }
                else
                {
                    // if measurent not complete, then do the normal search setup the 
                    if (newMarkerActive && type.Equals(PeakSearchType.NEXT_PEAK))
                    {
                        return _engine.PeakSearch(mkrNum, PeakSearchType.NORMAL);
                    }
                    return _engine.PeakSearch(mkrNum, type);
                }
            }
        }

        private delegate void DoPeakDelegate(int mkrNum);
        public void DoPeak(int mkrNum)
        {
            // The engine's handler decides the type from the current search settings, so the same
            // keypress can yield different searches.
            PeakSearchType type = Engine.PkSearchHandler.DeterminePeakSearchType();
            DoSearch(mkrNum, type);
        }

        /// <summary>
        /// Runs only when "SpectrogramViewOn" is true, mapping the single-trace type to its
        /// all-trace form: NORMAL to PEAK_ALL, NEXT_THRESHOLD to ALL_NEXT_THRESHOLD, NEXT_EXCURSION
        /// to NEXT_PEAK_ALL, anything else to PEAK_ALL.
        /// </summary>
        public void DoPeakAll(int mkrNum)
        {
            IBooleanParameter view = _data.SafeGet<IBooleanParameter>("SpectrogramViewOn");
            if (view.Value)
            {
                PeakSearchType type = Engine.PkSearchHandler.DeterminePeakSearchType();
                switch (type)
                {
                    case PeakSearchType.NORMAL:
                        type = PeakSearchType.PEAK_ALL;
                        break;
                    case PeakSearchType.NEXT_THRESHOLD:
                        type = PeakSearchType.ALL_NEXT_THRESHOLD;
                        break;
                    case PeakSearchType.NEXT_EXCURSION:
                        type = PeakSearchType.NEXT_PEAK_ALL;
                        break;

                    default:
                        type = PeakSearchType.PEAK_ALL;
                        break;
                }
                DoSearch(mkrNum, type);
            }
            else
            {
                // With the view off, a settings-conflict error is posted and no marker state
                // changes.
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict,
                    ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.DISPLAY_METHOD_USER_SELECT_OFF));
                return;
            }
        }

        private delegate void DoNextPeakDelegate(int mkrNum);
        /// <summary>
        /// Each wrapper from here on passes a fixed search type to DoSearch, with the same
        /// marker-on, selection and lock behavior.
        /// </summary>
        public void DoNextPeak(int mkrNum)
        {
            DoSearch(mkrNum, PeakSearchType.NEXT_PEAK);
        }

        private delegate void DoNextLeftDelegate(int mkrNum);
        public void DoNextLeft(int mkrNum)
        {
            DoSearch(mkrNum, PeakSearchType.NEXT_LEFT);
        }

        private delegate void DoNextRightDelegate(int mkrNum);
        public void DoNextRight(int mkrNum)
        {
            DoSearch(mkrNum, PeakSearchType.NEXT_RIGHT);

        }

        private delegate void DoMinSearchDelegate(int mkrNum);
        public void DoMinSearch(int mkrNum)
        {
            DoSearch(mkrNum, PeakSearchType.MIN);
        }

        private delegate void DoPkToPkDelegate(int mkrNum);
        /// <summary>
        /// PK_TO_PK also makes DoSearchLock switch the marker to Delta mode.
        /// </summary>
        public void DoPkToPk(int mkrNum)
        {
            DoSearch(mkrNum, PeakSearchType.PK_TO_PK);
        }
        /// <summary>
        /// Sets Delta mode directly, without a search, without turning the marker on, and without
        /// taking the state lock.
        /// </summary>
        public void DoMarkerDelta(int mkrNum)
        {
            IEnumParameterArray markerModeParm = _data.SafeGet<IEnumParameterArray>("MarkerMode");
            markerModeParm[mkrNum - 1].Value = MarkerMode.Delta;
        }

        #endregion

        #region Properties

        /// <summary>
        /// This and the properties below return references fetched in the constructor; none
        /// re-reads the dictionary.
        /// </summary>
        public GpsaEngine Engine
        {
            get
            {
                return _engine;
            }
        }

        public PeakCriteriaEnumParam PeakSearchCriteria
        {
            get
            {
                return _peakSearchCriteria;
            }
        }

        public IRelativeAmplitudeParameter Excursion
        {
            get
            {
                return _excursion;
            }
        }

        public IBooleanParameter ExcursionOn
        {
            get
            {
                return _excursionOn;
            }
        }

        public IAmplitudeParameter Threshold
        {
            get
            {
                return _threshold;
            }
        }

        public IBooleanParameter ThresholdOn
        {
            get
            {
                return _thresholdOn;
            }
        }

        public IBooleanParameter ThreshLineState
        {
            get
            {
                return _pkThresLineState;
            }
        }

        public IBooleanParameterArray ContinuousPeak
        {
            get
            {
                return _continuousPeak;
            }
        }

        public IBooleanParameter PeakTableOn
        {
            get
            {
                return _peakTableOn;
            }
        }

        public PeakSortEnumParam PeakSort
        {
            get
            {
                return m_peakSort;
            }
        }

        public IEnumParameter PeakReadout
        {
            get
            {
                return _peakReadout;
            }
        }

        public ITimeFreqParameterArray PeakListX
        {
            get
            {
                return _peakListX;
            }
        }

        public IAmplitudeParameterArray PeakListY
        {
            get
            {
                return _peakListY;
            }
        }

        public IDoubleParameterArray PeakListDelta
        {
            get
            {
                return _peakListDelta;
            }
        }

        /// <summary>
        /// The PeakQuery is built in the constructor from the same engine and state dictionary.
        /// </summary>
        public PeakQuery PKQuery
        {
            get { return _peakQuery; }
        }

        #endregion
    }
}
