// Stand-in for the host platform's measurement engines: CdpCdma2k (BriroDor.MAC), the cdma2000 code domain
// engine. A plain stand-in: it despreads nothing; it fills what the measurement reads with what an ideal
// signal of the configured link gives (all of its power in the pilot, Walsh code 0; no error), at the power
// of the simulated carrier where it lies in the channel around the tuned frequency, else at the noise.
namespace BriroDor.MAC
{
    /// <summary>
    /// Execute never reads the capture buffer; it builds its outputs from the chip rate, the sample
    /// rate, the slot count, the maximum code level of the chosen link and the centre frequency.
    /// Any RadioLink other than "cdma2kUplink" counts as downlink. The code count is 2 to the power
    /// of the maximum code level, with the level raised to at least 5: level 6 gives 64 codes and
    /// the pilot a width of 1, while level 3 gives 32 codes and a width of 0.5. Code 0 always runs
    /// at chipRate / 64; every other code runs at chipRate / codes and sits at -100 dB. With
    /// TotalNumSlots at 0 there are 1536 chips and 24 symbols. CenterFrequency is converted with
    /// the invariant culture, and null counts as 0. The pass flag is always true.
    /// </summary>
    public class CdpCdma2k : global::BriroDor.MAC.MacEngineBase
    {
        public void Dispose() { }
        // The power of a code that carries nothing, relative to the total (dB).
        const double InactiveDb = -100.0;

        public override void Execute()
        {
            bool downlink = RadioLink != "cdma2kUplink";
            double chipRate = SignalChipRate > 0 ? SignalChipRate : 1.2288e6;
            double sampleRate = SamplingFrequency > 0 ? SamplingFrequency : 2 * chipRate;
            int samplesPerChip = System.Math.Max(1, (int)System.Math.Round(sampleRate / chipRate));
            int chips = (TotalNumSlots + 1) * 1536, points = chips * samplesPerChip;
            int codes = 1 << System.Math.Max(downlink ? MaximumCodeLevelDownlink : MaximumCodeLevelUplink, 5);
            double center = System.Convert.ToDouble(CenterFrequency ?? 0.0, System.Globalization.CultureInfo.InvariantCulture);
            double total = IdealModulation.PowerDbm(center, chipRate * 1.25);

            var cdp = new float[codes];
            var active = new float[codes];
            var rate = new float[codes];
            var width = new float[codes];
            for (int i = 0; i < codes; i++) { cdp[i] = (float)InactiveDb; rate[i] = (float)(chipRate / codes); width[i] = 1; }
            cdp[0] = 0; active[0] = 1; rate[0] = (float)(chipRate / 64); width[0] = codes / 64f;
            CodeDomainPowerVr = IdealModulation.Segment(CodeDomainPowerVr, cdp);
            ActiveStateVr = IdealModulation.Segment(ActiveStateVr, active);
            SymbolRateVr = IdealModulation.Segment(SymbolRateVr, rate);
            SymbolWidthVr = IdealModulation.Segment(SymbolWidthVr, width);
            CodeDomainErrorVr = IdealModulation.Segment(CodeDomainErrorVr, Filled(codes, (float)InactiveDb));

            float[] unit = IdealModulation.Oversampled(IdealModulation.PskSymbols(chips, 4), samplesPerChip);
            IqRawDataVr = IdealModulation.Segment(IqRawDataVr, IdealModulation.Scaled(unit, total));
            CorrectedIqVr = IdealModulation.Segment(CorrectedIqVr, IdealModulation.PskSymbols(chips, 4));
            ChipPowerVr = IdealModulation.Segment(ChipPowerVr, Filled(chips, (float)total));
            int symbols = System.Math.Max(1, chips / 64);
            SymbolPowerVr = IdealModulation.Segment(SymbolPowerVr, Filled(symbols, 0f));
            SymbolEvmVr = IdealModulation.Zeros(SymbolEvmVr, symbols);
            SymbolMagErrorVr = IdealModulation.Zeros(SymbolMagErrorVr, symbols);
            SymbolPhaseErrorVr = IdealModulation.Zeros(SymbolPhaseErrorVr, symbols);
            DemodBitsVr = IdealModulation.Zeros(DemodBitsVr, symbols);
            DemodBitsAllVr = IdealModulation.Zeros(DemodBitsAllVr, 2 * symbols);
            DemodBitsIorQVr = IdealModulation.Zeros(DemodBitsIorQVr, symbols);

            SampleRateSr = samplesPerChip * chipRate;
            ActualAcquisitionPointsSr = points;
            SymbolEvmRmsSr = SymbolEvmPeakSr = SymbolMagErrorSr = SymbolPhaseErrorSr = TimeOffsetSr = 0;
            TotalPowerByChipSr = TotalPowerByCdpSr = total;
            PilotPowerSr = AvgChanPowerSr = TotalActivePowerSr = MaxActivePowerSr = AvgActivePowerSr = 0;
            IChanAvgActivePowerSr = QChanAvgActivePowerSr = 0;
            MaxInactivePowerSr = AvgInactivePowerSr = InactiveDb;
            IChanMaxInactivePowerSr = QChanMaxInactivePowerSr = IChanAvgInactivePowerSr = QChanAvgInactivePowerSr = InactiveDb;
            PSchPowerSr = InactiveDb;
            NumOfActiveChannelsSr = 1;
            IsPassOnPostProcess = true;
            OnCompleted();
        }

        static float[] Filled(int count, float value)
        {
            var a = new float[count];
            for (int i = 0; i < count; i++) a[i] = value;
            return a;
        }
        public object ADCDither { get; set; }
        public object ActiveIDMode { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> ActiveStateVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public int ActualAcquisitionPointsSr { get; set; }
        public float Alpha { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public double AvgActivePowerSr { get; set; }
        public double AvgChanPowerSr { get; set; }
        public double AvgInactivePowerSr { get; set; }
        public double BaseCodeLevelDownlink { get; set; }
        public global::BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public global::BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public object BebopServer { get; set; }
        public object CaptureBuffer { get; set; }
        public object CenterFrequency { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> ChipPowerVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> CodeDomainErrorVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> CodeDomainPowerVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public int CodeLevelForPkCDE { get; set; }
        public object CodeOrder { get; set; }
        public bool Composite { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> CorrectedIqVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public int DemodAnalysisCodeIndex { get; set; }
        public int DemodAnalysisCodeLevel { get; set; }
        public string DemodAnalysisIQPart { get; set; }
        public int DemodAnalysisPCGInterval { get; set; }
        public int DemodAnalysisPCGOffset { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> DemodBitsAllVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> DemodBitsIorQVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> DemodBitsVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public object DemodExecutionMode { get; set; }
        public object ElecAttBypass { get; set; }
        public object ElecAttenuation { get; set; }
        public bool EnableMultiChannelTimingCompensation { get; set; }
        public bool EvmIncludingIQOffset { get; set; }
        public double ExternalAtten { get; set; }
        public object FeGain { get; set; }
        public global::BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public object FilterShape { get; set; }
        public double IChanAvgActivePowerSr { get; set; }
        public double IChanAvgInactivePowerSr { get; set; }
        public double IChanMaxInactivePowerSr { get; set; }
        public object IFBW { get; set; }
        public double IFGain { get; set; }
        public object IFTypeAuto { get; set; }
        public global::System.Collections.Hashtable IQAcquisitionTable { get; set; }
        public object InitializeMode { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public bool IsPassOnPostProcess { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool[] LongCodeMaskBitV { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MaxActivePowerSr { get; set; }
        public double MaxInactivePowerSr { get; set; }
        public int MaximumCodeLevelDownlink { get; set; }
        public int MaximumCodeLevelUplink { get; set; }
        public object MeasType { get; set; }
        public object MechAttenuation { get; set; }
        public int MinimumCodeLevelDownlink { get; set; }
        public int MinimumCodeLevelUplink { get; set; }
        public object ModFormatIDMode { get; set; }
        public int ModSchemeSr { get; set; }
        public int NumOfActiveChannelsSr { get; set; }
        public int NumPilotBitsSr { get; set; }
        public double PSchPowerSr { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LocationType PhysicsLocationType { get; set; }
        public object PhysicsServerLocation { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.SimulationType PhysicsSimulationType { get; set; }
        public string PhysicsSourceLocation { get; set; }
        public double PilotPowerSr { get; set; }
        public global::System.Collections.Hashtable PlatformDatabase { get; set; }
        public int PnOffset { get; set; }
        public object PreAmpMode { get; set; }
        public double PreFilterBW { get; set; }
        public object PreFilterEnable { get; set; }
        public object PreSelectorOffset { get; set; }
        public double QChanAvgActivePowerSr { get; set; }
        public double QChanAvgInactivePowerSr { get; set; }
        public double QChanMaxInactivePowerSr { get; set; }
        public int QofFunction { get; set; }
        public string RadioLink { get; set; }
        public double SampleRateSr { get; set; }
        public double SamplingFrequency { get; set; }
        public float SignalChipRate { get; set; }
        public bool SkipRxFilter { get; set; }
        public bool SpectralInversion { get; set; }
        public global::System.Collections.Hashtable StatusBits { get; set; } = new global::System.Collections.Hashtable();
        public double SymbolEvmPeakSr { get; set; }
        public double SymbolEvmRmsSr { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolEvmVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double SymbolMagErrorSr { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolMagErrorVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double SymbolPhaseErrorSr { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolPhaseErrorVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolPowerVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolRateVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolWidthVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public int SyncModeSelectionDownlink { get; set; }
        public double TimeOffsetSr { get; set; }
        public double TotalActivePowerSr { get; set; }
        public int TotalNumSlots { get; set; }
        public double TotalPowerByCdpSr { get; set; }
        public double TotalPowerByChipSr { get; set; }
        public bool UseMultiChannelEstimator { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
