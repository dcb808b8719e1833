// Stand-in for the host platform's measurement engines and signal processing: TraceID (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class TraceID
    {
        public enum CcXDemodCcXDetectedAllocations
        {
            CcHash,
        }
        public enum CcXDemodCcXIQ
        {
            CcHash,
        }
        public enum CcXLayerCcXDetectedAllocations
        {
            CcHash,
        }
        public enum CcXLayerCcXIQ
        {
            CcHash,
        }
        public enum DemodDetectedAllocationsTime1
        {
            CcHash,
        }
        public enum DemodIQMeas1
        {
            CcHash,
        }
        public enum InstSpectrum1
        {
            CcHash,
        }
        public enum LayerDetectedAllocationsTime1
        {
            CcHash,
        }
        public enum LayerIQMeas1
        {
            CcHash,
        }
        public enum Spectrum1
        {
            CcHash,
        }
    }
}
