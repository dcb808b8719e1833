// Stand-in for the host platform's measurement engines and signal processing: Harmonics (BriroDor.MAC),
// the harmonics engine. For each enabled harmonic it reads the simulated input at the harmonic's frequency
// through the harmonic's resolution bandwidth (the amplitude, in dBm), raising SegmentComplete after each
// and Completed at the end.
namespace BriroDor.MAC
{
    public class Harmonics : BriroDor.MAC.MacSweptMeasBase
    {
        // The engine's tones: the fundamental and its harmonics.
        const int Tones = 10;
        public event System.EventHandler SegmentComplete;
        public void Dispose() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }

        public override void Execute()
        {
            int n = HarmonicFrequency?.Length ?? 0;
            HarmonicAmplitude = new double[n];
            for (int i = 0; i < n; i++)
            {
                bool enabled = HarmonicEnabled == null || i >= HarmonicEnabled.Length || HarmonicEnabled[i];
                double rbw = HarmonicResBW != null && i < HarmonicResBW.Length && HarmonicResBW[i] > 0 ? HarmonicResBW[i] : 1e6;
                HarmonicAmplitude[i] = enabled ? SimulatedInput.SegmentDbm(HarmonicFrequency[i], HarmonicFrequency[i], rbw, 2)[0] : double.NaN;
                SegmentComplete?.Invoke(this, System.EventArgs.Empty);
            }
            OnCompleted();
        }

        public double[] HarmonicAmplitude { get; set; } = new double[0];
        public bool[] HarmonicEnabled { get; set; } = new bool[Tones];
        public double[] HarmonicFrequency { get; set; } = new double[Tones];
        public double[] HarmonicResBW { get; set; } = new double[Tones];
        public bool[] HarmonicResBWClamped { get; set; } = new bool[Tones];
        public double[] HarmonicSweepTime { get; set; } = new double[Tones];
        public bool SignalIdActive { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public bool SupportSteppedBucket { get; set; }
    }
}
