// Stand-in for the host platform's measurement engines and signal processing: TxPower (BriroDor.MAC).
namespace BriroDor.MAC
{
    public partial class TxPower : BriroDor.MAC.MacEngineBase
    {
        public void Dispose() { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public int AboveThresholdPts { get; set; }
        public double AcquisitionTime { get; set; }
        public int Actual_AcquisitionPoints { get; set; }
        public double Actual_AcquisitionTime { get; set; }
        public int AnalysisTimeSlotIndex { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public double BurstWidthInput { get; set; }
        public double CenterFrequency { get; set; }
        public double ChannelFilterAlpha { get; set; }
        public double ChannelFilterBandwidth { get; set; }
        public BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum ChannelFilterShape { get; set; }
        public double ConstantTimeSlotDelay { get; set; }
        public double CurrentMaxValueInTrace { get; set; }
        public double CurrentMinValueInTrace { get; set; }
        public double CurrentOutputPwr_Averaged { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double FullBurstWidth { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IQ_Data_MagSqr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IQ_Data_MagSqrLog { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IQ_Data_Volts { get; set; }
        public bool IsThresholdLevelAbs { get; set; }
        public bool MeasMethodIsAboveThreshold { get; set; }
        public BriroDor.MAC.MacBasis.TxpMeasMethod MeasMethodTdscdma { get; set; }
        public int MeasuredBurstPoints { get; set; }
        public double MeasuredBurstStartTime { get; set; }
        public double MeasuredBurstStopTime { get; set; }
        public double MeasuredBurstWidth { get; set; }
        public bool MeasuredBurstWidthAutoMan { get; set; }
        public double MechAttenuation { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public bool RRCFilterIsUsed { get; set; }
        public double SecondInputAttenuation { get; set; }
        public int SingleTimeSlotPts { get; set; }
        public double ThresholdLevel { get; set; }
        public BriroDor.MAC.MiscEnums.OnOff TimeCorrections { get; set; }
        public bool TriggerDelayStateUI { get; set; }
        public double TriggerDelayUI { get; set; }
        public double Actual_SampleInterval { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public int MaxAcqPoints { get; set; }
        public bool MeasModeIsTDSCDMA { get; set; }
        public string PhysicsServerLocation { get; set; }
        public bool PipelinedAcqEnabled { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
    }
}
