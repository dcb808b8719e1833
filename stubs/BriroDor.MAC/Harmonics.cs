// Stand-in for the host platform's measurement engines and signal processing: Harmonics (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Harmonics
    {
        public event System.EventHandler Completed;
        public event System.EventHandler SegmentComplete;
        public void Abort() { }
        public void AddParentArrayManagerObserver(BriroDor.MAC.ArrayManagerObserver p0) { }
        public void Dispose() { }
        public void Execute() { Completed?.Invoke(this, System.EventArgs.Empty); }
        public void Initialize(object p0) { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public void Setup() { }
        public double ElectricalAttenuation { get; set; }
        public bool Enabled { get; set; }
        public bool[] HarmonicEnabled { get; set; }
        public double[] HarmonicFrequency { get; set; }
        public double[] HarmonicResBW { get; set; }
        public bool[] HarmonicResBWClamped { get; set; }
        public double[] HarmonicSweepTime { get; set; }
        public double MechanicalAttenuation { get; set; }
        public string PhysicsServerLocation { get; set; }
        public bool SignalIdActive { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; }
        public object SupportSteppedBucket { get; set; }
        public double SweepTime { get; set; }
    }
}
