// Stand-in for the host platform's data model: TraceWOAll (Keysight.SA.Data), a trace choice for
// recall: the traces kept in the trace arrays come before Reference, which has no array index.
namespace Keysight.SA.Data
{
    public enum TraceWOAll
    {
        Trace1,
        Measured1,
        Measured2,
        Peak,
        Reference,
        AllT,
    }
}
