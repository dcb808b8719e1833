// Stand-in for the host platform's measurement engines and signal processing: RLRhoCdma1xevMac (BriroDor.MAC),
// the 1xEV-DO reverse link modulation accuracy engine. A plain stand-in: it demodulates nothing; it
// synchronises when the simulated carrier lies in the channel around the tuned frequency, and then fills
// what the measurement reads with what an ideal signal gives (the pilot alone, rho 1, no error), slot by
// half slot, at the carrier's power and with the carrier's frequency error.
namespace BriroDor.MAC
{
    public class RLRhoCdma1xevMac : BriroDor.MAC.MacEngineBase
    {
        public double CenterFrequency { get; set; }
        const int ChipsPerHalfSlot = 1024;

        public override void Execute()
        {
            double chipRate = SignalChipRate > 0 ? SignalChipRate : 1.2288e6;
            int slots = System.Math.Max(TotalNumSlots, 1), halfSlots = 2 * slots, samplesPerChip = 2;
            SampleRateSr = samplesPerChip * chipRate;
            ActualAcquisitionPointsSr = halfSlots * ChipsPerHalfSlot * samplesPerChip;
            TriggerInterpolatorTimeSr = 0;
            double power = IdealModulation.PowerDbm(CenterFrequency, chipRate * 1.25);
            float[] chips = IdealModulation.PskSymbols(ChipsPerHalfSlot, 4);
            IqRawDataVr = IdealModulation.Segment(IqRawDataVr, IdealModulation.Scaled(IdealModulation.Oversampled(IdealModulation.PskSymbols(halfSlots * ChipsPerHalfSlot, 4), samplesPerChip), power));
            PassFail = System.Math.Abs(IdealModulation.FrequencyErrorHz(CenterFrequency)) <= chipRate / 2;
            NumOfActiveSlotsSr = PassFail ? slots : 0;
            IsPassOnPostProcess = true;
            if (!PassFail) { BebopTraces = new DemodBebopTrace[0]; OnCompleted(); return; }
            var traces = new DemodBebopTrace[halfSlots];
            for (int i = 0; i < halfSlots; i++)
            {
                var t = new DemodBebopTrace();
                t.GlobalDecisionPointV.CopyFrom(chips);
                t.GlobalEVMV.Resize(ChipsPerHalfSlot);
                t.GlobalMagnitudeErrorV.Resize(ChipsPerHalfSlot);
                t.GlobalPhaseErrorV.Resize(ChipsPerHalfSlot);
                t.GlobalRho = 1.0;
                t.GlobalIQOffset = IdealModulation.NoOffsetDb;
                t.GlobalRmsFrequencyError = IdealModulation.FrequencyErrorHz(CenterFrequency);
                t.PeakCdeValue = 1e-12;
                t.NumActiveChannels = 1;
                t.FirstPcgIndex = i;
                t.TotalPowerInThisSlotInDBm = t.TotalPowerFullLengthInDBm = power;
                traces[i] = t;
            }
            BebopTraces = traces;
            // The code domain of the analysed slot: the pilot (Walsh 0 of 16) holds all of the power.
            var cdp = new double[16];
            for (int i = 1; i < cdp.Length; i++) cdp[i] = -100;
            CalculatingCodeDomainPowerVr = cdp;
            CalculatingSymbolWidthVr = new double[cdp.Length];
            CalculatingSymbolRateVr = new double[cdp.Length];
            CalculatingActiveStateVr = new double[cdp.Length];
            CalculatingActiveStateVr[0] = 1;
            // One active channel, seven values: the reverse traffic pilot (type 4, variation 4, id 0), level 4, code 0, weight 1.
            CalculatingActiveChannelListVr = new double[] { 4, 4, 0, 4, 0, 1, 0 };
            NumActiveChannels = 1;
            ChannelAnalysisDespreadSymbolPowerV = IdealModulation.Segment(ChannelAnalysisDespreadSymbolPowerV, new float[2 * ChipsPerHalfSlot / 16]);
            OnCompleted();
        }
        public void Dispose() { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public bool ActiveAutoMan { get; set; }
        public float[] ActiveFlagUserEntryV { get; set; }
        public int ActiveIDMode { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public int ActualAcquisitionPointsSr { get; set; }
        public float Alpha { get; set; }
        public int AnalysisMode { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public BriroDor.MAC.DemodBebopTrace[] BebopTraces { get; set; }
        public double[] CalculatingActiveChannelListVr { get; set; }
        public double[] CalculatingActiveStateVr { get; set; }
        public double[] CalculatingCodeDomainPowerVr { get; set; }
        public double[] CalculatingSymbolRateVr { get; set; }
        public double[] CalculatingSymbolWidthVr { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public int CodeLevelForPkCDE { get; set; }
        // The despread symbol powers of the capture, two values a symbol (the results generator sums the first).
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> ChannelAnalysisDespreadSymbolPowerV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.SAPhysics.SweptBuckets.DataFormat DataFormat { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public BriroDor.MAC.EVDO.DemodExecutionMode DemodExecutionMode { get; set; }
        public int DesiredSlotIndex { get; set; }
        public BriroDor.MAC.EVDO.CodeOrder DispCodeOrder { get; set; }
        public bool DoPreFrequencyEstimationFlag { get; set; }
        public bool[] EVDOUpLongCodeMaskBV { get; set; }
        public int EVDOUpSubtype { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public bool EnableMultiChannelTimingCompensation { get; set; }
        public bool EvmIncludingIQOffset { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; } = new System.Collections.Hashtable();
        public bool IQCombined { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataVr { get; set; }
        public bool IsPassOnPostProcess { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public int MaximumCodeLevel { get; set; }
        public float MeasOffset { get; set; }
        public double MechAttenuation { get; set; }
        public int MinimumCodeLevel { get; set; }
        public int ModFormatIDMode { get; set; }
        public float[] ModFormatUserEntryV { get; set; }
        public int NumActiveChannels { get; set; }
        public int NumOfActiveSlotsSr { get; set; }
        public bool PassFail { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreFilterBW { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public double SampleRateSr { get; set; }
        public int SampleTime { get; set; }
        public double SamplingFrequency { get; set; }
        public float SignalChipRate { get; set; }
        public bool SpectralInversion { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public int SyncConfig { get; set; }
        public int SyncModeSelection { get; set; }
        public double TimeOffset { get; set; }
        public int TimingEstimationNumChipsScalingFactor { get; set; }
        public int TotalNumSlots { get; set; }
        public double TriggerInterpolatorTimeSr { get; set; }
        public bool UseMultiChannelEstimator { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
