// Stand-in for the host platform's data model: PvTTdscdma (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class PvTTdscdma : BriroDor.MAC.MacEngineBase
    {
        public event global::System.EventHandler Completed;
        public global::BriroDor.MAC.IVariables Variables { get; } = new global::BriroDor.MAC.MacVariables();
        public void Abort() { }
        public void AddParentArrayManagerObserver(object p0) { }
        public void Dispose() { }
        public void Execute() { }
        public void Initialize(object p0) { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public void Setup() { }
        public object ADCDither { get; set; }
        public double AcquisitionTime { get; set; }
        public double ActualAcqTime { get; set; }
        public int ActualAcquisitionPoints { get; set; }
        public double ActualIFBw { get; set; }
        public double ActualSampleInterval { get; set; }
        public global::BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public object AverageCount { get; set; }
        public object AverageMode { get; set; }
        public enum AverageModeSelection { Expon, Repeat_Expon }
        public int AverageNumber { get; set; }
        public bool AverageState { get; set; }
        public double CenterFrequency { get; set; }
        public double ChannelFilterAlpha { get; set; }
        public double ChannelFilterBandwidth { get; set; }
        public object ChannelFilterShape { get; set; }
        public object ContinuousMode { get; set; }
        public string DataSourceLocation { get; set; }
        public object DataSourceLocationType { get; set; }
        public object DataSourceSimulationType { get; set; }
        public int DecimatedAcquisitionPoints { get; set; }
        public double DecimatedAcquisitionTime { get; set; }
        public double DecimatedSampleInterval { get; set; }
        public double DisplayMarginTime { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public bool Enabled { get; set; }
        public double[] ExpectSlotStartTime { get; set; }
        public double[] ExpectSlotWidthTime { get; set; }
        public double ExternalAtten { get; set; }
        public double ExtraHeadingCaptureTime { get; set; }
        public double ExtraTrailingCaptureTime { get; set; }
        public double FeGain { get; set; }
        public global::BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public object FilterShape { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public global::BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> IqDataMagSqr { get; set; }
        public bool IsSigSweep { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public global::BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public double MeanPower { get; set; }
        public double MechAttenuation { get; set; }
        public double NoiseFloor { get; set; }
        public int NumOfSlotsFound { get; set; }
        public object PhysicsServerLocation { get; set; }
        public int PointsInResultTrace { get; set; }
        public double PreFilterBW { get; set; }
        public double PreSelectorOffset { get; set; }
        public double RampDownStartTime { get; set; }
        public double RampDownStopTime { get; set; }
        public double RampDownTime { get; set; }
        public double RampUpStartTime { get; set; }
        public double RampUpStopTime { get; set; }
        public double RampUpTime { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> RawData { get; set; }
        public double RequestedCaptureTime { get; set; }
        public bool RrcFilterIsUsed { get; set; }
        public bool[] SlotActiveState { get; set; }
        public bool SlotFound { get; set; }
        public int SlotNum { get; set; }
        public double[] SlotPower { get; set; }
        public double[] SlotStartTime { get; set; }
        public double[] SlotWidthTime { get; set; }
        public int StartSlot { get; set; }
        public global::System.Collections.Hashtable StatusBits { get; set; } = new global::System.Collections.Hashtable();
        public object TimeCorrections { get; set; }
        public double TriggerDiffTime { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
