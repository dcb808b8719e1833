// Stand-in for the host platform's measurement engines and signal processing: StripChart (BriroDor.MAC).
namespace BriroDor.MAC
{
    public partial class StripChart : BriroDor.MAC.MacEngineBase, ISAInputOutput
    {
        public void Dispose() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public BriroDor.MAC.IAmpcorGroupHandler[] AmpcorGroupHandler { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public BriroDor.GPSA.AnalogDemodListen AnalogDemod { get; set; } = new BriroDor.GPSA.AnalogDemodListen(null); // the engine's own audio demodulation (listen)
        public double CaptureTime { get; set; }
        public double CenterFrequency { get; set; }
        public int DataLength { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode Detector2Mode { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode Detector3Mode { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode DetectorMode { get; set; }
        public bool EMIDetInitialSettlingMode { get; set; }
        public double ElectricalAttenuation { get; set; }
        public bool ElectricalAttenuationBypass { get; set; }
        public BriroDor.Types.EmcStandard EmcStandard { get; set; }
        public double MechanicalAttenuation { get; set; }
        public int NumberOfBuckets { get; set; }
        public int NumberOfValidBuckets { get; set; }
        public int PhaseNoiseOpt { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public double ResolutionBW { get; set; }
        public string ResolutionBWType { get; set; }
        public BriroDor.MAC.SAInputOutputProperties SAInputOutputs { get; set; } = new BriroDor.MAC.SAInputOutputProperties();
        public CopyFromSystemOnSetupType CopyFromSystemOnSetup { get; set; }
        public bool SetupOnly { get; set; }
        public int SimultaneousTraces { get; set; }
        public double Span { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public bool StripChartMode { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float>[] TraceResults { get; set; }
        public double UncompensatedRBW { get; set; }
        public object VbwAvgType { get; set; }
        public object VbwAvgType2 { get; set; }
        public object VbwAvgType3 { get; set; }
        public double VideoBW { get; set; }
        public double VideoBW2 { get; set; }
        public double VideoBW3 { get; set; }
    }
}
