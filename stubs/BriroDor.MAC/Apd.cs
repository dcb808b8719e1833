// Stand-in for the host platform's measurement engines and signal processing: Apd (BriroDor.MAC).
namespace BriroDor.MAC
{
    public partial class Apd : BriroDor.MAC.MacEngineBase
    {
        public event System.EventHandler ADCOverload;
        public event System.EventHandler NewDataReady;
        public event System.EventHandler RFPreselOverload;
        public void Dispose() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public BriroDor.MAC.IAmpcorGroupHandler[] AmpcorGroupHandler { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public BriroDor.GPSA.AnalogDemodListen AnalogDemod { get; set; } = new BriroDor.GPSA.AnalogDemodListen(null); // the engine's own audio demodulation (listen)
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> ApdXTrace { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ApdYTrace { get; set; }
        public int CenterAmptd { get; set; }
        public double CenterFrequency { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public double ExternalAtten { get; set; }
        public object FilterShape { get; set; }
        public double IFBW { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MeasurementTime { get; set; }
        public double MechAttenuation { get; set; }
        public string PhysicsServerLocation { get; set; }
        public bool PipelinedAcqEnabled { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public bool SetupOnly { get; set; }
        public bool SingleCapture { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public bool UsePreSelector { get; set; }
    }
}
