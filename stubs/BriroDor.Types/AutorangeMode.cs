// Stand-in for the host platform's data model: AutorangeMode (BriroDor.Types). The frequency scan names its one "no autorange"
// value in four ways; they are one value.
namespace BriroDor.Types
{
    public enum AutorangeMode
    {
        None,
        Off = None,
        AutoRangeNone = None,
        AutorangeOff = None,
        Up,
        Down,
    }
}
