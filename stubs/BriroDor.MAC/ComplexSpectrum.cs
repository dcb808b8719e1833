// Stand-in for the host platform's measurement engines and signal processing: ComplexSpectrum (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ComplexSpectrum
    {
        public event System.EventHandler Completed;
        public void Abort() { }
        public void AddParentArrayManagerObserver(BriroDor.MAC.ArrayManagerObserver p0) { }
        public void DebugResetTiming() { }
        public void Dispose() { }
        public void Execute() { }
        public System.Collections.Hashtable GetVariables() { return default; }
        public void Initialize(object p0) { }
        public void ReleaseResources() { }
        public void Setup() { }
        public object ADCDither { get; set; }
        public int AccumulationCount { get; set; }
        public object AccumulationMode { get; set; }
        public int AccumulationPeriod { get; set; }
        public int AcquisitionPoints { get; set; }
        public object ActualAcqTime { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public object CenterFrequency { get; set; }
        public object ChannelFilterAlpha { get; set; }
        public object ChannelFilterBandwidth { get; set; }
        public BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum ChannelFilterShape { get; set; }
        public object ClippingLevel { get; set; }
        public object DataFormat { get; set; }
        public object DataSourceLocation { get; set; }
        public object DataSourceLocationType { get; set; }
        public object DataSourceSimulationType { get; set; }
        public object DbFS { get; set; }
        public long DebugReportAtCount { get; set; }
        public static object DebugSwitch { get; set; }
        public object ENBW { get; set; }
        public object ElecAttBypass { get; set; }
        public object ElecAttenuation { get; set; }
        public bool Enabled { get; set; }
        public object ExtendIfFlatness { get; set; }
        public object ExternalAtten { get; set; }
        public object FastCaptureActivated { get; set; }
        public BriroDor.Types.FastCaptureDataFormatType FastCaptureDataFormat { get; set; }
        public object FastCaptureLength { get; set; }
        public object FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public int FftDataUsed { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray FftData_MagSqr { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray FftData_MagSqrLog { get; set; }
        public object FftLengthInPoints { get; set; }
        public int FftLengthInPointsMaximum { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double IFBW { get; set; }
        public object IFGainOffset { get; set; }
        public object IFGainState { get; set; }
        public object IFHighGain { get; set; }
        public object IFType { get; set; }
        public double[] IQ_Data_MagSqr { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray IQ_Data_MagSqrLog { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray IQ_Data_Volts { get; set; }
        public object LOMode { get; set; }
        public object LoDither { get; set; }
        public object LoMixingMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public object MagPhsDeltaEnable { get; set; }
        public object MaxFftPwr { get; set; }
        public object MaxIQPwr { get; set; }
        public object MechAttenuation { get; set; }
        public bool MechanicalAttenuationBypass { get; set; }
        public bool MpData_Available { get; set; }
        public object MpData_IQDeltaDb { get; set; }
        public object MpData_IQDeltaPhase { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray Phase_Rad { get; set; }
        public object PhysicsServerLocation { get; set; }
        public object PipelinedAcqEnabled { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public object PreAmpMode { get; set; }
        public object PreFilterEnable { get; set; }
        public object PreSelectorOffset { get; set; }
        public bool ResetIQParams { get; set; }
        public System.Guid ResourceLock { get; set; }
        public double SampleInterval { get; set; }
        public object SecondInputAttenuation { get; set; }
        public object Span { get; set; }
        public object StatusBits { get; set; }
        public object TriggerInterpolatorTime { get; set; }
        public bool UsePreSelector { get; set; }
        public object Used_Span { get; set; }
        public object VideoDecimation { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray WindowData { get; set; }
        public object WindowDelay { get; set; }
        public object WindowLengthInPoints { get; set; }
        public BriroDor.Dsp.FourierTransform.WindowShape WindowShape { get; set; }
        public object WindowZeroPadRatio { get; set; }
    }
}
