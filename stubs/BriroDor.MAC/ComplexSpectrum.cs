// Stand-in for the host platform's measurement engines and signal processing: ComplexSpectrum (BriroDor.MAC).
namespace BriroDor.MAC
{
    public partial class ComplexSpectrum : BriroDor.MAC.MacIQMeasBase
    {
        public void DebugResetTiming() { }
        public void Dispose() { }
        public System.Collections.Hashtable GetVariables() { return default; }
        public void ReleaseResources() { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public int AccumulationCount { get; set; }
        public BriroDor.MAC.AccumulationMode AccumulationMode { get; set; }
        public int AccumulationPeriod { get; set; }
        public int AcquisitionPoints { get; set; }
        public double ActualAcqTime { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public double CenterFrequency { get; set; }
        public double ChannelFilterAlpha { get; set; }
        public double ChannelFilterBandwidth { get; set; }
        public BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum ChannelFilterShape { get; set; }
        public double ClippingLevel { get; set; }
        public Agilent.SAPhysics.SweptBuckets.DataFormat DataFormat { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public double DbFS { get; set; }
        public long DebugReportAtCount { get; set; }
        public static System.Diagnostics.TraceSwitch DebugSwitch { get; set; } = new System.Diagnostics.TraceSwitch("ComplexSpectrum", "complex spectrum engine tracing");
        public double ENBW { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public bool ExtendIfFlatness { get; set; }
        public double ExternalAtten { get; set; }
        public bool FastCaptureActivated { get; set; }
        public BriroDor.Types.FastCaptureDataFormatType FastCaptureDataFormat { get; set; }
        public long FastCaptureLength { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public int FftDataUsed { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray FftData_MagSqr { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray FftData_MagSqrLog { get; set; }
        public int FftLengthInPoints { get; set; }
        public int FftLengthInPointsMaximum { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double IFBW { get; set; }
        public double IFGainOffset { get; set; }
        public Keysight.SA.Data.IFGainState IFGainState { get; set; }
        public bool IFHighGain { get; set; }
        public Agilent.Physics.IFTypes IFType { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray IQ_Data_MagSqr { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray IQ_Data_MagSqrLog { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray IQ_Data_Volts { get; set; }
        public object LOMode { get; set; }
        public bool LoDither { get; set; }
        public BriroDor.Types.ImageShiftMixingLockEnum LoMixingMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public bool MagPhsDeltaEnable { get; set; }
        public double MaxFftPwr { get; set; }
        public double MaxIQPwr { get; set; }
        public double MechAttenuation { get; set; }
        public bool MechanicalAttenuationBypass { get; set; }
        public bool MpData_Available { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> MpData_IQDeltaDb { get; set; }
        public object MpData_IQDeltaPhase { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray Phase_Rad { get; set; }
        public string PhysicsServerLocation { get; set; }
        public bool PipelinedAcqEnabled { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public bool ResetIQParams { get; set; }
        public System.Guid ResourceLock { get; set; }
        public double SampleInterval { get; set; }
        public double SecondInputAttenuation { get; set; }
        public double Span { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double TriggerInterpolatorTime { get; set; }
        public bool UsePreSelector { get; set; }
        public double Used_Span { get; set; }
        public int VideoDecimation { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray WindowData { get; set; }
        public double WindowDelay { get; set; }
        public int WindowLengthInPoints { get; set; }
        public BriroDor.Dsp.FourierTransform.WindowShape WindowShape { get; set; }
        public double WindowZeroPadRatio { get; set; }
    }
}
