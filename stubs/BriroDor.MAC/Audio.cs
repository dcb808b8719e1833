// Stand-in for the host platform's measurement engines and signal processing: Audio (BriroDor.MAC), the audio
// analyzer engine. Its input is the simulated signal (SimulatedInput): the carrier reaches the audio digitizer
// where its frequency lies in the audio band that the filters leave (above the high-pass corner, below the
// low-pass corner or half the sampling rate), together with the thermal noise of that band. From it the engine
// gives the tone's frequency (the counter), the level in volts rms into 50 ohm, the distortion (noise and
// distortion over the total, in percent) and the SINAD (total over noise and distortion, a voltage ratio); a gain
// request reports the level and no DC offset.
namespace BriroDor.MAC
{
    public class Audio
    {
        // The digitizer's rate when the measurement gives none.
        const double DefaultSamplingRate = 625e3;
        public enum MeasFlow
        {
            MeasAudioDistortion,
            MeasAudioFreq,
            MeasAudioLevel,
        }
        public event System.EventHandler Completed;
        public void Abort() { }
        public void Dispose() { }
        public void Execute()
        {
            if (SamplingRate <= 0) SamplingRate = DefaultSamplingRate;
            int decimation = System.Math.Max(1, RequestedDecimation);
            double top = SamplingRate / decimation / 2, bottom = 0;
            if (LowPassFilterState && LowPassFilterBW > 0) top = System.Math.Min(top, LowPassFilterBW);
            if (HighPassFilterState && HighPassFilterBW > 0) bottom = HighPassFilterBW;
            double f = SimulatedInput.CarrierHz;
            bool inBand = f > bottom && f < top;
            double tone = inBand ? System.Math.Pow(10, SimulatedInput.CarrierDbm / 10) * 1e-3 : 0;
            double noise = System.Math.Pow(10, SimulatedInput.NoiseDbm(System.Math.Max(top - bottom, 1)) / 10) * 1e-3;
            double vTone2 = tone * 50, vNoise2 = noise * 50;
            AudioLevel = (float)System.Math.Sqrt(vTone2 + vNoise2);
            AudioFrequencyCounter = inBand ? (float)f : 0f;
            AudioDistortion = (float)(100 * System.Math.Sqrt(vNoise2 / (vTone2 + vNoise2)));
            AudioSINAD = (float)System.Math.Sqrt((vTone2 + vNoise2) / vNoise2);
            MeasuredVrms = AudioLevel;
            MeasuredDcOffset = 0;
            NumPoints = NumPoints > 0 ? NumPoints : 32768;
            CaptureTime = (float)(NumPoints * decimation / SamplingRate);
            var samples = new float[NumPoints];
            double step = 2 * System.Math.PI * (inBand ? f : 0) * decimation / SamplingRate, amplitude = System.Math.Sqrt(2 * vTone2);
            for (int n = 0; n < samples.Length; n++) samples[n] = (float)(amplitude * System.Math.Sin(step * n));
            AudioAcqData = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            AudioAcqData.Resize(samples.Length);
            for (int n = 0; n < samples.Length; n++) AudioAcqData[n] = samples[n];
            Completed?.Invoke(this, System.EventArgs.Empty);
        }
        public void Initialize(object p0) { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public void SetArrayManagerMac(object arrayManagerMac) { }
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
