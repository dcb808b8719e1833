// Stand-in for the host platform's measurement engines and signal processing: DTMBEvmMac (BriroDor.MAC), the DTMB
// modulation analysis engine. A plain stand-in: it demodulates nothing; it fills what the measurement reads with what
// an ideal DTMB signal gives (a flat channel, the QPSK reference points, the occupied spectrum), at the modulation
// error ratio of the simulated carrier against the noise in the band, with the carrier's frequency error.
namespace BriroDor.MAC
{
    public class DTMBEvmMac : MacEngineBase
    {
        public double CenterFrequency { get; set; }

        public override void Execute()
        {
            // The 3780 subcarriers of a frame body, for each frame the measurement asks for; the 16384-point spectrum of each.
            const int carriers = 3780, fftSize = 16384;
            int frames = System.Math.Max(RequiredNumbOfFrame, 1), symbols = carriers * frames;
            double band = SymbolRate > 0 ? SymbolRate : 7.56e6, mer = IdealModulation.MerDb(CenterFrequency, band);
            RmsEVM = PeakEVM = UIRmsEVM = SIRmsEVM = HeaderRmsEVM = IdealModulation.EvmPercent(mer);
            RmsMagError = PeakMagError = UIRmsMagError = SIRmsMagError = HeaderRmsMagError = IdealModulation.MagErrorPercent(mer);
            RmsPhaseError = PeakPhaseError = UIRmsPhaseError = SIRmsPhaseError = HeaderRmsPhaseError = IdealModulation.PhaseErrorDeg(mer);
            PeakEVMIndex = 0;
            RmsFreqError = IdealModulation.FrequencyErrorHz(CenterFrequency);
            clkErrorInHz = AI = QE = 0;
            float[] points = IdealModulation.PskSymbols(symbols, 4);
            dataRefV = IdealModulation.Segment(dataRefV, points);
            EqualizedDataV = IdealModulation.Segment(EqualizedDataV as Agilent.Common.MemoryManager.ArraySegmentEx<float>, points);
            double power = IdealModulation.PowerDbm(CenterFrequency, band);
            IqRawDataVr = IdealModulation.Segment(IqRawDataVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, IdealModulation.ScaledPeak(IdealModulation.PskSymbols(4096, 4), power));
            // A flat channel: unit response at every carrier, one path in the impulse response over the noise.
            var frequencyResponse = new float[2 * carriers];
            var impulse = new float[2 * carriers];
            for (int i = 0; i < carriers; i++)
            {
                frequencyResponse[2 * i] = 1;
                impulse[2 * i] = i == carriers / 2 ? 1f : (float)System.Math.Pow(10, -mer / 20);
            }
            ChannelFrequencyResponseV = IdealModulation.Segment(ChannelFrequencyResponseV, frequencyResponse);
            channelResponseV = IdealModulation.Segment(channelResponseV, impulse);
            // Each frame's spectrum (peak volts per bin): the signal spread over the occupied bins.
            double sampling = SamplingFrequency > 0 ? SamplingFrequency : 2 * band;
            int occupied = System.Math.Min(fftSize, System.Math.Max(1, (int)(fftSize * band / sampling)));
            float bin = IdealModulation.ScaledPeak(new[] { 1f }, power - 10 * System.Math.Log10(occupied))[0];
            var spectrum = new float[fftSize * frames];
            for (int f = 0; f < frames; f++)
                for (int i = (fftSize - occupied) / 2; i < (fftSize + occupied) / 2; i++) spectrum[f * fftSize + i] = bin;
            instSpectrumV = IdealModulation.Segment(instSpectrumV, spectrum);
            instSpectrumRBW = sampling / fftSize;
            OnCompleted();
        }

        public void Dispose() { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public double AI { get; set; }
        public float Alpha { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public string CarrierMode { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> ChannelFrequencyResponseV { get; set; }
        public int ClientOffset { get; set; }
        public int CodeWordLength { get; set; }
        public string DataModulationFormat { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool EQCoeffHighAccuracy { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> EqualizedDataV { get; set; }
        public bool EqualizerOn { get; set; }
        public bool EqualizerSingleOn { get; set; }
        public bool EqualizerUpdate { get; set; }
        public int EqualizerUpdateType { get; set; }
        public int HeaderLength { get; set; }
        public string HeaderModulationFormat { get; set; }
        public double HeaderRmsEVM { get; set; }
        public double HeaderRmsMagError { get; set; }
        public double HeaderRmsPhaseError { get; set; }
        public int Headeroffset { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; } = new System.Collections.Hashtable();
        public bool IQRemovingFlag { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> IqRawDataVr { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public string MeasFilterType { get; set; }
        public double MechAttenuation { get; set; }
        public bool MirrorSpectrumFlag { get; set; }
        public bool OutofBandFilteringFlag { get; set; }
        public bool PNPhaseChange { get; set; }
        public double PeakEVM { get; set; }
        public int PeakEVMIndex { get; set; }
        public double PeakMagError { get; set; }
        public double PeakPhaseError { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public bool PreFrequencyEstimationFlag { get; set; }
        public double QE { get; set; }
        public string RefFilterType { get; set; }
        public int RequiredNumbOfFrame { get; set; }
        public double RmsEVM { get; set; }
        public double RmsFreqError { get; set; }
        public double RmsMagError { get; set; }
        public double RmsPhaseError { get; set; }
        public float SCEqAdaptConst { get; set; }
        public bool SCEqHold { get; set; }
        public int SCEqLenInSymb { get; set; }
        public bool SCEqReset { get; set; }
        public bool SCPilotInsertion { get; set; }
        public bool SIRefMax { get; set; }
        public double SIRmsEVM { get; set; }
        public double SIRmsMagError { get; set; }
        public double SIRmsPhaseError { get; set; }
        public int SamplesPerSymbol { get; set; }
        public float SamplingFrequency { get; set; }
        public int SegmentSizeInChips { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public float SymbolRate { get; set; }
        public double TriggerHoldoff { get; set; }
        public bool TriggerHoldoffMode { get; set; }
        public double UIRmsEVM { get; set; }
        public double UIRmsMagError { get; set; }
        public double UIRmsPhaseError { get; set; }
        public bool UsePreSelector { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> channelResponseV { get; set; }
        public double clkErrorInHz { get; set; }
        public bool clkEstimation { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> dataRefV { get; set; }
        public enum eModMode
        {
            QPSK,
            QAM4NR,
            QAM16,
            QAM32,
            QAM64,
        }
        public double instSpectrumRBW { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> instSpectrumV { get; set; }
    }
}
