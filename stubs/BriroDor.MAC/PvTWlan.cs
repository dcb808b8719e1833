// Stand-in for the host platform's measurement engines and signal processing: PvTWlan (BriroDor.MAC).
namespace BriroDor.MAC
{
    public partial class PvTWlan : BriroDor.MAC.MacEngineBase
    {
        public void Dispose() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public double AcquisitionTime { get; set; }
        public double ActualAcqTime { get; set; }
        public double Actual_IFBW { get; set; }
        public double Actual_SampleInterval { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public bool BurstFound { get; set; }
        public double BurstTime { get; set; }
        public double CenterFrequency { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public double DisplayMarginTime { get; set; }
        public double DownEndLevel { get; set; }
        public double DownStartLevel { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public int Entire_AcquisitionPoints { get; set; }
        public double Entire_AcquisitionTime { get; set; }
        public double ExternalAtten { get; set; }
        public double ExtraHeadingCaptureTime { get; set; }
        public double ExtraTrailingCaptureTime { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IQ_Data_MagSqr { get; set; }
        public double LatestDisplayStartTime { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public double MaxPower { get; set; }
        public double MeanPower { get; set; }
        public double MechAttenuation { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public int PointsInResultTrace { get; set; }
        public double PreFilterBW { get; set; }
        public double PreSelectorOffset { get; set; }
        public bool PvtEnhancedState { get; set; }
        public BriroDor.MAC.IRFInputPowerRange RFInputPowerRange { get; set; }
        public double RampDownStartLevel_dBm { get; set; }
        public double RampDownStartTime { get; set; }
        public double RampDownStopLevel_dBm { get; set; }
        public double RampDownStopTime { get; set; }
        public double RampDownTime { get; set; }
        public double RampTimeLength { get; set; }
        public double RampUpStartLevel_dBm { get; set; }
        public double RampUpStartTime { get; set; }
        public double RampUpStopLevel_dBm { get; set; }
        public double RampUpStopTime { get; set; }
        public double RampUpTime { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> RawData { get; set; }
        public double RequestedCaptureTime { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public BriroDor.MAC.MiscEnums.OnOff TimeCorrections { get; set; }
        public double UpEndLevel { get; set; }
        public double UpStartLevel { get; set; }
        public bool UsePreSelector { get; set; }
        public double WinTimeLen { get; set; }
    }
}
