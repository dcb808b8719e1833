// Stand-in for the host platform's measurement engines and signal processing: TraceOperationID (BriroDor.Dsp),
// the operations on traces, keyed by name.
namespace BriroDor.Dsp
{
    public enum TraceOperationID
    {
        NoData,
    }

    public static class TraceOperationIDExtensions
    {
        public static string CcHash(this TraceOperationID id) => id.ToString();
    }
}
