// Stand-in for the host platform's measurement engines and signal processing: CombinedWlan (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class CombinedWlan : MacEngineBase
    {
        public enum BurstTypeMode
        {
        }
        public enum MeasOpt
        {
            Fast,
            Balanced,
            Accuracy,
        }
        public enum RadioStandType
        {
        }
        public void Dispose() { }
        public void StoreBebopOutputs(string p0) { }
        public void StoreBebopParams(string p0) { }
        public double ATU { get; set; }
        public double AcquisitionTime { get; set; }
        public double ActualAcqTime { get; set; }
        public int ActualAcquisitionPoints { get; set; }
        public double ActualIFBw { get; set; }
        public double Actual_AcquisitionTime { get; set; }
        public double Actual_IFBW { get; set; }
        public int Actual_SampleInterval { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public object[] BurstLengthTimeArray { get; set; }
        public object[] BurstPrefixTimeArray { get; set; }
        public BriroDor.MAC.CombinedWlan.BurstTypeMode BurstType { get; set; }
        public double CaptureOffset { get; set; }
        public bool CaptureSuccess { get; set; }
        public double CenterFrequency { get; set; }
        public BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum ChannelFilterShape { get; set; }
        public double[] CumulativeAcqTimeList { get; set; }
        public double DSSSChipRate { get; set; }
        public double DSSSClockAdjust { get; set; }
        public bool DSSSDataModAuto { get; set; }
        public int DSSSDataModFmtIn { get; set; }
        public int DSSSDescramble { get; set; }
        public bool DSSSEqFilt { get; set; }
        public double DSSSEqFiltAlpha { get; set; }
        public int DSSSEqFiltLen { get; set; }
        public int DSSSMeasFilter { get; set; }
        public int DSSSMeasInterval { get; set; }
        public int DSSSMeasOffset { get; set; }
        public int DSSSRefFilter { get; set; }
        public int DSSSResLenIn { get; set; }
        public int DSSSResLenMax { get; set; }
        public bool DSSSResultLengthAuto { get; set; }
        public bool DSSSTrkPhase { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public object[] EVMLowerLimitArray { get; set; }
        public object[] EVMUpperLimitArray { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public bool FartherOffsetEnable { get; set; }
        public double GateLevel { get; set; }
        public BriroDor.MAC.PhysicsEnums.PhysicsGateMethod GateMethod { get; set; }
        public BriroDor.MAC.PhysicsEnums.GatePolarity GatePolarity { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual GateRecoveryMode { get; set; }
        public Keysight.SA.Data.ListIqInfo[] HWAccListIqConfig { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public Agilent.Physics.IFTypes IFType { get; set; }
        public System.Array IqAcqDataDouble { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> IqRawDataAllVr { get; set; }
        public bool[] IsEvmInvalid { get; set; }
        public bool IsOptionInvalid { get; set; }
        public bool[] IsPowerInvalid { get; set; }
        public double[] LimitValueRelArray { get; set; }
        public double MaxRfEnvPower { get; set; }
        public BriroDor.MAC.CombinedWlan.MeasOpt MeasOptimization { get; set; }
        public double MechAttenuation { get; set; }
        public bool ModAccuracyOn { get; set; }
        public int ModAccuracyStartBurst { get; set; }
        public int ModAccuracyStopBurst { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> ModScalerReslutsTable { get; set; }
        public int NumOfBursts { get; set; }
        public int NumOfOffset { get; set; }
        public int NumOfRealOffset { get; set; }
        public bool OFDMDataModAuto { get; set; }
        public int OFDMDataModFmtIn { get; set; }
        public int OFDMEqTraining { get; set; }
        public int OFDMFFTLength { get; set; }
        public double OFDMGuardIntervalLength { get; set; }
        public int OFDMMaximumResultLength { get; set; }
        public int OFDMMeasInterval { get; set; }
        public int OFDMMeasOffset { get; set; }
        public bool OFDMMirrorFreq { get; set; }
        public int OFDMResLenIn { get; set; }
        public bool OFDMResultLengthAuto { get; set; }
        public int OFDMSubcarrierIndex { get; set; }
        public int OFDMSubcarrierSel { get; set; }
        public double OFDMSymTimeAdj { get; set; }
        public bool OFDMTrkAmp { get; set; }
        public bool OFDMTrkPhase { get; set; }
        public bool OFDMTrkTiming { get; set; }
        public string PhysicsServerLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public BriroDor.MAC.CombinedWlan.RadioStandType RadioStd { get; set; }
        public bool RfEnvelopeOn { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> RfEnvelopeTrace { get; set; }
        public int SampleInterval { get; set; }
        public double[] SemResultsTable { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SpectralFlatnessV { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public bool TxOutputLimitState { get; set; }
        public bool TxOutputSpecOn { get; set; }
        public int TxOutputStartBurst { get; set; }
        public int TxOutputStopBurst { get; set; }
        public bool TxPowerAverageState { get; set; }
        public double[] TxPowerResultsTable { get; set; }
        public int TxPowerStartBurst { get; set; }
        public int TxPowerStopBurst { get; set; }
        public int VideoDecimation { get; set; }
    }
}
