// Stand-in for the host platform's swept analyzer engine: TraceType (BriroDor.GPSA), the trace
// type a user chooses for a trace. The members are the names the measurements use; the
// underscored names of the trace type parameter name the same choices.
namespace BriroDor.GPSA
{
    public enum TraceType
    {
        Clear,
        Write,
        Average,
        MaxHold,
        MinHold,
        Accumulate,
        View,
        Blank,
        Clear_Write = Clear,
        Max_Hold = MaxHold,
        Min_Hold = MinHold,
    }
}
