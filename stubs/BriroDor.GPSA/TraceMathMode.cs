// Stand-in for the host platform's services: TraceMathMode (BriroDor.GPSA), the trace math modes. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum TraceMathMode
    {
        ConstOffset,
        ConstRef,
        Maximum,
        Minus,
        No_Math,
        None,
        OFF,
        Off,
        Plus,
        off,
    }
}
