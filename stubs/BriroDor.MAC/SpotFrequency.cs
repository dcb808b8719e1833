// Stand-in for the host platform's measurement engines and signal processing: SpotFrequency (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class SpotFrequency : BriroDor.MAC.MacEngineBase
    {
        public void Dispose() { }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public double AmplitudeAdjustment { get; set; }
        public BriroDor.MAC.CarrierTrackingEngine.AdjustMethod AttenAdjustMethod { get; set; }
        public bool AutoDetectLOSwitchingFreq { get; set; }
        public bool AutoTune { get; set; }
        public bool CarrierFound { get; set; }
        public double CarrierPower { get; set; }
        public bool CarrierTracking { get; set; }
        public double CenterFrequency { get; set; }
        public double DeltaFrequency { get; set; }
        public double ElecAtten { get; set; }
        public bool ElecAttenEnable { get; set; }
        public double HWStartFrequency { get; set; }
        public double HWStopFrequency { get; set; }
        public System.Collections.Hashtable HwCapabilityTable { get; set; } = new System.Collections.Hashtable();
        public bool LowBandSwitchBypass { get; set; }
        public enum MeasType
        {
            Ssb,
            PhaseNoise,
        }
        public BriroDor.MAC.SpotFrequency.MeasType MeasurementType { get; set; }
        public double MechAtten { get; set; }
        public double MechAttenStepSize { get; set; }
        public double MinCarrierPower { get; set; }
        public bool NoiseCorrections { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType PhysicsLocationType { get; set; }
        public string PhysicsServerLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType PhysicsSimulationType { get; set; }
        public string PhysicsSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public double ResolutionBW { get; set; }
        public double SSB { get; set; }
        public BriroDor.MAC.CarrierTrackingEngine.Accuracy SearchAccuracy { get; set; }
        public double SearchSpan { get; set; }
        public double SecondInputAtten { get; set; }
        public double SpotOffset { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double SweepTime { get; set; }
        public bool UsePreSelector { get; set; }
        public double Vbw { get; set; }
    }
}
