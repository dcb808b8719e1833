// Stand-in for the host platform's measurement engines and signal processing: RhoCdma2kMac
// (BriroDor.MAC.Cdma2kDemodCommon), the cdma2000 modulation accuracy engine. A plain stand-in: it demodulates
// nothing; it synchronises when the simulated carrier lies in the channel around the tuned frequency, and
// then fills what the measurement reads with what an ideal signal gives (pilot only, rho 1, no error) and the
// carrier's frequency error.
namespace BriroDor.MAC.Cdma2kDemodCommon
{
    public class RhoCdma2kMac : BriroDor.MAC.MacEngineBase
    {
        public double CenterFrequency { get; set; }

        public override void Execute()
        {
            bool downlink = RadioLink != "cdma2kUplink";
            // A chip rate of zero or less falls back to 1.2288 Mchip/s. With two samples per chip,
            // SampleRateSr is then 2.4576 MHz and SampleTime is about 407 ns.
            double chipRate = SignalChipRate > 0 ? SignalChipRate : 1.2288e6;
            // A slot count below one counts as one, so a run always has at least 1536 chips. For
            // example, 4 slots give 6144 chips and 12288 acquisition points.
            int samplesPerChip = 2, chips = System.Math.Max(TotalNumSlots, 1) * 1536;
            SampleRateSr = samplesPerChip * chipRate;
            SampleTime = 1 / SampleRateSr;
            ActualAcquisitionPointsSr = chips * samplesPerChip;
            double power = IdealModulation.PowerDbm(CenterFrequency, chipRate * 1.25);
            float[] chipsIq = IdealModulation.PskSymbols(chips, 4);
            IqRawDataVr = IdealModulation.Segment(IqRawDataVr, IdealModulation.Scaled(IdealModulation.Oversampled(chipsIq, samplesPerChip), power));
            // The lock window is half the chip rate on either side of the tuned frequency, ±614.4
            // kHz at the default rate. Outside it, only the raw IQ and sample settings above are
            // refreshed, and every result below keeps its earlier value.
            IsActive = System.Math.Abs(IdealModulation.FrequencyErrorHz(CenterFrequency)) <= chipRate / 2;
            if (!IsActive) { OnCompleted(); return; }
            GlobalDecisionPointV = IdealModulation.Segment(GlobalDecisionPointV, chipsIq);
            GlobalEVMV = IdealModulation.Zeros(GlobalEVMV, chips);
            GlobalMagnitudeErrorV = IdealModulation.Zeros(GlobalMagnitudeErrorV, chips);
            GlobalPhaseErrorV = IdealModulation.Zeros(GlobalPhaseErrorV, chips);
            GlobalRho = 1.0;
            GlobalRmsEVM = GlobalPeakEVM = GlobalRmsMagnitudeError = GlobalRmsPhaseError = TimeOffset = 0;
            GlobalIQOffset = IdealModulation.NoOffsetDb;
            GlobalRmsFrequencyError = IdealModulation.FrequencyErrorHz(CenterFrequency);
            // The code domain of the levels from the lowest to the highest, normalised: the pilot (Walsh 0) holds
            // all of the power at every level; a mobile's vector holds I and Q of each code.
            int minLevel = downlink ? MinimumCodeLevelDownlink : MinimumCodeLevelUplink, maxLevel = System.Math.Max(MaximumCodeLevel, minLevel);
            int width = downlink ? 1 : 2, length = 0;
            for (int level = minLevel; level <= maxLevel; level++) length += (1 << level) * width;
            var cdp = new float[System.Math.Max(length, 2)];
            for (int level = minLevel, offset = 0; level <= maxLevel; offset += (1 << level) * width, level++) cdp[offset] = 1;
            NormalizedCDPV = cdp;
            NormalizedCDEV = new float[cdp.Length];
            NumActiveChannels = 1;
            ActiveChannelListV = new float[] { 6, 0, 0 };
            ActiveChannelTauV = new float[System.Math.Max(TotalNumSlots, 1)];
            ActiveChannelThetaV = new float[System.Math.Max(TotalNumSlots, 1)];
            PeakCdeCodeLevel = maxLevel;
            PeakCdeCodeIndex = 0;
            PeakCdeValue = 1e-12;
            OnCompleted();
        }
        public void Dispose() { }
        public void Initialize() { }
        public void SaveCaptureResults(object iqDataTable) { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public int AcquisitionPoints { get; set; }
        public float[] ActiveChannelListV { get; set; }
        public float[] ActiveChannelTauV { get; set; }
        public float[] ActiveChannelThetaV { get; set; }
        public int ActiveIDMode { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public int ActualAcquisitionPointsSr { get; set; }
        public float Alpha { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public int CodeLevelForPkCDE { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public int DemodAnalysisPCGInterval { get; set; }
        public int DemodAnalysisPCGOffset { get; set; }
        public global::BriroDor.Instrument.Shared.DemodExecutionModeType DemodExecutionMode { get; set; }
        public BriroDor.MAC.DemodFlowModeType DemodFlowMode { get; set; }
        public bool DoPreFrequencyEstimationFlag { get; set; }
        public bool ElecAttenByPass { get; set; }
        public double ElecAttenuation { get; set; }
        public bool EvmIncludingIQOffset { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public object FilterShape { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> GlobalDecisionPointV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> GlobalEVMV { get; set; }
        public double GlobalIQOffset { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> GlobalMagnitudeErrorV { get; set; }
        public double GlobalPeakEVM { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> GlobalPhaseErrorV { get; set; }
        public double GlobalRho { get; set; }
        public double GlobalRmsEVM { get; set; }
        public double GlobalRmsFrequencyError { get; set; }
        public double GlobalRmsMagnitudeError { get; set; }
        public double GlobalRmsPhaseError { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; } = new System.Collections.Hashtable();
        public global::BriroDor.Instrument.Shared.InitializeModeType InitializeMode { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataVr { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public bool IsActive { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public double LongCodeMaskMs { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public int MaximumCodeLevel { get; set; }
        public double MechAttenuation { get; set; }
        public int MinimumCodeLevelDownlink { get; set; }
        public int MinimumCodeLevelUplink { get; set; }
        public bool MultiCarrierFilter { get; set; }
        public float[] NormalizedCDEV { get; set; }
        public float[] NormalizedCDPV { get; set; }
        public int NumActiveChannels { get; set; }
        public int PeakCdeCodeIndex { get; set; }
        public double PeakCdeCodeLevel { get; set; }
        public BriroDor.MAC.DemodIQPartType PeakCdeIQPart { get; set; }
        public double PeakCdeValue { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType PhysicsLocationType { get; set; }
        public string PhysicsServerLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType PhysicsSimulationType { get; set; }
        public string PhysicsSourceLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public double PnOffset { get; set; }
        public double PreFilterBW { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public bool Preamp { get; set; }
        public double PreselectorOffset { get; set; }
        public string RadioLink { get; set; }
        public bool Rc1Rc2State { get; set; }
        public bool RunSCHProjection { get; set; }
        public double SampleRateSr { get; set; }
        public double SampleTime { get; set; }
        public float SignalChipRate { get; set; }
        public bool SkipRxFilter { get; set; }
        public bool SpectralInversion { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public bool SuppressSCHFlag { get; set; }
        public int SyncModeSelectionDownlink { get; set; }
        public string SyncSlotFormat { get; set; }
        public bool SyncWithInvertedSCH { get; set; }
        public double TimeOffset { get; set; }
        public int TotalNumSlots { get; set; }
        public bool UseMultiChannelEstimator { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
