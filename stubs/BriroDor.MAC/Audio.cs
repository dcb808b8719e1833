// Stand-in for the host platform's measurement engines and signal processing: Audio (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Audio
    {
        public enum MeasFlow
        {
            MeasAudioDistortion,
            MeasAudioFreq,
            MeasAudioLevel,
        }
        public event System.EventHandler Completed;
        public void Abort() { }
        public void Dispose() { }
        public void Execute() { Completed?.Invoke(this, System.EventArgs.Empty); }
        public void Initialize(object p0) { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public void SetArrayManagerMac(object p0) { }
        public void Setup() { }
        public bool ADCOverload { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> AudioAcqData { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public bool AudioAutorangeOn { get; set; }
        public bool AudioDCCoupled { get; set; }
        public float AudioDistortion { get; set; }
        public float AudioFrequencyCounter { get; set; }
        public float AudioLevel { get; set; }
        public float AudioSINAD { get; set; }
        public int BandPassFilterType { get; set; }
        public int BebopInitWarning { get; set; }
        public bool BebopLogOn { get; set; }
        public BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public int BebopWarning { get; set; }
        public float CaptureTime { get; set; }
        public BriroDor.MAC.Audio.MeasFlow CurrentMeasurement { get; set; }
        public object DataFormat { get; set; }
        public string DataSourceLocation { get; set; }
        public object DataSourceLocationType { get; set; }
        public bool DeEmphasisState { get; set; }
        public float DeEmphasisTao { get; set; }
        public bool Enabled { get; set; }
        public double EstimatedFreq { get; set; }
        public bool FIROutOfRange { get; set; }
        public Agilent.SAPhysics.MMRXInputDigitizer.GainRangeSetting GainSetting { get; set; }
        public float HighPassFilterBW { get; set; }
        public bool HighPassFilterState { get; set; }
        public BriroDor.StateMachine.MMRXInputMode InputMode { get; set; }
        public float LowPassFilterBW { get; set; }
        public bool LowPassFilterState { get; set; }
        public double MeasuredDcOffset { get; set; }
        public double MeasuredVrms { get; set; }
        public Agilent.Physics.MMRXInputMeasurementMode MeasurementMode { get; set; }
        public int NumPoints { get; set; }
        public object PhysicsServerLocation { get; set; }
        public int RequestedDecimation { get; set; }
        public double SamplingRate { get; set; }
        public bool SigHi { get; set; }
        public bool SigLow { get; set; }
    }
}
