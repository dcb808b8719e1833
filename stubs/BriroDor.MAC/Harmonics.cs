// Stand-in for the host platform's measurement engines and signal processing: Harmonics (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Harmonics : BriroDor.MAC.MacEngineBase
    {
        public event System.EventHandler SegmentComplete;
        public void Dispose() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public double ElectricalAttenuation { get; set; }
        public bool[] HarmonicEnabled { get; set; }
        public double[] HarmonicFrequency { get; set; }
        public double[] HarmonicResBW { get; set; }
        public bool[] HarmonicResBWClamped { get; set; }
        public double[] HarmonicSweepTime { get; set; }
        public double MechanicalAttenuation { get; set; }
        public string PhysicsServerLocation { get; set; }
        public bool SignalIdActive { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public bool SupportSteppedBucket { get; set; }
        public double SweepTime { get; set; }
    }
}
