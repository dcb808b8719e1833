// Stand-in for the host platform's measurement engines and signal processing: TraceID (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class TraceID
    {
        public static object CcXDemodCcXDetectedAllocations { get; set; }
        public static object CcXDemodCcXIQ { get; set; }
        public static object CcXLayerCcXDetectedAllocations { get; set; }
        public static object CcXLayerCcXIQ { get; set; }
        public static object DemodDetectedAllocationsTime1 { get; set; }
        public static object DemodIQMeas1 { get; set; }
        public static object InstSpectrum1 { get; set; }
        public static object LayerDetectedAllocationsTime1 { get; set; }
        public static object LayerIQMeas1 { get; set; }
        public static object Spectrum1 { get; set; }
    }
}
