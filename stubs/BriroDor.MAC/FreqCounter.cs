// Stand-in for the host platform's measurement engines and signal processing: FreqCounter (BriroDor.MAC).
// It counts the simulated signal (SimulatedInput) seen through its resolution filter at the tuning
// frequency: when that power reaches the threshold (in auto, 10 dB above the filter's noise floor), the
// count is the carrier's frequency, resolved to one cycle of the gate time; otherwise the signal is low.
namespace BriroDor.MAC
{
    public class FreqCounter
    {
        public event System.EventHandler Completed;
        public void Abort() { }
        public void AddParentArrayManagerObserver(object observer) { }
        public void Dispose() { }
        public void Execute()
        {
            double rbw = ResolutionBW > 0 ? ResolutionBW : 1e3;
            MaxPower = SimulatedInput.SpectrumDbm(TuningFreq, 0, rbw, 2)[0];
            SigLow = MaxPower < (AutoThreshold ? SimulatedInput.NoiseDbm(rbw) + 10 : Threshold);
            double gate = GateTime > 0 ? GateTime : 0.1;
            CounterResult = SigLow ? double.NaN : System.Math.Round(SimulatedInput.CarrierHz * gate) / gate;
            TuningFreqError = SigLow ? double.NaN : CounterResult - TuningFreq;
            Completed?.Invoke(this, System.EventArgs.Empty);
        }
        public void Initialize(object p0) { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public void ResetSigLow() { SigLow = false; }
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
