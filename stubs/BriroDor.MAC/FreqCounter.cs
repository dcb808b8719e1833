// Stand-in for the host platform's measurement engines and signal processing: FreqCounter (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class FreqCounter
    {
        public event System.EventHandler Completed;
        public void Abort() { }
        public void AddParentArrayManagerObserver(object p0) { }
        public void Dispose() { }
        public void Execute() { }
        public void Initialize(object p0) { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public void ResetSigLow() { }
        public void Setup() { }
        public object AutoThreshold { get; set; }
        public object CounterResult { get; set; }
        public bool Enabled { get; set; }
        public object GateTime { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MaxPower { get; set; }
        public object MechanicalAttenuation { get; set; }
        public object PhysicsServerLocation { get; set; }
        public object PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public object ResolutionBW { get; set; }
        public object RfInputRanging { get; set; }
        public bool SigLow { get; set; }
        public object Threshold { get; set; }
        public object TuningFreq { get; set; }
        public object TuningFreqError { get; set; }
        public object TuningMode { get; set; }
        public bool UsePreselector { get; set; }
    }
}
