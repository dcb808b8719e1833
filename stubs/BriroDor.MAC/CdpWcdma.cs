// Stand-in for the host platform's measurement engines and signal processing: CdpWcdma (BriroDor.MAC), the
// W-CDMA code domain engine. A plain stand-in: it demodulates nothing; it synchronises when the simulated
// carrier lies in the channel around the tuned frequency, and then fills what the measurement reads with what
// an ideal signal gives: code 0 holding all of the carrier's power (powers in dB relative to the total, the
// total in dBm), no code domain or symbol error, QPSK symbols and bits of the analysed channel.
namespace BriroDor.MAC
{
    /// <summary>
    /// Execute sizes its arrays from the WcdmaDemodCommon constants rather than from TotalNumSlots,
    /// and it never reads the capture buffer. IsPassOnPostProcess is the only output that can
    /// change: it is true only when the frequency error at CenterFrequency is at most half the chip
    /// rate. All other outputs are filled whether or not that test passes. Code domain power is a
    /// plain double array with code 0 at 0 dB and every other code at -100 dB. The symbol outputs
    /// cover 10 symbols. The 20 bits, set by (i / 2 + i) % 2, repeat 0, 1, 1, 0, and the same array
    /// goes to all four bit outputs. The HARQ/CQI list is empty, each slot's modulation scheme is
    /// 0, and OnCompleted runs last.
    /// </summary>
    public class CdpWcdma : BriroDor.MAC.MacEngineBase
    {
        public double CenterFrequency { get; set; }

        public override void Execute()
        {
            double chipRate = SignalChipRate > 0 ? SignalChipRate : WcdmaDemodCommon.SRATE;
            int chips = (WcdmaDemodCommon.MaxNumOfSlotsPerCapture + 1) * WcdmaDemodCommon.NumOfChipsInSlot, codes = WcdmaDemodCommon.MaxNumOfCodesForCodeDomain, symbols = 10;
            SampleRateSr = WcdmaDemodCommon.ChipOverSampling * chipRate;
            ActualAcquisitionPointsSr = chips * WcdmaDemodCommon.ChipOverSampling;
            double power = IdealModulation.PowerDbm(CenterFrequency, chipRate * 1.25);
            IqRawDataVr = IdealModulation.Segment(IqRawDataVr, IdealModulation.Scaled(IdealModulation.Oversampled(IdealModulation.PskSymbols(chips, 4), WcdmaDemodCommon.ChipOverSampling), power));
            IsPassOnPostProcess = System.Math.Abs(IdealModulation.FrequencyErrorHz(CenterFrequency)) <= chipRate / 2;
            var cdp = new double[codes];
            for (int i = 1; i < codes; i++) cdp[i] = -100;
            CodeDomainPowerVr = cdp;
            var cde = new float[codes]; var rate = new float[codes]; var width = new float[codes]; var active = new float[codes];
            for (int i = 0; i < codes; i++) { cde[i] = -100; rate[i] = (float)(chipRate / codes); width[i] = 1; }
            active[0] = 1;
            CodeDomainErrorVr = IdealModulation.Segment(CodeDomainErrorVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, cde);
            SymbolRateVr = IdealModulation.Segment(SymbolRateVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, rate);
            SymbolWidthVr = IdealModulation.Segment(SymbolWidthVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, width);
            ActiveStateVr = IdealModulation.Segment(ActiveStateVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, active);
            SymbolEvmVr = IdealModulation.Zeros(SymbolEvmVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, symbols);
            SymbolMagErrorVr = IdealModulation.Zeros(SymbolMagErrorVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, symbols);
            SymbolPhaseErrorVr = IdealModulation.Zeros(SymbolPhaseErrorVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, symbols);
            CorrectedIqVr = IdealModulation.Segment(CorrectedIqVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, IdealModulation.PskSymbols(symbols, 4));
            var symbolPower = new float[symbols]; var chipPower = new float[WcdmaDemodCommon.NumOfChipsInSlot];
            for (int i = 0; i < symbols; i++) symbolPower[i] = (float)power;
            for (int i = 0; i < chipPower.Length; i++) chipPower[i] = (float)power;
            SymbolPowerVr = IdealModulation.Segment(SymbolPowerVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, symbolPower);
            ChipPowerVr = IdealModulation.Segment(ChipPowerVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, chipPower);
            // The bits of the QPSK symbols: two a symbol.
            var bits = new float[2 * symbols];
            for (int i = 0; i < bits.Length; i++) bits[i] = (i / 2 + i) % 2;
            DemodBitsVr = IdealModulation.Segment(DemodBitsVr, bits);
            DemodBitsAllVr = IdealModulation.Segment(DemodBitsAllVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, bits);
            DemodBitsIorQVr = IdealModulation.Segment(DemodBitsIorQVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, bits);
            DemodBitsPackedVr = IdealModulation.Segment(DemodBitsPackedVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, bits);
            ModSchemeSlotVr = new double[WcdmaDemodCommon.SLOTS_PER_FRAME];
            SlotHarqCqiVr = new Keysight.Ccl.Api.UI.ListValue(new double[0]);
            TotalPowerByChipSr = TotalPowerByCdpSr = TotalActivePowerSr = AvgChanPowerSr = power;
            PilotPowerSr = MaxActivePowerSr = AvgActivePowerSr = IChanAvgActivePowerSr = QChanAvgActivePowerSr = 0;
            MaxInactivePowerSr = AvgInactivePowerSr = IChanMaxInactivePowerSr = QChanMaxInactivePowerSr = IChanAvgInactivePowerSr = QChanAvgInactivePowerSr = -100;
            PSchPowerSr = SSchPowerSr = ChannelCdeSr = -100;
            SymbolEvmRmsSr = SymbolEvmPeakSr = SymbolMagErrorSr = SymbolPhaseErrorSr = 0;
            NumOfActiveChannelsSr = 1;
            FirstPcgIndex = 0;
            OnCompleted();
        }

        public void ChangeDeviceType() { }
        public void Dispose() { }
        public float[] ActiveFlagUserEntryV { get; set; }
        public int ActiveIDMode { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ActiveStateVr { get; set; }
        public int ActualAcquisitionPointsSr { get; set; }
        public float Alpha { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public int AnalysisMode { get; set; }
        public double AvgActivePowerSr { get; set; }
        public double AvgChanPowerSr { get; set; }
        public double AvgInactivePowerSr { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public float ChannelAnalysisPhaseOffset { get; set; }
        public double ChannelCdeSr { get; set; }
        public int ChannelTypeSr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ChipPowerVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CodeDomainErrorVr { get; set; }
        public double[] CodeDomainPowerVr { get; set; }
        public int CodeLevelForPkCDE { get; set; }
        public bool Composite { get; set; }
        public int CompositeOffCodeLevel { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CorrectedIqVr { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public int DemodAnalysisCodeIndex { get; set; }
        public int DemodAnalysisCodeLevel { get; set; }
        public string DemodAnalysisIQPart { get; set; }
        public int DemodAnalysisPCGInterval { get; set; }
        public int DemodAnalysisPCGOffset { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DemodBitsAllVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DemodBitsIorQVr { get; set; }
        public BriroDor.MAC.WcdmaDemodCommon.DemodBitsPackModeType DemodBitsPackMode { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DemodBitsPackedVr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DemodBitsVr { get; set; }
        public System.Enum DemodExecutionMode { get; set; }
        public BriroDor.MAC.DemodFlowModeType DemodFlowMode { get; set; }
        public int DesiredSlotIndex { get; set; }
        public bool DisableFrequencyCompensation { get; set; }
        public bool DisablePhaseCompensation { get; set; }
        public bool DisableSlotBySlotFreqCompen { get; set; }
        public bool DoPreFrequencyEstimationFlag { get; set; }
        public int DownlinkPrimaryScramblingCodeNoDetected { get; set; }
        public int DownlinkPrimaryScramblingCodeNumber { get; set; }
        public double DpcchBetaMeasuredSr { get; set; }
        public double DpcchBetaNominalSr { get; set; }
        public double DpcchPowerSr { get; set; }
        public int Dpdch1CodeLevelSr { get; set; }
        public int Dpdch1CodeNumberSr { get; set; }
        public int Dpdch2CodeLevelSr { get; set; }
        public int Dpdch2CodeNumberSr { get; set; }
        public int Dpdch3CodeLevelSr { get; set; }
        public int Dpdch3CodeNumberSr { get; set; }
        public int Dpdch4CodeLevelSr { get; set; }
        public int Dpdch4CodeNumberSr { get; set; }
        public int Dpdch5CodeLevelSr { get; set; }
        public int Dpdch5CodeNumberSr { get; set; }
        public int Dpdch6CodeLevelSr { get; set; }
        public int Dpdch6CodeNumberSr { get; set; }
        public double DpdchBeta1MeasuredSr { get; set; }
        public double DpdchBeta2MeasuredSr { get; set; }
        public double DpdchBeta3MeasuredSr { get; set; }
        public double DpdchBeta4MeasuredSr { get; set; }
        public double DpdchBeta5MeasuredSr { get; set; }
        public double DpdchBeta6MeasuredSr { get; set; }
        public double DpdchBetaNominalSr { get; set; }
        public double EDpcchBetaMeasuredSr { get; set; }
        public double EDpcchBetaNominalSr { get; set; }
        public int EDpdch1ICodeLevelSr { get; set; }
        public int EDpdch1ICodeNumberSr { get; set; }
        public int EDpdch1QCodeLevelSr { get; set; }
        public int EDpdch1QCodeNumberSr { get; set; }
        public int EDpdch2ICodeLevelSr { get; set; }
        public int EDpdch2ICodeNumberSr { get; set; }
        public int EDpdch2QCodeLevelSr { get; set; }
        public int EDpdch2QCodeNumberSr { get; set; }
        public double EDpdchBeta1IMeasuredSr { get; set; }
        public double EDpdchBeta1QMeasuredSr { get; set; }
        public double EDpdchBeta2IMeasuredSr { get; set; }
        public double EDpdchBeta2QMeasuredSr { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public bool EnableEHSPAFeatures { get; set; }
        public bool EnableHSDPAFeatures { get; set; }
        public bool EnableMultiChannelTimingCompensation { get; set; }
        public bool EqualizerOn { get; set; }
        public bool EvmIncludingIQOffset { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public bool FineTimingFlag { get; set; }
        public int FirstPcgIndex { get; set; }
        public int FirstSlotNumChSr { get; set; }
        public int HSDPCCHBurst { get; set; }
        public double HsDpcchBetaMeasuredSr { get; set; }
        public double HsDpcchBetaNominalSr { get; set; }
        public string HsDpcchCodeIqPhaseSr { get; set; }
        public int HsDpcchCodeLevelSr { get; set; }
        public int HsDpcchCodeNumberSr { get; set; }
        public double IChanAvgActivePowerSr { get; set; }
        public double IChanAvgInactivePowerSr { get; set; }
        public double IChanMaxInactivePowerSr { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; } = new System.Collections.Hashtable();
        public BriroDor.MAC.WcdmaDemodCommon.InitializeModeType InitializeMode { get; set; }
        public int IorQBurst { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataVr { get; set; }
        public bool IsPassOnPostProcess { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MaxActivePowerSr { get; set; }
        public double MaxInactivePowerSr { get; set; }
        public int MaximumCodeLevel { get; set; }
        public object MeasType { get; set; }
        public double MechAttenuation { get; set; }
        public bool MichCodeEnable { get; set; }
        public int MichCodeIndex { get; set; }
        public int MinimumCodeLevelDownlink { get; set; }
        public int MinimumCodeLevelUplink { get; set; }
        public bool MirrorSpectrumOn { get; set; }
        public int ModFormatIDMode { get; set; }
        public int ModFormatIDModeChannel { get; set; }
        public float[] ModFormatUserEntryV { get; set; }
        public Keysight.SA.Data.NextBopModFormatType ModFormatUserEntryValue { get; set; }
        public double[] ModSchemeSlotVr { get; set; }
        public int ModSchemeSr { get; set; }
        public bool MultiCarrierFilter { get; set; }
        public int NumOfActiveChannelsSr { get; set; }
        public int NumPilotBitsSr { get; set; }
        public double PSchPowerSr { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType PhysicsLocationType { get; set; }
        public string PhysicsServerLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType PhysicsSimulationType { get; set; }
        public string PhysicsSourceLocation { get; set; }
        public int PichCodeIndex { get; set; }
        public double PilotPowerSr { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public int PowerBurst { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public int PreambleSignature { get; set; }
        public int PreambleSignatureSr { get; set; }
        public double QChanAvgActivePowerSr { get; set; }
        public double QChanAvgInactivePowerSr { get; set; }
        public double QChanMaxInactivePowerSr { get; set; }
        public string RadioLink { get; set; }
        public int SCCPCHCodeIndex { get; set; }
        public int SCCPCHCodeLevel { get; set; }
        public double SSchPowerSr { get; set; }
        public double SampleRateSr { get; set; }
        public double SamplingFrequency { get; set; }
        public bool ScramblerAutoDetectionFlag { get; set; }
        public float SignalChipRate { get; set; }
        public bool SkipRxFilter { get; set; }
        public Keysight.Ccl.Api.UI.ListValue SlotHarqCqiVr { get; set; }
        public bool SpectralInversion { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public bool SuppressSCHFlag { get; set; }
        public int SymbolBasedSyncCodeIndex { get; set; }
        public int SymbolBasedSyncCodeLevel { get; set; }
        public double SymbolEvmPeakSr { get; set; }
        public double SymbolEvmRmsSr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolEvmVr { get; set; }
        public double SymbolMagErrorSr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolMagErrorVr { get; set; }
        public double SymbolPhaseErrorSr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolPhaseErrorVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolPowerVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolRateVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolWidthVr { get; set; }
        public int SyncConfig { get; set; }
        public int SyncModeSelectionDownlink { get; set; }
        public int SyncModeSelectionUplink { get; set; }
        public string SyncSlotFormat { get; set; }
        public int SyncSlotFormatUsed { get; set; }
        public bool SyncWithInvertedSCH { get; set; }
        public int TDPCHDetectionMode { get; set; }
        public int TDPCHUserEntryValue { get; set; }
        public int TDpchSr { get; set; }
        public int THsDpcchSr { get; set; }
        public BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp TestModelId { get; set; }
        public double TotalActivePowerSr { get; set; }
        public int TotalNumSlots { get; set; }
        public double TotalPowerByCdpSr { get; set; }
        public double TotalPowerByChipSr { get; set; }
        public BriroDor.MAC.WcdmaDemodCommon.UplinkDpchConfigType UplinkDpchConfig { get; set; }
        public int UplinkLongScramblingCodeNumber { get; set; }
        public bool UseMultiChannelEstimator { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
