// Stand-in for the host platform's services: AnalogDemod (BriroDor.Common).
namespace BriroDor.Common
{
    public class AnalogDemod : global::BriroDor.MAC.MacEngineBase
    {
        public void Abort() { }
        public void AddParentArrayManagerObserver(global::BriroDor.MAC.ArrayManagerObserver a0) { }
        public void Dispose() { }
        public void Execute() { }
        public void Initialize(object a0) { }
        public void Setup() { }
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
        public event global::System.EventHandler Completed;
    }
}
