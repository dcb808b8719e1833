// Stand-in for the host platform's measurement engines and signal processing: FreqCounter (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class FreqCounter
    {
        public event System.EventHandler Completed;
        public void Abort() { }
        public void AddParentArrayManagerObserver(object p0) { }
        public void Dispose() { }
        public void Execute() { Completed?.Invoke(this, System.EventArgs.Empty); }
        public void Initialize(object p0) { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public void ResetSigLow() { }
        public void Setup() { }
        public bool AutoThreshold { get; set; }
        public double CounterResult { get; set; }
        public bool Enabled { get; set; }
        public double GateTime { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MaxPower { get; set; }
        public double MechanicalAttenuation { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double ResolutionBW { get; set; }
        public bool RfInputRanging { get; set; }
        public bool SigLow { get; set; }
        public double Threshold { get; set; }
        public double TuningFreq { get; set; }
        public double TuningFreqError { get; set; }
        public bool TuningMode { get; set; }
        public bool UsePreselector { get; set; }
    }
}
