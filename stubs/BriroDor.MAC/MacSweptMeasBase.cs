// Stand-in for the host platform's measurement engines and signal processing: MacSweptMeasBase (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MacSweptMeasBase : MacEngineBase, BriroDor.Instrument.Shared.IMacSweptMeas
    {
        public BriroDor.MAC.SweptAcqHandler AcqHandler { get; set; } = new BriroDor.MAC.SweptAcqHandler();
        // The engine's amplitude corrections: none defined, as the other engines'.
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public bool ApplyAmplCorrections { get; set; }
        public bool ApplyMPAdapterAmplCorrections { get; set; }
        public double CenterFrequency { get; set; }
        public int DataAmount { get; set; }
        public object DetectorMode { get; set; }
        public double ElectricalAttenuation { get; set; }
        public bool ElectricalAttenuationBypass { get; set; }
        public bool IFGain { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MaxMixerLevel { get; set; }
        public double MechanicalAttenuation { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public double ResolutionBW { get; set; }
        public double Span { get; set; }
        public double SweepTime { get; set; }
        public bool UsePreselector { get; set; }
        public double VideoBW { get; set; }
    }
}
