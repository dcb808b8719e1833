// Stand-in for the host platform's measurement engines and signal processing: Pfer (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Pfer : BriroDor.MAC.MacEngineBase
    {
        public double AcquisitionTime { get; set; }
        public bool AutoSync { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public bool BurstAlignGsmHalfBitOffsetFlag { get; set; }
        public float BurstSearchThreshold { get; set; }
        public int CarrierMode { get; set; }
        public static double DEFAULT_SAMPLING_RATE { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool DemodBitsComputeFlag { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public bool FreqHoppingOn { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public bool IqConstellationComputeFlag { get; set; }
        public bool IqOffsetComputeFlag { get; set; }
        public object LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MechAttenuation { get; set; }
        public bool MultiCarrierTolerantFilterOnFlag { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public int PreTriggerPoints { get; set; }
        public bool RadioDeviceIsMs { get; set; }
        public int SyncMode { get; set; }
        public int TimeSlotNo { get; set; }
        public bool TimeSlotOnFlag { get; set; }
        public int TimeSlotType { get; set; }
        public double TriggerDelay { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
