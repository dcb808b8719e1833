// Stand-in for the host platform's measurement engines and signal processing: ISDBTEvmMac (BriroDor.MAC), the ISDB-T
// modulation analysis engine. A plain stand-in: it demodulates nothing; it fills what the measurement reads with what
// an ideal ISDB-T signal of the configured segments gives (a flat channel, the QPSK reference points), at the
// modulation error ratio of the simulated carrier against the noise in the band, with the carrier's frequency error.
namespace BriroDor.MAC
{
    public class ISDBTEvmMac : BriroDor.MAC.MacEngineBase
    {
        public override void Execute()
        {
            int segments = System.Math.Max(SegmentNum, 1), perSegment = Mode == 1 ? 108 : Mode == 2 ? 216 : 432, carriers = segments * perSegment + 1;
            double mer = IdealModulation.MerDb(CenterFrequency, 6e6 * 14 / 15 * segments / 13), evm = IdealModulation.EvmPercent(mer);
            double mag = IdealModulation.MagErrorPercent(mer), phase = IdealModulation.PhaseErrorDeg(mer);
            OverallMER = PeakMER = DataMER = PeakDataMER = PilotsMER = TMCCMER = ACMER = MERvsAC2 = mer;
            OverallEVM = PeakEVM = PeakDataEVM = evm;
            OverallMagE = PeakMagE = DataMagE = PeakDataMagE = mag;
            OverallPhaseE = PeakPhaseE = DataPhaseE = PeakDataPhaseE = phase;
            PeakMERIdx = PeakEVMIdx = PeakMagEIdx = PeakPhaseEIdx = 0;
            TmmFreqErr = IdealModulation.FrequencyErrorHz(CenterFrequency);
            TmmClockError = TmmQE = TmmAI = 0;
            MERvsCarrV = IdealModulation.Filled(MERvsCarrV, carriers, mer);
            EVMvsCarrV = IdealModulation.Filled(EVMvsCarrV, carriers, evm);
            MERvsSegV = IdealModulation.Filled(MERvsSegV, segments, mer);
            MagEvsSegV = IdealModulation.Filled(MagEvsSegV, segments, mag);
            PhaseEvsSegV = IdealModulation.Filled(PhaseEvsSegV, segments, phase);
            int superSegments = System.Math.Max(NumSuperSeg, 1);
            MERvsSuperSegV = IdealModulation.Filled(MERvsSuperSegV, superSegments, mer);
            MagEvsSuperSegV = IdealModulation.Filled(MagEvsSuperSegV, superSegments, mag);
            PhaseEvsSuperSegV = IdealModulation.Filled(PhaseEvsSuperSegV, superSegments, phase);
            // The three hierarchical layers (A, B, C).
            TmmMERvsLayerV = IdealModulation.Filled(TmmMERvsLayerV, 3, mer);
            MagEvsLayerV = IdealModulation.Filled(MagEvsLayerV, 3, mag);
            PhaseEvsLayerV = IdealModulation.Filled(PhaseEvsLayerV, 3, phase);
            PeakMERvsLayerV = IdealModulation.Filled(PeakMERvsLayerV, 3, mer);
            PeakMagEvsLayerV = IdealModulation.Filled(PeakMagEvsLayerV, 3, mag);
            PeakPhaseEvsLayerV = IdealModulation.Filled(PeakPhaseEvsLayerV, 3, phase);
            // A flat channel: unit response at every carrier, one path in the impulse response over the noise.
            ChanFreqRespV = new double[2 * carriers];
            for (int i = 0; i < carriers; i++) ChanFreqRespV[2 * i] = 1;
            var impulse = new float[2 * carriers];
            for (int i = 0; i < carriers; i++) impulse[2 * i] = i == 0 ? 1f : (float)System.Math.Pow(10, -mer / 20);
            ChanImpRespV = IdealModulation.Segment(ChanImpRespV, impulse);
            float[] points = IdealModulation.PskSymbols(carriers, 4);
            MeasV = IdealModulation.Segment(MeasV, points);
            ReferenceV = IdealModulation.Segment(ReferenceV, points);
            ISDBSampleInterval = SamplingFrequency > 0 ? 1.0 / SamplingFrequency : 63.0 / 512e6;
            IqRawDataV = IdealModulation.Segment(IqRawDataV, IdealModulation.ScaledPeak(IdealModulation.PskSymbols(1024, 4), IdealModulation.PowerDbm(CenterFrequency, 6e6)));
            OnCompleted();
        }
        public void Dispose() { }
        public void SaveCaptureResults(object iqDataTable) { }
        public double ACMER { get; set; }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public bool AutoDetectFlag { get; set; }
        public int AutoFFTSize { get; set; }
        public object AutoGI { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public bool BpfFlag { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public double CenterFrequency { get; set; }
        public double[] ChanFreqRespV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> ChanImpRespV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CtrFreqDiffV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CtrSubChannelV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double DataMER { get; set; }
        public double DataMagE { get; set; }
        public object DataMeasV { get; set; }
        public double DataPhaseE { get; set; }
        public object DataRefV { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool DoBlindEQFlag { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> EVMvsCarrV { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double GuardInterval { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; }
        public double ISDBSampleInterval { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataV { get; set; }
        public bool IsISDBTRefConstellation { get; set; }
        public object LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MERvsAC2 { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> MERvsCarrV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> MERvsSegV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> MERvsSuperSegV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> MagEvsLayerV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> MagEvsSegV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> MagEvsSuperSegV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> MeasV { get; set; }
        public double MechAttenuation { get; set; }
        public bool MirrorSpectrumFlag { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> ModPerLayerV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> ModPerSegV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public int Mode { get; set; }
        public int NumDemodSymbols { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<int> NumSegPerLayerV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<int>();
        public Agilent.Common.MemoryManager.ArraySegmentEx<int> NumSegPerSuperSegV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<int>();
        public int NumSuperSeg { get; set; }
        public int NumTypeA { get; set; }
        public int NumTypeC { get; set; }
        public double OverallEVM { get; set; }
        public double OverallMER { get; set; }
        public double OverallMagE { get; set; }
        public double OverallPhaseE { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<int> PartialReceptionV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<int>();
        public double PeakDataEVM { get; set; }
        public double PeakDataMER { get; set; }
        public double PeakDataMagE { get; set; }
        public double PeakDataPhaseE { get; set; }
        public double PeakEVM { get; set; }
        public int PeakEVMIdx { get; set; }
        public double PeakMER { get; set; }
        public int PeakMERIdx { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> PeakMERvsLayerV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public object PeakMERvsSegV { get; set; }
        public object PeakMERvsSuperSegV { get; set; }
        public double PeakMagE { get; set; }
        public int PeakMagEIdx { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> PeakMagEvsLayerV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public object PeakMagEvsSegV { get; set; }
        public object PeakMagEvsSuperSegV { get; set; }
        public double PeakPhaseE { get; set; }
        public int PeakPhaseEIdx { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> PeakPhaseEvsLayerV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public object PeakPhaseEvsSegV { get; set; }
        public object PeakPhaseEvsSuperSegV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> PhaseEvsLayerV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> PhaseEvsSegV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> PhaseEvsSuperSegV { get; set; }
        public double PilotsMER { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public object RefV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> ReferenceV { get; set; }
        public float SampleClockAdjust { get; set; }
        public float SamplingFrequency { get; set; }
        public float[] SegRefLenV { get; set; }
        public int SegmentNum { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public int Std { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<int> SuperSegTypeV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<int>();
        public double SymTimeAdj { get; set; }
        public int SystemBandwidth { get; set; }
        public double TMCCMER { get; set; }
        public bool TMCCState { get; set; }
        public bool[] TmmACBits { get; set; }
        public double TmmAI { get; set; }
        public double TmmClockError { get; set; }
        public double TmmFreqErr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> TmmMERvsLayerV { get; set; }
        public double TmmQE { get; set; }
        public bool[] TmmTMCCBits { get; set; }
        public bool UsePreSelector { get; set; }
        public bool isTsbMode { get; set; }
    }
}
