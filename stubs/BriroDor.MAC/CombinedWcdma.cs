// Stand-in for the host platform's measurement engines and signal processing: the CombinedWcdma engine (BriroDor.MAC), with its types.
// A plain stand-in: it demodulates nothing. It measures at the centre frequency and at each enabled hopping
// frequency: the channel powers (the carrier's where it lies in the 3.84 MHz channel, else the noise) at the
// channel and at the ACP offsets, and, where the carrier lies in the channel, what an ideal signal gives for
// each slot of the frame (one channel holding all of the power, rho 1, no error) and the carrier's frequency error.
namespace BriroDor.MAC
{
    public class CombinedWcdma : BriroDor.MAC.MacEngineBase
    {
        public override void Execute()
        {
            double chipRate = SignalChipRate > 0 ? SignalChipRate : WcdmaDemodCommon.SRATE, band = 3.84e6;
            // The slots it analyses: those of the rho calculation length, else a frame.
            int slots = RhoCalcLength > 0 ? System.Math.Max(1, (int)System.Math.Round(RhoCalcLength * chipRate / WcdmaDemodCommon.NumOfChipsInSlot)) : WcdmaDemodCommon.SLOTS_PER_FRAME;
            int chips = (slots + 1) * WcdmaDemodCommon.NumOfChipsInSlot;
            TotalNumSlots = slots;
            SampleRateSr = WcdmaDemodCommon.ChipOverSampling * chipRate;
            ActualAcquisitionPoints = chips * WcdmaDemodCommon.ChipOverSampling;
            TriggerInterpolatorTimeSr = 0;
            var frequencies = new System.Collections.Generic.List<double> { CenterFrequency };
            for (int i = 0; HoppingFreqList != null && HoppingStateList != null && i < HoppingFreqList.Length && i < HoppingStateList.Length; i++)
                if (HoppingStateList[i]) frequencies.Add(HoppingFreqList[i]);
            double[] offsets = AcpOffsetList ?? new double[0];
            double Offset(int i) => i < offsets.Length ? offsets[i] : 0;
            var table = new CwcdResults[frequencies.Count];
            for (int r = 0; r < table.Length; r++)
            {
                double f = frequencies[r], power = IdealModulation.PowerDbm(f, band), frequencyError = IdealModulation.FrequencyErrorHz(f);
                bool locked = System.Math.Abs(frequencyError) <= chipRate / 2;
                var record = new CwcdResults
                {
                    // The channel, the first offset above and below it, then the second offset below and above it.
                    ChannelPowerTable = new[] { power, IdealModulation.PowerDbm(f + Offset(0), band), IdealModulation.PowerDbm(f - Offset(0), band), IdealModulation.PowerDbm(f - Offset(1), band), IdealModulation.PowerDbm(f + Offset(1), band) },
                    IqOffset = IdealModulation.NoOffsetDb,
                    RmsFreqError = frequencyError,
                    NumOfActiveSlotsSr = locked ? slots : 0,
                    IsActiveSlotVr = new bool[slots],
                    SlotCpichPower = new double[slots],
                    BebopTraces = new DemodBebopTrace[locked ? slots : 0],
                };
                for (int i = 0; i < record.BebopTraces.Length; i++)
                {
                    record.IsActiveSlotVr[i] = true;
                    record.SlotCpichPower[i] = power;
                    var t = new DemodBebopTrace();
                    t.GlobalDecisionPointV.CopyFrom(IdealModulation.PskSymbols(WcdmaDemodCommon.NumOfChipsInSlot, 4));
                    t.GlobalEVMV.Resize(WcdmaDemodCommon.NumOfChipsInSlot);
                    t.GlobalMagnitudeErrorV.Resize(WcdmaDemodCommon.NumOfChipsInSlot);
                    t.GlobalPhaseErrorV.Resize(WcdmaDemodCommon.NumOfChipsInSlot);
                    t.RelativeCDEV.Resize(2048);
                    t.NormalizedCDEV.Resize(2048);
                    t.NormalizedCDPV.Resize(2048);
                    t.ModFormatListV = new float[2048];
                    t.ActiveChannelListV = new float[] { WcdmaDemodCommon.CPICH_SF, 0, 0 };
                    t.GlobalRho = 1.0;
                    t.GlobalIQOffset = IdealModulation.NoOffsetDb;
                    t.GlobalRmsFrequencyError = frequencyError;
                    t.PeakCdeValue = t.PeakActiveCdeValue = 1e-12;
                    t.NumActiveChannels = 1;
                    t.FirstPcgIndex = i;
                    t.TotalPowerInThisSlotInDBm = t.TotalPowerFullLengthInDBm = power;
                    record.BebopTraces[i] = t;
                }
                table[r] = record;
            }
            ResultsTable = table;
            ActiveChannelListV = ActiveChannelListAdjusted = new float[] { WcdmaDemodCommon.CPICH_SF, 0, 0 };
            double centrePower = IdealModulation.PowerDbm(CenterFrequency, band);
            IqRawDataVr = IdealModulation.Scaled(IdealModulation.Oversampled(IdealModulation.PskSymbols(chips, 4), WcdmaDemodCommon.ChipOverSampling), centrePower);
            IqRawDataAllVr = (float[])IqRawDataVr;
            QpskEvmDecisionPoints = IdealModulation.Segment(QpskEvmDecisionPoints as Agilent.Common.MemoryManager.ArraySegmentEx<float>, IdealModulation.PskSymbols(WcdmaDemodCommon.NumOfChipsInSlot, 4));
            var cdp = new float[WcdmaDemodCommon.MaxNumOfCodesForCodeDomain]; var active = new float[cdp.Length]; var rate = new float[cdp.Length]; var width = new float[cdp.Length];
            for (int i = 0; i < cdp.Length; i++) { cdp[i] = i == 0 ? 0 : -100; rate[i] = (float)(chipRate / 256); width[i] = 1; }
            active[0] = 1;
            CodeDomainPowerVr = IdealModulation.Segment(CodeDomainPowerVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, cdp);
            ActiveStateVr = IdealModulation.Segment(ActiveStateVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, active);
            SymbolRateVr = IdealModulation.Segment(SymbolRateVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, rate);
            SymbolWidthVr = IdealModulation.Segment(SymbolWidthVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, width);
            OnCompleted();
        }

        public enum AcqMethod
        {
            OneFrame,
            Range,
            Speed,
        }
        public class CwcdResults
        {
            public BriroDor.MAC.DemodBebopTrace[] BebopTraces { get; set; }
            public double[] ChannelPowerTable { get; set; }
            public double DpcchSlotFormatSr { get; set; }
            public double FirstPcgIndex { get; set; }
            public double IqOffset { get; set; }
            public bool[] IsActiveSlotVr { get; set; }
            public int NumOfActiveSlotsSr { get; set; }
            public double PeakEvm { get; set; }
            public int PreambleSignatureSr { get; set; }
            public double RmsEvm { get; set; }
            public double RmsFreqError { get; set; }
            public double RmsMagError { get; set; }
            public double RmsPhaseError { get; set; }
            public double[] SlotCpichPower { get; set; }
            public bool SttdDiffResultValid { get; set; }
            public double TimeOffset { get; set; }
        }
        public void ChangeDeviceType() { }
        public void Dispose() { }
        public double AcpCalcLength { get; set; }
        public double AcpCalcOffset { get; set; }
        public bool AcpMeasEnabled { get; set; }
        public double[] AcpOffsetList { get; set; } = new double[2];
        public BriroDor.MAC.CombinedWcdma.AcqMethod AcquisitionMethod { get; set; }
        public float[] ActiveChannelListAdjusted { get; set; }
        public float[] ActiveChannelListV { get; set; }
        public float[] ActiveFlagUserEntryV { get; set; }
        public int ActiveIDMode { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ActiveStateVr { get; set; }
        public int ActualAcquisitionPoints { get; set; }
        public float Alpha { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public int AnalysisMode { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public bool CalculateEVMWithoutHeadAndTail { get; set; }
        public double CenterFrequency { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CodeDomainPowerVr { get; set; }
        public int CodeLevelForPkCDE { get; set; }
        public string DataSourceLocation { get; set; }
        public string DataSourceLocationSweep { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationTypeSweep { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationTypeSweep { get; set; }
        public int DemodAnalysisPCGInterval { get; set; }
        public int DemodAnalysisPCGOffset { get; set; }
        public BriroDor.MAC.RhoWcdmaMac.DemodFlowModeType DemodFlowMode { get; set; }
        public int DesiredSlotIndex { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode DetectorMode { get; set; }
        public bool DisableSlotBySlotFreqCompen { get; set; }
        public bool DoPreFrequencyEstimationFlag { get; set; }
        public int DownlinkPrimaryScramblingCodeNumber { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public bool EnableHSDPAFeatures { get; set; }
        public bool EnableMultiChannelTimingCompensation { get; set; }
        public bool EvmIncludingIQOffset { get; set; }
        public double EvmqCalcLength { get; set; }
        public double EvmqCalcOffset { get; set; }
        public bool EvmqMeasEnabled { get; set; }
        public double ExternalAtten { get; set; }
        public int FftLength { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double GateLevel { get; set; }
        public BriroDor.MAC.PhysicsEnums.GatePolarity GatePolarity { get; set; }
        public double GateRecovery { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual GateRecoveryMode { get; set; }
        public BriroDor.MAC.ListInfo.ListInfoGateSource GateSource { get; set; }
        public int HSDPCCHBurst { get; set; }
        public double[] HoppingFreqList { get; set; }
        public bool[] HoppingStateList { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.WcdmaDemodCommon.InitializeModeType InitializeMode { get; set; }
        public int IorQBurst { get; set; }
        public float[] IqRawDataAllVr { get; set; }
        public System.Collections.Generic.IList<float> IqRawDataVr { get; set; }
        public bool IsSettingInvalid { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public int MaximumCodeLevel { get; set; }
        public double MechAttenuation { get; set; }
        public bool MichCodeEnable { get; set; }
        public int MichCodeIndex { get; set; }
        public int MinimumCodeLevelDownlink { get; set; }
        public int MinimumCodeLevelUplink { get; set; }
        public int ModFormatIDMode { get; set; }
        public float[] ModFormatUserEntryV { get; set; }
        public bool MultiCarrierFilter { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public int PowerBurst { get; set; }
        public double PreFilterBW { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public int PreambleSignature { get; set; }
        public int PreambleSignatureSr { get; set; }
        public bool Preamp { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> QpskEvmDecisionPoints { get; set; }
        public string RadioLink { get; set; }
        public double ResolutionBw { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType ResolutionBwType { get; set; }
        public BriroDor.MAC.CombinedWcdma.CwcdResults[] ResultsTable { get; set; }
        public double RhoCalcLength { get; set; }
        public double RhoCalcOffset { get; set; }
        public bool RhoMeasEnabled { get; set; }
        public bool RunSCHProjection { get; set; }
        public int SampleInterval { get; set; }
        public double SampleRateSr { get; set; }
        public int SampleTime { get; set; }
        public float SignalChipRate { get; set; }
        public bool SkipRxFilter { get; set; }
        public double Span { get; set; }
        public bool SpectralInversion { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SpectrumTrace { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double StepCaptureInterval { get; set; }
        public bool SttdMode { get; set; }
        public bool SuppressSCHFlag { get; set; }
        public int SweepPoints { get; set; }
        public double SweepTime { get; set; }
        public int SymbolBasedSyncCodeIndex { get; set; }
        public int SymbolBasedSyncCodeLevel { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolRateVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolWidthVr { get; set; }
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
        public double VideoBw { get; set; }
    }
}
