// Stand-in for the host platform's measurement engines and signal processing: Cdp1xEvdoDownlink (BriroDor.MAC),
// the 1xEV-DO forward link code domain engine. A plain stand-in: it despreads nothing; it fills what the
// measurement reads with what an ideal signal gives (all of its power in code 0 of the I branch, no error),
// at the power of the simulated carrier where it lies in the channel around the tuned frequency.
namespace BriroDor.MAC
{
    /// <summary>
    /// The chip rate falls back to 1.2288 Mchip/s. A non-positive SamplingFrequency is written back
    /// as twice that rate, and samples per chip is rounded to at least 1. The capture holds
    /// TotalNumSlots + 1 slots of 2048 chips: 0 gives 2048 chips, or 4096 samples at 2 per chip.
    /// Power is taken over 1.25 × chip rate, 1.536 MHz at the default. Every per-code list has 64
    /// entries. Entry 0 is the only active code, at 0 dB, and the rest read −100 dB. Each code's
    /// symbol rate is the chip rate / 32, which is 38,400 at the default. IQSymble holds 64 QPSK
    /// symbols. Each demodulated-bit list shares one empty array.
    /// </summary>
    public class Cdp1xEvdoDownlink : BriroDor.StateMachine.FwdDemodMacBase
    {
        public void Dispose() { }
        public double CenterFrequency { get; set; }
        const int ChipsPerSlot = 2048, Codes = 32;

        public override void Execute()
        {
            double chipRate = SignalChipRate > 0 ? SignalChipRate : 1.2288e6;
            if (SamplingFrequency <= 0) SamplingFrequency = 2 * chipRate;
            int samplesPerChip = System.Math.Max(1, (int)System.Math.Round(SamplingFrequency / chipRate));
            int chips = (TotalNumSlots + 1) * ChipsPerSlot;
            ActualAcquisitionPointsSr = chips * samplesPerChip;
            SampleTime = 1 / SamplingFrequency;
            double power = IdealModulation.PowerDbm(CenterFrequency, chipRate * 1.25);
            IqRawDataVr = IdealModulation.Segment(IqRawDataVr, IdealModulation.Scaled(IdealModulation.Oversampled(IdealModulation.PskSymbols(chips, 4), samplesPerChip), power));
            // Code powers (dB relative to the total) of the I and Q branches, code by code.
            var cdp = new float[2 * Codes];
            for (int i = 0; i < cdp.Length; i++) cdp[i] = -100;
            cdp[0] = 0;
            CodeDomainIQPowerVr = IdealModulation.Segment(CodeDomainIQPowerVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, cdp);
            var error = new float[2 * Codes];
            for (int i = 0; i < error.Length; i++) error[i] = -100;
            CodeDomainErrorVr = IdealModulation.Segment(CodeDomainErrorVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, error);
            var rate = new float[2 * Codes];
            for (int i = 0; i < rate.Length; i++) rate[i] = (float)(chipRate / Codes);
            SymbolRateVr = IdealModulation.Segment(SymbolRateVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, rate);
            var width = new float[2 * Codes];
            for (int i = 0; i < width.Length; i++) width[i] = 1;
            SymbolWidthVr = IdealModulation.Segment(SymbolWidthVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, width);
            var active = new float[2 * Codes];
            active[0] = 1;
            ActiveStateData = active;
            ModFormatResultList = new float[2 * Codes];
            IQSymble = IdealModulation.PskSymbols(ChipsPerSlot / Codes, 4);
            ChannelType = new float[2 * Codes];
            ChipPower = SlotPower = power;
            ChanDemodBitList = MuxDataDemodBitList = PackedChanDemodBitList = PackedMuxDataDemodBitList = new float[0];
            ChanDemodBitStartp = ChanDemodBitLength = MuxDataDemodBitStartp = MuxDataDemodBitLength = new double[0];
            PackedChanDemodBitStartp = PackedChanDemodBitLength = PackedMuxDataDemodBitStartp = PackedMuxDataDemodBitLength = new double[0];
            PreambleLengthTrace = IdealModulation.Zeros(PreambleLengthTrace as Agilent.Common.MemoryManager.ArraySegmentEx<float>, 1);
            MacIndexTrace = IdealModulation.Zeros(MacIndexTrace as Agilent.Common.MemoryManager.ArraySegmentEx<float>, 1);
            TotalPower = TotalActivePow = power;
            NofActiveChannel = 1;
            MaxactivePow = AvgactivePow = MinActivePow = IMaxActivePow = IMinActivePow = IAvgActivePow = 0;
            MaxInactivePow = AvgInactivePow = IMaxInactivePow = QMaxInactivePow = -100;
            QAvgActivePow = QMaxActivePow = QMinActivePow = -100;
            OnCompleted();
        }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public int ActiveFlagUserEntryV { get; set; }
        public int ActiveIDMode { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public object ActiveStateData { get; set; }
        public int ActualAcquisitionPointsSr { get; set; }
        public double AvgInactivePow { get; set; }
        public double AvgactivePow { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public string BurstSelection { get; set; }
        public double[] ChanDemodBitLength { get; set; }
        public object ChanDemodBitList { get; set; }
        public double[] ChanDemodBitStartp { get; set; }
        public object ChannelType { get; set; }
        public double ChipPower { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CodeDomainErrorVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CodeDomainIQPowerVr { get; set; }
        public Agilent.SAPhysics.SweptBuckets.DataFormat DataFormat { get; set; }
        public int DataModScheme { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool DemodBitsTriState { get; set; }
        public BriroDor.MAC.EVDO.CodeOrder DispCodeOrder { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public int FirstSlotNum { get; set; }
        public int FrameOffset { get; set; }
        public double IAvgActivePow { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public double IMaxActivePow { get; set; }
        public double IMaxInactivePow { get; set; }
        public double IMinActivePow { get; set; }
        public BriroDor.MAC.EVDO.IQBranch IQBranchv { get; set; }
        public bool IQCombined { get; set; }
        public object IQSymble { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public int MacIndex { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> MacIndexTrace { get; set; }
        public int MacPos { get; set; }
        public double MaxInactivePow { get; set; }
        public double MaxactivePow { get; set; }
        public double MeasInterval { get; set; }
        public BriroDor.MAC.EVDO.MeasResultsType MeasType { get; set; }
        public double MechAttenuation { get; set; }
        public double MinActivePow { get; set; }
        public int ModFormatIDMode { get; set; }
        public object ModFormatResultList { get; set; }
        public float ModFormatUserEntryV { get; set; }
        public double[] MuxDataDemodBitLength { get; set; }
        public object MuxDataDemodBitList { get; set; }
        public double[] MuxDataDemodBitStartp { get; set; }
        public int NofActiveChannel { get; set; }
        public double[] PackedChanDemodBitLength { get; set; }
        public object PackedChanDemodBitList { get; set; }
        public double[] PackedChanDemodBitStartp { get; set; }
        public double[] PackedMuxDataDemodBitLength { get; set; }
        public object PackedMuxDataDemodBitList { get; set; }
        public double[] PackedMuxDataDemodBitStartp { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreFilterBW { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public int PreambleLength { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> PreambleLengthTrace { get; set; }
        public double QAvgActivePow { get; set; }
        public double QMaxActivePow { get; set; }
        public double QMaxInactivePow { get; set; }
        public double QMinActivePow { get; set; }
        public double SampleTime { get; set; }
        public double SlotPower { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolRateVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolWidthVr { get; set; }
        public double TotalActivePow { get; set; }
        public double TotalPower { get; set; }
        public bool UsePreSelector { get; set; }
        public int WalshCodeNum { get; set; }
    }
}
