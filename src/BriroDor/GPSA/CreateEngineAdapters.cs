/*
 * Builds, in a single constructor, the set of adapters that link a GpsaEngine to a GPSA
 * measurement's data dictionary, and exposes them through read-only properties. The constructor
 * takes the state lock, data dictionary and parent application from the measurement and gives each
 * adapter the part it needs. It also registers two serializers on the measurement: the user-trace
 * adapter for traces, and the dictionary's "LimitSerializer" entry for limits. The fields are
 * assigned only here, so each property returns the same instance for the object's whole lifetime.
 */
using BriroDor.Application;
using BriroDor.Application.Controls;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Serialize;
using BriroDor.Visuals;

namespace BriroDor.GPSA
{
    /// <summary>
    /// This class holds references to the engine adapters created for this
    /// measurement.  It will be used to set internal private state variables 
    /// for which no state variable in the data diction counterpart exists.
    /// </summary>
    public class CreateEngineAdapters
    {
        private UserTracesAdapter _userTraceAdapter;
        private MarkerAdapter _markerAdapter;
        private MarkerFuncAdapter _funcAdapter;
        private PeakSearchAdapter _peakSearchAdapter;
        private NdbPointsAdapter _ndbAdapter;
        private SigTrackAdapter _sigAdapter;
        private LimitAdapter _limitAdapter;
        private AmpcorAdapter _ampcorAdapter;
        private MPAdapterAmpcorAdapter _mpaAmpcorAdapter;
        private AmpcorGroupAdapter _ampcorGroupAdapter;        
        private DRIAdapter _driAdapter;

        /// <summary>
        /// Every adapter shares the measurement's state lock so they serialize with each other on
        /// state changes.
        /// </summary>
        // The measurement handed in as its base type must be a GPSAMeasurement.
        public CreateEngineAdapters(GpsaEngine engine, MeasurementBase meas, EventConnectionManager ecManager)
            : this(engine, (GPSAMeasurement)meas, ecManager) { }

        /// <summary>
        /// The trace, marker, signal-track, limit, amplitude-correction and DRI adapters receive
        /// stateLock. MarkerFuncAdapter, PeakSearchAdapter and NdbPointsAdapter are built without
        /// it.
        /// </summary>
        public CreateEngineAdapters(GpsaEngine engine, GPSAMeasurement gpsaMeas, EventConnectionManager ecManager)
        {
            object stateLock = gpsaMeas.StateLock;
            IDataDictionary state = gpsaMeas.DataDictionary;            
            var app = gpsaMeas.ParentApplication;

            _userTraceAdapter = new UserTracesAdapter(engine, gpsaMeas, stateLock);
            gpsaMeas.DataSerializers.Add(BriroDor.Serialize.DataContainerType.Trace, _userTraceAdapter);
            // The limit serializer is not created here; it is taken from the data dictionary. The
            // as cast yields null if that entry holds another type.
            gpsaMeas.DataSerializers.Add(BriroDor.Serialize.DataContainerType.Limit, state["LimitSerializer"] as IDataSerializer);
            _markerAdapter = new MarkerAdapter(gpsaMeas.MarkerUI, gpsaMeas, stateLock);
            _funcAdapter = new MarkerFuncAdapter(gpsaMeas.MarkerFuncUI, engine, gpsaMeas, state);            
            _peakSearchAdapter = new PeakSearchAdapter(gpsaMeas, engine);
            _ndbAdapter = new NdbPointsAdapter(state, engine);
            _sigAdapter = new SigTrackAdapter(engine, state, stateLock);
            _limitAdapter = new LimitAdapter(engine, state, app, stateLock);
            // The limit and amplitude-correction adapters also receive the parent application,
            // which the limit adapter uses for event subscriptions and name checks.
            _ampcorAdapter = new AmpcorAdapter(engine, state, app, stateLock);
            _mpaAmpcorAdapter = new MPAdapterAmpcorAdapter(engine, state, app, stateLock);
            // Only the group adapter receives the event connection manager.
            _ampcorGroupAdapter = new AmpcorGroupAdapter(engine, state, app, stateLock, ecManager);
            _driAdapter = new DRIAdapter(engine, state, stateLock);
        }

        public MarkerAdapter Markers
        { get { return _markerAdapter; } }

        public LimitAdapter LimitAdapter
        { get { return _limitAdapter; } }

        public PeakSearchAdapter PeakSearch
        { get { return _peakSearchAdapter; } }

        public NdbPointsAdapter NdbPoints
        { get { return _ndbAdapter; } }

        public SigTrackAdapter SignalTrack
        { get { return _sigAdapter; } }

        public UserTracesAdapter Traces
        { get { return _userTraceAdapter; } }
        
        public AmpcorAdapter AmcorAdapter
        { get { return _ampcorAdapter; } }
        
        public MPAdapterAmpcorAdapter MpaAmpcorAdapter
        { get { return _mpaAmpcorAdapter; } }

        public AmpcorGroupAdapter AmpcorGroupAdapter
        { get { return _ampcorGroupAdapter; } }

        /// <summary>
        /// Declared internal, unlike the other accessors, because a public property cannot expose
        /// the internal DRIAdapter type.
        /// </summary>
        internal DRIAdapter DriAdapter
        { get { return _driAdapter; } }

        public MarkerFuncAdapter MarkerFuncAdapter
        { get { return _funcAdapter; } }
    }
}
