// Stand-in for the host platform's services: IMeasConfig (Xsa.Measurement.Core), what a measurement supports.
namespace Xsa.Measurement.Core
{
    public interface IMeasConfig
    {
        bool Support_RF2_Input_mmWave { get; set; }
        global::BriroDor.Types.PNOMappingTable PhaseNoiseOptionTable { get; }
        bool SupportAmpcor { get; }
        bool SupportAuxWB { get; }
        bool SupportBBIQ { get; }
        bool SupportExtDif { get; }
        bool SupportExternalMixing { get; }
        bool SupportFastCapture { get; }
        bool SupportFftGating { get; }
        bool SupportLOGating { get; }
        bool SupportMPAdapterAmpcor { get; }
        bool SupportSteppedBuckets { get; }
        bool SupportVideoGating { get; }
        bool Support_SW_Preselection { get; }
        bool UseAutoIFType { get; }
        bool UseCFStep { get; }
        bool UseExtGainBtsMs { get; }
    }
}
