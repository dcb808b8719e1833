// Stand-in for the host platform's measurement engines and signal processing: the PvT engine (BriroDor.MAC), with its types.
namespace BriroDor.MAC
{
    public partial class PvT : MacSweptMeasBase
    {
        public enum BurstSyncType
        {
            BurstSyncRfImpulse,
            BurstSyncNonTscSync,
            BurstSyncTscSync,
            None,
            PredictedBurstSync,
            RampSync,
            RfPowerSync,
            ModSyncWithGMSKBasis,
            TimeSlotEnable,
            Normal,
            Slot,
            Selective,
            SimpleAuto,
            ManualPredefined,
            Trig,
            RFAmptd,
            Off,
            On,
            StartTimesTable,
            ActiveSlot,
            Burst,
            // The 1xEV-DO idle slot's sync on the RF amplitude is the engine's burst sync.
            RfAmptd = Burst,
        }
        public enum GsmPvtCustomMaskType
        {
            SpecificTimeSlot,
            Normal,
        }
        public void Dispose() { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public double AcquisitionTime { get; set; }
        public double Actual_IFBW { get; set; }
        public double Actual_SampleInterval { get; set; }
        public bool AlwaysCalcSlope { get; set; }
        public int AverageCounter { get; set; }
        public bool AverageModeRepeat { get; set; }
        public bool AverageState { get; set; }
        public bool BurstFound { get; set; }
        public double BurstSlopeDetectPeriod { get; set; }
        public double BurstSlopeThreshold { get; set; }
        public double[] BurstStartTime { get; set; }
        public BriroDor.MAC.PvT.BurstSyncType BurstSync { get; set; }
        public double[] BurstThresholdResult { get; set; }
        public double[] BurstWidthTime { get; set; }
        public double CenterFrequency { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public int Decimated_AcquisitionPoints { get; set; }
        public double Decimated_AcquisitionTime { get; set; }
        public double Decimated_SampleInterval { get; set; }
        public double DisplayMarginTime { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExpectedBurstSlotTime { get; set; }
        public double ExpectedBurstWidthTime { get; set; }
        public double ExternalAtten { get; set; }
        public double ExtraHeadingCaptureTime { get; set; }
        public double ExtraTrailingCaptureTime { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double FinalTriggerDelay { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IQ_Data_MagSqr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IQ_Data_Volts { get; set; }
        public bool IsThresholdLevelAbs { get; set; }
        public double LatestDisplayStartTime { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public int MaxAcqPoints { get; set; }
        public double MaxAllowedBurstWidthTime { get; set; }
        public int MaxNumOfBurstsToFind { get; set; }
        public int MaxPointsAfterDecimation { get; set; }
        public double MechAttenuation { get; set; }
        public double MinAllowedBurstWidthTime { get; set; }
        public bool MultiCarrierFilterState { get; set; }
        public double NoiseFloor { get; set; }
        public int NumOfBurstsFound { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public int PointsInResultTrace { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreFilterBW { get; set; }
        public double PreSelectorOffset { get; set; }
        public double RequestedCaptureTime { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public BriroDor.MAC.PvT1xev.StepsToExecuteType StepsToExecute { get; set; }
        public double ThresholdLevel { get; set; }
        public BriroDor.MAC.MiscEnums.OnOff TimeCorrections { get; set; }
        public Keysight.SA.Data.TimeRefType TimeRef { get; set; }
        public double TimeRefOffset { get; set; }
        public double TriggerHoldoff { get; set; }
        public double TriggerInterpolatorTime { get; set; }
        public bool UsePreSelector { get; set; }
        public int VideoDecimation { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual VideoDecimationMode { get; set; }
    }
}
