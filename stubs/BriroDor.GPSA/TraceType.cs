// Stand-in for the host platform's swept analyzer engine: TraceType (BriroDor.GPSA), the trace
// type a user chooses for a trace (the values of the "Trace Type" parameter array). The members
// are the names the measurements use; the differently spelt names of one choice are the same
// value.
namespace BriroDor.GPSA
{
    public enum TraceType
    {
        write,
        maxhold,
        minhold,
        average,
        Accumulate,
        View,
        Blank,
        Power,
        Undefined,
        Normal,
        CompositeIq,
        BWCCWriteThrough,
        Clear = write,
        Write = write,
        WRITE = write,
        Clear_Write = write,
        MaxHold = maxhold,
        Maxhold = maxhold,
        MAX_HOLD = maxhold,
        Max_Hold = maxhold,
        MinHold = minhold,
        Minhold = minhold,
        MIN_HOLD = minhold,
        Min_Hold = minhold,
        Average = average,
    }
}
