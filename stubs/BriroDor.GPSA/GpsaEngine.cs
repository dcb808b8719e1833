// Stand-in for the host platform's swept analyzer engine: GpsaEngine (BriroDor.GPSA). It owns
// the sweep, the source and user traces, the markers and the peak search, runs one measurement
// per Execute (sweep, then the user traces take the new data), and tells its listeners what
// changed through ResultsChanged.
using System;
using System.Collections;
using System.Threading;
using Agilent.Physics;
using Agilent.SAPhysics.NoiseSource;
using BriroDor.MAC;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    public class GpsaEngine : IDisposable
    {
        public const int NumMarkers = 12;

        // Ordered from the widest change to the narrowest: a listener takes every change up to its own
        // (the traces up to SpectrumState, the limits up to LimitMC, the marker readings up to MarkerYPos).
        public enum Data
        {
            Settings,
            Trace,
            AnalysisTrace,
            SpectrumResults,
            SpectrumState,
            LimitMC,
            Markers,
            MarkerYPos,
            NdBPoints,
            DRIChanged,
        }

        public class DataChangeEventArgs : EventArgs
        {
            public DataChangeEventArgs(Data changedData) { ChangedData = changedData; }
            public Data ChangedData { get; private set; }
        }

        private readonly ManualResetEvent _idle = new ManualResetEvent(true);
        private readonly ManualResetEvent _resume = new ManualResetEvent(true);
        private readonly ISpectrum[] _sourceTraces;
        private bool _stopped;

        public GpsaEngine(PhysicsRequestFactory acqSource, Hashtable platformConfig, ArrayManagerObserver parentArrManObserver, int numUserTraces)
        {
            AcqSource = acqSource;
            PlatformConfig = platformConfig;
            ArrayManagerObserver = parentArrManObserver;
            Sweep = new SweepEngine();
            SweepParms = Sweep.Inputs;
            _sourceTraces = new ISpectrum[numUserTraces];
            for (int i = 0; i < numUserTraces; i++)
                _sourceTraces[i] = new Spectrum(0);
            TraceStorage = new TraceStorage();
            UserTraceHandler = CreateUserTraceHandler(numUserTraces, _sourceTraces, TraceStorage);
            Markers = new GpsaMarker[NumMarkers];
            NdBPoints = new BriroDor.Data.NdBPoint[NumMarkers];
            BandFunctionModes = new BandFunctionMode[NumMarkers];
            BandFunctions = new BandFunction[NumMarkers];
            for (int i = 0; i < NumMarkers; i++)
            {
                Markers[i] = new GpsaMarker(this, i);
                NdBPoints[i] = new BriroDor.Data.NdBPoint();
                BandFunctions[i] = new BandFunction();
                BandFunctionModes[i] = BandFunctionMode.Normal;
            }
            PkSearchHandler = new PeakSearchHandler(this);
            SignalTrack = new SignalTrack(this);
            FreqCntHandler = new FreqCntHandler(this);
            DRITraceHandler = new DRITraceHandler();
            PhysicsStatusProvider = new PhysicsStatusProvider();
            // The analyzer's six limit lines (as many as its limit settings have), whatever its number of traces.
            LimitHandler = new BriroDor.Visuals.LimitHandler(6);
            HwData = new BriroDor.Types.HwDataProvider();
            AnalogDemod = new BriroDor.Common.AnalogDemod();
        }

        protected virtual UserTraceHandler CreateUserTraceHandler(int numOfTraces, ISpectrum[] sourceTraces, TraceStorage traceStorage)
        {
            return new UserTraceHandler(numOfTraces, sourceTraces, traceStorage, null);
        }

        public PhysicsRequestFactory AcqSource { get; private set; }
        public Hashtable PlatformConfig { get; private set; }
        public ArrayManagerObserver ArrayManagerObserver { get; private set; }
        public TraceStorage TraceStorage { get; private set; }
        public SweepEngine Sweep { get; private set; }
        public SweepParms SweepParms { get; private set; }
        public UserTraceHandler UserTraceHandler { get; private set; }
        public UserTrace[] UserTraces { get { return UserTraceHandler.UserTraces; } }
        public ISpectrum[] SourceTraces { get { return _sourceTraces; } }
        public GpsaMarker[] Markers { get; private set; }
        public BriroDor.Data.NdBPoint[] NdBPoints { get; private set; }
        public BandFunctionMode[] BandFunctionModes { get; private set; }
        public BandFunction[] BandFunctions { get; private set; }
        public PeakSearchHandler PkSearchHandler { get; private set; }
        public SignalTrack SignalTrack { get; private set; }
        public FreqCntHandler FreqCntHandler { get; private set; }
        public DRITraceHandler DRITraceHandler { get; private set; }
        public PhysicsStatusProvider PhysicsStatusProvider { get; private set; }
        public BriroDor.Visuals.LimitHandler LimitHandler { get; private set; }
        public BriroDor.Types.HwDataProvider HwData { get; private set; }
        public BriroDor.Common.AnalogDemod AnalogDemod { get; private set; }
        public WaitHandle IdleWait { get { return _idle; } }

        public bool RestartPending { get; set; }
        public bool Aborting { get; private set; }
        public bool EnginePaused { get; private set; }
        public bool DoInitialLoadOfDataAfterPause { get; set; }
        public bool SupportSteppedBucket { get; set; }
        public bool SNSConnectedState { get; private set; }
        public NoiseSourceType NoiseSourceType { get; private set; }
        public OnOffValue NoiseSourceState { get; private set; }
        public int SpectrogramStorageTraceIndex { get; set; }
        public int PowergramStorageTraceIndex { get; set; }
        public int LimitTraceStorageUpdate { get; set; }
        public string StateName { get; private set; } = "Idle";

        public event EventHandler ResultsChanged;
        public event EventHandler Completed;
        public event EventHandler Paused;
        public event EventHandler Resumed;
        public event EventHandler PauseAborted;
        public event EventHandler EEPROMReadFailure;
        public event UnhandledExceptionEventHandler FatalError;
        public event PkSearchDelegate PeakSearchComplete;

        public void DataChanged(Data what)
        {
            if (what <= Data.Markers)
                foreach (GpsaMarker m in Markers)
                    if (m.Mode != BriroDor.Types.MarkerMode.Delta) m.Read();
            if (what <= Data.Markers)
                foreach (GpsaMarker m in Markers)
                    if (m.Mode == BriroDor.Types.MarkerMode.Delta) m.Read();
            ResultsChanged?.Invoke(this, new DataChangeEventArgs(what));
        }

        public void Setup()
        {
            Aborting = false;
            Sweep.Setup();
            StateName = "Setup";
        }

        public void PrepareResources()
        {
            UserTraceHandler.PrepareResources();
        }

        public void ReleaseResources() { ReleaseResources(false); }

        public void ReleaseResources(bool keepTraces)
        {
            if (!keepTraces)
                ClearStoredTraces();
        }

        /// <summary>
        /// One measurement: the sweep runs, the user traces take its data, markers and limits
        /// follow, and the listeners hear of it.
        /// </summary>
        public void Execute()
        {
            if (_stopped)
                return;
            _idle.Reset();
            try
            {
                Aborting = false;
                StateName = "Sweeping";
                Sweep.Execute();
                _resume.WaitOne();
                if (Aborting)
                    return;
                ProcessSweptData();
                Completed?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                FatalError?.Invoke(this, new UnhandledExceptionEventArgs(ex, false));
            }
            finally
            {
                StateName = "Idle";
                _idle.Set();
            }
        }

        public void ProcessSweptData()
        {
            for (int i = 0; i < _sourceTraces.Length && i < Sweep.Data.Length; i++)
                _sourceTraces[i].Copy(Sweep.Data[i], 0, Sweep.Data[i].NumPoints, true);
            UserTraceHandler.PrepareResources();
            foreach (UserTrace t in UserTraces)
                if (t.Update && t.SourceTrace != null)
                    Accumulate(t, Sweep.AverHoldCount);
            // A trace kept in storage holds the sweep's result as its one time slot.
            foreach (UserTrace t in UserTraces)
                t.Output?.Copy(t.Result, 0, t.Result.NumPoints, true);
            DataChanged(Data.Trace);
            for (int i = 0; i < Markers.Length; i++)
            {
                if (BandFunctionModes[i] == BandFunctionMode.Normal) BandFunctions[i].Valid = false;
                else BandFunctions[i].Compute(Markers[i]);
            }
            if (PkSearchHandler.ContPeakOn)
                PeakSearch(PkSearchHandler.ContPeakMkrNum, PeakSearchType.NORMAL);
            DataChanged(Data.Markers);
        }

        /// <summary>
        /// Puts the marker (numbered from 1) on the highest point of its trace.
        /// </summary>
        public bool PeakSearch(int mkrNum, PeakSearchType type)
        {
            if (mkrNum < 1 || mkrNum > Markers.Length)
                return false;
            bool found = Markers[mkrNum - 1].MoveToPeak();
            PeakSearchComplete?.Invoke(found, mkrNum, type);
            if (found) DataChanged(Data.Markers);
            return found;
        }

        public void Abort()
        {
            Aborting = true;
            _resume.Set();
        }

        public void Pause(bool pausing)
        {
            if (pausing == EnginePaused)
            {
                if (!pausing) PauseAborted?.Invoke(this, EventArgs.Empty);
                return;
            }
            EnginePaused = pausing;
            if (pausing)
            {
                _resume.Reset();
                Paused?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                _resume.Set();
                Resumed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void StopStateMachine()
        {
            _stopped = true;
            Abort();
        }

        public void NoiseSourceTypeUpdate(NoiseSourceType type)
        {
            NoiseSourceType = type;
        }

        public void NoiseSourceStateUpdate(OnOffValue state)
        {
            NoiseSourceState = state;
        }

        public void ClearStoredTraces()
        {
            foreach (UserTrace t in UserTraces)
                t.Clear();
        }

        // A user trace takes its source's new data by its mode: written over, held at its highest,
        // or averaged over the sweeps counted so far.
        private static void Accumulate(UserTrace t, int count)
        {
            ISpectrum src = t.SourceTrace, dst = t.Result;
            int n = Math.Min(src.NumPoints, dst.NumPoints);
            bool first = dst.NumValidPoints == 0;
            dst.Copy(src, 0, 0, true); // the sweep's axis
            for (int i = 0; i < n; i++)
            {
                double v = src.Y[i];
                switch (t.Mode)
                {
                    case TraceTypes.MaxHold:
                        dst.Y[i] = first ? v : Math.Max(dst.Y[i], v);
                        break;
                    case TraceTypes.Average:
                    case TraceTypes.Log:
                    case TraceTypes.Rms:
                    case TraceTypes.Linear:
                        dst.Y[i] = first || count <= 1 ? v : dst.Y[i] + (v - dst.Y[i]) / count;
                        break;
                    default:
                        dst.Y[i] = v;
                        break;
                }
            }
            dst.NumValidPoints = n;
        }

        /// <summary>
        /// Loads a stored trace (spectrogram or powergram slot) into a display trace.
        /// </summary>
        public void ReadTraceStorage(int displayTraceIndex, int sourceTraceIndex, int slotIndex)
        {
            DataChanged(Data.Trace);
        }

        public void Dispose()
        {
            StopStateMachine();
            _idle.Set();
        }

        protected void OnEEPROMReadFailure()
        {
            EEPROMReadFailure?.Invoke(this, EventArgs.Empty);
        }
    }
}
