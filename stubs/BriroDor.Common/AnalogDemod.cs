// Stand-in for the host platform's services: AnalogDemod (BriroDor.Common), the analog demodulation engine.
// A plain stand-in: it demodulates the simulated signal (SimulatedInput), one unmodulated carrier and the
// noise floor. From the signal it gives the carrier's power and frequency error in the channel bandwidth
// around the centre frequency and the RF spectrum of the span; an unmodulated carrier has no modulation, so
// the demodulated waveform, deviation/depth, modulation rate and distortion are those of an ideal signal (zero)
// and the AF spectrum is the noise floor of the AF resolution bandwidth.
namespace BriroDor.Common
{
    public class AnalogDemod : global::BriroDor.MAC.MacEngineBase
    {
        const int SpectrumPoints = 1001;
        public new void Abort() { }
        public void AddParentArrayManagerObserver(global::BriroDor.MAC.ArrayManagerObserver observer) { }
        public void Dispose() { }
        public new void Execute()
        {
            double center = CenterFrequency, channel = ChannelBW > 0 ? ChannelBW : ChannelBandwidth;
            double span = ToDouble(RFSpectrumSpan, channel * 2), rbw = ToDouble(RFSpectrumRBW, span / 100);
            bool inChannel = System.Math.Abs(global::BriroDor.MAC.SimulatedInput.CarrierHz - center) <= channel / 2;
            double carrier = inChannel ? System.Math.Pow(10, global::BriroDor.MAC.SimulatedInput.CarrierDbm / 10) : 0;
            CarrierPower = 10 * System.Math.Log10(carrier + System.Math.Pow(10, global::BriroDor.MAC.SimulatedInput.NoiseDbm(channel) / 10));
            CarrierFreqError = inChannel ? global::BriroDor.MAC.SimulatedInput.CarrierHz - center : 0;
            RFSpectrum = Segment(global::BriroDor.MAC.SimulatedInput.SpectrumDbm(center, span, rbw, SpectrumPoints));
            double afRbw = ToDouble(AFRBW, 100), afNoise = global::BriroDor.MAC.SimulatedInput.NoiseDbm(afRbw) - CarrierPower;
            var af = new double[SpectrumPoints];
            for (int i = 0; i < af.Length; i++) af[i] = afNoise;
            AFSpectrum = Segment(af);
            int points = System.Math.Max(1, (int)ToDouble(WaveformPoints, SpectrumPoints));
            double sweep = ToDouble(WaveformSweepTime, 1e-3);
            Waveform = Segment(new double[points]);
            SampleInterval_PostDemod = sweep / points;
            SampleInterval_PreDemod = channel > 0 ? 1 / (1.25 * channel) : SampleInterval_PostDemod;
            if (DemodTime <= 0) DemodTime = sweep;
            DemodRawDataSegment = Segment(new float[points]);
            // The carrier's IQ samples: its amplitude in volts (50 ohm) at its frequency offset.
            double volts = System.Math.Sqrt(carrier * 1e-3 * 50);
            var iq = new float[2 * points];
            for (int n = 0; n < points; n++)
            {
                double phase = 2 * System.Math.PI * CarrierFreqError * n * SampleInterval_PostDemod;
                iq[2 * n] = (float)(volts * System.Math.Cos(phase));
                iq[2 * n + 1] = (float)(volts * System.Math.Sin(phase));
            }
            IqRawDataSegment = Segment(iq);
            AlignedIqDataSegment = Segment(iq);
            ActualIFBw = channel;
            DepthPosPeak = DepthNegPeak = DepthRMS = DepthPosPeakAvg = DepthNegPeakAvg = 0;
            DeviationPosPeak = DeviationNegPeak = DeviationRMS = DeviationPosPeakAvg = DeviationNegPeakAvg = 0;
            ModulationRate = 0;
            SINAD = SNR = THD = DistOverTotalPower = 0;
            ResultValidity = global::BriroDor.InstInterfaces.Validity.NoMod;
            Completed?.Invoke(this, global::System.EventArgs.Empty);
        }
        static double ToDouble(object value, double fallback)
        {
            try { return value == null ? fallback : System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture); }
            catch (System.Exception) { return fallback; }
        }
        static global::Agilent.Common.MemoryManager.ArraySegmentEx<T> Segment<T>(T[] values)
        {
            var segment = new global::Agilent.Common.MemoryManager.ArraySegmentEx<T>();
            segment.Resize(values.Length);
            for (int i = 0; i < values.Length; i++) segment[i] = values[i];
            return segment;
        }
        public new void Initialize(object a0) { }
        public new void Setup() { }
        public bool Active { get; set; }
        public bool AnalogOut { get; set; }
        public bool AudioEnable { get; set; }
        public double ChannelBandwidth { get; set; }
        public bool Continuous { get; set; }
        public double DeEmphasis { get; set; }
        public bool DeEmphasisEnable { get; set; }
        public global::BriroDor.Types.DemodType DemodType { get; set; }
        public global::Agilent.SAPhysics.ExternalMixing.MixerSetup MixerSetup { get; set; }
        public global::BriroDor.GPSA.RbwShape RbwShape { get; set; }
        public global::BriroDor.Types.RFSignalInput RFSignalInput { get; set; }
        public global::BriroDor.Types.RfInputPort RfInputPort { get; set; }
        public object AFRBW { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<double> AFSpectrum { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<double>();
        public object AFStartFreq { get; set; }
        public object AFStopFreq { get; set; }
        public double ActualIFBw { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> AlignedIqDataSegment { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public bool ArbitrarySampleRate { get; set; }
        public bool AutoCarrierFrequency { get; set; }
        public bool AutoCarrierPhase { get; set; }
        public object BebopFile { get; set; }
        public object BebopServer { get; set; }
        public double CarrierFreqError { get; set; }
        public double CarrierPower { get; set; }
        public double CenterFrequency { get; set; }
        public double ChannelBW { get; set; }
        public string DataSourceLocation { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> DemodRawDataSegment { get; set; }
        public double DemodTime { get; set; }
        public double DepthNegPeak { get; set; }
        public double DepthNegPeakAvg { get; set; }
        public double DepthPosPeak { get; set; }
        public double DepthPosPeakAvg { get; set; }
        public double DepthRMS { get; set; }
        public bool DetectAllFlag { get; set; }
        public int DetectorMode { get; set; }
        public double DeviationNegPeak { get; set; }
        public double DeviationNegPeakAvg { get; set; }
        public double DeviationPosPeak { get; set; }
        public double DeviationPosPeakAvg { get; set; }
        public double DeviationRMS { get; set; }
        public double DistOverTotalPower { get; set; }
        public object ElecAttBypass { get; set; }
        public object ElecAttenuation { get; set; }
        public bool Enabled { get; set; }
        public double ExternalAtten { get; set; }
        public object FeGain { get; set; }
        public global::BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public object IFType { get; set; }
        public global::Agilent.Common.MemoryManager.IArraySegmentEx<float> IqRawDataSegment { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<double> LSpectrum { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<double>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<double> LWaveform { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<double>();
        public bool LowBandSwitchBypass { get; set; }
        public string MeasName { get; set; }
        public object MechAttenuation { get; set; }
        public bool MechanicalAttenuationBypass { get; set; }
        public object ModulationFormat { get; set; }
        public double ModulationRate { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<double> MonoSpectrum { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<double>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<double> MonoWaveform { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<double>();
        public global::BriroDor.MAC.ParamsValidity ParameterValidity { get; set; }
        public object PhysicsServerLocation { get; set; }
        public object PlatformDatabase { get; set; }
        public object PreAmpMode { get; set; }
        public object Profiling { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<double> RFSpectrum { get; set; }
        public object RFSpectrumRBW { get; set; }
        public object RFSpectrumSpan { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<double> RSpectrum { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<double>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<double> RWaveform { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<double>();
        public object RemoveTiggerJitter { get; set; }
        public int ResultOpt { get; set; }
        public global::BriroDor.InstInterfaces.Validity ResultValidity { get; set; }
        public BriroDor.MAC.SAInputOutputProperties SAInputOutputs { get; set; } = new BriroDor.MAC.SAInputOutputProperties();
        public double SINAD { get; set; }
        public object SINADBandwidth { get; set; }
        public double SNR { get; set; }
        public double SampleInterval_PostDemod { get; set; }
        public double SampleInterval_PreDemod { get; set; }
        public bool SignalingMode { get; set; }
        public double SignalingToneFreq { get; set; }
        public object Simulate { get; set; }
        public object SimulateGroupDelayT { get; set; }
        public bool SimulateNoise { get; set; }
        public bool SimulatePhaseOffset { get; set; }
        public SimulationType SimulationSignal { get; set; }
        public enum SimulationType { Baseband, Cable, Receiver }
        public object StabilizeWaveform { get; set; }
        public global::System.Collections.Hashtable StatusBits { get; set; } = new global::System.Collections.Hashtable();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<double> StereoSpectrum { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<double>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<double> StereoWaveform { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<double>();
        public double THD { get; set; }
        public bool UsePreSelector { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<double> Waveform { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<double>();
        public object WaveformOffsetTime { get; set; }
        public object WaveformPoints { get; set; }
        public object WaveformSweepTime { get; set; }
        public bool enableFMStereo { get; set; }
        public bool enableRDSDecode { get; set; }
        public bool estimateStereoFreq { get; set; }
        public new event global::System.EventHandler Completed;
    }
}
