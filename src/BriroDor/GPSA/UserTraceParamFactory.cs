/*
 * Builds the full set of per-trace settings for a measurement and exposes them over SCPI. The
 * settings cover trace types, update and display flags, view/blank and math, stored-trace position
 * and time readouts, normalization, zoom and diagnostic limits. The constructor reads the trace
 * counts from the shared state dictionary and splits the traces into a leading block of spectrum
 * traces and a trailing block of Pvt traces. That split decides the defaults, which settings start
 * disabled, and whether the trigger-coupling and capture-maximum parameters exist at all. Every
 * parameter is created in the constructor, which ends by calling ConnectScpi to bind the finished
 * fields to command and query paths. The nested providers turn knob and step-key input on time
 * readouts into moves of a trace-position parameter, and they keep the smoothing point count odd.
 */
using System;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Application;
using BriroDor.AppCommon;
using Keysight.SA.AppCommon;
using System.Collections;
using BriroDor.Measurements.Rtsa;
using Keysight.Ccl.Api.UI;

namespace BriroDor.GPSA
{
    /// <summary>
    /// The user trace factory contains all the trace state for the current measurement.
    /// </summary>
    internal class UserTraceParamFactory : BriroDor.Application.StateFactoryBase
    {

        #region Private Member Constants
        /// <summary>
        /// Used only in the constructor, to test whether the engine is an RTSA engine; that choice
        /// selects which platform database entry supplies the default maximum storage width.
        /// </summary>
        private GpsaEngine _engine;
        /// <summary>
        /// Shared state dictionary passed in by the caller. The constructor reads trace counts,
        /// point counts, the Y axis unit and the impedance from it, and
        /// SetNumOfTracesToBeStoredToMax looks parameters up in it by key each time the
        /// capture-maximum action fires.
        /// </summary>
        private BriroDor.InstInterfaces.IDataDictionary _state;
        private IIntParameter _selectTrace;
        private IIntParameter _selectDisplayTrace;
        private IIntParameter _numberOfTraces;
        private IIntParameter _maxStorageWidth;
        private IEnumParameterArray _traceResultTypes;
        private IEnumParameterArray _traceTypes;
        private IBooleanParameterArray _traceUpdates;
        private IBooleanParameterArray _traceDisplays;
        private IEnumParameterArray _traceViewBlank;
        private ImmediateAction _clearAllTraces;
        private ImmediateAction _presetAllTraces;
        private ImmediateAction _clearTrace;
        private IBooleanParameter _clearedTrace;
        private IBooleanParameter _clearTraceHistory;
        private ImmediateAction _loadTrace;
        /// <summary>
        /// One list entry per trace, with save/recall type Array, so a recall restores the whole
        /// array rather than single elements.
        /// </summary>
        private IListParameterArray _traceResults = null;
        private IEnumParameter _copyFromTrace;
        private IEnumParameter _copyToTrace;
        private ImmediateAction _traceCopy;
        private ImmediateAction _traceExchange;
        /// <summary>
        /// One Spectrum buffer per trace. Spectrum traces are sized from the sweep point count and
        /// Pvt traces from the Pvt point count. Both counts are read once in the constructor, so
        /// later point-count changes are not applied here.
        /// </summary>
        private ISpectrum[] _traceResultsNew = null;
        private Spectrum _openCalcTrace = new Spectrum(1);
        private Spectrum _shortCalcTrace = new Spectrum(1);
        private Measurements.GPSAMeasurement _gpsaMeas;
        private IBooleanParameter _dirtyMarker;
        private IIntParameter _dirtyTrace;
        private IIntParameter _dirtyInactiveTrace;
        private IBooleanParameterArray _beenActive;
        private ImmediateAction _traceSmooth;
        private IIntParameter _traceSmoothPts;
        private IIntParameter _traceMarker;
        private ITimeParameter _traceMarkerTimeQuery;
        private ITimeParameter _traceMarkerTimeUI;
        private IIntParameter _traceMarkerPgram;
        private ITimeParameter _traceMarkerTimeUIPgram;
        private IIntParameter _traceMarkerRtPgram;
        private ITimeParameter _traceMarkerTimeUIRtPgram;
        private IIntParameter _traceMarkerRt;
        private ITimeParameter _traceMarkerTimeUIRt;
        private IIntParameter _traceNumberDisplayTrace;
        /// <summary>
        /// Per-trace counterparts of the single position and time parameters above: element i of
        /// each time array is bound to element i of _traceMarkers.
        /// </summary>
        private IIntParameterArray _traceMarkers;
        private ITimeParameterArray _traceMarkerTimeQueries;
        private ITimeParameterArray _traceMarkerTimeUIs;
        private IIntParameterArray _traceNumberDisplayTraces;
        private IIntParameter _traceStorageDepth;
        private IIntParameter _limitTraceStorageUpdate;
        private DoubleParameterArray _displayTrace;
        private DoubleParameterArray _displayTraceMin;
        private DoubleParameterArray _displayTraceMax;
        private IBooleanParameter _coupleTrigToNumTraces;
        private ImmediateAction _maxCaptureTraces;
        private IDoubleParameter _minTraceValue;
        private IDoubleParameter _maxTraceValue;
        private IBooleanParameter _traceClear;
        /// <summary>
        /// Total trace count taken from NUM_TRACES. Every per-trace array is sized to it, and it is
        /// written into the SCPI base path in ConnectScpi.
        /// </summary>
        private int _maxNumTraces;
        /// <summary>
        /// Spectrum traces occupy indices 0 to this count minus 1. When the state has no
        /// NUM_SPECTRUM_TRACES entry, every trace counts as a spectrum trace.
        /// </summary>
        private int _numOfSpectrumTraces;
        /// <summary>
        /// Number of traces after the spectrum block. When it is zero, the trigger coupling
        /// parameter and the capture-maximum action are never created, and ConnectScpi skips them.
        /// </summary>
        private int _numOfPvtTraces;
        private IEnumParameterArray _mathType;
        private IEnumParameterArray _mathOperand1;
        private IEnumParameterArray _mathOperand2;
        private IRelativeAmplitudeParameterArray _mathLogOffset;
        private IAmplitudeParameterArray _mathLogReference;
        private IEnumParameterArray _traceModes;
        private IBooleanParameter _normState;
        private IRelativeAmplitudeParameter _normRefLvl;
        private IIntParameter _normRefPos;
        /// <summary>
        /// Zoom values that follow the spectrogram data, one element per trace; their Ui
        /// counterparts are declared below.
        /// </summary>
        private DoubleParameterArray _zoomBottom;
        private DoubleParameterArray _zoomLeft;
        private DoubleParameterArray _zoomRight;
        private DoubleParameterArray _zoomSlices;
        private BooleanParameterArray _zoomState;
        private DoubleParameterArray _zoomBottomUi;
        private DoubleParameterArray _zoomTopUi;
        private DoubleParameterArray _zoomLeftUi;
        private DoubleParameterArray _zoomRightUi;
        private BooleanParameterArray _zoomMonitorXUi;
        private BooleanParameterArray _zoomMonitorYUi;


        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="state">State dictionary</param>
        public UserTraceParamFactory(GpsaEngine engine, BriroDor.Measurements.GPSAMeasurement gpsaMeas, BriroDor.InstInterfaces.IDataDictionary state)
            : base("UserTraceGroup")
        {
            // The platform database is only read near the end of the constructor, for the storage
            // width and the storage-update limit, and both entries are unboxed with an int cast.
            Hashtable platformDBase = state.SafeGet<Hashtable>("PlatformDatabase");
            _maxNumTraces = (int)state["NUM_TRACES"];
            // Example: with NUM_TRACES 8 and NUM_SPECTRUM_TRACES 6, traces 0 to 5 are spectrum
            // traces, and 6 and 7 form the Pvt block, so _numOfPvtTraces is 2. Without the second
            // key, all 8 are spectrum traces and the Pvt count is 0.
            _numOfSpectrumTraces = (state.Contains("NUM_SPECTRUM_TRACES") ? (int)state["NUM_SPECTRUM_TRACES"] : _maxNumTraces);
            _numOfPvtTraces = _maxNumTraces - _numOfSpectrumTraces;
            _state = state;
            _gpsaMeas = gpsaMeas;
            _engine = engine;
            // Decided by the runtime type of the engine; it only changes which platform database
            // key feeds _maxStorageWidth.
            bool isRtsa = _engine is BriroDor.Measurements.Rtsa.RtsaEngine;


            // Number of traces SCPI form.
            _numberOfTraces = new IntParameter();
            _numberOfTraces.Key = "NumberOfTraces";
            // Holds the trace count as its value rather than as a default, and has save/recall
            // type None.
            _numberOfTraces.Value = _maxNumTraces;
            _numberOfTraces.SaveRecallType = SaveRecallEntryType.None;

            // Selected Trace
            _selectTrace = new IntParameter();
            _selectTrace.DefaultValue = 1;
            // The selected trace is 1-based: its range runs from 1 to the trace count. The
            // display-trace index parameters further down are 0-based instead.
            _selectTrace.MaxValue = _maxNumTraces;
            _selectTrace.MinValue = 1;
            _selectTrace.Key = "SelectedTrace";

            // Selected one of 8 traces for display readbacks
            _selectDisplayTrace = new IntParameter();
            _selectDisplayTrace.Key = "SelectedTraceDisplayOnly";
            _selectDisplayTrace.DefaultValue = 1;
            _selectDisplayTrace.Value = 1;
            // Unlike the diagnostic flags below, this readback selector is saved and recalled with
            // save/recall type ClassType.
            _selectDisplayTrace.SaveRecallType = SaveRecallEntryType.ClassType;

            // Trace result types.
            EnumMemberInfoHashtable traceResMembers = new EnumMemberInfoHashtable();
            traceResMembers.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(TraceResultType.Result, true));
            traceResMembers.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(TraceResultType.Storage, true));
            _traceResultTypes = new EnumParameterArray<TraceResultType>(traceResMembers, true);
            _traceResultTypes.Size = _maxNumTraces;
            _traceResultTypes.Key = "TraceResultType";
            // Spectrum traces default to Result and the Pvt block to Storage. With 8 traces and 6
            // spectrum traces, indices 6 and 7 default to Storage. ConnectScpi only exposes this
            // array as a query when a Pvt block exists.
            for (int i = 0; i < _numOfSpectrumTraces; i++)
            {
                _traceResultTypes[i].DefaultValue = TraceResultType.Result;
            }
            for (int i = _numOfSpectrumTraces; i < _maxNumTraces; i++)
            {
                _traceResultTypes[i].DefaultValue = TraceResultType.Storage;
            }

            // Trace types.
            EnumMemberInfoHashtable traceTypeMembers = new EnumMemberInfoHashtable();
            traceTypeMembers.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(TraceType.write, true));
            traceTypeMembers.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(TraceType.maxhold, true));
            traceTypeMembers.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(TraceType.minhold, true));
            traceTypeMembers.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(TraceType.average, true));

            _traceTypes = new EnumParameterArray<TraceType>(traceTypeMembers, true);
            _traceTypes.Size = _maxNumTraces;
            _traceTypes.Key = "Trace Type";
            for (int i = 0; i < _traceTypes.Size; i++)
            {
                _traceTypes[i].DefaultValue = TraceType.write;
                // Each element gets its own member table, built from the whole TraceType enum, in
                // place of the four-member table passed to the array. Because every trace holds a
                // separate instance, changing one trace's member info does not touch another
                // trace.
                EnumMemberInfoHashtable members = new EnumMemberInfoHashtable(typeof(TraceType), null);
                _traceTypes[i].Members = members;
            }

            // Trace state arrays.
            _traceUpdates = new BooleanParameterArray();
            // Only trace 0 updates by default; every other trace starts with updating off.
            _traceUpdates.Size = _maxNumTraces;
            _traceUpdates.Key = "Trace Update";
            _traceUpdates[0].DefaultValue = true;
            for (int i = 1; i < _traceUpdates.Size; i++)
            {
                _traceUpdates[i].DefaultValue = false;
            }

            _traceDisplays = new BooleanParameterArray();
            _traceDisplays.Size = _maxNumTraces;
            _traceDisplays.Key = "Trace Display";
            // Only trace 0 is displayed by default, apart from the Pvt case that follows.
            _traceDisplays[0].DefaultValue = true;
            for (int i = 1; i < _traceDisplays.Size; i++)
            {
                _traceDisplays[i].DefaultValue = false;
            }
            // When a Pvt block exists, its first trace is displayed too, so each block starts with
            // one visible trace. With 6 spectrum traces, that is index 6.
            if (_numOfPvtTraces > 0 )
            {
                _traceDisplays[_numOfSpectrumTraces].DefaultValue = true;
            }

            EnumMemberInfoHashtable traceViewBlankMembers = new EnumMemberInfoHashtable();
            traceViewBlankMembers.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(TraceViewBlank.Blank, true));
            traceViewBlankMembers.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(TraceViewBlank.View, true));
            traceViewBlankMembers.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(TraceViewBlank.Math, true));
            traceViewBlankMembers.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(TraceViewBlank.Norm, true));

            _traceViewBlank = new EnumParameterArray<TraceViewBlank>(traceViewBlankMembers, true);
            _traceViewBlank.Size = _maxNumTraces;
            _traceViewBlank.Key = "TraceViewBlank";
            for (int i = 0; i < _traceViewBlank.Size; i++)
            {
                _traceViewBlank[i].DefaultValue = TraceViewBlank.Blank;
            }
            // This runs after the loop so that only the first trace defaults to View and every
            // other trace defaults to Blank.
            _traceViewBlank[0].DefaultValue = TraceViewBlank.View;

            // Clear all traces.
            _clearAllTraces = new ImmediateAction();
            _clearAllTraces.IsArray = true;
            // Immediate actions are registered in this factory's DataDictionary under fixed keys.
            // ConnectScpi adds ClearAllTraces and PresetAllTraces a second time under m_ prefixed
            // keys.
            this.DataDictionary.Add("ClearAllTraces", _clearAllTraces);

            // Clear a trace.
            _clearTrace = new ImmediateAction();
            _clearTrace.IsArray = true;
            this.DataDictionary.Add("ClearTrace", _clearTrace);

            // Preset traces.
            _presetAllTraces = new ImmediateAction();
            _presetAllTraces.IsArray = true;
            this.DataDictionary.Add("PresetAllTraces", _presetAllTraces);

            // File "trace load" state.
            _loadTrace = new ImmediateAction();
            _loadTrace.IsArray = true;
            this.DataDictionary.Add("LoadTrace", _loadTrace);

            // Sized to the trace count; the per-trace Spectrum buffers below are kept separately
            // in _traceResultsNew.
            _traceResults = new ListParameterArray();
            _traceResults.Key = "TraceResults";
            _traceResults.Size = _maxNumTraces;
            _traceResults.SaveRecallType = SaveRecallEntryType.Array;

            IIntParameter ip = _state.SafeGet<IIntParameter>("Sweep Points");
            // When there is no PvtPoints entry, the sweep point parameter is used instead, so the
            // Pvt buffers then match the spectrum buffers in size.
            IIntParameter ipPvt = (_state.Contains("PvtPoints") ? _state.SafeGet<IIntParameter>("PvtPoints") : ip);
            _traceResultsNew = new ISpectrum[_maxNumTraces];
            for (int i = 0; i < _numOfSpectrumTraces; i++)
            {
                // Each buffer takes the point count current at construction, for example 1001
                // points if Sweep Points holds 1001 at that moment.
                _traceResultsNew[i] = new Spectrum(ip.Value);
                _traceResultsNew[i].AlwaysReallocOnResize = false;
            }
            if (_numOfPvtTraces > 0 )
            {
                for (int i = _numOfSpectrumTraces; i < _maxNumTraces; i++)
                {
                    _traceResultsNew[i] = new Spectrum(ipPvt.Value);
                    _traceResultsNew[i].AlwaysReallocOnResize = false;
                }
            }

            EnumMemberInfoHashtable traceModeMembers = new EnumMemberInfoHashtable();
            traceModeMembers.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(TraceMode.Unknown, true));
            traceModeMembers.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(TraceMode.NormalRealTime, true));
            traceModeMembers.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(TraceMode.GatedRealTime, true));
            traceModeMembers.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(TraceMode.SingleSweep, true));
            traceModeMembers.Add(BriroDor.Utils.EnumUtils.CreateEnumMemberInfo(TraceMode.ContinuousSweep, true));

            _traceModes = new EnumParameterArray<TraceMode>(traceModeMembers, true);
            _traceModes.Size = _maxNumTraces;
            _traceModes.Key = "TraceMode";
            // Trace 0 defaults to Unknown and the remaining traces to ContinuousSweep.
            _traceModes[0].DefaultValue = TraceMode.Unknown;
            for (int i = 1; i < _traceModes.Size; i++)
            {
                _traceModes[i].DefaultValue = TraceMode.ContinuousSweep;
                // Pvt-block indices start disabled and carry the unsupported-SCPI message as their
                // disabled error, so only spectrum traces offer a mode.
                if (i >= _numOfSpectrumTraces)
                {
                    _traceModes[i].DefaultEnableState = false;
                    _traceModes[i].Enabled = false;
                    _traceModes[i].DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.UnsupportedSCPICommand);
                }
            }

            _copyFromTrace = new EnumParameter<WhichTrace>(true, null);
            _copyFromTrace.Key = "CopyFromTrace";
            _copyFromTrace.DefaultValue = WhichTrace.Trace1;
            _copyToTrace = new EnumParameter<WhichTrace>(true, null);
            _copyToTrace.Key = "CopyToTrace";
            // With more than one trace, the copy destination defaults to the second trace so that
            // source and destination differ. With a single trace, both default to Trace1.
            if (_maxNumTraces > 1)
            {
                _copyToTrace.DefaultValue = WhichTrace.Trace2;
            }
            else
            {
                _copyToTrace.DefaultValue = WhichTrace.Trace1;
            }
            _traceCopy = new ImmediateAction();
            _traceCopy.IsArray = true;
            // Copy and exchange are array actions registered under fixed keys. The source and
            // destination they act on come from _copyFromTrace and _copyToTrace.
            this.DataDictionary.Add("TraceCopy", _traceCopy);
            _traceExchange = new ImmediateAction();
            _traceExchange.IsArray = true;
            this.DataDictionary.Add("TraceExchange", _traceExchange);

            _mathType = EnumParameterArray<TraceMathMode>.EasyCreateEnumParameterArray(TraceMathMode.None, true);
            _mathType.Key = "TraceMathType";
            _mathType.Size = _maxNumTraces;

            // Trace math is only offered on spectrum traces: each Pvt-block element starts
            // disabled with the unsupported-SCPI message.
            for (int i =_numOfSpectrumTraces; i < _maxNumTraces; i++)
            {
                _mathType[i].DefaultEnableState = false;
                _mathType[i].Enabled = false;
                _mathType[i].DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.UnsupportedSCPICommand);
            }

            // Both operand arrays start with every element at Trace1. They are only customised
            // below when there is more than one trace.
            _mathOperand1 = EnumParameterArray<WhichTrace>.EasyCreateEnumParameterArray(WhichTrace.Trace1, true);
            _mathOperand1.Key = "TraceMathOp1";
            _mathOperand1.Size = _maxNumTraces;
            _mathOperand2 = EnumParameterArray<WhichTrace>.EasyCreateEnumParameterArray(WhichTrace.Trace1, true);
            _mathOperand2.Key = "TraceMathOp2";
            _mathOperand2.Size = _maxNumTraces;

            // Set default operand values
            if (_maxNumTraces > 1)
            {
                // Shared error text for the disabled operand entries, fetched once outside the
                // loop.
                string disabledMessage = ApplicationResourceHelper.GetMessage(CommonResources.TraceMathInvalidTrace);
                for (int i = 0; i < _maxNumTraces; i++)
                {
                    // Operand defaults are the two traces before trace i. First def1 = i - 2 and
                    // def2 = i - 1. A negative value is wrapped by adding the spectrum count for
                    // spectrum traces, or the total count otherwise. The result is then capped at
                    // 5. Example with 8 traces, 6 of them spectrum: trace 0 gets 4 and 5, trace 1
                    // gets 5 and 0, trace 3 gets 1 and 2, and trace 7 gets 5 and 6, capped to 5
                    // and 5.
                    int def1 = i - 2;
                    int def2 = i - 1;
                    if(def1 < 0)
                    {
                        def1 = (i < _numOfSpectrumTraces ? def1 + _numOfSpectrumTraces : def1 + _maxNumTraces);
                    }
                    if (def2 < 0)
                    {
                        def2 = (i < _numOfSpectrumTraces ? def2 + _numOfSpectrumTraces : def2 + _maxNumTraces);
                    }
                    int max = 5;
                    _mathOperand1[i].DefaultValue = (WhichTrace)Math.Min(def1, max);
                    // Value is set together with DefaultValue so that each operand holds its
                    // default right away, not only after a preset.
                    _mathOperand1[i].Value = _mathOperand1[i].DefaultValue;
                    _mathOperand2[i].DefaultValue = (WhichTrace)Math.Min(def2, max);
                    _mathOperand2[i].Value = _mathOperand2[i].DefaultValue;
                    // The member whose value equals trace i is disabled, so trace i cannot pick
                    // itself as an operand. One table instance is shared by both operands of trace
                    // i, while each trace gets a fresh table.
                    WhichTrace whichTrace = (WhichTrace)i;
                    EnumMemberInfoHashtable whichTraceMembers = new EnumMemberInfoHashtable(typeof(WhichTrace), null);
                    EnumMemberInfo whichTraceInfo = whichTraceMembers[whichTrace];
                    whichTraceInfo.DefaultEnableState = whichTraceInfo.Enabled = false;
                    whichTraceInfo.DisabledErrorMessage = disabledMessage;
                    _mathOperand1[i].Members = whichTraceMembers;
                    _mathOperand2[i].Members = whichTraceMembers;
                }
            }

            _mathLogOffset = new RelativeAmplitudeParameterArray();
            _mathLogOffset.Key = "TraceMathOffset";
            _mathLogOffset.Size = _maxNumTraces;
            // Each trace's log offset starts at 0 dB, with a 1 dB step key, a 0.01 dB knob
            // increment and 24 knob ticks per revolution.
            for (int i = 0; i < _maxNumTraces; i++)
            {
                IRelativeAmplitudeParameter traceMathLogOffset = _mathLogOffset[i];
                traceMathLogOffset.DisplayName = "Log Offset";
                traceMathLogOffset.Value = 0;
                traceMathLogOffset.FormatString = "{0:F2} dB";
                traceMathLogOffset.StepProvider = new BriroDor.Measurements.ConstantStepProvider(1);
                traceMathLogOffset.RpgProvider = new BriroDor.Measurements.ConstantStepProvider(0.01);
                traceMathLogOffset.RpgTicksPerRevolution = 24;
            }

            _mathLogReference = new AmplitudeParameterArray();
            _mathLogReference.Key = "TraceMathReference";
            _mathLogReference.Size = _maxNumTraces;
            for (int i = 0; i < _maxNumTraces; i++)
            {
                IAmplitudeParameter traceMathLogReference = _mathLogReference[i];
                traceMathLogReference.DisplayName = "Log Diff";
                traceMathLogReference.Value = 0;
                // Shown with two fixed decimals, matching the {0:F2} format that follows.
                traceMathLogReference.Accuracy = AccuracyFactory.Fixed(2);
                traceMathLogReference.FormatString = "{0:F2} dBm";
                traceMathLogReference.StepProvider = new BriroDor.Measurements.ConstantStepProvider(1);
                traceMathLogReference.RpgProvider = new BriroDor.Measurements.ConstantStepProvider(0.01);
                traceMathLogReference.RpgTicksPerRevolution = 24;
                // Every trace's reference uses the same Y axis unit and impedance parameter
                // instances from the shared state, so a unit change there applies to all traces at
                // once.
                traceMathLogReference.AmplitudeUnit = _state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                traceMathLogReference.Impedance = _state.SafeGet<IImpedanceParameter>("Impedance");
            }


            // Diagnostic flag exposed read-only as DIAGnostic:DMARKer, with save/recall type None.
            _dirtyMarker = new BooleanParameter();
            _dirtyMarker.DefaultValue = false;
            _dirtyMarker.Key = "DirtyMarker";
            _dirtyMarker.Value = false;
            _dirtyMarker.SaveRecallType = SaveRecallEntryType.None;

            // NOTE: this is for inactive trace. not to be called "active".
            _dirtyInactiveTrace = new IntParameter();
            _dirtyInactiveTrace.DefaultValue = 0;
            _dirtyInactiveTrace.Key = "DirtyInactiveTrace";
            _dirtyInactiveTrace.Value = 0;
            _dirtyInactiveTrace.SaveRecallType = SaveRecallEntryType.None;

            _dirtyTrace = new IntParameter();
            _dirtyTrace.Key = "DirtyTrace";
            // 1-based like SelectedTrace, with a range of 1 to the trace count and save/recall
            // type None.
            _dirtyTrace.Value = 1;
            _dirtyTrace.DefaultValue = 1;
            _dirtyTrace.MinValue = 1;
            _dirtyTrace.MaxValue = _maxNumTraces;
            _dirtyTrace.SaveRecallType = SaveRecallEntryType.None;


            // One false-by-default flag per trace, with save/recall type None.
            _beenActive = new BooleanParameterArray();
            _beenActive.Size = _maxNumTraces;
            _beenActive.Key = "TraceBeenActive";
            _beenActive.SaveRecallType = SaveRecallEntryType.None;
            for (int i = 0; i < _beenActive.Size; i++)
            {
                _beenActive[i].DefaultValue = false;
            }

            // trace_smooth
            _traceSmooth = new ImmediateAction();
            // Added to the shared state rather than to this factory's DataDictionary. ConnectScpi
            // later also adds it to DataDictionary as m_traceSmooth.
            _state.Add("TraceSmooth", _traceSmooth);
            _traceSmooth.IsArray = true;

            _traceSmoothPts = new IntParameter();
            _traceSmoothPts.Key = "SmoothPoints";
            // The default is 11 and the range is 3 to 1001. The quantizer and stepper keep the
            // value odd: a typed 10 becomes 11, and one step from 11 gives 13 or 9.
            _traceSmoothPts.DefaultValue = 11;
            _traceSmoothPts.MaxValue = 1001;
            _traceSmoothPts.MinValue = 3;
            _traceSmoothPts.EntryQuantizer = new SmoothPointsQuantizer();
            _traceSmoothPts.RpgProvider = new SmoothPointsStepper();
            _traceSmoothPts.StepProvider = new SmoothPointsStepper();

            _traceStorageDepth = new IntParameter();
            _traceStorageDepth.Key = "TraceStorageDepth";
            // The default depth of 1000 is copied below into the MaxValue of every trace-position
            // parameter at the moment each one is built.
            _traceStorageDepth.DefaultValue = 1000;
            _traceStorageDepth.Value = _traceStorageDepth.DefaultValue;

            // rPGMinValue and rPGMaxValue serve as increment sizes: 1 for the knob provider and 10
            // for the step-key provider of each position parameter. They also set the scaling
            // passed to LinearPositionSequenceProvider.
            int rPGMinValue = 1;
            int rPGMaxValue = 10;
            int minValue = 15;          // 1E-15 s = 1 fsec
            int maxValue = 99;

            _traceMarker = new IntParameter();
            _traceMarker.Key = "TraceMarker";
            _traceMarker.DisplayName = "Display Trace";
            _traceMarker.DefaultValue = 0;
            _traceMarker.Value = _traceMarker.DefaultValue;
            _traceMarker.MaxValue = _traceStorageDepth.Value;
            // This position parameter allows 0, while the three view-specific position parameters
            // below start their range at 1.
            _traceMarker.MinValue = 0;
            _traceMarker.RpgProvider = new LinearSequenceProvider(rPGMinValue);
            // The position's providers must be assigned before its time parameter is built.
            // LinearPositionSequenceProvider copies the position's StepProvider or RpgProvider
            // reference in its own constructor and would otherwise capture whatever was set
            // before.
            _traceMarker.StepProvider = new LinearSequenceProvider(rPGMaxValue);

            _traceMarkerTimeQuery = new TimeParameter();
            _traceMarkerTimeQuery.Key = "TraceMarkerTimeQuery";
            _traceMarkerTimeQuery.DefaultValue = 0;
            _traceMarkerTimeQuery.Value = 0;
            // The time readout is unbounded in both directions and accepts NaN.
            _traceMarkerTimeQuery.MaxValue = Double.PositiveInfinity;
            _traceMarkerTimeQuery.MinValue = Double.NegativeInfinity;
            _traceMarkerTimeQuery.NanAllowed = true;
            _traceMarkerTimeQuery.DefaultEnableState = true;
            _traceMarkerTimeQuery.Enabled = _traceMarkerTimeQuery.DefaultEnableState;
            _traceMarkerTimeQuery.Precision = new Precision(minValue, maxValue);

            _traceMarkerTimeUI = new TimeParameter();
            _traceMarkerTimeUI.Key = "TraceMarkerTimeUI";
            _traceMarkerTimeUI.DisplayName = "Display Trace Time";
            _traceMarkerTimeUI.FormatString = "{0:A15}s";
            _traceMarkerTimeUI.DefaultValue = 0;
            _traceMarkerTimeUI.Value = 0;
            _traceMarkerTimeUI.MaxValue = Double.PositiveInfinity;
            _traceMarkerTimeUI.MinValue = Double.NegativeInfinity;
            _traceMarkerTimeUI.NanAllowed = true;
            _traceMarkerTimeUI.DefaultEnableState = true;
            _traceMarkerTimeUI.Enabled = _traceMarkerTimeUI.DefaultEnableState;
            _traceMarkerTimeUI.Precision = new Precision(minValue, maxValue);
            // Step keys on the time readout move the trace position instead of the time: stepValue
            // 10 divided by the position step 10 gives 1 position step per key press. The knob
            // provider below gives 1 divided by 1, so 1 position knob step per tick.
            _traceMarkerTimeUI.StepProvider = new LinearPositionSequenceProvider(
                                                                            _traceMarker, Convert.ToDouble(rPGMaxValue),
                                                                            _traceMarkerTimeUI, 10, true);
            _traceMarkerTimeUI.RpgProvider = new LinearPositionSequenceProvider(
                                                                            _traceMarker, Convert.ToDouble(rPGMinValue),
                                                                            _traceMarkerTimeUI, 1, false);
            _traceMarkerTimeUI.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.PeaksErrorNoRisingSlope);

            // The same position and time pairing is repeated for three further views. ConnectScpi
            // registers them to windows 9, 10 and 11, and each time parameter's providers are
            // bound to its own position parameter.
            _traceMarkerPgram = new IntParameter();
            _traceMarkerPgram.Key = "TraceMarkerPgram";
            _traceMarkerPgram.DisplayName = "Display Trace";
            _traceMarkerPgram.DefaultValue = 0;
            _traceMarkerPgram.Value = _traceMarkerPgram.DefaultValue;
            _traceMarkerPgram.MaxValue = _traceStorageDepth.Value;
            _traceMarkerPgram.MinValue = 1;
            _traceMarkerPgram.RpgProvider = new LinearSequenceProvider(rPGMinValue);
            _traceMarkerPgram.StepProvider = new LinearSequenceProvider(rPGMaxValue);

            _traceMarkerTimeUIPgram = new TimeParameter();
            _traceMarkerTimeUIPgram.Key = "TraceMarkerTimeUIPgram";
            _traceMarkerTimeUIPgram.DisplayName = "Display Trace Time";
            _traceMarkerTimeUIPgram.FormatString = "{0:A15}s";
            _traceMarkerTimeUIPgram.DefaultValue = 0;
            _traceMarkerTimeUIPgram.Value = 0;
            _traceMarkerTimeUIPgram.MaxValue = Double.PositiveInfinity;
            _traceMarkerTimeUIPgram.MinValue = Double.NegativeInfinity;
            _traceMarkerTimeUIPgram.NanAllowed = true;
            _traceMarkerTimeUIPgram.DefaultEnableState = true;
            _traceMarkerTimeUIPgram.Enabled = _traceMarkerTimeUIPgram.DefaultEnableState;
            _traceMarkerTimeUIPgram.Precision = new Precision(minValue, maxValue);
            _traceMarkerTimeUIPgram.StepProvider = new LinearPositionSequenceProvider(
                                                                            _traceMarkerPgram, Convert.ToDouble(rPGMaxValue),
                                                                            _traceMarkerTimeUIPgram, 10, true);
            _traceMarkerTimeUIPgram.RpgProvider = new LinearPositionSequenceProvider(
                                                                            _traceMarkerPgram, Convert.ToDouble(rPGMinValue),
                                                                            _traceMarkerTimeUIPgram, 1, false);
            _traceMarkerTimeUIPgram.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.PeaksErrorNoRisingSlope);

            _traceMarkerRtPgram = new IntParameter();
            _traceMarkerRtPgram.Key = "TraceMarkerRtPgram";
            _traceMarkerRtPgram.DisplayName = "Display Trace";
            _traceMarkerRtPgram.DefaultValue = 0;
            _traceMarkerRtPgram.Value = _traceMarkerRtPgram.DefaultValue;
            _traceMarkerRtPgram.MaxValue = _traceStorageDepth.Value;
            _traceMarkerRtPgram.MinValue = 1;
            _traceMarkerRtPgram.RpgProvider = new LinearSequenceProvider(rPGMinValue);
            _traceMarkerRtPgram.StepProvider = new LinearSequenceProvider(rPGMaxValue);

            _traceMarkerTimeUIRtPgram = new TimeParameter();
            _traceMarkerTimeUIRtPgram.Key = "TraceMarkerTimeUIRtPgram";
            _traceMarkerTimeUIRtPgram.DisplayName = "Display Trace Time";
            _traceMarkerTimeUIRtPgram.FormatString = "{0:A15}s";
            _traceMarkerTimeUIRtPgram.DefaultValue = 0;
            _traceMarkerTimeUIRtPgram.Value = 0;
            _traceMarkerTimeUIRtPgram.MaxValue = Double.PositiveInfinity;
            _traceMarkerTimeUIRtPgram.MinValue = Double.NegativeInfinity;
            _traceMarkerTimeUIRtPgram.NanAllowed = true;
            _traceMarkerTimeUIRtPgram.DefaultEnableState = true;
            _traceMarkerTimeUIRtPgram.Enabled = _traceMarkerTimeUIRtPgram.DefaultEnableState;
            _traceMarkerTimeUIRtPgram.Precision = new Precision(minValue, maxValue);
            _traceMarkerTimeUIRtPgram.StepProvider = new LinearPositionSequenceProvider(
                                                                            _traceMarkerRtPgram, Convert.ToDouble(rPGMaxValue),
                                                                            _traceMarkerTimeUIRtPgram, 10, true);
            _traceMarkerTimeUIRtPgram.RpgProvider = new LinearPositionSequenceProvider(
                                                                            _traceMarkerRtPgram, Convert.ToDouble(rPGMinValue),
                                                                            _traceMarkerTimeUIRtPgram, 1, false);
            _traceMarkerTimeUIRtPgram.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.PeaksErrorNoRisingSlope);

            _traceMarkerRt = new IntParameter();
            _traceMarkerRt.Key = "TraceMarkerRt";
            _traceMarkerRt.DisplayName = "Display Trace";
            _traceMarkerRt.DefaultValue = 0;
            _traceMarkerRt.Value = _traceMarkerRt.DefaultValue;
            _traceMarkerRt.MaxValue = _traceStorageDepth.Value;
            _traceMarkerRt.MinValue = 1;
            _traceMarkerRt.RpgProvider = new LinearSequenceProvider(rPGMinValue);
            _traceMarkerRt.StepProvider = new LinearSequenceProvider(rPGMaxValue);

            _traceMarkerTimeUIRt = new TimeParameter();
            _traceMarkerTimeUIRt.Key = "TraceMarkerTimeUIRt";
            _traceMarkerTimeUIRt.DisplayName = "Display Trace Time";
            _traceMarkerTimeUIRt.FormatString = "{0:A15}s";
            _traceMarkerTimeUIRt.DefaultValue = 0;
            _traceMarkerTimeUIRt.Value = 0;
            _traceMarkerTimeUIRt.MaxValue = Double.PositiveInfinity;
            _traceMarkerTimeUIRt.MinValue = Double.NegativeInfinity;
            _traceMarkerTimeUIRt.NanAllowed = true;
            _traceMarkerTimeUIRt.DefaultEnableState = true;
            _traceMarkerTimeUIRt.Enabled = _traceMarkerTimeUIRt.DefaultEnableState;
            _traceMarkerTimeUIRt.Precision = new Precision(minValue, maxValue);
            _traceMarkerTimeUIRt.StepProvider = new LinearPositionSequenceProvider(
                                                                            _traceMarkerRt, Convert.ToDouble(rPGMaxValue),
                                                                            _traceMarkerTimeUIRt, 10, true);
            _traceMarkerTimeUIRt.RpgProvider = new LinearPositionSequenceProvider(
                                                                            _traceMarkerRt, Convert.ToDouble(rPGMinValue),
                                                                            _traceMarkerTimeUIRt, 1, false);
            _traceMarkerTimeUIRt.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.PeaksErrorNoRisingSlope);

            // Per-trace position and time arrays. Every element is configured like the single
            // _traceMarker and _traceMarkerTimeUI pair, including the order of providers before
            // the time providers.
            _traceMarkers = new IntParameterArray();
            _traceMarkers.Key = "TraceMarkers";
            _traceMarkers.Size = _maxNumTraces;
            _traceMarkerTimeQueries = new TimeParameterArray();
            _traceMarkerTimeQueries.Key = "TraceMarkerTimeQueries";
            _traceMarkerTimeQueries.Size = _maxNumTraces;
            _traceMarkerTimeUIs = new TimeParameterArray();
            _traceMarkerTimeUIs.Key = "TraceMarkerTimeUIs";
            _traceMarkerTimeUIs.Size = _maxNumTraces;
            for (int i = 0; i < _maxNumTraces; i++)
            {
                _traceMarkers[i].DisplayName = "Display Trace";
                _traceMarkers[i].DefaultValue = 0;
                _traceMarkers[i].Value = _traceMarkers[i].DefaultValue;
                // Each element's limit is the storage depth at construction, so 1000 unless the
                // default above changes.
                _traceMarkers[i].MaxValue = _traceStorageDepth.Value;
                _traceMarkers[i].MinValue = 0;
                _traceMarkers[i].RpgProvider = new LinearSequenceProvider(rPGMinValue);
                _traceMarkers[i].StepProvider = new LinearSequenceProvider(rPGMaxValue);
                _traceMarkerTimeQueries[i].DefaultValue = 0;
                _traceMarkerTimeQueries[i].Value = 0;
                _traceMarkerTimeQueries[i].MaxValue = Double.PositiveInfinity;
                _traceMarkerTimeQueries[i].MinValue = Double.NegativeInfinity;
                _traceMarkerTimeQueries[i].NanAllowed = true;
                _traceMarkerTimeQueries[i].DefaultEnableState = true;
                _traceMarkerTimeQueries[i].Enabled = _traceMarkerTimeQueries[i].DefaultEnableState;
                _traceMarkerTimeQueries[i].Precision = new Precision(minValue, maxValue);
                _traceMarkerTimeUIs[i].DisplayName = "Display Trace Time";
                _traceMarkerTimeUIs[i].FormatString = "{0:A15}s";
                _traceMarkerTimeUIs[i].DefaultValue = 0;
                _traceMarkerTimeUIs[i].Value = 0;
                _traceMarkerTimeUIs[i].MaxValue = Double.PositiveInfinity;
                _traceMarkerTimeUIs[i].MinValue = Double.NegativeInfinity;
                _traceMarkerTimeUIs[i].NanAllowed = true;
                _traceMarkerTimeUIs[i].DefaultEnableState = true;
                _traceMarkerTimeUIs[i].Enabled = _traceMarkerTimeUIs[i].DefaultEnableState;
                _traceMarkerTimeUIs[i].Precision = new Precision(minValue, maxValue);
                // Element i of the time array steps element i of the position array, using that
                // element's own providers assigned just above.
                _traceMarkerTimeUIs[i].StepProvider = new LinearPositionSequenceProvider(
                                                                            _traceMarkers[i], Convert.ToDouble(rPGMaxValue),
                                                                            _traceMarkerTimeUIs[i], 10, true);
                _traceMarkerTimeUIs[i].RpgProvider = new LinearPositionSequenceProvider(
                                                                            _traceMarkers[i], Convert.ToDouble(rPGMinValue),
                                                                            _traceMarkerTimeUIs[i], 1, false);
                _traceMarkerTimeUIs[i].DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.PeaksErrorNoRisingSlope);
            }
            // Index of the trace shown on the display, 0-based, with a range of 0 to the trace
            // count minus 1.
            int selectedTraceOnDisplay = 0;
            _traceNumberDisplayTrace = new IntParameter();
            _traceNumberDisplayTrace.Key = "TraceNumberDisplayTrace";
            _traceNumberDisplayTrace.MinValue = 0;
            _traceNumberDisplayTrace.MaxValue = _maxNumTraces - 1;
            _traceNumberDisplayTrace.DefaultValue = selectedTraceOnDisplay;
            _traceNumberDisplayTrace.Value = _traceNumberDisplayTrace.DefaultValue;

            // One entry per gram type value 0 to 3. Each value is cast to StoredGramType to choose
            // its default through SelectDisplayTraceIndex.
            int numTraceNumberDisplayTraces = 4;

            _traceNumberDisplayTraces = new IntParameterArray();
            _traceNumberDisplayTraces.Key = "TraceNumberDisplayTraces";
            _traceNumberDisplayTraces.Size = numTraceNumberDisplayTraces;
            for (int i = 0; i < numTraceNumberDisplayTraces; i++)
            {
                _traceNumberDisplayTraces[i].MinValue = 0;
                _traceNumberDisplayTraces[i].MaxValue = _maxNumTraces - 1;
                // SelectDisplayTraceIndex returns 0, 1, 6 or 7, and the MaxValue set just above is
                // the trace count minus 1. For example, with 8 traces the range is 0 to 7.
                _traceNumberDisplayTraces[i].DefaultValue = SelectDisplayTraceIndex((StoredGramType)i);
                _traceNumberDisplayTraces[i].Value = _traceNumberDisplayTraces[i].DefaultValue;
            }

            // Created only when a Pvt block exists. ConnectScpi checks the same condition before
            // binding these fields, so both checks have to change together.
            if (_numOfPvtTraces > 0)
            {
                // Couple trigger Number of Traces together.
                _coupleTrigToNumTraces = new BooleanParameter();
                _coupleTrigToNumTraces.Key = "CoupleTrigToNumTraces";
                _coupleTrigToNumTraces.Value = false;
                _coupleTrigToNumTraces.DefaultValue = _coupleTrigToNumTraces.Value;

                _maxCaptureTraces = new ImmediateAction();
                // When the action fires, the lambda calls SetNumOfTracesToBeStoredToMax.
                _maxCaptureTraces.CallbackDelegate = new Action(() =>
                {
                    this.SetNumOfTracesToBeStoredToMax();
                });
                this.DataDictionary.Add("MaxCaptureTraces", _maxCaptureTraces);
            }

            _normState = new BooleanParameter();
            _normState.Key = "NormalizeState";
            _normState.DefaultValue = false;
            _normState.Value = false;
            _normRefLvl = new RelativeAmplitudeParameter();
            _normRefLvl.Key = "NormalizeRefLevel";
            _normRefLvl.DisplayName = "Normalized Ref Level";
            _normRefLvl.DefaultValue = 0;
            _normRefLvl.Value = 0;
            _normRefLvl.Accuracy = AccuracyFactory.Fixed(2);
            // The normalized reference level ranges over ±327.6 dB, with a 10 dB step key and a
            // 0.1 dB knob increment.
            _normRefLvl.MinValue = -327.6;
            _normRefLvl.MaxValue = 327.6;
            _normRefLvl.FormatString = "{0:F2} dB";
            _normRefLvl.StepProvider = new LinearSequenceProvider(10);
            _normRefLvl.RpgProvider = new LinearSequenceProvider(0.1);
            _normRefLvl.RpgTicksPerRevolution = 24;

            _normRefPos = new IntParameter();
            _normRefPos.Key = "NormalizeRefPosition";
            _normRefPos.DisplayName = "Normalized Ref Posn";
            // The reference position runs from 0 to 10 in steps of 1 and defaults to the top
            // value, 10.
            _normRefPos.DefaultValue = 10;
            _normRefPos.Value = 10;
            _normRefPos.MinValue = 0;
            _normRefPos.MaxValue = 10;
            _normRefPos.StepProvider = new LinearSequenceProvider(1);
            _normRefPos.RpgProvider = new LinearSequenceProvider(1);

            // Trace Limits
            _minTraceValue = new DoubleParameter();
            _minTraceValue.Key = "MinTraceValue";
            // The trace limits default to -1000 and 1000 and are readable and writable through
            // DIAGnostic:SAPi:TMIN and TMAX.
            _minTraceValue.Value = -1000;
            _minTraceValue.DefaultValue = _minTraceValue.Value;

            _maxTraceValue = new DoubleParameter();
            _maxTraceValue.Key = "MaxTraceValue";
            _maxTraceValue.Value = 1000;
            _maxTraceValue.DefaultValue = _maxTraceValue.Value;

            _traceClear = new BooleanParameter();
            _traceClear.Key = "SAAPITraceClear";
            // Defaults to true; exposed as DIAGnostic:SAPi:TCLR.
            _traceClear.Value = true;
            _traceClear.DefaultValue = _traceClear.Value;

            _clearedTrace = new BooleanParameter();
            _clearedTrace.Key = "ClearedTrace";
            _clearedTrace.Value = false;
            _clearedTrace.DefaultValue = _clearedTrace.Value;
            // ClearedTrace and ClearTraceHistory are false-by-default flags with save/recall type
            // None, not bound to SCPI in ConnectScpi.
            _clearedTrace.SaveRecallType = SaveRecallEntryType.None;

            _clearTraceHistory = new BooleanParameter();
            _clearTraceHistory.Key = "ClearTraceHistory";
            _clearTraceHistory.DefaultValue = false;
            _clearTraceHistory.Value = _clearTraceHistory.DefaultValue;
            _clearTraceHistory.SaveRecallType = SaveRecallEntryType.None;

            _maxStorageWidth = new IntParameter();
            _maxStorageWidth.Key = "MaxStorageWidth";
            // RTSA engines read RtsaMaxStorageWidth and all other engines read MaxStorageWidth.
            // The result is exposed as DIAGnostic:STORage:WIDTh.
            _maxStorageWidth.DefaultValue = isRtsa ? ((int)platformDBase["RtsaMaxStorageWidth"]) : ((int)platformDBase["MaxStorageWidth"]);
            _maxStorageWidth.Value = _maxStorageWidth.DefaultValue;
            _maxStorageWidth.SaveRecallType = SaveRecallEntryType.None;

            _limitTraceStorageUpdate = new IntParameter();
            _limitTraceStorageUpdate.Key = "LimitTraceStorageUpdate";
            // Range from 320 up to the platform's ArrayMaxStorage entry, defaulting to the minimum
            // of 320.
            _limitTraceStorageUpdate.MaxValue = (int)platformDBase["ArrayMaxStorage"];
            _limitTraceStorageUpdate.MinValue = 320;
            _limitTraceStorageUpdate.DefaultValue = _limitTraceStorageUpdate.MinValue;
            _limitTraceStorageUpdate.Value = _limitTraceStorageUpdate.DefaultValue;
            _limitTraceStorageUpdate.SaveRecallType = SaveRecallEntryType.None;

            // Per-trace display values with save/recall type None on both the arrays and each
            // element, set in the loop below.
            _displayTrace = new DoubleParameterArray();
            _displayTrace.Key = "DisplayTrace";
            _displayTrace.SaveRecallType = SaveRecallEntryType.None;
            _displayTrace.Size = _maxNumTraces;

            _displayTraceMin = new DoubleParameterArray();
            _displayTraceMin.Key = "DisplayTraceMin";
            _displayTraceMin.SaveRecallType = SaveRecallEntryType.None;
            _displayTraceMin.Size = _maxNumTraces;

            _displayTraceMax = new DoubleParameterArray();
            _displayTraceMax.Key = "DisplayTraceMax";
            _displayTraceMax.SaveRecallType = SaveRecallEntryType.None;
            _displayTraceMax.Size = _maxNumTraces;

            // Spectrogram zoom state per trace, with save/recall type ClassType on the arrays and
            // again on each element.
            _zoomBottom = new DoubleParameterArray();
            _zoomBottom.Key = "GramZoomBottom";
            _zoomBottom.SaveRecallType = SaveRecallEntryType.ClassType;
            _zoomBottom.Size = _maxNumTraces;
            _zoomLeft = new DoubleParameterArray();
            _zoomLeft.Key = "GramZoomLeft";
            _zoomLeft.SaveRecallType = SaveRecallEntryType.ClassType;
            _zoomLeft.Size = _maxNumTraces;
            _zoomRight = new DoubleParameterArray();
            _zoomRight.Key = "GramZoomRight";
            _zoomRight.SaveRecallType = SaveRecallEntryType.ClassType;
            _zoomRight.Size = _maxNumTraces;
            _zoomSlices = new DoubleParameterArray();
            _zoomSlices.Key = "GramZoomSlices";
            _zoomSlices.SaveRecallType = SaveRecallEntryType.ClassType;
            _zoomSlices.Size = _maxNumTraces;
            _zoomState = new BooleanParameterArray();
            _zoomState.Key = "GramZoomState";
            _zoomState.SaveRecallType = SaveRecallEntryType.ClassType;
            _zoomState.Size = _maxNumTraces;

            // Zoom parameters that contain "Ui" in them follow the WYSIWYG UI data. They come from the UI and
            // do not update with a horizontal shift in the spectrogram. All other zoom values follow the spectrogram
            // data during a shift.
            _zoomBottomUi = new DoubleParameterArray();
            _zoomBottomUi.Key = "GramZoomBottomUi";
            _zoomBottomUi.SaveRecallType = SaveRecallEntryType.ClassType;
            _zoomBottomUi.Size = _maxNumTraces;
            _zoomTopUi = new DoubleParameterArray();
            _zoomTopUi.Key = "GramZoomTopUi";
            _zoomTopUi.SaveRecallType = SaveRecallEntryType.ClassType;
            _zoomTopUi.Size = _maxNumTraces;
            _zoomLeftUi = new DoubleParameterArray();
            _zoomLeftUi.Key = "GramZoomLeftUi";
            _zoomLeftUi.SaveRecallType = SaveRecallEntryType.ClassType;
            _zoomLeftUi.Size = _maxNumTraces;
            _zoomRightUi = new DoubleParameterArray();
            _zoomRightUi.Key = "GramZoomRightUi";
            _zoomRightUi.SaveRecallType = SaveRecallEntryType.ClassType;
            _zoomRightUi.Size = _maxNumTraces;
            _zoomRightUi = new DoubleParameterArray();
            _zoomRightUi.Key = "GramZoomRightUi";
            _zoomRightUi.SaveRecallType = SaveRecallEntryType.ClassType;
            _zoomRightUi.Size = _maxNumTraces;
            _zoomMonitorYUi = new BooleanParameterArray();
            _zoomMonitorYUi.Key = "GramZoomMonitorYUi";
            _zoomMonitorYUi.SaveRecallType = SaveRecallEntryType.ClassType;
            _zoomMonitorYUi.Size = _maxNumTraces;
            _zoomMonitorXUi = new BooleanParameterArray();
            _zoomMonitorXUi.Key = "GramZoomMonitorXUi";
            _zoomMonitorXUi.SaveRecallType = SaveRecallEntryType.ClassType;
            _zoomMonitorXUi.Size = _maxNumTraces;

            for (int i = 0; i < _maxNumTraces; i++)
            {
                // Seeds each display trace with the matching trace-position value, which is 0 at
                // construction.
                _displayTrace[i].Value = Convert.ToDouble(_traceMarkers[i].Value);
                _displayTrace[i].SaveRecallType = SaveRecallEntryType.None;
                _displayTraceMin[i].SaveRecallType = SaveRecallEntryType.None;
                _displayTraceMax[i].SaveRecallType = SaveRecallEntryType.None;

                // One quantizer instance serves as both the step provider and the entry quantizer.
                // The knob gets a separate instance constructed with 10.
                DisplayTraceEntryQuantizer entryQuantier = new DisplayTraceEntryQuantizer();
                _displayTrace[i].StepProvider = entryQuantier;
                _displayTrace[i].RpgProvider = new DisplayTraceEntryQuantizer(10);
                _displayTrace[i].EntryQuantizer = entryQuantier;

                _zoomBottom[i].SaveRecallType = SaveRecallEntryType.ClassType;
                // The non-Ui zoom edges and slice counts start disabled for every trace, while the
                // Ui variants keep their default enable state.
                _zoomBottom[i].Enabled = false;
                _zoomLeft[i].SaveRecallType = SaveRecallEntryType.ClassType;
                _zoomLeft[i].Enabled = false;
                _zoomRight[i].SaveRecallType = SaveRecallEntryType.ClassType;
                _zoomRight[i].Enabled = false;
                _zoomSlices[i].SaveRecallType = SaveRecallEntryType.ClassType;
                _zoomSlices[i].Enabled = false;
                _zoomState[i].SaveRecallType = SaveRecallEntryType.ClassType;
                // Zoom defaults to off for every trace.
                _zoomState[i].DefaultValue = false;
                _zoomBottomUi[i].SaveRecallType = SaveRecallEntryType.ClassType;
                _zoomTopUi[i].SaveRecallType = SaveRecallEntryType.ClassType;
                _zoomLeftUi[i].SaveRecallType = SaveRecallEntryType.ClassType;
                _zoomRightUi[i].SaveRecallType = SaveRecallEntryType.ClassType;
                _zoomMonitorXUi[i].SaveRecallType = SaveRecallEntryType.ClassType;
                _zoomMonitorYUi[i].SaveRecallType = SaveRecallEntryType.ClassType;
            }
            // Explicit values for the first four zoom states, on top of the false default set in
            // the loop.
            _zoomState[1].Value = false;
            _zoomState[0].Value = false;
            _zoomState[2].Value = false;
            _zoomState[3].Value = false;

            // Called last, after every parameter it binds has been created.
            ConnectScpi();
        }

        /// <summary>
        /// Copies the value of TraceStorageDepth in the shared state into Average Number. It runs
        /// as the callback of the capture-maximum action and does nothing unless both parameters
        /// are present.
        /// </summary>
        private void SetNumOfTracesToBeStoredToMax()
        {
            IntParameter storageDepth = _state.SafeGetIfExists<IntParameter>("TraceStorageDepth");
            IntParameter numOfAverages = _state.SafeGetIfExists<IntParameter>("Average Number");
            if (storageDepth != null && numOfAverages != null)
            {
                // Example: a storage depth of 1000 sets the average count to 1000. The parameter
                // is found by key in the shared state, not through this class's _traceStorageDepth
                // field.
                numOfAverages.Value = storageDepth.Value;
            }
        }

        /// <summary>
        /// Gets the default display trace index for a gram type
        /// </summary>
        /// <param name="gramType">The type of displayed gram</param>
        /// <returns>The zero-based index of the trace that is displayed by default; 0 for unknown gram types.</returns>
        protected int SelectDisplayTraceIndex(StoredGramType gramType)
        {
            int selectedDisplayTraceIndex = 0;
            switch (gramType)
            {
                case StoredGramType.GramTypeF:
                    selectedDisplayTraceIndex = 0;
                    break;
                case StoredGramType.GramTypeE:
                    selectedDisplayTraceIndex = 1;
                    break;
                case StoredGramType.GramTypeG:
                    selectedDisplayTraceIndex = 6;
                    break;
                case StoredGramType.GramTypeH:
                    selectedDisplayTraceIndex = 7;
                    break;
                // Any other gram type falls through with the initial 0, the same index that
                // GramTypeF gets explicitly.
                default:
                    break;
            }
            return selectedDisplayTraceIndex;
        }

        #region File Ops

        /// <summary>
        /// Binds the parameters built by the constructor to SCPI command and query paths through
        /// the inherited extender. Per-trace arrays go under the indexed TRACe base path, and
        /// single values go under fixed DISPlay, CALCulate and DIAGnostic paths.
        /// </summary>
        private void ConnectScpi()
        {
            ScpiExtender extender = _scpiExtender;

            // With 8 traces the base path is TRACe<8>, shared by all the per-trace array bindings
            // below; the single-value bindings use TRACe<> or fixed paths.
            string baseScpi = "TRACe<" + _maxNumTraces.ToString() + ">";
            // The IDENtify query exists only when traces beyond the spectrum block exist, which is
            // the same condition as a non-zero Pvt count.
            if (_maxNumTraces > _numOfSpectrumTraces)
            {
                extender.SetArrayScpiQuery(_traceResultTypes, baseScpi + ":IDENtify", false);
            }
            extender.SetArrayScpiCommand(_traceTypes, baseScpi + ":TYPE", false);
            extender.SetArrayScpiQuery(_traceTypes, baseScpi + ":TYPE", false);
            extender.SetArrayScpiCommand(_traceUpdates, baseScpi + ":UPDate[:STATe]", false);
            extender.SetArrayScpiQuery(_traceUpdates, baseScpi + ":UPDate[:STATe]", false);
            extender.SetArrayScpiCommand(_traceDisplays, baseScpi + ":DISPlay[:STATe]", false);
            extender.SetArrayScpiQuery(_traceDisplays, baseScpi + ":DISPlay[:STATe]", false);

            // The same action objects are added a second time under m_ prefixed keys, alongside
            // their registration in the constructor.
            DataDictionary.Add("m_clearAllTraces", _clearAllTraces);
            extender.SetImmediateActionCommand(_clearAllTraces, baseScpi + ":CLEar:ALL");
            DataDictionary.Add("m_presetAllTraces", _presetAllTraces);
            extender.SetImmediateActionCommand(_presetAllTraces, baseScpi + ":PRESet:ALL");
            DataDictionary.Add("m_traceSmooth", _traceSmooth);
            // Smoothing applies to the trace in TRACe<> and uses the odd point count bound on the
            // next lines.
            extender.SetImmediateActionCommand(_traceSmooth, "TRACe<>:MATH:SMOoth");
            extender.SetScpiCommand(_traceSmoothPts, "TRACe<>:MATH:SMOoth:POINts");
            extender.SetScpiQuery(_traceSmoothPts, "TRACe<>:MATH:SMOoth:POINts");
            // Guards fields that are null when there is no Pvt block; the constructor creates them
            // under the same condition.
            if (_numOfPvtTraces > 0)
            {
                extender.SetScpiCommand(_coupleTrigToNumTraces, ":TRACe<>:TRIGger:COUPle");
                extender.SetScpiQuery(_coupleTrigToNumTraces, ":TRACe<>:TRIGger:COUPle");
                extender.SetImmediateActionCommand(_maxCaptureTraces, ":TRACe<>:CAPTure:MAXimum");
                // The coupling and capture-maximum mnemonics are registered under both the TRACe
                // and the SENSe forms. The ambiguity warnings for these two parameters are
                // suppressed below.
                extender.SetScpiAlias(_coupleTrigToNumTraces, "[:SENSe]:TRACe:TRIGger:COUPle", true, true);
                extender.SetImmediateActionCommand(_maxCaptureTraces, "[:SENSe]:TRACe:CAPTure:MAXimum");
                extender.SuppressAmbiguousMnemonicCollisionWarning(_coupleTrigToNumTraces);
                extender.SuppressAmbiguousMnemonicCollisionWarning(_maxCaptureTraces);
            }
            extender.SetArrayScpiCommand(_traceModes, baseScpi + ":MODE", false);
            extender.SetArrayScpiQuery(_traceModes, baseScpi + ":MODE", false);
            // Normalization state and its Y scale reference level and position share the
            // DISPlay:WINDow:TRACe:Y prefix built just below.
            extender.SetScpiCommand(_normState, "CALCulate:NTData[:STATe]");
            extender.SetScpiQuery(_normState, "CALCulate:NTData[:STATe]");
            string yScale = "DISPlay:WINDow:TRACe:Y[:SCALe]";
            extender.SetScpiCommand(_normRefLvl, yScale + ":NRLevel");
            extender.SetScpiQuery(_normRefLvl, yScale + ":NRLevel");
            extender.SetScpiCommand(_normRefPos, yScale + ":NRPosition");
            extender.SetScpiQuery(_normRefPos, yScale + ":NRPosition");
            extender.SetScpiQuery(_dirtyMarker, "DIAGnostic:DMARKer");
            extender.SetScpiCommand(_minTraceValue, "DIAGnostic:SAPi:TMIN");
            extender.SetScpiQuery(_minTraceValue, "DIAGnostic:SAPi:TMIN");
            extender.SetScpiCommand(_maxTraceValue, "DIAGnostic:SAPi:TMAX");
            extender.SetScpiQuery(_maxTraceValue, "DIAGnostic:SAPi:TMAX");
            extender.SetScpiCommand(_traceClear, "DIAGnostic:SAPi:TCLR");
            extender.SetScpiQuery(_traceClear, "DIAGnostic:SAPi:TCLR");
            // The four single position and time pairs map to windows 4, 9, 10 and 11. Only the
            // window 4 pair also gets TRACe<> spectrogram aliases.
            extender.SetScpiCommand(_traceMarker, "DISPlay:WINDow4:TRACe:POSition");
            extender.SetScpiQuery(_traceMarker, "DISPlay:WINDow4:TRACe:POSition");
            extender.SetScpiAlias(_traceMarker, "TRACe<>:DISPlay:VIEW1:SPECtrogram:POSition", true, true);
            extender.SetScpiCommand(_traceMarkerTimeUI, "DISPlay:WINDow4:TRACe:TIME");
            extender.SetScpiQuery(_traceMarkerTimeUI, "DISPlay:WINDow4:TRACe:TIME");
            extender.SetScpiAlias(_traceMarkerTimeUI, ":TRACe<>:DISPlay:VIEW1:SPECtrogram:TIME", true, true);
            extender.SetScpiCommand(_traceMarkerPgram, "DISPlay:WINDow9:TRACe:POSition");
            extender.SetScpiQuery(_traceMarkerPgram, "DISPlay:WINDow9:TRACe:POSition");
            extender.SetScpiCommand(_traceMarkerTimeUIPgram, "DISPlay:WINDow9:TRACe:TIME");
            extender.SetScpiQuery(_traceMarkerTimeUIPgram, "DISPlay:WINDow9:TRACe:TIME");
            extender.SetScpiCommand(_traceMarkerRt, "DISPlay:WINDow10:TRACe:POSition");
            extender.SetScpiQuery(_traceMarkerRt, "DISPlay:WINDow10:TRACe:POSition");
            extender.SetScpiCommand(_traceMarkerTimeUIRt, "DISPlay:WINDow10:TRACe:TIME");
            extender.SetScpiQuery(_traceMarkerTimeUIRt, "DISPlay:WINDow10:TRACe:TIME");
            extender.SetScpiCommand(_traceMarkerRtPgram, "DISPlay:WINDow11:TRACe:POSition");
            extender.SetScpiQuery(_traceMarkerRtPgram, "DISPlay:WINDow11:TRACe:POSition");
            extender.SetScpiCommand(_traceMarkerTimeUIRtPgram, "DISPlay:WINDow11:TRACe:TIME");
            extender.SetScpiQuery(_traceMarkerTimeUIRtPgram, "DISPlay:WINDow11:TRACe:TIME");
            // The storage width is both settable and queryable here, although it has save/recall
            // type None.
            extender.SetScpiCommand(_maxStorageWidth, "DIAGnostic:STORage:WIDTh");
            extender.SetScpiQuery(_maxStorageWidth, "DIAGnostic:STORage:WIDTh");
        }

        /// <summary>
        /// Step and knob provider for a time readout. Instead of changing the time directly, it
        /// moves the linked trace-position parameter by its own increments and then reports the
        /// time value afterwards.
        /// </summary>
        private class LinearPositionSequenceProvider : INumericSequenceProvider, INumericSequenceProvider<double>, INumericStepProvider<double>, INumericStepProvider
        {
            private IIntParameter m_tracePosition;
            private ITimeParameter m_timeAtPosition;
            private IStepProvider incrementProvider;
            private double m_stepValue;

            public LinearPositionSequenceProvider(IIntParameter tracePosition, double tracePositionStepValue,
                                                    ITimeParameter timeAtPosition, double stepValue, bool stepProvider)
            {
                m_tracePosition = tracePosition;
                m_timeAtPosition = timeAtPosition;
                // The time-side step size is expressed in position steps: 10 divided by 10 gives 1
                // for step keys, and 1 divided by 1 gives 1 for the knob. A non-positive position
                // step leaves stepValue unscaled, which also avoids dividing by zero.
                m_stepValue = tracePositionStepValue > 0 ?
                               stepValue / tracePositionStepValue : stepValue;
                // Captures the provider reference at construction time. A provider assigned to the
                // position parameter later is not seen here.
                incrementProvider = stepProvider ? m_tracePosition.StepProvider : m_tracePosition.RpgProvider;
            }

            /// <summary>
            /// Ignores currentValue and instead starts from the position parameter's current value.
            /// It writes the new position back and returns the time parameter's value after that
            /// write.
            /// </summary>
            public double GetNextValue(double currentValue, int stepCount)
            {
                // Convert.ToInt32 rounds both the scaled step count and the returned position. For
                // example, 3 ticks times 1.0 gives 3 steps of the position's own provider. The
                // provider is cast to the generic double interface, so it must implement
                // INumericStepProvider<double>.
                m_tracePosition.Value = Convert.ToInt32(((INumericStepProvider<double>)incrementProvider).GetNextValue(
                                        Convert.ToDouble(m_tracePosition.Value),
                                        Convert.ToInt32(stepCount * m_stepValue)));
                return m_timeAtPosition.Value;
            }
        }

        /// <summary>
        /// Entry quantizer for the smoothing point count that forces an odd value by raising an
        /// even value by 1.
        /// </summary>
        public class SmoothPointsQuantizer : INumericQuantizationProvider, INumericQuantizationProvider<double>
        {
            public SmoothPointsQuantizer()
            {
            }

            public double AdjustValue(double candidate)
            {
                // The parity test uses the value truncated toward zero: 11 is returned as 11 and
                // 10 becomes 11.
                Int32 candidateRounded = (int)candidate;
                if ((candidateRounded & 1) == 1)
                    return candidate;       // candidate is already odd (smoothPoints is required to be an odd number)
                return candidate + 1;       // make candidate into an odd number
            }
        }

        /// <summary>
        /// Step and knob provider for the smoothing point count that moves 2 points per step, so an
        /// odd start stays odd.
        /// </summary>
        public class SmoothPointsStepper : INumericSequenceProvider, INumericSequenceProvider<double>, INumericStepProvider<double>, INumericStepProvider
        {
            public double GetNextValue(double currentValue, int stepCount)
            {
                // The current value is truncated before stepping. From 11, one step gives 13 and
                // minus two steps give 7.
                int ivalue = (int)currentValue;       // smoothPoints is an odd number
                return ivalue + (stepCount * 2);      // must be odd number, so every step is by 2
            }
        }

        #endregion
    }
}
