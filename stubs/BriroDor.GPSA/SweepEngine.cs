// Stand-in for the host platform's swept analyzer engine: SweepEngine (BriroDor.GPSA), one swept
// acquisition. Its settings are Inputs; Setup sizes and places the result traces (Data) on the
// span the settings give; Execute runs one sweep and reports Completed, or Aborted if Abort came
// first. Each sweep fills the traces with the simulated input.
using System;
using System.Collections;
using Agilent.Physics;

namespace BriroDor.GPSA
{
    public class SweepEngine : IDisposable
    {
        public void ClearOverload() { }
        public void SetDataOffset(int offsetIndex, int offsetValue, global::BriroDor.Types.StoredGramType storageType) { }
        public int AverHoldCount { get; set; }
        public object DIAGProvider { get; set; }
        public bool Enabled { get; set; } = true;
        public bool NfeAppliedExternally { get; set; }
        public global::BriroDor.SmiTools.NoiseCorrections NoiseCorrector { get; set; }
        public double StreamingScaleFactor { get; set; }
        public event global::System.EventHandler<global::Agilent.Physics.AcquisitionErrorsEventArgs> AcquisitionError;
        public event global::System.EventHandler Overload;
        public event global::System.EventHandler OverloadSetup;
        public event global::System.EventHandler RFPreselOverload;
        public event global::System.EventHandler Triggered;
        public event global::System.EventHandler UsbPreampOverload;
        public event global::System.EventHandler WaitForTrigger;
        public const int NumResultTraces = 2;
        private readonly int _maxPoints;
        private bool _abort;

        public SweepEngine() : this(null, null, null, null, 100001, null) { }

        public SweepEngine(PhysicsRequestFactory acqSource, Hashtable platformConfig, object arrayManagerObserver, object syncRoot, int maxPoints, object owner)
        {
            AcqSource = acqSource;
            PlatformConfig = platformConfig;
            SyncRoot = syncRoot ?? new object();
            _maxPoints = maxPoints;
            Data = new ISpectrum[NumResultTraces];
            for (int i = 0; i < Data.Length; i++)
                Data[i] = new Spectrum(0);
        }

        public PhysicsRequestFactory AcqSource { get; private set; }
        public Hashtable PlatformConfig { get; private set; }
        public object SyncRoot { get; private set; }
        public SweepParms Inputs { get; set; } = new SweepParms();
        public object InputsBlock { get; set; }
        public ISpectrum[] Data { get; private set; }
        public bool AllowFft { get; set; }
        public BriroDor.Types.FftConfigType FftConfigType { get; set; }
        public bool SWPreselected { get; set; }
        public bool OverloadState { get; private set; }
        // The real-time results: one more result (one FFT of the span) each sweep.
        public RtsaResults RtsaResults { get; set; } = new RtsaResults();

        public event EventHandler Completed;
        public event EventHandler Aborted;

        public void Setup()
        {
            _abort = false;
            int points = Math.Max(1, Math.Min(_maxPoints, Inputs.DataAmount > 0 ? Inputs.DataAmount : 1001));
            foreach (ISpectrum s in Data)
            {
                if (s.NumPoints != points)
                    s.Resize(points);
                s.CenterFreq = Inputs.CenterFrequency;
                s.Span = Inputs.Span;
            }
        }

        public void Execute()
        {
            if (_abort)
            {
                Aborted?.Invoke(this, EventArgs.Empty);
                return;
            }
            // The sweep sees the simulated input across its span through its resolution bandwidth.
            foreach (ISpectrum s in Data)
            {
                if (s.NumPoints > 1 && s.Y.Length >= s.NumPoints)
                    Array.Copy(BriroDor.MAC.SimulatedInput.SpectrumDbm(Inputs.CenterFrequency, Inputs.Span, Inputs.ResolutionBW, s.NumPoints), s.Y, s.NumPoints);
                s.NumValidPoints = s.NumPoints;
            }
            // The real-time density: the share of the sweep's spectra (all alike here) at each of 100 levels over the ten
            // divisions below the reference level, a row a level (the lowest first), a column a point of the span.
            if (Inputs.DoHistogram && Data[0].NumPoints > 0)
            {
                int w = Data[0].NumPoints, h = 100;
                var map = new Agilent.Common.MemoryManager.ArraySegmentEx<float> { Length = w * h };
                double bottom = Inputs.RefLevel - 10 * Inputs.ScalePerDiv, step = 10 * Inputs.ScalePerDiv / h;
                for (int x = 0; x < w; x++)
                {
                    double row = Math.Floor((Data[0].Y[x] - bottom) / step);
                    if (row >= 0 && row < h) map[(int)row * w + x] = 1f;
                }
                lock (RtsaResults.Syncroot) { RtsaResults.Histogram = new BriroDor.Types.RtsaHistogram { DensityMap = map, Width = w, Height = h }; RtsaResults.Width = w; RtsaResults.Height = h; }
            }
            lock (RtsaResults.Syncroot) { RtsaResults.FftCount++; RtsaResults.ResultCounter++; RtsaResults.Edition++; }
            Completed?.Invoke(this, EventArgs.Empty);
        }

        public void Abort()
        {
            _abort = true;
        }

        public void Dispose()
        {
            Abort();
        }
    }
}
