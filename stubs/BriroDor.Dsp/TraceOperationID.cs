// Stand-in for the host platform's measurement engines and signal processing: TraceOperationID (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class TraceOperationID
    {
        public enum NoData
        {
            CcHash,
        }
    }
}
