// Stand-in for the host platform's measurement engines and signal processing: FailMask (BriroDor.MAC.Sem).
namespace BriroDor.MAC.Sem
{
    public enum FailMask
    {
        Relative,
        Absolute,
        None,
        Both,
        Abs_or_Rel,
        Abs,
        BackwardMask,
        AbsAndRel,
        Domain,
        Rel,
        AbsOrRel,
        Normal,
        PassOnly,
        RelAbs,
        AbsoluteLimit,
        AlwaysPass,
        AbsSysFloor,
        FailAll,
        FailRelative,
        NoFail,
        IgnoreTest,
        RelMask,
    }
}
