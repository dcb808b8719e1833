// Stand-in for the host platform's measurement engines and signal processing: IbspSweep (BriroDor.MAC.Ibsp).
namespace BriroDor.MAC.Ibsp
{
    public class IbspSweep : BriroDor.MAC.MacEngineBase
    {
        public void Dispose() { }
        public void Initialize() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public double AmplitudeAdjustment { get; set; }
        public int AverageCount { get; set; }
        public BriroDor.Instrument.Shared.IbspEnums.AverageModeSelection AverageMode { get; set; }
        public int AverageNumber { get; set; }
        public BriroDor.Instrument.Shared.IbspEnums.AverageTypeSelection AverageType { get; set; }
        public double[] BandPowers { get; set; }
        public double BandPowersStartFreq { get; set; }
        public double BandPowersStopFreq { get; set; }
        public int DataAmount { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode DetectorMode { get; set; }
        public double ElectricalAttenuation { get; set; }
        public bool ElectricalAttenuationBypass { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public double FrameTriggerOffsetOnce { get; set; }
        public double FrameTriggerPeriod { get; set; }
        public object FrameTriggerSyncSource { get; set; }
        public object GateControl { get; set; }
        public double GateDelay { get; set; }
        public BriroDor.MAC.PhysicsEnums.PhysicsGateDelayCompensation GateDelayCompensation { get; set; }
        public double GateHoldoff { get; set; }
        public bool GateHoldoffAuto { get; set; }
        public double GateLength { get; set; }
        public double GateLevel { get; set; }
        public BriroDor.MAC.PhysicsEnums.GatePolarity GatePolarity { get; set; }
        public BriroDor.MAC.PhysicsEnums.GateSource GateSource { get; set; }
        public bool GateState { get; set; }
        public bool GateView { get; set; }
        public double GateViewSweepTime { get; set; }
        public bool IFGain { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IQ_Data_dBm { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public int IndexToExecute { get; set; }
        public object LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public int MaxHoldNum { get; set; }
        public double MaxRfEnvPower { get; set; }
        public double MechanicalAttenuation { get; set; }
        public double Neg500kHzTxPower { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public double Pos500kHzTxPower { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public double ResolutionBW { get; set; }
        public string ResolutionBWType { get; set; }
        public int Span { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SpecTraceOut { get; set; }
        public double StartFrequency { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double SweepTime { get; set; }
        public int TotalChannel { get; set; }
        public double TxFrequency { get; set; }
        public int TxRefIndex { get; set; }
        public double TxRefPower { get; set; }
        public double VideoBW { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> ZeroSpanTrace { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public bool ZeroSpanTrigDelayCompensation { get; set; }
    }
}
