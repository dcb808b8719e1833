// Stand-in for the host platform's measurement engines and signal processing: ISDBTEvmMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ISDBTEvmMac
    {
        public event System.EventHandler Completed;
        public void Abort() { }
        public void AddParentArrayManagerObserver(object p0) { }
        public void Dispose() { }
        public void Execute() { Completed?.Invoke(this, System.EventArgs.Empty); }
        public void Initialize(BriroDor.MAC.IMac p0) { }
        public void SaveCaptureResults(object p0) { }
        public void Setup() { }
        public double ACMER { get; set; }
        public object ADCDither { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public bool AutoDetectFlag { get; set; }
        public int AutoFFTSize { get; set; }
        public object AutoGI { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public string BebopServer { get; set; }
        public bool BpfFlag { get; set; }
        public object CaptureBuffer { get; set; }
        public double CenterFrequency { get; set; }
        public double[] ChanFreqRespV { get; set; }
        public object[] ChanImpRespV { get; set; }
        public int[] CtrFreqDiffV { get; set; }
        public float[] CtrSubChannelV { get; set; }
        public object DataMER { get; set; }
        public object DataMagE { get; set; }
        public object DataMeasV { get; set; }
        public object DataPhaseE { get; set; }
        public object DataRefV { get; set; }
        public object DataSource { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool DoBlindEQFlag { get; set; }
        public object EVMvsCarrV { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public bool Enabled { get; set; }
        public double GuardInterval { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public bool IFTypeAuto { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; }
        public double ISDBSampleInterval { get; set; }
        public object IqRawDataV { get; set; }
        public bool IsISDBTRefConstellation { get; set; }
        public object LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MERvsAC2 { get; set; }
        public object MERvsCarrV { get; set; }
        public object MERvsSegV { get; set; }
        public object MERvsSuperSegV { get; set; }
        public object MagEvsLayerV { get; set; }
        public object MagEvsSegV { get; set; }
        public object MagEvsSuperSegV { get; set; }
        public object MeasV { get; set; }
        public double MechAttenuation { get; set; }
        public bool MirrorSpectrumFlag { get; set; }
        public float[] ModPerLayerV { get; set; }
        public float[] ModPerSegV { get; set; }
        public int Mode { get; set; }
        public object NumDemodSymbols { get; set; }
        public object[] NumSegPerLayerV { get; set; }
        public int[] NumSegPerSuperSegV { get; set; }
        public int NumSuperSeg { get; set; }
        public int NumTypeA { get; set; }
        public int NumTypeC { get; set; }
        public object OverallEVM { get; set; }
        public object OverallMER { get; set; }
        public object OverallMagE { get; set; }
        public object OverallPhaseE { get; set; }
        public int[] PartialReceptionV { get; set; }
        public object PeakDataEVM { get; set; }
        public object PeakDataMER { get; set; }
        public object PeakDataMagE { get; set; }
        public object PeakDataPhaseE { get; set; }
        public object PeakEVM { get; set; }
        public int PeakEVMIdx { get; set; }
        public object PeakMER { get; set; }
        public int PeakMERIdx { get; set; }
        public float[] PeakMERvsLayerV { get; set; }
        public object PeakMERvsSegV { get; set; }
        public object PeakMERvsSuperSegV { get; set; }
        public object PeakMagE { get; set; }
        public int PeakMagEIdx { get; set; }
        public float[] PeakMagEvsLayerV { get; set; }
        public object PeakMagEvsSegV { get; set; }
        public object PeakMagEvsSuperSegV { get; set; }
        public object PeakPhaseE { get; set; }
        public int PeakPhaseEIdx { get; set; }
        public float[] PeakPhaseEvsLayerV { get; set; }
        public object PeakPhaseEvsSegV { get; set; }
        public object PeakPhaseEvsSuperSegV { get; set; }
        public object PhaseEvsLayerV { get; set; }
        public object PhaseEvsSegV { get; set; }
        public object PhaseEvsSuperSegV { get; set; }
        public object PilotsMER { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public object RefV { get; set; }
        public object ReferenceV { get; set; }
        public float SampleClockAdjust { get; set; }
        public float SamplingFrequency { get; set; }
        public float[] SegRefLenV { get; set; }
        public int SegmentNum { get; set; }
        public object StatusBits { get; set; }
        public int Std { get; set; }
        public int[] SuperSegTypeV { get; set; }
        public object SymTimeAdj { get; set; }
        public int SystemBandwidth { get; set; }
        public object TMCCMER { get; set; }
        public bool TMCCState { get; set; }
        public bool[] TmmACBits { get; set; }
        public object TmmAI { get; set; }
        public double TmmClockError { get; set; }
        public double TmmFreqErr { get; set; }
        public object TmmMERvsLayerV { get; set; }
        public object TmmQE { get; set; }
        public bool[] TmmTMCCBits { get; set; }
        public bool UsePreSelector { get; set; }
        public bool isTsbMode { get; set; }
    }
}
