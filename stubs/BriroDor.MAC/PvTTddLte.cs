// Stand-in for the host platform's measurement engines and signal processing: PvTTddLte (BriroDor.MAC).
namespace BriroDor.MAC
{
    public partial class PvTTddLte : BriroDor.MAC.MacEngineBase
    {
        public enum PrachPreambleFormat
        {
            Format0,
            OFF,
        }
        public void ConstructBurstSearchSpace() { }
        public void Dispose() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public double AcquisitionTime { get; set; }
        public double ActualAcqTime { get; set; }
        public int ActualAcquisitionPoints { get; set; }
        public double ActualIFBw { get; set; }
        public double ActualSampleInterval { get; set; }
        public bool AllOffPowerState { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public bool ArbitrarySampleRate { get; set; }
        public bool AutoTimingAdjust { get; set; }
        public int AverageCount { get; set; }
        public BriroDor.MAC.PvTTddLte.AverageModeSelection AverageMode { get; set; }
        public enum AverageModeSelection
        {
            Exponential,
            TraceAverage,
        }
        public int AverageNumber { get; set; }
        public bool AverageState { get; set; }
        public double BTSOffPowerLimit { get; set; }
        public double CenterFrequency { get; set; }
        public bool ContinuousMode { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool DebugDisableParallel { get; set; }
        public int DecimatedAcquisitionPoints { get; set; }
        public double DecimatedAcquisitionTime { get; set; }
        public double DecimatedSampleInterval { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DecimatedUpperLimitLine { get; set; }
        public double DisplayMarginTime { get; set; }
        public double DownEndLevel { get; set; }
        public double DownStartLevel { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> EntireMagSqrAvg { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> EntireRf70usRmsDbm { get; set; }
        public bool[] ExpectSlotDirection { get; set; }
        public double[] ExpectSlotStartTime { get; set; }
        public double[] ExpectSlotWidthTime { get; set; }
        public double ExternalAtten { get; set; }
        public double ExtraHeadingCaptureTime { get; set; }
        public double ExtraTrailingCaptureTime { get; set; }
        public bool Fast70usRMSPowerState { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double GuardPeriodWidth { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqDataMagSqr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqDataMagSqrRaw { get; set; }
        public bool IsFeldSparActive { get; set; }
        public bool IsFixedOnePassPvT { get; set; }
        public bool IsNbIot { get; set; }
        public bool IsSubframe6Special { get; set; }
        public bool IsTDD { get; set; }
        public double LatestDisplayStartTime { get; set; }
        public BriroDor.Types.RadioDevice LinkType { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MaxBTSTransientPeriod { get; set; }
        public double MaxPower { get; set; }
        public double MaxRampDownTime { get; set; }
        public double MaxRampUpTime { get; set; }
        public double MeanPower { get; set; }
        public double MeanPowerSecond { get; set; }
        public double MechAttenuation { get; set; }
        public double MinOffPower { get; set; }
        public double MinPower { get; set; }
        public enum NbIotSubcarrSpacing
        {
            Nbiot15kHz,
            Nbiot3_75kHz,
        }
        public BriroDor.MAC.PvTTddLte.NbIotSubcarrSpacing NbIotSubcarrierSpacing { get; set; }
        public bool NfeState { get; set; }
        public bool NoiseCorrectionState { get; set; }
        public bool NoisePowAcqNeeded { get; set; }
        public int NumOfSlotsFound { get; set; }
        public double OffPower { get; set; }
        public double OffPowerAfter { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> OffPowerLimitLine { get; set; }
        public double OffPowerMeasurementBW { get; set; }
        public double OffPowerTime { get; set; }
        public double OneSymbolWidth { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public int PointsInResultTrace { get; set; }
        public BriroDor.MAC.PvTTddLte.PrachPreambleFormat PrachAndSrsSelection { get; set; }
        public double PreFilterBW { get; set; }
        public double PreSelectorOffset { get; set; }
        public bool PredictedDANLAcqNeeded { get; set; }
        public double RampDownStartTime { get; set; }
        public double RampDownStopTime { get; set; }
        public double RampDownTime { get; set; }
        public double RampTimeLength { get; set; }
        public double RampUpStartTime { get; set; }
        public double RampUpStopTime { get; set; }
        public double RampUpTime { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> RawData { get; set; }
        public bool SRSState { get; set; }
        public bool[] SlotActiveState { get; set; }
        public bool SlotFound { get; set; }
        public int SlotNum { get; set; }
        public double[] SlotPower { get; set; }
        public double[] SlotStartTime { get; set; }
        public double[] SlotWidthTime { get; set; }
        public int StartSlot { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double[] SubframePower { get; set; }
        public double[] SubframeWidthTime { get; set; }
        public BriroDor.MAC.MiscEnums.OnOff TimeCorrections { get; set; }
        public int TracePointsToPickup { get; set; }
        public double TriggerDiffTime { get; set; }
        public double UEOffPowerLimit { get; set; }
        public double UpEndLevel { get; set; }
        public double UpStartLevel { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
