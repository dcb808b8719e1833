// Stand-in for the host platform's measurement engines and signal processing: PvTWlan (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class PvTWlan
    {
        public event System.EventHandler Completed;
        public void Abort() { }
        public void AddParentArrayManagerObserver(BriroDor.MAC.ArrayManagerObserver p0) { }
        public void Dispose() { }
        public void Execute() { }
        public void Initialize(object p0) { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public void Setup() { }
        public object ADCDither { get; set; }
        public double AcquisitionTime { get; set; }
        public double ActualAcqTime { get; set; }
        public object Actual_IFBW { get; set; }
        public double Actual_SampleInterval { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public bool BurstFound { get; set; }
        public object BurstTime { get; set; }
        public object CenterFrequency { get; set; }
        public object DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public double DisplayMarginTime { get; set; }
        public object DownEndLevel { get; set; }
        public object DownStartLevel { get; set; }
        public object ElecAttBypass { get; set; }
        public object ElecAttenuation { get; set; }
        public bool Enabled { get; set; }
        public object Entire_AcquisitionPoints { get; set; }
        public object Entire_AcquisitionTime { get; set; }
        public double ExternalAtten { get; set; }
        public double ExtraHeadingCaptureTime { get; set; }
        public double ExtraTrailingCaptureTime { get; set; }
        public object FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public object IFBW { get; set; }
        public double IFGain { get; set; }
        public object IFTypeAuto { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IQ_Data_MagSqr { get; set; }
        public object LatestDisplayStartTime { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public object MaxPower { get; set; }
        public object MeanPower { get; set; }
        public object MechAttenuation { get; set; }
        public object PhysicsServerLocation { get; set; }
        public object PlatformDatabase { get; set; }
        public object PointsInResultTrace { get; set; }
        public object PreFilterBW { get; set; }
        public double PreSelectorOffset { get; set; }
        public object PvtEnhancedState { get; set; }
        public BriroDor.MAC.IRFInputPowerRange RFInputPowerRange { get; set; }
        public object RampDownStartLevel_dBm { get; set; }
        public object RampDownStartTime { get; set; }
        public object RampDownStopLevel_dBm { get; set; }
        public object RampDownStopTime { get; set; }
        public object RampDownTime { get; set; }
        public object RampTimeLength { get; set; }
        public object RampUpStartLevel_dBm { get; set; }
        public object RampUpStartTime { get; set; }
        public object RampUpStopLevel_dBm { get; set; }
        public object RampUpStopTime { get; set; }
        public object RampUpTime { get; set; }
        public object RawData { get; set; }
        public object RequestedCaptureTime { get; set; }
        public object StatusBits { get; set; }
        public BriroDor.MAC.MiscEnums.OnOff TimeCorrections { get; set; }
        public object UpEndLevel { get; set; }
        public object UpStartLevel { get; set; }
        public bool UsePreSelector { get; set; }
        public double WinTimeLen { get; set; }
    }
}
