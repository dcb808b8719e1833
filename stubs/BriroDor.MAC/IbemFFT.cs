// Stand-in for the host platform's measurement engines and signal processing: IbemFFT (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class IbemFFT : BriroDor.MAC.MacEngineBase
    {
        public void Dispose() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public double AcquisitionTime { get; set; }
        public int AverageCount { get; set; }
        public int AverageNumber { get; set; }
        public object AverageType { get; set; }
        public double[] BandPowers { get; set; }
        public double BandPowersStartFreq { get; set; }
        public double BandPowersStopFreq { get; set; }
        public BriroDor.MAC.BTAcpEnums.ErrorStatus BluetoothResult_ErrorStatus { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public BriroDor.MAC.BTAcpEnums.DetectType DetectType { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.BTAcpEnums.FftMeasureMethod FftMeasMethod { get; set; }
        public double FftOverlapFactor { get; set; }
        public double IFGain { get; set; }
        public System.Collections.Generic.List<object> IQ_Data_dBm { get; set; }
        public double Impedance { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> IqRawData { get; set; }
        public double MaxIQPoints { get; set; }
        public double MaxRfEnvPower { get; set; }
        public double MechAttenuation { get; set; }
        public double Neg1MHzTxPower { get; set; }
        public double Pos1MHzTxPower { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> RF_Envelope { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> FftData_MagSqr { get; set; }
        public double SampleInterval { get; set; }
        public double StartFrequency { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double TxFrequency { get; set; }
        public int TxRefIndex { get; set; }
        public double TxRefPower { get; set; }
        public int VideoDecimation { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual VideoDecimationMode { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum ChannelFilterShape { get; set; }
        public double IFBW { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public int TotalChannel { get; set; }
    }
}
