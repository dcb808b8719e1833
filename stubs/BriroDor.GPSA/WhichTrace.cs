// Stand-in for the host platform's services: WhichTrace (BriroDor.GPSA), which trace a setting
// names. The measurements name the same trace in several ways.
namespace BriroDor.GPSA
{
    public enum WhichTrace
    {
        Trace1,
        Trace2,
        Three,
        One = Trace1,
        T1 = Trace1,
        Two = Trace2,
    }
}
