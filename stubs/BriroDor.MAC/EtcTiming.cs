// Stand-in for the host platform's measurement engines and signal processing: EtcTiming (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class EtcTiming
    {
        public event System.EventHandler Completed;
        public void Abort() { }
        public void AddParentArrayManagerObserver(object p0) { }
        public void Dispose() { }
        public void Execute() { }
        public void Initialize() { }
        public void Setup() { }
        public int Actual_AcquisitionPoints { get; set; }
        public object AmplitudeRatio { get; set; }
        public object AmplitudeRatioDB { get; set; }
        public object BufferCount { get; set; }
        public object BufferState { get; set; }
        public object CenterFrequency { get; set; }
        public object DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public object ElecAttBypass { get; set; }
        public object ElecAttenuation { get; set; }
        public bool Enabled { get; set; }
        public double ExternalAtten { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public object IFBW { get; set; }
        public double IFGain { get; set; }
        public int MaxAcqPoints { get; set; }
        public object MechAttenuation { get; set; }
        public object ModulationIndexInner { get; set; }
        public object ModulationIndexOuter { get; set; }
        public object OnOffRatioInner { get; set; }
        public object OnOffRatioOuter { get; set; }
        public object PeakPower_dBm { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public object PreFilterBW { get; set; }
        public object ResultBuffer { get; set; }
        public int ResultLength { get; set; }
        public int SamplesPerSymbol { get; set; }
        public object SymbolRate { get; set; }
        public object Threshold { get; set; }
        public object TimeCorrections { get; set; }
        public object TimeRatio { get; set; }
    }
}
