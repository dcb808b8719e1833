// Stand-in for the host platform's services: MeasConfig (Xsa.Measurement.Core).
namespace Xsa.Measurement.Core
{
    public class MeasConfig
    {
        public static bool SupportAmpcor { get; set; }
        public static object SupportAuxWB { get; set; }
        public static bool SupportBBIQ { get; set; }
        public static bool SupportExtDif { get; set; }
        public static bool SupportExternalMixing { get; set; }
        public static bool SupportFastCapture { get; set; }
        public bool SupportFftGating { get; set; }
        public bool SupportLOGating { get; set; }
        public static bool SupportMPAdapterAmpcor { get; set; }
        public static bool SupportSteppedBuckets { get; set; }
        public object SupportVideoGating { get; set; }
        public static bool Support_SW_Preselection { get; set; }
        public static bool UseCFStep { get; set; }
        public static bool UseExtGainBtsMs { get; set; }
    }
}
