// Stand-in for the host platform's TD-SCDMA power vs time engine (PvTTdscdma, created as BriroDor.MAC.PvTTdscdma):
// it captures the envelope of the simulated input in the IF bandwidth for the requested capture time (and the
// extra heading and trailing time) at 1.25 times that bandwidth, as I/Q volts and squared volts into 50 ohms,
// no more points than the result trace holds, and raises Completed. The simulated carrier is on all the time,
// so each of the sub-frame's slots is found where the engine expects it, at the carrier's in-band power.
namespace Keysight.SA.Data
{
    public class PvTTdscdma : BriroDor.MAC.MacEngineBase
    {
        public override void Execute()
        {
            double capture = (RequestedCaptureTime > 0 ? RequestedCaptureTime : 0.01) + ExtraHeadingCaptureTime + ExtraTrailingCaptureTime;
            int points = (int)System.Math.Round(capture * 1.25 * (IFBW > 0 ? IFBW : 1.28e6));
            if (PointsInResultTrace > 0) points = System.Math.Min(points, PointsInResultTrace);
            points = System.Math.Max(points, 2);
            double dt = capture / points, vSq = 50 * BriroDor.MAC.SimulatedEnvelope.InBandWatts(CenterFrequency, IFBW, -ExternalAtten);
            var raw = RawData ?? new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            var magSqr = IqDataMagSqr ?? new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            raw.Resize(2 * points); magSqr.Resize(points);
            for (int i = 0; i < points; i++) { raw[2 * i] = (float)System.Math.Sqrt(vSq); raw[2 * i + 1] = 0; magSqr[i] = (float)vSq; }
            RawData = raw; IqDataMagSqr = magSqr;
            ActualAcquisitionPoints = DecimatedAcquisitionPoints = points;
            ActualSampleInterval = DecimatedSampleInterval = dt;
            DecimatedAcquisitionTime = ActualAcqTime = points * dt;
            ActualIFBw = IFBW;
            MeanPower = 10 * System.Math.Log10(vSq / 50 * 1e3);
            int slots = ExpectSlotStartTime?.Length ?? 0;
            SlotFound = slots > 0;
            NumOfSlotsFound = slots;
            SlotActiveState = new bool[slots];
            SlotPower = new double[slots];
            SlotStartTime = new double[slots];
            SlotWidthTime = new double[slots];
            for (int i = 0; i < slots; i++)
            {
                SlotActiveState[i] = true;
                SlotPower[i] = MeanPower;
                SlotStartTime[i] = ExpectSlotStartTime[i];
                SlotWidthTime[i] = ExpectSlotWidthTime != null && i < ExpectSlotWidthTime.Length ? ExpectSlotWidthTime[i] : 0;
            }
            // The carrier has no ramps: they take no time, at the start and the end of the capture.
            RampUpStartTime = RampUpStopTime = 0;
            RampDownStartTime = RampDownStopTime = DecimatedAcquisitionTime;
            RampUpTime = RampDownTime = 0;
            OnCompleted();
        }
        public void Dispose() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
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
