// Stand-in for the host platform's measurement engines and signal processing: SpotFrequency (BriroDor.MAC).
// At setup and on each run it looks for the simulated carrier (SimulatedInput) within the search span around its centre; found (at
// or above the minimum carrier power, and 10 dB above the noise floor), it follows it when tracking, and reads the single sideband noise at
// the spot offset from it: the power seen through the resolution filter there, per hertz of the filter's
// noise bandwidth, relative to the carrier (dBc/Hz).
namespace BriroDor.MAC
{
    public class SpotFrequency : BriroDor.MAC.MacEngineBase
    {
        // Setup searches for the carrier (and tunes to it); each run searches again and reads the noise at the spot offset.
        public override void Setup() { Search(); }
        public override void Execute()
        {
            if (Search())
            {
                double rbw = ResolutionBW > 0 ? ResolutionBW : 1e3;
                double spot = SimulatedInput.SpectrumDbm(SimulatedInput.CarrierHz + SpotOffset, 0, rbw, 2)[0];
                SSB = spot - 10 * System.Math.Log10(rbw * 1.0645) - CarrierPower;
            }
            OnCompleted();
        }

        private bool Search()
        {
            double rbw = ResolutionBW > 0 ? ResolutionBW : 1e3;
            double search = System.Math.Max(SearchSpan, rbw);
            CarrierFound = false;
            if (System.Math.Abs(SimulatedInput.CarrierHz - CenterFrequency) <= search / 2)
            {
                CarrierPower = SimulatedInput.SpectrumDbm(SimulatedInput.CarrierHz, 0, rbw, 2)[0];
                CarrierFound = CarrierPower >= System.Math.Max(MinCarrierPower, SimulatedInput.NoiseDbm(rbw) + 10);
            }
            if (CarrierFound)
            {
                DeltaFrequency = CarrierTracking ? SimulatedInput.CarrierHz - CenterFrequency : 0;
                if (CarrierTracking) CenterFrequency = SimulatedInput.CarrierHz;
            }
            return CarrierFound;
        }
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
        public double MinCarrierPower { get; set; } = double.NegativeInfinity;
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
