// Stand-in for the host platform's services: MeasConfig (Xsa.Measurement.Core), the settings of what a measurement
// supports; each is off until the measurement's configuration turns it on.
namespace Xsa.Measurement.Core
{
    public class MeasConfig : IMeasConfig
    {
        public global::BriroDor.Types.PNOMappingTable PhaseNoiseOptionTable { get; set; }
        public bool SupportAmpcor { get; set; }
        public bool SupportAuxWB { get; set; }
        public bool SupportBBIQ { get; set; }
        public bool SupportExtDif { get; set; }
        public bool SupportExternalMixing { get; set; }
        public bool SupportFastCapture { get; set; }
        public bool SupportFftGating { get; set; }
        public bool SupportLOGating { get; set; }
        public bool SupportMPAdapterAmpcor { get; set; }
        public bool SupportSteppedBuckets { get; set; }
        public bool SupportVideoGating { get; set; }
        public bool Support_SW_Preselection { get; set; }
        public bool Support_RF2_Input_mmWave { get; set; }
        public bool UseAutoIFType { get; set; }
        public bool UseCFStep { get; set; }
        public bool UseExtGainBtsMs { get; set; }
    }
}
