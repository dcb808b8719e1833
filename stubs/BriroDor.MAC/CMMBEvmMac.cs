// Stand-in for the host platform's measurement engines and signal processing: CMMBEvmMac (BriroDor.MAC), the CMMB
// modulation analysis engine. A plain stand-in: it demodulates nothing; it fills what the measurement reads with what
// an ideal CMMB signal gives (a flat channel, the QPSK reference points, one logical channel, every time slot), at the
// modulation error ratio of the simulated carrier against the noise in the band, with the carrier's frequency error.
namespace BriroDor.MAC
{
    /// <summary>
    /// The 8 MHz layout of 3076 carriers (about 7.51 MHz of occupied band) is used unless IFBW is
    /// positive and under 4 MHz, which gives 628 carriers (about 1.53 MHz). Each MER, EVM,
    /// magnitude and phase figure, peak or average, takes the one value derived from that band's
    /// MER, and every peak index is 0. The impulse response is interleaved real and imaginary
    /// values: tap 0 is 1 and every later tap sits at 10^(−MER/20), with the imaginary parts left
    /// at 0. MeasuredV and ReferenceV are the same array. The sample interval falls back to 0.1 µs.
    /// Execute ends by calling OnCompleted.
    /// </summary>
    public class CMMBEvmMac : BriroDor.MAC.MacEngineBase
    {
        public override void Execute()
        {
            // The subcarriers of the 8 MHz (4K) or 2 MHz (1K) signal, 2.44140625 kHz apart.
            int carriers = IFBW > 0 && IFBW < 4e6 ? 628 : 3076;
            double mer = IdealModulation.MerDb(CenterFrequency, carriers * 2.44140625e3);
            MER = PeakMER = DataMER = ContPilotMER = ScatPilotMER = mer;
            EVM = PeakEVM = DataEVM = ContPilotEVM = ScatPilotEVM = IdealModulation.EvmPercent(mer);
            MagErr = PeakMagErr = IdealModulation.MagErrorPercent(mer);
            PhaseErr = PeakPhaseErr = IdealModulation.PhaseErrorDeg(mer);
            PeakMERIndex = PeakEVMIndex = PeakMagErrIndex = PeakPhaseErrIndex = 0;
            FreqErr = IdealModulation.FrequencyErrorHz(CenterFrequency);
            AI = QE = TimingSkew = TriggerDelayCalc = 0;
            SyncCurrentSlot = RegionIndex = TransIndex = 0;
            IsFrameSync = true;
            LCHNum = 1;
            RSCodeRate = new object[] { 0 }; ByteInterleaveMode = new object[] { 0 }; LDPCCodeRate = new object[] { 0 };
            ModType = new object[] { 0 }; ScrambleMode = new object[] { 0 }; LCHLen = new object[] { 1 }; LCHStart = new object[] { 0 };
            MERVsCarrierV = IdealModulation.Filled(MERVsCarrierV as Agilent.Common.MemoryManager.ArraySegmentEx<float>, carriers, mer);
            EVMVsCarrierV = IdealModulation.Filled(EVMVsCarrierV as Agilent.Common.MemoryManager.ArraySegmentEx<float>, carriers, EVM);
            MERvsSlotV = new float[40];
            for (int i = 0; i < MERvsSlotV.Length; i++) MERvsSlotV[i] = (float)mer;
            // A flat channel: unit response at every carrier, one path in the impulse response over the noise.
            ChanFreqV = new double[2 * carriers];
            ImpulseResponseV = new double[2 * carriers];
            for (int i = 0; i < carriers; i++)
            {
                ChanFreqV[2 * i] = 1;
                ImpulseResponseV[2 * i] = i == 0 ? 1 : System.Math.Pow(10, -mer / 20);
            }
            MeasuredV = IdealModulation.PskSymbols(carriers, 4);
            ReferenceV = MeasuredV;
            CMMBSampleInterval = SamplingFrequency > 0 ? 1 / SamplingFrequency : 1e-7;
            IqRawDataV = IdealModulation.Segment(IqRawDataV, IdealModulation.ScaledPeak(IdealModulation.PskSymbols(1024, 4), IdealModulation.PowerDbm(CenterFrequency, carriers * 2.44140625e3)));
            OnCompleted();
        }
        public void Dispose() { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public double AI { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public object[] ByteInterleaveMode { get; set; }
        public double CMMBSampleInterval { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public double CenterFrequency { get; set; }
        public double[] ChanFreqV { get; set; }
        public float ClockAdjust { get; set; }
        public double ContPilotEVM { get; set; }
        public double ContPilotMER { get; set; }
        public double DataEVM { get; set; }
        public double DataMER { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool DecodeTS0 { get; set; }
        public bool DetcTrigDelay { get; set; }
        public double EVM { get; set; }
        public string EVMMeasType { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> EVMVsCarrierV { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public bool EqOn { get; set; }
        public double FreqErr { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; } = new System.Collections.Hashtable();
        public double[] ImpulseResponseV { get; set; }
        public bool InvalidLCH { get; set; }
        public bool InvalidSlot { get; set; }
        public int InvalidSlotFirst { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataV { get; set; }
        public bool IsFrameSync { get; set; }
        public bool IsLimitFreeRun { get; set; }
        public int LCHIndex { get; set; }
        public object[] LCHLen { get; set; }
        public int LCHNum { get; set; }
        public object[] LCHStart { get; set; }
        public object[] LDPCCodeRate { get; set; }
        public object LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MER { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> MERVsCarrierV { get; set; }
        public float[] MERvsSlotV { get; set; }
        public double MagErr { get; set; }
        public float[] MeasuredV { get; set; }
        public double MechAttenuation { get; set; }
        public bool MirrorSpectrumFlag { get; set; }
        public int ModFormat { get; set; }
        public object[] ModType { get; set; }
        public int NumDemodSymbols { get; set; }
        public double PeakEVM { get; set; }
        public int PeakEVMIndex { get; set; }
        public double PeakMER { get; set; }
        public int PeakMERIndex { get; set; }
        public double PeakMagErr { get; set; }
        public int PeakMagErrIndex { get; set; }
        public double PeakPhaseErr { get; set; }
        public int PeakPhaseErrIndex { get; set; }
        public double PhaseErr { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double QE { get; set; }
        public object[] RSCodeRate { get; set; }
        public float[] ReferenceV { get; set; }
        public int RegionIndex { get; set; }
        public double SamplingFrequency { get; set; }
        public double ScatPilotEVM { get; set; }
        public double ScatPilotMER { get; set; }
        public object[] ScrambleMode { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double SymTimeAdj { get; set; }
        public int SyncCurrentSlot { get; set; }
        public bool SyncTrigAgain { get; set; }
        public int TimeSlotLen { get; set; }
        public int TimeSlotStart { get; set; }
        public double TimingSkew { get; set; }
        public int TransIndex { get; set; }
        public double TrigDelayComp { get; set; }
        public double TriggerDelayCalc { get; set; }
        public bool UsePreSelector { get; set; }
        public bool antiAliasFiltEn { get; set; }
    }
}
