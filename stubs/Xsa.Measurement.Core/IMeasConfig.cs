// Stand-in for the host platform's services: IMeasConfig (Xsa.Measurement.Core).
namespace Xsa.Measurement.Core
{
    public interface IMeasConfig
    {
        bool SupportAuxWB { get; set; }
        bool SupportBBIQ { get; set; }
        bool SupportExtDif { get; set; }
        bool SupportExternalMixing { get; set; }
        bool Support_SW_Preselection { get; set; }
        bool UseCFStep { get; set; }
        global::BriroDor.Types.PNOMappingTable PhaseNoiseOptionTable { get; set; }
        bool SupportAmpcor { get; set; }
        bool SupportFastCapture { get; set; }
        bool SupportFftGating { get; set; }
        bool SupportLOGating { get; set; }
        bool SupportMPAdapterAmpcor { get; set; }
        bool SupportSteppedBuckets { get; set; }
        bool SupportVideoGating { get; set; }
        bool UseAutoIFType { get; set; }
        bool UseExtGainBtsMs { get; set; }
    }
}
