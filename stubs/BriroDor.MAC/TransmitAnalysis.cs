// Stand-in for the host platform's measurement engines and signal processing: TransmitAnalysis (BriroDor.MAC).
namespace BriroDor.MAC
{
    public partial class TransmitAnalysis : BriroDor.MAC.MacEngineBase
    {
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public void ReprocessResults() { }
        public void SaveCaptureResults(object iqDataTable) { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> AcqData { get; set; }
        public double AcquisitionTime { get; set; }
        public int ActualAcquisitionPoints { get; set; }
        public double ActualRfSpectrumRBW { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public double BluetoothResult_AvgPower { get; set; }
        public double BluetoothResult_BER { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> BluetoothResult_BlockFreqErrorV { get; set; }
        public double BluetoothResult_CarrierFreq { get; set; }
        public int BluetoothResult_CurrentBurst { get; set; }
        public double BluetoothResult_DEVM99PassPercent { get; set; }
        public double BluetoothResult_DPSKAvgPower { get; set; }
        public double BluetoothResult_DeltaF1Avg { get; set; }
        public int BluetoothResult_DeltaF1Groups { get; set; }
        public double BluetoothResult_DeltaF2Avg { get; set; }
        public int BluetoothResult_DeltaF2Groups { get; set; }
        public double BluetoothResult_DeltaF2Passes { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> BluetoothResult_DemodBitsV { get; set; }
        public int BluetoothResult_ErrorBits { get; set; }
        public BriroDor.MAC.BTEnums.ErrorStatus BluetoothResult_ErrorStatus { get; set; }
        public double BluetoothResult_GFSKAvgPower { get; set; }
        public double BluetoothResult_GuardInterval { get; set; }
        public double BluetoothResult_HeaderFreqOffset { get; set; }
        public float[] BluetoothResult_LEAdvAV { get; set; }
        public double BluetoothResult_MaxDeltaF1Max { get; set; }
        public double BluetoothResult_MaxDeltaF2Max { get; set; }
        public double BluetoothResult_MaxDrift { get; set; }
        public double BluetoothResult_MaxDriftRate { get; set; }
        public double BluetoothResult_MaxFreq { get; set; }
        public double BluetoothResult_MaxNegBlockFreqError { get; set; }
        public double BluetoothResult_MaxPeakDEVM { get; set; }
        public double BluetoothResult_MaxPosBlockFreqError { get; set; }
        public double BluetoothResult_MaxRmsDEVM { get; set; }
        public int BluetoothResult_MeasuredBits { get; set; }
        public double BluetoothResult_MinDeltaF1Max { get; set; }
        public double BluetoothResult_MinDeltaF2Max { get; set; }
        public double BluetoothResult_NinetyNinthPercentileDEVM { get; set; }
        public object BluetoothResult_PacketType { get; set; }
        public int BluetoothResult_Payload { get; set; }
        public int BluetoothResult_PayloadLength { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> BluetoothResult_PeakDEVMV { get; set; }
        public double BluetoothResult_PeakPower { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> BluetoothResult_RmsDEVMV { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> BluetoothResult_TraceHz { get; set; }
        public BriroDor.MAC.PvT.BurstSyncType BurstSyncType { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public double DPSKStartMarker { get; set; }
        public double DPSKStopMarker { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public int FftDataUsed { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> FftData_MagSqrLog { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double GFSKStartMarker { get; set; }
        public double GFSKStopMarker { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; } = new System.Collections.Hashtable();
        public bool IQCompensation { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IQ_Data_MagSqrLog { get; set; }
        public double Impedance { get; set; }
        public bool Init99DEVM { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool LicensedBluetooth3FP { get; set; }
        public bool LicensedBluetoothBFP { get; set; }
        public float Limit8DPSK { get; set; }
        public float LimitDQPSK { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public static int MaxIQPoints { get; set; }
        public double MaxRfEnvPower { get; set; }
        public double MechAttenuation { get; set; }
        public double OutputPowerStartMarker { get; set; }
        public double OutputPowerStopMarker { get; set; }
        public BriroDor.MAC.BTEnums.PacketTypeEnum PacketTypeInput { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public double SampleInterval { get; set; }
        public double Span { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public bool UsePreSelector { get; set; }
        public int VideoDecimation { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual VideoDecimationMode { get; set; }
    }
}
