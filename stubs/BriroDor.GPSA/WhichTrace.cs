// Stand-in for the host platform's services: WhichTrace (BriroDor.GPSA), which trace a setting
// names, one of the twelve traces (the six spectrum traces and the real-time analyzer's six power vs time traces). The measurements name the same trace in several ways.
namespace BriroDor.GPSA
{
    public enum WhichTrace
    {
        Trace1,
        Trace2,
        Trace3,
        Trace4,
        Trace5,
        Trace6,
        Trace7,
        Trace8,
        Trace9,
        Trace10,
        Trace11,
        Trace12,
        Three = Trace3,
        One = Trace1,
        T1 = Trace1,
        Two = Trace2,
    }
}
