// Stand-in for the host platform's services: TraceTypes (BriroDor.GPSA), the trace types. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum TraceTypes
    {
        Average,
        Clear,
        Linear,
        Log,
        MaxHold,
        Rms,
    }
}
