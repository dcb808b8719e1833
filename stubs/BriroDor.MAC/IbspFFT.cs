// Stand-in for the host platform's measurement engines and signal processing: IbspFFT (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class IbspFFT : MacIQMeasBase
    {
        public void Dispose() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public double AcquisitionTime { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public int AverageCount { get; set; }
        public int AverageNumber { get; set; }
        public BriroDor.Instrument.Shared.IbspEnums.AverageTypeSelection AverageType { get; set; }
        public double[] BandPowers { get; set; }
        public double BandPowersStartFreq { get; set; }
        public double BandPowersStopFreq { get; set; }
        public BriroDor.Instrument.Shared.IbspEnums.ErrorStatus BluetoothResult_ErrorStatus { get; set; }
        public double BurstFallingEdge { get; set; }
        public BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum ChannelFilterShape { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public BriroDor.Instrument.Shared.IbspEnums.DetectType DetectType { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> EDRSyncFound { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> FftData_MagSqr { get; set; }
        public double FftOverlapFactor { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double FirstSample { get; set; }
        public double GuardIntervalStart { get; set; }
        public double GuardPosition { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public Agilent.Physics.IFTypes IFType { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public double Impedance { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawData { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public double MaxIQPoints { get; set; }
        public double MaxRfEnvPower { get; set; }
        public BriroDor.Instrument.Shared.IbspEnums.MeasureMethod MeasMethod { get; set; }
        public double MeasTime { get; set; }
        public double MechAttenuation { get; set; }
        public double Neg500kHzTxPower { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public double Pos500kHzTxPower { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public double RFCenterFrequency { get; set; }
        public double RFEnvelopeRbw { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> RF_Envelope { get; set; }
        public double SampleInterval { get; set; }
        public double StartFrequency { get; set; }
        public int SyncStep { get; set; }
        public BriroDor.MAC.MiscEnums.OnOff TimeCorrections { get; set; }
        public double TimeGuardDelay { get; set; }
        public double TimeOffset { get; set; }
        public int TotalChannel { get; set; }
        public double TxFrequency { get; set; }
        public int TxRefIndex { get; set; }
        public double TxRefPower { get; set; }
        public bool UsePreSelector { get; set; }
        public int VideoDecimation { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual VideoDecimationMode { get; set; }
    }
}
