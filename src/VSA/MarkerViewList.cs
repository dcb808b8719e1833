/*
 * Keeps the marker views of one VSA measurement and connects entries of the measurement's data
 * dictionary to handlers that act on those views. These entries cover the selected marker,
 * all-off, couple, peak moves and marker-to-frequency actions. The abstract base holds the shared
 * state (measurement, marker array, flags). Subclasses fill the array with form or WPF marker
 * views and supply the selection display, the couple links between trace controls and the
 * peak-move actions. Action handlers receive 1-based marker numbers and subtract one to index the
 * array. While the measurement is in a change group without force change, couple and selection
 * changes are held back and later applied by RestoreIfValueChange.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Graph.DrawEngine;
using TallalorTrace;

namespace BriroDor.Measurements.VSA {
    #region MarkerViewListBase
    /// <summary>
    /// The base constructor leaves _meas and _markers null, so each derived constructor must assign
    /// both before ConnectEvents, the indexer or Length is used.
    /// </summary>
    public abstract class MarkerViewListBase : IMarkerViewList {
        #region Definitions
        /// <summary>
        /// Supplies the DataDictionary read by every handler, plus the Markers and Traces
        /// collections that the coupling code walks.
        /// </summary>
        protected IVsaMeasurementBase _meas = null;
        /// <summary>
        /// Marker views indexed from 0, while dictionary actions and SelectedMarkerValue count from
        /// 1.
        /// </summary>
        protected IMarkerView[] _markers = null;

        // Flags
        private bool _isValueChange = false;
        /// <summary>
        /// Cached copy of the MarkerCouple parameter; only RefreshCouple updates it, so it can lag
        /// the parameter while changes are deferred.
        /// </summary>
        private bool _isCouple = false;
        /// <summary>
        /// True only while AllOffMarkers runs; a try/finally resets it, so marker views switched
        /// off during that call can tell where the change came from.
        /// </summary>
        private bool _isAllOffMarkers = false;
        /// <summary>
        /// Same pattern as _isAllOffMarkers, but set only during the WPF subclass's ZeroDelta
        /// handler.
        /// </summary>
        protected bool _isZeroDelta = false;
        /// <summary>
        /// Prevents the same handlers from being subscribed twice or unsubscribed when never added.
        /// </summary>
        protected bool _eventsConnected = false;
        #endregion // Definitions

        #region Construction
        /// <summary>
        /// Ignores both arguments; derived constructors store the measurement and build the marker
        /// array themselves.
        /// </summary>
        public MarkerViewListBase(IVsaMeasurementBase app, int count) {
        }
        #endregion // Construction

        #region Public Functions
        public bool IsZeroDelta {
            get { return _isZeroDelta; }
        }

        #region GpsaEvents
        /// <summary>
        /// Each lookup is cast with `as` and used directly, so every key must exist with the
        /// expected parameter or action type, or a NullReferenceException follows.
        /// </summary>
        public virtual void ConnectEvents() {
            if (_eventsConnected) {
                return;
            }
            // Set before subscribing, so a second call returns early even if a later subscription
            // throws.
            _eventsConnected = true;

            (_meas.DataDictionary[NameStringMarker.SelectedMarker] as IParameter).ValueChanged += SelectedMarker_ValueChanged;
            (_meas.DataDictionary[NameStringMarker.AllOffMarker] as VsaImmediateAction).OnAction += AllOffMarkers;
            (_meas.DataDictionary[NameStringMarker.MarkerCouple] as IParameter).ValueChanged += MarkerCouple_ValueChanged;
            (_meas.DataDictionary[NameStringMarker.MarkerMovePeak] as VsaImmediateActionInt).OnAction += MarkerMovePeak_OnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerMoveHigher] as VsaImmediateActionInt).OnAction += MarkerMoveHigher_OnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerMoveLower] as VsaImmediateActionInt).OnAction += MarkerMoveLower_OnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerMoveLeft] as VsaImmediateActionInt).OnAction += MarkerMoveLeft_OnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerMoveRight] as VsaImmediateActionInt).OnAction += MarkerMoveRight_OnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerMoveMin] as VsaImmediateActionInt).OnAction += MarkerMoveMinimum_OnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerToCF] as VsaImmediateActionInt).OnAction += MarkerToCFOnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerToRef] as VsaImmediateActionInt).OnAction += MarkerToRefOnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerToCFStep] as VsaImmediateActionInt).OnAction += MarkerToCFStepOnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerToStart] as VsaImmediateActionInt).OnAction += MarkerToStartOnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerToStop] as VsaImmediateActionInt).OnAction += MarkerToStopOnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerDeltaToCF] as VsaImmediateActionInt).OnAction += MarkerDeltaToCFOnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerDeltaToSpan] as VsaImmediateActionInt).OnAction += MarkerDeltaToSpanOnAction;
            // Runs after the dictionary handlers; the WPF subclass overrides it with an empty body
            // and connects marker events through ConnectTraceEventsWpf instead.
            ConnectTraceEvents();
        }

        /// <summary>
        /// Lets every marker view subscribe to its own events; needs _markers filled first.
        /// </summary>
        protected virtual void ConnectTraceEvents() {
            for (int i = 0; i < _markers.Length; i++) {
                this[i].ConnectEvents();
            }
        }

        /// <summary>
        /// Removes exactly the handlers ConnectEvents added, guarded by the same flag so it is
        /// harmless when nothing is connected.
        /// </summary>
        public virtual void DisconnectEvents() {
            if (!_eventsConnected) {
                return;
            }
            _eventsConnected = false;

            (_meas.DataDictionary[NameStringMarker.SelectedMarker] as IParameter).ValueChanged -= SelectedMarker_ValueChanged;
            (_meas.DataDictionary[NameStringMarker.AllOffMarker] as VsaImmediateAction).OnAction -= AllOffMarkers;
            (_meas.DataDictionary[NameStringMarker.MarkerCouple] as IParameter).ValueChanged -= MarkerCouple_ValueChanged;
            (_meas.DataDictionary[NameStringMarker.MarkerMovePeak] as VsaImmediateActionInt).OnAction -= MarkerMovePeak_OnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerMoveHigher] as VsaImmediateActionInt).OnAction -= MarkerMoveHigher_OnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerMoveLower] as VsaImmediateActionInt).OnAction -= MarkerMoveLower_OnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerMoveLeft] as VsaImmediateActionInt).OnAction -= MarkerMoveLeft_OnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerMoveRight] as VsaImmediateActionInt).OnAction -= MarkerMoveRight_OnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerMoveMin] as VsaImmediateActionInt).OnAction -= MarkerMoveMinimum_OnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerToCF] as VsaImmediateActionInt).OnAction -= MarkerToCFOnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerToRef] as VsaImmediateActionInt).OnAction -= MarkerToRefOnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerToCFStep] as VsaImmediateActionInt).OnAction -= MarkerToCFStepOnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerToStart] as VsaImmediateActionInt).OnAction -= MarkerToStartOnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerToStop] as VsaImmediateActionInt).OnAction -= MarkerToStopOnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerDeltaToCF] as VsaImmediateActionInt).OnAction -= MarkerDeltaToCFOnAction;
            (_meas.DataDictionary[NameStringMarker.MarkerDeltaToSpan] as VsaImmediateActionInt).OnAction -= MarkerDeltaToSpanOnAction;
            // Overridden as empty in the WPF subclass, which leaves per-marker events attached.
            DisconnectTraceEvents();
        }

        protected virtual void DisconnectTraceEvents() {
            for (int i = 0; i < _markers.Length; i++) {
                this[i].DisconnectEvents();
            }
        }
        #endregion // GpsaEvents

        #region Properties
        public bool IsAllOffMarkers {
            get { return _isAllOffMarkers; }
        }

        /// <summary>
        /// Index is 0-based; out-of-range values throw from the array access.
        /// </summary>
        public IMarkerView this[int inx] {
            get { return _markers[inx]; }
        }

        /// <summary>
        /// Casts the array to the generic interface so enumeration yields IMarkerView.
        /// </summary>
        public System.Collections.Generic.IEnumerator<IMarkerView> GetEnumerator() {
            return ((System.Collections.Generic.IEnumerable<IMarkerView>)_markers).GetEnumerator();
        }

        public int Length {
            get { return _markers.Length; }
        }

        public bool IsCouple {
            get { return _isCouple; }
        }

        /// <summary>
        /// This getter has a side effect: in a change group without force change it records the
        /// pending change in _isValueChange and returns false, so the caller skips the work until
        /// RestoreIfValueChange.
        /// </summary>
        private bool CanValueChange {
            get {
                if (_meas.IsChangeGroup && !_meas.IsForceChange) {
                    _isValueChange = true;
                    return false;
                }
                return true;
            }
        }
        #endregion // Properties

        // call this function when the measurement is ready to propagate local value to the upper level
        // call by VSA measurement for normal mode, SpecAnDataProcessing for ProcessFreeze 
        #region Functions for Couple
        public void RestoreIfValueChange() {
            // Each marker first restores its own pending change; the list-level restore runs only
            // when a couple or selection change was deferred.
            for (int i = 0; i < Length; i++) {
                this[i].RestoreIfValueChange();
            }
            if (!_isValueChange) {
                return;
            }
            Restore();
        }

        /// <summary>
        /// Reapplies both selection and couple state, because _isValueChange does not record which
        /// of the two was deferred.
        /// </summary>
        private void Restore() {
            _isValueChange = false;
            UpdateMarkers();
            RefreshCouple();
        }

        /// <summary>
        /// Forwards to each marker so it can recompute its position.
        /// </summary>
        public void RefreshMarkerPosition() {
            for (int i = 0; i < Length; i++) {
                this[i].RefreshMarkerPosition();
            }
        }

        /// <summary>
        /// Each marker stores its current values as CoupleX and CoupleZ; CoupleUpdate later moves
        /// coupled markers relative to these saved values.
        /// </summary>
        public void CoupleSave() {
            for (int i = 0; i < Length; i++) {
                this[i].CoupleSave();
            }
        }

        #region Get Next Markers
        // iMkr: Starting index
        // Return: Index of next marker (Index0 based).  If no one found, return the value less then zero
        public int CoupleNextMarkerOnTrace(int iTrc, int iMkr) {
            // The search starts after iMkr, so passing -1 searches from marker 0; e.g. iMkr 1
            // checks indexes 2, 3 and so on.
            iMkr++;
            for (; iMkr < _meas.Markers.Length; iMkr++) {
                IMarkerView view = _meas.Markers[iMkr];
                // A marker qualifies only if it is visible, coupling is on, its mode is not Fixed,
                // it is not tracking a peak and it sits on trace iTrc. It reads _meas.Markers
                // rather than this list's own array.
                if (view.IsVisible && _meas.Markers.IsCouple && view.ModeValue != MarkerMode.Fixed && !view.IsTrackPeak && view.Trace.Index0 == iTrc) {
                    return iMkr; // base zero
                }
            }
            return -1;
        }
        #endregion // Get Next Markers

        /// <summary>
        /// Counting is on if any marker has IsCount set. The result is written to the measurement
        /// state and the measurement restarted, but only when _meas is a VsaMeasurementBase.
        /// </summary>
        public void CountUpdate() {
            Boolean countOn = false;

            for (int i = 0; i < Length; i++) {
                if (this[i].IsCount) {
                    countOn = true;
                }
            }

            if (_meas is VsaMeasurementBase) {
                VsaMeasurementBase vsaMeas = _meas as VsaMeasurementBase;
                vsaMeas.Measurement.State.SetMarkItem("CounterOn", true, countOn); ;
                vsaMeas.AbortAndRestart();
            }
        }

        /// <summary>
        /// Moves every coupled marker by the same amount as marker iMkrChg moved since CoupleSave.
        /// On each trace, the first coupled marker is placed at the target position and the others
        /// keep their saved offset from it.
        /// </summary>
        public void CoupleUpdate(int iMkrChg, bool forceRefresh = false) {
            IMarkerView mkrChg = _meas.Markers[iMkrChg];
            // If the changed marker no longer takes part in coupling, only the display links
            // between trace controls are rebuilt.
            if (!mkrChg.IsVisible || !_meas.Markers.IsCouple || mkrChg.ModeValue == MarkerMode.Fixed) { // check if the trace is still active
                CoupleLinkUpdate();
                return;
            }

            // The first coupled marker on the changed marker's trace acts as the reference
            // position for all traces.
            int iMkr = CoupleNextMarkerOnTrace(mkrChg.Trace.Index0, -1);
            if (iMkr < 0) { // this trace removed from graph
                CoupleLinkUpdate();
                return;
            }

            // Units are uppercased so later comparisons ignore case.
            string xUnits = mkrChg.RawXUnit.ToUpper();
            string zUnits = mkrChg.RawZUnit.ToUpper();
            // X is converted to an absolute value here, and each target marker converts it back
            // with its own XAbsToRel.
            double absX = mkrChg.XRelToAbs(mkrChg.RawX);
            double coldZ = mkrChg.RawZ;

            // When the changed marker is not the first on its trace, its movement is moved onto
            // the reference marker. Example: changed CoupleX 1.4, absX 1.5 gives dx 0.1; reference
            // CoupleX 1.0 gives target 1.1.
            if (iMkr != iMkrChg) {
                IMarkerView view;
                view = _meas.Markers[iMkr];
                double dx = absX - mkrChg.CoupleX;
                double dz = coldZ - mkrChg.CoupleZ;
                absX = view.CoupleX + dx;
                coldZ = view.CoupleZ + dz;
            }

            bool changed = false;
            // For each trace, the first coupled marker gets the target values; each later marker
            // adds its saved offset from that first one. Example: first CoupleX 1.0, second 1.3,
            // target 1.1 gives the second 1.4.
            for (int iTrc = 0; iTrc <= _meas.Traces.Length; iTrc++) {
                iMkr = CoupleNextMarkerOnTrace(iTrc, -1);
                if (iMkr >= 0) {
                    IMarkerView mkr = _meas.Markers[iMkr];
                    int iNext = iMkr;
                    while (iNext >= 0) {
                        IMarkerView view = _meas.Markers[iNext];
                        // The changed marker is skipped because it already holds its new value.
                        if (iNext != iMkrChg) {
                            bool refresh = false;
                            double nextX = absX;
                            double nextZ = coldZ;
                            if (iNext != iMkr) {
                                double dx = view.CoupleX - mkr.CoupleX;
                                double dz = view.CoupleZ - mkr.CoupleZ;
                                nextX += dx;
                                nextZ += dz;
                            }

                            // Values are written by matching units: a matching Z unit takes the Z
                            // value, else a Z unit equal to the X unit takes the converted X
                            // value.
                            if (zUnits.Length > 0 && zUnits == view.RawZUnit.ToUpper()) {
                                view.RawZ = nextZ;
                                changed = true;
                                refresh = true;
                            }
                            else if (xUnits.Length > 0 && xUnits == view.RawZUnit.ToUpper()) {
                                view.RawZ = view.XAbsToRel(nextX);
                                changed = true;
                                refresh = true;
                            }

                            // X is written when X units match; if instead the marker's X unit
                            // equals the changed marker's Z unit, the Z value is written to X.
                            if (xUnits.Length > 0 && xUnits == view.RawXUnit.ToUpper()) {
                                view.RawX = view.XAbsToRel(nextX);
                                changed = true;
                                refresh = true;
                            }
                            else if (zUnits.Length > 0 && zUnits == view.RawXUnit.ToUpper()) {
                                view.RawX = nextZ;
                                changed = true;
                                refresh = true;
                            }

                            // Redraws a marker immediately only when the caller asked for it and
                            // some value was written to it.
                            if (refresh && forceRefresh) {
                                view.Refresh();
                            }
                        }
                        // Continues with the next coupled marker on the same trace after iNext,
                        // ending when -1 comes back.
                        iNext = CoupleNextMarkerOnTrace(iTrc, iNext);
                    }
                }
            }

            // Links are rebuilt on every path; MarkerChanged on the source marker fires only if
            // some other marker was written.
            CoupleLinkUpdate();
            if (changed) {
                this[iMkrChg].MarkerChanged();
            }
        }

        /// <summary>
        /// Reloads the couple flag and, when coupling is on and a visible marker is selected, lines
        /// the other markers up with it. SelectedMarkerValue 0 gives iMkr -1 and returns early.
        /// </summary>
        private void RefreshCouple() {
            _isCouple = (_meas.DataDictionary[NameStringMarker.MarkerCouple] as IBooleanParameter).Value;
            if (!IsCouple) {
                return;
            }

            int iMkr = SelectedMarkerValue - 1;
            if (iMkr < 0) {
                return;
            }
            if (!this[iMkr].IsVisible) {
                return;
            }

            CoupleUpdate(iMkr);
        }
        #endregion // Functions for Couple
        
        /// <summary>
        /// Forwards the trace number to every marker, which decides whether it applies.
        /// </summary>
        public void UpdateMarkerPosition(int iTrace1) {
            for (int i = 0; i < Length; i++) {
                this[i].UpdateMarkerPosition(iTrace1);
            }
        }

        /// <summary>
        /// foreach casts each element to MarkerViewBase; only markers whose TraceNumValue equals
        /// trcIdx1 refresh their units.
        /// </summary>
        public void UpdateUnits(int trcIdx1) {
            foreach (MarkerViewBase mk in _markers) {
                if (mk.TraceNumValue == trcIdx1) {
                    mk.UpdateUnits();
                }
            }
        }

        /// <summary>
        /// Resets the selection to marker 1 and switches every marker not already Off to Off. The
        /// flag stays set throughout, and the finally block clears it even if a mode setter throws.
        /// </summary>
        private void AllOffMarkers() {
            _isAllOffMarkers = true;
            try {
                IIntParameter selectedMkr = _meas.DataDictionary[NameStringMarker.SelectedMarker] as IIntParameter;
                if (selectedMkr != null) {
                    selectedMkr.Value = 1;
                }

                for (int i = 0; i < Length; i++) {
                    if (this[i].ModeValue != MarkerMode.Off) {
                        this[i].ModeValue = MarkerMode.Off;
                    }
                }
            }
            finally {
                _isAllOffMarkers = false;
            }
        }

        #region Action GpsaEvents
        /// <summary>
        /// 1-based number held in the dictionary; 0 is treated as no selection by RefreshCouple and
        /// UpdateMarkers.
        /// </summary>
        public int SelectedMarkerValue {
            get { return (_meas.DataDictionary[NameStringMarker.SelectedMarker] as IIntParameter).Value; }
            set { (_meas.DataDictionary[NameStringMarker.SelectedMarker] as IIntParameter).Value = value; }
        }

        /// <summary>
        /// Deferred through CanValueChange while a change group is open; RestoreIfValueChange
        /// applies it later.
        /// </summary>
        private void MarkerCouple_ValueChanged(object sender, EventArgs e) {
            if (!CanValueChange) {
                return;
            }
            RefreshCouple();
        }

        /// <summary>
        /// Deferred the same way; RestoreIfValueChange later reapplies the selection through
        /// Restore.
        /// </summary>
        private void SelectedMarker_ValueChanged(object sender, EventArgs e) {
            if (!CanValueChange) {
                return;
            }
            UpdateMarkers();
        }

        /// <summary>
        /// index is 1-based. The center key defaults to the input center, and LTE subclasses
        /// replace it with "CarrierRefFreq".
        /// </summary>
        protected virtual void MarkerToCFOnAction(int index) {
            IFrequencyParameter inputCenter = _meas.DataDictionary[_inputCenterKey] as IFrequencyParameter;
            if (inputCenter != null) {
                inputCenter.Value = this[index - 1].XData;
            }
        }

        /// <summary>
        /// The marker's trace number, 1-based, comes from the MarkerTraceNum array. Example: index
        /// 2 on trace 3 writes marker 1's Y into trcYRef[2].
        /// </summary>
        protected virtual void MarkerToRefOnAction(int index) {
            IDoubleParameterArray trcYRef = _meas.DataDictionary[NameStringTrace.YRefLevel] as IDoubleParameterArray;
            IIntParameterArray mkrTrcNum = _meas.DataDictionary[NameStringMarker.MarkerTraceNum] as IIntParameterArray;
            if (trcYRef != null && mkrTrcNum != null) {
                trcYRef[mkrTrcNum[index - 1].Value - 1].Value = this[index - 1].Y;
            }
        }

        /// <summary>
        /// Writes the marker's X data into the center step; nothing happens if the entry is absent
        /// or of another type.
        /// </summary>
        protected virtual void MarkerToCFStepOnAction(int index) {
            IFrequencyParameter inputCFStep = _meas.DataDictionary[NameStringMeas.InputCenterStep] as IFrequencyParameter;
            if (inputCFStep != null) {
                inputCFStep.Value = this[index - 1].XData;
            }
        }

        /// <summary>
        /// Sets the start frequency to the marker's X data when that parameter exists.
        /// </summary>
        protected virtual void MarkerToStartOnAction(int index) {
            IFrequencyParameter inputStart = _meas.DataDictionary[NameStringNewMeas.StartFrequency] as IFrequencyParameter;
            if (inputStart != null) {
                inputStart.Value = this[index - 1].XData;
            }
        }

        /// <summary>
        /// Sets the stop frequency to the marker's X data when that parameter exists.
        /// </summary>
        protected virtual void MarkerToStopOnAction(int index) {
            IFrequencyParameter inputStop = _meas.DataDictionary[NameStringNewMeas.StopFrequency] as IFrequencyParameter;
            if (inputStop != null) {
                inputStop.Value = this[index - 1].XData;
            }
        }

        /// <summary>
        /// Center is the midpoint of the marker and its reference marker. Example: 1.0 and 1.2 give
        /// 1.1. MkrRef must be non-null.
        /// </summary>
        protected virtual void MarkerDeltaToCFOnAction(int index) {
            IMarkerView view = this[index - 1];
            IMarkerView mkrRef = view.MkrRef;
            double centerFreq = (view.X + mkrRef.X) / 2;
            IFrequencyParameter inputCenter = _meas.DataDictionary[_inputCenterKey] as IFrequencyParameter;
            if (inputCenter != null) {
                inputCenter.Value = centerFreq;
            }
        }

        /// <summary>
        /// Span is the absolute distance between the two markers, center their midpoint. Example:
        /// 1.2 and 1.0 give span 0.2 and center 1.1. Both are written only if both parameters
        /// exist, span first.
        /// </summary>
        protected virtual void MarkerDeltaToSpanOnAction(int index) {
            IMarkerView view = this[index - 1];
            IMarkerView mkrRef = view.MkrRef;
            double center = (view.X + mkrRef.X) / 2;
            double span = Math.Abs(view.X - mkrRef.X);
            IFrequencyParameter inputSpan = _meas.DataDictionary[NameStringMeas.InputSpan] as IFrequencyParameter;
            IFrequencyParameter inputCenter = _meas.DataDictionary[_inputCenterKey] as IFrequencyParameter;
            if (inputCenter != null && inputSpan != null) {
                inputSpan.Value = span;
                inputCenter.Value = center;
            }
        }
        #endregion // Action GpsaEvents
        #endregion // Public Functions

        /// <summary>
        /// Rebuilds the links between trace controls that let coupled markers move together on
        /// screen.
        /// </summary>
        protected abstract void CoupleLinkUpdate();
        /// <summary>
        /// Pushes the selected marker into the marker views and trace controls.
        /// </summary>
        protected abstract void UpdateMarkers();
        /// <summary>
        /// Dictionary key used by the marker-to-center actions; subclasses may change it in their
        /// constructor.
        /// </summary>
        protected string _inputCenterKey = NameStringMeas.InputCenter;

        #region Held for Marker* Immediate Actions
        /// <summary>
        /// Peak-move handlers receive the 1-based marker number; each subclass calls MoveTo with
        /// its own drawing engine's move type.
        /// </summary>
        protected abstract void MarkerMovePeak_OnAction(int inx);
        protected abstract void MarkerMoveHigher_OnAction(int inx);
        protected abstract void MarkerMoveLower_OnAction(int inx);
        protected abstract void MarkerMoveLeft_OnAction(int inx);
        protected abstract void MarkerMoveRight_OnAction(int inx);
        protected abstract void MarkerMoveMinimum_OnAction(int inx);
        #endregion // Held for Marker* Immediate Actions
    }
    #endregion // MarkerViewListBase

    #region MarkerViewListForm
    /// <summary>
    /// Fills the list with one MarkerViewForm per slot and connects events at once.
    /// </summary>
    public class MarkerViewListForm : MarkerViewListBase {
        public MarkerViewListForm(IVsaMeasurementBase app, int count)
            : base(app, count) {
            _meas = app;
            _markers = new MarkerViewForm[count];
            for (int i = 0; i < Length; i++) {
                _markers[i] = new MarkerViewForm(_meas, i);
            }
            // Called only after the array is filled, because ConnectTraceEvents walks every
            // marker.
            ConnectEvents();
        }

        #region GraphEvents
        /// <summary>
        /// Only the selected marker is flagged; a selection of 0 gives -1, so none is. The same
        /// 0-based index becomes the active marker in every trace control.
        /// </summary>
        protected override void UpdateMarkers() {
            int selectedMarker1 = SelectedMarkerValue;
            int selectedMarker0 = selectedMarker1 - 1;
            for (int i = 0; i < Length; i++) {
                this[i].IsSelected = (i == selectedMarker0);
            }

            for (int iTrc = 0; iTrc < _meas.Traces.Length; iTrc++) {
                (_meas.Traces[iTrc] as TraceViewForm).ControlForm.CMarkers.Active = selectedMarker0;
            }
        }

        /// <summary>
        /// Clears every link, then when coupled joins the trace controls in a ring: each links to
        /// the previous one and trace 0 links to the last. Example with three traces: 1 to 0, 2 to
        /// 1, 0 to 2.
        /// </summary>
        protected override void CoupleLinkUpdate() {
            for (int iTrc = 0; iTrc < _meas.Traces.Length; iTrc++) {
                (_meas.Traces[iTrc] as TraceViewForm).ControlForm.MarkerLink = null;
            }

            if (IsCouple) {
                IMarkerLink prevTrm = null;
                for (int iTrc = 0; iTrc < _meas.Traces.Length; iTrc++) {
                    ITraceView trc = _meas.Traces[iTrc];
                    (trc as TraceViewForm).ControlForm.MarkerLink = prevTrm;
                    prevTrm = (trc as TraceViewForm).ControlForm;
                }
                (_meas.Traces[0] as TraceViewForm).ControlForm.MarkerLink = prevTrm;
            }
        }
        #endregion // GraphEvents

        #region Action Public Functions
        /// <summary>
        /// inx is 1-based, so marker 1 is this[0].
        /// </summary>
        protected override void MarkerMovePeak_OnAction(int inx) {
            this[inx - 1].MoveTo(MkrMoveType.Peak);
        }

        protected override void MarkerMoveHigher_OnAction(int inx) {
            this[inx - 1].MoveTo(MkrMoveType.NextPeakHigher);
        }

        protected override void MarkerMoveLower_OnAction(int inx) {
            this[inx - 1].MoveTo(MkrMoveType.NextPeakLower);
        }

        protected override void MarkerMoveLeft_OnAction(int inx) {
            this[inx - 1].MoveTo(MkrMoveType.NextPeakLeft);
        }

        protected override void MarkerMoveRight_OnAction(int inx) {
            this[inx - 1].MoveTo(MkrMoveType.NextPeakRight);
        }

        protected override void MarkerMoveMinimum_OnAction(int inx) {
            this[inx - 1].MoveTo(MkrMoveType.Minimum);
        }
        #endregion // Action Public Functions
    }
    #endregion // MarkerViewListForm

    #region LteMarkerViewListForm
    /// <summary>
    /// Same as the form list, except marker-to-center actions write "CarrierRefFreq"; the key is
    /// set after the base constructor has already connected events.
    /// </summary>
    public class LteMarkerViewListForm : MarkerViewListForm {
        public LteMarkerViewListForm(IVsaMeasurementBase app, int count)
            : base(app, count) {
            _inputCenterKey = "CarrierRefFreq";
        }
    }
    #endregion // LteMarkerViewListForm

    #region LteMarkerViewListWpf
    /// <summary>
    /// Builds one MarkerViewWpf per slot. The constructor does not call ConnectEvents, and
    /// per-marker events are connected only through ConnectTraceEventsWpf.
    /// </summary>
    public class LteMarkerViewListWpf : MarkerViewListBase {
        public LteMarkerViewListWpf(IVsaMeasurementBase app, int count) 
            : base(app, count) {
                _inputCenterKey = "CarrierRefFreq";
            _meas = app;
            _markers = new MarkerViewWpf[count];
            for (int i = 0; i < Length; i++) {
                _markers[i] = new MarkerViewWpf(_meas, i);
            }
        }

        /// <summary>
        /// Adds the zero-delta action to the base subscriptions.
        /// </summary>
        public override void ConnectEvents() {
            base.ConnectEvents();
            (_meas.DataDictionary[NameStringMarker.ZeroDeltaMarker] as VsaImmediateAction).OnAction += ZeroDelta;
        }

        /// <summary>
        /// Removes the zero-delta action after the base handlers.
        /// </summary>
        public override void DisconnectEvents() {
            base.DisconnectEvents();
            (_meas.DataDictionary[NameStringMarker.ZeroDeltaMarker] as VsaImmediateAction).OnAction -= ZeroDelta;
        }

        /// <summary>
        /// Switches the selected marker to Delta mode unless it already is. The flag stays set for
        /// the duration, and the finally block clears it even on the early return.
        /// </summary>
        private void ZeroDelta() {
            _isZeroDelta = true;
            try {
                IIntParameter selectedMkr = _meas.DataDictionary[NameStringMarker.SelectedMarker] as IIntParameter;
                // SelectedMarker is 1-based. A value of 0 means no marker is selected.
                int index = selectedMkr.Value - 1;
                if (index < 0) {
                    return;
                }
                if (this[index].ModeValue != MarkerMode.Delta) {
                    this[index].ModeValue = MarkerMode.Delta;
                }
            }
            finally {
                _isZeroDelta = false;
            }
        }

        /// <summary>
        /// The empty override means ConnectEvents leaves marker events unconnected.
        /// </summary>
        protected override void ConnectTraceEvents() {
            // We have to connect when traces are ready
        }

        /// <summary>
        /// Connects events for every marker view.
        /// </summary>
        public void ConnectTraceEventsWpf(int index = -1) {
            for (int i = 0; i < _markers.Length; i++) {
                this[i].ConnectEvents();
            }
        }

        /// <summary>
        /// The empty override means DisconnectEvents leaves marker events attached.
        /// </summary>
        protected override void DisconnectTraceEvents() {
            // We can not disconnect once our traces are gone, so better keep it connect
        }

        /// <summary>
        /// Disconnects events for every marker view.
        /// </summary>
        public void DisconnectTraceEventsWpf(int index = -1) {
            for (int i = 0; i < _markers.Length; i++) {
                this[i].DisconnectEvents();
            }
        }

        #region GraphEvents
        /// <summary>
        /// Same selection logic as the form list, but only traces with IsConnectedWithCtrl get the
        /// active marker set.
        /// </summary>
        protected override void UpdateMarkers() {
            int selectedMarker1 = SelectedMarkerValue;
            int selectedMarker0 = selectedMarker1 - 1;
            for (int i = 0; i < Length; i++) {
                this[i].IsSelected = (i == selectedMarker0);
            }

            //  WPF specific
            for (int iTrc = 0; iTrc < _meas.Traces.Length; iTrc++) {
                TraceViewWpf trc = _meas.Traces[iTrc] as TraceViewWpf;
                if (trc.IsConnectedWithCtrl) {
                    trc.ControlWpf.CMarkers.Active = selectedMarker0;
                }
            }
        }

        /// <summary>
        /// Builds the ring only among traces connected to a control. Example: traces 0 and 2
        /// connected, 1 not: 2 links to 0 and 0 links to 2. Trace 0 closes the ring only if it is
        /// connected.
        /// </summary>
        protected override void CoupleLinkUpdate() {
            //  WPF specific
            for (int iTrc = 0; iTrc < _meas.Traces.Length; iTrc++) {
                TraceViewWpf trc = _meas.Traces[iTrc] as TraceViewWpf;
                if (trc.IsConnectedWithCtrl) {
                    (_meas.Traces[iTrc] as TraceViewWpf).ControlWpf.MarkerLink = null;
                }
            }

            if (IsCouple) {
                TallalorTrace.IMarkerLink prevTrm = null;
                //  WPF specific
                for (int iTrc = 0; iTrc < _meas.Traces.Length; iTrc++) {
                    TraceViewWpf trc = _meas.Traces[iTrc] as TraceViewWpf;
                    if (trc.IsConnectedWithCtrl) {
                        (trc as TraceViewWpf).ControlWpf.MarkerLink = prevTrm;
                        prevTrm = (trc as TraceViewWpf).ControlWpf;
                    }
                }

                //  WPF specific
                TraceViewWpf twpf = _meas.Traces[0] as TraceViewWpf;
                if (twpf.IsConnectedWithCtrl) {
                    (_meas.Traces[0] as TraceViewWpf).ControlWpf.MarkerLink = prevTrm;
                }
            }
        }
        #endregion GraphEvents

        #region Action Public Functions
        /// <summary>
        /// Uses the WPF drawing engine's move type; inx is 1-based.
        /// </summary>
        protected override void MarkerMovePeak_OnAction(int inx) {
            this[inx - 1].MoveTo(BriroDor.Graph.DrawEngine.Wpf.MkrMoveType.Peak);
        }

        protected override void MarkerMoveHigher_OnAction(int inx) {
            this[inx - 1].MoveTo(BriroDor.Graph.DrawEngine.Wpf.MkrMoveType.NextPeakHigher);
        }

        protected override void MarkerMoveLower_OnAction(int inx) {
            this[inx - 1].MoveTo(BriroDor.Graph.DrawEngine.Wpf.MkrMoveType.NextPeakLower);
        }

        protected override void MarkerMoveLeft_OnAction(int inx) {
            this[inx - 1].MoveTo(BriroDor.Graph.DrawEngine.Wpf.MkrMoveType.NextPeakLeft);
        }

        protected override void MarkerMoveRight_OnAction(int inx) {
            this[inx - 1].MoveTo(BriroDor.Graph.DrawEngine.Wpf.MkrMoveType.NextPeakRight);
        }

        protected override void MarkerMoveMinimum_OnAction(int inx) {
            this[inx - 1].MoveTo(BriroDor.Graph.DrawEngine.Wpf.MkrMoveType.Minimum);
        }
        #endregion // Action Public Functions
    }
    #endregion // LteMarkerViewListWpf
}
