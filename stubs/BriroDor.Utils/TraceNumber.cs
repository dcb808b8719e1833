// Stand-in for the host platform's services: TraceNumber (BriroDor.Utils), the traces by their index from 0.
namespace BriroDor.Utils
{
    public enum TraceNumber
    {
        Trace1,
        Trace2,
        Trace3,
        Trace4,
    }
}
