// Stand-in for the host platform's services: MAMEngine (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class MAMEngine : global::BriroDor.MAC.MacEngineBase
    {
        public void Abort() { }
        public void AddParentArrayManagerObserver(global::BriroDor.MAC.ArrayManagerObserver observer) { }
        public void Dispose() { }
        public void Initialize(global::BriroDor.MAC.IMac mac) { }
        public global::BriroDor.MAC.IAmpcorGroupHandler[] AmpcorGroupHandler { get; set; }
        public global::BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public double CenterFrequency { get; set; }
        public double[] Data { get; set; }
        public double[] Data2 { get; set; }
        public double[] Data3 { get; set; }
        public int DataAmount { get; set; }
        public object DataSourceLocationType { get; set; }
        public object DataSourceSimulationType { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.DetectorMode Detector2Mode { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.DetectorMode Detector3Mode { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.DetectorMode DetectorMode { get; set; }
        public global::BriroDor.Types.EmcStandard EmcStandard { get; set; }
        public bool Enabled { get; set; }
        public double MechanicalAttenuation { get; set; }
        public int NumValidPoints { get; set; }
        public object PhysicsServerLocation { get; set; }
        public global::System.Collections.Hashtable PlatformDatabase { get; set; }
        public object PreAmpMode { get; set; }
        public object PreSelectorOffset { get; set; }
        public object ResolutionBW { get; set; }
        public BriroDor.MAC.SAInputOutputProperties SAInputOutputs { get; set; } = new BriroDor.MAC.SAInputOutputProperties();
        public int SimultaneousTraces { get; set; }
        public int Span { get; set; }
        public double SweepTime { get; set; }
        public object UncompensatedRBW { get; set; }
        public global::BriroDor.Types.AverageType VbwAvgType { get; set; }
        public global::BriroDor.Types.AverageType VbwAvgType2 { get; set; }
        public global::BriroDor.Types.AverageType VbwAvgType3 { get; set; }
        public object VideoBW { get; set; }
        public object VideoBW2 { get; set; }
        public object VideoBW3 { get; set; }
    }
}
