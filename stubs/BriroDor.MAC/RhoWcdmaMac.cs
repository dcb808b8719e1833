// Stand-in for the host platform's measurement engines and signal processing: RhoWcdmaMac (BriroDor.MAC),
// the W-CDMA modulation accuracy engine. A plain stand-in: it demodulates nothing; it synchronises when the
// simulated carrier lies in the channel around the tuned frequency, and then fills what the measurement reads
// with what an ideal signal gives, slot by slot: one channel (code 0 at the pilot's spreading level) holding
// all of the carrier's power, rho 1, no error, QPSK points, and the carrier's frequency error.
namespace BriroDor.MAC
{
    public class RhoWcdmaMac : MacEngineBase
    {
        public double CenterFrequency { get; set; }
        const int ChipsPerSlot = 2560, PilotLevel = 8, CodeVectorLength = 2048;

        public override void Execute()
        {
            double chipRate = SignalChipRate > 0 ? SignalChipRate : 3.84e6;
            int slots = System.Math.Max(TotalNumSlots, 1), samplesPerChip = 2;
            SampleRateSr = samplesPerChip * chipRate;
            ActualAcquisitionPointsSr = (slots + 1) * ChipsPerSlot * samplesPerChip;
            TriggerInterpolatorTimeSr = 0;
            double power = IdealModulation.PowerDbm(CenterFrequency, chipRate * 1.25), frequencyError = IdealModulation.FrequencyErrorHz(CenterFrequency);
            IqRawDataVr = IdealModulation.Segment(IqRawDataVr, IdealModulation.Scaled(IdealModulation.Oversampled(IdealModulation.PskSymbols((slots + 1) * ChipsPerSlot, 4), samplesPerChip), power));
            bool locked = System.Math.Abs(frequencyError) <= chipRate / 2;
            IsPassOnPostProcess = true;
            NumOfActiveSlotsSr = locked ? slots : 0;
            IsActiveSlotVr = new bool[slots];
            ActiveChannelListV = ActiveChannelListAdjusted = new float[] { PilotLevel, 0, 0 };
            var traces = new DemodBebopTrace[locked ? slots : 0];
            float[] points = IdealModulation.PskSymbols(ChipsPerSlot, 4);
            for (int i = 0; i < traces.Length; i++)
            {
                IsActiveSlotVr[i] = true;
                var t = new DemodBebopTrace();
                t.GlobalDecisionPointV.CopyFrom(points);
                t.GlobalEVMV.Resize(ChipsPerSlot);
                t.GlobalMagnitudeErrorV.Resize(ChipsPerSlot);
                t.GlobalPhaseErrorV.Resize(ChipsPerSlot);
                t.RelativeCDEV.Resize(CodeVectorLength);
                t.NormalizedCDEV.Resize(CodeVectorLength);
                t.NormalizedCDPV.Resize(CodeVectorLength);
                t.ModFormatListV = new float[CodeVectorLength];
                t.ActiveChannelListV = ActiveChannelListV;
                t.GlobalRho = 1.0;
                t.GlobalIQOffset = IdealModulation.NoOffsetDb;
                t.GlobalRmsFrequencyError = frequencyError;
                t.PeakCdeValue = t.PeakActiveCdeValue = 1e-12;
                t.NumActiveChannels = 1;
                t.FirstPcgIndex = i;
                t.TotalPowerInThisSlotInDBm = t.TotalPowerFullLengthInDBm = power;
                t.UnnormalizedPSCHPowerInDBm = t.UnnormalizedSSCHPowerInDBm = IdealModulation.NoOffsetDb;
                traces[i] = t;
            }
            BebopTraces = traces;
            // The code domain of the analysed slot: code 0 holds all of the power (dB relative to the total).
            var cdp = new float[WcdmaDemodCommon.MaxNumOfCodesForCodeDomain];
            for (int i = 1; i < cdp.Length; i++) cdp[i] = -100;
            CodeDomainPowerVr = IdealModulation.Segment(CodeDomainPowerVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, cdp);
            var active = new float[cdp.Length];
            active[0] = 1;
            ActiveStateVr = IdealModulation.Segment(ActiveStateVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, active);
            var rate = new float[cdp.Length];
            for (int i = 0; i < rate.Length; i++) rate[i] = (float)(chipRate / 256);
            SymbolRateVr = IdealModulation.Segment(SymbolRateVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, rate);
            var width = new float[cdp.Length];
            for (int i = 0; i < width.Length; i++) width[i] = 1;
            SymbolWidthVr = IdealModulation.Segment(SymbolWidthVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, width);
            OnCompleted();
        }

        public enum DemodFlowModeType
        {
            PhysicsExample,
            Normal,
            PrachPreambleEVM,
        }
        public void ChangeDeviceType() { }
        public void Dispose() { }
        public float[] ActiveChannelListAdjusted { get; set; }
        public float[] ActiveChannelListV { get; set; }
        public float[] ActiveFlagUserEntryV { get; set; }
        public int ActiveIDMode { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ActiveStateVr { get; set; }
        public int ActualAcquisitionPointsSr { get; set; }
        public float Alpha { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public int AnalysisMode { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public BriroDor.MAC.DemodBebopTrace[] BebopTraces { get; set; }
        public bool CalculateEVMWithoutHeadAndTail { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public double CaptureBufferOffset { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CodeDomainPowerVr { get; set; }
        public int CodeLevelForPkCDE { get; set; }
        public bool CompensateIQImpairments { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public int DemodAnalysisPCGInterval { get; set; }
        public int DemodAnalysisPCGOffset { get; set; }
        public BriroDor.MAC.RhoWcdmaMac.DemodExecutionModeType DemodExecutionMode { get; set; }
        public enum DemodExecutionModeType
        {
            RunBebop,
            Measurement,
        }
        public BriroDor.MAC.RhoWcdmaMac.DemodFlowModeType DemodFlowMode { get; set; }
        public int DesiredSlotIndex { get; set; }
        public bool DisableSlotBySlotFreqCompen { get; set; }
        public bool DoPreFrequencyEstimationFlag { get; set; }
        public int DownlinkPrimaryScramblingCodeNumber { get; set; }
        public int DpcchSlotFormatSr { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public bool EnableEHSPAFeatures { get; set; }
        public bool EnableHSDPAFeatures { get; set; }
        public bool EnableMultiChannelTimingCompensation { get; set; }
        public bool EqualizerOn { get; set; }
        public bool EstimateIQImpairments { get; set; }
        public bool EvmIncludingIQOffset { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public bool FineTimingFlag { get; set; }
        public int HSDPCCHBurst { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; }
        public BriroDor.MAC.WcdmaDemodCommon.InitializeModeType InitializeMode { get; set; }
        public int IorQBurst { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataVr { get; set; }
        public bool[] IsActiveSlotVr { get; set; }
        public bool IsPassOnPostProcess { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public int MaximumCodeLevel { get; set; }
        public double MechAttenuation { get; set; }
        public bool MichCodeEnable { get; set; }
        public int MichCodeIndex { get; set; }
        public int MinimumCodeLevelDownlink { get; set; }
        public int MinimumCodeLevelUplink { get; set; }
        public bool MirrorSpectrumOn { get; set; }
        public int ModFormatIDMode { get; set; }
        public float[] ModFormatUserEntryV { get; set; }
        public bool MultiCarrierFilter { get; set; }
        public int NumOfActiveSlotsSr { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public int PowerBurst { get; set; }
        public double PreFilterBW { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public int PreambleSignature { get; set; }
        public int PreambleSignatureSr { get; set; }
        public bool Preamp { get; set; }
        public string RadioLink { get; set; }
        public bool ReceiverMode { get; set; }
        public bool RunSCHProjection { get; set; }
        public int SCCPCHCodeIndex { get; set; }
        public int SCCPCHCodeLevel { get; set; }
        public double SampleRateSr { get; set; }
        public int SampleTime { get; set; }
        public double SamplingFrequency { get; set; }
        public bool ScramblerAutoDetectionFlag { get; set; }
        public float SignalChipRate { get; set; }
        public bool SkipRxFilter { get; set; }
        public bool SpectralInversion { get; set; }
        public System.Collections.Generic.Dictionary<string, object> StatusBits { get; set; } = new System.Collections.Generic.Dictionary<string, object>();
        public bool SttdDiffResultValid { get; set; }
        public bool SttdMode { get; set; }
        public bool SuppressSCHFlag { get; set; }
        public int SymbolBasedSyncCodeIndex { get; set; }
        public int SymbolBasedSyncCodeLevel { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolRateVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolWidthVr { get; set; }
        public int SyncConfig { get; set; }
        public int SyncModeSelectionDownlink { get; set; }
        public int SyncModeSelectionUplink { get; set; }
        public string SyncSlotFormat { get; set; }
        public bool SyncWithInvertedSCH { get; set; }
        public BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TestModelId { get; set; }
        public double TimeOffset { get; set; }
        public int TotalNumSlots { get; set; }
        public double TriggerInterpolatorTimeSr { get; set; }
        public int UplinkLongScramblingCodeNumber { get; set; }
        public bool UseMultiChannelEstimator { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
