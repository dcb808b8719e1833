/*
 * Adapts the measurement's peak-search settings to the engine's peak-search handler and fills the
 * peak table from the peaks it finds. The constructor looks up shared data-dictionary parameters
 * and subscribes handlers to them. Changes to excursion, threshold, search limits, continuous
 * peak, criteria and zero span are pushed into the handler, mostly under a lock on the engine.
 * Display, limit and table changes all lead to UpdatePeakList. That method gets peaks for the
 * selected trace, with deltas to a limit line if enabled, then prunes, truncates and sorts them
 * into fixed-size table arrays under the shared data lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.GpsaError;
using Keysight.SA.Data;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Limit = BriroDor.Visuals.LimitHandler.Limit;
namespace BriroDor.GPSA
{
    /// <summary>
    /// Wraps one measurement and its engine; every handler it subscribes is registered once, in
    /// Initialize.
    /// </summary>
    public class PeakSearchAdapter
    {
        private PeakSearchGroup _psParam;
        private IDataDictionary _data;
        private GpsaEngine _engine;
        private int _peakTableSize;
        private PeakSortEnumParam _peakTableSort;
        private IEnumParameter _peakTableReadout;
        /// <summary>
        /// Parallel lists: when delta-to-limit is on, _deltaList holds one entry per peak, matched
        /// by X, kept in the same order as _peakList.
        /// </summary>
        private List<XYPair> _peakList, _deltaList;
        private IAmplitudeParameterArray _dispLineVal;
        private IBooleanParameterArray _dispLineState;
        private IIntParameterArray _traceMarker;
        private IIntParameterArray _traceNumberDisplayTrace;
        private IIntParameterArray _markerZSlotNumber;
        private IEnumParameter _deltaLimitLine;
        private IBooleanParameter _deltaLimitLineOnOff;
        private IBooleanParameterArray _dispLimitLine;
        private IListParameterArray _traceUpper,
                                   _traceLower;
        /// <summary>
        /// Shared lock taken from DataObject.SyncRoot, held while the peak lists and table arrays
        /// are rebuilt.
        /// </summary>
        private object _syncRoot;
        /// <summary>
        /// Cached result of the last UpdatePeakList: true only if the delta toggle and the chosen
        /// limit line are both on.
        /// </summary>
        private bool _deltaOn;
        private IBooleanParameter _peakSearchLimitState;
        private IDoubleParameter _peakSearchLeft;
        private IDoubleParameter _peakSearchRight;
        private IFrequencyParameter _startFreq,
                                   _stopFreq;
        private IDoubleParameter _sweepTime;
        private IBooleanParameter _zeroSpan;
        private IIntParameter _sweepPoints;
        private ITimeParameter _trigDelay;
        private IBooleanParameter _traceZoom;
        private IBooleanParameter _traceZoomState;
        private IFrequencyParameter _zoomCF;
        private IFrequencyParameter _zoomSpan;
        private IBooleanParameter _fmtGetPeaks;
        private GPSAMeasurement _theMeas;

        public PeakSearchAdapter(GPSAMeasurement meas, GpsaEngine engine)
        {
            _data = meas.DataDictionary;
            _psParam = meas.PeakSearchUI;
            _engine = engine;
            // _theMeas is set before Initialize because Initialize subscribes to its
            // ProcessResultsEvent.
            _theMeas = meas;
            Initialize();
        }
        private void Initialize()
        {
            _syncRoot = DataObject.SyncRoot;
            _peakTableSort = _data.SafeGet<PeakSortEnumParam>("PeakSort");
            _peakTableReadout = _data.SafeGet<IEnumParameter>("PeakReadout");
            _dispLineVal = _data.SafeGet<IAmplitudeParameterArray>("Defined Line Array");
            _dispLineState = _data.SafeGet<IBooleanParameterArray>("Defined Line State Array");
            _traceMarker = _data.SafeGet<IIntParameterArray>("TraceMarkers");
            _traceNumberDisplayTrace = _data.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
            _markerZSlotNumber = _data.SafeGet<IIntParameterArray>("MarkerZSlotNumber");
            // Uses the indexer with "as" instead of SafeGet, so this may be null; the null case is
            // checked below and asserted in debug builds.
            _fmtGetPeaks = _data["FmtGetPeaks"] as IBooleanParameter;
            _deltaLimitLine = _data.SafeGet<IEnumParameter>("DeltaLimitLine");
            _deltaLimitLineOnOff = _data.SafeGet<IBooleanParameter>("DeltaToLimitOn");
            _dispLimitLine = _data.SafeGet<IBooleanParameterArray>("LimitDisplay");
            _traceUpper = _data.SafeGet<IListParameterArray>("LimitUpper");
            _traceLower = _data.SafeGet<IListParameterArray>("LimitLower");
            
            var tableState = _data.SafeGet<IBooleanParameter>("PeakTableState");
            var dataChangeHandler = new EventHandler(DoUpdatePeakListOnValueChanged);

            if (_theMeas != null)
            {
                _theMeas.ProcessResultsEvent += dataChangeHandler;
            }
 
            // Each of these sources shares one handler that just rebuilds the peak table.
            _peakTableSort.ValueChanged += dataChangeHandler;
            _peakTableReadout.ValueChanged += dataChangeHandler;
            _dispLineVal[0].ValueChanged += dataChangeHandler;
            tableState.ValueChanged += dataChangeHandler;
            _deltaLimitLine.ValueChanged += dataChangeHandler;
            _deltaLimitLineOnOff.ValueChanged += dataChangeHandler;
            // The upper and lower limit arrays are indexed with the display-limit array's size, so
            // all three hold one entry per limit line.
            for (int i = 0; i < _dispLimitLine.Size; i++)
            {
                _dispLimitLine[i].AfterValueChanged += dataChangeHandler;
                _traceUpper[i].ValueChanged += dataChangeHandler;
                _traceLower[i].ValueChanged += dataChangeHandler;
            }
            if (_fmtGetPeaks != null) _fmtGetPeaks.ValueChanged += dataChangeHandler;
            else Debug.Assert(false);

            // Read once here and used from then on as the fixed number of table rows filled by
            // UpdatePeakList and the cut-off in PruneAndSortPeakList.
            _peakTableSize = (int)_data["PeakTableSize"];

            _psParam.Excursion.ValueChanged += new EventHandler(ExcursionChanged);
            _psParam.ExcursionOn.ValueChanged += new EventHandler(ExcursionOnChanged);
            _psParam.Threshold.ValueChanged += new EventHandler(ThresholdChanged);
            _psParam.ThresholdOn.ValueChanged += new EventHandler(ThresholdOnChanged);
            for (int i = 0; i < _psParam.ContinuousPeak.Size; i++)
            {
                _psParam.ContinuousPeak[i].ValueChanged += new EventHandler(ContPeakChanged);
            }
            _psParam.PeakSearchCriteria.ValueChanged += new EventHandler(PeakSearchCriteriaChanged);
            _engine.PeakSearchComplete += new PkSearchDelegate(ReportPkSearchStatus);

            _peakList = new List<XYPair>();
            _deltaList = new List<XYPair>();


            _peakSearchLimitState = _data.SafeGet<IBooleanParameter>(DisplayLinesNameStrings.PeakSearchLimitState);
            _peakSearchLeft = _data.SafeGet<IDoubleParameter>(DisplayLinesNameStrings.PeakSearchLimitLeft);
            _peakSearchRight = _data.SafeGet<IDoubleParameter>(DisplayLinesNameStrings.PeakSearchLimitRight);
            _startFreq = _data.SafeGet<IFrequencyParameter>("Start Frequency UI");
            _stopFreq = _data.SafeGet<IFrequencyParameter>("Stop Frequency UI");
            _sweepTime = _data.SafeGet<IDoubleParameter>("Sweep Time");
            _sweepPoints = _data.SafeGet<IIntParameter>("Sweep Points");
            _zeroSpan = _data.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
            _trigDelay = _data.SafeGet<ITimeParameter>("Trigger Delay");
            _traceZoom = _data.SafeGet<IBooleanParameter>("TraceZoom");
            _traceZoomState = _data.SafeGet<IBooleanParameter>("TraceZoomState");
            _zoomCF = _data.SafeGet<IFrequencyParameter>("TraceZoomCF");
            _zoomSpan = _data.SafeGet<IFrequencyParameter>("TraceZoomSpan");

            // Start and stop frequency are not subscribed here; PeakSearchLimitStateChanged adds
            // and removes those handlers as the limit search turns on or off.
            _peakSearchLimitState.ValueChanged += new EventHandler(PeakSearchLimitStateChanged);
            _peakSearchLeft.ValueChanged += new EventHandler(PeakSearchRangeChanged);
            _peakSearchRight.ValueChanged += new EventHandler(PeakSearchRangeChanged);
            _trigDelay.ValueChanged += new EventHandler(PeakSearchRangeChanged);
            _zeroSpan.AfterValueChanged += new EventHandler(ZeroSpanAfterValueChanged);

            // Called once so the handler's LO-exclude setting matches the current zero-span state
            // before any change event fires.
            ZeroSpanAfterValueChanged(this, EventArgs.Empty);
        }
        void DoUpdatePeakListOnValueChanged(object sender, EventArgs e)
        {
            UpdatePeakList();
        }
        private void ExcursionChanged(object sender, EventArgs e)
        {
            // The engine object is the lock for every call that changes handler settings.
            lock (_engine)
            {
                _engine.PkSearchHandler.SetExcursion(_psParam.Excursion.Value);
            }
            UpdatePeakList();
        }
        private void ExcursionOnChanged(object sender, EventArgs e)
        {
            lock (_engine)
            {
                _engine.PkSearchHandler.SetExcursionOn(_psParam.ExcursionOn.Value);
            }
            UpdatePeakList();
        }
        private void ThresholdChanged(object sender, EventArgs e)
        {
            lock (_engine)
            {
                _engine.PkSearchHandler.SetThreshold(_psParam.Threshold.Value);
            }
            UpdatePeakList();
        }
        private void ThresholdOnChanged(object sender, EventArgs e)
        {
            lock (_engine)
            {
                _engine.PkSearchHandler.SetThresholdOn(_psParam.ThresholdOn.Value);
            }
            UpdatePeakList();
        }
        private void PeakSearchLimitStateChanged(object sender, EventArgs e)
        {
            // Turning limits on seeds the left and right edges from the current x-axis, then
            // converts them to bin indices.
            bool limitStateOn = _peakSearchLimitState.Value;
            lock (_engine)
            {
                _engine.PkSearchHandler.SetLimitSearchState(limitStateOn);
            }
            if (limitStateOn)
            {
                // While limits are on, start or stop frequency changes must re-run the bin
                // conversion, since it is relative to those frequencies.
                _startFreq.ValueChanged += new EventHandler(PeakSearchRangeChanged);
                _stopFreq.ValueChanged += new EventHandler(PeakSearchRangeChanged);
                // Zero span: the x-axis is time, so the edges become 0 and the sweep time.
                if (_zeroSpan.Value)
                {
                    _peakSearchLeft.Value = 0.0;
                    _peakSearchRight.Value = _sweepTime.Value;
                }
                else if (_traceZoom.Value || _traceZoomState.Value)
                {
                    // Zoomed: edges are centre plus or minus half the span, e.g. CF 1 GHz, span
                    // 200 MHz gives 0.9 GHz to 1.1 GHz.
                    double spanDiv2 = _zoomSpan.Value / 2;
                    _peakSearchLeft.Value = _zoomCF.Value - spanDiv2;
                    _peakSearchRight.Value = _zoomCF.Value + spanDiv2;
                }
                else
                {
                    _peakSearchLeft.Value = _startFreq.Value;
                    _peakSearchRight.Value = _stopFreq.Value;
                }

                // Called directly so the bin range reaches the engine here, not only through the
                // left/right value-change handlers.
                PeakSearchRangeChanged(null, null);
            }
            else
            {
                // Removal with a new delegate works because delegates with the same target and
                // method compare equal.
                _startFreq.ValueChanged -= new EventHandler(PeakSearchRangeChanged);
                _stopFreq.ValueChanged -= new EventHandler(PeakSearchRangeChanged);
                UpdatePeakList();
            }
        }
        /// <summary>
        /// Maps the left/right edges (time or frequency) to point indices, rounding inward and then
        /// stepping one more point inward on each side.
        /// </summary>
        private void PeakSearchRangeChanged(object sender, EventArgs e)
        {
            int start, stop;
            if (_zeroSpan.Value)
            {
                double trigDelay = _trigDelay.Value;
                // Zero span: e.g. left 0, trigger delay 0, sweep time 1 s, 1001 points gives
                // ceil(0)+1 = 1; right 1 s gives floor(1001)-1 = 1000.
                start = (int)Math.Ceiling((_peakSearchLeft.Value - trigDelay) / _sweepTime.Value * _sweepPoints.Value) + 1;
                stop = (int)Math.Floor((_peakSearchRight.Value - trigDelay) / _sweepTime.Value * _sweepPoints.Value) - 1;
            }
            else
            {
                // Frequency: e.g. start 1 GHz, stop 2 GHz, 1001 points, left 1.2 GHz gives
                // ceil(200.2)+1 = 202; right 1.5 GHz gives floor(500.5)-1 = 499.
                start = (int)Math.Ceiling((_peakSearchLeft.Value - _startFreq.Value) / (_stopFreq.Value - _startFreq.Value) * _sweepPoints.Value) + 1;
                stop = (int)Math.Floor((_peakSearchRight.Value - _startFreq.Value) / (_stopFreq.Value - _startFreq.Value) * _sweepPoints.Value) - 1;
            }

            // The edges may be entered in either order, and the inward steps can cross on a narrow
            // range, so the pair is put in ascending order.
            if (start > stop)
            {
                var swapTemp = start;
                start = stop;
                stop = swapTemp;
            }

            lock (_engine)
            {
                _engine.PkSearchHandler.SetLimitSearchStart(start);
                _engine.PkSearchHandler.SetLimitSearchStop(stop);
            }
            UpdatePeakList();
        }
        private void ContPeakChanged(object sender, EventArgs e)
        {
            // Finds which marker's flag raised the event; marker numbers are this index plus one.
            int i = _psParam.ContinuousPeak.FindIndex(sender);
            bool contPeakOn = false;
            
            // Continuous peak stays on in the handler while any marker has it on, not only the one
            // that changed.
            for (int j = 0; j < _psParam.ContinuousPeak.Size; j++)
            {
                if (_psParam.ContinuousPeak[j].Value.Equals(true))
                {
                    contPeakOn = true;
                }
            }
            _engine.PkSearchHandler.ContPeakOn = contPeakOn;

            // Only a marker being turned on becomes the continuous-peak marker and gets an
            // immediate peak search; turning one off leaves the marker number as it was.
            if (_psParam.ContinuousPeak[i].Value.Equals(true))
            {
                _engine.PkSearchHandler.ContPeakMkrNum = i + 1;
                _psParam.DoPeak(i + 1);
            }
        }
        private void PeakSearchCriteriaChanged(object sender, EventArgs e)
        {
            _engine.PkSearchHandler.PeakCriteria = _psParam.PeakSearchCriteria.Value; 
        }
        protected void ZeroSpanAfterValueChanged(object sender, EventArgs e)
        {
            // LO exclusion applies only in the frequency domain, so it is disabled in zero span;
            // null entries in the array are skipped.
            bool loExcludeEnable = !_zeroSpan.Value;
            lock (_engine)
            {
                var limit = _engine.PkSearchHandler.PeakSearchArray.Length;
                for (int i = 0; i < limit; i++)
                {
                    var peakSearch = _engine.PkSearchHandler.PeakSearchArray[i];
                    if (peakSearch != null)
                    {
                        peakSearch.EnableLoExclude = loExcludeEnable;
                    }

                }
            }
        }

        /// <summary>
        /// Callback from the engine after a peak search, with a one-based marker number.
        /// </summary>
        private void ReportPkSearchStatus(bool found, int selectedMarker, PeakSearchType pkType)
        {
            var msgs = InstrumentServiceProvider.GetService<IMessageService>();
            if (found)
            {
                // For these search types, any display-trace entry equal to the zero-based marker
                // gets that marker's z-slot number copied into its trace-marker slot.
                if ((pkType == PeakSearchType.NextLeft) ||
                    (pkType == PeakSearchType.PeakRightDown) ||
                    (pkType == PeakSearchType.PeakLeftDown))
                {
                    int selMkr = selectedMarker - 1;
                    for (int i = 0; i < _traceNumberDisplayTrace.Size; i++)
                    {
                        if (selMkr == _traceNumberDisplayTrace[i].Value)
                        {
                            
                            //Get WfMkr associated with Meas Mkr
                            _traceMarker[_traceNumberDisplayTrace[i].Value].Value = _markerZSlotNumber[selMkr].Value;
                        }
                    }
                }
            }
            else
            {
                var contPeak = _data.SafeGet<IBooleanParameterArray>("ContinuousPeak");
                // Marker 0 is mapped to index 0 so the lookup stays in range instead of giving -1.
                int marker = selectedMarker == 0 ? 0 : selectedMarker - 1;
                if (contPeak[marker].Value)
                {
                    // With continuous peak, the error is posted only when some trace is displayed,
                    // updating and fully valid, and through the non-duplicate call, since
                    // continuous searches report repeatedly.
                    bool maxFound = _engine.UserTraces.Any(i => i.Display && i.Update && i.Result.NumValidPoints == i.Result.NumPoints);
                    if (maxFound)
                    {
                        msgs.PostErrorMsgIfNotDuplicate(GpsaError.NoPeaksFound, "");
                    }
                }
                else
                {
                    // A one-off search that finds nothing always posts the error.
                    msgs.PostErrorMsg(GpsaError.NoPeaksFound, "");
                }
            }
        }

        /// <summary>
        /// Returns the number of peaks now held. When neither the peak table nor FmtGetPeaks is on,
        /// it returns the old count without searching.
        /// </summary>
        public int UpdatePeakList()
        {
            if (!_psParam.PeakTableOn.Value &&
                (_fmtGetPeaks == null || !_fmtGetPeaks.Value))
            {
                return _peakList.Count;
            }

            var selectedTrace = _data.SafeGet<IIntParameter>("SelectedTrace");
            if (selectedTrace == null)
            {
                return 0;
            }

            // SelectedTrace is one-based; the engine's trace list is zero-based.
            UserTrace userTrace = _engine.UserTraces[selectedTrace.Value - 1];
            // The delta limit value is one-based too, e.g. limit 2 reads LimitHandler[1].
            _deltaOn = _deltaLimitLineOnOff.Value && _engine.LimitHandler[(int)_deltaLimitLine.Value - 1].On;

            lock (_syncRoot)
            {
                if (_deltaOn)
                {
                    GetAllPeaks(selectedTrace.Value, _peakList, (int)_deltaLimitLine.Value, _deltaList);
                }
                else
                {
                    GetAllPeaks(selectedTrace.Value, _peakList);
                }
    
                TimeFrequencyUnit unit;

                // Table X values carry the trace's domain unit, so they read as frequency or time.
                if (userTrace.Result.IsFreqDomain)
                {
                    unit = TimeFrequencyUnit.Frequency;
                }
                else
                {
                    unit = TimeFrequencyUnit.Time;
                }
    
                // After this, _peakList holds at most _peakTableSize peaks in the user's sort
                // order; the ref arguments let it replace either list.
                PruneAndSortPeakList(ref _peakList, ref _deltaList, _deltaOn);
    
                // Every row up to the table size is written, so rows past the found peaks are set
                // to NaN and rows from an earlier, longer list are cleared.
                for (int i = 0; i < _peakTableSize; i++)
                {
                    if (i < _peakList.Count)
                    {
                        XYPair peak = _peakList[i];
                        _psParam.PeakListX[i].InternalUnit = unit;
                        _psParam.PeakListX[i].Value = peak.X;
                        _psParam.PeakListY[i].Value = peak.Y;
                        if (_deltaOn)
                        {
                            XYPair delta = _deltaList[i];
                            _psParam.PeakListDelta[i].Value = delta.Y;
                        }
                        else
                        {
                            // Delta column is NaN when delta-to-limit is off.
                            _psParam.PeakListDelta[i].Value = Double.NaN;;

                        }
                    }
                    else
                    {
                        _psParam.PeakListX[i].Value = Double.NaN;
                        _psParam.PeakListY[i].Value = Double.NaN;
                        _psParam.PeakListDelta[i].Value = Double.NaN;
                    }
                }
            }
    
            return _peakList.Count;
        }
    
        /// <summary>
        /// Clears the caller's list, then lets the handler fill it with peaks of the one-based
        /// trace.
        /// </summary>
        public void GetAllPeaks(int traceNum, List<XYPair> pkList)
        {
            UserTrace t = _engine.UserTraces[traceNum - 1];

            pkList.RemoveRange(0, pkList.Count);
            _engine.PkSearchHandler.GetTracePeaks(pkList, t);
        }
    
        /// <summary>
        /// Same as above, also filling deltaList against the one-based limit line.
        /// </summary>
        public void GetAllPeaks(int traceNum, List<XYPair> pkList, int limitNum, List<XYPair> deltaList)
        {
            pkList.Clear();
            deltaList.Clear();
            UserTrace t = _engine.UserTraces[traceNum - 1];
            Limit l = _engine.LimitHandler[limitNum - 1];

            _engine.PkSearchHandler.GetTracePeaks(pkList, t, deltaList, l);
        }
    
        /// <summary>
        /// Prunes peaks only, with no delta list to keep in step.
        /// </summary>
        public void PrunePeaks(List<XYPair> pkList)
        {
            PrunePeaks(pkList, null);
        }
        public void PrunePeaks(List<XYPair> pkList, List<XYPair> deltaList)
        {
            if (pkList.Count <= 0)
            {
                return;
            }
    
            // Delta entries are removed in step only when a non-empty delta list was passed.
            bool dlistOn = ((deltaList != null) && (deltaList.Count > 0));
    
            if (!_peakTableReadout.Value.Equals(PkTblReadoutType.All))
            {
                if (_dispLineState[0].Value.Equals(true))
                {
                    XYPair pk;
                    int peakCount = pkList.Count;
                    if (_peakTableReadout.Value.Equals(PkTblReadoutType.AboveDL))
                    {
                        // Walks backward so removals do not shift entries not yet checked.
                        for (int m = peakCount - 1; m >= 0; m--)
                        {
                            pk = pkList[m];
                            // AboveDL removes peaks strictly below the line: with the line at -50
                            // dBm, -40 dBm is kept and -60 dBm removed.
                            if (pk.Y < _dispLineVal[0].Value)
                            {
                                pkList.Remove(pk);
                                if (dlistOn)
                                {
                                    // Deltas are matched to the removed peak by equal X, so every
                                    // delta at that X is removed.
                                    deltaList.RemoveAll(d => ((d.X == pk.X)));
                                }
                            }
                        }
                    }
                    else if (_peakTableReadout.Value.Equals(PkTblReadoutType.BelowDL))
                    {
                        for (int m = peakCount - 1; m >= 0; m--)
                        {
                            pk = pkList[m];
                            // BelowDL removes peaks at or above the line, so a peak exactly on the
                            // line counts as above it.
                            if (pk.Y >= _dispLineVal[0].Value)
                            {
                                pkList.Remove(pk);
                                if (dlistOn)
                                {
                                    deltaList.RemoveAll(d => ((d.X == pk.X)));
                                }
                            }
                        }
                    }
                }
            }
        }
    
        /// <summary>
        /// Prunes, keeps the highest peaks up to the table size, then applies the user's table
        /// sort.
        /// </summary>
        public void PruneAndSortPeakList(
            ref List<XYPair> peaks,
            ref List<XYPair> deltas,
            bool deltaOn)
        {
            PrunePeaks(peaks, deltas);
            // Ascending sort by amplitude, reversed to descending, so truncation keeps the highest
            // peaks.
            peaks.Sort(new XYPair.SortByY());
            peaks.Reverse();
            int numPeaks = peaks.Count;
            // E.g. table size 10 and 14 peaks: the 4 lowest are dropped.
            if (numPeaks > _peakTableSize)
            {
                if (deltaOn)
                {
                    // Deltas are reordered to match the sorted peaks before truncation, so the
                    // same rows are removed from both lists.
                    deltas = PeakTableStateHelpers.LinkSortedLists(peaks, deltas);
                    deltas.RemoveRange(_peakTableSize, numPeaks - _peakTableSize);
                }
                peaks.RemoveRange(_peakTableSize, numPeaks - _peakTableSize);
            }
    
            // Final order follows the PeakSort setting; deltas are passed too so they can follow
            // the peaks.
            PeakTableStateHelpers.Sort(ref peaks, ref deltas, _peakTableSort.Value, deltaOn);
        }

    }
}
