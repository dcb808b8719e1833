// Stand-in for the host platform's measurement engines and signal processing: the Aclr engine (BriroDor.MAC), with its types;
// the per-trace settings are for its three traces.
namespace BriroDor.MAC
{
    public partial class Aclr : BriroDor.MAC.MacEngineBase
    {
        public enum InvalidValueType
        {
            QNaN,
        }
        public enum AverageModeSelection
        {
            Exponential,
            Cumulative,
            Repeat,
            LOG,
            LINEAR,
        }
        public event System.EventHandler NewData;
        public event System.EventHandler NewNoiseData;
        public event System.EventHandler SyncTraceReady;
        public event System.EventHandler ZeroSpanTraceReady;
        public void Dispose() { }
        public bool AcpParametersInLegacyMode { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandlerIQ { get; set; }
        public double AmplitudeAdjustment { get; set; }
        public int AverageCounter { get; set; }
        public AverageModeSelection AverageMode { get; set; }
        public int AverageNumber { get; set; }
        public BriroDor.MAC.AverageTypeSelection[] AverageType { get; set; } = new BriroDor.MAC.AverageTypeSelection[3];
        public double[] BoundaryFrequencyArray { get; set; }
        public double CenterFrequency { get; set; }
        public System.Collections.ArrayList ChannelParametersTable { get; set; } = new System.Collections.ArrayList();
        public System.Collections.ArrayList ChannelResultsTable { get; set; } = new System.Collections.ArrayList();
        public int DataAmount { get; set; }
        public string ErrorStatus { get; set; } = "";
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.Vsa.UI.PowerResolutionBandwidthMode FpowRbwMode { get; set; }
        public int IFGainOffset { get; set; }
        public BriroDor.MAC.Aclr.InvalidValueType InvalidValueTypeSelection { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public BriroDor.MAC.AclrEnum.MeasurementMethod MeasurementMethod { get; set; }
        public bool NeedGateSupport { get; set; }
        public double NoiseBandwidth { get; set; }
        public bool NoiseCorrection { get; set; }
        public bool NoiseCorrections { get; set; }
        public bool NoiseCorrectionsAdaptive { get; set; }
        public bool NoisePowAcqNeeded { get; set; }
        public int NumberOfValidPoints { get; set; }
        public double OffsetGateDelay { get; set; }
        public int PhaseNoiseOpt { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.AclrPowerRefTypeSelection PowerRefType { get; set; }
        public double PowerReference { get; set; }
        public double PsdReference { get; set; }
        public bool ReferenceAutoMode { get; set; }
        public double ReferenceCarrierPSD { get; set; }
        public double ReferenceCarrierPower { get; set; }
        public System.Collections.Generic.IDictionary<object, Keysight.SA.Data.IReferenceCollector> ReferenceCollectors { get; set; } = new System.Collections.Generic.Dictionary<object, Keysight.SA.Data.IReferenceCollector>();
        public bool SignalIdActive { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SpectrumTrace { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SpectrumTrace2 { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SpectrumTrace3 { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public bool SupportSteppedBucket { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SyncTrace { get; set; }
        public double TotalCarrierPSD { get; set; }
        public double TotalCarrierPower { get; set; }
        public object[] TraceUpdateOn { get; set; } = new object[3];
        public double ZeroSpanSweepTime { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ZeroSpanTrace { get; set; }
    }
}
