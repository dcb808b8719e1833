// Stand-in for the host platform's measurement engines and signal processing: EVMDigitalVideoMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class EVMDigitalVideoMac : MacIQMeasBase
    {
        public void Dispose() { }
        public void SaveCaptureResults(object p0) { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public int AnalysisSymIndex { get; set; }
        public bool AutoTuneFlag { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public double ClockError { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public double DvbAI { get; set; }
        public double DvbAIdB { get; set; }
        public int DvbAlpha { get; set; }
        public double DvbCS { get; set; }
        public double DvbCarrierSpacing { get; set; }
        public float[] DvbCellIDRawData { get; set; }
        public float[] DvbCentralCarrierV { get; set; }
        public double DvbDataPowerRatio { get; set; }
        public bool DvbDoBlindEQFlag { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DvbEQV { get; set; }
        public double DvbEVM { get; set; }
        public string DvbEVMType { get; set; }
        public double DvbFrequencyError { get; set; }
        public int DvbGuardInterval { get; set; }
        public string DvbHPCodeRate { get; set; }
        public double DvbHPErrNumafterRS { get; set; }
        public double DvbHPErrNumbeforeRS { get; set; }
        public double DvbHPErrNumbeforeViterbi { get; set; }
        public double DvbHPErrPacketafterRS { get; set; }
        public double DvbHPTotalNumbeforeRS { get; set; }
        public double DvbHPTotalNumbeforeViterbi { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DvbImpulseResponseV { get; set; }
        public string DvbInnerInterleaver { get; set; }
        public string DvbLPCodeRate { get; set; }
        public double DvbLPErrNumafterRS { get; set; }
        public double DvbLPErrNumbeforeRS { get; set; }
        public double DvbLPErrNumbeforeViterbi { get; set; }
        public double DvbLPErrPacketafterRS { get; set; }
        public double DvbLPTotalNumbeforeRS { get; set; }
        public double DvbLPTotalNumbeforeViterbi { get; set; }
        public double DvbMER { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DvbMERvsCarrier { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DvbMeasuredV { get; set; }
        public bool DvbMirrorSpectrumFlag { get; set; }
        public int DvbMode { get; set; }
        public int DvbModulationType { get; set; }
        public bool DvbNullPacketFlag { get; set; }
        public int DvbNumDemodSymbols { get; set; }
        public bool DvbOutofBandFilteringFlag { get; set; }
        public double DvbPJ { get; set; }
        public float[] DvbPeakEVMCarrierValuesV { get; set; }
        public float[] DvbPeakEVMValuesV { get; set; }
        public double DvbQE { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DvbReferenceV { get; set; }
        public double DvbSNR { get; set; }
        public float DvbSampleClockAdjust { get; set; }
        public bool DvbSampleClockAdjustState { get; set; }
        public float DvbSamplingFrequency { get; set; }
        public double DvbSpectrumRBW { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DvbSpectrumV { get; set; }
        public int DvbStd { get; set; }
        public int DvbSystemBandwidth { get; set; }
        public double DvbTPSPowerRatio { get; set; }
        public float[] DvbTPSbits { get; set; }
        public string DvbTransmissionType { get; set; }
        public double EVMvsData { get; set; }
        public double EVMvsPilot { get; set; }
        public double EVMvsTPS { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; } = new System.Collections.Hashtable();
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataVr { get; set; }
        public object LOMode { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> MERvsCarrierOneSym { get; set; }
        public double MERvsData { get; set; }
        public double MERvsPilot { get; set; }
        public double MERvsTPS { get; set; }
        public double PreFilterBW { get; set; }
        public double SymTimeAdj { get; set; }
        public bool TPSState { get; set; }
        public double TriggerHoldoff { get; set; }
        public bool TriggerHoldoffMode { get; set; }
        public bool TrkAmp { get; set; }
        public bool TrkPhase { get; set; }
        public bool TrkTiming { get; set; }
    }
}
