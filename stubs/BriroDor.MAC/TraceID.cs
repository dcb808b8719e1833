// Stand-in for the host platform's measurement engines and signal processing: TraceID (BriroDor.MAC), the
// traces of the demodulation engines. A trace's key names carrier 0 where its id says "CcX"; the caller
// puts the carrier it wants in place of "CC0".
namespace BriroDor.MAC
{
    public enum TraceID
    {
        CcXDemodCcXDetectedAllocations,
        CcXDemodCcXIQ,
        CcXLayerCcXDetectedAllocations,
        CcXLayerCcXIQ,
        DemodDetectedAllocationsTime1,
        DemodIQMeas1,
        InstSpectrum1,
        LayerDetectedAllocationsTime1,
        LayerIQMeas1,
        Spectrum1,
    }

    public static class TraceIDExtensions
    {
        public static string CcHash(this TraceID id) => id.ToString().Replace("CcX", "CC0");
    }
}
