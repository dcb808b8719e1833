// Stand-in for the host platform's measurement engines and signal processing: EVMDigitalVideoMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class EVMDigitalVideoMac : BriroDor.MAC.MacEngineBase
    {
        public void Dispose() { }
        public void SaveCaptureResults(object p0) { }
        public object ADCDither { get; set; }
        public int AnalysisSymIndex { get; set; }
        public bool AutoTuneFlag { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public string BebopServer { get; set; }
        public object CaptureBuffer { get; set; }
        public double ClockError { get; set; }
        public object DataSource { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public double DvbAI { get; set; }
        public double DvbAIdB { get; set; }
        public int DvbAlpha { get; set; }
        public object DvbCS { get; set; }
        public double DvbCarrierSpacing { get; set; }
        public object DvbCellIDRawData { get; set; }
        public float[] DvbCentralCarrierV { get; set; }
        public double DvbDataPowerRatio { get; set; }
        public bool DvbDoBlindEQFlag { get; set; }
        public object DvbEQV { get; set; }
        public object DvbEVM { get; set; }
        public string DvbEVMType { get; set; }
        public double DvbFrequencyError { get; set; }
        public int DvbGuardInterval { get; set; }
        public string DvbHPCodeRate { get; set; }
        public object DvbHPErrNumafterRS { get; set; }
        public object DvbHPErrNumbeforeRS { get; set; }
        public object DvbHPErrNumbeforeViterbi { get; set; }
        public object DvbHPErrPacketafterRS { get; set; }
        public double DvbHPTotalNumbeforeRS { get; set; }
        public double DvbHPTotalNumbeforeViterbi { get; set; }
        public object DvbImpulseResponseV { get; set; }
        public string DvbInnerInterleaver { get; set; }
        public string DvbLPCodeRate { get; set; }
        public object DvbLPErrNumafterRS { get; set; }
        public object DvbLPErrNumbeforeRS { get; set; }
        public object DvbLPErrNumbeforeViterbi { get; set; }
        public object DvbLPErrPacketafterRS { get; set; }
        public double DvbLPTotalNumbeforeRS { get; set; }
        public double DvbLPTotalNumbeforeViterbi { get; set; }
        public object DvbMER { get; set; }
        public object DvbMERvsCarrier { get; set; }
        public object DvbMeasuredV { get; set; }
        public bool DvbMirrorSpectrumFlag { get; set; }
        public int DvbMode { get; set; }
        public int DvbModulationType { get; set; }
        public bool DvbNullPacketFlag { get; set; }
        public object DvbNumDemodSymbols { get; set; }
        public bool DvbOutofBandFilteringFlag { get; set; }
        public object DvbPJ { get; set; }
        public float[] DvbPeakEVMCarrierValuesV { get; set; }
        public float[] DvbPeakEVMValuesV { get; set; }
        public object DvbQE { get; set; }
        public object DvbReferenceV { get; set; }
        public object DvbSNR { get; set; }
        public float DvbSampleClockAdjust { get; set; }
        public bool DvbSampleClockAdjustState { get; set; }
        public float DvbSamplingFrequency { get; set; }
        public double DvbSpectrumRBW { get; set; }
        public object DvbSpectrumV { get; set; }
        public int DvbStd { get; set; }
        public int DvbSystemBandwidth { get; set; }
        public double DvbTPSPowerRatio { get; set; }
        public float[] DvbTPSbits { get; set; }
        public string DvbTransmissionType { get; set; }
        public object EVMvsData { get; set; }
        public object EVMvsPilot { get; set; }
        public object EVMvsTPS { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public bool IFTypeAuto { get; set; }
        public System.Collections.Generic.Dictionary<string, double> IQAcquisitionTable { get; set; }
        public object IqRawDataVr { get; set; }
        public object LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public object MERvsCarrierOneSym { get; set; }
        public object MERvsData { get; set; }
        public object MERvsPilot { get; set; }
        public object MERvsTPS { get; set; }
        public double MechAttenuation { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreFilterBW { get; set; }
        public object PreFilterEnable { get; set; }
        public object StatusBits { get; set; }
        public object SymTimeAdj { get; set; }
        public bool TPSState { get; set; }
        public object TriggerHoldoff { get; set; }
        public object TriggerHoldoffMode { get; set; }
        public bool TrkAmp { get; set; }
        public bool TrkPhase { get; set; }
        public bool TrkTiming { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
