// Stand-in for the host platform's data model: IbemSweep (BriroDor.Types).
namespace BriroDor.Types
{
    public class IbemSweep : global::BriroDor.MAC.MacEngineBase
    {
        public int IndexToExecute { get; set; }
        public int TotalChannel { get; set; }
        public global::System.Collections.Hashtable StatusBits { get; set; } = new global::System.Collections.Hashtable();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> ZeroSpanTrace { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double GateViewSweepTime { get; set; }
        public double TxFrequency { get; set; }
        public double StartFrequency { get; set; }
        public int Span { get; set; }
        public double SweepTime { get; set; }
        public int DataAmount { get; set; }
        public double ResolutionBW { get; set; }
        public string ResolutionBWType { get; set; }
        public object DetectorMode { get; set; }
        public double VideoBW { get; set; }
        public int MaxHoldNum { get; set; }
        public object AverageType { get; set; }
        public object LOMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public double MechanicalAttenuation { get; set; }
        public bool ElectricalAttenuationBypass { get; set; }
        public double ElectricalAttenuation { get; set; }
        public double FeGain { get; set; }
        public global::BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public object PreAmpMode { get; set; }
        public double AmplitudeAdjustment { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public bool IFGain { get; set; }
        public bool GateView { get; set; }
        public bool GateState { get; set; }
        public double GateDelay { get; set; }
        public double GateLength { get; set; }
        public double GateHoldoff { get; set; }
        public bool GateHoldoffAuto { get; set; }
        public object GateDelayCompensation { get; set; }
        public object GateSource { get; set; }
        public double GateLevel { get; set; }
        public object FrameTriggerSyncSource { get; set; }
        public double FrameTriggerPeriod { get; set; }
        public object FrameTriggerOffsetOnce { get; set; }
        public object GateControl { get; set; }
        public object GatePolarity { get; set; }
        public object DataSourceSimulationType { get; set; }
        public string DataSourceLocation { get; set; }
        public object DataSourceLocationType { get; set; }
        public bool ZeroSpanTrigDelayCompensation { get; set; }
        public double[] BandPowers { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> IQ_Data_dBm { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Common.MemoryManager.ArraySegmentEx<float> SpecTraceOut { get; set; }
        public double BandPowersStopFreq { get; set; }
        public double BandPowersStartFreq { get; set; }
        public double TxRefPower { get; set; }
        public double Pos1MHzTxPower { get; set; }
        public double Neg1MHzTxPower { get; set; }
        public int TxRefIndex { get; set; }
        public double MaxRfEnvPower { get; set; }
        public global::BriroDor.MAC.IbemEnums.ErrorStatus BluetoothResult_ErrorStatus { get; set; }
        public void Dispose() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public void Setup() { }
    }
}
