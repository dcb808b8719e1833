// Stand-in for the host platform's data model: AutorangeMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AutorangeMode
    {
        None,
        Off,
        AutoRangeNone,
        AutorangeOff,
        Up,
        Down,
    }
}
